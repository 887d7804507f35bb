using System.Linq;
using System.Windows.Forms;
using ROEditor;
using ROEditor.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	/// <summary>
	/// The RO.FST that the RO editor writes, loaded into an RO database of the main database as the
	/// RO database properties dialog loads it, read through its lookup and refreshed into step text.
	/// </summary>
	[Collection("Main database")]
	public class ROFstTests
	{
		[Fact]
		public void LoadsTheEditorsROFSTAndRefreshesChangedValuesInSteps()
		{
			using (RODatabase ro = new RODatabase())
			{
				using (Form1 f = Editor.Open(ro))
				{
					TreeNode g = Editor.DefinedGroup(f, "Setpoints");
					Editor.NewRO(f, g, "SP1", "100");
					Editor.NewRO(f, g, "SP2", "200");
					Editor.NewGroup(f, "Graphics");
					Priv.Click(f, "menuToolsROFST_Click");
				}
				DocVersionInfo set = Make.ProcedureSet("RO.FST");
				RODb roDb = RODb.MakeRODb("Editor RO", ro.Dir, "cstring", null);
				RODbInfo roDbInfo = RODbInfo.Get(roDb.RODbID);
				roDb.Save().Dispose();
				DocVersion dv = DocVersion.Get(set.VersionID);
				ROFstInfo fst = ROFstInfo.AddRoFst(roDbInfo, dv, null);
				dv = dv.Save();

				ROFSTLookup lookup = fst.GetROFSTLookup(set);
				string roid = lookup.GetROIDByAccPagID("<SP-SP1>", null, null);
				Assert.Equal("100", lookup.GetRoValue(roid));
				Assert.Equal("200", lookup.GetROValueByAccPagID("<SP-SP2>", null, null));
				Assert.Equal(new[] { "SP1 100", "SP2 200" }, lookup.GetRoChildrenByType(1).Select(c => c.appid + " " + c.value).OrderBy(s => s).ToArray());
				Assert.Equal("Setpoints", lookup.GetRODatabase(1).dbiTitle);
				Assert.Equal("Graphics", lookup.GetRODatabase(2).dbiTitle);

				ProcedureInfo proc = Make.Procedure(set, null, "OP-7", "Raise pressure", "Hold");
				ItemInfo step = proc.Sections[0].Steps[0];
				Make.SaveWithLinks(step, proc.Sections[0].Steps[1], 1, roDb, roid);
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
				ROFstInfo newer = ROFstInfo.RefreshROFst(roDbInfo, dv.DocVersionAssociations[0], dv, fst, null, null);
				Assert.NotEqual(fst.ROFstID, newer.ROFstID);
				Assert.Equal("150", newer.GetROFSTLookup(set).GetRoValue(roid));
				string text = ContentInfo.Get(step.MyContent.ContentID).Text;
				Assert.Contains(@"\v0 150\v #Link:ReferencedObject:", text);
				Assert.DoesNotContain("100 psig", text);
				Assert.Empty(Dialogs.Messages.Where(m => !m.Contains("successfully")));
			}
		}
	}
}
