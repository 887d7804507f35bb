/*
 * Read-only view of one Role row, fetched through the getRole stored procedure and shared through
 * a static cache keyed by RID, so that all instances for a role can be refreshed together. New
 * instances first go into a flat pending list. ConvertListToDictionary moves them into the
 * RID-keyed dictionary the next time a lookup or refresh runs. The assignment and permission lists
 * load lazily, and a count below zero marks a list as stale and forces a fetch by RID. Get opens
 * the editable Role, the static Refresh pushes an edited Role's values into the cached copies and
 * raises Changed, and Dispose takes an instance out of both cache structures.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Security;
using Csla;
using Csla.Data;
using Csla.Security;
using System.Security.Principal;
using Csla.Validation;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Summary description for Role.<br />
    /// This is a generated <see cref="RoleInfo"/> business object.
    /// </summary>
    /// This class is a Root object.<br />


    [Serializable()]
    [TypeConverter(typeof(RoleInfoConverter))]
    public class RoleInfo : ReadOnlyBase<RoleInfo>, IDisposable
    {
        /// <summary>
        /// Raised by RefreshFields after the fields have been copied from an edited Role.
        /// </summary>
        public  event RoleInfoEvent Changed;
         private void OnChange()
        {
            if(Changed != null) Changed(this);
        }

        #region Cache 
        /// <summary>
        /// Instances waiting to be indexed. They are added on construction or through AddList, and
        /// ConvertListToDictionary drains them.
        /// </summary>
        private static List<RoleInfo> _CacheList = new List<RoleInfo>();
        /// <summary>
        /// Maps RID, as a string, to every cached instance for that row. A row can have several
        /// instances, and lookups take the first.
        /// </summary>
        private static Dictionary<string, List<RoleInfo>> _CacheByPrimaryKey = new Dictionary<string, List<RoleInfo>>();
        /// <summary>
        /// Adds the instance only if it is not already present. An instance queued by the protected
        /// constructor and then passed in again by Get is therefore listed once.
        /// </summary>
        protected static void AddToCache(RoleInfo roleInfo)
        {
            if (!_CacheList.Contains(roleInfo))
                _CacheList.Add(roleInfo);
        }

        /// <summary>
        /// Removes every occurrence from the pending list only; Dispose also clears the dictionary
        /// entry.
        /// </summary>
        protected static void RemoveFromCache(RoleInfo roleInfo)
        {
                while (_CacheList.Contains(roleInfo))
                    _CacheList.Remove(roleInfo);
        }
        
        // Convert List index to Dictionary entry so search is based on PK
        private static void ConvertListToDictionary()
        {
            // Moves items from the front one at a time until the list is empty. The key is read
            // from RID at the moment of moving, not when the item was queued; for example, an
            // instance with RID 7 lands under the key "7".
            while (_CacheList.Count > 0)
            {
                RoleInfo tmp = _CacheList[0];
                string key = tmp.RID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<RoleInfo>();
                }
                _CacheByPrimaryKey[key].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Queues each item of a RoleInfoList for indexing; AddToCache skips items already queued.
        /// </summary>
        internal static void AddList(RoleInfoList lst)
        {
            foreach (RoleInfo tmp in lst)
                AddToCache(tmp);
        }
        
        /// <summary>
        /// Indexes pending instances first so recently created ones are found, then returns the
        /// first instance stored under the RID, or null.
        /// </summary>
        protected static RoleInfo GetCachedByPrimaryKey(
            int rid)
        {
            ConvertListToDictionary();
            string key = rid.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            else return null;
        }
        #endregion

        #region Business Properties and Methods
        //declare members
        protected Role _Editable;
        private int _RID;
        private string _ErrorMessage = string.Empty;
        private string _Name = string.Empty;
        private string _Title = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UsrID = string.Empty;
        /// <summary>
        /// The counts come from the row. A negative count means stale, and the matching list is
        /// reloaded on its next read. The lists stay null until they are first read.
        /// </summary>
        private int _RoleAssignmentCount = 0;
        private AssignmentInfoList _RoleAssignments = null;
        private int _RolePermissionCount = 0;
        private PermissionInfoList _RolePermissions = null;
        /// <summary>
        /// Static sequence behind _MyRoleInfoUnique, which takes 1, 2, 3 and so on per new
        /// instance. GetIdValue returns it, so two instances with the same RID still have different
        /// ids.
        /// </summary>
        private static int _RoleInfoUnique = 0;
        private int _MyRoleInfoUnique = RoleInfoUnique;

        public string ErrorMessage
        {
            get { return _ErrorMessage;}
        }
        /// <summary>
        /// Reads from the editable Role last opened through Get(); null when none has been opened.
        /// </summary>
        private IVEHasBrokenRules HasBrokenRules
        {
            get { IVEHasBrokenRules hbr = null;
                if (_Editable != null)  hbr = _Editable.HasBrokenRules;
                return hbr;
            }
        }

        //PK field and others
        [System.ComponentModel.DataObjectField(true, true)]
       public int RID
       {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
           get
           {
               // Passing true makes CanReadProperty throw when the current user may not read the
               // property, instead of returning false; every getter below does the same.
               CanReadProperty("RID", true);
               return _RID;
           }
       }

       public string Name
       {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
           get
           {
               CanReadProperty("Name", true);
               return _Name;
           }
       }

       public string Title
       {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
           get
           {
               CanReadProperty("Title", true);
               return _Title;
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
       }

       public string UsrID
       {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
           get
           {
               CanReadProperty("UsrID", true);
               return _UsrID;
           }
       }

       public int RoleAssignmentCount
       {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // When the count is stale, reading it loads the whole list through RoleAssignments
                // just to count it.
                CanReadProperty("RoleAssignmentCount", true);
                // lazy fetch
                if(_RoleAssignmentCount < 0)
                    _RoleAssignmentCount = RoleAssignments.Count;
                return _RoleAssignmentCount;
            }
       }

        [TypeConverter(typeof(AssignmentInfoListConverter))]
        public AssignmentInfoList RoleAssignments
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RoleAssignments", true);
                // lazy fetch
                if (_RoleAssignmentCount < 0 || (_RoleAssignmentCount > 0 && _RoleAssignments == null))
                    _RoleAssignments = AssignmentInfoList.GetByRID(_RID);
                if (_RoleAssignmentCount < 0)
                    _RoleAssignmentCount = _RoleAssignments.Count;
                return _RoleAssignments;
            }
        }
        /// <summary>
        /// Marks this instance and every cached instance with the same RID as stale, so the next
        /// read reloads through AssignmentInfoList.GetByRID. Pending instances are indexed first so
        /// they are included.
        /// </summary>
        public void RefreshRoleAssignments()
        {
            _RoleAssignmentCount = -1;
            ConvertListToDictionary();
            if(_CacheByPrimaryKey.ContainsKey(_RID.ToString()))
            {
                foreach(RoleInfo tmp in _CacheByPrimaryKey[_RID.ToString()])
                   tmp._RoleAssignmentCount = -1;
            }
        }

        public int RolePermissionCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RolePermissionCount", true);
                // lazy fetch
                if (_RolePermissionCount < 0)
                    _RolePermissionCount = RolePermissions.Count;
                return _RolePermissionCount;
            }
        }

        [TypeConverter(typeof(PermissionInfoListConverter))]
        public PermissionInfoList RolePermissions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RolePermissions", true);
                // lazy fetch
                if (_RolePermissionCount < 0 || (_RolePermissionCount > 0 && _RolePermissions == null))
                    _RolePermissions = PermissionInfoList.GetByRID(_RID);
                if (_RolePermissionCount < 0)
                    _RolePermissionCount = _RolePermissions.Count;
                return _RolePermissions;
            }
        }
        /// <summary>
        /// Same stale marking as RefreshRoleAssignments, applied to the permission count of every
        /// cached instance with this RID.
        /// </summary>
        public void RefreshRolePermissions()
        {
            _RolePermissionCount = -1;
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(_RID.ToString()))
            {
                foreach (RoleInfo tmp in _CacheByPrimaryKey[_RID.ToString()])
                    tmp._RolePermissionCount = -1;
            }
        }


        /// <summary>
        /// The CSLA identity is the per-instance sequence number, not RID.
        /// </summary>
        protected override object GetIdValue() {return MyRoleInfoUnique; }
        private static int RoleInfoUnique { get { return _RoleInfoUnique += 1; } }
        public int MyRoleInfoUnique { get { return _MyRoleInfoUnique; } }

        #endregion

        #region Static methods
        /// <summary>
        /// Fetches the editable Role for this RID on every call and keeps it in _Editable, which
        /// HasBrokenRules reads.
        /// </summary>
        public virtual Role Get()
        {
            return _Editable = Role.Get(_RID);
        }
        /// <summary>
        /// Indexes pending instances, then copies the edited Role's fields into every cached
        /// RoleInfo with its RID. Instances not in the cache are left unchanged.
        /// </summary>
        public static void Refresh(Role tmp)
        {
            string key = tmp.RID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (RoleInfo roleInfo in _CacheByPrimaryKey[key])
                        roleInfo.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// Copies Name, Title, DTS and UsrID, calls the extension hook, then raises Changed. Counts
        /// and lists are not touched here; RefreshRoleAssignments and RefreshRolePermissions mark
        /// those stale.
        /// </summary>
        protected virtual void RefreshFields(Role tmp)
        {
            // _RID never changes
            _Name = tmp.Name;
            _Title = tmp.Title;
            _DTS = tmp.DTS;
            _UsrID = tmp.UsrID;
            _RoleInfoExtension.Refresh(this);
            OnChange();
        }

        /// <summary>
        /// Returns a cached instance for the RID if one exists; otherwise it fetches one through
        /// the data portal and caches it. When no row was found, ErrorMessage reads "No Record
        /// Found", so the instance is disposed, which removes it from the cache, and null is
        /// returned. Any failure is wrapped in a DbCslaException.
        /// </summary>
        public static RoleInfo Get(int rid)
        {
            try
            {
                RoleInfo tmp = GetCachedByPrimaryKey(rid);
                if (tmp == null)
                {
                    tmp = DataPortal.Fetch<RoleInfo>(new PKCriteria(rid));
                    AddToCache(tmp);
                }
                if (tmp.ErrorMessage == "No Record Found")
                {
                    tmp.Dispose();
                    tmp = null;
                }
                return tmp;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on RoleInfo.Get", ex);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Every instance built this way, including the ones the data portal creates for Get, is
        /// queued in the cache.
        /// </summary>
        protected RoleInfo()
        {
            /* require use of factory methods */
            AddToCache(this);
        }
        /// <summary>
        /// Builds an instance from a reader row. This constructor does not queue it in the cache;
        /// AddList does that for list items.
        /// </summary>
        internal RoleInfo(Csla.Data.SafeDataReader dr)
        {
            if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoleInfo.Constructor", this.GetHashCode());

            try
            {
                ReadData(dr);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RoleInfo.Constructor", ex);
                throw new DbCslaException("RoleInfo.Constructor", ex);
            }
        }
        #endregion

        #region Data Access

        #region Criteria
        /// <summary>
        /// Serializable so it can cross the data portal, which routes it to
        /// DataPortal_Fetch(PKCriteria).
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _RID;
            public int RID
            {
                get { return _RID; }
            }
            public PKCriteria(int rid)
            {
                _RID = rid;
            }
        }
        #endregion

        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Loads a <see cref="RoleInfo"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private void ReadData(Csla.Data.SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoleInfo.ReadData", this.GetHashCode());
            try
            {
                // These columns must be present in whatever reader is passed in. AssignmentCount
                // and PermissionCount seed the lazy counts, so a row count of 0 means that list is
                // not fetched until it is marked stale.
                _RID = dr.GetInt32("RID");
                _Name = dr.GetString("Name");
                _Title = dr.GetString("Title");
                _DTS = dr.GetDateTime("DTS");
                _UsrID = dr.GetString("UsrID");
                _RoleAssignmentCount = dr.GetInt32("AssignmentCount");
                _RolePermissionCount = dr.GetInt32("PermissionCount");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RoleInfo.ReadData", ex);
                // Records the failure message on the instance before rethrowing.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("RoleInfo.ReadData", ex);
            }
        }

        /// <summary>
        /// Runs getRole for the RID, with the connection stored in LocalContext under "cn" while in
        /// use. When no row is found, it sets ErrorMessage and returns without throwing, and Get
        /// checks for that message.
        /// </summary>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoleInfo.DataPortal_Fetch", this.GetHashCode());

            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    Csla.ApplicationContext.LocalContext["cn"] = cn;
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getRole";
                        cm.Parameters.AddWithValue("@RID", criteria.RID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    // When running on the client, the stored connection is removed from
                    // LocalContext before the connection is disposed.
                    if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RoleInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("RoleInfo.DataPortal_Fetch", ex);
            }
        }
        #endregion

        #region Dispose Pattern

        // Track whether Dispose has been called.
        private bool _Disposed = false;

        // Track constructions/disposal for testing
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        /// <summary>
        /// Each instance takes the next creation number as it is constructed.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }
        }
        public static int CountCreated { get { return _CountCreated; } }
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Hook that RefreshFields calls through _RoleInfoExtension with the refreshed instance;
        /// the base Refresh is empty.
        /// </summary>
        [Serializable()]
        class extensionBase
        {
            public virtual void Refresh(RoleInfo tmp)
            { }
        }
        [Serializable()]
        class RoleInfoExtension : extensionBase
        { }
        RoleInfoExtension _RoleInfoExtension = new RoleInfoExtension();
        /// <summary>
        /// Finalizer.
        /// </summary>
        ~RoleInfo()
        {
            // Counts finalization only. An instance still held in the static cache cannot be
            // finalized, so a finalized instance was no longer cached.
            _CountFinalized += 1;
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            // A repeated call returns at once. Otherwise the instance is counted and removed from
            // the pending list and from its RID entry. An entry left empty is dropped, so the next
            // Get for that RID fetches again.
            if (_Disposed) return;

            _CountDisposed += 1;
            _Disposed = true;
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(RID.ToString())) return;
            List<RoleInfo> tmpLst = _CacheByPrimaryKey[RID.ToString()];
            while (tmpLst.Contains(this))
                tmpLst.Remove(this);
            if (tmpLst.Count == 0) _CacheByPrimaryKey.Remove(RID.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Converts a RoleInfo to text through its ToString; other conversions fall through to
    /// ExpandableObjectConverter.
    /// </summary>
    internal class RoleInfoConverter : ExpandableObjectConverter
    {

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is RoleInfo)
            {
                return ((RoleInfo)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }


    }
}
