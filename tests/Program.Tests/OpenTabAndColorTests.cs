using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The main window: the open tab follows its procedure; the colour scheme chosen in Options.</summary>
    [Collection("Main database")]
    public class OpenTabAndColorTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void ProcedureRenamedInItsPropertiesShowsOnItsOpenTab()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tab rename"), null, "TR-1", "Weld the pipe");
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                main.OpenItem(proc);
                ProcedureConfig config = Procedure.Get(proc.ItemID).ProcedureConfig;
                using (frmProcedureProperties frm = new frmProcedureProperties(config))
                {
                    frm.Show();
                    config.Number = "EOP-101";
                    ((Button)frm.AcceptButton).PerformClick(); // OK
                }
                Assert.Equal("EOP-101", Field<DisplayTabControl>(main, "tc").SelectedDisplayTabItem.Text);
                main.Close();
            }
        }

        [Fact]
        public void ReplacingAnOpenProcedureByPasteClosesItsTab()
        {
            ProcedureInfo open = Make.Procedure(Make.ProcedureSet("Tab replace"), null, "RP-1", "Cut the pipe");
            ProcedureInfo copied = Make.Procedure(open.MyDocVersion, open, "RP-2", "Bend the pipe");
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                main.OpenItem(open);
                obvolorTreeView tv = Field<obvolorTreeView>(main, "tv");
                tv.Nodes[0].Expand();
                TreeNode set = null;
                foreach (TreeNode node in tv.Nodes[0].Nodes) if (node.Text == "Tab replace") set = node;
                set.Expand();
                set.Nodes[0].Expand();
                // Copy the second procedure, then Replace Existing Procedure on the open one, answered Yes.
                tv.SelectedNode = set.Nodes[0].Nodes[1];
                Click(tv, "Copy");
                tv.SelectedNode = set.Nodes[0].Nodes[0];
                Timer yes = new Timer();
                yes.Interval = 100;
                yes.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        foreach (Control c in f.Controls)
                            if (c is Button && c.Text.Replace("&", "") == "Yes") { yes.Stop(); ((Button)c).PerformClick(); return; }
                };
                yes.Start();
                Click(tv, "Replace Existing Procedure");
                Assert.Null(Field<DisplayTabControl>(main, "tc").GetProcedureTabPanel(open));
                main.Close();
            }
        }

        static void Click(obvolorTreeView tv, string text)
        {
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tv.ContextMenuStrip, new object[] { new CancelEventArgs() });
            foreach (ToolStripItem item in tv.ContextMenuStrip.Items)
                if (item.Text == text) { item.PerformClick(); return; }
            Assert.Fail(text + " is not in the menu");
        }
    }
}
