using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using ROEditor.Tests;
using DevComponents.DotNetBar;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>Properties from the main window's tree.</summary>
    [Collection("Main database")]
    public class TreePropertiesTests
    {
        [Fact]
        public void ProcedurePropertiesCancelled_KeepNoneOfTheirEdits()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tree props cancel"), null, "TP-1", "A step");
            // The title is changed in the dialog, which is then closed without OK.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                List<Form> forms = new List<Form>();
                foreach (Form f in Application.OpenForms) forms.Add(f);
                foreach (Form f in forms)
                {
                    if (f is frmProcedureProperties)
                        ((ProcedureConfig)f.GetType().GetField("_ProcedureConfig", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Title = "Renamed";
                    if (!(f is frmWELDAZA)) f.Close();
                }
            };
            answer.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    obvolorTreeView tv = (obvolorTreeView)typeof(frmWELDAZA).GetField("tv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    tv.AdjustTree(proc);
                    tv.OpenProperties();
                    main.Close();
                }
            }
            finally { answer.Stop(); }
            // Reopened (or saved by a later job) the procedure has its own title.
            using (Procedure p = Procedure.Get(proc.ItemID))
                Assert.Equal("Procedure TP-1", p.ProcedureConfig.Title);
        }

        [Fact]
        public void ApplicabilityMadeInTheDraftsPropertiesIsSaved_AndDeletedIsGone()
        {
            DocVersionInfo set = Make.ProcedureSet("Tree props units");
            // The draft's Unit group has a name (the property grid's Unit, Name), which a unit without its own name reads.
            using (DocVersion dv = DocVersion.Get(set.VersionID)) { dv.DocVersionConfig.Unit_Name = "Plant Site"; dv.Save(); }
            Dialogs.Start();
            Dialogs.Answer = DialogResult.Yes; // the delete's question
            try
            {
                // New on the Applicability page, then OK.
                using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(set.VersionID).DocVersionConfig))
                {
                    props.Show();
                    Field<ButtonX>(props, "btnApplicability").PerformClick();
                    Field<ButtonX>(props, "btnNewApple").PerformClick();
                    Field<Button>(props, "ppBtnOK").PerformClick();
                }
                DocVersionConfig config = DocVersionInfo.Get(set.VersionID).DocVersionConfig;
                config.SelectedSlave = 1;
                Assert.Equal("New Applicability", config.Unit_Name);
                // Reopened: the unit chosen, Delete, then OK.
                using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(set.VersionID).DocVersionConfig))
                {
                    props.Show();
                    Field<ButtonX>(props, "btnApplicability").PerformClick();
                    Field<ListBox>(props, "lbApplicabilities").SelectedIndex = 0;
                    Field<ButtonX>(props, "btnDelApple").PerformClick();
                    Assert.False(Field<ButtonX>(props, "btnDelApple").Enabled);
                    Field<Button>(props, "ppBtnOK").PerformClick();
                }
            }
            finally { Dialogs.Stop(); }
            using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(set.VersionID).DocVersionConfig))
            {
                props.Show();
                Assert.Empty(Field<List<MiniConfig>>(props, "_Apples"));
            }
        }

        [Fact]
        public void UnitDeletedInTheDraftsProperties_IsNotOfferedInTheApplicabilityPanel()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tree props panel"), null, "TP-2", "A step");
            int versionID = proc.MyDocVersion.VersionID;
            using (DocVersion dv = DocVersion.Get(versionID))
            {
                DocVersionConfig config = dv.DocVersionConfig;
                config.Unit_Name = "Plant Site"; // the Unit group's
                for (config.SelectedSlave = 1; config.SelectedSlave <= 3; config.SelectedSlave++) config.Unit_Name = "Unit " + config.SelectedSlave;
                config.SelectedSlave = 0;
                dv.Save();
            }
            Dialogs.Start();
            Dialogs.Answer = DialogResult.Yes;
            try
            {
                using (frmVersionsProperties props = new frmVersionsProperties(DocVersion.Get(versionID).DocVersionConfig))
                {
                    props.Show();
                    Field<ButtonX>(props, "btnApplicability").PerformClick();
                    Field<ListBox>(props, "lbApplicabilities").SelectedIndex = 1;
                    Field<ButtonX>(props, "btnDelApple").PerformClick();
                    Field<Button>(props, "ppBtnOK").PerformClick();
                }
            }
            finally { Dialogs.Stop(); }
            // The procedure opened: the panel offers All and the units left.
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                tc.OpenItem(ItemInfo.Get(proc.ItemID));
                DisplayApplicability panel = new DisplayApplicability();
                form.Controls.Add(panel);
                panel.MyDisplayTabItem = tc.SelectedDisplayTabItem;
                List<string> units = new List<string>();
                foreach (Control c in panel.Controls[0].Controls) units.Add(c.Text);
                Assert.Equal(new string[] { "All", "Unit 1", "Unit 3" }, units);
            }
        }

        [Fact]
        public void DraftAndProcedurePropertiesInThePropertyGrid_AreSavedOnOK()
        {
            DocVersionInfo set = Make.ProcedureSet("Tree props grid");
            ProcedureInfo proc = Make.Procedure(set, null, "TP-3", "A step");
            // The options' Property Pages: Property Grid.
            System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(frmWELDAZA).Assembly.GetType("WELDAZA.Properties.Settings").GetProperty("Default").GetValue(null);
            object style = settings["PropPageStyle"];
            settings["PropPageStyle"] = 3;
            // The grid's PDF Location (a draft's) or Number and Title (a procedure's) are changed (as the grid sets what is typed in it), then OK.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmPropGrid)
                    {
                        ICustomTypeDescriptor shown = (ICustomTypeDescriptor)Field<PropertyGrid>(f, "pg").SelectedObject;
                        PropertyDescriptorCollection properties = shown.GetProperties();
                        if (properties["Print_PDFLocation"] != null) properties["Print_PDFLocation"].SetValue(shown.GetPropertyOwner(properties["Print_PDFLocation"]), "/tmp/grid pdfs");
                        else
                        {
                            properties["Number"].SetValue(shown.GetPropertyOwner(properties["Number"]), "OP-7");
                            properties["Title"].SetValue(shown.GetPropertyOwner(properties["Title"]), "Grid Title");
                        }
                        ((Button)f.AcceptButton).PerformClick();
                    }
            };
            answer.Start();
            string shownInTheTree;
            try
            {
                // The tree's Properties on the working draft, then on the procedure, as the main window answers them.
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    obvolorTreeView tv = (obvolorTreeView)typeof(frmWELDAZA).GetField("tv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    tv.AdjustTree(proc);
                    tv.SelectedNode = tv.SelectedNode.Parent;
                    tv.OpenProperties();
                    tv.AdjustTree(proc);
                    tv.OpenProperties();
                    shownInTheTree = tv.SelectedNode.Text;
                    settings["PropPageStyle"] = style; // before Close saves the settings
                    main.Close();
                }
            }
            finally { answer.Stop(); settings["PropPageStyle"] = style; }
            Assert.Equal("/tmp/grid pdfs", DocVersionInfo.Get(set.VersionID).DocVersionConfig.Print_PDFLocation);
            Assert.Equal("OP-7 Grid Title", shownInTheTree);
            using (Procedure p = Procedure.Get(proc.ItemID))
                Assert.Equal("OP-7 Grid Title", p.MyContent.Number + " " + p.MyContent.Text);
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
}
}
