/*
 * Carries the inputs for a history report, namely a title, a procedure, a content audit list and
 * an annotation audit list, to DisplayHistoryReportEvent handlers.
 */
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	public delegate void DisplayHistoryReportEvent(object sender, DisplayHistoryReportEventArgs args);
	public class DisplayHistoryReportEventArgs
	{
		private string _ReportName;
		private ProcedureInfo _ProcedureInfo;
		private ContentAuditInfoList _AuditList;
		private AnnotationAuditInfoList _AnnotationList;

		/// <summary>
		/// ReportTitle reads and writes the field that the constructor fills from reportName, so
		/// both names refer to one value.
		/// </summary>
		public string ReportTitle
		{
			get { return _ReportName; }
			set { _ReportName = value; }
		}
		public ProcedureInfo ProcedureInfo
		{
			get { return _ProcedureInfo; }
			set { _ProcedureInfo = value; }
		}
		public ContentAuditInfoList AuditList
		{
			get { return _AuditList; }
			set { _AuditList = value; }
		}
		public AnnotationAuditInfoList AnnotationList
		{
			get { return _AnnotationList; }
			set { _AnnotationList = value; }
		}

		/// <summary>
		/// Each argument is stored as given with no checks, so a null list reaches handlers
		/// unchanged.
		/// </summary>
		public DisplayHistoryReportEventArgs(string reportName, ProcedureInfo procedureInfo, ContentAuditInfoList auditList, AnnotationAuditInfoList annotationList)
		{
			_ReportName = reportName;
			_ProcedureInfo = procedureInfo;
			_AuditList = auditList;
			_AnnotationList = annotationList;
		}
	}
}
