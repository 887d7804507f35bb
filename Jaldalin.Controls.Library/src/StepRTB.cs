using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void StepRTBEvent(object sender, EventArgs args);
	public delegate void StepRTBLinkEvent(object sender, StepPanelLinkEventArgs args);
	public delegate void StepRTBRoEvent(object sender, StepRTBRoEventArgs args);
	/// <summary>An RO value chosen for the text: the link to keep and the value shown.</summary>
	public class StepRTBRoEventArgs : EventArgs
	{
		private string _ValText;
		public string ValText { get { return _ValText; } }
		private string _LinkText;
		public string LinkText { get { return _LinkText; } }
		public StepRTBRoEventArgs(string valText, string linkText)
		{
			_ValText = valText;
			_LinkText = linkText;
		}
	}
	/// <summary>
	/// The rich text box in which the text of an item is edited. MyItemInfo loads the item's text
	/// through DisplayText (kept as OrigDisplayText, which saves it back); links (transitions and
	/// ROs) are kept in the RTF as hidden text: \v &lt;START]\v0 shown text\v #Link:...[END&gt;\v0.
	/// </summary>
	public partial class StepRTB : RichTextBox
	{
		public enum RangeStatus : int
		{
			NoContainedLinks = 0, Before_After = 1, Before_EndLink = 2, Before_EndBox = 3, Before_Between = 4
		}
		private static FontFamily _MyFontFamily = null;
		/// <summary>A font family that replaces the format's in the editor (chosen by the main window).</summary>
		public static FontFamily MyFontFamily
		{
			get { return _MyFontFamily; }
			set { _MyFontFamily = value; }
		}
		public StepRTB() { }
		public StepRTB(IContainer container)
		{
			container.Add(this);
		}
		#region Events
		public event StepRTBRoEvent RoInsert;
		public void OnRoInsert(object sender, StepRTBRoEventArgs args) { if (RoInsert != null) RoInsert(sender, args); }
		public event StepRTBEvent DoSaveContents;
		public void OnDoSaveContents(object sender, EventArgs args) { if (DoSaveContents != null) DoSaveContents(sender, args); }
		public event StepRTBEvent ReturnToEditor;
		public void OnReturnToEditor(object sender, EventArgs args) { if (ReturnToEditor != null) ReturnToEditor(sender, args); }
		public event StepRTBLinkEvent LinkChanged;
		public void OnLinkChanged(object sender, StepPanelLinkEventArgs args) { if (LinkChanged != null) LinkChanged(sender, args); }
		public void RemoveEventHandlers()
		{
			RoInsert = null;
			DoSaveContents = null;
			ReturnToEditor = null;
			LinkChanged = null;
		}
		#endregion
		#region Properties
		private E_FieldToEdit _FieldToEdit = E_FieldToEdit.StepText;
		public E_FieldToEdit FieldToEdit { get { return _FieldToEdit; } set { _FieldToEdit = value; } }
		private E_ViewMode _VwMode = E_ViewMode.Edit;
		public E_ViewMode VwMode { get { return _VwMode; } set { _VwMode = value; ReadOnly = value == E_ViewMode.View; } }
		private bool _ActiveMode = false;
		public bool ActiveMode { get { return _ActiveMode; } set { _ActiveMode = value; } }
		private bool _EditMode = true;
		public bool EditMode { get { return _EditMode; } set { _EditMode = value; } }
		private Size _AdjustSize;
		public Size AdjustSize { get { return _AdjustSize; } set { _AdjustSize = value; } }
		private Rectangle _ContentsRectangle;
		public Rectangle ContentsRectangle { get { return _ContentsRectangle; } set { _ContentsRectangle = value; } }
		// Line-drawing characters that join the characters above, below, left and right of them.
		private string _CheckAbove = "|│└┬┼├┌┴┐┤";
		public string CheckAbove { get { return _CheckAbove; } set { _CheckAbove = value; } }
		private string _CheckBelow = "|│";
		public string CheckBelow { get { return _CheckBelow; } set { _CheckBelow = value; } }
		private string _CheckLeft = "-─┤┬├┼┌┐└‑";
		public string CheckLeft { get { return _CheckLeft; } set { _CheckLeft = value; } }
		private string _CheckRight = "-─‑";
		public string CheckRight { get { return _CheckRight; } set { _CheckRight = value; } }
		private Font _FormatFont;
		public Font FormatFont { get { return _FormatFont; } set { _FormatFont = value; } }
		private string _MyClassName = "RichEdit20W";
		public string MyClassName { get { return _MyClassName; } set { _MyClassName = value; } }
		private string _OrigRTF;
		public string OrigRTF { get { return _OrigRTF; } set { _OrigRTF = value; } }
		private bool _ProcessKeystrokes = true;
		public bool ProcessKeystrokes { get { return _ProcessKeystrokes; } set { _ProcessKeystrokes = value; } }
		private RangeStatus _RTBRangeStatus = RangeStatus.NoContainedLinks;
		public RangeStatus RTBRangeStatus { get { return _RTBRangeStatus; } set { _RTBRangeStatus = value; } }
		private bool _ShowDebug = false;
		public bool ShowDebug { get { return _ShowDebug; } set { _ShowDebug = value; } }
		private ContextMenuStrip _ThisContextMenuStrip;
		public ContextMenuStrip ThisContextMenuStrip { get { return _ThisContextMenuStrip; } set { _ThisContextMenuStrip = value; } }
		private string _MyLinkText;
		/// <summary>The link (#Link:...) the caret stands in, or null.</summary>
		public string MyLinkText
		{
			get { return _MyLinkText; }
			set
			{
				if (value == _MyLinkText) return;
				_MyLinkText = value;
				OnLinkChanged(this, new StepPanelLinkEventArgs(value));
			}
		}
		/// <summary>The font table of the box's RTF.</summary>
		public string FontTable { get { return Regex.Match(Rtf, @"\{\\fonttbl.*?\}\}", RegexOptions.Singleline).Value; } }
		private DisplayText _OrigDisplayText;
		public DisplayText OrigDisplayText { get { return _OrigDisplayText; } set { _OrigDisplayText = value; } }
		private ItemInfo _MyItemInfo;
		/// <summary>The item whose text is edited; setting it loads the text (FieldToEdit) as RTF.</summary>
		public ItemInfo MyItemInfo
		{
			get { return _MyItemInfo; }
			set
			{
				_MyItemInfo = value;
				if (value == null) return;
				OrigDisplayText = new DisplayText(value, E_EditPrintMode.Edit, VwMode, VwMode == E_ViewMode.View, FieldToEdit, true, null, null, false);
				Font = OrigDisplayText.TextFont.WindowsFont;
				if (_MyFontFamily != null) Font = new Font(_MyFontFamily, Font.Size, Font.Style);
				SetRtf(OrigDisplayText.StartText);
				OrigRTF = Rtf;
				ResetLinks();
				ClearUndoRedo();
			}
		}
		#endregion
		#region Text
		// Hidden runs (\v ...\v0) are put in groups of their own, {\v ...}, the same RTF to a
		// reader that ends them at \v0 and one that only ends them with their group (Mono's).
		private static string GroupHidden(string rtf)
		{
			return Regex.Replace(rtf, @"\\v (.*?)\\v0 ?", @"{\v $1}", RegexOptions.Singleline);
		}
		private void SetRtf(string text)
		{
			if (!string.IsNullOrEmpty(text)) text = ScriptsToSizes(text);
			if (string.IsNullOrEmpty(text)) Text = "";
			else if (text.StartsWith(@"{\rtf"))
			{
				Rtf = PadRuns(GroupHidden(text));
				RemovePads();
			}
			else
			{
				Text = "";
				AddRtfText(text);
			}
		}
		// Mono's RTF reader gives a run of one character the format of the run before it: each run is
		// read with a pad character after it, which is taken out again once the text is in the box
		// (a run of one space too, between two format changes).
		private const char Pad = '\x7F';
		private static string PadRuns(string rtf)
		{
			return Regex.Replace(rtf, @"(?<=[^;}\s\\{]|  )(?=\\(?:b|i|ul|ulnone|up|dn|fs|v)(?:-?[0-9]+)?(?![a-z])|\})", Pad.ToString());
		}
		private void RemovePads()
		{
			for (int i = Text.IndexOf(Pad); i >= 0; i = Text.IndexOf(Pad))
			{
				Select(i, 1);
				SelectedText = "";
			}
		}
		/// <summary>Shows text (the stored form, RTF commands without the RTF header) in a font.</summary>
		public void SetupRichText(string text, VE_Font vFont)
		{
			DisplayText dt = new DisplayText(text, vFont, true);
			Font = vFont.WindowsFont;
			SetRtf(dt.StartText);
		}
		/// <summary>Replaces the selection with stored-form text (RTF commands) in the box's font.</summary>
		public void AddRtfText(string text)
		{
			int start = SelectionStart, others = TextLength - SelectionLength;
			// the style of the item's font too (a high level step's bold): the box's window, made first (RTBItem), does not add it
			string style = (Font.Bold ? @"\b" : "") + (Font.Italic ? @"\i" : "") + (Font.Underline ? @"\ul" : "");
			SelectedRtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 " + Font.Name + @";}}{\colortbl ;\red0\green0\blue255;}\f0\fs" + (int)(Font.SizeInPoints * 2) + style + " " + PadRuns(GroupHidden(text)) + "}";
			RemovePads();
			Select(Math.Min(start + TextLength - others, TextLength), 0);
		}
		private static string ToRtfText(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.AppendFormat("\\u{0}?", (int)c);
				else sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>Puts a link (shown text and hidden link data) where the selection is.</summary>
		private void InsertLink(string text, string link)
		{
			_Links.Add(new KeyValuePair<string, string>(ToRtfText(text), link));
			AddRtfText(@"\v <START]\v0 " + ToRtfText(text) + @"\v " + link + @"[END>\v0 ");
		}
		// A link in stored text: its shown text (group 1) and its data (group 2).
		private const string LinkPattern = @"\\v <START\](?:\\v0 ?)(.*?)\\v (#Link:.*?)\[END>\\v0 ?";
		private List<KeyValuePair<string, string>> _Links = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// The stored form of the box's text. Where the box's RTF lost the links' hidden data (Mono's
		/// RichTextBox keeps no hidden text), the links loaded or inserted are put back around their
		/// shown text, in order.
		/// </summary>
		/// <summary>Takes the links from the stored text (after a load or a save, which gives new links their ids).</summary>
		public void ResetLinks()
		{
			_Links.Clear();
			foreach (Match m in Regex.Matches(OrigDisplayText.OriginalText ?? "", LinkPattern))
				_Links.Add(new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value));
		}
		public string GetDbText()
		{
			string db = OrigDisplayText.RtfToDbText(Latin1ToUnicode(SizesToScripts(Regex.Replace(Rtf, "\r?\n", "\r\n")))).Replace("<BackSlash>", "\\\\");
			if (db.Contains("<START]")) return db;
			int pos = 0;
			foreach (KeyValuePair<string, string> link in _Links)
			{
				if (link.Key == "") continue;
				// The shown text may hold hard spaces where the stored one has spaces.
				string[] words = Regex.Split(link.Key, @" |\\u160\?");
				for (int w = 0; w < words.Length; w++) words[w] = Regex.Escape(words[w]);
				Match m = new Regex(string.Join(@"(?: |\\u160\?)", words)).Match(db, pos);
				if (!m.Success) continue;
				string linked = @"\v <START]\v0 " + link.Key + @"\v " + link.Value + @"[END>\v0 ";
				db = db.Substring(0, m.Index) + linked + db.Substring(m.Index + m.Length);
				pos = m.Index + linked.Length;
			}
			return db;
		}
		public void InsertTran(string text, string link) { InsertLink(text, link); }
		public void InsertRO(string value, string link) { InsertLink(value, link); }
		/// <summary>Puts an RO value with its link where the selection is (or replaces the selected link).</summary>
		public void UpdateStepRtb(string linkText, string valText)
		{
			InsertLink(valText, linkText);
		}
		#region Undo
		// The box's own undo (Mono's) joins several changes into one; each change's RTF is kept here instead
		// (with its characters above 255 as \uN?, which Mono's reads back right).
		private Stack<string> _UndoRtf = new Stack<string>();
		private Stack<string> _RedoRtf = new Stack<string>();
		private string _LastRtf;
		private bool _Restoring = false;
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			RememberChange();
		}
		/// <summary>Keeps the text as it was before the change just made, for Undo.</summary>
		private void RememberChange()
		{
			if (_Restoring) return;
			string now = Latin1ToUnicode(Rtf);
			if (_LastRtf != null && now != _LastRtf)
			{
				_UndoRtf.Push(_LastRtf);
				_RedoRtf.Clear();
			}
			_LastRtf = now;
		}
		public void ClearUndoRedo()
		{
			ClearUndo();
			_UndoRtf.Clear();
			_RedoRtf.Clear();
			_LastRtf = Latin1ToUnicode(Rtf);
		}
		public new bool CanUndo { get { return _UndoRtf.Count > 0; } }
		public new bool CanRedo { get { return _RedoRtf.Count > 0; } }
		public new void Undo() { if (CanUndo) { _RedoRtf.Push(Latin1ToUnicode(Rtf)); Restore(_UndoRtf.Pop()); } }
		public new void Redo() { if (CanRedo) { _UndoRtf.Push(Latin1ToUnicode(Rtf)); Restore(_RedoRtf.Pop()); } }
		private void Restore(string rtf)
		{
			int sel = SelectionStart;
			_Restoring = true;
			// the box's RTF ends its text with a \par, which read again would add an empty line
			try
			{
				Rtf = PadRuns(Regex.Replace(rtf, @"\\par\s*\}\s*$", "}"));
				RemovePads();
			}
			finally { _Restoring = false; }
			_LastRtf = Latin1ToUnicode(Rtf);
			Select(Math.Min(sel, TextLength), 0);
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// a step shown read-only (view mode) is not changed: the ribbon's Undo and Redo are disabled there too
			if (keyData == (Keys.Control | Keys.Z)) { if (!ReadOnly) Undo(); return true; }
			if (keyData == (Keys.Control | Keys.Y)) { if (!ReadOnly) Redo(); return true; }
			if (keyData == (Keys.Control | Keys.V) && !ReadOnly) { PasteText(); return true; }
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		/// <summary>How far (in points) superscript text is raised and subscript lowered.</summary>
		public const int ScriptOffset = 3;
		/// <summary>Turns a style (bold, italics, underline) of the selection on, or off where all of it has it.</summary>
		public void ToggleFontStyle(FontStyle style)
		{
			Font f = SelectionFont ?? Font;
			SelectionFont = new Font(f, (f.Style & style) == style ? f.Style & ~style : f.Style | style);
			RememberChange();
		}
		// Superscript and subscript text is shown smaller, in a size of its own (in half points), which
		// the stored text turns into \up2 and \dn2: the box's RTF (Mono's) keeps no character offset.
		private int BaseHalfPoints { get { return (int)Math.Round(Font.SizeInPoints * 2); } }
		private int SuperHalfPoints { get { return BaseHalfPoints * 7 / 20 * 2; } }
		private int SubHalfPoints { get { return SuperHalfPoints - 2; } }
		/// <summary>Makes the selection superscript (offset above 0) or subscript (below 0), or plain again when it is already.</summary>
		public void ToggleCharOffset(int offset)
		{
			Font f = SelectionFont ?? Font;
			int hp = offset > 0 ? SuperHalfPoints : SubHalfPoints;
			bool already = (int)Math.Round(f.SizeInPoints * 2) == hp;
			SelectionFont = new Font(f.FontFamily, already ? Font.SizeInPoints : hp / 2f, f.Style);
			RememberChange();
		}
		/// <summary>Characters the box's RTF writes as \'hh (symbols, hard spaces) in the stored form: \'HH below 256 (as the search panel looks for them), \uN? above.</summary>
		// (Mono's writes any character above 127 as \' and its code in hex, two digits or more, so the
		// characters of the text, in order, tell where each code ends.)
		private string Latin1ToUnicode(string rtf)
		{
			List<char> chars = new List<char>();
			foreach (char c in Text) if (c > 127 && c != Pad) chars.Add(c);
			int k = 0;
			return Regex.Replace(rtf, @"\\'([0-9a-fA-F]{2,4})", delegate(Match m)
			{
				if (k >= chars.Count) return m.Value;
				string hex = ((int)chars[k]).ToString("X2");
				if (!m.Groups[1].Value.StartsWith(hex, StringComparison.OrdinalIgnoreCase)) return m.Value;
				int code = chars[k++];
				return (code < 256 ? @"\'" + hex : @"\u" + code + "?") + m.Groups[1].Value.Substring(hex.Length);
			});
		}
		/// <summary>Stored superscript and subscript runs (\up, \dn) in the sizes the box shows them in.</summary>
		private string ScriptsToSizes(string text)
		{
			text = Regex.Replace(text, @"\\up[1-9] ?(.*?)\\up0 ?", @"{\fs" + SuperHalfPoints + " $1}", RegexOptions.Singleline);
			return Regex.Replace(text, @"\\dn[1-9] ?(.*?)\\dn0 ?", @"{\fs" + SubHalfPoints + " $1}", RegexOptions.Singleline);
		}
		/// <summary>The box's RTF with its superscript and subscript sizes as \up2 ... \up0 and \dn2 ... \dn0.</summary>
		private string SizesToScripts(string rtf)
		{
			string open = null;
			rtf = Regex.Replace(rtf, @"\\fs([0-9]+) ?", delegate(Match m)
			{
				int hp = int.Parse(m.Groups[1].Value);
				string close = open == null ? "" : open + "0 ";
				open = hp == SuperHalfPoints ? @"\up" : hp == SubHalfPoints ? @"\dn" : null;
				return close + (open == null ? m.Value : open + "2 ");
			});
			// closed at the end of the text: before its last \par (not \pard), or the closing brace where the box wrote none
			Match end = Regex.Match(rtf, @"(\\par\s*)?\}\s*$");
			return open == null || !end.Success ? rtf : rtf.Insert(end.Index, open + "0 ");
		}
		/// <summary>Pastes the clipboard's text; as plain text, without returns, as the options ask.</summary>
		public void PasteText()
		{
			if (!StepTabRibbon.PastePlainTextSetting && !StepTabRibbon.PasteNoReturnsSetting && Clipboard.ContainsText(TextDataFormat.Rtf))
			{
				Paste();
				return;
			}
			if (!Clipboard.ContainsText()) return;
			string text = Clipboard.GetText().TrimEnd('\r', '\n');
			if (StepTabRibbon.PasteNoReturnsSetting) text = Regex.Replace(text, @"\s*[\r\n]+\s*", " ");
			SelectedText = text;
		}
		/// <summary>Sends keys to this box as a user would type them (used when importing Word paragraphs).</summary>
		/// (The keys the import of Word contents sends are done here as the editor does them, on the
		/// item selected in the step panel: Ctrl+Down goes to the next item, Ctrl+Shift+B makes a step
		/// before the selected one (a section's first step), Ctrl+Shift+I one after it, Ctrl+A selects
		/// the text and Ctrl+V pastes.)
		public void RtbSendKeys(string keys)
		{
			StepPanel panel = null;
			for (Control c = Parent; c != null && panel == null; c = c.Parent) panel = c as StepPanel;
			EditItem ei = panel == null ? null : panel.SelectedEditItem;
			StepRTB target = ei == null || ei.MyStepRTB == null ? this : ei.MyStepRTB;
			bool section = ei != null && ei.MyItemInfo.IsSection;
			switch (keys)
			{
				case "^{DOWN}": if (ei != null) panel.CursorMovement(ei, Point.Empty, E_ArrowKeys.Down); break;
				case "^+b":
				case "^+i":
					if (ei == null) break;
					if (section) ei.AddChildItem(E_FromType.Step, ei.ChildStepType(E_FromType.Step));
					else ei.AddSiblingItem(keys == "^+b", null);
					break;
				case "^a": target.SelectAll(); break;
				case "^v": target.PasteText(); break;
				default:
					target.Focus();
					SendKeys.SendWait(keys);
					break;
			}
		}
		#endregion
	}
}
