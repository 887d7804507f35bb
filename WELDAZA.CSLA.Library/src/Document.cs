using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Permissions;
using System.IO;
using System.Runtime.CompilerServices;
using log4net;
using System.Text;
using Csla;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using Jaldalin.Base.Library;


namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// The Document is a Table for internal or external data
    /// for the procedure.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(DocumentConverter))]
    public class Document : BusinessBase<Document>, IDisposable, IVEHasBrokenRules
    {
        #region Member Fields
        int _Unique = 0;
        List<Document> _RefreshDocuments = new List<Document>();
        List<DocumentDROUsage> _RefreshDocumentDROUsages = new List<DocumentDROUsage>();
        List<DocumentEntry> _RefreshDocumentEntries = new List<DocumentEntry>();
        List<DocumentPdf> _RefreshDocumentPdfs = new List<DocumentPdf>();
        private string _ErrorMessage = string.Empty;
        private static LBWordLibrary.LBApplicationClass _MyApp = null;
        static private readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private int _DocID;
        private string _LibTitle = string.Empty;
        private byte[] _DocContent;
        private string _DocAscii = string.Empty;
        private string _Config = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UserID = string.Empty;
        private byte[] _LastChanged = new byte[8];
        private string _FileExtension = string.Empty;
        private int _DocumentDROUsageCount = 0;
        private DocumentDROUsages _DocumentDROUsages = null;
        private int _DocumentEntryCount = 0;
        private DocumentEntries _DocumentEntries = null;
        private int _DocumentPdfCount = 0;
        private DocumentPdfs _DocumentPdfs = null;
        #endregion
        #region Business Methods
        /// <summary>
        /// Returns the Document Title from the LibTitle 
        /// </summary>
        public string DocumentTitle
        {
            get
            {
                // Fallback when LibTitle is empty, for example "Document 42".
                if (_LibTitle == "")
                    return string.Format("Document {0}", _DocID);
                else
                    return _LibTitle;
            }
        }
        public static LBWordLibrary.LBApplicationClass MyApp
        {
            get 
            { 
                // One Word automation instance is shared by every Document in the process and
                // created on first use, without locking.
                if (_MyApp == null)
                    _MyApp = new LBWordLibrary.LBApplicationClass();
                return _MyApp; 
            }
        }

        /// <summary>
        /// Updates all DROs after the document is changed
        /// </summary>
        /// <param name="roids">The ObjectIDs of each referenced RO</param>
        public void UpdateDRoUsages(List<string> roids)
        {
            // -1 makes the DocumentDROUsages getter reload the usages with GetByDocID, replacing
            // any collection already held. The comparison below then runs against the stored
            // usages.
            _DocumentDROUsageCount = -1;
            // First Remove from database anything that is no longer used
            //    with the ProcObjectUsage that are already in the database
            // foreach POU in database, if it is in the roids list it is the same, 
            //    throw it out of the roids list forcing only new items on roids list
            //    otherwise add to the delete list that has to be thrown out
            if (DocumentDROUsages.Count > 0)
            {
                // Removals are collected first and done after the loop, because removing from
                // DocumentDROUsages while enumerating it would invalidate the enumerator.
                List<DocumentDROUsage> poudelete = new List<DocumentDROUsage>();
                foreach (DocumentDROUsage pou in DocumentDROUsages)
                {
                    DocumentDROUsage pu = (DocumentDROUsage)pou;
                    string s = string.Format("{0}:{1}", pu.RODbID, pu.ROID);
                    // The key is built the same way the caller builds roids ("{RODbID}:{ROID}"). A
                    // matching entry is taken off the caller's list, so after this loop only new
                    // usages remain in it, and the caller sees the shortened list. If roids holds
                    // the same key twice, one copy is removed per matching usage and the other is
                    // added below as new.
                    if (roids.Contains(s)) roids.Remove(s);
                    else poudelete.Add(pu);
                }
                foreach (DocumentDROUsage p in poudelete)
                {
                    DocumentDROUsage pu = (DocumentDROUsage)p;
                    DocumentDROUsages.Remove(pu);
                }
	        }
	 
            // Add the new ones to the database
            // The roids are created before they are passed in.
            foreach (String roid in roids)
            {
                // Only the first two ':' fields are used. p[0] is parsed as the RODb id, and
                // int.Parse throws FormatException if it is not an integer. p[1] is passed as the
                // RO id. An entry with no ':' throws IndexOutOfRangeException.
                string[] p = roid.Split(":".ToCharArray()); // the roids include rodbid like 1:S0001:0103
                DocumentDROUsages.Add(p[1], RODb.GetJustRoDb(int.Parse(p[0])));
            }
        }

        /// <summary>
        /// Loop thru Document audit info until it finds a valid copy of the 
        /// document. If one is found it is put back into the Document and 
        /// saved (Gets rid of risk of corruption of document).
        /// </summary>
        /// <param name="myItemInfo"></param>
        public void RestoreWordDoc(ItemInfo myItemInfo)
        { 
            // Find a DocumentAuditInfo that will open without a crash
            DocumentAuditInfo dai = null;
            using (DocumentAuditInfoList list = DocumentAuditInfoList.Get(DocID))
            {
                if (list.Count > 0)
                {
                    // Fallback: when no audit entry opens in Word, the first entry is still the
                    // one restored.
                    dai = list[0];
                    // Entries are tried in list order. Unique yields "" on its first read, then
                    // "_1", "_2" and so on. For DocID 42 and ".doc" the names are tmp_42.doc,
                    // tmp_42_1.doc, and so on. The while loop reads Unique again each time, so it
                    // stops at the first name not on disk.
                    foreach(DocumentAuditInfo item in list)
                    {
                        // Use Unique to handle the issue of the copying of a section 
                        // and its document being opened before it is written to.
                        FileInfo mydoc = new FileInfo(String.Format("{0}\\tmp_{1}{2}{3}",
                            ObvolorSettings.TemporaryFolder, DocID, Unique, item.FileExtension ));
                        // Unfortunately, just using the Unique is not 100% effective.
                        while (mydoc.Exists) mydoc = new FileInfo(String.Format("{0}\\tmp_{1}{2}{3}",
                            ObvolorSettings.TemporaryFolder, DocID, Unique, item.FileExtension));
                        // The stream is closed before Word opens the file. A null DocContent
                        // leaves an empty file.
                        FileStream fs = mydoc.Create();
                        if (item.DocContent != null)
                            fs.Write(item.DocContent, 0, item.DocContent.Length);
                        fs.Close();
                        LBWordLibrary.LBDocumentClass aDoc = null;
                        // The loop stops at the first copy that opens. If Open throws, aDoc stays
                        // null and the next entry is tried.
                        try { aDoc = MyApp.Documents.Open(mydoc.FullName, false); dai = item; aDoc.Close(); break; }
                        catch (Exception) { if (aDoc != null) aDoc.Close(); }
                    }
                }
                // With an empty audit list dai is still null, and the document is left unchanged
                // and unsaved.
                if (dai != null) // the dai holds the DocContent and other important properties
                {
                    this.FileExtension = dai.FileExtension;
                    this.DocContent = dai.DocContent;
                    this.DocAscii = dai.DocAscii;
                    this.Config = dai.Config;
                    this.UserID = dai.UserID;
                    this.DTS = dai.DTS;

                    // Saved before the PDF is built, so the restored content is written and
                    // ProcessRefreshList has refreshed any DocumentInfo for this DocID before
                    // DocumentInfo.Get and the conversion read it.
                    this.Save();
                    // generate Pdf and link images
                    List<string> drolist = new List<string>();
                    DocumentInfo di = DocumentInfo.Get(this.DocID);
                    // drolist starts empty and is later passed to UpdateDRoUsages, so whatever the
                    // conversion leaves in it decides which usages are kept. StatusChanged is a
                    // no-op, so progress reports are dropped.
                    string PdfFile = MSWordToPDF.ToPDFReplaceROs(di, drolist, myItemInfo, StatusChanged);
                    FileInfo pdfFile = new FileInfo(PdfFile);
                    // FileShare.ReadWrite lets the file be opened even while another handle to it
                    // is open. The file is read into buffer and then deleted, so from here on the
                    // PDF bytes exist only in buffer.
                    FileStream fs = pdfFile.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] buffer = new byte[pdfFile.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    fs.Close();
                    pdfFile.Delete();
                    // Existing PDFs for this document are removed first, so the rebuilt one is the
                    // only PDF left.
                    Pdf.DeleteAll(this.DocID);
                    int TM, PL, LM, PW;
                    // myItemInfo.ActiveSection must be set, or this throws NullReferenceException.
                    // Its DocStyle layout is read only when the section does not use Word margins.
                    DocStyle ds = myItemInfo.ActiveSection.MyDocStyle;
                    SectionConfig sc = myItemInfo.ActiveSection.MyConfig as SectionConfig;
                    // With Section_WordMargin "Y", all four layout values are passed as 0.
                    if (sc != null && sc.Section_WordMargin == "Y")
                    {
                        // The returned Pdf is not used here; the using block disposes it as soon
                        // as it is made.
                        using (Pdf onepdf = Pdf.MakePdf(this, MSWordToPDF.DebugStatus, 0, 0, 0, 0,
                            myItemInfo.MSWordPageCount, buffer))
                            {
                            }
                    }
                    else
                    {
                        TM = (int)ds.Layout.TopMargin.Value;
                        PL = (int)ds.Layout.PageLength.Value;
                        LM = (int)ds.Layout.LeftMargin.Value;
                        PW = (int)ds.Layout.PageWidth.Value;
                        using (Pdf onepdf = Pdf.MakePdf(this, MSWordToPDF.DebugStatus, TM, PL, LM, PW,
                            myItemInfo.MSWordPageCount, buffer))
                            {
                            }
                    }
                    // Runs only after the conversion has filled drolist. The second Save stores
                    // the usage changes made by UpdateDRoUsages.
                    UpdateDRoUsages(drolist);
                    this.Save();
                }
            }
        }
        private string Unique
        {
            // Every read advances the per-instance counter, so reading Unique only to test a name
            // uses up a suffix.
            get { string s = ""; if (_Unique != 0) s = "_" + _Unique.ToString(); _Unique++; return s; }
        }
        /// <summary>
        /// Passed to the PDF conversion in RestoreWordDoc, so status reports are ignored.
        /// </summary>
        public void StatusChanged(JaldalinStatusType type, int count, string text)
        {

        }
        #endregion
        #region AddToRefreshList,BuildRefreshList,ProcessRefreshList
        private void AddToRefreshList(List<Document> refreshDocuments, List<DocumentDROUsage> refreshDocumentDROUsages, List<DocumentEntry> refreshDocumentEntries, List<DocumentPdf> refreshDocumentPdfs)
        {
            // IsDirty here includes children, so the document is listed even when only a child
            // changed.
            if (IsDirty)
                refreshDocuments.Add(this);
            if (_DocumentDROUsages != null && _DocumentDROUsages.IsDirty)
            {
		        foreach (DocumentDROUsage child in _DocumentDROUsages)
                {
                    if (child.IsDirty)
                        refreshDocumentDROUsages.Add(child);
                }
	        }

            if (_DocumentEntries != null && _DocumentEntries.IsDirty)
            {
		        foreach (DocumentEntry child in _DocumentEntries)
                {
                    if (child.IsDirty)
                        refreshDocumentEntries.Add(child);
                }
	        }

            if (_DocumentPdfs != null && _DocumentPdfs.IsDirty)
            {
		        foreach (DocumentPdf child in _DocumentPdfs)
                {
                    if (child.IsDirty)
                        refreshDocumentPdfs.Add(child);
                }
	        }
        }

        private void ClearRefreshList()
        {
            _RefreshDocuments = new List<Document>();
            _RefreshDocumentDROUsages = new List<DocumentDROUsage>();
            _RefreshDocumentEntries = new List<DocumentEntry>();
            _RefreshDocumentPdfs = new List<DocumentPdf>();
        }

        private void BuildRefreshList()
        {
            ClearRefreshList();
            // Only dirty objects are captured. Child collections are walked only when loaded and
            // dirty.
            AddToRefreshList(_RefreshDocuments, _RefreshDocumentDROUsages, _RefreshDocumentEntries, _RefreshDocumentPdfs);
        }

        private void ProcessRefreshList()
        {
            foreach (Document d in _RefreshDocuments)
		    {
		        DocumentInfo.Refresh(d);
            }

            foreach (DocumentDROUsage c in _RefreshDocumentDROUsages)
		    {
		        DROUsageInfo.Refresh(c);
            }

            foreach (DocumentEntry c in _RefreshDocumentEntries)
		    {
		        EntryInfo.Refresh(c);
            }

            foreach (DocumentPdf c in _RefreshDocumentPdfs)
		    {
		        // PDF refresh receives this document as well as the child.
		        PdfInfo.Refresh(this, c);
            }

            // Cleared afterwards so the next Save starts from empty lists.
            ClearRefreshList();
        }
        #endregion

        #region Paging methods

        /// <summary>
        /// Add this object to the cache.
        /// </summary>
        /// <param name="document">The Document to cache.</param>
        protected static void AddToCache(Document document)
        {
            // Contains uses Equals, which compares the per-instance id, so an instance is listed
            // at most once by this method.
            if (!_CacheList.Contains(document))
                _CacheList.Add(document);
        }

        /// <summary>
        /// Removes the object from the cache.
        /// </summary>
        /// <param name="document">The Document to remove from the cache.</param>
        protected static void RemoveFromCache(Document document)
        {
            // Loops so that every copy of the instance in the list is removed.
            while (_CacheList.Contains(document))
                _CacheList.Remove(document);
        }

        private static List<Document> _CacheList = new List<Document>();
        private static Dictionary<string, List<Document>> _CacheByPrimaryKey = new Dictionary<string, List<Document>>();

        /// <summary>
        /// New objects enter _CacheList from the constructor, before DataPortal_Create or an insert
        /// sets DocID. Keying is therefore deferred to lookup time: each call drains the list into
        /// the dictionary under the DocID each object holds at that moment. Several instances can
        /// share one key.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Document document = _CacheList[0];
                string key = document.DocID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<Document>();
                }
                _CacheByPrimaryKey[key].Add(document);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Gets a cached object based on the primary key value.
        /// </summary>
        /// <param name="docID">The cached Document.</param>
        protected static Document GetCachedByPrimaryKey(int docID)
        {
            // Drains pending objects first, so objects created or saved since the last lookup can
            // be found.
            ConvertListToDictionary();
            string key = docID.ToString();
            // When several instances hold this DocID, the first one added is returned.
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            else
                return null;
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        #endregion

        private static int _nextDocID = -1;

        /// <summary>
        /// Returns the next DocID
        /// </summary>
        public static int NextDocID
        {
            get
            {
                // Post-decrement: returns the current value, then moves it one lower.
                return _nextDocID--;
            }
        }
        #region Properties

        /// <summary>
        /// Gets the primary-key DocID with the DocID property tag.
        /// </summary>
        /// <value>the primary key value.</value>
        [System.ComponentModel.DataObjectField(true, true)]
        public int DocID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocID", true);
                return _DocID;
            }
        }

        /// <summary>
        /// Gets and sets LibTitle
        /// </summary>
        public string LibTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("LibTitle", true);
                return _LibTitle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("LibTitle", true);
                // Null is stored as an empty string, so the getter never returns null. The other
                // string setters follow the same rule.
                if (value == null) value = string.Empty;
                if (!_LibTitle.Equals(value, StringComparison.Ordinal))
                {
                    _LibTitle = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets DocContent
        /// </summary>
        public byte[] DocContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocContent", true);
                return _DocContent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DocContent", true);
                // Compared by reference. Assigning a different array with the same bytes still
                // marks the object changed. Changing bytes inside the current array does not.
                if (_DocContent != value) 
                {
                    _DocContent = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets DocAscii
        /// </summary>
        public string DocAscii
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocAscii", true);
                return _DocAscii;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DocAscii", true);
                if (value == null) value = string.Empty;
                if (!_DocAscii.Equals(value, StringComparison.Ordinal))
                {
                    _DocAscii = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets Config
        /// </summary>
        public string Config
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Config", true);
                if (value == null) value = string.Empty;
                if (!_Config.Equals(value, StringComparison.Ordinal))
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets DTS
        /// </summary>
        public DateTime DTS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DTS", true);
                if (!_DTS.Equals(value))
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets UserID
        /// </summary>
        public string UserID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("UserID", true);
                if (value == null) value = string.Empty;
                if (!_UserID.Equals(value, StringComparison.Ordinal))
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Gets and sets FileExtension
        /// </summary>
        public string FileExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FileExtension", true);
                return _FileExtension;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("FileExtension", true);
                if (value == null) value = string.Empty;
                if (!_FileExtension.Equals(value, StringComparison.Ordinal))
                {
                    _FileExtension = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Gets the DocumentDROUsages count
        /// This count is done most efficiently in the database where it is known instead of here
        /// </summary>
        public int DocumentDROUsageCount
        {
            // Returns the held value, which stays -1 after a reset until DocumentDROUsages is
            // read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentDROUsageCount", true);
                return _DocumentDROUsageCount;
            }
        }
        
        /// <summary>
        /// Gets the Document child collection
        /// </summary>
        [TypeConverter(typeof(DocumentDROUsagesConverter))]
        public DocumentDROUsages DocumentDROUsages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentDROUsages", true);
                // Count meanings: -1 means stale, so the collection is reloaded even if one is
                // held. A positive count with no collection means children exist but are not
                // loaded yet. 0 with no collection gives an empty collection without a database
                // call. Example: a row read with DROUsageCount 3 loads on first access. After
                // Reset_DocumentDROUsages, the next access reloads and sets the count to the
                // loaded Count.
                if (_DocumentDROUsageCount < 0 || (_DocumentDROUsageCount > 0 && _DocumentDROUsages == null))
                    _DocumentDROUsages = DocumentDROUsages.GetByDocID(DocID);
                if (_DocumentDROUsageCount < 0)
                    _DocumentDROUsageCount = _DocumentDROUsages == null ? 0 : _DocumentDROUsages.Count;
                if (_DocumentDROUsages == null)
                    _DocumentDROUsages = DocumentDROUsages.New();
                return _DocumentDROUsages;
            }
        }

        /// <summary>
        /// Resets the DocumentDROUsageCount, used for internal reasons
        /// </summary>
        public void Reset_DocumentDROUsages()
        {
            // The next read of DocumentDROUsages replaces the held collection, so changes not yet
            // saved in it are no longer reachable from this document. Call this only when none are
            // pending.
            _DocumentDROUsageCount = -1;
        }

        /// <summary>
        /// Gets the DocumentEntries count
        /// This count is done most efficiently in the database where it is known instead of here
        /// </summary>
        public int DocumentEntryCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentEntryCount", true);
                // This count getter also loads DocumentEntries when the count is -1, so reading it
                // can hit the database.
                if (_DocumentEntryCount < 0)
                    _DocumentEntryCount = DocumentEntries.Count;
                return _DocumentEntryCount;
            }
        }

        /// <summary>
        /// Gets the Document child collection
        /// </summary>
        [TypeConverter(typeof(DocumentEntriesConverter))]
        public DocumentEntries DocumentEntries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentEntries", true);
                // Same loading rules as DocumentDROUsages: -1 reloads, a positive count loads
                // once, and 0 creates an empty collection.
                if (_DocumentEntryCount < 0 || (_DocumentEntryCount > 0 && _DocumentEntries == null))
                    _DocumentEntries = DocumentEntries.GetByDocID(DocID);
                if (_DocumentEntryCount < 0)
                    _DocumentEntryCount = _DocumentEntries == null ? 0 : _DocumentEntries.Count;
                if (_DocumentEntries == null)
                    _DocumentEntries = DocumentEntries.New();
                return _DocumentEntries;
            }
        }

        /// <summary>
        /// Resets the DocumentEntryCount, used for internal reasons
        /// </summary>
        public void Reset_DocumentEntries()
        {
            // Same effect as Reset_DocumentDROUsages: the next read of DocumentEntries replaces
            // the held collection.
            _DocumentEntryCount = -1;
        }

        /// <summary>
        /// Gets the DocumentPdfs count
        /// This count is done most efficiently in the database where it is known instead of here
        /// </summary>
        public int DocumentPdfCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentPdfCount", true);
                return _DocumentPdfCount;
            }
        }
        
        /// <summary>
        /// Gets the Document child collection
        /// </summary>
        [TypeConverter(typeof(DocumentPdfsConverter))]
        public DocumentPdfs DocumentPdfs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocumentPdfs", true);
                if (_DocumentPdfCount < 0 || (_DocumentPdfCount > 0 && _DocumentPdfs == null))
                    _DocumentPdfs = DocumentPdfs.GetByDocID(DocID);
                if (_DocumentPdfCount < 0)
                    _DocumentPdfCount = _DocumentPdfs == null ? 0 : _DocumentPdfs.Count;
                if (_DocumentPdfs == null)
                    _DocumentPdfs = DocumentPdfs.New();
                return _DocumentPdfs;
            }
        }

        /// <summary>
        /// Resets the DocumentPdfCount, used for internal reasons
        /// </summary>
        public void Reset_DocumentPdfs()
        {
            // Same effect as Reset_DocumentDROUsages: the next read of DocumentPdfs replaces the
            // held collection.
            _DocumentPdfCount = -1;
        }

        #endregion

        #region IsDirty, IsValid, Cascades, and IDHasChangedRecursive
        /// <summary>
        /// Gets a flag indicating that this object or any of its child objects have been changed.
        /// </summary>
        /// <returns></returns>
        public override bool IsDirty
        {
	        get 
	        {
                // test if this is dirty and if so return true
		        if (base.IsDirty)
			        return true;

                // next test all the child objects and if any are dirty then return true
                return IsDirtyList(new List<object>());
	        }
        }

        /// <summary>
        /// Test to see if this object is in the Edit Queue
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {

            // list holds objects already visited, so parent/child cycles stop. A revisited object
            // answers only for itself.
            if (base.IsDirty || list.Contains(this))
                return base.IsDirty;
            else
                list.Add(this);

            // Only loaded child collections are checked; an unloaded collection counts as clean.
            if (!base.IsDirty && (_DocumentDROUsages == null || !_DocumentDROUsages.IsDirtyList(list)) && (_DocumentEntries == null || !_DocumentEntries.IsDirtyList(list)) && (_DocumentPdfs == null || !_DocumentPdfs.IsDirtyList(list)))
                return false;
            else 
                return true;
        }

        /// <summary>
        /// Gets a flag indicating that this object and all child objects are valid according
        /// to the validation rules.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid
        {
            get
            {
                return IsValidList(new List<object>());
            }
        }

        /// <summary>
        /// The IsValidList
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            // A new object that has not been edited counts as valid even when its own rules are
            // broken.
            if (list.Contains(this))
                return (base.IsNew && !IsDirty) || base.IsValid;
            else
                list.Add(this);
            // first test myself
            if (((base.IsNew && !IsDirty) || base.IsValid) && (_DocumentDROUsages == null || _DocumentDROUsages.IsValidList(list)) && (_DocumentEntries == null || _DocumentEntries.IsValidList(list)) && (_DocumentPdfs == null || _DocumentPdfs.IsValidList(list)))
                return true;
            return false;
        }

        /// <summary>
        /// Gets the ID of the object for identity purposes.
        /// </summary>
        /// <returns>Value to represent the ID of the object for identity purposes.</returns>
        protected override object GetIdValue()
        {
            // Identity is the per-instance number, not DocID. It stays the same when an insert
            // replaces the placeholder DocID, and two instances loaded for the same row are not
            // equal. The Contains and Remove calls on the cache lists rely on this.
            return _MyDocumentUnique;
        }
        #endregion

        #region BrokenRules

        /// <summary>
        /// NonSerialized: a copy sent through the data portal starts with the flag false.
        /// </summary>
        [NonSerialized]
        bool _CheckingBrokenRules = false;

        public IVEHasBrokenRules HasBrokenRules
        {
	        get
	        {
                // this test is neccessary so that Object.BrokenRules doesn't enter an infinite recursive loop
                //   Object.BrokenRules calls Object.HasBrokenRules calls Child.HasBrokenRules calls Child.BrokenRules 
                //   and back to Object.HasBrokenRules
                if (_CheckingBrokenRules)
                    return null;
                
                // A new object reports its own broken rules only once it is dirty.
                if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0)
                    return this;
                try 
		        {
		            _CheckingBrokenRules = true;
                    IVEHasBrokenRules child = null;
                    // Loaded children are checked in the order entries, DRO usages, PDFs, and the
                    // first one with broken rules is returned.
                    if (_DocumentEntries != null && (child = _DocumentEntries.HasBrokenRules) != null)
                        return child;
                    if (_DocumentDROUsages != null && (child = _DocumentDROUsages.HasBrokenRules) != null)
                        return child;
                    if (_DocumentPdfs != null && (child = _DocumentPdfs.HasBrokenRules) != null)
                        return child;
                    return child;
                }
		        finally 
		        {
			        _CheckingBrokenRules = false;
		        }
	        }
        }

        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = HasBrokenRules;
                // If HasBrokenRules returned this object, its own collection is returned.
                // Otherwise the child's collection is returned, or null when nothing is broken.
                if (Equals(hbr))
                    return BrokenRulesCollection;
                else
                    return hbr != null ? hbr.BrokenRules : null;
            }
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Simple rules (only one per property allowed)
        /// </summary>
        protected override void AddBusinessRules()
        {
            // UserID and FileExtension must be non-empty. The setters turn null into empty, so
            // null fails too. FileExtension allows up to 10 characters; the default ".Doc" has 4.
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("LibTitle", 1024));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("DocAscii", 1073741823));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
            ValidationRules.AddRule(CommonRules.StringRequired, "FileExtension");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FileExtension", 10));
        
            // Extension hooks run after the built-in rules; DocumentExtension adds none.
            _DocumentExtension.AddValidationRules(ValidationRules);
        }

        /// <summary>
        /// Rules that vary by instance (one object can have multiple rules per property, and the instance
        ///       is passed as part of the rule parameters)
        /// </summary>
        protected override void AddInstanceBusinessRules()
        {
            _DocumentExtension.AddInstanceValidationRules(ValidationRules);
        }

        /// <summary>
        /// Authorization permission roles
        /// </summary>
        protected override void AddAuthorizationRules()
        {
            _DocumentExtension.AddAuthorizationRules(AuthorizationRules);
        }

        /// <summary>
        /// Rules that vary by instance (one object can have multiple rules per property, and the instance
        ///       is passed as part of the rule parameters)
        /// </summary>
        protected override void AddInstanceAuthorizationRules()
        {
            _DocumentExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Can the user add a new Document?
        /// </summary>
        public static bool CanAddObject()
        {
            return true;
        }

        /// <summary>
        /// Can the user retrieve a Document?
        /// </summary>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Can the user delete a Document?
        /// </summary>
        public static bool CanDeleteObject()
        {
            return true;
        }
        /// <summary>
        /// Can the user delete this Document?
        /// </summary>
        public bool CanDelete {
            get
            {
            // Uses only the counts held in memory, with no database query. Deletion is allowed
            // only when they add up to 0.
            int childCount = 0;
		childCount += _DocumentDROUsageCount;
		childCount += _DocumentEntryCount;
		childCount += _DocumentPdfCount;
            return childCount == 0;
            }
        }

        /// <summary>
        /// Can the user edit an existing Document?
        /// </summary>
        public static bool CanEditObject()
        {
            return true;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Gets the edit level of the current Document object.
        /// </summary>
        public int CurrentEditLevel {
            get { return EditLevel; }
        }

        /// <summary>
        /// Pre-increment, so the first instance gets 1 and 0 is never handed out.
        /// </summary>
        static protected int DocumentUnique {
            get { return ++_DocumentUnique; }
        }
 
        static int _DocumentUnique = 0;

        /// <summary>
        /// A field initializer runs for every constructor, including the SafeDataReader one, so
        /// every instance gets its own number.
        /// </summary>
        private int _MyDocumentUnique = DocumentUnique;

        public int MyDocumentUnique {
            get { return _MyDocumentUnique; }
        }

        /// <summary>
        /// Constructor is protected - use factory methods
        /// </summary>
        protected Document()
        {
            // Only this constructor registers the instance in the cache.
            AddToCache(this);
        }

        #endregion

        #region Internal Factory Methods

        #region DataAccess

        private bool _Disposed = false;

        /// <summary>
        /// Diagnostic counters. CountNotDisposed and CountNotFinalized show how many instances have
        /// not yet been disposed or finalized.
        /// </summary>
        static int _CountCreated = 0;
        static int _CountDisposed = 0;
        static int _CountFinalized = 0;

        private int _CountWhenCreated = IncrementCountCreated;

        static int IncrementCountCreated {
            get { return ++_CountCreated; }
        }

        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        public static int CountNotDisposed {
            get { return _CountCreated - _CountDisposed; }
        }

        public static int CountNotFinalized {
            get { return _CountCreated - _CountFinalized; }
        }
    
        ~Document()
        {
            ++_CountFinalized;
        }
  
        public void Dispose()
        {
            // Later calls do nothing, so each instance is counted and removed once.
            if (_Disposed) return;
            ++_CountDisposed;
            _Disposed = true;
            RemoveFromDictionaries();
        }

        /// <summary>
        /// Remove from cache when the object's reference count goes to 0
        /// </summary>
        private void RemoveFromDictionaries()
        {
            RemoveFromCache(this);

            // Looked up under the DocID held now. The key is dropped once its list is empty.
            if (_CacheByPrimaryKey.ContainsKey(DocID.ToString()))
            {
                List<Document> list = _CacheByPrimaryKey[DocID.ToString()];
                while (list.Contains(this))
                    list.Remove(this);
                if (list.Count == 0)
                    _CacheByPrimaryKey.Remove(DocID.ToString());
            }
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="Document"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="Document"/> object.</returns>
        public static Document New()
        {
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Document");
            try
            {
                return DataPortal.Create<Document>();
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Document.New", ex);
            }
        }


        /// <summary>
        /// Factory method. Creates a new <see cref="Document"/> object and initializes it with the given values.
        /// </summary>
        /// <returns>A reference to the created <see cref="Document"/> object.</returns>
        public static Document New(string libTitle, byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension)
        {
            Document obj = New();
            obj.LibTitle = libTitle ;
            obj.DocContent = docContent ;
            obj.DocAscii = docAscii ;
            obj.Config = config ;
            obj.DTS = dts ;
            obj.UserID = userID ;
            obj.FileExtension = fileExtension ;
            return obj;
        }
        /// <summary>
        /// Factory method. Creates a new <see cref="Document"/> object, initializes it with default values and
        /// saves it to the database.
        /// </summary>
        /// <returns>A reference to the created <see cref="Document"/> object.</returns>
        public static Document MakeDocument(string libTitle, byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension)
        {
            Document obj = New(libTitle, docContent, docAscii, config, dts, userID, fileExtension);
            // IsSavable needs the object to be valid and dirty. When it is not, nothing is saved,
            // no exception is thrown, and the unsaved object is returned with ErrorMessage "Failed
            // Validation:" followed by one "Failure:" line per broken rule name. Callers must
            // check ErrorMessage or IsNew.
            if (obj.IsSavable)
                obj = obj.Save();
            else
            {
                BrokenRulesCollection bc = obj.ValidationRules.GetBrokenRules();
                obj._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule br in bc)
                {
                    obj._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }
            return obj;
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="Document"/> object and initializes it with the given values.
        /// </summary>
        /// <returns>A reference to the created <see cref="Document"/> object.</returns>
        public static Document New(string libTitle, byte[] docContent, string docAscii, string config, string extension)
        {
            // DTS and UserID are not set here, so the defaults from DataPortal_Create remain.
            Document obj = New();
            obj.LibTitle = libTitle ;
            obj.DocContent = docContent ;
            obj.DocAscii = docAscii ;
            obj.Config = config;
            obj.FileExtension = extension;
            return obj;
        }
        /// <summary>
        /// Factory method. Creates a new <see cref="Document"/> object, initializes it with default values and
        /// saves it to the database.
        /// </summary>
        /// <returns>A reference to the created <see cref="Document"/> object.</returns>
        public static Document MakeDocument(string libTitle, byte[] docContent, string docAscii, string config, string extension)
        {
            Document obj = New(libTitle, docContent, docAscii, config, extension);
            if (obj.IsSavable)
                obj = obj.Save();
            else
            {
                BrokenRulesCollection bc = obj.ValidationRules.GetBrokenRules();
                obj._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule br in bc)
                {
                    obj._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }
            return obj;
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Document"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="docID">The DocID.</param>
        /// <returns>A reference to the fetched <see cref="Document"/> object.</returns>
        public static Document Get(int docID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Document");
            try
            {
                // A cached instance is returned as is and may be shared with other callers. Only a
                // cache miss reaches the database.
                Document tmpObj = GetCachedByPrimaryKey(docID);
                if (tmpObj == null)
                {
                    tmpObj = DataPortal.Fetch<Document>(new PKCriteria(docID));
                    AddToCache(tmpObj);
                }
                // DataPortal_Fetch sets this text instead of throwing when getDocument returns no
                // row. The empty object is disposed so it leaves the caches, and null is returned.
                if (tmpObj.ErrorMessage == "No Record Found") 
                {
                    tmpObj.Dispose();
                    tmpObj = null;
                }
                return tmpObj ;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Document.Get", ex);
            }
		}

        /// <summary>
        /// Factory method. Loads a <see cref="Document"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="Document"/> object.</returns>
		public static Document Get(SafeDataReader dr)
		{
            // Advances the reader; returns null when no row remains.
            if (dr.Read())
                return new Document(dr);
            else
                return null;
		}

        /// <summary>
        /// Creates a <see cref="Document"/> object from the current row of the SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        internal Document(SafeDataReader dr)
        {
            // Does not chain to the protected constructor, so this instance is not added to the
            // cache.
            ReadData(dr);
        }

        /// <summary>
        /// Factory method. Deletes a <see cref="Document"/> object from the database.
        /// </summary>
        /// <param name="docID">The DocID.</param>
        public static void Delete(int docID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Document");
            try
            {
                Csla.DataPortal.Delete(new PKCriteria(docID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Document.Delete", ex);
            }
        }

        /// <summary>
        /// Factory method. Saves an <see cref="Document"/> object to the database.
        /// </summary>
        public override Document Save()
        {
            // Checks run in the order delete, add, edit. The Can… methods shown all return true.
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Document");
            else if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Document");
            else if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a Document");
            try
            {
                // Must run before base.Save, because the list is built from dirty flags that the
                // save clears.
                BuildRefreshList();
                Document tmp = base.Save();
                // The instance that was saved leaves the caches and the returned one is added, so
                // later Get calls find the saved copy. Refresh runs last, so info objects see the
                // saved state.
                RemoveFromDictionaries();
                AddToCache(tmp);
                ProcessRefreshList();
                return tmp;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }

        /// <summary>
        /// Factory method. Creates a <see cref="Document"/> object with default values.
        /// </summary>
        [RunLocal]
        private void DataPortal_Create()
        {
            // RunLocal runs this without a database call. The placeholder id is replaced when the
            // document is inserted.
            _DocID = NextDocID;
		    _DTS = _DocumentExtension.DefaultDTS;
		    _UserID = _DocumentExtension.DefaultUserID;
		    _FileExtension = _DocumentExtension.DefaultFileExtension;
            // Rules are checked at once, so a new object's broken rules are known before any
            // property is set.
            ValidationRules.CheckRules();
        }

        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.ReadData", this.GetHashCode());
            try
            {
                _DocID = dr.GetInt32("DocID"); // Explicit
            _LibTitle = dr.GetString("LibTitle"); // Explicit
                _DocContent = (byte[])dr.GetValue("DocContent"); // Explicit
            _DocAscii = dr.GetString("DocAscii"); // Explicit
            _Config = dr.GetString("Config"); // Explicit
            _DTS = dr.GetDateTime("DTS"); // Explicit
            _UserID = dr.GetString("UserID"); // Explicit
                
                // The 8-byte row version kept for updateDocument, which receives it as
                // @LastChanged.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8); // Timestamp
            _FileExtension = dr.GetString("FileExtension"); // Explicit
            // Child counts come with the row, so the collection getters can load children on first
            // access.
            _DocumentDROUsageCount = dr.GetInt32("DROUsageCount");
            _DocumentEntryCount = dr.GetInt32("EntryCount");
            _DocumentPdfCount = dr.GetInt32("PdfCount");
                // Marks the object as loaded: not new and not dirty.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.ReadData", ex);
                // The message is kept in ErrorMessage before the wrapped exception is thrown.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Document.ReadData", ex);
            }
        }
        #region FetchingOverrideMethodsAndStoredProcedures 
        /// <summary>
        /// Factory method. Loads a <see cref="Document"/> object, based on given parameters.
        /// </summary>
        /// <param name="criteria">The PK criteria.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
        if (_MyLog.IsDebugEnabled)
            _MyLog.DebugFormat("[{0}] Document.DataPortal_Fetch", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			    {
                    // Child objects read the connection from LocalContext["cn"], so it is stored
                    // before any child is loaded or written.
                    ApplicationContext.LocalContext["cn"] = cn;
                    
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocument";
    			        cm.Parameters.AddWithValue("@DocID", criteria.DocID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // No row: ErrorMessage is set and nothing is thrown. Get turns this
                            // into a null result.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
    				        // getDocument must return four result sets in this order: document
    				        // row, DRO usages, entries, PDFs. Each NextResult moves to the next
    				        // one.
    				        ReadData(dr);
    					dr.NextResult();
					_DocumentDROUsages = DocumentDROUsages.Get(dr);
					dr.NextResult();
					_DocumentEntries = DocumentEntries.Get(dr);
					dr.NextResult();
					_DocumentPdfs = DocumentPdfs.Get(dr);
                        }
                    }
                    // The "cn" entry is removed only when running on the client; elsewhere it
                    // stays in LocalContext.
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");

                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Document.DataPortal_Fetch", ex);
            }
        }

        /// <summary>
        /// Factory method. Inserts a <see cref="Document"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			    {
                    ApplicationContext.LocalContext["cn"] = cn;
                    
                    SQLInsert();
                    
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");

                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Document.DataPortal_Insert", ex);
            }
            finally
            {
                if (_MyLog.IsDebugEnabled)
                    _MyLog.DebugFormat("[{0}] Document.DataPortal_Insert", this.GetHashCode());
            }
        }
        /// <summary>
        /// Factory method. Inserts a <see cref="Document"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // Nothing is written when neither the document nor any loaded child has changes.
            if (!IsDirty) 
            {
                return;
            }


            try
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addDocument";
                    cm.Parameters.AddWithValue("@LibTitle", _LibTitle);
                    cm.Parameters.AddWithValue("@DocContent", _DocContent);
                    cm.Parameters.AddWithValue("@DocAscii", _DocAscii);
                    cm.Parameters.AddWithValue("@Config", _Config);
                    // The datetime parameter is sent only for years 1753 to 9999. An unset
                    // DateTime (year 1), for example, is not sent, and addDocument runs without
                    // @DTS.
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                    cm.Parameters.AddWithValue("@UserID", _UserID);
                    cm.Parameters.AddWithValue("@FileExtension", _FileExtension);

                    SqlParameter outDocID = new SqlParameter("@newDocID", SqlDbType.Int);
                    outDocID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(outDocID);
                    SqlParameter outLastChanged = new System.Data.SqlClient.SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    outLastChanged.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(outLastChanged);
                    
                    cm.ExecuteNonQuery();
                    // The new id replaces the placeholder from NextDocID.
                    _DocID = (int)cm.Parameters["@newDocID"].Value;
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                MarkOld();
                // Children are written after MarkOld and after _DocID holds the new id, because
                // each child collection receives this document. Order: entries, DRO usages, PDFs.
                if (_DocumentEntries != null) _DocumentEntries.Update(this);
                if (_DocumentDROUsages != null) _DocumentDROUsages.Update(this);
                if (_DocumentPdfs != null) _DocumentPdfs.Update(this);
                if (_MyLog.IsDebugEnabled)
                    _MyLog.DebugFormat("[{0}] Document.SQLInsert", this.GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Document.SQLInsert", ex);
            }
        }


        /// <summary>
        /// Add a new Document The addDocument Stored Procedure also adds any child objects (e.g. DocumentEntry)
        /// This is a static method to allow an object to be added without instantiating a new Document object
        /// </summary>
        /// <param name="cn">A Connection</param>
        /// <param name="ref int docID">out integer for new object</param>
        /// <param name="libTitle">of type string Not Null</param>
        /// <param name="docContent">of type object</param>
        /// <param name="docAscii">of type string Not Null</param>
        /// <param name="config">of type string</param>
        /// <param name="dts">of type System.DateTime</param>
        /// <param name="userID">of type string Not Null</param>
        /// <param name="fileExtension">of type string Not Null</param>
        /// <returns>newLastChanged</returns>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int docID, string libTitle, byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.Add", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addDocument";
                    cm.Parameters.AddWithValue("@LibTitle", libTitle);
                    cm.Parameters.AddWithValue("@DocContent", docContent);
                    cm.Parameters.AddWithValue("@DocAscii", docAscii);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UserID", userID);
                    cm.Parameters.AddWithValue("@FileExtension", fileExtension);

                    SqlParameter outDocID = new SqlParameter("@newDocID", SqlDbType.Int);
                    outDocID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(outDocID);
                    SqlParameter outLastChanged = new System.Data.SqlClient.SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
                    outLastChanged.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(outLastChanged);
                    
                    cm.ExecuteNonQuery();
                    // docID receives the new id. The returned bytes are the new row version.
                    docID = (int)cm.Parameters["@newDocID"].Value;
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.Add", ex);
                throw new DbCslaException("Document.Add", ex);
            }
        }

        /// <summary>
        /// Factory method. Updates a <see cref="Document"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.DataPortal_Update", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			    {
                    ApplicationContext.LocalContext["cn"] = cn;
                    
                    SQLUpdate();
                    
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");

                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.DataPortal_Update", ex);
                _ErrorMessage = ex.Message;
                // A conflict whose message ends with "has been edited by another user." is logged
                // and kept in ErrorMessage but not thrown, so Save returns normally. Callers must
                // check ErrorMessage to see it. All other errors are rethrown.
                if (!ex.Message.EndsWith("has been edited by another user."))
                    throw ex;
            }
        }
        /// <summary>
        /// Factory method. Updates a <see cref="Document"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.SQLUpdate", this.GetHashCode());
            try
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // updateDocument runs only when the document's own fields changed. Child-only
                // changes skip it but still reach the children below.
                if (base.IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateDocument";
                        cm.Parameters.AddWithValue("@DocID", _DocID);
                        cm.Parameters.AddWithValue("@LibTitle", _LibTitle);
                        cm.Parameters.AddWithValue("@DocContent", _DocContent);
                        cm.Parameters.AddWithValue("@DocAscii", _DocAscii);
                        cm.Parameters.AddWithValue("@Config", _Config);
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                        cm.Parameters.AddWithValue("@UserID", _UserID);
                        // Row version from the last read or write, sent as @LastChanged. The value
                        // returned in @newLastChanged replaces it, so the next update sends the
                        // current one.
                        cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
                        cm.Parameters.AddWithValue("@FileExtension", _FileExtension);
                        SqlParameter outLastChanged = new System.Data.SqlClient.SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        outLastChanged.Direction = System.Data.ParameterDirection.Output;
                        cm.Parameters.Add(outLastChanged);
                        
                        cm.ExecuteNonQuery();
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                MarkOld();
                if (_DocumentEntries != null) _DocumentEntries.Update(this);
                if (_DocumentDROUsages != null) _DocumentDROUsages.Update(this);
                if (_DocumentPdfs != null) _DocumentPdfs.Update(this);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.SQLUpdate", ex);
                _ErrorMessage = ex.Message;
                // Same rule as in DataPortal_Update: the "edited by another user" message is
                // stored in ErrorMessage and not thrown.
                if (!ex.Message.EndsWith("has been edited by another user."))
                    throw ex;
            }
        }

        /// <summary>
        /// The internal Update() procedure replaces DataPortal_Update() in children and switches
        /// for new processing in a parent object.  A parent Update() does not take a SqlConnection cn
        /// in it's declaration.
        /// The parent sets a database connection and starts transactions in its Update() method
        /// and only the child objects use the LocalContext["cn"] for their connection.  There should
        /// be only one connection and it should be the root connection from this routine.
        /// </summary>
        internal void Update() 
        {
            // Uses the connection the parent stored in LocalContext["cn"], which must be set
            // before this is called.
            if (!IsDirty) return;
            if (base.IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // IsNew chooses addDocument or updateDocument. Add also writes the new id into
                // _DocID through ref.
                if (IsNew)
                    _LastChanged = Add(cn, ref _DocID, _LibTitle, _DocContent, _DocAscii, _Config, _DTS, _UserID, _FileExtension);
                else
                    _LastChanged = Update(cn, ref _DocID, _LibTitle, _DocContent, _DocAscii, _Config, _DTS, _UserID, ref _LastChanged, _FileExtension);
                MarkOld();
            }
            if (_DocumentEntries != null) _DocumentEntries.Update(this);
            if (_DocumentDROUsages != null) _DocumentDROUsages.Update(this);
            if (_DocumentPdfs != null) _DocumentPdfs.Update(this);
        }

        /// <summary>
        /// Updates a Document All child objects must do their own update now.
        /// This is a static method to allow an object to be added without instantiating a new Document object
        /// </summary>
        /// <param name="cn">A Connection to use</param>
        /// <param name="ref int docID">out integer used for new objects</param>
        /// <param name="libTitle">of type string Not Null</param>
        /// <param name="docContent">of type object</param>
        /// <param name="docAscii">of type string Not Null</param>
        /// <param name="config">of type string</param>
        /// <param name="dts">of type System.DateTime</param>
        /// <param name="userID">of type string Not Null</param>
        /// <param name="ref byte[] lastChanged">of type object</param>
        /// <param name="fileExtension">of type string Not Null</param>
        /// <returns>newLastChanged</returns>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int docID, string libTitle, byte[] docContent, string docAscii, string config, DateTime dts, string userID, ref byte[] lastChanged, string fileExtension)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.Update", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateDocument";
                    cm.Parameters.AddWithValue("@DocID", docID);
                    cm.Parameters.AddWithValue("@LibTitle", libTitle);
                    cm.Parameters.AddWithValue("@DocContent", docContent);
                    cm.Parameters.AddWithValue("@DocAscii", docAscii);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UserID", userID);
                    cm.Parameters.AddWithValue("@LastChanged", lastChanged);
                    cm.Parameters.AddWithValue("@FileExtension", fileExtension);
                    SqlParameter outLastChanged = new System.Data.SqlClient.SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    outLastChanged.Direction = System.Data.ParameterDirection.Output;
                    cm.Parameters.Add(outLastChanged);

                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.Update", ex);
                throw new DbCslaException("Document.Update", ex);
            }
        }

        #endregion DataAccess

        #region ManageChildren

        /// <summary>
        /// Factory method. Deletes a <see cref="Document"/> object, based on given criteria.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Runs the same deleteDocument procedure with this object's DocID.
            DataPortal_Delete(new PKCriteria(_DocID));
        }
        /// <summary>
        /// Factory method. Deletes a <see cref="Document"/> object, based on given criteria.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.DataPortal_Delete", this.GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteDocument";
                        cm.Parameters.AddWithValue("@DocID", criteria.DocID);

            cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Document.DataPortal_Delete", ex);
            }
        }

        /// <summary>
        /// Delete an Document should also delete any child objects (e.g. DocumentEntry)
        /// This is a static method to allow an object to be added without instantiating a new Document object
        /// </summary>
        /// <param name="cn">A Connection</param>
        /// <param name="docID">of type integer</param>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int docID)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Document.Remove", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "deleteDocument";
                    cm.Parameters.AddWithValue("@DocID", docID);

                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Document.Remove", ex);
                throw new DbCslaException("Document.Remove", ex);
            }
        }

        #endregion ManageChildren

        #region Exists

        /// <summary>
        /// Factory Method - Returns True if an Document with this primary key exists in the database
        /// </summary>
        /// <param name="docID">The DocID to look for</param>
        /// <returns>True if object with given ID exists in the data store</returns>
        public static bool Exists(int docID)
        {
            try
            {
                ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(docID));
                return result.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Document.Exists", ex);
            }
        }

        /// <summary>
        /// The primary key criteria used to fetch and delete a Document.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _DocID;
            public int DocID
            {
                get { return _DocID; }
            }
            public PKCriteria(int docID)
            {
                _DocID = docID;
            }
        }

        #region ExistsCommand

        /// <summary>
        /// The Exists function looks into the database and finds out if
        /// the Document already exists.
        /// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {
            private int _DocID;
            private bool _exists;

            /// <summary>
            /// Returns the properties
            /// </summary>
            public bool Exists
            {
                get { return _exists; }
            }

            /// <summary>
            /// The constructor
            /// </summary>
            /// <param name="docID">The DocID.</param>
            public ExistsCommand(int docID)
            {
                _DocID = docID;
            }

            /// <summary>
            /// This does the execution testing
            /// </summary>
            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled)
                    _MyLog.DebugFormat("[{0}] Document.DataPortal_Execute", this.GetHashCode());
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        // This command opens its own connection.
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsDocument";
                            cm.Parameters.AddWithValue("@DocID", _DocID);
                            // The cast requires existsDocument to return an int. Any count above 0
                            // means the document exists.
                            int count = (int)cm.ExecuteScalar();
                            _exists = (count > 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled)
                        _MyLog.Error("Document.DataPortal_Execute", ex);
                    throw new DbCslaException("Document.DataPortal_Execute", ex);
                }
            }
        }

        #endregion ExistsCommand

        #endregion Exists
        #endregion FetchingOverrideMethodsAndStoredProcedures

        #region Extension

        [Serializable]
        class extensionBase
            {
            /// <summary>
            /// Defaults used by DataPortal_Create. DocumentExtension overrides none of them, so
            /// these values apply.
            /// </summary>
            public virtual DateTime DefaultDTS {
                get { return DateTime.Now; }
            }

            public virtual string DefaultUserID {
                get { return ObvolorSettings.UserID; }
            }

            public virtual string DefaultFileExtension {
                get { return ".Doc"; }
            }
            public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddValidationRules(ValidationRules rules) { }
            public virtual void AddInstanceValidationRules(ValidationRules rules) { }
        }

        [Serializable]
        class DocumentExtension : extensionBase { }

        DocumentExtension _DocumentExtension = new DocumentExtension();
        #endregion
        #endregion
    }
}
