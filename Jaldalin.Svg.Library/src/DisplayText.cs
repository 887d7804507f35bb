using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Jaldalin.Svg.Library {
	public class DisplayText {
		private List<displayTextElement> _DisplayTextElementList = null;
		private Dictionary<int, string> _dicRtfFontTable = null;
		public string OriginalText;
		Font TextFont;
		public List<displayTextElement> DisplayTextElementList {
			get {
				return _DisplayTextElementList;
			}
			set {
				_DisplayTextElementList = value;
			}
		}
		public Dictionary<int, string> dicRtfFontTable {
			get {
				return _dicRtfFontTable;
			}
			set {
				_dicRtfFontTable = value;
			}
		}
		public DisplayText(string text) {
			DisplayTextElementList = new List<displayTextElement>();
			this.OriginalText = text;
			TextFont = new Font("Prestige Elite Tall", 12 );

			text = text.Replace("\\~", "\\u160?");
			text = text.Replace("-", "\\u8209?");
			int start = 0;
			int index = -1;
			while((index = FindTokenChar(text, start)) > -1) {
				if (index > start) DoTextElement(text, start, index);
				// Char 21 is the same marker that ToData_RO writes, and 0x252c and 0x2566 are the
				// '┬' and '╦' characters that ToData_Trans writes.
				if(text[index] == (char) 21) 
					index = DoRO(text, index);
				else if(text[index] == (char) 0x252c || text[index] == (char) 0x2566) 
					index = DoTran(text, index);
				else 
					index = DoSymbol(text, start, index);
				start = index;
                if (start >= text.Length) break;
			}
			// When the loop ends because no token was found, index is -1, so DoTextElement takes
			// everything from start to the end of the string.
			if (start < text.Length)
				DoTextElement(text, start, index);
		}
		/// <summary>
		/// Each copy is a new displayLinkElement with Type, Link and Text copied over. The cast
		/// needs link-typed elements to be displayLinkElement instances, as DoRO creates them.
		/// </summary>
		private List<displayLinkElement> GetLinkList(List<displayTextElement> locDisplayTextElementList) {
			List<displayLinkElement> links = new List<displayLinkElement>();
			foreach (displayTextElement element in locDisplayTextElementList) {
				if (element.Type == E_TextElementType.ReferencedObject || element.Type == E_TextElementType.TransitionRange || element.Type == E_TextElementType.Transition) {
					displayLinkElement de = (displayLinkElement) element;
					displayLinkElement DLE = new displayLinkElement();
					DLE.Type = de.Type;
					DLE.Link = de.Link;
					DLE.Text = de.Text;
					links.Add(DLE);
				}
			}
			return links;
		}
		private void RtfToDisplayTextElements(string rtf) {
			string data = rtf.Replace("\\~", "\\u160?");

			data = StripRtfCommands(data);

			data = data.Replace("\\u8209? ", "-");			
			data = data.Replace("\\u8209?", "-");			
			DisplayTextElementList.Clear();
			int startIndex = 0;
			int index = -1;
			int protectIndex = -1;

			// SaveTextElement returns the token index unchanged, so the text before a token is
			// saved first and the token itself is handled on the same pass.
			while((index = FindRtfChar(data, startIndex)) > -1) {
				if(index > startIndex)
					index = SaveTextElement(data, startIndex, index);
				if((protectIndex = data.IndexOf("\\protect", index)) == index)
					index = SaveLink(data, index);
				else
					index = SaveSymbolTE(data, index);
				startIndex = index + 1;
				if(startIndex >= data.Length) break;
			}
			if (startIndex < data.Length)
				DoTextElement(data, startIndex, index);
		}
		private int SaveTextElement(string data, int startIndex, int index) {
			displayTextElement DTE = new displayTextElement();
			DTE.Type = E_TextElementType.Text;			
			int length = (index == -1) ? data.Length - startIndex : index - startIndex;
			DTE.Text = data.Substring(startIndex, length);
			DisplayTextElementList.Add(DTE);
			return index;
		}
		private int SaveSymbolTE(string data, int startIndex) {
			displayLinkElement DLE = new displayLinkElement();
			DLE.Type = E_TextElementType.Symbol;
			int Index = -1;
			if (data[startIndex + 1] == '\'') Index = startIndex + 3;
				else Index = data.IndexOf("?", startIndex);
			if (Index == -1) return startIndex;
			DLE.Text = data.Substring(startIndex, Index - startIndex + 1);
			DisplayTextElementList.Add(DLE);
			// A space right after the escape is skipped: the return points at it, and the caller
			// adds one more.
			if (Index + 1 < data.Length && data[Index + 1] != ' ') return Index;
			return Index + 1;
		}
		private int SaveLink(string data, int stIndex) {
			return 0;
		}		
		private int FindRtfChar(string text, int startIndex) {
			int proTokenIndex = text.IndexOf("\\protect", startIndex);
			int symbolTokenIndex = text.IndexOf("\\'", startIndex);
			int hexSymbolTokenIndex = text.IndexOf("\\u", startIndex);
			if (hexSymbolTokenIndex > -1) {
				while (hexSymbolTokenIndex > -1 && text[hexSymbolTokenIndex + 2] == 'l')
					hexSymbolTokenIndex = text.IndexOf("\\u", hexSymbolTokenIndex + 2);
			}
			if(proTokenIndex == -1 && symbolTokenIndex == -1 && hexSymbolTokenIndex == -1)
				return -1;
			// A missing token is moved past the end of the string so that the two comparisons
			// below pick the earliest real match.
			if(proTokenIndex == -1)
				proTokenIndex = text.Length + 1;
			if(symbolTokenIndex == -1)
				symbolTokenIndex = text.Length + 1;
			if(hexSymbolTokenIndex == -1)
				hexSymbolTokenIndex = text.Length + 1;
			int smAndHex = symbolTokenIndex < hexSymbolTokenIndex ? symbolTokenIndex : hexSymbolTokenIndex;
			int result = proTokenIndex < smAndHex ? proTokenIndex : smAndHex;
			return result;
		}
		private int GetFontTable(string rtf) {
			dicRtfFontTable = new Dictionary<int, string>();
			int symbolFontIndex = -1;
			int fonttblStart = rtf.IndexOf("{\\fonttbl");
			if(fonttblStart < 0) return -1;
			int fonttblEnd = rtf.IndexOf("}}", fonttblStart);
			// The substring starts just after "{\fonttbl" (9 characters) and runs through the
			// first '}' of the closing "}}".
			string fonttbl = rtf.Substring(fonttblStart + 9, fonttblEnd - fonttblStart - 8);
			fonttbl = fonttbl.Replace("{", "<");
			fonttbl = fonttbl.Replace("}", ">");
			// On "<\f0\fnil\fcharset0 Arial;>" group 1 is "0" and group 2 is "Arial". The name
			// stops at ';'. A font number that repeats makes Dictionary.Add throw.
			string regPattern = @"(?:<\\f)([0-9]+)(?:[\S]+ )([\w ]+)";
			StringBuilder sb = new StringBuilder();
			foreach(Match m in Regex.Matches(fonttbl, regPattern)) {
				Int32 fontNumber = Convert.ToInt32(m.Result("${1}"));
				string fontName = m.Result("${2}");
				dicRtfFontTable.Add(fontNumber, fontName);				
				// Returns the first font named "Arial Unicode MS", or -1 when there is none or
				// when there is no font table.
				if(symbolFontIndex == -1 && fontName == "Arial Unicode MS") symbolFontIndex = fontNumber;
			}
			return symbolFontIndex;
		}
		private string RemoveRtfStyles(string rtf) {
			string result = rtf;
			if ((int)(TextFont.Style & FontStyle.Bold) > 0) {
				result = Regex.Replace(result, @"\\ulnone\\b0 ?", @"\ulnone");
				result = Regex.Replace(result, @"\\b0 ?", @"");
				result = Regex.Replace(result, @"\\ul\\b ?", @"\ul");
				result = Regex.Replace(result, @"\\b ?", @"");
			}
			if ((int)(TextFont.Style & FontStyle.Underline) > 0) {
				result = Regex.Replace(result, @"\\ul0 ?", @"");
				result = Regex.Replace(result, @"\\ul ?", @"");
			}
			if ((int)(TextFont.Style & FontStyle.Italic) > 0) {
				result = Regex.Replace(result, @"\\i0 ?", @"");
				result = Regex.Replace(result, @"\\i ?", @"");
			}
			return result;
		}
		public static String ReplaceRTFClause(Match m) {
			// Match values always have at least two characters, because the pattern needs one or
			// more characters after the backslash. Every control word starting with 'b' or 'i' is
			// kept, not only bold and italic.
			switch(m.Value[1]) {
				case '\'': /* \'## */
					return m.Value;
				case 'b':
					return m.Value;
				case 'c':
					return "";
				case 'd':
					if(Regex.IsMatch(m.Value, @"^\\dn[0-9] ?$")) return m.Value;
					else return "";
				case 'u':
					if(Regex.IsMatch(m.Value, @"\\u[0-9]+")) return m.Value;
					else if(Regex.IsMatch(m.Value, @"\\ulnone")) return m.Value;
					else if(Regex.IsMatch(m.Value, @"\\ul.*")) return m.Value;
					else if(Regex.IsMatch(m.Value, @"^\\up[0-9] ?$")) return m.Value;
					else return "";
				case 'i':
					return m.Value;
				case 'v':
					if(m.Value == @"\v") return m.Value;
					else if(Regex.IsMatch(m.Value, @"\\v0")) return m.Value;
					else return "";
				case 'p':
					// \par turns into a line break only after the raw CR and LF characters have
					// been removed, so the only line breaks left come from RTF paragraphs.
					if (m.Value == @"\par") return "\r\n";
					else if (m.Value == @"\protect") return m.Value;
					else if (m.Value == @"\protect0") return m.Value;
					else return "";
				default:
					return "";
			}
		}
		public static String StripRtfCommands(string rtf) {
			string result=Regex.Replace(rtf, @"[\r\n]", "", RegexOptions.Singleline);
			result=Regex.Replace(result, @"^\{(.*)\}$", @"$1", RegexOptions.Singleline);
			// Each pass removes innermost groups that contain no '{', so two passes clear groups
			// nested two deep. For example, {\fonttbl{\f0 Arial;}} first loses {\f0 Arial;} and
			// then {\fonttbl}.
			result=Regex.Replace(result, @"\{[^{]*?\}", "", RegexOptions.Singleline);
			result=Regex.Replace(result, @"\{[^{]*?\}", "", RegexOptions.Singleline);
			result=Regex.Replace(result, @"\\[^ \\\?]+", ReplaceRTFClause);
			// A leading space and a trailing line break are removed only when enough characters
			// remain after stripping to hold them.
			if(result.Length > 0 && result[0] == ' ') result = result.Remove(0, 1);
			if (result.Length >= 2 && result.Substring(result.Length - 2, 2) == "\r\n") result = result.Remove(result.Length - 2, 2);

			return result;
		}

		private string ToData_RO(displayLinkElement vte) {
			// The Link prefix cut off here is 23 characters, the length of the
			// "#Link:ReferencedObject:" prefix that CreateLink adds.
			return string.Format("\u0015ReferencedObjectv RO\\v0 {0}\\v #{1}\\v0", vte.Text, vte.Link.Substring(23,vte.Link.Length-23));
		}
		private string ToData_Trans(displayLinkElement vte) {
			char cTran = (vte.Type == E_TextElementType.Transition) ? '┬' : '╦';
			// The link is cut starting at a fixed offset: 18 characters for Transition and 23 for
			// TransitionRange.
			int offset = (vte.Type == E_TextElementType.Transition) ? 18 : 23;
			return string.Format("{0}\\v TRAN\\v0 {1}\\v {2}\\v0", cTran, vte.Text, vte.Link.Substring(offset, vte.Link.Length - offset));
		}
		private int FindTokenChar(string txt, int startIndex) {
			char[] tokens = new char[] { (char)21, '┬', '╦', '\\' };
			bool finished = false;
			while (!finished) {
				int index = txt.IndexOfAny(tokens, startIndex);
				if (index < 0) return index;
				if (txt[index] != '\\') return index;    // one of the three tokens
				// the '\\' is for the "\u08##?"
				if (txt[index + 1] == 'u' && txt[index + 2] != 'l') return index;
				if (txt[index + 1] == '\'') return index;
				startIndex = index + 1;
			}
			return -1;
		}
		private int DoTextElement(string text, int startIndex, int index) {
			displayTextElement DTE = new displayTextElement();
			DTE.Type = E_TextElementType.Text;
			// An index of -1 means the text runs to the end of the string.
			int length = index == -1 ? text.Length - startIndex : index - startIndex;
			DTE.Text = text.Substring(startIndex, length);
			DisplayTextElementList.Add(DTE);
			return index + 1;
		}
		private string CreateLink(E_TextElementType type, string linktxt) {
			string link = "";
			// Every type other than ReferencedObject and Transition, including Text and Symbol,
			// gets the TransitionRange prefix.
			if (type == E_TextElementType.ReferencedObject) link = "#Link:ReferencedObject:" + linktxt;
			else if (type == E_TextElementType.Transition) link = "#Link:Transition:" + linktxt;
			else link = "#Link:TransitionRange:" + linktxt;
			return link;
		}
		private int DoRO(string text, int index) {
			displayLinkElement DLE = new displayLinkElement();
			DLE.Type = E_TextElementType.ReferencedObject;
			// The display text lies between the marker character and the first "\v", and the link
			// runs from the next '#' up to "\v0". Scanning resumes just past the three characters
			// of "\v0".
			int end = text.IndexOf(@"\v", index);
			DLE.Text = text.Substring(index + 1, end - index - 1);
			int lnk = text.IndexOf("#", index);
			end = text.IndexOf(@"\v0", lnk);
			DLE.Link = text.Substring(lnk, end - lnk);
			DisplayTextElementList.Add(DLE);

			return end + 3;
		}
		private int DoTran(string text, int index) {
			return 0;
		}
		private int DoSymbol(string text, int startIndex, int index) {
			displayTextElement DTE = new displayTextElement();
			DTE.Type = E_TextElementType.Symbol;
			int Index = -1;
			// The element covers the backslash through the last hex digit or the '?', and scanning
			// resumes on the character after it.
			if (text[index + 1] == '\'') Index = index + 3;
				else Index = text.IndexOf("?", index); 
			DTE.Text = text.Substring(index, Index - index + 1);
			DisplayTextElementList.Add(DTE);
			return Index + 1;
		}
	}
	/// <summary>
	/// Text is the zero value, so a new element whose Type is never set reads as Text.
	/// </summary>
	public enum E_TextElementType : uint {
		Text, 
		Transition,
		TransitionRange,
		ReferencedObject,
		Symbol
	}
	public class displayTextElement {
		private E_TextElementType _Type;
		private string _Text;
		public E_TextElementType Type {
			get {
				return _Type;
			}
			set {
				_Type = value;
			}
		}
		public string Text {
			get {
				return _Text;
			}
			set {
				_Text = value;
			}
		}
	}
	/// <summary>
	/// Adds the link target that DoRO and CreateLink fill and that GetLinkList copies.
	/// </summary>
	public class displayLinkElement : displayTextElement {
		private string _Link;
		public string Link {
			get {
				return _Link;
			}
			set {
				_Link = value;
			}
		}
	}
}
