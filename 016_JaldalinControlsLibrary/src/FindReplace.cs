using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The find and replace window: finds the steps of the procedure set that hold a text, lists
	/// them (a double click bookmarks one), and in edit mode replaces the text in them.
	/// </summary>
	public class FindReplace : Form
	{
		private TextBox txtFind = new TextBox();
		private TextBox txtReplace = new TextBox();
		private CheckBox cbCase = new CheckBox();
		private Button btnFind = new Button();
		private Button btnReplaceAll = new Button();
		private ListBox lbFound = new ListBox();
		private Label lblReplace = new Label();
		public FindReplace()
		{
			Text = "Find and Replace";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			Size = new System.Drawing.Size(420, 320);
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Dock = DockStyle.Top;
			tlp.ColumnCount = 3;
			tlp.AutoSize = true;
			Label lblFind = new Label(); lblFind.Text = "Find:"; lblFind.AutoSize = true;
			lblReplace.Text = "Replace:"; lblReplace.AutoSize = true;
			txtFind.Width = 220; txtReplace.Width = 220;
			btnFind.Text = "Find All"; btnReplaceAll.Text = "Replace All";
			cbCase.Text = "Match case"; cbCase.AutoSize = true;
			tlp.Controls.Add(lblFind, 0, 0); tlp.Controls.Add(txtFind, 1, 0); tlp.Controls.Add(btnFind, 2, 0);
			tlp.Controls.Add(lblReplace, 0, 1); tlp.Controls.Add(txtReplace, 1, 1); tlp.Controls.Add(btnReplaceAll, 2, 1);
			tlp.Controls.Add(cbCase, 1, 2);
			lbFound.Dock = DockStyle.Fill;
			Controls.Add(lbFound);
			Controls.Add(tlp);
			btnFind.Click += new EventHandler(btnFind_Click);
			btnReplaceAll.Click += new EventHandler(btnReplaceAll_Click);
			lbFound.DoubleClick += new EventHandler(lbFound_DoubleClick);
			FormClosing += new FormClosingEventHandler(FindReplace_FormClosing);
		}
		void FindReplace_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The window is kept for the next request.
			if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); }
		}
		private bool _InApproved;
		/// <summary>An approved procedure set is searched but never changed.</summary>
		public bool InApproved { get { return _InApproved; } set { _InApproved = value; SetReplaceVisible(); } }
		private DocVersionInfo _Mydocversion;
		public DocVersionInfo Mydocversion { get { return _Mydocversion; } set { _Mydocversion = value; } }
		private DisplayBookMarks _MyDisplayBookMarks;
		public DisplayBookMarks MyDisplayBookMarks { get { return _MyDisplayBookMarks; } set { _MyDisplayBookMarks = value; } }
		private bool _ReplaceVisible = true;
		/// <summary>The replace part is offered in edit mode only.</summary>
		public void ToggleReplaceTab(E_ViewMode viewMode)
		{
			_ReplaceVisible = viewMode == E_ViewMode.Edit;
			SetReplaceVisible();
		}
		private void SetReplaceVisible()
		{
			lblReplace.Visible = txtReplace.Visible = btnReplaceAll.Visible = _ReplaceVisible && !_InApproved;
		}
		public void SetFocusToTextBox()
		{
			txtFind.Focus();
			txtFind.SelectAll();
		}
		private ItemInfoList Search()
		{
			if (_Mydocversion == null || txtFind.Text == "") return null;
			return ItemInfoList.GetListFromTextSearch(_Mydocversion.VersionID.ToString(), "", txtFind.Text, cbCase.Checked ? 1 : 0, ItemSearchIncludeLinks.Nothing, false, false, "");
		}
		void btnFind_Click(object sender, EventArgs e)
		{
			lbFound.Items.Clear();
			ItemInfoList found = Search();
			if (found == null) return;
			foreach (ItemInfo ii in found) lbFound.Items.Add(ii);
			if (lbFound.Items.Count == 0) MessageBox.Show(this, "Not found: " + txtFind.Text, "Find");
		}
		void lbFound_DoubleClick(object sender, EventArgs e)
		{
			ItemInfo ii = lbFound.SelectedItem as ItemInfo;
			if (ii != null && _MyDisplayBookMarks != null) _MyDisplayBookMarks.AddBookMark(ii);
		}
		void btnReplaceAll_Click(object sender, EventArgs e)
		{
			ItemInfoList found = Search();
			if (found == null || _InApproved) return;
			StringComparison how = cbCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			int count = 0;
			foreach (ItemInfo ii in found)
				using (Content c = Content.Get(ii.MyContent.ContentID))
				{
					string text = ReplaceText(c.Text, txtFind.Text, txtReplace.Text, how);
					if (text == c.Text) continue;
					c.Text = text;
					c.Save();
					count++;
				}
			MessageBox.Show(this, string.Format("{0} step(s) changed", count), "Replace All");
			btnFind_Click(sender, e);
		}
		private static string ReplaceText(string text, string find, string replace, StringComparison how)
		{
			int i = text.IndexOf(find, how);
			while (i >= 0)
			{
				text = text.Substring(0, i) + replace + text.Substring(i + find.Length);
				i = text.IndexOf(find, i + replace.Length, how);
			}
			return text;
		}
	}
}
