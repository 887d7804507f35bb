using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>Where an item stands beside the item it hangs from in the step editor.</summary>
	public enum ChildRelation : int
	{
		None = 0, After = 1, Before = 2, RNO = 3, SupInfo = 4
	}
	public enum E_ArrowKeys : int
	{
		Up = 1, Down = 2, Left = 3, Right = 4
	}
	/// <summary>
	/// One item (step, caution, note, figure, ...) in a StepPanel. An item keeps the items that
	/// hang from it in three lists (before: cautions and notes; RNO; after: substeps and the
	/// following siblings of the first child), from which the panel lays them out top to bottom.
	/// </summary>
	public abstract class EditItem : UserControl
	{
		internal static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		protected bool _BeingDisposed = false;
		#region Properties
		private ItemInfo _MyItemInfo;
		public ItemInfo MyItemInfo
		{
			get { return _MyItemInfo; }
			set { _MyItemInfo = value; }
		}
		protected int MyID { get { return _MyItemInfo == null ? 0 : _MyItemInfo.ItemID; } }
		private StepPanel _MyStepPanel;
		public StepPanel MyStepPanel
		{
			get { return _MyStepPanel; }
			set { _MyStepPanel = value; }
		}
		private EditItem _MyParentEditItem;
		public EditItem MyParentEditItem { get { return _MyParentEditItem; } }
		/// <summary>The item this one hangs from, whatever the relation.</summary>
		public EditItem ActiveParent { get { return _MyParentEditItem; } }
		private ChildRelation _MyChildRelation = ChildRelation.None;
		public ChildRelation MyChildRelation { get { return _MyChildRelation; } }
		private List<EditItem> _MyAfterEditItems = new List<EditItem>();
		public List<EditItem> MyAfterEditItems { get { return _MyAfterEditItems; } }
		private List<EditItem> _MyBeforeEditItems = new List<EditItem>();
		public List<EditItem> MyBeforeEditItems { get { return _MyBeforeEditItems; } }
		private List<EditItem> _MyRNOEditItems = new List<EditItem>();
		public List<EditItem> MyRNOEditItems { get { return _MyRNOEditItems; } }
		internal List<EditItem> MySiblings
		{
			get
			{
				if (_MyParentEditItem == null) return _MyStepPanel == null ? null : _MyStepPanel.TopEditItems;
				switch (_MyChildRelation)
				{
					case ChildRelation.Before: return _MyParentEditItem.MyBeforeEditItems;
					case ChildRelation.RNO: return _MyParentEditItem.MyRNOEditItems;
					default: return _MyParentEditItem.MyAfterEditItems;
				}
			}
		}
		public EditItem MyPreviousEditItem
		{
			get
			{
				List<EditItem> sibs = MySiblings;
				int i = sibs == null ? -1 : sibs.IndexOf(this);
				return i > 0 ? sibs[i - 1] : null;
			}
		}
		public EditItem MyNextEditItem
		{
			get
			{
				List<EditItem> sibs = MySiblings;
				int i = sibs == null ? -1 : sibs.IndexOf(this);
				return i >= 0 && i < sibs.Count - 1 ? sibs[i + 1] : null;
			}
		}
		private DisplayTags _MyStepPropertiesPanel;
		public DisplayTags MyStepPropertiesPanel
		{
			get { return _MyStepPropertiesPanel; }
			set { _MyStepPropertiesPanel = value; }
		}
		private bool _ChangeBarForConfigItemChange = true;
		/// <summary>Off while a step property changes that should not mark the step changed.</summary>
		public bool ChangeBarForConfigItemChange
		{
			get { return _ChangeBarForConfigItemChange; }
			set { _ChangeBarForConfigItemChange = value; }
		}
		protected StepSectionLayoutData MyStepSectionLayoutData
		{
			get { return _MyItemInfo.ActiveFormat.MyStepSectionLayoutData; }
		}
		#endregion
		#region Setup
		protected void SetupEditItem(ItemInfo itemInfo, StepPanel myStepPanel, EditItem myParentEditItem, ChildRelation myChildRelation, bool expand, EditItem nextEditItem, bool addFirst)
		{
			_MyItemInfo = itemInfo;
			_MyStepPanel = myStepPanel;
			_MyParentEditItem = myParentEditItem;
			_MyChildRelation = myChildRelation;
			if (myStepPanel == null) return;
			myStepPanel._LookupEditItems[itemInfo.ItemID] = this;
			List<EditItem> sibs = MySiblings;
			int i = nextEditItem == null ? -1 : sibs.IndexOf(nextEditItem);
			if (addFirst) sibs.Insert(0, this);
			else if (i >= 0) sibs.Insert(i, this);
			else sibs.Add(this);
			myStepPanel.Controls.Add(this);
			if (expand && itemInfo.Cautions != null)
				foreach (ItemInfo child in itemInfo.Cautions) myStepPanel.AddEditItem(child, this, ChildRelation.Before);
			if (expand && itemInfo.Notes != null)
				foreach (ItemInfo child in itemInfo.Notes) myStepPanel.AddEditItem(child, this, ChildRelation.Before);
			if (expand && itemInfo.RNOs != null)
				foreach (ItemInfo child in itemInfo.RNOs) myStepPanel.AddEditItem(child, this, ChildRelation.RNO);
			if (expand && itemInfo.Tables != null)
				foreach (ItemInfo child in itemInfo.Tables) myStepPanel.AddEditItem(child, this, ChildRelation.After);
			if (expand && itemInfo.Sections != null)
				foreach (ItemInfo child in itemInfo.Sections) myStepPanel.AddEditItem(child, this, ChildRelation.After);
			if (expand && itemInfo.Steps != null)
				foreach (ItemInfo child in itemInfo.Steps) myStepPanel.AddEditItem(child, this, ChildRelation.After);
			myStepPanel.Reflow();
		}
		/// <summary>Where a table or figure of the given width stands: at the left of its step's text.</summary>
		protected Point TableLocation(StepSectionLayoutData layout, int width)
		{
			int left = _MyParentEditItem == null ? ItemLocation.X : _MyParentEditItem.ContentLeft;
			return new Point(left, Top);
		}
		protected void ScrollToCenter()
		{
			if (_MyStepPanel != null) _MyStepPanel.ScrollControlIntoView(this);
		}
		private static Stack<string> _LastMethods = new Stack<string>();
		protected void LastMethodsPush(string method) { _LastMethods.Push(method); }
		protected void LastMethodsPop() { if (_LastMethods.Count > 0) _LastMethods.Pop(); }
		protected void MyContent_Changed(object sender)
		{
			if (!_BeingDisposed) RefreshContent();
		}
		#endregion
		#region Adding and finding items
		private EditItem AddChild(ItemInfo itemInfo, ChildRelation relation, EditItem nextEditItem)
		{
			return _MyStepPanel.AddEditItem(itemInfo, this, relation, nextEditItem);
		}
		public EditItem AddChildAfter(ItemInfo itemInfo, EditItem nextEditItem) { return AddChild(itemInfo, ChildRelation.After, nextEditItem); }
		public EditItem AddChildBefore(ItemInfo itemInfo, EditItem nextEditItem) { return AddChild(itemInfo, ChildRelation.Before, nextEditItem); }
		public EditItem AddChildRNO(ItemInfo itemInfo, EditItem nextEditItem) { return AddChild(itemInfo, ChildRelation.RNO, nextEditItem); }
		public EditItem AddChildSupInfo(ItemInfo itemInfo, EditItem nextEditItem) { return AddChild(itemInfo, ChildRelation.SupInfo, nextEditItem); }
		/// <summary>
		/// The item that the given (restored) item should stand before: the shown item of its next
		/// sibling, or null when it is the last of its kind.
		/// </summary>
		public EditItem GetNextItem(E_FromType fromType, ItemInfo itemInfo)
		{
			ItemInfo next = itemInfo.NextItem;
			if (next == null || _MyStepPanel == null || !_MyStepPanel._LookupEditItems.ContainsKey(next.ItemID)) return null;
			return _MyStepPanel._LookupEditItems[next.ItemID];
		}
		/// <summary>Refreshes the tab (number) of every item shown in the panel.</summary>
		public void SetAllTabs()
		{
			if (_MyStepPanel == null) RefreshTab();
			else foreach (EditItem ei in _MyStepPanel._LookupEditItems.Values) ei.RefreshTab();
		}
		#region Inserting and deleting items
		/// <summary>The type (20000 + index) of the active format's step data of that name, or null when it has none.</summary>
		public int? StepType(string typeName)
		{
			StepData sd = _MyItemInfo.ActiveFormat.PlantFormat.FormatData.StepDataList[typeName];
			return sd == null ? (int?)null : 20000 + (sd.Index ?? 0);
		}
		/// <summary>The step type a new item of the part gets under this item.</summary>
		public int? ChildStepType(E_FromType fromType)
		{
			switch (fromType)
			{
				case E_FromType.Caution: return StepType("Caution");
				case E_FromType.Note: return StepType("Note");
				case E_FromType.Table: return StepType("Table");
				case E_FromType.RNO: return StepType("RNOType") ?? _MyItemInfo.MyContent.Type;
				default: return StepType(_MyItemInfo.IsSection ? "High" : "Substep");
			}
		}
		/// <summary>Shows a new item made beside this one, selects it and renumbers the items.</summary>
		private EditItem ShowNewItem(EditItem parent, ChildRelation relation, ItemInfo newItem)
		{
			EditItem next = parent.GetNextItem(E_FromType.Step, newItem);
			// a new last caution stands above its step's notes, where the step shows it when opened again
			if (next == null && newItem.IsCautionPart) next = parent.MyBeforeEditItems.Find(delegate(EditItem b) { return b.MyItemInfo.IsNotePart; });
			EditItem ei = _MyStepPanel.AddEditItem(newItem, parent, relation, next);
			RefreshPlaces(ei.MySiblings);
			ei.SetAllTabs();
			_MyStepPanel.SelectedEditItem = ei;
			ei.ItemSelect();
			return ei;
		}
		/// <summary>The shown items read their places (and so their numbers) again after an insert or delete among them.</summary>
		internal static void RefreshPlaces(List<EditItem> siblings)
		{
			if (siblings != null) foreach (EditItem ei in siblings) ei.MyItemInfo.RefreshPlace();
		}
		/// <summary>Makes an item before (or after) this one, of its type, shown and selected.</summary>
		public EditItem AddSiblingItem(bool before, int? type)
		{
			if (_MyParentEditItem == null) return null;
			SaveContents();
			ItemInfo ii = before ? _MyItemInfo.InsertSiblingBefore("", null, type) : _MyItemInfo.InsertSiblingAfter("", null, type);
			ii.ResetOrdinals();
			return ShowNewItem(_MyParentEditItem, _MyChildRelation, ii);
		}
		/// <summary>
		/// Makes an item of the part (caution, note, RNO, substep, table, first step of a section)
		/// under this one, after those it already has, shown and selected.
		/// </summary>
		public EditItem AddChildItem(E_FromType fromType, int? type)
		{
			ItemInfo ii = MakeChildItem(fromType, type);
			ChildRelation relation = fromType == E_FromType.RNO ? ChildRelation.RNO : (fromType == E_FromType.Caution || fromType == E_FromType.Note) ? ChildRelation.Before : ChildRelation.After;
			return ShowNewItem(this, relation, ii);
		}
		private ItemInfo MakeChildItem(E_FromType fromType, int? type)
		{
			SaveContents();
			ItemInfoList list = fromType == E_FromType.Step ? _MyItemInfo.Steps : fromType == E_FromType.Caution ? _MyItemInfo.Cautions
				: fromType == E_FromType.Note ? _MyItemInfo.Notes : fromType == E_FromType.RNO ? _MyItemInfo.RNOs : fromType == E_FromType.Table ? _MyItemInfo.Tables : null;
			return list != null && list.Count > 0 ? list[list.Count - 1].InsertSiblingAfter("", null, type) : _MyItemInfo.InsertChild(fromType, type, "");
		}
		/// <summary>
		/// Makes a figure (an ImageItem, in the step's table part) under this step, its image taken
		/// from the source (a file the user picks, or the clipboard), shown, selected and saved.
		/// </summary>
		public EditItem AddChildFigure(ImageItem.E_ImageSource source)
		{
			ItemInfo ii = MakeChildItem(E_FromType.Table, StepType("Figure"));
			// the step's last table or figure stands before its substeps
			EditItem next = GetNextItem(E_FromType.Step, ii) ?? _MyAfterEditItems.Find(delegate(EditItem after) { return !after.MyItemInfo.IsTablePart; });
			ImageItem ei = new ImageItem(ii, _MyStepPanel, this, ChildRelation.After, true, next, source);
			_MyStepPanel.Reflow();
			// no image chosen: no figure
			if (ei.MyPictureBox.Image == null) { ei.DeleteItem(false); return null; }
			ei.SetAllTabs();
			_MyStepPanel.SelectedEditItem = ei;
			ei.ItemSelect();
			ei.SaveContents();
			return ei;
		}
		/// <summary>
		/// Pastes a copy of the copied step "Before" or "After" this item, or in its place ("Replace"),
		/// shown and selected; the tab control tells the main window through its ItemPaste event.
		/// </summary>
		public EditItem PasteItem(ItemInfo copy, string where, bool confirm)
		{
			if (_MyParentEditItem == null || copy == null) return null;
			if (where == "Replace" && confirm && MessageBox.Show(this, "Replace " + _MyItemInfo.ToString() + " with the copied step?", "Replace Step", MessageBoxButtons.YesNo) != DialogResult.Yes) return null;
			SaveContents();
			ItemInfo ii = _MyItemInfo.PasteSibling(copy.ItemID, where != "After");
			EditItem ei = ShowNewItem(_MyParentEditItem, _MyChildRelation, ii);
			if (where == "Replace") DeleteItem(false);
			_MyStepPanel.SelectedEditItem = ei;
			// the delete put the caret in the item after the replaced one
			ei.ItemSelect();
			if (_MyStepPanel.MyStepTabPanel != null) _MyStepPanel.MyStepTabPanel.MyDisplayTabControl.OnItemPaste(ei, new obvolorTreeItemInfoPasteEventArgs(ii, copy.ItemID));
			return ei;
		}
		/// <summary>Deletes this item and what hangs from it, after the user confirms; the item after it (or before, or above) is selected.</summary>
		public bool DeleteItem(bool confirm)
		{
			if (_MyParentEditItem == null) return false;
			string shown = MyStepRTB == null ? _MyItemInfo.ToString() : (TabText + " " + MyStepRTB.Text).Trim();
			if (confirm && MessageBox.Show(this, "Are you sure you want to delete " + shown + "?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
			StepPanel panel = _MyStepPanel;
			EditItem select = MyNextEditItem ?? MyPreviousEditItem ?? _MyParentEditItem;
			ItemInfo next = _MyItemInfo.NextItem, previous = _MyItemInfo.MyPrevious;
			List<EditItem> siblings = MySiblings;
			Item.DeleteItemAndChildren(_MyItemInfo);
			if (next != null) next.ResetOrdinals();
			else if (previous != null) previous.ResetOrdinals();
			Dispose();
			RefreshPlaces(siblings);
			panel.Reflow();
			select.SetAllTabs();
			panel.SelectedEditItem = select;
			select.ItemSelect();
			return true;
		}
		#endregion
		protected void DisposeOfChildren(List<EditItem> children)
		{
			foreach (EditItem child in children.ToArray()) child.Dispose();
			children.Clear();
		}
		public void RemoveItem()
		{
			List<EditItem> sibs = MySiblings;
			if (sibs != null) sibs.Remove(this);
			if (_MyStepPanel != null && _MyItemInfo != null) _MyStepPanel._LookupEditItems.Remove(_MyItemInfo.ItemID);
		}
		#endregion
		#region What each kind of item shows
		public abstract StepRTB MyStepRTB { get; }
		public abstract int TableWidth { get; }
		public abstract int ItemLeft { get; set; }
		public abstract Point ItemLocation { get; set; }
		public abstract int ItemWidth { get; set; }
		public abstract int ContentWidth { get; set; }
		public abstract int BorderWidth { get; }
		public abstract Point ContentLocation { get; set; }
		public abstract int ContentLeft { get; }
		public abstract void AdjustTableWidthAndLocation();
		public abstract void SetToolTip(string tip);
		public abstract void RefreshContent();
		public abstract void RefreshOrdinal();
		public abstract void HandleResize();
		public abstract void MatchExpanded();
		public abstract void ItemSelect();
		public abstract void ItemShow();
		public abstract void SetActive();
		public abstract void SetText();
		public abstract void SetExpandAndExpander(ItemInfo itemInfo);
		public abstract void SaveCurrentAndContents();
		public abstract void RefreshDisplay(bool activeMode);
		public abstract void ToggleEditView(E_ViewMode vwMode);
		public abstract string TabFormat { get; set; }
		public abstract bool Expanded { get; set; }
		public abstract bool CanExpand { get; set; }
		public abstract int TabLeft { get; set; }
		public abstract Font TabFont { get; set; }
		public abstract string TabText { get; }
		public abstract Point TabLocation { get; }
		public abstract Font ContentFont { get; set; }
		public abstract float ContentTop { get; }
		public abstract DialogResult ReplaceText(string rpltxt, string fndstr, bool caseSensitive, bool matchWholeWord, bool reverse, bool prompt, IWin32Window fndrpldlg);
		public abstract bool FindText(string str, bool caseSensitive, bool matchWholeWord, bool reverse);
		public abstract void PositionToEnd();
		public abstract void PositionToStart();
		public abstract string SelectedTextForFind { get; }
		public abstract bool SpellCheckNext();
		public abstract bool Empty { get; set; }
		public abstract void RefreshTab();
		public abstract void SetupHeader(ItemInfo itemInfo);
		public abstract void ShowExpanded();
		public abstract void SetFocus();
		public abstract void SaveContents();
		public abstract void IdentifyMe(bool highlight);
		#endregion
	}
}
