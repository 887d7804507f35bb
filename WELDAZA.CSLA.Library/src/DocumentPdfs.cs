namespace WELDAZA.CSLA.Library
{
    using System;
    using Csla;
    using Csla.Server;
    using System.ComponentModel;
    using Csla.Data;

    /// <summary>
    /// DocumentPdfs.cs
    /// A collection of DocumentPdf objects.
    /// You can control the Row Limit from the segment
    /// See the DataPortal_Fetch(criteria) event.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(DocumentPdfsConverter))]
    public class DocumentPdfs : BusinessListBase<DocumentPdfs, DocumentPdf>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
        private static readonly log4net.ILog _MyLog =
          log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Generic Methods

        /// <summary>
        /// Tell us about our ErrorMessage
        /// </summary>
        /// <value></value>
        /// <returns>Our Error Message</returns>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// Get a DocumentPdf by its key
        /// </summary>
        /// <param name="Key">The DebugStatusTopRowPageLengthLeftMarginPageWidthTopFkey of the item to find</param>
        /// <returns>Our item</returns>
        public DocumentPdf this[int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth]
        {
            get
            {
                foreach (DocumentPdf item in this)
                {
                    if (item.DebugStatus == debugStatus && item.TopRow == topRow && item.PageLength == pageLength && item.LeftMargin == leftMargin && item.PageWidth == pageWidth)
                        return item;
                }
                return null;
            }
        }

        /// <summary>
        /// Retrieve the Collection for EF Shadowing
        /// </summary>
        public System.Collections.Generic.IList<DocumentPdf> Items
        {
            // This is the wrapped inner list, so changes made through it bypass the collection's
            // own add and remove handling.
            get { return base.Items; }
        }

        /// <summary>
        /// Find an DocumentPdf based on the key
        /// </summary>
        /// <returns>DocumentPdf</returns>
        public DocumentPdf GetItem(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
        {
            foreach (DocumentPdf item in this)
            {
                if (item.DebugStatus == debugStatus && item.TopRow == topRow && item.PageLength == pageLength && item.LeftMargin == leftMargin && item.PageWidth == pageWidth)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Create a new DocumentPdf
        /// </summary>
        /// <param name="debugStatus">DebugStatus</param>
        /// <param name="topRow">TopRow</param>
        /// <param name="pageLength">PageLength</param>
        /// <param name="leftMargin">LeftMargin</param>
        /// <param name="pageWidth">PageWidth</param>
        /// <param name="pageCount">PageCount</param>
        /// <returns>DocumentPdf</returns>
        public DocumentPdf Add(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount)
        {
            // Each key may appear only once: a second Add with the same five values throws rather
            // than replacing. PageCount is not part of the key.
            if (!Contains(debugStatus, topRow, pageLength, leftMargin, pageWidth))
            {
                DocumentPdf item = DocumentPdf.New(debugStatus, topRow, pageLength, leftMargin, pageWidth, pageCount);
                Add(item);
                return item;
            }
            throw new InvalidOperationException("pdf already exists");
        }

        /// <summary>
        /// Delete the DocumentPdf
        /// </summary>
        /// <param name="debugStatus">DebugStatus</param>
        /// <param name="topRow">TopRow</param>
        /// <param name="pageLength">PageLength</param>
        /// <param name="leftMargin">LeftMargin</param>
        /// <param name="pageWidth">PageWidth</param>
        public void Remove(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
        {
            // Stops after the first match, because removing and then continuing the same
            // enumeration would throw. The base list keeps removed children in DeletedList until
            // Update.
            foreach (DocumentPdf item in this)
            {
                if (item.DebugStatus == debugStatus && item.TopRow == topRow && item.PageLength == pageLength && item.LeftMargin == leftMargin && item.PageWidth == pageWidth)
                {
                    Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks if DocumentPdf exists
        /// </summary>
        /// <paramref name="DebugStatus"/>
        /// <paramref name="TopRow"/>
        /// <paramref name="PageLength"/>
        /// <paramref name="LeftMargin"/>
        /// <paramref name="PageWidth"/>
        /// <returns>true or false</returns>
        public bool Contains(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
        {
            foreach (DocumentPdf item in this)
            {
                if (item.DebugStatus == debugStatus && item.TopRow == topRow && item.PageLength == pageLength && item.LeftMargin == leftMargin && item.PageWidth == pageWidth)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if DocumentPdf has been deleted
        /// </summary>
        /// <paramref name="DebugStatus"/>
        /// <paramref name="TopRow"/>
        /// <paramref name="PageLength"/>
        /// <paramref name="LeftMargin"/>
        /// <paramref name="PageWidth"/>
        /// <returns>true or false</returns>
        public bool ContainsDeleted(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
        {
            // Searches removed items that are still waiting for Update.
            foreach (DocumentPdf item in DeletedList)
                if (item.DebugStatus == debugStatus && item.TopRow == topRow && item.PageLength == pageLength && item.LeftMargin == leftMargin && item.PageWidth == pageWidth) return true;
            return false;
        }

        #endregion

        #region ValidationRules

        /// <summary>
        /// Determines if is dirty in the current context.
        /// </summary>
        /// <returns>True if is dirty; otherwise false.</returns>
        public bool IsDirtyList(System.Collections.Generic.List<object> list)
        {
            // A removed item already in the database is a pending change; a removed new item is
            // not.
            foreach (DocumentPdf item in DeletedList)
                if (!item.IsNew) return true;

            foreach (DocumentPdf item in this)
                if (item.IsDirtyList(list))
                    return true;

            return false;
        }

        public override bool IsValid
        {
            // A fresh empty list on each call.
            get { return IsValidList(new System.Collections.Generic.List<object>()); }
        }

        /// <summary>
        /// Determines if all items have valid data in the current context
        /// </summary>
        /// <returns>True if all items have valid data; otherwise false.</returns>
        public bool IsValidList(System.Collections.Generic.List<object> list)
        {
            // Stops at the first invalid item; an empty collection is valid.
            foreach (DocumentPdf item in this)
            {
                if (!item.IsValidList(list))
                {
                    return false;
                }
            }
            return true;
        }

        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules retval = null;
                foreach (DocumentPdf item in this)
                {
                    // Returns the first item that reports broken rules; null when none does or the
                    // list is empty.
                    if ((retval = item.HasBrokenRules) != null) return retval;
                }
                return retval;
            }
        }

        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = HasBrokenRules;
                return hbr != null ? hbr.BrokenRules : null;
            }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory Method. Creates a new DocumentPdfs collection.
        /// </summary>
        /// <returns>A DocumentPdfs collection.</returns>
        internal static DocumentPdfs New()
        {
            return new DocumentPdfs();
        }

        /// <summary>
        /// Factory Method. Gets a DocumentPdfs collection.
        /// </summary>
        internal static DocumentPdfs Get(SafeDataReader dr)
        {
            return new DocumentPdfs(dr);
        }

        /// <summary>
        /// Factory Method. Gets a DocumentPdfs collection.
        /// </summary>
        public static DocumentPdfs GetByDocID(int docID)
        {
            try
            {
                // Fetch runs DataPortal_Fetch with this criteria; any failure comes back wrapped
                // in DbCslaException.
                return DataPortal.Fetch<DocumentPdfs>(new DocIDCriteria(docID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DocumentPdfs.GetByDocID", ex);
            }
        }
        #endregion

        #region Constructors

        private DocumentPdfs()
        {
            // At this time we just use the static new and get methods,
            // to enable possible use of factory methods and dependancy
            // injection as well as possible use with WPF.

            // We also then call MarkAsChild() to indicate this object is a 
            // child of another type

            MarkAsChild();
        }

        /// <summary>
        /// Used by our Get Factory Method
        /// </summary>
        internal DocumentPdfs(SafeDataReader dr)
        {
            MarkAsChild();
            // Reads from the reader's current position to its end.
            Fetch(dr);
        }
        #endregion

        #region Data Access Portal

        /// <summary>
        /// Load the collection from a data reader
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            // Events are off during the bulk load so bound grids do not redraw for every row.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(DocumentPdf.Get(dr));
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Load the collection for a document
        /// </summary>
        private void DataPortal_Fetch(DocIDCriteria criteria)
        {
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentPdfs.DataPortal_FetchDocID", this.GetHashCode());
            try
            {
                // The connection, command and reader are disposed when their blocks end, including
                // on error.
                using (System.Data.SqlClient.SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (System.Data.SqlClient.SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getPdfsByDocID";
                        // One DocID selects all stored copies of that document.
                        cm.Parameters.AddWithValue("@DocID", criteria.DocID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // Same row-by-row load as Fetch(dr).
                            while (dr.Read())
                                this.Add(new DocumentPdf(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentPdfs.DataPortal_FetchDocID", ex);
                throw new DbCslaException("DocumentPdfs.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Save the collection's changes for a document
        /// </summary>
        internal void Update(Document document)
        {
            this.RaiseListChangedEvents = false;
            // Deletions run first, so that a copy removed and re-added with the same five key
            // values has its old row gone before the new one is inserted.
            try
            {
                // update (thus deleting) any deleted child objects
                foreach (DocumentPdf item in DeletedList)
                    item.DeleteSelf(document);
                // now clear the deleted objects from the list
                DeletedList.Clear();
                // add/update any current child objects
                foreach (DocumentPdf item in this)
                {
                    // New items insert and the rest update; each one skips itself when unchanged.
                    if (item.IsNew)
                        item.Insert(document);
                    else
                        item.Update(document);
                }
            }
            finally
            {
                // Events come back on even if a save call throws.
                this.RaiseListChangedEvents = true;
            }
        }

        #endregion

        #region ICustomTypeDescriptor impl

        public String GetClassName()
        { return TypeDescriptor.GetClassName(this, true); }
        public AttributeCollection GetAttributes()
        { return TypeDescriptor.GetAttributes(this, true); }
        public String GetComponentName()
        { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter()
        { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent()
        { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty()
        { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType)
        { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents()
        { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// The properties describe this collection, so it is their owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        { return this; }

        /// <summary>
        /// Called to get the properties of this type. Returns properties with certain
        /// attributes. this restriction is not implemented here.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        { return GetProperties(); }

        /// <summary>
        /// Called to get the properties of this type.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            // Iterate the list
            for (int i = 0; i < this.Items.Count; i++)
            {
                // Create a property descriptor for the item and add to the property descriptor collection
                DocumentPdfsPropertyDescriptor pd = new DocumentPdfsPropertyDescriptor(this, i);
                // One descriptor per index, so a property grid shows each copy as its own row.
                pds.Add(pd);
            }
            // return the property descriptor collection
            return pds;
        }

        #endregion

        #region External Access

        /// <summary>
        /// Serializable so that the criteria can cross the data portal.
        /// </summary>
        [Serializable]
        private class DocIDCriteria
        {
            private int _DocID;

            public DocIDCriteria(int docID)
            {
                _DocID = docID;
            }
            public int DocID
            {
                get { return _DocID; }
                set { _DocID = value; }
            }
        }

        #endregion

        #region Death/Finialization Counting
        // used for seeing how many objects we create and do not get rid of when we are done
        static int _CountCreated = 0;

        private string _ErrorMessage = string.Empty;

        static int IncrementCountCreated
        {
            get
            {
                return _CountCreated += 1;
            }
        }
        public static int CountCreated
        {
            get
            {
                return _CountCreated;
            }
        }

        static int _CountDisposed = 0;
        public static int CountNotDisposed
        {
            get
            {
                return _CountCreated - _CountDisposed;
            }
        }
        static int _CountFinalized = 0;
        public static int CountNotFinalized
        {
            get
            {
                return _CountCreated - _CountFinalized;
            }
        }


        /// <summary>
        /// Field initializer, so every constructor counts the instance.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        ~DocumentPdfs()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            // A repeated call returns early so the instance is counted only once.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }

        private bool _Disposed = false;

        #endregion

    }
}
