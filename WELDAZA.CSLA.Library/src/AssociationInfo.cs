using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;
using System.Data;
using log4net;


namespace WELDAZA.CSLA.Library
{
    /// <summary>Association - Read Only (Criteria - List) (Read only object).</summary>
    /// <remarks>
    /// This is a generated <see cref="AssociationInfo"/> business object.<br />
    /// This class is a root object.<br/>
    /// The items of the <see cref="AssociationInfoList"/> collection.<br />
    /// </remarks>
    [Serializable()]
#if WIN32
    [System.ComponentModel.TypeConverter(typeof(AssociationInfoConverter))]
#endif
    public class AssociationInfo : ReadOnlyBase<AssociationInfo>, IDisposable
    {
        #region Event Handler

        public event AssociationInfoEvent Changed;

        private void OnChange()
        {
            if (Changed != null)
                Changed(this);
        }
        #endregion
        #region Cache

        private static readonly ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static List<AssociationInfo> _CacheList = new List<AssociationInfo>();
        private static Dictionary<string, List<AssociationInfo>> _CacheByPrimaryKey = new Dictionary<string, List<AssociationInfo>>();

        #region Common

        protected static void AddToCache(AssociationInfo associationInfo)
        {
            if (!_CacheList.Contains(associationInfo))
                _CacheList.Add(associationInfo);
        }

