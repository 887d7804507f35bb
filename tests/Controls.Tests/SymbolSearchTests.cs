using System.Linq;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	[Collection("Main database")]
	public class SymbolSearchTests
	{
		[Fact]
		public void SymbolTypedInAStepIsFoundBySearchingForIt()
		{
			DocVersionInfo set = Make.ProcedureSet("Symbol search");
			ProcedureInfo proc = Make.Procedure(set, null, "OP-61", "Press the button", @"Hold at 50\u176?F", @"Vent at 212\'B0F");
			ItemInfo step = proc.Sections[0].Steps[0], old = proc.Sections[0].Steps[1];
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Show();
				StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
				StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
				rtb.Select(10, 0);
				rtb.SelectedText = "\u00B0 ";
				// text stored before as \u176? still shows the symbol
				Assert.Equal("Hold at 50\u00B0F", panel._LookupEditItems[old.ItemID].MyStepRTB.Text.TrimEnd());
				panel.SelectedEditItem = panel._LookupEditItems[old.ItemID];

				DisplaySearch search = new DisplaySearch();
				form.Controls.Add(search);
				search.Mydocversion = set;
				foreach (Control c in search.Controls.Find("cbxTextSearchText", true)) c.Text = "\u00B0";
				((Button)search.Controls.Find("btnSearch", true)[0]).PerformClick();
				Assert.Equal(new[] { step.ItemID, proc.Sections[0].Steps[2].ItemID }, search.SearchResults.Cast<ItemInfo>().Select(i => i.ItemID).ToArray());
			}
			Assert.Equal(@"Press the \'B0 button", ContentInfo.Get(step.MyContent.ContentID).Text);
			Assert.Equal("Press the \u00B0 button", ItemInfo.Get(step.ItemID).DisplayText);
		}
	}
}
