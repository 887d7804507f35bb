using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;
using GridItem = Jaldalin.Controls.Library.GridItem;

namespace Controls.Tests
{
	[Collection("Main database")]
	public class TableTests
	{
		private static string GridXml(ObvolorFlexGrid g)
		{
			using (StringWriter sw = new StringWriter())
			{
				g.WriteXml(sw);
				return sw.ToString();
			}
		}

		[Fact]
		public void TableInsertedUnderAStepIsEditedAsAGridAndSavedToItsGridData()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Table 1"), null, "OP-41", "Check the pumps", "Stop the pumps");
			ItemInfo step = proc.Sections[0].Steps[0];
			ItemInfo table;
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
				table = GridItem.InsertTable(panel.SelectedEditItem, 3, 2);
				GridItem gi = Assert.IsType<GridItem>(panel.SelectedEditItem);
				Assert.Same(gi, panel._LookupEditItems[step.ItemID].MyAfterEditItems[0]);
				Assert.Equal(3, gi.MyFlexGrid.Rows.Count);
				Assert.Equal(2, gi.MyFlexGrid.Cols.Count);
				gi.MyFlexGrid[0, 0] = "Pump";
				gi.MyFlexGrid[2, 1] = "10 gpm";
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
			}
			Assert.True(ItemInfo.Get(step.ItemID).Tables.Count == 1);
			Assert.Equal("Pump\t\r\n\t\r\n\t10 gpm\r\n", ContentInfo.Get(table.MyContent.ContentID).Text);
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(table).MyStepTabPanel.MyStepPanel;
				GridItem gi = Assert.IsType<GridItem>(panel._LookupEditItems[table.ItemID]);
				Assert.Equal("10 gpm", gi.MyFlexGrid[2, 1]);
			}
		}

		[Fact]
		public void RoPutIntoAnEditedCellIsSavedWithItsUsageAndKeptWhenTheCellIsEditedAgain()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Table 2"), null, "OP-47", "Check the pumps", "Stop the pumps");
			ItemInfo step = proc.Sections[0].Steps[0];
			RODb roDb = RODb.MakeRODb("Table cell RO", "/tmp/ro47", "", "");
			ItemInfo table;
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
				table = GridItem.InsertTable(panel.SelectedEditItem, 3, 2);
				GridItem gi = (GridItem)panel.SelectedEditItem;
				StartEditing(gi.MyFlexGrid, 1, 1);
				StepRTB rtb = gi.MyStepRTB;
				rtb.SelectedText = "at ";
				// what the RO panel does with the selected item's box
				rtb.InsertRO("100 psig", "#Link:ReferencedObject:<NewID> 004700000001 " + roDb.RODbID);
				rtb.OnDoSaveContents(rtb, System.EventArgs.Empty);
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
			}
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(table).MyStepTabPanel.MyStepPanel;
				GridItem gi = (GridItem)panel._LookupEditItems[table.ItemID];
				Assert.Equal("at 100 psig", ObvolorFlexGrid.CellText(gi.MyFlexGrid[1, 1]).Trim());
				StartEditing(gi.MyFlexGrid, 1, 1);
				StepRTB rtb = gi.MyStepRTB;
				rtb.Select(rtb.TextLength, 0);
				rtb.SelectedText = " max";
				Assert.Equal("at 100 psig max", rtb.Text.TrimEnd());
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
			}
			string data = GridInfo.Get(table.MyContent.ContentID).Data;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(data, @"at \\v &lt;START\]\\v0 100 psig\\v #Link:ReferencedObject:([0-9]+) 004700000001 [0-9]+\[END&gt;\\v0 +max");
			Assert.True(m.Success, data);
			Assert.Equal("004700000001", RoUsageInfo.Get(int.Parse(m.Groups[1].Value)).ROID);
			Assert.Contains("#Link:ReferencedObject:" + m.Groups[1].Value + " ", ContentInfo.Get(table.MyContent.ContentID).Text);
		}

		[Fact]
		public void RowsColumnsMergedCellsAndBordersAreKeptInTheGridXml()
		{
			string xml;
			using (ObvolorFlexGrid g = new ObvolorFlexGrid())
			{
				g.ParseTableFromText("a\tb\nc\td", GridLinePattern.Single);
				g.MergedRanges.Add(new CellRange(1, 0, 1, 1));
				g.SetBorders(new CellRange(0, 0, 0, 1), GridLinePattern.Mixed, GridLinePattern.None, GridLinePattern.Thick, GridLinePattern.Dashed, GridLinePattern.Mixed, GridLinePattern.Single);
				g.InsertRow(1);
				g.InsertCol(2);
				g.RemoveCol(2);
				g.MergeCells(new CellRange(0, 0, 0, 1));
				xml = GridXml(g);
			}
			using (ObvolorFlexGrid g = new ObvolorFlexGrid())
			{
				using (StringReader sr = new StringReader(xml))
					g.ReadXml(sr);
				Assert.Equal(3, g.Rows.Count);
				Assert.Equal(2, g.Cols.Count);
				Assert.Equal("a", g[0, 0]);
				Assert.Null(g[1, 0]);
				Assert.Equal("d", g[2, 1]);
				Assert.Equal(new CellRange(2, 0, 2, 1), g.GetMergedRange(2, 1));
				Assert.Equal(new CellRange(0, 0, 0, 1), g.GetMergedRange(0, 1));
				Assert.Equal(GridLinePattern.Single, g.MyBorders.HorizontalLines[0, 0]);
				Assert.Equal(GridLinePattern.Thick, g.MyBorders.HorizontalLines[1, 0]);
				Assert.Equal(GridLinePattern.Thick, g.MyBorders.HorizontalLines[2, 0]);
				Assert.Equal(GridLinePattern.Single, g.MyBorders.HorizontalLines[3, 0]);
				Assert.Equal(GridLinePattern.Dashed, g.MyBorders.VerticalLines[0, 0]);
				Assert.Equal(GridLinePattern.Single, g.MyBorders.VerticalLines[0, 1]);
				Assert.Equal(GridLinePattern.Single, g.MyBorders.VerticalLines[2, 0]);
			}
		}

		/// <summary>Makes the cell current and starts editing it, as a key or F2 does in the grid's view.</summary>
		static void StartEditing(ObvolorFlexGrid grid, int row, int col)
		{
			foreach (Control c in grid.Controls)
				if (c is DataGridView)
				{
					DataGridView view = (DataGridView)c;
					view.CurrentCell = view[col, row];
					view.BeginEdit(true);
				}
		}
	}
}
