/*
 * Represents one ZTransition row as a CSLA business object. The row is keyed by TransitionID and
 * holds an Oldto string of at most 32 characters. Factory methods create or fetch instances
 * through the CSLA DataPortal, which calls back into the DataPortal_* methods. Those methods open
 * a connection and publish it in ApplicationContext.LocalContext under "cn", and the SQL helpers
 * read it from there, so that key must be set before a helper runs. Each instance built by the
 * protected constructor is registered in a static cache that Get checks before going to the
 * database, and Save and Dispose replace or remove entries in it. An 8-byte LastChanged timestamp
 * goes with each update and is replaced by the value the stored procedure returns after each
 * insert or update.
 */
namespace WELDAZA.CSLA.Library
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using Csla;

    /// <summary>
    /// Business object for a <see cref="ZTransition"/> record.
    /// This class is an implementation of <see cref="Csla.BusinessBase{T}"/>.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ZTransitionConverter))]
    public class ZTransition : Csla.BusinessBase<ZTransition>, IDisposable, IVEHasBrokenRules
    {
        #region Refresh Lists by Key

        /// <summary>
        /// Holds the instances that Save hands to ZTransitionInfo.Refresh once the save has
        /// finished; it is rebuilt on each save.
        /// </summary>
        List<ZTransition> _RefreshZTransitions = new List<ZTransition>();

        /// <summary>
        /// Adds this object only when it has unsaved changes, so saving an unchanged object
        /// triggers no refresh.
        /// </summary>
        private void AddToRefreshList(List<ZTransition> refreshZTransitions)
        {
            if (this.IsDirty)
                refreshZTransitions.Add(this);
        }


        private void ClearRefreshList()
        {
            _RefreshZTransitions = new List<ZTransition>();
        }

        /// <summary>
        /// Must run before base.Save, because after a successful save the object is no longer dirty
        /// and AddToRefreshList would add nothing.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshZTransitions);
        }

        /// <summary>
        /// Sends each collected instance to ZTransitionInfo.Refresh, then empties the list so a
        /// later save does not refresh the same objects again.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (ZTransition sel in _RefreshZTransitions)
            {
                ZTransitionInfo.Refresh(sel);
            }

            ClearRefreshList();
        }

        #endregion

        #region Caching

        /// <summary>
        /// One logger shared by every instance and by the static helpers; each call site checks
        /// IsDebugEnabled or IsErrorEnabled before formatting a message.
        /// </summary>
        static log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Staging list: the protected constructor adds each new instance here, and entries move
        /// into _CacheByPrimaryKey only when a lookup calls ConvertListToDictionary.
        /// </summary>
        static List<ZTransition> _CacheList = new List<ZTransition>();
        /// <summary>
        /// Maps the TransitionID, as a string, to every cached instance with that ID; several
        /// instances can share one key, and lookups return the first.
        /// </summary>
        static Dictionary<string, List<ZTransition>> _CacheByPrimaryKey
              = new Dictionary<string, List<ZTransition>>();
        /// <summary>
        /// The Contains check keeps an instance from being staged twice.
        /// </summary>
        protected static void AddToCache(ZTransition ZTransition)
        {
            if (!_CacheList.Contains(ZTransition))
                _CacheList.Add(ZTransition);
        }
        /// <summary>
        /// Loops while the instance is present so that no copy of it stays in the staging list.
        /// </summary>
        protected static void RemoveFromCache(ZTransition ZTransition)
        {
            while (_CacheList.Contains(ZTransition))
                _CacheList.Remove(ZTransition);
        }

        /// <summary>
        /// Keys each staged instance by its TransitionID at the moment of conversion, draining the
        /// list from the front until it is empty. An instance with no attached Transition and no ID
        /// read from the database is filed under "0".
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                ZTransition ZTransition = _CacheList[0];
                string dicKey = ZTransition.TransitionID.ToString();

                if (!_CacheByPrimaryKey.ContainsKey(dicKey))
                {
                    _CacheByPrimaryKey[dicKey] = new List<ZTransition>();
                }
                _CacheByPrimaryKey[dicKey].Add(ZTransition);

                _CacheList.RemoveAt(0);
            }
        }
        
        /// <summary>
        /// Returns an instance from the cache (or a null reference)
        /// </summary>
        /// <returns>The instance of ZTransition</returns>
        protected static ZTransition GetCachedByPrimaryKey(int transitionID)
        {
            // Staged instances are moved first so that objects created since the last lookup are
            // found too.
            ConvertListToDictionary();
            string dicKey = transitionID.ToString();
            // Example: after Get(5) has fetched a row, a second Get(5) finds key "5" here and
            // returns the same instance without touching the database.
            if (_CacheByPrimaryKey.ContainsKey(dicKey))
                return _CacheByPrimaryKey[dicKey][0];
            else
                return null;
        }

        /// <summary>
        /// Set by the data access methods to the message of a caught exception, or to "No Record
        /// Found" by a fetch that returns no row. MakeZTransition sets it to a list of broken
        /// rules.
        /// </summary>
        private string _ErrorMessage = string.Empty;

        /// <summary>
        /// Gets the last Error Message.
        /// </summary>
        public string ErrorMessage { get { return _ErrorMessage; } }

        #endregion
        #region Existing Unique counter
        /// <summary>
        /// Shared source for MyZTransitionUnique; each instance takes the next value when its
        /// fields are initialized.
        /// </summary>
        static int _ZTransitionUnique = 0;
        #endregion

        #region Counters

        /// <summary>
        /// Incremented through IncrementCountCreated by the _CountWhenCreated field initializer, so
        /// it counts every instance whichever constructor runs.
        /// </summary>
        static int _CountCreated = 0;
        static int _CountDisposed = 0;
        static int _CountFinalized = 0;

        /// <summary>
        /// Pre-increments, so the first instance receives 1.
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }

        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Example: 10 instances created and 7 disposed gives 3. Dispose returns early on a second
        /// call, so disposing one instance twice still counts once.
        /// </summary>
        public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }
        public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

        #endregion
        #region Business Properties and Methods

        // declare members
        private int _TransitionID;
        /// <summary>
        /// Set directly by the factory methods that take a Transition, or loaded lazily by
        /// MyTransition from _TransitionID.
        /// </summary>
        private Transition _MyTransition;
        private string _Oldto = string.Empty;

        /// <summary>
        /// When a Transition is attached, its TransitionID takes precedence and is copied into the
        /// field, so a child picks up whatever ID its parent holds. Otherwise the value read from
        /// the database is returned.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int TransitionID
        {
            get
            {
                // With the second argument true, CSLA throws a security exception when read access
                // is denied instead of returning false.
                CanReadProperty("TransitionID", true);
                if (_MyTransition != null) _TransitionID = _MyTransition.TransitionID;
                return _TransitionID;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public Transition MyTransition
        {
            get
            {
                CanReadProperty("MyTransition", true);
                // Loads the Transition only on first access and only when an ID is known; with an
                // ID of 0 the property stays null.
                if (_MyTransition == null && _TransitionID != 0) _MyTransition = Transition.Get(_TransitionID);
                return _MyTransition;
            }
        }

        /// <summary>
        /// The setter stores null as an empty string and calls PropertyHasChanged only when the
        /// text actually differs. That call marks the object dirty and reruns the Oldto rules;
        /// assigning the same text leaves the dirty flag alone.
        /// </summary>
        public string Oldto
        {
            get
            {
                CanReadProperty("Oldto", true);
                return _Oldto;
            }
            set
            {
                CanWriteProperty("Oldto", true);
                if (value == null) value = string.Empty;
                if (!_Oldto.Equals(value))
                {
                    _Oldto = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Determines if the object has changed i.e. is dirty.
        /// </summary>
        public override bool IsDirty { get { return base.IsDirty; } }

        public bool IsDirtyList(List<object> list) { return base.IsDirty; }

        /// <summary>
        /// Determines if the object is valid.
        /// </summary>
        public override bool IsValid { get { return (this.IsNew && this.IsDirty == false) ? true : base.IsValid; } }

        /// <summary>
        /// Applies the same rule as IsValid: an object that is new and unchanged counts as valid
        /// even when its rules are broken. For example, an empty child from New(Transition) does
        /// not report its empty Oldto as an error.
        /// </summary>
        public bool IsValidList(List<object> list) { return (this.IsNew && this.IsDirty == false) ? true : base.IsValid; }

        /// <summary>
        /// Identity comes from the per-instance counter rather than from TransitionID, so two
        /// instances loaded for the same row are still distinct to CSLA.
        /// </summary>
        protected override object GetIdValue()
        {
            return this.MyZTransitionUnique;
        }

        /// <summary>
        /// Not serialized, so a copy that has crossed the data portal starts with the guard off.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;
        /// <summary>
        /// Returns this object when it is dirty or already saved and has broken rules, and null
        /// otherwise. The flag makes the getter return null if it is re-entered while a check is in
        /// progress.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                if (_CheckingBrokenRules)
                    return null;
                if ((IsDirty || IsNew == false) && this.BrokenRulesCollection.Count > 0)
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
        /// <summary>
        /// Returns this object's own broken rules when HasBrokenRules returns this object, the
        /// rules of another object when it returns that object, and null when it returns null.
        /// </summary>
        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules ant = this.HasBrokenRules;
                if (this.Equals(ant))
                    return this.BrokenRulesCollection;
                else
                    return ant != null ? ant.BrokenRules : null;
            }
        }

        /// <summary>
        /// Oldto is required and at most 32 characters long. For example, an empty string or a
        /// 33-character string makes the object invalid and IsSavable false.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "Oldto");
            base.ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Oldto", 32));

            // The extension class shown overrides none of the base hooks, so this and the three
            // hook calls below add no rules.
            _ZTransitionExtension.AddValidationRules(base.ValidationRules);
        }
        protected override void AddInstanceBusinessRules()
        {
            _ZTransitionExtension.AddInstanceValidationRules(base.ValidationRules);
        }
        protected override void AddAuthorizationRules()
        {
            _ZTransitionExtension.AddAuthorizationRules(base.AuthorizationRules);
        }
        protected override void AddInstanceAuthorizationRules()
        {
            _ZTransitionExtension.AddInstanceAuthorizationRules(base.AuthorizationRules);
        }
        /// <summary>
        /// Used to determine whether a user is authorized to create a new ZTransition.
        /// </summary>
        public static bool CanAddObject()
        {
            // New and Save call this check before creating or inserting.
            return true;
        }

        /// <summary>
        /// Used to determine whether a user is authorized to retrieve an existing ZTransition.
        /// </summary>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Used to determine whether a user is authorized to delete a ZTransition.
        /// </summary>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// Used to determine whether a user is authorized to change a ZTransition.
        /// </summary>
        public static bool CanEditObject()
        {
            return true;
        }

        /// <summary>
        /// Exposes CSLA's edit level, which rises with each BeginEdit and falls with each
        /// CancelEdit or ApplyEdit.
        /// </summary>
        public int CurrentEditLevel { get { return base.EditLevel; } }

        #region UniqueCounter
        /// <summary>
        /// A way to make each object unique when compared to each other.
        /// </summary>
        protected static int ZTransitionUnique { get { return ++_ZTransitionUnique; } }
        /// <summary>
        /// A field initializer, so every instance, including one built from a data reader, receives
        /// a fresh value from the shared counter.
        /// </summary>
        private int _MyZTransitionUnique = ZTransitionUnique;
        /// <summary>
        /// A way to make each object unique when compared to each other.
        /// </summary>
        public int MyZTransitionUnique { get { return _MyZTransitionUnique; } }
        #endregion

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ZTransition"/> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        protected ZTransition()
        {
            /* Force use of Factory Methods */
            AddToCache(this);
        }

        #endregion
        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="ZTransition"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="ZTransition"/> object.</returns>
        public static ZTransition New()
        {
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a ZTransition");
            try
            {
                // DataPortal.Create builds the object through the protected constructor and then
                // runs DataPortal_Create, which checks the rules. A new object therefore starts
                // with its Oldto rule broken.
                return DataPortal.Create<ZTransition>();
            }
            catch (Exception ex)
            {
                // Any failure is wrapped, so callers see a DbCslaException with the original
                // exception as its inner exception.
                throw new DbCslaException("Error on ZTransition.New", ex);
            }
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="ZTransition"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="ZTransition"/> object.</returns>
        public static ZTransition New(Transition myTransition, string oldto)
        {
            ZTransition retval = ZTransition.New();
            // Writing the field directly skips authorization and change tracking; the Oldto setter
            // on the next line is what marks the object dirty, so the result is ready for Save.
            retval._MyTransition = myTransition;
            retval.Oldto = oldto;
            return retval;
        }

        /// <summary>
        /// Create a new <see cref="ZTransition"/> object and add it to the database.
        /// </summary>
        /// <returns>A reference to the created <see cref="ZTransition"/> object.</returns>
        public static ZTransition MakeZTransition(Transition myTransition, string oldto)
        {
            ZTransition retval = ZTransition.New(myTransition, oldto);
            // IsSavable requires the object to be dirty and valid. An object that fails is
            // returned unsaved, with ErrorMessage listing each broken rule after "Failed
            // Validation:".
            if (retval.IsSavable == true)
                retval = retval.Save();
            else
            {
                Csla.Validation.BrokenRulesCollection ex = retval.ValidationRules.GetBrokenRules();
                retval._ErrorMessage = "Failed Validation:";
                foreach (Csla.Validation.BrokenRule Part in ex)
                {
                    // Example: an empty oldto produces "Failed Validation:" followed by one
                    // tab-indented "Failure:" line naming the StringRequired rule.
                    retval._ErrorMessage += "\r\n\tFailure: " + Part.RuleName;
                }
            }
            return retval;
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="ZTransition"/> object, that is a child of 
        /// the parent object.
        /// </summary>
        /// <returns>A reference to the created <see cref="ZTransition"/> object.</returns>
        public static ZTransition New(Transition myTransition)
        {
            ZTransition item = New();
            item._MyTransition = myTransition;
            // MarkClean and then MarkAsChild leave a new, unchanged child that counts as valid
            // through the IsValid override. CSLA refuses Save on a child, so its writes go through
            // Update(Transition).
            item.MarkClean();
            item.MarkAsChild();
            return item;
        }

        /// <summary>
        /// Factory method. Loads a <see cref="ZTransition"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="transitionID">The TransitionID.</param>
        /// <returns>A reference to the fetched <see cref="ZTransition"/> object.</returns>
        public static ZTransition Get(int transitionID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a ZTransition");
            try
            {
                // The cache is tried first; only a miss goes to the database.
                ZTransition retval = GetCachedByPrimaryKey(transitionID);

                if (retval == null)
                {
                    // DataPortal.Fetch constructs an instance and calls DataPortal_Fetch with the
                    // criteria. The constructor has already staged the instance, so AddToCache
                    // adds no second copy.
                    retval = DataPortal.Fetch<ZTransition>(new PKCriteria(transitionID));
                    AddToCache(retval);
                }
                // A missing row does not throw: DataPortal_Fetch leaves this message, and the
                // empty instance is disposed, which removes it from the cache, before null is
                // returned.
                if (retval.ErrorMessage == "No Record Found")
                {
                    retval.Dispose();
                    retval = null;
                }
                return retval;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ZTransition.Get", ex);
            }
        }

        #endregion
        #region Factory Helpers
        /// <summary>
        /// Reads the next row from a reader the caller has prepared and returns null when no rows
        /// remain. The instance is built without the data portal and is not registered in the
        /// cache, because this constructor does not run the protected one.
        /// </summary>
        public static ZTransition Get(Csla.Data.SafeDataReader dr)
        {
            if (dr.Read())
                return new ZTransition(dr);
            else
                return null;
        }
        /// <summary>
        /// Fills the fields from the current row and marks the object old, so it is treated as an
        /// existing, unchanged record.
        /// </summary>
        internal ZTransition(Csla.Data.SafeDataReader dr)
        {
            ReadData(dr);
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Deletes by ID through the data portal, which passes the PKCriteria to DataPortal_Delete.
        /// No instance needs to be loaded, and any cached instances with that ID stay in the cache.
        /// </summary>
        public static void Delete(int transitionID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a ZTransition");
            try
            {
                DataPortal.Delete(new PKCriteria(transitionID));

            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ZTransition.Delete", ex);
            }
        }

        /// <summary>
        /// The three authorization checks run first; the edit check applies to every save,
        /// including inserts and deletes.
        /// </summary>
        public override ZTransition Save()
        {
            if (this.IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a ZTransition");
            if (this.IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a ZTransition");
            if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a ZTransition");
            try
            {
                // The order matters. The refresh list is taken while this object is still dirty,
                // and base.Save returns the saved object. The old instance then leaves the cache
                // and the returned one is staged, and only after that are the refreshes sent.
                BuildRefreshList();
                ZTransition retval = base.Save();
                RemoveFromDictionaries();
                AddToCache(retval);
                ProcessRefreshList();
                return retval;
            }
            catch (Exception ex)
            {
                // Any failure from validation, authorization inside the portal or the database
                // arrives wrapped in a DbCslaException.
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }
        #endregion
        #region DataPortal methods and helpers

        /// <summary>
        /// RunLocal keeps creation on the calling machine, so checking the rules of a new object
        /// needs no trip to a remote portal.
        /// </summary>
        [Csla.RunLocalAttribute]
        private void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// Reads the three columns through SafeDataReader. LastChanged is copied as 8 bytes into
        /// the existing buffer, the size of a SQL Server rowversion.
        /// </summary>
        private void ReadData(Csla.Data.SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.ReadData", this.GetHashCode());
            try
            {
                _TransitionID = dr.GetInt32("TransitionID");
                _Oldto = dr.GetString("oldto");
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                // MarkOld clears the new and dirty flags, so a later Save issues an update rather
                // than an insert.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.ReadData", ex);
                // The message is kept in ErrorMessage as well as being wrapped and rethrown.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ZTransition.ReadData", ex);
            }
        }

        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.DataPortal_Fetch", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // Publishes the open connection so that code running while it is open can
                    // reuse it through LocalContext["cn"].
                    Csla.ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getZTransition";
                        cm.Parameters.AddWithValue("@TransitionID", criteria.TransitionID);
                        cm.CommandTimeout = Database.DefaultTimeout;

                        using (var dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            // An empty result is reported only through ErrorMessage, which Get
                            // turns into a null return; the object's fields keep their defaults.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    // The key is removed only when running on the client; in other execution
                    // locations the entry is left in LocalContext.
                    if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ZTransition.DataPortal_Fetch", ex);
            }

        }

        /// <summary>
        /// The attribute makes CSLA run the insert inside a TransactionScope, so an exception
        /// leaving this method rolls it back.
        /// </summary>
        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    Csla.ApplicationContext.LocalContext["cn"] = cn;
                    // SQLInsert reads the connection from LocalContext, so the key has to be set
                    // on the line above first.
                    SQLInsert();
                    if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");

                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ZTransition.DataPortal_Insert", ex);
            }
            finally
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.DataPortal_Insert", this.GetHashCode());
            }
        }

        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // An unchanged object is not written and stays new.
            if (IsDirty == false)
            {
                return;
            }
            try
            {
                SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addZTransition";
                    // Uses the property rather than the field, so an attached Transition supplies
                    // the ID.
                    cm.Parameters.AddWithValue("@TransitionID", this.TransitionID);

                    cm.Parameters.AddWithValue("@Oldto", _Oldto);

                    // The procedure returns the row's new timestamp through this output parameter,
                    // and the value is kept for the next update.
                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                // Marks the object old so the next save takes the update path.
                MarkOld();
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.SQLInsert", this.GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ZTransition.SQLInsert", ex);
            }
        }

        /// <summary>
        /// Inserts a row on a connection the caller supplies, without a business object, and
        /// returns the new timestamp. Update(Transition) uses it for new children.
        /// </summary>
        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, Transition myTransition, string oldto)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.Add", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addZTransition";
                    cm.Parameters.AddWithValue("@TransitionID", myTransition.TransitionID);

                    cm.Parameters.AddWithValue("@Oldto", oldto);

                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.Add", ex);
                throw new DbCslaException("ZTransition.Add", ex);
            }
        }

        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // An unchanged object skips the database entirely, and nothing is logged.
            if (IsDirty == false) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.DataPortal_Update", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    Csla.ApplicationContext.LocalContext["cn"] = cn;
                    SQLUpdate();
                    if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.DataPortal_Update", ex);
                _ErrorMessage = ex.Message;
                // A failure whose message ends with "has been edited by another user." is not
                // rethrown: the text stays in ErrorMessage and the save returns normally. Any
                // other exception is rethrown.
                if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
            }
        }

        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            if (IsDirty == false) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.SQLUpdate", this.GetHashCode());
            try
            {
                SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
                // IsDirty is overridden only to return base.IsDirty, so this test gives the same
                // answer as the one above.
                if (base.IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateZTransition";
                        cm.Parameters.AddWithValue("@TransitionID", TransitionID);

                        cm.Parameters.AddWithValue("@Oldto", _Oldto);
                        // Sends the timestamp that was last read or returned together with the new
                        // values; on success the output parameter replaces it.
                        cm.Parameters.AddWithValue("@LastChanged", _LastChanged);

                        SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        param_LastChanged.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(param_LastChanged);
                        cm.ExecuteNonQuery();
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }

                // Marks the object old only after the command succeeds, because an exception skips
                // this line.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.SQLUpdate", ex);
                _ErrorMessage = ex.Message;
                // Same rule as DataPortal_Update: the concurrency message is recorded but not
                // thrown, and the object stays dirty, so a caller has to read ErrorMessage to
                // notice it.
                if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
            }
        }

        /// <summary>
        /// Saves this object as a child on the connection its parent placed in LocalContext. A new
        /// object is inserted through Add with the parent Transition, and an existing one is
        /// updated through the static Update; either way the returned timestamp is stored and the
        /// object is marked old.
        /// </summary>
        internal void Update(Transition transition)
        {
            if (IsDirty == false) return;

            if (base.IsDirty)
            {
                SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
                if (IsNew) _LastChanged = Add(cn, transition, _Oldto);
                else _LastChanged = Update(cn, transition.TransitionID, _Oldto, ref _LastChanged);
                MarkOld();
            }
        }

        /// <summary>
        /// Updates a row from explicit values on a connection the caller supplies and returns the
        /// new timestamp; this method reads the ref parameter but does not assign it.
        /// </summary>
        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, int transitionID, string oldto, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.Update", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateZTransition";
                    cm.Parameters.AddWithValue("@TransitionID", transitionID);

                    cm.Parameters.AddWithValue("@Oldto", oldto);
                    cm.Parameters.AddWithValue("@LastChanged", lastChanged);

                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.Update", ex);
                throw new DbCslaException("ZTransition.Update", ex);
            }
        }

        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Uses the _TransitionID field, not the TransitionID property, to identify the row.
            DataPortal_Delete(new PKCriteria(_TransitionID));
        }

        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.DataPortal_Delete", this.GetHashCode());
            try
            {
                // Unlike fetch, insert and update, this method does not place the connection in
                // LocalContext.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteZTransition";
                        cm.Parameters.AddWithValue("@TransitionID", criteria.TransitionID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ZTransition.DataPortal_Delete", ex);
            }
        }

        /// <summary>
        /// Deletes by ID on a connection the caller supplies. Being static, it records nothing in
        /// ErrorMessage and wraps any failure in a DbCslaException.
        /// </summary>
        [Csla.Transactional(Csla.TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int transitionID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.Remove", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "deleteZTransition";
                    cm.Parameters.AddWithValue("@TransitionID", transitionID);
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.Remove", ex);
                throw new DbCslaException("ZTransition.Remove", ex);
            }
        }

        /// <summary>
        /// Runs ExistsCommand through the data portal and reads the flag from the returned object,
        /// which may be a different instance from the one passed in.
        /// </summary>
        public static bool Exists(int transitionID)
        {
            try
            {
                ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(transitionID));
                return result.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ZTransition.Exists", ex);
            }
        }

        #endregion
        #region DataPortal Criteria

        /// <summary>
        /// Used to transfer PrimaryKey information.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            /// <summary>
            /// The class is serializable so it can cross the data portal, and CSLA chooses
            /// DataPortal_Fetch or DataPortal_Delete by matching this criteria type.
            /// </summary>
            int _TransitionID;



            /// <summary>
            /// Used to transfer PrimaryKey information.
            /// </summary>
            public PKCriteria(int transitionID)
            {
                _TransitionID = transitionID;
            }

            /// <summary>
            /// Used to up PrimaryKey information.
            /// </summary>
            public int TransitionID
            {
                get { return _TransitionID; }
            }


        }
        #endregion

        [Serializable()]
        private class ExistsCommand : Csla.CommandBase
        {
            readonly int _TransitionID;
            public ExistsCommand(int transitionID)
            {
                _TransitionID = transitionID;
            }

            bool _exists;
            public bool Exists { get { return _exists; } }

            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransition.DataPortal_Execute", this.GetHashCode());

                try
                {
                    using (var cn = Database.WELDAZA_SqlConnection)
                    {
                        using (var cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsZTransition";
                            cm.Parameters.AddWithValue("@TransitionID", _TransitionID);
                            // The scalar is cast to int, so the procedure must return an integer;
                            // any value above zero means a row exists.
                            int result = (int)cm.ExecuteScalar();
                            _exists = (result > 0);

                        }
                    }

                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransition.DataPortal_Execute", ex);
                    throw new DbCslaException("ZTransition.DataPortal_Execute", ex);
                }
            }
        }

        public void Dispose()
        {
            // A second call returns at once, so the disposed counter and the cache removal happen
            // only once per instance.
            if (_Disposed) return;
            _CountDisposed = _CountDisposed + 1;
            _Disposed = true;
            RemoveFromDictionaries();
        }
        bool _Disposed = false;
        int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Runs when the garbage collector finalizes an instance, so CountNotFinalized falls only
        /// as instances are collected.
        /// </summary>
        ~ZTransition()
        {
            _CountFinalized = _CountFinalized + 1;
        }
        /// <summary>
        /// Removes this instance from the staging list and from the list under its TransitionID,
        /// dropping the key when that list becomes empty. Example: with two instances under "5",
        /// removing one leaves the other for GetCachedByPrimaryKey to return; removing both makes
        /// it return null.
        /// </summary>
        private void RemoveFromDictionaries()
        {
            RemoveFromCache(this);

            if (_CacheByPrimaryKey.ContainsKey(this.TransitionID.ToString()))
            {
                List<ZTransition> tmp = _CacheByPrimaryKey[this.TransitionID.ToString()];
                while (tmp.Contains(this)) tmp.Remove(this);
                if (tmp.Count == 0) _CacheByPrimaryKey.Remove(this.TransitionID.ToString());
            }
        }
        #region Private

        /// <summary>
        /// Sized to 8 bytes up front because ReadData copies the timestamp into this buffer rather
        /// than replacing it.
        /// </summary>
        private byte[] _LastChanged = new byte[8];

        // This is the Override hook for extension code.

        private ZTransitionExtension _ZTransitionExtension = new ZTransitionExtension();

        /// <summary>
        /// Each hook in extensionBase does nothing; a method overridden here would be called by the
        /// matching Add...Rules override above.
        /// </summary>
        [Serializable]
        private class ZTransitionExtension : extensionBase
        {
        }

        [Serializable]
        private class extensionBase
        {
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }

            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }

            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }

            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
        }
        #endregion
    }
}
