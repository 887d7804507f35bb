/*
 * Represents one database session row as a read-only business object, plus small command objects
 * that each run one stored procedure. A session starts with BeginSession, which fetches through
 * the data portal with the configured user, the machine name and the process ID. The session is
 * then pinged to collect changed contents, changed items and its owner IDs, and it takes or
 * releases check-outs through SessionCheckOutItem and SessionCheckInItem. Instances share a static
 * cache: they are first put in a list and are moved into a dictionary keyed by SessionID text only
 * when a lookup or refresh runs. Dispose removes an instance from both structures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

using Csla;
using Csla.Data;
using log4net;

namespace WELDAZA.CSLA.Library
{
    #region SessionInfo Business Object (Read Only)
    /// <summary>
    /// SessionInfo is a ReadOnly business object that represents information
    /// about a given Session. 
    /// For most scenarios the SessionInfo object should be used rather than Session.
    /// Use the SessionInfo when you want to list or search for Sessions and
    /// for most user driven queries.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SessionInfoConverter))]
    public class SessionInfo : ReadOnlyBase<SessionInfo>, IDisposable
    {
		/// <summary>
		/// Read from the LastContentChange column and passed as the starting value to
		/// SessionChangedContents and SessionChangedItems on every ping; nothing here advances it,
		/// so it changes only through the public setter or a new fetch.
		/// </summary>
		private long _LastContentChange;
		public long LastContentChange
		{
			get { return _LastContentChange; }
			set { _LastContentChange = value; }
		}
		/// <summary>
		/// Both maps are null until PingSession has run once, and each ping replaces them with the
		/// latest query results.
		/// </summary>
		private Dictionary<int, long> _ChangedContents;
		private Dictionary<int, long> _ChangedItems;
        /// <summary>
        /// The getter checks read permission, but the setter replaces the whole array without any
        /// check.
        /// </summary>
        public byte[] LastChanged
        {
            get
            {
                CanReadProperty("LastChanged", true);
                return _LastChanged;
            }
            set
            {
                _LastChanged = value;
            }
        }
        /// <summary>
        /// ReadData copies into this fixed 8-byte buffer instead of allocating a new one, so the
        /// array keeps its length of 8 after a fetch.
        /// </summary>
        private byte[] _LastChanged = new byte[8];
        public string LastChangedString
        {
            get { return ContentInfo.FormatByteArray(_LastChanged); }
        }
        public long LastChangedInt64
        {
            // Parses the formatted bytes as base 16. This works only if the formatter returns hex
            // digits, at most 16 of them. With 16 digits and the top bit set, Convert.ToInt64
            // returns a negative value, for example "FFFFFFFFFFFFFFFF" gives -1.
            get { return Convert.ToInt64(LastChangedString, 16); }
        }
        /// <summary>
        /// Returns null instead of an object when the begin procedure returns no row. Any exception
        /// from the fetch reaches the caller wrapped in a DbCslaException.
        /// </summary>
        public static SessionInfo BeginSession(string machineName, int processID)
        {
            try
            {
                // The user comes from the global ObvolorSettings.UserID, so a caller supplies only
                // the machine name and the process ID.
                SessionInfo mySession = DataPortal.Fetch<SessionInfo>(new BeginSessionCriteria(Jaldalin.Base.Library.ObvolorSettings.UserID, machineName, processID));
                // The fetch marks an empty result by setting this exact text, so the comparison
                // must match the literal set in DataPortal_Fetch. Dispose also takes the empty
                // object out of the static cache.
                if (mySession.ErrorMessage == "No Record Found")
                {
                    mySession.Dispose();
                    mySession = null;
                }
                return mySession;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on SessionInfo.BeginSession", ex);
            }
        }
        /// <summary>
        /// The last ContentInfo.RevNumber from timestamps on Contents
        /// </summary>
        public Dictionary<int, long> ChangedContents
        {
            get { return _ChangedContents; }
            set { _ChangedContents = value; }
        }
        /// <summary>
        /// The List of ItemInfo.IDs that have new ContentRevs
        /// </summary>
        public Dictionary<int, long> ChangedItems
        {
            get { return _ChangedItems; }
            set { _ChangedItems = value; }
        }
        /// <summary>
        /// Returns the OwnerID of every owner row found for this session, in list order, and
        /// refreshes ChangedContents and ChangedItems as a side effect.
        /// </summary>
        public List<int> PingSession()
        {
            List<int> retVal = new List<int>();
            // The ping comes first and swallows its own failures, so the change queries and the
            // owner lookup still run when the ping fails.
            SessionPing.Execute(this.SessionID);
            // Both queries use the same LastContentChange value, so the two maps describe the same
            // range of changes.
            this.ChangedContents = SessionChangedContents.Execute(this.LastContentChange);
            this.ChangedItems = SessionChangedItems.Execute(this.LastContentChange);
            OwnerInfoList ownerInfos = OwnerInfoList.GetBySessionID(this.SessionID);
            foreach (OwnerInfo ownerInfo in ownerInfos) retVal.Add(ownerInfo.OwnerID);
            return retVal;
        }
        public void EndSession()
        {
            SessionEnd.Execute(this.SessionID);
        }

        /// <summary>
        /// Returns true when nothing blocks checking out the object. When it returns false, message
        /// explains why. For Procedure and Document only the last blocking session's text is kept.
        /// For DocVersion and Folder the text is appended to whatever message already held.
        /// </summary>
        public bool CanCheckOutItem(int objectID, CheckOutType objectType, ref string message)
        {
            try
            {
                // The criteria class decides which sessions count as conflicting for this object
                // ID and type. This method only interprets the returned list.
                SessionInfoList mySessions = DataPortal.Fetch<SessionInfoList>(new SessionInfoList.CanCheckOutItemCriteria(objectID, objectType));
                // An empty list means no session holds anything relevant, so any object type may
                // be checked out.
                if (mySessions.Count == 0) return true;
                // Session-type check-out is all or nothing. It passes only when exactly one
                // session is listed and that session owns nothing. The list entry is not compared
                // with this session.
                if (objectType == CheckOutType.Session)
                {
                    if (mySessions.Count == 1)
                    {
                        SessionInfo mySession = mySessions[0];
                        OwnerInfoList myOwners = OwnerInfoList.GetBySessionID(mySession.SessionID);
                        // For example, a single listed session with zero owner rows passes, and
                        // the same session with two owner rows fails with the open-items message.
                        if (myOwners.Count == 0) return true;
                        message = "Export Procedure Set and Import Procedure Set are not available because you have open procedures or documents";
                        return false;
                    }
                    // Reached for two or more listed sessions, whatever they own.
                    message = "Export Procedure Set and Import Procedure Set are not available because there are other sessions open in the database";
                    return false;
                }
                bool retVal = true;
                // Entries whose SessionID equals this session's are skipped by every branch, so a
                // caller's own check-out never blocks it. retVal stays true only if no other
                // session matched a handled type.
                foreach (SessionInfo mySession in mySessions)
                {
                    if (mySession.SessionID != this.SessionID && objectType == CheckOutType.Procedure)
                    {
                        // Assignment, not append: if two other sessions are listed, the message
                        // names only the second one's user.
                        message = String.Format("The procedure {0} is already checked out to {1}",
                                                ItemInfo.Get(objectID).MyProcedure.DisplayNumber, mySession.UserID);
                        retVal = false;
                    }
                    else if (mySession.SessionID != this.SessionID && objectType == CheckOutType.Document)
                    {
                        message = String.Format("The document {0} is already checked out to {1}",
                                                DocumentInfo.Get(objectID).DocumentEntries[0].MyContent.Text, mySession.UserID);
                        retVal = false;
                    }
                    else if (mySession.SessionID != this.SessionID && objectType == CheckOutType.DocVersion)
                    {
                        // Looks up what the other session owns inside this working draft. The
                        // owner's type decides which object the message names.
                        OwnerInfo myOwner = OwnerInfo.GetBySessionIDandVersionID(mySession.SessionID, objectID);
                        // Without an owner row the other session is still treated as blocking, and
                        // the generic working-draft text is used.
                        if (myOwner == null)
                            message += String.Format("The working draft is already checked out to {0}", mySession.UserID) + Environment.NewLine;
                        else if (myOwner.OwnerType == (int)CheckOutType.Procedure)
                            message += String.Format("The procedure {0} is already checked out to {1}",
                                                     ItemInfo.Get(myOwner.OwnerItemID).MyProcedure.DisplayNumber, mySession.UserID) + Environment.NewLine;
                        else if (myOwner.OwnerType == (int)CheckOutType.Document)
                            message += String.Format("The document {0} is already checked out to {1}",
                                                     DocumentInfo.Get(myOwner.OwnerItemID).DocumentEntries[0].MyContent.Text, mySession.UserID) + Environment.NewLine;
                        else if (myOwner.OwnerType == (int)CheckOutType.DocVersion)
                            message += String.Format("The working draft is already checked out to {0}", mySession.UserID);
                        // Set for every other session in the DocVersion branch, whether or not an
                        // owner row was found or its type was matched.
                        retVal = false;
                    }
                    else if (mySession.SessionID != this.SessionID && objectType == CheckOutType.Folder)
                    {
                        // Unlike the DocVersion branch, a session without an owner row in this
                        // folder does not block the check-out.
                        OwnerInfo myOwner = OwnerInfo.GetBySessionIDandFolderID(mySession.SessionID, objectID);
                        if (myOwner != null)
                        {
                            if (myOwner.OwnerType == (int)CheckOutType.Procedure)
                                message += String.Format("The procedure {0} is already checked out to {1}",
                                                         ItemInfo.Get(myOwner.OwnerItemID).MyProcedure.DisplayNumber, mySession.UserID) + Environment.NewLine;
                            else if (myOwner.OwnerType == (int)CheckOutType.Document)
                                message += String.Format("The document {0} is already checked out to {1}",
                                                         DocumentInfo.Get(myOwner.OwnerItemID).DocumentEntries[0].MyContent.Text, mySession.UserID) + Environment.NewLine;
                            else if (myOwner.OwnerType == (int)CheckOutType.DocVersion)
                                message += String.Format("The working draft is already checked out to {0}", mySession.UserID);
                            else if (myOwner.OwnerType == (int)CheckOutType.Folder)
                                message += String.Format("The folder is already checked out to {0}", mySession.UserID);
                            retVal = false;
                        }
                    }
                }
                // Any exception below, including lookups of the item or document used for the
                // text, is rethrown wrapped, so a failure never appears as a false result.
                return retVal;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on SessionInfo.Get", ex);
            }
        }
        /// <summary>
        /// Returns the OwnerID produced by the check-out procedure. That ID is the handle later
        /// passed to CheckInItem.
        /// </summary>
        public int CheckOutItem(int itemID, CheckOutType itemType)
        {
            int retVal = SessionCheckOutItem.Execute(this.SessionID, itemID, itemType);
            return retVal;
        }
        /// <summary>
        /// Check-in is keyed only by the owner ID, so the session ID is not sent again.
        /// </summary>
        public void CheckInItem(int ownerID)
        {
            SessionCheckInItem.Execute(ownerID);
        }
        #region Root Data Access

        /// <summary>
        /// Carries the user, machine and process to the data portal, which routes it to the
        /// matching DataPortal_Fetch overload by its type. The class is Serializable so the
        /// criteria can cross a remote portal.
        /// </summary>
        [Serializable]
        protected class BeginSessionCriteria
        {
            private string _UserID;
            private string _MachineName;
            private int _ProcessID;

            public string UserID
            {
                get { return this._UserID; }
            }
            public string MachineName
            {
                get { return this._MachineName; }
            }
            public int ProcessID
            {
                get { return this._ProcessID; }
            }
            public BeginSessionCriteria(string userID, string machineName, int processID)
            {
                this._UserID = userID;
                this._MachineName = machineName;
                this._ProcessID = processID;
            }
        }
        /// <summary>
        /// Fills this object from the first row of the begin procedure. With no row it leaves the
        /// fields at their defaults and sets only _ErrorMessage.
        /// </summary>
        private void DataPortal_Fetch(BeginSessionCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfo.DataPortal_Fetch", this.GetHashCode());
            try
            {
                // The using block closes the connection on every path out of the fetch, including
                // the early return and exceptions.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // Publishes the open connection in the CSLA local context so that other code
                    // running during this fetch can reuse it.
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "vesp_SessionBegin";
                        cm.Parameters.AddWithValue("@UserID", criteria.UserID);
                        cm.Parameters.AddWithValue("@MachineName", criteria.MachineName);
                        cm.Parameters.AddWithValue("@ProcessID", criteria.ProcessID);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // Only the first row is read; any further rows are ignored.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    // The context entry is removed only when the code runs on the client.
                    // Otherwise the entry stays in LocalContext.
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                // The error text is stored before rethrowing, so a caller that keeps the partly
                // built object can still read ErrorMessage.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("SessionInfo.DataPortal_Fetch", ex);
            }
        }

        #endregion Root Data Access

        #region Changed Event
        /// <summary>
        /// Holds the combined delegate for Changed. It is changed only through the compare-exchange
        /// loops below.
        /// </summary>
        private SessionInfoEvent bh;
        /// <summary>
        /// Custom add and remove update the delegate without a lock. Each loop builds the new
        /// combined delegate from the value it last saw. It retries whenever another thread
        /// replaced bh between the read and the CompareExchange.
        /// </summary>
        public event SessionInfoEvent Changed
        {
            add
            {
                // CompareExchange returns the value bh had before the exchange. If it differs from
                // before, another thread won the race, and the loop repeats with that newer value.
                SessionInfoEvent myBh = bh;
                SessionInfoEvent before;
                do
                {
                    before = myBh;
                    SessionInfoEvent after = (SessionInfoEvent)Delegate.Combine(before, value);
                    myBh = System.Threading.Interlocked.CompareExchange(ref bh, after, before);
                } while ((object)myBh != (object)before);
            }
            remove
            {
                SessionInfoEvent myBh = bh;
                SessionInfoEvent before;
                do
                {
                    before = myBh;
                    SessionInfoEvent after = (SessionInfoEvent)Delegate.Remove(before, value);
                    myBh = System.Threading.Interlocked.CompareExchange(ref bh, after, before);
                } while ((object)myBh != (object)before);
            }
        }
        /// <summary>
        /// Raised from RefreshFields after the cached fields have been overwritten, so handlers see
        /// the new values.
        /// </summary>
        private void OnChange()
        {
            if (bh != null) bh(this);
        }
        #endregion Changed Event

        #region Extendable Object
        /// <summary>
        /// Gives a hook that runs inside RefreshFields. Both classes below leave Refresh empty, so
        /// the call currently has no effect.
        /// </summary>
        private SessionInfoExtension _SessionInfoExtension = new SessionInfoExtension();
        [Serializable]
        private class extensionBase
        {
            public virtual void Refresh(SessionInfo tmp)
            {
            }
        }
        [Serializable]
        private class SessionInfoExtension : extensionBase
        {
        }
        #endregion Extendable Object

        #region Cache

        #region Static Fields
        /// <summary>
        /// The logger is named after SessionInfo, found through reflection on the current method.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Staging area: the constructor adds each new instance here before its SessionID is known.
        /// The key is taken later, when ConvertListToDictionary runs.
        /// </summary>
        private static List<SessionInfo> _CacheList = new List<SessionInfo>();
        /// <summary>
        /// Maps SessionID text to every live instance with that ID. Several SessionInfo objects can
        /// share one key, so each value is a list.
        /// </summary>
        private static Dictionary<string, List<SessionInfo>> _CacheByPrimaryKey =
            new Dictionary<string, List<SessionInfo>>();
        #endregion

        #region AddToCacheList
        /// <summary>
        /// Equality here uses GetIdValue, which is unique per instance, so this blocks only
        /// double-adding the same object and not a second object with the same SessionID.
        /// </summary>
        protected static void AddToCache(SessionInfo sessionInfo)
        {
            if (!_CacheList.Contains(sessionInfo)) _CacheList.Add(sessionInfo);
        }
        #endregion  AddToCacheList

        #region RemoveFromCache
        /// <summary>
        /// Loops until no occurrence is left, because List.Remove deletes only the first match.
        /// </summary>
        protected static void RemoveFromCache(SessionInfo sessionInfo)
        {
            while (_CacheList.Contains(sessionInfo))
				_CacheList.Remove(sessionInfo);
        }
        #endregion  RemoveFromCache

        #region ConvertListToDictionary
        /// <summary>
        /// Drains the staging list from the front and appends each instance to its key's list,
        /// keeping order. For example, A (ID 5) and B (ID 5) become an entry "5" that holds A then
        /// B. The list is empty afterwards.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            // If there is something in the List, so we need to move it to the Dictionary
            while ((_CacheList.Count > 0))
            {
                // SessionID is read now, not when the object was constructed, so by this time a
                // finished fetch has filled it in.
                SessionInfo sessionInfo = _CacheList[0];
                string pk = sessionInfo.SessionID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(pk))
                {
                    _CacheByPrimaryKey[pk] = new List<SessionInfo>();
                }
                _CacheByPrimaryKey[pk].Add(sessionInfo);
                _CacheList.RemoveAt(0);
            }        
        }
        #endregion  ConvertListToDictionary

        #region AddList
        /// <summary>
        /// Instances built from a reader by a list use the internal constructor, which does not add
        /// to the cache itself, so the list registers them here.
        /// </summary>
        internal static void AddList(SessionInfoList lst)
        {
            foreach (SessionInfo info in lst)
            {
                AddToCache(info);
            }
        }

        #endregion  AddList

        #region GetCachedByPrimaryKey
        /// <summary>
        /// Converts first so that recently created instances can be found. It returns the oldest
        /// instance for the key, or null when none is cached.
        /// </summary>
        protected static SessionInfo GetCachedByPrimaryKey(int sessionID)
        {
            ConvertListToDictionary();
            String pk = sessionID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                return _CacheByPrimaryKey[pk][0];
            }
            return null;
        }
        #endregion  GetCached

        #endregion  Cache	

        #region Business Properties and Methods

        #region Set Properties

        /// <summary>
        /// Stays empty on success. It holds either the fixed no-record text or the message of a
        /// caught exception.
        /// </summary>
        private string _ErrorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        /// <summary>
        /// Set only by Get(), so HasBrokenRules stays null until an editable Session has been
        /// loaded.
        /// </summary>
        protected Session _Editable;
        // Just consumes the Business Rules so any other project that references
        // this project will not require a reference to WELDAZACSLALibrary
        private IVEHasBrokenRules HasBrokenRules
        {
            // Passes through the editable object's rules, or returns null when no editable object
            // is loaded.
            get
            {
                IVEHasBrokenRules myReturn = null;
                if (_Editable != null)
                    myReturn = _Editable.HasBrokenRules;
                return myReturn;
            }
        }

        private int _SessionID;
        /// <summary>
        /// Gets the Session ID property.
        /// </summary>
        /// <value>The Session ID.</value>
        [System.ComponentModel.DataObjectField(true, true)]
        public Int32 SessionID
        {
            get
            {
                CanReadProperty("SessionID", true);
                return _SessionID;
            }
        }

        private string _UserID = string.Empty;
        /// <summary>
        /// Gets the User ID property.
        /// </summary>
        /// <value>The User ID.</value>
        public string UserID
        {
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
        }

        private DateTime _DTSDtart = new DateTime();
        /// <summary>
        /// Gets the DTS Dart property.
        /// </summary>
        /// <value>The DTS Dart.</value>
        public DateTime DTSDtart
        {
            get
            {
                CanReadProperty("DTSDtart", true);
                return _DTSDtart;
            }
        }

        /// <summary>
        /// Stays null when the DTSEnd column is NULL, because ReadData skips the assignment.
        /// </summary>
        private DateTime? _DTSEnd;
        /// <summary>
        /// Gets the DTS End property.
        /// </summary>
        /// <value>The DTS End.</value>
        public DateTime? DTSEnd
        {
            get
            {
                CanReadProperty("DTSEnd", true);
                return _DTSEnd;
            }
        }

        private DateTime _DTSActivity = new DateTime();
        /// <summary>
        /// Gets the DTS Activity property.
        /// </summary>
        /// <value>The DTS Activity.</value>
        public DateTime DTSActivity
        {
            get
            {
                CanReadProperty("DTSActivity", true);
                return _DTSActivity;
            }
        }

        private string _MachineName = string.Empty;
        /// <summary>
        /// Gets the Machine Name property.
        /// </summary>
        /// <value>The Machine Name.</value>
        public string MachineName
        {
            get
            {
                CanReadProperty("MachineName", true);
                return _MachineName;
            }
        }

        private int _ProcessID;
        /// <summary>
        /// Gets the Process ID property.
        /// </summary>
        /// <value>The Process ID.</value>
        public Int32 ProcessID
        {
            get
            {
                CanReadProperty("ProcessID", true);
                return _ProcessID;
            }
        }
        #endregion Set Properties

        /// <summary>
        /// Returns a Session Information object based upon the current business object.
        /// </summary>
        public virtual Session Get()
        {
            // Caches the editable Session in _Editable as well as returning it, and that enables
            // HasBrokenRules.
            return _Editable = Session.Get(_SessionID);
        }

        /// <summary>
        /// Pushes values from an editable Session into every cached SessionInfo with the same
        /// SessionID. Nothing happens when none is cached.
        /// </summary>
        public static void Refresh(Session tmp)
        {
            String pk = tmp.SessionID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                // Each matching instance gets its own RefreshFields call, and with it its own
                // Changed event.
                foreach (SessionInfo item in _CacheByPrimaryKey[pk])
                {
                    item.RefreshFields(tmp);
                }
            }
        }

        #region helper functions

        /// <summary>
        /// Copies only the six descriptive fields. SessionID, LastChanged and LastContentChange
        /// keep the values from the last fetch.
        /// </summary>
        protected virtual void RefreshFields(Session tmp)
        {
            _UserID = tmp.UserID;
            _DTSDtart = tmp.DTSDtart;
            _DTSEnd = tmp.DTSEnd;
            _DTSActivity = tmp.DTSActivity;
            _MachineName = tmp.MachineName;
            _ProcessID = tmp.ProcessID;

            // The extension hook runs before Changed is raised, so any fields it sets are visible
            // to handlers.
            _SessionInfoExtension.Refresh(this);
            this.OnChange();
        }

        #endregion helper functions

        /// <summary>
        /// Factory Method
        /// Gets a Session Information object, based on the criteria.
        /// </summary>
        /// <param name="sessionID">The SessionID ID parameter of the Session to fetch.</param>
        /// <returns></returns>
        public static SessionInfo Get(int sessionID)
        {
            try
            {
                // The cache is checked first, so a repeat Get for the same ID returns the same
                // instance without querying the database.
                SessionInfo sessionInfo = SessionInfo.GetCachedByPrimaryKey(sessionID);
                if (sessionInfo == null)
                {
                    // The object created for this fetch has already been staged by the protected
                    // constructor, and AddToCache below ignores it as a duplicate.
                    sessionInfo = DataPortal.Fetch<SessionInfo>(new PKCriteria(sessionID));
                    AddToCache(sessionInfo);
                }
                // A cached instance never carries this text, because Dispose removes
                // missing-record objects from the cache. The check applies to fresh fetches.
                if (sessionInfo.ErrorMessage == "No Record Found")
                {
                    sessionInfo.Dispose();
                    sessionInfo = null;
                }
                return sessionInfo;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on SessionInfo.Get", ex);
            }
        }

        #endregion //Business and Methods

        #region Data Access

        /// <summary>
        /// Loads a <see cref="SessionInfo"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        internal SessionInfo(SafeDataReader dr)
        {
            // Does not chain to the protected constructor, so an instance built this way is not
            // staged in the cache until AddList adds it.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfo.Constructor", this.GetHashCode());
            try
            {
                ReadData(dr);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfo.Constructor", ex);
                throw new DbCslaException("SessionInfo.Constructor", ex);
            }
        }

        /// <summary>
        /// Loads a <see cref="SessionInfo"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private void ReadData(SafeDataReader dr)
        {
            // Fields are assigned in order, so an exception partway through leaves the earlier
            // fields set and the later ones at their old values.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfo.ReadData", this.GetHashCode());
            try
            {
                _SessionID = dr.GetInt32("SessionID");
                // SafeDataReader turns NULL into a default value for the string and integer
                // columns, so only DTSEnd needs an explicit NULL check.
                _UserID = dr.GetString("UserID");
                _DTSDtart = dr.GetDateTime("DTSDtart");
                if (!dr.IsDBNull(dr.GetOrdinal("DTSEnd"))) _DTSEnd = dr.GetDateTime("DTSEnd");
                _DTSActivity = dr.GetDateTime("DTSActivity");
                _MachineName = dr.GetString("MachineName");
                _ProcessID = dr.GetInt32("ProcessID");
                // Copies up to 8 bytes from offset 0 of the column into the existing buffer. A
                // shorter value leaves the remaining bytes unchanged.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _LastContentChange = dr.GetInt64("LastContentChange");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfo.ReadData", ex);
                // The error text is recorded before rethrowing, as in the fetch methods.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("SessionInfo.ReadData", ex);
            }
        }

        #region Root Data Access

        /// <summary>
        /// Criteria for a fetch by primary key. Its type selects the second DataPortal_Fetch
        /// overload.
        /// </summary>
        [Serializable]
        protected class PKCriteria
        {
            private int _SessionID;

            public int SessionID { get { return this._SessionID; } }

            public PKCriteria(int sessionID)
            {
                this._SessionID = sessionID;
            }
        }

        /// <summary>
        /// Loads a <see cref="SessionInfo"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The Primary Key value.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            // Same flow as the begin-session fetch, except that it calls the get procedure with
            // only @SessionID.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfo.DataPortal_Fetch", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getSession";
                        cm.Parameters.AddWithValue("@SessionID", criteria.SessionID);
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // An ID that does not exist gives no row. The object then keeps its
                            // defaults, including SessionID 0, and Get(int) disposes it.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("SessionInfo.DataPortal_Fetch", ex);
            }
        }

        #endregion Root Data Access

        #endregion Data Access

        #region Factory Methods

        /// <summary>
        /// Factory method. Loads a <see cref="SessionInfo"/> object, based on given parameters.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="SessionInfo"/> object.</returns>
        internal static SessionInfo Get(SafeDataReader dr)
        {
            // Builds an instance straight from the reader's current row, with no data portal call
            // and no cache staging.
            return new SessionInfo(dr);
        }

        #endregion Factory Methods

        #region Constructor

        /// <summary>
        /// Every object made through this constructor, including those the data portal creates for
        /// a fetch, enters the staging list before any field is loaded.
        /// </summary>
        protected SessionInfo()
        {
            AddToCache(this);
            /* force use of factory methods */
        }

        #endregion

        #region Uniqueness
        /// <summary>
        /// Counter shared by all instances. Each field initializer call increments it before
        /// returning, so the first instance gets 1.
        /// </summary>
        private static int _SessionInfoUnique = 0;
        private static int SessionInfoUnique { get { return ++_SessionInfoUnique; } }
        /// <summary>
        /// Field initializers run for both constructors, so every instance gets a distinct number.
        /// </summary>
        private int _MySessionInfoUnique = SessionInfoUnique;
        public int MySessionInfoUnique { get { return _MySessionInfoUnique; } }
        #endregion


        #region Memory Management

        /// <summary>
        /// Overridden to provide a more unique value.
        /// </summary>
        protected override object GetIdValue()
        {
            // Using the per-instance number instead of SessionID means that two objects for the
            // same session are never equal. The cache relies on this to hold both.
            return MySessionInfoUnique;
        }


        #region Disposable Pattern
        /// <summary>
        /// Stops a second Dispose from counting twice or touching the cache again.
        /// </summary>
        private bool _Disposed = false;// To detect redundant calls and for IDisposable
        /// <summary>
        /// Records the creation count at construction, so this instance keeps its own position in
        /// the sequence of created objects.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        /// <summary>
        /// This will return the number of instances of SessionInfo that have
        /// been created
        /// </summary>
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// This will return the number of instances of SessionInfo that have
        /// been created but not disposed - this should be zero at the end
        /// of your application
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// This will return the number of instances of SessionInfo that have
        /// been created but not finalized - this should be zero at the end of
        /// your application, BUT ONLY if you dispose of all BusinesBase objects that you create
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Runs only when the garbage collector finalizes the instance. It only counts, and
        /// CountNotFinalized reflects it.
        /// </summary>
        ~SessionInfo()
        {
            _CountFinalized++;
        }

        /// <summary>
        /// After Dispose, the instance can no longer be returned by GetCachedByPrimaryKey or
        /// updated by Refresh.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
            // Clears the staging list first, in case the instance was never converted into the
            // dictionary.
            RemoveFromCache(this);
            // The key is the current SessionID, so an instance with no record (ID 0) looks up the
            // entry "0".
            if (!_CacheByPrimaryKey.ContainsKey(SessionID.ToString())) return;
            List<SessionInfo> myList = _CacheByPrimaryKey[SessionID.ToString()];
            while (myList.Contains(this)) myList.Remove(this);
            // Removing an empty entry makes the next Get for that ID miss the cache and fetch
            // again.
            if (myList.Count == 0) _CacheByPrimaryKey.Remove(SessionID.ToString());
        }
        #endregion
        #endregion
    }
    #endregion //SessionInfo

    /// <summary>
    /// Runs a parameterless stored procedure through the data portal. It has no inputs, outputs or
    /// state.
    /// </summary>
    public class TurnChangeManagerOff : CommandBase
    {
        #region Methods

        #region Execute
        /// <summary>
        /// Creates the command and hands it to the data portal, which calls DataPortal_Execute
        /// where the portal runs.
        /// </summary>
        public static void Execute()
        {
            TurnChangeManagerOff myReqInfo = new TurnChangeManagerOff();
            DataPortal.Execute<TurnChangeManagerOff>(myReqInfo);
        }
        #endregion Execute

        #region DataPortal Override

        #region DataPortal_Execute
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_TurnChangeManagerOFF", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        // A timeout of 0 makes ADO.NET wait without a limit for the procedure to
                        // finish.
                        cm.CommandTimeout = 0;
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TurnChangeManagerOff Error", ex);
                // The failure is logged and rethrown as an ApplicationException that keeps the
                // original as its inner exception.
                throw new ApplicationException("Failure on TurnChangeManagerOff", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public TurnChangeManagerOff()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Same shape as TurnChangeManagerOff, except that it runs the ON procedure.
    /// </summary>
    public class TurnChangeManagerOn : CommandBase
    {
        #region Methods

        #region Execute
        public static void Execute()
        {
            TurnChangeManagerOn myReqInfo = new TurnChangeManagerOn();
            DataPortal.Execute<TurnChangeManagerOn>(myReqInfo);
        }
        #endregion Execute

        #region DataPortal Override

        #region DataPortal_Execute
        /// <summary>
        /// No time limit and no parameters; failures are logged and rethrown wrapped.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_TurnChangeManagerON", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("TurnChangeManagerOn Error", ex);
                throw new ApplicationException("Failure on TurnChangeManagerOn", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public TurnChangeManagerOn()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Runs the security-reset procedure with no parameters and no result, in the same shape as the
    /// change-manager commands.
    /// </summary>
    public class ResetSecurity : CommandBase
    {
        #region Methods

        #region Execute
        public static void Execute()
        {
            ResetSecurity myReqInfo = new ResetSecurity();
            DataPortal.Execute<ResetSecurity>(myReqInfo);
        }
        #endregion Execute

        #region DataPortal Override

        #region DataPortal_Execute
        /// <summary>
        /// CommandTimeout 0 gives no time limit. Any error comes back as an ApplicationException.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_ResetSecurity", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Reset Security Error", ex);
                throw new ApplicationException("Failure on Reset Security", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public ResetSecurity()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Sends one session ID to the ping procedure. It is the only command here whose caller never
    /// sees a failure.
    /// </summary>
    public class SessionPing : CommandBase
    {
        #region Business Methods

        #region Properties

        private int _SessionID;
        public int SessionID
        {
            get { return this._SessionID; }
            set { _SessionID = value; }
        }

        #endregion Properties

        #region DataPortal Execute
        /// <summary>
        /// Catches everything, including errors wrapped by the data portal, and logs them as
        /// warnings. PingSession therefore continues after a failed ping.
        /// </summary>
        public static void Execute(int sessionID)
        {
            try
            {
                SessionPing transAction = new SessionPing() { SessionID = sessionID };
                // The returned object is assigned but not read, because this command has no
                // output.
                transAction = DataPortal.Execute<SessionPing>(transAction);
            }
            catch (Exception ex)
            {
                _MyLog.Warn("Session Ping Failure", ex);
            }
        }
        #endregion DataPortal Execute

        #region DataPortal Override

        #region DataPortal_Execute

        /// <summary>
        /// Throws on failure. That exception is caught and downgraded to a warning only in Execute.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_SessionPing", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@SessionID", this.SessionID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session Ping Error", ex);
                throw new ApplicationException("Failure on Session Ping", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public SessionPing()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Ends a session by ID. Unlike SessionPing, failures reach the caller.
    /// </summary>
    public class SessionEnd : CommandBase
    {
        #region Business Methods

        #region Properties

        private int _SessionID;

        public int SessionID
        {
            get { return this._SessionID; }
            set { _SessionID = value; }
        }

        #endregion Properties

        #region DataPortal Execute
        /// <summary>
        /// Exceptions from the data portal propagate, so EndSession fails visibly when the
        /// procedure fails.
        /// </summary>
        public static void Execute(int sessionID)
        {
            SessionEnd transAction = new SessionEnd() { SessionID = sessionID };
            transAction = DataPortal.Execute<SessionEnd>(transAction);
        }
        #endregion DataPortal Execute

        #region DataPortal Override

        #region DataPortal_Execute

        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_SessionEnd", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@SessionID", this.SessionID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session End Error", ex);
                throw new ApplicationException("Failure on Session End", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public SessionEnd()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Carries the session, item and type in, and brings the owner ID produced by the procedure
    /// back out.
    /// </summary>
    public class SessionCheckOutItem : CommandBase
    {
        #region Business Methods

        #region Properties

        private int _SessionID;
        private int _ItemID;
        private int _ItemType;
        private int _OwnerID;

        public int SessionID
        {
            get { return this._SessionID; }
            set { _SessionID = value; }
        }

        public int ItemID
        {
            get { return this._ItemID; }
            set { _ItemID = value; }
        }

        public int ItemType
        {
            get { return this._ItemType; }
            set { _ItemType = value; }
        }

        public int OwnerID
        {
            get { return this._OwnerID; }
            set { _OwnerID = value; }
        }

        #endregion Properties

        #region DataPortal Execute
        /// <summary>
        /// The enum is stored as its integer value, because the procedure parameter is an int.
        /// </summary>
        public static int Execute(int sessionID, int itemID, CheckOutType itemType)
        {
            SessionCheckOutItem transAction = new SessionCheckOutItem();
            transAction.SessionID = sessionID;
            transAction.ItemID = itemID;
            transAction.ItemType = (int)itemType;
            // The data portal can return a different instance from the one passed in, so the owner
            // ID has to be read from the returned object.
            transAction = DataPortal.Execute<SessionCheckOutItem>(transAction);
            // The owner ID is passed back to callers, who use it with SessionCheckInItem.
            return transAction.OwnerID;
        }
        #endregion DataPortal Execute

        #region DataPortal Override

        #region DataPortal_Execute

        /// <summary>
        /// Sends three inputs and reads one output parameter after the procedure finishes.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_SessionCheckOutItem", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@SessionID", this.SessionID);
                        cm.Parameters.AddWithValue("@ItemID", this.ItemID);
                        cm.Parameters.AddWithValue("@ItemType", this.ItemType);
                        // AddWithValue with 0 sets the parameter type to int, and the direction is
                        // then switched to Output so the procedure's value replaces it.
                        SqlParameter outPar = cm.Parameters.AddWithValue("@OwnerID", 0);
                        outPar.Direction = ParameterDirection.Output;
                        cm.ExecuteNonQuery();
                        // The unboxing cast requires an integer value, so a NULL output would
                        // throw and be wrapped by the catch below.
                        this.OwnerID = (int)cm.Parameters["@OwnerID"].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session End Error", ex);
                throw new ApplicationException("Failure on Session End", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public SessionCheckOutItem()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Releases a check-out, identified only by the owner ID that check-out returned.
    /// </summary>
    public class SessionCheckInItem : CommandBase
    {
        #region Business Methods

        #region Properties

        private int _OwnerID;
        private int _ItemID;

        public int OwnerID
        {
            get { return this._OwnerID; }
            set { _OwnerID = value; }
        }
        #endregion Properties

        #region DataPortal Execute
        /// <summary>
        /// Failures propagate to CheckInItem's caller. The returned command object is not used.
        /// </summary>
        public static void Execute(int ownerID)
        {
            SessionCheckInItem transAction = new SessionCheckInItem() { OwnerID = ownerID };
            transAction = DataPortal.Execute<SessionCheckInItem>(transAction);
        }
        #endregion DataPortal Execute

        #region DataPortal Override

        #region DataPortal_Execute

        protected override void DataPortal_Execute()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = new SqlCommand("vesp_SessionCheckInItem", cn))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandTimeout = 0;
                        cm.Parameters.AddWithValue("@OwnerID", this.OwnerID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Session End Error", ex);
                throw new ApplicationException("Failure on Session End", ex);
            }
        }
        #endregion //DataPortal_Execute

        #endregion DataPortal Override
        #endregion //Methods	

        #region Business Properties and Methods
        #endregion //Business Properties and Methods	

        #region Data Access

        #region Root Data Access

        #endregion Root Data Access

        #endregion //Data Access		

        #region Factory Methods
        #endregion //Factory Methods	

        #region Constructor
        public SessionCheckInItem()
        { /* require use of factory method */
        }
        #endregion // Constructor

        #region Memory Management
        #region Disposable Pattern
        #endregion
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
