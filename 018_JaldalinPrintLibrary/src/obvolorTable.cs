using System;
using System.Collections.Generic;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// A table of a step (its grid, kept as the grid control's XML) laid out as a PDF table: one
    /// column per grid column, widths from the grid (pixels at 96 per inch), each cell's RTF
    /// turned into a paragraph, cells merged across columns spanning them.
    /// </summary>
    public class obvolorTable
    {
        private PdfPTable _MyPdfPTable;
        public PdfPTable MyPdfPTable { get { return _MyPdfPTable; } }
        private float _Width;
        public float Width { get { return _Width; } }
        public float Height { get { return _MyPdfPTable.TotalHeight; } }
        public obvolorTable(string gridXml, VE_Font font)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(gridXml);
            int cols = int.Parse(xd.SelectSingleNode("C1FlexGrid/ColumnInfo/Count").InnerText);
            int rows = int.Parse(xd.SelectSingleNode("C1FlexGrid/RowInfo/Count").InnerText);
            XmlNode defSize = xd.SelectSingleNode("C1FlexGrid/ColumnInfo/DefaultSize");
            float defWidth = defSize == null ? 100 : float.Parse(defSize.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            float[] widths = new float[cols];
            for (int c = 0; c < cols; c++)
            {
                XmlNode w = xd.SelectSingleNode(string.Format("C1FlexGrid/ColumnInfo/Column[@Index='{0}']/Width", c));
                float px = w == null ? -1 : float.Parse(w.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                widths[c] = (px < 0 ? defWidth : px) * 72f / 96f;
                _Width += widths[c];
            }
            string[,] data = new string[rows, cols];
            foreach (XmlNode cell in xd.SelectNodes("C1FlexGrid/Cells/Cell"))
            {
                XmlNode d = cell.SelectSingleNode("Data");
                data[int.Parse(cell.Attributes["Row"].Value), int.Parse(cell.Attributes["Col"].Value)] = d == null ? null : d.InnerText;
            }
            int[,] span = new int[rows, cols];
            foreach (XmlNode range in xd.SelectNodes("C1FlexGrid/MergedRanges/Range"))
            {
                string[] rc = range.InnerText.Split(',');
                int r1 = int.Parse(rc[0]), c1 = int.Parse(rc[1]), r2 = int.Parse(rc[2]), c2 = int.Parse(rc[3]);
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) span[r, c] = -1;
                span[r1, c1] = c2 - c1 + 1;
                for (int r = r1 + 1; r <= r2; r++) span[r, c1] = c2 - c1 + 1;
            }
            _MyPdfPTable = new PdfPTable(cols);
            _MyPdfPTable.TotalWidth = _Width;
            _MyPdfPTable.LockedWidth = true;
            _MyPdfPTable.SetWidths(widths);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                {
                    if (span[r, c] < 0) continue;
                    PdfPCell cell = new PdfPCell();
                    cell.Colspan = Math.Max(1, span[r, c]);
                    string text = data[r, c] ?? "";
                    Paragraph par = text.StartsWith(@"{\rtf") ? obvolorPrintObject.RtfToParagraph(text)
                        : obvolorPrintObject.RtfToParagraph(obvolorPrintObject.GetRtf(text, font));
                    cell.AddElement(par);
                    _MyPdfPTable.AddCell(cell);
                }
        }
        /// <summary>
        /// Writes the table with its top left corner at x, y on the column's page.
        /// </summary>
        public void ToPdf(ColumnText myColumnText, float x, float y)
        {
            _MyPdfPTable.WriteSelectedRows(0, -1, x, y, myColumnText.Canvas);
        }
    }
}
