using System;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The ribbon's table commands: insert a table under the selected step; for a selected table,
	/// insert and delete rows and columns, merge and split cells, and the borders of the selected
	/// cells (BorderSelectionPanel).
	/// </summary>
	public partial class StepTabRibbon
	{
		private ToolStripDropDownButton btnTable = new ToolStripDropDownButton("Table");
		private ToolStripMenuItem btnInsTable = new ToolStripMenuItem("Insert Table...");
		private ToolStripMenuItem[] _TableCommands;
		private GridItem MyGridItem { get { return MyEditItem as GridItem; } }
		private void SetupTableMenu()
		{
			btnInsTable.Click += new EventHandler(btnInsTable_Click);
			btnTable.DropDownItems.Add(btnInsTable);
			btnTable.DropDownItems.Add(new ToolStripSeparator());
			_TableCommands = new ToolStripMenuItem[] {
				TableCommand("Insert Row", delegate(GridItem gi) { gi.InsertRowAfter(); }),
				TableCommand("Delete Row", delegate(GridItem gi) { gi.RemoveSelectedRows(); }),
				TableCommand("Insert Column", delegate(GridItem gi) { gi.InsertColumnAfter(); }),
				TableCommand("Delete Column", delegate(GridItem gi) { gi.RemoveSelectedColumns(); }),
				TableCommand("Merge Cells", delegate(GridItem gi) { gi.MergeCells(); }),
				TableCommand("Split Cells", delegate(GridItem gi) { gi.SplitCells(); }),
				TableCommand("Borders...", ShowBorders) };
			btnTable.DropDownItems.AddRange(_TableCommands);
			_Strip.Items.Add(btnTable);
		}
		private ToolStripMenuItem TableCommand(string text, Action<GridItem> command)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.Click += delegate { if (MyGridItem != null) command(MyGridItem); };
			return item;
		}
		/// <summary>Insert Table for a step; the other commands for a table, in edit mode.</summary>
		private void SetTableMenuEnabling(bool edit)
		{
			ItemInfo ii = MyEditItem == null ? null : MyEditItem.MyItemInfo;
			btnInsTable.Enabled = edit && ii != null && ii.IsStep && !ii.IsTable && !ii.IsFigure;
			foreach (ToolStripMenuItem item in _TableCommands) item.Enabled = edit && MyGridItem != null;
		}
		void btnInsTable_Click(object sender, EventArgs e)
		{
			EditItem stepItem = MyEditItem;
			using (Form dlg = new Form())
			{
				dlg.Text = "Insert Table";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(220, 110);
				dlg.MinimizeBox = dlg.MaximizeBox = false;
				NumericUpDown rows = new NumericUpDown(), cols = new NumericUpDown();
				rows.Name = "Rows"; cols.Name = "Columns";
				rows.Minimum = cols.Minimum = 1; rows.Maximum = cols.Maximum = 50;
				rows.Value = 3; cols.Value = 2;
				rows.Location = new Point(100, 10); cols.Location = new Point(100, 40);
				rows.Width = cols.Width = 60;
				Label lr = new Label(), lc = new Label();
				lr.Text = "Rows:"; lc.Text = "Columns:";
				lr.Location = new Point(10, 12); lc.Location = new Point(10, 42);
				lr.AutoSize = lc.AutoSize = true;
				Button ok = new Button(), cancel = new Button();
				ok.Text = "OK"; cancel.Text = "Cancel";
				ok.DialogResult = DialogResult.OK; cancel.DialogResult = DialogResult.Cancel;
				ok.Location = new Point(50, 75); cancel.Location = new Point(135, 75);
				ok.Width = cancel.Width = 75;
				dlg.Controls.AddRange(new Control[] { lr, rows, lc, cols, ok, cancel });
				dlg.AcceptButton = ok; dlg.CancelButton = cancel;
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				stepItem.SaveContents();
				GridItem.InsertTable(stepItem, (int)rows.Value, (int)cols.Value);
			}
		}
		/// <summary>The border picker for the selected cells: a line style, then a click on a side sets it; Close ends.</summary>
		private void ShowBorders(GridItem gi)
		{
			using (Form dlg = new Form())
			{
				dlg.Text = "Table Borders";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.MinimizeBox = dlg.MaximizeBox = false;
				dlg.ClientSize = new Size(250, 150);
				BorderListBox list = new BorderListBox();
				list.Location = new Point(10, 10);
				list.Size = new Size(100, 100);
				BorderSelectionPanel panel = new BorderSelectionPanel();
				panel.Location = new Point(130, 10);
				panel.Size = new Size(100, 80);
				gi.InitializeBorder(panel);
				list.SelectedIndexChanged += delegate { panel.SelectedBorder = list.SelectedLinePattern; };
				panel.BordersChanged += delegate { gi.SetBorders(panel); };
				Button close = new Button();
				close.Text = "Close";
				close.DialogResult = DialogResult.OK;
				close.Location = new Point(140, 115);
				dlg.Controls.AddRange(new Control[] { list, panel, close });
				dlg.AcceptButton = dlg.CancelButton = close;
				dlg.ShowDialog(this);
			}
		}
	}
}
