using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>Where the step editor puts its items: a long step's every line, an RNO's RNO.</summary>
	[Collection("Main database")]
	public class StepLayoutTests
	{
		private static StepPanel Open(Form form, ItemInfo item)
		{
			DisplayTabControl tc = new DisplayTabControl();
			tc.Dock = DockStyle.Fill;
			form.Controls.Add(tc);
			form.Show();
			return tc.OpenItem(item).MyStepTabPanel.MyStepPanel;
		}

		[Fact]
		public void LongStepShowsAllItsLinesAsTypedAndWhenThePanelNarrows()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Layout 1"), null, "OP-61", "Open the valve", "Start the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			using (Form form = new Form())
			{
				form.Size = new System.Drawing.Size(800, 600);
				StepPanel panel = Open(form, sect.Steps[0]);
				EditItem first = panel.SelectedEditItem, second = panel._LookupEditItems[sect.Steps[1].ItemID];
				int oneLine = first.Height;
				first.MyStepRTB.SelectedText = " and check that the discharge pressure rises above the setpoint within ten seconds, then record the flow,"
					+ " the pressure and the time in the log and tell the shift supervisor before going on to the next step of this procedure";
				int typed = first.Height;
				Assert.True(typed >= oneLine + 2 * first.MyStepRTB.Font.Height);
				Assert.True(second.Top >= first.Bottom);
				form.Width = 500;
				Application.DoEvents();
				Assert.True(first.Height > typed);
				Assert.True(second.Top >= first.Bottom);
			}
		}

		[Fact]
		public void RnoOfAnRnoIsShownClearOfItsParent()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Layout 2"), null, "OP-62", "Open the valve", "Start the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			using (Form form = new Form())
			{
				form.Size = new System.Drawing.Size(800, 600);
				StepPanel panel = Open(form, sect.Steps[0]);
				EditItem first = panel.SelectedEditItem;
				EditItem rno = first.AddChildItem(E_FromType.RNO, first.ChildStepType(E_FromType.RNO));
				EditItem rnoOfRno = rno.AddChildItem(E_FromType.RNO, rno.ChildStepType(E_FromType.RNO));
				Assert.True(rnoOfRno.Top >= rno.Bottom || rnoOfRno.Left >= rno.Right);
				Assert.True(rnoOfRno.Left >= panel.ClientSize.Width / 2);
				Assert.True(panel._LookupEditItems[sect.Steps[1].ItemID].Top >= rnoOfRno.Bottom);
			}
		}
	}
}
