/*
 * Builds a PDF for each non-step section of an item's tree, imports every page into the printer's
 * PdfWriter, and caches the imported pages and their sizes. Both caches use keys of the form
 * ItemID.pageNumber, for example "123.2". LoadTree must run before GetPage or GetSize: it discards
 * the previous caches and walks the tree, recursing into the sub-sections of step sections and
 * converting other sections through PromsPrinter.BuildMSWordPDF. GetPage and GetSize then look
 * pages up by section and 1-based page number.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using System.Reflection;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    public class ReaderHelper
    {
        #region Properties

        private PromsPrinter _MyPromsPrinter;
        public PromsPrinter MyPromsPrinter
        {
            get { return _MyPromsPrinter; }
            set { _MyPromsPrinter = value; }
        }

        private SectionInfo _MySectionInfo = null;
        public SectionInfo MySectionInfo
        {
            get { return _MySectionInfo; }
            set
            {
                // Replaces the held section only when none is held yet or the new one has a
                // different ItemID; assigning the same item again keeps the existing instance.
                if (_MySectionInfo == null || value.ItemID != _MySectionInfo.ItemID)
                {
                    _MySectionInfo = value;
                }
            }
        }

        private string _MyPdfFile;
        public string MyPdfFile
        {
            get { return _MyPdfFile; }
            set { _MyPdfFile = value; }
        }

        private int _DocID;
        public int DocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }

        private PdfReader _MyReader;
        public PdfReader MyReader
        {
            get { return _MyReader; }
            set { _MyReader = value; }
        }
        #endregion

        /// <summary>
        /// Pages are imported through the printer's PdfWriter, so they can only be placed in
        /// content written by that same writer.
        /// </summary>
        Dictionary<string, PdfImportedPage> dicPage = new Dictionary<string, PdfImportedPage>();
        Dictionary<string, Rectangle> dicSize = new Dictionary<string, Rectangle>();
        public ReaderHelper(PromsPrinter pp)
        {
            MyPromsPrinter = pp;
        }

        public PdfImportedPage GetPage(SectionInfo sectInfo, int pageNumber)
        {
            string key = string.Format("{0}.{1}", sectInfo.ItemID, pageNumber);
            // Throws KeyNotFoundException when the page was not loaded, for example when the
            // section produced no PDF or the number exceeds its page count.
            return dicPage[key];
        }

        public Rectangle GetSize(SectionInfo sectInfo, int pageNumber)
        {
            string key = string.Format("{0}.{1}", sectInfo.ItemID, pageNumber);
            if (dicSize.ContainsKey(key))
                return dicSize[key];
            // An unknown page falls back to US Letter instead of failing.
            return PageSize.Letter;
        }

        public void LoadTree(ItemInfo ii)
        {
            // Fresh dictionaries mean pages from a previous tree are never returned, and loading
            // the same keys again does not throw on Add.
            dicPage = new Dictionary<string, PdfImportedPage>();
            dicSize = new Dictionary<string, Rectangle>();
            LoadSectionTree(ii);
        }

        private void LoadSectionTree(ItemInfo ii)
        {
            foreach (SectionInfo sectInfo in ii.Sections)
            {
                // Step sections get no PDF of their own; only their sub-sections are searched.
                if (sectInfo.IsStepSection)
                {
                    if (sectInfo.Sections != null)
                        LoadSectionTree(sectInfo);
                    continue;
                }
                // Build In memory Word Pdf File and create a Reader
                MyPdfFile = _MyPromsPrinter.BuildMSWordPDF(sectInfo);
                // A section for which no PDF was built is skipped and leaves no entries.
                if (MyPdfFile == null)
                    continue;
                try
                {
                    MyReader = MyPdfFile != null ? new PdfReader(MyPdfFile) : null;
                    string key = string.Empty;
                    for (int pageNo = 1; pageNo <= MyReader.NumberOfPages; pageNo++)
                    {
                        key = string.Format("{0}.{1}", sectInfo.ItemID, pageNo);
                        dicPage.Add(key, MyPromsPrinter.MyContentByte.PdfWriter.GetImportedPage(MyReader, pageNo));
                        // GetPageSizeWithRotation needed for Step Misc Page
                        Rectangle rect = MyReader.GetPageSizeWithRotation(pageNo);
                        E_DocStructStyle? docStructStyle = sectInfo.MyDocStyle.StructureStyle.Style & E_DocStructStyle.Landscape;
                        // Unless the section's document style includes the Landscape flag, a page
                        // that is wider than tall is stored with its sides swapped, so 792×612
                        // becomes 612×792.
                        if (docStructStyle != E_DocStructStyle.Landscape && rect.Height < rect.Width)
                            rect = new Rectangle(rect.Height, rect.Width);
                        dicSize.Add(key, rect);
                    }
                }
                catch (Exception ex)
                {
                    // A message box appears only when DocReplace is null; the error is logged
                    // either way and the loop moves on to the next section.
                    if (_MyPromsPrinter.DocReplace == null)
                        System.Windows.Forms.MessageBox.Show(ex.Message, ex.GetType().FullName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    _MyLog.Warn(string.Format("Error in LoadSectionTree [{0}],{1}.{2}", sectInfo.ItemID, sectInfo.DisplayNumber, sectInfo.DisplayText), ex);
                }
            }
        }
        #region ILog
        private static readonly ILog _MyLog =
           LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
