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
    }
}
