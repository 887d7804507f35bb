/*
 * Holds a read-only snapshot of one Check row and keeps a process-wide cache of live snapshots so
 * that later edits can update them in place. Snapshots built by the parameterless constructor, or
 * passed to AddList, go into a staging list. Every lookup and refresh first moves that list into a
 * dictionary keyed by CheckID text, where several snapshots of the same ID can sit side by side.
 * Get returns the first cached snapshot, or fetches one through the CSLA data portal, which runs
 * the stored procedure getCheck. The static Refresh overloads copy fields from an edited Check,
 * RevisionCheck or StageCheck into every cached snapshot with that ID, then raise Changed.
 */
namespace WELDAZA.CSLA.Library
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using Csla;
  using Csla.Data;
  using System.Reflection;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// CheckInfo (read only object).<br />
  /// This is a generated <see cref="CheckInfo"/> business object.
  /// This class is an item of <see cref="CheckInfoList"/> collection.
  /// </summary>
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof(CheckInfoConverter))]
  public class CheckInfo : ReadOnlyBase<CheckInfo>, IDisposable
  {
    #region Event used to refresh inner CheckInfoList
    /// <summary>
    /// Raised at the end of each RefreshFields; CheckInfoList subscribes and turns it into an
    /// ItemChanged notification for the item's index.
    /// </summary>
    public event CheckInfoEvent Changed;

    private void OnChange()
    {
      if (Changed != null)
        Changed(this);
    }
    #endregion
    
    #region Cache
    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Staging list for snapshots not yet indexed; ConvertListToDictionary drains it before any
    /// dictionary read.
    /// </summary>
    private static System.Collections.Generic.List<CheckInfo> _CacheList = new System.Collections.Generic.List<CheckInfo>();

    /// <summary>
    /// Keyed by CheckID.ToString(); each bucket holds every cached snapshot with that ID, e.g. two
    /// lists that both loaded CheckID 7 put two entries under "7".
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<CheckInfo>> _CacheByPrimaryKey = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<CheckInfo>>();

    protected static void AddToCache(CheckInfo checkInfo)
    {
      // The Contains test keeps one instance from being staged twice when more than one path adds
      // it.
      if (!_CacheList.Contains(checkInfo))
        _CacheList.Add(checkInfo);
    }

    protected static void RemoveFromCache(CheckInfo checkInfo)
    {
      // Remove drops one occurrence per call, so it loops until none are left; this touches only
      // the staging list, not the dictionary.
      while (_CacheList.Contains(checkInfo))
        _CacheList.Remove(checkInfo);
    }

    /// <summary>
    /// Files each staged snapshot under the CheckID it holds at this moment, so a snapshot still at
    /// the default 0 would land under key "0". Any dictionary read must call this first, or newly
    /// staged snapshots are missed.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        CheckInfo checkInfo = _CacheList[0];
        string PrimaryKeyAsString = checkInfo.CheckID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(PrimaryKeyAsString))
        {
          _CacheByPrimaryKey[PrimaryKeyAsString] = new System.Collections.Generic.List<CheckInfo>();
        }
        _CacheByPrimaryKey[PrimaryKeyAsString].Add(checkInfo);
        // Removing index 0 after filing it shrinks the list, so the loop ends once every entry is
        // indexed.
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Called by the CheckInfoList factories so that every row they load becomes reachable by Get
    /// and Refresh.
    /// </summary>
    internal static void AddList(CheckInfoList lst)
    {
      foreach (CheckInfo checkInfo in lst)
        AddToCache(checkInfo);
    }

    /// <summary>
    /// Returns the first snapshot in the bucket, or null when the ID has none; the caller decides
    /// whether to fetch.
    /// </summary>
    protected static CheckInfo GetCachedByPrimaryKey(int checkID)
    {
      ConvertListToDictionary();
      string PrimaryKeyAsString = checkID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(PrimaryKeyAsString))
        return _CacheByPrimaryKey[PrimaryKeyAsString][0];
      else
        return null;
    }
    #endregion

    #region Business Properties and Methods

    #region ErrorMessage
    /// <summary>
    /// Set to "No Record Found" when the fetch finds no row, or to the exception message when
    /// reading fails; Get tests for the first value.
    /// </summary>
    string _ErrorMessage = string.Empty;
    /// <summary>
    /// Gets the Error Message if Object is Child and not Found.
    /// </summary>
    public string ErrorMessage
    { get { return _ErrorMessage; } }
    #endregion

    #region HasBrokenRules
    /// <summary>
    /// Holds the editable Check that the instance Get() last loaded; until then it is null, so
    /// HasBrokenRules returns null.
    /// </summary>
    protected Check _Editable;
    private IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules rtn = null;
        if (_Editable != null) rtn = (IVEHasBrokenRules)_Editable.HasBrokenRules;
        return rtn;
      }
    }
    #endregion
    #region Attributes
    private int _CheckID;
    [System.ComponentModel.DataObjectField(true, true)]
    public int CheckID { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("CheckID", true); return _CheckID; } }

    private int _RevisionID;
    /// <summary>
    /// Once the linked RevisionInfo is loaded, its ID wins and is written back to the field, so the
    /// two stay in step.
    /// </summary>
    public int RevisionID { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("RevisionID", true); if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID; return _RevisionID; } }

    private RevisionInfo _MyRevision;
    /// <summary>
    /// Loads lazily, only when nothing is loaded yet and the stored ID is non-zero; an ID of 0
    /// yields null.
    /// </summary>
    public RevisionInfo MyRevision { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("MyRevision", true); if (_MyRevision == null && _RevisionID != 0) _MyRevision = RevisionInfo.Get(_RevisionID); return _MyRevision; } }

    private int _StageID;
    public int StageID { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("StageID", true); if (_MyStage != null) _StageID = _MyStage.StageID; return _StageID; } }

    private StageInfo _MyStage;
    /// <summary>
    /// Same lazy rule as MyRevision, using StageInfo.GetJustStage.
    /// </summary>
    public StageInfo MyStage { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("MyStage", true); if (_MyStage == null && _StageID != 0) _MyStage = StageInfo.GetJustStage(_StageID); return _MyStage; } }

    private string _ConsistencyChecks = string.Empty;
    public string ConsistencyChecks { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("ConsistencyChecks", true); return _ConsistencyChecks; } }

    public DateTime DTS { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("DTS", true); return _DTS; } }

    public string UserID { [MethodImpl(MethodImplOptions.NoInlining)]get { CanReadProperty("UserID", true); return _UserID; } }


    #endregion
    #region Friend and Protected members
    /// <summary>
    /// Identity comes from a per-instance sequence number, not CheckID, so two snapshots of the
    /// same row get different ID values.
    /// </summary>
    protected override object GetIdValue()
    { return MyCheckInfoUnique; }

    /// <summary>
    /// Each read bumps the shared counter, so the field initializer below gives each new instance
    /// the next number: 1, 2, 3 and so on.
    /// </summary>
    private static int CheckInfoUnique { get { return ++_CheckInfoUnique; } }
    private static int _CheckInfoUnique = 0;

    public int MyCheckInfoUnique { get { return _MyCheckInfoUnique; } }

    private int _MyCheckInfoUnique = CheckInfoUnique;
    private System.DateTime _DTS = default(System.DateTime);
    private string _UserID = string.Empty;
    private bool _Disposed = false;
    /// <summary>
    /// The initializer bumps the created count once per construction; Dispose and the finalizer
    /// advance the other two counters.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

    #region extensionBase stuff
    [Serializable()]
    private class extensionBase
    {
      /// <summary>
      /// Empty hook that each RefreshFields calls after copying fields; the nested extension class
      /// inherits it unchanged.
      /// </summary>
      public virtual void Refresh(CheckInfo tmp)
      {
      }
    }

    [Serializable()]
    private class CheckInfoExtension: extensionBase
    {
    }

    private CheckInfoExtension _CheckInfoExtension = new CheckInfoExtension();
    #endregion

    #region Constructor
    /// <summary>
    /// An instance built this way is staged at once, before its fields are filled, and is indexed
    /// by ID only at the next lookup.
    /// </summary>
    protected CheckInfo()
    {
      AddToCache(this);
    }
    #endregion

    #region Dispose
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;

    public static int CountCreated { get { return _CountCreated; } }
    /// <summary>
    /// Created minus disposed, e.g. 10 created and 7 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }
    public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

    ~CheckInfo()
    {
      ++_CountFinalized;
    }
    #endregion

    #region IDisposable Members
    /// <summary>
    /// The _Disposed flag makes repeat calls return at once, so the counter moves only once. The
    /// instance is taken out of staging, then out of its ID bucket, and an empty bucket is dropped,
    /// so GetCachedByPrimaryKey then returns null for that ID.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return;
      ++_CountDisposed;
      _Disposed = true;
      RemoveFromCache(this);
      // A snapshot that no lookup has indexed yet has no bucket, so leaving staging is enough.
      if (!(_CacheByPrimaryKey.ContainsKey(CheckID.ToString()))) return;
      System.Collections.Generic.List<CheckInfo> lst = _CacheByPrimaryKey[CheckID.ToString()];
      while (lst.Contains(this))
        lst.Remove(this);
      if (lst.Count == 0)
        _CacheByPrimaryKey.Remove(CheckID.ToString());
    }
    #endregion

        /// <summary>
        /// Loads the editable Check for this ID and keeps it in _Editable, where HasBrokenRules
        /// reads it.
        /// </summary>
        public virtual Check Get()
        {
            return _Editable = Check.Get(_CheckID);
        }

    #region Refresh from Check (for child - with recursive parent and children)
    /// <summary>
    /// Indexes pending snapshots, then updates every snapshot cached under the edited Check's ID;
    /// when no snapshot matches, nothing happens.
    /// </summary>
    public static void Refresh(Check tmp)
    {
      string PrimaryKeyAsString = tmp.CheckID.ToString();
      ConvertListToDictionary();

      if (_CacheByPrimaryKey.ContainsKey(PrimaryKeyAsString))
      {
        foreach (CheckInfo checkInfo in _CacheByPrimaryKey[PrimaryKeyAsString])
          checkInfo.RefreshFields(tmp);
      }
    }

    /// <summary>
    /// When the revision ID changes, the old revision's check list is refreshed before the ID is
    /// switched. The cached link is then cleared, so MyRevision reloads the new revision and
    /// refreshes it too, and both old and new parents are updated. The stage goes through the same
    /// steps.
    /// </summary>
    protected virtual void RefreshFields(Check tmp)
    {
      if (_RevisionID != tmp.RevisionID)
      {
        if (MyRevision != null) MyRevision.RefreshRevisionChecks();
        _RevisionID = tmp.RevisionID;
      }
      // Clearing forces MyRevision to reload from the ID that was just written.
      _MyRevision = null;
      if (MyRevision != null) MyRevision.RefreshRevisionChecks();
      if (_StageID != tmp.StageID)
      {
        if (MyStage != null) MyStage.RefreshStageChecks();
        _StageID = tmp.StageID;
      }
      _MyStage = null;
      if (MyStage != null) MyStage.RefreshStageChecks();
      // Plain fields are copied last, and only then do the hook and Changed run, so listeners see
      // the finished state.
      _ConsistencyChecks = tmp.ConsistencyChecks;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _CheckInfoExtension.Refresh(this);
      OnChange();
    }
    #endregion


    #region Refresh from RevisionCheck (for child - with recursive parent and children)
    /// <summary>
    /// Same lookup as the Check overload, but its RefreshFields updates only the stage link and the
    /// plain fields; the revision link is left alone.
    /// </summary>
    public static void Refresh(RevisionCheck tmp)
    {
      string PrimaryKeyAsString = tmp.CheckID.ToString();
      ConvertListToDictionary();

      if (_CacheByPrimaryKey.ContainsKey(PrimaryKeyAsString))
      {
        foreach (CheckInfo checkInfo in _CacheByPrimaryKey[PrimaryKeyAsString])
          checkInfo.RefreshFields(tmp);
      }
    }

    protected virtual void RefreshFields(RevisionCheck tmp)
    {
      if (_StageID != tmp.StageID)
      {
        if (MyStage != null) MyStage.RefreshStageChecks();
        _StageID = tmp.StageID;
      }
      _MyStage = null;
      if (MyStage != null) MyStage.RefreshStageChecks();
      _ConsistencyChecks = tmp.ConsistencyChecks;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _CheckInfoExtension.Refresh(this);
      OnChange();
    }
    #endregion


    #region Refresh from StageCheck (for child - with recursive parent and children)
    /// <summary>
    /// Same lookup again; this RefreshFields updates the revision link and the plain fields and
    /// leaves the stage link alone.
    /// </summary>
    public static void Refresh(StageCheck tmp)
    {
      string PrimaryKeyAsString = tmp.CheckID.ToString();
      ConvertListToDictionary();

      if (_CacheByPrimaryKey.ContainsKey(PrimaryKeyAsString))
      {
        foreach (CheckInfo checkInfo in _CacheByPrimaryKey[PrimaryKeyAsString])
          checkInfo.RefreshFields(tmp);
      }
    }

    protected virtual void RefreshFields(StageCheck tmp)
    {
      if (_RevisionID != tmp.RevisionID)
      {
        if (MyRevision != null) MyRevision.RefreshRevisionChecks();
        _RevisionID = tmp.RevisionID;
      }
      _MyRevision = null;
      if (MyRevision != null) MyRevision.RefreshRevisionChecks();
      _ConsistencyChecks = tmp.ConsistencyChecks;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _CheckInfoExtension.Refresh(this);
      OnChange();
    }
    #endregion

    #region Factory Methods

    /// <summary>
    /// Factory method. Gets a <see cref="CheckInfo"/> object, based on given parameters.
    /// </summary>
    /// <param name="checkID">The CheckID parameter of the CheckInfo to fetch.</param>
    /// <returns>A reference to the fetched <see cref="CheckInfo"/> object.</returns>

    public static CheckInfo Get(int checkID)
    {
      try
      {
        // Checks the cache first; only a miss reaches the database, and the fetched object is then
        // staged.
        CheckInfo checkInfo = GetCachedByPrimaryKey(checkID);
        if (checkInfo == null)
        {
          checkInfo = DataPortal.Fetch<CheckInfo>(new PKCriteria(checkID));
          AddToCache(checkInfo);
        }
        // A fetch that finds no row still returns an object, which is disposed here to take it out
        // of the cache; e.g. Get with an ID that has no row returns null.
        if (checkInfo.ErrorMessage == "No Record Found") { checkInfo.Dispose(); checkInfo = null; }
        return checkInfo;
      }
      catch (Exception ex)
      {
        // Any failure, including a DbCslaException already thrown by DataPortal_Fetch, is wrapped
        // once more here.
        throw new DbCslaException("Error on CheckInfo.Get", ex);
      }
    }


    #endregion

    #region Save
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="CheckInfo"/> class.
    /// </summary>
    internal CheckInfo(SafeDataReader dr)
    { if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfo.Constructor", GetHashCode()); try { ReadData(dr); } catch (System.Exception e) { if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfo.Constructor", e); throw new DbCslaException("CheckInfo.Constructor", e); } }
    #endregion

    #region Private Core CRUD Methods

    /// <summary>
    /// Reads the columns by name; on failure it logs, stores the message in ErrorMessage and
    /// rethrows it wrapped.
    /// </summary>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfo.ReadData", GetHashCode());
      try
      {
        _CheckID = dr.GetInt32("CheckID");
        _RevisionID = dr.GetInt32("RevisionID");
        _StageID = dr.GetInt32("StageID");
        _ConsistencyChecks = dr.GetString("ConsistencyChecks");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
      }
      catch (System.Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfo.ReadData", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("CheckInfo.ReadData", e);
      }
    }

    /// <summary>
    /// Loads a <see cref="CheckInfo"/> object from the database, based on given criteria.
    /// </summary>
    /// <param name="criteria">The CheckID.</param>
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfo.DataPortal_Fetch", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Makes the open connection reachable under the "cn" key of CSLA's LocalContext during
          // the fetch; the entry is removed afterwards only when running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getCheck";
            cm.Parameters.AddWithValue("@CheckID", criteria.CheckID);
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // An empty result is not treated as an error; fields keep their defaults and the
              // marker is set for Get to detect.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (System.Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfo.DataPortal_Fetch", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("CheckInfo.DataPortal_Fetch", e);
      }
    }

    /// <summary>
    /// Criteria.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      /// <summary>
      /// The data portal passes this criteria type to the DataPortal_Fetch(PKCriteria) overload.
      /// </summary>
      private int _CheckID;
      public int CheckID { get { return _CheckID; } }

      public PKCriteria(int checkID)
      { _CheckID = checkID; }
    }
    #endregion

    #region Object Get with Child
    #endregion
    #endregion
    #endregion
  }

  /// <summary>
  /// Same pattern for CheckInfo: a string target gets ToString, and every other conversion goes to
  /// the base.
  /// </summary>
  internal class CheckInfoConverter : System.ComponentModel.ExpandableObjectConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is CheckInfo)
      {
        // Cast the value to an CheckInfo type
        CheckInfo ci = (CheckInfo)value;

        return ci.ToString();
      }
      else
        // Allow the base class to convert
        return base.ConvertTo(context, culture, value, destType);
    }
  }
}
