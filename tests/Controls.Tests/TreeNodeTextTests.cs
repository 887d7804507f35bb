using System.Linq;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The tree's nodes beside the step editor, as the main window shows them.</summary>
	[Collection("Main database")]
	public class TreeNodeTextTests
	{
		[Fact]
		public void NodesShowTheTextsSavedInTheEditor()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Node text 1"), null, "OP-71", "Open the valve", "Hold");
			ItemInfo step = proc.Sections[0].Steps[0];
			using (Form form = new Form())
			{
				form.Size = new System.Drawing.Size(800, 600);
				obvolorTreeView tv = new obvolorTreeView();
				DisplayTabControl tc = new DisplayTabControl();
				tc.Dock = DockStyle.Fill;
				form.Controls.Add(tc);
				form.Controls.Add(tv);
				form.Show();
				tv.Nodes.Add(new VETreeNode(proc.MyDocVersion));
				tv.AdjustTree(step);
				TreeNode stepNode = tv.SelectedNode, sectionNode = stepNode.Parent;
				StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
				panel.SelectedEditItem.MyStepRTB.SelectAll();
				panel.SelectedEditItem.MyStepRTB.SelectedText = "Close the valve";
				panel.SelectedEditItem.MyStepRTB.Select(10, 5);
				panel.SelectedEditItem.MyStepRTB.ToggleFontStyle(System.Drawing.FontStyle.Underline);
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].ItemID];
				panel.SelectedEditItem.MyStepRTB.SelectAll();
				panel.SelectedEditItem.MyStepRTB.SelectedText = "Cooldown";
				panel.SelectedEditItem = panel._LookupEditItems[step.ItemID];
				Assert.Equal("Close the valve", stepNode.Text);
				Assert.Equal("1 Cooldown", sectionNode.Text);
				// A section made in the tree without steps shows an expander once one is added under it, and expanding loads it.
				VETreeNode newNode = new VETreeNode(SectionInfo.Get(Section.MakeSection(proc, proc.Sections[0], "", "New Section", 10000).ItemID), false);
				sectionNode.Parent.Nodes.Add(newNode);
				(newNode.VEObject as ItemInfo).InsertChild(E_FromType.Step, 20001, "Vent");
				Assert.Equal(1, newNode.Nodes.Count);
				newNode.LoadChildren(false);
				Assert.Equal("Vent", newNode.Nodes[0].Text);
			}
		}
		[Fact]
		public void SectionListsTheStepsInsertedDeletedRestoredAndPastedInTheEditor()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Node list 1"), null, "OP-72", "Open the valve", "Start the pump");
			ItemInfo first = proc.Sections[0].Steps[0], second = proc.Sections[0].Steps[1];
			using (Form form = new Form())
			{
				obvolorTreeView tv = new obvolorTreeView();
				DisplayTabControl tc = new DisplayTabControl();
				form.Controls.Add(tc);
				form.Controls.Add(tv);
				form.Show();
				tv.Nodes.Add(new VETreeNode(proc.MyDocVersion));
				tv.AdjustTree(second);
				TreeNode sectionNode = tv.SelectedNode.Parent;
				System.Func<string> listed = () => string.Join(" ", sectionNode.Nodes.Cast<VETreeNode>().Select(n => (n.VEObject as ItemInfo).ItemID));
				EditItem edited = tc.OpenItem(second).MyStepTabPanel.MyStepPanel.SelectedEditItem;
				int third = edited.AddSiblingItem(false, null).MyItemInfo.ItemID;
				Assert.Equal(first.ItemID + " " + second.ItemID + " " + third, listed());
				Assert.True(edited.DeleteItem(false));
				Assert.Equal(first.ItemID + " " + third, listed());
				ItemInfo.Get(first.ItemID).RestoreItem(ItemAuditInfoList.Get(first.ItemID).Cast<ItemAuditInfo>().Single(), null);
				Assert.Equal(first.ItemID + " " + second.ItemID + " " + third, listed());
				EditItem shown = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel.SelectedEditItem;
				int after = shown.PasteItem(first, "After", false).MyItemInfo.ItemID;
				int before = shown.PasteItem(first, "Before", false).MyItemInfo.ItemID;
				Assert.Equal(first.ItemID + " " + second.ItemID + " " + before + " " + third + " " + after, listed());
			}
		}
	}
}
