/*
 * A CSLA editable business object for one folder row, read and written through SQL stored
 * procedures. It has three lazily loaded child lists and a lazily fetched parent, connection and
 * format. Instances built by the parameterless constructor go into a static pending list, which
 * lookups drain into two dictionaries keyed by FolderID and by "ParentID_Name". Get and
 * GetByParentID_Name check those dictionaries before fetching, and Dispose or Save take instances
 * back out. Save records the dirty objects in the graph, lets CSLA persist them, re-caches the
 * result and then refreshes the related Info objects. Dirty, valid and broken-rule checks walk
 * only the loaded children.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Reflection;
using System.Data;
using System.Runtime.CompilerServices;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Folder (editable root object).<br/>
	/// This is a generated <see cref="Folder"/> business object.
	/// </summary>
	/// <remarks>
	/// This class contains three child collections:<br/>
	/// - <see cref="FolderAssignments"/> of type <see cref="FolderAssignments"/> (1:M relation to <see cref="FolderAssignment"/>)<br/>
	/// - <see cref="FolderDocVersions"/> of type <see cref="FolderDocVersions"/> (1:M relation to <see cref="FolderDocVersion"/>)<br/>
	/// - <see cref="ChildFolders"/> of type <see cref="ChildFolders"/> (1:M relation to <see cref="Folder"/>)
	/// </remarks>
	#region TypeConverter
	[TypeConverter(typeof(FolderConverter))]
	#endregion
	[Serializable]
	public class Folder : BusinessBase<Folder>, IVEDrillDown, IDisposable, IVEHasBrokenRules
	{

        #region Config

        /// <summary>
        /// Not serialized, so a copy that crosses the data portal starts with no config wrapper and
        /// builds a fresh one on first read.
        /// </summary>
        [NonSerialized]
        private FolderConfig _FolderConfig;
        public FolderConfig FolderConfig
        {
            get
            {
                // Built only on first read. The handler is attached then, so every later change
                // made through the wrapper is written back into Config.
                if (_FolderConfig == null)
                {
                    _FolderConfig = new FolderConfig(this);
                    _FolderConfig.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_FolderConfig_PropertyChanged);
                }
                return _FolderConfig;
            }
        }

        /// <summary>
        /// Drops the cached wrapper so that the next FolderConfig read builds a new one. The new
        /// wrapper gets its own PropertyChanged subscription.
        /// </summary>
        public void FolderConfigRefresh()
        {
            _FolderConfig = null;
        }

        /// <summary>
        /// Serializes the whole wrapper with ToString into Config. The Config setter turns null
        /// into an empty string and marks the object dirty only when the text actually changes.
        /// </summary>
        void _FolderConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Config = _FolderConfig.ToString();
        }

        /// <summary>
        /// Returns the raw title field without a read-permission check, so a folder with no title
        /// prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return _Title;
        }

        /// <summary>
        /// Exposes the same lazily built FolderConfig instance through its
        /// ConfigDynamicTypeDescriptor type, so property grids edit the object that feeds Config.
        /// </summary>
        public ConfigDynamicTypeDescriptor MyConfig { get { return FolderConfig; } }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Same as the full MakeFolder but with no manual order. It forwards null for manualOrder,
        /// so the folder is saved at once when valid, or returned unsaved with ErrorMessage filled
        /// in.
        /// </summary>
        public static Folder MakeFolder(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, string config, DateTime dts, string usrID)
        {
            return MakeFolder(myParent, myConnection, name, title, shortName, myFormat, null, config, dts, usrID);
        }

        /// <summary>
        /// Eight-argument form with no DTS or UsrID and a null manual order. DTS and UsrID keep the
        /// defaults that DataPortal_Create assigned.
        /// </summary>
        public static Folder MakeFolder(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, string config)
        {
            return MakeFolder(myParent, myConnection, name, title, shortName, myFormat, null, config);
        }

		#endregion

        /// <summary>
        /// Looks the FolderInfo up again on every read, using the current FolderID. Before the
        /// first save that ID is a negative temporary value.
        /// </summary>
        public FolderInfo MyFolderInfo
        {
            get { return FolderInfo.Get(FolderID); }
        }

        #region Persist Refresh Lists

        /// <summary>
        /// Runs before the save because saving marks objects clean, after which they could no
        /// longer be picked out. IsDirty here is the overridden one, so a folder whose loaded
        /// children are dirty is added as well.
        /// </summary>
        private void AddToRefreshList(List<Folder> refreshFolders, List<FolderAssignment> refreshFolderAssignments, List<FolderDocVersion> refreshFolderDocVersions)
        {
            if (IsDirty)
                refreshFolders.Add(this);
            // Only lists that are already loaded and dirty are scanned. Inside them, each dirty
            // item is recorded on its own.
            if (_FolderAssignments != null && _FolderAssignments.IsDirty)
            {
                foreach (FolderAssignment folderAssignment in _FolderAssignments)
                {
                    if (folderAssignment.IsDirty)
                        refreshFolderAssignments.Add(folderAssignment);
                }
            }
            if (_FolderDocVersions != null && _FolderDocVersions.IsDirty)
            {
                foreach (FolderDocVersion folderDocVersion in _FolderDocVersions)
                {
                    if (folderDocVersion.IsDirty)
                        refreshFolderDocVersions.Add(folderDocVersion);
                }
            }
            // Child folders recurse with the same three lists, so one save of the root gathers
            // dirty objects from every loaded level of the tree.
            if (_ChildFolders != null && _ChildFolders.IsDirty)
            {
                foreach (Folder folder in _ChildFolders)
                {
                    // recursive thru all children
                    folder.AddToRefreshList(refreshFolders, refreshFolderAssignments, refreshFolderDocVersions);
                }
            }
        }
        /// <summary>
        /// Replaces the lists instead of clearing them. Any list handed out earlier keeps its
        /// contents.
        /// </summary>
        private void ClearRefreshList()
        {
            _RefreshFolders = new List<Folder>();
            _RefreshFolderAssignments = new List<FolderAssignment>();
            _RefreshFolderDocVersions = new List<FolderDocVersion>();
        }

        /// <summary>
        /// Always starts from empty lists, so entries left from an earlier save are not processed
        /// twice.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshFolders, _RefreshFolderAssignments, _RefreshFolderDocVersions);
        }

        /// <summary>
        /// Runs after the save has written new IDs and rowversions. The Info refreshes therefore
        /// see the stored values, including the real FolderID in place of a negative temporary one.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (Folder folder in _RefreshFolders)
            {
                FolderInfo.Refresh(folder);
                // A folder's connection and format are refreshed only when they were loaded. An
                // unloaded one cannot have been changed through this folder.
                if (folder._MyConnection != null)
                    ConnectionInfo.Refresh(folder._MyConnection);
                if (folder._MyFormat != null)
                    FormatInfo.Refresh(folder._MyFormat);
            }
            foreach (FolderAssignment folderAssignment in _RefreshFolderAssignments)
            {
                AssignmentInfo.Refresh(folderAssignment);
            }
            foreach (FolderDocVersion folderDocVersion in _RefreshFolderDocVersions)
            {
                DocVersionInfo.Refresh(folderDocVersion);
            }
            // Empties the lists afterwards so that saved objects are not held here any longer than
            // needed.
            ClearRefreshList();
        }
        #endregion

        #region Cache Helpers

        /// <summary>
        /// The Contains check keeps the pending list free of duplicates. This matters because Get
        /// adds a fetched instance that the constructor may already have queued.
        /// </summary>
        protected static void AddToCache(Folder folder)
        {
            if (!_CacheList.Contains(folder))
                _CacheList.Add(folder);
        }

        /// <summary>
        /// Loops so that every copy of the reference is removed, not just the first.
        /// </summary>
        protected static void RemoveFromCache(Folder folder)
        {
            while (_CacheList.Contains(folder))
                _CacheList.Remove(folder);
        }

        /// <summary>
        /// Drains the pending list into the dictionaries. Keys use the ID, parent and name at the
        /// moment of draining, so a folder queued before its first save is filed under its negative
        /// temporary ID. Example: FolderID 12, ParentID 3, Name "Docs" gives the keys "12" and
        /// "3_Docs".
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Folder folder = _CacheList[0];
                string key = folder.FolderID.ToString();
                // The ParentID_Name list is created only together with a new primary-key list, so
                // both keys start out at the same time for the first folder seen with a given ID.
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<Folder>();
                    _CacheByParentID_Name[folder.ParentID.ToString() + "_" + folder.Name.ToString()] = new List<Folder>();
                }
                _CacheByPrimaryKey[key].Add(folder);
                _CacheByParentID_Name[folder.ParentID.ToString() + "_" + folder.Name.ToString()].Add(folder);
                // Removes from the front after filing, so the loop ends once every pending
                // instance has been moved.
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Get cached by PrimaryKey
        /// </summary>
        /// <param name="folderID"></param>
        /// <returns></returns>
        protected static Folder GetCachedByPrimaryKey(int folderID)
        {
            // Drains the pending instances first, so folders created or fetched since the last
            // lookup can be found. When several instances share the ID, the first one filed is
            // returned.
            ConvertListToDictionary();
            string key = folderID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            else
                return null;
        }

        /// <summary>
        /// Get cached by ParentID and Name
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        protected static Folder GetCachedByParentID_Name(int parentID, string name)
        {
            // The key is built the same way as in ConvertListToDictionary: parent ID, an
            // underscore, then the name. The name is not normalized, so the match is exact.
            ConvertListToDictionary();
            string key = parentID.ToString() + "_" + name.ToString();
            if (_CacheByParentID_Name.ContainsKey(key))
                return _CacheByParentID_Name[key][0];
            else
                return null;
        }

        #endregion

        #region Properties

        public string ErrorMessage
        {
            // Holds the text of the last data-access exception, "No Record Found" after an empty
            // fetch, or the validation summary written by MakeFolder.
            get { return _ErrorMessage; }
        }

        private static int _nextFolderID = -1;
        /// <summary>
        /// This is used when creating one of these objects 
        /// so that you have the FolderID ahead of time
        /// before it is ever saved.  It starts at -1 and
        /// gets smaller for each use.
        /// </summary>
        public static int NextFolderID
        {
            // Post-decrement, so it returns the current value and then lowers it: the first call
            // gives -1 and the next -2. The counter is static, so every Folder in the process
            // shares one sequence.
            get { return _nextFolderID--; }
        }

        #region Folder PropertyGet GetProperty

        /// <summary>
        /// Marks FolderID to data-binding tools as the primary key and as an identity column.
        /// </summary>
        [DataObjectField(true, true)]
        public int FolderID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // CSLA's CanReadProperty with throwOnFalse set to true throws when the current
                // user may not read the property, so an unreadable value is never returned.
                CanReadProperty("FolderID", true);
                return _FolderID;
            }
        }

        public int ParentID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ParentID", true);
                // A loaded parent takes priority. Once that parent is saved and its negative
                // temporary ID is replaced, this getter reports the real ID without the child
                // being edited.
                if (_MyParent != null) _ParentID = _MyParent.FolderID;
                return _ParentID;
            }
        }

        public Folder MyParent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyParent", true);

                // A folder whose ParentID equals its own ID is treated as the top of the tree and
                // gets no parent. Example: folder 1 with ParentID 1 returns null rather than
                // fetching itself.
                if (_MyParent == null && _ParentID != _FolderID)
                    _MyParent = Folder.Get(_ParentID);

                return _MyParent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The setter reads value.FolderID, so it needs a non-null parent. Assigning the
                // parent already held returns before anything is marked dirty.
                CanWriteProperty("MyParent", true);
                if (_MyParent == value) return;
                _MyParent = value;
                _ParentID = value.FolderID;
                PropertyHasChanged();
            }
        }

        public int DBID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DBID", true);
                // Follows the loaded connection's DBID, in the same way ParentID follows the
                // loaded parent.
                if (_MyConnection != null) _DBID = _MyConnection.DBID;
                return _DBID;
            }
        }

        public Connection MyConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyConnection", true);

                // A DBID of 0 stands for "no connection", so no fetch is tried.
                // MyConnectionRequired checks the same pair of fields.
                if (_MyConnection == null && _DBID != 0)
                    _MyConnection = Connection.Get(_DBID);

                return _MyConnection;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Like MyParent, this setter needs a non-null value because it copies value.DBID
                // into the stored key.
                CanWriteProperty("MyConnection", true);
                if (_MyConnection == value) return;
                _MyConnection = value;
                _DBID = value.DBID;
                PropertyHasChanged();
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Name", true);
                return _Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Name", true);
                // Null is turned into an empty string, so _Name is never null. PropertyHasChanged
                // runs only on a real change, which marks the object dirty and re-checks the rules
                // for Name.
                if (value == null) value = string.Empty;
                if (_Name != value)
                {
                    _Name = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Title", true);
                return _Title;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Title", true);
                // Same null handling as Name. Title is also what ToString returns.
                if (value == null) value = string.Empty;
                if (_Title != value)
                {
                    _Title = value;
                    PropertyHasChanged();
                }
            }
        }

        public string ShortName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ShortName", true);
                return _ShortName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("ShortName", true);
                // Same null handling. ShortName is required and limited to 20 characters by
                // AddBusinessRules.
                if (value == null) value = string.Empty;
                if (_ShortName != value)
                {
                    _ShortName = value;
                    PropertyHasChanged();
                }
            }
        }

        public int? FormatID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FormatID", true);
                // A loaded format wins over the stored key, so the key stays in step with a format
                // object that was swapped or saved.
                if (_MyFormat != null) _FormatID = _MyFormat.FormatID;
                return _FormatID;
            }
        }

        public Format MyFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyFormat", true);

                // A null FormatID means the folder has no format of its own, so nothing is fetched
                // and null is returned.
                if (_MyFormat == null && _FormatID != null)
                    _MyFormat = Format.Get(_FormatID.Value);

                return _MyFormat;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("MyFormat", true);
                // Compares the effective current format ID with the incoming one, so setting an
                // equal format is a no-op. Example: with nothing loaded and _FormatID 5, assigning
                // a Format whose ID is 5 changes nothing. Null clears both the object and the key.
                if ((_MyFormat == null ? _FormatID : _MyFormat.FormatID) == (value == null ? null : (int?)value.FormatID)) return;
                _MyFormat = value;
                _FormatID = value == null ? null : (int?)value.FormatID;
                PropertyHasChanged();
            }
        }

        public double? ManualOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ManualOrder", true);
                return _ManualOrder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("ManualOrder", true);
                // Nullable comparison, so a change from null to a value, or back, counts as a
                // change and marks the object dirty.
                if (_ManualOrder != value)
                {
                    _ManualOrder = value;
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
                // Config is usually written by the FolderConfig change handler. It may be up to
                // 2^30 - 1 characters long.
                if (value == null) value = string.Empty;
                if (_Config != value)
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }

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
                // No null handling is needed for a struct. The default DateTime, year 1, is left
                // out of inserts and updates by the year range check in the SQL methods.
                if (_DTS != value)
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }

        public string UsrID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UsrID", true);
                return _UsrID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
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
        /// Holds the count read from the database. -1 means "unknown, reload", as set by
        /// Reset_FolderAssignments.
        /// </summary>
        public int FolderAssignmentCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderAssignmentCount", true);
                return _FolderAssignmentCount;
            }
        }

        [TypeConverter(typeof(FolderAssignmentsConverter))]
        public FolderAssignments FolderAssignments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderAssignments", true);
                // Loads from the database when the count is unknown, or when it is positive and
                // the list has not been loaded yet. Example: a count of 0 with nothing loaded runs
                // no query, a count of 3 fetches the list, and -1 fetches the list and then
                // records its real size.
                if (this._FolderAssignmentCount < 0 || this._FolderAssignmentCount > 0 && _FolderAssignments == null) _FolderAssignments = FolderAssignments.GetByFolderID(this.FolderID);
                // Replaces the -1 marker with the loaded size, so a second read does not query
                // again.
                if (this._FolderAssignmentCount < 0) this._FolderAssignmentCount = _FolderAssignments == null ? 0 : _FolderAssignments.Count;
                if (_FolderAssignments == null) _FolderAssignments = FolderAssignments.New(); // Return a usable blank list
                return _FolderAssignments;
            }
        }

        /// <summary>
        /// Only resets the count. The next FolderAssignments read then fetches a fresh list and
        /// replaces any list already held.
        /// </summary>
        public void Reset_FolderAssignments()
        {
            _FolderAssignmentCount = -1;
        }

        public int FolderDocVersionCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderDocVersionCount", true);
                return _FolderDocVersionCount;
            }
        }

        [TypeConverter(typeof(FolderDocVersionsConverter))]
        public FolderDocVersions FolderDocVersions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderDocVersions", true);
                // Same lazy-load rule as FolderAssignments, keyed on FolderDocVersionCount.
                if (this._FolderDocVersionCount < 0 || this._FolderDocVersionCount > 0 && _FolderDocVersions == null) _FolderDocVersions = FolderDocVersions.GetByFolderID(this.FolderID);
                if (this._FolderDocVersionCount < 0) this._FolderDocVersionCount = _FolderDocVersions == null ? 0 : _FolderDocVersions.Count;
                if (_FolderDocVersions == null) _FolderDocVersions = FolderDocVersions.New(); // Return a usable blank list
                return _FolderDocVersions;
            }
        }

        /// <summary>
        /// Marks the doc-version count unknown, so the next FolderDocVersions read fetches the list
        /// again.
        /// </summary>
        public void Reset_FolderDocVersions()
        {
            _FolderDocVersionCount = -1;
        }

        public int ChildFolderCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ChildFolderCount", true);
                return _ChildFolderCount;
            }
        }

        [TypeConverter(typeof(ChildFoldersConverter))]
        public ChildFolders ChildFolders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ChildFolders", true);
                // Same lazy-load rule, but child folders are fetched by this folder's ID as their
                // parent ID. DataPortal_Fetch never preloads this list.
                if (this._ChildFolderCount < 0 || this._ChildFolderCount > 0 && _ChildFolders == null) _ChildFolders = ChildFolders.GetByParentID(this.FolderID);
                if (this._ChildFolderCount < 0) this._ChildFolderCount = _ChildFolders == null ? 0 : _ChildFolders.Count;
                if (_ChildFolders == null) _ChildFolders = ChildFolders.New(); // Return a usable blank list
                return _ChildFolders;
            }
        }

        /// <summary>
        /// Marks the child-folder count unknown, so the next ChildFolders read fetches the list
        /// again.
        /// </summary>
        public void Reset_ChildFolders()
        {
            _ChildFolderCount = -1;
        }


		#endregion

		#endregion

		/// <summary>
		/// Widens CSLA's own dirty flag to cover loaded children and related objects. Save,
		/// SQLInsert and Update all rely on this wider meaning.
		/// </summary>
		public override bool IsDirty 
		{
			get
			{
				if (base.IsDirty)
					return true;

				// A new visited list is started for each top-level check, so a graph that links
				// back to this folder ends instead of recursing forever.
				return IsDirtyList(new List<object>());
			}
		}
		/// <summary>
		/// Returns at once with the folder's own flag when it is already dirty or already visited.
		/// Otherwise it checks the loaded lists, then the connection and the format, in that order,
		/// and stops at the first one that is dirty. Anything not loaded is skipped without being
		/// fetched.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);

			if (!base.IsDirty)
				if (_FolderAssignments == null || !_FolderAssignments.IsDirtyList(list))
					if (_FolderDocVersions == null || !_FolderDocVersions.IsDirtyList(list))
						if (_ChildFolders == null || !_ChildFolders.IsDirtyList(list))
							if (_MyConnection == null || !_MyConnection.IsDirtyList(list))
								if (_MyFormat == null || !_MyFormat.IsDirtyList(list))
									return false;
			return true;
		}

		public override bool IsValid
		{
			get
			{
				// Each top-level check starts a new visited list for the same reason as IsDirty.
				return IsValidList(new List<object>());
			}
		}
		public bool IsValidList(List<object> list)
		{
			// don't recurse if we are already on list
			if (list.Contains(this))
				// return status of base object which might be already false
                return (IsNew && !IsDirty) || base.IsValid;
            // The folder is recorded before its children are checked, so a child that leads back
            // here takes the early-return path above.
            list.Add(this);

            // A new folder that has not been edited counts as valid, even though DataPortal_Create
            // left Name and ShortName broken. Loaded children and related objects must all be
            // valid too.
            if ((IsNew && !IsDirty) || base.IsValid)
				if (_FolderAssignments == null || _FolderAssignments.IsValidList(list))
					if (_FolderDocVersions == null || _FolderDocVersions.IsValidList(list))
						if (_ChildFolders == null || _ChildFolders.IsValidList(list))
							if (_MyConnection == null || _MyConnection.IsValidList(list))
								if (_MyFormat == null || _MyFormat.IsValidList(list))
									return true;
			return false;
		}

		/// <summary>
		/// Returns a truly unique value for this object that will not be duplicated if IDs 
		/// are the same for different types and datasets (DBID)
		/// </summary>
		/// <returns></returns>
		protected override object GetIdValue()
		{
			// Gives CSLA a per-instance number instead of FolderID, so two in-memory copies of the
			// same row are told apart.
			return MyFolderUnique;
		}

		#region Broken Rules Support
		public IVEHasBrokenRules HasBrokenRules
		{
			get 
			{
				// The flag stops a second entry while a check is running, so a cycle through
				// related objects ends with null instead of looping.
				if (_CheckingBrokenRules) 
					return null;

                // Reports itself only when it has been edited or already saved, so a blank new
                // folder's required-field errors are not surfaced until the user changes
                // something.
                if ((IsDirty || !IsNew) && this.BrokenRulesCollection.Count > 0) return this; // we have broken rules
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules child = null;
					// Checks the loaded relations in a fixed order and returns the first object
					// that has broken rules.
					if (_FolderAssignments != null) // don't load _FolderAssignments unless it is already loaded
						if ((child = _FolderAssignments.HasBrokenRules) != null) return child;
					if (_FolderDocVersions != null) // don't load _FolderDocVersions unless it is already loaded
						if ((child = _FolderDocVersions.HasBrokenRules) != null) return child;
					if (_ChildFolders != null) // don't load _ChildFolders unless it is already loaded
						if ((child = _ChildFolders.HasBrokenRules) != null) return child;
					if (_MyConnection != null) // don't load _MyConnection unless it is already loaded
						if ((child = _MyConnection.HasBrokenRules) != null) return child;
					if (_MyFormat != null) // don't load _MyFormat unless it is already loaded
						if ((child = _MyFormat.HasBrokenRules) != null) return child;
					return null; // no brokenrules found
				}
				finally
				{
					// Reset in finally, so an exception thrown by a child check cannot leave the
					// guard stuck and hide broken rules from later calls.
					_CheckingBrokenRules = false;
				}
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				// Finds the first object with broken rules through HasBrokenRules and returns that
				// object's rules, which may belong to a child rather than to this folder.
				IVEHasBrokenRules child = this.HasBrokenRules;
				if (this.Equals(child))
					return this.BrokenRulesCollection;
				else if (child != null)
					return child.BrokenRules;
				else
					return null; // nothing in list, so no brokenrules
			}
		}

		#endregion

		#region Validation Rules

		protected override void AddBusinessRules()
		{
			// Custom rule: the folder needs either a non-zero DBID or a loaded connection.
			ValidationRules.AddRule<Folder>(MyConnectionRequired, "MyConnection");
			ValidationRules.AddRule(CommonRules.StringRequired, "Name");
			// Maximum lengths in characters: Name 100, Title 510, ShortName 20, UsrID 100.
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Name", 100));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Title", 510));
			ValidationRules.AddRule(CommonRules.StringRequired, "ShortName");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ShortName", 20));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
			// Extension hooks run after the built-in rules, so a subclass of the extension can add
			// rules without editing this method.
			_FolderExtension.AddValidationRules(ValidationRules);
		}

		protected override void AddInstanceBusinessRules()
		{
			_FolderExtension.AddInstanceValidationRules(ValidationRules);
		}

		private static bool MyConnectionRequired(Folder target, RuleArgs e)
		{
			// Passes when either field is set. DataPortal_Create gives DBID the extension default,
			// so a freshly created folder passes unless that default is 0.
			if (target._DBID == 0 && target._MyConnection == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}

		#endregion

		#region Authorization Rules

		protected override void AddAuthorizationRules()
		{
			_FolderExtension.AddAuthorizationRules(AuthorizationRules);
		}

		protected override void AddInstanceAuthorizationRules()
		{
			_FolderExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}

		/// <summary>
		/// The static permission checks return true unconditionally, so the SecurityException
		/// branches in the factory methods and in Save never fire.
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
		/// Uses the stored counts and never loads the collections. The result reflects the counts
		/// read with the row, or updated later by the collection getters.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				int usedByCount = 0;
				usedByCount += _FolderAssignmentCount;
				usedByCount += _FolderDocVersionCount;
				usedByCount += _ChildFolderCount;
				return (usedByCount == 0);
			}
		}

		public static bool CanEditObject()
		{
			return true;
		}

		public int CurrentEditLevel
		{
			// Exposes CSLA's undo nesting depth, which goes up with each BeginEdit and down with
			// each ApplyEdit or CancelEdit.
			get { return EditLevel; }
		}

		#endregion

		#region Private Fields

        private int _FolderID;
        private int _ParentID;
        /// <summary>
        /// Loaded parent object. When set, it overrides _ParentID in the ParentID getter.
        /// </summary>
        private Folder _MyParent;
        private int _DBID;
        private Connection _MyConnection;
        private int? _FormatID;
        private Format _MyFormat;
        private double? _ManualOrder;
        private List<Folder> _RefreshFolders = new List<Folder>();
        private List<FolderAssignment> _RefreshFolderAssignments = new List<FolderAssignment>();
        private List<FolderDocVersion> _RefreshFolderDocVersions = new List<FolderDocVersion>();
        private string _ErrorMessage = string.Empty;
        private string _Name = string.Empty;
        private string _Title = string.Empty;
        private string _ShortName = string.Empty;
        private string _Config = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UsrID = string.Empty;
        /// <summary>
        /// Holds the row's rowversion. SQL Server timestamps are 8 bytes, which is why both the
        /// buffer and the GetBytes read use that length.
        /// </summary>
        private byte[] _LastChanged = new byte[8];
        /// <summary>
        /// A zero count on a new folder means the child getters return empty lists without querying
        /// the database.
        /// </summary>
        private int _FolderAssignmentCount = 0;
        private FolderAssignments _FolderAssignments = null;
        private int _FolderDocVersionCount = 0;
        private FolderDocVersions _FolderDocVersions = null;
        private int _ChildFolderCount = 0;
        private ChildFolders _ChildFolders = null;
        /// <summary>
        /// The guard is not serialized, so a copy sent across the data portal always starts with it
        /// cleared.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;

		#endregion

		#region Factory Methods
        /// <summary>
        /// Static counter shared by all Folder instances in the process.
        /// </summary>
        private static int _FolderUnique = 0;
        /// <summary>
        /// The field initializer runs for every constructor, so each instance gets the next number:
        /// the first Folder gets 1, the second 2.
        /// </summary>
        private int _MyFolderUnique = FolderUnique;

        /// <summary>
        /// Pre-increment, so the first value handed out is 1, never 0.
        /// </summary>
        protected static int FolderUnique { get { return ++_FolderUnique; } }

        public int MyFolderUnique { get { return _MyFolderUnique; } }

		/// <summary>
		/// Factory method. Creates a new <see cref="Folder"/> object.
		/// </summary>
        /// <param name="myParent"></param>
		/// <param name="name"></param>
        /// <param name="shortName"></param>
		/// <returns>A reference to the created <see cref="Folder"/> object.</returns>
		public static Folder  New(Folder myParent, string name, string shortName )
		{
	        // Values go through the property setters, so a null name or short name becomes an
	        // empty string, and myParent must not be null.
	        var result = New();
	        result.MyParent = myParent;
	        result.Name = name;
	        result.ShortName = shortName;
		    return result;
		}

        /// <summary>
        /// Assigns every column through the setters, leaving each field marked changed and
        /// validated. Both myParent and myConnection must be non-null. myFormat and manualOrder may
        /// be null.
        /// </summary>
        public static Folder New(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, double? manualOrder, string config, DateTime dts, string usrID)
        {
            Folder folder = New();
            folder.MyParent = myParent;
            folder.MyConnection = myConnection;
            folder.Name = name;
            folder.Title = title;
            folder.ShortName = shortName;
            folder.MyFormat = myFormat;
            folder.ManualOrder = manualOrder;
            folder.Config = config;
            folder.DTS = dts;
            folder.UsrID = usrID;
            return folder;
        }

        /// <summary>
        /// Saves only when CSLA reports the folder savable, meaning dirty, valid and not busy. On
        /// failure it returns the unsaved object with ErrorMessage listing each broken rule's name
        /// on its own line, so callers have to check ErrorMessage.
        /// </summary>
        public static Folder MakeFolder(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, double? manualOrder, string config, DateTime dts, string usrID)
        {
            Folder folder = New(myParent, myConnection, name, title, shortName, myFormat, manualOrder, config, dts, usrID);

            if (folder.IsSavable)
                folder = folder.Save();
            else
            {
                var le = folder.ValidationRules.GetBrokenRules();
                folder._ErrorMessage = "Failed Validation:";
                foreach (var brokenRule in le)
                {
                    folder._ErrorMessage += "\r\n\tFailure: " + brokenRule.RuleName;
                }
            }

            return folder;
        }

        public static Folder New(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, double? manualOrder, string config)
        {
            // Same as the ten-argument New, minus DTS and UsrID, which keep the defaults from
            // DataPortal_Create.
            Folder folder = New();
            folder.MyParent = myParent;
            folder.MyConnection = myConnection;
            folder.Name = name;
            folder.Title = title;
            folder.ShortName = shortName;
            folder.MyFormat = myFormat;
            folder.ManualOrder = manualOrder;
            folder.Config = config;
            return folder;
        }

        public static Folder MakeFolder(Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, double? manualOrder, string config)
        {
            // Same save-or-report flow as the ten-argument MakeFolder.
            Folder folder = New(myParent, myConnection, name, title, shortName, myFormat, manualOrder, config);

            if (folder.IsSavable)
                folder = folder.Save();
            else
            {
                var le = folder.ValidationRules.GetBrokenRules();
                folder._ErrorMessage = "Failed Validation:";
                foreach (var brokenRule in le)
                {
                    folder._ErrorMessage += "\r\n\tFailure: " + brokenRule.RuleName;
                }
            }

            return folder;
        }

        /// <summary>
        /// Makes Dispose idempotent, so the disposed count is bumped only once per instance.
        /// </summary>
        private bool _Disposed = false;

        #region Code to track count of number not disposed

        // Code to count number created and have not called dispose
        private int _CountWhenCreated = IncrementCountCreated;

        /// <summary>
        /// Pre-increment, so the first Folder created records 1.
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }

        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Instances created but not yet disposed. Copies made by the data portal or reader
        /// constructors also count, because the field initializer runs for them.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Runs on garbage collection, so CountNotFinalized drops only after the collector has run.
        /// </summary>
        ~Folder() { ++_CountFinalized; }

        #endregion

        // protected constructor
        protected Folder()
		{
            // Only this constructor queues the instance. DataPortal.Create and Fetch use it, while
            // the reader-based constructors below do not chain to it.
            AddToCache(this);
		}

        /// <summary>
        /// Dispose object to free resources
        /// </summary>
        public void Dispose()
        {
            // The check makes repeat calls harmless. Disposing only takes the instance out of the
            // caches and updates the counters.
            if (_Disposed) return;
            ++_CountDisposed;
            _Disposed = true;
            RemoveFromDictionaries();
        }

        private void RemoveFromDictionaries()
        {
            // Clears the pending list first, in case the instance was never drained into the
            // dictionaries.
            RemoveFromCache(this);
            List<Folder> folders = null;
            // Looks up the primary-key list under the current FolderID. An emptied list is
            // removed, so stale keys do not build up.
            if (_CacheByPrimaryKey.ContainsKey(this.FolderID.ToString()))
            {
                folders = _CacheByPrimaryKey[this.FolderID.ToString()];
                while (folders.Contains(this))
                    folders.Remove(this);
                if (folders.Count == 0)
                    _CacheByPrimaryKey.Remove(this.FolderID.ToString());
            }

            // handle the other cache...
            string key = null;
            // Scans every key instead of rebuilding one, because ParentID or Name may have changed
            // since the folder was filed.
            foreach (string theKey in _CacheByParentID_Name.Keys)
                if (_CacheByParentID_Name[theKey].Contains(this))
                    key = theKey;

            if (key != null)
            {
                folders = _CacheByParentID_Name[key];
                folders.Remove(this);
                if (folders.Count == 0)
                    _CacheByParentID_Name.Remove(key);
            }
        }

        //Cache of newly created or fetched objects
        private static List<Folder> _CacheList = new List<Folder>();
        //Cache for GetCachedByPrimaryKey
        private static Dictionary<string, List<Folder>> _CacheByPrimaryKey = new Dictionary<string, List<Folder>>();
        //Cache for GetCachedByParentID_Name
        private static Dictionary<string, List<Folder>> _CacheByParentID_Name = new Dictionary<string, List<Folder>>();

		#endregion

    #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="Folder"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="Folder"/> object.</returns>
        public static Folder New()
        {
            // DataPortal.Create runs DataPortal_Create, which is marked RunLocal. Any failure
            // comes back wrapped in a DbCslaException.
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Folder");
            try
            {
                return DataPortal.Create<Folder>();
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Folder.New", ex);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Folder"/> object, based on given parameters.
        /// </summary>
        /// <param name="folderID">The FolderID parameter of the Folder to fetch.</param>
        /// <returns>A reference to the fetched <see cref="Folder"/> object.</returns>
        public static Folder Get(int folderID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Folder");
            try
            {
                // Cache first. A fetched instance is added again, which is harmless because
                // AddToCache skips duplicates.
                var result = GetCachedByPrimaryKey(folderID);
                if (result == null)
                {
                    result = DataPortal.Fetch<Folder>(new PKCriteria(folderID));
                    AddToCache(result);
                }
                // An empty fetch leaves an object whose ErrorMessage is "No Record Found". It is
                // disposed, to leave the caches, and null is returned.
                if (result.ErrorMessage == "No Record Found")
                {
                    result.Dispose();
                    result = null;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Folder.Get", ex);
            }
        }

        public static Folder GetByParentID_Name(int parentID, string name)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Folder");
            try
            {
                // Same cache-then-fetch flow as Get, keyed on parent ID and name.
                Folder folder = GetCachedByParentID_Name(parentID, name);
                if (folder == null)
                {
                    folder = DataPortal.Fetch<Folder>(new ParentID_NameCriteria(parentID, name));
                    AddToCache(folder);
                }
                if (folder.ErrorMessage == "No Record Found")
                {
                    folder.Dispose();
                    folder = null;
                }
                return folder;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Folder.GetByParentID_Name", ex);
            }
        }

        public static Folder Get(SafeDataReader dr, Folder parent)
        {
            // Moves the reader forward one row and returns null when there are no more rows. The
            // new folder is marked as a child.
            return dr.Read() ? new Folder(dr, parent) : null;
        }

        /// <summary>
        /// Like the two child constructors below, this does not chain to the parameterless
        /// constructor, so instances built from a reader are not queued in the cache.
        /// </summary>
        internal Folder(SafeDataReader dr)
        { ReadData(dr); }

        private Folder(SafeDataReader dr, Folder parent) { ReadData(dr); MarkAsChild(); }
        /// <summary>
        /// The parentID argument is not stored. ParentID comes from the reader row.
        /// </summary>
        internal Folder(SafeDataReader dr, int parentID) { ReadData(dr); MarkAsChild(); }

        /// <summary>
        /// Factory method. Deletes a <see cref="Folder"/> object, based on given parameters.
        /// </summary>
        /// <param name="folderID">The FolderID of the Folder to delete.</param>
        public static void Delete(int folderID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Folder");
            try
            {
                // Deletes by ID through the data portal, which calls DataPortal_Delete without
                // loading the object.
                DataPortal.Delete(new PKCriteria(folderID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Folder.Delete", ex);
            }
        }

        public override Folder Save()
        {
            // The first matching state decides which check runs: deleted, then new, then edit. All
            // three checks return true here.
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Folder");
            else if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Folder");
            else if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a Folder");
            try
            {
                // The refresh list has to be built before base.Save, because the save marks
                // objects clean and they could no longer be told apart.
                BuildRefreshList();
                Folder result = base.Save();
                // Removes this instance from the caches and adds the result, which may be a
                // different copy, so lookups return the saved object.
                RemoveFromDictionaries();
                AddToCache(result);
                // Refreshes the Info objects only after the new IDs and rowversions have been
                // written.
                ProcessRefreshList();
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }

    #endregion

        /// <summary>
        /// Primary-key criteria used by Get, Delete and DataPortal_DeleteSelf. CSLA chooses the
        /// matching DataPortal_Fetch or DataPortal_Delete overload by its type.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _FolderID;

            public int FolderID
            {
                get { return _FolderID; }
            }

            public PKCriteria(int folderID)
            {
                _FolderID = folderID;
            }
        }

        /// <summary>
        /// Criteria for the parent-and-name lookup. It selects the second DataPortal_Fetch
        /// overload.
        /// </summary>
        [Serializable()]
        private class ParentID_NameCriteria
        {
            private int _ParentID;

            public int ParentID
            {
                get { return _ParentID; }
            }

            private string _Name;

            public string Name
            {
                get { return _Name; }
            }

            public ParentID_NameCriteria(int parentID, string name)
            {
                _ParentID = parentID;
                _Name = name;
            }
        }

        #region Data Access Portal

        /// <summary>
        /// One logger shared by all instances and nested classes. It is named after the Folder
        /// type.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [RunLocal()]
        private void DataPortal_Create()
        {
            // The negative temporary ID lets new folders be cached and referenced before they are
            // saved. The other fields come from the extension defaults.
            _FolderID = NextFolderID;
            _ParentID = _FolderExtension.DefaultParentID;
            _DBID = _FolderExtension.DefaultDBID;
            _DTS = _FolderExtension.DefaultDTS;
            _UsrID = _FolderExtension.DefaultUsrID;
            // Runs every rule at once, so a new folder starts with Name and ShortName broken.
            // IsValidList and HasBrokenRules excuse this until it is edited.
            ValidationRules.CheckRules();
        }

        private void ReadData(SafeDataReader dr)
        {
            // Debug entries carry the instance hash code, so log lines from the same object can be
            // matched up.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.ReadData", GetHashCode());
            try
            {
                _FolderID = dr.GetInt32("FolderID");
                _ParentID = dr.GetInt32("ParentID");
                _DBID = dr.GetInt32("DBID");
                _Name = dr.GetString("Name");
                _Title = dr.GetString("Title");
                _ShortName = dr.GetString("ShortName");
                // CSLA's SafeDataReader.GetValue returns null for a database NULL, so the nullable
                // casts give null rather than throwing.
                _FormatID = (int?)dr.GetValue("FormatID");
                _ManualOrder = (double?)dr.GetValue("ManualOrder");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UsrID = dr.GetString("UsrID");
                // Copies 8 bytes into the existing buffer starting at offset 0.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                // The child counts come from columns named AssignmentCount, DocVersionCount and
                // ChildCount. They drive the lazy loading in the collection getters.
                _FolderAssignmentCount = dr.GetInt32("AssignmentCount");
                _FolderDocVersionCount = dr.GetInt32("DocVersionCount");
                _ChildFolderCount = dr.GetInt32("ChildCount");
                // Marks the object as neither new nor dirty, because its fields now match the
                // stored row.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.ReadData", ex);
                // The message is kept on the object as well as thrown, so ErrorMessage shows the
                // most recent data-access failure.
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.ReadData", ex);
            }
        }

        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // The open connection is placed in LocalContext under "cn", so the SQL methods
                    // and child saves can use it without opening another.
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getFolder";
                        cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // No row is not an error. The message is set and the method returns,
                            // leaving Get to dispose the empty object.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            // The stored procedure returns three result sets: the folder row, its
                            // assignments and its doc versions. They must be read in that order.
                            // Child folders are not included and load lazily.
                            ReadData(dr);
                            // load child objects
                            dr.NextResult();
                            _FolderAssignments = FolderAssignments.Get(dr);
                            dr.NextResult();
                            _FolderDocVersions = FolderDocVersions.Get(dr);
                        }
                    }
                    // removing of item only needed for local data portal
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.DataPortal_Fetch", ex);
            }
        }

        private void DataPortal_Fetch(ParentID_NameCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        // This lookup reads only the folder row, so all three child lists load
                        // lazily.
                        cm.CommandText = "getFolderByParentID_Name";
                        cm.Parameters.AddWithValue("@ParentID", criteria.ParentID);
                        cm.Parameters.AddWithValue("@Name", criteria.Name);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    // removing of item only needed for local data portal
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.DataPortal_Fetch", ex);
            }
        }

        /// <summary>
        /// TransactionScope wraps the insert and any child saves it triggers, so they commit or
        /// roll back together.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    // SQLInsert reads the connection back from LocalContext, so it has to be
                    // stored there first.
                    SQLInsert();
                    // removing of item only needed for local data portal
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.DataPortal_Insert", ex);
            }
            finally
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Insert", GetHashCode());
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // Skips the insert when nothing in the graph is dirty. Connection and format are saved
            // first, so DBID and FormatID are read after any change to them has been stored.
            if (!this.IsDirty) return;
            try
            {
                if (_MyConnection != null) _MyConnection.Update();
                if (_MyFormat != null) _MyFormat.Update();
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addFolder";
                    // Input All Fields - Except Calculated Columns
                    cm.Parameters.AddWithValue("@ParentID", ParentID);
                    cm.Parameters.AddWithValue("@DBID", DBID);
                    cm.Parameters.AddWithValue("@Name", _Name);
                    cm.Parameters.AddWithValue("@Title", _Title);
                    cm.Parameters.AddWithValue("@ShortName", _ShortName);
                    cm.Parameters.AddWithValue("@FormatID", FormatID);
                    cm.Parameters.AddWithValue("@ManualOrder", _ManualOrder);
                    cm.Parameters.AddWithValue("@Config", _Config);
                    // SQL Server datetime only accepts years 1753 to 9999. A date outside that
                    // range, such as the default year 1, is not sent as @DTS at all.
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                    cm.Parameters.AddWithValue("@UsrID", _UsrID);
                    // Output Calculated Columns
                    SqlParameter param_FolderID = new SqlParameter("@newFolderID", SqlDbType.Int);
                    param_FolderID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_FolderID);
                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    // Save all values being returned from the Procedure
                    _FolderID = (int)cm.Parameters["@newFolderID"].Value;
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                // Marked old before the child lists are saved, so the children see a saved parent
                // with its real ID.
                MarkOld();
                // update child objects
                if (_FolderAssignments != null) _FolderAssignments.Update(this);
                if (_FolderDocVersions != null) _FolderDocVersions.Update(this);
                if (_ChildFolders != null) _ChildFolders.Update(this);
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.SQLInsert", GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.SQLInsert", ex);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int folderID, Folder myParent, Connection myConnection, string name, string title, string shortName, Format myFormat, double? manualOrder, string config, DateTime dts, string usrID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.Add", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addFolder";
                    // Input All Fields - Except Calculated Columns
                    cm.Parameters.AddWithValue("@ParentID", myParent.FolderID);
                    cm.Parameters.AddWithValue("@DBID", myConnection.DBID);
                    cm.Parameters.AddWithValue("@Name", name);
                    cm.Parameters.AddWithValue("@Title", title);
                    cm.Parameters.AddWithValue("@ShortName", shortName);
                    if (myFormat != null) cm.Parameters.AddWithValue("@FormatID", myFormat.FormatID);
                    cm.Parameters.AddWithValue("@ManualOrder", manualOrder);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UsrID", usrID);
                    // Output Calculated Columns
                    SqlParameter param_FolderID = new SqlParameter("@newFolderID", SqlDbType.Int);
                    param_FolderID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_FolderID);
                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    // Save all values being returned from the Procedure
                    folderID = (int)cm.Parameters["@newFolderID"].Value;
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.Add", ex);
                throw new DbCslaException("Folder.Add", ex);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // Uses the wider IsDirty, so an update goes ahead when only a child changed.
            if (!IsDirty) return; // If not dirty - nothing to do
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Update", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    // SQLUpdate reads the connection from LocalContext, so it has to be stored
                    // there first.
                    SQLUpdate();
                    // removing of item only needed for local data portal
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                // Unlike the insert path, the original exception is rethrown without wrapping, so
                // callers see the SQL error directly.
                if (_MyLog.IsErrorEnabled && !ex.Message.Contains("Cannot insert duplicate key row in object 'dbo.Folders' with unique index 'IX_UniqueChildFolders'"))
                    _MyLog.Error("Folder.DataPortal_Update", ex);
                _ErrorMessage = ex.Message;
                // Every error, including a concurrency conflict, is kept in ErrorMessage and
                // rethrown. A duplicate child name under the same parent is thrown but not logged.
                throw;
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            // The same dirty check as DataPortal_Update, because this method can also be reached
            // on its own.
            if (!IsDirty) return; // If not dirty - nothing to do
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.SQLUpdate", GetHashCode());
            try
            {
                if (_MyConnection != null) _MyConnection.Update();
                if (_MyFormat != null) _MyFormat.Update();
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // The row is written only when the folder's own fields changed. When only children
                // changed, the UPDATE is skipped and the children are still saved.
                if (base.IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateFolder";
                        // All Fields including Calculated Fields
                        cm.Parameters.AddWithValue("@FolderID", _FolderID);
                        cm.Parameters.AddWithValue("@ParentID", ParentID);
                        cm.Parameters.AddWithValue("@DBID", DBID);
                        cm.Parameters.AddWithValue("@Name", _Name);
                        cm.Parameters.AddWithValue("@Title", _Title);
                        cm.Parameters.AddWithValue("@ShortName", _ShortName);
                        cm.Parameters.AddWithValue("@FormatID", FormatID);
                        cm.Parameters.AddWithValue("@ManualOrder", _ManualOrder);
                        cm.Parameters.AddWithValue("@Config", _Config);
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                        cm.Parameters.AddWithValue("@UsrID", _UsrID);
                        // Sends the rowversion read when the row was loaded or last saved, and
                        // keeps the new one returned by the procedure for the next update.
                        cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
                        // Output Calculated Columns
                        SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        param_LastChanged.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(param_LastChanged);
                        cm.ExecuteNonQuery();
                        // Save all values being returned from the Procedure
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                // Marked clean before the children are saved, matching the insert path.
                MarkOld();
                // use the open connection to update child objects
                if (_FolderAssignments != null) _FolderAssignments.Update(this);
                if (_FolderDocVersions != null) _FolderDocVersions.Update(this);
                if (_ChildFolders != null) _ChildFolders.Update(this);
            }
            catch (Exception ex)
            {
                // Same logging filter as DataPortal_Update: a duplicate child name under one
                // parent is rethrown without being logged.
                if (_MyLog.IsErrorEnabled && !ex.Message.Contains("Cannot insert duplicate key row in object 'dbo.Folders' with unique index 'IX_UniqueChildFolders'"))
                    _MyLog.Error("Folder.SQLUpdate", ex);
                _ErrorMessage = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// The save path used when this folder is written by a parent's list. It expects the
        /// parent's data-portal call to have put the connection in LocalContext.
        /// </summary>
        internal void Update()
        {
            if (!this.IsDirty) return;
            // A new folder goes through Add, and a saved one through the static Update. Both
            // return the new rowversion. Add reads _MyParent directly, so a new child needs its
            // parent object set.
            if (base.IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (IsNew)
                    _LastChanged = Folder.Add(cn, ref _FolderID, _MyParent, _MyConnection, _Name, _Title, _ShortName, _MyFormat, _ManualOrder, _Config, _DTS, _UsrID);
                else
                    _LastChanged = Folder.Update(cn, ref _FolderID, _ParentID, _DBID, _Name, _Title, _ShortName, _FormatID, _ManualOrder, _Config, _DTS, _UsrID, ref _LastChanged);
                MarkOld();
            }
            // Children are saved even when this folder's own row did not need writing.
            if (_FolderAssignments != null) _FolderAssignments.Update(this);
            if (_FolderDocVersions != null) _FolderDocVersions.Update(this);
            if (_ChildFolders != null) _ChildFolders.Update(this);
        }

        /// <summary>
        /// Deletes a saved folder's row using the connection already in LocalContext. MarkNew
        /// afterwards means a later save would insert the row again.
        /// </summary>
        internal void DeleteSelf(Folder folder)
        {
            // if we're not dirty then don't update the database
            if (!this.IsDirty) return;
            // if we're new then don't update the database
            if (this.IsNew) return;
            // Uses the connection already in LocalContext, which the caller's data-portal method
            // put there.
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            Folder.Remove(cn, _FolderID);
            MarkNew();
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int folderID, int parentID, int dbid, string name, string title, string shortName, int? formatID, double? manualOrder, string config, DateTime dts, string usrID, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.Update", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateFolder";
                    // Input All Fields - Except Calculated Columns
                    cm.Parameters.AddWithValue("@FolderID", folderID);
                    cm.Parameters.AddWithValue("@ParentID", parentID);
                    cm.Parameters.AddWithValue("@DBID", dbid);
                    cm.Parameters.AddWithValue("@Name", name);
                    cm.Parameters.AddWithValue("@Title", title);
                    cm.Parameters.AddWithValue("@ShortName", shortName);
                    cm.Parameters.AddWithValue("@FormatID", formatID);
                    cm.Parameters.AddWithValue("@ManualOrder", manualOrder);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UsrID", usrID);
                    // The stored rowversion goes to the procedure unchanged. The new one comes
                    // back through @newLastChanged.
                    cm.Parameters.AddWithValue("@LastChanged", lastChanged);
                    // Output Calculated Columns
                    SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    param_LastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(param_LastChanged);
                    cm.ExecuteNonQuery();
                    // Save all values being returned from the Procedure
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.Update", ex);
                throw new DbCslaException("Folder.Update", ex);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // CSLA calls this when an object marked deleted is saved. It deletes by the object's
            // own ID.
            DataPortal_Delete(new PKCriteria(_FolderID));
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Delete", GetHashCode());
            try
            {
                // Opens its own connection and does not set LocalContext, because nothing else
                // runs in this call.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteFolder";
                        cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Folder.DataPortal_Delete", ex);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int folderID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.Remove", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "deleteFolder";
                    // Input PK Fields
                    cm.Parameters.AddWithValue("@FolderID", folderID);
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.Remove", ex);
                throw new DbCslaException("Folder.Remove", ex);
            }
        }

        #endregion

        #region Exists

        public static bool Exists(int folderID)
        {
            ExistsCommand result;
            try
            {
                // Runs the command through the data portal, so the query runs wherever the portal
                // is set up to run.
                result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(folderID));
                return result.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Folder.Exists", ex);
            }
        }

        /// <summary>
        /// A CSLA command object that carries the ID in and the result back out.
        /// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {
            private int _FolderID;
            private bool _exists;

            public bool Exists
            {
                get { return _exists; }
            }

            public ExistsCommand(int folderID)
            {
                _FolderID = folderID;
            }

            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Folder.DataPortal_Execute", GetHashCode());
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsFolder";
                            cm.Parameters.AddWithValue("@FolderID", _FolderID);
                            // The procedure's first column is read as an int count. Any value
                            // above zero means the folder exists.
                            int count = (int)cm.ExecuteScalar();
                            _exists = (count > 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("Folder.DataPortal_Execute", ex);
                    throw new DbCslaException("Folder.DataPortal_Execute", ex);
                }
            }
        }

        #endregion

        #region extension
        /// <summary>
        /// Default values and rule hooks that do nothing. A subclass can override them to change
        /// the defaults without editing Folder.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            public virtual int DefaultParentID { get { return 1; } }
            public virtual int DefaultDBID { get { return 1; } }
            /// <summary>
            /// Current local time, read each time a folder is created.
            /// </summary>
            public virtual System.DateTime DefaultDTS { get { return System.DateTime.Now; } }
            public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
        }
        /// <summary>
        /// Adds nothing, so every default and hook comes from extensionBase.
        /// </summary>
        [Serializable]
        private class FolderExtension : extensionBase
        {
        }
        /// <summary>
        /// Set by a field initializer, which runs before the base constructor. It is therefore
        /// already set when the rule and authorization hooks that use it are called.
        /// </summary>
        private FolderExtension _FolderExtension = new FolderExtension();
        #endregion

    }
}
