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
    /// The reports of the main window's panels: the results of a search (where each found item
    /// is and its text), the library documents with the procedures that use each of them, and
    /// the ROs with the steps that use each of them.
    /// </summary>
    public class PDFReport
    {
        private string _ReportTitle;
        private string _TypesSelected;
        private ItemInfoList _ResultList;
        private DocumentInfoList _LibDocList;
        private Dictionary<string, ItemInfoList> _ROUsages;
        private string _FileName;
        // The PDF's file: the library's writer flushes it on Close but never closes it, so it is closed here.
        private FileStream _Stream;
        public string FileName { get { return _FileName; } }
        public PDFReport(string reportTitle, string typesSelected, ItemInfoList resultList, string fileName)
        {
            _ReportTitle = reportTitle;
            _TypesSelected = typesSelected;
            _ResultList = resultList;
            _FileName = fileName;
        }
        public PDFReport(string reportTitle, DocumentInfoList libDocList, string fileName)
        {
            _ReportTitle = reportTitle;
            _LibDocList = libDocList;
            _FileName = fileName;
        }
        public PDFReport(string reportTitle, Dictionary<string, ItemInfoList> roUsages, string fileName)
        {
            _ReportTitle = reportTitle;
            _ROUsages = roUsages;
            _FileName = fileName;
        }
        private Document OpenDocument()
        {
            _FileName = _FileName.Replace('\\', Path.DirectorySeparatorChar);
            string folder = Path.GetDirectoryName(_FileName);
            if (folder != "" && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
            Document document = new Document(PageSize.Letter, 36, 36, 36, 36);
            PdfWriter.GetInstance(document, _Stream = new FileStream(_FileName, FileMode.Create));
            document.Open();
            document.Add(new Paragraph(_ReportTitle ?? "", pdf.GetFont("Arial Unicode MS", 14f, Font.BOLD, BaseColor.Black)));
            return document;
        }
        /// <summary>The search results: the search, the step types searched, and a table of each found item's location and text.</summary>
        public void BuildReport()
        {
            Document document = OpenDocument();
            Font f2 = pdf.GetFont("Arial Unicode MS", 10f, Font.BOLD, BaseColor.Black);
            Font f3 = pdf.GetFont("Arial Unicode MS", 9f, Font.NORMAL, BaseColor.Black);
            if (!string.IsNullOrEmpty(_TypesSelected)) document.Add(new Paragraph(_TypesSelected, f3));
            if (_ResultList == null || _ResultList.Count == 0)
                document.Add(new Paragraph("No items found", f3));
            else
            {
                PdfPTable table = new PdfPTable(new float[] { 2, 3 });
                table.WidthPercentage = 100;
                table.HeaderRows = 1;
                table.AddCell(new PdfPCell(new Phrase("Location", f2)));
                table.AddCell(new PdfPCell(new Phrase("Text", f2)));
                foreach (ItemInfo ii in _ResultList)
                {
                    table.AddCell(new PdfPCell(new Phrase(ii.Path ?? "", f3)));
                    table.AddCell(new PdfPCell(new Phrase(ii.DisplayText ?? "", f3)));
                }
                document.Add(table);
            }
            document.Close();
            _Stream.Close();
        }
        /// <summary>The ROs, each with the location and text of the steps that use it.</summary>
        public void BuildROUsageReport()
        {
            Document document = OpenDocument();
            Font f2 = pdf.GetFont("Arial Unicode MS", 10f, Font.BOLD, BaseColor.Black);
            Font f3 = pdf.GetFont("Arial Unicode MS", 9f, Font.NORMAL, BaseColor.Black);
            if (_ROUsages == null || _ROUsages.Count == 0)
                document.Add(new Paragraph("No referenced objects chosen", f3));
            else
                foreach (KeyValuePair<string, ItemInfoList> ro in _ROUsages)
                {
                    Paragraph title = new Paragraph(ro.Key, f2);
                    title.SpacingBefore = 8;
                    document.Add(title);
                    if (ro.Value == null || ro.Value.Count == 0)
                        document.Add(new Paragraph("    (not used)", f3));
                    else
                        foreach (ItemInfo ii in ro.Value)
                            document.Add(new Paragraph("    " + ii.Path + ": " + ii.DisplayText, f3));
                }
            document.Close();
            _Stream.Close();
        }
        /// <summary>The library documents, each with the procedures and sections that use it.</summary>
        public void BuildLibDocReport()
        {
            Document document = OpenDocument();
            Font f2 = pdf.GetFont("Arial Unicode MS", 10f, Font.BOLD, BaseColor.Black);
            Font f3 = pdf.GetFont("Arial Unicode MS", 9f, Font.NORMAL, BaseColor.Black);
            if (_LibDocList == null || _LibDocList.Count == 0)
                document.Add(new Paragraph("No library documents", f3));
            else
                foreach (DocumentInfo di in _LibDocList)
                {
                    Paragraph title = new Paragraph(di.LibTitle ?? "", f2);
                    title.SpacingBefore = 8;
                    document.Add(title);
                    int uses = 0;
                    if (di.DocumentEntries != null)
                        foreach (EntryInfo ei in di.DocumentEntries)
                            if (ei.MyContent != null && ei.MyContent.ContentItems != null)
                                foreach (ItemInfo ii in ei.MyContent.ContentItems)
                                {
                                    document.Add(new Paragraph("    " + ii.Path, f3));
                                    uses++;
                                }
                    if (uses == 0) document.Add(new Paragraph("    (not used)", f3));
                }
            document.Close();
            _Stream.Close();
        }
    }
}
