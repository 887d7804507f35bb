using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The search panel's step element filter and results list, as the main window shows them.</summary>
	[Collection("Main database")]
	public class SearchResultsTests
	{
		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		static string[] Search(DisplaySearch search, string text)
		{
			Find<ComboBox>(search, "cbxTextSearchText").Text = text;
			Find<Button>(search, "btnSearch").PerformClick();
			return search.SearchResults.Cast<ItemInfo>().Select(i => i.DisplayText).ToArray();
		}

		static DisplaySearch Open(Form form, DocVersionInfo set)
		{
			DisplaySearch search = new DisplaySearch();
			search.Dock = DockStyle.Fill;
			form.Size = new System.Drawing.Size(300, 800);
			form.Controls.Add(search);
			form.Show();
			search.Mydocversion = set;
			return search;
		}

		[Fact]
		public void StepPathStyleListsThePathInTheProcedureAndSortsByIt()
		{
			DocVersionInfo set = Make.ProcedureSet("Step path");
			Make.Procedure(set, null, "SP-1", "Open the valve", "Check the valve");
			using (Form form = new Form())
			{
				DisplaySearch search = Open(form, set);
				Search(search, "valve");
				Find<ComboBox>(search, "cmbResultsStyle").SelectedIndex = 1; // Step Path
				Find<CheckBox>(search, "cbSorted").Checked = true;
				ListBox list = Find<ListBox>(search, "lbSrchResults");
				Assert.Equal(new[] { "SP-1 Procedure SP-1\u00071 Procedure Steps\u00071", "SP-1 Procedure SP-1\u00071 Procedure Steps\u00072" },
					list.Items.Cast<object>().Select(list.GetItemText).ToArray());
			}
		}

		[Fact]
		public void CopyPutsTheResultsAsListedOnTheClipboard()
		{
			DocVersionInfo set = Make.ProcedureSet("Copy results");
			Make.Procedure(set, null, "CR-1", "Open the valve", "Check the valve");
			using (Form form = new Form())
			{
				DisplaySearch search = Open(form, set);
				Search(search, "valve"); // listed in the Document Text style
				Find<Button>(search, "btnCopySearchResults").PerformClick();
				Assert.Equal(new[] { "Open the valve", "Check the valve", "" }, Clipboard.GetText().Split('\n'));
			}
		}

		[Fact]
		public void ResultsStyleListEndsBeforeTheClearButton()
		{
			using (Form form = new Form())
			{
				DisplaySearch search = Open(form, Make.ProcedureSet("Style list"));
				Assert.True(Find<Control>(search, "cmbResultsStyle").Right <= Find<Control>(search, "btnClearSearchResults").Left);
			}
		}

		[Fact]
		public void SaveResultsButtonLiesInThePanelAtItsDesignedSize()
		{
			// The designer's size and font scale reach the panel (not fields of the same names).
			using (DisplaySearch search = new DisplaySearch())
				Assert.True(Find<Control>(search, "btnSaveSearchResults").Right <= search.Width);
		}

		[Fact]
		public void StepElementsCheckedStayWhenAnItemOfTheSetIsSelected()
		{
			DocVersionInfo set = Make.ProcedureSet("Step elements kept");
			ItemInfo step = Make.Procedure(set, null, "SE-1", "Open the valve").Sections[0].Steps[0];
			Item.MakeNewItem(step, null, null, "The valve is hot", 20003, E_FromType.Caution);
			using (Form form = new Form())
			{
				DisplaySearch search = Open(form, set);
				AdvTree types = Find<AdvTree>(search, "advTreeStepTypes");
				types.SelectedNode = types.Nodes.Cast<Node>().First(n => n.Text == "Caution");
				types.SelectedNode.Checked = true;
				search.Mydocversion = step.MyDocVersion; // as the main window does when a found step is opened
				Assert.Equal(new[] { "The valve is hot" }, Search(search, "valve"));
			}
		}

		[Fact]
		public void ASetCheckedThroughItsFolderIsCountedOnce()
		{
			DocVersionInfo set = Make.ProcedureSet("Counted once");
			FolderInfo.Get(1).RefreshChildFolders(); // as the tree's New Folder does (UniqueChildName)
			using (Form form = new Form())
			{
				DisplaySearch search = Open(form, set); // the set is checked
				AdvTree sets = Find<AdvTree>(search, "advTreeProcSets");
				Node folder = sets.Nodes[0].Nodes.Cast<Node>().First(n => n.Text == "Counted once");
				set.MyFolder.RefreshFolderDocVersions(); // as saving the set does: its folder reads its sets anew
				sets.SelectedNode = folder;
				folder.Checked = true;
				Assert.Equal("1 Procedure Sets Selected", Find<DevComponents.DotNetBar.ExpandablePanel>(search, "xpSetToSearch").TitleText);
				sets.SelectedNode = folder.Nodes[0];
				folder.Nodes[0].Checked = false;
				search.Mydocversion = set; // as the main window does when another procedure of the set is shown: the set is checked again
				Assert.Equal("1 Procedure Sets Selected", Find<DevComponents.DotNetBar.ExpandablePanel>(search, "xpSetToSearch").TitleText);
			}
		}
	}
}
