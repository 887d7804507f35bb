/*
 * Drives Word through the LBWordLibrary wrapper to inspect and print the Word sections of
 * procedures picked from three cascading list boxes: choosing a document version fills the
 * procedure list, and choosing a procedure fills the section list. Menu handlers count and list
 * sections and RO tags, walk item trees into the info window, and turn Word sections into PDF
 * files under C:\Temp, optionally after replacing each RO tag with its looked-up text, image or
 * generated plot. The Word application is created lazily by MyApp; several handlers quit it and
 * clear _MyApp so the next use starts a fresh one. Every path CreatePDF returns is kept in
 * _PDFFiles so Clean-up and form closing can delete those files, and the settings read from
 * Proms2010Print.xml at load gate both PromsPrinter handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using LBWordLibrary;
using VE_CSLA = WELDAZA.CSLA.Library;
using Jaldalin.Controls.Library; // for plotting support
using Jaldalin.Svg.Library;
using Jaldalin.Print.Library;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace PrintMSWord
{
    public partial class frmAnalyze : Form
    {
        #region Properties

        /// <summary>
        /// Text of the status-bar label; setting it also pumps pending window messages so the new
        /// text repaints during long loops on the UI thread.
        /// </summary>
        public string MyStatus
        {
            get
            {
                return tsslStatus.Text;
            }
            set
            {
                tsslStatus.Text = value;
                // Without this the label would not redraw until the running handler returned.
                Application.DoEvents();
            }
        }

        internal PDFMethod MyPDFMethod
        {
            get
            {
                return _MyPDFMethod;
            }
            // Keeps the four PDF Method menu items in step with the stored value, so exactly the
            // item whose method matches shows a check mark.
            set
            {
                _MyPDFMethod = value;
                toPDFToolStripMenuItem.Checked = _MyPDFMethod == PDFMethod.ToPDF;
                toPDF2003BGToolStripMenuItem.Checked = _MyPDFMethod == PDFMethod.ToPDF2003BG;
                toPDF2003FGToolStripMenuItem.Checked = _MyPDFMethod == PDFMethod.ToPDF2003FG;
                toPDF2007ToolStripMenuItem.Checked = _MyPDFMethod == PDFMethod.toPDF2007;
            }
        }
        /// <summary>
        /// ToPDF is the default, matching the designer, which starts with only the ToPDF item
        /// checked.
        /// </summary>
        private PDFMethod _MyPDFMethod = PDFMethod.ToPDF;

        #endregion

        #region MyData

        /// <summary>
        /// Print settings read from Proms2010Print.xml in the load handler; it stays null when that
        /// file is absent, and both PromsPrinter handlers then refuse to print. BuldXML writes the
        /// file but does not assign this field, so new settings take effect only on the next load.
        /// </summary>
        private Proms2010Print _MyProms2010Print;

        #endregion

        #region MyApp
        //============  MyApp  ====================
        private LBApplicationClass _MyApp = null;
        /// <summary>
        /// Creates the Word application wrapper on first access. Handlers that call Quit also set
        /// _MyApp to null so that the next access here builds a new instance instead of reusing a
        /// quit one.
        /// </summary>
        public LBApplicationClass MyApp
        {
            get
            {
                if (_MyApp == null)
                    _MyApp = new LBWordLibrary.LBApplicationClass();
                return _MyApp;
            }
        }
        //============ end MyApp ==================
        #endregion

        #region MyInfo

        private frmInfo _MyInfo = null;
        /// <summary>
        /// Creates the info window on first use and hooks its FormClosed event, so after the user
        /// closes it the next access builds a new window rather than touching the closed one.
        /// </summary>
        public frmInfo MyInfo
        {
            get
            {
                if (_MyInfo == null)
                {
                    _MyInfo = new frmInfo(this);
                    _MyInfo.FormClosed += new FormClosedEventHandler(_MyInfo_FormClosed);
                }
                return _MyInfo;
            }
        }
        private void _MyInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            _MyInfo = null;
        }
        /// <summary>
        /// Formats with String.Format before passing the text on; a call with only one string binds
        /// to the overload below instead, so braces in that text, such as serialized XML, are not
        /// treated as placeholders.
        /// </summary>
        public void AddInfo(string info, params object[] objs)
        {
            MyInfo.AddInfo(String.Format(info, objs));
        }

        public void AddInfo(string info)
        {
            MyInfo.AddInfo(info);
        }

        public void ClearInfo()
        {
            MyInfo.Clear();
        }

        #endregion

        #region Private Vars

        /// <summary>
        /// Paths returned by CreatePDF, kept until RemovePDFFiles deletes them; an entry is dropped
        /// only after its file is deleted.
        /// </summary>
        private List<string> _PDFFiles = new List<string>();
        /// <summary>
        /// Item ID that WalkSteps watches for, logging "Found TestID" when an item with this ID is
        /// visited.
        /// </summary>
        private int testID = 442;

        #endregion

        #region Control Methods
        //============ Control Methods =================
        public frmAnalyze()
        {
            InitializeComponent();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        //=========== end Control Methods ===============
        #endregion

        #region testing
        #endregion
        #region Form Methods
        //============  Form Methods  =======================
        private Process[] WordProcesses
        {
            get
            {
                // Lists every running process whose name is WINWORD, the Word executable; a new
                // array is fetched on each read.
                return System.Diagnostics.Process.GetProcessesByName("WINWORD");
            }
        }

        /// <summary>
        /// Runs once when the form opens: offers to stop running Word processes, binds the document
        /// version list (whose selection fills the procedure list), tags each PDF Method item with
        /// its enum value for toPDFMethodToggle_Click, and loads the print settings if the file
        /// exists.
        /// </summary>
        private void frmPrintMsWord_Load(object sender, EventArgs e)
        {
            CleanupMSWordProcesses();
            lbDocVersion.DataSource = VE_CSLA.DocVersionInfoList.Get();
            toPDFToolStripMenuItem.Tag = PDFMethod.ToPDF;
            toPDF2003BGToolStripMenuItem.Tag = PDFMethod.ToPDF2003BG;
            toPDF2003FGToolStripMenuItem.Tag = PDFMethod.ToPDF2003FG;
            toPDF2007ToolStripMenuItem.Tag = PDFMethod.toPDF2007;

            // A relative name, so the file is looked for in the current working directory, the
            // same place BuldXML writes it.
            FileInfo xmlFile = new FileInfo("Proms2010Print.xml");
            if (xmlFile.Exists)
                _MyProms2010Print = SvgSerializer<Proms2010Print>.ReadFile(xmlFile.FullName);
        }

        /// <summary>
        /// When Word is already running, reports how many copies and asks the user; only a Yes
        /// answer kills them and clears the info text, and a No leaves them running.
        /// </summary>
        private void CleanupMSWordProcesses()
        {
            Process[] wordProcesses = WordProcesses;
            if (wordProcesses.Length > 0)
            {
                AddInfo("{0} copies of MS Word are running", wordProcesses.Length);
                if (MessageBox.Show("MS Word is Running and must be stopped", "MS Word is Running", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    TerminateProcesses(wordProcesses);
                    ClearInfo();
                }
            }
        }

        private void TerminateProcesses(Process[] wordProcesses)
        {
            // Kills each process outright; unsaved work in those Word instances is lost.
            foreach (Process process in wordProcesses)
                process.Kill();
        }

        #endregion

        #region Reusable Functions

        /// <summary>
        /// Current selection of the document version list cast to DocVersionInfo; null when nothing
        /// is selected or the item is another type.
        /// </summary>
        public VE_CSLA.DocVersionInfo MyDocVersion
        {
            get { return lbDocVersion.SelectedValue as VE_CSLA.DocVersionInfo; }
        }

        public VE_CSLA.ProcedureInfo MyProcedure
        {
            get { return lbProcedure.SelectedValue as VE_CSLA.ProcedureInfo; }
        }
        public VE_CSLA.SectionInfo MySection
        {
            get { return lbSections.SelectedValue as VE_CSLA.SectionInfo; }
        }
        /// <summary>
        /// First link of the cascade: a new document version replaces the procedure list, whose own
        /// change event then refills the sections.
        /// </summary>
        private void lbDocVersion_SelectedValueChanged(object sender, EventArgs e)
        {
            lbProcedure.DataSource = MyDocVersion.Procedures;
        }
        private void lbProcedure_SelectedValueChanged(object sender, EventArgs e)
        {
            lbSections.DataSource = MyProcedure.Sections;
            // Enables the five procedure-level Sections menu items only when the selected
            // procedure has a section list; DetermineLength and PromsPrinter are not toggled here.
            countToolStripMenuItem.Enabled = listSectionsToolStripMenuItem.Enabled = convertToPDFToolStripMenuItem.Enabled = countROsToolStripMenuItem.Enabled = convertToPDFwithROsToolStripMenuItem.Enabled = MyProcedure.Sections == null ? false : true;
        }

        private void countToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSectionCounts(MyProcedure);
        }

        /// <summary>
        /// A section counts as a Word section when its content has at least one entry, and as a
        /// library document when that entry's document also has a non-empty LibTitle. For example,
        /// four sections where three have entries and one of those has a LibTitle reports 3 Word
        /// sections and 1 library document.
        /// </summary>
        private void ShowSectionCounts(VE_CSLA.ProcedureInfo procInfo)
        {
            int sectionCount = 0;
            int libDocCount = 0;
            foreach (VE_CSLA.SectionInfo sect in procInfo.Sections)
                if (sect.MyContent.ContentEntryCount > 0)
                {
                    sectionCount++; // word section
                    if (sect.MyContent.MyEntry.MyDocument.LibTitle!="")
                        libDocCount++; // library document
                }
            AddInfo("Procedure {0} contains {1} MS Word Sections, and {2} Library Documents.", procInfo.DisplayNumber, sectionCount, libDocCount);
        }

        private void listSectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListSections(MyProcedure);
        }
        /// <summary>
        /// Writes a header, one line per Word section (content entry count above zero), and a
        /// closing total for the procedure.
        /// </summary>
        private void ListSections(VE_CSLA.ProcedureInfo procInfo)
        {
            int sectionCount = 0;
            AddInfo("Procedure {0}:", procInfo.DisplayNumber);
            foreach (VE_CSLA.SectionInfo sect in procInfo.Sections)
                if (sect.MyContent.ContentEntryCount > 0)
                {
                    sectionCount++;
                    AddInfo("\t section {0} - {1}", sect.DisplayNumber, sect.DisplayText);
                }
            AddInfo("Procedure {0} contains {1} MS Word Sections.", procInfo.DisplayNumber, sectionCount);
        }

        /// <summary>
        /// Opens each Word section of the selected procedure in Word and saves it as a PDF under
        /// C:\Temp, closing the document after each one. Files are numbered in order of output so
        /// they sort that way: the third Word section numbered "5.1" becomes "03 5.1.pdf", and a
        /// section with an empty number uses its text instead.
        /// </summary>
        private void convertToPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddInfo("Procedure {0}:", MyProcedure.DisplayNumber);
            int sectionCount = 0;
            foreach (VE_CSLA.SectionInfo sect in MyProcedure.Sections)
                if (sect.MyContent.ContentEntryCount > 0)
                {
                    AddInfo("\t section {0} - {1}", sect.DisplayNumber, sect.DisplayText);

                    // DSOFile wraps the stored document and supplies the path Word opens; the
                    // document is closed inside the using block, before the wrapper is disposed.
                    using (VE_CSLA.DSOFile dsoFile = new VE_CSLA.DSOFile(sect.MyContent.MyEntry.MyDocument))
                    {
                        this.MyApp.Documents.Open(dsoFile.FullName);
                        string fileName = String.Format("{0:00} ", ++sectionCount) + (sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber);
                        CreatePDF(fileName, true);
                        // Closes the active document, which is the one just opened, so Word holds
                        // one section at a time.
                        this.MyApp.ActiveDocument.Close();
                    }
                }
        }

        /// <summary>
        /// Saves Word's active document as C:\Temp\&lt;fileName&gt;.pdf using the method chosen in
        /// the PDF Method menu, and records the returned path in _PDFFiles for later deletion. The
        /// caller must have opened the document first, and the value the wrapper returns is what is
        /// recorded and passed back.
        /// </summary>
        private string CreatePDF(string fileName, bool openPdf)
        {
            string retVal = null;
            switch (MyPDFMethod)
            {
                case PDFMethod.ToPDF:
                    retVal = this.MyApp.CreatePDF("C:\\Temp\\" + fileName + ".pdf", openPdf);
                    break;
                case PDFMethod.ToPDF2003BG:
                    retVal = this.MyApp.CreatePDF2003BG("C:\\Temp\\" + fileName + ".pdf", openPdf);
                    break;
                case PDFMethod.ToPDF2003FG:
                    retVal = this.MyApp.CreatePDF2003FG("C:\\Temp\\" + fileName + ".pdf", openPdf);
                    break;
                case PDFMethod.toPDF2007:
                    retVal = this.MyApp.CreatePDF2007("C:\\Temp\\" + fileName + ".pdf", openPdf);
                    break;
            }
            _PDFFiles.Add(retVal);
            return retVal;
        }

        private void countROsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddInfo("Procedure {0}:", MyProcedure.DisplayNumber);
            int sectionCount = 0;
            foreach (VE_CSLA.SectionInfo sect in MyProcedure.Sections)
                if (sect.MyContent.ContentEntryCount > 0)
                {
                    AddInfo("\t section {0} - {1} - {2} ROs", sect.DisplayNumber, sect.DisplayText, ROCount(sect));
                }
        }

        /// <summary>
        /// Counts RO tags in the section's ASCII text as runs that start with '&lt;' and end at the
        /// next '&gt;'; for example "&lt;A-B&gt; and &lt;C-D&gt;" gives 2.
        /// </summary>
        private int ROCount(VE_CSLA.SectionInfo sect)
        {
            string docAscii = sect.MyContent.MyEntry.MyDocument.DocAscii;
            MatchCollection matches = Regex.Matches(docAscii, @"\<[^>]*\>");
            return matches.Count;
        }

        /// <summary>
        /// Single-section version of the procedure conversion: no number prefix is added to the
        /// file name, and the PDF is opened after saving.
        /// </summary>
        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (VE_CSLA.DSOFile dsoFile = new VE_CSLA.DSOFile(MySection.MyContent.MyEntry.MyDocument))
            {
                this.MyApp.Documents.Open(dsoFile.FullName);
                string fileName = MySection.DisplayNumber == "" ? MySection.DisplayText : MySection.DisplayNumber;
                CreatePDF(fileName, true);
                this.MyApp.ActiveDocument.Close();
            }
        }

        private void listROsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListROs(MySection);
        }

        /// <summary>
        /// Logs the procedure number, the section number or text, the tag count, and then each tag
        /// found by the same pattern as ROCount. Assumes the section's parent is a ProcedureInfo.
        /// </summary>
        private void ListROs(VE_CSLA.SectionInfo sect)
        {
            string docAscii = sect.MyContent.MyEntry.MyDocument.DocAscii;
            VE_CSLA.ProcedureInfo popup = sect.ActiveParent as VE_CSLA.ProcedureInfo;
            MatchCollection matches = Regex.Matches(docAscii, @"\<[^>]*\>");
            AddInfo("{0}:{1} contains {2} ROs", popup.DisplayNumber, sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber, matches.Count);
            foreach (Match match in matches)
                AddInfo("RO - '{0}'", match.Value);
        }

        private void findROsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToPDFReplaceROs(MySection, true);
        }

        /// <summary>
        /// Opens a Word section, sets its page margins from the plant format's document style,
        /// replaces every RO tag in it with its value, image or plot, colours the text red with
        /// exact 12-point spacing, and saves it to PDF. Returns the PDF path, or null with a
        /// warning when the document version has no RO association. Word is quit and _MyApp cleared
        /// at the end, so each call starts with a new Word instance.
        /// </summary>
        string ToPDFReplaceROs(VE_CSLA.SectionInfo sect, bool openPdf)
        {
            // Keeps the remainder after dividing by 10000 to index the document style list; a
            // content type of 10002 selects style 2.
            int igType = sect.MyContent.Type.Value % 10000;
            const int image = 8;
            VE_CSLA.DocStyle igDocStyle = sect.ActiveFormat.PlantFormat.DocStyles.DocStyleList[igType];
            VE_CSLA.PageStyle igPageStyle = igDocStyle.pagestyle; // pagestyle for type of WordItem we are processing

            VE_CSLA.ProcedureInfo popup = sect.ActiveParent as VE_CSLA.ProcedureInfo;
            VE_CSLA.DocVersionInfo dvi = popup.ActiveParent as VE_CSLA.DocVersionInfo;
            if (dvi.DocVersionAssociationCount == 0)
            {
                MessageBox.Show("No RO data associations!", "No RO data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // Only the first association's RO data is used for the lookup.
            VE_CSLA.ROFstInfo fst = dvi.DocVersionAssociations[0].MyROFst;
            VE_CSLA.ROFSTLookup lookup = fst.ROFSTLookup;
            // Both prefixes are passed to every lookup below, setpoint prefix before graphics
            // prefix.
            string graphicsPrefix = dvi.DocVersionConfig.RODefaults_graphicsprefix;
            string setpointPrefix = dvi.DocVersionConfig.RODefaults_setpointprefix;

            using (VE_CSLA.DSOFile dsoFile = new VE_CSLA.DSOFile(sect.MyContent.MyEntry.MyDocument))
            {
                LBDocumentClass document = this.MyApp.Documents.Open(dsoFile.FullName);
                float topMargin = igDocStyle.Layout.TopRow.Value;
                float leftMargin = igDocStyle.Layout.LeftMargin.Value;
                float pageLength = igDocStyle.Layout.PageLength.Value;
                float pageWidth = igDocStyle.Layout.PageWidth.Value;
                float topMarginOld = document.PageSetup.TopMargin;
                float leftMarginOld = document.PageSetup.LeftMargin;
                float bottomMarginOld = document.PageSetup.BottomMargin;
                float rightMarginOld = document.PageSetup.RightMargin;
                float pageHeight = document.PageSetup.PageHeight;
                float pageWidthOld = document.PageSetup.PageWidth;
                // The space left to the right of the style's page width. For example, a 612-point
                // Word page with a 72-point left margin and 468-point width leaves 612 - (468 +
                // 72) = 72; a negative result is clamped to zero.
                float rightMargin = pageWidthOld - (pageWidth + leftMargin);
                if (rightMargin < 0) rightMargin = 0;
                float bottomMargin = bottomMarginOld - topMargin;
                document.PageSetup.BottomMargin = 0;
                document.PageSetup.RightMargin = rightMargin;
                document.PageSetup.LeftMargin = leftMargin;
                document.PageSetup.TopMargin = topMargin;

                // Each pass finds the next tag, replaces it, and searches again; the loop ends
                // only when Word finds no more tags, so a replacement must not itself match the
                // tag pattern.
                LBSelection sel = this.FindRO();
                while (sel != null)
                {
                    // The tag text is passed exactly as Word selected it, spaces included.
                    string roValue = lookup.GetROValueByAccPagID(sel.Text,setpointPrefix,graphicsPrefix);
                    int? roType = lookup.GetROTypeByAccPagID(sel.Text,setpointPrefix,graphicsPrefix);
                    // A value whose type is not found falls through to the text branch.
                    if (roType == image)
                    {
                        bool done = false;
                        // The image value is split on newlines: part 0 is the file name looked up
                        // in the RO data, part 2 the row count and part 3 the width count, both
                        // parsed as hexadecimal.
                        string[] parts = roValue.Split("\n".ToCharArray());
                        VE_CSLA.ROImageInfo imageInfo = VE_CSLA.ROImageInfo.GetByROFstID_FileName(fst.ROFstID, parts[0]);
                        if (imageInfo != null)
                        {
                            VE_CSLA.ROImageFile roImageFile = new VE_CSLA.ROImageFile(imageInfo);
                            // Integer multiply first, then a float divide: a width count of "0C"
                            // (12) gives 72 * 12 / 12 = 72, and "3C" (60) gives 360.
                            float imageWidth = 72 * int.Parse(parts[3], System.Globalization.NumberStyles.AllowHexSpecifier) / 12f;
                            int rows = int.Parse(parts[2], System.Globalization.NumberStyles.AllowHexSpecifier);
                            // A row count of "0C" (12) gives 72 * 12 / 6 = 144.
                            float imageHeight = 72 * rows / 6f;

                            // Clearing the tag text first makes the position read below that of
                            // the insertion point where the tag stood.
                            sel.Text = "";
                            float left = (float)sel.get_Information(LBWdInformation.wdHorizontalPositionRelativeToPage);
                            float top = (float)sel.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage);
                            LBRange paragraph = sel.Paragraphs.First.Range;
                            float h = (float)paragraph.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage);
                            // The vertical offset is taken relative to the start of the paragraph
                            // holding the selection, because the picture is anchored to that
                            // range; a selection at 200 in a paragraph starting at 180 places the
                            // picture 20 below the anchor.
                            LBShape shape = document.Shapes.AddPicture(roImageFile.MyFile.FullName, left, top - h, sel.Range);

                            shape.Width = imageWidth;
                            shape.Height = imageHeight;
                            done = true;
                        }
                        // Reached when the file name has no image record; the tag is replaced by a
                        // message naming the missing file.
                        if (!done)
                            sel.Text = string.Format("Bad Image Link (Missing Image File:{0})", parts[0]);
                    }
                    else if (roType == 4) // Plot
                    {
                        roValue = roValue.Replace("`", "°"); // replace ` with deg symbol

                        sel.Text = "";
                        // Every plot is written to this same file, which each later plot
                        // overwrites.
                        string pngFile = "C:\\Temp\\XYPlot1.png";
                        // Renders the plot at 600 and returns its drawn bounds scaled back to
                        // screen units, used below for offset and width.
                        RectangleF bounds = CreatePlot(pngFile, roValue, 600);
                        float left = (float)sel.get_Information(LBWdInformation.wdHorizontalPositionRelativeToPage);
                        float top = (float)sel.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage);
                        LBRange paragraph = sel.Paragraphs.First.Range;
                        float h = (float)paragraph.get_Information(LBWdInformation.wdVerticalPositionRelativeToPage);

                        // Offsets typed in the x and y boxes, parsed on each plot; text that is
                        // not a number throws here. With left 100, x box -29.3 and bounds X 5, the
                        // picture goes at 75.7.
                        float adjX = float.Parse(tbAdjustX.Text);
                        float adjY = float.Parse(tbAdjustY.Text);

                        LBShape shape = document.Shapes.AddPicture(pngFile, left + adjX + bounds.X, adjY + top - h + bounds.Y, sel.Range);

                        // With the aspect ratio locked, setting only the width also scales the
                        // height.
                        shape.LockAspectRatio = LBMsoTriState.msoTrue;
                        shape.Width = bounds.Width;
                        // This moves the selection to the whole document and makes all its text
                        // red, so the next search starts from there and wraps around.
                        sel.WholeStory();
                        sel.Range.Font.Color = LBWdColor.wdColorRed;
                    }
                    else
                    {
                        // A null value means the lookup found nothing; InsertROValue then writes
                        // "RO Not Found".
                        if (roValue != null)
                            roValue = roValue.Replace("`", "°"); // replace ` with deg symbol
                        AddInfo("\tRO Found {0} = '{1}'", sel.Text, roValue);
                        InsertROValue(sel, roValue, sect.ActiveFormat.PlantFormat.FormatData.ROData.UpRoIfPrevUpper);
                    }
                    sel = this.FindRO(); // find in updated document may have more than one RO in it
                }
                // After the loop the selection is reset to the whole story so the colour and exact
                // 12-point line spacing apply to every paragraph before the PDF is made.
                sel = MyApp.Selection;
                sel.WholeStory();
                sel.Range.Font.Color = LBWdColor.wdColorRed;
                sel.ParagraphFormat.LineSpacingRule = LBWdLineSpacing.wdLineSpaceExactly;
                sel.ParagraphFormat.LineSpacing = 12f;

                string fileName = sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber;
                fileName = CreatePDF(fileName, openPdf);
                this.MyApp.ActiveDocument.Close();
                this.MyApp.Quit();
                _MyApp = null;
                return fileName;
            }
        }

        /// <summary>
        /// Draws an RO plot into a temporary metafile scaled up by resolution over the screen DPI,
        /// saves that metafile as a PNG at pngFile, deletes the metafile, and returns the drawing's
        /// bounds converted back to screen units. At 96 DPI and a resolution of 600 the scale is
        /// 6.25, so bounds 3000 wide come back as 3000 * 96 / 600 = 480.
        /// </summary>
        private RectangleF CreatePlot(string pngFile, string xyPlot, float resolution)
        {
            RectangleF bounds = new RectangleF(0, 0, 0, 0);

            // The form's device context sets the reference resolution for the new metafile; the
            // metafile file sits beside the PNG with an .emf extension.
            Graphics graphics = this.CreateGraphics();
            string emfFile = pngFile.Replace(".png", ".emf"); 
            Metafile emf = new Metafile(emfFile, graphics.GetHdc());
            graphics.Dispose();
            graphics = Graphics.FromImage(emf);
            float dpi = graphics.DpiX;
            graphics.ScaleTransform(resolution / graphics.DpiX, resolution / graphics.DpiY);
            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.Clear(Color.Transparent);
            // A static setting, so red stays in effect for every plot drawn afterwards.
            XYPlots.XYPlot.BlackColor = System.Drawing.Color.Red;
            XYPlots.XYPlot plot2 = new XYPlots.XYPlot(xyPlot);
            // Zero margins keep the drawing's top left at its own origin, so the bounds below
            // measure where the plot actually starts.
            plot2.SetMargins(0, 0, 0, 0); // finds top of png
            plot2.Process(new VG.VGOut_Graphics(graphics));
            graphics.Dispose();
            GraphicsUnit unit = GraphicsUnit.World;
            // Bounds of everything drawn, in the scaled-up units of the metafile, which the next
            // four lines divide back down.
            bounds = emf.GetBounds(ref unit);
            bounds.Width *= dpi / resolution;
            bounds.Height *= dpi / resolution;
            bounds.X *= dpi / resolution; // This gives adjustment from orig image that matches adjustment in png file.
            bounds.Y *= dpi / resolution;
            AddInfo("{0},{1},{2},{3},{4},{5}",plot2.Width,plot2.Height,bounds.Width,bounds.Height,bounds.X,bounds.Y);

            emf.Save(pngFile, ImageFormat.Png); //Saving it as a png
            emf.Dispose();
            FileInfo fi = new FileInfo(emfFile);
            fi.Delete();
            return bounds;
        }

        private static void InsertROValue(LBSelection sel, string roValue, bool upRoIfPrevUpper)
        {
            if (roValue==null)
            {
                sel.Text = "RO Not Found";
                sel.Font.Color = LBWdColor.wdColorRed;
            }
            else
            {
                if (upRoIfPrevUpper && sel.LastWasUpper)
                    roValue = roValue.ToUpper();
                string currVal = Jaldalin.Controls.Library.DisplayRO.ConvertFortranFormatToScienctificNotation(roValue);
                Match match = Regex.Match(currVal, @"(.*?)\\(up3|dn3) (.*?)\\(up0|dn0) ");
                if (match.Success)
                {
                    sel.Font.Color = LBWdColor.wdColorRed;
                    while (match.Success)
                    {
                        sel.TypeText(match.Groups[1].Value);
                        // Word font position in points: up3 raises the run by 2, dn3 lowers it by
                        // 2, and it returns to 0 after the run.
                        sel.Font.Position = (match.Groups[2].Value == "up3" ? 2 : -2);
                        sel.TypeText(match.Groups[3].Value);
                        sel.Font.Position = 0;
                        // Drops the matched text so the next match starts with the remainder; any
                        // leftover text without markers is typed after the loop.
                        currVal = currVal.Substring(match.Length);
                        match = Regex.Match(currVal, @"(.*?)\\(up3|dn3) (.*?)\\(up0|dn0) ");
                    }
                    if (currVal != "")
                        sel.TypeText(currVal);
                    sel.Font.Color = LBWdColor.wdColorAutomatic;
                }
                else
                {
                    sel.Text = roValue;
                    sel.Font.Color = LBWdColor.wdColorRed;
                }
            }
        }

        /// <summary>
        /// Searches the document with Word wildcards for a '&lt;', one or more characters, a
        /// hyphen, one or more characters and a '&gt;'. A successful Execute moves Word's selection
        /// onto the match, which is returned; null means no match remains. Wrapping makes the
        /// search cover the whole document from any start point.
        /// </summary>
        private LBSelection FindRO()
        {
            LBSelection sel = this.MyApp.Selection;
            LBFind find = sel.Find;
            find.ClearFormatting();
            find.Text = @"[<](?@)-(?@)[>]";
            find.Wrap = LBWdFindWrap.wdFindContinue;
            find.MatchCase = false;
            find.MatchWholeWord = false;
            find.MatchWildcards = true;
            find.MatchSoundsLike = false;
            find.MatchAllWordForms = false;
            if (find.Execute())
                return sel;
            else
                return null;
        }

        /// <summary>
        /// Quits Word, closes open PDFs through the wrapper, and then deletes the recorded PDF
        /// files. Reading MyApp creates the application when none exists, so _MyApp is set by the
        /// time Quit is called on it.
        /// </summary>
        private void frmPrintMsWord_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MyApp != null)
                _MyApp.Quit();
            LBApplicationClass.ClosePDFs();
            RemovePDFFiles();
        }

        /// <summary>
        /// Converts each Word section of the selected procedure with its RO tags replaced, opening
        /// each PDF, then logs the section's tag count taken from the stored ASCII text.
        /// </summary>
        private void convertToPDFwithROsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddInfo("Procedure {0}:", MyProcedure.DisplayNumber);
            int sectionCount = 0;
            if (MyProcedure.Sections == null)
            {
                AddInfo("  No Sections", MyProcedure.DisplayNumber);
                MessageBox.Show("No Sections");
            }
            else
            {
                foreach (VE_CSLA.SectionInfo sect in MyProcedure.Sections)
                    if (sect.MyContent.ContentEntryCount > 0)
                    {
                        ToPDFReplaceROs(sect, true);
                        AddInfo("\t section {0} - {1} - {2} ROs", sect.DisplayNumber, sect.DisplayText, ROCount(sect));
                    }
            }
        }

        private void closeAcrobatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LBApplicationClass.ClosePDFs();
        }

        private void removePDFsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemovePDFFiles();
        }

        /// <summary>
        /// Deletes every PDF recorded by CreatePDF. A file that fails to delete stays in the
        /// list, so a later call retries it.
        /// </summary>
        private void RemovePDFFiles()
        {
            // Lets pending window messages run before deletion starts.
            Application.DoEvents();
            // Iterates a copy so entries can be removed from the list inside the loop.
            foreach (string pdfFile in _PDFFiles.ToArray())
            {
                FileInfo fileInfo = new FileInfo(pdfFile);
                try
                {
                    fileInfo.Delete();
                    _PDFFiles.Remove(pdfFile);
                }
                catch (Exception ex)
                {
                    // The failure is logged with a timestamp and the path stays listed for a later
                    // call.
                    AddInfo("RemovePDFFiles Error==={0:s.ffff}==========>{1} - {2}", DateTime.Now, ex.GetType().Name, ex.Message);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Shared by all four PDF Method items; the Tag set in the load handler holds the method,
        /// and the MyPDFMethod setter moves the check mark.
        /// </summary>
        private void toPDFMethodToggle_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            this.MyPDFMethod = (PDFMethod)menuItem.Tag;
        }


        private void rOTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tallies RO types for every section of the procedure whose content has exactly one entry,
        /// showing the position in the status bar as it goes.
        /// </summary>
        private void FindROTypes(VE_CSLA.ProcedureInfo proc, Dictionary<int, int> roTypes, VE_CSLA.ROFSTLookup lookup, string igPrefix,string spPrefix)
        {
            foreach (VE_CSLA.SectionInfo sect in proc.Sections)
                if (sect.MyContent.ContentEntryCount == 1)
                {
                    MyStatus = string.Format("{0}:{1}", proc.DisplayNumber, sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber);
                    FindROTypes(proc, sect, roTypes, lookup, igPrefix, spPrefix);
                }
        }

        /// <summary>
        /// For each tag in the section's ASCII text, with spaces removed, adds one to its type's
        /// count. The first time a type appears its tag and value are logged, and every later image
        /// tag (type 8) is logged with its value lines joined by ','. A tag with no type is logged
        /// as found. Callers pass the graphics prefix as igPrefix, and the lookup receives setpoint
        /// prefix before graphics prefix.
        /// </summary>
        private void FindROTypes(VE_CSLA.ProcedureInfo proc, VE_CSLA.SectionInfo sect, Dictionary<int, int> roTypes, VE_CSLA.ROFSTLookup lookup, string igPrefix, string spPrefix)
        {
            //======================  find & replace graphics
            string docAscii = sect.MyContent.MyEntry.MyDocument.DocAscii;
            MatchCollection matches = Regex.Matches(docAscii, @"\<[^>]*\>");
            foreach (Match match in matches)
            {
                int? type = lookup.GetROTypeByAccPagID(match.Value.Replace(" ", ""), spPrefix, igPrefix);
                if (type.HasValue)
                {
                    if (roTypes.ContainsKey(type.Value))
                    {
                        roTypes[type.Value]++;
                        if (type==8) // image
                        {
                            AddInfo("{0}:{1}", proc.DisplayNumber, sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber);
                            AddInfo("{0} Type '{1}' '{2}'\r\n", match.Value.Replace(" ", ""), type, lookup.GetROValueByAccPagID(match.Value.Replace(" ", ""), spPrefix, igPrefix).Replace("\n", "','"));
                        }
                    }
                    else
                    {
                        roTypes.Add(type.Value, 1);
                        AddInfo("{0}:{1}", proc.DisplayNumber, sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber);
                        AddInfo("{0} Type {1} \r\nValue '{2}'\r\n", match.Value.Replace(" ", ""), type, lookup.GetROValueByAccPagID(match.Value.Replace(" ", ""), spPrefix, igPrefix));
                    }

                }
                else
                    AddInfo("{0}:{1} - {2}", proc.DisplayNumber, sect.DisplayNumber == "" ? sect.DisplayText : sect.DisplayNumber, match.Value);
            }
        }

        /// <summary>
        /// Writes one line of C# source per plot RO (type 4): the app ID and the plot text escaped
        /// by ToCode, with "No Plot" when the value is null.
        /// </summary>
        private void getAllPlotsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MyDocVersion.DocVersionAssociationCount == 0)
            {
                MessageBox.Show("No RO data associations!", "No RO data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VE_CSLA.ROFstInfo fst = MyDocVersion.DocVersionAssociations[0].MyROFst;
            VE_CSLA.ROFSTLookup lookup = fst.ROFSTLookup;

            List<VE_CSLA.ROFSTLookup.rochild> children = lookup.GetRoChildrenByType(4);
            foreach (VE_CSLA.ROFSTLookup.rochild child in children)
                AddInfo("plots.Add(\"{0}\",\"{1}\");", child.appid, ToCode(child.value??"No Plot")); // plot id , plot string
        }

        /// <summary>
        /// Escapes double quotes and turns each CRLF into an escaped newline that closes the string
        /// literal and continues it on the next line; a\r\nb becomes a\r\n" + then a tab and "b.
        /// </summary>
        private string ToCode(string text)
        {
            string newText = text.Replace("\"", "\\\"");
            newText = newText.Replace("\r\n", "\\r\\n\" +\r\n\t\"");
            return newText;
        }

        /// <summary>
        /// Writes a C# source line for each type 1 value that looks like an exponent number: a
        /// digit or dot, then E, then a sign or digit, so "1.5E-3" matches and "ABE" does not.
        /// </summary>
        private void getAllFortranNumbersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MyDocVersion.DocVersionAssociationCount == 0)
            {
                MessageBox.Show("No RO data associations!", "No RO data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VE_CSLA.ROFstInfo fst = MyDocVersion.DocVersionAssociations[0].MyROFst;
            VE_CSLA.ROFSTLookup lookup = fst.ROFSTLookup;
            List<VE_CSLA.ROFSTLookup.rochild> children = lookup.GetRoChildrenByType(1);
            foreach (VE_CSLA.ROFSTLookup.rochild child in children)
                if (Regex.IsMatch(child.value,@".*[0-9.]E[-+0-9].*")) 
                    AddInfo("_Numbers.Add(new FortranNumber(\"{0}\"));", child.value); // plot string
        }

        /// <summary>
        /// Writes a line per image RO (type 8) pairing its RO ID with its app ID, in the same
        /// plots.Add form as GetAllPlots.
        /// </summary>
        private void getAllImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MyDocVersion.DocVersionAssociationCount == 0)
            {
                MessageBox.Show("No RO data associations!", "No RO data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VE_CSLA.ROFstInfo fst = MyDocVersion.DocVersionAssociations[0].MyROFst;
            VE_CSLA.ROFSTLookup lookup = fst.ROFSTLookup;

            List<VE_CSLA.ROFSTLookup.rochild> children = lookup.GetRoChildrenByType(8);
            foreach (VE_CSLA.ROFSTLookup.rochild child in children)
                AddInfo("plots.Add(\"{0}\",\"{1}\");", child.roid, child.appid); // image id, accpag id
        }

        /// <summary>
        /// Logs the measured length of the selected section under its content number, or its text
        /// when the number is null, then quits Word and clears _MyApp.
        /// </summary>
        private void determineLengthToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AddInfo("Length of {0} = {1}", MySection.MyContent.Number ?? MySection.MyContent.Text, DetermineLength(MySection));

            MyApp.Quit();
            _MyApp = null;
        }

        /// <summary>
        /// Opens the section in Word, reads the wrapper's Length for the document and closes it;
        /// Word itself stays running for the caller to quit.
        /// </summary>
        private float DetermineLength(VE_CSLA.SectionInfo sect)
        {
            float len = 0;
            using (VE_CSLA.DSOFile file = new VE_CSLA.DSOFile(sect.MyContent.MyEntry.MyDocument))
            {
                LBDocumentClass doc = MyApp.Documents.Open(file.FullName);
                len = doc.Length;
                doc.Close();
            }
            return len;
        }

        /// <summary>
        /// Logs each Word section's length, which the format shows as pages with two decimals, and
        /// quits Word once after the whole list rather than per section.
        /// </summary>
        private void determineLengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddInfo("{0}:", MyProcedure.DisplayNumber);
            int sectionCount = 0;
            if (MyProcedure.Sections == null)
            {
                AddInfo("  No Sections", MyProcedure.DisplayNumber);
            }
            else
            {
                foreach (VE_CSLA.SectionInfo sect in MyProcedure.Sections)
                    if (sect.MyContent.ContentEntryCount > 0)
                    {
                        AddInfo("\t{0:00.00} pages - {1} - {2} ", DetermineLength(sect), sect.DisplayNumber, sect.DisplayText);
                    }
                MyApp.Quit();
                _MyApp = null;
            }
        }

        /// <summary>
        /// Walks one item tree into the info window, showing progress in the info window's status.
        /// </summary>
        void WalkItems(VE_CSLA.ItemInfo itemInfo)
        {
            MyInfo.MyStatus = string.Format("Processing {0}", ShortPath(itemInfo));

            WalkSteps(itemInfo);

            MyInfo.MyStatus = string.Format("Ready - Output copied to clipboard");
        }

        /// <summary>
        /// Depth-first walk: cautions and notes come before the item's own line, then RNOs, tables,
        /// procedures, sections and steps follow. Each item writes its ID and the short paths of
        /// itself and its next and previous search items.
        /// </summary>
        private void WalkSteps(VE_CSLA.ItemInfo itemInfo)
        {
            if (itemInfo.ItemID == testID)
                AddInfo("Found TestID");
            WalkSteps(itemInfo.Cautions);
            WalkSteps(itemInfo.Notes);
            MyInfo.AddInfoPartial("{0},'{1}','{2}','{3}'", itemInfo.ItemID, ShortPath(itemInfo), ShortPath(itemInfo.SearchNext), ShortPath(itemInfo.SearchPrev));
            WalkSteps(itemInfo.RNOs);
            WalkSteps(itemInfo.Tables);
            WalkSteps(itemInfo.Procedures);
            WalkSteps(itemInfo.Sections);
            WalkSteps(itemInfo.Steps);
        }

        /// <summary>
        /// A procedure gives its number, a section its number or, when that is empty, its text, and
        /// any other item its path with the leading section path removed; for an item whose path is
        /// the section path plus a suffix, the result is that suffix. Null gives an empty string.
        /// </summary>
        private string ShortPath(VE_CSLA.ItemInfo itemInfo)
        {
            if (itemInfo == null)
                return "";
            if (itemInfo.IsProcedure)
                return itemInfo.DisplayNumber;
            if (itemInfo.IsSection)
                return itemInfo.DisplayNumber != "" ? itemInfo.DisplayNumber : itemInfo.DisplayText;
            return itemInfo.Path.Substring(itemInfo.ActiveSection.Path.Length);
        }


        /// <summary>
        /// A null list, such as an item with no cautions, is skipped.
        /// </summary>
        private void WalkSteps(VE_CSLA.ItemInfoList itemInfoList)
        {
            if (itemInfoList!=null)
                foreach (VE_CSLA.ItemInfo itemInfo in itemInfoList)
                    WalkSteps(itemInfo);
        }

        /// <summary>
        /// Double-clicking a section runs the single-section PromsPrinter action.
        /// </summary>
        private void lbSections_DoubleClick(object sender, EventArgs e)
        {
            promsPrinterToolStripMenuItem1_Click(sender, e);
        }

        /// <summary>
        /// Logs each page item of the section's page style (row, column, font, justification and
        /// token) followed by the format's GenMac text; the style is chosen with the same
        /// remainder-of-10000 index as ToPDFReplaceROs.
        /// </summary>
        void AddPageTemplate(string msWordPdf, VE_CSLA.SectionInfo sect)
        {
            int igType = sect.MyContent.Type.Value % 10000;
            VE_CSLA.DocStyle igDocStyle = sect.ActiveFormat.PlantFormat.DocStyles.DocStyleList[igType];
            VE_CSLA.PageStyle igPageStyle = igDocStyle.pagestyle; // pagestyle for type of WordItem we are processing

            foreach (VE_CSLA.PageItem pageItem in igPageStyle.PageItems)
                AddInfo("{0},{1},'{2}','{3}','{4}'", pageItem.Row, pageItem.Col, pageItem.Font, pageItem.Justify, pageItem.Token);
            AddInfo("GenMac\r\n{0}", sect.ActiveFormat.GenMac);
        }

        /// <summary>
        /// Prints the selected procedure to C:\TEMP\32Bit marked DRAFT, using the revision and date
        /// stored for it in the print settings; nothing happens without loaded settings or an entry
        /// for the procedure.
        /// </summary>
        private void promsPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_MyProms2010Print == null)
            {
                MessageBox.Show("Print settings are not loaded");
                return;
            }
            Proms2010Procedure proms2010Procedure = _MyProms2010Print.GetProcedure(MyProcedure);
            if (proms2010Procedure == null)
            {
                MessageBox.Show("Procedure not found in print settings");
                return;
            }
            PromsPrinter promsPrinter = new PromsPrinter(MyProcedure, proms2010Procedure.Rev, proms2010Procedure.RevDate, "DRAFT");
            promsPrinter.Print(@"C:\TEMP\32Bit",_MyProms2010Print,null,this);
        }

        /// <summary>
        /// Prints the selected section the same way. Only a section whose content has exactly one
        /// entry is first turned into a PDF with RO values replaced, without opening it; any other
        /// section passes a null PDF path to the printer.
        /// </summary>
        private void promsPrinterToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (_MyProms2010Print == null)
            {
                MessageBox.Show("Print settings are not loaded");
                return;
            }
            Proms2010Procedure proms2010Procedure = _MyProms2010Print.GetProcedure(MySection.MyProcedure);
            if (proms2010Procedure == null)
            {
                MessageBox.Show("Procedure not found in print settings");
                return;
            }
            string pdfFile = null;
            if (MySection.MyContent.ContentEntryCount==1)
                pdfFile = ToPDFReplaceROs(MySection, false);
            PromsPrinter promsPrinter = new PromsPrinter(MySection, proms2010Procedure.Rev, proms2010Procedure.RevDate, "DRAFT");
            promsPrinter.Print(@"C:\TEMP\32Bit", _MyProms2010Print, pdfFile, this);
        }

        /// <summary>
        /// Builds print settings from the PDFs in C:\TEMP\16Bit: each file name without ".pdf" is
        /// matched to a procedure of the selected document version, and its page count is stored
        /// with it. Files with no matching procedure are skipped. The result is written to
        /// Proms2010Print.xml and shown as XML.
        /// </summary>
        private void buldXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Proms2010Print proms2010Print = new Proms2010Print();
            proms2010Print.PROMS16_Folder = @"C:\TEMP\16Bit";
            proms2010Print.Procedures = new Proms2010Procedures();
            DirectoryInfo p16dir = new DirectoryInfo(proms2010Print.PROMS16_Folder);

            FileInfo[] p16Files = p16dir.GetFiles("*.pdf");
            for (int i = 0; i < p16Files.Length; i++)
            {
                FileInfo p16File = p16Files[i];
                // Every ".pdf" in the name is removed, so "E-0.pdf" looks up procedure "E-0".
                VE_CSLA.ProcedureInfo procInfo = GetProcedure(p16File.Name.Replace(".pdf", ""));
                if (procInfo != null)
                {
                    Proms2010Procedure proms2010Procedure = new Proms2010Procedure(procInfo);
                    proms2010Procedure.PageCount = JaldalinPdf.PageCount(p16File.FullName);
                    proms2010Print.Procedures.Add(proms2010Procedure);
                }
            }
            ClearInfo();
            SvgSerializer<Proms2010Print>.WriteFile(proms2010Print,"Proms2010Print.xml");
            AddInfo(SvgSerializer<Proms2010Print>.StringSerialize(proms2010Print));
        }
        
        /// <summary>
        /// Returns the first procedure in the selected document version whose display number equals
        /// the given text exactly, or null when none does.
        /// </summary>
        private VE_CSLA.ProcedureInfo GetProcedure(string procNumber)
        {
            foreach (VE_CSLA.ProcedureInfo procInfo in MyDocVersion.Procedures)
                if (procInfo.DisplayNumber == procNumber)
                    return procInfo;
            return null;
        }

        /// <summary>
        /// Counts RO tag types across every procedure of the selected document version, using its
        /// first RO association, and lists each type with its count.
        /// </summary>
        private void typesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dictionary<int,int> roTypes = new Dictionary<int,int>();
            if (MyDocVersion.DocVersionAssociationCount == 0)
            {
                MessageBox.Show("No associated ROFST");
                return;
            }
            VE_CSLA.ROFstInfo fst = MyDocVersion.DocVersionAssociations[0].MyROFst;
            VE_CSLA.ROFSTLookup lookup = fst.ROFSTLookup;
            string graphicsPrefix = MyDocVersion.DocVersionConfig.RODefaults_graphicsprefix;
            string setpointPrefix = MyDocVersion.DocVersionConfig.RODefaults_setpointprefix;
            foreach (VE_CSLA.ProcedureInfo proc in MyDocVersion.Procedures)
                FindROTypes(proc, roTypes, lookup, graphicsPrefix, setpointPrefix);
            foreach (int i in roTypes.Keys)
                AddInfo("Type {0}, Count {1}", i, roTypes[i]);
        }

        /// <summary>
        /// Walks every procedure of the selected document version after clearing the info window,
        /// then copies the output to the clipboard; nothing is walked when no version is selected.
        /// </summary>
        private void walkStepsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MyInfo.MyStatus = string.Format("Processing");

            if (MyDocVersion != null)
            {
                MyInfo.Clear();
                foreach (VE_CSLA.ProcedureInfo proc in MyDocVersion.Procedures)
                    ProcedureWalkSteps(proc);
                MyInfo.CopyOutput();
                MyInfo.MyStatus = string.Format("Ready - Output copied to clipboard");
            }
        }

        /// <summary>
        /// Unlike the all-procedures walk, this does not clear the info window first, so output
        /// adds to what is already there.
        /// </summary>
        private void walkStepsToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ProcedureWalkSteps(MyProcedure);
            MyInfo.CopyOutput();
            MyInfo.MyStatus = string.Format("Ready - Output copied to clipboard");
        }

        private void walkStepsToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (MySection!=null)
                WalkItems(MySection);
        }

        /// <summary>
        /// A null procedure only sets the status with an empty number.
        /// </summary>
        private void ProcedureWalkSteps(VE_CSLA.ProcedureInfo procInfo)
        {
            MyInfo.MyStatus = string.Format("Processing {0}", procInfo != null ? procInfo.MyContent.Number : "");
            if (procInfo != null)
                WalkItems(procInfo);
        }

        /// <summary>
        /// Runs the section counts for every procedure in the selected document version.
        /// </summary>
        private void countToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            foreach (VE_CSLA.ProcedureInfo procInfo in MyDocVersion.Procedures)
                ShowSectionCounts(procInfo);
        }

        /// <summary>
        /// Lists the Word sections for every procedure in the selected document version.
        /// </summary>
        private void listSectionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            foreach (VE_CSLA.ProcedureInfo procInfo in MyDocVersion.Procedures)
                ListSections(procInfo);
        }

        #region TestRegion
        #endregion TestRegion
        #endregion
    }
}
