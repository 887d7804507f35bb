using System;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void StepPanelTabDisplayEvent(object sender, StepPanelTabDisplayEventArgs args);
	public delegate void StepPanelModeChangeEvent(object sender, StepRTBModeChangeEventArgs args);
	public delegate void StepTabRibbonEvent(object sender, StepTabRibbonEventArgs args);
	/// <summary>A request to show a panel of the main window, by its name (Bookmarks, Global Search, LibDocs, Annots, FndRpl, SpellChecker, ...).</summary>
	public class StepPanelTabDisplayEventArgs
	{
		private string _PanelTabName;
		public string PanelTabName { get { return _PanelTabName; } set { _PanelTabName = value; } }
		public StepPanelTabDisplayEventArgs(string panelTabName) { _PanelTabName = panelTabName; }
	}
	/// <summary>The step editor switched between view and edit.</summary>
	public class StepRTBModeChangeEventArgs
	{
		private E_ViewMode _ViewMode;
		public E_ViewMode ViewMode { get { return _ViewMode; } set { _ViewMode = value; } }
		public StepRTBModeChangeEventArgs(E_ViewMode viewMode) { _ViewMode = viewMode; }
	}
	/// <summary>A request from a procedure's command bar about its procedure.</summary>
	public class StepTabRibbonEventArgs
	{
		private ItemInfo _Proc;
		public ItemInfo Proc { get { return _Proc; } set { _Proc = value; } }
		public StepTabRibbonEventArgs(ItemInfo proc) { _Proc = proc; }
	}
}
