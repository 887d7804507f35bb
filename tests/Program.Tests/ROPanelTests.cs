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
    /// <summary>The main window's RO panel after the draft's properties attach an RO folder.</summary>
    [Collection("Main database")]
    public class ROPanelTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void AttachingAnROFolderShowsItsROsAtOnce()
        {
            using (ROEditor.Tests.RODatabase ro = SetpointSP1())
            {
                DocVersionInfo set = Make.ProcedureSet("RO panel 1");
                RODb.MakeRODb("Panel RO", ro.Dir, "cstring", null).Save().Dispose();
                RODbInfoList.Reset(); // the list of RO databases is read again, as after the RO database dialog
                // Properties of the draft from the tree: the RO folder picked in the RO Database list, then OK.
                Timer answer = new Timer();
                answer.Interval = 300;
                answer.Tick += delegate
                {
                    foreach (Form f in new List<Form>(GetOpenForms()))
                        if (f is frmVersionsProperties && f.Visible)
                        {
                            ComboBox roDbs = Field<ComboBox>(f, "cmbRoDb");
                            roDbs.SelectedIndex = roDbs.FindStringExact("Panel RO (" + ro.Dir + ")");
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
                        foreach (TreeNode node in tv.Nodes[0].Nodes)
                            if (node.Text == "RO panel 1") { node.Expand(); tv.SelectedNode = node.Nodes[0]; }
                        tv.OpenProperties();
                        ROFSTLookup lookup = Field<DisplayRO>(main, "displayRO").MyROFSTLookup;
                        Assert.NotNull(lookup.GetROIDByAccPagID("<SP-SP1>", null, null));
                        main.Close();
                    }
                }
                finally { answer.Stop(); }
            }
        }

        [Fact]
        public void ANewROFolderAddedThroughTheBrowseButtonStaysAttached()
        {
            using (ROEditor.Tests.RODatabase ro = SetpointSP1())
            {
                DocVersionInfo set = Make.ProcedureSet("RO panel 2");
                Assert.StartsWith("Browsed RO", MakeRODbFromBrowseButton(set, "Browsed RO", ro.Dir));
                using (DocVersion dv = DocVersion.Get(set.VersionID)) Assert.Equal(1, dv.DocVersionAssociationCount);
            }
        }

        [Fact]
        public void AnRODatabaseMadeForOneDraftIsOfferedToTheNext()
        {
            using (ROEditor.Tests.RODatabase ro = SetpointSP1())
            {
                MakeRODbFromBrowseButton(Make.ProcedureSet("RO panel 3"), "Plant RO", ro.Dir);
                // The second draft's properties: the RO database made for the first one is picked in the RO Database list.
                using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(Make.ProcedureSet("RO panel 4").VersionID).DocVersionConfig))
                {
                    props.Show();
                    ComboBox roDbs = Field<ComboBox>(props, "cmbRoDb");
                    roDbs.SelectedIndex = roDbs.FindStringExact("Plant RO (" + ro.Dir + ")");
                    Assert.StartsWith("Plant RO", Field<TextBox>(props, "tbRoDb").Text);
                }
            }
        }

        [Fact]
        public void AnROPutIntoAStepNamesTheRODatabaseOfTheStepsDraft()
        {
            using (ROEditor.Tests.RODatabase ro = SetpointSP1())
            {
                // Two drafts with an RO database each; the panel was last given the second's RO.FST (its RO folder attached).
                DocVersionInfo[] sets = new DocVersionInfo[2];
                ROFstInfo[] fsts = new ROFstInfo[2];
                for (int i = 0; i < 2; i++)
                {
                    sets[i] = Make.ProcedureSet("RO panel " + (5 + i));
                    RODb roDb = RODb.MakeRODb("Insert RO " + i, ro.Dir, "cstring", null);
                    roDb.Save().Dispose();
                    DocVersion dv = DocVersion.Get(sets[i].VersionID);
                    fsts[i] = ROFstInfo.AddRoFst(RODbInfo.Get(roDb.RODbID), dv, null);
                    dv.Save().Dispose();
                    sets[i].RefreshDocVersionAssociations();
                }
                ProcedureInfo proc = Make.Procedure(sets[0], null, "RP-5", "Raise pressure to ");
                using (Form form = new Form())
                {
                    DisplayTabControl tc = new DisplayTabControl();
                    form.Controls.Add(tc);
                    form.Show();
                    DisplayRO panel = new DisplayRO();
                    form.Controls.Add(panel);
                    panel.MyROFST = fsts[1];
                    panel.MyROFSTLookup = fsts[0].GetROFSTLookup(sets[0]); // as a tab of the first draft's procedure sets it
                    panel.MyRTB = tc.OpenItem(proc.Sections[0].Steps[0]).MyStepTabPanel.MyStepPanel.SelectedEditItem.MyStepRTB;
                    TreeView tree = Field<TreeView>(panel, "_RoTree");
                    tree.Nodes[0].Expand();
                    Assert.True(panel.InsertRO(tree.Nodes[0].Nodes[0]));
                }
                // The link (and so its RO usage) names the first draft's RO database, which Update RO Values and the RO usage report look in.
                Assert.Matches(@"#Link:ReferencedObject:[0-9]+ [0-9A-F]+ " + fsts[0].RODbID + @"\[END>", ContentInfo.Get(proc.Sections[0].Steps[0].MyContent.ContentID).Text);
            }
        }

        /// <summary>An RO database whose Setpoints group holds SP1 = 100, made in the RO editor, with its RO.FST.</summary>
        static ROEditor.Tests.RODatabase SetpointSP1()
        {
            ROEditor.Tests.RODatabase ro = new ROEditor.Tests.RODatabase();
            using (ROEditor.Form1 f = ROEditor.Tests.Editor.Open(ro))
            {
                ROEditor.Tests.Editor.NewRO(f, ROEditor.Tests.Editor.DefinedGroup(f, "Setpoints"), "SP1", "100");
                ROEditor.Tests.Priv.Click(f, "menuToolsROFST_Click");
            }
            return ro;
        }

        /// <summary>The RO database dialog from the draft's "..." button: a name and the RO folder typed, then OK. Gives the draft's RO Database text.</summary>
        static string MakeRODbFromBrowseButton(DocVersionInfo set, string name, string dir)
        {
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmRODbProperties && f.Visible)
                    {
                        Field<RichTextBox>(f, "ppRTxtName").Text = name;
                        Field<TextBox>(f, "ppTxtPath").Text = dir;
                        f.BeginInvoke((MethodInvoker)delegate { f.GetType().GetMethod("ppBtnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null }); });
                    }
                    else if (!(f is frmVersionsProperties)) f.Close();
            };
            answer.Start();
            try
            {
                using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(set.VersionID).DocVersionConfig))
                {
                    props.Show();
                    props.GetType().GetMethod("ppBtnRoDbBrowse_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(props, new object[] { null, null });
                    return Field<TextBox>(props, "tbRoDb").Text;
                }
            }
            finally { answer.Stop(); }
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
