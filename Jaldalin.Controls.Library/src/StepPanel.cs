using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The scrolling panel of the step editor: one EditItem for each shown item of a procedure (or
	/// section), laid out top to bottom in the order of the procedure, each indented by its depth.
	/// Selecting another item saves the text of the one left.
	/// </summary>
	public partial class StepPanel : Panel
	{
		public StepPanel()
		{
			AutoScroll = true;
			BackColor = PanelColor;
		}
		public StepPanel(System.ComponentModel.IContainer container) : this()
		{
			container.Add(this);
		}
		#region Properties
		/// <summary>The shown items by ItemID.</summary>
		public Dictionary<int, EditItem> _LookupEditItems = new Dictionary<int, EditItem>();
		private List<EditItem> _TopEditItems = new List<EditItem>();
		public List<EditItem> TopEditItems { get { return _TopEditItems; } }
		private Color _ActiveColor = Color.SkyBlue;
		public Color ActiveColor { get { return _ActiveColor; } set { _ActiveColor = value; } }
		private Color _PanelColor = Color.LightGray;
		public Color PanelColor { get { return _PanelColor; } set { _PanelColor = value; } }
		private Color _AnnotationColor = Color.FromArgb(255, 255, 128);
		public Color AnnotationColor { get { return _AnnotationColor; } set { _AnnotationColor = value; } }
		private int _DPI = 96;
		public int DPI { get { return _DPI; } set { _DPI = value; } }
		private bool _DisplayItemChanging = false;
		public bool DisplayItemChanging { get { return _DisplayItemChanging; } set { _DisplayItemChanging = value; } }
		private E_ViewMode _VwMode = E_ViewMode.Edit;
		public E_ViewMode VwMode
		{
			get { return _VwMode; }
			set
			{
				_VwMode = value;
				if (_MyStepTabPanel != null) _MyStepTabPanel.MyDisplayTabControl.OnStepPanelModeChange(this, new StepRTBModeChangeEventArgs(value));
				foreach (EditItem ei in _LookupEditItems.Values) ei.ToggleEditView(value);
			}
		}
		private int _ApplDisplayMode = -1;
		/// <summary>The unit whose steps are shown in a multi-unit procedure set (0: all, -1: not set).</summary>
		public int ApplDisplayMode { get { return _ApplDisplayMode; } set { _ApplDisplayMode = value; } }
		private StepTabPanel _MyStepTabPanel;
		public StepTabPanel MyStepTabPanel { get { return _MyStepTabPanel; } set { _MyStepTabPanel = value; } }
		private ItemInfo _MyProcedureItemInfo;
		/// <summary>The procedure (or section) shown; setting it shows its items.</summary>
		public ItemInfo MyProcedureItemInfo
		{
			get { return _MyProcedureItemInfo; }
			set
			{
				_MyProcedureItemInfo = value;
				SuspendLayout();
				foreach (EditItem ei in _TopEditItems.ToArray()) ei.Dispose();
				Controls.Clear();
				_TopEditItems.Clear();
				_LookupEditItems.Clear();
				if (value != null) AddEditItem(value, null, ChildRelation.None);
				ResumeLayout();
			}
		}
		public event EventHandler ItemSelectedChanged;
		private EditItem _SelectedEditItem;
		public EditItem SelectedEditItem
		{
			get { return _SelectedEditItem; }
			set
			{
				if (_SelectedEditItem == value) return;
				EditItem last = _SelectedEditItem;
				_SelectedEditItem = value;
				if (last != null && !last.IsDisposed)
				{
					last.SaveContents();
					last.IdentifyMe(false);
				}
				if (value != null)
				{
					value.SetActive();
					value.ItemShow();
				}
				if (ItemSelectedChanged != null) ItemSelectedChanged(this, EventArgs.Empty);
			}
		}
		#endregion
		#region Items
		public EditItem AddEditItem(ItemInfo itemInfo, EditItem parent, ChildRelation relation)
		{
			return AddEditItem(itemInfo, parent, relation, null);
		}
		/// <summary>Shows an item (and what hangs from it) before nextEditItem, or last of its kind.</summary>
		public EditItem AddEditItem(ItemInfo itemInfo, EditItem parent, ChildRelation relation, EditItem nextEditItem)
		{
			EditItem ei;
			if (itemInfo.IsFigure)
				ei = new ImageItem(itemInfo, this, parent, relation, true);
			else if (itemInfo.IsTable)
				ei = new GridItem(itemInfo, this, parent, relation, true, nextEditItem);
			else
				ei = new RTBItem(itemInfo, this, parent, relation, true, nextEditItem);
			Reflow();
			return ei;
		}
		private const int Indent = 24;
		// Where the right-hand column (RNOs) starts; 0 while no item has an RNO.
		private int _RNOLeft = 0;
		/// <summary>
		/// Lays the items out again: cautions and notes above their item, its RNOs in the right-hand
		/// column beside it (an RNO's RNOs under it), then its substeps indented under it.
		/// </summary>
		public void Reflow()
		{
			Point scroll = AutoScrollPosition;
			_RNOLeft = 0;
			foreach (EditItem ei in _LookupEditItems.Values)
				if (ei.MyRNOEditItems.Count > 0) _RNOLeft = ClientSize.Width / 2;
			int y = scroll.Y;
			foreach (EditItem ei in _TopEditItems) y = Place(ei, 0, y, scroll.X, false);
		}
		private int Place(EditItem ei, int depth, int y, int x, bool inRNO)
		{
			foreach (EditItem b in ei.MyBeforeEditItems) y = Place(b, depth + 1, y, x, inRNO);
			int left = inRNO ? _RNOLeft + depth * Indent : depth * Indent;
			int right = inRNO || _RNOLeft == 0 ? ClientSize.Width : _RNOLeft;
			ei.Location = new Point(x + left, y);
			// a figure keeps its own width, its picture's (ImageItem sizes itself), not the column's
			if (!(ei is ImageItem)) ei.Width = Math.Max(100, right - left - 4);
			// an RNO's RNO stays in the RNO column, under its parent RNO
			int rnoY = inRNO ? y + ei.Height : y;
			foreach (EditItem r in ei.MyRNOEditItems) rnoY = Place(r, inRNO ? depth + 1 : 0, rnoY, x, true);
			y = Math.Max(y + ei.Height, rnoY);
			foreach (EditItem a in ei.MyAfterEditItems) y = Place(a, depth + 1, y, x, inRNO);
			return y;
		}
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			Reflow();
		}
		/// <summary>Moves the selection to the item above or below the given one.</summary>
		public void CursorMovement(EditItem ei, Point position, E_ArrowKeys key)
		{
			List<EditItem> order = new List<EditItem>();
			foreach (EditItem top in _TopEditItems) AddInOrder(top, order);
			int i = order.IndexOf(ei);
			if (i < 0) return;
			if (key == E_ArrowKeys.Up || key == E_ArrowKeys.Left) i--; else i++;
			if (i >= 0 && i < order.Count)
			{
				SelectedEditItem = order[i];
				order[i].ItemSelect();
			}
		}
		private void AddInOrder(EditItem ei, List<EditItem> order)
		{
			foreach (EditItem b in ei.MyBeforeEditItems) AddInOrder(b, order);
			order.Add(ei);
			foreach (EditItem r in ei.MyRNOEditItems) AddInOrder(r, order);
			foreach (EditItem a in ei.MyAfterEditItems) AddInOrder(a, order);
		}
		#endregion
	}
}
