/*
 * Represents one content audit row as an editable CSLA business object that is created, fetched,
 * saved and deleted through the CSLA data portal against SQL Server stored procedures. Factory
 * methods call the data portal, whose DataPortal_ methods open a connection, store it in
 * ApplicationContext.LocalContext under "cn", and hand off to SQLInsert or SQLUpdate, which read
 * that connection back. Instances are tracked in a static cache: the protected constructor puts
 * each new instance on a pending list, and lookups by AuditID first move that list into a
 * dictionary keyed by the ID's string form. Save swaps the cache entry for the object the portal
 * returns and then passes the pre-save object to ContentAuditInfo.Refresh. Static counters record
 * how many instances were created, disposed and finalized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;
using log4net;
using WELDAZA.CSLA.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ContentAudit (editable root object).
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ContentAuditConverter))]
	public class ContentAudit : BusinessBase<ContentAudit>, IDisposable, IVEHasBrokenRules
	{
        #region Refresh

        /// <summary>
        /// Holds the objects captured before a save so they can be refreshed afterwards;
        /// AddToRefreshList only ever adds this instance, so it holds at most one entry.
        /// </summary>
        List<ContentAudit> _RefreshContentAudits = new List<ContentAudit>();

	    /// <summary>
	    /// Adds this object only when it has unsaved changes, so a clean object triggers no refresh
	    /// after Save.
	    /// </summary>
	    void AddToRefreshList(List<ContentAudit> refreshContentAudits)
	    {
            if (IsDirty)
                refreshContentAudits.Add(this);
        }

        void ClearRefreshList()
        {
            _RefreshContentAudits = new List<ContentAudit>();
        }

        /// <summary>
        /// Must run before base.Save, because a successful save marks the object clean and IsDirty
        /// would then be false, leaving the list empty.
        /// </summary>
        void BuildRefreshList()
	    {
	        ClearRefreshList();
	        AddToRefreshList(_RefreshContentAudits);
        }

        /// <summary>
        /// Hands each captured object to ContentAuditInfo.Refresh, then empties the list so the
        /// next Save starts fresh.
        /// </summary>
        void ProcessRefreshList()
        {
            foreach (ContentAudit child in _RefreshContentAudits)
            {
                ContentAuditInfo.Refresh(child);
            }
            ClearRefreshList();
        }

        #endregion

        #region Cache
        
        /// <summary>
        /// New instances go to a flat pending list rather than straight into the keyed dictionary,
        /// because a new object's AuditID can still change before it is first looked up.
        /// </summary>
        protected static void AddToCache(ContentAudit contentAudit)
        {
            if (!_CacheList.Contains(contentAudit))
                _CacheList.Add(contentAudit);
        }

        /// <summary>
        /// Loops rather than removing once, so every occurrence of the object leaves the pending
        /// list.
        /// </summary>
        protected static void RemoveFromCache(ContentAudit contentAudit)
        {
            while (_CacheList.Contains(contentAudit))
                _CacheList.Remove(contentAudit);
        }

        /// <summary>
        /// Drains the pending list into _CacheByPrimaryKey, keyed by the AuditID each object holds
        /// at the moment of the drain. Several objects can share one key, so each key maps to a
        /// list; for example two instances both read with AuditID 42 end up as two entries under
        /// "42".
        /// </summary>
        static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                ContentAudit tmp = _CacheList[0];
                string key = tmp.AuditID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<ContentAudit>();
                }
                _CacheByPrimaryKey[key].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Flushes the pending list first so objects created since the last lookup are findable,
        /// then returns the first object stored under the key, or null when none is cached.
        /// </summary>
        protected static ContentAudit GetCachedByPrimaryKey(long auditID)
        {
            ConvertListToDictionary();
            string key = auditID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            return null;
        }

        #endregion

		#region Business Methods

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// Hands out temporary IDs for unsaved objects, counting down from -1 (-1, -2, -3, ...), so
        /// they never clash with the positive IDs the database assigns on insert.
        /// </summary>
        public static int NextAuditID
        {
            get { return _nextAuditID--; }
        }

        /// <summary>
        /// One logger shared by all instances; most log calls check IsDebugEnabled or
        /// IsErrorEnabled first so formatting is skipped when that level is off.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Pending cache list; see AddToCache and ConvertListToDictionary for how entries move from
        /// here into _CacheByPrimaryKey.
        /// </summary>
        static List<ContentAudit> _CacheList = new List<ContentAudit>();
        static Dictionary<string, List<ContentAudit>> _CacheByPrimaryKey = new Dictionary<string, List<ContentAudit>>();
        static int _nextAuditID = -1;
	    /// <summary>
	    /// Carries the last data-access error text, or "No Record Found" after a fetch that
	    /// returned no row; Get(long) relies on that exact text.
	    /// </summary>
	    string _ErrorMessage = string.Empty;

        private long _AuditID;
		private int _ContentID;
		private string _Number = string.Empty;
		private string _Text = string.Empty;
		private Nullable<int> _Type;
		private Nullable<int> _FormatID;
		private string _Config = string.Empty;
		/// <summary>
		/// Defaults to DateTime.MinValue (year 1), which is outside the 1753 to 9999 range the SQL
		/// methods check, so an unset DTS is left out of the stored procedure parameters.
		/// </summary>
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty;
		private int _DeleteStatus;
        /// <summary>
        /// Static sequence used to give each instance its own number; see ContentAuditUnique.
        /// </summary>
        static int _ContentAuditUnique = 0;
	    /// <summary>
	    /// Re-entry guard for HasBrokenRules; marked NonSerialized so it is not carried across the
	    /// data portal.
	    /// </summary>
	    [NonSerialized] private bool _CheckingBrokenRules = false;
        /// <summary>
        /// Initializer draws the next value from the static sequence, so the first instance gets 1,
        /// the next 2, and so on; GetIdValue returns it.
        /// </summary>
        private int _MyContentAuditUnique = ContentAuditUnique;
	    private bool _Disposed;
        /// <summary>
        /// Records this instance's creation ordinal by bumping the shared created counter.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        /// <summary>
        /// Every instance built through this constructor, including those the data portal creates,
        /// is registered in the pending cache list.
        /// </summary>
        protected ContentAudit()
        {
            AddToCache(this);
        }

        static int _CountCreated = 0;
        static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        static int _CountDisposed = 0;
        /// <summary>
        /// Difference between instances created and instances disposed; with 10 created and 7
        /// disposed it reports 3.
        /// </summary>
        public static int CountNotDisposed
        {
            get { return (_CountCreated - _CountDisposed); }
        }

        static int _CountFinalized = 0;
        public static int CountNotFinalized
        {
            get { return (_CountCreated - _CountFinalized); }
        }

        /// <summary>
        /// Only counts finalizations; it does not remove the object from the caches.
        /// </summary>
        ~ContentAudit()
        {
            _CountFinalized++;
        }

        /// <summary>
        /// Guarded by _Disposed so repeat calls do not count twice or touch the caches again.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed)
                return;

            _CountDisposed++;
            _Disposed = true;
            RemoveFromDictionaries();
        }

        /// <summary>
        /// Removes this instance from the pending list and from the keyed list for its current
        /// AuditID, and drops the key when its list becomes empty so lookups for that ID fall
        /// through to the database.
        /// </summary>
        private void RemoveFromDictionaries()
        {
            ContentAudit.RemoveFromCache(this);
            List<ContentAudit> contentAuditList;
            if (_CacheByPrimaryKey.ContainsKey(AuditID.ToString()))
            {
                contentAuditList = _CacheByPrimaryKey[AuditID.ToString()];
                while (contentAuditList.Contains(this))
                    contentAuditList.Remove(this);
                if (contentAuditList.Count == 0)
                    _CacheByPrimaryKey.Remove(AuditID.ToString());
            }
        }

        /// <summary>
        /// Marks AuditID as the primary key and identity column for data-binding designers; the
        /// property has no setter because the ID only comes from the database or NextAuditID.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public long AuditID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AuditID", true);
                return _AuditID;
            }
        }

		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("ContentID", true);
				return _ContentID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("ContentID", true);
				// Only a real change calls PropertyHasChanged, which in CSLA marks the object
				// dirty and re-runs the rules for this property.
				if (!(_ContentID == value))
				{
					_ContentID = value;
					PropertyHasChanged();
				}
			}
		}

		public string Number
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("Number", true);
				return _Number;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("Number", true);
				// Null is stored as an empty string, so the field is never null and the required
				// and length rules always see a string.
				if (value == null) value = string.Empty;
				if (_Number != value)
				{
					_Number = value;
					PropertyHasChanged();
				}
			}
		}

		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("Text", true);
				return _Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("Text", true);
				if (value == null) value = string.Empty;
				if (_Text != value)
				{
					_Text = value;
					PropertyHasChanged();
				}
			}
		}

		public Nullable<int> Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("Type", true);
				return _Type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("Type", true);
				// Nullable comparison: null equals null, so setting null twice raises no change.
				if (!(_Type == value))
				{
					_Type = value;
					PropertyHasChanged();
				}
			}
		}

		public Nullable<int> FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("FormatID", true);
				return _FormatID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("FormatID", true);
				if (!(_FormatID == value))
				{
					_FormatID = value;
					PropertyHasChanged();
				}
			}
		}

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
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}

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
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}

		public int DeleteStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				CanReadProperty("DeleteStatus", true);
				return _DeleteStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				CanWriteProperty("DeleteStatus", true);
				if (!(_DeleteStatus == value))
				{
					_DeleteStatus = value;
					PropertyHasChanged();
				}
			}
		}
        #endregion

        #region Infrastructure

		public override bool IsDirty
		{
			get { return base.IsDirty; }
		}

	    /// <summary>
	    /// Gives the same answer as IsDirty; the list argument does not affect the result.
	    /// </summary>
	    public bool IsDirtyList(List<object> list)
        {
            return base.IsDirty;
        }

	    /// <summary>
	    /// An object that is new and untouched counts as valid even if rules are broken, so a
	    /// freshly created object with an empty UserID reports valid until it is edited.
	    /// </summary>
	    public override bool IsValid
	    {
	        get 
            { 
                return (IsNew && !IsDirty) || base.IsValid; 
            }
	    }

        public bool IsValidList(List<object> list)
        {
            return (IsNew && !IsDirty) || base.IsValid;
        }

        /// <summary>
        /// CSLA uses this value as the object's identity, so it is the per-instance number and not
        /// AuditID; two instances loaded for the same row stay distinct.
        /// </summary>
        protected override object GetIdValue() 
		{ 
            return MyContentAuditUnique;
		}

        /// <summary>
        /// Returns this object when it is dirty or already persisted and has broken rules,
        /// otherwise null. The flag set inside try is reset in finally, so it is only raised while
        /// this getter runs and a nested call during that time returns null at once.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                if (_CheckingBrokenRules) return null;

                if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0)
                    return this;

                try
                {

                    _CheckingBrokenRules = true;

                    return null;

                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        /// <summary>
        /// Returns inherited broken rules.
        /// </summary>
        /// <value>The broken rules.</value>
        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules ivehasBrokenRules = HasBrokenRules;
                // HasBrokenRules yields either this object or null, so the first branch returns
                // the own collection and otherwise the result is null.
                if (Equals(ivehasBrokenRules))
                    return BrokenRulesCollection;
                return ivehasBrokenRules != null ? ivehasBrokenRules.BrokenRules : null;
            }
        }

		protected override void AddBusinessRules()
		{
			// Length limits on the string fields plus a required UserID; the extension hooks run
			// afterwards so any rules they add come after these.
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Number", 512));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Text", 1073741823));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 200));
            // The nested extension class inherits empty hooks and overrides none, so these calls
            // add no rules.
            _ContentAuditExtension.AddValidationRules(ValidationRules);
		}

		protected override void AddInstanceBusinessRules()
		{
            _ContentAuditExtension.AddInstanceValidationRules(ValidationRules);
		}

		protected override void AddAuthorizationRules()
		{
            _ContentAuditExtension.AddAuthorizationRules(AuthorizationRules);
		}

        protected override void AddInstanceAuthorizationRules()
        {
            _ContentAuditExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

		/// <summary>
		/// All four permission checks return true, so the SecurityException branches in the factory
		/// methods and Save are not taken.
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

        public int CurrentEditLevel
        {
            get { return EditLevel; }
        }

        /// <summary>
        /// Pre-increments before returning, so the first value handed out is 1, not 0.
        /// </summary>
        static protected int ContentAuditUnique
        {
            get { return ++_ContentAuditUnique; }
        }

        public int MyContentAuditUnique
        {
            get { return _MyContentAuditUnique; }
        }
		#endregion Infrastructure

        #region Factory Methods

        /// <summary>
        /// Instance of the empty nested extension; every rule hook is routed through it.
        /// </summary>
        private ContentAudit.ContentAuditExtension _ContentAuditExtension = new ContentAudit.ContentAuditExtension();

        /// <summary>
        /// Factory method. Creates a new <see cref="ContentAudit"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="ContentAudit"/> object.</returns>
		public static ContentAudit New()
		{
			if(!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a ContentAudit");
			try
			{
				// Runs DataPortal_Create, which is marked RunLocal, giving the new object a
				// negative temporary AuditID and an initial rule check.
				return DataPortal.Create<ContentAudit>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentAudit.New", ex);
			}
		}

        /// <summary>
        /// Properties are assigned through their setters, so each value is normalized (null strings
        /// become empty) and re-validated.
        /// </summary>
        public static ContentAudit New(int contentID, DateTime dts, string userID, int deleteStatus)
        {
            ContentAudit item = New();
            item.ContentID = contentID;
            item.DTS = dts;
            item.UserID = userID;
            item.DeleteStatus = deleteStatus;
            return item;
        }

        public static ContentAudit New(int contentID, string number, string text, Nullable<int> type, Nullable<int> formatID,
                                       string config, DateTime dts, string userID,
                                       int deleteStatus)
		{
            ContentAudit item = New();
		    item.ContentID = contentID;
		    item.Number = number;
		    item.Text = text;
		    item.Type = type;
		    item.FormatID = formatID;
		    item.Config = config;
		    item.DTS = dts;
		    item.UserID = userID;
		    item.DeleteStatus = deleteStatus;
		    return item;
		}

        /// <summary>
        /// Saves only when the object is savable; otherwise it returns the unsaved object with
        /// ErrorMessage listing one "Failure:" line per broken rule. For example, an empty userID
        /// gives "Failed Validation:" followed by a tab-indented Failure line naming the required
        /// rule. Callers must check ErrorMessage, because no exception is thrown in that case.
        /// </summary>
        public static ContentAudit MakeContentAudit(int contentID, string number, string text, Nullable<int> type,
                                                    Nullable<int> formatID, string config,
                                                    DateTime dts, string userID, int deleteStatus)
		{
            ContentAudit contentAudit = New(contentID, number, text, type, formatID, config, dts, userID, deleteStatus);
            // When saved, the returned object replaces the local reference, so the caller receives
            // the instance carrying the database-assigned AuditID.
            if (contentAudit.IsSavable)
                contentAudit = contentAudit.Save();
            else
            {
                BrokenRulesCollection errors = contentAudit.ValidationRules.GetBrokenRules();
                contentAudit._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule failure in errors)
                {
                    contentAudit._ErrorMessage += "\r\n\tFailure: " + failure.RuleName;
                }
            }

            return contentAudit;
        }

		/// <summary>
		/// Factory method. Loads an <see cref="ContentAudit"/> object, based on given parameters.
		/// </summary>
		/// <param name="auditID">The AuditID parameter of the ContentAudit to fetch.</param>
		/// <returns>A reference to the fetched <see cref="ContentAudit"/> object.</returns>
		public static ContentAudit Get(long auditID)
		{
			if(!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a ContentAudit");
			try
			{
                // A cached instance is returned as is, without reloading from the database.
                ContentAudit contentAudit = GetCachedByPrimaryKey(auditID);

			    if (contentAudit == null)
			    {
                    contentAudit = DataPortal.Fetch<ContentAudit>(new PKCriteria(auditID));
			        // The fetched object is normally already on the pending list through its
			        // constructor; AddToCache skips it when it is already present.
			        AddToCache(contentAudit);
			    }
                // DataPortal_Fetch sets this exact message when the stored procedure returns no
                // row; the empty object is disposed to pull it out of the caches and null is
                // returned instead.
                if (contentAudit.ErrorMessage == "No Record Found")
                {
                    contentAudit.Dispose();
                    contentAudit = null;
                }
                return contentAudit;
            }
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentAudit.Get", ex);
			}
		}
        /// <summary>
        /// Loads a <see cref="ContentAudit"/> from the next row of the given SafeDataReader.
        /// </summary>
        /// <param name="dr">SafeDataReader.</param>
        /// <returns>A reference to the fetched <see cref="ContentAudit"/>, or null if there is no row.</returns>
		public static ContentAudit Get(SafeDataReader dr)
		{
			if(dr.Read())
				return new ContentAudit(dr);
			return null;
		}

        /// <summary>
        /// Does not chain to the protected constructor, so objects built from a reader are not
        /// added to the cache here.
        /// </summary>
        internal ContentAudit(SafeDataReader dr)
		{
			ReadData(dr);
		}


		/// <summary>
		/// Factory method. Deletes an <see cref="ContentAudit"/> object, based on given parameters.
		/// </summary>
		/// <param name="auditID">The AuditID of the ContentAudit to delete.</param>
		public static void Delete(long auditID)
		{
			if(!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a ContentAudit");
			try
			{
				DataPortal.Delete(new PKCriteria(auditID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentAudit.Delete", ex);
			}
		}

		/// <summary>
		/// Factory method. Saves an <see cref="ContentAudit"/> object.
		/// </summary>
		public override ContentAudit Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a ContentAudit");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a ContentAudit");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a ContentAudit");

			try
			{
                BuildRefreshList();
                // The data portal may hand back a different instance than this one, which is why
                // the cache is updated with the returned object and the returned object is what
                // the caller should keep.
                ContentAudit contentAudit = base.Save();
                // Removes this instance under its current key before the returned object is added,
                // so the same row is not cached twice.
                RemoveFromDictionaries();
                AddToCache(contentAudit);
                ProcessRefreshList();
			    return contentAudit;
			}
			catch (Exception ex)
			{
				// Any failure, including the permission exceptions raised inside the data access
				// methods, reaches the caller wrapped in a DbCslaException.
				throw new DbCslaException("Error on CSLA Save", ex);
			}

        }

        #endregion

        #region Data Access

        /// <summary>
        /// RunLocal makes creation run on the client without a round trip to a remote data portal,
        /// since it needs no database.
        /// </summary>
        [RunLocal]
		private void DataPortal_Create()
        {
            _AuditID = NextAuditID;
			ValidationRules.CheckRules();
		}

		/// <summary>
		/// Shared by DataPortal_Fetch and the reader constructor; it expects the reader to be
		/// already positioned on a row.
		/// </summary>
		private void ReadData(SafeDataReader dr)
		{
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.ReadData", GetHashCode());
			try
			{
    			_AuditID = dr.GetInt64("AuditID");
				_ContentID = dr.GetInt32("ContentID");
				_Number = dr.GetString("Number");
				_Text = dr.GetString("Text");
				// SafeDataReader.GetValue returns null for a database NULL, so the cast gives a
				// null Nullable<int> or unboxes the stored integer.
				_Type = (Nullable<int>) dr.GetValue("Type");
				_FormatID = (Nullable<int>) dr.GetValue("FormatID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
                // Marks the object as existing and clean, so the next Save performs an update, not
                // an insert.
                MarkOld();
			}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.ReadData", ex);
                // The message is kept on the object before the wrapped exception is thrown, so
                // callers holding the instance can still read it.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ContentAudit.ReadData", ex);
            }
        }

		private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection) 
				{
				    // Publishes the open connection so nested data access code can reuse it.
				    ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getContentAudit";
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
		                cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
                            // No matching row is not treated as an error: only ErrorMessage is
                            // set, and Get(long) turns that into a null result.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
							ReadData(dr);
						}
					}
					// The connection entry is removed only when running on the client; on a server
					// it stays in LocalContext.
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
			    throw new DbCslaException("ContentAudit.DataPortal_Fetch", ex);
			}
		}

        /// <summary>
        /// TransactionScope wraps the insert in a distributed transaction, so any exception rolls
        /// back the work done on this connection.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    // SQLInsert reads the connection from LocalContext, so it must be stored there
                    // first, as the previous line does.
                    SQLInsert();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
			    throw new DbCslaException("ContentAudit.DataPortal_Insert", ex);
			}
            finally
            {
                if (_MyLog.IsDebugEnabled)
                    _MyLog.DebugFormat("[{0}] ContentAudit.DataPortal_Insert", GetHashCode());
            }
		}

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // A clean object is skipped, so saving an unchanged new object sends nothing to the
            // database.
            if (!IsDirty)
                return;

            try
            {
                // Requires a caller such as DataPortal_Insert to have stored an open connection
                // under "cn"; otherwise the cast gives null and CreateCommand throws.
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addContentAudit";
                    cm.Parameters.AddWithValue("@ContentID", _ContentID);
                    cm.Parameters.AddWithValue("@Number", _Number);
                    cm.Parameters.AddWithValue("@Text", _Text);
                    cm.Parameters.AddWithValue("@Type", _Type);
                    cm.Parameters.AddWithValue("@FormatID", _FormatID);
                    cm.Parameters.AddWithValue("@Config", _Config);
                    // SQL Server's datetime type accepts years 1753 to 9999; outside that range,
                    // as with an unset DTS in year 1, @DTS is omitted and the procedure is called
                    // without it.
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
                        cm.Parameters.AddWithValue("@DTS", _DTS);
                    cm.Parameters.AddWithValue("@UserID", _UserID);
                    cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
                    SqlParameter paramAuditID = new SqlParameter("@newAuditID", SqlDbType.BigInt);
                    paramAuditID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(paramAuditID);
                    cm.ExecuteNonQuery();
                    // The output parameter replaces the negative temporary ID with the key the
                    // database assigned, e.g. -3 becomes the new row's identity value.
                    _AuditID = (long)cm.Parameters["@newAuditID"].Value;
                }
                MarkOld();
                if (_MyLog.IsDebugEnabled)
                    _MyLog.DebugFormat("[{0}] ContentAudit.SQLInsert", GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ContentAudit.SQLInsert", ex);
            }
        }

        /// <summary>
        /// Inserts using a connection the caller supplies and returns the new key through the ref
        /// parameter; unlike SQLInsert it does not set ErrorMessage or change any instance state.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Add(SqlConnection cn, ref long auditID, int contentID, string number, string text,
                               Nullable<int> type, Nullable<int> formatID, string config, DateTime dts,
			                   string userID,
			                   int deleteStatus)
		{
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.Add", 0);

			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addContentAudit";
					cm.Parameters.AddWithValue("@ContentID", contentID);
					cm.Parameters.AddWithValue("@Number", number);
					cm.Parameters.AddWithValue("@Text", text);
					cm.Parameters.AddWithValue("@Type", type);
					cm.Parameters.AddWithValue("@FormatID", formatID);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
                SqlParameter paramAuditID = new SqlParameter("@newAuditID", SqlDbType.BigInt);
					paramAuditID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(paramAuditID);
					cm.ExecuteNonQuery();
					auditID = (long) cm.Parameters["@newAuditID"].Value;
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.Add", ex);
			    throw new DbCslaException("ContentAudit.Add", ex);
			}
		}

        /// <summary>
        /// Returns early for clean objects so an unchanged object makes no database call.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
            if (!IsDirty)
                return;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.DataPortal_Update", GetHashCode());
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
                    _MyLog.Error("ContentAudit.DataPortal_Update", ex);
                _ErrorMessage = ex.Message;
                // A concurrency failure whose message ends with "has been edited by another user."
                // is absorbed: the text goes into ErrorMessage and Save returns normally, so
                // callers must inspect ErrorMessage to notice it.
                if (!(ex.Message.EndsWith("has been edited by another user.")))
                    throw (ex);
			}
		}

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            // Same dirty check as DataPortal_Update, because this method can also be reached
            // directly.
            if (!IsDirty)
                return;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.SQLUpdate", GetHashCode());
            try
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateContentAudit";
                        cm.Parameters.AddWithValue("@AuditID", _AuditID);
                        cm.Parameters.AddWithValue("@ContentID", _ContentID);
                        cm.Parameters.AddWithValue("@Number", _Number);
                        cm.Parameters.AddWithValue("@Text", _Text);
                        cm.Parameters.AddWithValue("@Type", _Type);
                        cm.Parameters.AddWithValue("@FormatID", _FormatID);
                        cm.Parameters.AddWithValue("@Config", _Config);
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
                            cm.Parameters.AddWithValue("@DTS", _DTS);
                        cm.Parameters.AddWithValue("@UserID", _UserID);
                        cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
                        cm.ExecuteNonQuery();
                    }
                }
                // Marks the object clean after the command runs, so a second Save does not resend
                // the same values.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.SQLUpdate", ex);
                _ErrorMessage = ex.Message;
                // Concurrency errors are absorbed here as in DataPortal_Update, but the object is
                // then left dirty because MarkOld above is skipped.
                if (!(ex.Message.EndsWith("has been edited by another user.")))
                    throw (ex);
            }
        }

        /// <summary>
        /// Chooses insert or update by IsNew and uses the connection already stored in
        /// LocalContext. Passing _AuditID by ref lets Add write the database-assigned key straight
        /// into the field before MarkOld marks the object clean.
        /// </summary>
        internal void Update()
        {
            if (!IsDirty)
                return;

            if (IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (IsNew)
                    Add(cn, ref _AuditID, _ContentID, _Number, _Text, _Type, _FormatID, _Config, _DTS, _UserID,
                        _DeleteStatus);
                else
                    Update(cn, ref _AuditID, _ContentID, _Number, _Text, _Type, _FormatID, _Config, _DTS, _UserID,
                           _DeleteStatus);
                MarkOld();
            }
        }

        /// <summary>
        /// Updates the row for auditID on the caller's connection; auditID is passed by ref but
        /// only read, so the caller's value is left unchanged.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Update(SqlConnection cn, ref long auditID, int contentID, string number, string text,
                                  Nullable<int> type, Nullable<int> formatID, string config, DateTime dts,
			                      string userID,
			                      int deleteStatus)
		{
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateContentAudit";
					cm.Parameters.AddWithValue("@AuditID", auditID);
					cm.Parameters.AddWithValue("@ContentID", contentID);
					cm.Parameters.AddWithValue("@Number", number);
					cm.Parameters.AddWithValue("@Text", text);
					cm.Parameters.AddWithValue("@Type", type);
					cm.Parameters.AddWithValue("@FormatID", formatID);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.Update", ex);
			    throw new DbCslaException("ContentAudit.Update", ex);
			}
		}

    	/// <summary>
    	/// Self deletion.
    	/// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Deletes using the object's own current AuditID through the same path as the static
            // Delete.
            DataPortal_Delete(new PKCriteria(_AuditID));
        }

        /// <summary>
        /// Opens its own connection instead of using LocalContext, so it does not depend on "cn"
        /// being set.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteContentAudit";
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
			    throw new DbCslaException("ContentAudit.DataPortal_Delete", ex);
			}
		}

        /// <summary>
        /// Deletes on a connection the caller supplies, so it can run inside work the caller
        /// already has in progress on that connection.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, long auditID)
		{
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] ContentAudit.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteContentAudit";
					cm.Parameters.AddWithValue("@AuditID", auditID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("ContentAudit.Remove", ex);
			    throw new DbCslaException("ContentAudit.Remove", ex);
			}
		}
        #endregion

        #region Nested Classes

        /// <summary>
        /// Carries the key through the data portal; Serializable so it can be sent to a remote
        /// portal.
        /// </summary>
        [Serializable]
        protected class PKCriteria
        {
            private long _AuditID;

            public long AuditID
            {
                get { return _AuditID; }
            }

            public PKCriteria(long auditID)
            {
                _AuditID = auditID;
            }
        }

        /// <summary>
        /// Rule hooks with empty default bodies; a subclass that overrides them can add rules to
        /// every instance or to single instances.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }

            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }

            public virtual void AddValidationRules(ValidationRules rules) { }

            public virtual void AddInstanceValidationRules(ValidationRules rules) { }
        }

        [Serializable]
        private class ContentAuditExtension : extensionBase
        {
        }

        #endregion
    }
}
