/*
 * Represents one detail record tied to a Content record, and handles its loading, validation,
 * saving and deletion through CSLA's DataPortal and SQL Server stored procedures (getDetail,
 * addDetail, updateDetail, deleteDetail, existsDetail). The factory methods New, Get, Delete and
 * Exists call DataPortal, which runs the DataPortal_* methods below. Those methods open a
 * connection and store it in ApplicationContext.LocalContext["cn"], where the SQL* methods read it
 * back. Instances register in two static caches shared by all instances: a pending list filled at
 * construction, and a dictionary keyed by DetailID text that is filled at lookup time and pruned
 * on Dispose and Save. Dirtiness and validity take in the linked Content, with visited lists that
 * stop cycles, and Save records dirty objects first so DetailInfo and ContentInfo can be refreshed
 * once the write is done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;
using Csla.Security;
using log4net;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Core property and method support for the
  /// <see cref="Detail"/> Business Entity.
  /// </summary>
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof(WELDAZA.CSLA.Library.DetailConverter))]
  public class Detail : BusinessBase<Detail>, System.IDisposable, IVEHasBrokenRules
  {
    #region Result timing methods

    /// <summary>
    /// Objects that were dirty before a save, collected so their read-only views can be refreshed
    /// after the save finishes; the list is replaced, not cleared in place, after each use.
    /// </summary>
    private List<Detail> _RefreshDetails = new List<Detail>();

    /// <summary>
    /// Adds this instance only when it has unsaved changes, which includes changes in its Content
    /// because IsDirty is overridden to look there too.
    /// </summary>
    private void AddToRefreshList(List<Detail> refreshDetails)
    {
      if (IsDirty)
      {
        refreshDetails.Add(this);
      }
    }
    private void ClearRefreshList()
    {
      _RefreshDetails = new List<Detail>();
    }
    /// <summary>
    /// Must run before base.Save: once the save marks the object old it is no longer dirty and
    /// would not be recorded.
    /// </summary>
    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshDetails);
    }
    /// <summary>
    /// Passes each recorded detail to DetailInfo.Refresh and, when it holds a loaded Content,
    /// passes that to ContentInfo.Refresh; the list is then emptied so the next save starts fresh.
    /// </summary>
    private void ProcessRefreshList()
    {
      foreach (Detail detail in _RefreshDetails)
      {
        DetailInfo.Refresh(detail);

        if (detail._MyContent != null)
          ContentInfo.Refresh(detail._MyContent);
      }
      ClearRefreshList();
    }

    #endregion

    #region Caching

    /// <summary>
    /// Appends to the pending list shared by all instances; the Contains check keeps one entry per
    /// instance even though both the constructor and Get(int) call this for the same object.
    /// </summary>
    protected static void AddToCache(Detail detail)
    {
      if (!_CacheList.Contains(detail))
      {
        _CacheList.Add(detail);
      }
    }
    /// <summary>
    /// Loops so that every occurrence of the instance is removed, not just the first.
    /// </summary>
    protected static void RemoveFromCache(Detail detail)
    {
      while (_CacheList.Contains(detail))
      {
        _CacheList.Remove(detail);
      }
    }

    /// <summary>
    /// Moves every pending instance into the dictionary under its current DetailID text. Keying
    /// waits until now because an instance joins the pending list in its constructor, before
    /// DataPortal_Create or ReadData has set _DetailID. Example: a fetched detail queued while its
    /// ID was still 0 ends up under key "42" once ReadData has set DetailID to 42.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        Detail detail = _CacheList[0];
        string cacheKey = detail.DetailID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(cacheKey))
        {
          _CacheByPrimaryKey[cacheKey] = new List<Detail>();
        }
        _CacheByPrimaryKey[cacheKey].Add(detail);
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Returns the first instance stored for the ID, or null if there is none; several instances
    /// can share one key, and the one added earliest wins.
    /// </summary>
    protected static Detail GetCachedByPrimaryKey(int detailID)
    {
      ConvertListToDictionary();
      string cacheKey = detailID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(cacheKey))
      {
        return _CacheByPrimaryKey[cacheKey][0];
      }

      return null;
    }
    #endregion

    #region Exception handling
    /// <summary>
    /// Holds the message of the last data-access failure, or "No Record Found" after a fetch that
    /// matched no row; Get(int) tests for that exact text.
    /// </summary>
    private string _ErrorMessage = string.Empty;
    /// <summary>
    /// Exposes DataPortal error message to client object
    /// </summary>
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }
    #endregion

    /// <summary>
    /// Source of temporary IDs for new, unsaved objects.
    /// </summary>
    private static int _nextDetailID = -1;
    /// <summary>
    /// Post-decrement: the first call returns -1 and leaves -2 for the next call, so each new
    /// object gets a distinct negative ID until an insert replaces it with the value returned by
    /// the database.
    /// </summary>
    public static int NextDetailID
    { get { return _nextDetailID--; } }

    /// <summary>
    /// Marks DetailID as the primary key and identity column for data-bound designers.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int DetailID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DetailID", true);
        return _DetailID;
      }
    }
    public int ContentID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // When a Content object is attached, its ID is copied on every read, so an ID given to
        // that Content when it is inserted shows up here; SQLInsert and SQLUpdate read this
        // property after saving the Content for that reason.
        CanReadProperty("ContentID", true);
        if (_MyContent != null)
          _ContentID = _MyContent.ContentID;

        return _ContentID;
      }
    }

    public Content MyContent
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyContent", true);
        // Lazy load: after ReadData only the ID is known, so the Content is fetched on first
        // access and kept; an ID of 0 means no Content, and null is returned.
        if (_MyContent == null && _ContentID != 0)
          _MyContent = Content.Get(_ContentID);

        return _MyContent;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("MyContent", true);
        // Reference comparison: assigning the same instance again changes nothing and does not
        // mark the object dirty.
        if (!Object.ReferenceEquals(_MyContent, value))
        {
          _MyContent = value;
          // Keeps the stored ID in step with the object, so MyContentRequired and later reads of
          // ContentID agree.
          _ContentID = value.ContentID;
          PropertyHasChanged();
        }

      }
    }

    public int ItemType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ItemType", true);
        return _ItemType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("ItemType", true);
        if (!_ItemType.Equals(value))
        {
          _ItemType = value;
          PropertyHasChanged();
        }
      }
    }

    public string Text
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Text", true);
        return _Text;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("Text", true);
        // Null is stored as an empty string, so the field never holds null and the Equals call
        // below always has a target; Config and UserID follow the same rule.
        if (value == null) value = string.Empty;
        if (!_Text.Equals(value))
        {
          _Text = value;
          PropertyHasChanged();
        }
      }
    }

    public string Config
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Config", true);
        return _Config;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("Config", true);
        if (value == null) value = string.Empty;
        if (!_Config.Equals(value))
        {
          _Config = value;
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// New objects start with the value from DataPortal_Create; a value outside the years 1753 to
    /// 9999, such as an unset DateTime in year 1, is left out of the insert and update commands.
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
        if (!_DTS.Equals(value))
        {
          _DTS = value;
          PropertyHasChanged();
        }
      }
    }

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
        if (!_UserID.Equals(value))
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether this object is dirty.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is dirty; otherwise, <c>false</c>.
    /// </value>
    public override bool IsDirty
    {
      get
      {
        if (base.IsDirty) return true;
        // The object's own changes end the check at once; otherwise the Content is examined with a
        // fresh visited list.
        return IsDirtyList(new List<object>());
      }
    }

    /// <summary>
    /// Walks this object and its Content, sharing one list of visited objects; if the walk comes
    /// back here through the Content, the Contains check answers with this object's own state
    /// instead of recursing forever.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      if (base.IsDirty) return true;

      if (list.Contains(this)) return base.IsDirty;
      list.Add(this);

      return base.IsDirty || (_MyContent != null && _MyContent.IsDirtyList(list));
    }

    public override bool IsValid
    {
      get { return this.IsValidList(new List<object>()); }
    }

    public bool IsValidList(List<object> list)
    {
      // An object that is new and unchanged counts as valid, so the rules it broke at creation do
      // not count until it is edited.
      if (list.Contains(this)) return !(IsNew && !IsDirty) ? base.IsValid : true;
      list.Add(this);

      // Both this object's validity, under the same new-and-unchanged exemption, and the Content's
      // validity must hold; a missing Content does not fail this check, although MyContentRequired
      // may still report it.
      return (!(IsNew && !IsDirty) ? base.IsValid : true)
              && (_MyContent == null || _MyContent.IsValidList(list));
    }

    /// <summary>
    /// Each instance gets a unique value from a static counter instead of DetailID, so two
    /// instances holding the same row still have distinct identity values.
    /// </summary>
    protected override object GetIdValue()
    {
      return MyDetailUnique;
    }

    /// <summary>
    /// Re-entry guard for HasBrokenRules; it is not serialized because it matters only for the
    /// length of one call.
    /// </summary>
    [NonSerialized]
    private bool _CheckingBrokenRules;
    /// <summary>
    /// Returns this object when it has broken rules that count, meaning it is dirty or already
    /// saved; otherwise it asks the Content and returns whatever that reports, or null. While the
    /// flag is set, a nested call that comes back here returns null at once, which ends a
    /// Detail-Content cycle.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules) return null;
        if ((IsDirty || !base.IsNew) && base.BrokenRulesCollection.Count > 0)
        {
          return this;
        }
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules HBRser = null;
          if (_MyContent != null && (HBRser=_MyContent.HasBrokenRules) != null) return HBRser;
          return HBRser;
        }
        finally
        {
          // Reset in finally so an exception from the Content cannot leave the guard set and hide
          // broken rules on later calls.
          _CheckingBrokenRules = false;
        }
      }
    }
    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules HBRser = HasBrokenRules;
        // When this object carries the broken rules, its own collection is returned; otherwise the
        // carrier's collection, or null when nothing is broken.
        return Equals(HBRser) ? base.BrokenRulesCollection : (HBRser!=null?HBRser.BrokenRules:null);
      }
    }
    /// <summary>
    /// Adds the validation rules.
    /// </summary>
    protected override void AddBusinessRules()
    {
      // MyContent uses a custom rule because either the ID or the object satisfies it.
      ValidationRules.AddRule<Detail>(MyContentRequired, "MyContent");
      ValidationRules.AddRule(CommonRules.StringRequired, "Text");
      // Text and Config may be up to 1073741823 characters; UserID is required and may be at most
      // 100.
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Text", 1073741823));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));

      // Extension hooks run last, so they add to the built-in rules; the extension class shown
      // adds none.
      _DetailExtension.AddValidationRules(ValidationRules);

    }
    protected override void AddInstanceBusinessRules()
    {
      _DetailExtension.AddInstanceValidationRules(ValidationRules);
    }
    /// <summary>
    /// Fails only when neither a Content ID nor a Content object is set. Example: New() with no
    /// Content leaves _ContentID at 0 and _MyContent null, so the rule reports "Required".
    /// </summary>
    private static bool MyContentRequired(Detail target, RuleArgs e)
    {
      if (target._ContentID == 0 && target._MyContent==null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }
    /// <summary>
    /// Adds the authorization rules.
    /// </summary>
    protected override void AddAuthorizationRules()
    {
      _DetailExtension.AddAuthorizationRules(AuthorizationRules);

    }
    protected override void AddInstanceAuthorizationRules()
    {
      _DetailExtension.AddInstanceAuthorizationRules(AuthorizationRules);

    }

    /// <summary>
    /// Checks if the current user can add a Detail.
    /// </summary>
    /// <returns>A value indicating if the user can add an object.</returns>
    public static bool CanAddObject()
    {
      // All four permission checks return true, so the SecurityException branches in New, Get,
      // Delete and Save are never taken as written.
      return true;
    }
    /// <summary>
    /// Checks if the current user can retrieve a Detail's properties.
    /// </summary>
    /// <returns>A value indicating if the user can get an object.</returns>
    public static bool CanGetObject()
    {
      return true;
    }
    /// <summary>
    /// Checks if the current user can delete a Detail.
    /// </summary>
    /// <returns>A value indicating if the user can delete an object.</returns>
    public static bool CanDeleteObject()
    {
      return true;
    }
    /// <summary>
    /// Checks if the current user can change a Detail's properties.
    /// </summary>
    /// <returns>A value indicating if the user can edit an object.</returns>
    public static bool CanEditObject()
    {
      return true;
    }

    public int CurrentEditLevel
    {
      // Exposes CSLA's edit level, the number of BeginEdit calls not yet accepted or cancelled.
      get { return EditLevel; }
    }

    private int _DetailID;
    private int _ContentID;
    private Content _MyContent;
    private int _ItemType;
    private string _Text = string.Empty;
    private string _Config = string.Empty;
    private DateTime _DTS = new DateTime();
    private string _UserID = string.Empty;
    /// <summary>
    /// Shared counter behind MyDetailUnique; the pre-increment makes the first instance 1, the
    /// second 2, and so on.
    /// </summary>
    private static int _DetailUnique = 0;
    protected static int DetailUnique
    {
      get { return ++_DetailUnique; }
    }
    public int MyDetailUnique
    {
      get { return _MyDetailUnique; }
    }

    #region Data Access

    private byte[] _LastChanged = new byte[ 8 ];

    /// <summary>
    /// Initializes a new instance of the <see cref="Detail"/> class.
    /// </summary>
    /// <remarks> Do not use to create a Business object. <see cref="New()"/> instead.</remarks>
    protected Detail()
    {
      // Registers in the pending cache. The reader constructor does not chain to this one, so
      // instances built by Get(SafeDataReader) are not cached.
      AddToCache(this);
    }

    /// <summary>
    /// Diagnostic counters shared by all instances: created rises as each instance's fields
    /// initialize, disposed rises on the first Dispose of an instance, and finalized rises on each
    /// finalizer run.
    /// </summary>
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// Field initializers run before any constructor body, so each instance, from either
    /// constructor, has its unique value and creation count before AddToCache sees it.
    /// </summary>
    private int _MyDetailUnique = DetailUnique;
    private bool _Disposed = false;
    private int _CountWhenCreated = IncrementCountCreated;
    private static int IncrementCountCreated
    { get { return ++_CountCreated; } }
    public static int CountCreated
    { get { return _CountCreated; } }
    /// <summary>
    /// Example: 10 created and 7 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed
    { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized
    { get { return _CountCreated - _CountFinalized; } }

    ~Detail()
    {
      _CountFinalized++;
    }
    public void Dispose()
    {
      // Repeat calls return at once, so the disposed count rises only once per instance.
      if (_Disposed) return;

      _CountDisposed++;
      _Disposed = true;

      RemoveFromDictionaries();
    }

    /// <summary>
    /// Removes the instance from the pending list and from the dictionary entry for its current
    /// DetailID, and deletes the key when its list is empty so later lookups for that ID go back to
    /// the database.
    /// </summary>
    private void RemoveFromDictionaries()
    {
      RemoveFromCache(this);

      if (_CacheByPrimaryKey.ContainsKey(DetailID.ToString()))
      { 
        List<Detail> list = _CacheByPrimaryKey[DetailID.ToString()];
        while (list.Contains(this)) list.Remove(this);
        if (list.Count == 0) _CacheByPrimaryKey.Remove(DetailID.ToString());
      }
    }
    /// <summary>
    /// Create a new object.
    /// </summary>
    public static Detail New()
    {
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Detail");
      try
      {
        // DataPortal.Create runs DataPortal_Create below, which sets the temporary ID and
        // defaults; any failure comes back wrapped in DbCslaException.
        return DataPortal.Create<Detail>();
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on Detail.New", e);
      }
    }

    public static Detail New(Content  myContent, int itemType, string text)
    {
      // Values go through the property setters, so each one marks the object dirty and rechecks
      // its rules.
      Detail newDetail = New();
      newDetail.MyContent = myContent;
      newDetail.ItemType = itemType;
      newDetail.Text = text;
      return newDetail;
    }
    public static Detail New(Content  myContent, int itemType, string text, string config, DateTime dts, string userID)
    {
      // Like the three-value overload, but it also sets Config, DTS and UserID over the defaults
      // from DataPortal_Create.
      Detail newDetail = New();
      newDetail.MyContent = myContent;
      newDetail.ItemType = itemType;
      newDetail.Text = text;
      newDetail.Config = config;
      newDetail.DTS = dts;
      newDetail.UserID = userID;
      return newDetail;
    }
    public static Detail MakeDetail(Content  myContent, int itemType, string text, string config, DateTime dts, string userID)
    {
      // Builds and saves in one step when IsSavable; otherwise it returns the unsaved object with
      // ErrorMessage holding one "Failure:" line per broken rule name, so callers tell the two
      // outcomes apart by IsNew or ErrorMessage.
      Detail newDetail = New(myContent, itemType, text, config, dts, userID);
      if (newDetail.IsSavable)
        newDetail = newDetail.Save();
      else
      {
        BrokenRulesCollection bad = newDetail.ValidationRules.GetBrokenRules();
        newDetail._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule b in bad)
        {
          newDetail._ErrorMessage += "\r\n\tFailure: " + b.RuleName;
        }
      }
      return newDetail;
    }
    public static Detail New(Content  myContent, int itemType, string text, string config)
    {
      Detail newDetail = New();
      newDetail.MyContent = myContent;
      newDetail.ItemType = itemType;
      newDetail.Text = text;
      newDetail.Config = config;
      return newDetail;
    }
    public static Detail MakeDetail(Content  myContent, int itemType, string text, string config)
    {
      // Same build-then-save-or-report pattern as the six-value MakeDetail, built from the
      // four-value New.
      Detail newDetail = New(myContent, itemType, text, config);
      if (newDetail.IsSavable)
        newDetail = newDetail.Save();
      else
      {
        BrokenRulesCollection bad = newDetail.ValidationRules.GetBrokenRules();
        newDetail._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule b in bad)
        {
          newDetail._ErrorMessage += "\r\n\tFailure: " + b.RuleName;
        }
      }
      return newDetail;
    }
    /// <summary>
    /// Create an object from the datasource searching by <paramref name="detailID"/>.
    /// </summary>
    /// <remarks>If no object is found, null is returned.</remarks>
    public static Detail Get(int detailID)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a Detail");
      try
      {
        // Cache first: an instance already held for this ID is returned without a database call.
        Detail newDetail = GetCachedByPrimaryKey(detailID);
        if (newDetail == null)
        {
          newDetail = DataPortal.Fetch<Detail>(new PKCriteria(detailID));
          // The fetched object may already be pending from its constructor; AddToCache skips it in
          // that case.
          AddToCache(newDetail);
        }
        // A fetch that finds no row still yields an object, marked only by this message; it is
        // disposed so it leaves the caches, and null is returned.
        if (newDetail.ErrorMessage == "No Record Found")
        {
          newDetail.Dispose();
          newDetail = null;
        }
        return newDetail;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on Detail.Get", e);
      }
    }
    /// <summary>
    /// Create an object from the SafeDataReader
    /// </summary>
    /// <remarks> Returns null if there is nothing left to read in the dr.</remarks>
    public static Detail Get(SafeDataReader dr)
    { return dr.Read() ? new Detail(dr) : null; }
    /// <summary>
    /// Don't call this method use <see cref="Get(SafeDataReader)"/> instead
    /// </summary>
    internal Detail(SafeDataReader dr)
    { ReadData(dr); }
    /// <summary>
    /// Delete an object from the database.
    /// </summary>
    public static void Delete(int detailID)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Detail");
      try
      {
        // Deletes by ID without loading the object; DataPortal runs DataPortal_Delete on a new
        // instance.
        DataPortal.Delete(new PKCriteria(detailID));
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on Detail.Delete", e);
      }
    }

    /// <summary>
    /// Save changes made to this object to the database.
    /// Overrides the base save method to add/edit data in the database for this object.
    /// </summary>
    public override Detail Save()
    {
      if (IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Detail");
      if (IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Detail");
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a Detail");

      try
      {
        // The order matters: dirty objects are recorded before the save clears their state, the
        // caches move from this instance to the returned one, and only then are the read-only
        // views refreshed.
        BuildRefreshList();
        Detail item = base.Save();
        // The instance that was saved leaves both caches, and the returned one is queued to be
        // keyed by its DetailID on the next lookup.
        RemoveFromDictionaries();
        AddToCache(item);
        ProcessRefreshList();
        return item;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on CSLA Save", e);
      }
    }

    #endregion Data Access

    #region Factory Methods

    /// <summary>
    /// RunLocal keeps creation on the calling side, with no trip to a remote data portal.
    /// </summary>
    [RunLocal()]
    private void DataPortal_Create()
    {
      _DetailID = NextDetailID;
      _DTS = _DetailExtension.DefaultDTS;
      _UserID = _DetailExtension.DefaultUserID;
      // Rules are checked at once, so broken rules such as missing Text or Content are known
      // before any property is set.
      ValidationRules.CheckRules();
    }

    // Called when the Business Object is fetched
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.ReadData", GetHashCode());

      try
      {
        // Columns are read by name through CSLA's SafeDataReader, which gives default values in
        // place of database nulls.
        _DetailID = dr.GetInt32("DetailID");
        _ContentID = dr.GetInt32("ContentID");
        _ItemType = dr.GetInt32("ItemType");
        _Text = dr.GetString("Text");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        // Copies the 8 bytes of the LastChanged column into the existing buffer.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        // Marks the object as existing and unchanged, so a later Save updates it instead of
        // inserting it.
        MarkOld();
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.ReadData", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("Detail.ReadData", e);
      }
    }

    // Called when a Business Object is fetched via a CSLA DataPortal call
    // Assumes fetching by Primary Key (PKey) which is usually stored procedures
    // So no Criteria properties are needed, just (int ID) and/or (string TableName, Options)
    // This method is called by the DataPortal or by ReadData(Reader) depending
    // on the object being read.
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.DataPortal_Fetch", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // The open connection is shared through LocalContext so code running within this call
          // can reuse it under the "cn" key.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getDetail";
            command.Parameters.AddWithValue("@DetailID", criteria.DetailID);
            command.CommandTimeout =  Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              // No row: the message is recorded for Get(int) and the method returns without an
              // exception.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
          // The entry is removed only when running on the client; elsewhere the context entry is
          // left in place.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.DataPortal_Fetch", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("Detail.DataPortal_Fetch", e);
      }
    }
    #endregion // Factory Methods

    #region Insert

    /// <summary>
    /// Insert the current object's properties to the datasource.
    /// </summary>
    /// <remarks> See <see cref="SQLInsert()"/> for documentation on how this stored procedure works.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Insert()
    {
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          // The insert itself happens in SQLInsert, which finds the connection through
          // LocalContext.
          SQLInsert();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.DataPortal_Insert", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("Detail.DataPortal_Insert", e);
      }
      finally
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.DataPortal_Insert", GetHashCode());
      }
    }
    /// <summary>
    /// Called when saving this object to the database for the first time. This inserts a new row into the SQL table.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      // Content changes count: an unchanged Detail with a changed Content still goes ahead.
      if (!IsDirty) return;
      try
      {
        // The Content is written first so that ContentID below reads its current ID.
        if (_MyContent != null)
          _MyContent.Update();

        // Needs a caller to have placed the connection under "cn"; DataPortal_Insert does this.
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "addDetail";
          command.Parameters.AddWithValue("@ContentID", ContentID);
          command.Parameters.AddWithValue("@ItemType", _ItemType);
          command.Parameters.AddWithValue("@Text", _Text);
          command.Parameters.AddWithValue("@Config", _Config);
          // Can't write a null date time as a datetime (would be short for nullable datetime) 
          if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
            command.Parameters.AddWithValue("@DTS", _DTS);
          command.Parameters.AddWithValue("@UserID", _UserID);
          // The output parameters return the ID assigned by the database and the new row version,
          // which replace the temporary negative ID and the old version.
          SqlParameter paramDetailID = new SqlParameter("@newDetailID", SqlDbType.Int);
          paramDetailID.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramDetailID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          _DetailID = (int)command.Parameters["@newDetailID"].Value;
          _LastChanged = (byte[])command.Parameters["@newLastChanged"].Value;
        }
        // Marks the object saved, so saving again does not insert a second row.
        MarkOld();
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.SQLInsert", GetHashCode());
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.SQLInsert", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("Detail.SQLInsert", e);
      }
    }
    /// <summary>
    /// Don't call this method.  Use <see cref="SQLInsert()"/> instead.
    /// </summary>
    /// <remarks> Insert the current object's properties to the datasource.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Add(SqlConnection cn, 
		ref int detailID, Content  myContent, int itemType, 
		string text, string config, DateTime dts, string userID)
    {
      // Same addDetail call as SQLInsert, but on a connection the caller supplies and with values
      // passed in; the new ID comes back through detailID and the row version is returned.
      // myContent must not be null, since its ContentID is read.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.Add", 0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "addDetail";
          command.Parameters.AddWithValue("@ContentID", myContent.ContentID);
          command.Parameters.AddWithValue("@ItemType", itemType);
          command.Parameters.AddWithValue("@Text", text);
          command.Parameters.AddWithValue("@Config", config);
          // Can't write a null date time as a datetime (would be short for nullable datetime) 
          if (dts.Year >= 1753 && dts.Year <= 9999)
            command.Parameters.AddWithValue("@DTS", dts);
          command.Parameters.AddWithValue("@UserID", userID);
          SqlParameter paramDetailID = new SqlParameter("@newDetailID", SqlDbType.Int);
          paramDetailID.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramDetailID);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          detailID = (int)command.Parameters["@newDetailID"].Value;
          return (byte[])command.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.Add", e);
        throw new DbCslaException("Detail.Add", e);
      }
    }
    #endregion // Insert

    #region Update

    /// <summary>
    /// Update the current object's properties to the datasource.
    /// </summary>
    /// <remarks> See <see cref="SQLUpdate"/> for documentation on how this stored procedure works.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {
      // Nothing is written when neither this object nor its Content has changes.
      if (!IsDirty)
      {
        return;
      }

      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.DataPortal_Update", GetHashCode());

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
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.DataPortal_Update", e);
        _ErrorMessage = e.Message;
        // An exception whose message ends with "has been edited by another user." is kept in
        // ErrorMessage and not rethrown, so Save returns normally in that case; any other
        // exception is rethrown.
        if (!e.Message.EndsWith("has been edited by another user.")) throw e;
      }
    }
    /// <summary>
    /// Called when saving a modified copy of this object to the database. This updates an existing row in the SQL table.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty)
      {
        return;
      }

      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.SQLUpdate", GetHashCode());

      try
      {
        if (_MyContent != null)
          _MyContent.Update();

        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // When only the Content changed, base.IsDirty is false and only the Content is written;
        // the object is still marked old below.
        if (base.IsDirty)
        { 
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "updateDetail";
            command.Parameters.AddWithValue("@DetailID", _DetailID);
            command.Parameters.AddWithValue("@ContentID", ContentID);
            command.Parameters.AddWithValue("@ItemType", _ItemType);
            command.Parameters.AddWithValue("@Text", _Text);
            command.Parameters.AddWithValue("@Config", _Config);
            // Can't write a null date time as a datetime (would be short for nullable datetime) 
            if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
              command.Parameters.AddWithValue("@DTS", _DTS);
            command.Parameters.AddWithValue("@UserID", _UserID);
            // The row version read earlier goes in as @LastChanged and the returned one replaces
            // it, so the next update sends the current value.
            command.Parameters.AddWithValue("@LastChanged", _LastChanged);
            SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            paramLastChanged.Direction = ParameterDirection.Output;
            command.Parameters.Add(paramLastChanged);
            command.ExecuteNonQuery();
            _LastChanged = (byte[])command.Parameters["@newLastChanged"].Value;
          }    
        }
        MarkOld();
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.SQLUpdate", e);
        _ErrorMessage = e.Message;
        if (!e.Message.EndsWith("has been edited by another user.")) throw e;
      }
    }
    /// <summary>
    /// Writes this object on the connection a caller has placed in LocalContext["cn"], using the
    /// static Add for new objects and the static Update otherwise. When only the Content changed,
    /// nothing is written and the object is not marked old.
    /// </summary>
    internal void Update()
    {
      if (!IsDirty)
      {
        return;
      }

      if (base.IsDirty)
      { 
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (base.IsNew)
          _LastChanged = Add(cn, ref _DetailID, _MyContent, _ItemType, _Text, _Config, _DTS, _UserID);
        else
        { 
        _LastChanged = Update(cn, ref _DetailID, _ContentID, _ItemType, _Text, _Config, _DTS, _UserID, ref _LastChanged);
        }
        MarkOld();
      }
    }

    /// <summary>
    /// Don't call this method. Use <see cref="SQLUpdate"/> instead.
    /// </summary>
    /// <remarks> Update the current objects properties to the datasource.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Update(SqlConnection cn, 
		ref int detailID, int contentID, int itemType, 
		string text, string config, DateTime dts, string userID, ref byte[] lastChanged)
    {
      // Same updateDetail call as SQLUpdate, on a connection the caller supplies; it returns the
      // new row version. detailID and lastChanged are passed by ref but not changed here.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.Update", 0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "updateDetail";
          command.Parameters.AddWithValue("@DetailID", detailID);
          command.Parameters.AddWithValue("@ContentID", contentID);
          command.Parameters.AddWithValue("@ItemType", itemType);
          command.Parameters.AddWithValue("@Text", text);
          command.Parameters.AddWithValue("@Config", config);
          // Can't write a null date time as a datetime (would be short for nullable datetime) 
          if (dts.Year >= 1753 && dts.Year <= 9999)
            command.Parameters.AddWithValue("@DTS", dts);
          command.Parameters.AddWithValue("@UserID", userID);
          command.Parameters.AddWithValue("@LastChanged", lastChanged);
          SqlParameter paramLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          paramLastChanged.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramLastChanged);
          command.ExecuteNonQuery();
          return (byte[])command.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.Update", e);
        throw new DbCslaException("Detail.Update", e);
      }
    }
    #endregion // Update

    #region Delete

    /// <summary>
    /// Carries the ID through the data portal; it is serializable so it can travel to a remote
    /// portal.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private int _DetailID;

      public int DetailID
      { get { return _DetailID; } }
      public PKCriteria(int detailID)
      { _DetailID = detailID; }
    }


    /// <summary>
    /// Delete the current object's properties from the datasource.
    /// </summary>
    /// <remarks> See <see cref="Remove"/> for documentation on how this stored procedure works.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      // Deletes by this object's own ID through the same path as the static Delete.
      DataPortal_Delete(new PKCriteria(_DetailID));
    }

    /// <summary>
    /// Delete the current object's properties from the datasource.
    /// </summary>
    /// <remarks> See <see cref="Remove"/> for documentation on how this stored procedure works.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.DataPortal_Delete",  GetHashCode());

      try
      {
        // Unlike fetch, insert and update, this path does not place the connection in
        // LocalContext.
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = cn.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "deleteDetail";
            command.Parameters.AddWithValue("@DetailID", criteria.DetailID);
            command.ExecuteNonQuery();
          }
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.DataPortal_Delete", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("Detail.DataPortal_Delete", e);
      }
    }
    /// <summary>
    /// Don't call this method.  Use <see cref="DataPortal_DeleteSelf"/> instead.
    /// </summary>
    /// <remarks>Delete the current object's properties from the datasource.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, int detailID)
    {
      // Runs deleteDetail on a connection the caller supplies, so it can take part in a larger
      // operation; failures are logged and wrapped, and no ErrorMessage is set because there is no
      // instance.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.Remove",  0);

      try
      {
        using (SqlCommand command = cn.CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "deleteDetail";
          command.Parameters.AddWithValue("@DetailID", detailID);
          command.ExecuteNonQuery();
        }
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.Remove", e);
        throw new DbCslaException("Detail.Remove", e);
      }
    }
    #endregion // Delete

    #region Exists

    /// <summary>
    /// Data portal create command to check for existence.
    /// </summary>
    [Serializable()]
    private class ExistsCommand : CommandBase
    {
      /// <summary>
      /// Runs through DataPortal.Execute; the class is serializable so _exists, set on the side
      /// that executes, comes back to the caller.
      /// </summary>
      private int _DetailID;
      private bool _exists;
      public bool Exists
      { get { return _exists; } }
      public ExistsCommand(int detailID)
      { _DetailID = detailID; }
      protected override void DataPortal_Execute()
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Detail.DataPortal_Execute", GetHashCode());

        try
        {
          using (SqlConnection cn = Database.WELDAZA_SqlConnection)
          {
            using (SqlCommand command = cn.CreateCommand())
            {
              command.CommandType = CommandType.StoredProcedure;
              command.CommandText = "existsDetail";
              command.Parameters.AddWithValue("@DetailID", _DetailID);
              // The scalar from existsDetail is cast to int, and any count above zero means the
              // row exists.
              int count = (int)command.ExecuteScalar();
              _exists = (count > 0);
            }
          }
        }
        catch (Exception e)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("Detail.DataPortal_Execute", e);
          throw new DbCslaException("Detail.DataPortal_Execute", e);
        }
      }
    }

    /// <summary>
    /// Determines if an object exists with the supplied criteria.
    /// </summary>
    public static bool Exists(int detailID)
    {
      try
      {
        ExistsCommand command = DataPortal.Execute<ExistsCommand>(new ExistsCommand(detailID));
        return command.Exists;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on Detail.Exists", e);
      }
    }
    #endregion // Exists

    #region Static Fields

    /// <summary>
    /// Logger named after the declaring type, which reflection finds in the static initializer.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    // cache variables
    private static List<Detail> _CacheList = new List<Detail>();

    // use a primary key dictionary but with a List of entries
    // so you can have multiple items with the same primary key
    private static Dictionary<string, List<Detail>> _CacheByPrimaryKey = new Dictionary<string, List<Detail>>();

    #endregion // Static Fields

    #region Extension

    /// <summary>
    /// Defaults and rule hooks for the class. Every hook here does nothing, and DetailExtension
    /// overrides none of them, so only the two defaults have an effect.
    /// </summary>
    [Serializable]
    private class extensionBase
    {
      /// <summary>
      /// Read in DataPortal_Create, so each new object is stamped with its creation time.
      /// </summary>
      public virtual DateTime DefaultDTS
      { get { return DateTime.Now; } }

      /// <summary>
      /// Returns ObvolorSettings.UserID, which DataPortal_Create stores on each new object.
      /// </summary>
      public virtual string DefaultUserID
      { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }


      public virtual void AddAuthorizationRules(AuthorizationRules rules)
      { /* do nothing */ }

      public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules)
      { /* do nothing */ }

      public virtual void AddValidationRules(ValidationRules rules)
      { /* do nothing */ }

      public virtual void AddInstanceValidationRules(ValidationRules rules)
      { /* do nothing */ }
    }

    [Serializable]
    private class DetailExtension : extensionBase
    { }

    /// <summary>
    /// Per-instance extension object that the rule-adding overrides and DataPortal_Create call
    /// into.
    /// </summary>
    private DetailExtension _DetailExtension = new DetailExtension();

    #endregion // Extension
  }
}
