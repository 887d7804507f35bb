/*
 * Loads, creates, saves and deletes one revision row of an item as a CSLA editable root object,
 * using stored procedures on the connection supplied by Database. Factories check permission and
 * then go through the data portal, which picks the DataPortal_Fetch overload by criteria type;
 * each fetch reads three result sets: the revision row, its checks and its versions. Instances
 * built by the protected constructor go into a static list, which is moved into a dictionary keyed
 * by RevisionID the first time Get consults it. Save records dirty objects before the base save,
 * re-caches the returned object, then refreshes the matching info objects. Insert and update pass
 * one SqlConnection to child collections through ApplicationContext.LocalContext["cn"], so that
 * entry must be set before SQLInsert, SQLUpdate or Update runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Revision (editable root object).<br/>
	/// This is a generated <see cref="Revision"/> business object.
	/// </summary>
    [Serializable]
	[System.ComponentModel.TypeConverter(typeof(RevisionConverter))]
	public class Revision : BusinessBase<Revision>, IDisposable, IVEHasBrokenRules
	{
		#region Business Methods
		
		/// <summary>
		/// Created on first read of MyConfig and kept for the life of this object; it is not
		/// serialized separately because it is an ordinary field holding a reference back to this
		/// Revision.
		/// </summary>
		private RevisionConfig _MyConfig = null;
		public RevisionConfig MyConfig
		{
			get
			{
				// Lazy creation, so a Revision that never touches MyConfig never allocates a
				// RevisionConfig.
				if(_MyConfig == null)
					_MyConfig = new RevisionConfig(this);
				return _MyConfig;
			}
		}
		
		/// <summary>
		/// Looks up a revision by its item and revision number, not by RevisionID, and does not
		/// consult or add to the primary-key cache. It returns null when the stored procedure
		/// yields no row, and wraps any failure, including the data portal's own, in a
		/// DbCslaException.
		/// </summary>
		public static Revision GetByItemIDAndRevisionNumber(int itemID, string revisionNumber)
		{
			// CanGetObject returns true unconditionally below, so this guard never throws as
			// written; it is the hook where read permission would be enforced.
			if (!CanGetObject()) throw new System.Security.SecurityException("User not authorized to view a Revision");
			try
			{
				Revision retVal = DataPortal.Fetch<Revision>(new ItemRevisionNumberCriteria(itemID, revisionNumber));
                // DataPortal_Fetch reports "no row" by setting this exact text rather than
                // throwing, so the factory compares the string, disposes the empty object to take
                // it out of the cache, and hands back null.
                if (retVal.ErrorMessage == "No Record Found")
                {
                    retVal.Dispose();
                    retVal = null;
                }
				return retVal;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.GetByItemIDAndRevisionNumber", ex);
			}
		}
		
		/// <summary>
		/// Chosen by the data portal because the criteria argument is an
		/// ItemRevisionNumberCriteria; fills this instance from
		/// getRevisionByItemIDandRevisionNumber.
		/// </summary>
		private void DataPortal_Fetch(ItemRevisionNumberCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Published so code that runs during ReadData or the child Get calls can reach
					// the same open connection.
					ApplicationContext.LocalContext["cn"] = cn;
					using(var cmd = cn.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "getRevisionByItemIDandRevisionNumber";                    
						
						cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cmd.Parameters.AddWithValue("@RevisionNumber", criteria.RevisionNumber);
                        cmd.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
						{
							// An empty first result set leaves every field at its initializer
							// value and only sets the sentinel message; the using blocks still
							// close the reader and connection on return.
							if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
								return;
                            }
				
							// Result sets must arrive in this order: revision row, then checks,
							// then versions. NextResult moves the reader to the next set, so a
							// change to the stored procedure's output order would feed the wrong
							// rows to each reader.
							ReadData(dr);
							dr.NextResult();
							_RevisionChecks = RevisionChecks.Get(dr);
							dr.NextResult();
							_RevisionVersions = RevisionVersions.Get(dr);
						}
					}
					// On the client the entry is removed so the connection is not left reachable
					// after the using block disposes it; elsewhere it is left for the data portal
					// context to discard.
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Fetch", ex);
				// The message is kept on the object before the wrapped exception is thrown, so a
				// caller holding this instance can still read ErrorMessage.
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.DataPortal_Fetch", ex);
			}
		}
		
		/// <summary>
		/// Same flow as GetByItemIDAndRevisionNumber, with UnitID added to the criteria so the
		/// UnitItemRevisionNumberCriteria overload of DataPortal_Fetch runs; a missing row also
		/// yields null.
		/// </summary>
		public static Revision GetByItemIDAndRevisionNumberAndUnitID(int itemID, string revisionNumber, int unitID)
		{
			if (!CanGetObject()) throw new System.Security.SecurityException("User not authorized to view a Revision");
			try
			{
				Revision retVal = DataPortal.Fetch<Revision>(new UnitItemRevisionNumberCriteria(itemID, revisionNumber, unitID));
                if (retVal.ErrorMessage == "No Record Found")
                {
                    retVal.Dispose();
                    retVal = null;
                }
				return retVal;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.GetByItemIDAndRevisionNumber", ex);
			}
		}
		
		private void DataPortal_Fetch(UnitItemRevisionNumberCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using(var cmd = cn.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "getRevisionByItemIDandRevisionNumberAndUnitID";                    
						
						cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cmd.Parameters.AddWithValue("@RevisionNumber", criteria.RevisionNumber);
						cmd.Parameters.AddWithValue("@UnitID", criteria.UnitID);
						using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
						{
							if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
								return;
                            }
				
							ReadData(dr);
							dr.NextResult();
							_RevisionChecks = RevisionChecks.Get(dr);
							dr.NextResult();
							_RevisionVersions = RevisionVersions.Get(dr);
						}
					}
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.DataPortal_Fetch", ex);
			}
		}
		
		/// <summary>
		/// Adding revisions in this method so the refresh list for revision show all added revisions
		/// </summary>
        private void AddToRefreshList(List<Revision> refreshRevisions, List<RevisionCheck> refreshRevisionChecks, List<RevisionVersion> refreshRevisionVersions)
        {
			// Only dirty entries are recorded: this object when its own or a child's data changed,
			// and each dirty check or version. A collection is walked only when it exists and
			// reports itself dirty, so an unloaded collection adds nothing.
			if(IsDirty)
					refreshRevisions.Add(this);
			if(_RevisionChecks != null && _RevisionChecks.IsDirty)
			{
				foreach(RevisionCheck rc in _RevisionChecks)
				{
					if(rc.IsDirty)
							refreshRevisionChecks.Add(rc);
				}
			}
			if(_RevisionVersions != null && _RevisionVersions.IsDirty)
			{
				foreach(RevisionVersion rv in _RevisionVersions)
				{
					if(rv.IsDirty)
							refreshRevisionVersions.Add(rv);
				}
			}
        }

        private void ClearRefreshList()
        {
			// Fresh lists are assigned rather than the old ones cleared, so any list already
			// handed out is left unchanged.
			_RefreshRevisions = new List<Revision>();
			_RefreshRevisionChecks = new List<RevisionCheck>();
			_RefreshRevisionVersions = new List<RevisionVersion>();
        }
        
        /// <summary>
        /// Must run before base.Save, because a successful insert or update calls MarkOld and the
        /// objects would no longer report themselves dirty afterwards.
        /// </summary>
        private void BuildRefreshList()
        {
			ClearRefreshList();
        	AddToRefreshList(_RefreshRevisions, _RefreshRevisionChecks, _RefreshRevisionVersions);
        }
        
        /// <summary>
        /// Passes each recorded revision, check and version to the matching info type's Refresh,
        /// then empties the lists so a later save starts from nothing.
        /// </summary>
        private void ProcessRefreshList()
        {
        	foreach(Revision r in _RefreshRevisions)
        	{
        		RevisionInfo.Refresh(r);
        	}
			foreach(RevisionCheck rc in _RefreshRevisionChecks)
        	{
        		CheckInfo.Refresh(rc);
        	}
        	foreach(RevisionVersion rv in _RefreshRevisionVersions)
        	{
        		VersionInfo.Refresh(rv);
        	}
        	ClearRefreshList();
        }
        
        /// <summary>
        /// Per-instance snapshot of what Save changed; filled by BuildRefreshList and emptied by
        /// ProcessRefreshList.
        /// </summary>
        private List<Revision> _RefreshRevisions = new List<Revision>();
        private List<RevisionCheck> _RefreshRevisionChecks = new List<RevisionCheck>();
        private List<RevisionVersion> _RefreshRevisionVersions = new List<RevisionVersion>();
        
        
        /// <summary>
        /// Holds instances not yet keyed by RevisionID; the protected constructor and Get add to
        /// it, and ConvertListToDictionary drains it.
        /// </summary>
        private static List<Revision> _CacheList = new List<Revision>();
        /// <summary>
        /// Maps RevisionID as a decimal string to every cached instance with that ID; more than one
        /// instance can share a key, and lookups return the first.
        /// </summary>
        private static Dictionary<string, List<Revision>> _CacheByPrimaryKey = new Dictionary<string, List<Revision>>();
        
        /// <summary>
        /// Contains uses the object's Equals, so an instance already in the list is not added
        /// twice.
        /// </summary>
        protected static void AddToCache(Revision revision)
        {
            if (!_CacheList.Contains(revision))
                _CacheList.Add(revision);
        }
        
        /// <summary>
        /// Loops because List.Remove deletes only the first match; after it the instance is absent
        /// from the list.
        /// </summary>
        protected static void RemoveFromCache(Revision revision)
        {
            while (_CacheList.Contains(revision))
                _CacheList.Remove(revision);
        }
        
        /// <summary>
        /// Moves every pending instance into the dictionary under its RevisionID as read now. For
        /// example, a list holding two objects with RevisionID 42 ends empty, with key "42" mapped
        /// to both in their original order.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Revision revision = _CacheList[0];
                string revKey = revision.RevisionID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(revKey))
                {
                    _CacheByPrimaryKey[revKey] = new List<Revision>();
                }
                _CacheByPrimaryKey[revKey].Add(revision);
                _CacheList.RemoveAt(0);
            }
        }
        
        /// <summary>
        /// The pending list is flushed first so instances created or fetched since the last lookup
        /// can be found. Returns null when the ID has no entry; for 42 it returns the first object
        /// under "42".
        /// </summary>
        protected static Revision GetCachedByPrimaryKey(int revisionID)
        {
            ConvertListToDictionary();
            string pkey = revisionID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(pkey)) return  _CacheByPrimaryKey[pkey][0];
            return null;
        }
              
		#endregion
		
		#region Factory Methods

        /// <summary>
        /// Returns the error if any
        /// </summary>
        public string ErrorMessage { get { return _ErrorMessage; } }
        /// <summary>
        /// Empty until a fetch finds no row, a data-access step fails, or MakeRevision records
        /// broken rules.
        /// </summary>
        private string _ErrorMessage = string.Empty;

        private static int _nextRevisionID = -1;
        
		/// <summary>
		/// Hands out temporary negative IDs for new objects: the first call returns -1 and leaves
		/// -2 for the next. SQLInsert later replaces the value with the database ID.
		/// </summary>
		public static int NextRevisionID { get { return _nextRevisionID--;} }
		
		private static int _RevisionUnique = 0;
		/// <summary>
		/// Pre-increments, so the first instance gets 1, the next 2, and so on; the counter is
		/// static and shared by all Revision objects.
		/// </summary>
		protected static int RevisionUnique { get { return ++_RevisionUnique; } }
		
		private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        /// <summary>
        /// Assigned once by the field initializer, so every constructor path, including the reader
        /// constructor, gets a distinct number.
        /// </summary>
        private int _MyRevisionUnique = RevisionUnique;
        public int MyRevisionUnique { get { return _MyRevisionUnique; } }

        private bool _Disposed = false;
        /// <summary>
        /// Reading IncrementCountCreated here bumps the static created count for every instance,
        /// whichever constructor runs.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated { get { return ++_CountCreated; } }

        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Instances created minus those disposed: 10 created and 7 disposed gives 3 still alive or
        /// never disposed.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
	
		/// <summary>
		/// One static logger for the class, named after the declaring type found by reflection.
		/// </summary>
		private static readonly log4net.ILog _MyLog = 
			log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Registers every object built through this constructor, including those the data portal
		/// creates and fetches, in the pending cache list.
		/// </summary>
		protected Revision()
		{
			AddToCache(this);
		}
		
		/// <summary>
		/// Counts only finalization; it does not call Dispose or remove the instance from the
		/// caches.
		/// </summary>
		~Revision()
		{
			++_CountFinalized;
		}
		
		/// <summary>
		/// A second call returns at once, so the disposed count rises once per instance.
		/// </summary>
		public void Dispose()
		{
			if (_Disposed) return;
			
			++_CountDisposed;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		
		/// <summary>
		/// Removes this instance from the pending list and from the dictionary entry for its
		/// current RevisionID; the key is dropped when its list becomes empty so lookups for that
		/// ID fall back to the database.
		/// </summary>
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			
			List<Revision> parentList;
			if (_CacheByPrimaryKey.ContainsKey(RevisionID.ToString()))
			{
				parentList = _CacheByPrimaryKey[RevisionID.ToString()];
				while (parentList.Contains(this)) parentList.Remove(this);
				if (parentList.Count == 0) _CacheByPrimaryKey.Remove(RevisionID.ToString());
			}
		}
		
		/// <summary>
		/// Factory method. Creates a new <see cref="Revision"/> object, marks it as new,
		/// and returns it as a return value.
		/// </summary>
		/// <returns>A reference to the created <see cref="Revision"/> object.</returns>
		public static Revision New()
		{
			// Creates a blank object through the data portal, which runs DataPortal_Create locally
			// to assign a temporary ID and defaults.
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Revision");
			try 
			{
				return DataPortal.Create<Revision>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.New", ex);
			}
		}
		
		/// <summary>
		/// Factory method for a new child Revision.
		/// This method simply sets the FK, the Add(parent) method sets the field
		/// and adds the child to the parent
		/// </summary>
		public static Revision New(int itemID)
		{
			// Starts from New() and only sets ItemID; the object is not saved here.
			Revision objectToReturn = Revision.New();
			objectToReturn.ItemID = itemID;
			return objectToReturn;
		}
		
		/// <summary>
		/// Factory method. Creates a new <see cref="Revision"/> object, marks it as new,
		/// and returns it as a return value.
		/// </summary>
		/// <returns>A reference to the created <see cref="Revision"/> object.</returns>
		public static Revision New(int itemID, int typeID, string revisionNumber, DateTime? revisionDate, string notes, string config, DateTime dts, string userID)
		{
			// Fills every writable property, each through its setter, so authorization and
			// PropertyHasChanged run and the rules are re-evaluated per value.
			Revision revision = Revision.New();
			
			revision.ItemID = itemID;
			revision.TypeID = typeID;
			revision.RevisionNumber = revisionNumber;
			revision.RevisionDate = revisionDate;
			revision.Notes = notes;
			revision.Config = config;
			revision.DTS = dts;
			revision.UserID = userID;

			return revision;	
		}
		
		/// <summary>
		/// Creates and immediately saves when the object is savable, returning the saved instance;
		/// otherwise returns the unsaved object with ErrorMessage listing the broken rule names.
		/// </summary>
		public static Revision MakeRevision(int itemID, int typeID, string revisionNumber, DateTime? revisionDate, string notes, string config, DateTime dts, string userID)
		{			
			Revision newRevision = Revision.New(itemID, typeID, revisionNumber, revisionDate, notes, config, dts, userID);
			
			// IsSavable in CSLA requires the object to be valid and dirty; because this class
			// overrides IsValid and IsDirty, children take part in that check.
			if(newRevision.IsSavable)
				newRevision = newRevision.Save();
					
			else
			{
				// Builds a message such as "Failed Validation:" followed by one "\r\n\tFailure: "
				// line per broken rule, e.g. one line when UserID is empty and only the
				// StringRequired rule fails.
				BrokenRulesCollection BRC = newRevision.ValidationRules.GetBrokenRules();
                newRevision._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule BR in BRC)
				{
                    newRevision._ErrorMessage += "\r\n\tFailure: " + BR.RuleName;
				}
			}
			return newRevision;
		}

		/// <summary>
		/// Factory method. Creates a new <see cref="Revision"/> object, marks it as new,
		/// and returns it as a return value.
		/// </summary>
		/// <returns>A reference to the created <see cref="Revision"/> object.</returns>
		public static Revision New(int itemID, string revisionNumber, DateTime? revisionDate, string notes, string config)
		{
			Revision revision = Revision.New();
			
			revision.ItemID = itemID;
			revision.RevisionNumber = revisionNumber;
			revision.RevisionDate = revisionDate;
			revision.Notes = notes;
			revision.Config = config;
			
			return revision;	
		}
		
		/// <summary>
		/// Same as the longer MakeRevision but leaves TypeID, DTS and UserID at the defaults
		/// DataPortal_Create took from the extension object.
		/// </summary>
		public static Revision MakeRevision(int itemID, string revisionNumber, DateTime? revisionDate, string notes, string config)
		{	
			
			Revision newRevision = Revision.New(itemID, revisionNumber, revisionDate, notes, config);
			
			if(newRevision.IsSavable)
				newRevision = newRevision.Save();
					
			else
			{
				BrokenRulesCollection BRC = newRevision.ValidationRules.GetBrokenRules();
                newRevision._ErrorMessage = "Failed Validation:";
				foreach(BrokenRule BR in BRC)
				{
                    newRevision._ErrorMessage += "\r\n\tFailure: " + BR.RuleName;
				}
			}
			return newRevision;
		}

		
		/// <summary>
		/// Factory method. Loads a <see cref="Revision"/> object, based on given parameters.
		/// </summary>
		/// <param name="revisionID">The RevisionID parameter of the Revision to fetch.</param>
		/// <returns>A reference to the fetched <see cref="Revision"/> object.</returns>
		public static Revision Get(int revisionID)
		{
			// Checks the in-memory cache first, so repeated calls for the same ID return the same
			// instance until it is disposed or replaced by Save.
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Revision");
			try
			{
				// Flushes pending instances into the dictionary and returns the first one whose
				// RevisionID matches.
				Revision retVal = GetCachedByPrimaryKey(revisionID);
				if (retVal == null)
				{
					retVal = DataPortal.Fetch<Revision>(new PKCriteria(revisionID));
					// The protected constructor already queued the fetched object, so this call is
					// a no-op when the same instance comes back; the Contains check prevents a
					// duplicate.
					AddToCache(retVal);
				}
                // Reached for both cached and fetched objects; a "not found" result is disposed,
                // which also takes it out of the cache, and null is returned.
                if (retVal.ErrorMessage == "No Record Found")
                {
                    retVal.Dispose();
                    retVal = null;
                }
				return retVal;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.Get", ex);
			}
		}
		
		/// <summary>
		/// Factory method. Loads a <see cref="Revision"/> object from the given datareader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		/// <returns>A reference to the fetched <see cref="Revision"/> object.</returns>
		public static Revision Get(SafeDataReader dr)
		{
            // Advances the caller's reader by one row; returns null when no row remains, otherwise
            // builds a Revision from the current row.
            if (dr.Read())
			    return new Revision(dr);
            return null;
		}
		
		/// <summary>
		/// Factory method. Loads a <see cref="Revision"/> object from the given SafeDataReader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		internal Revision(SafeDataReader dr)
		{
			// Unlike the protected constructor this does not call AddToCache, so rows read this
			// way stay out of the Get cache; field initializers still assign MyRevisionUnique and
			// bump CountCreated.
			ReadData(dr);
		}
		
		#endregion
		
		#region Factory Methods - Delete

		/// <summary>
		/// Factory method. Deletes a <see cref="Revision"/> object, based on given parameters.
		/// </summary>
		/// <param name="revisionID">The RevisionID of the Revision to delete.</param>
        public static void Delete(int revisionID)
		{
      		// Deletes by ID without loading the object; the data portal routes the PKCriteria to
      		// DataPortal_Delete.
      		if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Revision");
            try
			{
				DataPortal.Delete(new PKCriteria(revisionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.Delete", ex);
			}
		}

		#endregion
		
		#region Save Overrides
		
		/// <summary>
		/// Overriden Save to make sure the property changes get reflected in their combolists
		/// </summary>
		/// <returns></returns>
		public override Revision Save()
		{
			// The branches are checked in order: deleted objects need delete rights, new ones add
			// rights, and everything else edit rights; all four Can… methods return true, so none
			// of these throw as written.
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Revision");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Revision");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Revision");

            try
			{
			    // Snapshot taken before saving because the save marks objects clean.
			    BuildRefreshList();
				// base.Save can return a different instance than this one, which is why the cache
				// is updated with r rather than with this.
				Revision r = base.Save();
				// Drops this instance from both caches before r is queued, so Get returns the
				// saved object and not the pre-save copy.
				RemoveFromDictionaries();
                AddToCache(r);
				// Refresh runs only after the save succeeded; on an exception the lists stay
				// filled until the next BuildRefreshList clears them.
				ProcessRefreshList();
				return r;
			}
            catch (Exception ex)
			{
				throw new DbCslaException("Error on CSLA Save", ex);
			}
		}
		
		#endregion
		
		#region  Data Access

		/// <summary>
		/// Loads default values for the <see cref="Revision"/> object properties.
		/// </summary>       
		[RunLocal]
		private void DataPortal_Create()
		{
			// RunLocal keeps this on the calling side. The ID is a temporary negative number, e.g.
			// -1 for the first new Revision, until SQLInsert writes the database ID.
			_RevisionID = NextRevisionID;
			_TypeID = _RevisionExtension.DefaultTypeID;
			_DTS = _RevisionExtension.DefaultDTS;
			_UserID = _RevisionExtension.DefaultUserID;
            // Rules are checked now so a fresh object already reports broken rules, such as an
            // empty UserID when the default yields none, before any property is edited.
            ValidationRules.CheckRules();
        }
		
		/// <summary>
		/// Loads a <see cref="Revision"/> object from the given data reader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.ReadData", GetHashCode());
			try
			{
				// Column names must match the stored procedures' result sets; any missing column
				// or type mismatch is logged, kept in ErrorMessage and rethrown wrapped.
				_RevisionID = dr.GetInt32("RevisionID");
				_ItemID = dr.GetInt32("ItemID");
				_TypeID = dr.GetInt32("TypeID");
				_RevisionNumber = dr.GetString("RevisionNumber");
				// A database NULL leaves _RevisionDate at its current value, which is null for a
				// freshly constructed object.
				if (!dr.IsDBNull(dr.GetOrdinal("RevisionDate")))
					_RevisionDate = dr.GetDateTime("RevisionDate");
				_Notes = dr.GetString("Notes");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies eight bytes of the row-version column into the existing eight-byte
				// buffer; SQLUpdate sends it back for the concurrency check.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_RevisionCheckCount = dr.GetInt32("CheckCount");
				_RevisionVersionCount = dr.GetInt32("VersionCount");
				// Marks the object as existing and clean, so a later Save runs an update rather
				// than an insert.
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.ReadData", ex);
			}
		}
		
		/// <summary>
		/// Primary-key fetch used by Get; calls getRevision and reads the same three result sets as
		/// the other fetches.
		/// </summary>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using(var cmd = cn.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "getRevision";                    
						
						cmd.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
						cmd.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
						{
							if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
								return;
                            }
				
							ReadData(dr);
							dr.NextResult();
							_RevisionChecks = RevisionChecks.Get(dr);
							dr.NextResult();
							_RevisionVersions = RevisionVersions.Get(dr);
						}
					}
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.DataPortal_Fetch", ex);
			}
		}
		
		/// <summary>
		/// Inserts a new <see cref="Revision"/> object in the database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
            // Opens the connection, publishes it for SQLInsert and the child collections, and logs
            // in finally whether or not the insert succeeded.
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLInsert();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Revision.DataPortal_Insert", GetHashCode());
			}
		}
		
		/// <summary>
		/// Insert all the values for the <see cref="Revision"/> into the database
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			// Returns without any database call when neither this object nor its children changed.
			if (!this.IsDirty)
			{
				return;
			}
			
			try
			{
				// Requires the caller to have stored an open connection under "cn"; a missing
				// entry leaves cnn null and the next line fails.
				SqlConnection cnn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using(var cmd = cnn.CreateCommand())
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "addRevision";
					cmd.Parameters.AddWithValue("@ItemID", _ItemID);
					cmd.Parameters.AddWithValue("@TypeID", _TypeID);
					cmd.Parameters.AddWithValue("@RevisionNumber", _RevisionNumber);
					// SQL Server datetime accepts only years 1753 through 9999, so out-of-range or
					// null dates are left out of the call. For example, _DTS at its default new
					// DateTime() has year 1 and is not sent.
					if (_RevisionDate.HasValue && _RevisionDate.Value.Year >= 1753 && _RevisionDate.Value.Year <= 9999)
						cmd.Parameters.AddWithValue("@RevisionDate", _RevisionDate);
					cmd.Parameters.AddWithValue("@Notes", _Notes);
					cmd.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
						cmd.Parameters.AddWithValue("@DTS", _DTS);
					cmd.Parameters.AddWithValue("@UserID", _UserID);
					SqlParameter param;
					// Output parameters receive the identity value and the new row version
					// generated by addRevision.
					param = new SqlParameter("@newRevisionID", SqlDbType.Int);
					param.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(param);
					param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(param);
					
					cmd.ExecuteNonQuery();
					// Replaces the temporary negative ID, e.g. -3 becomes the value the database
					// assigned.
					_RevisionID = (int)cmd.Parameters["@newRevisionID"].Value;
					_LastChanged = (byte[])cmd.Parameters["@newLastChanged"].Value;
				}
				
				// The object is marked old before the child collections are saved, and they
				// receive this object after _RevisionID holds the database value.
				MarkOld();
				
				if(_RevisionChecks != null)
					_RevisionChecks.Update(this);
				if(_RevisionVersions != null)
					_RevisionVersions.Update(this);
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Revision.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.SQLInsert", ex);
			}
		}

		/// <summary>
		/// Insert all the values for the <see cref="Revision"/> into the database
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int revisionID, int itemID, int typeID, string revisionNumber, DateTime? revisionDate, string notes, string config, DateTime dts, string userID )
		{
			// Static insert for callers that already hold a connection; the new ID comes back
			// through the ref parameter and the new row version as the return value. The instance
			// cache is not touched.
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.Add", 0);
			try
			{
				using(var cmd = cn.CreateCommand())
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "addRevision";
					cmd.Parameters.AddWithValue("@ItemID", itemID);
					cmd.Parameters.AddWithValue("@TypeID", typeID);
					cmd.Parameters.AddWithValue("@RevisionNumber", revisionNumber);
					if (revisionDate.HasValue && revisionDate.Value.Year >= 1753 && revisionDate.Value.Year <= 9999)
						cmd.Parameters.AddWithValue("@RevisionDate", revisionDate);
					cmd.Parameters.AddWithValue("@Notes", notes);
					cmd.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cmd.Parameters.AddWithValue("@DTS", dts);
					cmd.Parameters.AddWithValue("@UserID", userID);
					SqlParameter param;
					param = new SqlParameter("@newRevisionID", SqlDbType.Int);
					param.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(param);
					param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(param);
					
					cmd.ExecuteNonQuery();
					revisionID = (int)cmd.Parameters["@newRevisionID"].Value;
					return (byte[])cmd.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.Add", ex);
				throw new DbCslaException("Revision.Add", ex);
			}
		}
		
		/// <summary>
		/// Updates in the database all changes made to the <see cref="Revision"/> object.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			// Nothing is sent for a clean object, including its children.
			if (!this.IsDirty) return; 

			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.DataPortal_Update", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLUpdate();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				// A failure whose message ends with "has been edited by another user." is not
				// rethrown; the message stays in ErrorMessage for the caller to inspect after Save
				// returns.
				if (!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}

		/// <summary>
		/// Update all the values for the <see cref="Revision"/> into the database
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			// this.IsDirty includes children, so this runs when only a check or version changed.
			if (!this.IsDirty)
			{
				return;
			}
			
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.SQLUpdate", GetHashCode());
			try
			{
				SqlConnection cnn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// base.IsDirty covers only this object's own fields, so updateRevision is skipped
				// when just the children changed, while the children are still saved below.
				if (base.IsDirty)
				{
					using(var cmd = cnn.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "updateRevision";
						cmd.Parameters.AddWithValue("@RevisionID", _RevisionID);
						cmd.Parameters.AddWithValue("@ItemID", _ItemID);
						cmd.Parameters.AddWithValue("@TypeID", _TypeID);
						cmd.Parameters.AddWithValue("@RevisionNumber", _RevisionNumber);
						if (_RevisionDate.HasValue && _RevisionDate.Value.Year >= 1753 && _RevisionDate.Value.Year <= 9999)
							cmd.Parameters.AddWithValue("@RevisionDate", _RevisionDate);
						cmd.Parameters.AddWithValue("@Notes", _Notes);
						cmd.Parameters.AddWithValue("@Config", _Config);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
							cmd.Parameters.AddWithValue("@DTS", _DTS);
						cmd.Parameters.AddWithValue("@UserID", _UserID);
						// The row version read at fetch or last save goes with the update so the
						// stored procedure can detect a concurrent change to the row.
						cmd.Parameters.AddWithValue("@LastChanged", _LastChanged);
						SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
						param.Direction = ParameterDirection.Output;
						cmd.Parameters.Add(param);
						
						cmd.ExecuteNonQuery();
						// Keeps the new row version so the next update compares against the
						// current value.
						_LastChanged = (byte[])cmd.Parameters["@newLastChanged"].Value;
					}
				}
				MarkOld();
				
				if(_RevisionChecks != null)
					_RevisionChecks.Update(this);
				if(_RevisionVersions != null)
					_RevisionVersions.Update(this);
			}
			catch(Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.SQLUpdate", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}

		/// <summary>
		/// Saves through the connection already in LocalContext without opening one, choosing the
		/// static Add for new objects and the static Update for existing ones, then saves the child
		/// collections.
		/// </summary>
		internal void Update()
		{
			if (!this.IsDirty)
				return;
			
			if(base.IsDirty)
			{
				SqlConnection cnn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// Add writes the new database ID into _RevisionID through its ref parameter; both
				// branches store the returned row version.
				if(base.IsNew)
					_LastChanged = Add(cnn, ref _RevisionID, _ItemID, _TypeID, _RevisionNumber, _RevisionDate, _Notes, _Config, _DTS, _UserID);
				else
					_LastChanged = Update(cnn, ref _RevisionID, _ItemID, _TypeID, _RevisionNumber, _RevisionDate, _Notes, _Config, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
			
			if(_RevisionChecks != null)
				_RevisionChecks.Update(this);
			if(_RevisionVersions != null)
				_RevisionVersions.Update(this);
		}

		/// <summary>
		/// Update all the values for the <see cref="Revision"/> into the database
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int revisionID, int itemID, int typeID, string revisionNumber, DateTime? revisionDate, string notes, string config, DateTime dts, string userID, ref byte[] lastChanged )
		{
			// Static counterpart of SQLUpdate for an existing row; returns the new row version and
			// leaves revisionID unchanged.
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.Update", 0);
			try
			{
				using(var cmd = cn.CreateCommand())
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "updateRevision";
					cmd.Parameters.AddWithValue("@RevisionID", revisionID);
					cmd.Parameters.AddWithValue("@ItemID", itemID);
					cmd.Parameters.AddWithValue("@TypeID", typeID);
					cmd.Parameters.AddWithValue("@RevisionNumber", revisionNumber);
					if (revisionDate.HasValue && revisionDate.Value.Year >= 1753 && revisionDate.Value.Year <= 9999)
						cmd.Parameters.AddWithValue("@RevisionDate", revisionDate);
					cmd.Parameters.AddWithValue("@Notes", notes);
					cmd.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cmd.Parameters.AddWithValue("@DTS", dts);
					cmd.Parameters.AddWithValue("@UserID", userID);
					cmd.Parameters.AddWithValue("@LastChanged", lastChanged);
					SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(param);
					
					cmd.ExecuteNonQuery();
					return (byte[])cmd.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.Update", ex);
				throw new DbCslaException("Revision.Update", ex);
			}
		}

		/// <summary>
		/// Self deletes the <see cref="Revision"/> object from database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			// Deletes by this object's current RevisionID through the same path as the static
			// Delete.
			DataPortal_Delete(new PKCriteria(_RevisionID));
		}
		
		/// <summary>
		/// Deletes the <see cref="Revision"/> object from database based on a criteria.
		/// </summary>
		/// <param name="criteria">The Revision id.</param>
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{	
			// Deletes the row by ID with deleteRevision; it does not remove any instance from the
			// caches.
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using(var cmd = cn.CreateCommand())
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "deleteRevision";
						
						cmd.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
						
						cmd.ExecuteNonQuery();
					}
				}
			}
            catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Revision.DataPortal_Delete", ex);
			}
		}

		/// <summary>
		/// Self deletes the <see cref="Revision"/> object from database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int revisionID)
		{	
			// Static delete on a connection the caller owns and keeps open; no instance or cache
			// is touched.
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Revision.Remove", 0);
			try
			{
				using(var cmd = cn.CreateCommand())
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "deleteRevision";
					cmd.Parameters.AddWithValue("@RevisionID", revisionID);
					cmd.ExecuteNonQuery();
				}
			}
            catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("Revision.Remove", ex);
				throw new DbCslaException("Revision.Remove", ex);
			}
		}

		#endregion
		
		#region Exists Command
		
		/// <summary>
		/// Checks if the <see cref="Revision"/> object exists in the database.
		/// </summary>
		/// <param name="revisionID">The revisionID.</param>
		/// <returns>A value indicating if the object exists in the database.</returns>
		public static bool Exists(int revisionID)
		{
			// Runs a command object through the data portal; unlike Get it does no permission
			// check and does not look at the cache.
			try
			{
				ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(revisionID));
				return result.Exists;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Revision.Exists", ex);
			}
		}
		
		/// <summary>
		/// Serializable so the data portal can carry it across to where DataPortal_Execute runs and
		/// back with Exists set.
		/// </summary>
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			#region Business Methods
			
			private int _RevisionID;
			private bool _exists = false;
			
			public bool Exists
			{
				get { return _exists; }
			}

			#endregion
			
			#region Factory Methods
			
			public ExistsCommand(int revisionID)
			{
				_RevisionID = revisionID;
			}
			
			#endregion
			
			#region Data Access
			
			/// <summary>
			/// Check if the object exists in the database
			/// </summary>
			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Revision.DataPortal_Execute", GetHashCode());
				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using(var cmd = cn.CreateCommand())
						{						
							cmd.CommandType = CommandType.StoredProcedure;
							cmd.CommandText = "existsRevision";
							
							cmd.Parameters.AddWithValue("@RevisionID", _RevisionID);
                            // existsRevision must return an integer scalar; any count above zero
                            // means the row exists, zero means it does not.
                            int rev = (int)cmd.ExecuteScalar();
							_exists = (rev > 0);
						}
					}
				}
				catch (Exception ex)
				{
					if (_MyLog.IsErrorEnabled)
						_MyLog.Error("Revision.DataPortal_Execute", ex);
					throw new DbCslaException("Revision.DataPortal_Execute", ex);
				}
			}
			
			#endregion
		}
		
		#endregion
		
		#region Extensiblity
		
		/// <summary>
		/// Supplies the defaults used by DataPortal_Create and empty rule hooks; RevisionExtension
		/// derives from it without overriding anything, so these are the values in effect.
		/// </summary>
		[Serializable()]
		private class extensionBase
		{
			public virtual int DefaultTypeID { get { return 1; } }
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			/// <summary>
			/// The default user comes from a shared settings property at the moment a new object is
			/// created.
			/// </summary>
			public virtual string DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
			{
			}
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
			{
			}
			public virtual void AddValidationRules(ValidationRules rules)
			{
			}
			public virtual void AddInstanceValidationRules(ValidationRules rules)
			{
			}
		}
		
		[Serializable()]
		private class RevisionExtension : extensionBase
		{
		}
		
		/// <summary>
		/// One extension object per Revision, consulted when rules are registered and when defaults
		/// are assigned.
		/// </summary>
		private RevisionExtension _RevisionExtension = new RevisionExtension();

		#endregion
		
		#region Private Properties
		
		/// <summary>
		/// Identity for CSLA uses this per-instance number, not RevisionID, so it stays the same
		/// when SQLInsert replaces the temporary ID.
		/// </summary>
		protected override object GetIdValue()
        {
              return MyRevisionUnique;
        }
		
		#endregion
		
		#region Properties
        
		private int _RevisionID;
		private int _ItemID;
		private int _TypeID;
		private DateTime? _RevisionDate;
		private string _RevisionNumber = string.Empty;
		private string _Notes = string.Empty;
		private string _Config = string.Empty;
		/// <summary>
		/// Defaults to year 1, outside SQL Server datetime range, so an unset DTS is not sent on
		/// insert or update.
		/// </summary>
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty;
		/// <summary>
		/// Eight bytes to receive the row-version value; ReadData copies into this same array.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		/// <summary>
		/// Child counts come from CheckCount and VersionCount in the row; the collection getters
		/// use them to decide whether to load, and -1 marks a count that must be recomputed.
		/// </summary>
		private int _RevisionCheckCount = 0;
		private RevisionChecks _RevisionChecks = null;
		private int _RevisionVersionCount = 0;
		private RevisionVersions _RevisionVersions = null;

		/// <summary>
		/// Marks RevisionID as primary key and identity for data-binding designers; the property
		/// has no setter because the database assigns the value.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int RevisionID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// The true argument makes CanReadProperty throw when the current user may not read
				// the property, rather than returning false.
				CanReadProperty("RevisionID", true);
				return _RevisionID;
			}
		}

		public int ItemID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				return _ItemID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ItemID", true);
				// Assigning the same value does nothing, so the object is not marked dirty and
				// rules are not re-run; PropertyHasChanged otherwise does both and raises the
				// change notification.
				if (_ItemID != value)
				{
					_ItemID = value;
					PropertyHasChanged();
				}
			}
		}

		public int TypeID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TypeID", true);
				return _TypeID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("TypeID", true);
				if (_TypeID != value)
				{
					_TypeID = value;
					PropertyHasChanged();
				}
			}
		}

		public string RevisionNumber
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionNumber", true);
				return _RevisionNumber;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("RevisionNumber", true);
				// Null is stored as an empty string, so later comparisons, max-length rules and
				// the SQL parameter never see null.
				if (value == null) value = string.Empty;
				if (_RevisionNumber != value)
				{
					_RevisionNumber = value;
					PropertyHasChanged();
				}
			}
		}

		public DateTime? RevisionDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionDate", true);
				return _RevisionDate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("RevisionDate", true);
				// Nullable comparison treats two nulls as equal, so setting null on a null date
				// leaves the object clean.
				if (_RevisionDate != value)
				{
					_RevisionDate = value;
					PropertyHasChanged();
				}
			}
		}

		public string Notes
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Notes", true);
				return _Notes;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Notes", true);
				if (value == null) value = string.Empty;
				if (_Notes != value)
				{
					_Notes = value;
					PropertyHasChanged();
				}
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Config", true);
				if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DTS", true);
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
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
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserID", true);
				if (value == null) value = string.Empty;
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		#endregion
		
		#region Broken Rules

       /// <summary>
       /// Returns the first object in this graph with broken rules: this one when it has broken
       /// rules and is dirty or already saved, otherwise the first child collection reporting one,
       /// otherwise null.
       /// </summary>
       public WELDAZA.CSLA.Library.IVEHasBrokenRules HasBrokenRules
       {
            get
            {
                // Guards against endless recursion when a child's check reaches back to this
                // object; during the check this object answers null.
                if (_CheckingBrokenRules)
                    return null;

                // A new, untouched object with broken rules is not reported, so blank forms do not
                // show errors before the user edits them.
                if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0)
                    return this;

                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules HBR = null;
                    if (_RevisionChecks != null && (HBR = _RevisionChecks.HasBrokenRules) != null)
                        return HBR;
                    if (_RevisionVersions != null && (HBR = _RevisionVersions.HasBrokenRules) != null)
                        return HBR;
                    return HBR;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        /// <summary>
        /// Not serialized, so a copy always starts with the guard off.
        /// </summary>
        [NonSerialized]
		private bool _CheckingBrokenRules = false;

		/// <summary>
		/// Gets the broken rules if any for this object
		/// </summary>
		public BrokenRulesCollection BrokenRules
		{
			// Equals here uses GetIdValue, so only this very instance matches, and its own rule
			// collection is returned; otherwise the child's collection or null.
			get 
			{ 
                IVEHasBrokenRules HBR = HasBrokenRules;
                if (Equals(HBR))
                    return BrokenRulesCollection;
                return HBR == null ? null : HBR.BrokenRules;
            }
		}
		
		/// <summary>
		/// Add the validation rules.
		/// </summary>
		protected override void AddBusinessRules()
		{
			// Each string rule checks the current field value whenever the named property changes
			// or CheckRules runs; RevisionNumber may be at most 50 characters and UserID at most
			// 100 and non-empty.
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("RevisionNumber", 50));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Notes", 1073741823));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			// Extension rules are added after the built-in ones; the base extension adds none.
			_RevisionExtension.AddValidationRules(ValidationRules);
		}
		
		protected override void AddInstanceBusinessRules()
		{
			_RevisionExtension.AddInstanceValidationRules(ValidationRules);
		}

        /// <summary>
        /// Get the CheckCount 
        /// </summary>
        public int RevisionCheckCount
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RevisionCheckCount", true);
                return _RevisionCheckCount;
            }
        }

        [System.ComponentModel.TypeConverter(typeof(RevisionChecksConverter))]
        public RevisionChecks RevisionChecks
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RevisionChecks", true);
                // Loads from the database when the count was reset to -1, or when the row says
                // children exist but none are loaded. For example, CheckCount 3 with no collection
                // loads by RevisionID; CheckCount 0 with none loaded skips the query and creates
                // an empty collection.
                if (_RevisionCheckCount < 0 || (_RevisionCheckCount > 0 && _RevisionChecks == null))
                    _RevisionChecks = RevisionChecks.GetByRevisionID(RevisionID);
                // After a reset the count is rebuilt from what was loaded, 0 when the load
                // returned null.
                if (_RevisionCheckCount < 0)
                    _RevisionCheckCount = _RevisionChecks == null ? 0 : _RevisionChecks.Count;
                if (_RevisionChecks == null)
                    _RevisionChecks = RevisionChecks.New();
                return _RevisionChecks; 
            }
        }
        /// <summary>
        /// Forces the next read of RevisionChecks to reload from the database and recount.
        /// </summary>
        public void Reset_RevisionChecks() { _RevisionCheckCount = -1; }



        /// <summary>
        /// Get the VersionCount 
        /// </summary>
        public int RevisionVersionCount
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RevisionVersionCount", true);
                return _RevisionVersionCount;
            }
        }

        [System.ComponentModel.TypeConverter(typeof(RevisionVersionsConverter))]
        public RevisionVersions RevisionVersions
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RevisionVersions", true);
                // Same lazy rules as RevisionChecks: reload on -1, load when the count is positive
                // and nothing is loaded, otherwise an empty new collection.
                if (_RevisionVersionCount < 0 || (_RevisionVersionCount > 0 && _RevisionVersions == null))
                    _RevisionVersions = RevisionVersions.GetByRevisionID(RevisionID);
                if (_RevisionVersionCount < 0)
                    _RevisionVersionCount = _RevisionVersions == null ? 0 : _RevisionVersions.Count;
                if (_RevisionVersions == null)
                    _RevisionVersions = RevisionVersions.New();
                return _RevisionVersions; 
            }
        }
        /// <summary>
        /// Forces the next read of RevisionVersions to reload and recount.
        /// </summary>
        public void Reset_RevisionVersions() { _RevisionVersionCount = -1; }

		
		/// <summary>
		/// Includes the child collections, so a change only to a check or version still makes Save
		/// run.
		/// </summary>
		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				
				return IsDirtyList(new List<object>());
			}
		}
		
		/// <summary>
		/// The list records objects already visited so cycles between parent and children end; an
		/// object seen a second time answers only for its own fields.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty)
				return true;
			
			if (list.Contains(this))
				return base.IsDirty;
			
			list.Add(this);
			
			// Collections are checked only when loaded, so unloaded children never count as dirty.
			if (_RevisionChecks != null && _RevisionChecks.IsDirtyList(list))
				return true;
			if (_RevisionVersions != null && _RevisionVersions.IsDirtyList(list))
				return true;
		
			return (base.IsDirty);
		}

		public override bool IsValid
		{
			get
			{
				// Need to override the IsValid so children are determined valid as well
				return IsValidList(new List<object>());
			}
		}
		
		/// <summary>
		/// Valid when this object is valid, or is new and untouched, and every loaded child
		/// collection is valid; objects already visited answer only for themselves.
		/// </summary>
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				return ((IsNew && !IsDirty) || (base.IsValid));
			
			list.Add(this);
			
			// A new, clean object passes even with broken rules, matching the rule in
			// HasBrokenRules that hides errors before the first edit.
			if ((IsNew && !IsDirty || base.IsValid))
				if (_RevisionChecks == null || _RevisionChecks.IsValidList(list))
					if (_RevisionVersions == null || _RevisionVersions.IsValidList(list))
						return true;
		
			return false;
		}

		#endregion

		#region Security
		
		/// <summary>
		/// Authorization rules come only from the extension object, which adds none, so no property
		/// is restricted here.
		/// </summary>
		protected override void AddAuthorizationRules()
		{
			_RevisionExtension.AddAuthorizationRules(AuthorizationRules);
		}
		
		protected override void AddInstanceAuthorizationRules()
		{
			_RevisionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		
		/// <summary>
		/// These static checks return true unconditionally, so every factory and Save guard passes.
		/// </summary>
		public static bool CanAddObject()
		{
			return true;
		}
		
		public static bool CanGetObject()
		{
			return true;
		}
		
		public static bool CanDeleteObject()
		{
			return true;
		}
		
		/// <summary>
		/// Uses the stored child counts without loading the collections; deletion is allowed only
		/// when the counts add up to exactly zero, e.g. 0 checks and 0 versions gives true, 2
		/// checks gives false.
		/// </summary>
		public bool CanDelete
		{
            get 
            {
            	int count = 0;
                count += _RevisionCheckCount;
                count += _RevisionVersionCount;
                if (count == 0) return true;
                return false;
            }
		}
		
		public static bool CanEditObject()
		{
			return true;
		}

		/// <summary>
		/// Exposes CSLA's protected undo depth, which rises with each BeginEdit and falls with each
		/// apply or cancel.
		/// </summary>
		public int CurrentEditLevel
		{
			get { return EditLevel; }
		}
		#endregion
        #region Data Access Helper Methods
        /// <summary>
        /// Serializable so the data portal can carry it; its type selects the matching
        /// DataPortal_Fetch overload.
        /// </summary>
        [Serializable()]
        protected class ItemRevisionNumberCriteria
        {
            private int _ItemID;
            public int ItemID {get { return _ItemID;}}
            private string _RevisionNumber;
            public string RevisionNumber {get { return _RevisionNumber;}}

            public ItemRevisionNumberCriteria(int itemID, string revisionNumber)
            {
                _ItemID = itemID;
                _RevisionNumber = revisionNumber;
            }
        }
        [Serializable()]
        protected class UnitItemRevisionNumberCriteria
        {
            private int _ItemID;
            public int ItemID {get { return _ItemID;}}
            private string _RevisionNumber;
            public string RevisionNumber {get { return _RevisionNumber;}}

            private int _UnitID;
            public int UnitID { get { return _UnitID; } }

            public UnitItemRevisionNumberCriteria(int itemID, string revisionNumber, int unitID)
            {
                _ItemID = itemID;
                _RevisionNumber = revisionNumber;
                _UnitID = unitID;
            }
        }
		/// <summary>
		/// Carries only the RevisionID; used by Get, Delete and DataPortal_DeleteSelf, and its type
		/// routes to DataPortal_Fetch or DataPortal_Delete.
		/// </summary>
		[Serializable()]
		protected class PKCriteria
		{
			private int _RevisionID;
			public int RevisionID {get { return _RevisionID;}}
			public PKCriteria(int revisionID)
			{
				_RevisionID = revisionID;
			}
		}
        #endregion
    }
}
