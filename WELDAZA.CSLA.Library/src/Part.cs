using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using Jaldalin.Base.Library;
using log4net;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// A Part is keyed by ContentID and FromType. Instances stay in static caches until Dispose or
	/// Save removes them. Their identity comes from MyPartUnique, not from the key.
	/// </summary>
	[Serializable()]
  [TypeConverter(typeof(PartConverter))]
	public class Part : BusinessBase<Part>, IDisposable, IVEHasBrokenRules
	{
    #region Module Business Methods (holding temporarily)

    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public override string ToString()
    {
      return string.Format("{0} {1}", MyItem.MyContent.Number, MyItem.MyContent.Text);
    }

    /// <summary>
    /// Per-instance list that holds at most this object, and only when it was dirty at the time
    /// BuildRefreshList ran.
    /// </summary>
    List<Part> _RefreshParts = new List<Part>();
    private void AddToRefreshList(List<Part> refreshParts)
    {
      if (IsDirty) refreshParts.Add(this);
    }

    private void ClearRefreshList()
    {
      _RefreshParts = new List<Part>();
    }

    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshParts);
    }

    private void ProcessRefreshList()
    {
      foreach (Part var in _RefreshParts)
      {
        PartInfo.Refresh(var);
        if (var._MyContent != null) ContentInfo.Refresh(var._MyContent);
        if (var._MyItem != null) ItemInfo.Refresh(var._MyItem);
      }
      ClearRefreshList();
    }

    protected static void AddToCache(Part part)
    {
      if (!_CacheList.Contains(part)) _CacheList.Add(part);
    }

    protected static void RemoveFromCache(Part part)
    {
      while (_CacheList.Contains(part)) _CacheList.Remove(part);
    }

    static private List<Part> _CacheList = new List<Part>();
    static private Dictionary<string, List<Part>> _CacheByPrimaryKey = new Dictionary<string, List<Part>>();
    /// <summary>
    /// Instances join _CacheList in the constructor, before their key fields are loaded, so they
    /// are moved into the keyed dictionary lazily on the next lookup. The key joins ContentID and
    /// FromType with an underscore: ContentID 12 and FromType 3 give "12_3". Several instances may
    /// share one key.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        Part part = _CacheList[0];
        string key = part.ContentID.ToString()+"_"+part.FromType.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(key))
        {
          _CacheByPrimaryKey[key] = new List<Part>();
        }
        _CacheByPrimaryKey[key].Add(part);
        _CacheList.RemoveAt(0);
      }
    }

    protected static Part GetCachedByPrimaryKey(int contentID, int fromType)
    {
      ConvertListToDictionary();
      string key = contentID.ToString()+"_"+fromType.ToString();
      // When more than one instance is filed under the key, the one filed first is returned.
      if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
      return null;
    }

    private void RemoveFromDictionaries()
    {
      RemoveFromCache(this);
      string key = ContentID.ToString() + "_" + FromType.ToString();
      if (_CacheByPrimaryKey.ContainsKey(key))
      {
        List<Part> listPart = _CacheByPrimaryKey[key];
        while (listPart.Contains(this)) listPart.Remove(this);
        // Empty lists are dropped so that GetCachedByPrimaryKey can always take element [0] of a
        // list it finds.
        if (listPart.Count == 0) _CacheByPrimaryKey.Remove(key);
      }
    }

    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    [NonSerialized] private bool _CheckingBrokenRules = false;
    /// <summary> Property HasBrokenRules returns itself if this object has broken rules else if an item has broken rules it returns the first property that has a broken rule.</summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        // Re-entry guard. Item's own check can lead back to this Part, and returning null here
        // ends the cycle.
        if (_CheckingBrokenRules) return null;

        // A new object that has not been edited does not report its own broken rules, so a freshly
        // created Part does not show as failing.
        if ((IsDirty || !IsNew) && this.BrokenRulesCollection.Count > 0) return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules ret = null;
          // Beyond this object only the Item is searched; MyContent is not.
          if (_MyItem != null && (ret = _MyItem.HasBrokenRules) != null)
            return ret;

          return ret;
        }
        finally
        {
          _CheckingBrokenRules = false;
        }
      }
    }

    /// <summary> Property BrokenRules returns itself if this object has broken rules else if an item has broken rules it returns the broken rules.collection associated with the property that has a broken rule.</summary>
    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules recursive = HasBrokenRules;
        if (this.Equals(recursive)) 
          return this.BrokenRulesCollection;

        return (recursive != null) ? recursive.BrokenRules : null;
      }
    }

    /// <summary> (1) Returns the Unique MyPartUnique value</summary>
    protected override object GetIdValue() { return MyPartUnique; }

    #endregion

    #region Factory Methods

    /// <summary>
    /// (1) Static Method to see if the user can "Add" this user object
    /// </summary>
    /// <returns>true if authorized.</returns>
		public static bool CanAddObject()
		{
      return true;
		}

    /// <summary>
    /// (2) Static Method to see if the user can "Get" this user object
    /// </summary>
    /// <returns>true if authorized.</returns>
		public static bool CanGetObject()
		{
      return true;
		}

    /// <summary>
    /// (3) Static Method to see if the user can "Delete" this user object
    /// </summary>
    /// <returns>true if authorized.</returns>
		public static bool CanDeleteObject()
		{
      return true;
		}

    /// <summary>
    /// (4) Static Method to see if the user can "Update" this user object
    /// </summary>
    /// <returns>true if authorized.</returns>
		public static bool CanEditObject()
		{
      return true;
		}

    public int CurrentEditLevel { get { return EditLevel; } }
    #endregion

    #region Attributes, Validation and Authorization

    #region Read/Write and Read Only Properties

    private string _ErrorMessage = string.Empty;//It is used when we needed to easily get the error message for a failed fetch or save.  

    // Members in Parent
    private int _ContentID;
    /// <summary> Get the ContentID's value</summary>
    [DataObjectField(true, true)]
    public int ContentID { [MethodImpl(MethodImplOptions.NoInlining)] get { CanReadProperty("ContentID", true); if (_MyContent != null) _ContentID = _MyContent.ContentID; return _ContentID; } }
    // It is read only so no SetCode

    // Member type is LateBoundChild
    private Content _MyContent;

    /// <summary> Get the MyContent's Value Object.</summary>
    [DataObjectField(true, true)]
    public Content MyContent { [MethodImpl(MethodImplOptions.NoInlining)] get { CanReadProperty("MyContent", true); if (_MyContent == null && _ContentID != 0) _MyContent = Content.Get(_ContentID); return _MyContent; } }

    private int _FromType;
    /// <summary> Get the Part Type.</summary>
    [DataObjectField(true, true)]
    public int FromType { [MethodImpl(MethodImplOptions.NoInlining)] get { CanReadProperty("FromType", true); return _FromType; } }

    /// <summary>
    /// The ItemID getter takes its value from MyItem whenever an Item is attached, and this field
    /// only when none is.
    /// </summary>
    private int _ItemID;
    /// <summary> Get the ItemID's value</summary>
    public int ItemID { [MethodImpl(MethodImplOptions.NoInlining)] get { CanReadProperty("ItemID", true); if (_MyItem != null) _ItemID = _MyItem.ItemID; return _ItemID; } }
    // It is read only so no SetCode


    private Item _MyItem;
    /// <summary> Get and set the MyItem's Value Object.</summary>
    public Item MyItem
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyItem", true);
        if (_MyItem == null && _ItemID != 0) _MyItem = Item.Get(_ItemID);
        return _MyItem;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("MyItem", true);
        if (!ReferenceEquals(_MyItem, value))
        {
          _MyItem = value;
          // Keeping _ItemID in step with the Item lets the ItemID getter and MyItemRequired agree.
          _ItemID = value.ItemID;
          // Marks the object dirty and reruns the rules for MyItem.
          PropertyHasChanged();
        }
      }
    }

    private DateTime _DTS = new DateTime();
    /// <summary> Get and set the DTS's value</summary>
    public DateTime DTS
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("DTS", true); return _DTS; }
      [MethodImpl(MethodImplOptions.NoInlining)]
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
    /// <summary> Get and set the UserID's value</summary>
    public string UserID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { CanReadProperty("UserID", true); return _UserID; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("UserID", true);
        // Null is stored as an empty string, which StringRequired then reports as missing.
        if (value == null) value = string.Empty;
        if (_UserID != value)
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }

    #endregion

    #region Validation Rules

    public override bool IsDirty
    {
      get
      {
        if (base.IsDirty) return true;
        return IsDirtyList(new List<object>());
      }
    }


    public bool IsDirtyList(List<object> list)
    {
      // The list records objects already visited so that cycles through Content and Item end. A
      // revisited object answers with its own dirty flag only.
      if (base.IsDirty || list.Contains(this)) return base.IsDirty;

      list.Add(this);

    if (!base.IsDirty && (_MyContent == null || !_MyContent.IsDirtyList(list)) && (_MyItem == null || !_MyItem.IsDirtyList(list))) return false;

      return true;
    }



    public override bool IsValid
    {
      get
      {
        return IsValidList(new List<object>());
      }
    }

    public bool IsValidList(List<object> list)
    {
      // New and unedited counts as valid, matching HasBrokenRules, which skips such objects.
      if(list.Contains(this)) return ((IsNew && !IsDirty) || base.IsValid);

      list.Add(this);
    if ((IsNew && !IsDirty || base.IsValid) && (_MyContent == null || _MyContent.IsValidList( list)) && (_MyItem == null || _MyItem.IsValidList( list))) return true;
      return false;
    }
    /// <summary> Calls the Extension Defined AddValidationRules</summary>
    protected override void AddBusinessRules()
    {
      // Validation Rules:
      ValidationRules.AddRule<Part>(MyItemRequired, "MyItem");
      // UserID must be non-empty and at most 100 characters.
      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength,
        new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));


      _PartExtension.AddValidationRules(ValidationRules);
    }
    /// <summary> Calls the Extension Defined AddInstanceValidationRules</summary>
    protected override void AddInstanceBusinessRules()
    {
      _PartExtension.AddInstanceValidationRules(ValidationRules);
    }
    /// <summary> If the rule fails, explain why</summary>
    /// <param name="target"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    private static bool MyItemRequired(Part target, RuleArgs e)
    {
      // Either a loaded ItemID or an attached Item satisfies the rule.
      if (target._ItemID == 0 && target._MyItem == null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }

    #endregion

    #region Authorization Rules
    /// <summary>
    /// (6) Calls the "extensions" code that adds authorization rules
    /// </summary>
    protected override void AddAuthorizationRules()
    {
      _PartExtension.AddAuthorizationRules(AuthorizationRules);
    }
    /// <summary>
    /// (7) Calls the "extensions" code that adds instance authorization rules
    /// </summary>
    protected override void AddInstanceAuthorizationRules()
    {
      _PartExtension.AddInstanceAuthorizationRules(AuthorizationRules);
    }
    #endregion

    #endregion

    #region Cacheing

    /// <summary>
    /// Each read increments the counter, so each instance gets the next number: 1, 2, 3, and so on.
    /// It is read once per instance through the _MyPartUnique initializer.
    /// </summary>
    protected static int PartUnique { get { return _PartUnique = _PartUnique + 1; } }
    /// <summary> Property MyPartUnique returns the unique value for this object.</summary>
    public int MyPartUnique { get { return _MyPartUnique; } }
    static int _PartUnique = 0;
    /// <summary>
    /// GetIdValue returns this number, so CSLA equality treats two instances with the same
    /// ContentID and FromType as different objects.
    /// </summary>
    private int _MyPartUnique = PartUnique;  // Each object is stored in a cache with a Unique ID so we can find it. 

    #endregion

    #region Member Variable Declarations

    private byte[] _LastChanged = new byte[8];



    #endregion

    #region Dispose and Finalization
    // Restrict the constructor to "creation by child" only
		// and really doesn't do anything more than the inherited code already does
 		protected Part()
		{
      // Instances built through the SafeDataReader constructor do not pass through here and are
      // not cached.
      AddToCache(this);
		}

    static int IncrementCountCreated { get { return _CountCreated = _CountCreated + 1; } }
    static int _CountCreated = 0;
    /// <summary> The value of the Property CountCreated tells you how many Part's exist as a set.</summary>
    public static int CountCreated { get { return _CountCreated; } }

    static int _CountDisposed = 0;
    /// <summary> The value of the Property CountNotDisposed tells you know how many Part's exist that have not been disposed as a set.</summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    static int _CountFinalized = 0;
    /// <summary> The value of the Property CountNotFinalized tells you know how many Part's exist that have not been finalized as a set.</summary>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    /// <summary>
    /// Counting happens in the field initializer, so every constructor counts. For example, 10
    /// created and 7 disposed give a CountNotDisposed of 3.
    /// </summary>
    int _CountWhenCreated = IncrementCountCreated;
    private bool _Disposed = false;

    /// <summary> object is being finalized count it and see if call has been made to Dispose.  An object that has been finalized can object if someone still has a pointer to it.</summary>
    ~Part()
		{
      _CountFinalized++;
		}

    /// <summary> Calling this function means that you have no more pointers to this object and you are telling the garbage collector that this object won't put any objects on the ObjectList after you complete this call.  Although it will work to call "Dispose" multiple times the object will only be disposed the first time.</summary>
    public void Dispose()
    {
      // Repeated calls do nothing, so each instance adds to the disposed count at most once.
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;

      //Can't dispose of regular .NET objects, just remove it from dictionaries:
      RemoveFromDictionaries();
    }

    #endregion

    #region Validation and changes for derived code

    #region private _PartExtractionClass to add or change things at the factory method and/or business rules level

    /// <summary> The purpose of this class is to abstract added/modified code.  If there is a type specific of instance specific method call in this class that will override the default class method call. </summary>
    [Serializable()]
    class extensionBase
    {
      /// <summary> Default value for the DTS member variable.</summary>
      public virtual System.DateTime DefaultDTS { get { return System.DateTime.Now; } }
      /// <summary> Use the current login Id to assign a value to the UserID member variable.</summary>
      public virtual String DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
      /// <summary> Empty method to add type specific authorization rules</summary>
      /// <param name="rules"></param>
      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
      { /*  empty might override by newer extension */ }
      /// <summary> Empty method to add instance specific authorization rules</summary>
      /// <param name="rules"></param>
      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
      { /*  empty might override by newer extension */  }
      /// <summary> Empty method to add type specific validation rules</summary>
      /// <param name="rules"></param>
      public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
      { /*  empty might override by newer extension */  }
      /// <summary> Empty method to add instance specific validation rules</summary>
      /// <param name="rules"></param>
      public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
      { /*  empty might override by newer extension */  }

    }

    [Serializable()]
    class PartExtension : extensionBase { }
    /// <summary> PartExtension instance make designating a class type specific class for specific function easy.</summary>
    PartExtension _PartExtension = new PartExtension();
    #endregion

    #endregion

    #region Data Access - Load by Primary or Foreign Keys  (All types)

    /// <summary>
    /// Factory method. Creates a new <see cref="Part"/> object.
    /// </summary>
    /// <returns>A reference to the created <see cref="Part"/>.</returns>
		public static Part New()
		{

      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Part");
      try
      {
        return DataPortal.Create<Part>();
      }
      catch (Exception ex)
      {
		    throw new DbCslaException("Error on Part.New", ex);
      }
		}

    /// <summary> Factory method - Creates a new <see cref="Part"/> using the initial values passed. </summary>
    public static Part New(Content myContent, int fromType, Item myItem)
		{
			Part obj = New();
      // Content and FromType are written to the fields without PropertyHasChanged. Only the MyItem
      // assignment marks the object dirty and reruns its rule.
      obj._MyContent = myContent;
      obj._FromType = fromType;
      obj.MyItem = myItem;
			return obj;
    }

    /// <summary> Factory method - Creates a Part and saves it if it is savable.  If it is not savable the error message will be set </summary>
    public static Part MakePart(Content myContent, int fromType, Item myItem)
		{
			Part obj = New(myContent, fromType, myItem);
			// IsSavable needs the object to be both valid and dirty. When it is not, nothing is
			// saved and ErrorMessage gets "Failed Validation:" followed by one line per broken
			// rule name.
			if(obj.IsSavable) obj = obj.Save();
			else
			{
				BrokenRulesCollection col = obj.ValidationRules.GetBrokenRules();
				obj._ErrorMessage = "Failed Validation:";
				foreach(BrokenRule rule in col)
				{
					obj._ErrorMessage = obj._ErrorMessage + "\r\n\tFailure: " + rule.RuleName ;
				}
			}
			return obj;
    }

    /// <summary> Factory method - Creates a new <see cref="Part"/> using the initial values passed, including DTS and UserID.
    /// </summary>
    public static Part New(Content myContent, int fromType, Item myItem, System.DateTime dts, string userID)
		{
			Part obj = New();
      obj._MyContent = myContent;
      obj._FromType = fromType;
      obj.MyItem = myItem;
      obj.DTS = dts;
      obj.UserID = userID;
			return obj;
    }

    /// <summary> Factory method - Creates a Part and saves it if it is savable.  If it is not savable the error message will be set </summary>
    public static Part MakePart(Content myContent, int fromType, Item myItem, System.DateTime dts, string userID)
		{
			Part obj = New(myContent, fromType, myItem, dts, userID);
			// Same save-or-report rule as the shorter MakePart overload.
			if(obj.IsSavable) obj = obj.Save();
			else
			{
				BrokenRulesCollection col = obj.ValidationRules.GetBrokenRules();
				obj._ErrorMessage = "Failed Validation:";
				foreach(BrokenRule rule in col)
				{
					obj._ErrorMessage = obj._ErrorMessage + "\r\n\tFailure: " + rule.RuleName ;
				}
			}
			return obj;
    }



    /// <summary>
    /// Factory method. Loads a <see cref="Part"/> object, based on given parameters.
    /// </summary>
    /// <param name="contentID">The ContentID parameter of the Part to fetch.</param>
    /// <param name="fromType">The FromType parameter of the Part to fetch.</param>
    /// <returns>A reference to the fetched <see cref="Part"/>.</returns>
		public static Part Get(int contentID, int fromType)
		{
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a Part");

      try
      {
        Part var = GetCachedByPrimaryKey(contentID, fromType);
        if (var == null)
        {
          var = DataPortal.Fetch<Part>(new PKCriteria(contentID, fromType));
          AddToCache(var);
        }
        // DataPortal_Fetch signals a missing row with this exact message instead of throwing. The
        // instance is disposed so it leaves the cache, and null is returned.
        if (var.ErrorMessage == "No Record Found")
        {
          var.Dispose();
          return null;
        }
        return var;
      }
      catch (Exception ex)
      {
		    throw new DbCslaException("Error on Part.Get", ex);
      }
		}

    /// <summary> This "Class Factory Method" creates a new Part class object from a SafeDataReader object which was populated by a call to getXXX.ToSafeDataReader</summary>
    /// <param name="dr">SafeDataReader opened to the select * from XXX statement.</param>
    /// <returns> Class instance corresponding to passed dr Criteria.contentID.contentID</returns>
    public static Part Get(SafeDataReader dr)
    {
      // Reads one row and returns null when the reader has no more rows.
      if(dr.Read())
        return new Part(dr);
      else return null;
    }
    /// <summary>This static method is used by the UI to read an object out of a SafeDataReader there is not automatic invocation keep the constructor internal.</summary>
    /// <param name="dr"> SafeDataReader (String[] "getXXX.ColumnList().Split(',')")</param>
    internal Part(SafeDataReader dr)
    {
      // ReadData calls MarkOld, so the instance starts as existing and clean.
      ReadData(dr);
    }

    /// <summary>
    /// Factory method. Deletes a <see cref="Part"/> object, based on given parameters.
    /// </summary>
    /// <param name="contentID">The ContentID of the Part to delete.</param>
    /// <param name="fromType">The FromType of the Part to delete.</param>
    public static void Delete(int contentID, int fromType)
		{
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Part");

      try
      {
        DataPortal.Delete(new PKCriteria(contentID, fromType));
      }
      catch (Exception ex)
      {
		    throw new DbCslaException("Error on Part.Delete", ex);
      }
		}

    /// <summary>
    /// Override of Csla.BusinessBase&lt;T&gt;.Save()
    /// </summary>
    /// <returns>An updated object.</returns>
    public override Part Save()
    {
      if (IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a Part");
      else if (IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a Part");
      else if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a Part");
      try
      {
        // The refresh list must be built before base.Save, because afterwards this object is no
        // longer dirty and AddToRefreshList would add nothing.
        BuildRefreshList();
        // base.Save returns a different instance, so the old one is taken out of the caches and
        // the returned one is cached in its place.
        Part item = base.Save();
        RemoveFromDictionaries();
        AddToCache(item);
        // The refresh list holds the pre-save instance, so the Info caches are refreshed from it
        // and from its Content and Item.
        ProcessRefreshList();
        return item;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CSLA Save", ex);
      }
    }

    [RunLocal]
    private void DataPortal_Create()
    {
      // Defaults come from the extension object: the current time and the configured user.
      _DTS = _PartExtension.DefaultDTS;
      _UserID = _PartExtension.DefaultUserID;
      // Rules run at once, so a new Part without an Item already carries the MyItem "Required"
      // rule and is not savable.
      ValidationRules.CheckRules();
    }

    /// <summary>Reads the data in an existing object.</summary>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.ReadData", GetHashCode());
      try
      {
        _ContentID = dr.GetInt32("ContentID");
        _FromType = dr.GetInt32("FromType");
        this._ItemID = dr.GetInt32("ItemID");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");

        // LastChanged is the row's 8-byte timestamp, copied into the existing buffer and later
        // sent back for the concurrency check.
        dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.ReadData", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Part.ReadData", ex);
      }
    }

    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.DataPortal_Fetch", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Published under the same "cn" key as the save methods use.
          ApplicationContext.LocalContext["cn"] = cn;

          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getPart";
            cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            cm.Parameters.AddWithValue("@FromType", criteria.FromType);
    				cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              if (!dr.Read())
              {
                // Get compares against this exact text, so changing it stops Get from returning
                // null for a missing row.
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
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Part.DataPortal_Fetch", ex);
      }
    }

    /// <summary>
		/// Insert is protected so only this object can do an insert.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)] 
    protected override void DataPortal_Insert()
    {
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // The connection is published in LocalContext under "cn" so that SQLInsert, SQLUpdate
          // and the static Add and Update calls can reuse it.
          ApplicationContext.LocalContext["cn"] = cn;

          this.SQLInsert();
          // The entry is removed only when running on the client; on the server it is left in the
          // context.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
          	ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.DataPortal_Insert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Part.DataPortal_Insert", ex);
      }
      finally
      {
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.DataPortal_Insert", GetHashCode());
      }
    }

    /// <summary>Inserts a new <see cref="Part"/> object in the database.</summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    internal void SQLInsert()
    {
      if (!IsDirty) return;

      try
      {
        // Content and Item are saved first. The ContentID and ItemID getters take their IDs from
        // these objects when attached, so the IDs read below are the ones just assigned.
        if (_MyContent != null) _MyContent.Update();  // Does the insert on the dependant item. 
        if (_MyItem != null) _MyItem.Update();  // Does the insert on the dependant item. 

        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addPart";
          cm.Parameters.AddWithValue("@ContentID", ContentID);
          cm.Parameters.AddWithValue("@FromType", _FromType);
          cm.Parameters.AddWithValue("@ItemID", ItemID);
          // SQL Server datetime accepts only years 1753 through 9999. A DTS outside that range,
          // such as the default DateTime in year 1, is left out of the call rather than sent.
          if(_DTS.Year >= 1753 && _DTS.Year <= 9999)
          	cm.Parameters.AddWithValue("@DTS", _DTS);
          cm.Parameters.AddWithValue("@UserID", _UserID);
          SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          param.Direction = ParameterDirection.Output;
          cm.Parameters.Add(param);
					cm.ExecuteNonQuery();
					// The new timestamp is kept so the next updatePart call can send it as
					// @LastChanged for the concurrency check.
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
        }
        MarkOld();
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.SQLInsert", GetHashCode());
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Part.SQLInsert", ex);
      }
    }



    /// <summary>Add a new <see cref="Part"/> object in the database.</summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    public static byte[] Add(SqlConnection cn,
			Content myContent, int fromType, Item myItem, System.DateTime dts, string userID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.Add", 0);

      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addPart";
          // Content and Item must already have their IDs; they are not saved here.
          cm.Parameters.AddWithValue("@ContentID", myContent.ContentID);
          cm.Parameters.AddWithValue("@FromType", fromType);
          cm.Parameters.AddWithValue("@ItemID", myItem.ItemID);
          if(dts.Year >= 1753 && dts.Year <= 9999)
          	cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          SqlParameter param = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
          param.Direction = ParameterDirection.Output;
          cm.Parameters.Add(param);
					cm.ExecuteNonQuery();
          return (byte[])cm.Parameters["@newLastChanged"].Value;
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.Add", ex);
        throw new DbCslaException("Part.Add", ex);
      }
    }






    /// <summary>Update a <see cref="Part"/> object.</summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    protected override void DataPortal_Update()
    {
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.DataPortal_Update", GetHashCode());

      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;

          this.SQLUpdate();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
          	ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // Same rule as in SQLUpdate: an "edited by another user" failure is recorded in
        // ErrorMessage and not rethrown.
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }

    /// <summary>Updates in the database all changes made to the <see cref="Part"/> object.</summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    internal void SQLUpdate()
    {
      if (!IsDirty) return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.SQLUpdate", GetHashCode());
      try
      {
        if (_MyContent != null) _MyContent.Update();  // Does the insert on the dependant item. 
        if (_MyItem != null) _MyItem.Update();  // Does the insert on the dependant item. 
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // Checked again because saving Content and Item above may have cleared the only dirty
        // state; in that case updatePart is not called.
        if (IsDirty)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "updatePart";
            cm.Parameters.AddWithValue("@ContentID", ContentID);
            cm.Parameters.AddWithValue("@FromType", _FromType);
            cm.Parameters.AddWithValue("@ItemID", ItemID);
            if(_DTS.Year >= 1753 && _DTS.Year <= 9999)
            	cm.Parameters.AddWithValue("@DTS", _DTS);
            cm.Parameters.AddWithValue("@UserID", _UserID);
            // This is the timestamp read or returned last time, which updatePart uses for its
            // concurrency check.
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
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        // A concurrency conflict whose message ends with this text is not rethrown. It is only
        // kept in ErrorMessage, and MarkOld is skipped, so the object stays dirty.
        if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
      }
    }

    /// <summary> Update this <see cref="Part"/> object in the database.</summary>
    internal void Update()
    {
      if (!IsDirty)  return;

      if (IsDirty)
      {
        SqlConnection cn  = (SqlConnection)ApplicationContext.LocalContext["cn"];
        // New objects go through addPart; existing ones send the stored timestamp to updatePart.
        // Either way, the returned timestamp replaces _LastChanged.
        if (IsNew)
          _LastChanged =Add(cn, _MyContent, _FromType, _MyItem, _DTS, _UserID); 
        else
          _LastChanged =Update(cn, _ContentID, _FromType,this._ItemID, _DTS, _UserID, ref _LastChanged); 
        MarkOld();
      }
    }

    /// <summary>Update a <see cref="Part"/> object.</summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    public static byte[] Update(SqlConnection cn,
      int contentID, int fromType, int itemID, System.DateTime dts, string userID, ref byte[] lastChanged)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.Update", 0);

      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "updatePart";
          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.Parameters.AddWithValue("@FromType", fromType);
          cm.Parameters.AddWithValue("@ItemID", itemID);
          if(dts.Year >= 1753 && dts.Year <= 9999)
          	cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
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
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.Update", ex);
        throw new DbCslaException("Part.Update", ex);
      }
    }


		/// <summary>
    /// Self deletes the <see cref="Part"/> object.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    protected override void DataPortal_DeleteSelf()
    {
      // Deletes by the stored key fields, not through the ContentID getter.
      DataPortal_Delete(new PKCriteria(_ContentID, _FromType));
    }

    /// <summary>
    /// Deletes the <see cref="Part"/> object.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)] 
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.DataPortal_Delete", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deletePart";
          cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            cm.Parameters.AddWithValue("@FromType", criteria.FromType);
            cm.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("Part.DataPortal_Delete", ex);
      }
    }
    /// <summary>Removes an existing <see cref="Part"/> object from the database.</summary>
		/// <remarks>It is static so test code doesn't have to reconstitute the object before calling delete.</remarks>
    [Transactional(TransactionalTypes.TransactionScope)] 
    public static void Remove(SqlConnection cn, int contentID, int fromType)
		{
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.Remove", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "deletePart";
          cm.Parameters.AddWithValue("@ContentID", contentID);
          cm.Parameters.AddWithValue("@FromType", fromType);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.Remove", ex);
        throw new DbCslaException("Part.Remove", ex);
      }
    }

    /// <summary>
    /// Returns true if the <see cref="Part"/> object exists on the db.
    /// </summary>
    public static bool Exists(int contentID, int fromType)
    {
      try
      {
        ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(contentID, fromType));
        return result.Exists;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on Part.Exists", ex);
      }
    }
    #endregion

    #region Data Access - Exists

    /// <summary>
    /// Command object that checks for the existence of a <see cref="Part"/>.
    /// </summary>
    [Serializable()]
    private class ExistsCommand : CommandBase
    {
      private int _ContentID;

      private int _FromType;

      private bool _exists;
      /// <summary>
      /// If true, the <see cref="Part"/> object exists.
      /// </summary>
      public bool Exists
      {
        get { return _exists; }
      }
      /// <summary>
      /// Command object that checks for the existence of a <see cref="Part"/>.
      /// </summary>
			/// <param name="contentID">The ContentID parameter of the Part to fetch.</param>
			/// <param name="fromType">The FromType parameter of the Part to fetch.</param>
      public ExistsCommand(int contentID, int fromType)
      {
        _ContentID = contentID;
        _FromType = fromType;
      }
      /// <summary>
      /// Method that checks for the existence of a <see cref="Part"/>.
      /// </summary>
      protected override void  DataPortal_Execute()
			{
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Part.DataPortal_Execute", GetHashCode());
        try
        {
          using (SqlConnection cn = Database.WELDAZA_SqlConnection)
          {
            using (SqlCommand cm = cn.CreateCommand())
            {
              cm.CommandType = CommandType.StoredProcedure;
              cm.CommandText = "existsPart";
              cm.Parameters.AddWithValue("@ContentID", _ContentID);
              cm.Parameters.AddWithValue("@FromType", _FromType);
              // The scalar from existsPart is cast to int, and any positive value means the row
              // exists.
              int exists = (int)cm.ExecuteScalar();
              _exists = (exists > 0 ? true : false);
            }
          }
        }
        catch (Exception ex)
        {
          if (_MyLog.IsErrorEnabled) _MyLog.Error("Part.DataPortal_Execute", ex);
          throw new DbCslaException("Part.DataPortal_Execute", ex);
        }
      }
    }
    #endregion

    #region Criteria

    /// <summary>
    /// Primary key criteria for a <see cref="Part"/>.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      /// <summary>
      /// Serializable so the key can travel through the data portal to DataPortal_Fetch and
      /// DataPortal_Delete.
      /// </summary>
      private int _ContentID;

      public int ContentID
      {
        get { return _ContentID; }
      }

      private int _FromType;

      public int FromType
      {
        get { return _FromType; }
      }


      /// <summary>
      /// Creates the criteria from the primary key values.
      /// </summary>
      public PKCriteria(int contentID, int fromType)
      {
        _ContentID = contentID;
        _FromType = fromType;
      }
    }

    #endregion
  }
}
