using System;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void DisplayLibDocEvent(object sender, DisplayLibDocEventArgs args);
	/// <summary>A report asked for by the library document panel: its title and the documents it lists.</summary>
	public class DisplayLibDocEventArgs : EventArgs
	{
		private string _ReportTitle;
		public string ReportTitle { get { return _ReportTitle; } }
		private DocumentInfoList _LibDocList;
		public DocumentInfoList LibDocList { get { return _LibDocList; } }
		public DisplayLibDocEventArgs(string reportTitle, DocumentInfoList libDocList)
		{
			_ReportTitle = reportTitle;
			_LibDocList = libDocList;
		}
	}
}