        protected static void RemoveFromCache(AssociationInfo associationInfo)
        {
            while (_CacheList.Contains(associationInfo)) _CacheList.Remove(associationInfo);
        }

        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                AssociationInfo associationInfo = _CacheList[0];
                string key = associationInfo.AssociationID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<AssociationInfo>();
                }
                _CacheByPrimaryKey[key].Add(associationInfo);
                _CacheList.RemoveAt(0);
            }
        }

        internal static void AddList(AssociationInfoList lst)
        {
            foreach (AssociationInfo tmp in lst) AddToCache(tmp);
        }

        protected static AssociationInfo GetCachedByPrimaryKey(int associationID)
        {
            ConvertListToDictionary();
            string key = associationID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            return null;
        }
        #endregion
        #endregion
        #region Methods

        protected Association _Editable;

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = null;
                if (_Editable != null)
                    hbr = _Editable.HasBrokenRules;
                return hbr;
            }
        }
        #endregion

        #region Properties and Methods
        #region Properties

        [System.ComponentModel.DataObjectField(true, true)]
        public int AssociationID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AssociationID", true);
                return _AssociationID;
            }
        }

        public int VersionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("VersionID", true);
                if (_MyDocVersion != null) _VersionID = _MyDocVersion.VersionID;
                return _VersionID;
            }
        }

        public DocVersionInfo MyDocVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyDocVersion", true);
                if (_MyDocVersion == null && _VersionID != 0)
                    _MyDocVersion = DocVersionInfo.Get(_VersionID);
                return _MyDocVersion;
            }
        }

        public int ROFstID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ROFstID", true);
                if (_MyROFst != null) _ROFstID = _MyROFst.ROFstID;
                return _ROFstID;
            }
        }

        public ROFstInfo MyROFst
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyROFst", true);
                if (_MyROFst == null && _ROFstID != 0)
                    _MyROFst = ROFstInfo.GetJustROFst(_ROFstID);
                return _MyROFst;
            }
        }

        public string Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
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
        #region Overrides
        protected override object GetIdValue()
        {
            return _MyAssociationInfoUnique;
        }

        private static int _AssociationInfoUnique = 0;
        private static int AssociationInfoUnique { get { return ++_AssociationInfoUnique; } }
        private int _MyAssociationInfoUnique = AssociationInfoUnique;
        public int MyAssociationInfoUnique { get { return _MyAssociationInfoUnique; } }
        #endregion
        #endregion
        #region Factory Methods

        private string _ErrorMessage = string.Empty;
        private int _AssociationID;
        private int _VersionID;
        private DocVersionInfo _MyDocVersion;
        private int _ROFstID;
        private ROFstInfo _MyROFst;
        private string _Config = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UserID = string.Empty;
        protected AssociationInfo() { AddToCache(this); /* Require use of factory methods */ }

        #region Common

        private bool _Disposed = false;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private int _CountWhenCreated = IncrementCountCreated;
        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }

        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        ~AssociationInfo()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(AssociationID.ToString())) return;
            List<AssociationInfo> lst = _CacheByPrimaryKey[AssociationID.ToString()];
            while (lst.Contains(this)) lst.Remove(this);
            if (lst.Count == 0) _CacheByPrimaryKey.Remove(AssociationID.ToString());
        }

        #endregion

        [NonSerialized()]
        private AssociationInfoExtension _AssociationInfoExtension = new AssociationInfoExtension();

        public virtual Association Get()
        {
            return _Editable = Association.Get(_AssociationID);
        }

        #region References to other Business Objects

        public static void Refresh(Association tmp)
        {
            string key = tmp.AssociationID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (AssociationInfo obj in _CacheByPrimaryKey[key]) obj.RefreshFields(tmp);
            }
        }

        protected virtual void RefreshFields(Association tmp)
        {
            if (_VersionID != tmp.VersionID)
            {
                if (MyDocVersion != null) MyDocVersion.RefreshDocVersionAssociations();
                _VersionID = tmp.VersionID;
            }
            _MyDocVersion = null;
            if (MyDocVersion != null) MyDocVersion.RefreshDocVersionAssociations();
            if (_ROFstID != tmp.ROFstID)
            {
                if (MyROFst != null) MyROFst.RefreshROFstAssociations();
                _ROFstID = tmp.ROFstID;
            }
            _MyROFst = null;
            if (MyROFst != null) MyROFst.RefreshROFstAssociations();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _AssociationInfoExtension.Refresh(this);
            OnChange();
        }

        public static void Refresh(DocVersionAssociation tmp)
        {
            string key = tmp.AssociationID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (AssociationInfo obj in _CacheByPrimaryKey[key]) obj.RefreshFields(tmp);
            }
        }

        protected virtual void RefreshFields(DocVersionAssociation tmp)
        {
            if (_ROFstID != tmp.ROFstID)
            {
                if (MyROFst != null) MyROFst.RefreshROFstAssociations();
                _ROFstID = tmp.ROFstID;
            }
            _MyROFst = null;
            if (MyROFst != null) MyROFst.RefreshROFstAssociations();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _AssociationInfoExtension.Refresh(this);
            OnChange();
        }

        public static void Refresh(ROFstAssociation tmp)
        {
            string key = tmp.AssociationID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                foreach (AssociationInfo obj in _CacheByPrimaryKey[key]) obj.RefreshFields(tmp);
            }
        }

        protected virtual void RefreshFields(ROFstAssociation tmp)
        {
            if (_VersionID != tmp.VersionID)
            {
                if (MyDocVersion != null) MyDocVersion.RefreshDocVersionAssociations();
                _VersionID = tmp.VersionID;
            }
            _MyDocVersion = null;
            if (MyDocVersion != null) MyDocVersion.RefreshDocVersionAssociations();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _AssociationInfoExtension.Refresh(this);
            OnChange();
        }
        #endregion

        #region FetchByD
        [Serializable()]
        protected class PKCriteria
        {
            private int _AssociationID;
            public int AssociationID
            {
                get { return _AssociationID; }
            }
            public PKCriteria(int associationID)
            {
                _AssociationID = associationID;
            }
        }
        /// <summary>
        /// Factory method. Loads a <see cref="AssociationInfo"/> object, based on given parameters.
        /// </summary>
        /// <param name="associationID">The AssociationID parameter of the AssociationInfo to fetch.</param>
        /// <returns>A reference to the fetched <see cref="AssociationInfo"/> object.</returns>
        public static AssociationInfo Get(int associationID)
        {
            try
            {
                AssociationInfo obj = GetCachedByPrimaryKey(associationID);
                if (obj == null)
                {
                    obj = DataPortal.Fetch<AssociationInfo>(new PKCriteria(associationID));
                    AddToCache(obj);
                }
                if (obj.ErrorMessage == "No Record Found")
                {
                    obj.Dispose();
                    obj = null;
                }
                return obj;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AssociationInfo.Get", e);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="AssociationInfo"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A <see cref="AssociationInfo"/> object.</returns>
        internal AssociationInfo(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfo.Constructor", GetHashCode());
            try
            {
                ReadData(dr);
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfo.Constructor", e);
                throw new DbCslaException("AssociationInfo.Constructor", e);
            }
        }
        /// <summary>
        /// Loads a <see cref="AssociationInfo"/> object from the given SafeDataReader.
        /// </summary>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfo.ReadData", GetHashCode());
            try
            {
                _AssociationID = dr.GetInt32("AssociationID");
                _VersionID = dr.GetInt32("VersionID");
                _ROFstID = dr.GetInt32("ROFstID");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfo.ReadData", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AssociationInfo.ReadData", e);
            }
        }

        /// <summary>
        /// Loads all <see cref="AssociationInfo"/> objects from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The Primary Key criteria.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfo.DataPortal_Fetch"
                , GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (var cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAssociation";
                        cmd.Parameters.AddWithValue("@AssociationID", criteria.AssociationID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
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
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfo.DataPortal_Fetch", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AssociationInfo.DataPortal_Fetch", e);
            }
        }

        [Serializable]
        private class extensionBase
        {
            public virtual void Refresh(AssociationInfo tmp)
            {
            }
        }
        [Serializable]
        private class AssociationInfoExtension : extensionBase
        {
        }
        #endregion
        #endregion
    }
}
