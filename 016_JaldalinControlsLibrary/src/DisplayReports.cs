using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void DisplayReportsEvent(object sender, DisplayReportsEventArgs args);
	/// <summary>A report asked for in the reports panel: its title and the procedure set it covers.</summary>
	public class DisplayReportsEventArgs
	{
		private string _ReportTitle;
		public string ReportTitle { get { return _ReportTitle; } }
		private DocVersionInfo _MyDocVersion;
		public DocVersionInfo MyDocVersion { get { return _MyDocVersion; } }
		public DisplayReportsEventArgs(string reportTitle, DocVersionInfo myDocVersion)
		{
			_ReportTitle = reportTitle;
			_MyDocVersion = myDocVersion;
		}
	}
	/// <summary>The reports panel: the reports of the selected procedure set, each printed through PrintRequest.</summary>
	public class DisplayReports : UserControl
	{
		public event DisplayReportsEvent PrintRequest;
		private ListBox _Reports = new ListBox();
		private Button _Print = new Button();
		public DisplayReports()
		{
			_Print.Text = "Generate Report";
			_Print.Dock = DockStyle.Bottom;
			_Print.Click += new EventHandler(_Print_Click);
			_Reports.Dock = DockStyle.Fill;
			_Reports.Items.Add("Transition Report");
			Controls.Add(_Reports);
			Controls.Add(_Print);
		}
		void _Print_Click(object sender, EventArgs e)
		{
			if (PrintRequest != null && _Reports.SelectedItem != null && Mydocversion != null)
				PrintRequest(this, new DisplayReportsEventArgs(_Reports.SelectedItem.ToString(), Mydocversion));
		}
		private DocVersionInfo _Mydocversion;
		public DocVersionInfo Mydocversion { get { return _Mydocversion; } set { _Mydocversion = value; } }
		private ROFSTLookup _MyROFSTLookup;
		public ROFSTLookup MyROFSTLookup { get { return _MyROFSTLookup; } set { _MyROFSTLookup = value; } }
	}
}
