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
	/// ItemAudit type information
	/// </summary>
	[Serializable()]
    [TypeConverter(typeof(ItemAuditInfoConverter))]
    public class ItemAuditInfo : ReadOnlyBase<ItemAuditInfo>, IDisposable
    {
		#region Manual Edit Area

        /// <summary>
        /// Probes for the getItemAudit stored procedure by looking up AuditID 0; the loaded object
        /// is never used. Returns true whenever the lookup runs, row or not, and false after
        /// warning the user that the procedure is missing. Any other failure is rethrown wrapped.
        /// </summary>
        public static bool IsChangeManagerVersion()
        {
            try
            {

                // Get returns null when no row has AuditID 0, and a using block accepts null and
                // skips Dispose. A row that does exist is disposed at once, which also takes it
                // out of the cache.
                using (Get(0))
                {
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                // Get and the data portal each wrap exceptions, so the SQL Server message is only
                // on the innermost one.
                while (myEx.InnerException != null)
                {
                    myEx = myEx.InnerException;
                }
                if (myEx.Message.StartsWith("Could not find stored procedure"))
                {
                    System.Windows.Forms.MessageBox.Show("Running Change Manager Code with Non-Change Manager Data",
                        "Inconsistent Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    return false;
                }
                else
                {
                    throw new Exception("Failed on check of Change Manager Data", ex);
                }
            }
            return true;
        }

        internal int _Level;
        /// <summary>
        /// Level of this Item in the order of Steps
        /// </summary>
        public int Level
        {
            get { return _Level; }
        }
        internal string _ItemType;
        /// <summary>
        /// Type of this Item
        /// </summary>
        public string ItemType
        {
            get { return _ItemType; }
        }

        /// <summary>
        /// ToString typically used to display combined Name and Operational Type
        /// </summary>
        /// <returns>Formatted string</returns>
        public override string ToString()
        {
            // Level 0 adds the prefix "Previous ", Level 1 "Next ", any other level none; at Level
            // 1 an ItemType of "Step" reads "Next Step deleted by " then user, short date and
            // short time. ReadData and RefreshFields set neither field, so unless assembly code
            // assigns them the text starts with "Previous ".
            return String.Format("{4}{0} deleted by {1} on {2} @ {3}",
                ItemType, UserID, DTS.ToShortDateString(), DTS.ToShortTimeString(),Level == 0 ? "Previous " : (Level == 1 ? "Next ": ""));
        }
        /// <summary>
        /// Event declaration for Changed Event.
        /// Triggered when any parameter of the class is changed.
        /// New values are read from database.
        /// </summary>
        public event ItemAuditInfoEvent Changed;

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
		/// <param name="itemAuditInfo">Editable ItemAudit object</param>
		protected static void AddToCache(ItemAuditInfo itemAuditInfo)
		{
			// Contains keeps an object from being queued twice; a fetched object is queued by its
			// constructor and again by Get.
			if (! _CacheList.Contains(itemAuditInfo)) _CacheList.Add(itemAuditInfo);
		}

		/// <summary>
		/// Remove tmp from Cache list
		/// </summary>
		/// <param name="itemAuditInfo">Editable ItemAudit object</param>
		protected static void RemoveFromCache(ItemAuditInfo itemAuditInfo)
		{
			while (_CacheList.Contains(itemAuditInfo)) _CacheList.Remove(itemAuditInfo);
		}

        /// <summary>
        /// Add all items in Cache list to dictionary, if not already there.
        /// then clear the Cache list
        /// </summary>
        private static void ConvertListToDictionary()
        {
            // Keys are computed here, not when an object is queued, so this relies on the fetch
            // having set AuditID first. AuditID 42 is filed under "42"; an object converted before
            // its fetch would stay under "0".
            while (_CacheList.Count > 0)
            {
                ItemAuditInfo tmp = _CacheList[0];
                string Key = tmp.AuditID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(Key)) 
                {
                    // A key maps to a list because several instances can hold the same AuditID,
                    // for example one fetched alone and one loaded by a list.
                    _CacheByPrimaryKey[Key] = new List<ItemAuditInfo>();
                }
                _CacheByPrimaryKey[Key].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }
		/// <summary>
		/// Add a collection of Editable ItemAudit objects to Cache list
		/// </summary>
		/// <param name="lst">Strongly typed collection of Editable ItemAudit objects</param>
		internal static void AddList(ItemAuditInfoList lst)
		{
			foreach (ItemAuditInfo tmp in lst)
				AddToCache(tmp);
		}

        /// <summary>
        /// Gets the cached object with the given primary key, if any
        /// </summary>
        protected static ItemAuditInfo GetCachedByPrimaryKey(Int64 auditID)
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
       /// Gets a value indicating if Editable ItemAudit has broken rules 
       /// </summary>
		/// <returns>if Editable ItemAudit has broken rules<returns>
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
        /// Gets the Previous ID
        /// </summary>
		public int? PreviousID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PreviousID", true);
				return _PreviousID;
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
        /// Sets identity value to MyItemAuditInfoUnique property.
        /// </summary>
        protected override object GetIdValue()
        {
            // Identity is the per-instance counter, not AuditID, so two objects loaded for the
            // same audit row are still distinct objects to CSLA.
            return MyItemAuditInfoUnique;
        }


        /// <summary>
        /// Sets default value to MyItemAuditInfoUnique. Sequential counter starting with 1.
        /// </summary>
        static private int ItemAuditInfoUnique
        {
            // The counter is incremented before it is returned, so the first instance gets 1 and
            // the next 2.
            get { return _ItemAuditInfoUnique += 1; }
        }
        /// <summary>
        /// Gets MyItemAuditInfoUnique identity value.
        /// </summary>
        public int MyItemAuditInfoUnique
        {
            get
            {
                return _MyItemAuditInfoUnique;
            }
        }

        #endregion

		#region Business Methods

		// these are private to encapsulate the class and allow it to be added to ItemAuditInfoList.
		// This means that the class cannot be created by itself by a external creator, but
		// instead must added to the ItemAuditInfoList first and have the list handle the
		// creation of the object

		#region Common Fields

		protected ItemAudit _Editable;
		private Int64 _AuditID;
		private int _ItemID;
		private int? _PreviousID;
		private int _ContentID;
		private int _DeleteStatus;
		private string _ErrorMessage = string.Empty;
		private DateTime _DTS = DateTime.MinValue;
		private string _UserID = string.Empty;
		private int _MyItemAuditInfoUnique = ItemAuditInfo.ItemAuditInfoUnique;
		#endregion
 
        #region Private Members
       
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// The data portal builds fetched objects through this constructor. The object is queued
        /// before its fields are read, because AuditID is still 0 here and cannot yet serve as a
        /// key.
        /// </summary>
        protected ItemAuditInfo()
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

        ~ItemAuditInfo()
        {
            // The finalizer only counts. The static cache holds a strong reference to every cached
            // object, so none is finalized before Dispose takes it out.
            _CountFinalized += 1;
        }

        /// <summary>
        /// Cleanup object as IDisposable
        /// </summary>
        public void Dispose()
        {
            // Dispose can run more than once; the flag keeps one object from being counted or
            // cleaned twice.
            if (_Disposed) return;
            _CountDisposed+=1;
 
            _Disposed = true;
 
           // If multiple threads are sharing this object, then you
            // should lock the type and remove the object in a
            // synchronized fashion to avoid introducing a race condition
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(AuditID.ToString())) return;
            List<ItemAuditInfo> tmpList = _CacheByPrimaryKey[AuditID.ToString()];
            while (tmpList.Contains(this)) tmpList.Remove(this);
            // Emptied lists are dropped so GetCachedByPrimaryKey never takes [0] from an empty
            // list.
            if (tmpList.Count == 0) _CacheByPrimaryKey.Remove(AuditID.ToString());
        }


        /// <summary>
        /// Retrieve Editable ItemAudit object from the database
        /// and also update all Cached ItemAuditInfo objects with the same identity 
        /// </summary>
        public virtual ItemAudit Get()
        {
             _Editable = ItemAudit.Get(_AuditID);
            return _Editable;
        }

		/// <summary>
		/// Static method to update all Cached ItemAuditInfo objects with the same same identity
		/// Expected to be call from ActiveROBase after object Editable object has been saved in database
		/// </summary>
        /// <param name="tmp">Editable ItemAudit to be updated</param>
        public static void Refresh(ItemAudit tmp)
		{
			// reset the cache

			string Key = tmp.AuditID.ToString();
            // Pending objects are filed first, so instances still waiting in _CacheList are
            // refreshed too. tmp must not be null.
            ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(Key))
			{
				foreach (ItemAuditInfo imp in _CacheByPrimaryKey[Key])
					imp.RefreshFields(tmp);
			}
		}
        /// <summary>
        /// Instance method to update Cached ItemAuditInfo objects with the same same identity
        /// </summary>
        /// <param name="tmp">Editable ItemAudit to be updated</param>
        protected virtual void RefreshFields(ItemAudit tmp)
        {
            // AuditID is not copied because it is the cache key; changing it would leave the
            // object filed under the old key.
            _ItemID = tmp.ItemID;
            _PreviousID = tmp.PreviousID;
            _ContentID = tmp.ContentID;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _DeleteStatus = tmp.DeleteStatus;
            // The extension refreshes before Changed is raised, so handlers see its values already
            // updated.
            _ItemAuditInfoExtension.Refresh(this);
			OnChange();
		}
        #endregion
        #endregion

        #region Factory Methods

		/// <summary>
		/// Factory method. Attempts to return a cached ItemAuditInfo object with the given primary key.
        /// If not found tries to load the object from the database. If still not found returns null.
        /// </summary>
        /// <param name="auditID">AuditID</param>
        /// <returns>A ItemAuditInfo object, if found.</returns>
        public static ItemAuditInfo Get(Int64 auditID)
        {
			// A cache hit returns the shared instance without touching the database; only a miss
			// goes through the data portal.
			try
            {
            	// fetch the ItemAuditInfo requested from cache
				ItemAuditInfo dt = GetCachedByPrimaryKey(auditID);

                // Is this ItemAuditInfo Cached
                if (dt == null)
                {
                    // No, fetch requested ItemAuditInfo from the database
                    dt = DataPortal.Fetch<ItemAuditInfo>(new PKCriteria(auditID));
                    // Add fetched ItemAuditInfo to Cache
                    AddToCache(dt);
                }

                // check for empty object
                if (dt.ErrorMessage == "No Record Found")
                {
                    // The sentinel must match the text set in DataPortal_Fetch exactly. Disposing
                    // takes the empty object out of the cache, so a later call for the same
                    // AuditID queries the database again.
                    dt.Dispose();
                    dt = null;
                }

                // return the cache item after it has filled with data from the database
                return dt;
            }
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemAuditInfo.Get", ex);
			}
		}

		/// <summary>
		/// Factory method. Loads a ItemAuditInfo object from the database using the data reader.
		/// </summary> 
		/// <param name="dr">SafeDataReader Object</param>
		internal ItemAuditInfo(SafeDataReader dr)
		{
            // This constructor does not chain to the protected one, so the object is not queued
            // here; AddList queues list-loaded objects instead.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAuditInfo.Constructor", 
                GetHashCode());
            try 
            {
				ReadData(dr);
			}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAuditInfo.Constructor", ex);
				throw new DbCslaException("ItemAuditInfo.Constructor", ex);
            }

        }

        /// <summary>
        /// Fills data from database to object parameters.
        /// </summary>
        /// <param name="dr">SafeDataReader Object</param>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAuditInfo.ReadData", 
                GetHashCode());
			try
			{
				// SafeDataReader's typed getters return defaults for DBNull, so a null ItemID
				// reads as 0 and a null UserID as an empty string.
				_AuditID = dr.GetInt64("AuditID");
				_ItemID = dr.GetInt32("ItemID");
				// The cast unboxes a boxed int or passes null through; any other type throws
				// InvalidCastException, caught below.
				_PreviousID = (int?) dr.GetValue("PreviousID");
				_ContentID = dr.GetInt32("ContentID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
            }
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAuditInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ItemAuditInfo.ReadData", ex);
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
        /// Factory method. Loads a ItemAuditInfo object, based on PKCriteria.
		/// Expected to be called for loading an object that already been added to a CSLA Collection
        /// </summary>
        /// <param name="criteria">PKCriteria Object</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAuditInfo.DataPortal_Fetch", 
                GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"]=cn;
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getItemAudit";
                        cmd.Parameters.AddWithValue("@AuditID", criteria.AuditID);
                        cmd.CommandTimeout = Database.DefaultTimeout;

                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
							// With no row every field keeps its default, AuditID included at 0,
							// and the object carries the sentinel text Get checks for; no
							// exception is raised.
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAuditInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
                throw new DbCslaException("ItemAuditInfo.DataPortal_Fetch", ex);
            }
        }

 
        #endregion


		#endregion

		#region DynamicComboBox methods
		/// <summary>
		/// CacheList and CacheByPrimaryKey are private to ensure the integrity of the cached data
		/// </summary>
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private static List<ItemAuditInfo> _CacheList = new List<ItemAuditInfo>();
		private static Dictionary<string, List<ItemAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ItemAuditInfo>>();

        private static int _ItemAuditInfoUnique = 0;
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
            virtual public void Refresh(ItemAuditInfo tmp)
            {
            }
        }

        ItemAuditInfoExtension _ItemAuditInfoExtension = new ItemAuditInfoExtension();
        /// <summary>
        /// Extension of non-basic properties
        /// </summary>
        [Serializable()]
        private class ItemAuditInfoExtension : extensionBase 
        {
            /// <summary>
            /// default Constructor
            /// </summary>
            public ItemAuditInfoExtension() { }
        }
        #endregion extension
    }
}
