/*
 * Writes two kinds of Letter-sized PDF reports about a list of procedures and opens the finished
 * file with the shell. A caller creates the object with a target file name and an item list, then
 * calls BuildReport for the approval consistency report or BuildAllReport for the inconsistencies
 * report. Both first call CreateResultsPDF, which opens the document on a file stream and picks a
 * numbered name when the requested file is locked. A builder method then fills one or more tables,
 * and the finally block closes the document and the shared stream before opening the file. Errors
 * while building are written into the PDF, while errors creating the file go to a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Document = iTextSharp.text.Document;
using Color = iTextSharp.text.BaseColor;
using Csla;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// Keeps the target file name, the item list and the open stream from CreateResultsPDF until
    /// the public build methods close them, so one instance serves one report at a time.
    /// </summary>
    public class PDFConsistencyCheckReport
    {
        /// <summary>
        /// Set by BuildAllReport; the constructor leaves it null.
        /// </summary>
        private DocVersionInfo _MyDocVersion;
        /// <summary>
        /// Requested output path. CreateResultsPDF overwrites it with the path actually written, so
        /// the later shell open uses the suffixed name.
        /// </summary>
        private string _FileName;
        // The PDF's file: the library's writer flushes it on Close but never closes it, so it is closed here.
        private FileStream _Stream;
        /// <summary>
        /// The report builders cast every element to ProcedureInfo, so the list must hold only
        /// procedures.
        /// </summary>
        private ItemInfoList _MyItemInfoList;
        public DocVersionInfo MyDocVersion
        {
            get { return _MyDocVersion; }
            set { _MyDocVersion = value; }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public ItemInfoList MyItemInfoList
        {
            get { return _MyItemInfoList; }
            set { _MyItemInfoList = value; }
        }

        /// <summary>
        /// Nothing touches the disk until a build method runs.
        /// </summary>
        public PDFConsistencyCheckReport(string fileName, ItemInfoList myItemInfoList)
        {
            _FileName = fileName;
            _MyItemInfoList = myItemInfoList;
        }

        /// <summary>
        /// Produces the approval consistency report in two sections, the selected procedures and
        /// the unselected ones, each showing a procedure number and its differences text.
        /// </summary>
        public void BuildReport()
        {
            Document document = new Document(PageSize.Letter, 36, 36, 36, 36);

            // CreateResultsPDF has already shown the error, so nothing more is done here.
            if (!CreateResultsPDF(document))
                return;

            try
            {
                BuildConsistencyReport(document);
            }
            catch (Exception ex)
            {
                // Once the document is open, errors are written into the PDF as the type and
                // message of each level of the inner-exception chain, so the user still gets a
                // file that explains the failure.
                document.Add(new Paragraph("Error:"));

                while (ex != null)
                {
                    document.Add(new Paragraph(ex.GetType().Name));
                    document.Add(new Paragraph(ex.Message));
                    ex = ex.InnerException;
                }
            }
            finally
            {
                if (document.IsOpen())
                {
                    // Order matters: closing the document finishes the PDF content in the stream
                    // before the stream is closed and the file is handed to the shell.
                    document.Close();
                    _Stream.Close();
                    Jaldalin.Base.Library.ShellFile.Open(_FileName);
                }
            }

        }

        /// <summary>
        /// Creates a PDF file for the new document path passed in.
        /// Finds a unique name to prevent a IOException that normally occurs
        /// because a file already exists with that name.
        /// </summary>
        /// <returns>True if the file was created.</returns>
        private bool CreateResultsPDF(Document document)
        {
            // py is the name suffix, empty on the first try and then _1, _2 and so on; cnt counts
            // the locked attempts.
            bool success = false;
            string pdfFileName;
            string py = "";
            int cnt = 0;

            while (!success)
            {
                // The suffix goes before ".pdf" (of any case), e.g. "Report.PDF" becomes
                // "Report.pdf", then "Report_1.pdf", "Report_2.pdf" while each candidate is
                // locked; the folders keep their case. FileName must contain ".pdf" for the suffix to change the name.
                pdfFileName = System.Text.RegularExpressions.Regex.Replace(_FileName, @"\.pdf", py + ".pdf", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                try
                {
                    // FileMode.Create truncates an existing unlocked file of that name. If the
                    // FileStream constructor throws, _Stream is not assigned and the loop may try
                    // the next name.
                    PdfWriter writer =
                        PdfWriter.GetInstance(document, _Stream = new FileStream(pdfFileName, FileMode.Create));
                    document.SetMargins(36, 36, 36, 36);
                    document.Open();
                    // Recording the chosen name lets the build methods open the file that was
                    // really written.
                    _FileName = pdfFileName;
                    success = true;
                }
                catch (IOException ex)
                {
                    // Only an IOException whose message contains this text moves on to the next
                    // suffix. Any other IOException, or any other exception, is shown and ends the
                    // attempt with false.
                    if (ex.Message.Contains("because it is being used by another process"))
                        py = string.Format("_{0}", ++cnt);
                    else
                    {
                        ShowException(ex);
                        return false;
                    }
                }

                catch (Exception ex)
                {
                    ShowException(ex);
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Write out the exception to the console and show it in a message box.
        /// </summary>
        /// <param name="ex">The exception to display</param>
        private static void ShowException(Exception ex)
        {
            // Only the outermost exception goes to the console; the message box gets the whole
            // inner-exception chain.
            Console.WriteLine("{0} - {1}", ex.GetType().Name, ex.Message);
            StringBuilder errorString = new StringBuilder();
            string sep = "";
            string tab = "";
            while (ex != null)
            {
                // Each level adds its type name and message, indented two more spaces than the
                // level before. For an IOException wrapping one inner exception, the text is the
                // IOException name and message, a line break, then the inner name and message,
                // each prefixed by two spaces.
                errorString.Append(string.Format("{0}{1}{2}:\r\n{1}{3}", sep, tab, ex.GetType().Name, ex.Message));
                ex = ex.InnerException;
                sep = "\r\n";
                tab += "  ";
            }
            System.Windows.Forms.MessageBox.Show(errorString.ToString(),
                "Error during PDF creation for search:",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
        /// <summary>
        /// Create a blank non-bordered cell that has a column span of colSpan.
        /// </summary>
        /// <param name="colSpan">The number of columns the cell will span</param>
        /// <returns>The new PdfPCell.</returns>
        private PdfPCell BlankCell(int colSpan)
        {
            // Border 0 makes the cell invisible, so it serves as a spacer row or as the left
            // indent in front of another cell.
            PdfPCell cell = new PdfPCell();
            cell.Colspan = colSpan;
            cell.Border = 0;
            return cell;
        }
        /// <summary>
        /// Lays out two tables on separate pages. Every row is one cell spanning all five columns,
        /// so the 1:1:1:1:4 widths from CreatePdfPTable do not affect the layout here.
        /// </summary>
        private void BuildConsistencyReport(Document doc)
        {
            // FHdr is used for the title, FHeader for the subtitle, FRecName for the procedure
            // number and FRecTable for the differences text.
            Font FHdr = pdf.GetFont("Arial Unicode MS", 12, Font.BOLD, Color.Black);
            Font FRecName = pdf.GetFont("Arial Unicode MS", 10, Font.NORMAL, Color.Black);
            Font FRecTable = pdf.GetFont("Arial Unicode MS", 8, Font.NORMAL, Color.Black);
            Font FHeader = pdf.GetFont("Arial Unicode MS", 10, Font.ITALIC, Color.Black);

            int col = 5;
            // Passed on as the bottom padding of heading and text cells.
            int spacingBeforeAmt = 6;

            PdfPTable t = CreatePdfPTable(col);
            CreatePageHeader(t, FHdr, FHeader, col, spacingBeforeAmt, "Approval Consistency Report", "Procedures currently selected to be approved");
            // The first section walks a view sorted ascending by DisplayNumber.
            SortedBindingList<ItemInfo> sb = new SortedBindingList<ItemInfo>(MyItemInfoList);
            sb.ApplySort("DisplayNumber", ListSortDirection.Ascending);
            // Each element is cast to ProcedureInfo; an element of another type throws
            // InvalidCastException, which BuildReport writes into the PDF.
            foreach (ProcedureInfo pi in sb)
            {
                if (pi.IsSelected)
                {
                    PdfPTable subTable = new PdfPTable(col);
                    // KeepTogether asks iTextSharp to move the whole procedure block to the next
                    // page rather than split its number from its text.
                    subTable.KeepTogether = true;
                    subTable.AddCell(AddSubTableCell(pi.DisplayNumber, FRecName, col, spacingBeforeAmt));
                    subTable.AddCell(AddSubTableCell(pi.MyDifferencesText, FRecTable, col,
                        spacingBeforeAmt));
                    // Wrapping the nested table in a cell that spans all columns makes each
                    // procedure a single row of the outer table.
                    PdfPCell cell = new PdfPCell(subTable);
                    cell.Colspan = col;
                    t.AddCell(cell);
                }
            }
            t.AddCell(BlankCell(col));
            doc.Add(t);
            // The second section starts on a fresh page with its own table and its own repeating
            // header.
            doc.NewPage();
            t = CreatePdfPTable(col);
            CreatePageHeader(t, FHdr, FHeader, col, spacingBeforeAmt, "Approval Consistency Report", "Procedures that should be selected to be approved in order to maintain consistency");
            // Unlike the first section, this loop walks MyItemInfoList in its own order rather
            // than the sorted view.
            foreach (ProcedureInfo pi in MyItemInfoList)
            {
                if (!pi.IsSelected)
                {
                    PdfPTable subTable = new PdfPTable(col);
                    subTable.KeepTogether = true;
                    subTable.AddCell(AddSubTableCell(pi.DisplayNumber, FRecName, col, spacingBeforeAmt));
                    subTable.AddCell(AddSubTableCell(pi.MyDifferencesText, FRecTable, col,
                        spacingBeforeAmt));
                    PdfPCell cell = new PdfPCell(subTable);
                    cell.Colspan = col;
                    t.AddCell(cell);
                }
            }
            doc.Add(t);
        }


        /// <summary>
        /// Builds a left-aligned text cell spanning cols columns. The font is set on the Phrase
        /// before the text is added, so the text takes that font.
        /// </summary>
        private PdfPCell AddSubTableCell(string text, Font f, int cols, float pb)
        {
            Phrase p = new Phrase();
            p.Font = f;
            p.Add(text);
            PdfPCell cell = new PdfPCell(p);
            cell.Colspan = cols;
            cell.HorizontalAlignment = Element.ALIGN_LEFT;
            cell.PaddingBottom = pb;
            return cell;
        }

        /// <summary>
        /// Adds three rows: a centered title, a centered subtitle and a blank spacer. The count
        /// matches HeaderRows = 3 in CreatePdfPTable, so all three repeat at the top of every page
        /// the table spans.
        /// </summary>
        private void CreatePageHeader(PdfPTable t, Font f1, Font f2, int cols, float pb, string hdr1, string hdr2)
        {
            Phrase p = new Phrase();
            p.Font = f1;
            p.Add(hdr1);
            PdfPCell cell = new PdfPCell(p);
            cell.Colspan = cols;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.PaddingBottom = pb;
            t.AddCell(cell);

            p = new Phrase();
            p.Font = f2;
            p.Add(hdr2);
            cell = new PdfPCell(p);
            cell.Colspan = cols;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.PaddingBottom = pb;
            t.AddCell(cell);

            t.AddCell(BlankCell(cols));
        }
        /// <summary>
        /// Create a PdfPTable object that has 3 header rows and fixed proportional column widths.
        /// </summary>
        /// <param name="cols">The number of columns in the table</param>
        /// <returns>New PdfPTable with the column widths we want</returns>
        private PdfPTable CreatePdfPTable(int cols)
        {
            PdfPTable t = new PdfPTable(cols);
            // Must equal the number of rows CreatePageHeader adds first.
            t.HeaderRows = 3;
            t.DefaultCell.Padding = 4;
            t.WidthPercentage = 100;
            // Proportional widths: the last column is four of eight units, so at 100% width it
            // takes half the line. The array has five entries, so this helper fits only a
            // five-column table.
            float[] widths = new float[] { 1f, 1f, 1f, 1f, 4f };
            t.SetWidths(widths);
            return t;
        }
        /// <summary>
        /// Follows the same sequence as BuildReport (open, build, write errors into the PDF,
        /// close), but for the inconsistencies report.
        /// </summary>
        public void BuildAllReport(DocVersionInfo dvi)
        {
            MyDocVersion = dvi;
            Document document = new Document(PageSize.Letter, 36, 36, 36, 36);

            if (!CreateResultsPDF(document))
                return;

            try
            {
                BuildAllInConsistenciesReport(document);
            }
            catch (Exception ex)
            {
                document.Add(new Paragraph("Error:"));

                while (ex != null)
                {
                    document.Add(new Paragraph(ex.GetType().Name));
                    document.Add(new Paragraph(ex.Message));
                    ex = ex.InnerException;
                }
            }
            finally
            {
                if (document.IsOpen())
                {
                    document.Close();
                    _Stream.Close();
                    Jaldalin.Base.Library.ShellFile.Open(_FileName);
                }
            }


        }

        /// <summary>
        /// Gathers three kinds of checks from every procedure and groups them by the referenced
        /// object together with its current value. The result is one table in which each
        /// procedure's stored value is green when it equals the current value and khaki otherwise.
        /// </summary>
        private void BuildAllInConsistenciesReport(Document doc)
        {
            Font FHdr = pdf.GetFont("Arial Unicode MS", 12, Font.BOLD, Color.Black);
            Font FRecName = pdf.GetFont("Arial Unicode MS", 10, Font.NORMAL, Color.Black);
            Font FRecTable = pdf.GetFont("Arial Unicode MS", 8, Font.NORMAL, Color.Black);
            Font FHeader = pdf.GetFont("Arial Unicode MS", 10, Font.ITALIC, Color.Black);

            int col = 3;
            int spacingBeforeAmt = 6;

            PdfPTable t = new PdfPTable(col);
            // Only the title row repeats on later pages.
            t.HeaderRows = 1;
            t.WidthPercentage = 100;
            // Widths of 1, 1 and 10 units: the first column indents group headings, the first two
            // together indent entries, and the wide third column holds the entry text.
            float[] widths = new float[] { 1f, 1f, 10f };
            t.SetWidths(widths);
            Phrase p = new Phrase();
            p.Font = FHdr;
            p.Add("Approved Procedures Inconsistencies Report");
            PdfPCell cell = new PdfPCell(p);
            cell.Colspan = col;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            t.AddCell(cell);
            string strHdr;
            // Maps 0, 1 and 2 to the headings for reference object, transition and library
            // document checks. A key exists only when at least one procedure has a non-empty check
            // array of that kind, and ContainsKey later decides which sections are built.
            Dictionary<int, string> InconType = new Dictionary<int, string>();
            foreach (ItemInfo i in MyItemInfoList)
            {
                ProcedureInfo pi = (ProcedureInfo)i;
                strHdr = pi.MyDifferences.ROConsistency.MyROChecks.Length > 0 ? "Reference Object Inconsistencies" : "";
                if (strHdr != string.Empty && !InconType.ContainsKey(0)) InconType.Add(0, strHdr);
                strHdr = pi.MyDifferences.TransitionConsistency.MyTransitionChecks.Length > 0 ? "Transition Inconsistencies" : "";
                if (strHdr != string.Empty && !InconType.ContainsKey(1)) InconType.Add(1, strHdr);
                strHdr = pi.MyDifferences.LibDocConsistency.MyLibDocChecks.Length > 0 ? "Library Document Inconsistencies" : "";
                if (strHdr != string.Empty && !InconType.ContainsKey(2)) InconType.Add(2, strHdr);
            }

            // With no checks of any kind, the table holds only the title and this one row.
            if (InconType.Count == 0)
            {
                p = new Phrase();
                p.Font = FRecName;
                p.Add("No Inconsistencies");
                cell = new PdfPCell(p);
                cell.Colspan = col;
                t.AddCell(cell);
            }
            else
            {
                // Outer key is the reference object title with its current value. Inner key is one
                // sentence per procedure, mapped to whether that procedure's stored value matches
                // the current value.
                Dictionary<string, Dictionary<string, bool>> dictionarydictionaryROVTable = new Dictionary<string, Dictionary<string, bool>>();
                // The list cannot be empty here, because some procedure supplied a check. Lookups
                // for all procedures use the first item's doc version and the ROFST of that
                // version's first association.
                DocVersionInfo dvi = MyItemInfoList[0].MyDocVersion;
                ROFstInfo rofi = dvi.DocVersionAssociations[0].MyROFst;
                ROFSTLookup rsl = rofi.GetROFSTLookup(dvi);
                if (InconType.ContainsKey(0))
                {
                    foreach (ItemInfo i in MyItemInfoList)
                    {
                        ProcedureInfo pi = (ProcedureInfo)i;
                        foreach (ROCheck rc in pi.MyDifferences.ROConsistency.MyROChecks)
                        {
                            ROFSTLookup.rochild roc = rsl.GetRoChild12(rc.ROID);
                            // Only children whose type is 1 are reported; other reference object
                            // checks are skipped.
                            if (roc.type == 1)
                            {
                                // Backticks in the current value become degree signs. The same
                                // converted text appears in the key and is compared with
                                // rc.ROValue as stored.
                                string actval = rsl.GetRoValue(rc.ROID).Replace('`', '°');
                                string key = string.Format("{0} - Current Version:  {1}", rsl.GetROTitle(rc.ROID), rsl.GetRoValue(rc.ROID).Replace('`', '°'));
                                if (dictionarydictionaryROVTable.ContainsKey(key))
                                {
                                    // Dictionary.Add throws ArgumentException if the same sentence
                                    // occurs twice under one key, for example when one procedure
                                    // lists the same reference object and value twice.
                                    dictionarydictionaryROVTable[key].Add(string.Format("Procedure {0} has an ROValue of: {1}", pi.DisplayNumber, rc.ROValue), rc.ROValue == actval);
                                }
                                else
                                {
                                    // The first check for a key creates its group before adding
                                    // the entry.
                                    dictionarydictionaryROVTable.Add(key, new Dictionary<string, bool>());
                                    dictionarydictionaryROVTable[key].Add(string.Format("Procedure {0} has an ROValue of: {1}", pi.DisplayNumber, rc.ROValue), rc.ROValue == actval);
                                }
                            }
                        }
                    }
                }

                Dictionary<string, Dictionary<string, bool>> dictionarydictionaryDestTable = new Dictionary<string, Dictionary<string, bool>>();
                if (InconType.ContainsKey(1))
                {
                    foreach (ItemInfo i in MyItemInfoList)
                    {
                        ProcedureInfo pi = (ProcedureInfo)i;
                        foreach (TransitionCheck tc in pi.MyDifferences.TransitionConsistency.MyTransitionChecks)
                        {

                            // The current destination text starts as the whole text of the
                            // transition's content.
                            TransitionInfo ti = TransitionInfo.Get(tc.TransitionID);
                            string actval = ti.MyContent.Text;

                            // Each match is a link token: group 1 is the text before the link
                            // marker and group 2 is the second number after the marker. When that
                            // number equals this transition's ID, its display text replaces
                            // actval; if no token matches, the raw content text stays.
                            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(actval, @"\<START.*? (.*?)\\v #Link:Transition:[0-9]+ ([0-9]+) .*?\[END\>");
                            foreach (System.Text.RegularExpressions.Match m in mc)
                                if (m.Groups[2].Value == ti.TransitionID.ToString())
                                    actval = ItemInfo.ConvertToDisplayText(m.Groups[1].Value);

                            // The group key holds the path of the content's first item and the
                            // current destination, so checks from different procedures that
                            // resolve to the same text share one group.
                            string proc = ti.MyContent.ContentItems[0].Path + "\r\nCurrent Version:  " + actval;
                            string key = "From Procedure " + proc;
                            if (dictionarydictionaryDestTable.ContainsKey(key))
                            {
                                // Both the shown destination and the comparison use the
                                // display-text form of the stored value, so the color follows what
                                // the reader sees.
                                dictionarydictionaryDestTable[key].Add(string.Format("According to {0} the destination is: {1}", pi.DisplayNumber, ItemInfo.ConvertToDisplayText(tc.TransitionValue)), ItemInfo.ConvertToDisplayText(tc.TransitionValue) == actval);
                            }
                            else
                            {
                                dictionarydictionaryDestTable.Add(key, new Dictionary<string, bool>());
                                dictionarydictionaryDestTable[key].Add(string.Format("According to {0} the destination is: {1}", pi.DisplayNumber, ItemInfo.ConvertToDisplayText(tc.TransitionValue)), ItemInfo.ConvertToDisplayText(tc.TransitionValue) == actval);
                            }
                        }
                    }
                }

                Dictionary<string, Dictionary<string, bool>> dictionarydictionaryLibDocTable = new Dictionary<string, Dictionary<string, bool>>();
                if (InconType.ContainsKey(2))
                {
                    foreach (ItemInfo i in MyItemInfoList)
                    {

                        ProcedureInfo pi = (ProcedureInfo)i;
                        foreach (LibDocCheck ldc in pi.MyDifferences.LibDocConsistency.MyLibDocChecks)
                        {
                            DocumentInfo di = DocumentInfo.Get(ldc.DocID);

                            // Current and stored dates are compared as their ToString text, so
                            // they match only when the formatted forms are identical.
                            string actval = di.DTS.ToString();

                            // Groups entries by document title and current date.
                            string docKey = string.Format("{0} - Current Version:  {1}", di.DocumentTitle, di.DTS.ToString());

                            if (dictionarydictionaryLibDocTable.ContainsKey(docKey))
                                dictionarydictionaryLibDocTable[docKey].Add(string.Format("Procedure {0} has a Document Date of: {1}", pi.DisplayNumber,
                                    ldc.DocDate.ToString()), ldc.DocDate.ToString() == actval);
                            else
                            {
                                dictionarydictionaryLibDocTable.Add(docKey, new Dictionary<string, bool>());
                                dictionarydictionaryLibDocTable[docKey].Add(string.Format("Procedure {0} has a Document Date of: {1}", pi.DisplayNumber,
                                    ldc.DocDate.ToString()), ldc.DocDate.ToString() == actval);
                            }

                        }
                    }
                }

                // PaleGreen marks group headings and matching entries; Khaki marks stored values
                // that differ from the current one.
                Color goodColor = new Color(System.Drawing.Color.PaleGreen);
                Color badColor = new Color(System.Drawing.Color.Khaki);
                // Each section adds a full-width heading. Each group then adds a blank cell plus a
                // two-column heading, and each entry a two-column blank plus its entry cell, so
                // every row fills exactly three columns.
                if (InconType.ContainsKey(0))
                {
                    p = new Phrase();
                    p.Font = FRecName;
                    p.Add(InconType[0]);
                    cell = new PdfPCell(p);
                    cell.Colspan = col;
                    t.AddCell(cell);
                    // Groups and entries appear in the dictionaries' enumeration order.
                    foreach (string key in dictionarydictionaryROVTable.Keys)
                    {
                        strHdr = key;
                        t.AddCell(BlankCell(1));
                        p = new Phrase();
                        p.Font = FRecTable;
                        p.Add(strHdr);
                        cell = new PdfPCell(p);
                        cell.Colspan = col - 1;
                        cell.BackgroundColor = goodColor;
                        t.AddCell(cell);
                        foreach (KeyValuePair<string, bool> kvp in dictionarydictionaryROVTable[key])
                        {
                            t.AddCell(BlankCell(2));
                            p = new Phrase();
                            p.Font = FRecTable;
                            p.Add(kvp.Key);
                            cell = new PdfPCell(p);
                            if (kvp.Value)
                                cell.BackgroundColor = goodColor;
                            else
                                cell.BackgroundColor = badColor;
                            t.AddCell(cell);
                        }
                    }


                }

                // The transition section uses the same layout as the reference object section.
                if (InconType.ContainsKey(1))
                {
                    p = new Phrase();
                    p.Font = FRecName;
                    p.Add(InconType[1]);
                    cell = new PdfPCell(p);
                    cell.Colspan = col;
                    t.AddCell(cell);
                    foreach (string key in dictionarydictionaryDestTable.Keys)
                    {
                        strHdr = key;
                        t.AddCell(BlankCell(1));
                        p = new Phrase();
                        p.Font = FRecTable;
                        p.Add(strHdr);
                        cell = new PdfPCell(p);
                        cell.Colspan = col - 1;
                        cell.BackgroundColor = goodColor;
                        t.AddCell(cell);
                        foreach (KeyValuePair<string, bool> kvp in dictionarydictionaryDestTable[key])
                        {
                            t.AddCell(BlankCell(2));
                            p = new Phrase();
                            p.Font = FRecTable;
                            p.Add(kvp.Key);
                            cell = new PdfPCell(p);
                            if (kvp.Value)
                                cell.BackgroundColor = goodColor;
                            else
                                cell.BackgroundColor = badColor;
                            t.AddCell(cell);
                        }
                    }

                }

                // The library document section uses the same layout.
                if (InconType.ContainsKey(2))
                {
                    p = new Phrase();
                    p.Font = FRecName;
                    p.Add(InconType[2]);
                    cell = new PdfPCell(p);
                    cell.Colspan = col;
                    t.AddCell(cell);
                    foreach (string key in dictionarydictionaryLibDocTable.Keys)
                    {
                        strHdr = key;
                        t.AddCell(BlankCell(1));
                        p = new Phrase();
                        p.Font = FRecTable;
                        p.Add(strHdr);
                        cell = new PdfPCell(p);
                        cell.Colspan = col - 1; ;
                        cell.BackgroundColor = goodColor;
                        t.AddCell(cell);
                        foreach (KeyValuePair<string, bool> kvp in dictionarydictionaryLibDocTable[key])
                        {
                            t.AddCell(BlankCell(2));
                            p = new Phrase();
                            p.Font = FRecTable;
                            p.Add(kvp.Key);
                            cell = new PdfPCell(p);
                            if (kvp.Value)
                                cell.BackgroundColor = goodColor;
                            else
                                cell.BackgroundColor = badColor;
                            t.AddCell(cell);
                        }
                    }
                }
            }
            // A single table holds every section. It is added even when only the
            // no-inconsistencies row follows the title.
            doc.Add(t);

        }

    }
}
