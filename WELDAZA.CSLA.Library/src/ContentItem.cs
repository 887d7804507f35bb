/*
 * Represents one Item row as an editable CSLA child object. It is either built new with default
 * values or filled from one SafeDataReader row, and is then written through Insert, Update or
 * DeleteSelf on the SqlConnection stored in ApplicationContext.LocalContext under "cn". ItemID and
 * PreviousID are cached IDs that load their Item objects lazily, and an already loaded object's ID
 * takes precedence over the cached one. Validation requires a UserID of at most 100 characters,
 * and broken-rule lookup falls through to the loaded related Item. Static counters record how many
 * instances were created, disposed and finalized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.Security;
using Csla.Validation;
using Database = WELDAZA.CSLA.Library.Database;
using Csla.Data;
using log4net;
using Jaldalin.Base.Library;
namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// ContentItem (editable child object).<br/>
  /// This is a generated <see cref="ContentItem"/> business object.
  /// </summary>
  /// <remarks>
  /// This class is an item of <see cref="ContentItems"/> collection.
  /// </remarks>
  [Serializable()]
  [TypeConverter(typeof(ContentItemConverter))]
  public class ContentItem : BusinessBase<ContentItem>, IVEHasBrokenRules, IDisposable
  {
    /// <summary>
    /// One logger is shared by all instances and named after the declaring type; Fetch writes its
    /// debug and error entries here.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private string _ErrorMessage = string.Empty;

    // properties
    private int _ItemID;
    private Item _MyItem;
    private int? _PreviousID;
    private Item _MyPrevious;
    DateTime _DTS = new DateTime();
    string _UserID = string.Empty;
    /// <summary>
    /// Row version bytes: Fetch fills this buffer, and it is replaced by the value that Item.Add or
    /// Item.Update returns.
    /// </summary>
    byte[] _LastChanged = new byte[8];

    /// <summary>
    /// Reentrancy flag for HasBrokenRules; because it is not serialized, a deserialized copy starts
    /// with it false.
    /// </summary>
    [NonSerialized()]
    private bool _CheckingBrokenRules = false;

    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    #region Business Properties and Methods

    #region Properties
    /// <summary>
    /// Gets the Item ID value
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int ItemID
    {
      get
      {
        CanReadProperty("ItemID", true);
        // Once the Item object is loaded, its ID overwrites the cached field so the two stay in
        // step.
        if (_MyItem != null)
          _ItemID = _MyItem.ItemID;
        return _ItemID;
      }
    }

    /// <summary>
    /// Gets the Item
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public Item MyItem
    {
      get
      {
        CanReadProperty("MyItem", true);
        // An ID of 0 means there is no related item, so nothing is fetched; otherwise Item.Get
        // runs once and its result is kept.
        if (_MyItem == null && _ItemID != 0)
          _MyItem = Item.Get(_ItemID);
        return _MyItem;
      }
    }

    /// <summary>
    /// Gets the Previous ID value
    /// </summary>
    public int? PreviousID
    {
      get
      {
        CanReadProperty("PreviousID", true);
        if (_MyPrevious != null)
          _PreviousID = _MyPrevious.ItemID;
        return _PreviousID;
      }
    }

    /// <summary>
    /// Gets and sets the Previous item
    /// </summary>
    public Item MyPrevious
    {
      get
      {
        CanReadProperty("MyPrevious", true);
        // A null PreviousID means there is no previous item, so no lookup is made.
        if (_MyPrevious == null && _PreviousID != null)
          _MyPrevious = Item.Get((int)_PreviousID);
        return _MyPrevious;
      }
      set
      {
        CanWriteProperty("MyPrevious", true);
        // Effective IDs are compared, not references. With _PreviousID 5, assigning an Item whose
        // ItemID is 5 changes nothing and raises no PropertyHasChanged; assigning null compares 5
        // with null, so both fields are cleared.
        if ((_MyPrevious == null ? _PreviousID : _MyPrevious.ItemID) != (value == null ? null : (int?)value.ItemID))
        {
          _MyPrevious = value;
          _PreviousID = (value == null ? null : (int?)value.ItemID);
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// Gets and sets the DTS value
    /// </summary>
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

    /// <summary>
    /// Gets and sets the UserID value
    /// </summary>
    public string UserID
    {
      get
      {
        CanReadProperty("UserID", true);
        return _UserID;
      }
      set
      {
        CanWriteProperty("UserID", true);
        // Null is turned into an empty string, so StringRequired reports the missing value.
        if (value == null) value = string.Empty;
        if (_UserID != value)
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }


    #endregion
    #region IsDirty, IsValid
    protected override object GetIdValue()
    {
      // Each instance has its own number, so CSLA equality separates two objects that hold the
      // same ItemID.
      return MyContentItemUnique;
    }

    public override bool IsDirty
    {
      get { return base.IsDirty; }
    }

    public bool IsDirtyList(List<object> list)
    {
      return IsDirty;
    }

    public override bool IsValid
    {
      // A new object the user has not edited reports valid, even though the constructor already
      // ran the rules.
      get { return ((IsNew && !IsDirty) ? true : base.IsValid); }
    }

    public bool IsValidList(List<object> list)
    {
      return ((IsNew && !IsDirty) ? true : base.IsValid);
    }

    #endregion
    #region HasBrokenRules
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        // A nested call that returns here while a check is in progress gets null, which stops a
        // loop through the related Item.
        if (_CheckingBrokenRules)
          return null;
        // This object's own broken rules take precedence over those of the related item.
        if (BrokenRulesCollection.Count > 0)
          return (IVEHasBrokenRules)this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules tmpBroken = null;
          // Only an already loaded _MyItem is checked, so this never fetches from the database.
          if (_MyItem != null && (tmpBroken = _MyItem.HasBrokenRules) != null) return tmpBroken;
          return tmpBroken;
        }
        finally
        {
          // The finally block clears the flag even if the Item's check throws.
          _CheckingBrokenRules = false;
        }
      }
    }

    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules tmp = HasBrokenRules;
        // HasBrokenRules returns this object when its own rules are broken; otherwise the result
        // is the related item's collection or null.
        if (this.Equals(tmp))
          return this.BrokenRulesCollection;
        return tmp == null ? null : tmp.BrokenRules;
      }
    }
    #endregion
    #region Business Rules
    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
    }

    #endregion
    #region Authorization Rules
    protected override void AddAuthorizationRules()
    {

    }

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
    #endregion

    /// <summary>
    /// Exposes the CSLA undo edit level.
    /// </summary>
    public int CurrentEditLevel { get { return EditLevel; } }

    private static int _ContentItemUnique = 0;
    /// <summary>
    /// Each read increments the counter, so the initializer below numbers instances 1, 2, 3 and so
    /// on.
    /// </summary>
    private static int ContentItemUnique { get { return ++_ContentItemUnique; } }
    private readonly int _MyContentItemUnique = ContentItemUnique;
    public int MyContentItemUnique { get { return _MyContentItemUnique; } }

    #endregion

    #region Factory Methods

    internal static ContentItem New()
    {
      return new ContentItem();
    }

    internal static ContentItem Get(SafeDataReader dr)
    {
      return new ContentItem(dr);
    }

    #endregion

    #region Constructor

    public ContentItem()
    { /* require use of factory method */
      // As a child, the object is saved through its parent list rather than on its own.
      MarkAsChild();
      // The ID from Item.NextItemID is only provisional, because Insert passes _ItemID by ref to
      // Item.Add.
      _ItemID = Item.NextItemID;
      // The extension field is set by its initializer, which runs before this body, so it is not
      // null here.
      _DTS = _ContentItemExtension.DefaultDTS;
      _UserID = _ContentItemExtension.DefaultUserID;
      // The rules run at once, so a blank UserID shows as a broken rule right away.
      ValidationRules.CheckRules();
    }


    internal ContentItem(SafeDataReader dr)
    {
      MarkAsChild();
      // Fetch ends with MarkOld, so a loaded object is neither new nor dirty.
      Fetch(dr);
    }

    #endregion

    #region IDisposable Members and Counting

    private static int _CountCreated = 0;
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    private static int _CountDisposed = 0;
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    private static int _CountFinalized = 0;
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    private bool _Disposed = false;
    /// <summary>
    /// This initializer increments the static created count once per instance.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

    /// <summary>
    /// The finalizer and Dispose each bump a counter; CountNotDisposed and CountNotFinalized
    /// subtract these from the created count.
    /// </summary>
    ~ContentItem()
    {
      _CountFinalized++;
    }
    public void Dispose()
    {
      // Repeated Dispose calls are counted only once.
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
    }

    #endregion


    #region Data Access

    private void Fetch(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] ContentItem.FetchDR", GetHashCode());
      try
      {
        // value properties
        _ItemID = dr.GetInt32("ItemID");
        _PreviousID = (int?)dr.GetValue("PreviousID");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        // Copies 8 bytes into the existing buffer, starting at offset 0.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("ContentItem.FetchDR", ex);
        // The error is logged first, then wrapped so callers see a DbCslaException.
        throw new DbCslaException("ContentItem.Fetch", ex);
      }

      // mark old
      MarkOld();
    }

    /// <summary>
    /// Inserts a new <see cref="ContentItem"/> object in the database.
    /// </summary>
    internal void Insert(Content myContent)
    {
      // if we're not dirty then don't update the database
      if (!IsDirty)
        return;
      // The "cn" entry must hold an open SqlConnection before Insert is called.
      SqlConnection mainConnection = (SqlConnection)ApplicationContext.LocalContext["cn"];

      // The previous item is passed as a loaded Item or null; Item.Add may rewrite _ItemID and
      // returns the new row version.
      _LastChanged = Item.Add(mainConnection, ref _ItemID, (_PreviousID == null ? null : Item.Get(_PreviousID.Value)), myContent, _DTS, _UserID);
      MarkOld();
    }

    internal void Update(Content myContent)
    {
      // if we're not dirty then don't update the database
      if (!IsDirty)
        return;
      SqlConnection mainConnection = (SqlConnection)ApplicationContext.LocalContext["cn"];

      // The current row version is passed by ref, and the returned value replaces it.
      _LastChanged = Item.Update(mainConnection, ref _ItemID, _PreviousID, myContent.ContentID, _DTS,
      _UserID, ref _LastChanged);
      MarkOld();
    }

    internal void DeleteSelf(Content myContent)
    {
      if (!IsDirty)
        return;
      // A new object has no row yet, so there is nothing to remove.
      if (IsNew)
        return;
      SqlConnection mainConnection = (SqlConnection)ApplicationContext.LocalContext["cn"];

      Item.Remove(mainConnection, _ItemID);
      // After removal the object is marked new, so a later save would insert it again.
      MarkNew();
    }


    #endregion

    [Serializable()]
    private class extensionBase
    {
      /// <summary>
      /// Supplies the constructor defaults: local time now, and the UserID from ObvolorSettings.
      /// </summary>
      public virtual DateTime DefaultDTS
      {
        get { return DateTime.Now; }
      }

      public virtual string DefaultUserID
      {
        get { return ObvolorSettings.UserID; }
      }

      /// <summary>
      /// Empty virtual hooks; none of them is called in this class.
      /// </summary>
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

    [Serializable()]
    private class ContentItemExtension : extensionBase
    {
    }
    /// <summary>
    /// Each instance gets its own extension object, and the constructor reads its defaults from it.
    /// </summary>
    private ContentItemExtension _ContentItemExtension = new ContentItemExtension();

  }
}
