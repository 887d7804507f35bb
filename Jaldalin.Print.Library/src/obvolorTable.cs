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
            int[,] rowSpan = new int[rows, cols];
            foreach (XmlNode range in xd.SelectNodes("C1FlexGrid/MergedRanges/Range"))
            {
                string[] rc = range.InnerText.Split(',');
                int r1 = int.Parse(rc[0]), c1 = int.Parse(rc[1]), r2 = int.Parse(rc[2]), c2 = int.Parse(rc[3]);
                if (r2 >= rows || c2 >= cols) continue;
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) span[r, c] = -1;
                span[r1, c1] = c2 - c1 + 1;
                rowSpan[r1, c1] = r2 - r1 + 1;
            }
            // The cells' lines (the grid's BorderLines: horizontal lines, '|', vertical lines), single where none are kept.
            XmlNode borders = xd.SelectSingleNode("C1FlexGrid/Control/BorderLines");
            int[][] hLines = null, vLines = null;
            if (borders != null && borders.InnerText.Contains("|"))
            {
                hLines = Lines(borders.InnerText.Split('|')[0]);
                vLines = Lines(borders.InnerText.Split('|')[1]);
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
                    cell.Rowspan = Math.Max(1, rowSpan[r, c]);
                    int r2 = r + cell.Rowspan - 1, c2 = c + cell.Colspan - 1;
                    cell.PaddingBottom = 4;
                    cell.Border = Rectangle.NO_BORDER;
                    SetSide(cell, Rectangle.TOP_BORDER, Line(hLines, r, c));
                    SetSide(cell, Rectangle.BOTTOM_BORDER, Line(hLines, r2 + 1, c));
                    SetSide(cell, Rectangle.LEFT_BORDER, Line(vLines, r, c));
                    SetSide(cell, Rectangle.RIGHT_BORDER, Line(vLines, r, c2 + 1));
                    string text = data[r, c] ?? "";
                    Paragraph par = text.StartsWith(@"{\rtf") ? obvolorPrintObject.RtfToParagraph(text)
                        : obvolorPrintObject.RtfToParagraph(obvolorPrintObject.GetRtf(text, font));
                    cell.AddElement(par);
                    _MyPdfPTable.AddCell(cell);
                }
        }
        private static int[][] Lines(string text)
        {
            string[] rows = text.Split(';');
            int[][] lines = new int[rows.Length][];
            for (int r = 0; r < rows.Length; r++)
                lines[r] = Array.ConvertAll(rows[r].Split(','), delegate(string v) { int i; return int.TryParse(v, out i) ? i : 1; });
            return lines;
        }
        // The pattern of a line (GridLinePattern: 0 none, 1 single, 2 double, 3 thick, 4 dotted, 5 dashed, 6 bold); single when unknown.
        private static int Line(int[][] lines, int r, int c)
        {
            if (lines == null || r >= lines.Length || c >= lines[r].Length) return 1;
            return lines[r][c];
        }
        private static void SetSide(PdfPCell cell, int side, int pattern)
        {
            if (pattern == 0) return;
            float width = pattern == 2 || pattern == 3 || pattern == 6 ? 1.5f : .5f;
            cell.Border |= side;
            if (side == Rectangle.TOP_BORDER) cell.BorderWidthTop = width;
            else if (side == Rectangle.BOTTOM_BORDER) cell.BorderWidthBottom = width;
            else if (side == Rectangle.LEFT_BORDER) cell.BorderWidthLeft = width;
            else cell.BorderWidthRight = width;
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
