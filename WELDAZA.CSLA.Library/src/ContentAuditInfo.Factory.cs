using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace WELDAZA.CSLA.Library
{
    public partial class ContentAuditInfo : Csla.ReadOnlyBase<ContentAuditInfo>, IDisposable
    {


        #region Properties, non virgin

        
        #region used in ToString
		
		/// <summary>
		/// Uses the _Editable object's ruling on whether HasBrokenRules. If we do not have _Editable it will NOT 
		/// Have Broken Rules.
		/// </summary>
		private IVEHasBrokenRules HasBrokenRules
		{
			// Stays null unless Get() has loaded the editable object, so callers must handle a
			// null result. Null counts as having no broken rules.
			get 
			{
				IVEHasBrokenRules retVal = null ;; 
				
				if (_Editable != null)
					retVal = _Editable.HasBrokenRules;
				
				return retVal;
			} 
		}
		


        #endregion

        #region Primary Key
		
        /// <summary>
        /// ContentAuditInfo's primary key
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public long AuditID
        {
            // CanReadProperty with true throws when the current user may not read the property
            // rather than returning false, so every getter below can throw on authorization.
            get { CanReadProperty("AuditID", true); return _AuditID; }
        }

       
        /// <summary>
        /// ContentAuditInfo's ContentID
        /// </summary>
        public int ContentID
        {
            get { CanReadProperty("ContentID", true); return _ContentID; }
        }
		
        /// <summary>
        /// ContentAuditInfo's Number
        /// </summary>
        public string Number
        {
            get { CanReadProperty("Number", true); return _Number; }
        }
		
        /// <summary>
        /// ContentAuditInfo's Text
        /// </summary>
        public string Text
        {
            get { CanReadProperty("Text", true); return _Text; }
        }
		
        /// <summary>
        /// ContentAuditInfo's Type
        /// </summary>
        public System.Nullable<int> Type
        {
            get { CanReadProperty("Type", true); return _Type; }
        }
		
        /// <summary>
        /// ContentAuditInfo's FormatID
        /// </summary>
        public System.Nullable<int> FormatID
        {
            get { CanReadProperty("FormatID", true); return _FormatID; }
        }
		
        /// <summary>
        /// ContentAuditInfo's Config
        /// </summary>
        public string Config
        {
            get { CanReadProperty("Config", true); return _Config; }
        }
		
        /// <summary>
        /// ContentAuditInfo's DTS is the time/date the ContentAudit was changed or deleted
        /// </summary>
        public DateTime DTS
        {
            get { CanReadProperty("DTS", true); return _DTS; }
        }
		
        /// <summary>
        /// ContentAuditInfo's UserID is Username logged in at the time of change
        /// </summary>
        public string UserID
        {
            get { CanReadProperty("UserID", true); return _UserID; }
        }
		
        /// <summary>
        /// ContentAuditInfo's DeleteStatus
        /// </summary>
        public int DeleteStatus
        {
            get { CanReadProperty("DeleteStatus", true); return _DeleteStatus; }
        }
		
        #endregion
        #region our hash

        /// <summary>
        /// We need to override GetIdValue so when we make our hash code, it will be based off our ID (which
        /// is unique to this class) So when we do .Contains, it really does act as a .Contains(objInCollection.ID) 
        /// </summary>
        /// <returns></returns>
        protected override object GetIdValue()
        {
            // Returns the per-instance number, not AuditID, so two objects holding the same audit
            // record are never equal. The cache lists depend on this to add and remove each
            // instance on its own.
            return _MyContentAuditInfoUnique;
        }

        /// <summary>
        /// Used to generate the Hash Code. All we care about is that it is unique
        /// </summary>
        private static int ContentAuditInfoUnique
        {
            // Pre-increment gives the first instance 1, the second 2, and so on. The counter is
            // shared by every instance of this class.
            get { return ++_ContentAuditInfoUnique; }
        }

        /// <summary>
        /// gets the Unique Id for the object. Used in GetIDValue
        /// </summary>
        public int MyContentAuditInfoUnique
        {
            get { return _MyContentAuditInfoUnique; }
        }

        #endregion

        #endregion

        #region Variables DO NOT use these to set values. Use the CountCreate version or change them manually

        private static int _ContentAuditInfoUnique = 0;
        /// <summary>
        /// Field initializers run for both constructors, including the data-reader one, so every
        /// object has its number before any cache call compares it.
        /// </summary>
        int _MyContentAuditInfoUnique = ContentAuditInfoUnique;

        protected ContentAudit _Editable;
        
		long _AuditID; //Unique ID on Database
		int _ContentID; 
		string _Number  = string.Empty; 
		string _Text  = string.Empty; 
		/// <summary>
		/// Nullable, so a database null stays distinct from 0. ReadData sets null explicitly.
		/// </summary>
		System.Nullable< int> _Type; 
		System.Nullable< int> _FormatID; 
		string _Config  = string.Empty; 
		/// <summary>
		/// new DateTime() is DateTime.MinValue, which DTS keeps when no record was read. ToString
		/// falls back to DTS when ActionWhen is MinValue.
		/// </summary>
		DateTime _DTS  = new DateTime(); //the time/date the ContentAudit was changed or deleted 
		string _UserID  = string.Empty; 
		int _DeleteStatus; 
 


        /// <summary>
        /// IncrementCountCreated is used to create our _CountWhenCreated in object initialization
        /// </summary>
        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        /// <summary>
        /// CountCreated is used for debugging
        /// </summary>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        /// <summary>
        /// CountNotDisposed is used for debugging
        /// </summary>
        public static int CountNotDisposed
        {
            // Example: 10 created and 7 disposed gives 3.
            get { return (_CountCreated - _CountDisposed); }
        }

        /// <summary>
        /// CountNotFinalized is used for debugging
        /// </summary>
        public static int CountNotFinalized
        {
            get { return (_CountCreated - _CountFinalized); }
        }

        bool _Disposed = false; 
        int _CountWhenCreated = IncrementCountCreated; 
        ContentAuditInfoExtension _ContentAuditInfoExtension = new ContentAuditInfoExtension();

        private static int _CountCreated = 0; //used when a contentAuditInfo is created
        private static int _CountDisposed = 0; // used when a contentAuditInfo is disposed off
        private static int _CountFinalized = 0; 




        #endregion

        #region Protected constructor

        /// <summary>
        /// This is our protected constructor. It adds the new object to the cache.
        /// </summary>
        protected ContentAuditInfo()
        {
            // Only the pending list is filled here. The dictionary key comes from AuditID in
            // ConvertListToDictionary, after the fetch has set it, since AuditID is still 0 at
            // this point.
            AddToCache(this);
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Counts the finalized objects.
        /// </summary>
        ~ContentAuditInfo()
        {
            _CountFinalized++; 
        }

        #region IDisposable Members


        public void Dispose()
        {
            // Later calls return here, so _CountDisposed rises at most once per object.
            if (_Disposed == true) return;
            _CountDisposed++;
            _Disposed = true;
            RemoveFromCache(this);
            if (!_CacheByPrimaryKey.ContainsKey(AuditID.ToString())) return;

            List<ContentAuditInfo> cachedList = _CacheByPrimaryKey[AuditID.ToString()];
            while (cachedList.Contains(this))
                cachedList.Remove(this);
            // An empty list must not stay under its key, because GetCachedByPrimaryKey would read
            // element [0] of it and throw.
            if (cachedList.Count == 0)
                _CacheByPrimaryKey.Remove(AuditID.ToString());
        }


        #endregion

        #endregion   

        #region Fetch by Primary Key (a virgin base object, with connection)

        /// <summary>
        /// Primary Key Criteria for this factory
        /// </summary>
        [Serializable]
        protected class PKCriteria
        {
            /// <summary>
            /// Serializable so CSLA can carry it through the data portal. DataPortal_Fetch is
            /// chosen by this parameter type.
            /// </summary>
            long _AuditID;
            /// <summary>
            /// Returns the UniqueID sent from the object
            /// </summary> 
            public long AuditID
            {
                get { return _AuditID; }
            }

            /// <summary>
            /// Only way we create the Primary Key Criteria is with the Necessary Primary Key Information
            /// </summary>
            public PKCriteria(long auditID )
            {
                _AuditID = auditID;
            }
        }


        /// <summary>
        /// Gets a ContentAuditInfo from the cache or the database using the Primary Key.
        /// Returns null if no record is found.
        /// </summary>
        /// <param name="auditID"></param>
        public static ContentAuditInfo Get(long auditID )
        {

            try
            {
                ContentAuditInfo retVal = GetCachedByPrimaryKey(auditID);
                if (retVal == null)
                {
                    
                    retVal = (ContentAuditInfo)
                        Csla.DataPortal.Fetch<ContentAuditInfo>(new PKCriteria(auditID));
                    // AddToCache skips an object already pending, so the constructor's earlier add
                    // is not duplicated.
                    AddToCache(retVal);
                }
                // A missing record still produces an object. Disposing it removes it from both
                // caches before null is returned, so a later Get goes back to the database.
                if (retVal.ErrorMessage == "No Record Found") { retVal.Dispose(); retVal = null; }
                return retVal;
            }
            catch (Exception e)
            {
                // Every failure, including one inside the fetch, reaches the caller as a
                // DbCslaException with the original as inner exception.
                throw new DbCslaException("Error on ContentAuditInfo.Get", e);
            }

        }

        #endregion



        #region ReadReadWriteData and DataPortal Method (Fetch is the most important one for loading!)

        /// <summary>
        /// Loads a ContentAuditInfo object from a data reader.
        /// </summary>
        /// <param name="dr">The SafeDataReader currently being used.</param>
        internal ContentAuditInfo(Csla.Data.SafeDataReader dr)
        {
            // This constructor does not chain to the protected one, so the object is not cached
            // here. AddList puts such objects in the pending list.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfo.Constructor", this.GetHashCode());
            try
            {
                ReadData(dr);
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfo.Constructor", e);
                throw new DbCslaException("ContentAuditInfo.Constructor", e);
            }

        }

        /// <summary>
        /// Sets all fields of the ContentAuditInfo object from the data reader.
        /// </summary>
        /// <param name="dr"></param>
        private void ReadData(Csla.Data.SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfo.ReadData", this.GetHashCode());
            try
            {
                // Column names must match the columns the reader returns. SafeDataReader gives an
                // empty string, 0 or DateTime.MinValue for database nulls instead of throwing.
                _AuditID = dr.GetInt64("AuditID");
                
				_ContentID = dr.GetInt32("ContentID");
                
				_Number = dr.GetString("Number");
                
				_Text = dr.GetString("Text");
                
				// Checked first because SafeDataReader.GetInt32 would turn a null into 0.
				if (dr.IsDBNull("Type"))
				{
				_Type = null;

				}
				else
				{
					_Type = dr.GetInt32("Type");

				}
				
                
				if (dr.IsDBNull("FormatID"))
				{
				_FormatID = null;

				}
				else
				{
					_FormatID = dr.GetInt32("FormatID");

				}
				
                
				_Config = dr.GetString("Config");
                
				_DTS = dr.GetDateTime("DTS");
                
				_UserID = dr.GetString("UserID");
                
				_DeleteStatus = dr.GetInt32("DeleteStatus");
                
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfo.ReadData", e);
                // The message is saved before rethrowing so ErrorMessage shows why the read
                // failed.
                _ErrorMessage = e.Message;
                throw new DbCslaException("ContentAuditInfo.ReadData", e);
            }
        }

        /// <summary>
        /// Loads a ContentAuditInfo object from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The Criteria.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentAuditInfo.DataPortal_Fetch", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // The open connection is placed in LocalContext so code run during this fetch
                    // can reuse it. It is removed only when running on the client.
                    Csla.ApplicationContext.LocalContext["cn"] = cn;

                    
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getContentAudit";
                        cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            // No row is not an exception: the fields keep their defaults, and Get
                            // turns the marker message into a null result.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
					
					if (Csla.ApplicationContext.ExecutionLocation ==
                        Csla.ApplicationContext.ExecutionLocations.Client)
                        Csla.ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentAuditInfo.DataPortal_Fetch", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("ContentAuditInfo.DataPortal_Fetch", e);
            }
        }

        #endregion

        #region extension

        [Serializable]
        private class extensionBase
        {
            /// <summary>
            /// Empty hook that RefreshFields calls after copying the fields and before Changed
            /// fires.
            /// </summary>
            public virtual void Refresh(ContentAuditInfo tmp) { }
        }

        [Serializable]
        private class ContentAuditInfoExtension : extensionBase
        {
        }

        #endregion
    }
}
