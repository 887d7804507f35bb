using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeCantSpell.Hunspell;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The spell checker of the step editor: walks the procedure's items from the selected one (round to the start), each
	/// checking its own words (EditItem.SpellCheckNext) against the en_US Hunspell dictionary
	/// (Debian's hunspell-en-us, read by WeCantSpell.Hunspell).
	/// </summary>
	public class ObvolorSpellCheck
	{
		private EditItem _MyEditItem;
		/// <summary>The item the check starts from.</summary>
		public EditItem MyEditItem { get { return _MyEditItem; } set { _MyEditItem = value; } }
		public void DoSpellCheck()
		{
			if (_MyEditItem == null || _MyEditItem.IsDisposed || _MyEditItem.MyStepPanel == null) return;
			if (Dictionary == null)
			{
				MessageBox.Show("No spell-check dictionary was found (" + string.Join(", ", DictionaryPaths) + ").", "Spell Check", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			_Ignored.Clear();
			List<EditItem> items = FindReplace.ItemsInOrder(_MyEditItem.MyStepPanel);
			// from the selected item to the end, then round from the start to the item before it
			for (int k = 0, i = Math.Max(0, items.IndexOf(_MyEditItem)); k < items.Count; k++)
				if (!items[(i + k) % items.Count].SpellCheckNext()) return;
			MessageBox.Show("The spell check is complete.", "Spell Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		// Debian's hunspell-en-us, or a copy beside the program.
		private static readonly string[] DictionaryPaths = { "/usr/share/hunspell/en_US.dic", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "en_US.dic") };
		private static WordList _Dictionary;
		internal static WordList Dictionary
		{
			get
			{
				if (_Dictionary == null)
					foreach (string path in DictionaryPaths)
						if (File.Exists(path)) { _Dictionary = WordList.CreateFromFiles(path); break; }
				return _Dictionary;
			}
		}
		private static HashSet<string> _Ignored = new HashSet<string>();
		// A word: letters, with inner apostrophes; a run of letters joined to digits is no word.
		private static readonly Regex WordPattern = new Regex(@"\b[A-Za-z]+(?:'[A-Za-z]+)*\b");
		// Link markup, where a box still holds it as text: not checked.
		private static readonly Regex LinkPattern = new Regex(@"<START\]|#Link:.*?\[END>", RegexOptions.Singleline);
		/// <summary>The first word at or after start that is neither in the dictionary nor ignored, or null.</summary>
		internal static Match NextUnknownWord(string text, int start)
		{
			MatchCollection links = LinkPattern.Matches(text);
			for (Match m = WordPattern.Match(text, start); m.Success; m = m.NextMatch())
			{
				bool inLink = false;
				foreach (Match l in links) inLink |= m.Index >= l.Index && m.Index < l.Index + l.Length;
				if (!inLink && !_Ignored.Contains(m.Value) && Dictionary != null && !Dictionary.Check(m.Value)) return m;
			}
			return null;
		}
		/// <summary>Offers the suggestions for an unknown word: Yes (change it to what is chosen, where the text may be changed), Ignore, or Cancel.</summary>
		internal static DialogResult Ask(IWin32Window owner, string word, bool canChange, out string change)
		{
			using (SpellDialog dlg = new SpellDialog(word, Dictionary.Suggest(word), canChange))
			{
				DialogResult dr = dlg.ShowDialog(owner);
				change = dlg.Change;
				if (dr == DialogResult.Ignore) _Ignored.Add(word);
				return dr == DialogResult.Yes && change != "" ? DialogResult.Yes : dr == DialogResult.Cancel ? DialogResult.Cancel : DialogResult.Ignore;
			}
		}
		private class SpellDialog : Form
		{
			private TextBox txtChange = new TextBox();
			private ListBox lstSuggestions = new ListBox();
			public string Change { get { return txtChange.Text; } }
			public SpellDialog(string word, IEnumerable<string> suggestions, bool canChange)
			{
				Text = "Spell Check";
				FormBorderStyle = FormBorderStyle.FixedDialog;
				StartPosition = FormStartPosition.CenterScreen;
				ShowInTaskbar = false;
				MinimizeBox = MaximizeBox = false;
				Size = new System.Drawing.Size(360, 250);
				Label lbl = new Label();
				lbl.Text = "Not in the dictionary: " + word;
				lbl.SetBounds(10, 10, 330, 20);
				txtChange.Name = "txtChange";
				txtChange.SetBounds(10, 35, 220, 20);
				lstSuggestions.Name = "lstSuggestions";
				lstSuggestions.SetBounds(10, 60, 220, 140);
				foreach (string s in suggestions) lstSuggestions.Items.Add(s);
				if (lstSuggestions.Items.Count > 0) txtChange.Text = (string)lstSuggestions.Items[0];
				lstSuggestions.SelectedIndexChanged += delegate { if (lstSuggestions.SelectedItem != null) txtChange.Text = (string)lstSuggestions.SelectedItem; };
				Button btnChange = AddButton("btnChange", "Change", DialogResult.Yes, 35);
				// a step shown read-only (view mode) is checked, not changed
				btnChange.Enabled = canChange;
				AddButton("btnIgnore", "Ignore", DialogResult.Ignore, 65);
				CancelButton = AddButton("btnCancel", "Cancel", DialogResult.Cancel, 95);
				AcceptButton = btnChange;
				lstSuggestions.DoubleClick += delegate { btnChange.PerformClick(); };
				Controls.AddRange(new Control[] { lbl, txtChange, lstSuggestions });
			}
			private Button AddButton(string name, string text, DialogResult result, int top)
			{
				Button btn = new Button();
				btn.Name = name;
				btn.Text = text;
				btn.DialogResult = result;
				btn.SetBounds(245, top, 90, 25);
				Controls.Add(btn);
				return btn;
			}
		}
	}
}
