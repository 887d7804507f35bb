using System.Windows.Forms;
using ROEditor;
using ROEditor.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class TableROTests
	{
		[Fact]
		public void RefreshedROValueReachesTheTableCellThatHoldsIt()
		{
			using (RODatabase ro = new RODatabase())
			{
				using (Form1 f = Editor.Open(ro))
				{
					Editor.NewRO(f, Editor.DefinedGroup(f, "Setpoints"), "SP1", "100");
					Priv.Click(f, "menuToolsROFST_Click");
				}
				DocVersionInfo set = Make.ProcedureSet("Table RO");
				RODb roDb = RODb.MakeRODb("Table RO", ro.Dir, "cstring", null);
				RODbInfo roDbInfo = RODbInfo.Get(roDb.RODbID);
				DocVersion dv = DocVersion.Get(set.VersionID);
				ROFstInfo fst = ROFstInfo.AddRoFst(roDbInfo, dv, null);
				dv = dv.Save();
				string roid = fst.GetROFSTLookup(set).GetROIDByAccPagID("<SP-SP1>", null, null);

				ProcedureInfo proc = Make.Procedure(set, null, "OP-8", "Check the pumps", "Hold");
				ItemInfo table = ItemInfo.Get(Item.MakeNewItem(proc.Sections[0].Steps[0], null, null, "Flow", 20005, E_FromType.Table));
				// The cell's text holds the RO as step text does (its usage saved with the table's content).
				Make.SaveWithLinks(table, proc.Sections[0].Steps[1], 1, roDb, roid);
				string cell = System.Security.SecurityElement.Escape(@"{\rtf1\ansi " + ContentInfo.Get(table.MyContent.ContentID).Text + "}");
				using (Content content = Content.Get(table.MyContent.ContentID))
					Grid.MakeGrid(content, "<C1FlexGrid><ColumnInfo><Count>1</Count></ColumnInfo><RowInfo><Count>1</Count></RowInfo><Cells><Cell Row=\"0\" Col=\"0\"><Data>"
						+ cell + "</Data></Cell></Cells></C1FlexGrid>", "", System.DateTime.Now, "test").Dispose();

				using (Form1 f = Editor.Open(ro))
				{
					TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
					g.Expand();
					Application.DoEvents();
					Editor.Select(f, Editor.Node(g, "SP1"));
					Editor.Type(f, "Value", "150");
					Editor.Toolbar(f, "Save");
					Priv.Click(f, "menuToolsROFST_Click");
				}
				ROFstInfo.RefreshROFst(roDbInfo, dv.DocVersionAssociations[0], dv, fst, null, null);
				string data = GridInfo.Get(table.MyContent.ContentID).Data;
				Assert.Contains(@"&lt;START]\v0 150\v #Link:ReferencedObject:", data);
				Assert.DoesNotContain("100 psig", data);
			}
		}
	}
}
