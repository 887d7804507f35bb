/*
 * Represents one Check row as a CSLA editable business object that ties a Revision and a Stage to
 * consistency-check text, a timestamp and a user ID, and it loads, inserts, updates and deletes
 * that row through stored procedures. Factory methods create or fetch instances through the data
 * portal. Get consults a static cache first: objects join it on construction, and it is regrouped
 * by CheckID at each lookup. Saving writes the linked Revision and Stage before this row, shares
 * one SqlConnection through ApplicationContext.LocalContext["cn"], and sends the row version so a
 * concurrent edit can be detected. Dirty, valid and broken-rule queries also walk the linked
 * objects, using a visited list or a flag so that cycles end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Core;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using Jaldalin.Base.Library;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using log4net;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Objects built through the parameterless constructor stay in the static cache until Dispose
	/// or a Save removes them, and static counters track how many instances were created, disposed
	/// and finalized.
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(CheckConverter))]
	public class Check : BusinessBase<Check>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		/// <summary>
		/// One logger is shared by all instances and named after this type.
		/// </summary>
		private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Refresh List
		/// <summary>
		/// Adds this object to the refresh list if it is dirty
		/// </summary>
		/// <param name="refreshChecks"></param>
		private void AddToRefreshList(List<Check> refreshChecks)
		{
			// An object that is not dirty has nothing to write, so it has nothing to refresh after
			// the save.
			if (IsDirty)
				refreshChecks.Add(this);
		}

		private void ClearRefreshList()
		{
			_RefreshChecks = new List<Check>();
		}
		
		/// <summary>
		/// This must run before base.Save while IsDirty still reflects unsaved changes, because a
		/// successful save marks the object old and it would not be recorded afterwards.
		/// </summary>
		private void BuildRefreshList()
		{
			ClearRefreshList();
			AddToRefreshList(_RefreshChecks);
		}

		/// <summary>
		/// Passes each recorded object to CheckInfo.Refresh, and its Revision and Stage to their
		/// refreshers when they are loaded, then empties the list so the next save starts fresh.
		/// </summary>
		private void ProcessRefreshList()
		{
			foreach(Check item in _RefreshChecks)
			{
				CheckInfo.Refresh(item);
				if(item._MyRevision != null) RevisionInfo.Refresh(item._MyRevision);
				if(item._MyStage != null) StageInfo.Refresh(item._MyStage);
			}
			ClearRefreshList();
		}
		#endregion


		#region Business Methods

		/// <summary>
		/// Holds newly constructed objects without a key. Keying waits until a lookup, so an object
		/// whose CheckID changes on insert is filed under the ID it has at that time.
		/// </summary>
		private static List<Check> _CacheList = new List<Check>();
		/// <summary>
		/// Maps CheckID text to every cached instance with that ID. Several instances can share one
		/// key, and lookups return the first of them.
		/// </summary>
		private static Dictionary<string, List<Check>> _CacheByPrimaryKey = new Dictionary<string, List<Check>>();

		protected static void AddToCache(Check check)
		{
			// The Contains guard keeps an object from being listed twice.
			if (!_CacheList.Contains(check))
				_CacheList.Add(check);
		}

		protected static void RemoveFromCache(Check check)
		{
			// The loop removes every occurrence, not just the first.
			while (_CacheList.Contains(check))
				_CacheList.Remove(check);
		}

		/// <summary>
		/// Drains _CacheList from the front into the dictionary. Example: a list holding checks
		/// with IDs 5, 7 and 5 ends empty, with key "5" holding two objects and key "7" holding
		/// one.
		/// </summary>
		private static void ConvertListToDictionary()
		{
			while (_CacheList.Count > 0)
			{
				Check chk = _CacheList[0];
				String key = chk.CheckID.ToString();
				if (!_CacheByPrimaryKey.ContainsKey(key))
				{
					_CacheByPrimaryKey[key] = new List<Check>();
				}
				_CacheByPrimaryKey[key].Add(chk);
				_CacheList.RemoveAt(0);
			}
		}

		/// <summary>
		/// Returns null when no instance is cached for the ID. Otherwise it returns the earliest
		/// instance filed under that key.
		/// </summary>
		protected static Check GetCachedByPrimaryKey(int checkID)
		{
			ConvertListToDictionary();

			String key = checkID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
				return _CacheByPrimaryKey[key][0];
			return null;
		}

		/// <summary>
		/// Objects to refresh after the current Save. The list is built and cleared inside Save.
		/// </summary>
		private List<Check> _RefreshChecks = new List<Check>();		
		/// <summary>
		/// Holds the message of the last data exception, "No Record Found" after an empty fetch, or
		/// a validation summary set by MakeCheck.
		/// </summary>
		private string _ErrorMessage = string.Empty;

		/// <summary>
		/// returns any error message from last database hit
		/// </summary>
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}

		/// <summary>
		/// The post-decrement hands out -1, -2, -3 and so on. New objects get distinct negative
		/// IDs, away from the 0 that means unset, until SQLInsert replaces them with the generated
		/// ID.
		/// </summary>
		public static int NextCheckID
		{
			get { return _nextCheckID--; }
		}

		/// <summary>
		/// The attribute marks this property as primary key and identity for data-binding tools.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int CheckID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("CheckID", true);
				return _CheckID;
			}
		}

		/// <summary>
		/// The ID is copied from the loaded Revision first, so after that Revision is inserted this
		/// returns its new ID rather than a stale one.
		/// </summary>
		public int RevisionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionID", true);
				if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID;
				return _RevisionID;
			}
		}

		/// <summary>
		/// The getter loads the Revision on first use when only its ID is known. The setter also
		/// copies the Revision's ID and calls PropertyHasChanged, which marks this object dirty and
		/// reruns the required rule.
		/// </summary>
		public Revision MyRevision
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRevision", true);
				if (_MyRevision == null && _RevisionID != 0) _MyRevision = Revision.Get(_RevisionID);
				return _MyRevision;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRevision", true);
				if (_MyRevision != value)
				{
					_MyRevision = value;
					_RevisionID = value.RevisionID;
					PropertyHasChanged();
				}
			}
		}

		/// <summary>
		/// Like RevisionID, this reads through to a loaded Stage so a newly saved Stage's ID is
		/// picked up.
		/// </summary>
		public int StageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StageID", true);
				if (_MyStage != null) _StageID = _MyStage.StageID;
				return _StageID;
			}
		}

		/// <summary>
		/// The getter loads the Stage lazily through Stage.GetJustStage when only _StageID is set.
		/// </summary>
		public Stage MyStage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyStage", true);
				if (_MyStage == null && _StageID != 0) _MyStage = Stage.GetJustStage(_StageID);
				return _MyStage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyStage", true);
				if (_MyStage != value)
				{
					_MyStage = value;
					_StageID = value.StageID;
					PropertyHasChanged();
				}
			}
		}

		/// <summary>
		/// The setter stores null as an empty string and raises a change only when the value
		/// actually differs.
		/// </summary>
		public string ConsistencyChecks
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ConsistencyChecks", true);
				return _ConsistencyChecks;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ConsistencyChecks", true);
				if (value == null) value = string.Empty;
				if (_ConsistencyChecks != value)
				{
					_ConsistencyChecks = value;
					PropertyHasChanged();
				}
			}
		}

		/// <summary>
		/// Change tracking fires only when the new timestamp differs from the stored one.
		/// </summary>
		public DateTime DTS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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

		/// <summary>
		/// Like ConsistencyChecks, null becomes an empty string before the comparison, so assigning
		/// null to an empty UserID is not a change.
		/// </summary>
		public string UserID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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

		#region Fields

		/// <summary>
		/// This counter is shared by all instances and moves down from -1.
		/// </summary>
		private static int _nextCheckID = -1;  // 0 is unsaved/undefined value
		private int _CheckID;
		private int _RevisionID;
		private Revision _MyRevision;
		private int _StageID;
		private Stage _MyStage;
		private string _ConsistencyChecks = string.Empty;
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty;
		/// <summary>
		/// The 8-byte row version read with the row. It is sent back on update so updateCheck can
		/// detect an edit by someone else, and it is replaced with the new version afterwards.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
    /// <summary>
    /// This is the re-entry guard for HasBrokenRules. It is not serialized because it only matters
    /// during a single call.
    /// </summary>
    [NonSerialized]
    private bool _CheckingBrokenRules = false;
		private static int _CheckUnique = 0;
		/// <summary>
		/// The value is taken from CheckUnique when the instance is built, so the first object gets
		/// 1 and the second gets 2. GetIdValue returns it.
		/// </summary>
		private int _MyCheckUnique = CheckUnique;
		#endregion

		#region Constructors

		/// <summary>
		/// Only this constructor adds the object to the cache. Objects built by the SafeDataReader
		/// constructor are not cached.
		/// </summary>
		protected Check()
		{
      AddToCache(this);
		}

    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    static private int _CountCreated = 0;
    static private int _CountDisposed = 0;
    static private int _CountFinalized = 0;
    private bool _Disposed = false;
    /// <summary>
    /// The field initializer runs for every constructor, so each instance increments _CountCreated
    /// exactly once.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

		/// <summary>
		/// The finalizer only counts. It does not remove the object from the cache.
		/// </summary>
		~Check()
		{
			++_CountFinalized;
		}

    /// <summary>
    /// A second call returns early, so the disposed count and the cache removal happen once.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return; // prevent duplication
      ++_CountDisposed;
      _Disposed = true;
      RemoveFromDictionaries();
    }
    /// <summary>
    /// Removes this object from the unkeyed list and from the list under its current CheckID, and
    /// drops that key once its list is empty.
    /// </summary>
    private void RemoveFromDictionaries()
    {
      RemoveFromCache(this);
      if (_CacheByPrimaryKey.ContainsKey(CheckID.ToString()))
      {
        List<Check> list = _CacheByPrimaryKey[CheckID.ToString()];
        while (list.Contains(this)) list.Remove(this);
        if (list.Count == 0) _CacheByPrimaryKey.Remove(CheckID.ToString());
      }
    }

		#endregion
		#region Factory Methods

		/// <summary>
		/// Any failure inside the data portal's create is wrapped in DbCslaException.
		/// </summary>
		public static Check New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Check");

			try
			{
				return DataPortal.Create<Check>();
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Check.New", e);
			}
		}

		/// <summary>
		/// Assigning through the setters records both IDs and reruns the required rules for both
		/// links. A null Revision or Stage cannot be passed because the setters read its ID.
		/// </summary>
		public static Check New(Revision myRevision, Stage myStage)
		{
			Check result = Check.New();
			result.MyRevision = myRevision;
			result.MyStage = myStage;
			return result;
		}
		
		/// <summary>
		/// DTS and UserID overwrite the defaults that DataPortal_Create set.
		/// </summary>
		public static Check New(Revision myRevision, Stage myStage, string consistencyChecks, DateTime dts, string userID)
		{
			Check result = Check.New(myRevision, myStage);
			result.ConsistencyChecks = consistencyChecks;
			result.DTS = dts;
			result.UserID = userID;
			return result;
		}
		
		/// <summary>
		/// Saves immediately when IsSavable. Otherwise it returns the unsaved object, with
		/// ErrorMessage set to "Failed Validation:" followed by one line per broken rule: a new
		/// line, a tab, "Failure: " and the rule's name. No exception signals the failure, so
		/// callers check ErrorMessage or IsNew.
		/// </summary>
		public static Check MakeCheck(Revision myRevision, Stage myStage, string consistencyChecks, DateTime dts, string userID)
		{
            Check result = Check.New(myRevision, myStage, consistencyChecks, dts, userID);
            if (result.IsSavable)
                result = result.Save();
            else
            {
                BrokenRulesCollection badthings = result.ValidationRules.GetBrokenRules();
                result._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule thing in badthings)
                {
                    result._ErrorMessage += "\r\n\tFailure: " + thing.RuleName;
                }
            }
            return result;
		}

        /// <summary>
        /// DTS and UserID keep the defaults assigned in DataPortal_Create.
        /// </summary>
        public static Check New(Revision myRevision, Stage myStage, string consistencyChecks)
        {
            Check result = Check.New(myRevision, myStage);
            result.ConsistencyChecks = consistencyChecks;
            return result;
        }

        /// <summary>
        /// Works the same as the longer MakeCheck, but the default DTS and UserID are used.
        /// </summary>
        public static Check MakeCheck(Revision myRevision, Stage myStage, string consistencyChecks)
        {
            Check result = Check.New(myRevision, myStage, consistencyChecks);
            if (result.IsSavable)
                result = result.Save();
            else
            {
                BrokenRulesCollection badthings = result.ValidationRules.GetBrokenRules();
                result._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule thing in badthings)
                {
                    result._ErrorMessage += "\r\n\tFailure: " + thing.RuleName;
                }
            }
            return result;
        }



		/// <summary>
		/// A cached instance is returned without a database call. Otherwise the row is fetched and
		/// the result is added to the cache.
		/// </summary>
		public static Check Get(int checkID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Check");
			try
			{
				Check result = GetCachedByPrimaryKey(checkID);

				if (result == null)
				{
					result = DataPortal.Fetch<Check>(new PKCriteria(checkID));
					AddToCache(result);
				}
				// DataPortal_Fetch leaves this message on an empty object when getCheck returns no
				// row. Disposing takes that object back out of the cache, and null is returned.
				if (result.ErrorMessage == ("No Record Found"))
				{
					result.Dispose();
					result = null;
				}
				return result;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Check.Get", e);
			}
		}

		/// <summary>
		/// Reads the next row of a reader the caller owns and returns null when no rows remain. The
		/// reader is not closed, and the object is not cached.
		/// </summary>
		public static Check Get(SafeDataReader dr)
		{
			if (dr.Read())
				return new Check(dr);
			else
				return null;
		}

		internal Check(SafeDataReader dr)
		{
			ReadData(dr);
		}

		/// <summary>
		/// Deletes by ID through the data portal without loading the object and without touching
		/// the cache.
		/// </summary>
		public static void Delete(int checkID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Check");

			try
			{
				DataPortal.Delete(new PKCriteria(checkID));
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Check.Delete", e);
			}
		}
		#endregion

		#region Save

    /// <summary>
    /// The steps run in this order. The refresh list is built while IsDirty is still true.
    /// base.Save then writes through the data portal and may return a different instance. This
    /// instance therefore leaves the cache and the returned one joins it before the refresh runs.
    /// </summary>
    public override Check Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Check");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Check");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Check");

			try
			{
				BuildRefreshList();
				Check result = base.Save();
				RemoveFromDictionaries();
				AddToCache(result);
				ProcessRefreshList();
				return result;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on CSLA Save", e);
			}
		}

		#endregion
		#region DataPortal methods

		#region Criteria

		/// <summary>
		/// Serializable so it can cross the data portal to DataPortal_Fetch and DataPortal_Delete.
		/// </summary>
		[Serializable]
		protected class PKCriteria
		{
			private int _CheckID;
			public int CheckID
			{
				get { return _CheckID; }
			}
			public PKCriteria(int checkID)
			{
				_CheckID = checkID;
			}
		}

		#endregion

		#region Create

		/// <summary>
		/// RunLocal keeps creation on the calling side with no database call. CheckRules evaluates
		/// the rules at once, so the missing Revision and Stage show as broken until they are set.
		/// </summary>
		[RunLocal]
		private void DataPortal_Create()
		{
			_CheckID = NextCheckID;
			_DTS = _CheckExtension.DefaultDTS;
			_UserID = _CheckExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}

		#endregion

		#region Fetch
		/// <summary>
		/// MarkOld flags the object as existing and clean, so a later Save updates it rather than
		/// inserting it. LastChanged is copied into the preallocated 8-byte buffer.
		/// </summary>
		private void ReadData(SafeDataReader dr)
		{
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.ReadData", GetHashCode());

			try
			{
				_CheckID = dr.GetInt32("CheckID");
				_RevisionID = dr.GetInt32("RevisionID");
				_StageID = dr.GetInt32("StageID");
				_ConsistencyChecks = dr.GetString("ConsistencyChecks");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.ReadData", e);

        _ErrorMessage = e.Message;
        throw new DbCslaException("Check.ReadData", e);
      }
		}

    /// <summary>
    /// The connection is published in LocalContext for code that runs during the fetch, and it is
    /// removed afterwards only when running on the client.
    /// </summary>
    private void DataPortal_Fetch(PKCriteria criteria)
		{
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.DataPortal_Fetch", GetHashCode());

			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getCheck";
						cm.Parameters.AddWithValue("@CheckID", criteria.CheckID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							// An empty result is not treated as an error here. The sentinel
							// message lets Get turn it into null.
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
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.DataPortal_Fetch", e);

        _ErrorMessage = e.Message;
        throw new DbCslaException("Check.DataPortal_Fetch", e);
      }
    }
		#endregion

		#region Insert, Update and Delete

      /// <summary>
      /// Opens the connection that SQLInsert, and anything it saves, picks up from LocalContext.
      /// </summary>
      [Transactional(TransactionalTypes.TransactionScope)]
      protected override void DataPortal_Insert()
      {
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
        catch (Exception e)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.DataPortal_Insert", e);
          _ErrorMessage = e.Message;
          throw new DbCslaException("Check.DataPortal_Insert", e);
        }
        finally
        {
          if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.DataPortal_Insert", GetHashCode());
        }
      }

      /// <summary>
      /// Expects LocalContext["cn"] to hold an open connection that the caller has set.
      /// </summary>
      [Transactional(TransactionalTypes.TransactionScope)]
      internal void SQLInsert()
      {
          // IsDirty includes the linked Revision and Stage, so this returns early only when
          // nothing in the graph changed.
          if (!this.IsDirty) return;

          try
          {
            // The linked objects are written first, so RevisionID and StageID, which read through
            // to them, carry their saved IDs into addCheck.
            if (this._MyRevision != null) this._MyRevision.Update();

            if (this._MyStage != null) this._MyStage.Update();

            SqlConnection connection = (SqlConnection)ApplicationContext.LocalContext["cn"];
            using (SqlCommand cm = connection.CreateCommand())
            {
              cm.CommandType = CommandType.StoredProcedure;
              cm.CommandText = "addCheck";
              cm.Parameters.AddWithValue("@RevisionID", this.RevisionID);
              cm.Parameters.AddWithValue("@StageID", this.StageID);
              cm.Parameters.AddWithValue("@ConsistencyChecks", _ConsistencyChecks);

              // SQL Server datetime accepts years 1753 to 9999. A value outside that range, such
              // as an unset DateTime in year 1, is left off rather than failing the call.
              if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
                cm.Parameters.AddWithValue("@DTS", _DTS);

              cm.Parameters.AddWithValue("@UserID", _UserID);
              SqlParameter outParameterCheckID = new SqlParameter("@newCheckID", SqlDbType.Int);
              outParameterCheckID.Direction = ParameterDirection.Output;
              cm.Parameters.Add(outParameterCheckID);
              SqlParameter outParameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
              outParameterLastChanged.Direction = ParameterDirection.Output;
              cm.Parameters.Add(outParameterLastChanged);
              cm.ExecuteNonQuery();
              // The temporary negative ID is replaced by the generated one, and the returned row
              // version is kept for later updates.
              _CheckID = (int)cm.Parameters["@newCheckID"].Value;
              _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
            }
            MarkOld();
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.SQLInsert", GetHashCode());
          }
          catch (Exception e)
          {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.SQLInsert", e);
            _ErrorMessage = e.Message;
            throw new DbCslaException("Check.SQLInsert", e);
          }
      }

      /// <summary>
      /// Inserts a row through a connection the caller supplies, without using any Check object. It
      /// returns the new row version and passes the generated ID back through checkID. Unlike
      /// SQLInsert, it does not save the Revision or Stage, so both must already carry their IDs.
      /// </summary>
      [Transactional(TransactionalTypes.TransactionScope)]
      public static byte[] Add(SqlConnection cn, ref int checkID, Revision myRevision, Stage myStage, string consistencyChecks, DateTime dts, string userID)
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.Add", 0);

        try
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "addCheck";
            cm.Parameters.AddWithValue("@RevisionID", myRevision.RevisionID);
            cm.Parameters.AddWithValue("@StageID", myStage.StageID);
            cm.Parameters.AddWithValue("@ConsistencyChecks", consistencyChecks);
            if (dts.Year >= 1753 && dts.Year <= 9999)
              cm.Parameters.AddWithValue("@DTS", dts);
            cm.Parameters.AddWithValue("@UserID", userID);
            SqlParameter outParameterCheckID = new SqlParameter("@newCheckID", SqlDbType.Int);
            outParameterCheckID.Direction = ParameterDirection.Output;
            cm.Parameters.Add(outParameterCheckID);
            SqlParameter outParameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            outParameterLastChanged.Direction = ParameterDirection.Output;
            cm.Parameters.Add(outParameterLastChanged);
            cm.ExecuteNonQuery();
            checkID = (int)cm.Parameters["@newCheckID"].Value;
            return (byte[])cm.Parameters["@newLastChanged"].Value;
          }
        }
        catch (Exception e)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.Add", e);

          throw new DbCslaException("Check.Add", e);
        }
      }

    /// <summary>
    /// A concurrency failure, recognized by a message ending in "has been edited by another user.",
    /// is swallowed and left in ErrorMessage. Any other exception is rethrown, so callers read
    /// ErrorMessage to learn that an update did not apply.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return;
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.DataPortal_Update", GetHashCode());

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
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.DataPortal_Update", e);

				_ErrorMessage = e.Message;
				if (!e.Message.EndsWith("has been edited by another user."))
					throw e;
			}
		}

    /// <summary>
    /// Uses the connection set in LocalContext by DataPortal_Update or by an enclosing save.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
		{
			if (!IsDirty) return;

      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.SQLUpdate", GetHashCode());

			try
			{
				if (this._MyRevision != null) this._MyRevision.Update();

				if (this._MyStage != null) this._MyStage.Update();

				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// The earlier IsDirty check can pass when only a linked object changed.
				// base.IsDirty decides whether this row itself needs updateCheck.
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateCheck";
						cm.Parameters.AddWithValue("@CheckID", _CheckID);
						cm.Parameters.AddWithValue("@RevisionID", this.RevisionID);
						cm.Parameters.AddWithValue("@StageID", this.StageID);
						cm.Parameters.AddWithValue("@ConsistencyChecks", _ConsistencyChecks);

						if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
							cm.Parameters.AddWithValue("@DTS", _DTS);

						cm.Parameters.AddWithValue("@UserID", _UserID);
						// The old row version goes in for the concurrency test, and the new one
						// comes back as an output parameter.
						cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
						SqlParameter outParameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
						outParameterLastChanged.Direction = ParameterDirection.Output;
						cm.Parameters.Add(outParameterLastChanged);
						cm.ExecuteNonQuery();
						_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					}
				}
				// MarkOld runs even when only linked objects were saved, which clears this
				// object's own dirty state.
				MarkOld();
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.SQLUpdate", e);

				_ErrorMessage = e.Message;
				if (!e.Message.EndsWith("has been edited by another user."))
					throw e;
			}
		}

		/// <summary>
		/// Saves this row through the static Add or Update, chosen by IsNew, on the connection in
		/// LocalContext. The linked objects are not saved here. Add passes the objects themselves,
		/// while Update passes the stored IDs.
		/// </summary>
		internal void Update()
		{
			if (!IsDirty) return;

			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsNew)
					_LastChanged = Add(cn, ref _CheckID, _MyRevision, _MyStage, _ConsistencyChecks, _DTS, _UserID);
				else
					_LastChanged = Update(cn, ref _CheckID, _RevisionID, _StageID, _ConsistencyChecks, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
		}

		/// <summary>
		/// checkID is passed by ref but left unchanged. Only the new row version is returned.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int checkID, int revisionID, int stageID, string consistencyChecks, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateCheck";
					cm.Parameters.AddWithValue("@CheckID", checkID);
					cm.Parameters.AddWithValue("@RevisionID", revisionID);
					cm.Parameters.AddWithValue("@StageID", stageID);
					cm.Parameters.AddWithValue("@ConsistencyChecks", consistencyChecks);
					if (dts.Year >= 1753 && dts.Year <= 9999)
						cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);
					SqlParameter outParameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					outParameterLastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(outParameterLastChanged);
					cm.ExecuteNonQuery();
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.Update", e);

				throw new DbCslaException("Check.Update", e);
			}
		}

		/// <summary>
		/// Deletes by the object's current CheckID through the same path as the static Delete.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_CheckID));
		}

    /// <summary>
    /// Opens its own connection instead of the shared one in LocalContext. Failures are recorded in
    /// ErrorMessage and rethrown.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
		{
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.DataPortal_Delete", GetHashCode());

			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteCheck";
						cm.Parameters.AddWithValue("@CheckID", criteria.CheckID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.DataPortal_Delete", e);

				_ErrorMessage = e.Message;
				throw new DbCslaException("Check.DataPortal_Delete", e);
			}
		}

		/// <summary>
		/// Deletes through the caller's connection, so it joins whatever transaction that
		/// connection is in. The cache is left alone.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int checkID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.Remove", 0);

			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteCheck";
					cm.Parameters.AddWithValue("@CheckID", checkID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.Remove", e);
				throw new DbCslaException("Check.Remove", e);
			}
		}

		/// <summary>
		/// ExistsCommand runs on the data portal and reports true when existsCheck returns a count
		/// above zero. The cache is not consulted.
		/// </summary>
		public static bool Exists(int checkID)
		{
			try
			{
				ExistsCommand cmd = DataPortal.Execute<ExistsCommand>(new ExistsCommand(checkID));
				return cmd.Exists;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Check.Exists", ex);
			}
		}

		/// <summary>
		/// The command carries only the ID out and the flag back, so it stays small across the data
		/// portal.
		/// </summary>
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			private int _CheckID;
			private bool _exists;

			public bool Exists
			{
				get { return _exists; }
			}

			public ExistsCommand(int checkID)
			{
				_CheckID = checkID;
			}

			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Check.DataPortal_Execute", GetHashCode());

				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = CommandType.StoredProcedure;
							cm.CommandText = "existsCheck";
							cm.Parameters.AddWithValue("@CheckID", _CheckID);
							// The stored procedure's scalar is cast straight to int, so it must
							// return an integer.
							int count = (int)cm.ExecuteScalar();
							_exists = (count > 0);
						}
					}
				}
				catch (Exception e)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Check.DataPortal_Execute", e);
					throw new DbCslaException("Check.DataPortal_Execute", e);
				}
			}
		}
		#endregion
		#endregion

    #region extension

    /// <summary>
    /// This class provides the default extension implementation.
    /// </summary>
    [Serializable]
    private class extensionBase
    {
      /// <summary>
      /// These supply the initial DTS and UserID that DataPortal_Create assigns to each new object.
      /// </summary>
      public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
      public virtual string DefaultUserID { get { return ObvolorSettings.UserID; } }
      /// <summary>
      /// Add any delegates to the provided AuthorizationRules,
      /// which are unique to this object.
      /// </summary>
      public virtual void AddAuthorizationRules(AuthorizationRules rules)
      {
      }
      /// <summary>
      /// This hook and the next two are empty, so no extra rules are added.
      /// </summary>
      public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules)
      {
      }
      public virtual void AddValidationRules(ValidationRules rules)
      {
      }
      public virtual void AddInstanceValidationRules(ValidationRules rules)
      {
      }
    }

    /// <summary>
    /// Overrides nothing, so extensionBase's defaults and empty hooks apply.
    /// </summary>
    [Serializable]
    private class CheckExtension : extensionBase
    {
    }

    /// <summary>
    /// Each instance holds its own extension object, which the rule and default methods call into.
    /// </summary>
    private CheckExtension _CheckExtension = new CheckExtension();
    #endregion

    #region Validation and Authorization Rules
      /// <summary>
      /// Registers the required-link rules, the length caps and UserID's required rule, then any
      /// rules the extension adds.
      /// </summary>
      protected override void AddBusinessRules()
      {
        ValidationRules.AddRule<Check>(MyRevisionRequired, "MyRevision");
        ValidationRules.AddRule<Check>(MyStageRequired, "MyStage");
        // The text is capped at 1073741823 characters.
        ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ConsistencyChecks", 1073741823));
        ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
        ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
        _CheckExtension.AddValidationRules(ValidationRules);
      }

      /// <summary>
      /// Passes when either the ID or the object is set, so a fetched Check holding only
      /// _RevisionID counts as linked without loading the Revision.
      /// </summary>
      private static bool MyRevisionRequired(Check target, RuleArgs e)
      {
        if (target._RevisionID == 0 && target._MyRevision == null)
        {
          e.Description = "Required";
          return false;
        }
        return true;
      }

      /// <summary>
      /// Uses the same test as MyRevisionRequired, applied to the Stage ID and object.
      /// </summary>
      private static bool MyStageRequired(Check target, RuleArgs e)
      {
        if (target._StageID == 0 && target._MyStage == null)
        {
          e.Description = "Required";
          return false;
        }
        return true;
      }

      protected override void AddInstanceBusinessRules()
      {
        _CheckExtension.AddInstanceValidationRules(ValidationRules);
      }

      protected override void AddAuthorizationRules()
      {
        _CheckExtension.AddAuthorizationRules(AuthorizationRules);
      }

      protected override void AddInstanceAuthorizationRules()
      {
        _CheckExtension.AddInstanceAuthorizationRules(AuthorizationRules);
      }

      /// <summary>
      /// Each of these returns true, so the authorization checks in the factory methods and in Save
      /// pass for every caller.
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
      public static bool CanEditObject()
      {
        return true;
      }

      /// <summary>
      /// Exposes CSLA's EditLevel, the number of BeginEdit snapshots currently open.
      /// </summary>
      public int CurrentEditLevel
      {
        get { return EditLevel; }
      }
    /// <summary>
    /// Each read increments the shared counter. It is read once per instance by the _MyCheckUnique
    /// initializer.
    /// </summary>
    protected static int CheckUnique { get { return ++_CheckUnique; } }
    public int MyCheckUnique { get { return _MyCheckUnique; } }
    #endregion

    #region IDirtyLogic Members
    /// <summary>
    /// Reports the object dirty when its own fields changed or when the linked Revision or Stage is
    /// dirty.
    /// </summary>
    public override bool IsDirty
    {
      get
      {
        if (base.IsDirty)
          return true;

        return IsDirtyList(new List<object>());
      }
    }

    /// <summary>
    /// The list carries the objects already visited, so a Revision or Stage that links back here
    /// stops the recursion, because a revisited object answers with its own flag only. Example: a
    /// clean Check whose Stage links back to it visits the Check, then the Stage, then meets the
    /// Check again and gets false.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      if (base.IsDirty || list.Contains(this))
        return base.IsDirty;
      else
      {
        list.Add(this);
        if (base.IsDirty)
          return true;

        if (this._MyRevision != null && this._MyRevision.IsDirtyList(list))
          return true;

        if (this._MyStage != null && this._MyStage.IsDirtyList(list))
          return true;

        return false;
      }
    }
    #endregion

    #region IValidLogic Members
    public override bool IsValid
    {
      get
      {
        return IsValidList(new List<object>());
      }
    }

    /// <summary>
    /// A new object that has not been edited counts as valid even with broken rules, so a freshly
    /// created link does not fail its parent. The visited list ends cycles as in IsDirtyList.
    /// </summary>
    public bool IsValidList(List<object> list)
    {
      if (list.Contains(this))
        return (this.IsNew && !this.IsDirty) || base.IsValid;
      else
      {
        list.Add(this);
        if (!(this.IsNew && !this.IsDirty) && !base.IsValid)
          return false;

        if (this._MyRevision != null && !this._MyRevision.IsValidList(list))
          return false;

        if (this._MyStage != null && !this._MyStage.IsValidList(list))
          return false;

        return true;
      }
    }
    #endregion


    #region IVEHasBrokenRules...to make sure brokenRule access doesn't circle
    /// <summary>
    /// Get unique Object identifier for _BrokenRules Dictionary
    /// </summary>
    /// <returns>unique Object identifier for _BrokenRules</returns>
    protected override object GetIdValue() { return MyCheckUnique; }
    /// <summary>
    /// Returns this object when its own rules are broken and it is dirty or already saved.
    /// Otherwise it searches the Revision, then the Stage, and returns the first that reports
    /// broken rules. The flag makes a re-entrant call return null, and finally clears it even when
    /// a linked object throws.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules)
          return null;

        if ((this.IsDirty || !this.IsNew)
          && this.BrokenRulesCollection.Count > 0)
          return this;
        else
        {
          try
          {
            _CheckingBrokenRules = true;  // prevent circularity
            IVEHasBrokenRules result = null;

            if (this._MyRevision != null && (result = _MyRevision.HasBrokenRules) != null) return result;
            if (this._MyStage != null && (result = _MyStage.HasBrokenRules) != null) return result;

            return result;
          }
          finally
          {
            _CheckingBrokenRules = false;
          }
        }
      }
    }

    /// <summary>
    /// Returns this object's own collection when it is the one at fault, the collection of the
    /// linked object found by HasBrokenRules, or null when nothing in the graph has broken rules.
    /// </summary>
    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules target = this.HasBrokenRules;

        if (this.Equals(target))
          return this.BrokenRulesCollection;
        else
          return target == null ? null : target.BrokenRules;
      }
    }
    #endregion
	}

}
