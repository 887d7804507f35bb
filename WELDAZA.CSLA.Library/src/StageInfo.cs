/*
 * Read-only, cached view of one stage row, loaded through the CSLA data portal from the getStage
 * or getJustStage stored procedures. New instances first go into a flat static list. Lookups and
 * refreshes call ConvertListToDictionary, which moves them into a dictionary keyed by StageID text
 * that may hold several instances per key. Static Get and GetJustStage answer from that cache when
 * they can, otherwise they fetch, and they turn a missing row into null by disposing the instance.
 * Refresh pushes edits from a Stage into every cached instance with the same ID and raises
 * Changed, while the check and version child lists load lazily based on counts read with the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;

using Csla;
using Csla.Data;
using Csla.Validation;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// StageInfo (read only object).<br/>
  /// </summary>
  /// <remarks>
  /// </remarks>
  [Serializable()]
  [TypeConverter(typeof(StageInfoConverter))]
  public class StageInfo : ReadOnlyBase<StageInfo>, IDisposable
  {
    #region Events

    /// <summary>
    /// Backing delegate for Changed; it is updated only through the compare-exchange loops below.
    /// </summary>
    StageInfoEvent _Changed;

    public event StageInfoEvent Changed
    {
      add
      {
        StageInfoEvent original;
        StageInfoEvent comparand;
        StageInfoEvent desired;
        // Lock-free add: the handler is combined into a snapshot, which is published only if
        // _Changed still equals that snapshot; if another thread changed it meanwhile,
        // CompareExchange returns the newer value and the loop retries with it.
        original = _Changed;
        do
        {
          comparand = original;
          desired = (StageInfoEvent)Delegate.Combine(comparand, value);
          original = System.Threading.Interlocked.CompareExchange<StageInfoEvent>(ref _Changed, desired, comparand);
        } while (original != comparand);
      }
      remove
      {
        StageInfoEvent original;
        StageInfoEvent comparand;
        StageInfoEvent desired;
        // Same loop as add, but removing the handler; removing a handler that was never subscribed
        // leaves the delegate unchanged, so the loop ends on its first pass.
        original = _Changed;
        do
        {
          comparand = original;
          desired = (StageInfoEvent)Delegate.Remove(comparand, value);
          original = System.Threading.Interlocked.CompareExchange<StageInfoEvent>(ref _Changed, desired, comparand);
        } while (original != comparand);
      }
    }

    //Raises the events with the parameter of this
    //=============
    private void OnChange()
    { if (_Changed != null) _Changed(this); }

    #endregion

    #region Cache

    // in this part of the code, the cache is turned into a Dictionary for
    // quick indexed searches

    //Logger
    private static readonly log4net.ILog
        _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Instances not yet indexed; the protected constructor puts each new object here and
    /// ConvertListToDictionary drains it.
    /// </summary>
    private static List<StageInfo> _CacheList = new List<StageInfo>();
    /// <summary>
    /// Maps StageID as a string to every live instance with that ID; it is a list because the same
    /// stage can be loaded more than once.
    /// </summary>
    private static Dictionary<String, List<StageInfo>> _CacheByPrimaryKey = new Dictionary<string, List<StageInfo>>();

    protected static void AddToCache(StageInfo stageInfo)
    {
      // Keeps one entry per instance, so the extra AddToCache after a fetch doesn't duplicate the
      // entry the constructor made.
      if (!_CacheList.Contains(stageInfo))
        _CacheList.Add(stageInfo);
    }

    protected static void RemoveFromCache(StageInfo stageInfo)
    {
      // Loops until every occurrence is gone, though AddToCache normally allows only one.
      while (_CacheList.Contains(stageInfo))
        _CacheList.Remove(stageInfo);
    }

    private static void ConvertListToDictionary()
    {
      // Drains the list front to back, appending each item to its key's bucket; e.g. two pending
      // instances with StageID 5 both end up in the "5" bucket, and the list is left empty.
      while (_CacheList.Count > 0)
      {
        StageInfo tmp = _CacheList[0];

        string key = tmp.StageID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(key))
        {
          _CacheByPrimaryKey[key] = new List<StageInfo>();
        }
        _CacheByPrimaryKey[key].Add(tmp);

        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Queues each element of a loaded list so later lookups by StageID can find it.
    /// </summary>
    internal static void AddList(StageInfoList lst)
    {
      foreach (StageInfo tmp in lst)
        AddToCache(tmp);
    }

    /// <summary>
    /// Gets an item from the cache.
    /// </summary>
    protected static StageInfo GetCachedByPrimaryKey(int stageID)
    {
      // Pending instances must be indexed first, otherwise an object held only in _CacheList would
      // be missed and fetched again.
      ConvertListToDictionary();
      String key = stageID.ToString();
      // On a hit the first instance in the bucket is returned, i.e. the earliest indexed copy that
      // has not been disposed.
      if (_CacheByPrimaryKey.ContainsKey(key))
        return _CacheByPrimaryKey[key][0];
      else
        return null;
    }
    #endregion

    #region Business Properties and Methods
    //declare members

    protected Stage _Editable;
    private int _StageID;
    private string _Name = string.Empty;
    private string _Description = string.Empty;
    private int _IsApproved;
    private DateTime _DTS = default(DateTime);
    private string _UserID = string.Empty;

    private string _ErrorMessage = string.Empty;

    public String ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    /// <summary>
    /// Broken-rule source taken from the editable Stage fetched by Get(); it is null until Get()
    /// has run.
    /// </summary>
    IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules eh = null;
        if (_Editable != null)
          eh = _Editable.HasBrokenRules;
        return eh;
      }
    }

    /// <summary>
    /// Marks StageID as the primary key and identity column for data-bound designers.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int StageID
    {
      // Each getter first asks CSLA authorization whether the property may be read; passing true
      // makes a denied read throw instead of returning the value.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("StageID", true); return _StageID; }
    }

    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("Name", true); return _Name; }
    }

    public string Description
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("Description", true); return _Description; }
    }

    public int IsApproved
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("IsApproved", true); return _IsApproved; }
    }

    public DateTime DTS
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("DTS", true); return _DTS; }
    }

    public string UserID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("UserID", true); return _UserID; }
    }

    public int StageCheckCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // A negative count means stale; reading StageChecks then reloads the list and resets the
        // count from it.
        CanReadProperty("StageCheckCount", true);
        if (this._StageCheckCount < 0)
          this._StageCheckCount = StageChecks.Count;
        return this._StageCheckCount;
      }
    }

    /// <summary>
    /// Seeded from the CheckCount column; RefreshStageChecks sets it to -1 to force a reload.
    /// </summary>
    private int _StageCheckCount = 0;

    private CheckInfoList _StageChecks = null;
    [TypeConverter(typeof(CheckInfoListConverter))]
    public CheckInfoList StageChecks
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("StageChecks", true);
        // Reloads when the count is stale, or when rows are known to exist but the list hasn't
        // been fetched yet; e.g. CheckCount 3 with no list fetches on first access, whereas a
        // count of 0 with no list returns null without a query.
        if (this._StageCheckCount < 0 || (this._StageCheckCount > 0 && this._StageChecks == null))
          this._StageChecks = CheckInfoList.GetByStageID(this._StageID);
        // After a reload, the stored count follows the list's actual size.
        if (this._StageCheckCount < 0)
          this._StageCheckCount = this._StageChecks.Count;
        return this._StageChecks;
      }
    }

    /// <summary>
    /// Refresh StageChecks
    /// </summary>
    public void RefreshStageChecks()
    {
      // Marks this instance stale even if it is not in the index, then does the same for every
      // cached instance with this StageID so all copies reload on next access.
      _StageCheckCount = -1;
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(_StageID.ToString()))
      {
        foreach (StageInfo tmp in _CacheByPrimaryKey[_StageID.ToString()])
          tmp._StageCheckCount = -1;
      }
    }

    public int StageVersionCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("StageVersionCount", true);
        if (this._StageVersionCount < 0)
          this._StageVersionCount = StageVersions.Count;
        return this._StageVersionCount;
      }
    }

    private int _StageVersionCount = 0;

    private VersionInfoList _StageVersions = null;
    [TypeConverter(typeof(VersionInfoListConverter))]
    public VersionInfoList StageVersions
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("StageVersions", true);
        // Same lazy-load rules as StageChecks, driven by the VersionCount column and
        // VersionInfoList.
        if (this._StageVersionCount < 0 || (this._StageVersionCount > 0 && this._StageVersions == null))
          this._StageVersions = VersionInfoList.GetByStageID(this._StageID);
        if (this._StageVersionCount < 0)
          this._StageVersionCount = this._StageVersions.Count;
        return this._StageVersions;
      }
    }

    /// <summary>
    /// Refresh StageVersions
    /// </summary>
    public void RefreshStageVersions()
    {
      // Same as RefreshStageChecks, but for the version list.
      _StageVersionCount = -1;
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(_StageID.ToString()))
      {
        foreach (StageInfo tmp in _CacheByPrimaryKey[_StageID.ToString()])
          tmp._StageVersionCount = -1;
      }
    }

    #endregion

    #region My Stuff

    /// <summary>
    /// The identity given to CSLA is a per-instance sequence number, not StageID, so two objects
    /// loaded for the same stage stay distinct.
    /// </summary>
    protected override object GetIdValue()
    {
      return MyStageInfoUnique;
    }

    private static int _StageInfoUnique = 0;
    private static int StageInfoUnique
    {
      get
      {
        // Pre-increments the shared counter and returns it; the first instance gets 1.
        return _StageInfoUnique = (++_StageInfoUnique);
      }
    }
    //a temp PK to do a full refresh on a single element
    private int _MyStageInfoUnique = StageInfoUnique;

    public int MyStageInfoUnique
    {
      get { return _MyStageInfoUnique; }
    }
    #endregion

    #region Object Hiding/Disposal

    private bool _Disposed = false;
    /// <summary>
    /// Creation sequence number; reading IncrementCountCreated also bumps the running total
    /// reported by CountCreated.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

    /// <summary>
    /// Per-instance extension slot; its Refresh hook runs from RefreshFields.
    /// </summary>
    StageInfoExtension _StageInfoExtension = new StageInfoExtension();

    [Serializable()]
    private class extensionBase
    {
      /// <summary>
      /// Empty here, and StageInfoExtension doesn't override it, so the call in RefreshFields has
      /// no effect.
      /// </summary>
      public virtual void Refresh(StageInfo tmp)
      {
        // this method allows derived classes to handle updates for the extension
        // classes also.
      }
    }
    [Serializable()]
    private class StageInfoExtension : extensionBase
    {
      //place any custom code/properties here, 
      //they will be serialized with the hidden object.
      //They will not be refreshed however! Use the Extensions only to hide additional data
    }

    // constructor
    protected StageInfo()
    {
      // Every object built through this constructor, including those the data portal creates, is
      // queued for caching.
      AddToCache(this);
    }

    #region static Count with reference to this Instance
    private static int IncrementCountCreated
    {
      get
      {
        return _CountCreated = _CountCreated + 1;
      }
    }
    static int _CountCreated = 0;
    public static int CountCreated
    {
      get { return _CountCreated; }
    }

    static int _CountDisposed = 0;
    public static int CountNotDisposed
    {
      // Instances created minus those disposed; finalization is tracked separately in
      // CountNotFinalized.
      get { return _CountCreated - _CountDisposed; }
    }

    static int _CountFinalized = 0;
    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }
    #endregion

    // destructor
    ~StageInfo()
    {
      // don't remove! this is to show the object has been finalized
      _CountFinalized++;
    }

    #region Dispose() method to clean up the Cache collection

    public void Dispose()
    {
      // Makes repeated Dispose calls harmless and keeps _CountDisposed from counting one object
      // twice.
      if (_Disposed)
        return;               // this instance has already had dispose called

      _CountDisposed++;       // don't remove! this is to show the object has been disposed
      _Disposed = true;

      // Drops the object from the pending list in case it was never indexed.
      RemoveFromCache(this);

      // The CacheByPrimaryKey contains a list of objects and there may be more than one
      // with this PK
      if (!_CacheByPrimaryKey.ContainsKey(this.StageID.ToString()))
        return;

      List<StageInfo> tmp = _CacheByPrimaryKey[StageID.ToString()];
      // Removes only this instance, so other copies of the same stage stay cached; the key itself
      // is dropped once its bucket is empty.
      while (tmp.Contains(this))
        tmp.Remove(this);

      if (tmp.Count == 0)
        _CacheByPrimaryKey.Remove(StageID.ToString());
    }

    #endregion

    /// <summary>
    /// Get the Stage details from the server
    /// </summary>
    public virtual Stage Get()
    {
      // Fetches the editable Stage and keeps it in _Editable, which HasBrokenRules reads.
      return _Editable = Stage.GetJustStage(this._StageID);
    }

    /// <summary>
    /// Refresh fields in all StageInfos that match this Stage
    /// </summary>
    public static void Refresh(Stage tmp)
    {
      string stageIDcompare = tmp.StageID.ToString();

      // Indexes pending instances first so that newly loaded copies also receive the update.
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(stageIDcompare))
      {
        foreach (StageInfo siInfo in _CacheByPrimaryKey[stageIDcompare])
          siInfo.RefreshFields(tmp);
      }
    }

    /// <summary>
    /// Refresh fields in an StageInfo
    /// </summary>
    protected virtual void RefreshFields(Stage tmp)
    {
      // StageID and the child counts are not copied; only the row's scalar fields change before
      // Changed is raised.
      _Name = tmp.Name;
      _Description = tmp.Description;
      _IsApproved = tmp.IsApproved;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;

      _StageInfoExtension.Refresh(this);

      OnChange();
    }

    #endregion

    #region Factory Methods

    /// <summary>
    /// Cache-first lookup: a hit skips the database entirely, while a miss fetches through
    /// getJustStage and adds the result to the cache.
    /// </summary>
    public static StageInfo GetJustStage(int stageID)
    {
      try
      {
        StageInfo retGetJustStage = GetCachedByPrimaryKey(stageID);
        if (retGetJustStage == null)
        {
          retGetJustStage = DataPortal.Fetch<StageInfo>(new PKCriteriaJustStage(stageID));
          AddToCache(retGetJustStage);
        }
        // When no row was found the fetch still returns an object, flagged with this message; it
        // is disposed so it leaves the cache, and null is returned.
        if (retGetJustStage.ErrorMessage == "No Record Found")
        {
          retGetJustStage.Dispose();
          retGetJustStage = null;
        }
        return retGetJustStage;
      }
      catch (Exception ex)
      {
        // Any failure, including one from the data portal, reaches callers wrapped with the method
        // name.
        throw new DbCslaException("Error on StageInfo.GetJustStage", ex);
      }
    }
    /// <summary>
    /// This criteria type selects the getJustStage DataPortal_Fetch overload, while PKCriteria
    /// selects the getStage one.
    /// </summary>
    [Serializable()]
    protected class PKCriteriaJustStage
    {
      readonly int _StageID;
      public int StageID
      { get { return _StageID; } }

      public PKCriteriaJustStage(int stageID)
      {
        _StageID = stageID;
      }
    }
    private void DataPortal_Fetch(StageInfo.PKCriteriaJustStage criteria)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] StageInfo.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Puts the open connection in CSLA's local context under "cn" while the fetch runs; the
          // entry is removed afterwards only when running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getJustStage";
            cm.Parameters.AddWithValue("@StageID", criteria.StageID);
            #region Attributes
            #endregion

            // set the timeout on the command execution (because of slow networks)
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // With no row, the object keeps default fields and gets the sentinel message that
              // GetJustStage and Get check for.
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
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("StageInfo.DataPortal_Fetch", ex);
        // The error text is kept on the object before the wrapped exception is rethrown.
        _ErrorMessage = ex.Message;
        throw new DbCslaException("StageInfo.DataPortal_Fetch", ex);
      }
    }
    [Serializable()]
    protected class PKCriteria
    {
      readonly int _StageID;
      public int StageID
      { get { return _StageID; } }

      public PKCriteria(int stageID)
      {
        _StageID = stageID;
      }
    }

    /// <summary>
    /// Same cache-first path as GetJustStage, but fetching with getStage; both share one cache, so
    /// either may return an instance loaded by the other.
    /// </summary>
    public static StageInfo Get(int stageID)
    {
      try
      {
        StageInfo retGet = GetCachedByPrimaryKey(stageID);
        if (retGet == null)
        {
          retGet = DataPortal.Fetch<StageInfo>(new PKCriteria(stageID));
          AddToCache(retGet);
        }
        if (retGet.ErrorMessage == "No Record Found")
        {
          retGet.Dispose();
          retGet = null;
        }
        return retGet;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on StageInfo.Get", ex);
      }
    }

    /// <summary>
    /// Builds an instance from a row that another reader is already positioned on; it does not run
    /// the protected constructor, so it is not queued for caching here.
    /// </summary>
    internal StageInfo(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] StageInfo.Constructor", this.GetHashCode());
      try
      {
        ReadData(dr);
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("StageInfo.Constructor", ex);
        throw new DbCslaException("StageInfo.Constructor", ex);
      }
    }

    /// <summary>
    /// Loads a StageInfo object from the current data source row.
    /// </summary>
    /// <param name="dr">The open data source.</param>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] StageInfo.ReadData", this.GetHashCode());
      try
      {
        _StageID = dr.GetInt32("StageID");
        _Name = dr.GetString("Name");
        _Description = dr.GetString("Description");
        _IsApproved = dr.GetInt32("IsApproved");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        // The child counts come from the row and seed the lazy loading in StageChecks and
        // StageVersions.
        _StageCheckCount = dr.GetInt32("CheckCount");
        _StageVersionCount = dr.GetInt32("VersionCount");
        #region Attributes
        #endregion
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("StageInfo.ReadData", ex);
        // A missing column or a wrong type stores the message and rethrows the error wrapped.
        _ErrorMessage = ex.Message;
        throw new DbCslaException("StageInfo.ReadData", ex);
      }
    }
    /// <summary>
    /// Loads a <see cref="StageInfo"/> object, based on the primary key.
    /// </summary>
    /// <param name="criteria">The primary key value.</param>
    private void DataPortal_Fetch(StageInfo.PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] StageInfo.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getStage";
            cm.Parameters.AddWithValue("@StageID", criteria.StageID);
            #region Attributes
            #endregion

            // set the timeout on the command execution (because of slow networks)
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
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
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("StageInfo.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("StageInfo.DataPortal_Fetch", ex);
      }
    }

    #endregion
  }
}
