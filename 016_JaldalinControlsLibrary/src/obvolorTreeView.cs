using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The tree of folders, procedure sets, procedures, sections and steps of the main window.
	/// Its nodes (VETreeNode) load their children when expanded. Selecting a node, opening it
	/// (double-click or Enter) and the commands of its context menu raise the events that the main
	/// window handles; new folders and procedures are made here.
	/// </summary>
	public class obvolorTreeView : TreeView
	{
		public enum MenuSelections : int
		{
			NewFolder = 1, NewProcedure = 2, NewSection = 3, NewWorkingDraft = 4
		}
		#region Events
		public event obvolorTreeViewEvent NodeSelect;
		public event obvolorTreeViewEvent NodeNew;
		public event obvolorTreeViewEvent NodeInsert;
		public event obvolorTreeViewEvent NodeCopy;
		public event obvolorTreeViewPSIEvent NodePSI;
		public event obvolorTreeViewSIEvent NodeSI;
		public event obvolorTreeViewPropertyEvent NodeOpenProperty;
		public event obvolorTreeViewItemInfoEvent OpenItem;
		public event obvolorTreeViewItemInfoDeleteEvent DeleteItemInfo;
		public event obvolorTreeViewItemInfoInsertEvent InsertItemInfo;
		public event obvolorTreeViewItemInfoPasteEvent PasteItemInfo;
		public event obvolorTreeViewGetChangeIdEvent GetChangeId;
		public event obvolorTreeViewClipboardStatusEvent ClipboardStatus;
		public event obvolorTreeViewSectionInfoEvent SectionShouldClose;
		public event obvolorTreeViewSectionInfoEvent PauseRefresh;
		public event obvolorTreeViewSectionInfoEvent UnPauseRefresh;
		public event WordSectionDeletedEvent WordSectionDeleted;
		public event StepPanelTabDisplayEvent TabDisplay;
		public event obvolorTreeViewEvent PrintProcedure;
		public event obvolorTreeViewEvent PrintAllProcedures;
		public event obvolorTreeViewEvent ApproveProcedure;
		public event obvolorTreeViewEvent ApproveAllProcedures;
		public event obvolorTreeViewEvent ApproveSomeProcedures;
		public event obvolorTreeViewEvent ReportAllProceduresInconsistencies;
		public event obvolorTreeViewEvent RefreshCheckedOutProcedures;
		public event obvolorTreeViewEvent ProcedureCheckedOutTo;
		public event obvolorTreeViewEvent ExportImportProcedureSets;
		public event obvolorTreeViewEvent PrintTransitionReport;
		public event obvolorTreeViewEvent CreateContinuousActionSummary;
		public event obvolorTreeViewEvent SelectDateToStartChangeBars;
		public event obvolorTreeViewPdfEvent ViewPDF;
		public event obvolorTreeViewTimeEvent ProcessingComplete;
		public event obvolorTreeViewStatusEvent Processing;
		private static void Raise(obvolorTreeViewEvent handler, object sender, TreeNode node, int index)
		{
			if (handler != null) handler(sender, new obvolorTreeEventArgs(node, null, index, -1));
		}
		#endregion
		private ProgressBarItem _ProgressBar;
		public ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }
		private ContextMenuStrip _Menu = new ContextMenuStrip();
		public obvolorTreeView()
		{
			HideSelection = false;
			ContextMenuStrip = _Menu;
			_Menu.Opening += new System.ComponentModel.CancelEventHandler(_Menu_Opening);
		}
		private IVEDrillDownReadOnly SelectedObject
		{
			get { VETreeNode tn = SelectedNode as VETreeNode; return tn == null ? null : tn.VEObject; }
		}
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			Raise(NodeSelect, this, e.Node, 0);
		}
		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			if (e.Button == MouseButtons.Right) SelectedNode = e.Node;
		}
		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			OpenNode();
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter) OpenNode();
		}
		/// <summary>Opens the selected procedure, section or step in the editor (a folder or set is expanded).</summary>
		public void OpenNode()
		{
			ItemInfo ii = SelectedObject as ItemInfo;
			if (ii == null) { if (SelectedNode != null) SelectedNode.Expand(); return; }
			if (OpenItem != null) OpenItem(this, new obvolorTreeItemInfoEventArgs(ii));
		}
		#region Menu
		void _Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_Menu.Items.Clear();
			// The menu may open before the right click has selected its node: the node under the mouse is selected first.
			TreeNode hit = GetNodeAt(PointToClient(Control.MousePosition));
			if (hit != null) SelectedNode = hit;
			IVEDrillDownReadOnly obj = SelectedObject;
			if (obj == null) { e.Cancel = true; return; }
			if (obj is FolderInfo)
			{
				FolderInfo fi = obj as FolderInfo;
				// A folder holds either folders or one procedure set (working draft).
				if (fi.FolderDocVersionCount == 0)
					_Menu.Items.Add("New Folder", null, delegate { tv_NodeNew(MenuSelections.NewFolder); });
				if (fi.FolderDocVersionCount == 0 && (fi.ChildFolders == null || fi.ChildFolders.Count == 0))
					_Menu.Items.Add("Create Working Draft", null, delegate { tv_NodeNew(MenuSelections.NewWorkingDraft); });
				AddSpecificInformation(fi.ActiveFormat);
				_Menu.Items.Add("Export Procedure Set", null, delegate { Raise(ExportImportProcedureSets, this, SelectedNode, 0); });
				_Menu.Items.Add("Import Procedure Set", null, delegate { Raise(ExportImportProcedureSets, this, SelectedNode, 1); });
			}
			else if (obj is DocVersionInfo)
			{
				_Menu.Items.Add("New Procedure", null, delegate { tv_NodeNew(MenuSelections.NewProcedure); });
				AddSpecificInformation((obj as DocVersionInfo).ActiveFormat);
				ItemInfo copied = ClipboardStatus == null ? null : ClipboardStatus(this, new obvolorTreeEventArgs(SelectedNode));
				if (copied != null && copied.IsProcedure)
					_Menu.Items.Add("Paste Procedure", null, delegate { PasteProcedure(copied); });
				_Menu.Items.Add("Print All Procedures", null, delegate { Raise(PrintAllProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve All Procedures", null, delegate { Raise(ApproveAllProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve Some Procedures", null, delegate { Raise(ApproveSomeProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Report All Procedures Inconsistencies", null, delegate { Raise(ReportAllProceduresInconsistencies, this, SelectedNode, 0); });
				_Menu.Items.Add("Refresh Checked Out Procedures", null, delegate { Raise(RefreshCheckedOutProcedures, this, SelectedNode, 0); });
			}
			else if (obj is ProcedureInfo)
			{
				_Menu.Items.Add("Open", null, delegate { OpenNode(); });
				_Menu.Items.Add("New Section", null, delegate { tv_NodeNew(MenuSelections.NewSection); });
				FormatInfo fmt = (obj as ProcedureInfo).ActiveFormat;
				if (NodePSI != null && fmt != null && fmt.PlantFormat.FormatData.ProcData.PSI != null)
					_Menu.Items.Add("Procedure Specific Information", null, delegate { NodePSI(this, new obvolorTreeEventArgs(SelectedNode)); });
				_Menu.Items.Add("Print", null, delegate { Raise(PrintProcedure, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve", null, delegate { Raise(ApproveProcedure, this, SelectedNode, 0); });
				_Menu.Items.Add("Print Transition Report", null, delegate { Raise(PrintTransitionReport, this, SelectedNode, 0); });
				_Menu.Items.Add("Create Continuous Action Summary", null, delegate { Raise(CreateContinuousActionSummary, this, SelectedNode, 0); });
				_Menu.Items.Add("Select Date to Start Change Bars", null, delegate { Raise(SelectDateToStartChangeBars, this, SelectedNode, 0); });
				_Menu.Items.Add("Procedure Checked Out To", null, delegate { Raise(ProcedureCheckedOutTo, this, SelectedNode, 0); });
			}
			else
				_Menu.Items.Add("Open", null, delegate { OpenNode(); });
			if (obj is ItemInfo)
			{
				_Menu.Items.Add("Copy", null, delegate { Raise(NodeCopy, this, SelectedNode, 0); });
				_Menu.Items.Add("Delete", null, delegate { DeleteNode(); });
			}
			_Menu.Items.Add("Properties...", null, delegate { OpenProperties(); });
		}
		/// <summary>The folder or procedure set's specific information, when its format defines that dialog.</summary>
		private void AddSpecificInformation(FormatInfo fmt)
		{
			if (NodeSI != null && fmt != null && fmt.PlantFormat.FormatData.SI != null)
				_Menu.Items.Add("Specific Information", null, delegate { NodeSI(this, new obvolorTreeEventArgs(SelectedNode)); });
		}
		/// <summary>Asks the main window to show the properties of the selected node, with the config it edits.</summary>
		public void OpenProperties()
		{
			IVEDrillDownReadOnly obj = SelectedObject;
			if (obj == null || NodeOpenProperty == null) return;
			object config = null;
			if (obj is FolderInfo) config = new FolderConfig(Folder.Get(((FolderInfo)obj).FolderID));
			else if (obj is DocVersionInfo) config = new DocVersionConfig(DocVersion.Get(((DocVersionInfo)obj).VersionID));
			else if (obj is ProcedureInfo) config = new ProcedureConfig(Procedure.Get(((ProcedureInfo)obj).ItemID));
			else if (obj is SectionInfo) config = new SectionConfig(Section.Get(((SectionInfo)obj).ItemID));
			if (config == null) return;
			if (NodeOpenProperty(this, new obvolorTreePropertyEventArgs(obj.ToString() + " Properties", config)) == DialogResult.OK)
				SelectedNode.Text = obj.ToString();
		}
		/// <summary>Pastes a copy of the copied procedure into the selected procedure set.</summary>
		private void PasteProcedure(ItemInfo copied)
		{
			DocVersionInfo dvi = SelectedObject as DocVersionInfo;
			ItemInfo pasted = dvi.PasteChild(copied.ItemID);
			if (pasted == null) return;
			AddNewNode(pasted);
			if (PasteItemInfo != null) PasteItemInfo(this, new obvolorTreeItemInfoPasteEventArgs(pasted, copied.ItemID));
		}
		private void DeleteNode()
		{
			ItemInfo ii = SelectedObject as ItemInfo;
			if (ii == null || MessageBox.Show(this, "Are you sure you want to delete " + ii.ToString() + "?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			if (ii.IsSection && SectionShouldClose != null) SectionShouldClose(this, new obvolorTreeSectionInfoEventArgs(ii as SectionInfo ?? SectionInfo.Get(ii.ItemID), true));
			if (DeleteItemInfo != null && DeleteItemInfo(this, new obvolorTreeItemInfoEventArgs(ii)))
				SelectedNode.Remove();
		}
		/// <summary>
		/// Makes a new folder (below a folder), procedure (in a procedure set) or section (in a
		/// procedure) after the selected node's last child, shows it selected and raises NodeNew.
		/// </summary>
		public void tv_NodeNew(MenuSelections newtype)
		{
			VETreeNode tn = SelectedNode as VETreeNode;
			if (tn == null) return;
			tn.Expand();
			IVEDrillDownReadOnly created = null;
			switch (newtype)
			{
				case MenuSelections.NewFolder:
					FolderInfo fi = tn.VEObject as FolderInfo;
					if (fi == null) return;
					string name = "New Folder";
					using (Folder parent = Folder.Get(fi.FolderID))
					using (Folder folder = Folder.MakeFolder(parent, parent.MyConnection, name, name, name, null, null))
						created = FolderInfo.Get(folder.FolderID);
					break;
				case MenuSelections.NewWorkingDraft:
					FolderInfo dvFolder = tn.VEObject as FolderInfo;
					if (dvFolder == null) return;
					using (Folder folder = Folder.Get(dvFolder.FolderID))
					using (DocVersion dv = DocVersion.MakeDocVersion(folder, "Working Draft", "", null, null, ""))
						created = DocVersionInfo.Get(dv.VersionID);
					break;
				case MenuSelections.NewProcedure:
				case MenuSelections.NewSection:
					ItemInfo last = null;
					foreach (TreeNode child in tn.Nodes)
						if (child is VETreeNode && (child as VETreeNode).VEObject is ItemInfo) last = (child as VETreeNode).VEObject as ItemInfo;
					if (newtype == MenuSelections.NewProcedure)
						using (Procedure proc = Procedure.MakeProcedure(tn.VEObject, last, "New Procedure", "New Procedure", 0))
							created = ItemInfo.Get(proc.ItemID);
					else
						using (Section sect = Section.MakeSection(tn.VEObject, last, "", "New Section", 10000))
							created = ItemInfo.Get(sect.ItemID);
					break;
			}
			if (created == null) return;
			AddNewNode(created);
			Raise(NodeNew, this, SelectedNode, 0);
		}
		#endregion
		/// <summary>Shows a new object below the selected node (or beside it when that is not its parent) and selects it.</summary>
		public void AddNewNode(IVEDrillDownReadOnly newObject)
		{
			VETreeNode tn = SelectedNode as VETreeNode;
			VETreeNode newNode = new VETreeNode(newObject, false);
			if (tn == null) Nodes.Add(newNode);
			else
			{
				tn.LoadChildren(false);
				foreach (TreeNode child in tn.Nodes)
					if (child is VETreeNode && (child as VETreeNode).VEObject.ToString() == newObject.ToString() && SameObject((child as VETreeNode).VEObject, newObject))
					{ SelectedNode = child; return; }
				tn.Nodes.Add(newNode);
			}
			SelectedNode = newNode;
		}
		private static bool SameObject(IVEDrillDownReadOnly a, IVEDrillDownReadOnly b)
		{
			if (a is ItemInfo && b is ItemInfo) return (a as ItemInfo).ItemID == (b as ItemInfo).ItemID;
			if (a is FolderInfo && b is FolderInfo) return (a as FolderInfo).FolderID == (b as FolderInfo).FolderID;
			if (a is DocVersionInfo && b is DocVersionInfo) return (a as DocVersionInfo).VersionID == (b as DocVersionInfo).VersionID;
			return false;
		}
		/// <summary>Expands the tree down to the item (folders, set, procedure, section, step) and selects it.</summary>
		public void AdjustTree(ItemInfo item)
		{
			if (item == null) return;
			System.Collections.Generic.List<IVEDrillDownReadOnly> path = new System.Collections.Generic.List<IVEDrillDownReadOnly>();
			for (IVEDrillDownReadOnly o = item; o != null; o = o.ActiveParent) path.Insert(0, o);
			TreeNodeCollection nodes = Nodes;
			TreeNode found = null;
			foreach (IVEDrillDownReadOnly o in path)
			{
				TreeNode match = null;
				foreach (TreeNode n in nodes)
					if (n is VETreeNode && SameObject((n as VETreeNode).VEObject, o)) { match = n; break; }
				if (match == null) { if (found == null) continue; break; }
				found = match;
				(match as VETreeNode).LoadChildren(false);
				if (o != item) match.Expand();
				nodes = match.Nodes;
			}
			if (found != null) SelectedNode = found;
		}
	}
}
