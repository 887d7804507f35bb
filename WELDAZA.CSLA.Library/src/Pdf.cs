using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using log4net;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Pdf business object.
	/// </summary>
	[TypeConverter(typeof(PdfConverter))]
	[Serializable]
	public class Pdf : BusinessBase<Pdf>, IDisposable, IVEHasBrokenRules
	{
		#region Business Methods

        /// <summary>
        /// Objects whose info views are refreshed after a save; rebuilt for each Save.
        /// </summary>
        private List<Pdf> _RefreshPdfs = new List<Pdf>();
        private string _ErrorMessage = string.Empty;

		private byte[] _LastChanged = new byte[8];

        #region static DeleteAll

        /// <summary>
        /// Removes every stored Pdf for the document, across all layout values.
        /// </summary>
        public static void DeleteAll(int docID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Pdf");
            try
            {
                DataPortal.Delete(new DocIDCriteria(docID));
            }
            catch (System.Exception ex)
            {
                throw new DbCslaException("Error on Pdf.Delete", ex);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(DocIDCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Pdf.DataPortal_Delete", GetHashCode()); // Display Hashcode to identify instance

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteAllPdfs";

                        cm.Parameters.AddWithValue("@DocID", criteria.DocID);

                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("Pdf.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Pdf.DataPortal_Delete", ex);
            }
        }
        #endregion

        /// <summary>
        /// CSLA identity comes from a per-instance counter, not from the six key fields. Two
        /// instances for the same row are therefore never equal.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyPdfUnique;
        }

        void AddToRefreshList(List<Pdf> refreshPdfs)
        {
            // Only dirty objects are queued, since only a saved change needs dependent views
            // refreshed.
            if (IsDirty)
                refreshPdfs.Add(this);
        }

        void ClearRefreshList()
        {
            _RefreshPdfs = new List<Pdf>();
        }
        void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshPdfs);
        }
        void ProcessRefreshList()
        {
            foreach (Pdf pdf in _RefreshPdfs)
            {
                PdfInfo.Refresh(pdf);
                if (pdf._MyDocument != null)
                    DocumentInfo.Refresh(pdf._MyDocument);
            }
            ClearRefreshList();
        }

        #region Cache Support

#region Cache Fields
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static List<Pdf> _CacheList = new List<Pdf>();
        private static Dictionary<string, List<Pdf>> _CacheByPrimaryKey = new Dictionary<string, List<Pdf>>();
