using System;
using System.Collections.Generic;
using System.Text;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// ROFstAssociation (editable child object).<br/>
  /// This is a generated <see cref="ROFstAssociation"/> business object.
  /// </summary>
  /// <remarks>
  /// This class is an item of <see cref="ROFstAssociations"/> collection.
  /// </remarks>
  [TypeConverter(typeof(ROFstAssociationConverter))]
  [Serializable()]
  public class ROFstAssociation : BusinessBase<ROFstAssociation>, IVEHasBrokenRules, IDisposable
  {
    #region Business Methods
    public string ErrorMessage { get { return _ErrorMessage; } }
    private string _ErrorMessage = String.Empty;
    private int _AssociationID;
    /// <summary>
    /// Gets the Association ID.
    /// </summary>
    /// <value>The Association ID.</value>
    [System.ComponentModel.DataObjectField(true, true)]
    public int AssociationID
    {
      get
      {
        CanReadProperty("AssociationID", true);
        // Once the Association object is loaded its ID wins over the cached field, so the value
        // stays in step with that object.
        if (_MyAssociation != null) _AssociationID = _MyAssociation.AssociationID;
        return _AssociationID;
      }
    }

    private Association _MyAssociation;
    /// <summary>
    /// Gets the Association containing the specified to child value.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public Association MyAssociation
    {
      get
      {
        CanReadProperty("MyAssociation", true);
        // Loads lazily, and only for a nonzero ID. A zero ID means no association is set yet, and
        // the property returns null.
        if (_MyAssociation == null && _AssociationID != 0) _MyAssociation = Association.Get(_AssociationID);
        return _MyAssociation;
      }
    }
    private int _VersionID;
    /// <summary>
    /// Gets the Version ID.
    /// </summary>
    /// <value>The Version ID.</value>
    public int VersionID
    {
      get
      {
        CanReadProperty("VersionID", true);
        if (_MyDocVersion != null) _VersionID = _MyDocVersion.VersionID;
        return _VersionID;
      }
    }

    private DocVersion _MyDocVersion;
    /// <summary>
    /// Gets or sets the Doc Version.
    /// </summary>
    /// <value>The Doc Version.</value>
    public DocVersion MyDocVersion
    {
      get
      {
        CanReadProperty("MyDocVersion", true);
        // Lazy load keyed on _VersionID. A row fetched from the reader carries only the ID until
        // this getter runs.
        if (_MyDocVersion == null && _VersionID != 0) _MyDocVersion = DocVersion.Get(_VersionID);
        return _MyDocVersion;
      }
      set
      {
        CanWriteProperty("MyDocVersion", true);
        if (_MyDocVersion != value)
        {
          _MyDocVersion = value; _VersionID = value.VersionID;
          PropertyHasChanged();
        }
      }
    }

    private string _Config = string.Empty;
    /// <summary>
    /// Gets or sets the Config.
    /// </summary>
    /// <value>The Config.</value>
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
        // A null value is stored as an empty string, so setting null on an empty Config raises no
        // change.
        if (value == null) value = string.Empty;
        if (_Config != value)
        {
          _Config = value;
          PropertyHasChanged();
        }
      }
    }

    private DateTime _DTS = new DateTime();
    /// <summary>
    /// Gets or sets the DT S.
    /// </summary>
    /// <value>The DT S.</value>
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

    private string _UserID = string.Empty;
    /// <summary>
    /// Gets or sets the User ID.
    /// </summary>
    /// <value>The User ID.</value>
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
        // As with Config, null becomes empty. An empty UserID still breaks the StringRequired
        // rule.
        if (value == null) value = string.Empty;
        if (_UserID != value)
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// Holds the 8 bytes read from LastChanged. Update passes it back to Association.Update and
    /// replaces it with the value returned.
    /// </summary>
    private byte[] _LastChanged = new byte[8];

    /// <summary>
    /// The DocVersion_ fields are copied from the joined row at fetch time and are read-only.
    /// Assigning MyDocVersion does not refresh them.
    /// </summary>
    private int _DocVersion_FolderID;
    public int DocVersion_FolderID 
    { 
      get
      {
        CanReadProperty("DocVersion_FolderID", true);
        return _DocVersion_FolderID;
      }
    }
    private int _DocVersion_VersionType;
    public int DocVersion_VersionType 
    { 
      get
      {
        CanReadProperty("DocVersion_VersionType", true);
        return _DocVersion_VersionType;
      }
    }
    private string _DocVersion_Name = string.Empty;
    public string DocVersion_Name 
    { 
      get
      {
        CanReadProperty("DocVersion_Name", true);
        return _DocVersion_Name;
      }
    }
    private string _DocVersion_Title = string.Empty;
    public string DocVersion_Title 
    { 
      get
      {
        CanReadProperty("DocVersion_Title", true);
        return _DocVersion_Title;
      }
    }
    private int? _DocVersion_ItemID;
    public int? DocVersion_ItemID 
    { 
      get
      {
        CanReadProperty("DocVersion_ItemID", true);
        return _DocVersion_ItemID;
      }
    }
    private int? _DocVersion_FormatID;
    public int? DocVersion_FormatID 
    { 
      get
      {
        CanReadProperty("DocVersion_FormatID", true);
        return _DocVersion_FormatID;
      }
    }
    private string _DocVersion_Config = string.Empty;
    public string DocVersion_Config 
    { 
      get
      {
        CanReadProperty("DocVersion_Config", true);
        return _DocVersion_Config;
      }
    }
    private DateTime _DocVersion_DTS = new DateTime();
    public DateTime DocVersion_DTS 
    { 
      get
      {
        CanReadProperty("DocVersion_DTS", true);
        return _DocVersion_DTS;
      }
    }
    private string _DocVersion_UserID = string.Empty;
    public string DocVersion_UserID 
    { 
      get
      {
        CanReadProperty("DocVersion_UserID", true);
        return _DocVersion_UserID;
      }
    }

    /// <summary>
    /// Returns the unique identifier of this object.
    /// </summary>
    /// <returns></returns>
    protected override object GetIdValue() { return MyROFstAssociationUnique; }

    /// <summary>
    /// Also reports dirty when the loaded DocVersion is dirty. A fresh list records visited
    /// objects, so a reference cycle back to this object ends the walk.
    /// </summary>
    public override bool IsDirty { get { if (base.IsDirty) return true; return this.IsDirtyList(new List<object>()); } }

    public bool IsDirtyList(List<object> list)
    {
      // This object was already visited on this walk, so only its own state counts. Going further
      // would loop forever.
      if (base.IsDirty || list.Contains(this)) return base.IsDirty;
      list.Add(this);
      return base.IsDirty
        || (_MyDocVersion != null && _MyDocVersion.IsDirtyList(list))
      ;
    }

    public override bool IsValid { get { return this.IsValidList(new List<object>()); } }

    public bool IsValidList(List<object> list)
    {
      // A new object that has not been edited counts as valid even with broken rules. For example,
      // an empty UserID does not fail a link that has just been added.
      if (list.Contains(this)) return (IsNew && !((Csla.Core.BusinessBase)this).IsDirty) || base.IsValid;
      list.Add(this);
      return ((IsNew && !((Csla.Core.BusinessBase)this).IsDirty) || base.IsValid)
        && (_MyDocVersion == null || _MyDocVersion.IsValidList(list))
      ;
    }

    /// <summary>
    /// Re-entry guard for HasBrokenRules. It is not serialized, so a copied object always starts
    /// with the guard cleared.
    /// </summary>
    [NonSerialized]
    private bool _CheckingBrokenRules = false;
    
    /// <summary>
    /// Returns this object if this object has BrokenRules, or the first child object that has BrokenRules.
    /// If no BrokenRules are found, then return value is NULL.
    /// </summary>
    /// <value>This or Child</value>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        // Re-entry from the DocVersion graph returns null instead of recursing.
        if (_CheckingBrokenRules) return null;
        if (BrokenRulesCollection.Count > 0) return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules result = null;
          if (_MyDocVersion != null && (result = _MyDocVersion.HasBrokenRules) != null) return result;
          return result;
        }
        finally { _CheckingBrokenRules = false; }
      }
    }

    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules h = HasBrokenRules;
        // Returns this object's own rules when it is the one at fault, otherwise the child's, and
        // null when nothing is broken.
        return this.Equals(h) ? BrokenRulesCollection : h == null ? null : h.BrokenRules;
      }
    }

    #endregion

    #region Validation Rules

    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule<ROFstAssociation>(MyDocVersionRequired, "MyDocVersion");
      // 1073741823 is 2^30 - 1 characters.
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));

      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));

    }

    private static bool MyDocVersionRequired(ROFstAssociation target, RuleArgs e)
    {
      // Either the ID or the object satisfies the rule. A fetched row that has only VersionID
      // passes without loading the DocVersion.
      if (target._VersionID == 0 && target._MyDocVersion == null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }
    /// <summary>
    /// Add Security rules ROFstAssociation 
    /// </summary>
    protected override void AddAuthorizationRules()
    {
    }
    /// <summary>
    /// Indicates if user has permissions to add ROFstAssociation objects.
    /// </summary>
    public static bool CanAddObject()
    {
      // All four permission checks always return true.
      return true;
    }
    /// <summary>
    /// Indicates if user has permission to read ROFstAssociation objects.
    /// </summary>
    public static bool CanGetObject()
    {
      return true;
    }
    /// <summary>
    /// Indicates if user has permission to delete ROFstAssociation objects.
    /// </summary>
    public static bool CanDeleteObject()
    {
      return true;
    }
    /// <summary>
    /// Indicates if user has permission to edit ROFstAssociation objects.
    /// </summary>
    public static bool CanEditObject()
    {
      return true;
    }
    /// <summary>
    /// Exposes the CSLA edit level, i.e. the depth of BeginEdit calls.
    /// </summary>
    public int CurrentEditLevel
    {
      get { return EditLevel; }
    }
    #endregion

    #region Unique Values
    private static int _ROFstAssociationUnique = 0;
    private static int ROFstAssociationUnique { get { return ++_ROFstAssociationUnique; } }
    /// <summary>
    /// Each instance takes the next number from a static counter (first 1, then 2, ...). GetIdValue
    /// uses it, so two objects with the same AssociationID are still told apart.
    /// </summary>
    private int _MyROFstAssociationUnique = ROFstAssociationUnique;
    public int MyROFstAssociationUnique { get { return _MyROFstAssociationUnique; } }
    #endregion

    #region Default Values Extensions

    /// <summary>
    /// If the client changes, so must the local default DefaultValuesRules class.
    /// If not, the default used would be from this original code.
    /// </summary>
    [Serializable()]
    private class extensionBase
    {
      /// <summary>
      /// DTS defaults to local time, and UserID to ObvolorSettings.UserID.
      /// </summary>
      public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
      public virtual string DefaultUserID { get { return ObvolorSettings.UserID; } }
      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
      public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
      public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
    }
    [Serializable()]
    private class ROFstAssociationExtension : extensionBase { };
    private ROFstAssociationExtension _ROFstAssociationExtension = new ROFstAssociationExtension();
    #endregion


    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #region Constructor

    public ROFstAssociation()
    {
      MarkAsChild();
      // A new object starts with Association.NextAssociationID. Insert passes the field by ref, so
      // Association.Add can write back the stored key.
      _AssociationID = Association.NextAssociationID;
      _DTS = _ROFstAssociationExtension.DefaultDTS;
      _UserID = _ROFstAssociationExtension.DefaultUserID;
      // _LastChanged defaults in Stored Procedure
      ValidationRules.CheckRules();
    }
    private ROFstAssociation(DocVersion myDocVersion)
    {
      MarkAsChild();
      _AssociationID = Association.NextAssociationID;
      _DTS = _ROFstAssociationExtension.DefaultDTS;
      _UserID = _ROFstAssociationExtension.DefaultUserID;
      // _LastChanged defaults in Stored Procedure
      _MyDocVersion = myDocVersion;
      ValidationRules.CheckRules();
    }
    internal static ROFstAssociation New(DocVersion myDocVersion)
    { return new ROFstAssociation(myDocVersion); }

    #endregion

    #region Constructor(s) and Factory Methods

    #region Fetch
    /// <summary>
    /// Used by Csla.Data.DataReaderMapper and other internal routines to get a ROFstAssociation
    /// </summary>
    /// <param name="dr"></param>
    internal static ROFstAssociation Get(SafeDataReader dr)
    { return new ROFstAssociation(dr); }

    /// <summary>
    /// Marked as child before Fetch, so saving happens through the parent list and not on its own.
    /// </summary>
    internal ROFstAssociation(SafeDataReader dr) { MarkAsChild(); Fetch(dr); }
    #endregion

    #region Count Created and Destroyed (for testing)

    /// <summary>
    /// Counters for testing. Example: 5 created and 3 disposed gives CountNotDisposed 2. Dispose
    /// counts only once per object because of _Disposed.
    /// </summary>
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    private int _CountWhenCreated = IncrementCountCreated;
    ~ROFstAssociation() { _CountFinalized++; }
    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
    }

    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    private bool _Disposed = false;

    #endregion

    #region Server-Side Code

    private void Fetch(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROFstAssociation.FetchDR", GetHashCode());
      try
      {
        _AssociationID = dr.GetInt32("AssociationID");
        _VersionID = dr.GetInt32("VersionID");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        // Reads exactly 8 bytes into the buffer allocated at construction.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);

        _DocVersion_FolderID = dr.GetInt32("DocVersion_FolderID");
        _DocVersion_VersionType = dr.GetInt32("DocVersion_VersionType");
        _DocVersion_Name = dr.GetString("DocVersion_Name");
        _DocVersion_Title = dr.GetString("DocVersion_Title");
        // The two nullable columns are read with GetValue and cast to int?.
        _DocVersion_ItemID = (int?)dr.GetValue("DocVersion_ItemID");
        _DocVersion_FormatID = (int?)dr.GetValue("DocVersion_FormatID");
        _DocVersion_Config = dr.GetString("DocVersion_Config");
        _DocVersion_DTS = dr.GetDateTime("DocVersion_DTS");
        _DocVersion_UserID = dr.GetString("DocVersion_UserID");

      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ROFstAssociation.FetchDR", ex);
        throw new DbCslaException("ROFstAssociation.Fetch", ex);
      }
      // A fetched object is marked old and clean, so the list's save calls Update and not Insert.
      MarkOld(); //until MarkSavedPropertiesOld get in Csla
    }

    // Called when ROFstAssociation is new, ROFstAssociations parent is deleted
    internal void Insert(ROFst myROFst)
    {
      // Unchanged objects are skipped. IsDirty also covers changes inside the loaded DocVersion.
      if (!IsDirty) return;

      SqlConnection ConnectionToUse = (SqlConnection)ApplicationContext.LocalContext["cn"];
      _LastChanged = Association.Add(ConnectionToUse, ref _AssociationID, _MyDocVersion, myROFst,
                                          _Config, _DTS, _UserID);

      // After a successful insert the object is old, so the next save goes through Update.
      MarkOld(); //until MarkSavedPropertiesOld get in Csla
    }
    internal void Update(ROFst myROFst)
    {
      if (!IsDirty) return;

      SqlConnection ConnectionToUse = (SqlConnection)ApplicationContext.LocalContext["cn"];
      // The returned bytes become the new LastChanged for the following update.
      _LastChanged = Association.Update(ConnectionToUse, ref _AssociationID, VersionID, myROFst.ROFstID,
                                       _Config, _DTS, _UserID,
                                       ref _LastChanged);

      MarkOld(); //until MarkSavedPropertiesOld get in Csla
    }

    // Called IsDirty and not New when ROFstAssociation is deleted by UI, ROFstAssociations, or ROFstAssociations parent ROFst
    internal void DeleteSelf(ROFst myROFst)
    {
      if (!IsDirty) return;
      // A new object never reached the database, so there is no row to remove.
      if (IsNew) return;

      SqlConnection ConnectionToUse = (SqlConnection)ApplicationContext.LocalContext["cn"];
      Association.Remove(ConnectionToUse, _AssociationID);  // for now we don't check LastChanged since cascade delete

      // After removal the object counts as new again, so a later save would insert it and not
      // update a missing row.
      MarkNew(); // until MarkNewSavedPropertiesOld get in Csla
    }
    #endregion

    #endregion
  }
}
