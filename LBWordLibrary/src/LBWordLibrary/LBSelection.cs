/*
 * Wraps a document selection object held by the LBComObject base and reaches each of its
 * properties and methods by name through GetProperty, SetProperty and InvokeMethod. Object-valued
 * properties are wrapped in a new wrapper instance on every read, so two reads give two separate
 * wrappers. Integer results are read with "as int?" and GetValueOrDefault, so a null or non-int
 * result becomes 0. Parameterless overloads pass Missing.Value for each optional argument so the
 * callee applies its own defaults. LastWasUpper builds on Range, Start, End and
 * LBDocumentClass.GetRangeText to scan backwards one character at a time.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;

namespace LBWordLibrary
{
	/*Represents a special range in a document, or a collection of
	 * regions in a document. Can be used to set or return the starting
	 * or ending position of a selection, and to obtain the overall
	 * document window selection.*/
	public class LBSelection : LBComObject
	{
		public LBSelection()
		{
			return;
		}

		public LBSelection(Object item) : base(item)
		{
			return;
		}
		
		public LBRange Range
		{
			get { return new LBRange(GetProperty("Range")); }
		}

		public LBStyle Style
		{
			get { return new LBStyle(GetProperty("Style")); }
		}

		public LBParagraphFormatClass ParagraphFormat
		{
			get { return new LBParagraphFormatClass(GetProperty("ParagraphFormat")); }
		}

		public string Text
		{
			get { return GetProperty("Text").ToString(); }
			set { SetProperty("Text", value); }
		}

		public LBWdSelectionType Type
		{
			// This direct unboxing cast, unlike the "as int?" reads below, throws when the
			// returned value is null or of a type that cannot unbox to the enum, rather than
			// falling back to a default.
			get { return (LBWdSelectionType)GetProperty("Type"); }
		}

		public LBFind Find
		{
			get { return new LBFind(GetProperty("Find")); }
		}

		public LBFontClass Font
		{
			get { return new LBFontClass(GetProperty("Font")); }
		}

		public int End
		{
			// For example, a null result or a boxed long gives 0 here instead of an exception, so
			// 0 cannot be told apart from a real position of 0.
			get { return (GetProperty("End") as int?).GetValueOrDefault(); }
			set { SetProperty("End", value); }
		}

		public int Start
		{
			get { return (GetProperty("Start") as int?).GetValueOrDefault(); }
			set { SetProperty("Start", value); }
		}

		public LBInlineShapes InlineShapes
		{
			get { return new LBInlineShapes(GetProperty("InlineShapes")); }
		}

		public LBParagraphs Paragraphs
		{
			get { return new LBParagraphs(GetProperty("Paragraphs")); }
		}

		public LBTables Tables
		{
			get { return new LBTables(GetProperty("Tables")); }
		}

		public LBCells Cells
		{
			get { return new LBCells(GetProperty("Cells")); }
		}

		public LBRows Rows
		{
			get { return new LBRows(GetProperty("Rows")); }
		}
		
		public void WholeStory()
		{
			InvokeMethod("WholeStory");
			return;
		}

		public int MoveStart()
		{
			// Each Missing.Value fills one optional COM argument (unit and count), leaving both at
			// the callee's defaults.
			return (InvokeMethod(
				"MoveStart", Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveStart(Object Unit, Object Count)
		{
			return (InvokeMethod(
				"MoveStart", Unit, Count) as int?).GetValueOrDefault();
		}

		public int MoveEnd()
		{
			return (InvokeMethod(
				"MoveEnd", Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveEnd(Object Unit, Object Count)
		{
			return (InvokeMethod(
				"MoveEnd", Unit, Count) as int?).GetValueOrDefault();
		}

		public void Copy()
		{
			InvokeMethod("Copy");
			return;
		}

		public int EndKey()
		{
			return (InvokeMethod(
				"EndKey", Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int EndKey(Object Unit, Object Extend)
		{
			return (InvokeMethod(
				"EndKey", Unit, Extend) as int?).GetValueOrDefault();
		}

		public void TypeText(string Text)
		{
			InvokeMethod("TypeText", Text);
			return;
		}
		
		public int EndOf()
		{
			return (InvokeMethod(
				"EndOf", Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int EndOf(Object Unit, Object Extend)
		{
			return (InvokeMethod(
				"EndOf", Unit, Extend) as int?).GetValueOrDefault();
		}

		public LBRange GoTo()
		{
			return new LBRange(InvokeMethod(
				"GoTo", Missing.Value, Missing.Value, Missing.Value, Missing.Value));
		}

		public LBRange GoTo(Object What, Object Which, Object Count, Object Name)
		{
			return new LBRange(InvokeMethod(
				"GoTo", What, Which, Count, Name));
		}

		public void InsertSymbol(int CharacterNumber)
		{
			// Only the character number is given; font, Unicode flag and bias are left as
			// Missing.Value.
			InvokeMethod("InsertSymbol",
				CharacterNumber, Missing.Value, Missing.Value, Missing.Value );
			return;
		}

		public void InsertSymbol(int CharacterNumber,
			object Font, object Unicode, object Bias)
		{
			InvokeMethod("InsertSymbol",
				CharacterNumber, Font, Unicode, Bias);
			return;
		}

		public int MoveRight()
		{
			return (InvokeMethod(
				"MoveRight", Missing.Value, Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveRight(Object Unit, Object Count, Object Extend)
		{
			return (InvokeMethod(
				"MoveRight", Unit, Count, Extend) as int?).GetValueOrDefault();
		}

		public int MoveLeft()
		{
			return (InvokeMethod(
				"MoveLeft", Missing.Value, Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveLeft(Object Unit, Object Count, Object Extend)
		{
			return (InvokeMethod(
				"MoveLeft", Unit, Count, Extend) as int?).GetValueOrDefault();
		}
		
		public void SelectCell()
		{
			InvokeMethod("SelectCell");
			return;
		}

		public void SelectRow()
		{
			InvokeMethod("SelectRow");
			return;
		}

		public void SelectColumn()
		{
			InvokeMethod("SelectColumn");
			return;
		}

		public void TypeParagraph()
		{
			InvokeMethod("TypeParagraph");
			return;
		}

		public void TypeBackspace()
		{
			InvokeMethod("TypeBackspace");
			return;
		}
		
		public int MoveDown()
		{
			return (InvokeMethod(
				"MoveDown", Missing.Value, Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveDown(Object Unit, Object Count, Object Extend)
		{
			return (InvokeMethod(
				"MoveDown", Unit, Count, Extend) as int?).GetValueOrDefault();
		}

		public int MoveUp()
		{
			return (InvokeMethod(
				"MoveUp", Missing.Value, Missing.Value, Missing.Value) as int?).GetValueOrDefault();
		}

		public int MoveUp(Object Unit, Object Count, Object Extend)
		{
			return (InvokeMethod(
				"MoveUp", Unit, Count, Extend) as int?).GetValueOrDefault();
		}
		
		/// <summary>
		/// The info value travels as an argument of the property read, selecting which piece of
		/// information is returned; the result comes back unconverted as object.
		/// </summary>
		public object get_Information(LBWdInformation info)
		{
			return GetProperty("Information", info);
		}

		/// <summary>
		/// These typed overloads win overload resolution over the Object versions when callers pass
		/// an LBWdUnits and an int, and they forward the same values by name.
		/// </summary>
		public int MoveStart(LBWdUnits Unit, int Count)
		{
			return (InvokeMethod(
				"MoveStart", Unit, Count) as int?).GetValueOrDefault();
		}

		public int MoveEnd(LBWdUnits Unit, int Count)
		{
			return (InvokeMethod(
				"MoveEnd", Unit, Count) as int?).GetValueOrDefault();
		}

		public int EndKey(LBWdUnits Unit, bool Extend)
		{
			return (InvokeMethod(
				"EndKey", Unit, Extend) as int?).GetValueOrDefault();
		}

		// returns true if the nearest preceding letter is uppercase
		public bool LastWasUpper
		{
			get{
				// The scan works on the LBRange from Range and moves its Start and End; the
				// selection's own position is only read here through that range.
				LBRange range = Range;
				// Starts one character before the range start; if Start is 0, start is -1, the
				// loop never runs and the result is false.
				int start = range.Start - 1;
				while ( start >= 0)
				{
					// Narrows the range to exactly one character, [start, start + 1), so
					// GetRangeText returns just that character.
					range.Start = start;
					range.End = start + 1;
					string previousChar = LBDocumentClass.GetRangeText(range);
					// Only ASCII letters decide the result; digits, spaces, punctuation and
					// non-ASCII letters match neither pattern and the scan keeps going left. For
					// example, with text "aB 1" and the range starting at 4, index 3 "1" and index
					// 2 " " are skipped and index 1 "B" returns true.
					if ( Regex.IsMatch(previousChar, "[A-Z]"))
						return true;
					if ( Regex.IsMatch(previousChar, "[a-z]"))
						return false;
					start--;
				}
				// Reached when no ASCII letter lies before the range start, such as at the
				// document start or after only digits and spaces.
				return false;
			}
		}
	}
}
