/*
 * Builds one PDF per procedure by layering, page by page, a background from the older system's PDF
 * under content that is either converted from a section's Word document or rendered from its
 * steps. Print passes a ProcedureInfo to the private overload. That overload totals the shared
 * page count, opens the output document and creates its layers. For each section it points the
 * page helper at that section, produces the section's content PDF, imports the pages onto
 * DirectContentUnder and starts a new page. Page numbering lives in two dictionaries and in the
 * helper's counters: SetupPageNumbering must run before a section's pages and SavePageNumbering
 * after them. Status events mark each step, and the finished file is closed and then opened in its
 * associated program.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Print.Library;
using DescriptiveEnum;
using Jaldalin.Svg.Library;
using Document = iTextSharp.text.Document;


namespace PrintMSWord
{
    /// <summary>
    /// Creates a PDF using the pagelist background and MSWord content in PDF
    /// </summary>
    public class PromsPrinter
    {
        /// <summary>
        /// Raised at each stage of printing, with the printer as sender, so a form can show
        /// progress.
        /// </summary>
        public event PromsPrinterStatusEvent StatusChanged;
        /// <summary>
        /// Forwards the arguments only when at least one handler is attached.
        /// </summary>
        private void OnStatusChanged(object sender, PromsPrintStatusArgs args)
        {
            if (StatusChanged != null) StatusChanged(sender, args);
        }
        /// <summary>
        /// Wraps a message and stage type into event arguments with this printer as the sender.
        /// </summary>
        private void OnStatusChanged(string myStatus, PromsPrinterStatusType type)
        {
            OnStatusChanged(this, new PromsPrintStatusArgs(myStatus,type));
        }
        int _StepPageNumber = 0;
        /// <summary>
        /// One helper serves the whole print. It is created and registered as the writer's page
        /// event on the first section, then only retargeted. PLPage and PLOf read and write its
        /// page counters.
        /// </summary>
        ObvolorSvgPageHelper _MyHelper = null;
        /// <summary>
        /// Rev, revision date and watermark come from the constructor and are copied onto the
        /// helper when it is first created.
        /// </summary>
        private string _Rev;
        private string _RevDate;
        private ItemInfo _MyItem;
        private string _Watermark;
        /// <summary>
        /// CreateLayers sets these layer fields. CreateStepPdf overwrites them for its own document
        /// and puts back the background and Word layers afterwards.
        /// </summary>
        PdfLayer _TextLayer;
        PdfLayer _BackgroundLayer;
        PdfLayer _MSWordLayer;
        PdfLayer _PagelistLayer;
        PdfLayer _WatermarkLayer;

        /// <summary>
        /// Only stores the item and header values; no file is opened until Print runs.
        /// </summary>
        public PromsPrinter(ItemInfo myItem, string rev, string revDate, string watermark)
        {
            _MyItem = myItem;
            _Rev = rev;
            _RevDate = revDate;
            _Watermark = watermark;
        }

        /// <summary>
        /// Only a ProcedureInfo item is printed. Any other item writes nothing and returns an empty
        /// string.
        /// </summary>
        public string Print(string pdfFolder, Proms2010Print myProms2010Print, string myMSWordFile, Form myForm)
        {
            if (_MyItem is ProcedureInfo) return (Print(_MyItem as ProcedureInfo, pdfFolder, myProms2010Print, myForm));
            return "";
        }

        /// <summary>
        /// Converts only when the section's content has exactly one entry; otherwise it returns
        /// null and the caller adds no Word pages for the section.
        /// </summary>
        private string BuildMSWordPDF(SectionInfo section, Form myForm)
        {
            // Convert MSWord to PDF
            DateTime now = DateTime.Now;
            string pdf = null;
            if (section.MyContent.ContentEntryCount == 1)
            {
                pdf = MSWordToPDF.ToPDFReplaceROs(section, false, myForm);
                OnStatusChanged("MSWord converted to PDF " + pdf, PromsPrinterStatusType.MSWordToPDF);
            }
            return pdf;
        }

        /// <summary>
        /// Wraps the imported page as an image so it can be placed at an offset inside a layer.
        /// BeginLayer and EndLayer must pair around the drawing.
        /// </summary>
        private static void AddImportedPageToLayer(PdfContentByte cb, PdfLayer layer, PdfImportedPage page, float xOff, float yOff)
        {
            cb.BeginLayer(layer);
            iTextSharp.text.Image im = iTextSharp.text.Image.GetInstance(page);
            im.SetAbsolutePosition(xOff, yOff);
            cb.AddImage(im);
            cb.EndLayer();
        }

        /// <summary>
        /// The names appear in a viewer's layer list, and only the watermark layer has its print
        /// setting set here. Each call replaces all five layer fields.
        /// </summary>
        private void CreateLayers(PdfContentByte cb)
        {
            // Create layers
            _BackgroundLayer = new PdfLayer("16-Bit", cb.PdfWriter);
            _MSWordLayer = new PdfLayer("32-Bit MSWord", cb.PdfWriter);
            _PagelistLayer = new PdfLayer("32-Bit Pagelist", cb.PdfWriter);
            _TextLayer = new PdfLayer("32-Bit Pagelist Text", cb.PdfWriter);
            _WatermarkLayer = new PdfLayer("Watermark", cb.PdfWriter);
            _WatermarkLayer.SetPrint("Watermark", true);
        }

        /// <summary>
        /// The document is closed before the shell opens the file, so the opened PDF is complete.
        /// </summary>
        private void CloseDocument(PdfContentByte cb, string fileName)
        {
            cb.PdfDocument.Close();
            OnStatusChanged("CloseDocument", PromsPrinterStatusType.CloseDocument);
            Jaldalin.Base.Library.ShellFile.Open(fileName);
            OnStatusChanged("OpenPDF", PromsPrinterStatusType.OpenPDF);
        }

        /// <summary>
        /// Opens a Letter-size document over a new file, replacing any existing one. Callers reach
        /// the writer and document through the returned content's PdfWriter and PdfDocument.
        /// </summary>
        private PdfContentByte OpenDoc(string outputFileName)
        {
            // Open Document
            Document doc = new Document(PageSize.Letter);
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(outputFileName, FileMode.Create));
            doc.Open();
            CreateLayers(writer.DirectContent);

            return writer.DirectContent;
        }
        /// <summary>
        /// Uses the section number, or the title when the number is null or empty. For example
        /// "E-0", "" and "Attachment A" give "E-0_Attachment_A.pdf".
        /// </summary>
        private string CreateFileName(string procNumber, string sectNumber, string sectTitle)
        {
            return FixFileName(procNumber + "_" + ((sectNumber ?? "") !="" ? sectNumber : sectTitle));
        }
        
        private string CreateFileName(string procNumber)
        {
            return FixFileName(procNumber);
        }

        /// <summary>
        /// Replaces each space, period and comma with an underscore, then adds the extension, so
        /// "1.2, Rev" becomes "1_2__Rev.pdf".
        /// </summary>
        private string FixFileName(string name)
        {
            return Regex.Replace(name, "[ .,]", "_") + ".pdf";
        }

        /// <summary>
        /// Writes the whole procedure to one PDF in pdfFolder and returns its path.
        /// </summary>
        private string Print(ProcedureInfo myProcedure, string pdfFolder, Proms2010Print myProms2010Print, Form myForm)
        {
            OnStatusChanged("Print " + myProcedure.DisplayNumber, PromsPrinterStatusType.Start);
            Proms2010Procedure proms2010Procedure = myProms2010Print.GetProcedure(myProcedure);
            // Totals must be computed before any section takes its numbering from them.
            SetupPageCount(myProcedure, proms2010Procedure);
            string outputFileName = pdfFolder + @"\" + CreateFileName(myProcedure.DisplayNumber);

            OnStatusChanged("Before OpenDoc", PromsPrinterStatusType.Before);
            PdfContentByte cb = OpenDoc(outputFileName);
            OnStatusChanged("OpenDoc", PromsPrinterStatusType.Before);

            // The background PDF is found under the same file name in the older system's folder.
            // If it is absent, the reader stays null and pages print without a background.
            string PROMS16FileName = myProms2010Print.PROMS16_Folder+ @"\" + CreateFileName(myProcedure.DisplayNumber);
            FileInfo fiPROMS16 = new FileInfo(PROMS16FileName);
            PdfReader PROMS16Reader = fiPROMS16.Exists ? new PdfReader(PROMS16FileName) : null;
            OnStatusChanged("OpenReader16", PromsPrinterStatusType.Open16);

            OnStatusChanged("Before NewPage", PromsPrinterStatusType.Before);
            cb.PdfDocument.NewPage();
            OnStatusChanged("After NewPage", PromsPrinterStatusType.NewPage);

            foreach (SectionInfo mySection in myProcedure.Sections)
            {
                OnStatusChanged("Before BuildSvg", PromsPrinterStatusType.Before);
                OnStatusChanged("After BuildSvg", PromsPrinterStatusType.BuildSVG);
                // On the first section the helper is created and registered as the page event.
                // Later sections only point it at their own section.
                if (_MyHelper == null)
                {
                    cb.PdfWriter.PageEvent = _MyHelper = new ObvolorSvgPageHelper(mySection);
                    _MyHelper.WatermarkLayer = _WatermarkLayer;
                    _MyHelper.PageListLayer = _PagelistLayer;
                    _MyHelper.Rev = _Rev;
                    _MyHelper.RevDate = _RevDate;
                    _MyHelper.Watermark = _Watermark;
                    OnStatusChanged("After Set PageEvent", PromsPrinterStatusType.SetPageEvent);
                }
                else
                {
                    _MyHelper.MySection = mySection;
                    OnStatusChanged("After Set Svg", PromsPrinterStatusType.SetSVG);
                }

                string msWordFile = null;
                // Check for NONSF content
                if (mySection.IsStepSection == false)
                    msWordFile = BuildMSWordPDF(mySection, myForm);
                else
                    msWordFile = BuildStepPDF(mySection, myForm);
                // A null file means the section produces no converted pages.
                PdfReader MSWordReader = (msWordFile == null ? null : new PdfReader(msWordFile));
                OnStatusChanged("Open MSWord", PromsPrinterStatusType.OpenMSWord);

                // Null when the older system has no data for the procedure or no matching section.
                Proms2010Section proms2010Section = proms2010Procedure == null ? null : proms2010Procedure.GetSection(mySection);
                OnStatusChanged("Get Section", PromsPrinterStatusType.GetSection);
                // The page count comes from the older system's section, so it also limits how many
                // converted pages are read. A section the older system lacks has no background
                // pages, and its converted pages are printed alone.
                int pageCount = proms2010Section != null ? proms2010Section.PageCount : (MSWordReader == null ? 0 : MSWordReader.NumberOfPages);
                // Sets the helper's page counters before the section's first page is finished.
                SetupPageNumbering(mySection.MyDocStyle, pageCount);

                for (int i = 0; i < pageCount; i++)
                {
                    // The background page number is 1-based and offset by the section's starting
                    // page; a StartingPage of 4 with i of 0 reads page 5.
                    int page = 1 + i + (proms2010Section == null ? 0 : proms2010Section.StartingPage);

                    // Read the 16-Bit from WELDAZA
                    if (PROMS16Reader != null && proms2010Section != null)
                    {
                        PdfImportedPage import16 = cb.PdfWriter.GetImportedPage(PROMS16Reader, page);
                        OnStatusChanged("Read WELDAZA", PromsPrinterStatusType.Read16);
                        // The background goes on the under-content of the current page, shifted by
                        // a fixed offset.
                        AddImportedPageToLayer(cb.PdfWriter.DirectContentUnder, _BackgroundLayer, import16, 12f, -9.7f);
                        OnStatusChanged("Merge WELDAZA", PromsPrinterStatusType.Merge16);
                    }

                    // Read the MSWord
                    if (MSWordReader != null)
                    {
                        // Converted pages are numbered from 1 within each section's own file,
                        // independent of the background's StartingPage.
                        PdfImportedPage imported = cb.PdfWriter.GetImportedPage(MSWordReader, i + 1);
                        OnStatusChanged("Read MSWord", PromsPrinterStatusType.ReadMSWord);
                        AddImportedPageToLayer(cb.PdfWriter.DirectContentUnder, _MSWordLayer, imported, 00, 00);
                        OnStatusChanged("Merge MSWord", PromsPrinterStatusType.MergeMSWord);
                    }
                    OnStatusChanged("Before NewPage", PromsPrinterStatusType.Before);
                    // Finishes the current page, which raises the helper's page events, and begins
                    // the next page.
                    cb.PdfDocument.NewPage();
                    OnStatusChanged("After NewPage", PromsPrinterStatusType.NewPage);
                }
                // The section's pages are copied now, before the next step section rewrites its file.
                if (MSWordReader != null) cb.PdfWriter.FreeReader(MSWordReader);
                // Stores where the shared count reached so the next Unchanged section continues
                // from it.
                SavePageNumbering(mySection.MyDocStyle);
            }
            // Closes only after every section has been written.
            CloseDocument(cb, outputFileName);
            return outputFileName;
        }

        /// <summary>
        /// Step sections are rendered by CreateStepPdf instead of being converted, and its path is
        /// always returned.
        /// </summary>
        private string BuildStepPDF(SectionInfo mySection, Form myForm)
        {
            // Convert Step to PDF
            DateTime now = DateTime.Now;
            string pdf = CreateStepPdf(mySection);
            OnStatusChanged("StepSection converted to PDF " + mySection.ShortPath, PromsPrinterStatusType.BuildStep);
            return pdf;
        }

        /// <summary>
        /// Renders the section's steps into a separate Letter PDF with a helper of its own. Each
        /// call writes the same path, so the caller must import the pages before rendering another
        /// step section.
        /// </summary>
        private string CreateStepPdf(SectionInfo section)
        {
            string stepPdf = @"C:\temp\test.pdf";
            Document doc = new Document(PageSize.Letter);
            FileStream stepStream = new FileStream(stepPdf, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(doc, stepStream);
            doc.Open();
            PdfContentByte cb = writer.DirectContent;
            ItemInfo myItemInfo = section;
            float pageTop = 792f;
            // Positions are measured up from the bottom of the 792-point Letter page. yTop sits
            // TopRow below the top, and yBottom sits PageLength plus two six-lines-per-inch lines
            // below yTop.
            float yTop = pageTop - myItemInfo.MyDocStyle.Layout.TopRow.Value;
            float yBottom = yTop - myItemInfo.MyDocStyle.Layout.PageLength.Value - 2 * obvolorPrintObject.SixLinesPerInch;
            // Prefix is a static member, so it stays set for every paragraph built afterwards.
            obvolorParagraph.Prefix = myItemInfo.Path;
            // The step document gets layers of its own; the main document's are kept for its pages.
            PdfLayer backgroundLayer = _BackgroundLayer, msWordLayer = _MSWordLayer;
            // Layers are created for the step document's writer, replacing the main document's
            // layer fields until they are restored below.
            CreateLayers(cb);
            // The section is reloaded by ID for this helper; the shared _MyHelper is left
            // untouched.
            ObvolorSvgPageHelper myHelper = new ObvolorSvgPageHelper(SectionInfo.Get(myItemInfo.ItemID));
            cb.PdfWriter.PageEvent = myHelper;
            myHelper.Rev = "25";
            myHelper.RevDate = "07/01/08";
            // The watermark text is the description of the procedure's configured watermark value.
            PrintWatermark watermark = myItemInfo.MyProcedure.ProcedureConfig.Print_Watermark;
            myHelper.Watermark = EnumDescConverter.GetEnumDescription(watermark);
            // The background offset depends on the current Windows user name.
            if (Environment.UserName.ToUpper() == "JSMITH")
                myHelper.BackgroundOffset = new PointF(12, -13.5f);
            else
                myHelper.BackgroundOffset = new PointF(12, -9.5f);
            // These are static settings on Rtf2Pdf and stay in effect for later renders.
            Rtf2Pdf.PdfDebug = true;
            Rtf2Pdf.Offset = new PointF(24, 2.5f);
            myHelper.ChangeBarDefinition = DetermineChangeBarSettings(myItemInfo);
            obvolorParagraph myParagraph = new obvolorParagraph(null, cb, myItemInfo, (float)myItemInfo.MyDocStyle.Layout.LeftMargin.Value, 0, 0, myItemInfo.ColumnMode, myItemInfo.ActiveFormat);
            // Renders from yTop; yTop and yBottom are passed by reference.
            myParagraph.ToPdf(cb, yTop, ref yTop, ref yBottom);
            doc.Close();
            // Closing the document leaves the file open, and the next step section writes the same file.
            stepStream.Close();
            // Restores the main document's layers so its remaining sections keep drawing on them.
            _BackgroundLayer = backgroundLayer;
            _MSWordLayer = msWordLayer;
            return stepPdf;
        }

        /// <summary>
        /// Walks up the active parents to the first item whose content Type is 0 and takes that
        /// item's parent as the document version. It returns null when that parent is not a
        /// DocVersionInfo. A missing config, or one set to SelectBeforePrinting, uses defaults.
        /// </summary>
        private ChangeBarDefinition DetermineChangeBarSettings(ItemInfo myItemInfo)
        {
            ItemInfo runner = myItemInfo;
            while (runner.MyContent.Type != 0)
                runner = runner.MyActiveParent as ItemInfo;
            DocVersionInfo myVersion = runner.MyActiveParent as DocVersionInfo;
            if (myVersion == null) return null;
            DocVersionConfig cfg = myVersion.MyConfig as DocVersionConfig;
            ChangeBarDefinition result = new ChangeBarDefinition();
            ChangeBarData cbdata = myItemInfo.ActiveFormat.PlantFormat.FormatData.ProcData.ChangeBarData;
            if (cfg == null || cfg.Print_ChangeBar == PrintChangeBar.SelectBeforePrinting)
            {
                result.MyChangeBarType = PrintChangeBar.WithDefault;
                result.MyChangeBarLoc = PrintChangeBarLoc.OutsideBox;
                result.MyChangeBarText = PrintChangeBarText.None;
            }
            else
            {
                result.MyChangeBarType = cfg.Print_ChangeBar;
                result.MyChangeBarLoc = cfg.Print_ChangeBarLoc;
                result.MyChangeBarText = cfg.Print_ChangeBarText;
            }
            // With the default type, the text comes from the format's ChangeBarMessage. "ChgID",
            // "DateAndChgID", "None" and "RevNum" map to their values, and any other string maps
            // to UserDef.
            if (result.MyChangeBarType == PrintChangeBar.WithDefault)
            {
                result.MyChangeBarText =
                    cbdata.ChangeBarMessage ==
                    "ChgID" ? PrintChangeBarText.ChgID
                    : cbdata.ChangeBarMessage ==
                    "DateAndChgID" ? PrintChangeBarText.DateChgID
                    : cbdata.ChangeBarMessage ==
                    "None" ? PrintChangeBarText.None
                    : cbdata.ChangeBarMessage ==
                    "RevNum" ? PrintChangeBarText.RevNum
                    : PrintChangeBarText.UserDef;
            }
            if (result.MyChangeBarType != PrintChangeBar.Without)
            {
                // A format without change bar locations puts the change bars in column 0.
                result.MyChangeBarColumn =
                    cbdata.AbsoluteFixedChangeColumn
                    ? (int)cbdata.FixedChangeColumn
                    : cbdata.DefaultCBLoc == null ? 0 : Convert.ToInt32(
                        cbdata.DefaultCBLoc.Split(" ".ToCharArray())[
                            Convert.ToInt32(result.MyChangeBarLoc)]);
                // Joins the two user lines with a backslash followed by n, not with a newline
                // character.
                if (result.MyChangeBarText == PrintChangeBarText.UserDef)
                    result.MyChangeBarMessage = cfg.Print_UserCBMess1 + "\\n" + cfg.Print_UserCBMess2;
            }
            return result;
        }

        /// <summary>
        /// The getter needs the helper to exist; the setter does nothing until the helper is
        /// created.
        /// </summary>
        private int PLPage
        {
            get { return _MyHelper.CurrentPageNumber; }
            set { if (_MyHelper != null) _MyHelper.CurrentPageNumber = value; }
        }
        private int PLOf
        {
            get { return _MyHelper.CurrentPageOf; }
            set { if (_MyHelper != null) _MyHelper.CurrentPageOf = value; }
        }
        
        /// <summary>
        /// Keyed by numbering sequence, though only "Procedure Steps" is used: the first holds the
        /// page to resume from, the second the shared total.
        /// </summary>
        Dictionary<string, int> _PageNumber;
        Dictionary<string, int> _PageCount;

        /// <summary>
        /// Resets both dictionaries, then adds the pages of each section whose numbering continues
        /// the shared sequence.
        /// </summary>
        private void SetupPageCount(ProcedureInfo myProcedure, Proms2010Procedure proms2010Procedure)
        {
            PLPage = 1;
            _PageNumber = new Dictionary<string, int>();
            _PageNumber.Add("Procedure Steps",1);
            _PageCount = new Dictionary<string, int>();
            _PageCount.Add("Procedure Steps",0);
            foreach (SectionInfo mySection in myProcedure.Sections)
            {
                if (mySection.IsStepSection == false)
                {
                    Proms2010Section proms2010Section = proms2010Procedure == null ? null : proms2010Procedure.GetSection(mySection);
                    // Only an Unchanged numbering sequence adds to the shared total; others restart.
                    if (proms2010Section != null && (mySection.MyDocStyle.NumberingSequence ?? E_NumberingSequence.Unchanged) == E_NumberingSequence.Unchanged)
                        _PageCount["Procedure Steps"] += proms2010Section.PageCount;
                }
                else
                {
                    FormatInfo f = mySection.ActiveFormat;

                    DocStyle _MyDoc = mySection.MyDocStyle;
                    // Printing_Length is rounded up to whole pages; 2.3 counts as 3 pages. A
                    // section without a Word document counts no pages.
                    int stepSize = mySection.MyContent.ContentEntryCount == 0 ? 0 : Convert.ToInt32(Math.Ceiling(mySection.MyContent.MyEntry.MyDocument.DocumentConfig.Printing_Length));
                    // A doc style marked as a step section always counts as Unchanged. Every other
                    // sequence leaves the shared total as it is.
                    switch (_MyDoc.IsStepSection ? E_NumberingSequence.Unchanged : (_MyDoc.NumberingSequence ?? E_NumberingSequence.Unchanged))
                    {
                        case E_NumberingSequence.Unchanged: _PageCount["Procedure Steps"] += stepSize; break;
                        case E_NumberingSequence.Numbered: break;
                        case E_NumberingSequence.Lettered: break;
                        case E_NumberingSequence.LetteredRestart: break;
                        case E_NumberingSequence.LinearUnique: break;
                        case E_NumberingSequence.LinearUniqueRestart: break;
                        case E_NumberingSequence.LinearDocLevelRestart: break;
                        case E_NumberingSequence.LinearRefLevelRestart: break;
                        case E_NumberingSequence.LinearProcLevelRestart: break;
                        case E_NumberingSequence.LinearSectionLevelRestart: break;
                    }
                }
            }

        }
        /// <summary>
        /// After a section, copies the helper's current page back when the sequence is Unchanged.
        /// Other sequences keep the stored value for the next Unchanged section.
        /// </summary>
        private void SavePageNumbering(DocStyle docStyle)
        {
            switch (docStyle.IsStepSection ? E_NumberingSequence.Unchanged : docStyle.NumberingSequence ?? E_NumberingSequence.Unchanged)
            {
                case E_NumberingSequence.Unchanged: _PageNumber["Procedure Steps"] = PLPage; break;
                case E_NumberingSequence.Numbered: break;
                case E_NumberingSequence.Lettered: break;
                case E_NumberingSequence.LetteredRestart: break;
                case E_NumberingSequence.LinearUnique: break;
                case E_NumberingSequence.LinearUniqueRestart: break;
                case E_NumberingSequence.LinearDocLevelRestart: break;
                case E_NumberingSequence.LinearRefLevelRestart: break;
                case E_NumberingSequence.LinearProcLevelRestart: break;
                case E_NumberingSequence.LinearSectionLevelRestart: break;
            }

        }
        /// <summary>
        /// Unchanged sections resume at the stored page, out of the shared total. Any other
        /// sequence restarts, so a six-page Lettered section shows page 1 of 6.
        /// </summary>
        private void SetupPageNumbering(DocStyle docStyle, int pageCount)
        {
            switch (docStyle.IsStepSection ? E_NumberingSequence.Unchanged : docStyle.NumberingSequence ?? E_NumberingSequence.Unchanged)
            {
                case E_NumberingSequence.Unchanged: PLPage = _PageNumber["Procedure Steps"]; PLOf = _PageCount["Procedure Steps"]; break;
                default: PLOf = pageCount; PLPage = 1; break;
            }
            // Writes the style name, its sequence and the starting page to the console for each
            // section.
            Console.WriteLine("'{0}','{1}',{2}", docStyle.Name, docStyle.NumberingSequence, PLPage);
        }

        /// <summary>
        /// Builds an SVG text part for a page item. When all CenterOverflow bits are set the text
        /// is centred, or when a null Justify is treated as CenterOverflow. When RightOverflow bits
        /// are set it is right-aligned; otherwise it is left-aligned. Position is in inches, with a
        /// null column or row giving 0.
        /// </summary>
        private SvgPart PageItemToSvgText(PageItem pageItem, string text, float yOffset)
        {
            SvgText t = new SvgText();
            t.Text = text;
            E_Justify justify = pageItem.Justify ?? E_Justify.CenterOverflow;
            if ((justify & E_Justify.CenterOverflow) == E_Justify.CenterOverflow)
                t.Justify = SvgJustify.middle;
            else
                if ((justify & E_Justify.RightOverflow) == E_Justify.RightOverflow)
                t.Justify = SvgJustify.end;
            else
                t.Justify = SvgJustify.start;
            t.Font = pageItem.Font.WindowsFont;
            t.X = new SvgMeasurement(pageItem.Col ?? 0, E_MeasurementUnits.Inch);
            t.Y = new SvgMeasurement((yOffset + pageItem.Row) ?? 0, E_MeasurementUnits.Inch);
            // SVG collapses an ordinary trailing space by default, so one trailing space becomes a
            // non-breaking space and the underline keeps its width.
            if (t.Font.Underline && t.Text.EndsWith(" ")) 
                t.Text = t.Text.Substring(0, t.Text.Length - 1) + '\u00A0';
            return t;
        }

        /// <summary>
        /// Matches text with no braces at all, including the empty string. The second pattern
        /// matches a whole string wrapped in braces with a question mark inside.
        /// </summary>
        static Regex regexTextOnly = new Regex("^[^{}]*$");
        static Regex regexConditional = new Regex(@"^{.*\?.*}$");
    }
}
