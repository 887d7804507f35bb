/*
 * RoleAssignment is a CSLA child business object tying a group and a folder, and a parent role at
 * save time, to one assignment row. It is built by the Get factory from a SafeDataReader, or by
 * New and the constructors with defaults from an extension object. Group and Folder are loaded
 * lazily from their stored IDs, and the ID getters resync from those objects once they are loaded.
 * Dirty, validity and broken-rule checks walk into the loaded group and folder, using a visited
 * list or a flag to stop cycles. Insert, Update and DeleteSelf need an open SqlConnection placed
 * in ApplicationContext.LocalContext["cn"] by the caller, and static counters track creation,
 * disposal and finalization.
 */
using System; 
using System.Collections.Generic;
using Csla; 
using Csla.Data; 
using Csla.Validation; 
using System.Data.SqlClient; 
using System.Reflection; 
using System.ComponentModel; 
using log4net;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Shows a Role in a property grid as its ToString text; any other conversion goes to the base
  /// expandable converter.
  /// </summary>
  internal class RoleConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is Role )
      {
        return ((Role)value).ToString();
      }
      else
        return base.ConvertTo(context, culture, value, destType);
    }
  }
  ///<summary>
  /// This is a generated <see cref="RoleAssignment"/> business object. 
  /// This class is a child object.
  /// </summary>
  [Serializable()] 
  [TypeConverter(typeof(RoleAssignmentConverter))]
  public class RoleAssignment : BusinessBase<RoleAssignment>, IVEHasBrokenRules, IDisposable
  {
    #region Extensions

    /// <summary>
    /// Holds the defaults the constructors read for a new object (start date, timestamp, user) and
    /// empty hooks for authorization and validation rules.
    /// </summary>
    [Serializable()]
    private class extensionBase
    {
      public virtual string DefaultStartDate
      {
        // Today's local date as a string in the current culture's short date format.
        get { return DateTime.Now.ToShortDateString(); }
      }
      public virtual System.DateTime DefaultDTS
      {
        get { return DateTime.Now; }
      }
      public virtual string DefaultUsrID
      {
        get { return ObvolorSettings.UserID; }
      }

      // roles
      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }
      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }
      // validation rules
      public virtual void AddValidationRules(ValidationRules rules)
      {
      }
      public virtual void AddInstanceValidationRules(ValidationRules rules)
      {
      }
    }
    /// <summary>
    /// This class contains custom methods which can be edited without 
    /// them being lost when the business class is regenerated.
    /// </summary>
    [Serializable()] 
    private class RoleAssignmentExtension : extensionBase
    {
    }
    /// <summary>
    /// Each instance has its own extension object, and the constructors take their defaults from
    /// it.
    /// </summary>
    private RoleAssignmentExtension _RoleAssignmentExtension = new RoleAssignmentExtension();
    #endregion //Extensions

    #region Business Properties and Methods

    private string _ErrorMessage = string.Empty; public string ErrorMessage { get { return _ErrorMessage; } }

    //declare members
    private int _AID;
    private Assignment _MyAssignment;
    [System.ComponentModel.DataObjectField(true, true)]
    public int AID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("AID", true);
        if (_MyAssignment != null)
          _AID = _MyAssignment.AID;
        return _AID;
      }
    }
    [System.ComponentModel.DataObjectField(true, true)]
    public Assignment MyAssignment
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("MyAssignment", true);
        if (_MyAssignment == null && _AID != 0)
          _MyAssignment = Assignment.Get(_AID);
        return _MyAssignment;
      }
    }
    private int _GID;
    private Group _MyGroup;
    public int GID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("GID", true);
        if (_MyGroup != null)
          _GID = _MyGroup.GID;
        return _GID;
      }
    }
    public Group MyGroup
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("MyGroup", true);
        if (_MyGroup == null && _GID != 0)
          _MyGroup = Group.Get(_GID);
        return _MyGroup;
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        CanWriteProperty("MyGroup", true);
        if (_MyGroup != value)
        {
          _MyGroup = value;
          _GID = value.GID;
          PropertyHasChanged();
        }
      }
    }
    private int _FolderID;
    private Folder _MyFolder;
    public int FolderID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("FolderID", true);
        if (_MyFolder != null)
          _FolderID = _MyFolder.FolderID;
        return _FolderID;
      }
    }
    public Folder MyFolder
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("MyFolder", true);
        if (_MyFolder == null && _FolderID != 0)
          _MyFolder = Folder.Get(_FolderID);
        return _MyFolder;
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        CanWriteProperty("MyFolder", true);
        if (_MyFolder != value)
        {
          _MyFolder = value;
          _FolderID = value.FolderID;
          PropertyHasChanged();
        }
      }
    }
    private string _StartDate = string.Empty;
    public string StartDate
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("StartDate", true);
        return _StartDate;
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        CanWriteProperty("StartDate", true);
        if (value == null) value = string.Empty;
        _StartDate = value;
        try
        {
          SmartDate rpdate = new SmartDate(value);
          if (_StartDate != rpdate.ToString())
          {
            _StartDate = rpdate.ToString();
          }
        }
        catch { }
        PropertyHasChanged();
      }
    }
    private string _EndDate = string.Empty;
    public string EndDate
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("EndDate", true);
        return _EndDate;
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        CanWriteProperty("EndDate", true);
        if (value == null) value = string.Empty;
        _EndDate = value;
        try
        {
          SmartDate rpdate = new SmartDate(value);
          if (_EndDate != rpdate.ToString())
          {
            _EndDate = rpdate.ToString();
          }
        }
        catch { }
        PropertyHasChanged();
      }
    }
    private System.DateTime _DTS = new System.DateTime();
    public System.DateTime DTS
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("DTS", true);
        return _DTS;
      }
      [System.Diagnostics.DebuggerStepThrough()]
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
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("UsrID", true);
        return _UsrID;
      }
      [System.Diagnostics.DebuggerStepThrough()]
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
    /// An 8-byte value filled by Fetch, sent by ref to Assignment.Update, and replaced with
    /// whatever Insert or Update returns.
    /// </summary>
    private byte[] _LastChanged = new byte[8];
    /// <summary>
    /// This and the other Folder_ and Group_ fields are read-only copies of joined columns, set
    /// only in Fetch. They are not refreshed when MyFolder or MyGroup is replaced.
    /// </summary>
    private int _Folder_ParentID;
    public int Folder_ParentID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_ParentID", true);
        return _Folder_ParentID;
      }
    }
    private int _Folder_DBID;
    public int Folder_DBID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_DBID", true);
        return _Folder_DBID;
      }
    }
    private string _Folder_Name = string.Empty;
    public string Folder_Name
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_Name", true);
        return _Folder_Name;
      }
    }
    private string _Folder_Title = string.Empty;
    public string Folder_Title
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_Title", true);
        return _Folder_Title;
      }
    }
    private string _Folder_ShortName = string.Empty;
    public string Folder_ShortName
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_ShortName", true);
        return _Folder_ShortName;
      }
    }
    private int? _Folder_FormatID;
    public int? Folder_FormatID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_FormatID", true);
        return _Folder_FormatID;
      }
    }
    private double? _Folder_ManualOrder;
    public double? Folder_ManualOrder
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_ManualOrder", true);
        return _Folder_ManualOrder;
      }
    }
    private string _Folder_Config = string.Empty;
    public string Folder_Config
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_Config", true);
        return _Folder_Config;
      }
    }
    private System.DateTime _Folder_DTS = new System.DateTime();
    public System.DateTime Folder_DTS
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_DTS", true);
        return _Folder_DTS;
      }
    }
    private string _Folder_UsrID = string.Empty;
    public string Folder_UsrID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Folder_UsrID", true);
        return _Folder_UsrID;
      }
    }
    private string _Group_GroupName = string.Empty;
    public string Group_GroupName
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Group_GroupName", true);
        return _Group_GroupName;
      }
    }
    private int? _Group_GroupType;
    public int? Group_GroupType
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Group_GroupType", true);
        return _Group_GroupType;
      }
    }
    private string _Group_Config = string.Empty;
    public string Group_Config
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Group_Config", true);
        return _Group_Config;
      }
    }
    private System.DateTime _Group_DTS = new System.DateTime();
    public System.DateTime Group_DTS
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Group_DTS", true);
        return _Group_DTS;
      }
    }
    private string _Group_UsrID = string.Empty;
    public string Group_UsrID
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        CanReadProperty("Group_UsrID", true);
        return _Group_UsrID;
      }
    }
    /// <summary>
    /// Use this method to uniquely identify each instance of a business object
    /// Override this for each class if needed (if the object does not have and ID for instance)
    /// </summary>
    protected override object GetIdValue()
    { return MyRoleAssignmentUnique; }

    /// <summary>
    /// Checks the object's own state first, then searches the loaded group and folder, starting
    /// with an empty visited list.
    /// </summary>
    public override bool IsDirty
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        if (base.IsDirty)
          return true;
        return IsDirtyList(new List<object>());
      }
    }
    /// <summary>
    /// The list records objects already visited, so a cycle back to this object ends instead of
    /// recursing without end. Only objects that are already loaded are checked; lazy loading is
    /// never triggered here.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      if (base.IsDirty || list.Contains(this))
        return base.IsDirty;
      list.Add(this);
      if (base.IsDirty ||
        (_MyGroup != null && _MyGroup.IsDirtyList(list)) ||
        (_MyFolder != null && _MyFolder.IsDirtyList(list)))
        return true;
      return false;
    }
    /// <summary>
    /// Delegates to IsValidList with a fresh visited list, so validity covers the loaded group and
    /// folder too.
    /// </summary>
    public override bool IsValid
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        return IsValidList(new List<object>());
      }
    }
    /// <summary>
    /// A new object that has not been changed counts as valid even if it has broken rules. An
    /// object reached a second time answers from its own state only.
    /// </summary>
    public bool IsValidList(List<object> list)
    {
      if (list.Contains(this))
        return (IsNew && !IsDirty) || base.IsValid;
      list.Add(this);
      if (((IsNew && !IsDirty) || base.IsValid) &&
        (_MyGroup == null || _MyGroup.IsValidList(list)) &&
        (_MyFolder == null || _MyFolder.IsValidList(list)))
        return true;
      return false;
    }
    /// <summary>
    /// Returns the first object with broken rules: this object first, then the loaded group, then
    /// the loaded folder, or null if none. The flag blocks re-entry from a cycle and is cleared in
    /// finally, even when a nested call throws.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        if (_CheckingBrokenRules)
          return null;
        if (BrokenRulesCollection.Count > 0)
          return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules ret = null;
          if (_MyGroup != null && (ret = _MyGroup.HasBrokenRules) != null)
            return ret;
          if (_MyFolder != null && (ret = _MyFolder.HasBrokenRules) != null)
            return ret;
          return ret;
        }
        finally
        {
          _CheckingBrokenRules = false;
        }
      }
    }
    /// <summary>
    /// Not serialized, so a deserialized copy starts with the default false.
    /// </summary>
    [NonSerialized]
    bool _CheckingBrokenRules = false;
    /// <summary>
    /// Returns this object's own collection if it is the offender, the offending related object's
    /// collection otherwise, and null when nothing is broken.
    /// </summary>
    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules b = HasBrokenRules;
        return (Equals(b)) ? BrokenRulesCollection : (b != null) ? b.BrokenRules : null;
      }
    }
    /// <summary>
    /// Allows to add customer business rules
    /// </summary>
    protected override void AddBusinessRules()
    {
      // The required rules for group and folder read the private fields, so they pass on either a
      // stored ID or a loaded object.
      ValidationRules.AddRule<RoleAssignment>(MyGroupRequired, "MyGroup");
      ValidationRules.AddRule<RoleAssignment>(MyFolderRequired, "MyFolder");
      ValidationRules.AddRule(CommonRules.StringRequired, "StartDate");
      // Runs together with StringRequired, so a StartDate can fail as empty, as unparseable, or
      // both.
      ValidationRules.AddRule<RoleAssignment>(StartDateValid, "StartDate");
      // EndDate has only the parse check and no required rule.
      ValidationRules.AddRule<RoleAssignment>(EndDateValid, "EndDate");
      ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
    }
    /// <summary>
    /// Calls StringToDate only to see whether it throws; the parsed value is discarded.
    /// </summary>
    static bool StartDateValid(RoleAssignment target, RuleArgs e)
    {
      try
      {
        DateTime dd = Csla.SmartDate.StringToDate(target._StartDate);
      }
      catch (Exception)
      {
        e.Description = "Invalid Date";
        return false;
      }
      return true;
    }
    static bool EndDateValid(RoleAssignment target, RuleArgs e)
    {
      try
      {
        DateTime dd = Csla.SmartDate.StringToDate(target._EndDate);
      }
      catch (Exception)
      {
        e.Description = "Invalid Date";
        return false;
      }
      return true;
    }
    static bool MyGroupRequired(RoleAssignment target, RuleArgs e)
    {
      // Fails only when there is neither a stored GID nor a loaded Group.
      if (target._GID == 0 && target._MyGroup == null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }
    static bool MyFolderRequired(RoleAssignment target, RuleArgs e)
    {
      // Fails only when there is neither a stored FolderID nor a loaded Folder.
      if (target._FolderID == 0 && target._MyFolder == null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }
    /// <summary>
    /// Allows to add customer authorization rules
    /// </summary>
    protected override void AddAuthorizationRules()
    {
    }
    /// <summary>
    /// This and the following Can methods return true unconditionally and check nothing.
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
    /// Exposes CSLA's protected EditLevel, which tracks how many undo snapshots are open.
    /// </summary>
    public int CurrentEditLevel
    {
      get { return EditLevel; }
    }
    #endregion //Business Properties and Methods

    #region Common Methods
    /// <summary>
    /// Shared by all instances; each read of RoleAssignmentUnique increments it first, so
    /// successive objects get 1, 2, 3.
    /// </summary>
    private static int _RoleAssignmentUnique = 0; //for use by GetIDValue
    private static int RoleAssignmentUnique
    {
      get { return ++_RoleAssignmentUnique; }
    }
    public int MyRoleAssignmentUnique { get { return _MyRoleAssignmentUnique; } }

    #endregion //Common Methods

    #region Factory Methods

    /// <summary>
    /// Lets parent code create a child that is already linked to a group and a folder.
    /// </summary>
    internal static RoleAssignment New(Group myGroup, Folder myFolder)
    {
      return new RoleAssignment(myGroup, myFolder);
    }

    /// <summary>
    /// Factory method. Loads a <see cref="RoleAssignment"/> object from a safe data reader.
    /// </summary>
    internal static RoleAssignment Get(SafeDataReader dr)
    {
      return new RoleAssignment(dr);
    }
    #endregion //Factory Methods
    #region Constructor and DB Methods

    /// <summary>
    /// Default constructor.
    /// </summary>
    public RoleAssignment()
    {
      // MarkAsChild comes first so CSLA treats the object as owned by a parent collection. _AID
      // comes from Assignment.NextAID as a provisional ID, and CheckRules runs last so the rules
      // see the defaults. Here that means MyGroupRequired and MyFolderRequired start out broken.
      MarkAsChild();
      _AID = Assignment.NextAID;
      _StartDate = _RoleAssignmentExtension.DefaultStartDate;
      _DTS = _RoleAssignmentExtension.DefaultDTS;
      _UsrID = _RoleAssignmentExtension.DefaultUsrID;
      ValidationRules.CheckRules();
    }
    private RoleAssignment(Group myGroup, Folder myFolder)
    {
      // Sets the same defaults, then stores the group and folder directly rather than through the
      // setters. No null check runs and no change is flagged, and _GID and _FolderID stay 0, since
      // the getters read from the objects.
      MarkAsChild();
      _AID = Assignment.NextAID;
      _StartDate = _RoleAssignmentExtension.DefaultStartDate;
      _DTS = _RoleAssignmentExtension.DefaultDTS;
      _UsrID = _RoleAssignmentExtension.DefaultUsrID;
      _MyGroup = myGroup;
      _MyFolder = myFolder;
      ValidationRules.CheckRules();
    }
    /// <summary>
    /// This has been made internal. Use Get to fetch.
    /// </summary>
    internal RoleAssignment(SafeDataReader dr)
    {
      // MarkAsChild runs before Fetch, and Fetch ends with MarkOld, so a loaded object starts as
      // an existing, unchanged child.
      MarkAsChild();
      Fetch(dr);
    }
    public void Dispose()
    {
      // A repeated call returns early, so _CountDisposed grows at most once per object; nothing
      // else is released.
      if (_Disposed)
        return;
      ++_CountDisposed;
      _Disposed = true;
    }

    /// <summary>
    /// Loads a <see cref="RoleAssignment"/> object from a safe data reader.
    /// </summary>
    private void Fetch(SafeDataReader dr)
    {
      // The debug line includes the hash code so log entries can be matched to an instance.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoleAssignment.FetchDR", GetHashCode());
      // Value properties
      try
      {
        // Column names must match the reader's result set; a missing column or a failed cast is
        // caught below.
        _AID = dr.GetInt32("AID");
        _GID = dr.GetInt32("GID");
        _FolderID = dr.GetInt32("FolderID");
        _StartDate = dr.GetSmartDate("StartDate").Text;
        _EndDate = dr.GetSmartDate("EndDate").Text;
        _DTS = dr.GetDateTime("DTS");
        _UsrID = dr.GetString("UsrID");
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        _Folder_ParentID = dr.GetInt32("Folder_ParentID");
        _Folder_DBID = dr.GetInt32("Folder_DBID");
        _Folder_Name = dr.GetString("Folder_Name");
        _Folder_Title = dr.GetString("Folder_Title");
        _Folder_ShortName = dr.GetString("Folder_ShortName");
        _Folder_FormatID = (int?)dr.GetValue("Folder_FormatID");
        _Folder_ManualOrder = (double?)dr.GetValue("Folder_ManualOrder");
        _Folder_Config = dr.GetString("Folder_Config");
        _Folder_DTS = dr.GetDateTime("Folder_DTS");
        _Folder_UsrID = dr.GetString("Folder_UsrID");
        _Group_GroupName = dr.GetString("Group_GroupName");
        _Group_GroupType = (int?)dr.GetValue("Group_GroupType");
        _Group_Config = dr.GetString("Group_Config");
        _Group_DTS = dr.GetDateTime("Group_DTS");
        _Group_UsrID = dr.GetString("Group_UsrID");
      }
      catch (Exception ex)
      {
        // Logs the error and wraps it in DbCslaException; MarkOld is skipped, so the object is not
        // marked as loaded.
        if (_MyLog.IsErrorEnabled) _MyLog.Error("RoleAssignment.FetchDR", ex);
        throw new WELDAZA.CSLA.Library.DbCslaException("RoleAssignment.Fetch", ex);
      }
      // Marks the object as existing and clean, so a later Insert or Update does nothing unless a
      // property changes.
      MarkOld();
    }

    /// <summary>
    /// Inserts a new <see cref="RoleAssignment"/> object in the database.
    /// </summary>
    internal void Insert(Role myRole)
    {
      // A clean object is not written at all.
      if (!IsDirty)
        return;
      SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"]; ;
      // Passes the related objects themselves, along with the role. Assignment.Add can overwrite
      // _AID by ref, and its return value becomes the new _LastChanged.
      _LastChanged = Assignment.Add(cn, ref _AID, _MyGroup, myRole, _MyFolder,
        new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID);
      MarkOld();
    }

    /// <summary>
    /// Updates in the database all changes made to the <see cref="RoleAssignment"/> object.
    /// </summary>
    internal void Update(Role myRole)
    {
      // A clean object is not written at all.
      if (!IsDirty)
        return;
      SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
      // Unlike Insert, this sends the IDs rather than the related objects.
      _LastChanged = Assignment.Update(cn, ref _AID, GID, myRole.RID, FolderID,
        new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID, ref _LastChanged);
      MarkOld();
    }

    /// <summary>
    /// Self deletes the <see cref="RoleAssignment"/> object from database.
    /// </summary>
    internal void DeleteSelf(Role myRole)
    {
      // Only an object that is dirty and not new reaches Assignment.Remove; otherwise the call
      // returns without touching the database.
      if (!IsDirty)
        return;
      if (IsNew)
        return;
      SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"]; ;
      Assignment.Remove(cn, _AID);
      // MarkNew after removal, so a later save would insert the row again instead of updating it.
      MarkNew();
    }

    #endregion //Constructor and DB Methods
    /// <summary>
    /// The unique number is taken from the shared counter when the instance is built; the logger is
    /// shared per class.
    /// </summary>
    private int _MyRoleAssignmentUnique = RoleAssignmentUnique; private bool _Disposed = false; private readonly static ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private static int _CountCreated = 0;                     public static int CountCreated { get { return _CountCreated; } }
    /// <summary>
    /// Records this object's position in the creation count, raising the shared total by one per
    /// instance.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated; private static int IncrementCountCreated { get { return ++_CountCreated; } }
    private static int _CountDisposed = 0;                             public static int CountDisposed { get { return _CountDisposed; } }
    /// <summary>
    /// Created minus disposed, for example 10 created and 7 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    private static int _CountFinalized = 0;                        public static int CountFinalized { get { return _CountFinalized; } }
    /// <summary>
    /// Created minus finalized; this counts objects the garbage collector has not yet finalized.
    /// </summary>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    /// <summary>
    /// The finalizer only increments the count and releases nothing.
    /// </summary>
    ~RoleAssignment() { ++_CountFinalized; }
  }
}
