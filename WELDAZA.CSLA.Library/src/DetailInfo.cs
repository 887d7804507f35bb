using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Read-only copy of one detail record. Copies are kept in a static cache keyed by DetailID,
    /// and several copies may share one DetailID.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(DetailInfoConverter))]
    public class DetailInfo : ReadOnlyBase<DetailInfo> ,IDisposable
    {
        #region MyEvent
        public event DetailInfoEvent Changed;
        private void OnChange()
        {
            if (Changed != null)
                Changed(this);
        }
        #endregion
        #region Cache Management Methods

        //This function allows to add a detailInfo to the _CacheList private variable
        protected static void AddToCache(DetailInfo detailInfo)
        {
            // The pending list holds each instance once. ConvertListToDictionary later moves it to
            // the keyed cache.
            if (!_CacheList.Contains(detailInfo))
                _CacheList.Add(detailInfo);
        }

        //This Function allows to remove a detailInfo to the _CacheList private variable
        protected static void RemoveFromCache(DetailInfo detailInfo)
        {
            // List.Remove takes out only the first match, so the loop repeats until none are left.
            while (_CacheList.Contains(detailInfo))
                _CacheList.Remove(detailInfo);
        }

        //This function converts the _CachList private variable containing detailInfo objects to Dictionary having DetailID as the Key
        //It also empties the list
        private static void ConvertListToDictionary()
        {
            // Pending instances are moved into the keyed cache lazily, before every lookup or
            // refresh, so instances added since the last lookup are still found.
            while (_CacheList.Count > 0)
            {
                DetailInfo tmp = _CacheList[0];
                // The key is the DetailID as text, so DetailID 42 is stored under "42". Refresh
                // and Dispose must build the key the same way.
                string Key = tmp.DetailID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(Key))
                {
                    // Each key holds a list because several instances can hold the same record,
                    // e.g. one fetched alone and one fetched as part of a list.
                    _CacheByPrimaryKey[Key] = new List<DetailInfo>();
                }
                _CacheByPrimaryKey[Key].Add(tmp);
                // Removing the head after moving it is what ends the loop once the list is empty.
                _CacheList.RemoveAt(0);
            }
        }

        //This function adds each detailInfo in DetailInfoList to the _CacheList
        internal static void AddList(DetailInfoList lst)
        {
            // Instances built from a reader do not register themselves, so without this list items
            // would never be found by Get or updated by Refresh.
            foreach (DetailInfo child in lst)
                AddToCache(child);
        }

        //This function returns the detailInfo object based on the primary key
        protected static DetailInfo GetCachedByPrimaryKey(int detailID)
        {
            ConvertListToDictionary();
            string Key = detailID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(Key))
                return _CacheByPrimaryKey[Key][0];
            return null;
        }
        #endregion
        #region Member Variables
        /// <summary>
        /// Stays null until Get() is called. HasBrokenRules reads through it.
        /// </summary>
        protected Detail _Editable;
        private int _DetailID;
        private int _ContentID;
        private ContentInfo _MyContent;
        private int _ItemType;
        #endregion
        #region ErrorMessage, HasBrokenRules

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }


        /// <summary>
        /// Null when no editable copy has been fetched through Get().
        /// </summary>
        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules errs = null;
                if (_Editable != null)
                    errs = _Editable.HasBrokenRules;
                return errs;
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>

        [System.ComponentModel.DataObjectField(true, true)]

        public int DetailID 
        { 
            // NoInlining keeps each getter a separate method. CanReadProperty with true throws
            // when the current user may not read the property.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("DetailID", true);
                return _DetailID; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public int ContentID 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("ContentID", true);
                // Once MyContent is loaded, ContentID follows it rather than the value read from
                // the row.
                if (_MyContent != null) _ContentID = _MyContent.ContentID;
                return _ContentID; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public ContentInfo MyContent 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("MyContent", true);
                // Loaded on first use. A ContentID of 0 means no content, so the getter returns
                // null without a database call.
                if(_MyContent == null && _ContentID != 0) _MyContent = ContentInfo.Get(_ContentID);
                return _MyContent; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public int ItemType 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("ItemType", true);
                return _ItemType; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public string Text 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("Text", true);
                return _Text; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public string Config 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("Config", true);
                return _Config; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public DateTime DTS 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("DTS", true);
                return _DTS; 
            }
        }

        ///<summary>
        ///This is a read only accessor for the DetailInfo object. 
        ///</summary>
        public string UserID 
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("UserID", true);
                return _UserID; 
            }
        }

        #endregion

        #region Identity

        protected override object GetIdValue()
        {
            // Identity comes from a per-instance counter, not DetailID, so copies of the same
            // record stay distinct.
            return MyDetailInfoUnique;
        }

        private static int _DetailInfoUnique = 0;
        private static int DetailInfoUnique
        {
            get
            {
                // Pre-increment, so the first instance gets 1.
                return ++_DetailInfoUnique;
            }
        }

        //This property holds a unique number for this DetailInfo object
        public int MyDetailInfoUnique
        {
            get
            {
                return _MyDetailInfoUnique;
            }
        }

        #endregion

        #region Log4Net
        //This holds the instance of log4Net to this class
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        #region MyVariables

        //This holds the error message of the last failed read for this DetailInfo object
        string _ErrorMessage = string.Empty;

        //This holds a List of DetailInfo Objects
        private static List<DetailInfo> _CacheList = new List<DetailInfo>();

        //This is a dictionary of list containing DetailInfo
        private static Dictionary<string, List<DetailInfo>> _CacheByPrimaryKey = new Dictionary<string, List<DetailInfo>>();

        //This hold the text property of this DetailInfo object
        private string _Text = string.Empty;

        //This hold the config property of this DetailInfo object
        private string _Config = string.Empty;

        //This hold the DTS property of this DetailInfo object
        private DateTime _DTS = new DateTime();

        //This hold the userID property of this DetailInfo object
        private string _UserID = string.Empty;

        //This holds a unique number for this DetailInfo instance
        private int _MyDetailInfoUnique = DetailInfoUnique;
        #endregion

        #region Diagnostics

        //This boolean true if the Dispose() is called for this DetailInfo
        private bool _Disposed = false;

        //This holds a unique number for this DetailInfo instance
        private int _CountWhenCreated = IncrementCountCreated;

        //This static integer is the count of the instances of this DetailInfo created
        private static int _CountCreated = 0;

        //This static integer is the count the number of DetailInfo objects disposed
        private static int _CountDisposed = 0;

        //This static integer is the count the number of DetailInfo objects finalized
        private static int _CountFinalized = 0;

        //This returns a unique integer id each time it is called
        private static int IncrementCountCreated
        {
            get
            {
                return ++_CountCreated;
            }
        }

        //This returns the number of defined (created with a constructor) instances of this DetailInfo
        public static int CountCreated
        {
            get
            {
                return _CountCreated;
            }
        }

        //This returns the number of defined but not Disposed object for this DetailInfo
        public static int CountNotDisposed
        {
            get
            {
                // For example, 10 created and 7 disposed gives 3.
                return (_CountCreated - _CountDisposed);
            }
        }

        //This returns the number of defined but not finalized object for this DetailInfo
        public static int CountNotFinalized
        {
            get
            {
                return (_CountCreated - _CountFinalized);
            }
        }

        #endregion
        #region Constructor and Clone
        //This is the object constructor
        protected DetailInfo()
        {
            // Only instances made through this constructor, such as a DataPortal fetch, register
            // here. The reader constructor does not.
            AddToCache(this);
        }
        #endregion
        #region Finalize
        //This method is the object Finalize
        ~DetailInfo()
        {
            // Only counts. The static cache keeps strong references, so an instance still cached
            // is not finalized until it is disposed.
            _CountFinalized++;
        }
        #endregion
        #region Dispose
        //This method is called to tell the instance of DetailInfo that it is no longer going to be used
        public void Dispose()
        {
            // Repeated calls return early and leave the counters unchanged.
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            RemoveFromCache(this);
            // DetailID goes through the property, so CanReadProperty applies here too.
            if(!_CacheByPrimaryKey.ContainsKey(this.DetailID.ToString())) return;
            List<DetailInfo> tmp = _CacheByPrimaryKey[this.DetailID.ToString()];
            while (tmp.Contains(this))
                tmp.Remove(this);
            // The key is dropped with its last instance, so the next Get(detailID) goes back to
            // the database.
            if (tmp.Count == 0)
                _CacheByPrimaryKey.Remove(this.DetailID.ToString());
        }

        #endregion
        #region Get Data By Parameters
        public virtual Detail Get()
        {
            // Keeps the editable copy so HasBrokenRules can report its rules.
            return _Editable = Detail.Get(_DetailID);
        }

        //This refreshes the specified DetailInfo object parameters
        public static void Refresh(Detail tmp)
        {
            string Key = tmp.DetailID.ToString();
            // Drains pending instances first so every copy of this DetailID is updated.
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(Key))
            {
                foreach (DetailInfo t in _CacheByPrimaryKey[Key])
                    t.RefreshFields(tmp);
            }
        }

        //This sets the DetailInfo parameters to the specified object
        protected virtual void RefreshFields(Detail tmp)
        {
            // When ContentID changes, the old content is told to refresh its details before the
            // switch. The new content is told after it.
            if (_ContentID != tmp.ContentID)
            {
                if (MyContent != null)
                    MyContent.RefreshContentDetails();
                _ContentID = tmp.ContentID;
            }
            // Clearing this forces MyContent to load the content for the current ContentID. Even
            // an unchanged content is refreshed once.
            _MyContent = null;
            if (MyContent != null)
                MyContent.RefreshContentDetails();
            _ItemType = tmp.ItemType;
            _Text = tmp.Text;
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;

            // The extension runs after all fields are set. Changed is raised last, so lists report
            // ItemChanged with the new values.
            _DetailInfoExtension.Refresh(this);
            OnChange();
        }

        //This refreshes the specified DetailInfo object parameters
        public static void Refresh(ContentDetail tmp)
        {
            string Key = tmp.DetailID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(Key))
            {
                foreach (DetailInfo t in _CacheByPrimaryKey[Key])
                    t.RefreshFields(tmp);
            }
        }

        //This sets the DetailInfo parameters to the specified object
        protected virtual void RefreshFields(ContentDetail tmp)
        {
            // A ContentDetail update leaves ContentID and MyContent as they were.
            _ItemType = tmp.ItemType;
            _Text = tmp.Text;
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;

            _DetailInfoExtension.Refresh(this);
            OnChange();
        }
        #endregion
        #region  Factory Methods

        //This function returns a detailInfo Object based on the detailID 
        public static DetailInfo Get(int detailID)
        {
            try
            {
                // A cache hit returns without a database call.
                DetailInfo val = GetCachedByPrimaryKey(detailID);
                if (val == null)
                {
                    val = DataPortal.Fetch<DetailInfo>(new PKCriteria(detailID));
                    // The constructor already queued this instance; AddToCache skips it while it
                    // is still pending.
                    AddToCache(val);
                }
                // DataPortal_Fetch sets this text when getDetail returns no row. Such an instance
                // is removed from the cache and the caller gets null.
                if (val.ErrorMessage == "No Record Found")
                {
                    val.Dispose();
                    val = null;
                }
                return val;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the fetch, reaches the caller wrapped in
                // DbCslaException.
                throw new DbCslaException("Error on DetailInfo.Get", ex);
            }
        }

        #endregion

        #region Data Access
        #region Root Data Access

        /// <summary>
        /// Serializable so DataPortal can pass the criteria to wherever the fetch runs.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _DetailID;
            public int DetailID
            {
                get { return _DetailID; }
            }
            #region Criteria
            public PKCriteria(int detailID)
            {
                _DetailID = detailID;
            }
            #endregion
        }
        #endregion
        #region Child Data Access

        //This populates all parameter of the DetailInfo class from the DataReader object
        internal DetailInfo(SafeDataReader dr)
        {
            _MyLog.DebugFormat("[{0}] DetailInfo.Constructor", GetHashCode());

            try
            {
                // Reads the reader's current row. The caller must already have called Read().
                ReadData(dr);
            }
            catch (Exception ex)
            {
                _MyLog.Error("DetailInfo.Constructor", ex);
                throw new DbCslaException("DetailInfo.Constructor", ex);
            }
        }

        //This populates all parameters of the current DetailInfo parameter collection from the DataReader object
        private void ReadData(SafeDataReader dr)
        {
            _MyLog.DebugFormat("[{0}] DetailInfo.ReadData", GetHashCode());
            try
            {
                // Column names must match the result sets of getDetail, getDetails and
                // getDetailsByContentID.
                _DetailID = dr.GetInt32("DetailID");
                _ContentID = dr.GetInt32("ContentID");
                _ItemType = dr.GetInt32("ItemType");
                _Text = dr.GetString("Text");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
            }
            catch (Exception ex)
            {
                _MyLog.Error("DetailInfo.ReadData", ex);
                // Keeps the failure text on the instance before rethrowing.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("DetailInfo.ReadData", ex);
            }

        }
        #endregion

        #region Client-Side Data-Access

        //This sets the DataPortal_Fetch() method so it can be called by the DataPortal
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            _MyLog.DebugFormat("[{0}] DetailInfo.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // Publishes the open connection under "cn" in LocalContext while the fetch
                    // runs.
                    ApplicationContext.LocalContext["cn"] = cn;

                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDetail";
                        // The parameter name must match the stored procedure's parameter.
                        cm.Parameters.AddWithValue("@DetailID", criteria.DetailID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // A missing row is not an exception. The instance comes back with
                            // ErrorMessage set, and Get turns it into null.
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
                _MyLog.Error("DetailInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("DetailInfo.DataPortal_Fetch", ex);
            }
        }
        #endregion

        #endregion
        #region Extensions for Class Customization

        /// <summary>
        /// Customization hook. RefreshFields calls Refresh after each update, and it does nothing
        /// by default.
        /// </summary>
        [Serializable]
        private class DetailInfoExtension : extensionBase
        {
        }

        [Serializable]
        private class extensionBase
        {
            public virtual void Refresh(DetailInfo tmp)
            {
            }
        }

        private DetailInfoExtension  _DetailInfoExtension = new DetailInfoExtension ();

        #endregion
    }
}
