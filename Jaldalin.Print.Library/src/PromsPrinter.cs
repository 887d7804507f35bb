using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Document = iTextSharp.text.Document;
using Jaldalin.Base.Library;
using Jaldalin.Svg.Library;
using WELDAZA.CSLA.Library;
using log4net;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// Prints a procedure to PDF: each step section is laid out item by item (obvolorParagraph)
    /// under its page style's page list, each Word section is converted to PDF and its pages
    /// placed on the word-processor layer; the watermark, page counts, change bars and a bookmark
    /// for each section come along.
    /// </summary>
    public class PromsPrinter
    {
        public event PromsPrinterStatusEvent StatusChanged;
        private void OnStatusChanged(string myStatus, PromsPrinterStatusType type, int progress)
        {
            if (StatusChanged != null) StatusChanged(this, new PromsPrintStatusArgs(myStatus, type, progress));
        }
        private void OnStatusChanged(string myStatus, PromsPrinterStatusType type)
        {
            OnStatusChanged(myStatus, type, 0);
        }
        private ItemInfo _MyItem;
        private string _Rev;
        private string _RevDate;
        private string _Watermark;
        private bool _DebugOutput;
        public bool DebugOutput { get { return _DebugOutput; } set { _DebugOutput = value; } }
        private bool _OrigPgBrk;
        private string _ComparePath;
        private bool _OverWrite;
        private ChangeBarDefinition _MyChangeBarDefinition;
        private string _PDFFile;
        private bool _InsertBlankPages;
        private bool _AllOrAuto;
        private string _Prefix;
        private bool _SaveLinks;
        /// <summary>
        /// Transitions print as links to their targets' pages.
        /// </summary>
        public bool SaveLinks { get { return _SaveLinks; } }
        private bool _RemoveTrailingHardReturnsAndManualPageBreaks;
        /// <summary>
        /// Step text is printed without the hard returns and manual page breaks at its end.
        /// </summary>
        public bool RemoveTrailingHardReturnsAndManualPageBreaks { get { return _RemoveTrailingHardReturnsAndManualPageBreaks; } }
        private Dictionary<int, byte[]> _DocReplace;
        /// <summary>
        /// Word sections already converted, by document, so a print can reuse them.
        /// </summary>
        public Dictionary<int, byte[]> DocReplace { get { return _DocReplace; } set { _DocReplace = value; } }
        private bool _AllowAllWatermarks = false;
        public bool AllowAllWatermarks { get { return _AllowAllWatermarks; } set { _AllowAllWatermarks = value; } }
        private string _BeforePageNumberPdf;
        public string BeforePageNumberPdf { get { return _BeforePageNumberPdf; } set { _BeforePageNumberPdf = value; } }
        private string _BeforePageNumber2Pdf;
        public string BeforePageNumber2Pdf { get { return _BeforePageNumber2Pdf; } set { _BeforePageNumber2Pdf = value; } }
        private PrintedWordDocument _MyPlacekeeper;
        public PrintedWordDocument MyPlacekeeper { get { return _MyPlacekeeper; } }
        private PrintedWordDocument _MyContActSummary;
        public PrintedWordDocument MyContActSummary { get { return _MyContActSummary; } }
        private PdfContentByte _MyContentByte;
        public PdfContentByte MyContentByte { get { return _MyContentByte; } set { _MyContentByte = value; } }
        private PdfOutline _MySectionOutline;
        /// <summary>
        /// The bookmark of the section being printed, under which its high-level steps go.
        /// </summary>
        public PdfOutline MySectionOutline { get { return _MySectionOutline; } set { _MySectionOutline = value; } }
        private ObvolorSvgPageHelper _MyHelper;
        private PdfLayer _TextLayer, _MSWordLayer, _PagelistLayer, _WatermarkLayer, _DebugLayer;

        public PromsPrinter(ItemInfo myItem, string rev, string watermark, bool debugOutput, bool origPgBrk, string comparePath, bool alwaysFalse, bool overWrite,
            ChangeBarDefinition cbd, string pdfFile, bool insertBlankPages, bool allOrAuto, string prefix, bool saveLinks, bool removeTrailingHardReturnsAndManualPageBreaks)
        {
            _MyItem = myItem;
            // A revision given with its date ("3/12/01/2026") prints as number and date.
            int slash = (rev ?? "").IndexOf('/');
            _Rev = slash < 0 ? rev : rev.Substring(0, slash);
            _RevDate = slash < 0 ? null : rev.Substring(slash + 1);
            _Watermark = watermark;
            _DebugOutput = debugOutput;
            _OrigPgBrk = origPgBrk;
            _ComparePath = comparePath;
            _OverWrite = overWrite;
            _MyChangeBarDefinition = cbd;
            _PDFFile = pdfFile;
            _InsertBlankPages = insertBlankPages;
            _AllOrAuto = allOrAuto;
            _Prefix = prefix ?? "";
            _SaveLinks = saveLinks;
            _RemoveTrailingHardReturnsAndManualPageBreaks = removeTrailingHardReturnsAndManualPageBreaks;
        }
        /// <summary>
        /// Prints the procedure into pdfPath; returns the file written, or null when it could not
        /// be written.
        /// </summary>
        public string Print(string pdfPath, bool makePlaceKeeper, bool makeContinuousActionSummary)
        {
            ProcedureInfo myProcedure = _MyItem as ProcedureInfo ?? _MyItem.MyProcedure;
            if (myProcedure == null) return "";
            try
            {
                string pdf = Print(myProcedure, pdfPath);
                if (makePlaceKeeper)
                    _MyPlacekeeper = BuildStepList(myProcedure, Path.ChangeExtension(pdf, null) + "_Placekeeper.rtf", "Placekeeper", IsOnPlacekeeper);
                if (makeContinuousActionSummary)
                    _MyContActSummary = BuildStepList(myProcedure, Path.ChangeExtension(pdf, null) + "_ContinuousActionSummary.rtf", "Continuous Action Summary", IsOnContActSummary);
                return pdf;
            }
            catch (Exception ex)
            {
                _MyLog.Error(string.Format("Print of {0} failed", myProcedure.DisplayNumber), ex);
                return null;
            }
        }
        private string Print(ProcedureInfo myProcedure, string pdfFolder)
        {
            OnStatusChanged("Print " + myProcedure.DisplayNumber, PromsPrinterStatusType.Start);
            // The folder in this machine's separators, so that the PDF's path opens where it was written.
            pdfFolder = pdfFolder.Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(pdfFolder)) Directory.CreateDirectory(pdfFolder);
            string fileName = Path.Combine(pdfFolder, _Prefix + (_PDFFile ?? CreateFileName(myProcedure.DisplayNumber)));
            if (File.Exists(fileName) && !_OverWrite)
                fileName = Path.Combine(pdfFolder, Path.GetFileNameWithoutExtension(fileName) + DateTime.Now.ToString("_yyyyMMddHHmmss") + ".pdf");
            Document doc = new Document(PageSize.Letter);
            // The library's writer flushes the file on Close but never closes it, so it is closed below.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(doc, stream);
            writer.ViewerPreferences = PdfWriter.PageModeUseOutlines;
            doc.Open();
            PdfContentByte cb = MyContentByte = writer.DirectContent;
            CreateLayers(cb);
            List<SectionInfo> sections = new List<SectionInfo>();
            AddSections(myProcedure, sections);
            // The Word sections are converted and their pages imported before any is placed.
            ReaderHelper readerHelper = new ReaderHelper(this);
            if (myProcedure.Sections != null) readerHelper.LoadTree(myProcedure);
            OnStatusChanged("Sections", PromsPrinterStatusType.ProgressMax, sections.Count);
            int progress = 0;
            // Foldouts print facing the steps that use them, not in their place.
            _Foldouts = sections.FindAll(IsFoldout);
            sections.RemoveAll(IsFoldout);
            foreach (SectionInfo mySection in sections)
            {
                OnStatusChanged(mySection.DisplayNumber + " " + mySection.DisplayText, PromsPrinterStatusType.Progress, progress++);
                if (_MyHelper == null)
                {
                    cb.PdfWriter.PageEvent = _MyHelper = new ObvolorSvgPageHelper(mySection);
                    _MyHelper.MyPromsPrinter = this;
                    _MyHelper.WatermarkLayer = _WatermarkLayer;
                    _MyHelper.PageListLayer = _PagelistLayer;
                    _MyHelper.TextLayer = _TextLayer;
                    _MyHelper.DebugLayer = _DebugLayer;
                    _MyHelper.Rev = _Rev;
                    _MyHelper.RevDate = _RevDate;
                    _MyHelper.Watermark = _Watermark;
                    _MyHelper.AllowAllWatermarks = AllowAllWatermarks;
                    foreach (PrintWatermark pw in Enum.GetValues(typeof(PrintWatermark)))
                        if (pw != PrintWatermark.None) _MyHelper.AllowedWatermarks.Add(TypeDescriptor.GetConverter(typeof(PrintWatermark)).ConvertToString(pw));
                    _MyHelper.ChangeBarDefinition = _MyChangeBarDefinition;
                    OnStatusChanged("After Set PageEvent", PromsPrinterStatusType.SetPageEvent);
                }
                else
                    _MyHelper.MySection = mySection;
                _MyHelper.IsLandscape = mySection.MyDocStyle.LandscapePageList;
                float yTop = 792 - (float)(mySection.MyDocStyle.Layout.TopRow ?? mySection.MyDocStyle.Layout.TopMargin ?? 72);
                MySectionOutline = new PdfOutline(cb.RootOutline, new PdfDestination(PdfDestination.FITH, yTop + obvolorPrintObject.SixLinesPerInch),
                    string.Format("{0} {1}", mySection.DisplayNumber, mySection.DisplayText).Trim());
                if (_SaveLinks) cb.LocalDestination("ItemID" + mySection.ItemID, new PdfDestination(PdfDestination.FITH, yTop + obvolorPrintObject.SixLinesPerInch));
                // A transition to the procedure itself goes to its first page.
                if (_SaveLinks && progress == 1) cb.LocalDestination("ItemID" + myProcedure.ItemID, new PdfDestination(PdfDestination.FITH, yTop + obvolorPrintObject.SixLinesPerInch));
                DebugPagination.WriteLine("Page {0}: section {1}", writer.PageNumber, mySection.ShortPath);
                if (mySection.IsStepSection)
                {
                    float yBottom = yTop - (float)(mySection.MyDocStyle.Layout.PageLength ?? (yTop - 72));
                    obvolorParagraph.Prefix = mySection.Path;
                    obvolorParagraph myParagraph = new obvolorParagraph(null, cb, mySection, (float)(mySection.MyDocStyle.Layout.LeftMargin ?? 72), 0, 0, mySection.ColumnMode, mySection.ActiveFormat);
                    myParagraph.ToPdf(cb, yTop, ref yTop, ref yBottom);
                    OnStatusChanged("StepSection converted to PDF " + mySection.ShortPath, PromsPrinterStatusType.BuildStep);
                }
                else
                    PlaceMSWordPages(cb, mySection, readerHelper);
                int lastPage = writer.PageNumber;
                writer.PageEmpty = false;
                doc.NewPage();
                // For duplex, a section ending on a page's front leaves its back blank, so that the next starts on a front.
                if (_InsertBlankPages && lastPage % 2 == 1 && progress < sections.Count)
                {
                    DebugPagination.WriteLine("Page {0}: blank", lastPage + 1);
                    writer.PageEmpty = false;
                    doc.NewPage();
                }
            }
            if (sections.Count == 0) writer.PageEmpty = false;
            DebugPagination.TotalPages += writer.PageNumber - 1;
            DebugPagination.WriteLine("{0}: {1} pages", myProcedure.DisplayNumber, writer.PageNumber - 1);
            OnStatusChanged("Before CloseDocument", PromsPrinterStatusType.Before);
            doc.Close();
            stream.Close();
            OnStatusChanged("CloseDocument", PromsPrinterStatusType.CloseDocument);
            OnStatusChanged(fileName, PromsPrinterStatusType.Progress, sections.Count);
            return fileName;
        }
        /// <summary>
        /// The PDF that a print of all procedures writes for another procedure of this one's set, named as the
        /// print dialog names it; null when this print is not of all procedures.
        /// </summary>
        public string PdfFileOf(ProcedureInfo procedure)
        {
            ProcedureInfo mine = _MyItem as ProcedureInfo ?? _MyItem.MyProcedure;
            if (!_AllOrAuto || procedure.MyDocVersion == null || mine.MyDocVersion == null || procedure.MyDocVersion.VersionID != mine.MyDocVersion.VersionID) return null;
            DocVersionConfig config = procedure.MyDocVersion.DocVersionConfig;
            return _Prefix + config.Print_PDFFilePrefix + procedure.PDFNumber.Replace("?", "_") + config.Print_PDFFileSuffix + ".pdf";
        }
        private List<SectionInfo> _Foldouts = new List<SectionInfo>();
        private int _FacingFoldout;
        private static bool IsFoldout(SectionInfo section)
        {
            return section.IsStepSection && (section.DisplayText ?? "").ToUpper().StartsWith("FOLDOUT");
        }
        /// <summary>
        /// Before a step that is assigned a foldout (StepConfig.Step_FloatingFoldout), the foldout's
        /// page, so that it faces the step's page; with blank pages for duplex, a step page without
        /// a foldout gets a blank page there. Returns true when pages were put in and the step starts a
        /// new page; the current page is ended first when it holds anything (pageUsed).
        /// </summary>
        public bool PlaceFoldout(PdfContentByte cb, ItemInfo step, bool pageUsed)
        {
            return PlaceFoldout(cb, step, pageUsed, false);
        }
        /// <summary>
        /// Again: the step runs onto another page, which gets its foldout (or blank page) in front too.
        /// </summary>
        public bool PlaceFoldout(PdfContentByte cb, ItemInfo step, bool pageUsed, bool again)
        {
            StepConfig config = step.MyConfig as StepConfig;
            int foldoutID = config == null ? 0 : config.Step_FloatingFoldout;
            SectionInfo foldout = _Foldouts.Find(delegate (SectionInfo f) { return f.ItemID == foldoutID; });
            if (_Foldouts.Count == 0 || (step.ActiveSection != null && _Foldouts.Exists(delegate (SectionInfo f) { return f.ItemID == step.ActiveSection.ItemID; })) || (foldoutID == _FacingFoldout && !again) || (foldout == null && !_InsertBlankPages)) return false;
            _FacingFoldout = foldoutID;
            if (pageUsed) cb.PdfDocument.NewPage();
            SectionInfo section = _MyHelper.MySection;
            if (foldout != null)
            {
                DebugPagination.WriteLine("Page {0}: foldout {1}", cb.PdfWriter.PageNumber, foldout.ShortPath);
                _MyHelper.MySection = foldout;
                float yTop = 792 - (float)(foldout.MyDocStyle.Layout.TopRow ?? foldout.MyDocStyle.Layout.TopMargin ?? 72);
                float yBottom = yTop - (float)(foldout.MyDocStyle.Layout.PageLength ?? (yTop - 72));
                new obvolorParagraph(null, cb, foldout, (float)(foldout.MyDocStyle.Layout.LeftMargin ?? 72), 0, 0, foldout.ColumnMode, foldout.ActiveFormat).ToPdf(cb, yTop, ref yTop, ref yBottom);
            }
            else
                DebugPagination.WriteLine("Page {0}: blank for no foldout", cb.PdfWriter.PageNumber);
            cb.PdfWriter.PageEmpty = false;
            cb.PdfDocument.NewPage();
            _MyHelper.MySection = section;
            return true;
        }
        private static bool IsOnPlacekeeper(StepConfig config)
        {
            return config.Step_Placekeeper == "Y" || config.Step_Placekeeper == "C";
        }
        private static bool IsOnContActSummary(StepConfig config)
        {
            return config.Step_CAS == "True" || config.Step_Placekeeper == "C";
        }
        /// <summary>
        /// A document (RTF, which Word opens) listing the procedure's steps chosen for it, each
        /// with its number and text, by section.
        /// </summary>
        private static PrintedWordDocument BuildStepList(ProcedureInfo myProcedure, string fileName, string title, Predicate<StepConfig> chosen)
        {
            System.Text.StringBuilder rtf = new System.Text.StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20 ");
            rtf.Append(@"{\b\fs28 " + RtfText(title) + @"}\par {\b " + RtfText(myProcedure.DisplayNumber + " " + myProcedure.DisplayText) + @"}\par\par ");
            List<SectionInfo> sections = new List<SectionInfo>();
            AddSections(myProcedure, sections);
            foreach (SectionInfo mySection in sections)
            {
                if (!mySection.IsStepSection) continue;
                System.Text.StringBuilder steps = new System.Text.StringBuilder();
                AddChosenSteps(mySection.Steps, chosen, steps, 0);
                if (steps.Length > 0)
                    rtf.Append(@"{\b " + RtfText(mySection.DisplayNumber + " " + mySection.DisplayText) + @"}\par " + steps + @"\par ");
            }
            rtf.Append("}");
            File.WriteAllText(fileName, rtf.ToString());
            return new PrintedWordDocument(fileName);
        }
        private static void AddChosenSteps(ItemInfoList steps, Predicate<StepConfig> chosen, System.Text.StringBuilder rtf, int level)
        {
            if (steps == null) return;
            foreach (ItemInfo step in steps)
            {
                StepConfig config = step.MyConfig as StepConfig;
                bool isChosen = config != null && chosen(config);
                if (isChosen)
                    rtf.Append(@"\li" + (360 * (level + 1)) + @"\fi-360 " + RtfText(step.MyTab == null ? "" : step.MyTab.CleanText) + @"\tab " + RtfText(step.DisplayText, true) + @"\par\pard ");
                AddChosenSteps(step.Steps, chosen, rtf, isChosen ? level + 1 : level);
            }
        }
        private static string RtfText(string text)
        {
            return RtfText(text, false);
        }
        /// <summary>
        /// Text for RTF; a step's display text keeps its own RTF commands (bold, underline, ...).
        /// </summary>
        private static string RtfText(string text, bool keepCommands)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (!keepCommands && (c == '\\' || c == '{' || c == '}')) sb.Append('\\').Append(c);
                else if (c > 127) sb.Append(@"\u" + (short)c + "?");
                else sb.Append(c);
            }
            return sb.ToString();
        }
        private static void AddSections(ItemInfo item, List<SectionInfo> sections)
        {
            if (item.Sections == null) return;
            foreach (SectionInfo mySection in item.Sections)
            {
                sections.Add(mySection);
                if (!mySection.IsStepSection) AddSections(mySection, sections);
            }
        }
        /// <summary>
        /// A Word section's pages, each on a page of its own, on the word-processor layer.
        /// </summary>
        private void PlaceMSWordPages(PdfContentByte cb, SectionInfo mySection, ReaderHelper readerHelper)
        {
            for (int page = 1; ; page++)
            {
                PdfImportedPage imported;
                try { imported = readerHelper.GetPage(mySection, page); }
                catch (KeyNotFoundException) { return; }
                if (page > 1) cb.PdfDocument.NewPage();
                cb.PdfWriter.DirectContentUnder.BeginLayer(_MSWordLayer);
                iTextSharp.text.Image im = iTextSharp.text.Image.GetInstance(imported);
                im.SetAbsolutePosition(0, 0);
                cb.PdfWriter.DirectContentUnder.AddImage(im);
                cb.PdfWriter.DirectContentUnder.EndLayer();
            }
        }
        /// <summary>
        /// The Word section as a PDF file with its RO values filled in; null when the section has
        /// no single document or the conversion fails.
        /// </summary>
        public string BuildMSWordPDF(SectionInfo section)
        {
            if (section.MyContent.ContentEntryCount != 1) return null;
            try
            {
                MSWordToPDF.DocReplace = DocReplace;
                string pdf = MSWordToPDF.ToPDFReplaceROs(section, false, null);
                OnStatusChanged("MSWord converted to PDF " + pdf, PromsPrinterStatusType.MSWordToPDF);
                return pdf;
            }
            catch (Exception ex)
            {
                _MyLog.Warn(string.Format("MSWord section {0} not converted", section.ShortPath), ex);
                return null;
            }
        }
        private void CreateLayers(PdfContentByte cb)
        {
            _MSWordLayer = new PdfLayer("MSWord", cb.PdfWriter);
            _PagelistLayer = new PdfLayer("Pagelist", cb.PdfWriter);
            _TextLayer = new PdfLayer("Text", cb.PdfWriter);
            _WatermarkLayer = new PdfLayer("Watermark", cb.PdfWriter);
            _WatermarkLayer.SetPrint("Watermark", true);
            if (DebugOutput)
            {
                _DebugLayer = new PdfLayer("Debug", cb.PdfWriter);
                _DebugLayer.SetPrint("Debug", false);
            }
        }
        private static string CreateFileName(string procNumber)
        {
            // Spaces, dots, commas and path characters become underscores; "1.2 A" gives "1_2_A.pdf".
            return Regex.Replace(procNumber ?? "Procedure", @"[ .,/\\:]", "_") + ".pdf";
        }
        private static List<string> _TransPageNumProblems = new List<string>();
        public static void ClearTransPageNumProblems()
        {
            _TransPageNumProblems.Clear();
        }
        /// <summary>
        /// Lists the transitions whose page numbers did not match and asks whether to open the
        /// PDFs made before the page numbers were fixed; No when there were none.
        /// </summary>
        public static DialogResult ReportTransPageNumProblems()
        {
            if (_TransPageNumProblems.Count == 0) return DialogResult.No;
            return MessageBox.Show("Transition page numbers differ:\n\n" + string.Join("\n", _TransPageNumProblems.ToArray())
                + "\n\nOpen the PDFs made before the page numbers were set?", "Transition Page Numbers", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// A copy of the PDF with the watermark drawn on every page.
        /// </summary>
        public static byte[] WatermarkPDF(byte[] buffer, string watermark)
        {
            PdfReader reader = new PdfReader(buffer);
            using (MemoryStream ms = new MemoryStream())
            {
                PdfStamper stamper = new PdfStamper(reader, ms);
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    PdfContentByte cb = stamper.GetOverContent(page);
                    SvgWatermark svgWatermark = new SvgWatermark(cb, watermark, System.Drawing.Color.Blue, .15f);
                    svgWatermark.Draw();
                }
                stamper.Close();
                return ms.ToArray();
            }
        }
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
    /// <summary>
    /// A document the printer made beside the PDF (a placekeeper or a continuous action summary),
    /// shown to the user in Word when asked.
    /// </summary>
    public class PrintedWordDocument
    {
        private string _FileName;
        public string FileName { get { return _FileName; } }
        public PrintedWordDocument(string fileName) { _FileName = fileName; }
        /// <summary>
        /// Opens the document in Word and shows Word.
        /// </summary>
        public void Visible()
        {
            LBWordLibrary.LBApplicationClass app = new LBWordLibrary.LBApplicationClass();
            app.Documents.Open(_FileName);
            app.Visible = true;
        }
    }
}
