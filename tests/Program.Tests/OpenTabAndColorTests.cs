using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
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
            Make.Procedure(open.MyDocVersion, open, "RP-2", "Bend the pipe");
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
                Yes();
                Click(tv, "Replace Existing Procedure");
                Assert.Null(Field<DisplayTabControl>(main, "tc").GetProcedureTabPanel(open));
                main.Close();
            }
        }

        [Fact]
        public void AStepDeletedFromTheTreeLeavesTheOpenTabAndTheNextStepIsRenumberedAndSaved()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tab delete"), null, "TD-1", "Open valve V-1", "Start pump P-2", "Check flow F-3");
            int second = proc.Sections[0].Steps[1].ItemID, third = proc.Sections[0].Steps[2].ItemID;
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                main.OpenItem(proc);
                obvolorTreeView tv = Field<obvolorTreeView>(main, "tv");
                TreeNode node = null;
                foreach (TreeNode n in tv.Nodes[0].Nodes) if (n.Text == "Tab delete") node = n;
                for (int i = 0; i < 4; i++) { node.Expand(); if (i < 3) node = node.Nodes[0]; } // folder, draft, procedure, section
                tv.SelectedNode = node.Nodes[1];
                Yes();
                Click(tv, "Delete");
                StepPanel sp = Field<DisplayTabControl>(main, "tc").GetProcedureTabPanel(proc).MyStepPanel;
                Assert.False(sp._LookupEditItems.ContainsKey(second));
                EditItem next = sp._LookupEditItems[third];
                Assert.Equal("2.", next.TabText.Trim());
                next.MyStepRTB.AppendText(" now");
                next.SaveContents();
                main.Close();
            }
            Assert.Equal("Check flow F-3 now", ItemInfo.Get(third).MyContent.Text);
        }

        static void Yes()
        {
            Timer yes = new Timer();
            yes.Interval = 100;
            yes.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text.Replace("&", "") == "Yes") { yes.Stop(); ((Button)c).PerformClick(); return; }
            };
            yes.Start();
        }

        static void Click(obvolorTreeView tv, string text)
        {
            // The menu acts on the node under the pointer, if any: the pointer is put away from the tree.
            Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tv.ContextMenuStrip, new object[] { new CancelEventArgs() });
            foreach (ToolStripItem item in tv.ContextMenuStrip.Items)
                if (item.Text == text) { item.PerformClick(); return; }
            Assert.Fail(text + " is not in the menu");
        }

        [Fact]
        public void ColorSchemeChosenInOptionsRecoloursTheWindowAndTheNextStart()
        {
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                MenuStrip ribbon = Field<MenuStrip>(main, "ribbonControl1");
                System.Drawing.Color before = ribbon.BackColor;
                try
                {
                    using (frmSysOptions options = new frmSysOptions())
                    {
                        options.Show();
                        Field<ComboBox>(options, "cmbColor").SelectedItem = eOffice2007ColorScheme.Black;
                        Field<Button>(options, "btnOK").PerformClick();
                    }
                    System.Drawing.Color black = ribbon.BackColor;
                    Assert.NotEqual(before, black);
                    // A new start begins with the stand-in's first scheme and reads the saved one.
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(eOffice2007ColorScheme.Blue);
                    using (frmWELDAZA next = new frmWELDAZA())
                    {
                        next.Show();
                        Application.DoEvents();
                        Assert.Equal(black, Field<MenuStrip>(next, "ribbonControl1").BackColor);
                        next.Close();
                    }
                }
                finally
                {
                    System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(frmWELDAZA).Assembly.GetType("WELDAZA.Properties.Settings").GetProperty("Default").GetValue(null);
                    settings["SystemColor"] = 0;
                    settings.Save();
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(eOffice2007ColorScheme.Blue);
                }
                main.Close();
            }
        }
    }
}
