using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The main window's jobs left by the first pass: the annotation grid, closing a tab, enhanced documents, Manage Security from the menu.</summary>
    [Collection("Main database")]
    public class MainWindowLeftTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        static void WithMainWindow(Action<frmWELDAZA> job)
        {
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (!(f is frmWELDAZA)) f.Close();
            };
            answer.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    job(main);
                    if (!main.IsDisposed && main.Visible) main.Close();
                }
            }
            finally { answer.Stop(); }
        }

        /// <summary>The main program's user settings.</summary>
        static System.Configuration.ApplicationSettingsBase Settings
        {
            get { return (System.Configuration.ApplicationSettingsBase)typeof(frmWELDAZA).Assembly.GetType("WELDAZA.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        [Fact]
        public void AnnotationGridShowsTypeDateUserAndText()
        {
            DocVersionInfo set = Make.ProcedureSet("Left annot");
            ProcedureInfo proc = Make.Procedure(set, null, "LA-1", "Open the vent");
            ItemInfo step = proc.Sections[0].Steps[0];
            using (Item item = Item.Get(step.ItemID))
                Annotation.MakeAnnotation(item, AnnotationType.Get(1), "{\\rtf1 Check it}", "Check it", "").Dispose();
            WithMainWindow(main =>
            {
                main.OpenItem(step);
                Application.DoEvents();
                DataGridView grid = (DataGridView)Field<AnnotationDetails>(main, "ctrlAnnotationDetails").Controls.Find("dgAnnotations", true)[0];
                DataGridViewCellCollection cells = grid.Rows[0].Cells;
                Assert.Equal(AnnotationType.Get(1).Name, cells[0].FormattedValue.ToString());
                Assert.IsType<DateTime>(cells[1].Value);
                Assert.Equal(step.ItemAnnotations[0].UserID, cells[2].Value);
                Assert.Equal("Check it", cells[3].Value);
                // Add starts a new note: none is chosen, so there is none to remove.
                AnnotationDetails details = Field<AnnotationDetails>(main, "ctrlAnnotationDetails");
                ((Button)details.Controls.Find("btnAddAnnotation", true)[0]).PerformClick();
                Assert.False(details.Controls.Find("btnRemoveAnnotation", true)[0].Enabled);
                // Its Save is within the pane, which spans the window under the tree and the editor.
                Control save = details.Controls.Find("btnSaveAnnotation", true)[0];
                Assert.True(save.Right <= save.Parent.ClientSize.Width, save.Right + " > " + save.Parent.ClientSize.Width);
            });
        }
    
        [Fact]
        public void ClosingAProcedureTabWithItsCloseButtonChecksItIn()
        {
            DocVersionInfo set = Make.ProcedureSet("Left close");
            ProcedureInfo proc = Make.Procedure(set, null, "LC-1", "Close the vent");
            WithMainWindow(main =>
            {
                main.OpenItem(proc);
                Application.DoEvents();
                DisplayTabControl tc = Field<DisplayTabControl>(main, "tc");
                DevComponents.DotNetBar.TabControl bar = Field<DevComponents.DotNetBar.TabControl>(tc, "_MyBar");
                System.Drawing.Rectangle tab = bar.GetTabRect(bar.SelectedIndex);
                // A click on the x at the tab's right.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, tab.Right - 10, tab.Y + tab.Height / 2, 0);
                foreach (string on in new string[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { click });
                Assert.Equal(0, bar.TabCount);
                Assert.DoesNotContain(OwnerInfoList.GetBySessionID(main.MySessionInfo.SessionID), o => o.OwnerItemID == proc.ItemID);
            });
        }
    
        static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem mi = item as ToolStripMenuItem;
                if (mi == null) continue;
                if (mi.Text == text) return mi;
                ToolStripMenuItem found = MenuItem(mi.DropDownItems, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void ManageSecurityFromTheMenuAddsAUser()
        {
            // Administration > Manage Security, the users list's Add User, a user id typed and OK,
            // then the dialog closed. Mono's timer does not tick again while its own Tick runs, so
            // the user's form, shown from one timer's Tick, is answered by another.
            Timer dialog = new Timer(), user = new Timer();
            dialog.Interval = user.Interval = 300;
            dialog.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is dlgManageSecurity)
                    {
                        dialog.Stop();
                        Field<ContextMenuStrip>(f, "cmUsers").Items["addUserToolStripMenuItem"].PerformClick();
                        f.Close();
                    }
            };
            user.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmManageUser && f.Visible)
                    {
                        Field<TextBox>(f, "txtUserID").Text = "MENUUSER";
                        Field<Button>(f, "btnOK").PerformClick();
                    }
            };
            dialog.Start();
            user.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    MenuItem(Field<MenuStrip>(main, "ribbonControl1").Items, "Manage Security").PerformClick();
                    main.Close();
                }
            }
            finally { dialog.Stop(); user.Stop(); }
            Assert.Contains(UserInfo.GetByUserID("MENUUSER").UserMemberships, m => m.GID == 1);
        }
    
        [Fact]
        public void EnhancedLinkMadeBehindThePurchaseOptionIsSavedAndOpensItsOwnWindow()
        {
            DocVersionInfo source = Make.ProcedureSet("Left source");
            DocVersionInfo enhanced = Make.ProcedureSet("Left background");
            // The purchase option is this test's own: a format that sets Mod1, given to the set to link.
            int formatID;
            using (Format fmt = Format.New())
            {
                fmt.MyParent = Format.Get(1);
                fmt.Name = "Left Mod1";
                fmt.Data = System.Text.RegularExpressions.Regex.Replace(FormatInfo.Get(1).Data, "PurchaseOptions=\"[^\"]*\"", "PurchaseOptions=\"Mod1\"");
                fmt.GenMac = FormatInfo.Get(1).GenMac;
                fmt.Save();
                formatID = fmt.FormatID;
            }
            using (DocVersion dv = DocVersion.Get(enhanced.VersionID)) { dv.MyFormat = Format.Get(formatID); dv.Save(); }
            // The source's properties, from its node in the tree: Enhanced tab, New, the set picked
            // and OK; the second time Unlink (answered Yes) and OK. Other forms are closed.
            bool unlink = false;
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmVersionsProperties && f.Visible)
                    {
                        if (unlink)
                            f.GetType().GetField("_EnhNeedToUnlink", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, true);
                        else
                        {
                            Field<DevComponents.DotNetBar.ButtonX>(f, "btnEnhanced").PerformClick();
                            Field<DevComponents.DotNetBar.ButtonX>(f, "btnNewEnh").PerformClick();
                            Field<ComboBox>(f, "cbxEnhVersions").SelectedIndex = 0;
                        }
                        Field<Button>(f, "ppBtnOK").PerformClick();
                    }
                    else if (!(f is frmWELDAZA)) f.Close();
            };
            answer.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    obvolorTreeView tv = Field<obvolorTreeView>(main, "tv");
                    tv.Nodes[0].Expand();
                    TreeNode sourceNode = null, enhancedNode = null;
                    foreach (TreeNode node in tv.Nodes[0].Nodes)
                        if (node.Text == "Left source") sourceNode = node;
                        else if (node.Text == "Left background") enhancedNode = node;
                    sourceNode.Expand();
                    tv.SelectedNode = sourceNode.Nodes[0];
                    tv.OpenProperties();
                    Assert.Contains(DocVersionInfo.Get(source.VersionID).DocVersionConfig.MyEnhancedDocuments, ed => ed.Type == 1 && ed.VersionID == enhanced.VersionID);
                    Assert.True(DocVersionInfo.Get(enhanced.VersionID).DocVersionConfig.MyEnhancedDocuments.HasSourcePointer);
                    // With separate windows, the enhanced set's folder opens in a main window of its own.
                    Settings["SeparateWindows"] = true;
                    try { enhancedNode.Expand(); }
                    finally { Settings["SeparateWindows"] = false; }
                    frmWELDAZA child = null;
                    foreach (Form f in GetOpenForms()) if (f is frmWELDAZA && f != main) child = (frmWELDAZA)f;
                    Assert.Equal(enhanced.VersionID, child.MyDocVersion.VersionID);
                    child.Close();
                    unlink = true;
                    tv.SelectedNode = sourceNode.Nodes[0];
                    tv.OpenProperties();
                    main.Close();
                }
            }
            finally { answer.Stop(); }
            Assert.Empty(DocVersionInfo.Get(source.VersionID).DocVersionConfig.MyEnhancedDocuments);
            Assert.Empty(DocVersionInfo.Get(enhanced.VersionID).DocVersionConfig.MyEnhancedDocuments);
        }
    }
}
