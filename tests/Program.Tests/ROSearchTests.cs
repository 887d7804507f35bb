using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The search panel's Referenced Objects tab: the RO picked in its drop-down tree of the draft's ROs.</summary>
    [Collection("Main database")]
    public class ROSearchTests
    {
        /// <summary>The RO editor's group Setpoints with SP1 and SP2, the draft's RO database, and its search panel on the Referenced Objects tab with the drop-down open.</summary>
        static ComboTree OpenRODropDown(ROEditor.Tests.RODatabase ro, Form host, string name, out DocVersionInfo set, out RODb roDb, out ROFSTLookup lookup)
        {
            using (ROEditor.Form1 f = ROEditor.Tests.Editor.Open(ro))
            {
                TreeNode g = ROEditor.Tests.Editor.DefinedGroup(f, "Setpoints");
                ROEditor.Tests.Editor.NewRO(f, g, "SP1", "100");
                ROEditor.Tests.Editor.NewRO(f, g, "SP2", "200");
                ROEditor.Tests.Priv.Click(f, "menuToolsROFST_Click");
            }
            set = Make.ProcedureSet(name);
            roDb = RODb.MakeRODb(name, ro.Dir, "cstring", null);
            roDb.Save().Dispose();
            DocVersion dv = DocVersion.Get(set.VersionID);
            ROFstInfo fst = ROFstInfo.AddRoFst(RODbInfo.Get(roDb.RODbID), dv, null);
            dv.Save().Dispose();
            set.RefreshDocVersionAssociations();
            lookup = fst.GetROFSTLookup(set);
            DisplaySearch search = new DisplaySearch();
            search.Dock = DockStyle.Fill;
            host.Size = new System.Drawing.Size(400, 800);
            host.Controls.Add(search);
            host.Show();
            search.Mydocversion = set;
            search.MyROFSTLookup = lookup; // as the main window gives it the draft's RO lookup
            ((DevComponents.DotNetBar.TabControl)search.Controls.Find("tabSearchTypes", true)[0]).Tabs[2].PerformClick();
            ComboTree ros = (ComboTree)search.Controls.Find("cmboTreeROs", true)[0];
            ros.Controls.OfType<Button>().First().PerformClick();
            Application.DoEvents();
            return ros;
        }

        [Fact]
        public void AnExpandedGroupStaysShownAndItsROFindsTheStepUsingIt()
        {
            using (ROEditor.Tests.RODatabase ro = new ROEditor.Tests.RODatabase())
            using (Form host = new Form())
            {
                DocVersionInfo set; RODb roDb; ROFSTLookup lookup;
                ComboTree ros = OpenRODropDown(ro, host, "RO search 1", out set, out roDb, out lookup);
                ProcedureInfo proc = Make.Procedure(set, null, "RS-1", "Raise pressure", "Hold");
                Make.SaveWithLinks(proc.Sections[0].Steps[0], proc.Sections[0].Steps[1], 1, roDb, lookup.GetROIDByAccPagID("<SP-SP1>", null, null));
                Node group = ros.Nodes[0];
                group.Expand(); // the group's + clicked
                Application.DoEvents();
                Node sp1 = group.Nodes.First(n => n.Text == "SP1");
                Assert.True(group.Nodes[group.Nodes.Count - 1].Bounds.Bottom <= ros.AdvTree.ClientSize.Height);
                typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ros.AdvTree,
                    new object[] { new TreeNodeMouseClickEventArgs(sp1, MouseButtons.Left, 1, sp1.Bounds.X + 2, sp1.Bounds.Y + 2) });
                ((Button)host.Controls.Find("btnSearch", true)[0]).PerformClick();
                DisplaySearch search = (DisplaySearch)host.Controls[0];
                Assert.Equal(new[] { proc.Sections[0].Steps[0].ItemID }, search.SearchResults.Cast<ItemInfo>().Select(i => i.ItemID).ToArray());
            }
        }
    }
}
