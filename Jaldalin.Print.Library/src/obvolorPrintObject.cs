/*
 * Base for printable items that render RTF text into a PDF with iTextSharp. The RTF in Rtf is
 * patched and converted on demand into an iTextSharp paragraph, whose height is found by a trial
 * layout in a letter-height column and then cached; derived classes draw themselves in ToPdf from
 * these values. Vertical positions can be compressed through the page helper's YMultiplier, which
 * also switches the leading to seven lines per inch. Static helpers build RTF headers from fonts,
 * turn RTF into paragraphs with hanging or explicit indents, find the narrowest width that keeps a
 * paragraph's height, and parse integers.
 */
using System;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    public abstract class obvolorPrintObject
	{
		public abstract float ToPdf(PdfContentByte cb, float yPageStart, ref float yTopMargin, ref float yBottomMargin);

		public static int UniqueDebugId
		{
			// Returns the current value and then increments it, so each read yields a new number;
			// each instance's DebugId takes one when it is constructed.
			get { return _UniqueDebugId++; }
            set { _UniqueDebugId = value; }
		}
		private static int _UniqueDebugId = 0;

		private int _DebugId = UniqueDebugId;
		public int DebugId
		{
			get { return _DebugId; }
			set { _DebugId = value; }
		}
		
		protected static float _WidthAdjust = 1.0f;
		protected static float _WidthAdjustBox = 6; 
		
		public static float SixLinesPerInch
		{
            get { return _SixLinesPerInch; }
            set { _SixLinesPerInch = value; }
		}
		/// <summary>
		/// 12 pt of leading is six lines per inch at 72 points per inch.
		/// </summary>
		private static float _SixLinesPerInch = 12;
		/// <summary>
		/// 10.1 pt of leading gives about seven lines per inch.
		/// </summary>
		protected static float _SevenLinesPerInch = 10.1f;

		protected float _XOffset = 0;
		public float XOffset
		{
			get { return _XOffset; }
			set { _XOffset = value; }
		}

		protected float _YOffset = 0;
		public float YOffset
		{
			get { return _YOffset; }
			set { _YOffset = value; }
		}

		protected obvolorParagraph _MyParent = null;
		public obvolorParagraph MyParent
		{
			get { return _MyParent; }
			set
			{
				_MyParent = value;
			    if (_MyParent != null)
			    {
			    }
			}
		}

		private bool _HasIndent = false;
		public bool HasIndent
		{
			get { return _HasIndent; }
			set { _HasIndent = value; }
		}
		private bool _IsCompressed = false;
		public bool IsCompressed
		{
			get { return _IsCompressed; }
			set { _IsCompressed = value; }
		}

		private string _ImageText = null;
		public string ImageText
		{
			get {return _ImageText;}
			set {_ImageText = value;}
		}

		protected string _Rtf = null;
		public virtual string Rtf
		{
			get
			{
                return _Rtf;
			}
			set
			{
				_Rtf = value;
			}
		}

		private iTextSharp.text.Paragraph _IParagraph;
		public iTextSharp.text.Paragraph IParagraph
		{
			get
			{
				// Converts only when there is RTF and either nothing is cached or the item is
				// compressed; a compressed item is rebuilt on every read.
				if(Rtf != null && (_IParagraph == null || IsCompressed))
				{
					int id = ProfileTimer.Push(">>>> ObvolorPrintObject.IParagraph");
						string UpdatedRtf = Rtf;

						// Puts a non-breaking space between two back-to-back line breaks, so the
						// blank line carries a character.
						if (UpdatedRtf.Contains(@"\line \line "))
							UpdatedRtf = UpdatedRtf.Replace(@"\line \line ", @"\line \u160? \line ");
						// Turns a paragraph start followed by a line break into a paragraph end.
						if (UpdatedRtf.Contains(@"\pard\line  "))
							UpdatedRtf = UpdatedRtf.Replace(@"\pard\line  ", @"\par  ");
						_IParagraph = RtfToParagraph(UpdatedRtf, HasIndent);
					ProfileTimer.Pop(id);
				}
				return _IParagraph;
			}
			set {_IParagraph = value;}
		}

        private float _Width;
		public float Width
		{
			get { return _Width; }
			set { _Width = value; }
		}

		protected float _Height;
		public virtual float Height
		{
			get
			{
				int id = ProfileTimer.Push(">>>> obvolorPrintObject.Height");
					// Measures only while the cached value is 0, so a height that really is 0 is
					// measured again on every read.
					if(_Height == 0)
						_Height = GetParagraphHeight(MyContentByte, IParagraph, string.Empty, Width);
				ProfileTimer.Pop(id);
				return _Height;
			}
			set {_Height=value;}
		}

		public float GetParagraphHeight(PdfContentByte cb, iTextSharp.text.Paragraph iParagraph, string suffix, float width)
		{
			return GetParagraphHeight(cb, iParagraph, suffix, width, true);
		}

		public float GetParagraphHeight(PdfContentByte cb, iTextSharp.text.Paragraph iParagraph, string suffix, float width, bool throwException)
		{
			ObvolorSvgPageHelper MyPage = null;
			if(cb != null)
				MyPage = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
			// The result comes entirely from GetHeight; the page helper is looked up only for the
			// debug check.
			float rVal = GetHeight(cb, iParagraph, suffix, width, throwException);
			if (MyPage != null && MyPage.MyPromsPrinter != null && MyPage.MyPromsPrinter.DebugOutput && !MyPageHelper.Back32BitPROMS)
			{
				obvolorParagraph par = this as obvolorParagraph;
				if (par != null)
				{
				}
			}
			return rVal;
		}

		/// <summary>
		/// Swaps the trimmed last element for the chunk that RemoveLastCharacter returned, so it is
		/// only meaningful after a non-null result from that call.
		/// </summary>
		private static void RestoreLastCharacter(iTextSharp.text.Paragraph iParagraph, iTextSharp.text.Chunk chk)
		{
			iParagraph.RemoveAt(iParagraph.Count - 1);
			iParagraph.Add(chk);
		}

		/// <summary>
		/// Trims the last character of the paragraph's final chunk and returns the original chunk
		/// so it can be restored. It returns null when the paragraph is empty, when the last
		/// element is not a chunk, or when that chunk is a lone non-breaking space; a paragraph
		/// holding one single-character chunk is left unchanged, but the chunk is still returned.
		/// </summary>
		private static iTextSharp.text.Chunk RemoveLastCharacter(iTextSharp.text.Paragraph iParagraph)
		{
			if (iParagraph.Count == 0) return null;
			object obj = iParagraph[iParagraph.Count - 1];
			iTextSharp.text.Chunk chk = obj as iTextSharp.text.Chunk;
			if (chk == null) return null;
			string content = chk.Content;
			if (content.Length > 1 || iParagraph.Count > 1)
			{
				iParagraph.RemoveAt(iParagraph.Count - 1);
				if (content.Length > 0)
				{
					if (content == "\x00A0") //disables removal of non-breakable space also
					{
						iParagraph.Add(chk);
						return null;
					}
					content = content.Substring(0, content.Length - 1);
					iParagraph.Add(new iTextSharp.text.Chunk(content, chk.Font));
				}
			}

			return chk;
		}

		/// <summary>
		/// Lays the paragraph out in simulation mode, without drawing, in a column width points
		/// wide and 792 points (11 inches) tall, and returns how far down it reached: 792 minus the
		/// final Y line.
		/// </summary>
		public static float GetHeight(PdfContentByte cb, iTextSharp.text.Paragraph iParagraph, string suffix, float width, bool throwException)
		{
			iTextSharp.text.pdf.ColumnText ct = new iTextSharp.text.pdf.ColumnText(cb);
			ct.SetSimpleColumn(0, 792, width, 0);
			// The suffix is added to the caller's paragraph in the first chunk's font and stays
			// there; the paragraph then goes in through text mode rather than composite mode.
			if (suffix != string.Empty)
			{
				iTextSharp.text.Chunk chk = iParagraph.Chunks[0] as iTextSharp.text.Chunk;
				iParagraph.Add(new iTextSharp.text.Chunk(suffix, chk.Font));
				ct.AddText(iParagraph);
			}
			else
			{
				ct.AddElement(iParagraph);
			}
			int status = ct.Go(true);
			if (ColumnText.HasMoreText(status) && throwException)
			{
				// On overflow with a hanging indent, the indent is cleared on the paragraph itself
				// and the measurement is retried; any other overflow only prints a warning and
				// returns the partial height.
				if (iParagraph.FirstLineIndent < 0)
				{
					iParagraph.FirstLineIndent = 0;
					iParagraph.IndentationLeft = 0;
					return GetHeight(cb, iParagraph, suffix, width, throwException);
				}
				Console.WriteLine("Paragraph longer than a page");
			}
			return 792 - ct.YLine;
		}

		/// <summary>
		/// Binary-searches for the narrowest whole-point width at which the paragraph keeps the
		/// height it has at full width (maxWidth, or 612 when null). With 612 it tries 306 next,
		/// then steps by 153, going down when the height matches and up when it grows, halving the
		/// step until it reaches 0.
		/// </summary>
		public float GetTableWidth(PdfContentByte cb, iTextSharp.text.Paragraph iParagraph, float? maxWidth)
		{
			int width = (int)(maxWidth != null ? (float)maxWidth : 612f);
			float height = GetParagraphHeight(cb, iParagraph, string.Empty, width);
			int min = width;
			int d = width / 2;
			width /= 2;
			while (d > 0)
			{
				// Passing false keeps trial widths from clearing hanging indents or printing
				// overflow warnings.
				float height2 = GetParagraphHeight(cb, iParagraph, string.Empty, width, false);
				d = d/2;
				if (height2 == height)
					min = width;
				width += (height2 > height ? 1 : -1) * d;
			}
			return min;
		}
        //****************************************************************************
        //       BEGIN REGION PDF Support
        //****************************************************************************
		private PdfContentByte _MyContentByte;
        public PdfContentByte MyContentByte
		{
			get { return _MyContentByte; }
			set { _MyContentByte = value; }
		}

		private ObvolorSvgPageHelper _MyPageHelper;
        public ObvolorSvgPageHelper MyPageHelper
		{
			get
			{
				// Looked up lazily from the content byte's page event, so MyContentByte must be
				// set before the first read.
				if (_MyPageHelper == null)
					_MyPageHelper = MyContentByte.PdfWriter.PageEvent as ObvolorSvgPageHelper;
				return _MyPageHelper;
			}
			set { _MyPageHelper = value; }
		}

		protected float CalculateYOffset(float yPageStart, float yTopMargin)
		{
			// Distance from the page start to this item. When YMultiplier is not 1, the part below
			// the top margin is scaled: a top margin of 700, movedDownBy of 500 and multiplier of
			// 0.8 give 700 − 200 × 0.8 − 1 = 539.
			float movedDownBy = yPageStart - YOffset;
			if (this.MyPageHelper.YMultiplier != 1f)
			{
				movedDownBy = -1F + yTopMargin - (yTopMargin - movedDownBy) * this.MyPageHelper.YMultiplier;
				// Compressed spacing also sets the paragraph's leading to seven lines per inch.
				if (Rtf != null)
					IParagraph.Leading = _SevenLinesPerInch;
			}
			return movedDownBy;
		}

		protected float CalculateYLocation(float yLocation, float yTopMargin)
		{
			// Same scaling about the top margin as CalculateYOffset, applied to an absolute
			// location and leaving the leading alone.
			if (this.MyPageHelper.YMultiplier != 1f)
				yLocation = -1F + yTopMargin - (yTopMargin - yLocation) * this.MyPageHelper.YMultiplier;
			return yLocation;
		}

		/// <summary>
		/// Stamps DebugId in 2-pt gray Arial on the debug layer, inside a 50-pt box at left/top; it
		/// does nothing when the page event is not the helper or has no debug layer.
		/// </summary>
		public void DebugPdf(PdfContentByte cb, float left, float top)
		{
			ObvolorSvgPageHelper MyPage = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
			PdfLayer DebugLayer = MyPage == null ? null : MyPage.DebugLayer;

			if (DebugLayer == null) return;
			// Saving and restoring the state keeps the gray fill from carrying into later drawing.
			cb.SaveState();
			cb.BeginLayer(DebugLayer);
			ColumnText ct = new ColumnText(cb);
			ct.SetSimpleColumn(left, top, left + 50, top - 50);
			iTextSharp.text.Font f = iTextSharp.text.FontFactory.GetFont("Arial", BaseFont.IDENTITY_H, true, 2f);
			iTextSharp.text.Chunk Chk = new iTextSharp.text.Chunk(DebugId.ToString(), f);
			iTextSharp.text.Phrase Phr = new iTextSharp.text.Phrase(Chk);
			ct.AddElement(Phr);
			cb.SetColorFill(new iTextSharp.text.BaseColor(PrintOverride.OverrideDebugColor(System.Drawing.Color.Gray)));
			ct.Go();
			cb.EndLayer();
			cb.RestoreState();
		}

		public virtual float YBottom
		{
			get
			{
				return YOffset + Height;
			}
		}
        //****************************************************************************
        //       END REGION PDF Support
        //****************************************************************************

		public static int ToInt(int value)
		{
			return value;
		}

		public static int ToInt(int? value)
		{
			// A null value makes the cast throw InvalidOperationException.
			return ToInt((int)value);
		}
		public static int ToInt(string value)
		{
			// Parses with the current culture and truncates toward zero, so "12.7" gives 12 where
			// '.' is the decimal mark.
			return ToInt((int)Convert.ToSingle(value));
		}
		public static int ToInt(string value, int i)
		{
			// Takes the i-th comma-separated part, e.g. "3,4" with i = 1 gives 4; text without a
			// comma is used whole, whatever i is.
			string val = value.Contains(",") ? value.Split(",".ToCharArray())[i] : value;
			return ToInt(val);
		}
		/// <summary>
		/// Puts the display text's start text after the RTF header from AddFontTable and closes the
		/// document group.
		/// </summary>
		public static string GetRtf(string text, WELDAZA.CSLA.Library.VE_Font vFont)
		{
			StringBuilder sb = new StringBuilder();
            DisplayText displayText = new DisplayText(text, vFont, false);
			sb.Append(AddFontTable(vFont));
			sb.Append(displayText.StartText);
			sb.Append(@"}");
			return sb.ToString();
		}
		/// <summary>
		/// Builds an RTF header with these parts: font f0 is the item's own family; f1 is Arial
		/// Unicode MS for proportional fonts or VESymbFix for fixed-pitch ones; colour 1 is red;
		/// the paragraph has exact 12-pt line spacing (\sl-240 twips) plus the font's style flags
		/// and size.
		/// </summary>
		public static string AddFontTable(VE_Font vfont)
		{
			System.Drawing.Font font = vfont.WindowsFont;
			StringBuilder fontTable = new StringBuilder();
			StringBuilder startStyle = new StringBuilder();
			StringBuilder endStyle = new StringBuilder();
			if ((vfont.Style & E_Style.Bold) > 0)
			{
				startStyle.Append(@"\b");
				endStyle.Append(@"\b0");
			}
			if ((vfont.Style & E_Style.Underline) > 0)
			{
				startStyle.Append(@"\ul");
				endStyle.Insert(0, @"\ulnone");
			}
			if ((vfont.Style & E_Style.ScreenItalic) > 0)
			{
				startStyle.Append(@"\i");
				endStyle.Insert(0, @"\i0");
			}
			fontTable.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset2 " + font.FontFamily.Name + @";}");
			if (!FontIsFixed(font))
				fontTable.Append(@"{\f1\fnil\fcharset0 Arial Unicode MS;}}{\colortbl ;\red255\green0\blue0;}");
			else
				fontTable.Append(@"{\f1\fnil\fcharset0 VESymbFix;}}{\colortbl ;\red255\green0\blue0;}");
			fontTable.Append("\r\n");
			// \fs counts half-points, so a 10-pt font gives \fs20.
			fontTable.Append(@"\viewkind4\uc1\pard\sl-240\slmult0" + startStyle + @"\fs" + Convert.ToInt32(font.SizeInPoints * 2) + @" ");

			return fontTable.ToString();
		}
		/// <summary>
		/// Builds the same header as the VE_Font overload, but takes the style flags from the
		/// Windows font's Bold, Underline and Italic.
		/// </summary>
		public static string AddFontTable(System.Drawing.Font font)
		{
			StringBuilder fontTable = new StringBuilder();
			StringBuilder startStyle = new StringBuilder();
			StringBuilder endStyle = new StringBuilder();
			if (font.Bold)
			{
				startStyle.Append(@"\b");
				endStyle.Append(@"\b0");
			}
			if (font.Underline)
			{
				startStyle.Append(@"\ul");
				endStyle.Insert(0, @"\ulnone");
			}
			if (font.Italic)
			{
				startStyle.Append(@"\i");
				endStyle.Insert(0, @"\i0");
			}
			fontTable.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset2 " + font.FontFamily.Name + @";}");
			if (!FontIsFixed(font))
				fontTable.Append(@"{\f1\fnil\fcharset0 Arial Unicode MS;}}{\colortbl ;\red255\green0\blue0;}");
			else
				fontTable.Append(@"{\f1\fnil\fcharset0 VESymbFix;}}{\colortbl ;\red255\green0\blue0;}");
			fontTable.Append("\r\n");
			fontTable.Append(@"\viewkind4\uc1\pard\sl-240\slmult0" + startStyle + @"\fs" + Convert.ToInt32(font.SizeInPoints * 2) + @" ");

			return fontTable.ToString();
		}

		private static bool FontIsFixed(System.Drawing.Font font)
		{
			Font fnt = Jaldalin.Svg.Library.JaldalinPdf.GetFont(font);
			//  find the width of two characters
			float w1 = fnt.BaseFont.GetWidthPointKerned("W", 12.0f);
			float w2 = fnt.BaseFont.GetWidthPointKerned("!", 12.0f);
			//  fixed pitch if both have the same width
			return w1 == w2;
		}

		/// <summary>
		/// Transforms a String of RTF Text into the proper iTextSharp object
		/// </summary>
		/// <param name="rtf">Text to be Transformed</param>
		/// <returns>iTextSharp.text.Paragraph that can be placed in the flow of a Text or MultiColumnText object</returns> 
		public static iTextSharp.text.Paragraph RtfToParagraph(string rtf)
		{
			return RtfToParagraph(rtf, false);
		}
		public static iTextSharp.text.Paragraph RtfToParagraph(string rtf, bool hasIndent)
		{
			if (hasIndent)
			{
				// The indent flag is kept only when the \x0005 marker is in the text.
				hasIndent = rtf.Contains("\x0005");
				// Special Code to deal with Rtf that ends with 2 \pars in a row.
				if (hasIndent && rtf.Contains(@"\par \par"))
					rtf = rtf.Replace(@"\par \par", @"\par \u160? \par");
				if (hasIndent && rtf.Contains(@"\par\par"))
					rtf = rtf.Replace(@"\par\par", @"\par \u160? \par");
			}
			Itenso.Rtf.IRtfDocument doc = Itenso.Rtf.Support.RtfInterpreterTool.BuildDoc(rtf);
			Rtf2iTextSharp gen = new Rtf2iTextSharp(doc);
			gen.HasIndent = hasIndent;
   			iTextSharp.text.Paragraph par = gen.Convert();
			// The leading is SixLinesPerInch points, 12 by default.
			par.SetLeading(SixLinesPerInch, 0);
			if (rtf.Contains("\x0005"))
			{
				// The marker sets a hanging indent: the body is indented by the width of the text
				// before the marker, and the first line is pulled back by the same amount.
				float hIndent = CalculateHangingIndent(rtf);
				par.IndentationLeft = hIndent;
				par.FirstLineIndent = -hIndent;
			}

			// Explicit \fi and \li values override the marker indent, and only the first match
			// counts. Twips are divided by 20, so \fi-360\li720 gives a first-line indent of −18
			// pt and a left indent of 36 pt; an empty number reads as 0.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(rtf, @"\\fi([-0-9]*) ?\\li([0-9]*)");
			if (m.Success)
			{
				float fi = float.Parse(FixNumber(m.Groups[1].Value)) / 20f;
				float li = float.Parse(FixNumber(m.Groups[2].Value)) / 20f;
				par.IndentationLeft = li;
				par.FirstLineIndent = fi;
			}

			// For Broadsheets, if we have a \b without a \b0 in the text, iTextSharp will put a blank until the end of the text.
			// We don't want that, we don't want to "NoSplit"
			foreach (object obj in par)
			{
				iTextSharp.text.Chunk chk = obj as iTextSharp.text.Chunk;
				if (chk != null)
				{
					// Chunks that already carry a NoSplit attribute keep their settings; every
					// other chunk gets the space-only splitter and a NoSplit=false entry.
					if (chk.Attributes == null || !chk.Attributes.ContainsKey("NoSplit"))
					{
						if (chk.Attributes == null)
							chk.Attributes = new System.util.NullValueDictionary<string, object>();
						chk.SetSplitCharacter(mySplitter);
						chk.Attributes.Add("NoSplit", false);
					}
				}
			}
			return par;
		}
		public static ObvolorSplitCharacter mySplitter = new ObvolorSplitCharacter();
		/// <summary>
		/// Lets lines break only at a plain space, so hyphens, slashes and non-breaking spaces
		/// never start a new line.
		/// </summary>
		public class ObvolorSplitCharacter: ISplitCharacter
		{
			public bool IsSplitCharacter(int start, int current, int end, char[] cc, PdfChunk[] ck)
			{
				return cc[current] == ' ';
			}
			public bool IsSplitCharacter(char c)
			{
				return c == ' ';
			}

		}

		private static string FixNumber(String num)
		{
			if (num == "") return "0";
			else return num;
		}

		/// <summary>
		/// Finds the width of the text before the \x0005 marker by swapping the marker for a glyph
		/// in font f1, converting the RTF, and adding up chunk widths until that glyph is reached.
		/// A chunk with a newline resets the sum to its own width. When the glyph sits inside a
		/// chunk, that chunk adds its width times i/(tl − i), where i is the glyph's index and tl
		/// is the chunk length.
		/// </summary>
		public static float CalculateHangingIndent(string rtf)
		{
			float hIndent = 0;
			Itenso.Rtf.IRtfDocument doc = Itenso.Rtf.Support.RtfInterpreterTool.BuildDoc(rtf.Replace("\x0005", @"\f1 \u9999? \f0 "));
			Rtf2iTextSharp gen = new Rtf2iTextSharp(doc);
			iTextSharp.text.Paragraph par = gen.Convert();
			foreach (iTextSharp.text.Chunk Chnk in par.Chunks)
			{
				if (Chnk.Content[0] == 9999) break;
				else if (Chnk.Content.Contains("✏"))
				{
					int i = Chnk.Content.IndexOf('✏');
					int tl = Chnk.Content.Length;
					hIndent += (Chnk.GetWidthPoint() * i) / (tl - i);
					break;
				}
				else if (Chnk.Content.Contains("\n"))
					hIndent = 0;
				hIndent += Chnk.GetWidthPoint();
			}

			return hIndent;
		}

	}
}
