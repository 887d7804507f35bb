/*
 * Defines the DocVersion business object: its properties, lazy links to the related Folder, Item,
 * Format and association children, its validation and authorization rules, and the static caches
 * that the factory part reads and writes. Related objects and children load on first access from
 * stored IDs or counts, and the ID getters prefer the ID of a loaded related object. IsDirty,
 * IsValid and HasBrokenRules walk the related objects with a visited list or a flag so cycles end.
 * New and fetched instances enter a pending list and are keyed by VersionID only when a cached
 * lookup runs. The configuration string is edited through a DocVersionConfig wrapper that writes
 * back on every change.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;
using Csla.Validation;
using System.IO;

namespace WELDAZA.CSLA.Library
{
  [Serializable()]
  [TypeConverter(typeof(DocVersionConverter))]
  public partial class DocVersion : BusinessBase<DocVersion>, IVEDrillDown, IDisposable, IVEHasBrokenRules
  {
    #region To String
    /// <summary>
    /// Not serialized, so after crossing the data portal the wrapper is rebuilt on first use by the
    /// DocVersionConfig getter.
    /// </summary>
    [NonSerialized]
    private DocVersionConfig _DocVersionConfig;

    /// <summary>
    /// Compares the RO.FST file in the folder of the first association's RO database with the
    /// stored data; it gives false when there are no associations, when the file is missing, or
    /// when the stored date is at or after the file's last write time.
    /// </summary>
    public bool NewerRoFst
    {
      get
      {
        if (DocVersionAssociations == null || DocVersionAssociations.Count == 0) return false;
        ROFstInfo rofstInfo = ROFstInfo.GetJustROFst(DocVersionAssociations[0].ROFstID);
        RODbInfo rodbInfo = RODbInfo.GetJustRODB(rofstInfo.RODbID);
        string path = rodbInfo.FolderPath + "\\RO.FST";
        if (!File.Exists(path)) return false;
        FileInfo file = new FileInfo(path);
        if (rofstInfo.DTS >= file.LastWriteTimeUtc) return false;
        // By this point the file is later than the stored date, so a size mismatch returns true.
        if (file.Length != rofstInfo.ROLookup.Length) return (file.LastWriteTimeUtc > rofstInfo.DTS);
        // A same-size file is compared byte by byte with each stored lookup of that size in the
        // same RO database; any differing byte returns true, and false means it matched all of
        // them or none is stored at that size.
        ROFstInfoList FilesBySize = ROFstInfoList.GetBySize(rodbInfo.RODbID, (int)file.Length);
        if (FilesBySize.Count > 0)
        {
          FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
          BinaryReader br = new BinaryReader(fs);
          byte[] lookup = br.ReadBytes((int)fs.Length);
          fs.Close();
          foreach (ROFstInfo info in FilesBySize)
            for (int i = 0; i < file.Length; i++)
              if (lookup[i] != info.ROLookup[i])
                return true;
        }
        return false;   // File identical to a newer or same version as what is in the database
      }
    }
    /// <summary>
    /// False while an RO value update (ROFstInfo.RefreshROFst) has not completed; kept in the config.
    /// </summary>
    public bool ROfstLastCompleted
    {
      // Any value other than the exact text "False" counts as completed; the setter writes
      // bool.ToString(), which is "True" or "False".
      get { return DocVersionConfig.GetValue("ROUpdate", "LastCompleted") != "False"; }
      set { DocVersionConfig.SetValue("ROUpdate", "LastCompleted", value.ToString()); }
    }
    public VersionTypeEnum eVersionType
    {
      get { return (VersionTypeEnum)_VersionType; }
      set
      {
        // Writes the field directly without PropertyHasChanged, so, unlike VersionType, this
        // setter neither marks the object dirty nor reruns the rules.
        _VersionType = (int)value;
      }
    }

    public DocVersionConfig DocVersionConfig
    {
      get
      {
        // Created on first use and wired to the change handler once per instance.
        if (_DocVersionConfig == null)
        {
          _DocVersionConfig = new DocVersionConfig(this);
          _DocVersionConfig.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_DocVersionConfig_PropertyChanged);
        }
        return _DocVersionConfig;
      }
    }

    void _DocVersionConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Any config property change writes the whole config back into Config, whose setter marks
      // the object dirty when the text differs.
      this.Config = _DocVersionConfig.ToString();
    }
    /// <summary>
    ///  Name displayed in Tree Node is the same as what show up in Properties.
    /// </summary>
    private bool _DisplayTreeNodeNames = true;
    public bool DisplayTreeNodeNames
    {
      get { return _DisplayTreeNodeNames; }
      set { _DisplayTreeNodeNames = value; }
    }
    /// <summary>
    ///  Name + Title displayed in Tree Node
    /// </summary>
    private bool _DisplayTreeNodeTitles = false;
    public bool DisplayTreeNodeTitles
    {
      get { return _DisplayTreeNodeTitles; }
      set { _DisplayTreeNodeTitles = value; }
    }

    /// <summary>
    /// Example: Name "Rev 2" and Title "Draft" give "Rev 2 - Draft" with both flags on, "Draft"
    /// with only titles on, and an empty string with both off.
    /// </summary>
    public override string ToString()
    {
      string s = "";
      if (_DisplayTreeNodeNames) s = this.Name;
      if (_DisplayTreeNodeTitles)
      {
        if (s.Length > 0) s += " - ";
        s += Title;
      }
      return s;
    }

    public ConfigDynamicTypeDescriptor MyConfig
    {
      get
      {
        // Returns the same lazily built config object as DocVersionConfig.
        return DocVersionConfig;
      }
    }
    public DocVersionInfo MyDocVersionInfo
    {
      get
      {
        // Fetched anew through DocVersionInfo.Get on every read, using the current VersionID.
        return DocVersionInfo.Get(VersionID);
      }
    }
    #endregion

    #region Refresh
    /// <summary>
    /// Filled by BuildRefreshList before Save and emptied by ProcessRefreshList after it.
    /// </summary>
    private List<DocVersion> _RefreshDocVersions = new List<DocVersion>();
    private List<DocVersionAssociation> _RefreshDocVersionAssociations = new List<DocVersionAssociation>();

    /// <summary>
    /// Adds this object if it is dirty, plus each dirty association; the association loop is
    /// skipped when the collection is clean or was never loaded.
    /// </summary>
    private void AddToRefreshList(List<DocVersion> refreshDocVersions, List<DocVersionAssociation> refreshDocVersionAssociations)
    {
      if (IsDirty)
        refreshDocVersions.Add(this);
      if (_DocVersionAssociations != null && _DocVersionAssociations.IsDirty)
      {
        foreach (DocVersionAssociation obj in _DocVersionAssociations)
        {
          if (obj.IsDirty)
            refreshDocVersionAssociations.Add(obj);
        }
      }
    }

    private void ClearRefreshList()
    {
      _RefreshDocVersions = new List<DocVersion>();
      _RefreshDocVersionAssociations = new List<DocVersionAssociation>();
    }

    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshDocVersions, _RefreshDocVersionAssociations);
    }

    /// <summary>
    /// For each collected DocVersion, refreshes its Info object and those of its loaded folder,
    /// format and item; then refreshes each collected association and clears both lists.
    /// </summary>
    private void ProcessRefreshList()
    {
      foreach (DocVersion obj in _RefreshDocVersions)
      {
        DocVersionInfo.Refresh(obj);
        if (obj._MyFolder != null)
          FolderInfo.Refresh(obj._MyFolder);
        if (obj._MyFormat != null)
          FormatInfo.Refresh(obj._MyFormat);
        if (obj._MyItem != null)
          ItemInfo.Refresh(obj._MyItem);
      }
      foreach (DocVersionAssociation obj in _RefreshDocVersionAssociations)
      {
        AssociationInfo.Refresh(obj);
      }
      ClearRefreshList();
    }
    #endregion

    #region Dictionary and List Methods

    /// <summary>
    /// Pending list: instances wait here until a cached lookup files them by ID.
    /// </summary>
    private static List<DocVersion> _CacheList = new List<DocVersion>();

    protected static void AddToCache(DocVersion docVersion)
    {
      // Adding the same instance twice is ignored.
      if (!_CacheList.Contains(docVersion))
        _CacheList.Add(docVersion);
    }

    protected static void RemoveFromCache(DocVersion docVersion)
    {
      while (_CacheList.Contains(docVersion))
        _CacheList.Remove(docVersion);
    }

    /// <summary>
    /// Keyed by VersionID as text; one ID can map to several live instances.
    /// </summary>
    private static Dictionary<string, List<DocVersion>> _CacheByPrimaryKey = new Dictionary<string, List<DocVersion>>();

    /// <summary>
    /// Filing happens at lookup time, not at construction, so the key is the ID held then: an
    /// object constructed at ID 0 and given -1 by DataPortal_Create is filed under "-1".
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        DocVersion obj = _CacheList[0];
        string PrimaryKey = obj.VersionID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(PrimaryKey))
        {
          _CacheByPrimaryKey[PrimaryKey] = new List<DocVersion>();
        }
        _CacheByPrimaryKey[PrimaryKey].Add(obj);
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Returns the first instance filed under the ID, or null when there is none.
    /// </summary>
    protected static DocVersion GetCachedByPrimaryKey(int versionID)
    {
      ConvertListToDictionary();
      string PrimaryKey = versionID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(PrimaryKey))
        return _CacheByPrimaryKey[PrimaryKey][0];
      else
        return null;
    }
    #endregion
    #region Business Methods

    public string ErrorMessage
    {
      get
      {
        return _ErrorMessage;
      }
    }
    private string _ErrorMessage = string.Empty;

    private static int _nextVersionID = -1;
    /// <summary>
    /// Post-decrement: the first call returns -1, the next -2, and so on.
    /// </summary>
    public static int NextVersionID { get { return _nextVersionID--; } }

    private int _VersionID;
    /// <summary>
    /// Gets the DocVersion's VersionID.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int VersionID
    {
      get
      {
        CanReadProperty("VersionID", true);
        return _VersionID;
      }
    }

    private int _FolderID;
    public int FolderID
    {
      get
      {
        CanReadProperty("FolderID", true);
        // A loaded Folder's ID wins over the stored one, so a folder that got its ID during a save
        // is picked up here.
        if (_MyFolder != null) _FolderID = _MyFolder.FolderID;
        return _FolderID;
      }
    }

    private Folder _MyFolder;
    public Folder MyFolder
    {
      get
      {
        CanReadProperty("MyFolder", true);
        // Loaded from the stored ID on first read; an ID of 0 means no folder, and the getter
        // returns null.
        if (_MyFolder == null && _FolderID != 0) _MyFolder = Folder.Get(_FolderID);
        return _MyFolder;
      }
      set
      {
        CanWriteProperty("MyFolder", true);
        if (_MyFolder != value)
        {
          _MyFolder = value;
          // A null folder clears the folder ID, and MyFolderRequired then reports it.
          _FolderID = (value == null ? 0 : value.FolderID);
          // PropertyHasChanged marks the object dirty and rechecks the rules for MyFolder,
          // including MyFolderRequired.
          PropertyHasChanged();
        }
      }
    }

    private int _VersionType;
    public int VersionType
    {
      get
      {
        CanReadProperty("VersionType", true);
        return _VersionType;
      }
      set
      {
        CanWriteProperty("VersionType", true);
        if (_VersionType != value)
        {
          _VersionType = value;
          PropertyHasChanged();
        }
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
        // Null is stored as an empty string, so StringRequired sees an empty Name rather than
        // null.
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

    private int? _ItemID;
    public int? ItemID
    {
      get
      {
        CanReadProperty("ItemID", true);
        if (_MyItem != null) _ItemID = _MyItem.ItemID;
        return _ItemID;
      }
    }

    private Item _MyItem;
    public Item MyItem
    {
      get
      {
        CanReadProperty("MyItem", true);
        // Loaded from the stored ID on first read; a null ID leaves the item null.
        if (_MyItem == null && _ItemID != null) _MyItem = Item.Get((int)_ItemID);
        return _MyItem;
      }
      set
      {
        CanWriteProperty("MyItem", true);
        // Compares IDs, not references: assigning a different Item instance with the same ItemID
        // changes nothing, and the old instance is kept.
        int? oldItemID = (_MyItem == null ? _ItemID : _MyItem.ItemID);
        int? newItemID = (value == null ? (int?)null : value.ItemID);
        if (oldItemID != newItemID)
        {
          _MyItem = value;
          _ItemID = (value == null ? (int?)null : value.ItemID);
          PropertyHasChanged();
        }
      }
    }

    private int? _FormatID;
    public int? FormatID
    {
      get
      {
        CanReadProperty("FormatID", true);
        if (_MyFormat != null) _FormatID = _MyFormat.FormatID;
        return _FormatID;
      }
    }

    private Format _MyFormat;
    public Format MyFormat
    {
      get
      {
        CanReadProperty("MyFormat", true);
        if (_MyFormat == null && _FormatID != null) _MyFormat = Format.Get((int)_FormatID);
        return _MyFormat;
      }
      set
      {
        CanWriteProperty("MyFormat", true);
        // Same ID comparison as MyItem, so a different Format object with the same FormatID is
        // ignored.
        int? oldFormatID = (_MyFormat == null ? _FormatID : _MyFormat.FormatID);
        int? newFormatID = (value == null ? (int?)null : value.FormatID);
        if (oldFormatID != newFormatID)
        {
          _MyFormat = value;
          _FormatID = (value == null ? (int?)null : value.FormatID);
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
    /// Defaults to DateTime year 1, outside the SQL datetime range; DataPortal_Create replaces it
    /// with the extension's default time.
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

    private string _UserID = string.Empty;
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
        if (value == null) value = string.Empty;
        if (_UserID != value)
        {
          _UserID = value;
          PropertyHasChanged();
        }
      }
    }

    /// <summary>
    /// Row version of the record, 8 bytes, filled on fetch and replaced after each insert or
    /// update.
    /// </summary>
    private byte[] _LastChanged = new byte[8];

    /// <summary>
    /// Number of associations reported at fetch; -1 makes the next read of DocVersionAssociations
    /// reload them.
    /// </summary>
    private int _DocVersionAssociationCount = 0;
    public int DocVersionAssociationCount
    {
      get
      {
        CanReadProperty("DocVersionAssociationCount", true);
        return _DocVersionAssociationCount;
      }
    }

    private DocVersionAssociations _DocVersionAssociations = null;
    [TypeConverter(typeof(DocVersionAssociationsConverter))]
    public DocVersionAssociations DocVersionAssociations
    {
      get
      {
        CanReadProperty("DocVersionAssociations", true);
        // Loads the children when the count was reset to -1, or when rows exist but none are
        // loaded yet; for example, a count of 2 with nothing loaded fetches them by VersionID.
        if (_DocVersionAssociationCount < 0 || (_DocVersionAssociationCount > 0 && _DocVersionAssociations == null)) _DocVersionAssociations = DocVersionAssociations.GetByVersionID(VersionID);
        if (_DocVersionAssociationCount < 0) _DocVersionAssociationCount = (_DocVersionAssociations == null ? 0 : _DocVersionAssociations.Count);
        // With a count of 0, no query is made and an empty new collection is returned.
        if (_DocVersionAssociations == null) _DocVersionAssociations = DocVersionAssociations.New();
        return _DocVersionAssociations;
      }
    }


    public void Reset_DocVersionAssociations()
    {
      _DocVersionAssociationCount = -1;
    }

    public override bool IsDirty
    {
      get
      {
        if (base.IsDirty) return true;
        // Starts a fresh visited list so the walk through related objects cannot loop forever.
        return IsDirtyList(new List<object>());
      }
    }


    public bool IsDirtyList(List<Object> list)
    {
      // An object already visited reports only its own state, which stops cycles between related
      // objects.
      if (base.IsDirty || list.Contains(this)) return base.IsDirty;
      list.Add(this);
      return (base.IsDirty ||
              (_DocVersionAssociations != null && _DocVersionAssociations.IsDirtyList(list)) ||
              (_MyFolder != null && _MyFolder.IsDirtyList(list)) ||
              (_MyFormat != null && _MyFormat.IsDirtyList(list)) ||
              (_MyItem != null && _MyItem.IsDirtyList(list)));
    }

    public override bool IsValid
    {
      get
      {
        return IsValidList(new List<Object>());
      }
    }


    public bool IsValidList(List<Object> list)
    {
      // A new object that nobody has edited counts as valid even when its rules are broken, such
      // as the empty Name right after creation.
      if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
      list.Add(this);
      return ((IsNew && !IsDirty) || base.IsValid) &&
              (_DocVersionAssociations == null || _DocVersionAssociations.IsValidList(list)) &&
              (_MyFolder == null || _MyFolder.IsValidList(list)) &&
              (_MyFormat == null || _MyFormat.IsValidList(list)) &&
              (_MyItem == null || _MyItem.IsValidList(list));
    }

    protected override object GetIdValue()
    {
      // CSLA equality uses the per-instance counter, not VersionID, so two instances loaded for
      // the same record are not equal.
      return MyDocVersionUnique;
    }

    [NonSerialized]
    private bool _CheckingBrokenRules = false;
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        // The flag stops re-entry when a related object leads back here; finally resets it.
        if (_CheckingBrokenRules) return null;
        // Own rules are reported only for an edited or saved object; otherwise the first related
        // object with broken rules is returned, checked in the order associations, folder, item,
        // format.
        if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules retval = null;
          if (_DocVersionAssociations != null && (retval = _DocVersionAssociations.HasBrokenRules) != null) return retval;
          if (_MyFolder != null && (retval = _MyFolder.HasBrokenRules) != null) return retval;
          if (_MyItem != null && (retval = _MyItem.HasBrokenRules) != null) return retval;
          if (_MyFormat != null && (retval = _MyFormat.HasBrokenRules) != null) return retval;
          return retval;
        }
        finally
        {
          _CheckingBrokenRules = false;
        }
      }
    }

    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules broken = HasBrokenRules;
        // Returns this object's own collection when this object is the one with broken rules,
        // otherwise the related object's collection, or null when none has any.
        return this.Equals(broken) ? this.BrokenRulesCollection : broken != null ? broken.BrokenRules : null;
      }
    }
    protected override void AddBusinessRules()
    {
      // The folder is required through the custom rule below; the other rules require Name and
      // UserID and limit the text lengths.
      ValidationRules.AddRule<DocVersion>(MyFolderRequired, "MyFolder");
      ValidationRules.AddRule(CommonRules.StringRequired, "Name");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Name", 100));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Title", 510));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
      _DocVersionExtension.AddValidationRules(ValidationRules);
    }

    protected override void AddInstanceBusinessRules()
    {
      _DocVersionExtension.AddInstanceValidationRules(ValidationRules);
    }

    private static bool MyFolderRequired(DocVersion target, RuleArgs e)
    {
      // Fails only when neither a folder ID nor a Folder object is set.
      if (target._FolderID == 0 && target._MyFolder == null)
      {
        e.Description = "Required";
        return false;
      }
      return true;
    }

    protected override void AddAuthorizationRules()
    {
      _DocVersionExtension.AddAuthorizationRules(AuthorizationRules);
    }

    protected override void AddInstanceAuthorizationRules()
    {
      _DocVersionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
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

    /// <summary>
    /// CanDelete works off of the child collection themselves. If any one of them have a binding (i.e. Count > 0), then the entire thing cannot be deleted, because the
    /// deletion process will attempt to delete all of the child collection items.
    /// </summary>
    public bool CanDelete
    {
      get
      {
        // Example: 3 associations block deletion; after Reset_DocVersionAssociations the count is
        // -1, which also gives false until the collection is read again.
        int OpenCount = 0;
        OpenCount += _DocVersionAssociationCount;
        return OpenCount == 0;
      }
    }

    public static bool CanEditObject()
    {
      return true;
    }

    public int CurrentEditLevel
    {
      get { return EditLevel; }
    }
    }
    #endregion

}
