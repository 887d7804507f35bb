using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// A tab of the DisplayTabControl: a procedure (its StepTabPanel) or a Word document (a
	/// DSOTabPanel on a page of its own).
	/// </summary>
	public class DisplayTabItem : DevComponents.DotNetBar.TabItem
	{
		private DisplayTabControl _MyDisplayTabControl;
		public DisplayTabControl MyDisplayTabControl { get { return _MyDisplayTabControl; } }
		private ItemInfo _MyItemInfo;
		public ItemInfo MyItemInfo { get { return _MyItemInfo; } }
		private StepTabPanel _MyStepTabPanel;
		public StepTabPanel MyStepTabPanel { get { return _MyStepTabPanel; } }
		private DSOTabPanel _MyDSOTabPanel;
		public DSOTabPanel MyDSOTabPanel { get { return _MyDSOTabPanel; } }
		private string _MyKey;
		public string MyKey { get { return _MyKey; } }
		private string _MyUserRole = "";
		public string MyUserRole { get { return _MyUserRole; } set { _MyUserRole = value; } }
		private int _OwnerID;
		/// <summary>The check-out (Owners row) this tab holds on its procedure, 0 when none.</summary>
		public int OwnerID { get { return _OwnerID; } set { _OwnerID = value; } }
		private string _Tooltip;
		public string Tooltip { get { return _Tooltip; } set { _Tooltip = value; SetPrivateTooltip(value); } }
		public void SetPrivateTooltip(string tooltip)
		{
			TabPage page = AttachedControl as TabPage;
			if (page != null) page.ToolTipText = tooltip;
		}
		/// <summary>The tab of a procedure: its steps in a StepTabPanel.</summary>
		public DisplayTabItem(DisplayTabControl myDisplayTabControl, ItemInfo procedure, string key)
		{
			_MyDisplayTabControl = myDisplayTabControl;
			_MyItemInfo = procedure;
			_MyKey = key;
			_MyStepTabPanel = new StepTabPanel(myDisplayTabControl);
			_MyStepTabPanel.MyDisplayTabItem = this;
			_MyStepTabPanel.TabItem = this;
			AttachedControl = _MyStepTabPanel;
			Text = procedure.TabTitle;
			Tooltip = procedure.TabToolTip;
			// The title follows the procedure's number and title when they are saved (in its properties).
			procedure.MyContent.Changed += delegate { Text = procedure.TabTitle; Tooltip = procedure.TabToolTip; };
			_MyStepTabPanel.MyStepPanel.MyProcedureItemInfo = procedure;
		}
		/// <summary>The tab of a Word document (a Word section's, when itemInfo is given, or a library document).</summary>
		public DisplayTabItem(DisplayTabControl myDisplayTabControl, DocumentInfo documentInfo, ItemInfo itemInfo, string key)
		{
			_MyDisplayTabControl = myDisplayTabControl;
			_MyItemInfo = itemInfo;
			_MyKey = key;
			DevComponents.DotNetBar.TabControlPanel page = new DevComponents.DotNetBar.TabControlPanel();
			page.TabItem = this;
			_MyDSOTabPanel = new DSOTabPanel(documentInfo, myDisplayTabControl, itemInfo, true);
			page.Controls.Add(_MyDSOTabPanel);
			AttachedControl = page;
			_MyDSOTabPanel.MyDisplayTabItem = this;
			Text = itemInfo != null ? itemInfo.TabTitle : documentInfo.LibTitle;
			Tooltip = itemInfo != null ? itemInfo.TabToolTip : documentInfo.LibTitle;
		}
	}
}
