using System.Collections.Generic;
using System.Windows.Forms;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>An annotation type and a revision stage made in the top folder's properties.</summary>
    [Collection("Main database")]
    public class FolderPropertiesTests
    {
        /// <summary>As a user's click, which takes the focus (and so validates the box left) first; a box that keeps the focus stops it.</summary>
        static void Click(Form frm, string name)
        {
            Button button = (Button)frm.Controls.Find(name, true)[0];
            if (button.Focus()) button.PerformClick();
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        [Fact]
        public void NewAnnotationTypeAndRevisionStageAppliedThenOK_AreSaved_ASecondTypeOfTheSameNameIsRefused()
        {
            using (frmFolderProperties frm = new frmFolderProperties(Folder.Get(1).FolderConfig))
            {
                frm.Show();
                Click(frm, "btnAnnoTypes");
                Click(frm, "btnAnnoTypeNew");
                frm.Controls.Find("tbxAnnotationDescription", true)[0].Text = "Operator Note";
                Click(frm, "btnAnnoTypeApply");
                Click(frm, "btnRevisionStages");
                Click(frm, "btnRevisionStageNew");
                frm.Controls.Find("tbRevisionStage", true)[0].Text = "Operator Review";
                Click(frm, "btnRevisionStageApply");
                Click(frm, "ppBtnOK");
            }
            Assert.Contains(AnnotationTypeInfoList.Get(), at => at.Name == "Operator Note");
            Assert.Contains(StageInfoList.Get(), st => st.Name == "Operator Review");
            // A second type given the same name is refused with the page's own message (answered as a user does).
            List<string> messages = new List<string>();
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (!(f is frmFolderProperties)) { messages.Add(f.Text); f.Close(); }
            };
            answer.Start();
            using (frmFolderProperties frm = new frmFolderProperties(Folder.Get(1).FolderConfig))
            {
                frm.Show();
                Click(frm, "btnAnnoTypes");
                Click(frm, "btnAnnoTypeNew");
                frm.Controls.Find("tbxAnnotationDescription", true)[0].Text = "Operator Note";
                Click(frm, "btnAnnoTypeApply");
                Assert.NotEqual("Operator Note", ((ListBox)frm.Controls.Find("lbAnnotationTypes", true)[0]).Text);
            }
            answer.Stop();
            Assert.Equal(new string[] { "Annotation Type" }, messages);
        }

        [Fact]
        public void NewThenRemoveOnAnnotationTypesAndRevisionStages_SelectsTheEntryBefore_OKSavesNoNewEntry()
        {
            int types = AnnotationTypeInfoList.Get().Count;
            int stages = StageInfoList.Get().Count;
            using (frmFolderProperties frm = new frmFolderProperties(Folder.Get(1).FolderConfig))
            {
                frm.Show();
                ListBox lbAnnotationTypes = (ListBox)frm.Controls.Find("lbAnnotationTypes", true)[0];
                ListBox lbRevisionStages = (ListBox)frm.Controls.Find("lbRevisionStages", true)[0];
                Click(frm, "btnAnnoTypes");
                object lastType = lbAnnotationTypes.Items[lbAnnotationTypes.Items.Count - 1];
                Click(frm, "btnAnnoTypeNew");
                Click(frm, "btnAnnoTypeRemove");
                Assert.Same(lastType, lbAnnotationTypes.SelectedItem);
                Click(frm, "btnRevisionStages");
                object lastStage = lbRevisionStages.Items[lbRevisionStages.Items.Count - 1];
                Click(frm, "btnRevisionStageNew");
                Click(frm, "btnRevisionStageRemove");
                Assert.Same(lastStage, lbRevisionStages.SelectedItem);
                Click(frm, "ppBtnOK");
            }
            Assert.Equal(types, AnnotationTypeInfoList.Get().Count);
            Assert.Equal(stages, StageInfoList.Get().Count);
        }

        [Fact]
        public void RemovingEveryRevisionStage_LeavesNoneToEdit()
        {
            using (frmFolderProperties frm = new frmFolderProperties(Folder.Get(1).FolderConfig))
            {
                frm.Show();
                ListBox lbRevisionStages = (ListBox)frm.Controls.Find("lbRevisionStages", true)[0];
                Click(frm, "btnRevisionStages");
                Click(frm, "btnRevisionStageNew");
                for (int i = lbRevisionStages.Items.Count; i > 0; i--) Click(frm, "btnRevisionStageRemove");
                // The name box and the stage type are off and the name gone; the dialog closes without OK.
                Control name = frm.Controls.Find("tbRevisionStage", true)[0];
                Assert.Equal("", name.Text);
                Assert.False(name.Enabled);
                Assert.False(frm.Controls.Find("gpApprvStageTypes", true)[0].Enabled);
            }
        }

        [Fact]
        public void ARevisionStageRenamedThenNew_KeepsItsNewName()
        {
            using (frmFolderProperties frm = new frmFolderProperties(Folder.Get(1).FolderConfig))
            {
                frm.Show();
                ListBox lbRevisionStages = (ListBox)frm.Controls.Find("lbRevisionStages", true)[0];
                Click(frm, "btnRevisionStages");
                Click(frm, "btnRevisionStageNew");
                frm.Controls.Find("tbRevisionStage", true)[0].Text = "Shift Review";
                Click(frm, "btnRevisionStageNew");
                Assert.Equal("Shift Review", lbRevisionStages.GetItemText(lbRevisionStages.Items[lbRevisionStages.Items.Count - 2]));
            }
        }
    }
}
