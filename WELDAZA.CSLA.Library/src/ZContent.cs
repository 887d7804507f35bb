/*
 * Keeps one database row, keyed by ContentID and holding OldStepSequence plus an 8-byte row
 * version, as a CSLA business object that loads, inserts, updates and deletes it through stored
 * procedures. The static factories go through the DataPortal, which calls back into the
 * DataPortal_ methods. Those methods put their SqlConnection in
 * ApplicationContext.LocalContext["cn"] so SQLInsert and SQLUpdate can reuse it. A parent Content
 * can instead save this object as a child through Update(Content) or the static Add, Update and
 * Remove helpers, which take the caller's connection. Instances are tracked in a static cache that
 * Get reads before going to the database, and Save and Dispose keep that cache current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Security;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// This is a generated CSLA .NET business object.
  /// </summary>
  [Serializable]
  [TypeConverter (typeof(ZContentConverter))]
  public class ZContent : BusinessBase<ZContent>, IDisposable, IVEHasBrokenRules
  {
    #region Business Rules
    /// <summary>
    /// Instances that were dirty when Save began; each is passed to ZContentInfo.Refresh after the
    /// save succeeds, and the list is then emptied.
    /// </summary>
    private List<ZContent> _RefreshZContents = new List<ZContent>();
    /// <summary>
    /// Holds the last failure text: an exception message from data access, the "No Record Found"
    /// marker from DataPortal_Fetch, or the broken rule names built by MakeZContent.
    /// </summary>
    private string _ErrorMessage = string.Empty;


    /// <summary>
    /// The error message for the object.
    /// </summary>
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    /// <summary>
    /// Captures this object only while it is dirty, so saving an unchanged object triggers no
    /// refresh.
    /// </summary>
    private void AddToRefreshList(List<ZContent> refreshZContents)
    {
      if (this.IsDirty) refreshZContents.Add(this);
    }

    private void ClearRefreshList()
    {
      _RefreshZContents = new List<ZContent>();
    }

    /// <summary>
    /// Must run before base.Save, because a successful save leaves the object clean and
    /// AddToRefreshList would then add nothing.
    /// </summary>
    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshZContents);
    }

    /// <summary>
    /// Each captured object is refreshed and the list is reset, so the next Save starts with an
    /// empty list.
    /// </summary>
    private void ProcessRefreshList()
    {
      foreach (ZContent item in _RefreshZContents)
      {
        ZContentInfo.Refresh(item);
      }
      ClearRefreshList();
    }

    #endregion // Business Rules

    #region Constructor

    /// <summary>
    /// Queues each instance built through this constructor in the pending cache list, including
    /// objects the DataPortal creates for New and Get.
    /// </summary>
    protected ZContent()
    {
      AddToCache(this);
    }

    #endregion // Constructor

    #region Locked List Cache

    /// <summary>
    /// Adds an instance once; a second call for the same instance leaves the list unchanged.
    /// </summary>
    protected static void AddToCache(ZContent zContent)
    {
      if (!_CacheList.Contains(zContent)) _CacheList.Add(zContent);
    }

    protected static void RemoveFromCache(ZContent zContent)
    {
      while (_CacheList.Contains(zContent)) _CacheList.Remove(zContent);
    }

    /// <summary>
    /// Moves every pending instance into _CacheByPrimaryKey under its ContentID text. For example,
    /// two instances with ContentID 42 both end up in the list under "42". The move waits until
    /// lookup time because ContentID is still 0 when the constructor queues an instance.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        ZContent zContent = _CacheList[0];

        // Reads the property, so an instance linked to a Content takes that Content's ContentID as
        // its key.
        string _PrimaryKey = zContent.ContentID.ToString();

        if (!_CacheByPrimaryKey.ContainsKey(_PrimaryKey))
        {
          _CacheByPrimaryKey[_PrimaryKey] = new List<ZContent>();
        }

        _CacheByPrimaryKey[_PrimaryKey].Add(zContent);
        // Taking from the front until the list is empty moves instances in creation order.
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Flushes pending instances first, so objects built since the last lookup are found too;
    /// returns null when no instance has this key.
    /// </summary>
    protected static ZContent GetCachedByPrimaryKey(int contentID)
    {
      ConvertListToDictionary();
      string _PrimaryKey = contentID.ToString();

      // return first entry from the list of items associated with a primary key
      if (_CacheByPrimaryKey.ContainsKey(_PrimaryKey)) return _CacheByPrimaryKey[_PrimaryKey][0];

      return null;
    }

    #endregion // Locked List Cache

    #region Properties

    /// <summary>
    /// Filled from the database row; the ContentID getter overwrites it from _MyContent when one is
    /// linked.
    /// </summary>
    private int _ContentID;
    [System.ComponentModel.DataObjectField(true, true)]
    public int ContentID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ContentID", true);
        // A linked Content wins: its ContentID replaces the stored one on every read, which is how
        // an object made with New(myContent) gets its key.
        if (this._MyContent != null) _ContentID = _MyContent.ContentID;
        return _ContentID;
      }
    }

    private Content _MyContent;
    [System.ComponentModel.DataObjectField(true, true)]
    public Content MyContent
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyContent", true);
        // Loads the Content lazily by key when only the id is known; with id 0 and no Content,
        // null is returned.
        if (this._MyContent == null && this._ContentID != 0) this._MyContent = Content.Get(this._ContentID);
        return _MyContent;
      }
    }

    private string _OldStepSequence = string.Empty;
    public string OldStepSequence
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("OldStepSequence", true);
        return _OldStepSequence;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("OldStepSequence", true);
        // Null is stored as empty, which the StringRequired rule then reports as broken.
        if (value == null) value = string.Empty;
        if (!_OldStepSequence.Equals(value))
        {
          _OldStepSequence = value;
          // Truncating to 32 characters matches the StringMaxLength rule, so a 40-character value
          // keeps only its first 32.
          if (_OldStepSequence.Length > 32) _OldStepSequence = _OldStepSequence.Substring(0, 32);
          // Marks the object dirty and re-checks the rules for this property.
          PropertyHasChanged();
        }
      }
    }
    /// <summary>
    /// SQL Server row version of the row as last read or written; updates send it for the
    /// concurrency check, and each write replaces it with the value returned.
    /// </summary>
    private byte[] _LastChanged = new byte[8];
    #endregion // Properties

    #region IsDirty, IsValid, IsNew, IsDeleted

    public override bool IsDirty
    {
      get
      {
        return base.IsDirty;
      }
    }

    /// <summary>
    /// Gives the same answer as IsDirty; the list is not read.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      return base.IsDirty;
    }

    public override bool IsValid
    {
      get
      {
        // A new object nobody has edited counts as valid even though its empty OldStepSequence
        // breaks StringRequired.
        return (IsNew && !IsDirty) || base.IsValid;
      }
    }

    /// <summary>
    /// Same result as IsValid; the list is not read.
    /// </summary>
    public bool IsValidList(List<object> list)
    {
      return (IsNew && !IsDirty) || base.IsValid;
    }

    #endregion // IsDirty, IsValid

    #region Shared Business Rules 

    /// <summary>
    /// Reports the per-instance serial number, not ContentID, as the CSLA identity value, so two
    /// instances fetched for the same row are told apart.
    /// </summary>
    protected override object GetIdValue()
    {
      return this.MyZContentUnique;
    }

    #endregion // Shared Business Rules

    #region IVEHasBrokenRules
    /// <summary>
    /// Not serialized; it only guards a single call of HasBrokenRules.
    /// </summary>
    [NonSerialized]
    private bool _CheckingBrokenRules = false;

    /// <summary>
    /// Returns this object when it is dirty or already persisted and has broken rules, otherwise
    /// null; the flag makes a re-entrant call return null.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules) return null;
        if ((IsDirty || !IsNew) && this.BrokenRulesCollection.Count > 0) return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules hbr = null;
          return hbr;
        }
        finally
        {
          _CheckingBrokenRules = false;
        }
      }
    }

    /// <summary>
    /// Yields this object's broken rules when HasBrokenRules points at itself, and null when
    /// nothing is reported.
    /// </summary>
    public BrokenRulesCollection BrokenRules { get { IVEHasBrokenRules hbr = HasBrokenRules; return this.Equals(hbr) ? this.BrokenRulesCollection : hbr == null ? null : hbr.BrokenRules; } }

    #endregion // IVEHasBrokenRules

    #region ValidationRules

    /// <summary>
    /// OldStepSequence must be non-empty and at most 32 characters; the extension hook adds
    /// nothing, because ZContentExtension keeps the empty base methods.
    /// </summary>
    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule(CommonRules.StringRequired, "OldStepSequence");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("OldStepSequence", 32));
      _ZContentExtension.AddValidationRules(ValidationRules);
    }

    protected override void AddInstanceBusinessRules()
    {
      _ZContentExtension.AddInstanceValidationRules(ValidationRules);
    }

    #endregion // ValidationRules

    #region Authorization Rules

    protected override void AddAuthorizationRules()
    {
      _ZContentExtension.AddAuthorizationRules(AuthorizationRules);
    }

    protected override void AddInstanceAuthorizationRules()
    {
      _ZContentExtension.AddInstanceAuthorizationRules(AuthorizationRules);
    }

    /// <summary>
    /// Each of these permission checks returns true, so the SecurityException branches in the
    /// factories and Save are not reached.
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
    /// Exposes CSLA's n-level undo depth, which rises with each BeginEdit.
    /// </summary>
    public int CurrentEditLevel
    {
         get
         {
            return EditLevel;
         }
    }

    #endregion // AuthorizationRules

    #region MyZContentUnique

    /// <summary>
    /// Increments the shared counter and returns the new value, so the first instance gets 1 and
    /// the second gets 2.
    /// </summary>
    protected static int ZContentUnique
    {
         get
         {
             return _ZContentUnique = _ZContentUnique + 1;
        }
    }

    public int MyZContentUnique
    {
         get
         {
            return _MyZContentUnique;
         }
    }

    #endregion // MyZContentUnique

    #region Bookkeeping
    /// <summary>
    /// Assigned once at construction; the field is not serialized, so a serialized copy does not
    /// carry this number.
    /// </summary>
    [NonSerialized]
    private int _MyZContentUnique = ZContentUnique;
    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private bool _Disposed = false;
    /// <summary>
    /// Pending instances whose key had not been read when they were queued; see
    /// ConvertListToDictionary.
    /// </summary>
    private static List<ZContent> _CacheList = new List<ZContent>();
    /// <summary>
    /// Instances grouped by ContentID text; several can share one key, and lookups return the
    /// first.
    /// </summary>
    private static Dictionary<string, List<ZContent>> _CacheByPrimaryKey = new Dictionary<string, List<ZContent>>();
    private static int _ZContentUnique = 0;

    /// <summary>
    /// Creation serial number, taken from IncrementCountCreated when the field initializer runs.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _CountCreated = 0;

    private static int IncrementCountCreated
    {
      get
      {
        return _CountCreated = _CountCreated + 1;
      }
    }

    public static int CountCreated
    {
      get
      {
        return _CountCreated;
      }
    }

    private static int _CountDisposed = 0;

    /// <summary>
    /// Instances created but not yet disposed; for example, 10 created and 3 disposed gives 7.
    /// </summary>
    public static int CountNotDisposed
    {
      get
      {
        return _CountCreated - _CountDisposed;
      }
    }

    private static int _CountFinalized = 0;

    /// <summary>
    /// Same count for finalization, which the destructor records.
    /// </summary>
    public static int CountNotFinalized
    {
      get
      {
        return _CountCreated - _CountFinalized;
      }
    }

    ~ZContent() // Destructor
    {
      _CountFinalized++;
    }

    #region IDisposable Implementation

    public void Dispose()
    {
      // Repeat calls do nothing, so each instance counts at most once in _CountDisposed.
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      RemoveFromDictionaries();
    }

    /// <summary>
    /// Removes every occurrence from both caches and drops an emptied key, so a later Get for that
    /// ContentID goes to the database.
    /// </summary>
    private void RemoveFromDictionaries()
    {
      ZContent.RemoveFromCache(this);

      if (_CacheByPrimaryKey.ContainsKey(this.ContentID.ToString()))
      {
        List<ZContent> list = _CacheByPrimaryKey[this.ContentID.ToString()];
        while (list.Contains(this)) list.Remove(this);
        if (list.Count == 0) _CacheByPrimaryKey.Remove(this.ContentID.ToString());
      }
    }

    #endregion // IDisposable Implementation
    #endregion // Bookkeeping

    #region Factory Methods

    /// <summary>
    /// DataPortal.Create runs DataPortal_Create, and any failure is wrapped in DbCslaException.
    /// </summary>
    public static ZContent New()
    {
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a ZContent");
      try
      { 
        return DataPortal.Create<ZContent>();
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ZContent.New", ex);
      }
    }

    public static ZContent New(Content myContent, string oldStepSequence)
    {
      // _MyContent is set directly without marking the object dirty; setting OldStepSequence
      // through the property then marks it dirty and re-checks the rules.
      ZContent newObj = ZContent.New();
      newObj._MyContent = myContent;
      newObj.OldStepSequence = oldStepSequence;
      return newObj;
    }

    /// <summary>
    /// Saves at once when IsSavable is true and returns the saved copy; otherwise it returns the
    /// unsaved object with ErrorMessage set to "Failed Validation:" followed by one line per broken
    /// rule name.
    /// </summary>
    public static ZContent MakeZContent(Content myContent, string oldStepSequence)
    {
      ZContent newObj = ZContent.New(myContent, oldStepSequence);
      if (newObj.IsSavable) newObj = newObj.Save();
      else
      {
        BrokenRulesCollection bad = newObj.ValidationRules.GetBrokenRules();
        newObj._ErrorMessage = "Failed Validation:";
        foreach (BrokenRule rule in bad)
          newObj._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
      }
      return newObj; ;
    }

    /// <summary>
    /// Creates a clean child instance for the given content.
    /// </summary>  
    /// <param name="myContent">Parent.</param>
    public static ZContent New(Content myContent)
    {
      // Marked clean and as a child, so the parent saves it through Update(Content); while
      // untouched it counts as valid.
      ZContent newObj = ZContent.New();
      newObj._MyContent = myContent;
      newObj.MarkClean();
      newObj.MarkAsChild();
      return newObj;
    }

    /// <summary>
    /// Returns the cached instance if there is one, otherwise fetches it; the fetched object was
    /// already queued by its constructor, so AddToCache ignores the repeat.
    /// </summary>
    public static ZContent Get(int contentID)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a ZContent");
      try
      {
        ZContent cached = GetCachedByPrimaryKey(contentID);
        if (cached == null)
        {
          cached = DataPortal.Fetch<ZContent>(new PKCriteria(contentID));
          ZContent.AddToCache(cached);
        }
        // A fetch that found no row sets this marker instead of throwing; the object is then
        // removed from the caches and null is returned.
        if (cached.ErrorMessage == "No Record Found") 
        { 
          cached.Dispose(); 
          cached = null; 
        }
        return cached;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ZContent.Get", ex);
      }
    }

    /// <summary>
    /// Advances the reader one row and builds an object from it, or returns null when no row
    /// remains.
    /// </summary>
    public static ZContent Get(SafeDataReader dr)
    {
      if (dr.Read())
        return new ZContent(dr);
      else
        return null;
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Does not chain to the protected constructor, so objects built from a reader are not added to
    /// the cache.
    /// </summary>
    internal ZContent(SafeDataReader dr)
    {
      ReadData(dr);
    }

    #endregion

    #region Delete

    /// <summary>
    /// Deletes by key through DataPortal_Delete without loading the object.
    /// </summary>
    public static void Delete(int contentID)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a ZContent");
      try
      {
        DataPortal.Delete(new PKCriteria(contentID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ZContent.Delete", ex);
      }
    }

    #endregion

    #region Save

    public override ZContent Save()
    {
      if (this.IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a ZContent");
      if (this.IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a ZContent");
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a ZContent");
      try
      {
        BuildRefreshList();
        // base.Save returns a new instance, so the old one leaves the caches and the result is
        // cached in its place before the refresh runs.
        ZContent result = base.Save();
        RemoveFromDictionaries();
        ZContent.AddToCache(result);
        ProcessRefreshList();
        return result;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CSLA Save", ex);
      }
    }

    #endregion
    #region Data Access partial
    /// <summary>
    /// RunLocal makes creation run where it is called; checking rules here means a new object
    /// starts with StringRequired broken for the empty OldStepSequence.
    /// </summary>
    [RunLocal]
    private void DataPortal_Create()
    {
      base.ValidationRules.CheckRules();
    }

    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.ReadData", this.GetHashCode());
      try
      {
        this._ContentID = dr.GetInt32("ContentID");
        this._OldStepSequence = dr.GetString("OldStepSequence");
        // Copies the 8-byte row version into the existing buffer.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        // Marks the object as existing and clean, so its next Save becomes an update.
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.ReadData", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("ZContent.ReadData", ex);
      }
    }

    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Published so code running in this call can reuse the connection; it is removed
          // afterwards only when running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getZContent";
            cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // A missing row is recorded in ErrorMessage rather than thrown; Get checks that text
              // and returns null.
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
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("ZContent.DataPortal_Fetch", ex);
      }
    }

    /// <summary>
    /// The attribute runs the insert inside a TransactionScope, as it does for the other write
    /// methods.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Insert()
    {
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          // SQLInsert takes the connection back out of LocalContext, so it must be stored first.
          SQLInsert();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.DataPortal_Insert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("ZContent.DataPortal_Insert", ex);
      }
      finally
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.DataPortal_Insert", this.GetHashCode());
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      // An unchanged object writes nothing.
      if (!IsDirty) return;
      try
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addZContent";
          // Uses the property, so the key comes from a linked Content when one is set.
          cm.Parameters.AddWithValue("@ContentID", ContentID);
          cm.Parameters.AddWithValue("@OldStepSequence", _OldStepSequence);
          SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          param.Direction = ParameterDirection.Output;
          cm.Parameters.Add(param);
          cm.ExecuteNonQuery();
          // The new row version comes back through the output parameter; keeping it lets the next
          // update pass its concurrency check.
          _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
        }
        MarkOld();
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.SQLInsert", this.GetHashCode());
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("ZContent.SQLInsert", ex);
      }
    }

    /// <summary>
    /// Inserts a row on the caller's connection for a child save and returns the new row version
    /// without changing any instance.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Add(SqlConnection cn, Content myContent, string oldStepSequence)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.Add", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addZContent";
          cm.Parameters.AddWithValue("@ContentID", myContent.ContentID);
          cm.Parameters.AddWithValue("@OldStepSequence", oldStepSequence);
          SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          param.Direction = ParameterDirection.Output;
          cm.Parameters.Add(param);
          cm.ExecuteNonQuery();
          return (byte[])cm.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.Add", ex);
        throw new DbCslaException("ZContent.Add", ex);
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {
      // Nothing is written for an unchanged object.
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.DataPortal_Update", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          SQLUpdate();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // An error whose message ends in "has been edited by another user." is kept in
        // ErrorMessage and swallowed; any other error is rethrown.
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.SQLUpdate", this.GetHashCode());
      try
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (IsDirty)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "updateZContent";
            cm.Parameters.AddWithValue("@ContentID", ContentID);
            cm.Parameters.AddWithValue("@OldStepSequence", _OldStepSequence);
            // The stored row version lets updateZContent detect a row that changed since it was
            // read.
            cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
            SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
            param.Direction = ParameterDirection.Output;
            cm.Parameters.Add(param);
            cm.ExecuteNonQuery();
            _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
          }
        }
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }

    /// <summary>
    /// Child path, used with the parent's connection already in LocalContext["cn"]. New objects go
    /// through Add and existing ones through Update; either way the returned row version is kept
    /// and the object is marked old.
    /// </summary>
    internal void Update(Content content)
    {
      if (!IsDirty) return;
      if (IsDirty)
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (this.IsNew)
          _LastChanged = Add(cn, content, _OldStepSequence);
        else
          _LastChanged = Update(cn, content.ContentID, _OldStepSequence, ref _LastChanged);
        MarkOld();
      }
    }

    /// <summary>
    /// Updates on the caller's connection, sends lastChanged for the concurrency check, and returns
    /// the new row version for the caller to store.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static byte[] Update(SqlConnection cn, int contentID, string oldStepSequence, ref byte[] lastChanged)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.Update", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "updateZContent";
          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.Parameters.AddWithValue("@OldStepSequence", oldStepSequence);
          cm.Parameters.AddWithValue("@LastChanged", lastChanged);
          SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          param.Direction = ParameterDirection.Output;
          cm.Parameters.Add(param);
          cm.ExecuteNonQuery();
          return (byte[])cm.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.Update", ex);
        throw new DbCslaException("ZContent.Update", ex);
      }
    }

    /// <summary>
    /// Deletes by the stored _ContentID through the same path as Delete(int).
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      DataPortal_Delete(new PKCriteria(this._ContentID));
    }

    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.DataPortal_Delete", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deleteZContent";
            cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            cm.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("ZContent.DataPortal_Delete", ex);
      }
    }

    /// <summary>
    /// Deletes on the caller's connection, for use inside a parent's save.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, int contentID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.Remove", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "deleteZContent";
          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.Remove", ex);
        throw new DbCslaException("ZContent.Remove", ex);
      }
    }

    #endregion
    #region Exists Command

    /// <summary>
    /// Command the DataPortal executes to ask existsZContent whether a row exists; a result above 0
    /// means it does.
    /// </summary>
    [Serializable()]
    private class ExistsCommand : CommandBase
    {

      private int _ContentID;
      private bool _exists;
      public bool Exists
      {
        get { return _exists; }
      }
      public ExistsCommand(int contentID)
      {
        this._ContentID = contentID;
      }
      protected override void DataPortal_Execute()
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContent.DataPortal_Execute", this.GetHashCode());
        try
        {
          using (SqlConnection cn = Database.WELDAZA_SqlConnection)
          {
            using (SqlCommand cm = cn.CreateCommand())
            {
              cm.CommandType = CommandType.StoredProcedure;
              cm.CommandText = "existsZContent";
              cm.Parameters.AddWithValue("@ContentID", this._ContentID);
              Int32 result = (Int32)cm.ExecuteScalar();
              _exists = (result > 0);
            }
          }
        }
        catch (Exception ex)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContent.DataPortal_Execute", ex);
          throw new DbCslaException("ZContent.DataPortal_Execute", ex);
        }
      }
    }

    #endregion // Exists Command



    /// <summary>
    /// Provides a method of checking if the object exists in the database
    /// </summary>
    /// <param name="contentID"></param>
    /// <returns></returns>
    public static bool Exists(int contentID)
    {
      try
      {
        // The DataPortal returns the executed command, and its Exists flag holds the answer.
        ExistsCommand cmd = DataPortal.Execute<ExistsCommand>(new ExistsCommand(contentID));
        return cmd.Exists;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ZContent.Exists", ex);
      }

    }
    #region PKCriteria
    /// <summary>
    /// Carries the key to DataPortal_Fetch and DataPortal_Delete; it is serializable so it can
    /// cross a remote portal.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private int _ContentID;
 
      public int ContentID
      {
        get { return _ContentID; }
      }

      public PKCriteria(int contentID)
      {
        this._ContentID = contentID;
      }
    }

    /// <summary>
    /// Per-instance hook object whose methods feed the rule registration methods above.
    /// </summary>
    private ZContentExtension _ZContentExtension = new ZContentExtension();

    /// <summary>
    /// Empty virtual hooks that a derived extension can override to add rules.
    /// </summary>
    [Serializable()]
    private class extensionBase
    {
      public virtual void AddAuthorizationRules(AuthorizationRules rules)
      {
      }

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
    /// Overrides nothing, so every hook stays empty.
    /// </summary>
    [Serializable()]
    private class ZContentExtension : extensionBase
    { 
}
    #endregion
  }
}
