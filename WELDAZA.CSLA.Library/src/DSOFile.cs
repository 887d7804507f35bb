using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Jaldalin.Base.Library;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// This automatically creates a temporary file from a document.
    /// Also implements IDispose to save changes to the temprary file to the document,
    /// closes the handle to the temporary file, (re)generates the pdf, and removes the temporary file.
    /// </summary>
	public class DSOFile:IDisposable
	{
        #region IDispose Implementation
        private bool _IsDisposed=false;
        #endregion
        #region Constructor, Destructor, and dispose methods
        private DocumentInfo _MyDocument = null;
        private FileInfo _MyFile = null;
        private string _Extension="DOC";
        private bool _Created=false;
        private int _Unique=0;

        /// <summary>
        /// generates a name, a temporary file and stores sourcefile in _MyDocument
        /// </summary>
        /// <param name="myDocument">document to open</param>
        public DSOFile(DocumentInfo myDocument)
        {
            MyDocument = myDocument;
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~DSOFile()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose temporary file
        /// </summary>
        public void Dispose()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose temporary file
        /// </summary>
        /// <param name="disposing">if forced from client check all (not used in this instance)</param>
        protected void Dispose(bool disposing)
        {
              if (!_IsDisposed)
              {
                // Release disposable objects used by this instance here.
                _IsDisposed = true;
                // Release unmanaged resources. If disposing is false, 
                // only the following code is executed.
                TryDelete();
              }
        }
        #endregion
        #region private methods
        /// <summary>
        /// deletes a temporary file, nulls the entry for sourcefile and the file name for the temp file.
        /// </summary>
        private void TryDelete()
        {
            // Nothing is deleted unless both a document and a file are set. The fields are cleared
            // only when the file existed. An IOException on delete is swallowed, which leaves the
            // file on disk with the fields still cleared.
            if (_MyDocument == null) return;
            if (_MyFile == null) return;
            if (_MyFile.Exists)
            {
                try
                {
                    _MyFile.Delete();
                }
                catch (System.IO.IOException)
                {
                }
                finally
                {
                    _MyFile = null;
                    _MyDocument = null;
                }
            }
        }
        /// <summary>
        /// returns "_" + index from 0 to k
        /// </summary>
		private string Unique
		{
            // Reading this has a side effect. The first read returns an empty string, then "_1",
            // "_2" and so on. The counter is never reset on this instance.
            get
            {
                string returnstring = "";
                if (_Unique != 0) returnstring = "_" + _Unique.ToString();
                _Unique++;

                return returnstring;
            }
		}

        #region Create Temporary File
        private static readonly log4net.ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Creates a temporary file if one exists and it "shifts" the file until a name is found that is unique.
        /// </summary>
        private void CreateFile()
        {
            if (!_Created)CreateTemporaryFile();
        }

        private void CreateTemporaryFile()
        {
            try
            {
                if (_MyDocument != null)
                {
                    // Temporary file shifted until unique name is found
                    // getting the contents of document to be opened,
                    // creating the name for the temporary file
                    // Create a temporary file
                    // write the contents of document to be opened
                    // close the temporary file
                    _MyFile = new FileInfo(string.Format("{0}\\tmp_{1}{2}{3}", ObvolorSettings.TemporaryFolder, MyDocument.DocID, Unique, MyDocument.FileExtension));
                    while (_MyFile.Exists) _MyFile = new FileInfo(string.Format("{0}\\tmp_{1}{2}{3}", ObvolorSettings.TemporaryFolder, MyDocument.DocID, Unique,MyDocument.FileExtension));

                    FileStream fs = _MyFile.Create();
                    // A null DocContent leaves an empty temp file.
                    if (MyDocument.DocContent != null) fs.Write(MyDocument.DocContent, 0, MyDocument.DocContent.Length);
                    fs.Close();
                    // The times are set only after Close, because writing the content would move
                    // LastWriteTimeUtc. Matching both to DTS lets a later write be told apart from
                    // the stored version.
                    _MyFile.CreationTimeUtc = _MyDocument.DTS;	// Trick to be able to tell if file has been modified
                    _MyFile.LastWriteTimeUtc = _MyDocument.DTS;
                    _Created = true;
                }
            }
            catch (Exception ex)
            {
                _MyLog.Error("***** Could not create " + _MyFile.FullName, ex);
                Console.WriteLine(ex.Message);
            }
		}

		#endregion
		#endregion
        #region properties

        #region public properties
        /// <summary>
        /// this determines the document to open - deletes current temporary file if needed
        /// </summary>
        public DocumentInfo MyDocument
        {
            get
            {
                return _MyDocument;
            }
            set
            {
                // Removes the previous temp file before switching documents. The constructor goes
                // through this setter, so creating a DSOFile already writes the temp file.
                TryDelete();
                _MyDocument = value;
                _Created = false;
                CreateFile(); // Create Temporary File
            }
        }

        /// <summary>
        /// this is the temporary file
        /// </summary>
        public FileInfo MyFile
        {
            get
            {
                return _MyFile;
            }
        }

        /// <summary>
        /// filetype for temporary file (DOC, PPT, LNK, HTM, OTHER)
        /// </summary>
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }

        /// <summary>
        /// access to temp document name (changing with fd.Name or fd.FullName changes the actual name)
        /// </summary>
        public string FullName
        {
            get { return _MyFile.FullName; }
            // This only repoints _MyFile at another path, and no file on disk is moved or renamed.
            // SaveFile and TryDelete then use the new path.
            set { if (FullName != value) _MyFile = new FileInfo(value); }
        }
        /// <summary>
        /// Saves the temporary file to the document, regenerates the pdf and updates the RO usages.
        /// </summary>
        public void SaveFile(float length, string ascii, ItemInfo myItemInfo, bool cvtLibDoc, JaldalinStatusChange statusChange)
        {
            // Returns quietly when no document is set.
            if (_MyDocument == null) return;
            Document d = _MyDocument.Get();
            // read in the temporary file
            FileStream TempFile = _MyFile.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            long beginLength = _MyFile.Length;
            byte[] docContent = new byte[_MyFile.Length];
            TempFile.Read(docContent, 0, docContent.Length);
            TempFile.Close();
            // Check for library - need to make a new document
            Document libDoc;
            if (cvtLibDoc)
            {
                // A document used by one entry is turned into a plain document in place by
                // clearing LibTitle. With more entries, this entry gets a new document, so the
                // other entries keep the library one.
                if (d.DocumentEntryCount == 1) d.LibTitle = null;
                else
                {
                    libDoc = Document.MakeDocument(null, null, null, null, null);
                    _MyDocument = DocumentInfo.Get(d.DocID);
                    d = libDoc;
             // save library document to Entry.Document                        
                    using (Entry ent = myItemInfo.MyContent.MyEntry.Get())
                    {
                        ent.MyDocument = libDoc;
                        ent.Save();
                    }
                }
            }
            d.FileExtension = MyFile.Extension;
            d.DocContent = docContent;
            d.DocAscii = ascii;
            DocumentConfig config = new DocumentConfig(d);
            config.Edit_Initialized = true;
            d.Config = config.ToString();
            d.UserID = ObvolorSettings.UserID;
            // DTS is stored in UTC, matching the UTC times put on the temp file.
            d.DTS = DateTime.Now.ToUniversalTime();
            // Save returns a new object. d must be reassigned, because the Pdf rows and RO usages
            // below use the saved copy.
            d = d.Save();   // Save Document to DB
            // An unused library document, opened by itself from the library documents, has no section to lay out its PDF.
            if (myItemInfo == null) return;

            // Create a PDF
            List<string> RoPhrases = new List<string>();
            string pdfFileName = MSWordToPDF.ToPDFReplaceROs(_MyDocument, RoPhrases, myItemInfo, statusChange);
            FileInfo pdffile = new FileInfo(pdfFileName);
            TempFile = pdffile.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            docContent = new byte[pdffile.Length];
            TempFile.Read(docContent, 0, docContent.Length);
            TempFile.Close();
            pdffile.Delete();
            // save PDF to Pdf table
            Pdf.DeleteAll(d.DocID);
            DocStyle sty = myItemInfo.ActiveSection.MyDocStyle;
            SectionConfig sectionConfig = myItemInfo.ActiveSection.MyConfig as SectionConfig;
            // With Word margins, zero margins and page size are passed. Otherwise the section's
            // DocStyle layout values are cast to int, dropping any fraction.
            if (sectionConfig != null && sectionConfig.Section_WordMargin == "Y")
            {
                // The using with an empty body disposes the Pdf right away; only the MakePdf call
                // matters here.
                using (Pdf p = Pdf.MakePdf(d, MSWordToPDF.DebugStatus, 0, 0, 0, 0, (double)myItemInfo.MSWordPageCount, docContent)) ;
            }
            else
            {
                using (Pdf p = Pdf.MakePdf(d, MSWordToPDF.DebugStatus, (int)sty.Layout.TopMargin.Value, (int)sty.Layout.PageLength.Value, (int)sty.Layout.LeftMargin.Value, (int)sty.Layout.PageWidth.Value, (double)myItemInfo.MSWordPageCount, docContent)) ;
            }
            // Process the RoPhrases that were found for this document.
            d.UpdateDRoUsages(RoPhrases);
            d.Save(); // Save RO updates to DB
            if (beginLength != _MyFile.Length) _MyLog.ErrorFormat("DSO FRAMER: File size changed during Save for Word Document, beginSize = {0}, endSize = {1}", beginLength, _MyFile.Length);
		}
		#endregion
		#endregion
	}
}
