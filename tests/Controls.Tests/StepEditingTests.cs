using System;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The step editor's commands, run on a procedure opened in the tab control as the main window opens it.</summary>
	[Collection("Main database")]
	public class StepEditingTests
	{
		private static StepPanel Open(Form form, ItemInfo item, out DisplayTabControl tc)
		{
			tc = new DisplayTabControl();
			tc.Dock = DockStyle.Fill;
			form.Controls.Add(tc);
			form.Show();
			return tc.OpenItem(item).MyStepTabPanel.MyStepPanel;
		}
		private static ItemInfo Fresh(int itemID)
		{
			return ItemInfo.Get(itemID);
		}

		[Fact]
		public void InsertedItemsAreMadeShownInPlaceAndNumbered()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 1"), null, "OP-41", "Open the valve", "Start the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			int second = sect.Steps[1].ItemID;
			using (Form form = new Form())
			{
				form.Size = new System.Drawing.Size(800, 600);
				DisplayTabControl tc;
				StepPanel panel = Open(form, sect.Steps[0], out tc);
				EditItem first = panel.SelectedEditItem;
				EditItem after = first.AddSiblingItem(false, null);
				Assert.Same(after, panel.SelectedEditItem);
				after.MyStepRTB.SelectedText = "Check the flow";
				EditItem rno = after.AddChildItem(E_FromType.RNO, after.ChildStepType(E_FromType.RNO));
				rno.MyStepRTB.SelectedText = "Stop the pump";
				EditItem caution = after.AddChildItem(E_FromType.Caution, after.ChildStepType(E_FromType.Caution));
				EditItem note = after.AddChildItem(E_FromType.Note, after.ChildStepType(E_FromType.Note));
				EditItem caution2 = caution.AddSiblingItem(false, null);
				EditItem sub = after.AddChildItem(E_FromType.Step, after.ChildStepType(E_FromType.Step));
				panel.SelectedEditItem = first;
				// numbered in order; the RNO beside its step in the right-hand column, the caution above it, the substep under it
				Assert.Equal("2.", after.TabText.Trim());
				Assert.Equal("3.", panel._LookupEditItems[second].TabText.Trim());
				Assert.Equal(after.Top, rno.Top);
				Assert.True(rno.Left >= panel.ClientSize.Width / 2);
				Assert.True(caution.Bottom <= caution2.Top && caution2.Bottom <= note.Top && note.Bottom <= after.Top); // cautions above notes
				Assert.True(sub.Top >= after.Bottom && sub.Left > after.Left);
				Assert.Same(after, first.MyNextEditItem);
				// the step box's menu, on a right click in the last step while the first is selected, inserts after the last
				StepRTB last = panel._LookupEditItems[second].MyStepRTB;
				typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(last, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
				foreach (ToolStripItem item in ((ToolStripMenuItem)last.ContextMenuStrip.Items[0]).DropDownItems)
					if (item.Text == "Step After") item.PerformClick();
				Assert.Equal("4.", panel.SelectedEditItem.TabText.Trim());
			}
			ItemInfo made = Fresh(sect.ItemID).Steps[1];
			Assert.Equal("Check the flow", made.MyContent.Text);
			Assert.Equal("Stop the pump", made.RNOs[0].MyContent.Text);
			Assert.Equal(2, made.Cautions.Count);
			Assert.Equal(20002, made.Steps[0].MyContent.Type);
			Assert.Equal(4, Fresh(sect.ItemID).Steps.Count);
		}

		[Fact]
		public void SectionGetsItsFirstStepAndADeletedStepsNeighboursRenumber()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 2"), null, "OP-42");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, sect, out tc);
				EditItem section = panel.SelectedEditItem;
				EditItem one = section.AddChildItem(E_FromType.Step, section.ChildStepType(E_FromType.Step));
				EditItem two = one.AddSiblingItem(false, null);
				EditItem three = two.AddSiblingItem(false, null);
				Assert.Equal(20001, one.MyItemInfo.MyContent.Type);
				Assert.Equal("3.", three.TabText.Trim());
				Assert.True(two.DeleteItem(false));
				Assert.Same(three, panel.SelectedEditItem);
				Assert.Equal("2.", three.TabText.Trim());
				Assert.False(panel._LookupEditItems.ContainsKey(two.MyItemInfo.ItemID));
			}
			Assert.Equal(2, Fresh(sect.ItemID).Steps.Count);
		}

		[Fact]
		public void StepRestoredAfterItsDeleteSavesItsEdits()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 11"), null, "OP-51", "Open the valve", "Start the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			int first = sect.Steps[0].ItemID, second = sect.Steps[1].ItemID;
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				EditItem step = Open(form, sect.Steps[1], out tc).SelectedEditItem;
				step.MyStepRTB.SelectedText = "Now ";
				step.SaveContents();
				Assert.True(step.DeleteItem(false));
			}
			// restored from the History tab (the deleted next step of the first), then edited
			ItemInfo restored = Fresh(first).RestoreSibling(System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<ItemAuditInfo>(ItemAuditInfoList.Get(first))), null);
			Assert.True(new DisplayText(restored, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false).Save("Start the pump fast"));
			Assert.Equal("Start the pump fast", Fresh(second).MyContent.Text);
		}

		[Fact]
		public void CopiedStepIsPastedAfterAnotherAndInPlaceOfOne()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 4"), null, "OP-44", "Open the valve", "Start the pump", "Vent", "Close");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			int third = sect.Steps[2].ItemID;
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, sect.Steps[0], out tc);
				EditItem first = panel.SelectedEditItem;
				first.AddChildItem(E_FromType.RNO, first.ChildStepType(E_FromType.RNO)).MyStepRTB.SelectedText = "Close it";
				panel.SelectedEditItem = first;
				tc.MyCopyStep = first.MyItemInfo;
				obvolorTreeItemInfoPasteEventArgs pasted = null;
				tc.ItemPaste += delegate(object sender, obvolorTreeItemInfoPasteEventArgs args) { pasted = args; };
				EditItem copy = panel._LookupEditItems[sect.Steps[1].ItemID].PasteItem(tc.MyCopyStep, "After", false);
				Assert.Same(copy, panel.SelectedEditItem);
				Assert.Equal("3.", copy.TabText.Trim());
				Assert.Equal("Open the valve", copy.MyStepRTB.Text.TrimEnd());
				Assert.Single(copy.MyRNOEditItems);
				Assert.Equal(copy.MyItemInfo.ItemID, pasted.MyItemInfo.ItemID);
				EditItem replaced = panel._LookupEditItems[third].PasteItem(tc.MyCopyStep, "Replace", false);
				Assert.Equal("4.", replaced.TabText.Trim());
				Assert.True(replaced.MyStepRTB.Focused); // what is typed next goes into it, not into the step after it
			}
			ItemInfoList steps = Fresh(sect.ItemID).Steps;
			Assert.Equal(new[] { "Open the valve", "Start the pump", "Open the valve", "Open the valve", "Close" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ItemInfo>(steps), i => i.MyContent.Text)));
			Assert.Equal("Close it", steps[2].RNOs[0].MyContent.Text);
		}

		[Fact]
		public void RoValueAndTransitionPutAtTheCaretAreSavedAsLinks()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 5"), null, "OP-45", "Raise pressure", "Hold");
			ItemInfo step = proc.Sections[0].Steps[0], target = proc.Sections[0].Steps[1];
			RODb roDb = RODb.MakeRODb("Editing RO", "/tmp/ro45", "", "");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, step, out tc);
				StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
				rtb.Select(rtb.Text.TrimEnd().Length, 0);
				rtb.SelectedText = " to ";
				rtb.InsertRO("100 psig", "#Link:ReferencedObject:<NewID> 004500000001 " + roDb.RODbID);
				rtb.SelectedText = " per ";
				rtb.InsertTran("Step 2", "#Link:Transition:0 <NewID> " + target.ItemID);
				Assert.Equal("Raise pressure to 100 psig per Step 2", rtb.Text.TrimEnd());
				panel.SelectedEditItem = panel._LookupEditItems[target.ItemID];
			}
			ContentInfo saved = ContentInfo.Get(step.MyContent.ContentID);
			Assert.Matches(@"^Raise pressure to \\v <START\]\\v0 100 psig\\v #Link:ReferencedObject:[0-9]+ 004500000001 [0-9]+\[END>\\v0 +per \\v <START\]\\v0 .*\\v #Link:Transition:0 [0-9]+ " + target.ItemID + @"\[END>\\v0", saved.Text);
			// the links name the RO usage and the transition saved with the step
			int tranID = int.Parse(System.Text.RegularExpressions.Regex.Match(saved.Text, @"Transition:0 ([0-9]+) ").Groups[1].Value);
			Assert.Equal(target.ItemID, TransitionInfo.Get(tranID).ToID);
			int usageID = int.Parse(System.Text.RegularExpressions.Regex.Match(saved.Text, @"ReferencedObject:([0-9]+) ").Groups[1].Value);
			Assert.Equal("004500000001", RoUsageInfo.Get(usageID).ROID);
		}

		private static void Click(StepTabRibbon ribbon, string text)
		{
			foreach (ToolStripItem tsi in ((ToolStrip)ribbon.Controls[0]).Items)
				if (tsi.Text == text) { tsi.PerformClick(); return; }
			throw new ArgumentException(text);
		}

		[Fact]
		public void RibbonAsksForTheTagsPanelWhoseTypeChangeTheStepShowsAndTogglesViewMode()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 6"), null, "OP-46", "Isolate the line");
			ItemInfo step = proc.Sections[0].Steps[0];
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, step, out tc);
				StepTabRibbon ribbon = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepTabRibbon;
				string asked = null;
				E_ViewMode? mode = null;
				tc.PanelTabDisplay += delegate(object sender, StepPanelTabDisplayEventArgs args) { asked = args.PanelTabName; };
				tc.StepPanelModeChange += delegate(object sender, StepRTBModeChangeEventArgs args) { mode = args.ViewMode; };
				Click(ribbon, "Change Type");
				Assert.Equal("Change Step Type", asked);
				EditItem ei = panel.SelectedEditItem;
				Assert.True(ei.MyStepRTB.Font.Bold);
				// as the Tags panel's step-type list changes it
				using (Content c = Content.Get(step.MyContent.ContentID))
				{
					c.Type = (int)ei.StepType("Substep");
					c.Save();
				}
				ei.SetAllTabs();
				Assert.False(ei.MyStepRTB.Font.Bold);
				Assert.Equal("Isolate the line", ei.MyStepRTB.Text.TrimEnd());
				Click(ribbon, "View Mode");
				Assert.Equal(E_ViewMode.View, mode);
				Assert.True(ei.MyStepRTB.ReadOnly);
			}
		}

		[Fact]
		public void PanelChosenInTheRibbonsOverflowClosesTheOverflow()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 20"), null, "OP-70", "Vent the tank");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				Open(form, proc.Sections[0].Steps[0], out tc);
				string asked = null;
				tc.PanelTabDisplay += delegate(object sender, StepPanelTabDisplayEventArgs args) { asked = args.PanelTabName; };
				ToolStrip strip = (ToolStrip)tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepTabRibbon.Controls[0];
				form.Width = 500;
				Application.DoEvents();
				ToolStripDropDownButton panels = (ToolStripDropDownButton)System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<ToolStripItem>(strip.Items), i => i.Text == "Panels");
				Assert.Equal(ToolStripItemPlacement.Overflow, panels.Placement);
				strip.OverflowButton.ShowDropDown();
				panels.ShowDropDown();
				panels.DropDownItems[4].PerformClick();
				Assert.Equal("FndRpl", asked);
				Assert.False(strip.OverflowButton.DropDown.Visible);
			}
		}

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
		public void ImportedWordParagraphBecomesAStepAfterTheSelectedOne()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 7"), null, "OP-47", "Line up the pump");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "import47.doc");
			System.IO.File.WriteAllText(file, "Startup\r\nVent the tank\r\nStart the pump\r\n");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, sect.Steps[0], out tc);
				using (frmImportWordContents frm = new frmImportWordContents())
				{
					frm.MyStepRTB = panel.SelectedEditItem.MyStepRTB;
					frm.Show(form);
					Find<TextBox>(frm, "txbWordFile").Text = file;
					Find<Button>(frm, "btnOpen").PerformClick();
					Find<Button>(frm, "btnNext").PerformClick();
					Assert.Equal("Vent the tank", Find<TextBox>(frm, "txbWrdText").Text.TrimEnd());
					Find<Button>(frm, "btnNextIns").PerformClick();
					Assert.Equal("2.", panel.SelectedEditItem.TabText.Trim());
					Assert.Equal("Vent the tank", panel.SelectedEditItem.MyStepRTB.Text);
					panel.SelectedEditItem = panel._LookupEditItems[sect.Steps[0].ItemID];
				}
			}
			Assert.Equal("Vent the tank", Fresh(sect.ItemID).Steps[1].MyContent.Text);
		}

		[Fact]
		public void FormatSymbolsAndHardSpacesAreSavedAsStepTextAndShownAgain()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 3"), null, "OP-43", "Vent H2O at 5 m", "Stop");
			ItemInfo step = proc.Sections[0].Steps[0];
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, step, out tc);
				StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
				rtb.Select(0, 4);
				rtb.ToggleFontStyle(System.Drawing.FontStyle.Italic);
				rtb.Select(6, 1);
				rtb.ToggleCharOffset(-StepRTB.ScriptOffset);
				rtb.Select(rtb.Text.TrimEnd().Length - 2, 1);
				rtb.SelectedText = "\u00A0";
				rtb.Select(rtb.Text.TrimEnd().Length, 0);
				rtb.SelectedText = "\u2265";
				rtb.SelectedText = "x";
				rtb.Undo();
				// a superscript at the end of the text
				rtb.SelectedText = "2";
				rtb.Select(rtb.Text.TrimEnd().Length - 1, 1);
				rtb.ToggleCharOffset(StepRTB.ScriptOffset);
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
				// In view mode (steps read-only) Ctrl+Z, as the box gets it, leaves the step as it is: back in edit mode nothing is saved unasked.
				panel.VwMode = E_ViewMode.View;
				panel.SelectedEditItem = panel._LookupEditItems[step.ItemID];
				typeof(StepRTB).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(rtb, new object[] { new Message(), Keys.Control | Keys.Z });
				panel.VwMode = E_ViewMode.Edit;
				panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
			}
			string text = ContentInfo.Get(step.MyContent.ContentID).Text;
			Assert.Matches(@"^\\i Vent\\i0 +H\\dn2 2\\dn0 +O at 5\\u160\?m\\u8805\?\\up2 2\\up0$", text);
			using (StepRTB rtb = new StepRTB())
			{
				rtb.MyItemInfo = ItemInfo.Get(step.ItemID);
				Assert.Equal("Vent H2O at 5\u00A0m\u22652", rtb.Text.TrimEnd());
				rtb.Select(6, 1);
				Assert.True(rtb.SelectionFont.Size < rtb.Font.Size);
				Assert.EndsWith(@"\up2 2\up0", rtb.GetDbText()); // shown superscript again
			}
		}

		[Fact]
		public void CautionAndNoteTabsAreTheirFormatsLabels()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 7"), null, "OP-47", "Drain the tank");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				EditItem step = Open(form, proc.Sections[0].Steps[0], out tc).SelectedEditItem;
				EditItem caution = step.AddChildItem(E_FromType.Caution, step.ChildStepType(E_FromType.Caution));
				EditItem note = step.AddChildItem(E_FromType.Note, step.ChildStepType(E_FromType.Note));
				Assert.Equal("CAUTION", caution.TabText.Trim());
				Assert.Equal("NOTE", note.TabText.Trim());
				Assert.Equal("1.", step.TabText.Trim());
			}
		}

		[Fact]
		public void TagsPanelOffersTheStepTypesOfTheSelectedSubstepsLevel()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 8"), null, "OP-48", "Fill the tank");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				EditItem step = Open(form, proc.Sections[0].Steps[0], out tc).SelectedEditItem;
				EditItem sub = step.AddChildItem(E_FromType.Step, step.ChildStepType(E_FromType.Step));
				DisplayTags tags = new DisplayTags();
				form.Controls.Add(tags);
				tags.MyEditItem = sub;
				ListBox types = Find<ListBox>(tags, "listBoxStepTypes");
				Assert.Equal(new[] { "Substep", "Sequential", "AND", "OR" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(types.Items)));
				Assert.Equal(0, types.SelectedIndex);
			}
		}

		[Fact]
		public void TagsPanelKeepsAStepsChangeIdWhenTheSectionIsSelected()
		{
			DocVersionInfo set = Make.ProcedureSet("Editing 23");
			using (Format fmt = Format.New())
			{
				fmt.MyParent = Format.Get(1);
				fmt.Name = "Change ids";
				fmt.Data = FormatInfo.Get(1).Data.Replace("<ChangeBarData ", "<ChangeBarData ChangeIds=\"true\" ");
				fmt.GenMac = FormatInfo.Get(1).GenMac;
				fmt.Save();
				using (DocVersion dv = DocVersion.Get(set.VersionID)) { dv.MyFormat = Format.Get(fmt.FormatID); dv.Save(); }
			}
			ProcedureInfo proc = Make.Procedure(set, null, "OP-75", "Drain the tank");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, proc.Sections[0].Steps[0], out tc);
				DisplayTags tags = new DisplayTags();
				form.Controls.Add(tags);
				tags.MyEditItem = panel.SelectedEditItem;
				Find<TextBox>(tags, "tbChgID").Text = "C1";
				tags.MyEditItem = panel._LookupEditItems[proc.Sections[0].ItemID];
			}
			Assert.Equal("C1", ((StepConfig)proc.Sections[0].Steps[0].MyConfig).Step_ChangeID);
		}

		[Fact]
		public void BookmarkRemovedOrClearedLeavesTheListShown()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 21"), null, "OP-73", "Drain the tank", "Vent the tank");
			using (Form form = new Form())
			{
				DisplayBookMarks marks = new DisplayBookMarks();
				form.Controls.Add(marks);
				form.Show();
				// a new user's settings: no bookmarks kept from before
				((System.Configuration.ApplicationSettingsBase)typeof(DisplayBookMarks).Assembly.GetType("Jaldalin.Controls.Library.Properties.Settings").GetProperty("Default").GetValue(null, null))["BookMarks"] = null;
				marks.SetupBookMarks();
				marks.AddBookMark(proc.Sections[0].Steps[0]);
				marks.AddBookMark(proc.Sections[0].Steps[1]);
				ListBox list = Find<ListBox>(marks, "lbxBookMarks");
				list.SelectedIndex = 1;
				Find<Button>(marks, "btnRmvCurBookMrk").PerformClick();
				Assert.Equal(1, list.Items.Count);
				Find<Button>(marks, "btnClrBookMrks").PerformClick();
				Assert.Equal(0, list.Items.Count);
			}
		}

		[Fact]
		public void BookmarkOfAStepDeletedInTheEditorIsRemoved()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 22"), null, "OP-74", "Drain the tank", "Vent the tank");
			ItemInfo second = proc.Sections[0].Steps[1];
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, second, out tc);
				MostRecentItemList marks = new MostRecentItemList();
				marks.Add(second);
				panel._LookupEditItems[second.ItemID].DeleteItem(false);
				Assert.Empty(marks);
			}
		}

		[Fact]
		public void TransitionPanelSavesATransitionToTheStepChosenInItsTree()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 9"), null, "OP-49", "Close the valve", "Open the vent");
			ItemInfo target = proc.Sections[0].Steps[1];
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, proc.Sections[0].Steps[0], out tc);
				StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
				rtb.Select(rtb.Text.TrimEnd().Length, 0);
				rtb.SelectedText = ", then ";
				DisplayTransition tran = new DisplayTransition();
				form.Controls.Add(tran);
				tran.MyRTB = rtb;
				Find<ListBox>(tran, "listBoxTranFmt").SelectedIndex = 1; // Step in this procedure
				TreeView tree = Find<TreeView>(tran, "tvTran");
				tree.SelectedNode = System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<TreeNode>(tree.Nodes), n => ((VETreeNode)n).VEObject is ItemInfo && ((ItemInfo)((VETreeNode)n).VEObject).ItemID == target.ItemID);
				typeof(DisplayTransition).GetMethod("btnTranSave_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tran, new object[] { null, EventArgs.Empty });
				Assert.Equal("Close the valve, then Step 2", rtb.Text.TrimEnd());
			}
		}

		[Fact]
		public void TransitionPanelSavesATransitionToAStepOfAnotherProcedure()
		{
			DocVersionInfo set = Make.ProcedureSet("Editing 12");
			ProcedureInfo proc = Make.Procedure(set, null, "OP-51", "Close the valve");
			ProcedureInfo other = Make.Procedure(set, proc, "OP-52", "Stop the pump");
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepRTB rtb = Open(form, proc.Sections[0].Steps[0], out tc).SelectedEditItem.MyStepRTB;
				rtb.Select(rtb.Text.TrimEnd().Length, 0);
				rtb.SelectedText = ", then ";
				DisplayTransition tran = new DisplayTransition();
				form.Controls.Add(tran);
				tran.MyRTB = rtb;
				Find<ListBox>(tran, "listBoxTranFmt").SelectedIndex = 2; // Step in another procedure: the procedure is chosen
				ComboBox procs = Find<ComboBox>(tran, "cbTranProcs");
				Assert.True(procs.Enabled);
				procs.SelectedIndex = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<ItemInfo>(procs.Items)).FindIndex(i => i.ItemID == other.ItemID);
				TreeView tree = Find<TreeView>(tran, "tvTran");
				tree.SelectedNode = System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<TreeNode>(tree.Nodes), n => ((VETreeNode)n).VEObject is ItemInfo && ((ItemInfo)((VETreeNode)n).VEObject).ItemID == other.Sections[0].Steps[0].ItemID);
				typeof(DisplayTransition).GetMethod("btnTranSave_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tran, new object[] { null, EventArgs.Empty });
				Assert.Equal("Close the valve, then OP-52, Step 1", rtb.Text.TrimEnd());
			}
		}

		[Fact]
		public void SavedFormatsShowWhenTheProcedureIsOpened()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 10"), null, "OP-50", "Open it", @"Check \ul pressure\ul0  \b now");
			ItemInfo step = proc.Sections[0].Steps[1];
			using (Content c = Content.Get(step.MyContent.ContentID)) { c.Type = 20002; c.Save(); } // a substep: its font is not bold
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				tc.Dock = DockStyle.Fill;
				form.Controls.Add(tc);
				form.Show();
				StepRTB rtb = tc.OpenItem(ProcedureInfo.Get(proc.ItemID)).MyStepTabPanel.MyStepPanel._LookupEditItems[step.ItemID].MyStepRTB;
				Application.DoEvents();
				rtb.Select(2, 1);
				Assert.False(rtb.SelectionFont.Bold);
				rtb.Select(rtb.Text.TrimEnd().Length - 2, 1);
				Assert.True(rtb.SelectionFont.Bold);
				rtb.Select(14, 1); // the space between the underlined word and the bold one is neither
				Assert.False(rtb.SelectionFont.Underline || rtb.SelectionFont.Bold);
				StepRTB high = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel._LookupEditItems[proc.Sections[0].Steps[0].ItemID].MyStepRTB;
				high.Select(2, 1);
				Assert.True(high.SelectionFont.Bold); // a high level step's font is bold
			}
		}

		[Fact]
		public void StepTypedInATabClosedWhileAnotherIsSelectedIsSaved()
		{
			DocVersionInfo set = Make.ProcedureSet("Editing 13");
			ProcedureInfo proc = Make.Procedure(set, null, "OP-53", "Open the valve");
			ProcedureInfo other = Make.Procedure(set, proc, "OP-54", "Start the pump");
			int step = proc.Sections[0].Steps[0].ItemID;
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, proc.Sections[0].Steps[0], out tc);
				panel.SelectedEditItem.MyStepRTB.SelectedText = " and stop the pump";
				tc.OpenItem(other);
				// An item inserted through the tree shows its procedure's tab afresh, here behind the selected one.
				tc.RefreshItem(proc.Sections[0].Steps[0]);
				StepRTB shown = panel.SelectedEditItem.MyStepRTB;
				shown.Select(shown.Text.TrimEnd().Length, 0);
				shown.SelectedText = " slowly";
				tc.CloseTabItem(panel.MyStepTabPanel.MyDisplayTabItem);
				// At exit (the main window's closing) a tab that is not selected keeps its edit too.
				StepPanel otherPanel = tc.OpenItem(other.Sections[0].Steps[0]).MyStepTabPanel.MyStepPanel;
				// Shown afresh in the selected tab (the tree's New Step), the item has the caret: what is typed at once goes into it.
				tc.RefreshItem(other.Sections[0].Steps[0]);
				StepRTB rtb = otherPanel.SelectedEditItem.MyStepRTB;
				Assert.True(rtb.Focused);
				rtb.Select(rtb.Text.TrimEnd().Length, 0);
				rtb.SelectedText = " now";
				tc.OpenItem(proc);
				tc.ShuttingDown = true;
				tc.SaveCurrentEditItem();
			}
			Assert.Equal("Open the valve and stop the pump slowly", Fresh(step).MyContent.Text);
			Assert.Equal("Start the pump now", Fresh(other.Sections[0].Steps[0].ItemID).MyContent.Text);
		}

		[Fact]
		public void StepRestoredFromHistoryRenumbersTheStepsAfterIt()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editing 14"), null, "OP-55", "Open valve V-1", "Start pump P-2", "Check flow F-3", "Stop pump P-4");
			SectionInfo sect = proc.Sections[0] as SectionInfo;
			using (Form form = new Form())
			{
				DisplayTabControl tc;
				StepPanel panel = Open(form, sect.Steps[1], out tc);
				Assert.True(panel.SelectedEditItem.DeleteItem(false));
				// the main window's user (here one of the administrators) may restore
				Membership.MakeMembership(User.MakeUser("HISTUSER", "", "", "", "", "", "", "", "", "", "", DateTime.Now, "HISTUSER"), Group.Get(1), "", "");
				DisplayHistory.MyUserInfo = UserInfo.GetByUserID("HISTUSER");
				DisplayHistory history = new DisplayHistory();
				history.Dock = DockStyle.Right;
				form.Controls.Add(history);
				// History tab of step 1: Change Details > Deleted Items > Next Step > Restore > Yes
				history.MyEditItem = panel._LookupEditItems[sect.Steps[0].ItemID];
				((TabControl)history.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
				TreeView audits = (TreeView)history.Controls.Find("tvAudits", true)[0];
				audits.SelectedNode = audits.Nodes[audits.Nodes.Count - 1].Nodes[0];
				Timer yes = new Timer(); yes.Interval = 100;
				yes.Tick += delegate { foreach (Form f in Application.OpenForms) foreach (Control c in f.Controls) if (c is Button && c.Text.Replace("&", "") == "Yes") { yes.Stop(); (c as Button).PerformClick(); return; } };
				yes.Start();
				((Button)history.Controls.Find("btnRestore", true)[0]).PerformClick();
				yes.Stop();
				ItemInfoList steps = Fresh(sect.ItemID).Steps;
				Assert.Equal(4, steps.Count);
				for (int i = 0; i < 4; i++) Assert.Equal((i + 1) + ".", panel._LookupEditItems[steps[i].ItemID].TabText.Trim());
			}
		}
	}
}
