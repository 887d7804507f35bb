using System.Collections.Generic;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class MainWindowTests
    {
        static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in Find<T>(c)) yield return t;
            }
        }

        [Fact]
        public void MainWindowStartsWithTheTopFolderInItsTree()
        {
            // Message boxes shown while the window starts (such as a format without symbols) are
            // answered, as a user would, by the timer that their modal loop runs.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (!(f is frmWELDAZA)) f.Close();
            };
            answer.Start();
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                obvolorTreeView tv = new List<obvolorTreeView>(Find<obvolorTreeView>(main))[0];
                VETreeNode top = (VETreeNode)tv.Nodes[0];
                Assert.Equal(1, ((FolderInfo)top.VEObject).FolderID);
                Assert.NotNull(main.MySessionInfo);
                // The annotation panel offers the annotation types, set up with the search panel.
                AnnotationDetails annotations = new List<AnnotationDetails>(Find<AnnotationDetails>(main))[0];
                Assert.Equal(AnnotationTypeInfoList.Get().Count, ((ComboBox)annotations.Controls.Find("cbGridAnnoType", true)[0]).Items.Count);
                main.Close();
            }
            answer.Stop();
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
