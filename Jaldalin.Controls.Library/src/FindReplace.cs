using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The find and replace window of the step editor: from the selected item, finds the next
	/// occurrence of a text in the procedure's items (forwards or back, with case and whole-word
	/// options) and selects it; in edit mode replaces it, or every occurrence, and saves the items.
	/// </summary>
	public class FindReplace : Form
	{
		private TextBox txtFind = new TextBox();
		private TextBox txtReplace = new TextBox();
		private CheckBox cbCase = new CheckBox();
		private CheckBox cbWholeWord = new CheckBox();
		private CheckBox cbReverse = new CheckBox();
		private Button btnFindNext = new Button();
		private Button btnReplace = new Button();
		private Button btnReplaceAll = new Button();
		private Button btnBookmark = new Button();
		private Label lblReplace = new Label();
		private Label lblStatus = new Label();
		public FindReplace()
		{
			Text = "Find and Replace";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new System.Drawing.Size(440, 210);
			System.Drawing.Rectangle wa = Screen.PrimaryScreen.WorkingArea;
			Location = new System.Drawing.Point(wa.Right - Width - 20, wa.Bottom - Height - 40);
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Dock = DockStyle.Fill;
			tlp.ColumnCount = 3;
			Label lblFind = new Label(); lblFind.Text = "Find:"; lblFind.AutoSize = true;
			lblReplace.Text = "Replace:"; lblReplace.AutoSize = true;
			txtFind.Width = 220; txtReplace.Width = 220;
			btnFindNext.Text = "Find Next"; btnReplace.Text = "Replace"; btnReplaceAll.Text = "Replace All"; btnBookmark.Text = "Bookmark";
			cbCase.Text = "Match case"; cbWholeWord.Text = "Whole word"; cbReverse.Text = "Search up";
			cbCase.AutoSize = cbWholeWord.AutoSize = cbReverse.AutoSize = true;
			tlp.Controls.Add(lblFind, 0, 0); tlp.Controls.Add(txtFind, 1, 0); tlp.Controls.Add(btnFindNext, 2, 0);
			tlp.Controls.Add(lblReplace, 0, 1); tlp.Controls.Add(txtReplace, 1, 1); tlp.Controls.Add(btnReplace, 2, 1);
			tlp.Controls.Add(cbCase, 1, 2); tlp.Controls.Add(btnReplaceAll, 2, 2);
			tlp.Controls.Add(cbWholeWord, 1, 3); tlp.Controls.Add(btnBookmark, 2, 3);
			tlp.Controls.Add(cbReverse, 1, 4);
			lblStatus.AutoSize = true;
			tlp.Controls.Add(lblStatus, 0, 5); tlp.SetColumnSpan(lblStatus, 3);
			txtFind.Name = "txtFind"; txtReplace.Name = "txtReplace";
			Controls.Add(tlp);
			AcceptButton = btnFindNext;
			btnFindNext.Click += delegate { FindNext(); };
			btnReplace.Click += delegate { Replace(); };
			btnReplaceAll.Click += delegate { ReplaceAll(); };
			btnBookmark.Click += new EventHandler(btnBookmark_Click);
			FormClosing += new FormClosingEventHandler(FindReplace_FormClosing);
		}
		void FindReplace_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The window is kept for the next request.
			if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); }
			ShowFound(null);
		}
		private StepRTB _Found;
		/// <summary>The text found stays highlighted in its box while this window has the focus.</summary>
		private void ShowFound(StepRTB rtb)
		{
			if (_Found != null && !_Found.IsDisposed) _Found.HideSelection = true;
			_Found = rtb;
			if (rtb != null) rtb.HideSelection = false;
		}
		private bool _InApproved;
		/// <summary>An approved procedure set is searched but never changed.</summary>
		public bool InApproved { get { return _InApproved; } set { _InApproved = value; SetReplaceVisible(); } }
		private DocVersionInfo _Mydocversion;
		public DocVersionInfo Mydocversion { get { return _Mydocversion; } set { _Mydocversion = value; } }
		private DisplayBookMarks _MyDisplayBookMarks;
		public DisplayBookMarks MyDisplayBookMarks { get { return _MyDisplayBookMarks; } set { _MyDisplayBookMarks = value; } }
		private EditItem _MyEditItem;
		/// <summary>The item the search goes on from (the one last found, or selected when the window opened).</summary>
		public EditItem MyEditItem { get { return _MyEditItem; } set { _MyEditItem = value; } }
		/// <summary>The item selected in the editor now, which the user may have moved to since.</summary>
		private EditItem CurrentItem
		{
			get
			{
				if (_MyEditItem == null || _MyEditItem.IsDisposed || _MyEditItem.MyStepPanel == null) return null;
				EditItem sel = _MyEditItem.MyStepPanel.SelectedEditItem;
				return sel != null && !sel.IsDisposed ? sel : _MyEditItem;
			}
		}
		private bool _ReplaceVisible = true;
		/// <summary>The replace part is offered in edit mode only.</summary>
		public void ToggleReplaceTab(E_ViewMode viewMode)
		{
			_ReplaceVisible = viewMode == E_ViewMode.Edit;
			SetReplaceVisible();
		}
		private void SetReplaceVisible()
		{
			lblReplace.Visible = txtReplace.Visible = btnReplace.Visible = btnReplaceAll.Visible = _ReplaceVisible && !_InApproved;
		}
		/// <summary>Puts the caret in the find box, which takes the editor's selected text if there is one.</summary>
		public void SetFocusToTextBox()
		{
			EditItem ei = CurrentItem;
			string sel = ei == null ? null : ei.SelectedTextForFind;
			if (!string.IsNullOrEmpty(sel) && !sel.Contains("\n")) txtFind.Text = sel;
			txtFind.Focus();
			txtFind.SelectAll();
		}
		/// <summary>The items shown in a step panel, in the order of the procedure.</summary>
		internal static List<EditItem> ItemsInOrder(StepPanel sp)
		{
			List<EditItem> order = new List<EditItem>();
			foreach (EditItem top in sp.TopEditItems) AddInOrder(top, order);
			return order;
		}
		private static void AddInOrder(EditItem ei, List<EditItem> order)
		{
			foreach (EditItem b in ei.MyBeforeEditItems) AddInOrder(b, order);
			order.Add(ei);
			foreach (EditItem r in ei.MyRNOEditItems) AddInOrder(r, order);
			foreach (EditItem a in ei.MyAfterEditItems) AddInOrder(a, order);
		}
		/// <summary>
		/// Selects the next occurrence after the selection (before it when searching up), going on
		/// through the following items and round to the one it started from.
		/// </summary>
		public bool FindNext()
		{
			EditItem start = CurrentItem;
			lblStatus.Text = "";
			if (start == null || txtFind.Text == "") return false;
			bool reverse = cbReverse.Checked;
			List<EditItem> items = ItemsInOrder(start.MyStepPanel);
			int i = Math.Max(0, items.IndexOf(start)), n = items.Count;
			for (int k = 0; k <= n; k++)
			{
				EditItem ei = items[((reverse ? i - k : i + k) % n + n) % n];
				if (k > 0)
				{
					if (reverse) ei.PositionToEnd(); else ei.PositionToStart();
				}
				if (ei.FindText(txtFind.Text, cbCase.Checked, cbWholeWord.Checked, reverse))
				{
					_MyEditItem = ei;
					ei.MyStepPanel.SelectedEditItem = ei;
					// The main window, following the selection, may take the focus: the keys stay here.
					if (ActiveControl != null) ActiveControl.Focus();
					ShowFound(ei.MyStepRTB);
					return true;
				}
			}
			lblStatus.Text = "Not found: " + txtFind.Text;
			return false;
		}
		/// <summary>Replaces the selected occurrence (or the next one) and selects the one after it.</summary>
		public void Replace()
		{
			EditItem ei = CurrentItem;
			if (ei == null || txtFind.Text == "" || _InApproved) return;
			if (ei.ReplaceText(txtReplace.Text, txtFind.Text, cbCase.Checked, cbWholeWord.Checked, cbReverse.Checked, false, this) == DialogResult.Yes)
				ei.SaveContents();
			FindNext();
		}
		/// <summary>Replaces every occurrence in the procedure's items and saves the items changed.</summary>
		public int ReplaceAll()
		{
			EditItem start = CurrentItem;
			if (start == null || txtFind.Text == "" || _InApproved) return 0;
			int count = 0;
			foreach (EditItem ei in ItemsInOrder(start.MyStepPanel))
			{
				int before = count;
				ei.PositionToStart();
				while (ei.ReplaceText(txtReplace.Text, txtFind.Text, cbCase.Checked, cbWholeWord.Checked, false, false, this) == DialogResult.Yes)
					count++;
				if (count > before) ei.SaveContents();
			}
			lblStatus.Text = string.Format("{0} occurrence(s) replaced", count);
			return count;
		}
		void btnBookmark_Click(object sender, EventArgs e)
		{
			EditItem ei = CurrentItem;
			if (ei != null && _MyDisplayBookMarks != null) _MyDisplayBookMarks.AddBookMark(ei.MyItemInfo);
		}
	}
}
