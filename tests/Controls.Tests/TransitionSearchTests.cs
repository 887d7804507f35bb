using System.Linq;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The search panel's Transitions tab, shown for the set searched.</summary>
	[Collection("Main database")]
	public class TransitionSearchTests
	{
		[Fact]
		public void TransitionTabFindsTheStepsHoldingATransitionOfTheChosenTypeAndCategory()
		{
			DocVersionInfo set = Make.ProcedureSet("Tran search");
			ProcedureInfo proc = Make.Procedure(set, null, "TS-1", "Open the valve", "Start the pump");
			Make.SaveWithLinks(proc.Sections[0].Steps[0], proc.Sections[0].Steps[1], 1, RODb.MakeRODb("Tran search RO", "/tmp/rots", "", ""), "002700000001");
			using (Form form = new Form())
			{
				DisplaySearch search = new DisplaySearch();
				search.Dock = DockStyle.Fill;
				form.Size = new System.Drawing.Size(400, 800);
				form.Controls.Add(search);
				form.Show();
				search.Mydocversion = set;
				((DevComponents.DotNetBar.TabControl)search.Controls.Find("tabSearchTypes", true)[0]).Tabs[3].PerformClick();
				Assert.Equal(set.ActiveFormat.Name, ((ComboBox)search.Controls.Find("cbxTranVersion", true)[0]).Text); // the Formats box
				ComboBox type = (ComboBox)search.Controls.Find("cbxTranFormat", true)[0];
				Assert.Equal("Step in this procedure", type.Items[2].ToString());
				type.SelectedIndex = 2;
				((ComboBox)search.Controls.Find("cbxTranCategory", true)[0]).SelectedItem = "Internal";
				((Button)search.Controls.Find("btnSearch", true)[0]).PerformClick();
				Assert.Equal(new[] { proc.Sections[0].Steps[0].ItemID }, search.SearchResults.Cast<ItemInfo>().Select(i => i.ItemID).ToArray());
			}
		}
	}
}
