using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Csla;
using Csla.Data;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Version Converter.<br/>
    /// </summary>
    internal class VersionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Sets up default converter.<br/>
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
        {
            // Only Version values get a text form here; any other value or target type falls
            // through to the expandable default.
            if (destType == typeof(System.String) && value is Version)
            {
                return ((Version)value).ToString();
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// Delegate VersionInfoEvent.
    /// </summary>
    /// <param name="sender">The sender.</param>
    public delegate void VersionInfoEvent(object sender);

    /// <summary>
    /// VersionInfo (read only object).<br/>
    /// This is a generated <see cref="VersionInfo"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is an item of <see cref="VersionInfoList"/> collection.
    /// </remarks>
    [Serializable()]
    [TypeConverter(typeof(VersionInfoConverter))]
    public class VersionInfo : ReadOnlyBase<VersionInfo>, IDisposable
    {
        #region Event Handler

        /// <summary>
        /// Occurs when [changed].
        /// </summary>
        public event VersionInfoEvent Changed = null;

        /// <summary>
        /// Call when Changed to callback to anyone.
        /// </summary>
        private void OnChange()
        {
            if (this.Changed != null)
                this.Changed(this);
        }
        #endregion

        #region Cached Business Object methods

        /// <summary>
        /// Instances wait here until their VersionID can be read. The constructor queues them
        /// before any fields are loaded, so the ID would still be 0 at that point.
        /// </summary>
        private static List<VersionInfo> _CacheList = new List<VersionInfo>();
        /// <summary>
        /// Keyed by VersionID as text. A key can hold several instances, because each fetch builds
        /// a new object with its own identity.
        /// </summary>
        private static Dictionary<string, List<VersionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<VersionInfo>>();

        /// <summary>
        /// Adds to cache.
        /// </summary>
        /// <param name="versionInfo">The version info.</param>
        protected static void AddToCache(VersionInfo versionInfo)
        {
            // Guards against the double add in Get, where the constructor has already queued the
            // fetched object.
            if (!_CacheList.Contains(versionInfo))
            {
                _CacheList.Add(versionInfo);
            }
        }

        /// <summary>
        /// Removes from cache.
        /// </summary>
        /// <param name="versionInfo">The version info.</param>
        protected static void RemoveFromCache(VersionInfo versionInfo)
        {
            // Removes every occurrence, since List.Remove drops only the first match.
            while (_CacheList.Contains(versionInfo))
            {
                _CacheList.Remove(versionInfo);
            }

        }
        /// <summary>
        /// Must run before any dictionary lookup, or objects still in the pending list would be
        /// missed by Get and Refresh. Each queued instance is appended to its key's list and taken
        /// off the front until the queue is empty.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                VersionInfo versionInfo = _CacheList[0];
                string key = versionInfo.VersionID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<VersionInfo>();
                }
                _CacheByPrimaryKey[key].Add(versionInfo);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Items built from a data reader are not queued by their constructor, so the list
        /// factories register them here.
        /// </summary>
        internal static void AddList(VersionInfoList lst)
        {
            foreach (VersionInfo item in lst)
                AddToCache(item);
        }

        /// <summary>
        /// Gets the cached by primary key.
        /// </summary>
        /// <param name="versionID">The version ID.</param>
        /// <returns></returns>
        protected static VersionInfo GetCachedByPrimaryKey(int versionID)
        {
            ConvertListToDictionary();
            string key = versionID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                // When several instances share the ID, the one moved into the dictionary first is
                // returned.
                return _CacheByPrimaryKey[key][0];
            }
            return null;
        }

        // The Standard CountCreated, CountDisposed, and CountFinalized code
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private bool _Disposed = false;
        /// <summary>
        /// Runs for every instance, whichever constructor is used, and records its creation
        /// sequence number (the first instance gets 1).
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        // a counter to keep track of how many instances we
        // created - for auditing and testing purposes
        #region Counters
        /// <summary>
        /// Gets the count created.
        /// </summary>
        /// <value>The count created.</value>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        /// <summary>
        /// Gets the count not disposed.
        /// </summary>
        /// <value>The count not disposed.</value>
        public static int CountNotDisposed
        {
            // Example: 10 created and 7 disposed gives 3.
            get { return (_CountCreated - _CountDisposed); }
        }

        /// <summary>
        /// Gets the count not finalized.
        /// </summary>
        /// <value>The count not finalized.</value>
        public static int CountNotFinalized
        {
            get { return (_CountCreated - _CountFinalized); }
        }

        /// <summary>
        /// Increments the count created.
        /// </summary>
        /// <value>The increment count created.</value>
        private static int IncrementCountCreated
        {
            get { return _CountCreated = _CountCreated + 1; }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="VersionInfo"/> class.
        /// </summary>
        ~VersionInfo()
        {
            // Only counts. Instances held by the static cache stay reachable and are not finalized
            // until Dispose removes them.
            _CountFinalized++;
        }
        #endregion

        /// <summary>
        /// Takes the instance out of both the pending list and its key's list, and drops the key
        /// once that list is empty so the next Get goes to the database. A second call does
        /// nothing.
        /// </summary>
        public void Dispose()
        {

            // Prevent us from trying to disconnect twice...
            if (_Disposed == true) return;

            _CountDisposed++;
            _Disposed = true;

            // Remove from cache
            RemoveFromCache(this);
            // An instance still in the pending list has no key yet, and RemoveFromCache has
            // already taken it out.
            if (!_CacheByPrimaryKey.ContainsKey(this.VersionID.ToString())) return;
            List<VersionInfo> v = _CacheByPrimaryKey[this.VersionID.ToString()];
            while (v.Contains(this))
                v.Remove(this);
            if (v.Count == 0)
                _CacheByPrimaryKey.Remove(this.VersionID.ToString());
            
         }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        private string _ErrorMessage = string.Empty;  

        protected Version _Editable;
        /// <summary>
        /// Null until Get() has loaded the editable copy.
        /// </summary>
        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules ibr = null;
                if (_Editable != null) ibr = _Editable.HasBrokenRules;
                return ibr;
        }

        }
        #endregion

        private int _VersionID;
        /// <summary>
        /// Maintains metadata about <see cref="VersionID"/> property.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int VersionID
        {
            get
            {
                CanReadProperty("VersionID", true);
                return _VersionID;
            }
        }

        private int _RevisionID;
        /// <summary>
        /// Maintains metadata about <see cref="RevisionID"/> property.
        /// </summary>
        public int RevisionID
        {
            get
            {
                CanReadProperty("RevisionID", true);
                // A loaded revision object takes precedence, and the stored ID is kept in step
                // with it.
                if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID;
                return _RevisionID;
            }
        }
        private RevisionInfo _MyRevision;
        /// <summary>
        /// Gets the RevisionInfo object.
        /// </summary>
        /// <value>The my revision.</value>
        public RevisionInfo MyRevision
        {
            get
            {
                CanReadProperty("MyRevision", true);
                // Loaded on first read. An ID of 0 means no revision, and null is returned without
                // a lookup.
                if ((_MyRevision == null) && (_RevisionID != 0))
                    _MyRevision = RevisionInfo.Get(_RevisionID);
                return _MyRevision;
            }
        }
        private int _StageID;
        /// <summary>
        /// Maintains metadata about <see cref="StageID"/> property.
        /// </summary>
        public int StageID
        {
            get
            {
                CanReadProperty("StageID", true);
                if (_MyStage != null) _StageID = _MyStage.StageID;
                return _StageID;
            }
        }
        private StageInfo _MyStage;
        /// <summary>
        /// Gets the StageInfo object.
        /// </summary>
        /// <value>The my stage.</value>
        public StageInfo MyStage
        {
            get
            {
                CanReadProperty("MyStage", true);
                // Same lazy rule as MyRevision, loading only the stage itself.
                if ((_MyStage == null) && (_StageID != 0))
                    _MyStage = StageInfo.GetJustStage(_StageID);
                return _MyStage;
            }
        }
        private byte[] _PDF;
        /// <summary>
        /// Maintains metadata about <see cref="PDF"/> property.
        /// </summary>
        public byte[] PDF
        {
            get
            {
                CanReadProperty("PDF", true);
                return _PDF;
            }
        }
        private byte[] _SummaryPDF;
        /// <summary>
        /// Maintains metadata about <see cref="SummaryPDF"/> property.
        /// </summary>
        public byte[] SummaryPDF
        {
            get
            {
                CanReadProperty("SummaryPDF", true);
                return _SummaryPDF;
            }
        }
        private string _ApprovedXML;
        /// <summary>
        /// Maintains metadata about <see cref="ApprovedXML"/> property.
        /// </summary>
        public string ApprovedXML
        {
            get
            {
                CanReadProperty("ApprovedXML", true);
                return _ApprovedXML;
            }
        }
        /// <summary>
        /// Maintains metadata about <see cref="DTS"/> property.
        /// </summary>
        public System.DateTime DTS
        {
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
        }
        /// <summary>
        /// Maintains metadata about <see cref="UserID"/> property.
        /// </summary>
        public string UserID
        {
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
        }

        /// <summary>
        /// Standard way to mark a RO object as unique.
        /// </summary>
        /// <returns>Value used to determine if two objects are the same.</returns>
        protected override object GetIdValue()
        {
            // Identity is a per-instance counter, not VersionID, so two objects for the same
            // version never count as the same object.
            return (_MyVersionInfoUnique);
        }
        private static int _VersionInfoUnique = 0;
        private static int VersionInfoUnique
        {
            // Each read advances the counter, so every instance gets the next number.
            get { return _VersionInfoUnique = _VersionInfoUnique + 1; }
        }
        private int _MyVersionInfoUnique = VersionInfoUnique;
        /// <summary>
        /// Gets the my version info unique.
        /// </summary>
        /// <value>The my version info unique.</value>
        public int MyVersionInfoUnique
        {
            get { return _MyVersionInfoUnique; }
        }

        #region Factory Methods
        /// <summary>
        /// The log4net MethodBase
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private DateTime _DTS = new DateTime();
        private string _UserID = string.Empty;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo"/> class.
        /// </summary>
        protected VersionInfo() 
        { 
            // Fields are still empty here, so keying by VersionID is left to
            // ConvertListToDictionary.
            AddToCache(this); 
        }
        [Serializable]
        protected class PKCriteria
        {
            private int _VersionID;
            /// <summary>
            /// Gets the version ID.
            /// </summary>
            /// <value>The version ID.</value>
            public int VersionID
            {
                get { return _VersionID; }
            }
            /// <summary>
            /// Initializes a new instance of the <see cref="PKCriteria"/> class.
            /// </summary>
            /// <param name="versionID">The version ID.</param>
            public PKCriteria(int versionID)
            { _VersionID = versionID; }
        }
        /// <summary>
        /// Each call fetches the editable copy again and keeps it so HasBrokenRules can read its
        /// rules.
        /// </summary>
        public virtual Version Get()
        {
            return this._Editable = Version.Get(_VersionID);
                }


        /// <summary>
        /// Refreshes the specified versionID.
        /// </summary>
        /// <param name="tmp">The version.</param>
        public static void Refresh(Version tmp)
        {
            string key = tmp.VersionID.ToString();
            // Converting first makes sure instances created since the last lookup are refreshed
            // too.
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (VersionInfo c in _CacheByPrimaryKey[key])
                    c.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// Refreshes the fields.
        /// </summary>
        /// <param name="tmp">The version.</param>
        protected virtual void RefreshFields(Version tmp)
        {
            // When the revision changes, the old revision's version list is refreshed before the
            // ID moves, so that list drops this version.
            if (_RevisionID != tmp.RevisionID)
            {
                if (this.MyRevision != null) this.MyRevision.RefreshRevisionVersions();
                _RevisionID = tmp.RevisionID;
            }
            // Cleared even when the ID is unchanged, so the getter reloads the revision for the
            // current ID and that revision's list is refreshed as well.
            _MyRevision = null;
            if (this.MyRevision != null) this.MyRevision.RefreshRevisionVersions();
            // Same two-step refresh for the stage: the old stage first, then the one now in
            // effect.
            if (_StageID != tmp.StageID)
            {
                if (this.MyStage != null) this.MyStage.RefreshStageVersions();
                _StageID = tmp.StageID;
            }
            _MyStage = null;
            if (this.MyStage != null) this.MyStage.RefreshStageVersions();
            _PDF = tmp.PDF;
            _SummaryPDF = tmp.SummaryPDF;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _ApprovedXML = tmp.ApprovedXML;
            // The extension hook runs before OnChange, so listeners see any values it sets. The
            // base hook does nothing.
            _VersionInfoExtension.Refresh(this);
            // Raised last, once every field holds the new values.
            OnChange();
        }
        /// <summary>
        /// Refreshes the specified versionID.
        /// </summary>
        /// <param name="tmp">The revisionVersion.</param>
        public static void Refresh(RevisionVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (VersionInfo c in _CacheByPrimaryKey[key])
                    c.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// Refreshes the fields.
        /// </summary>
        /// <param name="tmp">The revisionVersion.</param>
        protected virtual void RefreshFields(RevisionVersion tmp)
        {
            // Only the stage can change from this source; RevisionID is left as loaded.
            if (_StageID != tmp.StageID)
            {
                if (this.MyStage != null) this.MyStage.RefreshStageVersions();
                _StageID = tmp.StageID;
            }
            _MyStage = null;
            if (this.MyStage != null) this.MyStage.RefreshStageVersions();
            _PDF = tmp.PDF;
            _SummaryPDF = tmp.SummaryPDF;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _ApprovedXML = tmp.ApprovedXML;
            _VersionInfoExtension.Refresh(this);
            OnChange();
        }
        /// <summary>
        /// Refreshes the specified versionID.
        /// </summary>
        /// <param name="tmp">The stageVersion.</param>
        public static void Refresh(StageVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (VersionInfo c in _CacheByPrimaryKey[key])
                    c.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// Refreshes the fields.
        /// </summary>
        /// <param name="tmp">The stageVersion.</param>
        protected virtual void RefreshFields(StageVersion tmp)
        {
            // Only the revision can change from this source; StageID is left as loaded.
            if (_RevisionID != tmp.RevisionID)
            {
                if (this.MyRevision != null) this.MyRevision.RefreshRevisionVersions();
                _RevisionID = tmp.RevisionID;
            }
            _MyRevision = null;
            if (this.MyRevision != null) this.MyRevision.RefreshRevisionVersions();
            _PDF = tmp.PDF;
            _SummaryPDF = tmp.SummaryPDF;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _ApprovedXML = tmp.ApprovedXML;
            _VersionInfoExtension.Refresh(this);
            OnChange();
        }

        /// <summary>
        /// Gets a <see cref="VersionInfo"/> object specified by the criteria passed.
        /// </summary>
        /// <param name="versionID">Primary key (ID) value of the Version to retrieve.</param>
        /// <returns>A <see cref="VersionInfo"/> object.</returns>
        public static VersionInfo Get(int versionID)
        {
            try
            {
                VersionInfo obj = GetCachedByPrimaryKey(versionID);
                if (obj == null)
                {
                    // CSLA routes this to DataPortal_Fetch(PKCriteria) by the criteria type.
                    obj = DataPortal.Fetch<VersionInfo>(new PKCriteria(versionID));
                    AddToCache(obj);
                }
                // If we get back an object with no data then it should be
                // removed from the cache and disposed:
                if (obj.ErrorMessage == "No Record Found")
                {
                    // The test relies on the exact text set in DataPortal_Fetch when no row comes
                    // back; the caller then receives null.
                    obj.Dispose();
                    obj = null;
                }
                return obj;
            }
            catch (Exception ex)
            {
                // Any failure, from the cache or the data portal, reaches the caller wrapped in
                // DbCslaException.
                throw new DbCslaException("Error on VersionInfo.Get", ex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo"/> class.
        /// </summary>
        /// <param name="dr">The dr.</param>
        internal VersionInfo(SafeDataReader dr)
        {
            // This constructor does not queue the instance for caching; the list factories do that
            // through AddList.
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfo.Constructor",this.GetHashCode());

            try
            {
                ReadData(dr);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfo.Constructor", ex);

                // ReadData has already logged and wrapped the failure, so it is logged and wrapped
                // a second time here.
                throw new DbCslaException("VersionInfo.Constructor", ex);
            }
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <param name="dr">The dr.</param>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfo.ReadData",this.GetHashCode());

            try
            {
                _VersionID = dr.GetInt32("VersionID");
                _RevisionID = dr.GetInt32("RevisionID");
                _StageID = dr.GetInt32("StageID");
                _PDF = (System.Byte[])dr.GetValue("PDF");
                _SummaryPDF = (System.Byte[])dr.GetValue("SummaryPDF");
                _ApprovedXML = dr.GetString("ApprovedXML");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfo.ReadData", ex);
                // The message is kept on the instance before the exception is rethrown.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("VersionInfo.ReadData", ex);
            }
        }

        /// <summary>
        /// Loads a <see cref="VersionInfo"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The versionID.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfo.DataPortal_Fetch",this.GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection) 
                {
                    // The open connection is shared through the CSLA local context for the
                    // duration of the fetch.
                    Csla.ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getVersion";
                        cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (dr.Read())
                            {
                                ReadData(dr);
                            }
                            else 
                            {
                                // Get reads this exact text, then disposes this instance and
                                // returns null. Changing the text here breaks that check.
                                _ErrorMessage = "No Record Found";
                                return; 
                            }
                        }
                    }
                    // Only removed when the fetch runs on the client side.
                    if (Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("VersionInfo.DataPortal_Fetch", ex);
            }
        }

        #endregion
        /// <summary>
        /// No-op refresh hook, called near the end of every RefreshFields.
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            public virtual void Refresh(VersionInfo tmp)
            {
            }
        }

        /// <summary>
        /// Inherits the empty hook unchanged.
        /// </summary>
        [Serializable()]
        private class VersionInfoExtension:extensionBase
        {
        }

        private VersionInfoExtension _VersionInfoExtension = new VersionInfoExtension();

    }

    /// <summary>
    /// VersionInfo ConverterHoverTemplate.<br/>
    /// </summary>
    internal class VersionInfoConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Sets up default converter.<br/>
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
        {
            if (destType == typeof(System.String) && value is VersionInfo)
            {
                // Relies on VersionInfo's ToString for the text shown in a property grid.
                return ((VersionInfo)value).ToString();
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }
    }
}
