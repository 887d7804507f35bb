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
				// A folder that holds nothing (the top folder aside) may be deleted.
				if (fi.FolderID != fi.ParentID && IsEmpty(SelectedNode))
					_Menu.Items.Add("Delete", null, delegate { DeleteNode(); });
			}
			else if (obj is DocVersionInfo)
			{
				_Menu.Items.Add("New Procedure", null, delegate { tv_NodeNew(MenuSelections.NewProcedure); });
				AddSpecificInformation((obj as DocVersionInfo).ActiveFormat);
				_Menu.Items.Add("Import Procedure", null, delegate { Raise(ExportImportProcedureSets, this, SelectedNode, 1); });
				ItemInfo copied = ClipboardStatus == null ? null : ClipboardStatus(this, new obvolorTreeEventArgs(SelectedNode));
				if (copied != null && copied.IsProcedure)
					_Menu.Items.Add("Paste Procedure", null, delegate { PasteProcedure(copied, EAddpingPart.Child, false); });
				_Menu.Items.Add("Print All Procedures", null, delegate { Raise(PrintAllProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve All Procedures", null, delegate { Raise(ApproveAllProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve Some Procedures", null, delegate { Raise(ApproveSomeProcedures, this, SelectedNode, 0); });
				_Menu.Items.Add("Report All Procedures Inconsistencies", null, delegate { Raise(ReportAllProceduresInconsistencies, this, SelectedNode, 0); });
				_Menu.Items.Add("Refresh Checked Out Procedures", null, delegate { Raise(RefreshCheckedOutProcedures, this, SelectedNode, 0); });
				// A working draft that holds no procedure may be deleted.
				if (IsEmpty(SelectedNode))
					_Menu.Items.Add("Delete", null, delegate { DeleteNode(); });
			}
			else if (obj is ProcedureInfo)
			{
				_Menu.Items.Add("Open", null, delegate { OpenNode(); });
				_Menu.Items.Add("Insert Procedure Before", null, delegate { InsertSibling(EAddpingPart.Before); });
				_Menu.Items.Add("Insert Procedure After", null, delegate { InsertSibling(EAddpingPart.After); });
				_Menu.Items.Add("New Section", null, delegate { tv_NodeNew(MenuSelections.NewSection); });
				FormatInfo fmt = (obj as ProcedureInfo).ActiveFormat;
				if (NodePSI != null && fmt != null && fmt.PlantFormat.FormatData.ProcData.PSI != null)
					_Menu.Items.Add("Procedure Specific Information", null, delegate { NodePSI(this, new obvolorTreeEventArgs(SelectedNode)); });
				_Menu.Items.Add("Print", null, delegate { Raise(PrintProcedure, this, SelectedNode, 0); });
				_Menu.Items.Add("Export Procedure", null, delegate { Raise(ExportImportProcedureSets, this, SelectedNode, 0); });
				_Menu.Items.Add("Approve", null, delegate { Raise(ApproveProcedure, this, SelectedNode, 0); });
				_Menu.Items.Add("Print Transition Report", null, delegate { Raise(PrintTransitionReport, this, SelectedNode, 0); });
				_Menu.Items.Add("Create Continuous Action Summary", null, delegate { Raise(CreateContinuousActionSummary, this, SelectedNode, 0); });
				_Menu.Items.Add("Select Date to Start Change Bars", null, delegate { Raise(SelectDateToStartChangeBars, this, SelectedNode, 0); });
				_Menu.Items.Add("Procedure Checked Out To", null, delegate { Raise(ProcedureCheckedOutTo, this, SelectedNode, 0); });
				ItemInfo copied = ClipboardStatus == null ? null : ClipboardStatus(this, new obvolorTreeEventArgs(SelectedNode));
				if (copied != null && copied.IsProcedure)
				{
					_Menu.Items.Add("Paste Procedure Before", null, delegate { PasteProcedure(copied, EAddpingPart.Before, false); });
					_Menu.Items.Add("Paste Procedure After", null, delegate { PasteProcedure(copied, EAddpingPart.After, false); });
					if (copied.ItemID != (obj as ItemInfo).ItemID)
						_Menu.Items.Add("Replace Existing Procedure", null, delegate { PasteProcedure(copied, EAddpingPart.Before, true); });
				}
				AddVersions(obj as ProcedureInfo);
			}
			else if (obj is SectionInfo)
			{
				_Menu.Items.Add("Open", null, delegate { OpenNode(); });
				_Menu.Items.Add("Insert Section Before", null, delegate { InsertSibling(EAddpingPart.Before); });
				_Menu.Items.Add("Insert Section After", null, delegate { InsertSibling(EAddpingPart.After); });
				// A step section without steps gets its first one here; the editor adds the others.
				SectionInfo si = obj as SectionInfo;
				if (si.IsStepSection && (si.Steps == null || si.Steps.Count == 0))
					_Menu.Items.Add("New Step", null, delegate { InsertStep(si); });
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
		/// <summary>
		/// The procedure's approved versions: a submenu for each revision, and in it each version
		/// (stage and date) offers the PDF and the summary of changes the approval stored; a choice
		/// raises ViewPDF with that file.
		/// </summary>
		private void AddVersions(ProcedureInfo pi)
		{
			RevisionInfoList revisions = RevisionInfoList.GetByItemID(pi.ItemID);
			if (revisions == null || revisions.Count == 0) return;
			ToolStripMenuItem versions = new ToolStripMenuItem("Versions");
			foreach (RevisionInfo ri in revisions)
			{
				ToolStripMenuItem rev = new ToolStripMenuItem("Revision " + ri.RevisionNumber + (ri.RevisionDate == null ? "" : " " + ri.RevisionDate.Value.ToShortDateString()));
				foreach (VersionInfo vi in ri.RevisionVersions)
				{
					string stage = vi.MyStage == null ? "" : vi.MyStage.Name;
					// A version of a stage that is not the approved one is marked as such on its pages;
					// its procedure PDF was printed with that watermark at approval.
					string watermark = vi.MyStage == null || vi.MyStage.IsApproved != 0 ? string.Empty : stage;
					string name = FileName(pi.DisplayNumber + " Rev " + ri.RevisionNumber + " " + stage);
					ToolStripMenuItem ver = new ToolStripMenuItem(stage + " " + vi.DTS.ToString("g"));
					AddPdf(ver, "View Procedure", name + ".pdf", vi.PDF, string.Empty);
					AddPdf(ver, "View Summary of Changes", name + " Summary.pdf", vi.SummaryPDF, watermark);
					rev.DropDownItems.Add(ver);
				}
				versions.DropDownItems.Add(rev);
			}
			_Menu.Items.Add(versions);
		}
		private void AddPdf(ToolStripMenuItem parent, string text, string fileName, byte[] pdf, string watermark)
		{
			if (pdf == null || pdf.Length == 0) return;
			parent.DropDownItems.Add(text, null, delegate { if (ViewPDF != null) ViewPDF(this, new obvolorTreeViewPdfArgs(fileName, pdf, watermark)); });
		}
		private static string FileName(string name)
		{
			foreach (char c in System.IO.Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
			return name.Replace('\\', '_').Replace(':', '_').Trim();
		}
		/// <summary>Inserts a new procedure or section before or after the selected one, shows it selected and raises NodeInsert.</summary>
		private void InsertSibling(EAddpingPart where)
		{
			TreeNode node = SelectedNode;
			ItemInfo ii = SelectedObject as ItemInfo;
			ItemInfo made;
			if (where == EAddpingPart.Before)
				made = ii.IsProcedure ? ii.InsertSiblingBefore("New Procedure", "New Procedure") : ii.InsertSiblingBefore("New Section", "");
			else if (ii.IsProcedure)
				using (Procedure proc = Procedure.MakeProcedure(ii.ActiveParent, ii, "New Procedure", "New Procedure", ii.MyContent.Type ?? 0))
					made = ProcedureInfo.Get(proc.ItemID);
			else
				using (Section sect = Section.MakeSection(ii.ActiveParent, ii, "", "New Section", ii.MyContent.Type ?? 10000))
					made = SectionInfo.Get(sect.ItemID);
			InsertNode(node, made, where);
		}
		/// <summary>Makes the first step of a step section below it.</summary>
		private void InsertStep(SectionInfo si)
		{
			TreeNode node = SelectedNode;
			ItemInfo step = StepInfo.Get(Item.MakeNewItem(si, null, null, "", 20001, E_FromType.Step));
			si.MyContent.RefreshContentParts();
			InsertNode(node, step, EAddpingPart.Child);
		}
		/// <summary>Shows a new item beside (or below) a node, selected, then tells the main window (InsertItemInfo, NodeInsert).</summary>
		private void InsertNode(TreeNode node, ItemInfo made, EAddpingPart where)
		{
			if (made == null) return;
			if (made.IsProcedure) made = ProcedureInfo.Get(made.ItemID);
			else if (made.IsSection) made = SectionInfo.Get(made.ItemID);
			TreeNode newNode = ShowNode(node, made, where);
			if (InsertItemInfo != null) InsertItemInfo(this, new obvolorTreeItemInfoEventArgs(made));
			Raise(NodeInsert, this, newNode, 0);
		}
		/// <summary>Shows an item's new node before or after a node, or as its only child, and selects it.</summary>
		private TreeNode ShowNode(TreeNode node, ItemInfo made, EAddpingPart where)
		{
			VETreeNode newNode = new VETreeNode(made, false);
			if (where == EAddpingPart.Child)
			{
				(node as VETreeNode).LoadChildren(false);
				node.Nodes.Clear();
				node.Nodes.Add(newNode);
			}
			else
			{
				TreeNodeCollection siblings = node.Parent == null ? Nodes : node.Parent.Nodes;
				// An insert before a node has shown the new item already (VETreeNode follows NewSiblingBefore): that node is selected.
				foreach (TreeNode n in siblings) if (n is VETreeNode && SameObject((n as VETreeNode).VEObject, made)) newNode = n as VETreeNode;
				if (newNode.TreeView == null) siblings.Insert(node.Index + (where == EAddpingPart.After ? 1 : 0), newNode);
			}
			SelectedNode = newNode;
			return newNode;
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
			TreeNode node = SelectedNode;
			if (obj is FolderInfo) config = Folder.Get(((FolderInfo)obj).FolderID).FolderConfig;
			else if (obj is DocVersionInfo) config = DocVersion.Get(((DocVersionInfo)obj).VersionID).DocVersionConfig;
			else if (obj is ProcedureInfo) config = Procedure.Get(((ProcedureInfo)obj).ItemID).ProcedureConfig;
			else if (obj is SectionInfo) config = Section.Get(((SectionInfo)obj).ItemID).SectionConfig;
			if (config == null) return;
			if (NodeOpenProperty(this, new obvolorTreePropertyEventArgs(obj.ToString() + " Properties", config)) != DialogResult.OK) { DropEdits(config); return; }
			node.Text = obj.ToString();
			// A working draft's RO database may have changed: its associations and the RO panel are read again.
			if (obj is DocVersionInfo) (obj as DocVersionInfo).RefreshDocVersionAssociations();
			if (obj is DocVersionInfo && (obj as DocVersionInfo).DocVersionAssociationCount > 0 && TabDisplay != null)
				TabDisplay(this, new StepPanelTabDisplayEventArgs("DisplayROUpdateROFST"));
		}
		/// <summary>
		/// The dialog edited the cached object (and content) that the next Get returns: when it was
		/// not saved they leave the caches, so neither reopening nor a later save takes the edits.
		/// </summary>
		private static void DropEdits(object config)
		{
			if (config is FolderConfig) (config as FolderConfig).MyFolder.Dispose();
			else if (config is DocVersionConfig) (config as DocVersionConfig).MyDocVersion.Dispose();
			Item item = config is ProcedureConfig ? (Item)(config as ProcedureConfig).MyProcedure : config is SectionConfig ? (config as SectionConfig).MySection : null;
			if (item == null) return;
			item.MyContent.Dispose();
			item.Dispose();
		}
		/// <summary>
		/// Pastes a copy of the copied procedure (a new item with the copy's content) at the end of
		/// the selected procedure set (Child), or before or after the selected procedure; a replace
		/// pastes it before the selected one and deletes that.
		/// </summary>
		private void PasteProcedure(ItemInfo copied, EAddpingPart where, bool replace)
		{
			TreeNode node = SelectedNode;
			DocVersionInfo dvi = where == EAddpingPart.Child ? SelectedObject as DocVersionInfo : (SelectedObject as ItemInfo).MyDocVersion;
			ItemInfo old = SelectedObject as ItemInfo;
			if (replace && MessageBox.Show(this, "Replace " + old.ToString() + " with a copy of " + copied.ToString() + "?", "Replace", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			ItemInfo pasted = dvi.PasteChild(copied.ItemID);
			if (pasted == null) return;
			ProcedureInfo pi = ProcedureInfo.Get(pasted.ItemID);
			if (where == EAddpingPart.Child)
				AddNewNode(pi);
			else
			{
				// The copy comes at the end of the set; it is moved to its place.
				pi.MoveProcedure(dvi, node.Index + (where == EAddpingPart.After ? 1 : 0));
				ShowNode(node, pi, where);
			}
			if (PasteItemInfo != null) PasteItemInfo(this, new obvolorTreeItemInfoPasteEventArgs(pi, copied.ItemID));
			if (replace && DeleteItemInfo != null && DeleteItemInfo(this, new obvolorTreeItemInfoEventArgs(old)))
				node.Remove();
		}
		/// <summary>True when the node's object holds no child (its children are loaded to tell).</summary>
		private static bool IsEmpty(TreeNode node)
		{
			VETreeNode tn = node as VETreeNode;
			tn.LoadChildren(false);
			return tn.Nodes.Count == 0;
		}
		/// <summary>
		/// Deletes the selected item (through the main window, after its section is closed), or the
		/// selected empty folder or working draft, and removes that node.
		/// </summary>
		private void DeleteNode()
		{
			TreeNode node = SelectedNode;
			IVEDrillDownReadOnly obj = SelectedObject;
			if (obj == null || MessageBox.Show(this, "Are you sure you want to delete " + obj.ToString() + "?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
			ItemInfo ii = obj as ItemInfo;
			if (ii == null)
			{
				if (obj is FolderInfo) Folder.Delete((obj as FolderInfo).FolderID);
				else DocVersion.Delete((obj as DocVersionInfo).VersionID);
				// The parent's counts are read again when the menu next asks.
				if (node.Parent is VETreeNode) RefreshNode(node.Parent as VETreeNode);
				node.Remove();
				return;
			}
			if (ii.IsSection && SectionShouldClose != null) SectionShouldClose(this, new obvolorTreeSectionInfoEventArgs(ii as SectionInfo ?? SectionInfo.Get(ii.ItemID), true));
			if (DeleteItemInfo != null && DeleteItemInfo(this, new obvolorTreeItemInfoEventArgs(ii)))
				node.Remove();
		}
		/// <summary>Reads a folder's or working draft's children again from the database (after one was added or deleted).</summary>
		private static void RefreshNode(VETreeNode tn)
		{
			FolderInfo fi = tn.VEObject as FolderInfo;
			if (fi == null) return;
			fi.RefreshChildFolders();
			fi.RefreshFolderDocVersions();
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
					// A sibling may already have the name: the new one is numbered after it.
					string name = fi.UniqueChildName("New Folder");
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
							created = ProcedureInfo.Get(proc.ItemID);
					else
						using (Section sect = Section.MakeSection(tn.VEObject, last, "", "New Section", 10000))
							created = SectionInfo.Get(sect.ItemID);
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
