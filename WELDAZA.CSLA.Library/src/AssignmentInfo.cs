/*
 * Provides a read-only, cached view of one assignment row that links a group, a role and a folder,
 * loaded through the CSLA data portal with the getAssignment stored procedure. A new instance goes
 * first into a pending list, because its AID is not yet known when it is created. Lookups and
 * refreshes then move pending instances into a dictionary keyed by AID, so every live copy of the
 * same row can be found. When a static Refresh overload is called with an editable Assignment,
 * FolderAssignment, GroupAssignment or RoleAssignment, it copies that object's values into each
 * cached copy, tells the old and new related parents to reload their assignment lists, and raises
 * Changed. Dispose takes an instance out of both caches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Data;
using Csla;
using Csla.Data;
using log4net;
using System.Reflection;
using Csla.Validation;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Here is a list of fields/properties for the AssignmentInfo class:
    /// Fields: AID, GID, RID, FolderID, StartDate, EndDate, DTS, UsrID
    /// Readable Properties: AID, GID, MyGroup, RID, MyRole, FolderID, MyFolder, StartDate, EndDate, DTS, UsrID
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AssignmentInfoConverter))]
	public class AssignmentInfo : ReadOnlyBase<AssignmentInfo>, IDisposable
	{
 #region Attributes, Constructors, and Private/Protected methods
		private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only by Get(), and the only source HasBrokenRules reads from, so HasBrokenRules
        /// returns null until Get() has run.
        /// </summary>
        protected Assignment _Editable;
        private string _ErrorMessage = string.Empty;
        public string ErrorMessage { get { return _ErrorMessage; } }
        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules hasBrokenRules = null;
                if (_Editable != null)
                    hasBrokenRules = _Editable.HasBrokenRules;
                return hasBrokenRules;
            }
        }
        /// <summary>
        /// Raised at the end of every RefreshFields overload; OnChange does nothing when no handler
        /// is attached.
        /// </summary>
        public event AssignmentInfoEvent Changed;
        private void OnChange()
        {
            if (Changed != null)
                Changed(this);
        }

        /// <summary>
        /// Holds instances whose AID has not yet been used as a key. The protected constructor adds
        /// to it before any field is read, while AID is still 0, so keying has to wait until
        /// ConvertListToDictionary runs.
        /// </summary>
        private static List<AssignmentInfo> _CacheList = new List<AssignmentInfo>();

        /// <summary>
        /// Maps the AID as a string to every live instance with that AID, and more than one
        /// instance can share a key. For example, two separate fetches of AID 7 both end up in the
        /// "7" list, and both are updated by Refresh.
        /// </summary>
        private static Dictionary<string, List<AssignmentInfo>> _CacheByPrimaryKey = new Dictionary<string, List<AssignmentInfo>>();

        protected static void AddToCache(AssignmentInfo assignmentInfo)
        {
            // The Contains check keeps an instance from being queued twice, so the constructor and
            // the factory Get can both add the same object.
            if (!_CacheList.Contains(assignmentInfo))
                _CacheList.Add(assignmentInfo);
        }

        protected static void RemoveFromCache(AssignmentInfo assignmentInfo)
        {
            // Loops so that every queued occurrence of the instance is removed.
            while (_CacheList.Contains(assignmentInfo))
                _CacheList.Remove(assignmentInfo);
        }

        /// <summary>
        /// Drains the pending list front to back and creates a key list the first time an AID is
        /// seen. It must run before any dictionary lookup, which is why GetCachedByPrimaryKey and
        /// every Refresh overload call it first.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                AssignmentInfo tmp = _CacheList[0];
                string pk = tmp.AID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(pk))
                {
                    _CacheByPrimaryKey[pk] = new List<AssignmentInfo>();
                }
                _CacheByPrimaryKey[pk].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// The SafeDataReader constructor does not add itself to the cache, so queuing each item of
        /// a loaded list here is how those items become reachable by Refresh and the factory Get.
        /// </summary>
        internal static void AddList(AssignmentInfoList lst)
        {
            foreach (AssignmentInfo tmp in lst)
                AddToCache(tmp);
        }

		/// <summary>
		/// Returns the first instance cached for the AID, or null when none is cached.
		/// </summary>
		protected static AssignmentInfo GetCachedByPrimaryKey
		(
			int aid
		)
		{
            ConvertListToDictionary();
            string pk = aid.ToString();
            if (_CacheByPrimaryKey.ContainsKey(pk))
                return _CacheByPrimaryKey[pk][0];
            else
                return null;
		}

 #endregion

 #region Properties
        private int _AID = default(int);
        [System.ComponentModel.DataObjectField(true, true)]
		public int AID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Passing true makes CanReadProperty throw when the current user may not read the
				// property, so every getter checks before it returns a value.
				CanReadProperty("AID", true);
				return _AID;
			}
		}

        private int _GID = default(int);
        public int GID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("GID", true);
                // A loaded group takes precedence over the stored id, which keeps the two in step.
                if (_MyGroup != null)
                    _GID = _MyGroup.GID;
                return _GID;
            }
        }

        private GroupInfo _MyGroup = null;
        public GroupInfo MyGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyGroup", true);
                // Loads lazily. A GID of 0 means no group, so no lookup is made and null is
                // returned.
                if (_MyGroup == null && _GID != 0)
                    _MyGroup = GroupInfo.Get(_GID);
                return _MyGroup;
            }
        }

        private int _RID = default(int);
        public int RID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RID", true);
                if (_MyRole != null)
                    _RID = _MyRole.RID;
                return _RID;
            }
        }

        private RoleInfo _MyRole = null;
        public RoleInfo MyRole
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyRole", true);
                // Same lazy load as MyGroup, keyed by RID; the same pattern is used by MyFolder
                // with FolderID.
                if (_MyRole == null && _RID != 0)
                    _MyRole = RoleInfo.Get(_RID);
                return _MyRole;
            }
        }

        private int _FolderID = default(int);
        public int FolderID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderID", true);
                if (_MyFolder != null)
                    _FolderID = _MyFolder.FolderID;
                return _FolderID;
            }
        }

        private FolderInfo _MyFolder = null;
        public FolderInfo MyFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyFolder", true);
                if (_MyFolder == null && _FolderID != 0)
                    _MyFolder = FolderInfo.Get(_FolderID);
                return _MyFolder;
            }
        }

        private string _StartDate = string.Empty;
        public string StartDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("StartDate", true);
                return _StartDate;
            }
        }

        private string _EndDate = string.Empty;
        public string EndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("EndDate", true);
                return _EndDate;
            }
        }

        private DateTime _DTS = default(DateTime);
        public DateTime DTS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
        }

        private string _UsrID = string.Empty;
        public string UsrID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UsrID", true);
                return _UsrID;
            }
        }

		/// <summary>
		/// Uses the per-instance counter rather than AID, so two instances holding the same row
		/// still have distinct identities.
		/// </summary>
		protected override System.Object GetIdValue()
		{
			return MyAssignmentInfoUnique;
		}

        /// <summary>
        /// Keeps track of the next record created
        /// </summary>
		private static int _AssignmentInfoUnique = 0;
        private static int AssignmentInfoUnique
        {
            // Each read increments the counter and returns it, so the field initializer below
            // gives each new instance the next number: 1, 2, 3 and so on.
            get { return _AssignmentInfoUnique = _AssignmentInfoUnique + 1; }
        }
        private int _MyAssignmentInfoUnique = AssignmentInfoUnique;
        public int MyAssignmentInfoUnique
        {
            get { return _MyAssignmentInfoUnique; }
        }
		#endregion

        protected AssignmentInfo()
        {
            AddToCache(this);
        }

        #region Object Finalizing, Disposing, Counting

        private bool _Disposed = false;
        /// <summary>
        /// Taken at construction from IncrementCountCreated. CountNotDisposed and CountNotFinalized
        /// subtract the dispose and finalize tallies from this created total.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int _CountCreated = default(int);
        private static int IncrementCountCreated { get { return _CountCreated = _CountCreated + 1; } }
        public static int CountCreated { get { return _CountCreated; } }

        private static int _CountDisposed = default(int);
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

        private static int _CountFinalized = default(int);
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        ~AssignmentInfo()
        {
            _CountFinalized++;
        }
        /// <summary>
        /// A second call returns at once because of the _Disposed flag, and is not counted again.
        /// The instance leaves the pending list and its AID's list, and the key is dropped once its
        /// list is empty.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(AID.ToString()))
                return;
            List<AssignmentInfo> lst = _CacheByPrimaryKey[AID.ToString()];
            while (lst.Contains(this))
                lst.Remove(this);
            if (lst.Count == 0)
                _CacheByPrimaryKey.Remove(AID.ToString());
        }
        #endregion

        #region Refresh from Table Assignment

        /// <summary>
        /// This should be used by derived classes that want to allow changes
        /// </summary>
		public virtual Assignment Get()
		{
            // Stores the fetched editable object so that HasBrokenRules can report its rules.
            return _Editable = Assignment.Get(_AID);
		}

		/// <summary>
		/// Runs RefreshFields on every cached instance whose AID matches tmp, and does nothing when
		/// none is cached.
		/// </summary>
		public static void Refresh(Assignment tmp)
		{
            string pk = tmp.AID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                foreach (AssignmentInfo prop in _CacheByPrimaryKey[pk])
                    prop.RefreshFields(tmp);
            }
        }

		protected virtual void RefreshFields(Assignment tmp)
		{
            // When the group changes, the old group (lazily loaded by MyGroup under the old id)
            // refreshes its assignments before the id moves. For example, a change of GID from 3
            // to 5 refreshes group 3, sets 5, and then the reload below refreshes group 5.
            if (_GID != tmp.GID)
            {
                if (MyGroup != null)
                    MyGroup.RefreshGroupAssignments();
                _GID = tmp.GID;
            }
            // Clearing the cached group makes MyGroup reload by the current id, so the current
            // group is refreshed even when GID did not change. Role and folder follow the same
            // pattern.
            _MyGroup = null;
            if (MyGroup != null)
                MyGroup.RefreshGroupAssignments();
            if (_RID != tmp.RID)
            {
                if (MyRole != null)
                    MyRole.RefreshRoleAssignments();
                _RID = tmp.RID;
            }
            _MyRole = null;
            if (MyRole != null)
                MyRole.RefreshRoleAssignments();
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null)
                    MyFolder.RefreshFolderAssignments();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;
            if (MyFolder != null)
                MyFolder.RefreshFolderAssignments();
            _StartDate = tmp.StartDate;
            _EndDate = tmp.EndDate;
            _DTS = tmp.DTS;
            _UsrID = tmp.UsrID;
            // The extension hook runs after all fields are copied and before Changed fires, so
            // handlers see the finished state.
            _AssignmentInfoExtension.Refresh(this);
            OnChange();
		}

        #endregion

        #region Refresh from Table FolderAssignment

        /// <summary>
        /// Same fan-out as Refresh(Assignment), keyed by the FolderAssignment's AID.
        /// </summary>
        public static void Refresh(FolderAssignment tmp)
        {
            string pk = tmp.AID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                foreach (AssignmentInfo prop in _CacheByPrimaryKey[pk])
                    prop.RefreshFields(tmp);
            }
        }

		/// <summary>
		/// Same steps as the Assignment overload for group and role, but FolderID and MyFolder are
		/// left as they are.
		/// </summary>
		protected virtual void RefreshFields(FolderAssignment tmp)
		{
            if (_GID != tmp.GID)
            {
                if (MyGroup != null)
                    MyGroup.RefreshGroupAssignments();
                _GID = tmp.GID;
            }
            _MyGroup = null;
            if (MyGroup != null)
                MyGroup.RefreshGroupAssignments();
            if (_RID != tmp.RID)
            {
                if (MyRole != null)
                    MyRole.RefreshRoleAssignments();
                _RID = tmp.RID;
            }
            _MyRole = null;
            if (MyRole != null)
                MyRole.RefreshRoleAssignments();
            _StartDate = tmp.StartDate;
            _EndDate = tmp.EndDate;
            _DTS = tmp.DTS;
            _UsrID = tmp.UsrID;
            _AssignmentInfoExtension.Refresh(this);
            OnChange();
        }

        #endregion

        #region Refresh from Table GroupAssignment

        public static void Refresh(GroupAssignment tmp)
        {
            string pk = tmp.AID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                foreach (AssignmentInfo prop in _CacheByPrimaryKey[pk])
                    prop.RefreshFields(tmp);
            }
        }

		/// <summary>
		/// Updates role and folder only; GID and MyGroup are left as they are.
		/// </summary>
		protected virtual void RefreshFields(GroupAssignment tmp)
		{
            if (_RID != tmp.RID)
            {
                if (MyRole != null)
                    MyRole.RefreshRoleAssignments();
                _RID = tmp.RID;
            }
            _MyRole = null;
            if (MyRole != null)
                MyRole.RefreshRoleAssignments();
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null)
                    MyFolder.RefreshFolderAssignments();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;
            if (MyFolder != null)
                MyFolder.RefreshFolderAssignments();
            _StartDate = tmp.StartDate;
            _EndDate = tmp.EndDate;
            _DTS = tmp.DTS;
            _UsrID = tmp.UsrID;
            _AssignmentInfoExtension.Refresh(this);
            OnChange();
        }

        #endregion

        #region Refresh from Table RoleAssignment

        public static void Refresh(RoleAssignment tmp)
        {
            string pk = tmp.AID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                foreach (AssignmentInfo prop in _CacheByPrimaryKey[pk])
                    prop.RefreshFields(tmp);
            }
        }

		/// <summary>
		/// Updates group and folder only; RID and MyRole are left as they are.
		/// </summary>
		protected virtual void RefreshFields(RoleAssignment tmp)
		{
            if (_GID != tmp.GID)
            {
                if (MyGroup != null)
                    MyGroup.RefreshGroupAssignments();
                _GID = tmp.GID;
            }
            _MyGroup = null;
            if (MyGroup != null)
                MyGroup.RefreshGroupAssignments();
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null)
                    MyFolder.RefreshFolderAssignments();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;
            if (MyFolder != null)
                MyFolder.RefreshFolderAssignments();
            _StartDate = tmp.StartDate;
            _EndDate = tmp.EndDate;
            _DTS = tmp.DTS;
            _UsrID = tmp.UsrID;
            _AssignmentInfoExtension.Refresh(this);
            OnChange();
        }

        #endregion

		#region Factory Methods

        /// <summary>
        /// Factory method. Returns AssignmentInfo as read-only.
        /// </summary>
		public static AssignmentInfo Get(int aid)
		{
			try
			{
				// Looks in the cache first and fetches only on a miss. AddToCache skips the object
				// if it is already queued.
				AssignmentInfo tmp = GetCachedByPrimaryKey(aid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<AssignmentInfo>(new PKCriteria(aid));
					AddToCache(tmp);
				}
                // DataPortal_Fetch sets this message when no row comes back. Such an instance is
                // disposed, which removes it from the caches, and null is returned. Any other
                // failure is rethrown wrapped in DbCslaException.
                if (tmp.ErrorMessage == "No Record Found")
                {
                    tmp.Dispose();
                    tmp = null;
                }
                return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AssignmentInfo.Get", ex);
			}
		}

		/// <summary>
		/// Builds an instance straight from a reader row, logging and wrapping any read error.
		/// </summary>
		internal AssignmentInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] AssignmentInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("AssignmentInfo.Constructor", ex);
				throw new DbCslaException("AssignmentInfo.Constructor", ex);
			}
		}

		// This will not be called by the DataPortal since it is not Public.
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] AssignmentInfo.ReadData", GetHashCode());
			try
			{
				_AID = dr.GetInt32("AID");
				_GID = dr.GetInt32("GID");
				_RID = dr.GetInt32("RID");
				_FolderID = dr.GetInt32("FolderID");
				// The two dates are kept as SmartDate text rather than as DateTime values, while
				// DTS stays a DateTime.
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("AssignmentInfo.ReadData", ex);
                // The message is kept on the instance before the wrapped exception is thrown.
                _ErrorMessage = ex.Message;
				throw new DbCslaException("AssignmentInfo.ReadData", ex);
			}
		}
        /// <summary>
        /// Carries the AID to DataPortal_Fetch, and is marked Serializable so it can travel through
        /// the data portal.
        /// </summary>
        [Serializable]
        protected class PKCriteria
        {
            private int _AID;
            public int AID
            {
                get
                {
                    return _AID;
                }
            }

            public PKCriteria(int aid)
            {
                _AID = aid;
            }
        }
        /// <summary>
        /// Called by the data portal for a PKCriteria. The open connection is put into LocalContext
        /// under "cn" for code that runs during the fetch, and is taken out again only when running
        /// on the client.
        /// </summary>
        private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] AssignmentInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (var ctx = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = ctx;
					using (var cmd = ctx.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "getAssignment";
                        cmd.Parameters.AddWithValue("@AID", criteria.AID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
						{
							// A missing row is not treated as an exception here: the message is
							// set and the method returns, and the factory Get then turns the
							// result into null.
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
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("AssignmentInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
				throw new DbCslaException("AssignmentInfo.DataPortal_Fetch", ex);
			}
		}
        #endregion

 #region Extension
        /// <summary>
        /// An empty hook. AssignmentInfoExtension inherits it, and each RefreshFields overload
        /// calls Refresh on the instance held in _AssignmentInfoExtension.
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            public virtual void Refresh(AssignmentInfo tmp)
            {
            }
        }
        [Serializable()]
        private class AssignmentInfoExtension : extensionBase
        {
        }
        private AssignmentInfoExtension _AssignmentInfoExtension = new AssignmentInfoExtension();
#endregion
    }
}
