/*
 * Represents one folder record as a read-only CSLA object and links it to its parent and child
 * folders, document versions, assignments, connection and format. Instances come from Get or
 * GetTop through the data portal, or from a data reader inside a list. The protected constructor
 * and AddList put instances into a static cache, which is keyed by FolderID once the ID is known,
 * so several instances of one folder can exist and be refreshed together. Child lists load lazily,
 * and a count of -1 marks a list as stale. The static Refresh overloads copy edited values into
 * every cached instance, tell related objects to reload, and raise Changed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


using Csla;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
  [Serializable]
  [TypeConverter(typeof(FolderInfoConverter))]
  public class FolderInfo : ReadOnlyBase<FolderInfo>, IVEDrillDownReadOnly, IDisposable
  {
    /// <summary>
    /// Holds the path built by SearchDVPath; null means it has not been built yet.
    /// </summary>
    public string _SearchDVPath;
    /// <summary>
    /// Marked NonSerialized, so after deserialization it is null and the FolderConfig getter builds
    /// it again.
    /// </summary>
    [NonSerialized]
    private FolderConfig _FolderConfig;
    [NonSerialized]
    public Csla.SortedBindingList<FolderInfo> _SortedChildFolders;
    /// <summary>
    /// Raised by OnChange after a RefreshFields overload has copied new values in.
    /// </summary>
    public event FolderInfoEvent Changed;
    /// <summary>
    /// Last editable Folder loaded by Get(); HasBrokenRules reads from it and stays null until Get
    /// has run.
    /// </summary>
    protected Folder _Editable;

    #region Business Methods

    #region ForPath
    public string SearchDVPath
    {
      get
      {
        if (this._SearchDVPath == null)
        {
          if (this.ActiveParent == null)
            this._SearchDVPath = this.Name;
          else
            this._SearchDVPath = this.ActiveParent.SearchDVPath + "\u0007" + this.Name;
        }
        return this._SearchDVPath;
      }
    }
    public string SearchPath { get { return ""; } }
    public FolderConfig FolderConfig
    {
      get
      {
        // Created on first use with this folder; the assignment expression stores the new object
        // and returns it in one step.
        if (this._FolderConfig == null)
          return this._FolderConfig = new FolderConfig(this);
        return this._FolderConfig;
      }
    }
    private void FolderConfigRefresh() { this._FolderConfig = null; }

    public SortedBindingList<FolderInfo> SortedChildFolders
    {
      get
      {
        // ChildFolders is null when the child count is zero and no list was loaded, and then the
        // previous sorted view (or null) is returned unchanged.
        if (this.ChildFolders != null)
        {
          if (this._SortedChildFolders == null)
          {
            this._SortedChildFolders = new SortedBindingList<FolderInfo>(this.ChildFolders);
          }
          else
            if (this._SortedChildFolders.Count != this.ChildFolders.Count)
            {
              this._SortedChildFolders = new SortedBindingList<FolderInfo>(this.ChildFolders);
            }
          // The sort is applied again on every access, so changed ManualOrder values show in the
          // order.
          this._SortedChildFolders.ApplySort("ManualOrder", ListSortDirection.Ascending);
        }
        return this._SortedChildFolders;
      }
    }
    /// <summary>
    /// Picks a ManualOrder for a child inserted at position index in SortedChildFolders, so that it
    /// sorts between its neighbours; the start value is 1.0.
    /// </summary>
    public double? NewManualOrder(int index)
    {
        double? newOrder = 1.0;

        // With no children the first folder gets order 1.0.
        if (this.SortedChildFolders == null || this.SortedChildFolders.Count == 0)
            newOrder = 1.0;
        else
        {
            // At the front, 1.0 is kept if it is below the first child's order; otherwise the
            // first order is halved, so a first order of 0.5 gives 0.25.
            if (index == 0)
                if (newOrder >= this.SortedChildFolders[index].ManualOrder)
                    newOrder = this.SortedChildFolders[index].ManualOrder / 2;
                else { }
            else {
                // Between two children it tries the previous order plus 1 and falls back to the
                // midpoint when that reaches the next order: with orders 1, 2, 2.5 and index 2,
                // 2+1=3 >= 2.5, so the result is (2+2.5)/2 = 2.25.
                if (this.SortedChildFolders.Count > index)
                {
                    newOrder = newOrder + this.SortedChildFolders[index - 1].ManualOrder;
                    if (newOrder >= this.SortedChildFolders[index].ManualOrder)
                        newOrder = (this.SortedChildFolders[index - 1].ManualOrder + this.SortedChildFolders[index].ManualOrder) / 2;
                    else { }
                }
                else                 
                {
                    // At or past the end, index is clamped to Count and the result is the last
                    // order plus 1, so orders 1, 2, 2.5 give 3.5.
                    if (index >= this.SortedChildFolders.Count)
                       index = this.SortedChildFolders.Count;
                        newOrder = newOrder + this.SortedChildFolders[index-1].ManualOrder;
                }
            }              
        }
        return newOrder;
    }
    /// <summary>
    /// Returns folderName itself if no child uses it; otherwise returns folderName + "_" + (highest
    /// existing numeric suffix + 1).
    /// </summary>
    public string UniqueChildName(string folderName)
    {
      string newName = folderName;
      int unique = -1;
      // Reloads the children first, so names saved since the last load are included.
      this.RefreshChildFolders();
      foreach (FolderInfo t in this.ChildFolders)
      {
        // Children whose names only start with folderName and do not match exactly or as
        // name_digits are ignored.
        if (t.Name.StartsWith(folderName))
        {
          if (t.Name == folderName)
            unique = 0;
          else if (Regex.IsMatch(t.Name, "^" + Regex.Escape(folderName) + @"[_][0-9]+$"))
          {
            // Skips folderName and the underscore, then parses the digits that follow.
            int nm = int.Parse(t.Name.Substring(1 + folderName.Length));
            if (nm > unique)
              unique = nm;
          }
        }
      }
      // With children "A" and "A_2", unique ends at 2 and the result is "A_3"; with only "A_1" the
      // result is "A_2"; with neither it stays "A".
      if (unique >= 0)
        newName = string.Format("{0}_{1}", folderName, unique + 1);
      return newName;
    }



    #region IVEDrillDown Members

    #region IVEDrillDownReadOnly Members

    /// <summary>
    /// Document versions take precedence: a folder that has both versions and subfolders returns
    /// only its versions, and a folder with neither returns null.
    /// </summary>
    public System.Collections.IList GetChildren()
    {
      if (this.FolderDocVersionCount != 0)
        return this.FolderDocVersions;
      else if (this.ChildFolderCount != 0)
        return this.SortedChildFolders;
      else
        return null;
    }

    public bool HasChildren
    {
      // Reading a count of -1 loads the matching list to get the real number.
      get { return this.FolderDocVersionCount > 0 || this.ChildFolderCount > 0; }
    }

    public IVEDrillDownReadOnly ActiveParent
    {
      get { return this.MyParent; }
    }

    public FormatInfo ActiveFormat
    {
      // Uses this folder's own format, or else walks up the parent chain until an ancestor has
      // one; it is null if no ancestor has a format.
      get { return this.LocalFormat != null ? this.LocalFormat : ActiveParent != null ? ActiveParent.ActiveFormat : null; }
    }

    public FormatInfo LocalFormat
    {
      get { return this.MyFormat; }
    }

    public ConfigDynamicTypeDescriptor MyConfig
    {
        // Each read calls Get(), which loads an editable Folder from the database and replaces
        // _Editable.
        get { return this.Get().FolderConfig; }
    }
    /// <summary>
    /// Together with _DisplayTreeNodeTitles, controls what ToString returns for tree display.
    /// </summary>
    private bool _DisplayTreeNodeNames = true;
    public bool DisplayTreeNodeNames { get { return _DisplayTreeNodeNames; } set { _DisplayTreeNodeNames = value; } }
    private bool _DisplayTreeNodeTitles = false;
    public bool DisplayTreeNodeTitles { get { return _DisplayTreeNodeTitles; } set { _DisplayTreeNodeTitles = value; } }

    /// <summary>
    /// With both flags on, Name "Plant" and Title "Main" give "Plant - Main"; with both off the
    /// result is an empty string.
    /// </summary>
    public override string ToString()
    {
      string tmp = "";
      if (_DisplayTreeNodeNames)
        tmp = this.Name;
      if (_DisplayTreeNodeTitles)
      {
        if (tmp.Length > 0) tmp += " - ";
        tmp += this.Title;
      }
      return tmp;
    }

    #endregion

    #endregion

    public Color BackColor { get { return this.FolderConfig.Default_BkColor; } }

    /// <summary>
    /// True when any loaded document version has VersionType 0; the count is checked first because
    /// FolderDocVersions can be null when the count is zero.
    /// </summary>
    public bool HasWorkingDraft
    {
      get
      {
        if (this.FolderDocVersionCount > 0)
          foreach (DocVersionInfo dv in this.FolderDocVersions)
            if (dv.VersionType == 0)
              return true;
        return false;
      }
    }
    #endregion

    #endregion

    #region Factory Methods

    /// <summary>
    /// Returns the top folder, or null when the stored procedure returns no row; the TopCriteria
    /// type makes the data portal run the matching DataPortal_Fetch overload.
    /// </summary>
    public static FolderInfo GetTop()
    {
      try
      {
        FolderInfo tmp = DataPortal.Fetch<FolderInfo>(new TopCriteria());
        // A fetch that found no row only sets this message, so the empty instance is disposed to
        // take it out of the cache.
        if (tmp.ErrorMessage == "No Record Found")
        {
          tmp.Dispose();
          tmp = null;
        }
        return tmp;
      }
      catch (Exception e)
      {
        throw new DbCslaException("Error on FolderInfo.GetTop", e);
      }
    }
    /// <summary>
    /// Runs the getTopFolder procedure and fills this instance from its first row.
    /// </summary>
    private void DataPortal_Fetch(TopCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfo.DataPortal_Fetch", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Puts the open connection in LocalContext under "cn" so other code in the same fetch
          // can reuse it; the entry is removed again only when running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getTopFolder";
            cm.CommandTimeout = Database.DefaultTimeout;

            using (var dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // No row is not treated as an error here; the factory method checks ErrorMessage
              // instead.
              if (!dr.Read())
              {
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
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfo.DataPortal_Fetch", e);
        // The message is stored before rethrowing so ErrorMessage shows the cause.
        _ErrorMessage = e.Message;
        throw new DbCslaException("FolderInfo.DataPortal_Fetch", e);
      }
    }
    #region IVEDrillDown Members

    /// <summary>
    /// Fixed type answers for drill-down callers: a folder is never a version, procedure, section
    /// or step.
    /// </summary>
    public bool IsFolder { get { return true; } }

    public bool IsDocVersion { get { return false; } }

    public bool IsProcedure { get { return false; } }

    public bool IsSection { get { return false; } }

    public bool IsStep { get { return false; } }

    private void OnChange()
    {
      if (Changed != null) Changed(this);
    }

    #endregion

    #endregion


    #region Cache Functions
    /// <summary>
    /// Holds new instances whose FolderID may not be set yet; ConvertListToDictionary moves them
    /// into _CacheByPrimaryKey later.
    /// </summary>
    private static List<FolderInfo> _CacheList = new List<FolderInfo>();
    /// <summary>
    /// Adds the instance only if it is not already waiting in the list.
    /// </summary>
    protected static void AddToCache(FolderInfo folderInfo)
    {
      if (!_CacheList.Contains(folderInfo))
        _CacheList.Add(folderInfo);
    }

    /// <summary>
    /// Loops so that every occurrence is removed, not just the first.
    /// </summary>
    protected static void RemoveFromCache(FolderInfo folderInfo)
    {
      while (_CacheList.Contains(folderInfo))
        _CacheList.Remove(folderInfo);
    }
    /// <summary>
    /// Maps FolderID as a string to every live instance of that folder, so refreshes can reach all
    /// copies.
    /// </summary>
    private static Dictionary<string, List<FolderInfo>> _CacheByPrimaryKey = new Dictionary<string, List<FolderInfo>>();

    /// <summary>
    /// Filing is deferred because the constructor adds an instance before ReadData has set its
    /// FolderID; each call moves all pending items from the front of the list into the dictionary.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        FolderInfo tmp = _CacheList[0];
        string key = tmp.FolderID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(key))
        {
          _CacheByPrimaryKey[key] = new List<FolderInfo>();
        }
        _CacheByPrimaryKey[key].Add(tmp);
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Instances built from a data reader do not run the protected constructor, so a list registers
    /// them here.
    /// </summary>
    internal static void AddList(FolderInfoList lst)
    {
      foreach (FolderInfo tmp in lst)
        AddToCache(tmp);
    }

    /// <summary>
    /// Returns the first cached instance for the ID, or null, after filing any pending instances.
    /// </summary>
    protected static FolderInfo GetCachedByPrimaryKey(int folderID)
    {
      ConvertListToDictionary();
      string key = folderID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(key))
        return _CacheByPrimaryKey[key][0];
      return null;
    }

    #endregion
    #region Extension
    [Serializable()]
    private class extensionBase
    {
      public virtual void Refresh(FolderInfo tmp) { }
    }
    [Serializable()]
    private class FolderInfoExtension : extensionBase
    {
      /// <summary>
      /// Clears the cached FolderConfig so that it is rebuilt from the refreshed Config value.
      /// </summary>
      public override void Refresh(FolderInfo tmp) { tmp.FolderConfigRefresh();}

    }
    FolderInfoExtension _FolderInfoExtension = new FolderInfoExtension();
    #endregion


    /// <summary>
    /// Empty on success, "No Record Found" when a fetch returned no row, or the message of a caught
    /// exception.
    /// </summary>
    public string ErrorMessage { get { return _ErrorMessage; } }
    private IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules tmp = null;
        if (this._Editable != null)
          tmp = this._Editable.HasBrokenRules;
        return tmp;
      }
    }
    #region Business Properties and Methods

    #region Properties

    /// <summary>
    /// Marks FolderID as the primary key and identity field for data-bound controls.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public int FolderID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // With true as the second argument, CanReadProperty throws when the current user may not
        // read the property; every getter below checks this way.
        CanReadProperty("FolderID", true);
        return this._FolderID;
      }
    }
    public int ParentID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ParentID", true);
        // Once the parent object is loaded, its FolderID takes precedence over the stored value.
        if (this._MyParent != null)
          this._ParentID = this._MyParent.FolderID;
        return this._ParentID;
      }
    }
    public FolderInfo MyParent
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyParent", true);
        // A folder whose ParentID equals its own FolderID counts as having no parent, which ends
        // the upward walks in SearchDVPath and ActiveFormat.
        if (this._MyParent == null && _ParentID != this._FolderID)
          this._MyParent = Get(this._ParentID);
        return this._MyParent;
      }
    }

    public int DBID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DBID", true);
        // Like ParentID, it uses the loaded connection's DBID when that object is present.
        if (this._MyConnection != null)
          this._DBID = this._MyConnection.DBID;
        return this._DBID;
      }
    }
    public ConnectionInfo MyConnection
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyConnection", true);
        // The connection is loaded only for a non-zero DBID and is then kept.
        if (this._MyConnection == null && this._DBID != 0)
          this._MyConnection = ConnectionInfo.Get(this._DBID);
        return this._MyConnection;
      }
    }

    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Name", true);
        return this._Name;
      }
    }

    public string Title
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Title", true);
        return this._Title;
      }
    }

    public string ShortName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ShortName", true);
        return this._ShortName;
      }
    }

    public Nullable<int> FormatID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FormatID", true);
        // Uses the loaded format's ID when that object is present, so the two stay in step.
        if (this._MyFormat != null)
          this._FormatID = this._MyFormat.FormatID;
        return this._FormatID;
      }
    }
    public FormatInfo MyFormat
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("MyFormat", true);
        // The format is loaded only when FormatID has a value and is then kept.
        if (this._MyFormat == null && this._FormatID != null)
          this._MyFormat = FormatInfo.Get(this._FormatID.Value);
        return this._MyFormat;
      }
    }

    public Nullable<double>  ManualOrder
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ManualOrder", true);
        return this._ManualOrder;
      }
    }

    public string Config
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Config", true);
        return this._Config;
      }
    }

    public System.DateTime DTS
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DTS", true);
        return this._DTS;
      }
    }

    public string UsrID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("UsrID", true);
        return this._UsrID;
      }
    }
    #endregion
    #region ChildData

    #region FolderAssignments

    public int FolderAssignmentCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FolderAssignmentCount", true);
        // A count of -1 forces the list to load so that the real count can be taken from it.
        if (this._FolderAssignmentCount < 0)
          this._FolderAssignmentCount = this.FolderAssignments.Count;
        return this._FolderAssignmentCount;
      }
    }
    [TypeConverter(typeof(AssignmentInfoListConverter))]
    public AssignmentInfoList FolderAssignments
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FolderAssignments", true);
        // Loads when the count is stale, or when it is positive and no list is held yet; with a
        // count of 0 and no list this returns null.
        if ((this._FolderAssignmentCount < 0) || ((this._FolderAssignmentCount > 0) && this._FolderAssignments == null))
          this._FolderAssignments = AssignmentInfoList.GetByFolderID(this._FolderID);
        if (this._FolderAssignmentCount < 0)
          this._FolderAssignmentCount = this._FolderAssignments.Count;
        return this._FolderAssignments;
      }
    }
    public void RefreshFolderAssignments()
    {
      // Marks this instance and every cached instance with the same FolderID as stale, so each
      // reloads on next access.
      this._FolderAssignmentCount = -1;
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(this._FolderID.ToString()))
      {
        foreach (FolderInfo tmp in _CacheByPrimaryKey[this._FolderID.ToString()])
          tmp._FolderAssignmentCount = -1;
      }
    }
    #endregion
    #region FolderDocVersions

    public int FolderDocVersionCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FolderDocVersionCount", true);
        // Works the same way as FolderAssignmentCount, but for document versions.
        if (this._FolderDocVersionCount < 0)
          this._FolderDocVersionCount = this.FolderDocVersions.Count;
        return this._FolderDocVersionCount;
      }
    }
    [TypeConverter(typeof(DocVersionInfoListConverter))]
    public DocVersionInfoList FolderDocVersions
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FolderDocVersions", true);
        // Uses the same load rule as FolderAssignments, so it also returns null for a count of 0
        // with no list held.
        if ((this._FolderDocVersionCount < 0) || ((this._FolderDocVersionCount > 0) && this._FolderDocVersions == null))
          this._FolderDocVersions = DocVersionInfoList.GetByFolderID(this._FolderID);
        if (this._FolderDocVersionCount < 0)
          this._FolderDocVersionCount = this._FolderDocVersions.Count;
        return this._FolderDocVersions;
      }
    }
    public void RefreshFolderDocVersions()
    {
      // Marks the document-version lists of every cached copy of this folder as stale.
      this._FolderDocVersionCount = -1;
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(this._FolderID.ToString()))
      {
        foreach (FolderInfo tmp in _CacheByPrimaryKey[this._FolderID.ToString()])
          tmp._FolderDocVersionCount = -1;
      }
    }
    #endregion
    #region ChildFolders

    public int ChildFolderCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ChildFolderCount", true);
        // A stale count of -1 is replaced by loading ChildFolders.
        if (this._ChildFolderCount < 0)
          this._ChildFolderCount = this.ChildFolders.Count;
        return this._ChildFolderCount;
      }
    }

    [TypeConverter(typeof(FolderInfoListConverter))]
    public FolderInfoList ChildFolders
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ChildFolders", true);
        // Loads the children by this folder's ID under the same rule used for assignments and
        // document versions.
        if ((this._ChildFolderCount < 0) || ((this._ChildFolderCount > 0) && this._ChildFolders == null))
          this._ChildFolders = FolderInfoList.GetChildren(this._FolderID);
        if (this._ChildFolderCount < 0)
          this._ChildFolderCount = this._ChildFolders.Count;
        return this._ChildFolders;
      }
    }

    public void RefreshChildFolders()
    {
      // Called by UniqueChildName and by the RefreshFields overloads on old and new parents, so
      // every copy reloads its children.
      this._ChildFolderCount = -1;
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(this._FolderID.ToString()))
      {
        foreach (FolderInfo tmp in _CacheByPrimaryKey[this._FolderID.ToString()])
          tmp._ChildFolderCount = -1;
      }
    }

    #endregion
    #endregion

    #region MyFolderInfoUnique
    /// <summary>
    /// Gives CSLA an identity per instance rather than per FolderID, so two instances of one folder
    /// stay distinct in the cache lists.
    /// </summary>
    protected override object GetIdValue()
    {
      return MyFolderInfoUnique;
    }
    private static int _FolderInfoUnique = 0;
    /// <summary>
    /// Each read increments the static counter, so every instance gets the next number in sequence,
    /// starting at 1.
    /// </summary>
    private static int FolderInfoUnique { get { return ++_FolderInfoUnique; } }
    int _MyFolderInfoUnique = FolderInfoUnique;
    public int MyFolderInfoUnique
    {
      get
      {
        return this._MyFolderInfoUnique;
      }
    }
    #endregion
    #endregion

    #region Standard Csla Functions
    /// <summary>
    /// Holds the fields that ReadData fills from the data reader.
    /// </summary>
    private string _ErrorMessage = String.Empty;
    private int _FolderID;
    private int _ParentID;
    private FolderInfo _MyParent;
    private int _DBID;
    private ConnectionInfo _MyConnection;
    private string _Name = String.Empty;
    private string _Title = String.Empty;
    private string _ShortName = String.Empty;
    private Nullable<int> _FormatID;
    private FormatInfo _MyFormat;
    private Nullable<double> _ManualOrder;
    private string _Config = String.Empty;
    private System.DateTime _DTS = new System.DateTime();
    private string _UsrID = String.Empty;
    /// <summary>
    /// The count fields start at 0 and are set by ReadData; a value of -1 means the matching list
    /// must be reloaded.
    /// </summary>
    private int _FolderAssignmentCount = 0;
    private AssignmentInfoList _FolderAssignments = null;
    private int _FolderDocVersionCount = 0;
    private DocVersionInfoList _FolderDocVersions = null;
    private int _ChildFolderCount = 0;
    private FolderInfoList _ChildFolders = null;
    #endregion
    #region Disposing, Finalize, and counting instances
    /// <summary>
    /// Creation, disposal and finalization counts used by the CountNot… properties to show
    /// instances still alive.
    /// </summary>
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;

    private bool _Disposed = false;
    /// <summary>
    /// Each new instance takes the next creation number.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Registers the instance before the data portal fills it, which is why it cannot be keyed by
    /// FolderID yet.
    /// </summary>
    protected FolderInfo() { AddToCache(this); }

    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    ~FolderInfo()
    {
      _CountFinalized++;
    }
    /// <summary>
    /// The _Disposed flag means repeated calls only count and uncache the instance once.
    /// </summary>
    public void Dispose()
    {
      if (this._Disposed) return;
      _CountDisposed++;
      this._Disposed = true;
      RemoveFromCache(this);

      // The instance may still be waiting in the list and not yet in the dictionary; otherwise it
      // is removed from its key's list, and the key is dropped when no instances remain under it.
      if (!_CacheByPrimaryKey.ContainsKey(FolderID.ToString())) return;
      List<FolderInfo> tmpLst = _CacheByPrimaryKey[FolderID.ToString()];
      while (tmpLst.Contains(this))
        tmpLst.Remove(this);
      if (tmpLst.Count==0)
        _CacheByPrimaryKey.Remove(FolderID.ToString());
    }
    #endregion
    #region ForConfig
    /// <summary>
    /// Loads the editable Folder with this ID and keeps it in _Editable for HasBrokenRules.
    /// </summary>
    public virtual Folder Get()
    {
      return this._Editable = Folder.Get(this._FolderID);
    }
    /// <summary>
    /// Pushes the values of a saved Folder into every cached instance with the same ID.
    /// </summary>
    public static void Refresh(Folder tmp)
    {
      string key = tmp.FolderID.ToString();
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(key))
      {
        foreach (FolderInfo tmp2 in _CacheByPrimaryKey[key])
          tmp2.RefreshFields(tmp);
      }
    }
    protected virtual void RefreshFields(Folder tmp)
    {
      // On a move the old parent reloads its children; the parent reference is then cleared and
      // reloaded, so the new parent reloads its children too.
      if (_ParentID != tmp.ParentID)
      {
        if (this.MyParent != null)
          this.MyParent.RefreshChildFolders();
        this._ParentID = tmp.ParentID;
      }
      this._MyParent = null;
      if (this.MyParent != null)
        this.MyParent.RefreshChildFolders();
      // The connection is handled the same way, so both the old and the new connection reload
      // their folder lists.
      if (this._DBID != tmp.DBID)
      {
        if (this.MyConnection != null)
          this.MyConnection.RefreshConnectionFolders();
        this._DBID = tmp.DBID;
      }
      this._MyConnection = null;
      if (this.MyConnection != null)
        this.MyConnection.RefreshConnectionFolders();
      this._Name = tmp.Name;
      this._Title = tmp.Title;
      this._ShortName = tmp.ShortName;
      // The format is handled the same way as the parent and connection.
      if (this._FormatID != tmp.FormatID)
      {
        if (this.MyFormat != null)
          this.MyFormat.RefreshFormatFolders();
        this._FormatID = tmp.FormatID;
      }
      this._MyFormat = null;
      if (this.MyFormat != null)
        this.MyFormat.RefreshFormatFolders();
      this._ManualOrder = tmp.ManualOrder;
      this._Config = tmp.Config;
      this._DTS = tmp.DTS;
      this._UsrID = tmp.UsrID;
      // The cached FolderConfig is cleared after Config is copied, and Changed is raised last, so
      // handlers see the complete new state.
      _FolderInfoExtension.Refresh(this);
      this.OnChange();
    }

    /// <summary>
    /// Does the same as the Folder overload, starting from a ConnectionFolder.
    /// </summary>
    public static void Refresh(ConnectionFolder tmp)
    {
      string key = tmp.FolderID.ToString();
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(key))
      {
        foreach (FolderInfo tmp2 in _CacheByPrimaryKey[key])
          tmp2.RefreshFields(tmp);
      }
    }
    /// <summary>
    /// Unlike the Folder overload, this leaves DBID and the connection untouched.
    /// </summary>
    protected virtual void RefreshFields(ConnectionFolder tmp)
    {
      if (_ParentID != tmp.ParentID)
      {
        if (this.MyParent != null)
          this.MyParent.RefreshChildFolders();
        this._ParentID = tmp.ParentID;
      }
      this._MyParent = null;
      if (this.MyParent != null)
        this.MyParent.RefreshChildFolders();
      this._Name = tmp.Name;
      this._Title = tmp.Title;
      this._ShortName = tmp.ShortName;
      if (this._FormatID != tmp.FormatID)
      {
        if (this.MyFormat != null)
          this.MyFormat.RefreshFormatFolders();
        this._FormatID = tmp.FormatID;
      }
      this._MyFormat = null;
      if (this.MyFormat != null)
        this.MyFormat.RefreshFormatFolders();
      this._ManualOrder = tmp.ManualOrder;
      this._Config = tmp.Config;
      this._DTS = tmp.DTS;
      this._UsrID = tmp.UsrID;
      _FolderInfoExtension.Refresh(this);
      this.OnChange();
    }

    /// <summary>
    /// Does the same as the Folder overload, starting from a FormatFolder.
    /// </summary>
    public static void Refresh(FormatFolder tmp)
    {
      string key = tmp.FolderID.ToString();
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(key))
      {
        foreach (FolderInfo tmp2 in _CacheByPrimaryKey[key])
          tmp2.RefreshFields(tmp);
      }
    }
    /// <summary>
    /// Unlike the Folder overload, this leaves FormatID and the format untouched.
    /// </summary>
    protected virtual void RefreshFields(FormatFolder tmp)
    {
      if (_ParentID != tmp.ParentID)
      {
        if (this.MyParent != null)
          this.MyParent.RefreshChildFolders();
        this._ParentID = tmp.ParentID;
      }
      this._MyParent = null;
      if (this.MyParent != null)
        this.MyParent.RefreshChildFolders();
      if (this._DBID != tmp.DBID)
      {
        if (this.MyConnection != null)
          this.MyConnection.RefreshConnectionFolders();
        this._DBID = tmp.DBID;
      }
      this._MyConnection = null;
      if (this.MyConnection != null)
        this.MyConnection.RefreshConnectionFolders();
      this._Name = tmp.Name;
      this._Title = tmp.Title;
      this._ShortName = tmp.ShortName;
      this._ManualOrder = tmp.ManualOrder;
      this._Config = tmp.Config;
      this._DTS = tmp.DTS;
      this._UsrID = tmp.UsrID;
      _FolderInfoExtension.Refresh(this);
      this.OnChange();
    }
    #endregion
    #region Factory Methods

    /// <summary>
    /// Returns a cached instance if there is one; otherwise it fetches by key and caches the
    /// result. It returns null when no row exists.
    /// </summary>
    public static FolderInfo Get(int folderID)
    {
      try
      {

        FolderInfo tmp = GetCachedByPrimaryKey(folderID);
        if (tmp == null)
        {
          tmp = DataPortal.Fetch<FolderInfo>(new PKCriteria(folderID));
          // The new instance is usually already pending from its constructor, and AddToCache then
          // does nothing.
          AddToCache(tmp);
        }
        if (tmp.ErrorMessage == "No Record Found")
        {
          // Disposing removes the empty instance from both caches.
          tmp.Dispose();
          tmp = null;
        }
        return tmp;
      }
      catch (Exception e)
      {
              throw new DbCslaException("Error on FolderInfo.Get", e);
      }
    }
    /// <summary>
    /// Used when a list reads rows; this constructor does not call the protected one, so the
    /// instance joins the cache only through AddList.
    /// </summary>
    internal FolderInfo(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfo.Constructor", GetHashCode());
      try
      {
        ReadData(dr);
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfo.Constructor", e);
        throw new DbCslaException("FolderInfo.Constructor", e);
      }
    }

    /// <summary>
    /// Copies one row into the fields; the three count columns set the lazy counts, so no child
    /// list is loaded until it is asked for.
    /// </summary>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfo.ReadData", GetHashCode());
      try
      {
        this._FolderID = dr.GetInt32("FolderID");
        this._ParentID = dr.GetInt32("ParentID");
        this._DBID = dr.GetInt32("DBID");
        this._Name = dr.GetString("Name");
        this._Title = dr.GetString("Title");
        this._ShortName = dr.GetString("ShortName");
        // Read through GetValue and cast to nullable types, so a row without a format or order
        // keeps null.
        this._FormatID = (Nullable<int>)dr.GetValue("FormatID");
        this._ManualOrder = (Nullable<double>)dr.GetValue("ManualOrder");
        this._Config = dr.GetString("Config");
        this._DTS = dr.GetDateTime("DTS");
        this._UsrID = dr.GetString("UsrID");
        this._FolderAssignmentCount = dr.GetInt32("AssignmentCount");
        this._FolderDocVersionCount = dr.GetInt32("DocVersionCount");
        this._ChildFolderCount = dr.GetInt32("ChildCount");
      }
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfo.ReadData", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("FolderInfo.ReadData", e);
      }
    }
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfo.DataPortal_Fetch", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getFolder";
            cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
            cm.CommandTimeout = Database.DefaultTimeout;

            using (var dr = new SafeDataReader(cm.ExecuteReader()))
            {
              if (!dr.Read())
              {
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
      catch (Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfo.DataPortal_Fetch", e);
        _ErrorMessage = e.Message;
        throw new DbCslaException("FolderInfo.DataPortal_Fetch", e);
      }
    }
    #endregion
        #region Criteria
    /// <summary>
    /// Criteria with no values; its type alone makes the data portal run the getTopFolder fetch.
    /// </summary>
    [Serializable]
    protected class TopCriteria
    {
      public TopCriteria()
      {
      }
    }
    /// <summary>
    /// Carries the FolderID for the key-based DataPortal_Fetch overload.
    /// </summary>
    [Serializable]
    protected class PKCriteria
    {
      private int _FolderID;
      public int FolderID { get { return _FolderID; } }
      public PKCriteria(int folderID)
      {
        _FolderID = folderID;
      }
    }
    #endregion

  }
}
