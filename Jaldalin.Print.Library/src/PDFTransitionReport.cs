using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Document = iTextSharp.text.Document;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// The transition report: for each procedure of a folder's procedure sets (or for one
    /// procedure), a table of its transitions, where each is and what it points to.
    /// </summary>
    public class PDFTransitionReport
    {
        public event TransitionReportEvent ProcedureProcessed;
        public event TransitionReportEvent TransitionProcessed;
        public event TransitionReportEvent DocVersionProcessed;
        private FolderInfo _MyFolderInfo;
        private ProcedureInfo _MyProcedureInfo;
        private string _FileName;
        private List<DocVersionInfo> _MyDocVersionList;
        public List<DocVersionInfo> MyDocVersionList { get { return _MyDocVersionList; } set { _MyDocVersionList = value; } }
        private int _TransitionInfoCount;
        /// <summary>
        /// The transitions of the procedure being processed (or of the one procedure).
        /// </summary>
        public int TransitionInfoCount { get { return _TransitionInfoCount; } }
        private int _ProcedureCount;
        /// <summary>
        /// The procedures of the procedure set being processed.
        /// </summary>
        public int ProcedureCount { get { return _ProcedureCount; } }
        private int _CurrentPageNumber = 1;
        public int CurrentPageNumber { get { return _CurrentPageNumber; } set { _CurrentPageNumber = value; } }
        private TransitionInfoList _ProcedureTransitions;

        public PDFTransitionReport(FolderInfo folderInfo, string fileName)
        {
            _MyFolderInfo = folderInfo;
            _FileName = fileName;
        }
        public PDFTransitionReport(ProcedureInfo procedureInfo, string fileName)
        {
            _MyProcedureInfo = procedureInfo;
            _FileName = fileName;
            _ProcedureTransitions = TransitionInfoList.GetAllForProcedure(procedureInfo, true);
            _TransitionInfoCount = _ProcedureTransitions.Count;
        }
        public void BuildTransitionReport()
        {
            string folder = Path.GetDirectoryName(_FileName.Replace('\\', Path.DirectorySeparatorChar));
            if (folder != "" && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
            Document document = new Document(PageSize.Letter, 36, 36, 72, 72);
            // The library's writer flushes the file on Close but never closes it, so it is closed below.
            FileStream stream = new FileStream(_FileName, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(document, stream);
            writer.PageEvent = new MyPageEvent(this);
            document.Open();
            Font f1 = pdf.GetFont("Arial Unicode MS", 14f, Font.BOLD, BaseColor.Black);
            Font f2 = pdf.GetFont("Arial Unicode MS", 10f, Font.BOLD, BaseColor.Black);
            Font f3 = pdf.GetFont("Arial Unicode MS", 9f, Font.NORMAL, BaseColor.Black);
            document.Add(new Paragraph("Transition Report", f1));
            bool any = false;
            if (_MyProcedureInfo != null)
                any = AddProcedure(document, _MyProcedureInfo, _ProcedureTransitions, f2, f3);
            else
                foreach (DocVersionInfo dvi in MyDocVersionList)
                {
                    _ProcedureCount = dvi.Procedures == null ? 0 : dvi.Procedures.Count;
                    if (DocVersionProcessed != null) DocVersionProcessed(this, EventArgs.Empty);
                    if (dvi.Procedures == null) continue;
                    foreach (ProcedureInfo pi in dvi.Procedures)
                    {
                        TransitionInfoList transitions = TransitionInfoList.GetAllForProcedure(pi, true);
                        _TransitionInfoCount = transitions.Count;
                        if (ProcedureProcessed != null) ProcedureProcessed(this, EventArgs.Empty);
                        any |= AddProcedure(document, pi, transitions, f2, f3);
                    }
                }
            if (!any) document.Add(new Paragraph("No transitions found", f3));
            document.Close();
            stream.Close();
        }
        private bool AddProcedure(Document document, ProcedureInfo pi, TransitionInfoList transitions, Font f2, Font f3)
        {
            if (transitions.Count == 0) return false;
            PdfPTable table = new PdfPTable(2);
            table.WidthPercentage = 100;
            table.HeaderRows = 2;
            PdfPCell title = new PdfPCell(new Phrase(string.Format("{0} {1}", pi.DisplayNumber, pi.DisplayText), f2));
            title.Colspan = 2;
            title.Border = 0;
            title.PaddingBottom = 6;
            table.AddCell(title);
            table.AddCell(new PdfPCell(new Phrase("From", f2)));
            table.AddCell(new PdfPCell(new Phrase("To", f2)));
            foreach (TransitionInfo ti in transitions)
            {
                ItemInfo from = ti.MyContent.ContentItems == null || ti.MyContent.ContentItems.Count == 0 ? null : ti.MyContent.ContentItems[0];
                table.AddCell(new PdfPCell(new Phrase(from == null ? "" : from.Path, f3)));
                string to = ti.MyItemToID == null ? "" : ti.MyItemToID.Path;
                if (ti.IsRange != 0 && ti.MyItemRangeID != null && ti.RangeID != ti.ToID) to += " thru " + ti.MyItemRangeID.Path;
                table.AddCell(new PdfPCell(new Phrase(to, f3)));
                if (TransitionProcessed != null) TransitionProcessed(this, EventArgs.Empty);
            }
            document.Add(table);
            return true;
        }
    }
}
