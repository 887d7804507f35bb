using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public class ItemSelectedChangedEventArgs : EventArgs
	{
		private ItemInfo _MyItemInfo;
		public ItemInfo MyItemInfo { get { return _MyItemInfo; } }
		public ItemSelectedChangedEventArgs(ItemInfo myItemInfo) { _MyItemInfo = myItemInfo; }
	}
	public delegate void ItemSelectedChangedEvent(object sender, ItemSelectedChangedEventArgs args);
	public delegate void DisplayTabControlStatusEvent(object sender, DisplayTabControlStatusEventArgs args);
	public delegate void StepPanelItemPastedEvent(object sender, obvolorTreeItemInfoPasteEventArgs args);
	/// <summary>
	/// The tabs of the main window's editing area: one tab for each open procedure (its steps) and
	/// each open Word section or library document. OpenItem opens (or finds) the tab that shows an
	/// item and selects the item in it.
	/// </summary>
	public partial class DisplayTabControl : UserControl
	{
		private DevComponents.DotNetBar.TabControl _MyBar;
		private Dictionary<string, DisplayTabItem> _MyDisplayTabItems = new Dictionary<string, DisplayTabItem>();
		public DisplayTabControl()
		{
			_MyBar = new DevComponents.DotNetBar.TabControl();
			_MyBar.Dock = DockStyle.Fill;
			_MyBar.SelectedIndexChanged += new EventHandler(_MyBar_SelectedIndexChanged);
			_MyBar.CloseButtonVisible = true;
			_MyBar.TabItemClose += new DevComponents.DotNetBar.TabItemCloseEventHandler(_MyBar_TabItemClose);
			Controls.Add(_MyBar);
		}
		/// <summary>A user closes a tab with its close button: a Word document is saved and closed, a procedure checked in.</summary>
		void _MyBar_TabItemClose(object sender, DevComponents.DotNetBar.TabItemCloseEventArgs e)
		{
			DisplayTabItem tab = e.TabItem as DisplayTabItem;
			if (tab != null && tab.MyDSOTabPanel != null) tab.MyDSOTabPanel.CloseDSO();
			CloseTabItem(tab);
		}
		void _MyBar_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectedDisplayTabItem = _MyBar.SelectedTab as DisplayTabItem;
		}
		#region Properties
		private SessionInfo _MySessionInfo;
		public SessionInfo MySessionInfo { get { return _MySessionInfo; } set { _MySessionInfo = value; } }
		private string _ChgId;
		/// <summary>The change id given to the steps changed in this session.</summary>
		public string ChgId { get { return _ChgId; } set { _ChgId = value; } }
		private bool _EditorialChange = false;
		/// <summary>On for editorial changes, which keep a step's change id.</summary>
		public bool EditorialChange { get { return _EditorialChange; } set { _EditorialChange = value; } }
		private ItemInfo _MyCopyStep;
		public ItemInfo MyCopyStep { get { return _MyCopyStep; } set { _MyCopyStep = value; } }
		private EditItem _MyEditItem;
		public EditItem MyEditItem { get { return _MyEditItem; } set { _MyEditItem = value; } }
		private bool _RibbonExpanded = true;
		public bool RibbonExpanded { get { return _RibbonExpanded; } set { _RibbonExpanded = value; } }
		private bool _SyncEnhancedDocuments = false;
		public bool SyncEnhancedDocuments { get { return _SyncEnhancedDocuments; } set { _SyncEnhancedDocuments = value; } }
		private int _VersionID = 0;
		public int VersionID { get { return _VersionID; } set { _VersionID = value; } }
		private bool _ShuttingDown = false;
		public bool ShuttingDown { get { return _ShuttingDown; } set { _ShuttingDown = value; } }
		public event EventHandler SelectedDisplayTabItemChanged;
		private DisplayTabItem _SelectedDisplayTabItem;
		public DisplayTabItem SelectedDisplayTabItem
		{
			get { return _SelectedDisplayTabItem; }
			set
			{
				if (_SelectedDisplayTabItem == value) return;
				_SelectedDisplayTabItem = value;
				if (value != null && _MyBar.SelectedTab != value) _MyBar.SelectedTab = value;
				if (SelectedDisplayTabItemChanged != null) SelectedDisplayTabItemChanged(this, EventArgs.Empty);
			}
		}
		#endregion
		#region Events
		public event ItemSelectedChangedEvent ItemSelectedChanged;
		public void OnItemSelectedChanged(object sender, ItemSelectedChangedEventArgs args)
		{
			if (ItemSelectedChanged != null) ItemSelectedChanged(sender, args);
		}
		public event StepPanelModeChangeEvent StepPanelModeChange;
		public void OnStepPanelModeChange(object sender, StepRTBModeChangeEventArgs args) { if (StepPanelModeChange != null) StepPanelModeChange(sender, args); }
		public event WordSectionDeletedEvent WordSectionClose;
		public event WordSectionDeletedEvent WordSectionDeleted;
		public event StepPanelItemPastedEvent ItemPaste;
		public void OnItemPaste(object sender, obvolorTreeItemInfoPasteEventArgs args) { if (ItemPaste != null) ItemPaste(sender, args); }
		/// <summary>A procedure's ribbon asks the main window to show one of its panels (Bookmarks, Global Search, Change Step Type, ...).</summary>
		public event StepPanelTabDisplayEvent PanelTabDisplay;
		public void OnPanelTabDisplay(object sender, StepPanelTabDisplayEventArgs args) { if (PanelTabDisplay != null) PanelTabDisplay(sender, args); }
		public event DisplayTabControlStatusEvent StatusChanged;
		public void ONStatusChanged(object sender, DisplayTabControlStatusEventArgs args)
		{
			if (StatusChanged != null) StatusChanged(sender, args);
		}
		#endregion
		#region Opening and closing
		private DisplayTabItem ShowTab(DisplayTabItem tab)
		{
			if (!_MyDisplayTabItems.ContainsKey(tab.MyKey))
			{
				if (MySessionInfo != null && tab.MyItemInfo != null) tab.MyUserRole = UserRole(tab.MyItemInfo.MyDocVersion);
				_MyDisplayTabItems.Add(tab.MyKey, tab);
				_MyBar.Tabs.Add(tab);
			}
			tab.Visible = true;
			SelectedDisplayTabItem = tab;
			return tab;
		}
		/// <summary>
		/// Opens the item: a Word section in a tab of its document, anything else in the tab of its
		/// procedure, with the item selected.
		/// </summary>
		public DisplayTabItem OpenItem(ItemInfo myItemInfo)
		{
			if (myItemInfo == null) return null;
			if (myItemInfo.MyContent.MyEntry != null && myItemInfo.MyContent.MyEntry.MyDocument != null)
			{
				string dockey = "Doc - " + myItemInfo.MyContent.MyEntry.DocID.ToString();
				if (_MyDisplayTabItems.ContainsKey(dockey)) return ShowTab(_MyDisplayTabItems[dockey]);
				return ShowTab(new DisplayTabItem(this, myItemInfo.MyContent.MyEntry.MyDocument, myItemInfo, dockey));
			}
			ItemInfo proc = myItemInfo.MyProcedure ?? myItemInfo;
			string key = "Item - " + proc.ItemID.ToString();
			DisplayTabItem tab;
			if (_MyDisplayTabItems.ContainsKey(key))
				tab = _MyDisplayTabItems[key];
			else
			{
				// A procedure opens checked out to this session; one checked out to another session is refused.
				string message = string.Empty;
				if (MySessionInfo != null && !MySessionInfo.CanCheckOutItem(proc.ItemID, CheckOutType.Procedure, ref message))
				{
					MessageBox.Show(this, message, "Procedure Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return null;
				}
				tab = new DisplayTabItem(this, proc, key);
				if (MySessionInfo != null) tab.OwnerID = MySessionInfo.CheckOutItem(proc.ItemID, CheckOutType.Procedure);
			}
			ShowTab(tab);
			StepPanel sp = tab.MyStepTabPanel.MyStepPanel;
			// An item added (through the tree) to a procedure whose tab is open: the tab shows the procedure afresh.
			if (!sp._LookupEditItems.ContainsKey(myItemInfo.ItemID)) RefreshItem(myItemInfo);
			if (sp._LookupEditItems.ContainsKey(myItemInfo.ItemID))
			{
				sp.SelectedEditItem = sp._LookupEditItems[myItemInfo.ItemID];
				sp.SelectedEditItem.ItemSelect();
			}
			return tab;
		}
		/// <summary>Opens a library document in a tab of its own.</summary>
		public DisplayTabItem OpenDSOTabPage(DocumentInfo myDocumentInfo)
		{
			string key = "Doc - " + myDocumentInfo.DocID.ToString();
			if (_MyDisplayTabItems.ContainsKey(key)) return ShowTab(_MyDisplayTabItems[key]);
			return ShowTab(new DisplayTabItem(this, myDocumentInfo, null, key));
		}
		/// <summary>The page of the open procedure that holds the item, or null.</summary>
		public StepTabPanel GetProcedureTabPanel(ItemInfo itemInfo)
		{
			ItemInfo proc = itemInfo.MyProcedure ?? itemInfo;
			string key = "Item - " + proc.ItemID.ToString();
			return _MyDisplayTabItems.ContainsKey(key) ? _MyDisplayTabItems[key].MyStepTabPanel : null;
		}
		/// <summary>Saves the item being edited in the selected procedure tab.</summary>
		public void SaveCurrentEditItem()
		{
			// At shutdown (the main window's closing) every open procedure keeps its edit, not only the selected one's.
			if (ShuttingDown)
				foreach (DisplayTabItem tab in _MyDisplayTabItems.Values)
					if (tab != SelectedDisplayTabItem && tab.MyStepTabPanel != null && tab.MyStepTabPanel.SelectedEditItem != null)
						tab.MyStepTabPanel.SelectedEditItem.SaveContents();
			if (SelectedDisplayTabItem != null && SelectedDisplayTabItem.MyStepTabPanel != null && SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem != null)
				SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem.SaveContents();
		}
		/// <summary>Saves the item being edited when it belongs to the procedure.</summary>
		public void SaveCurrentEditItem(ProcedureInfo pi)
		{
			StepTabPanel stp = GetProcedureTabPanel(pi);
			if (stp != null && stp.SelectedEditItem != null) stp.SelectedEditItem.SaveContents();
		}
		/// <summary>Shows the item again (after it was inserted, pasted or restored) in the open tab of its procedure.</summary>
		public void RefreshItem(ItemInfo myItemInfo)
		{
			StepTabPanel stp = GetProcedureTabPanel(myItemInfo);
			if (stp == null) return;
			// the edit of the tab shown afresh is saved, also when another tab is selected
			if (stp.SelectedEditItem != null) stp.SelectedEditItem.SaveContents();
			// The parent's list of parts is read again, so that an item added to it is listed.
			ItemInfo parent = myItemInfo.ActiveParent as ItemInfo;
			if (parent != null) parent.MyContent.RefreshContentParts();
			stp.MyStepPanel.MyProcedureItemInfo = stp.MyStepPanel.MyProcedureItemInfo;
			if (stp.MyStepPanel._LookupEditItems.ContainsKey(myItemInfo.ItemID))
			{
				stp.MyStepPanel.SelectedEditItem = stp.MyStepPanel._LookupEditItems[myItemInfo.ItemID];
				// the caret too (as OpenItem puts it), so that what is typed at once goes into the item shown selected
				stp.MyStepPanel.SelectedEditItem.ItemSelect();
			}
		}
		/// <summary>
		/// Asks for the change id of this session's changes when the item's format marks changed
		/// steps with one and none has been given yet.
		/// </summary>
		public void HandleChangeId(ItemInfo myItemInfo, DisplayTabItem myDisplayTabItem)
		{
			if (_ChgId != null || myItemInfo == null || !myItemInfo.ActiveFormat.PlantFormat.FormatData.ProcData.ChangeBarData.ChangeIds) return;
			using (Form dlg = new Form())
			{
				TextBox tb = new TextBox();
				Button ok = new Button();
				dlg.Text = "Change Id";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.ClientSize = new System.Drawing.Size(240, 64);
				tb.SetBounds(8, 8, 224, 20);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(157, 34, 75, 24);
				dlg.Controls.Add(tb);
				dlg.Controls.Add(ok);
				dlg.AcceptButton = ok;
				if (dlg.ShowDialog(this) == DialogResult.OK) _ChgId = tb.Text;
			}
		}
		/// <summary>The session's user and the role the security classes give that user on the procedure set.</summary>
		private string UserRole(DocVersionInfo dvi)
		{
			UserInfo ui = UserInfo.GetByUserID(MySessionInfo.UserID);
			string role = ui == null ? "Guest" : ui.IsAdministrator() ? "Administrator" : ui.IsSetAdministrator(dvi) ? "Set Administrator"
				: ui.IsWriter(dvi) ? "Writer" : ui.IsReviewer(dvi) ? "Reviewer" : ui.IsROEditor(dvi) ? "RO Editor" : "Guest";
			return MySessionInfo.UserID + " - " + role;
		}
		/// <summary>Hides the caret of the editor by moving the focus to the tabs.</summary>
		public void HideCaret()
		{
			_MyBar.Focus();
		}
		public void CloseWordItem(SectionInfo sectionInfo)
		{
			CloseWordItem(sectionInfo, false);
		}
		/// <summary>Closes the tab of a Word section (saving it unless the section is being deleted).</summary>
		public void CloseWordItem(SectionInfo sectionInfo, bool isDeleting)
		{
			foreach (DisplayTabItem tab in new List<DisplayTabItem>(_MyDisplayTabItems.Values))
				if (tab.MyDSOTabPanel != null && tab.MyItemInfo != null && tab.MyItemInfo.ItemID == sectionInfo.ItemID)
				{
					tab.MyDSOTabPanel.IsBeingDeleted = isDeleting;
					tab.MyDSOTabPanel.CloseDSO(isDeleting);
					CloseTabItem(tab);
					if (isDeleting && WordSectionDeleted != null) WordSectionDeleted(this, new WordSectionEventArgs(sectionInfo));
				}
		}
		public void CloseTabItem(DisplayTabItem myTabItem)
		{
			if (myTabItem == null) return;
			if (myTabItem.MyStepTabPanel != null && myTabItem.MyStepTabPanel.SelectedEditItem != null) myTabItem.MyStepTabPanel.SelectedEditItem.SaveContents();
			myTabItem.Visible = false;
			_MyDisplayTabItems.Remove(myTabItem.MyKey);
			if (myTabItem.OwnerID != 0 && MySessionInfo != null) MySessionInfo.CheckInItem(myTabItem.OwnerID);
			myTabItem.OwnerID = 0;
			if (SelectedDisplayTabItem == myTabItem) SelectedDisplayTabItem = _MyBar.SelectedTab as DisplayTabItem;
		}
		#endregion
	}
}
