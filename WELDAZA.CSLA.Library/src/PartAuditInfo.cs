using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Csla;
using Csla.Data;
using log4net;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// PartAudit type information
	/// </summary>
	[Serializable()]
    [TypeConverter(typeof(PartAuditInfoConverter))]
    public class PartAuditInfo : ReadOnlyBase<PartAuditInfo>, IDisposable
    {
		#region Manual Edit Area

        /// <summary>
        /// ToString typically used to display combined Name and Operational Type
        /// </summary>
        /// <returns>Formatted string</returns>
        public override string ToString()
        {
            // DeleteStatus 0 adds nothing after the date and any other value adds "Deleted". DTS
            // uses the default DateTime text of the current culture, so the result is user, " - ",
            // full date and time, then the status word.
            return String.Format("{0} - {1} {2}", UserID, DTS, (DeleteStatus == 0 ? "" : "Deleted"));
        }
        /// <summary>
        /// Event declaration for Changed Event.
        /// Triggered when any parameter of the class is changed.
        /// New values are read from database.
        /// </summary>
        public event PartAuditInfoEvent Changed;

        /// <summary>
        /// OnChange method used to invoke Changed event
        /// </summary>
        private void OnChange()
        {
            if (Changed != null) Changed(this);
        }

		#region Cache Management methods

		/// <summary>
		/// Add tmp to Cache list
		/// </summary>
		/// <param name="partAuditInfo">Editable PartAudit object</param>
		protected static void AddToCache(PartAuditInfo partAuditInfo)
		{
			// Prevents double queuing; a fetched object is queued by its constructor and again by
			// Get.
			if (! _CacheList.Contains(partAuditInfo)) _CacheList.Add(partAuditInfo);
		}

		/// <summary>
		/// Remove tmp from Cache list
		/// </summary>
		/// <param name="partAuditInfo">Editable PartAudit object</param>
		protected static void RemoveFromCache(PartAuditInfo partAuditInfo)
		{
			while (_CacheList.Contains(partAuditInfo)) _CacheList.Remove(partAuditInfo);
		}

        /// <summary>
        /// Add all items in Cache list to dictionary, if not already there.
        /// then clear the Cache list
        /// </summary>
        private static void ConvertListToDictionary()
        {
            // Keys are taken here rather than when an object is queued, so the fetch must have set
            // AuditID first. AuditID 7 is filed under "7"; an object converted before its fetch
            // would stay under "0".
            while (_CacheList.Count > 0)
            {
                PartAuditInfo tmp = _CacheList[0];
                string Key = tmp.AuditID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(Key)) 
                {
                    // Several instances may share one AuditID, such as one fetched directly and
                    // one loaded through a list, so each key holds a list.
                    _CacheByPrimaryKey[Key] = new List<PartAuditInfo>();
                }
                _CacheByPrimaryKey[Key].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }
		/// <summary>
		/// Add a collection of Editable PartAudit objects to Cache list
		/// </summary>
		/// <param name="lst">Strongly typed collection of Editable PartAudit objects</param>
		internal static void AddList(PartAuditInfoList lst)
		{
			foreach (PartAuditInfo tmp in lst)
				AddToCache(tmp);
		}

        /// <summary>
        /// Gets the cached object with the given primary key, if any
        /// </summary>
        protected static PartAuditInfo GetCachedByPrimaryKey(Int64 auditID)
        {
            ConvertListToDictionary();
            string Key = auditID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(Key)) return _CacheByPrimaryKey[Key][0];

            return null;
        }

		#endregion

 		/// <summary>
		/// Returns error message, if any, returned when retrieving the data for this object.
		/// </summary>
		public string ErrorMessage { get { return _ErrorMessage; } }

       /// <summary>
       /// Gets a value indicating if Editable PartAudit has broken rules 
       /// </summary>
		/// <returns>if Editable PartAudit has broken rules<returns>
		private IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules tmpRules = null;
				if (_Editable != null)
					tmpRules = _Editable.HasBrokenRules;

				return tmpRules;
			}
		}

		#endregion

        #region Properties

        /// <summary>
        /// Gets the Audit ID
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public Int64 AuditID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AuditID", true);
				return _AuditID;
			}
		}

        /// <summary>
        /// Gets the Content ID
        /// </summary>
		public int ContentID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				return _ContentID;
			}
		}

        /// <summary>
        /// Gets the From Type
        /// </summary>
		public int FromType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FromType", true);
				return _FromType;
			}
		}

        /// <summary>
        /// Gets the Item ID
        /// </summary>
		public int ItemID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				return _ItemID;
			}
		}

        /// <summary>
        /// Gets the DTS
        /// </summary>
		public DateTime DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
		}

        /// <summary>
        /// Gets the User ID
        /// </summary>
		public string UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
		}

        /// <summary>
        /// Gets the Delete Status
        /// </summary>
		public int DeleteStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DeleteStatus", true);
				return _DeleteStatus;
			}
		}

        /// <summary>
        /// Sets identity value to MyPartAuditInfoUnique property.
        /// </summary>
        protected override object GetIdValue()
        {
            // The per-instance counter, not AuditID, is the identity, so two objects for the same
            // audit row stay distinct to CSLA.
            return MyPartAuditInfoUnique;
        }


        /// <summary>
        /// Sets default value to MyPartAuditInfoUnique. Sequential counter starting with 1.
        /// </summary>
        static private int PartAuditInfoUnique
        {
            // Incremented before returning, so the first instance gets 1.
            get { return _PartAuditInfoUnique += 1; }
        }
        /// <summary>
        /// Gets MyPartAuditInfoUnique identity value.
        /// </summary>
        public int MyPartAuditInfoUnique
        {
            get
            {
                return _MyPartAuditInfoUnique;
            }
        }

        #endregion

		#region Business Methods

		// these are private to encapsulate the class and allow it to be added to PartAuditInfoList.
		// This means that the class cannot be created by itself by a external creator, but
		// instead must added to the PartAuditInfoList first and have the list handle the
		// creation of the object

		#region Common Fields

		protected PartAudit _Editable;
		private Int64 _AuditID;
		private int _ContentID;
		private int _FromType;
		private int _ItemID;
		private int _DeleteStatus;
		private string _ErrorMessage = string.Empty;
		private DateTime _DTS = DateTime.MinValue;
		private string _UserID = string.Empty;
		private int _MyPartAuditInfoUnique = PartAuditInfo.PartAuditInfoUnique;
		#endregion
 
        #region Private Members
       
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Fetched objects are built here by the data portal and queued while AuditID is still 0,
        /// which is why they wait in _CacheList until a key can be computed.
        /// </summary>
        protected PartAuditInfo()
        {
            /* Require use of factory methods */
            AddToCache(this);
        }

        bool _Disposed = false;

        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        /// <summary>
        /// Gets the count of created objects for testing/debugging
        /// </summary>
        static public int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Gets the count of created objects for not disposed for testing/debugging
        /// </summary>
        static public int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Gets the count of created objects for not finalized for testing/debugging
        /// </summary>
        static public int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        ~PartAuditInfo()
        {
            // Only counts. Cached objects are held by the static cache, so none is finalized until
            // Dispose has removed it.
            _CountFinalized += 1;
        }

        /// <summary>
        /// Cleanup object as IDisposable
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here, so an object is counted and cleaned only once.
            if (_Disposed) return;
            _CountDisposed+=1;
 
            _Disposed = true;
 
           // If multiple threads are sharing this object, then you
            // should lock the type and remove the object in a
            // synchronized fashion to avoid introducing a race condition
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(AuditID.ToString())) return;
            List<PartAuditInfo> tmpList = _CacheByPrimaryKey[AuditID.ToString()];
            while (tmpList.Contains(this)) tmpList.Remove(this);
            // An emptied list is removed so GetCachedByPrimaryKey never reads [0] from an empty
            // list.
            if (tmpList.Count == 0) _CacheByPrimaryKey.Remove(AuditID.ToString());
        }


        /// <summary>
        /// Retrieve Editable PartAudit object from the database
        /// and also update all Cached PartAuditInfo objects with the same identity 
        /// </summary>
        public virtual PartAudit Get()
        {
             _Editable = PartAudit.Get(_AuditID);
            return _Editable;
        }

		/// <summary>
		/// Static method to update all Cached PartAuditInfo objects with the same same identity
		/// Expected to be call from ActiveROBase after object Editable object has been saved in database
		/// </summary>
        /// <param name="tmp">Editable PartAudit to be updated</param>
        public static void Refresh(PartAudit tmp)
		{
			// reset the cache

			string Key = tmp.AuditID.ToString();
            // Files pending objects first so those still in _CacheList are refreshed as well. tmp
            // must not be null.
            ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(Key))
			{
				foreach (PartAuditInfo imp in _CacheByPrimaryKey[Key])
					imp.RefreshFields(tmp);
			}
		}
        /// <summary>
        /// Instance method to update Cached PartAuditInfo objects with the same same identity
        /// </summary>
        /// <param name="tmp">Editable PartAudit to be updated</param>
        protected virtual void RefreshFields(PartAudit tmp)
        {
            // AuditID stays as it is since it is the cache key; copying a different one would
            // leave the object under the old key.
            _ContentID = tmp.ContentID;
            _FromType = tmp.FromType;
            _ItemID = tmp.ItemID;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _DeleteStatus = tmp.DeleteStatus;
            // Extension values refresh before Changed fires, so handlers already see them.
            _PartAuditInfoExtension.Refresh(this);
			OnChange();
		}
        #endregion
        #endregion

        #region Factory Methods

		/// <summary>
		/// Factory method. Attempts to return a cached PartAuditInfo object with the given primary key.
        /// If not found tries to load the object from the database. If still not found returns null.
        /// </summary>
        /// <param name="auditID">AuditID</param>
        /// <returns>A PartAuditInfo object, if found.</returns>
        public static PartAuditInfo Get(Int64 auditID)
        {
			// A cache hit hands back the shared instance with no database call; only a miss
			// reaches the data portal.
			try
            {
            	// fetch the PartAuditInfo requested from cache
				PartAuditInfo dt = GetCachedByPrimaryKey(auditID);

                // Is this PartAuditInfo Cached
                if (dt == null)
                {
                    // No, fetch requested PartAuditInfo from the database
                    dt = DataPortal.Fetch<PartAuditInfo>(new PKCriteria(auditID));
                    // Add fetched PartAuditInfo to Cache
                    AddToCache(dt);
                }

                // check for empty object
                if (dt.ErrorMessage == "No Record Found")
                {
                    // The sentinel has to match the text DataPortal_Fetch sets. Disposing drops
                    // the empty object from the cache, so the next call for this AuditID queries
                    // the database again.
                    dt.Dispose();
                    dt = null;
                }

                // return the cache item after it has filled with data from the database
                return dt;
            }
			catch (Exception ex)
			{
				throw new DbCslaException("Error on PartAuditInfo.Get", ex);
			}
		}

		/// <summary>
		/// Factory method. Loads a PartAuditInfo object from the database using the data reader.
		/// </summary> 
		/// <param name="dr">SafeDataReader Object</param>
		internal PartAuditInfo(SafeDataReader dr)
		{
            // No chaining to the protected constructor, so nothing is queued here; AddList queues
            // objects loaded by a list.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartAuditInfo.Constructor", 
                GetHashCode());
            try 
            {
				ReadData(dr);
			}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("PartAuditInfo.Constructor", ex);
				throw new DbCslaException("PartAuditInfo.Constructor", ex);
            }

        }

        /// <summary>
        /// Fills data from database to object parameters.
        /// </summary>
        /// <param name="dr">SafeDataReader Object</param>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartAuditInfo.ReadData", 
                GetHashCode());
			try
			{
				// SafeDataReader's typed getters turn DBNull into defaults, so a null ContentID
				// reads as 0 and a null UserID as an empty string.
				_AuditID = dr.GetInt64("AuditID");
				_ContentID = dr.GetInt32("ContentID");
				_FromType = dr.GetInt32("FromType");
				_ItemID = dr.GetInt32("ItemID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
            }
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PartAuditInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PartAuditInfo.ReadData", ex);
			}
		}
 
        #endregion

		#region Data Access Methods

        /// <summary>
        /// Data Access - Fetch Criteria
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {

            private Int64 _AuditID;
            /// <summary>
            /// Gets criteria value for AuditID
            /// <summary>
            public Int64 AuditID
            {
               get{return _AuditID;}
            }

            public PKCriteria(Int64 auditID)
            {
                _AuditID = auditID;
            }
        }

        #region Fetch

        /// <summary>
        /// Factory method. Loads a PartAuditInfo object, based on PKCriteria.
		/// Expected to be called for loading an object that already been added to a CSLA Collection
        /// </summary>
        /// <param name="criteria">PKCriteria Object</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            // Private but called by the CSLA data portal, which picks this method from the
            // PKCriteria argument type.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartAuditInfo.DataPortal_Fetch", 
                GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"]=cn;
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getPartAudit";
                        cmd.Parameters.AddWithValue("@AuditID", criteria.AuditID);
                        cmd.CommandTimeout = Database.DefaultTimeout;

                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
							// With no row all fields keep their defaults, AuditID at 0, and only
							// the sentinel text marks the object; nothing is thrown.
							if (! dr.Read())
							{
								// table has not yet been populated
								_ErrorMessage = "No Record Found";
								return;
							}
                        	ReadData( dr);
                      	}
					}
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) 
                        ApplicationContext.LocalContext.Remove("cn");
				}
            }
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PartAuditInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
                throw new DbCslaException("PartAuditInfo.DataPortal_Fetch", ex);
            }
        }

 
        #endregion


		#endregion

		#region DynamicComboBox methods
		/// <summary>
		/// CacheList and CacheByPrimaryKey are private to ensure the integrity of the cached data
		/// </summary>
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private static List<PartAuditInfo> _CacheList = new List<PartAuditInfo>();
		private static Dictionary<string, List<PartAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<PartAuditInfo>>();

        private static int _PartAuditInfoUnique = 0;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        #endregion

        #region extension

        /// <summary>
        /// Base Class for extensions
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            /// <summary>
            /// default Constructor
            /// </summary>
            public extensionBase() { }
            /// <summary>
            /// Method used to refresh non-basic properties
            /// </summary>
            virtual public void Refresh(PartAuditInfo tmp)
            {
            }
        }

        PartAuditInfoExtension _PartAuditInfoExtension = new PartAuditInfoExtension();
        /// <summary>
        /// Extension of non-basic properties
        /// </summary>
        [Serializable()]
        private class PartAuditInfoExtension : extensionBase 
        {
            /// <summary>
            /// default Constructor
            /// </summary>
            public PartAuditInfoExtension() { }
        }
        #endregion extension
    }
}
