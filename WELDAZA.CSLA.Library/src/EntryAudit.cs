using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Security;
using System.Reflection;
using System.ComponentModel;
using Csla.Core;
using log4net;
using System.Collections.Generic;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
  #region EntryAudit
  /// <summary>
  /// This is  a Generated base class of <see cref="EntryAudit"/> business object.
  /// </summary>
  /// <remarks>
  /// This is a Root object that can be retrieved and updated.
  /// <br/>Objects of this type are typically known as 'Root' objects in CSLA terminology.
  /// </remarks>
  [Serializable]
  [TypeConverter(typeof(EntryAuditConverter))]
  public class EntryAudit : BusinessBase<EntryAudit>, IDisposable, IVEHasBrokenRules
  {
    #region Business Methods

    #region RefreshList
    /// <summary>
    /// List of objects that require refiresh after processing
    /// </summary>
    System.Collections.Generic.List<EntryAudit> _RefreshEntryAudits = new System.Collections.Generic.List<EntryAudit>();
    /// <summary>
    /// Add this object to the list of objects to be refreshed if dirty
    /// </summary>
    /// <param name="refreshEntryAudits">EntryAudit List</param>
    void AddToRefreshList(System.Collections.Generic.List<EntryAudit> refreshEntryAudits)
    {
      if (IsDirty)
        refreshEntryAudits.Add(this);
    }
    /// <summary>
    /// Clear the list of objects to be refreshed after procesing
    /// </summary>
    void ClearRefreshList()
    {
      _RefreshEntryAudits = new System.Collections.Generic.List<EntryAudit>();
    }
    /// <summary>
    /// Build the list of dirty EntryAudits that should be refreshed 
    /// </summary>
    void BuildRefreshList()
    {
      ClearRefreshList();

      // add this dirty object
      AddToRefreshList(_RefreshEntryAudits);
    }
    /// <summary>
    /// Process the list of objects after processing to make sure they are current
    /// </summary>
    void ProcessRefreshList()
    {
      foreach (EntryAudit entryAudit in _RefreshEntryAudits)
      {
        EntryAuditInfo.Refresh(entryAudit);
      }

      ClearRefreshList();
    }

    #endregion

    #region EntryAuditCache
    /// <summary>
    /// Cache - This collection is shared with all object instances
    /// </summary>
    static List<EntryAudit> _CacheList = new List<EntryAudit>();
    /// <summary>
    /// Maps AuditID as a string to every cached instance with that ID. A list is kept per key
    /// because more than one instance can carry the same ID.
    /// </summary>
    static Dictionary<string, List<EntryAudit>> _CacheByPrimaryKey = new Dictionary<string, List<EntryAudit>>();
    /// <summary>
    /// Cache this EntryAudit
    /// </summary>
    /// <param name="entryAudit">EntryAudit</param>
    protected static void AddToCache(EntryAudit entryAudit)
    {
      // Only the staging list is touched here. The dictionary key is read later, in
      // ConvertListToDictionary, so an object added from the constructor before AuditID is set is
      // filed under whatever ID it holds at conversion time.
      if (!_CacheList.Contains(entryAudit))
        _CacheList.Add(entryAudit);
    }
    /// <summary>
    /// Dispose of this EntryAudit by removing from cache
    /// </summary>
    /// <param name="entryAudit">EntryAudit</param>
    protected static void RemoveFromCache(EntryAudit entryAudit)
    {
      // Loops so that no duplicate entry of the same instance is left behind.
      while (_CacheList.Contains(entryAudit))
        _CacheList.Remove(entryAudit);
    }
    /// <summary>
    /// Convert list to dictionary
    /// </summary>
    static void ConvertListToDictionary()
    {
      // Drains the staging list from the front, moving each object into the list for its AuditID.
      // Several instances may share one key, and each is appended rather than replaced.
      while (_CacheList.Count > 0)
      {
        EntryAudit entryAudit = _CacheList[0];
        string key = entryAudit.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(key))
        {
          _CacheByPrimaryKey[key] = new List<EntryAudit>();
        }
        _CacheByPrimaryKey[key].Add(entryAudit);
        _CacheList.RemoveAt(0);
      }
    }
    /// <summary>
    /// Get a cached object by the primary key
    /// </summary>
    /// <param name="auditID">The auditID value</param>
    /// <returns>A EntryAudit object.</returns>
    protected static EntryAudit GetCachedByPrimaryKey(long auditID)
    {
      // Conversion must run first, or objects staged since the last lookup would not be found.
      ConvertListToDictionary();
      string key = auditID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(key))
        return _CacheByPrimaryKey[key][0];

      return null;
    }
    #endregion


    /// <summary>
    /// Error message returned from DataPortal transaction
    /// </summary>
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }
    /// <summary>
    /// Temporary IDs for unsaved objects count down: the first call returns -1, then -2, and so on.
    /// They stay apart from IDs read back from the database, which replace them on insert.
    /// </summary>
    private static int _nextAuditID = -1;
    /// <summary>
    /// Gets the next available id for being added to list
    /// </summary>
    public static int NextAuditID { get { return _nextAuditID--; } }
    #endregion
    #region Properties

    private string _ErrorMessage = string.Empty;
    private long _AuditID;
    private int _ContentID;
    private int _DocID;
    private int _DeleteStatus;
    /// <summary>
    /// Gets the Audit ID.
    /// </summary>
    /// <value>The Audit ID.</value>
    [System.ComponentModel.DataObjectField(true, true)]
    public long AuditID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // With true as the second argument, this throws when the current user may not read the
        // property.
        CanReadProperty("AuditID", true);
        return _AuditID;
      }
    }
    /// <summary>
    /// Gets or sets the Content ID.
    /// </summary>
    /// <value>The Content ID.</value>
    public int ContentID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ContentID", true);
        return _ContentID;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("ContentID", true);
        // PropertyHasChanged runs only on a real change. Assigning the current value does not mark
        // the object dirty.
        if (!(_ContentID==value))
        {
          _ContentID = value;
          PropertyHasChanged();
        }
      }
    }
    /// <summary>
    /// Gets or sets the Document ID.
    /// </summary>
    /// <value>The Document ID.</value>
    public int DocID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocID", true);
        return _DocID;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DocID", true);
        if (!(_DocID==value))
        {
          _DocID = value;
          PropertyHasChanged();
        }
      }
    }
    DateTime _DTS = new DateTime();
    /// <summary>
    /// Gets or sets the Date Time Stamp.
    /// </summary>
    /// <value>The Date Time Stamp.</value>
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
        if (_DTS!=value)
        {
          _DTS = value;
          PropertyHasChanged();
        }
      }
    }
    string _UserID = string.Empty;
    /// <summary>
    /// Gets or sets the User ID.
    /// </summary>
    /// <value>The User ID.</value>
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
        // Null is stored as empty text, so the string comparison and the StringRequired rule
        // always see a non-null value.
        if (value == null) value = string.Empty;
        if (_UserID!=value)
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }
    /// <summary>
    /// Gets or sets the Delete Status.
    /// </summary>
    /// <value>The Delete Status.</value>
    public int DeleteStatus
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DeleteStatus", true);
        return _DeleteStatus;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DeleteStatus", true);
        if (!(_DeleteStatus==value))
        {
          _DeleteStatus = value;
          PropertyHasChanged();
        }
      }
    }


    /// <summary>
    /// Gets a value indicating whether this <see cref="EntryAudit"/> is dirty.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if dirty; otherwise, <c>false</c>.
    /// </value>
    public override bool IsDirty
    {
      get
      {
        return base.IsDirty;
      }
    }

    /// <summary>
    /// Returns whether this object is dirty
    /// </summary>
    /// <param name="list">A list of entryAudits</param>
    /// <returns>True if this object is dirty</returns>
    public bool IsDirtyList(List<object> list)
    {
      return IsDirty;
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="EntryAudit"/> is valid.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if valid; otherwise, <c>false</c>.
    /// </value>
    public override bool IsValid
    {
      get
      {
        // a new object that has not been changed is treated as valid
        if (IsNew && IsDirty == false) return true;

        return base.IsValid;
      }
    }

    /// <summary>
    /// Returns whether this object is valid
    /// </summary>
    /// <param name="list">A list of entryAudits</param>
    /// <returns>True if this object is valid</returns>
    public bool IsValidList(List<object> list)
    {
      // a new object that has not been changed is treated as valid
      if (IsNew && IsDirty == false) return true;

      return IsValid;
    }

    /// <summary>
    /// Special field of class used for
    /// constructing unique name fields
    /// </summary>
    /// <returns>The MyEntryAuditUnique value.</returns>
    protected override object GetIdValue()
    {
      // Identity comes from a per-instance counter rather than from AuditID. Two instances holding
      // the same AuditID stay distinct for Equals, and therefore for the Contains and Remove calls
      // on the caches.
      return MyEntryAuditUnique;
    }
    [NonSerialized]
    bool _CheckingBrokenRules = false;
    /// <summary>
    /// Return a reference of this object if it contains broken rules
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules)
          return null;
        // A new, unchanged object never reports broken rules, matching the IsValid exception. Only
        // an edited or loaded object with broken rules returns itself.
        if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0)
          return this;
        try
        {
          _CheckingBrokenRules = true;
          return null;
        }
        finally
        {
          _CheckingBrokenRules = false;
        }

      }
    }

    /// <summary>
    /// Returns broken rule collection for this or a child object.
    /// Returns only the first object with broken rules--could be updated to return collection of all objects
    /// with broken rules if need arises
    /// </summary>
    public BrokenRulesCollection BrokenRules { get { IVEHasBrokenRules bro = HasBrokenRules; return Equals(bro) ? BrokenRulesCollection : bro != null ? bro.BrokenRules : null; } }
    /// <summary>
    /// Adds the class level validation rules
    /// </summary>
    protected override void AddBusinessRules()
    {
      // UserID must be non-empty and at most 200 characters.
      ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 200));
      // The extension adds no rules unless its virtual methods are overridden.
      _EntryAuditExtension.AddValidationRules(ValidationRules);
    }

    /// <summary>
    /// Adds the instance level validation rules
    /// </summary>
    protected override void AddInstanceBusinessRules()
    {
      _EntryAuditExtension.AddInstanceValidationRules(ValidationRules);
    }

    /// <summary>
    /// Adds the class level authorization rules
    /// </summary>
    protected override void AddAuthorizationRules()
    {
      _EntryAuditExtension.AddAuthorizationRules(AuthorizationRules);
    }
    /// <summary>
    /// Adds the instance level authorization rules
    /// </summary>
    protected override void AddInstanceAuthorizationRules()
    {
      _EntryAuditExtension.AddInstanceAuthorizationRules(AuthorizationRules);
    }
    #endregion
    #region Factory Methods

    /// <summary>
    /// Factory method. Returns true or false depending upon whether the current user has permission to create
    /// an object of this type.
    /// </summary>
    public static bool CanAddObject()
    {
      return true;
    }

    /// <summary>
    /// Factory method. Returns true or false depending upon whether the current user has permission to retrieve
    /// an object of this type.
    /// </summary>
    public static bool CanGetObject()
    {
      return true;
    }

    /// <summary>
    /// Factory method. Returns true or false depending upon whether the current user has permission to delete
    /// an object of this type.
    /// </summary>
    public static bool CanDeleteObject()
    {
      return true;
    }
    /// <summary>
    /// Factory method. Returns true or false depending upon whether the current user has permission to update
    /// an object of this type.
    /// </summary>
    public static bool CanEditObject()
    {
      return true;
    }
    #endregion

    #region Extension Logic

    /// <summary>
    /// All hooks are empty virtual methods, so by default no extra rules are added.
    /// </summary>
    [Serializable]
    private class extensionBase
    {
      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }

      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }

      public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
      {
      }

      public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
      {
      }
    }

    [Serializable]
    private class EntryAuditExtension : extensionBase
    {
    }

    EntryAuditExtension _EntryAuditExtension = new EntryAuditExtension();
    #endregion
    #region Cleanup
    /// <summary>
    /// CSLA Logging
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
   

    /// <summary>
    /// Constructor for this object -do not use
    /// </summary>
    protected EntryAudit() { /* require use of factory method */ AddToCache(this); }

    /// <summary>
    /// CSLA logging - creating this class
    /// </summary>
    static int IncrementCountCreated { get { return ++_CountCreated; } }

    /// <summary>
    /// Counters are static and shared by all instances. They only count objects and take no part in
    /// saving or loading.
    /// </summary>
    static int _EntryAuditUnique = 0;
    /// <summary>
    /// Gets the count of unique objects of this type that has been created.
    /// </summary>
    public static int CountCreated { get { return _CountCreated; } }
    static int _CountCreated = 0;
    /// <summary>
    /// Gets the count of unique objects of this type that has not been disposed
    /// </summary>
    /// <remarks>
    /// Used for debugging purposes
    /// </remarks>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    static int _CountDisposed = 0;
    /// <summary>
    /// Gets the count of unique objects of this type that has not been finalized
    /// </summary>
    /// <remarks>
    /// Used for debugging purposes
    /// </remarks>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    static int _CountFinalized = 0;
    /// <summary>
    /// Current edit-level used by N-level undo
    /// </summary>
    public int CurrentEditLevel { get { return EditLevel; } }
    /// <summary>
    /// Semi-unique key of this object
    /// </summary>
    int _MyEntryAuditUnique = EntryAuditUnique;

    /// <summary>
    /// Semi-unique key value = 1, 2, 3, 4 ...
    /// </summary>
    protected static int EntryAuditUnique { get { return ++_EntryAuditUnique; } }
    /// <summary>
    /// Object has been disposed?
    /// </summary>
    bool _Disposed = false;
    /// <summary>
    /// CSLA logging helper (tracks te number of total created objects)
    /// </summary>
    int _CountWhenCreated = IncrementCountCreated;
    /// <summary>
    /// Access the semi-unique key for this object
    /// </summary>
    public int MyEntryAuditUnique { get { return _MyEntryAuditUnique; } }
    /// <summary>
    /// Counts the finalized objects
    /// </summary>
    ~EntryAudit()
    {
      // Counts finalization only and releases nothing.
      _CountFinalized++;
    }

    /// <summary>
    /// Removes this object from the caches
    /// </summary>
    /// <remarks>
    /// Implements IDisposable Interface
    /// </remarks>
    public void Dispose()
    {
      if (_Disposed)
        return;
      _CountDisposed++;
      // The flag is set before removal, so a second Dispose returns at once and the disposed count
      // rises only once.
      _Disposed = true; // set first as RemoveFromDictionaries is recursive
      RemoveFromDictionaries();
    }

    /// <summary>
    /// Removes from Dictionary/ary.
    /// </summary>
    /// <remarks>
    /// Private because user should call Dispose method for public interface
    /// </remarks>
    private void RemoveFromDictionaries()
    {
      // Removes this instance from both the staging list and its AuditID list in the dictionary.
      RemoveFromCache(this);
      List<EntryAudit> entryAudits;
      if (_CacheByPrimaryKey.ContainsKey(AuditID.ToString()))
      {        
        entryAudits = _CacheByPrimaryKey[AuditID.ToString()];
        while (entryAudits.Contains(this))
          entryAudits.Remove(this);
        // Empty lists are removed so that any key present in the dictionary always has at least
        // one entry. GetCachedByPrimaryKey reads element [0] without checking the count.
        if (entryAudits.Count == 0)
          _CacheByPrimaryKey.Remove(AuditID.ToString());
      }
    }

    #endregion

    #region Factory Methods
    /// <summary>
    /// Creates a new empty EntryAudit without persistence.
    /// </summary>
    /// <returns>The create.</returns>
    public static EntryAudit New()
    {
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a EntryAudit");

      try
      {
        // DataPortal_Create is marked RunLocal, so the new object is built in this process.
        return DataPortal.Create<EntryAudit>();
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on EntryAudit.New", e);
      }
    }
    /// <summary>
    /// Creates a new EntryAudit without persistence and sets the given values.
    /// </summary>
    public static EntryAudit New(Int32 contentID, Int32 docID, DateTime dts, string userID, Int32 deleteStatus)
    {
      // Each assignment goes through its setter, so permissions are checked and rules rerun for
      // every value.
      EntryAudit entryAudit = New();
      entryAudit.ContentID = contentID;
      entryAudit.DocID = docID;
      entryAudit.DTS = dts;
      entryAudit.UserID = userID;
      entryAudit.DeleteStatus = deleteStatus;
      return entryAudit;
    }

    /// <summary>
    /// Creates and saves a stand alone object. Use New, make all necessary changes then Save to be more efficient
    /// </summary>
    public static EntryAudit MakeEntryAudit(Int32 contentID, Int32 docID, DateTime dts, string userID, Int32 deleteStatus)
    {
      EntryAudit entryAudit = New(contentID, docID, dts, userID, deleteStatus);
      // IsSavable is false when the object is invalid or unchanged. The object is then returned
      // unsaved, still holding its negative ID, and ErrorMessage lists each broken rule by name,
      // e.g. "Failed Validation:\r\n\tFailure: " followed by the rule name.
      if (entryAudit.IsSavable)
        entryAudit = entryAudit.Save();
      else
      {
        BrokenRulesCollection bulist = entryAudit.ValidationRules.GetBrokenRules();
        entryAudit._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule bu in bulist)
        {
          entryAudit._ErrorMessage += "\r\n\tFailure: " + bu.RuleName;
        }
      }
      return entryAudit;
    }

    /// <summary>
    /// Factory method. Loads a <see cref="EntryAudit"/> object, based on given parameters.
    /// </summary>
    /// <param name="auditID">The AuditID parameter of the EntryAudit to fetch.</param>
    /// <returns>A reference to the fetched <see cref="EntryAudit"/> object.</returns>
    public static EntryAudit Get(long auditID)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a EntryAudit");

      try
      {
        // The cache is tried first. The database is read only when no instance with this ID is
        // cached.
        EntryAudit entryAudit = GetCachedByPrimaryKey(auditID);
        if (entryAudit == null)
        {
          entryAudit = DataPortal.Fetch<EntryAudit>(new PKCriteria(auditID));
          AddToCache(entryAudit);
        }
        
        // DataPortal_Fetch sets this exact text and returns without throwing when no row matches.
        // The object is disposed and null is returned, so a missing ID yields null rather than an
        // exception.
        if (entryAudit.ErrorMessage == "No Record Found") 
        { 
          entryAudit.Dispose(); 
          entryAudit = null; 
        } 
        
        return entryAudit;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on EntryAudit.Get", e);
      }
    }

    public static EntryAudit Get(SafeDataReader dr)
    {
      // Consumes one row. Returns null when the reader has no more rows. This constructor does not
      // go through the protected one, so objects built this way are not added to the cache.
      if (dr.Read())
        return new EntryAudit(dr);

      return null;
    }
    internal EntryAudit(SafeDataReader dr)
    {
      // ReadData ends with MarkOld, so the object starts as an existing, unchanged record.
      ReadData(dr);
    }
    #endregion

    #region Factory Methods
    /// <summary>
    /// Removes the specified EntryAudit.
    /// </summary>
    /// <param name="auditID">The AuditID.</param>
    public static void Delete(long auditID)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a EntryAudit");

      try
      {
        // Deletes by ID only. Cached instances with this ID remain in the caches.
        DataPortal.Delete(new PKCriteria(auditID));
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on EntryAudit.Delete", e);
      }
    }
    /// <summary>
    /// Saves this instance.
    /// </summary>
    /// <returns>A reference to the updated business object.</returns>
    public override EntryAudit Save()
    {
      // Checked in this order: delete permission for a deleted object, add permission for a new
      // one, otherwise edit permission.
      if (IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a EntryAudit");
      else if (IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a EntryAudit");
      else if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a EntryAudit");

      try
      {
        // add/refresh child objects to the dirty child object list
        BuildRefreshList();

        EntryAudit entryAudit = base.Save();

        // replace this object in the caches by the saved object
        RemoveFromDictionaries();  
        AddToCache(entryAudit);
        
        // Passes each object queued before the save to EntryAuditInfo.Refresh, then empties the
        // queue.
        ProcessRefreshList();

        return  entryAudit;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on CSLA Save", e);
      }
    }
    #endregion

    #region Data Access

    #region Criteria
    /// <summary>
    /// Primary key criteria of <see cref="EntryAudit"/>
    /// </summary>
    [Serializable]
    protected class PKCriteria
    {
      private long _AuditID;
      public long AuditID
      {
        get { return _AuditID; }
      }
      public PKCriteria(long auditID)
      {
        _AuditID = auditID;
      }
    }
    #endregion

    #region Data Access Portal
    /// <summary>
    /// Loads defaults for new <see cref="EntryAudit"/> object.
    /// </summary>
    [RunLocal]
    private void DataPortal_Create()
    {
      // A new object gets a temporary negative ID. Rules are checked at once, so an empty UserID
      // already shows as a broken StringRequired rule.
      _AuditID = NextAuditID;
      ValidationRules.CheckRules();
    }
    #endregion
    #region Data Access - Fetch
    /// <summary>
    /// reads data from database to populate object's properties
    /// </summary>
    /// <param name="dr">SafeDataReader</param>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.ReadData", GetHashCode());

      try
      {
        // These column names must match the result set of the procedures that feed this reader.
        _AuditID = dr.GetInt64("AuditID");
        _ContentID = dr.GetInt32("ContentID");
        _DocID = dr.GetInt32("DocID");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        _DeleteStatus = dr.GetInt32("DeleteStatus");
        
        // Also sets is dirty to false
        MarkOld();  

      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.ReadData", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("EntryAudit.ReadData", ex);
      }
    }

    /// <summary>
    /// Selects the by the specified criteria
    /// </summary>
    /// <param name="criteria"></param>
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.DataPortal_Fetch", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // SQLInsert and SQLUpdate read the connection from this slot. It is removed only when
          // running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getEntryAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
            cm.CommandTimeout = Database.DefaultTimeout;
            
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              if (dr.Read())
              {
            ReadData(dr);
            
              }
              else
              {
                // This exact text is what Get compares against. Changing it here without changing
                // it there would turn a missing row into an empty object.
                _ErrorMessage = "No Record Found"; 
                return;
              }
            }
          }
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("EntryAudit.DataPortal_Fetch", ex);
      }
    }
    #endregion

    #region Data Access - Insert

    /// <summary>
    /// Inserts a new <see cref="EntryAudit"/> object in the database.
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
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.DataPortal_Insert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("EntryAudit.DataPortal_Insert", ex);
      }
      finally
      {
        if (_MyLog.IsDebugEnabled)
          _MyLog.DebugFormat("[{0}] EntryAudit.DataPortal_Insert", GetHashCode());
      }
    }

    /// <summary>
    /// Only inserts a new <see cref="EntryAudit"/> object in the database (called manually by external class)
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      // An unchanged object is not written.
      if (!IsDirty) // then no changes were made so no need to update database
        return;

      try
      {
        // Relies on the caller having stored a connection under the "cn" key of LocalContext, as
        // DataPortal_Insert does.
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addEntryAudit";

          cm.Parameters.AddWithValue("@ContentID", _ContentID);
          cm.Parameters.AddWithValue("@DocID", _DocID);
          // A DateTime outside the SQL Server datetime range (years 1753 to 9999) is left out, and
          // the procedure gets no @DTS argument. For example, the default DTS of a fresh object
          // has year 1, so nothing is sent.
          if (_DTS.Year >= 1753  //  SqlDateTime.MinValue
            &&_DTS.Year <= 9999)  //  SqlDateTime.MaxValue
            cm.Parameters.AddWithValue("@DTS", _DTS);
          cm.Parameters.AddWithValue("@UserID", _UserID);
          cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
            SqlParameter rv;
            // The procedure returns the database-assigned ID through this output parameter.
            rv = new SqlParameter("@newAuditID", SqlDbType.BigInt);
            rv.Direction = ParameterDirection.Output;
            cm.Parameters.Add(rv);
          cm.ExecuteNonQuery();
           // Replaces the temporary negative ID with the one assigned by the database.
           _AuditID = (long)cm.Parameters["@newAuditID"].Value;
        }
        // After this, IsNew is false and the object is not dirty, so the next save goes through
        // update.
        MarkOld();

        if (_MyLog.IsDebugEnabled)
          _MyLog.DebugFormat("[{0}] EntryAudit.SQLInsert", GetHashCode());
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("EntryAudit.SQLInsert", ex);
      }
    }

    /// <summary>
    /// Adds the new <see cref="EntryAudit"/> object in the database.
    /// </summary>
    /// <param name="auditID">The Audit ID.</param>
    /// <param name="contentID">The Content ID.</param>
    /// <param name="docID">The Document ID.</param>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Add(SqlConnection cn, ref long auditID, int contentID, int docID, DateTime dts, string userID, int deleteStatus)
    {
      // Works on plain values with the caller's connection and touches no instance or cache. The
      // new ID comes back only through the auditID ref argument.
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.Add", 0);

      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addEntryAudit";

          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.Parameters.AddWithValue("@DocID", docID);
          if (dts.Year >= 1753  //  SqlDateTime.MinValue
            && dts.Year <= 9999)  //  SqlDateTime.MaxValue
            cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
            SqlParameter rv;
              rv = new SqlParameter("@newAuditID", SqlDbType.BigInt);
              rv.Direction = ParameterDirection.Output;
              cm.Parameters.Add(rv);
          cm.ExecuteNonQuery();
          auditID = (long)cm.Parameters["@newAuditID"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.Add", ex);
        throw new DbCslaException("EntryAudit.Add", ex);
      }
    }
    #endregion

    #region Data Access - Update

    /// <summary>
    /// Updates in the database all changes made to the <see cref="EntryAudit"/> object.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {
      // An unchanged object opens no connection.
      if (!IsDirty) return;

      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.DataPortal_Update", GetHashCode());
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
          _MyLog.Error("EntryAudit.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // A failure whose message ends with this text is kept in ErrorMessage and not rethrown.
        // Any other failure is rethrown.
        if (!ex.Message.EndsWith("has been edited by another user."))
          throw ex;
      }
    }

    /// <summary>
    /// Updates only the <see cref="EntryAudit"/> object in the database (called manually by external class)
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty) return;

      
    if (_MyLog.IsDebugEnabled)
      _MyLog.DebugFormat("[{0}] EntryAudit.SQLUpdate", GetHashCode());

      try
      {
      SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
      if (IsDirty)
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "updateEntryAudit";
            cm.Parameters.AddWithValue("@AuditID", _AuditID);
            cm.Parameters.AddWithValue("@ContentID", _ContentID);
            cm.Parameters.AddWithValue("@DocID", _DocID);
            if (_DTS.Year >= 1753  //  SqlDateTime.MinValue
              && _DTS.Year <= 9999)  //  SqlDateTime.MaxValue
              cm.Parameters.AddWithValue("@DTS", _DTS);
            cm.Parameters.AddWithValue("@UserID", _UserID);
            cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
            cm.ExecuteNonQuery();
        }
      }
      MarkOld();
     }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
        _MyLog.Error("EntryAudit.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        // On the "edited by another user" path MarkOld is not reached, so the object stays dirty.
        if (!ex.Message.EndsWith("has been edited by another user."))
          throw ex;
      }
    }


    /// <summary>
    /// used at cleanup time to update an object's state based on destination database (called manualy by external class)
    /// do not use if object is MarkOld()
    /// </summary>
    internal void  Update()
    {
      // Picks insert or update from IsNew and needs the connection in LocalContext["cn"]. On
      // insert, Add writes the new ID straight into _AuditID through the ref argument.
      if (!IsDirty) return;

      if (IsDirty)
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (IsNew)
          Add(cn, ref _AuditID, _ContentID, _DocID, _DTS, _UserID, _DeleteStatus);
        else
          Update(cn, ref _AuditID, _ContentID, _DocID, _DTS, _UserID, _DeleteStatus);
        MarkOld();
      }
    }
    /// <summary>
    /// Updates the specified <see cref="EntryAudit"/> object in the database.
    /// </summary>
    /// <param name="auditID">The Audit ID.</param>
    /// <param name="contentID">The Content ID.</param>
    /// <param name="docID">The Document ID.</param>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Update(SqlConnection cn, ref long auditID, int contentID, int docID, DateTime dts, string userID, int deleteStatus)
    {
      
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.Update", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "updateEntryAudit";
          cm.Parameters.AddWithValue("@AuditID", auditID);
          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.Parameters.AddWithValue("@DocID", docID);
          if (dts.Year >= 1753  //  SqlDateTime.MinValue
            && dts.Year <= 9999)  //  SqlDateTime.MaxValue
            cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.Update", ex);
        throw new DbCslaException("EntryAudit.Update", ex);
      }
    }

    #endregion

    #region Data Access - Delete

    /// <summary>
    /// Self deletes the <see cref="EntryAudit"/> object from database.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      // Deletes by the ID currently held, which for an unsaved object is its temporary negative
      // one.
      DataPortal_Delete(new PKCriteria(_AuditID));
    }

    /// <summary>
    /// Deletes the specified EntryAudit.
    /// </summary>
    /// <param name="criteria">The primary key fields.</param>
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.DataPortal_Delete", GetHashCode());

      try
      {
        // Opens its own connection instead of the one in LocalContext.
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deleteEntryAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);           
            cm.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("EntryAudit.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("EntryAudit.DataPortal_Delete", ex);
      }
    }
    #endregion

    #region Data Access - Remove

    /// <summary>
    /// Removes the specified <see cref="EntryAudit"/> object.
    /// </summary>
    /// <remarks>
    /// used at cleanup time to remove any objects from this table in the database that do not exist in this context
    /// </remarks>
    /// <param name="auditID">The Audit ID.</param>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, long auditID)
    {
      // Uses the caller's connection and, like Delete, leaves cached instances as they are.
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] EntryAudit.Remove", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "deleteEntryAudit";
          cm.Parameters.AddWithValue("@AuditID", auditID);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
        _MyLog.Error("EntryAudit.Remove", ex);
        throw new DbCslaException("EntryAudit.Remove", ex);
      }
    }
    #endregion

    #endregion
  }
  #endregion
  #region EntryAuditConverter
  class EntryAuditConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      // Gives the text shown for the object in property grids; all other conversions go to the
      // base converter.
      if (destType == typeof(string) && value is EntryAudit)
      {
        return ((EntryAudit)value).ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }

  #endregion

}
