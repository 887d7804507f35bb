using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The command bar above a procedure's steps: its buttons follow the selected item and the
	/// view mode; for a figure it offers the figure's commands on the context menu.
	/// </summary>
	public partial class StepTabRibbon : UserControl
	{
		private ToolStrip _Strip = new ToolStrip();
		private ToolStripButton btnSave = new ToolStripButton("Save");
		public ToolStripButton btnPdfCreate = new ToolStripButton("Create PDF");
		public ToolStripButton btnReviewCreatePDF = new ToolStripButton("Review PDF");
		public ToolStripButton btnCASCreate = new ToolStripButton("Continuous Action Summary");
		private ToolStripButton btnUpdROVal = new ToolStripButton("Update RO Values");
		// The editing commands on the selected item.
		public ToolStripDropDownButton btnInsert = new ToolStripDropDownButton("Insert");
		private ToolStripButton btnDelete = new ToolStripButton("Delete");
		private ToolStripButton btnBold = new ToolStripButton("B");
		private ToolStripButton btnItalics = new ToolStripButton("I");
		private ToolStripButton btnUnderline = new ToolStripButton("U");
		private ToolStripButton btnSuperscript = new ToolStripButton("x\u00B2");
		private ToolStripButton btnSubscript = new ToolStripButton("x\u2082");
		private ToolStripDropDownButton btnSymbols = new ToolStripDropDownButton("Symbols");
		private ToolStripButton btnHardSpace = new ToolStripButton("Hard Space");
		private ToolStripButton btnUndo = new ToolStripButton("Undo");
		private ToolStripButton btnRedo = new ToolStripButton("Redo");
		private ToolStripButton btnCopyStep = new ToolStripButton("Copy Step");
		private ToolStripDropDownButton btnPasteStep = new ToolStripDropDownButton("Paste Step");
		private ToolStripButton btnEditMode = new ToolStripButton("View Mode");
		private ToolStripButton btnChangeType = new ToolStripButton("Change Type");
		private ToolStripButton btnImportWord = new ToolStripButton("Import Word");
		private ToolStripDropDownButton btnPanels = new ToolStripDropDownButton("Panels");
		private ContextMenuStrip _ContextMenu = new ContextMenuStrip();
		// Settings of the main window that the editor's paste and figure commands follow.
		public static bool PasteNoReturnsSetting = false;
		public static bool PastePlainTextSetting = false;
		public static string SpecifiedVisioPath = null;
		public event StepTabRibbonEvent PrintRequest;
		public event StepTabRibbonEvent ContActionSummaryRequest;
		public event StepTabRibbonEvent AddProcToDVInTree;
		private ProgressBarItem _ProgressBar;
		public ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }
		private ItemInfo MyProcedure { get { return MyEditItem == null || MyEditItem.MyItemInfo == null ? null : MyEditItem.MyItemInfo.MyProcedure; } }
		public StepTabRibbon()
		{
			_Strip.Dock = DockStyle.Fill;
			_Strip.Items.AddRange(new ToolStripItem[] { btnSave, btnInsert, btnDelete, new ToolStripSeparator(), btnBold, btnItalics, btnUnderline, btnSuperscript, btnSubscript,
				btnSymbols, btnHardSpace, btnUndo, btnRedo, new ToolStripSeparator(), btnCopyStep, btnPasteStep, btnEditMode, btnChangeType, btnImportWord, btnPanels,
				new ToolStripSeparator(), btnPdfCreate, btnReviewCreatePDF, btnCASCreate, btnUpdROVal });
			SetupEditCommands();
			btnSave.Click += new EventHandler(btnSave_Click);
			btnPdfCreate.Click += delegate { if (PrintRequest != null && MyProcedure != null) PrintRequest(this, new StepTabRibbonEventArgs(MyProcedure)); };
			btnReviewCreatePDF.Click += delegate { if (PrintRequest != null && MyProcedure != null) PrintRequest(this, new StepTabRibbonEventArgs(MyProcedure)); };
			btnCASCreate.Click += delegate { if (ContActionSummaryRequest != null && MyProcedure != null) ContActionSummaryRequest(this, new StepTabRibbonEventArgs(MyProcedure)); };
			btnUpdROVal.Click += new EventHandler(btnUpdROVal_Click);
			btnUpdROVal.Enabled = false;
			SetupTableMenu();
			// Mono leaves the strip's overflow open when an item of a drop-down shown in it is clicked.
			foreach (ToolStripItem item in _Strip.Items)
				if (item is ToolStripDropDownButton) ((ToolStripDropDownButton)item).DropDownItemClicked += delegate { _Strip.OverflowButton.HideDropDown(); };
			Controls.Add(_Strip);
			Height = 25;
		}
		/// <summary>
		/// Mono's tool strip, laid out narrow while its tab was hidden, puts the buttons that come back
		/// from its overflow when the tab is shown where the overflow had them, over the others: once
		/// shown, it is laid out again.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible) _Strip.PerformLayout();
		}
		void btnSave_Click(object sender, EventArgs e)
		{
			if (MyEditItem != null) MyEditItem.SaveContents();
		}
		/// <summary>Whether the procedure set's RO.FST file is newer than the one it was last updated from.</summary>
		public bool NewerRoFst()
		{
			ItemInfo proc = MyProcedure;
			return proc != null && proc.MyDocVersion != null && proc.MyDocVersion.NewerRoFst;
		}
		public void SetUpdRoValBtn(bool enabled)
		{
			btnUpdROVal.Enabled = enabled;
		}
		/// <summary>Brings the procedure set's RO values up to date from its RO database's RO.FST.</summary>
		void btnUpdROVal_Click(object sender, EventArgs e)
		{
			ItemInfo proc = MyProcedure;
			if (proc == null || proc.MyDocVersion.DocVersionAssociationCount == 0) return;
			if (MyEditItem != null) MyEditItem.SaveContents();
			using (DocVersion dv = DocVersion.Get(proc.MyDocVersion.VersionID))
			{
				DocVersionAssociation dva = dv.DocVersionAssociations[0];
				ROFstInfo origROFst = ROFstInfo.Get(dva.ROFstID);
				origROFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(ObvolorFlexGrid.ROTableUpdate);
				try { ROFstInfo.RefreshROFst(RODbInfo.GetJustRODB(origROFst.RODbID), dva, dv, origROFst, null, null); }
				finally { origROFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(ObvolorFlexGrid.ROTableUpdate); }
			}
			SetUpdRoValBtn(NewerRoFst());
			// the steps shown read their new values, and the main window's RO panel the new RO.FST
			if (MyEditItem != null && MyEditItem.MyStepPanel != null)
				foreach (EditItem ei in new System.Collections.Generic.List<EditItem>(MyEditItem.MyStepPanel._LookupEditItems.Values))
					if (ei is RTBItem) ei.RefreshContent();
			OnPanelTabDisplay("DisplayROUpdateROFST");
		}
		private StepRTB _MyStepRTB;
		public StepRTB MyStepRTB { get { return _MyStepRTB; } set { _MyStepRTB = value; } }
		private EditItem _MyEditItem;
		public EditItem MyEditItem
		{
			get { return _MyEditItem; }
			set
			{
				_MyEditItem = value;
				MyStepRTB = value == null ? null : value.MyStepRTB;
				if (value != null && !(value is ImageItem)) SetContextMenuStep();
			}
		}
		/// <summary>Enables the commands that may change the item in edit mode only.</summary>
		public void SetButtonAndMenuEnabling(bool docontextmenus)
		{
			bool edit = MyEditItem != null && MyEditItem.MyStepPanel != null && MyEditItem.MyStepPanel.VwMode == E_ViewMode.Edit;
			btnSave.Enabled = edit;
			foreach (ToolStripItem tsi in new ToolStripItem[] { btnInsert, btnDelete, btnBold, btnItalics, btnUnderline, btnSuperscript, btnSubscript,
				btnSymbols, btnHardSpace, btnUndo, btnRedo, btnPasteStep, btnChangeType, btnImportWord })
				tsi.Enabled = edit;
			_ContextMenu.Enabled = edit;
			SetTableMenuEnabling(edit);
		}
		public void ClearContextMenu()
		{
			_ContextMenu.Items.Clear();
		}
		/// <summary>The context menu of a figure: save the figure's changes.</summary>
		public void SetContextMenuImage(ImageItem imageItem)
		{
			_ContextMenu.Items.Clear();
			_ContextMenu.Items.Add("Save", null, delegate(object sender, EventArgs e) { imageItem.SaveContents(); });
			imageItem.ContextMenuStrip = _ContextMenu;
		}
	}
}
