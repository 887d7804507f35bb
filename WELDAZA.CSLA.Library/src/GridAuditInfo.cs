/*
 * Loads read-only grid audit rows by AuditID through the CSLA data portal, using the getGridAudit
 * stored procedure, and keeps them in a static per-type cache. Each new instance first goes into a
 * pending list. Any lookup or refresh moves pending instances into a dictionary keyed by the
 * AuditID text, where several live instances may share one key. Get returns the first cached
 * instance or fetches a new one. Refresh copies an edited GridAudit's values into every cached
 * instance with the same AuditID and raises Changed, Dispose takes an instance out of both stores,
 * and static counters track created, disposed and finalized instances.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// GridAuditInfo (read only object).<br/>
	/// This is a generated <see cref="GridAuditInfo"/> business object.
	/// </summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(GridAuditInfoConverter))]
	public class GridAuditInfo : ReadOnlyBase<GridAuditInfo>, IDisposable
	{
	  #region Property Changed
	   /// <summary>
	   /// Raised by RefreshFields after the cached values have been overwritten from an edited
	   /// GridAudit.
	   /// </summary>
	   public event GridAuditInfoEvent Changed;
	  private void OnChange()
	  {
	    if (Changed != null)
	      Changed(this);
	  }
	  #endregion

    #region Cache Management

    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Holds instances that have no key yet. Their AuditID is read only when
    /// ConvertListToDictionary moves them, so it must be loaded by then.
    /// </summary>
    private static List<GridAuditInfo> _CacheList = new List<GridAuditInfo>();
    /// <summary>
    /// Keyed by AuditID as text. Each list holds every cached instance for that ID, and lookups
    /// return the first one.
    /// </summary>
    private static Dictionary<string, List<GridAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<GridAuditInfo>>();

    /// <summary>
    /// The Contains check stops an instance from appearing twice in the pending list, for example
    /// when Get adds an object that its constructor already queued.
    /// </summary>
    protected static void AddToCache(GridAuditInfo gridAuditInfo)
    {
      if (!_CacheList.Contains(gridAuditInfo))
        _CacheList.Add(gridAuditInfo);
    }
    /// <summary>
    /// Loops because List.Remove drops only the first match.
    /// </summary>
    protected static void RemoveFromCache(GridAuditInfo gridAuditInfo)
    {
      while (_CacheList.Contains(gridAuditInfo))
        _CacheList.Remove(gridAuditInfo);
    }
    /// <summary>
    /// Drains the pending list from front to back, leaving _CacheList empty. For example, two
    /// pending instances with AuditID 42 both end up in the list under key "42".
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        GridAuditInfo tmp = _CacheList[0];
        string tmpPK = tmp.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(tmpPK))
        {
          _CacheByPrimaryKey[tmpPK] = new List<GridAuditInfo>();
        }
        _CacheByPrimaryKey[tmpPK].Add(tmp);
        _CacheList.RemoveAt(0);
      }
    }
    /// <summary>
    /// Queues every item of a loaded list so that later lookups by AuditID can find it.
    /// </summary>
    internal static void AddList(GridAuditInfoList lst)
    {
      foreach (GridAuditInfo tmp in lst)
        AddToCache(tmp);
    }
    /// <summary>
    /// Returns null when no instance with that AuditID is cached.
    /// </summary>
    protected static GridAuditInfo GetCachedByPrimaryKey(long auditID)
    {
      ConvertListToDictionary();
      string tmpPK = auditID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(tmpPK))
        return _CacheByPrimaryKey[tmpPK][0];
      else
        return null;
    }

    /// <summary>
    /// Set to "No Record Found" when the fetch reads no row, or to the exception text when reading
    /// fails. Get checks this value to discard empty results.
    /// </summary>
    private string _ErrorMessage = string.Empty;
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    #endregion

		#region HasBroken

		/// <summary>
		/// Null until the instance Get() has loaded an editable object.
		/// </summary>
		private IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules tobj = null;
        if (_Editable != null)
          tobj = _Editable.HasBrokenRules;
				return tobj;
			}
		}
		#endregion

		#region Business Properties and Methods

		//declare members
		protected GridAudit _Editable;
		/// <summary>
		/// These defaults stay in place when the fetch finds no row.
		/// </summary>
		private long _AuditID = 0;
		private int _ContentID = 0;
		private string _Data = string.Empty;
		private string _Config = string.Empty;
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty;
		private int _DeleteStatus = 0;
		private long _ContentAuditID = 0;

		//add allowGet methods for public properties
		[System.ComponentModel.DataObjectField(true, true)]
		public long AuditID
		{
			// With true as the second argument, the base class check throws instead of returning
			// false when reading is not allowed. Every getter below works the same way.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("AuditID", true); return _AuditID; }
		}
		public int ContentID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ContentID", true); return _ContentID; }
		}
		public string Data
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Data", true); return _Data; }
		}
		public string Config
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Config", true); return _Config; }
		}
		public DateTime DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("DTS", true); return _DTS; }
		}
		public string UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("UserID", true); return _UserID; }
		}
		public int DeleteStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("DeleteStatus", true); return _DeleteStatus; }
		}
		public long ContentAuditID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ContentAuditID", true); return _ContentAuditID; }
		}
    //override ToString method

    public override string ToString()
    {
      // A DeleteStatus of zero gives "Changed by <UserID> on <date> @ <time>", and any other value
      // gives "Deleted". The time uses the 24-hour clock.
      return string.Format("{0} by {1} on {2}", (DeleteStatus == 0 ? "Changed" : "Deleted"), UserID, DTS.ToString("MM/dd/yyyy @ HH:mm:ss"));
    }
		#endregion

		#region Factory Methods

    /// <summary>
    /// Returns the per-instance number, not AuditID, so two objects loaded for the same AuditID
    /// have different id values.
    /// </summary>
    protected override object GetIdValue()
    {
      return MyGridAuditInfoUnique;
    }

    /// <summary>
    /// Each read increments the shared counter, so instances get 1, 2, 3 in creation order.
    /// </summary>
    private static int GridAuditInfoUnique { get { return ++_GridAuditInfoUnique; } }
    private int _MyGridAuditInfoUnique = GridAuditInfoUnique;
    public int MyGridAuditInfoUnique { get { return _MyGridAuditInfoUnique; } }

    private bool _Disposed = false;
    /// <summary>
    /// Field initializers run for every constructor, so each instance counts as created, including
    /// those built from a data reader.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _GridAuditInfoUnique = 0;
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// Only this constructor queues the instance. The reader constructor does not chain to it, so
    /// those instances reach the cache through AddList.
    /// </summary>
    protected GridAuditInfo()
    {
      AddToCache(this);
    }
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    /// <summary>
    /// For example, 10 created and 7 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    /// <summary>
    /// Only counts collections. The static cache holds references until Dispose, so a cached
    /// instance is not finalized.
    /// </summary>
    ~GridAuditInfo() { _CountFinalized++; }

    /// <summary>
    /// Repeat calls return at once, so the disposed counter rises only once per instance.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      // Manually remove from cache so child will no longer participate in stale chain reaction
      RemoveFromCache(this);
      // AuditID finds the dictionary list that the instance was moved into. The key is deleted
      // once its list is empty, so the next Get fetches from the database again.
      if (_CacheByPrimaryKey.ContainsKey(AuditID.ToString()))
      {
        List<GridAuditInfo> tmp = _CacheByPrimaryKey[AuditID.ToString()];
        while (tmp.Contains(this))
          tmp.Remove(this);
        if (tmp.Count == 0)
          _CacheByPrimaryKey.Remove(AuditID.ToString());
      }
    }
    /// <summary>
    /// A hook whose Refresh runs after the field copy. The empty subclass leaves it doing nothing.
    /// </summary>
    [Serializable()]
    class extensionBase
    {
      public virtual void Refresh(GridAuditInfo tmp) { }
    }
    [Serializable()]
    class GridAuditInfoExtension : extensionBase
    {
    }
    private GridAuditInfoExtension _GridAuditInfoExtension = new GridAuditInfoExtension();
    /// <summary>
    /// Loads the editable GridAudit for this AuditID and keeps it, which also makes HasBrokenRules
    /// report that object's rules.
    /// </summary>
    public virtual GridAudit Get()
    {
      return _Editable = GridAudit.Get(_AuditID);
    }
    public static void Refresh(GridAudit tmp)
    {
      string tmpPK = tmp.AuditID.ToString();
      // Drains pending instances first, so instances that have no key yet are refreshed too.
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(tmpPK))
      {
        foreach (GridAuditInfo tmpItem in _CacheByPrimaryKey[tmpPK])
          tmpItem.RefreshFields(tmp);
      }
    }
		/// <summary>
		/// AuditID is not copied, because it is the key the instance is cached under.
		/// </summary>
		protected virtual void RefreshFields(GridAudit tmp)
		{
      _ContentID = tmp.ContentID;
      _Data = tmp.Data;
      _Config = tmp.Config;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _DeleteStatus = tmp.DeleteStatus;
      _ContentAuditID = tmp.ContentAuditID;
			_GridAuditInfoExtension.Refresh(this);
      OnChange();
		}

    // Called by Cache Manager when Object not found (Csla.DataPortal.Fetch<GridAuditInfo>)
		public static GridAuditInfo Get(long auditID)
		{
			try
			{
        // A cache hit skips the database entirely.
        GridAuditInfo tmp = GetCachedByPrimaryKey(auditID);
        if (tmp == null)
        {
          // The data portal builds the object through the protected constructor, which already
          // queues it. If the object is still pending, the following AddToCache adds nothing.
          tmp = DataPortal.Fetch<GridAuditInfo>(new PKCriteria(auditID));
          AddToCache(tmp);
        }
        // An object, fetched or cached, whose fetch read no row is disposed, which removes it from
        // the cache, and null is returned.
        if (tmp.ErrorMessage == "No Record Found")
        {
          tmp.Dispose();
          tmp = null;
        }
        return tmp;
			}
			catch (Exception ex)
			{
        // Any failure, including one inside the data portal fetch, reaches callers as a
        // DbCslaException.
        throw new DbCslaException("Error on GridAuditInfo.Get", ex);
			}
		}

		//constructor 
		internal GridAuditInfo(SafeDataReader dr) {
			// Failures are logged and rethrown wrapped.
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] GridAuditInfo.Constructor",this.GetHashCode());
			try
			{
				ReadData(dr);
			} catch(Exception _ex) {
				if(_MyLog.IsErrorEnabled)_MyLog.Error("GridAuditInfo.Constructor",_ex);
				throw new DbCslaException("GridAuditInfo.Constructor", _ex);
			}
		}
		#endregion

		#region Data Access

		//private function to load data
		private void ReadData(SafeDataReader dr) {
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] GridAuditInfo.ReadData",this.GetHashCode());
			try
			{
				// Columns are read by name, so the order of columns in the result does not matter.
				_AuditID = dr.GetInt64("AuditID");
				_ContentID = dr.GetInt32("ContentID");
				_Data = dr.GetString("Data");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
				_ContentAuditID = dr.GetInt64("ContentAuditID");
			}
			catch (Exception ex)
			{
        if (_MyLog.IsErrorEnabled) _MyLog.Error("GridAuditInfo.ReadData", ex);
        // Kept on the instance so the failure text can be read through ErrorMessage.
        _ErrorMessage = ex.Message;
				throw new DbCslaException("GridAuditInfo.ReadData", ex);
			}
		}

    /// <summary>
    /// Carries the AuditID to DataPortal_Fetch. It is serializable so it can travel to a remote
    /// data portal.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private long _AuditID;
      public long AuditID { get { return _AuditID; } }
      public PKCriteria(long auditID)
      {
        _AuditID = auditID;
      }
    }
		/// <summary>
		/// Called by the CSLA data portal for DataPortal.Fetch with a PKCriteria argument.
		/// </summary>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] GridAuditInfo.DataPortal_Fetch",this.GetHashCode());
			try
			{
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Exposes the open connection through the local context while the fetch runs.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cmd = cn.CreateCommand())
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "getGridAudit";
            cmd.Parameters.AddWithValue("@AuditID", criteria.AuditID);
            cmd.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
            {
              // Only the first row is read. A missing row is recorded in _ErrorMessage rather than
              // thrown.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
          // The shared connection entry is cleared only when running at the client location.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
			}
			catch (Exception ex)
			{
        if (_MyLog.IsErrorEnabled) _MyLog.Error("GridAuditInfo.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
				throw new DbCslaException("GridAuditInfo.DataPortal_Fetch", ex);
			}
		}

		#endregion
	}

}
