using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>Import Word Contents on a step opened in the tab control as the main window opens it.</summary>
	[Collection("Main database")]
	public class ImportWordTests
	{
		private static T Find<T>(Control parent, string name) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = (c.Name == name ? c as T : null) ?? Find<T>(c, name);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void NextReachesTheDocumentsLastParagraph()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Import 1"), null, "OP-62", "Line up the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "import62.doc");
			System.IO.File.WriteAllText(file, "Startup\r\nVent the tank\r\nStart the pump\r\nCheck the flow\r\n");
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				tc.Dock = DockStyle.Fill;
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(sect.Steps[0]).MyStepTabPanel.MyStepPanel;
				using (frmImportWordContents frm = new frmImportWordContents())
				{
					frm.MyStepRTB = panel.SelectedEditItem.MyStepRTB;
					frm.Show(form);
					Find<TextBox>(frm, "txbWordFile").Text = file;
					Find<Button>(frm, "btnOpen").PerformClick();
					for (int i = 0; i < 3; i++) Find<Button>(frm, "btnNext").PerformClick();
					Assert.Equal("Check the flow", Find<TextBox>(frm, "txbWrdText").Text.TrimEnd());
					Find<Button>(frm, "btnNextIns").PerformClick();
					Assert.Equal("Check the flow", panel.SelectedEditItem.MyStepRTB.Text);
					panel.SelectedEditItem = panel._LookupEditItems[sect.Steps[0].ItemID];
				}
			}
			Assert.Equal("Check the flow", ItemInfo.Get(sect.ItemID).Steps[1].MyContent.Text);
		}
	}
}
