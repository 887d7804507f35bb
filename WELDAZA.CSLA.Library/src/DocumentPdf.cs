namespace WELDAZA.CSLA.Library
{
    using System;
    using Csla;
    using Csla.Server;
    using Csla.Data;

    /// <summary>
    /// DocumentPdf
    /// DocumentPdf <DocumentPdf>
    /// Multiple different parents
    /// Created by CSLAGenCode Friday, August 01, 2008
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(DocumentPdfConverter))]
    public class DocumentPdf : BusinessBase<DocumentPdf>, IVEHasBrokenRules, IDisposable
    {
        #region Variables

        /// <summary>
        /// Excluded from serialization, so a copied object shares the one static logger instead of
        /// carrying its own.
        /// </summary>
        [NonSerialized]
        private static readonly log4net.ILog _MyLog =
          log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared counter for all instances; each new object takes the next value through
        /// DocumentPdfUnique.
        /// </summary>
        private static int _DocumentPdfUnique = 0;
        private string _ErrorMessage = string.Empty;
        private int _DebugStatus;
        private int _TopRow;
        private int _PageLength;
        private int _LeftMargin;
        private int _PageWidth;
        private double _PageCount;
        private byte[] _DocPdf;
        /// <summary>
        /// This default is always replaced: the constructors use DefaultDTS and Fetch reads DTS
        /// from the row.
        /// </summary>
        private DateTime _DTS = default(DateTime);
        private string _UserID = string.Empty;
        /// <summary>
        /// Eight-byte row version from the database. Fetch copies exactly 8 bytes into this buffer,
        /// so it must exist before Fetch runs; field initializers run before the constructor body,
        /// which guarantees that.
        /// </summary>
        private byte[] _LastChanged = new byte[8];

        // used to track if we are checking broken rules now. Thus enables us to prevent repeatedly checking broken rules
        [NonSerialized]
        private bool _CheckingBrokenRules = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a child object with default DTS and UserID; the five key values and PageCount
        /// stay 0.
        /// </summary>
        public DocumentPdf()
        {
            // At this time we just use the static new and get methods,
            // to enable possible use of factory methods and dependancy
            // injection as well as possible use with WPF.

            // We also then call MarkAsChild() to indicate this object is a 
            // child of another type
            MarkAsChild();

            // Initialize defaults if new:
            _DTS = _DocumentPdfExtension.DefaultDTS;
            _UserID = _DocumentPdfExtension.DefaultUserID;

            // Validate the object's starting state:
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Reached through New. It sets the five key values that identify a copy within its
        /// document; they have no setters afterwards.
        /// </summary>
        private DocumentPdf(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount)
        {
            // At this time we just use the static new and get methods,
            // to enable possible use of factory methods and dependancy
            // injection as well as possible use with WPF.

            // We also then call MarkAsChild() to indicate this object is a 
            // child of another type
            MarkAsChild();

            // Initialize defaults if new:
            _DTS = _DocumentPdfExtension.DefaultDTS;
            _UserID = _DocumentPdfExtension.DefaultUserID;

            _DebugStatus = debugStatus;
            _TopRow = topRow;
            _PageLength = pageLength;
            _LeftMargin = leftMargin;
            _PageWidth = pageWidth;
            _PageCount = pageCount;
            // Validate the object's starting state:
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loading constructor with no defaults and no rule check: every field comes from the
        /// current reader row, and Fetch marks the object old.
        /// </summary>
        internal DocumentPdf(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// Field initializer, so each instance takes its number once, at construction. For example,
        /// the third object created gets 3. GetIdValue returns this number.
        /// </summary>
        private int _MyDocumentPdfUnique = DocumentPdfUnique;

        #endregion

        #region Business Properties and Methods

        /// <summary>
        /// Tell us about our error message
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// DataObjectField(true, true) flags these values to data-binding tools as primary key and
        /// identity. Together the five are the lookup key DocumentPdfs searches on.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int DebugStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Passing true makes CanReadProperty throw when reading is not allowed, instead of
                // returning false.
                CanReadProperty("DebugStatus", true);
                return _DebugStatus;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public int TopRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("TopRow", true);
                return _TopRow;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public int PageLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("PageLength", true);
                return _PageLength;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public int LeftMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("LeftMargin", true);
                return _LeftMargin;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public int PageWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("PageWidth", true);
                return _PageWidth;
            }
        }

        public double PageCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("PageCount", true);
                return _PageCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("PageCount", true);
                // An equal value skips PropertyHasChanged, so setting the same count neither marks
                // the object dirty nor reruns rules.
                if (_PageCount != value)
                {
                    _PageCount = value;
                    PropertyHasChanged();
                }
            }
        }
        public byte[] DocPdf
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocPdf", true);
                return _DocPdf;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DocPdf", true);
                // Compares array references, not contents. A new array with identical bytes still
                // marks the object dirty, while changing bytes inside the current array does not.
                if (_DocPdf != value)
                {
                    _DocPdf = value;
                    PropertyHasChanged();
                }
            }
        }
        public DateTime DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DTS", true);
                if (_DTS != value)
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }
        public string UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("UserID", true);
                // Null is stored as empty, so UserID never returns null; StringRequired then
                // reports it as broken.
                if (value == null) value = string.Empty;
                if (_UserID != value)
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Get an id value for the DocumentPdf.
        /// MUST BE Unique!!! For grid form.
        /// </summary>
        protected override object GetIdValue()
        {
            // Identity comes from the creation counter, not the key fields, so two objects with
            // equal keys still count as distinct in grids.
            return MyDocumentPdfUnique;
        }

        #endregion

        #region ValidationRules

        /// <summary>
        /// Determines if is dirty in the current context.
        /// </summary>
        /// <returns>True if is dirty; otherwise false.</returns>
        public override bool IsDirty
        {
            get { return base.IsDirty; }
        }

        /// <summary>
        /// Determines if is dirty in the current list context.
        /// </summary>
        /// <param name="list"></param>
        /// <returns>True if is dirty; otherwise false.</returns>
        public bool IsDirtyList(System.Collections.Generic.List<object> list)
        {
            // The list argument is not consulted; the result equals IsDirty.
            return base.IsDirty;
        }

        /// <summary>
        /// Determines if has valid data; a new object that is not dirty counts as valid.
        /// </summary>
        /// <returns>True if has valid data; otherwise false.</returns>
        public override bool IsValid
        {
            get
            {
                // A new object nobody has edited counts as valid even if its default UserID breaks
                // a rule, so an untouched new item does not make the parent list invalid.
                if (IsNew && !IsDirty)
                    return true;
                return base.IsValid;
            }
        }

        /// <summary>
        /// Determines if has valid data in the current context; a new object that is not dirty counts as valid.
        /// </summary>
        /// <param name="list"></param>
        /// <returns>True if has valid data; otherwise false.</returns>
        public bool IsValidList(System.Collections.Generic.List<object> list)
        {
            if (IsNew && !IsDirty)
                return true;
            return base.IsValid;
        }

        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // A re-entrant call made while this check is running returns null.
                if (_CheckingBrokenRules)
                    return null;
                // Any broken rule on this object makes the object itself the result.
                if (this.BrokenRulesCollection.Count > 0)
                    return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules retval = null;

                    return retval;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }

            }
        }

        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = HasBrokenRules;
                // When this object holds the broken rules, its own collection is returned.
                if (Equals(hbr))
                    return BrokenRulesCollection;
                else
                    return hbr != null ? hbr.BrokenRules : null;
            }
        }


        #endregion

        #region Authorization Rules

        protected override void AddBusinessRules()
        {
            // UserID must be non-empty and at most 100 characters; these are the only validation
            // rules.
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired,
              "UserID");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength,
              new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));
        }

        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// Always true: no per-operation permission check is made.
        /// </summary>
        public static bool CanAddObject()
        {
            return true;
        }

        public static bool CanGetObject()
        {
            return true;
        }

        public static bool CanDeleteObject()
        {
            return true;
        }

        public static bool CanEditObject()
        {
            return true;
        }

        #endregion

        #region Factory Methods

        public int CurrentEditLevel
        {
            get { return EditLevel; }
        }

        private static int DocumentPdfUnique
        {
            // Increments before returning, so the first value handed out is 1, never 0.
            get { return _DocumentPdfUnique += 1; }
        }

        public int MyDocumentPdfUnique
        {
            get { return _MyDocumentPdfUnique; }
        }

        /// <summary>
        /// The new child keeps IsNew, so DocumentPdfs.Update sends it to Insert.
        /// </summary>
        internal static DocumentPdf New(int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount)
        {
            return new DocumentPdf(debugStatus, topRow, pageLength, leftMargin, pageWidth, pageCount);
        }

        internal static DocumentPdf Get(SafeDataReader dr)
        {
            return new DocumentPdf(dr);
        }
        #endregion

        #region Data Access

        // This is private Extension Base class. It enables us to move part of the Data Access implementation
        // out to an external library but still have complete access to the business class (stronger 
        // encapsulation than if it were a public base class).
        // It only supports the old n-tier style extension, not the stored proc extension
        [Serializable]
        private class extensionBase
        {
            public virtual DateTime DefaultDTS
            {
                // Local time at creation, not UTC.
                get { return DateTime.Now; }
            }

            public virtual string DefaultUserID
            {
                get { return Jaldalin.Base.Library.ObvolorSettings.UserID; }
            }

            #region Authorization Rules
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }

            #endregion

            #region Validation Rules

            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            #endregion
        }


        // Default to base that has no extra functionality
        [Serializable]
        private class DocumentPdfExtension : extensionBase
        {
        }
        private DocumentPdfExtension _DocumentPdfExtension = new DocumentPdfExtension();

        private void Fetch(SafeDataReader dr)
        {
            // The hash code tags the log line so that calls on one object can be followed.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentPdf.FetchDR", this.GetHashCode());
            try
            {
                _DebugStatus = dr.GetInt32("DebugStatus");
                _TopRow = dr.GetInt32("TopRow");
                _PageLength = dr.GetInt32("PageLength");
                _LeftMargin = dr.GetInt32("LeftMargin");
                _PageWidth = dr.GetInt32("PageWidth");
                _PageCount = dr.GetDouble("PageCount");
                // Read as a whole value because the PDF length is not known beforehand, unlike the
                // fixed 8 bytes of LastChanged.
                _DocPdf = (byte[])dr.GetValue("DocPdf");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                dr.GetBytes("LastChanged", 0L, _LastChanged, 0, 8);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentPdf.FetchDR", ex);
                // Failure is logged, then rethrown wrapped; MarkOld is not reached.
                throw new DbCslaException("DocumentPdf.Fetch", ex);
            }
            // Clean and not new, so a later save goes through Update rather than Insert.
            MarkOld();
        }

        internal void Insert(Document myDocument)
        {
            // An unchanged object makes no database call.
            if (!IsDirty) return;

            // Uses the connection the saving parent stored in LocalContext under "cn".
            System.Data.SqlClient.SqlConnection myConnection =
              (System.Data.SqlClient.SqlConnection)ApplicationContext.LocalContext["cn"];

            // The returned value replaces the row version held in _LastChanged.
            _LastChanged = Pdf.Add(myConnection,
              myDocument,
              _DebugStatus,
              _TopRow,
              _PageLength,
              _LeftMargin,
              _PageWidth,
              _PageCount,
              _DocPdf,
              _DTS,
              _UserID);
            // After the insert the object is old and clean, so the next save updates it.
            MarkOld();
        }

        internal void Update(Document myDocument)
        {
            if (!IsDirty) return;

            System.Data.SqlClient.SqlConnection myConnection =
              (System.Data.SqlClient.SqlConnection)ApplicationContext.LocalContext["cn"];

            // _LastChanged goes in by ref and is then also assigned the return value, so it ends
            // up holding the returned version.
            _LastChanged = Pdf.Update(myConnection,
              myDocument.DocID,
              _DebugStatus,
              _TopRow,
              _PageLength,
              _LeftMargin,
              _PageWidth,
              _PageCount,
              _DocPdf,
              _DTS,
              _UserID,
              ref _LastChanged);
            MarkOld();
        }
        internal void DeleteSelf(Document myDocument)
        {
            if (!IsDirty) return;
            // A new object was never stored, so there is no row to remove.
            if (IsNew) return;

            System.Data.SqlClient.SqlConnection myConnection =
              (System.Data.SqlClient.SqlConnection)ApplicationContext.LocalContext["cn"];

            // The row is identified by DocID plus the five key values; PageCount, the PDF bytes
            // and the user are not sent.
            Pdf.Remove(myConnection,
              myDocument.DocID,
              _DebugStatus,
              _TopRow,
              _PageLength,
              _LeftMargin,
              _PageWidth);
            // Left new, so a later save would insert it again.
            MarkNew();
        }
        #endregion

        #region Death/Finalization COunting
        // used for seeing how many objects we create and do not get rid of when we are done
        static int _CountCreated = 0;

        static int IncrementCountCreated
        {
            get
            {
                // Increments before returning, so counting starts at 1.
                return _CountCreated += 1;
            }
        }
        public static int CountCreated
        {
            get { 
                return _CountCreated;
            }
        }

        static int _CountDisposed = 0;
        public static int CountNotDisposed
        {
            get
            {
                // Created minus disposed. Dispose counts each instance at most once.
                return _CountCreated - _CountDisposed;
            }
        }
        static int _CountFinalized = 0;
        public static int CountNotFinalized
        {
            get
            {
                // Finalizers run only after garbage collection, so this stays above zero until
                // then even for released objects.
                return _CountCreated - _CountFinalized;
            }
        }


        /// <summary>
        /// Field initializer, so every constructor, including the loading one, counts the instance.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        ~DocumentPdf()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            // A repeated call returns early so the instance is counted as disposed only once.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }

        private bool _Disposed = false;

        #endregion

    }
}
