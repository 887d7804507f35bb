using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The applicability panel: for a procedure set of several units, the unit whose steps are
	/// shown (ViewMode = its 1-based index), or all units (ViewMode = 0).
	/// </summary>
	public class DisplayApplicability : UserControl
	{
		public delegate void DisplayApplicabilityEvent(object sender, EventArgs args);
		public event DisplayApplicabilityEvent ApplicabilityViewModeChanged;
		private FlowLayoutPanel _Units = new FlowLayoutPanel();
		private bool _Loading;
		public DisplayApplicability()
		{
			_Units.Dock = DockStyle.Fill;
			_Units.FlowDirection = FlowDirection.TopDown;
			Controls.Add(_Units);
		}
		private int _ViewMode = 0;
		public int ViewMode { get { return _ViewMode; } }
		private DisplayTabItem _MyDisplayTabItem;
		/// <summary>The open tab: its procedure set's units are offered.</summary>
		public DisplayTabItem MyDisplayTabItem
		{
			get { return _MyDisplayTabItem; }
			set
			{
				_MyDisplayTabItem = value;
				DocVersionInfo dvi = value == null || value.MyItemInfo == null ? null : value.MyItemInfo.MyDocVersion;
				_Loading = true;
				_Units.Controls.Clear();
				if (dvi != null && dvi.MultiUnitCount > 1)
				{
					AddUnit("All", 0);
					string[] names = dvi.UnitNames;
					for (int i = 0; i < names.Length; i++)
						if (!string.IsNullOrEmpty(names[i])) AddUnit(names[i], i + 1); // a deleted unit has no name
				}
				_Loading = false;
			}
		}
		private void AddUnit(string name, int mode)
		{
			RadioButton rb = new RadioButton();
			rb.Text = name;
			rb.Tag = mode;
			rb.Checked = mode == _ViewMode;
			rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
			_Units.Controls.Add(rb);
		}
		void rb_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			if (_Loading || !rb.Checked) return;
			_ViewMode = (int)rb.Tag;
			if (ApplicabilityViewModeChanged != null) ApplicabilityViewModeChanged(this, EventArgs.Empty);
		}
	}
}
