using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The transition panel's step tree, filled from the step being edited.</summary>
	[Collection("Main database")]
	public class TransitionTreeTests
	{
		[Fact]
		public void StepTreeShowsTheStepsShownText()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tran tree"), null, "TT-1", "Close the valve", @"Raise \u916? pressure, see \v <START]\v0 Step 1\v #Link:Transition:1 1 1[END>\v0 ");
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				DisplayTransition tran = new DisplayTransition();
				form.Controls.Add(tran);
				tran.MyRTB = tc.OpenItem(proc.Sections[0].Steps[0]).MyStepTabPanel.MyStepPanel.SelectedEditItem.MyStepRTB;
				TreeView tree = (TreeView)tran.Controls.Find("tvTran", true)[0];
				Assert.Equal("Raise \u0394 pressure, see Step 1", tree.Nodes[1].Text);
			}
		}
	}
}