#endregion

        protected static void AddToCache(Pdf pdf)
        {
            // The Contains check keeps one entry per instance, since both the constructor and Get
            // add it.
            if (!_CacheList.Contains(pdf)) _CacheList.Add(pdf);
        }

        protected static void RemoveFromCache(Pdf pdf)
        {
            while (_CacheList.Contains(pdf)) _CacheList.Remove(pdf);
        }

		/// <summary>
		/// New instances join _CacheList from the constructor, before their key fields are set, so
		/// they are filed by key only here, at lookup time. Each pass files item 0 and removes it,
		/// so the list ends empty. Several instances can share a key; all of them go into that
		/// key's list.
		/// </summary>
		private static void ConvertListToDictionary()
		{
			while (_CacheList.Count > 0)
			{
				Pdf pdf = _CacheList[0];
				// The key is the six layout fields joined by "_". For example, DocID 12,
				// DebugStatus 0, TopRow 10, PageLength 780, LeftMargin 72 and PageWidth 612 give
				// "12_0_10_780_72_612". It must match the keys built in GetCachedByPrimaryKey and
				// RemoveFromDictionaries.
				string hashKey = pdf.DocID.ToString() + "_" + pdf.DebugStatus.ToString() + "_" + pdf.TopRow.ToString() + "_" + pdf.PageLength.ToString() + "_" + pdf.LeftMargin.ToString() + "_" + pdf.PageWidth.ToString();
				if (!_CacheByPrimaryKey.ContainsKey(hashKey))
				{
					_CacheByPrimaryKey[hashKey] = new List<Pdf>();
				}
				_CacheByPrimaryKey[hashKey].Add(pdf);
				_CacheList.RemoveAt(0);
			}
		}

        /// <summary>
        /// Files pending instances first, then looks up by the six key fields. Returns null on a
        /// miss.
        /// </summary>
        protected static Pdf GetCachedByPrimaryKey(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
        {
			ConvertListToDictionary();

			string hashKey = docID.ToString() + "_" + debugStatus.ToString() + "_" + topRow.ToString() + "_" + pageLength.ToString() + "_" + leftMargin.ToString() + "_" + pageWidth.ToString();
			// When several cached instances share the key, the first one filed is returned.
			if (_CacheByPrimaryKey.ContainsKey(hashKey)) return _CacheByPrimaryKey[hashKey][0];
			return null;
        }
        #endregion

		#region Properties

		/// <summary>
		/// Gets the error message if one occurred during fetching this object
		/// </summary>
		public String ErrorMessage
		{
			get { return _ErrorMessage; }
		}

		private int _DocID;
        /// <summary>
        /// Gets the Doc ID.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int DocID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocID", true);
				// When a Document is attached, its ID takes precedence and is copied into _DocID.
				// A document inserted after this object was built therefore still yields the right
				// key.
				if (_MyDocument != null) _DocID = _MyDocument.DocID;
				return _DocID;
			}
		}

		private Document _MyDocument;
        /// <summary>
        /// Gets the My Document.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public Document MyDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDocument", true);
				// The Document is loaded lazily, and only when an ID is known. With DocID 0 and no
				// Document, this stays null.
				if (_MyDocument == null && _DocID != 0) _MyDocument = Document.Get(_DocID);
				return _MyDocument;
			}
        }

		private int _DebugStatus;
        /// <summary>
        /// Gets the Debug Status.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int DebugStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DebugStatus", true);
				return _DebugStatus;
			}
		}

		private int _TopRow;
        /// <summary>
        /// Gets the Top Row.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int TopRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TopRow", true);
				return _TopRow;
			}
		}

		private int _PageLength;

        [System.ComponentModel.DataObjectField(true, true)]
		public int PageLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageLength", true);
				return _PageLength;
			}
		}

		private int _LeftMargin;
        /// <summary>
        /// Gets the Left Margin.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int LeftMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("LeftMargin", true);
				return _LeftMargin;
			}
		}

		private int _PageWidth;
        /// <summary>
        /// Gets the Page Width.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int PageWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageWidth", true);
				return _PageWidth;
			}
		}

		private double _PageCount;
        /// <summary>
        /// Gets or sets the Page Count.
        /// </summary>
		public double PageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PageCount", true);
				return _PageCount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PageCount", true);
				if (_PageCount != value)
				{
					_PageCount = value;
					PropertyHasChanged();
				}
			}
        }

		private byte[] _DocPdf;
        /// <summary>
        /// Gets or sets the Doc Pdf.
        /// </summary>
		public byte[] DocPdf
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocPdf", true);
				return _DocPdf;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DocPdf", true);
				// Compares array references. Replacing the array marks a change even when the
				// bytes are equal, while editing the current array in place does not.
				if (_DocPdf != value)
				{
					_DocPdf = value;
					PropertyHasChanged();
				}
			}
        }

		private DateTime _DTS = default(DateTime);
        /// <summary>
        /// Gets or sets the DTS.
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
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
			}
        }

		private string _UserID = string.Empty;
        /// <summary>
        /// Gets or sets the User ID.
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
				// Null is stored as empty so Equals never runs on null; the required rule then
				// reports it.
				if (value == null) value = string.Empty;
				if (!_UserID.Equals(value))
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
        }


        #endregion

		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				return IsDirtyList(new List<object>());
			}
		}
		/// <summary>
		/// The visited list stops the walk from looping between this object and its Document. A
		/// revisited object answers with its own dirty flag only.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this)) return base.IsDirty;
			list.Add(this);
			return (base.IsDirty || (_MyDocument != null && _MyDocument.IsDirtyList(list)));
		}

		public override bool IsValid
		{
			get
			{
				return IsValidList(new List<object>());
			}
		}
		public bool IsValidList(List<object> list)
		{
			// A new object nobody has edited counts as valid, so an empty new record does not
			// report broken rules before any input.
			if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyDocument == null || _MyDocument.IsValidList(list));
		}

		#region Broken Rules

		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				// The flag stops re-entry when broken-rule checks recurse through related objects.
				if (_CheckingBrokenRules) return null;
				// The object reports itself only when it has broken rules and either has edits or
				// was loaded from the database.
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					return _MyDocument != null ? _MyDocument.HasBrokenRules : null;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}

		[NonSerialized()]
		private bool _CheckingBrokenRules = false;

		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules child = HasBrokenRules;
				// Returns its own rules when it is the object at fault; otherwise the Document's, or
				// null.
				if (Equals(child)) return BrokenRulesCollection;
				return child != null?child.BrokenRules:null;

			}
		}

		#endregion

		#region Validation Rules

		protected override void AddBusinessRules()
		{
			// UserID must be non-empty and at most 100 characters.
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_PdfExtension.AddValidationRules(ValidationRules);
		}

		protected override void AddInstanceBusinessRules()
		{
			_PdfExtension.AddInstanceValidationRules(ValidationRules);
		}

		#endregion

		#region Shared Access

		protected override void AddAuthorizationRules()
		{
			// Add authorization rules.
			_PdfExtension.AddAuthorizationRules(AuthorizationRules);
		}

        protected override void AddInstanceAuthorizationRules()
		{
			// Add instance authorization.
			_PdfExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}

		/// <summary>
		/// Each permission check always returns true, so the security exceptions guarded by these
		/// checks are never thrown.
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

		#region Automatic Unique Id

		private static int _PdfUnique = 0;
		protected static int PdfUnique
		{
			// Pre-increments, so the first instance gets 1.
			get { return ++_PdfUnique; }
		}

		private int _MyPdfUnique = PdfUnique;
		public int MyPdfUnique
		{
			get { return _MyPdfUnique; }
		}


		/// <summary>
		/// Gets the Current Edit Level.
		/// </summary>
		public int CurrentEditLevel
		{
			get { return EditLevel; }
		}

		#endregion

       #region Disposable Support
        //Call Dispose when you are finished using the object.  The Dispose method leaves the object in an unusable state.  
        #region Counters for NotFinalized and NotDisposed

        private int _CountWhenCreated = IncrementCountCreated;
        private bool _Disposed = false;

        private PdfExtension _PdfExtension = new PdfExtension();
      
		/// <summary>
		/// Registers in the pending list before any key field is set; ConvertListToDictionary files
		/// it later.
		/// </summary>
		protected Pdf()
		{
            AddToCache(this);
		}

      
        //This counter increments when the class instance is constructed.
        private static int IncrementCountCreated
        {
            get
            {
                _CountCreated = _CountCreated + 1;
                return _CountCreated;
            }
        }

        //The number of times a class instance was constructed.
        public static int CountCreated
        {
            get { return Pdf._CountCreated; }
        }
        private static int _CountCreated = 0;

        //The number of times a class instance was constructed and NOT disposed.
        public static int CountNotDisposed
        {
            // For example, 10 created and 7 disposed gives 3.
            get { return (Pdf._CountCreated - Pdf._CountDisposed); }
        }
        private static int _CountDisposed = 0;

        //The number of times a class instance was constructed and NOT finalized.
        //This can show how often GC.Collect() does finalization.
        public static int CountNotFinalized
        {
            get { return (Pdf._CountCreated - Pdf._CountFinalized); }
        }
        private static int _CountFinalized = 0;

        /// <summary>
        /// Only counts; releases nothing.
        /// </summary>
        ~Pdf()
		{
            _CountFinalized = _CountFinalized + 1;
		}
        #endregion
        public void Dispose()
        {
            // Repeated calls do nothing, so CountDisposed counts each instance at most once.
            if (this._Disposed)
                return;

            _CountDisposed = _CountDisposed + 1;
            _Disposed = true;
            RemoveFromDictionaries();
        }

        private void RemoveFromDictionaries()
        {
            RemoveFromCache(this);
            // The key is rebuilt from current values. It matches the filed key only while the key
            // fields, and any attached Document's ID, are as they were when filed.
            if (_CacheByPrimaryKey.ContainsKey(DocID.ToString() + "_" + DebugStatus.ToString() + "_" + TopRow.ToString() + "_" + PageLength.ToString() + "_" + LeftMargin.ToString() + "_" + PageWidth.ToString()))
            {
                List<Pdf> list = _CacheByPrimaryKey[DocID.ToString() + "_" + DebugStatus.ToString() + "_" + TopRow.ToString() + "_" + PageLength.ToString() + "_" + LeftMargin.ToString() + "_" + PageWidth.ToString()];
                while (list.Contains(this)) list.Remove(this);
                if (list.Count == 0) _CacheByPrimaryKey.Remove(DocID.ToString() + "_" + DebugStatus.ToString() + "_" + TopRow.ToString() + "_" + PageLength.ToString() + "_" + LeftMargin.ToString() + "_" + PageWidth.ToString());
            }
        }
		#endregion

		#region Factory Methods

		/// <summary>
		/// Factory method for calling the data portal to create an object with default values.
		/// </summary>
		/// <returns>A reference to the create object.</returns>
		public static Pdf New()
		{
			if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Pdf");
			try
			{
				return DataPortal.Create<Pdf>();
			}
			catch (System.Exception ex)
			{
				throw new DbCslaException("Error on Pdf.New", ex);
			}
		}


		/// <summary>
		/// Factory method for calling the data portal to create an object with the specified values.
		/// </summary>
		/// <param name="myDocument">The Document.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
        /// <param name="pageCount">The Number of Pages.</param>
        /// <returns>A reference to the create object. When Save is called (and IsSaveable true) the record will be persist.</returns>
        public static Pdf New(Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount)
		{
			Pdf PdfObj = New();
			// Key fields are written straight into fields, bypassing PropertyHasChanged. They have
			// no setter and are otherwise set only by ReadData. PageCount goes through its setter,
			// so change tracking and rules run for it.
			PdfObj._MyDocument = myDocument;
			PdfObj._DebugStatus = debugStatus;
			PdfObj._TopRow = topRow;
			PdfObj._PageLength = pageLength;
			PdfObj._LeftMargin = leftMargin;
			PdfObj._PageWidth = pageWidth;
            PdfObj.PageCount = pageCount;
			return PdfObj;
		}

		/// <summary>
		/// Factory method for calling the data portal to create an object with the specified values.
		/// </summary>
		/// <param name="myDocument">The Document.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
		/// <param name="pageCount">The Number of Pages.</param>
		/// <param name="docPdf">The Doc Pdf.</param>
		/// <param name="dts">The DTS.</param>
		/// <param name="userID">The User ID.</param>
		public static Pdf New(Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf, DateTime dts, string userID)
		{
			Pdf PdfObj = New();
			PdfObj._MyDocument = myDocument;
			PdfObj._DebugStatus = debugStatus;
			PdfObj._TopRow = topRow;
			PdfObj._PageLength = pageLength;
			PdfObj._LeftMargin = leftMargin;
			PdfObj._PageWidth = pageWidth;
			PdfObj.PageCount = pageCount;
 			PdfObj.DocPdf = docPdf;
			PdfObj.DTS = dts;
			PdfObj.UserID = userID;
			return PdfObj;
		}

		/// <summary>
		/// Factory method for calling the data portal to create an object with the specified values
		/// and automatically Saves it when it is savable.
		/// </summary>
		/// <param name="myDocument">The Document.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
		/// <param name="pageCount">The Number of Pages.</param>
		/// <param name="docPdf">The Doc Pdf.</param>
		/// <param name="dts">The DTS.</param>
		/// <param name="userID">The User ID.</param>
		public static Pdf MakePdf(Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf, DateTime dts, string userID)
		{
			Pdf PdfObj = New(myDocument, debugStatus, topRow, pageLength, leftMargin, pageWidth, pageCount, docPdf, dts, userID);
			// Saves only when the object is savable. Otherwise the unsaved object comes back with
			// ErrorMessage holding "Failed Validation:" followed by one "\r\n\tFailure: " line per
			// broken rule name. Callers must check IsNew or ErrorMessage.
			if (PdfObj.IsSavable)
				PdfObj = PdfObj.Save();
			else
			{
				BrokenRulesCollection problems = PdfObj.ValidationRules.GetBrokenRules();
				PdfObj._ErrorMessage = "Failed Validation:";
				foreach (BrokenRule rule in problems)
				{
					PdfObj._ErrorMessage = PdfObj._ErrorMessage + "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return PdfObj;
		}

		/// <summary>
		/// Factory method for calling the data portal to create an object with the specified values.
		/// </summary>
		/// <param name="myDocument">The Document.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
		/// <param name="pageCount">The Number of Pages.</param>
		/// <param name="docPdf">The Doc Pdf.</param>
		public static Pdf New(Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf)
		{
			Pdf PdfObj = New();
			PdfObj._MyDocument = myDocument;
			PdfObj._DebugStatus = debugStatus;
			PdfObj._TopRow = topRow;
			PdfObj._PageLength = pageLength;
			PdfObj._LeftMargin = leftMargin;
			PdfObj._PageWidth = pageWidth;
			PdfObj.PageCount = pageCount;
 			PdfObj.DocPdf = docPdf;
			return PdfObj;
		}

		/// <summary>
		/// Factory method for calling the data portal to create an object with the specified values
		/// and automatically Saves it when it is savable.
		/// </summary>
		/// <param name="myDocument">The Document.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
		/// <param name="pageCount">The Number of Pages.</param>
		/// <param name="docPdf">The Doc Pdf.</param>
		public static Pdf MakePdf(Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf)
		{
			Pdf PdfObj = New(myDocument, debugStatus, topRow, pageLength, leftMargin, pageWidth, pageCount, docPdf);
			// Uses the same savable check and ErrorMessage format as the overload above.
			if (PdfObj.IsSavable)
				PdfObj = PdfObj.Save();
			else
			{
				BrokenRulesCollection problems = PdfObj.ValidationRules.GetBrokenRules();
				PdfObj._ErrorMessage = "Failed Validation:";
				foreach (BrokenRule rule in problems)
				{
					PdfObj._ErrorMessage = PdfObj._ErrorMessage + "\r\n\tFailure: " + rule.RuleName;
				}
			}
			return PdfObj;
		}

		/// <summary>
		/// Factory method for calling the data portal to retrieve an existing object based on the primary key fields.
		/// </summary>
		/// <param name="docID">The Doc ID.</param>
		/// <param name="debugStatus">The Debug Status.</param>
		/// <param name="topRow">The Top Row.</param>
		/// <param name="pageLength">The Page Length.</param>
		/// <param name="leftMargin">The Left Margin.</param>
		/// <param name="pageWidth">The Page Width.</param>
		/// <returns>A reference to the fetched object.</returns>
		public static Pdf Get(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Pdf");
			try
			{
				// The cache is checked first. Only a miss goes to the database, and the fetched
				// instance then joins the pending list.
				Pdf PdfObj = GetCachedByPrimaryKey(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth);
				if (PdfObj == null)
				{
					PdfObj = DataPortal.Fetch<Pdf>(new PKCriteria(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth));
					AddToCache(PdfObj);
				}
				// DataPortal_Fetch signals an absent row with this message instead of throwing.
				// The empty instance is disposed so it leaves the caches, and null is returned.
				if (PdfObj.ErrorMessage == "No Record Found")
				{
					PdfObj.Dispose();
					PdfObj = null;
				}
				return PdfObj;
			}
			catch (System.Exception ex)
			{
				throw new DbCslaException("Error on Pdf.Get", ex);
			}
		}


		/// <summary>
		/// Factory method for calling the data portal to return the first reference after Read the data reader object into a Business object.
		/// </summary>
		/// <param name="dr">A SafeDataReader positioned at the appropriate Database result set.</param>
		/// <returns>(A reference to the fetched object) if the read returns true, (Null) if the read returns false</returns>
		public static Pdf Get(SafeDataReader dr)
		{
			// Reads one row only. The caller positions the reader on the right result set and
			// calls again for each further row.
			if (dr.Read()) return new Pdf(dr);
			return null;
		}

		/// <summary>
		/// Factory method. Creates an instance of Pdf type using the
		/// SafeDataReader supplied as a constructor parameter to assign
		/// the new objects properties.
		/// </summary>
		internal Pdf(SafeDataReader dr)
		{
			ReadData(dr);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Factory method for calling DataPortal to delete an instance of the Pdf class based on the primary key fields.
		/// </summary>
		public static void Delete(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Pdf");
			try
			{
				DataPortal.Delete(new PKCriteria(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth));
			}
			catch (System.Exception ex)
			{
				throw new DbCslaException("Error on Pdf.Delete", ex);
			}
		}

		#endregion

		#region Save

		public override Pdf Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Pdf");
			if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Pdf");
			if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Pdf");
			try
			{
				// The refresh list must be built before base.Save. AddToRefreshList keeps this
				// object only while it is dirty, and after the save it no longer is.
				BuildRefreshList();
				Pdf pdf = base.Save();
				// base.Save can return a different instance. This one leaves both caches, and the
				// returned one goes into the pending list instead.
				RemoveFromDictionaries();
				AddToCache(pdf);
                // Refreshes each queued PdfInfo and, when a Document is attached, its
                // DocumentInfo, then empties the list.
                ProcessRefreshList();
				return pdf;
			}
			catch (System.Exception ex)
			{
				// While MSWordToPDF.DocReplace is set, any failure is logged and a collection is
				// forced. This instance is then returned in place of the saved copy, without an
				// exception.
				if (MSWordToPDF.DocReplace != null)
				{
					_MyLog.WarnFormat("here");
					GC.Collect();
					return this;
				}
				else throw new DbCslaException("Error on CSLA Save", ex);
			}
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Loads default values for the <see cref="Pdf"/> object properties.
		/// </summary>
		[RunLocal]
		private void DataPortal_Create()
		{
			// Defaults come from the extension: local time now and the configured user. Rules are
			// checked at once, so an empty UserID already shows as broken.
			_DTS = _PdfExtension.DefaultDTS;
			_UserID = _PdfExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}


		/// <summary>
		/// Loads a <see cref="Pdf"/> object from the given SafeDataReader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.ReadData", GetHashCode()); // Display Hashcode to identify instance

			try
			{
				_DocID = dr.GetInt32("DocID");

				_DebugStatus = dr.GetInt32("DebugStatus");
				_TopRow = dr.GetInt32("TopRow");
				_PageLength = dr.GetInt32("PageLength");
				_LeftMargin = dr.GetInt32("LeftMargin");
				_PageWidth = dr.GetInt32("PageWidth");
				_PageCount = dr.GetDouble("PageCount");
				_DocPdf = (byte[])dr.GetValue("DocPdf");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Keeps the 8-byte row version for the concurrency check in SQLUpdate.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				// Marks the object as existing and clean, so the next save updates instead of
				// inserting.
				MarkOld();
			}
			catch (System.Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Pdf.ReadData", ex);
			}
		}

		/// <summary>
		/// Loads a <see cref="Pdf"/> object, based on given parameters.
		/// This is a CSLA method. Parameters must be of type SingleCriteria, MultiCriteria, or PKCriteria.
		/// </summary>
		/// <param name="criteria">The parameter object, of type PKCriteria.</param>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.DataPortal_Fetch", GetHashCode()); // Display Hashcode to identify instance

			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Nested saves and loads take the connection from LocalContext["cn"]. It is
					// removed only when running on the server.
					ApplicationContext.LocalContext["cn"] = cn;
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getPdf";

						cm.Parameters.AddWithValue("@DocID", criteria.DocID);
						cm.Parameters.AddWithValue("@DebugStatus", criteria.DebugStatus);
						cm.Parameters.AddWithValue("@TopRow", criteria.TopRow);
						cm.Parameters.AddWithValue("@PageLength", criteria.PageLength);
						cm.Parameters.AddWithValue("@LeftMargin", criteria.LeftMargin);
						cm.Parameters.AddWithValue("@PageWidth", criteria.PageWidth);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
						// No row is not an error here. The message is set, and the object stays
						// new and empty for Get to discard.
						if (!dr.Read())
                        {
							_ErrorMessage = "No Record Found";
                            return;
                        }
							ReadData(dr);
						}
					}
				}
						if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Server)
					ApplicationContext.LocalContext.Remove("cn");

				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Pdf.DataPortal_Fetch", ex);
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLInsert();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Server)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
				throw new DbCslaException("Pdf.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Pdf.DataPortal_Insert", GetHashCode()); // Display Hashcode to identify instance
			}
        }

		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			// A clean object is not written.
			if (!IsDirty) return;// no need to update child if not dirty

			try
			{
				// The Document is saved first, so that DocID, read through the property below,
				// holds its database ID before addPdf runs.
				if (_MyDocument != null) _MyDocument.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];

				using (SqlCommand cm = cn.CreateCommand())

				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addPdf";

					cm.Parameters.AddWithValue("@DocID", DocID);

					cm.Parameters.AddWithValue("@DebugStatus", _DebugStatus);
					cm.Parameters.AddWithValue("@TopRow", _TopRow);
					cm.Parameters.AddWithValue("@PageLength", _PageLength);
					cm.Parameters.AddWithValue("@LeftMargin", _LeftMargin);
					cm.Parameters.AddWithValue("@PageWidth", _PageWidth);
					cm.Parameters.AddWithValue("@PageCount", _PageCount);
					cm.Parameters.AddWithValue("@DocPdf", _DocPdf);
					// SQL Server datetime holds only years 1753 to 9999. A DTS outside that range,
					// such as default(DateTime), is left out rather than sent.
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);

					SqlParameter LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(LastChanged);

					cm.ExecuteNonQuery();
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();        
		  if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Pdf.SQLInsert", GetHashCode()); // Display Hashcode to identify instance
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Pdf.SQLInsert", ex);
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, Document myDocument, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.Add", 0); // Display Hashcode to identify instance

			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addPdf";

					// myDocument must not be null, since its DocID is read here.
					cm.Parameters.AddWithValue("@DocID", myDocument.DocID);

					cm.Parameters.AddWithValue("@DebugStatus", debugStatus);
					cm.Parameters.AddWithValue("@TopRow", topRow);
					cm.Parameters.AddWithValue("@PageLength", pageLength);
					cm.Parameters.AddWithValue("@LeftMargin", leftMargin);
					cm.Parameters.AddWithValue("@PageWidth", pageWidth);
					cm.Parameters.AddWithValue("@PageCount", pageCount);
					cm.Parameters.AddWithValue("@DocPdf", docPdf);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);

					SqlParameter LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(LastChanged);

					cm.ExecuteNonQuery();
					// Returns the new row version for the caller to keep.
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.Add", ex);
				throw new DbCslaException("Pdf.Add", ex);
			}
		}

		/// <summary>
		/// Updates in the database all changes made to the <see cref="Pdf"/> object.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return;
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.DataPortal_Update", GetHashCode()); // Display Hashcode to identify instance

			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
				SQLUpdate();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Server)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (System.Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				// A concurrency conflict (a message ending "has been edited by another user.") is
				// not rethrown. The message stays in ErrorMessage, so callers must check it after
				// saving. Any other failure propagates.
				if (!ex.Message.EndsWith("has been edited by another user."))
				throw ex;
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return;
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.SQLUpdate", GetHashCode()); // Display Hashcode to identify instance

			try
			{
				if (_MyDocument != null) _MyDocument.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];

				if (IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updatePdf";
 						cm.Parameters.AddWithValue("@DocID", DocID);
	
						cm.Parameters.AddWithValue("@DebugStatus", _DebugStatus);
						cm.Parameters.AddWithValue("@TopRow", _TopRow);
						cm.Parameters.AddWithValue("@PageLength", _PageLength);
						cm.Parameters.AddWithValue("@LeftMargin", _LeftMargin);
						cm.Parameters.AddWithValue("@PageWidth", _PageWidth);
						cm.Parameters.AddWithValue("@PageCount", _PageCount);
						cm.Parameters.AddWithValue("@DocPdf", _DocPdf);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						// This is the row version read at load or at the last save. updatePdf uses
						// it to detect a conflicting edit, and @newLastChanged returns the version
						// to use next time.
						cm.Parameters.AddWithValue("@LastChanged", _LastChanged);

						SqlParameter LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
						LastChanged.Direction = ParameterDirection.Output;
						cm.Parameters.Add(LastChanged);

						cm.ExecuteNonQuery();
						_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					}
				}
				MarkOld();
			}
			catch (System.Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.SQLUpdate", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user."))
				throw ex;
			}
		}

		// Update is called by the Parent -(normally runs on the client so doesn't have to be transactional (but is any ways)
		internal void Update()
		{
			if (!IsDirty) return;
			
			if (IsDirty)
			{
				// The connection comes from the caller's LocalContext; this method opens none.
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// A new record is inserted through the static Add, and an existing one is updated
				// with the stored row version. Either way, the returned version replaces
				// _LastChanged.
				if (IsNew) _LastChanged = Add(cn, _MyDocument, _DebugStatus, _TopRow, _PageLength, _LeftMargin, _PageWidth, _PageCount, _DocPdf, _DTS, _UserID);
				else _LastChanged = Update(cn, _DocID, _DebugStatus, _TopRow, _PageLength, _LeftMargin, _PageWidth, _PageCount, _DocPdf, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			} 
		}

		// Update can be called without the parent - or the parent can use Add/Update methods
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth, double pageCount, byte[] docPdf, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.Update", 0); // Display Hashcode to identify instance

			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updatePdf";

					cm.Parameters.AddWithValue("@DocID", docID);
					cm.Parameters.AddWithValue("@DebugStatus", debugStatus);
					cm.Parameters.AddWithValue("@TopRow", topRow);
					cm.Parameters.AddWithValue("@PageLength", pageLength);
					cm.Parameters.AddWithValue("@LeftMargin", leftMargin);
					cm.Parameters.AddWithValue("@PageWidth", pageWidth);
					cm.Parameters.AddWithValue("@PageCount", pageCount);
					cm.Parameters.AddWithValue("@DocPdf", docPdf);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);

					SqlParameter LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(LastChanged);

					cm.ExecuteNonQuery();
					// Returns the new row version. lastChanged must be the version the caller last
					// read; it is not changed here.
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.Update", ex);
				throw new DbCslaException("Pdf.Update", ex);
			}
		}

		/// <summary>
		/// Self deletes the <see cref="Pdf"/> object from database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			// Deletes by the key field values held now.
			DataPortal_Delete(new PKCriteria(_DocID, _DebugStatus, _TopRow, _PageLength, _LeftMargin, _PageWidth));
		}

		/// <summary>
		/// Deletes the <see cref="Pdf"/> object from database based on the primary key fields.
		/// This is a CSLA method. Parameters must be of type SingleCriteria, MultiCriteria, or PKCriteria.
		/// </summary>
		/// <param name="criteria">The primary key parameters.</param>
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.DataPortal_Delete", GetHashCode()); // Display Hashcode to identify instance

			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deletePdf";

						cm.Parameters.AddWithValue("@DocID", criteria.DocID);
						cm.Parameters.AddWithValue("@DebugStatus", criteria.DebugStatus);
						cm.Parameters.AddWithValue("@TopRow", criteria.TopRow);
						cm.Parameters.AddWithValue("@PageLength", criteria.PageLength);
						cm.Parameters.AddWithValue("@LeftMargin", criteria.LeftMargin);
						cm.Parameters.AddWithValue("@PageWidth", criteria.PageWidth);

						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
				throw new DbCslaException("Pdf.DataPortal_Delete", ex);
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Pdf.Remove", 0); // Display Hashcode to identify instance

			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deletePdf";

					cm.Parameters.AddWithValue("@DocID", docID);
					cm.Parameters.AddWithValue("@DebugStatus", debugStatus);
					cm.Parameters.AddWithValue("@TopRow", topRow);
					cm.Parameters.AddWithValue("@PageLength", pageLength);
					cm.Parameters.AddWithValue("@LeftMargin", leftMargin);
					cm.Parameters.AddWithValue("@PageWidth", pageWidth);

					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Pdf.Remove", ex);
				throw new DbCslaException("Pdf.Remove", ex);
			}
		}

		public static bool Exists(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
		{
			try
			{
				ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(docID, debugStatus, topRow, pageLength, leftMargin, pageWidth));
				return result.Exists;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Pdf.Exists", ex);
			}
		}
		#endregion

		#region PKCriteria

		/// <summary>
		/// Criteria for removing every Pdf of one document.
		/// </summary>
		[Serializable()]
		protected class DocIDCriteria
		{
			private int _DocID;

			public int DocID
			{
				get { return _DocID; }
			}
			public DocIDCriteria(int docID)
			{
				_DocID = docID;
			}
		}

		/// <summary>
		/// Carries the six key fields that identify one stored PDF.
		/// </summary>
		[Serializable()]
		protected class PKCriteria
		{
			private int _DocID;
			private int _DebugStatus;
			private int _TopRow;
			private int _PageLength;
			private int _LeftMargin;
			private int _PageWidth;

			public int DocID
			{
				get { return _DocID; }
			}
			public int DebugStatus
			{
				get { return _DebugStatus; }
			}
			public int TopRow
			{
				get { return _TopRow; }
			}
			public int PageLength
			{
				get { return _PageLength; }
			}
			public int LeftMargin
			{
				get { return _LeftMargin; }
			}
			public int PageWidth
			{
				get { return _PageWidth; }
			}
			public PKCriteria(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
			{
				_DocID = docID;
				_DebugStatus = debugStatus;
				_TopRow = topRow;
				_PageLength = pageLength;
				_LeftMargin = leftMargin;
				_PageWidth = pageWidth;
			}
		}

		#endregion

		#region ExistsCommand
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			private int _DocID;
			private int _DebugStatus;
			private int _TopRow;
			private int _PageLength;
			private int _LeftMargin;
			private int _PageWidth;
			private bool _exists;

			public bool Exists
			{
				get { return _exists; }
			}

			public ExistsCommand(int docID, int debugStatus, int topRow, int pageLength, int leftMargin, int pageWidth)
			{
				_DocID = docID;
				_DebugStatus = debugStatus;
				_TopRow = topRow;
				_PageLength = pageLength;
				_LeftMargin = leftMargin;
				_PageWidth = pageWidth;
			}

			protected override void DataPortal_Execute()
			{
				if (Pdf._MyLog.IsDebugEnabled)
					Pdf._MyLog.DebugFormat("[{0}] Pdf.DataPortal_Execute", GetHashCode()); // Display Hashcode to identify instance

				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						{
							using (SqlCommand cm = cn.CreateCommand())
							{
								cm.CommandType = CommandType.StoredProcedure;
								cm.CommandText = "existsPdf";

								cm.Parameters.AddWithValue("@DocID", _DocID);
								cm.Parameters.AddWithValue("@DebugStatus", _DebugStatus);
								cm.Parameters.AddWithValue("@TopRow", _TopRow);
								cm.Parameters.AddWithValue("@PageLength", _PageLength);
								cm.Parameters.AddWithValue("@LeftMargin", _LeftMargin);
								cm.Parameters.AddWithValue("@PageWidth", _PageWidth);
								// existsPdf returns a count, and any positive count means the row
								// exists.
								int result = (int)cm.ExecuteScalar();
								_exists = (result > 0);
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (Pdf._MyLog.IsErrorEnabled)
						Pdf._MyLog.Error("Pdf.DataPortal_Execute", ex);
					throw new DbCslaException("Pdf.DataPortal_Execute", ex);
				}
			}
		}
		#endregion // ExistsCommand

		#region Extension

		/// <summary>
		/// These are default hooks. PdfExtension overrides none, so DTS defaults to local time,
		/// UserID to ObvolorSettings.UserID, and no extra rules are added.
		/// </summary>
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS
			{
				get { return DateTime.Now; }
			}

			public virtual string DefaultUserID
			{
				get { return ObvolorSettings.UserID; }
			}

			public virtual void AddAuthorizationRules(AuthorizationRules rules)
			{
			}

			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules)
			{
			}

			public virtual void AddValidationRules(ValidationRules rules)
			{
			}

			public virtual void AddInstanceValidationRules(ValidationRules rules)
			{
			}
		}

		[Serializable()]
		private class PdfExtension : extensionBase
		{
		}

		#endregion
		#endregion

	}

}
