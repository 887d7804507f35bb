using System;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The ribbon's editing commands on the selected item: insert and delete items, text format,
	/// symbols, undo, copy and paste of steps, edit or view mode, and the requests for the main
	/// window's panels.
	/// </summary>
	public partial class StepTabRibbon
	{
		private StepTabPanel MyStepTabPanel { get { return Parent as StepTabPanel; } }
		private DisplayTabControl MyDisplayTabControl { get { return MyStepTabPanel == null ? null : MyStepTabPanel.MyDisplayTabControl; } }
		private void SetupEditCommands()
		{
			AddInsertItems(btnInsert.DropDownItems);
			btnDelete.Click += delegate { if (MyEditItem != null) MyEditItem.DeleteItem(true); };
			btnBold.Font = new Font(btnBold.Font, FontStyle.Bold);
			btnItalics.Font = new Font(btnItalics.Font, FontStyle.Italic);
			btnUnderline.Font = new Font(btnUnderline.Font, FontStyle.Underline);
			btnBold.Click += delegate { if (MyStepRTB != null) MyStepRTB.ToggleFontStyle(FontStyle.Bold); };
			btnItalics.Click += delegate { if (MyStepRTB != null) MyStepRTB.ToggleFontStyle(FontStyle.Italic); };
			btnUnderline.Click += delegate { if (MyStepRTB != null) MyStepRTB.ToggleFontStyle(FontStyle.Underline); };
			btnSuperscript.Click += delegate { if (MyStepRTB != null) MyStepRTB.ToggleCharOffset(StepRTB.ScriptOffset); };
			btnSubscript.Click += delegate { if (MyStepRTB != null) MyStepRTB.ToggleCharOffset(-StepRTB.ScriptOffset); };
			btnHardSpace.Click += delegate { if (MyStepRTB != null) MyStepRTB.SelectedText = "\u00A0"; };
			btnUndo.Click += delegate { if (MyStepRTB != null && MyStepRTB.CanUndo) MyStepRTB.Undo(); };
			btnRedo.Click += delegate { if (MyStepRTB != null && MyStepRTB.CanRedo) MyStepRTB.Redo(); };
			btnSymbols.DropDownOpening += new EventHandler(btnSymbols_DropDownOpening);
			btnCopyStep.Click += delegate { if (MyEditItem != null && MyDisplayTabControl != null) MyDisplayTabControl.MyCopyStep = MyEditItem.MyItemInfo; };
			btnPasteStep.DropDownItems.Add("Paste Before", null, delegate { PasteStep("Before"); });
			btnPasteStep.DropDownItems.Add("Paste After", null, delegate { PasteStep("After"); });
			btnPasteStep.DropDownItems.Add("Replace", null, delegate { PasteStep("Replace"); });
			btnEditMode.Click += delegate
			{
				if (MyEditItem == null || MyEditItem.MyStepPanel == null) return;
				StepPanel sp = MyEditItem.MyStepPanel;
				sp.VwMode = sp.VwMode == E_ViewMode.Edit ? E_ViewMode.View : E_ViewMode.Edit;
				btnEditMode.Checked = sp.VwMode == E_ViewMode.View;
				SetButtonAndMenuEnabling(true);
			};
			btnChangeType.Click += delegate { OnPanelTabDisplay("Change Step Type"); };
			btnImportWord.Click += delegate
			{
				if (MyEditItem == null) return;
				frmImportWordContents frm = new frmImportWordContents();
				frm.MyStepRTB = MyStepRTB;
				frm.Show(this);
			};
			foreach (string[] panel in new string[][] { new string[] { "Bookmarks", "Bookmarks" }, new string[] { "Global Search", "Global Search" },
				new string[] { "Library Documents", "LibDocs" }, new string[] { "Annotations", "Annots" }, new string[] { "Find and Replace", "FndRpl" },
				new string[] { "Spell Check", "SpellChecker" }, new string[] { "Change Image Size", "Change Image Size" } })
			{
				string name = panel[1];
				btnPanels.DropDownItems.Add(panel[0], null, delegate { OnPanelTabDisplay(name); });
			}
		}
		/// <summary>The insert commands (for the ribbon's menu and the step's context menu) that fit the selected item.</summary>
		private void AddInsertItems(ToolStripItemCollection items)
		{
			items.Add("Step Before", null, delegate { if (MyEditItem != null) MyEditItem.AddSiblingItem(true, null); });
			items.Add("Step After", null, delegate { if (MyEditItem != null) MyEditItem.AddSiblingItem(false, null); });
			items.Add("Substep / First Step", null, delegate { InsertChild(E_FromType.Step); });
			items.Add("RNO", null, delegate { InsertChild(E_FromType.RNO); });
			items.Add("Caution", null, delegate { InsertChild(E_FromType.Caution); });
			items.Add("Note", null, delegate { InsertChild(E_FromType.Note); });
			items.Add("Figure...", null, delegate
			{
				ItemInfo ii = MyEditItem == null ? null : MyEditItem.MyItemInfo;
				if (ii != null && ii.IsStep && !ii.IsTable && !ii.IsFigure) MyEditItem.AddChildFigure(ImageItem.E_ImageSource.File);
			});
		}
		private void InsertChild(E_FromType fromType)
		{
			if (MyEditItem == null || MyEditItem.MyItemInfo.IsProcedure) return;
			if (MyEditItem.MyItemInfo.IsSection && fromType != E_FromType.Step) return;
			MyEditItem.AddChildItem(fromType, MyEditItem.ChildStepType(fromType));
		}
		/// <summary>Asks the main window (through the tab control) to show one of its panels.</summary>
		private void OnPanelTabDisplay(string panelTabName)
		{
			if (MyEditItem != null && MyEditItem.MyStepPanel != null) MyEditItem.MyStepPanel.SelectedEditItem = MyEditItem;
			if (MyDisplayTabControl != null) MyDisplayTabControl.OnPanelTabDisplay(this, new StepPanelTabDisplayEventArgs(panelTabName));
		}
		void btnSymbols_DropDownOpening(object sender, EventArgs e)
		{
			btnSymbols.DropDownItems.Clear();
			if (MyEditItem == null) return;
			foreach (Symbol sym in MyEditItem.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SymbolList)
			{
				if (sym.Unicode == null) continue;
				string text = ((char)sym.Unicode.Value).ToString();
				btnSymbols.DropDownItems.Add(text + "  " + sym.Desc, null, delegate { if (MyStepRTB != null) MyStepRTB.SelectedText = text; });
			}
		}
		/// <summary>Pastes a copy of the copied step before, after or in place of the selected item.</summary>
		private void PasteStep(string where)
		{
			DisplayTabControl tc = MyDisplayTabControl;
			if (MyEditItem == null || tc == null || tc.MyCopyStep == null) return;
			MyEditItem.PasteItem(tc.MyCopyStep, where, true);
		}
		/// <summary>Fills the step box's context menu with the editing commands.</summary>
		private void SetContextMenuStep()
		{
			_ContextMenu.Items.Clear();
			ToolStripMenuItem insert = new ToolStripMenuItem("Insert");
			AddInsertItems(insert.DropDownItems);
			_ContextMenu.Items.Add(insert);
			_ContextMenu.Items.Add("Delete", null, delegate { if (MyEditItem != null) MyEditItem.DeleteItem(true); });
			_ContextMenu.Items.Add(new ToolStripSeparator());
			_ContextMenu.Items.Add("Cut", null, delegate { if (MyStepRTB != null) MyStepRTB.Cut(); });
			_ContextMenu.Items.Add("Copy", null, delegate { if (MyStepRTB != null) MyStepRTB.Copy(); });
			_ContextMenu.Items.Add("Paste", null, delegate { if (MyStepRTB != null) MyStepRTB.PasteText(); });
			_ContextMenu.Items.Add(new ToolStripSeparator());
			_ContextMenu.Items.Add("Copy Step", null, delegate { btnCopyStep.PerformClick(); });
			_ContextMenu.Items.Add("Paste Step Before", null, delegate { PasteStep("Before"); });
			_ContextMenu.Items.Add("Paste Step After", null, delegate { PasteStep("After"); });
			_ContextMenu.Items.Add("Replace With Copied Step", null, delegate { PasteStep("Replace"); });
			if (MyStepRTB != null) MyStepRTB.ContextMenuStrip = _ContextMenu;
		}
	}
}
