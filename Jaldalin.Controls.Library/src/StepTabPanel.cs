using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>The page of a procedure in the DisplayTabControl: its StepTabRibbon above its StepPanel.</summary>
	public class StepTabPanel : DevComponents.DotNetBar.TabControlPanel
	{
		private StepTabRibbon _MyStepTabRibbon;
		public StepTabRibbon MyStepTabRibbon { get { return _MyStepTabRibbon; } }
		private StepPanel _MyStepPanel;
		public StepPanel MyStepPanel { get { return _MyStepPanel; } }
		private DisplayTabControl _MyDisplayTabControl;
		public DisplayTabControl MyDisplayTabControl { get { return _MyDisplayTabControl; } }
		private DisplayTabItem _MyDisplayTabItem;
		public DisplayTabItem MyDisplayTabItem { get { return _MyDisplayTabItem; } set { _MyDisplayTabItem = value; } }
		public EditItem SelectedEditItem { get { return _MyStepPanel.SelectedEditItem; } }
		public StepTabPanel(DisplayTabControl myDisplayTabControl)
		{
			_MyDisplayTabControl = myDisplayTabControl;
			_MyStepTabRibbon = new StepTabRibbon();
			_MyStepTabRibbon.Dock = DockStyle.Top;
			_MyStepPanel = new StepPanel();
			_MyStepPanel.Dock = DockStyle.Fill;
			_MyStepPanel.MyStepTabPanel = this;
			_MyStepPanel.ItemSelectedChanged += new EventHandler(_MyStepPanel_ItemSelectedChanged);
			Controls.Add(_MyStepPanel);
			Controls.Add(_MyStepTabRibbon);
		}
		void _MyStepPanel_ItemSelectedChanged(object sender, EventArgs e)
		{
			_MyStepTabRibbon.MyEditItem = _MyStepPanel.SelectedEditItem;
			_MyStepTabRibbon.SetButtonAndMenuEnabling(true);
			if (_MyStepPanel.SelectedEditItem != null)
				_MyDisplayTabControl.OnItemSelectedChanged(this, new ItemSelectedChangedEventArgs(_MyStepPanel.SelectedEditItem.MyItemInfo));
		}
		private string _SearchString;
		/// <summary>Text searched for: the selected item's first occurrence of it is selected.</summary>
		public string SearchString
		{
			get { return _SearchString; }
			set
			{
				_SearchString = value;
				EditItem ei = _MyStepPanel.SelectedEditItem;
				if (ei != null && !string.IsNullOrEmpty(value))
				{
					ei.PositionToStart();
					ei.FindText(value, false, false, false);
				}
			}
		}
	}
}
