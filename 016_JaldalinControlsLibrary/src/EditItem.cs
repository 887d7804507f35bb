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
		private List<EditItem> MySiblings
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
