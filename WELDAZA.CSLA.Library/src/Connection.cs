/*
 * Represents one stored connection row as an editable CSLA business object. It loads and saves the
 * row through stored procedures and keeps its child folder collection in step with it. The Get
 * factories look in a static cache keyed by DBID and by name first; on a miss they use the data
 * portal fetch, which fills the fields through ReadData. Save checks the static permission
 * methods, notes which objects are dirty, calls the base save (which reaches DataPortal_Insert or
 * DataPortal_Update), then puts the saved instance in the cache and refreshes the info objects it
 * noted. Insert and update share one open SqlConnection through ApplicationContext.LocalContext
 * under the key "cn". SQLInsert, SQLUpdate and Update therefore work only after a caller has
 * stored it there.
 */
using System;
using System.ComponentModel;

using System.Collections.Generic;
using System.Data.SqlClient;

using Csla;
using Csla.Security;
using Csla.Validation;
using Jaldalin.Base.Library;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Editable root object. Its CSLA identity comes from GetIdValue, which returns a per-instance
  /// counter rather than DBID, so two instances loaded for the same row are distinct objects to
  /// CSLA.
  /// </summary>
  [Serializable]
  [TypeConverter(typeof(ConnectionConverter))]
  public class Connection : BusinessBase<Connection>, IDisposable, IVEHasBrokenRules
  {
    #region Refresh Lists
    /// <summary>
    /// Objects found dirty just before a save. After the save their read-only info counterparts are
    /// refreshed. The lists are rebuilt on every save and emptied once processed.
    /// </summary>
    List<Connection> _RefreshConnections = new List<Connection>();
    List<ConnectionFolder> _RefreshConnectionFolders = new List<ConnectionFolder>();

    /// <summary>
    /// IsDirty includes the children, so a change to a single folder also adds this connection. A
    /// folder collection that was never loaded (null) adds nothing.
    /// </summary>
    private void AddToRefreshList(List<Connection> refreshConnections, List<ConnectionFolder> refreshConnectionFolders)
    {
      if (IsDirty) refreshConnections.Add(this);
      if (null != _ConnectionFolders && _ConnectionFolders.IsDirty)
      {
        foreach (ConnectionFolder connectionFolder in _ConnectionFolders)
        {
          if (connectionFolder.IsDirty) refreshConnectionFolders.Add(connectionFolder);
        }
      }
    }

    /// <summary>
    /// New lists are assigned instead of clearing the old ones, so nothing else keeps a reference
    /// to the entries being dropped.
    /// </summary>
    private void ClearRefreshList()
    {
      _RefreshConnections = new List<Connection>();
      _RefreshConnectionFolders = new List<ConnectionFolder>();
    }

    /// <summary>
    /// Must run before base.Save, because a successful save marks the objects clean and they would
    /// no longer be found dirty.
    /// </summary>
    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshConnections, _RefreshConnectionFolders);
    }

    /// <summary>
    /// Refreshes use the instances noted before the save, then the lists are emptied so a later
    /// save starts fresh.
    /// </summary>
    private void ProcessRefreshList()
    {
      foreach (Connection connection in _RefreshConnections)
      {
        ConnectionInfo.Refresh(connection);
      }
      foreach (ConnectionFolder connectionFolder in _RefreshConnectionFolders)
      {
        FolderInfo.Refresh(connectionFolder);
      }
      ClearRefreshList();
    }
    #endregion

    #region Cache
    /// <summary>
    /// Holding area for instances that are not yet keyed. Every instance made through the protected
    /// constructor lands here. Lookups move the entries into the two dictionaries later, using each
    /// entry's DBID and name at that moment.
    /// </summary>
    private static List<Connection> _CacheList = new List<Connection>();
    /// <summary>
    /// Keyed by DBID as a string; each key holds a list, and lookups return the first entry in it.
    /// </summary>
    private static Dictionary<string, List<Connection>> _CacheByPrimaryKey = new Dictionary<string, List<Connection>>();
    /// <summary>
    /// Keyed by Name; each key holds a list, and GetCachedByName returns the first entry in it.
    /// </summary>
    private static Dictionary<string, List<Connection>> _CacheByName = new Dictionary<string, List<Connection>>();

    /// <summary>
    /// Duplicate additions are ignored, so calling this again for an instance its constructor
    /// already added does nothing.
    /// </summary>
    protected static void AddToCache(Connection connection)
    {
      if (!_CacheList.Contains(connection)) _CacheList.Add(connection);
    }

    protected static void RemoveFromCache(Connection connection)
    {
      while (_CacheList.Contains(connection)) _CacheList.Remove(connection);
    }

    /// <summary>
    /// Drains the pending list from the front and files each instance under its current DBID and
    /// name. For example, a new, unsaved object with DBID -1 and an empty name is filed under "-1"
    /// and "". Renaming it later does not move it to the new name.
    /// </summary>
    static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        Connection connection = _CacheList[0];

        string key1 = connection.DBID.ToString();
        // The name list is started only alongside a new DBID key, and it replaces any list already
        // held under that name.
        if (!_CacheByPrimaryKey.ContainsKey(key1))
        {
          _CacheByPrimaryKey[key1] = new List<Connection>();
          _CacheByName[connection.Name.ToString()] = new List<Connection>();
        }
        _CacheByPrimaryKey[key1].Add(connection);
        _CacheByName[connection.Name.ToString()].Add(connection);

        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Flushes pending entries first so a newly created or fetched instance can be found. Returns
    /// the oldest entry for the key, or null when the key is absent.
    /// </summary>
    protected static Connection GetCachedByPrimaryKey(int dbid)
    {
      ConvertListToDictionary();
      string key = dbid.ToString();
      if (_CacheByPrimaryKey.ContainsKey(key))
        return _CacheByPrimaryKey[key][0];
      return null;
    }

    protected static Connection GetCachedByName(string name)
    {
      ConvertListToDictionary();
      // Calling ToString on the name throws for a null name, and Get's catch then wraps that
      // exception.
      string key = name.ToString();
      if (_CacheByName.ContainsKey(key))
        return _CacheByName[key][0];
      return null;
    }
    #endregion

    #region Error
    /// <summary>
    /// Set to "No Record Found" when a fetch reads no row, to the exception message on a data
    /// access failure, or to a list of broken rule names by MakeConnection.
    /// </summary>
    private string _ErrorMessage = string.Empty;

    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }
    #endregion

    #region Business Methods
    /// <summary>
    /// Temporary ids for unsaved objects count down from -1 and stay negative. SQLInsert replaces
    /// them with the id the database returns.
    /// </summary>
    private static int _nextDBID = -1;

    public static int NextDBID
    {
      // Post-decrement means the first read returns -1 and leaves -2 for the next read. The
      // counter is static and has no lock.
      get { return _nextDBID--; }
    }

    private int _DBID;

    /// <summary>
    /// Marks DBID as both the primary key and an identity column for data-bound designers.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int DBID
    {
      get
      {
        // With throwOnFalse set to true, CanReadProperty throws instead of returning false when
        // reading is not allowed. All the property getters here use the same check.
        CanReadProperty("DBID", true);
        return _DBID;
      }
    }

    private string _Name = string.Empty;

    public string Name
    {
      get
      {
        CanReadProperty("Name", true);
        return _Name;
      }
      set
      {
        CanWriteProperty("Name", true);
        // Null is stored as an empty string, so comparisons and SQL parameters never see null.
        // PropertyHasChanged marks the object dirty and reruns the rules for the property, and it
        // runs only when the value actually changes. The other string setters follow the same
        // pattern.
        if (value == null) value = string.Empty;
        if (_Name != value)
        {
          _Name = value;
          PropertyHasChanged();
        }
      }
    }

    private string _Title = string.Empty;

    public string Title
    {
      get
      {
        CanReadProperty("Title", true);
        return _Title;
      }
      set
      {
        CanWriteProperty("Title", true);
        if (value == null) value = string.Empty;
        if (_Title != value)
        {
          _Title = value;
          PropertyHasChanged();
        }
      }
    }

    private string _ConnectionString = string.Empty;

    public string ConnectionString
    {
      get
      {
        CanReadProperty("ConnectionString", true);
        return _ConnectionString;
      }
      set
      {
        CanWriteProperty("ConnectionString", true);
        if (value == null) value = string.Empty;
        if (_ConnectionString != value)
        {
          _ConnectionString = value;
          PropertyHasChanged();
        }
      }
    }

    private int _ServerType;

    public int ServerType
    {
      get
      {
        CanReadProperty("ServerType", true);
        return _ServerType;
      }
      set
      {
        CanWriteProperty("ServerType", true);
        // ServerType is a value type, so no null check is needed. Equals compares the integer
        // values.
        if (!_ServerType.Equals(value))
        {
          _ServerType = value;
          PropertyHasChanged();
        }
      }
    }

    private string _Config = string.Empty;

    public string Config
    {
      get
      {
        CanReadProperty("Config", true);
        return _Config;
      }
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

    /// <summary>
    /// Starts at DateTime's default value in year 1, which is outside the range the SQL methods
    /// send. DataPortal_Create replaces it with DefaultDTS for new objects.
    /// </summary>
    private DateTime _DTS = new DateTime();

    public DateTime DTS
    {
      get
      {
        CanReadProperty("DTS", true);
        return _DTS;
      }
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

    private string _UsrID = string.Empty;

    public string UsrID
    {
      get
      {
        CanReadProperty("UsrID", true);
        return _UsrID;
      }
      set
      {
        CanWriteProperty("UsrID", true);
        if (value == null) value = string.Empty;
        if (_UsrID != value)
        {
          _UsrID = value;
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// Row version used for optimistic concurrency. ReadData fills its 8 bytes, and every insert or
    /// update replaces it with the value the procedure returns.
    /// </summary>
    private byte[] _LastChanged = new byte[8];

    /// <summary>
    /// Taken from the fetched FolderCount column and 0 for new objects. Reset_ConnectionFolders
    /// sets it to -1, which means the count is unknown and must be recomputed on the next read of
    /// ConnectionFolders.
    /// </summary>
    private int _ConnectionFolderCount = 0;

    public int ConnectionFolderCount
    {
      get
      {
        CanReadProperty("ConnectionFolderCount", true);
        return _ConnectionFolderCount;
      }
    }

    private ConnectionFolders _ConnectionFolders = null;

    [TypeConverter(typeof(ConnectionFoldersConverter))]
    public ConnectionFolders ConnectionFolders
    {
      get
      {
        CanReadProperty("ConnectionFolders", true);
        // Loads the folders lazily: they are fetched when the count is unknown (-1), or when it is
        // positive but nothing is loaded. For example, after a reset the count is -1, so GetByDBID
        // runs and the count becomes the loaded collection's Count.
        if (_ConnectionFolderCount < 0 || (_ConnectionFolderCount > 0 && _ConnectionFolders == null)) _ConnectionFolders = Library.ConnectionFolders.GetByDBID(DBID);
        if (_ConnectionFolderCount < 0) _ConnectionFolderCount = _ConnectionFolders == null ? 0 : _ConnectionFolders.Count;
        // With a count of 0 and nothing loaded, an empty new collection is created instead of
        // querying the database.
        if (_ConnectionFolders == null) _ConnectionFolders = Library.ConnectionFolders.New();
        return _ConnectionFolders;
      }
    }
    /// <summary>
    /// Only marks the count unknown; an already loaded collection is not discarded, and it is
    /// returned as is on the next read.
    /// </summary>
    public void Reset_ConnectionFolders()
    {
      _ConnectionFolderCount = -1;
    }

    #endregion

    #region IsDirty
    public override bool IsDirty
    {
      get
      {
        // base.IsDirty covers only this object's own fields; the child walk runs only when those
        // are clean.
        if (base.IsDirty) return true;
        return IsDirtyList(new List<object>());
      }
    }

    /// <summary>
    /// The visited list stops the walk from cycling if the children lead back to this object. An
    /// object already in the list reports only its own flag.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      if (base.IsDirty || list.Contains(this))
        return base.IsDirty;

      list.Add(this);

      // At this point base.IsDirty is false, so the result depends only on the loaded folders;
      // folders that were never loaded count as clean.
      return base.IsDirty || (_ConnectionFolders != null && _ConnectionFolders.IsDirtyList(list));
    }
    #endregion

    #region IsValid
    public override bool IsValid
    {
      get { return IsValidList(new List<object>()); }
    }

    public bool IsValidList(List<object> list)
    {
      // A new object that has not been edited counts as valid even if CheckRules found broken
      // rules in it.
      if (list.Contains(this))
        return ((IsNew && !IsDirty) || base.IsValid);

      list.Add(this);

      // Valid only when this object passes and every loaded folder passes, with the same visited
      // list used to stop cycles.
      return (((IsNew && !IsDirty) || base.IsValid) &&
          (_ConnectionFolders == null || _ConnectionFolders.IsValidList(list)));
    }
    #endregion

    #region Known Unique
    /// <summary>
    /// Static counter for instances; the first instance gets 1.
    /// </summary>
    private static int _ConnectionUnique = 0;

    protected static int ConnectionUnique
    {
      get { return ++_ConnectionUnique; }
    }

    /// <summary>
    /// Field initializers run on every construction, including instances built from a data reader,
    /// so each instance gets a distinct number.
    /// </summary>
    private int _MyConnectionUnique = ConnectionUnique;

    protected override object GetIdValue()
    {
      return MyConnectionUnique;
    }

    public int MyConnectionUnique
    {
      get { return _MyConnectionUnique; }
    }
    #endregion

    #region HasBrokenRules
    /// <summary>
    /// Reentrancy guard so a child search that comes back to this object returns null instead of
    /// recursing. It is excluded from serialization.
    /// </summary>
    [NonSerialized()]
    private bool _CheckingBrokenRules = false;

    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules) return null;
        // This object is reported only when it is dirty or already saved, which matches the
        // new-and-untouched exemption in IsValidList.
        if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules hasBrokenRules = null;
          // Returns the first child reported by the folder collection, or null when no loaded
          // folder has broken rules.
          if ((_ConnectionFolders != null) && ((hasBrokenRules = _ConnectionFolders.HasBrokenRules) != null)) return hasBrokenRules;
          return hasBrokenRules;
        }
        finally
        {
          // Reset in finally, so an exception from a child does not leave the guard set and block
          // later checks.
          _CheckingBrokenRules = false;
        }
      }
    }

    public Csla.Validation.BrokenRulesCollection BrokenRules
    {
      get
      {
        // When the offender is this object its own collection is returned; otherwise the child's
        // collection is returned, or null when nothing is broken.
        IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
        if (this.Equals(hasBrokenRules)) return BrokenRulesCollection;
        return hasBrokenRules == null ? null : hasBrokenRules.BrokenRules;
      }
    }
    #endregion

    #region Validation Rules
    /// <summary>
    /// Length limits mirror the column sizes, and UsrID must not be empty. The extension hooks then
    /// add any further rules.
    /// </summary>
    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Name", 100));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Title", 510));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ConnectionString", 510));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
      ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
      // Works even though this is called from the base constructor, because C# runs field
      // initializers such as _ConnectionExtension before the base constructor body.
      _ConnectionExtension.AddValidationRules(ValidationRules);
    }

    protected override void AddInstanceBusinessRules()
    {
      _ConnectionExtension.AddInstanceValidationRules(ValidationRules);
    }
    #endregion

    #region  Authorization  Rules

    protected override void AddAuthorizationRules()
    {
      _ConnectionExtension.AddAuthorizationRules(AuthorizationRules);
    }

    protected override void AddInstanceAuthorizationRules()
    {
      _ConnectionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
    }

    /// <summary>
    /// Always true, so the permission checks in the factories and in Save never throw as written.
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
    /// Based only on the stored folder count, with no database query. After Reset_ConnectionFolders
    /// the count is -1 until the folders are read, so iCount is -1 and this returns false.
    /// </summary>
    public bool CanDelete
    {
      get
      {
        int iCount = 0;
        iCount += _ConnectionFolderCount;
        return (iCount == 0);
      }
    }

    public static bool CanEditObject()
    {
      return true;
    }
    #endregion

    #region Edit Level
    /// <summary>
    /// Exposes the protected EditLevel, the depth of BeginEdit calls not yet matched by Apply or
    /// Cancel.
    /// </summary>
    public int CurrentEditLevel
    {
      get { return base.EditLevel; }
    }
    #endregion

    #region Persistence Tracking

    /// <summary>
    /// Makes Dispose take effect only once, so the disposed counter is not inflated by repeated
    /// calls.
    /// </summary>
    private bool _Disposed = false;

    /// <summary>
    /// Numbers each instance in creation order; CountCreated and the other counters are static and
    /// have no lock.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;

    private static int IncrementCountCreated
    {
      get { return ++_CountCreated; }
    }

    public static int CountCreated
    {
      get { return _CountCreated; }
    }

    /// <summary>
    /// Instances created minus those disposed; for example, 10 created and 7 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed
    {
      get { return _CountCreated - _CountDisposed; }
    }

    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }

    ~Connection() // Finalizer - useful for logging, not guaranteed to be called
    {
      _CountFinalized++;
    }

    /// <summary>
    /// Removes the instance from every cache so Get and GetByName stop returning it. Repeated calls
    /// return early.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      RemoveFromDictionaries();
    }
    #endregion

    #region Find From Dictionaries

    /// <summary>
    /// Clears the pending list and the DBID list, then scans every name list, because the name may
    /// have changed since the instance was cached.
    /// </summary>
    private void RemoveFromDictionaries()
    {
      RemoveFromCache(this);
      List<Connection> ccn;
      if (_CacheByPrimaryKey.ContainsKey(DBID.ToString()))
      {
        ccn = _CacheByPrimaryKey[DBID.ToString()];
        while (ccn.Contains(this)) ccn.Remove(this);
        // Empty lists are removed so that ContainsKey in the lookups reports a miss.
        if (ccn.Count == 0) _CacheByPrimaryKey.Remove(DBID.ToString());
      }
      string key = null;
      // The loop keeps the last matching key it finds, and only that one list is cleaned.
      foreach (string akey in _CacheByName.Keys)
        if (_CacheByName[akey].Contains(this))
          key = akey;
      if (key != null)
      {
        ccn = _CacheByName[key];
        ccn.Remove(this);
        if (ccn.Count == 0) _CacheByName.Remove(key);
      }
    }
    #endregion

    #region Factory Methods
    /// <summary>
    /// Instances made through CSLA's Create and Fetch pass through here and go into the pending
    /// cache. The reader constructor below does not chain to this one, so instances built from a
    /// reader are never cached.
    /// </summary>
    protected Connection()
    {
      AddToCache(this);
    }

    /// <summary>
    /// Factory method. Creates a new <see cref="Connection"/> object.
    /// </summary>
    /// <returns>A reference to the created <see cref="Connection"/> object.</returns>
    public static Connection New()
    {
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Connection");
      try
      {
        // Runs DataPortal_Create, which assigns a temporary negative DBID, sets the defaults and
        // checks the rules.
        return DataPortal.Create<Connection>();
      }
      catch (Exception ex)
      {
        // Any failure, including from the data portal, reaches the caller as a DbCslaException.
        throw new DbCslaException("Error on Connection.New", ex);
      }
    }
    public static Connection New(string name, string title, string connectionString, int serverType, string config, DateTime dts, string usrID)
    {
      // Values go through the public setters, so the permission checks run, the object becomes
      // dirty and the rules are rechecked for each property.
      Connection newConnection = Connection.New();
      newConnection.Name = name;
      newConnection.Title = title;
      newConnection.ConnectionString = connectionString;
      newConnection.ServerType = serverType;
      newConnection.Config = config;
      newConnection.DTS = dts;
      newConnection.UsrID = usrID;
      return newConnection;
    }
    static public Connection MakeConnection(string name, string title, string connectionString, int serverType, string config, DateTime dts, string usrID)
    {
      Connection connection = Connection.New(name, title, connectionString, serverType, config, dts, usrID);
      // IsSavable requires the object to be dirty and valid. When it is not savable, the unsaved
      // object is returned with ErrorMessage set, for example "Failed Validation:" followed by a
      // tab-indented "Failure: " line for each broken rule.
      if (connection.IsSavable)
        connection = connection.Save();
      else
      {
        BrokenRulesCollection bro = connection.ValidationRules.GetBrokenRules();
        connection._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule br in bro)
        {
          connection._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
        }
      }
      return connection;
    }
    /// <summary>
    /// ServerType, DTS and UsrID keep the defaults set in DataPortal_Create.
    /// </summary>
    public static Connection New(string name, string title, string connectionString, string config)
    {
      Connection newConnection = Connection.New();
      newConnection.Name = name;
      newConnection.Title = title;
      newConnection.ConnectionString = connectionString;
      newConnection.Config = config;
      return newConnection;
    }
    /// <summary>
    /// Same validate-then-save logic as the full overload, using the defaults for the omitted
    /// fields.
    /// </summary>
    static public Connection MakeConnection(string name, string title, string connectionString, string config)
    {
      Connection connection = Connection.New(name, title, connectionString, config);
      if (connection.IsSavable)
        connection = connection.Save();
      else
      {
        BrokenRulesCollection bro = connection.ValidationRules.GetBrokenRules();
        connection._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule br in bro)
        {
          connection._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
        }
      }
      return connection;
    }

    /// <summary>
    /// Factory method. Loads a <see cref="Connection"/> object, based on given parameters.
    /// </summary>
    /// <param name="dbid">The DBID parameter of the Connection to fetch.</param>
    /// <returns>A reference to the fetched <see cref="Connection"/> object.</returns>
    public static Connection Get(int dbid)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a Connection");
      try
      {
        // A cached instance is returned by reference, so every caller that gets the same DBID
        // shares one object.
        Connection connection = GetCachedByPrimaryKey(dbid);
        if (connection == null)
        {
          connection = DataPortal.Fetch<Connection>(new PKCriteria(dbid));
          // The fetched instance is already pending through its constructor, and AddToCache
          // ignores the duplicate.
          AddToCache(connection);
        }
        // A fetch that finds no row does not throw; it sets this marker. The object is then
        // disposed to take it out of the cache, and null is returned.
        if (connection.ErrorMessage == "No Record Found")
        {
          connection.Dispose();
          connection = null;
        }
        return connection;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on Connection.Get", ex);
      }
    }

    public static Connection GetByName(string name)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a Connection");
      try
      {
        // Looks in the name cache before the database, using the name as it was when the instance
        // was cached.
        Connection connection = GetCachedByName(name);
        if (connection == null)
        {
          connection = DataPortal.Fetch<Connection>(new NameCriteria(name));
          AddToCache(connection);
        }
        // A missing name gives null in the same way as Get(int).
        if (connection.ErrorMessage == "No Record Found")
        {
          connection.Dispose();
          connection = null;
        }
        return connection;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on Connection.GetByName", ex);
      }
    }

    /// <summary>
    /// Factory method. Loads a <see cref="Connection"/> collection, based on given parameters.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    /// <returns>A reference to the fetched <see cref="Connection"/> object.</returns>
    public static Connection Get(Csla.Data.SafeDataReader dr)
    {
      // Advances the reader one row; returns null when no row is left. The instance built from the
      // reader is not added to the cache.
      if (dr.Read())
        return new Connection(dr);
      return null;
    }

    #endregion

    #region Factory Methods
    /// <summary>
    /// Factory method. Loads a <see cref="Connection"/> object, based on given parameters.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    internal Connection(Csla.Data.SafeDataReader dr)
    {
      // ReadData marks the object old; it throws a DbCslaException if a column cannot be read.
      ReadData(dr);
    }
    #endregion

    #region Factory Methods

    /// <summary>
    /// Factory method. Deletes a <see cref="Connection"/> object, based on given parameters.
    /// </summary>
    /// <param name="dbid">The DBID of the Connection to delete.</param>
    public static void Delete(int dbid)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Connection");
      try
      {
        // Deletes by id only; a cached instance for that id stays in the caches until it is
        // disposed.
        DataPortal.Delete(new PKCriteria(dbid));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on Connection.Delete", ex);
      }
    }
    #endregion

    #region Save and Delete
    public override Connection Save()
    {
      // All three checks use the static permission methods, which always return true as written.
      if (IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Connection");
      if (IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Connection");
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a Connection");
      try
      {
        // Built before base.Save, while the objects are still dirty.
        BuildRefreshList();
        // base.Save chooses DataPortal_Insert, DataPortal_Update or DataPortal_DeleteSelf
        // according to the object's state and returns the saved object.
        Connection svd = base.Save();
        // Drops this instance from every cache and queues the saved instance, so later lookups
        // file it under its new DBID.
        RemoveFromDictionaries();
        AddToCache(svd);
        ProcessRefreshList();
        return svd;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CSLA Save", ex);
      }
    }
    #endregion

    #region Data Access

    /// <summary>
    /// RunLocal makes creation run on the client without a server round trip, since no database
    /// work is done.
    /// </summary>
    [RunLocal()]
    private void DataPortal_Create()
    {
      // Temporary negative id, so new objects stay apart from fetched ones in the DBID cache.
      _DBID = NextDBID;
      _ServerType = _ConnectionExtension.DefaultServerType;
      _DTS = _ConnectionExtension.DefaultDTS;
      _UsrID = _ConnectionExtension.DefaultUsrID;
      // Rules are checked once here so IsValid and BrokenRules reflect the default values straight
      // away.
      ValidationRules.CheckRules();
    }

    private void ReadData(Csla.Data.SafeDataReader dr)
    {
      // The hash code is logged so log lines from the same instance can be matched up.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.ReadData", GetHashCode());

      try
      {
        _DBID = dr.GetInt32("DBID");
        _Name = dr.GetString("Name");
        _Title = dr.GetString("Title");
        _ConnectionString = dr.GetString("ConnectionString");
        _ServerType = dr.GetInt32("ServerType");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UsrID = dr.GetString("UsrID");
        // Copies exactly 8 bytes of the row version into the existing array.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        _ConnectionFolderCount = dr.GetInt32("FolderCount");
        // MarkOld clears the new and dirty flags, because the object now matches the stored row.
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.ReadData", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.ReadData", ex);
      }
    }

    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Fetch", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Stored so that child collection code reading LocalContext["cn"] can reuse this
          // connection.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandText = "getConnection";
            command.Parameters.AddWithValue("@DBID", criteria.DBID);
            command.CommandTimeout = Database.DefaultTimeout;
            using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(command.ExecuteReader()))
            {
              // No row is not treated as an exception; the marker set here is checked by Get.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
              // The procedure's second result set holds this connection's folders.
              dr.NextResult();
              _ConnectionFolders = Library.ConnectionFolders.Get(dr);
            }
          }
          // Removed only on the client; on a server the context does not outlive the call.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.DataPortal_Fetch", ex);
      }
    }

    private void DataPortal_Fetch(NameCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Fetch", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandText = "getConnectionByName";
            command.Parameters.AddWithValue("@Name", criteria.Name);
            command.CommandTimeout = Database.DefaultTimeout;
            using (Csla.Data.SafeDataReader dr = new Csla.Data.SafeDataReader(command.ExecuteReader()))
            {
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              // Only the connection row is read here. The folders load lazily through the
              // ConnectionFolders property when FolderCount is positive.
              ReadData(dr);
            }
          }
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.DataPortal_Fetch", ex);
      }
    }

    /// <summary>
    /// The TransactionScope attribute makes the data portal wrap the insert and the folder updates
    /// in one transaction.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Insert()
    {
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          // SQLInsert reads the connection from LocalContext, so it has to be stored first.
          SQLInsert();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Insert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.DataPortal_Insert", ex);
      }
      finally
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Insert", GetHashCode());
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      // IsDirty includes the children, so a clean tree skips the insert entirely.
      if (!IsDirty) return;
      try
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = System.Data.CommandType.StoredProcedure;
          command.CommandText = "addConnection";
          command.Parameters.AddWithValue("@Name", _Name);
          command.Parameters.AddWithValue("@Title", _Title);
          command.Parameters.AddWithValue("@ConnectionString", _ConnectionString);
          command.Parameters.AddWithValue("@ServerType", _ServerType);
          command.Parameters.AddWithValue("@Config", _Config);
          // DTS is added only for years from 1753 on, the lower limit of SQL Server's datetime
          // type; otherwise no @DTS parameter is sent.
          if (_DTS.Year >= 1753 && _DTS.Year <= 9999) command.Parameters.AddWithValue("@DTS", _DTS);
          command.Parameters.AddWithValue("@UsrID", _UsrID);
          SqlParameter paramDBID = new SqlParameter("@newDBID", System.Data.SqlDbType.Int);
          paramDBID.Direction = System.Data.ParameterDirection.Output;
          command.Parameters.Add(paramDBID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
          paramLastChanged.Direction = System.Data.ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          // The real id from the database replaces the temporary negative DBID.
          _DBID = (int)command.Parameters["@newDBID"].Value;
          _LastChanged = (byte[])command.Parameters["@newLastChanged"].Value;
        }
        MarkOld();
        // Folders are saved only after the parent row exists and _DBID holds its new id.
        if (_ConnectionFolders != null) _ConnectionFolders.Update(this);
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.SQLInsert", GetHashCode());
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.SQLInsert", ex);
      }
    }

    /// <summary>
    /// Static insert for callers that manage their own connection. It returns the new id through
    /// dbid and returns the row version.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Add(SqlConnection cn, ref int dbid,
        string name,
        string title,
        string connectionString,
        int serverType,
        string config,
        DateTime dts,
        string usrID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.Add", 0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = System.Data.CommandType.StoredProcedure;
          command.CommandText = "addConnection";
          command.Parameters.AddWithValue("@Name", name);
          command.Parameters.AddWithValue("@Title", title);
          command.Parameters.AddWithValue("@ConnectionString", connectionString);
          command.Parameters.AddWithValue("@ServerType", serverType);
          command.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999) command.Parameters.AddWithValue("@DTS", dts);
          command.Parameters.AddWithValue("@UsrID", usrID);
          SqlParameter paramDBID = new SqlParameter("@newDBID", System.Data.SqlDbType.Int);
          paramDBID.Direction = System.Data.ParameterDirection.Output;
          command.Parameters.Add(paramDBID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
          paramLastChanged.Direction = System.Data.ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          dbid = (int)command.Parameters["@newDBID"].Value;
          // The row version comes back as the procedure's Timestamp output parameter.
          return (byte[])command.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.Add", ex);
        throw new DbCslaException("Connection.Add", ex);
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {
      // Returns early when neither this object nor any loaded folder has changed.
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Update", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Stored so SQLUpdate and the child updates can find the open connection.
          ApplicationContext.LocalContext["cn"] = cn;

          SQLUpdate();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // Every failure, including a concurrency conflict, is kept in ErrorMessage and rethrown,
        // so Save does not return normally with the changes unsaved.
        throw;
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.SQLUpdate", GetHashCode());

      try
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // The updateConnection call runs only when this object's own fields changed; if only the
        // folders changed, just they are saved.
        if (base.IsDirty)
        {
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandText = "updateConnection";
            command.Parameters.AddWithValue("@DBID", _DBID);
            command.Parameters.AddWithValue("@Name", _Name);
            command.Parameters.AddWithValue("@Title", _Title);
            command.Parameters.AddWithValue("@ConnectionString", _ConnectionString);
            command.Parameters.AddWithValue("@ServerType", _ServerType);
            command.Parameters.AddWithValue("@Config", _Config);
            if (_DTS.Year >= 1753 && _DTS.Year <= 9999) command.Parameters.AddWithValue("@DTS", _DTS);
            command.Parameters.AddWithValue("@UsrID", _UsrID);
            // The current row version is sent, and the one the procedure returns replaces it.
            command.Parameters.AddWithValue("@LastChanged", _LastChanged);
            SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
            paramLastChanged.Direction = System.Data.ParameterDirection.Output;
            command.Parameters.Add(paramLastChanged);
            command.ExecuteNonQuery();
            _LastChanged = (byte[])command.Parameters["@newLastChanged"].Value;
          }
        }
        // Marked clean before the folders are saved, and marked clean even when only the children
        // changed.
        MarkOld();
        if (_ConnectionFolders != null) _ConnectionFolders.Update(this);
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        throw;
      }
    }

    /// <summary>
    /// For a caller that has already placed the connection in LocalContext. It picks the Add or
    /// Update statics depending on whether the row is new.
    /// </summary>
    internal void Update()
    {
      if (!IsDirty) return;
      if (base.IsDirty)
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (IsNew)
          _LastChanged = Add(cn, ref _DBID, _Name, _Title, _ConnectionString, _ServerType, _Config, _DTS, _UsrID);
        else
          _LastChanged = Update(cn, ref _DBID, _Name, _Title, _ConnectionString, _ServerType, _Config, _DTS, _UsrID, ref _LastChanged);
        MarkOld();
      }
      if (_ConnectionFolders != null) _ConnectionFolders.Update(this);
    }

    /// <summary>
    /// Returns the new row version. The ref lastChanged parameter is only read and is not
    /// reassigned here.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Update(SqlConnection cn, ref int dbid,
        string name,
        string title,
        string connectionString,
        int serverType,
        string config,
        DateTime dts,
        string usrID,
        ref byte[] lastChanged)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.Update", 0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = System.Data.CommandType.StoredProcedure;
          command.CommandText = "updateConnection";
          command.Parameters.AddWithValue("@DBID", dbid);
          command.Parameters.AddWithValue("@Name", name);
          command.Parameters.AddWithValue("@Title", title);
          command.Parameters.AddWithValue("@ConnectionString", connectionString);
          command.Parameters.AddWithValue("@ServerType", serverType);
          command.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999) command.Parameters.AddWithValue("@DTS", dts);
          command.Parameters.AddWithValue("@UsrID", usrID);
          command.Parameters.AddWithValue("@LastChanged", lastChanged);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
          paramLastChanged.Direction = System.Data.ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          return (byte[])command.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.Update", ex);
        throw new DbCslaException("Connection.Update", ex);
      }
    }

    /// <summary>
    /// Deleting through Save routes to the criteria delete with this object's own DBID.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      DataPortal_Delete(new PKCriteria(_DBID));
    }

    /// <summary>
    /// Opens its own connection rather than using LocalContext, and the caches are left as they
    /// are.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Delete", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandText = "deleteConnection";
            command.Parameters.AddWithValue("@DBID", criteria.DBID);
            command.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Connection.DataPortal_Delete", ex);
      }
    }

    /// <summary>
    /// Static delete on a caller-supplied connection; it does not open or close that connection.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, int dbid)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.Remove", 0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = System.Data.CommandType.StoredProcedure;
          command.CommandText = "deleteConnection";
          command.Parameters.AddWithValue("@DBID", dbid);
          command.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.Remove", ex);
        throw new DbCslaException("Connection.Remove", ex);
      }
    }
    #endregion

    #region Exists
    /// <summary>
    /// Determines if the <see cref="Connection"/> exists by checking the database.
    /// </summary>
    /// <param name="dbid">The DBID parameter of the Connection to check.</param>
    /// <returns>
    ///   <see langword="true" /> if found; otherwise <see langword="false"/>.
    /// </returns>
    public static bool Exists(int dbid)
    {
      // Always queries the database through ExistsCommand; the caches are not consulted.
      try
      {
        ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(dbid));
        return result.Exists;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on Connection.Exists", ex);
      }
    }
    #endregion

    #region Connection Extension
    /// <summary>
    /// Holds the defaults and the empty rule hooks that the instance calls during setup.
    /// </summary>
    [Serializable]
    private class extensionBase
    {
      #region Defaults
      /// <summary>
      /// Defaults for new objects: ServerType 1, DTS as local time at creation, and UsrID from
      /// ObvolorSettings. ConnectionExtension overrides nothing, so these values and the empty rule
      /// hooks apply.
      /// </summary>
      public virtual int DefaultServerType
      {
        get { return 1; }
      }
      public virtual DateTime DefaultDTS
      {
        get { return DateTime.Now; }
      }
      public virtual string DefaultUsrID
      {
        get { return ObvolorSettings.UserID; }
      }
      #endregion
      #region Authorization Rules
      public virtual void AddAuthorizationRules(AuthorizationRules rules)
      {
      }
      public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules)
      {
      }
      #endregion
      #region Validation Rules
      public virtual void AddValidationRules(ValidationRules rules)
      {
      }
      public virtual void AddInstanceValidationRules(ValidationRules rules)
      {
      }
      #endregion
    }
    [Serializable]
    private class ConnectionExtension : extensionBase
    {
    }
    /// <summary>
    /// One extension per instance. It is initialized before the base constructor runs, so the rule
    /// hooks can use it from there.
    /// </summary>
    ConnectionExtension _ConnectionExtension = new ConnectionExtension();
    #endregion

    #region LogConnection
    /// <summary>
    /// One static logger for the type, named after the declaring class found through reflection.
    /// </summary>
    private static readonly ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion
    #region Criteria

    /// <summary>
    /// Serializable so it can cross the data portal. The portal picks the DataPortal_Fetch overload
    /// by the criteria's type, which is how PKCriteria and NameCriteria reach different procedures.
    /// </summary>
    [Serializable]
    protected class PKCriteria
    {
      private int _DBID;
      public int DBID
      { get { return _DBID; } }

      public PKCriteria(int dbid)
      { _DBID = dbid; }
    }
    /// <summary>
    /// Selects the DataPortal_Fetch overload that looks a connection up by name.
    /// </summary>
    [Serializable]
    private class NameCriteria
    {
      private string _Name;

      public string Name
      {
        get { return _Name; }
      }
      public NameCriteria(string name)
      { _Name = name; }
    }

    #endregion

    #region ExistsCommand

    /// <summary>
    /// A command object that runs the existence check through the data portal and carries the
    /// result back in _exists.
    /// </summary>
    [Serializable]
    private class ExistsCommand : CommandBase
    {
      private int _DBID;

      private bool _exists;

      public bool Exists
      {
        get { return _exists; }
      }

      public ExistsCommand(int dbid)
      {
        _DBID = dbid;
      }

      protected override void DataPortal_Execute()
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Connection.DataPortal_Execute", GetHashCode());

        try
        {
          using (SqlConnection cn = Database.WELDAZA_SqlConnection)
          {
            using (SqlCommand command = cn.CreateCommand())
            {
              command.CommandType = System.Data.CommandType.StoredProcedure;
              command.CommandText = "existsConnection";
              command.Parameters.AddWithValue("@DBID", _DBID);
              // The scalar is cast to int, so the procedure must return an integer, and any count
              // above 0 counts as existing.
              int iExists = (int)command.ExecuteScalar();
              _exists = (iExists > 0);
            }
          }
        }
        catch (Exception ex)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("Connection.DataPortal_Execute", ex);
          throw new DbCslaException("Connection.DataPortal_Execute", ex);
        }
      }
    }

    #endregion
  }
}
