/*
 * Defines Stage, a CSLA editable business object. It validates a name, description and user ID,
 * reads and writes one row through the stored procedures getStage, getJustStage, addStage,
 * updateStage, deleteStage and existsStage, and owns two child lists, StageChecks and
 * StageVersions. The static factories New, MakeStage, Get, GetJustStage, Delete and Exists go
 * through the CSLA DataPortal, which calls back into the private DataPortal_ methods. Those
 * methods put the open SqlConnection into ApplicationContext.LocalContext["cn"], so SQLInsert,
 * SQLUpdate, Update and the children's Update calls reuse it. Every instance made by the
 * parameterless constructor goes into a static cache that Get checks before fetching, and Save and
 * Dispose take instances back out. Before a save, the dirty stage and its dirty children are
 * collected so their Info classes can be refreshed after the save clears the dirty flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla.Validation;
using log4net;
using System.Windows.Forms;
using Csla.Security;

/*
 * Business Class: Stage
 * Description: Contains Business Logic for: Stage
 * Database: WELDAZA
 */

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Serializable lets the DataPortal and CSLA's undo support serialize the object graph; display
	/// conversion is handed to StageConverter.
	/// </summary>
	[Serializable]
    [TypeConverter(typeof(WELDAZA.CSLA.Library.StageConverter))]
    public class Stage : BusinessBase<Stage>, IDisposable, IVEHasBrokenRules
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Logger shared by all Stage instances and by ExistsCommand; each call below first tests
        /// IsDebugEnabled or IsErrorEnabled, so the message is only formatted when that level is
        /// on.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region VE// Business Rules <Rules Level="-1">_____________________________________________________

        /// <summary>
        /// Type-level rules: Name must be non-empty and at most 50 characters, Description at most
        /// 200, and UserID non-empty and at most 100. They are first evaluated by the CheckRules
        /// call in DataPortal_Create and rerun per property by PropertyHasChanged.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "Name");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Name", 50));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Description", 200));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));

            // Extension hook runs after the fixed rules; StageExtension overrides nothing, so the
            // empty extensionBase method is what runs.
            _StageExtension.AddValidationRules(ValidationRules);
        }

        /// <summary>
        /// Per-instance rule hook; it also resolves to the empty base method.
        /// </summary>
        protected override void AddInstanceBusinessRules()
        {
            _StageExtension.AddInstanceValidationRules(ValidationRules);
        }

        /// <summary>
        /// Authorization hooks add nothing through the extension, so CanReadProperty and
        /// CanWriteProperty only see rules registered elsewhere.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
            _StageExtension.AddAuthorizationRules(AuthorizationRules);
        }

        protected override void AddInstanceAuthorizationRules()
        {
            _StageExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

        /// <summary>
        /// The static permission checks return true unconditionally. New, Get, GetJustStage, Delete
        /// and Save still call them, so a condition placed here takes effect in each of those
        /// paths.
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
        /// True only when the child check count and version count add up to zero. The counts come
        /// from the CheckCount and VersionCount columns in ReadData, or from the lazy getters.
        /// Example: 0 checks and 2 versions gives 2, so the result is false. After
        /// Reset_StageChecks the check count is -1 until StageChecks is read again, so the sum is
        /// not zero during that time.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                int count = 0;
                count += _StageCheckCount;
                count += _StageVersionCount;
                return count == 0;
            }
        }

        public static bool CanEditObject()
        {
            return true;
        }

        /// <summary>
        /// Exposes CSLA's protected EditLevel, the number of BeginEdit calls not yet applied or
        /// cancelled.
        /// </summary>
        public int CurrentEditLevel
        {
            get { return base.EditLevel; }
        }

        /// <summary>
        /// Static sequence. Each read of StageUnique adds one and returns the new value, so
        /// instances get 1, 2, 3 and so on in creation order through the initializer of
        /// _MyStageUnique.
        /// </summary>
        private static int _StageUnique = 0;
        protected static int StageUnique
        {
            get { return _StageUnique += 1; }
        }

        /// <summary>
        /// Per-instance number from StageUnique. GetIdValue returns it, so CSLA identity belongs to
        /// the object rather than to the database row.
        /// </summary>
        public int MyStageUnique
        {
            get { return _MyStageUnique; }
        }

        #endregion //_ Base Extensions  ____________________________

        #region VE// Refresh List <RefreshList Level="-1">____________________________________________________

        /// <summary>
        /// Filled by BuildRefreshList just before a save and drained by ProcessRefreshList just
        /// after it.
        /// </summary>
        private List<Stage> _RefreshStages = new List<Stage>();
        private List<StageCheck> _RefreshStageChecks = new List<StageCheck>();
        private List<StageVersion> _RefreshStageVersions = new List<StageVersion>();

        /// <summary>
        /// Adds this stage when the recursive IsDirty reports an edit anywhere in the graph. It
        /// also adds each dirty item of a child list that is loaded and itself dirty. A child list
        /// that was never loaded (null) is skipped.
        /// </summary>
        private void AddToRefreshList(
                List<Stage> refreshStages,
                List<StageCheck> refreshStageChecks,
                List<StageVersion> refreshStageVersions
        )
        {
            if (IsDirty)
                refreshStages.Add(this);

            // The items are only enumerated when the list as a whole reports dirty, which avoids
            // walking clean lists.
            if (this._StageChecks != null && this._StageChecks.IsDirty)
                foreach(StageCheck item in this._StageChecks)
                    if (item.IsDirty)
                        refreshStageChecks.Add(item);

            if (this._StageVersions != null && this._StageVersions.IsDirty)
                foreach(StageVersion item in this._StageVersions)
                    if (item.IsDirty)
                        refreshStageVersions.Add(item);
        }

        /// <summary>
        /// Fresh lists are assigned, so the lists handed to AddToRefreshList start empty for each
        /// save.
        /// </summary>
        private void ClearRefreshList()
        {
            _RefreshStages = new List<Stage>();
            _RefreshStageChecks = new List<StageCheck>();
            _RefreshStageVersions = new List<StageVersion>();
        }

        /// <summary>
        /// Must run before base.Save, because the insert and update paths call MarkOld and the
        /// dirty flags inspected here are gone afterwards.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();

            AddToRefreshList(_RefreshStages, _RefreshStageChecks, _RefreshStageVersions);
        }

        /// <summary>
        /// Runs after a successful save. It hands each saved stage to StageInfo.Refresh, each check
        /// to CheckInfo.Refresh and each version to VersionInfo.Refresh, then empties the lists.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (Stage item in _RefreshStages)
            {
                StageInfo.Refresh(item);
            }

            foreach (StageCheck item in _RefreshStageChecks)
            {
                CheckInfo.Refresh(item);
            }

            foreach (StageVersion item in _RefreshStageVersions)
            {
                VersionInfo.Refresh(item);
            }

            ClearRefreshList();
        }

        #endregion //_ Refresh List  ______________________________

        #region VE// Archive/Cache <Archive Level="-1"____________________________________________________

        #region VE// Old cache setup <OldCacheSetup Level="-1">___________________________________________________
        /// <summary>
        /// Two-step cache. New instances are appended to _CacheList; any lookup moves them into
        /// _CacheByPrimaryKey, keyed by the StageID string. Each key holds a list, because several
        /// instances can carry the same StageID.
        /// </summary>
        private static List<Stage> _CacheList = new List<Stage>();
        private static Dictionary<string, List<Stage>> _CacheByPrimaryKey = new Dictionary<string, List<Stage>>();

        /// <summary>
        /// The Contains check keeps each instance in the pending list at most once.
        /// </summary>
        protected static void AddToCache(Stage stage)
        {
            if (!_CacheList.Contains(stage))
                _CacheList.Add(stage);
        }

        /// <summary>
        /// Removes every occurrence from the pending list only; entries already moved into the
        /// dictionary are handled by RemoveFromDictionaries.
        /// </summary>
        protected static void RemoveFromCache(Stage stage)
        {
            while (_CacheList.Contains(stage))
                _CacheList.Remove(stage);
        }

        /// <summary>
        /// Drains _CacheList from the front into the dictionary, using each instance's StageID at
        /// the moment of conversion. Example: pending [A(5), B(-1), C(5)] becomes "5" → [A, C] and
        /// "-1" → [B], and the pending list ends empty.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Stage stage = _CacheList[0];
                String PK = stage.StageID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(PK))
                {
                    _CacheByPrimaryKey[PK] = new List<Stage>();
                }
                _CacheByPrimaryKey[PK].Add(stage);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Converts pending entries first so recently built instances can be found. It then returns
        /// the first instance under the key, or null. Example: with "5" → [A, C], a lookup for 5
        /// returns A.
        /// </summary>
        protected static Stage GetCachedByPrimaryKey(int stageID)
        {
            ConvertListToDictionary();
            String PK = stageID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(PK))
            {
                return _CacheByPrimaryKey[PK][0];
            }
            return null;
        }

        #endregion
        #endregion

        #region VE// Members of Stage <Members Level="-1">____________________________________________________

        /// <summary>
        /// Holds "No Record Found" when a fetch finds no row, an exception's message after a failed
        /// data method, or the text built by MakeStage that lists the failed rules. Get and
        /// GetJustStage compare it with "No Record Found" exactly.
        /// </summary>
        private string _ErrorMessage = string.Empty;
        /// <summary>
        /// Gets the current ErrorMessage message
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// Post-decrement: the first read returns -1 and leaves -2 for the next. Unsaved stages
        /// therefore get distinct negative temporary IDs until SQLInsert or Add stores the ID the
        /// database assigns.
        /// </summary>
        private static int _nextStageID = -1;
        /// <summary>
        /// Gets the next Stage sequence value
        /// </summary>
        public static int NextStageID
        {
            get { return _nextStageID--; }
        }

        /// <summary>
        /// DataObjectField(true, true) marks StageID as the key and identity column for data
        /// binding. There is no setter; the field is written by DataPortal_Create, ReadData,
        /// SQLInsert and the ref argument in Update.
        /// </summary>
        private int _StageID;
        [DataObjectField(true, true)]
        public int StageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // With true as the second argument, CanReadProperty throws instead of returning
                // false when the read is not allowed; every getter below follows the same pattern.
                CanReadProperty("StageID", true);
                return _StageID;
            }
        }
        
        private string _Name = string.Empty;

        public string Name
        {
            // NoInlining keeps each accessor as its own stack frame; the property name is passed
            // explicitly to each CSLA call anyway.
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
                // Null becomes the empty string, so the field never holds null and StringRequired
                // sees "" for a missing name.
                if (value == null) value = string.Empty;
                // PropertyHasChanged runs only on a real change. It marks the object dirty and
                // reruns the rules for Name, so assigning the current value changes nothing.
                if (_Name != value)
                {
                    _Name = value;
                    PropertyHasChanged();
                }
            }
        }
        
        private string _Description = string.Empty;

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("Description", true);
                return _Description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Description", true);
                if (value == null) value = string.Empty;
                if (_Description != value)
                {
                    _Description = value;
                    PropertyHasChanged();
                }
            }
        }
        
        /// <summary>
        /// Approval flag stored as an int; new stages start at extensionBase.DefaultIsApproved,
        /// which is 0.
        /// </summary>
        private int _IsApproved;

        public int IsApproved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("IsApproved", true);
                return _IsApproved;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("IsApproved", true);
                if (!_IsApproved.Equals(value))
                {
                    _IsApproved = value;
                    PropertyHasChanged();
                }
            }
        }
        
        private DateTime _DTS = default(DateTime);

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
        
        private string _UserID = string.Empty;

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
                if (_UserID != value)
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }
        
        private byte[] _LastChanged = new byte[8];

        /// <summary>
        /// Count meanings: 0 means no checks; a positive value means rows exist but the list may
        /// not be loaded yet; -1, set by Reset_StageChecks, means unknown.
        /// </summary>
        private int _StageCheckCount = 0;
        public int StageCheckCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("StageCheckCount", true);
                return _StageCheckCount;
            }
        }

        private StageChecks _StageChecks = null;
        [TypeConverter(typeof(WELDAZA.CSLA.Library.StageChecksConverter))]
        public StageChecks StageChecks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("StageChecks", true);
                // Queries the database when the count is unknown, or when it is positive and
                // nothing is loaded, as after GetJustStage. After Get, the list was already filled
                // by the getStage result sets, so no query happens here.
                if (_StageCheckCount < 0 || (_StageCheckCount > 0 && _StageChecks == null)) 
					_StageChecks = StageChecks.GetByStageID(StageID);

                // Turns the unknown count into the real one; for example, fetching 4 checks after
                // a reset sets the count to 4.
                if (_StageCheckCount < 0) _StageCheckCount = ((_StageChecks == null) ? 0 : _StageChecks.Count);

                // When nothing was loaded, an empty list is created, so the getter never returns
                // null. Checks added to it are saved by SQLInsert or SQLUpdate through
                // Update(this).
                if (_StageChecks == null) _StageChecks = StageChecks.New();
                    return _StageChecks;
            }
        }

        /// <summary>
        /// Only marks the count unknown; the current list object stays until the next StageChecks
        /// read replaces it with a fresh fetch.
        /// </summary>
        public void Reset_StageChecks()
        {
            _StageCheckCount = -1;
        }

        /// <summary>
        /// Same count meanings as for checks: 0 none, positive not yet loaded, -1 unknown.
        /// </summary>
        private int _StageVersionCount = 0;
        public int StageVersionCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                CanReadProperty("StageVersionCount", true);
                return _StageVersionCount;
            }
        }

        private StageVersions _StageVersions = null;
        [TypeConverter(typeof(WELDAZA.CSLA.Library.StageVersionsConverter))]
        public StageVersions StageVersions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("StageVersions", true);
                // Same loading rule as StageChecks: fetch when the count is unknown, or positive
                // with no list loaded.
                if (_StageVersionCount < 0 || (_StageVersionCount > 0 && _StageVersions == null)) 
					_StageVersions = StageVersions.GetByStageID(StageID);

                if (_StageVersionCount < 0) _StageVersionCount = ((_StageVersions == null) ? 0 : _StageVersions.Count);

                // An empty list takes the place of null, so callers can always add versions.
                if (_StageVersions == null) _StageVersions = StageVersions.New();
                    return _StageVersions;
            }
        }

        /// <summary>
        /// Forces the next StageVersions read to refetch and recount.
        /// </summary>
        public void Reset_StageVersions()
        {
            _StageVersionCount = -1;
        }


		/// <summary>
		/// Re-entry guard for HasBrokenRules. NonSerialized means it is not carried through
		/// DataPortal serialization and starts false on the receiving side.
		/// </summary>
		[NonSerialized]private bool _CheckingBrokenRules = false;

        /// <summary>
        /// Field initializers run for both constructors, so every instance gets its own number and
        /// increases the created count.
        /// </summary>
        private int _MyStageUnique = StageUnique;
        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;

        #endregion //_ Bool Extensions  ___________________________
        #region VE// DOCK F: Dirty Comment <IsDirty Level="-1">____________________________________________________

        /// <summary>
        /// Own edits are checked first; otherwise the children are examined through IsDirtyList
        /// with a fresh visited list.
        /// </summary>
        public override bool IsDirty
        {
            get // recursive
            {
                // test for direct edit
                if (base.IsDirty) return true;
                return IsDirtyList(new List<object>());
            }
        }
        /// <summary>
        /// Walk with a visited list. An already visited object returns only its own flag, so a path
        /// that leads back to this stage does not recurse again. Otherwise it records itself and
        /// asks StageChecks, then StageVersions, stopping at the first dirty one; lists that were
        /// never loaded count as clean.
        /// </summary>
        public bool IsDirtyList(List<object> list) // recursive
        {
            // test for direct edit
            if (base.IsDirty || list.Contains(this)) return base.IsDirty;
            // add object to list if not there
            list.Add(this);
            // base.IsDirty is false at this point, because the first test returned when it was
            // true, so this branch always runs.
            if (!base.IsDirty)
                if (_StageChecks == null || !_StageChecks.IsDirtyList(list))
                    return (_StageVersions != null && _StageVersions.IsDirtyList(list));
            return true;
        }
        #endregion //_ IsDirty etc _________________________________
        #region VE// DOCK G: Valid Comment <IsValid Level="-1">____________________________________________________

        /// <summary>
        /// Recomputed on every read through a new visited list.
        /// </summary>
        public override bool IsValid
        {
            get // recursive
            {
                return IsValidList(new List<object>());
            }
        }

        /// <summary>
        /// Own validity holds when base.IsValid is true, or when the object is new and not dirty
        /// regardless of its broken rules. Each loaded child list must also pass; unloaded lists
        /// pass automatically.
        /// </summary>
        public bool IsValidList(List<Object> list)
        {
            // test for object already in list to prevent duplicate checking and endless recursion
            if (list.Contains(this)) return ((IsNew && !IsDirty) || base.IsValid);
            // add self to list
            list.Add(this);
            return
                ((IsNew && !IsDirty) || base.IsValid) &&
                (_StageChecks == null || _StageChecks.IsValidList(list)) &&
                (_StageVersions == null || _StageVersions.IsValidList(list));
        }

        #endregion //_ IsValid etc _________________________________
        #region VE// DOCK A: Bubbling Code <Bubbling Level="-1">____________________________________________________

        /// <summary>
        /// CSLA's BusinessBase uses this value for Equals, GetHashCode and ToString. Returning the
        /// per-instance number means two Stage objects for the same row are not equal.
        /// </summary>
        protected override Object GetIdValue()
        {
            return MyStageUnique;
        }

        /// <summary>
        /// Finds the first object with broken rules. That is this stage, if it is dirty or was
        /// loaded from the database and has broken rules; otherwise the first object found in
        /// StageChecks, then in StageVersions; otherwise null.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // prevent endless recursion
                if (_CheckingBrokenRules) return null;
				// test for direct edit
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				// The flag is set only while the children are asked, and the finally block clears
				// it even when a child throws.
				try {
                    // check children
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules hasRules = null;
                    if(_StageChecks != null && (hasRules = _StageChecks.HasBrokenRules) != null) 
                        return hasRules;
                    if(_StageVersions != null && (hasRules = _StageVersions.HasBrokenRules) != null) 
                        return hasRules;
					// Reached when neither list reports anything, so the result is null.
					return hasRules;
                }
				finally {
                    _CheckingBrokenRules = false;
                }
            }
        }
        /// <summary>
        /// Turns HasBrokenRules into a collection: this stage's own rules when it is the culprit,
        /// the child's BrokenRules when a child is, and null when nothing is broken.
        /// </summary>
        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules hasRules = HasBrokenRules;
                return this.Equals(hasRules) ? BrokenRulesCollection : (hasRules == null ? null : hasRules.BrokenRules);
            }
        }
        #endregion //_ Dock A: Bubbling Code ______________________
        #region VE #region VE// DOCK E: Busines Extension Code <Extension Level="-1">__________________________________________________

        /// <summary>
        /// Supplies the default values DataPortal_Create uses and empty rule hooks; the members are
        /// virtual so a subclass such as StageExtension can replace them.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            public virtual int DefaultIsApproved { get { return 0; }}

            /// <summary>
            /// DateTime.Now is read at the moment DataPortal_Create runs, in local time.
            /// </summary>
            public virtual DateTime DefaultDTS { get { return DateTime.Now; }}

            /// <summary>
            /// The default user is read from Jaldalin.Base.Library.ObvolorSettings.UserID each time
            /// a stage is created.
            /// </summary>
            public virtual string DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; }}
            
            public virtual void AddAuthorizationRules(AuthorizationRules rules) { }

            public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }

            public virtual void AddValidationRules(ValidationRules rules) { }

            public virtual void AddInstanceValidationRules(ValidationRules rules) { }
        }
        
        [Serializable]
        private class StageExtension : extensionBase
        {
        }
        	
		/// <summary>
		/// One extension instance per stage; every rule-registration method above calls into it.
		/// </summary>
		private StageExtension _StageExtension = new StageExtension();
		#endregion //_ Extension  __________________________________
        #region VE// DOCK C: Counters <Counters Level="-1">____________________________________________________

		/// <summary>
		/// Protected, so creation goes through the factories and the DataPortal. Each instance
		/// built here is registered in the cache. The internal reader constructor does not chain to
		/// this one, so stages read through Get(SafeDataReader) are not cached.
		/// </summary>
		protected Stage() 
		{ 
			AddToCache(this);  
		}

        /// <summary>
        /// Reading this property increases the created count; it runs once per instance from the
        /// _CountWhenCreated initializer.
        /// </summary>
        private static int IncrementCountCreated { get { return _CountCreated += 1; } }// for System notification
        public static int CountCreated { get { return _CountCreated; } } // for diagnostics
        /// <summary>
        /// Created minus disposed. Dispose counts each instance once because of the _Disposed flag.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } } // for finding problems
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } } // for finding problems
        /// <summary>
        /// The finalizer only increases the finalized count; it does not touch the cache.
        /// </summary>
        ~Stage() { _CountFinalized++; } // for System notification during Collection

		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;

		#endregion //_ Dock C: Counters  __________________________
        #region VE// DOCK D: Dispose <Disposable Level="-1">____________________________________________________

        /// <summary>
        /// The Business developer (not the User) can force disposal of self from Cache
        ///	Not finalize, as dispose can be overridden
        ///	Any recursion or hard references need to be identified here
        ///	All _Xxxx_ objects and lists need to call their Removes here
        /// </summary>
        public void Dispose() 
		{ 
			// A second Dispose call returns here without counting again.
			if (_Disposed) return;
			_CountDisposed++;
            {
                _Disposed = true;
				// Taking the instance out of both cache structures means Get no longer returns it.
				RemoveFromDictionaries();
			}
        }

        /// <summary>
        /// Removes this object from the HybridDictionary(s)
        /// </summary>
        private void RemoveFromDictionaries()
        {
            // Removes the instance from the pending list, then from the dictionary entry under its
            // current StageID. When that entry becomes empty the key is deleted, so a later Get
            // for that ID goes to the database.
            RemoveFromCache(this);
            {
                List<Stage> list;
                if (_CacheByPrimaryKey.ContainsKey(StageID.ToString()))
                {
                   list = _CacheByPrimaryKey[StageID.ToString()];
                   while (list.Contains(this)) list.Remove(this);
                   if (list.Count == 0) _CacheByPrimaryKey.Remove(StageID.ToString());
                }
            }
        }
        #endregion //_ Dock D: Dispose  ___________________________
        #region VE #region VE// DOCK I: Factory <Factory Level="-1">__________________________________________________
        #region VE#region VE#region VE// Have Child: New, NewKey and Save Regions <imHasChild Level="-1">____________________________________________________
		
        /// <summary>
        /// Checks permission, then DataPortal.Create, which runs DataPortal_Create locally. Any
        /// failure inside is wrapped in DbCslaException; the SecurityException is thrown before the
        /// try block and is not wrapped.
        /// </summary>
        public static Stage New()
        {
            if (!Stage.CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Stage");
            try
            {
                return DataPortal.Create<Stage>();
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Stage.New", ex);
            }
        }

        /// <summary>
        /// Assigning through the property runs the Name rules, so a non-empty name clears the
        /// StringRequired failure set up during creation.
        /// </summary>
        public static Stage New(string name)
        {
            Stage item = New();
            item.Name = name;
            return item;
        }

        /// <summary>
        /// Each value goes through its property setter, so the passed UserID and DTS replace the
        /// defaults and the rules are rechecked.
        /// </summary>
        public static Stage New(string name, string description, int isApproved, DateTime dts, string userID)
        {
            Stage item = New();
            item.Name = name;
            item.Description = description;
            item.IsApproved = isApproved;
            item.DTS = dts;
            item.UserID = userID;
            return item;
        }

        /// <summary>
        /// Builds the stage and saves it only when IsSavable is true; in that case the object
        /// returned by Save is returned. Otherwise the unsaved object comes back with ErrorMessage
        /// set to "Failed Validation:" followed by one "Failure:" line per broken rule name.
        /// </summary>
        public static Stage MakeStage(string name, string description, int isApproved, DateTime dts, string userID)
        {
            Stage item = New(name, description, isApproved, dts, userID);
            if (item.IsSavable)
                item = item.Save();
            else
            {
                // The broken rules are read straight from ValidationRules, so only this stage's
                // own rules are listed, not the children's.
                Csla.Validation.BrokenRulesCollection bs = item.ValidationRules.GetBrokenRules();
                item._ErrorMessage = "Failed Validation:";

                foreach (Csla.Validation.BrokenRule rule in bs)
                    item._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
            }
            return item;
        }

		/// <summary>
		/// Same as New(name) but also sets Description; its length is limited to 200 by the rules.
		/// </summary>
		public static Stage New(string name, string description)
		{
			Stage item = New();
            item.Name = name;
            item.Description = description;
			return item;
		}

        /// <summary>
        /// Same save-or-report flow as the five-argument MakeStage, with the other fields left at
        /// their defaults.
        /// </summary>
        public static Stage MakeStage(string name, string description)
        {
            Stage item = New(name, description);
            if (item.IsSavable)
                item = item.Save();
            else
            {
                Csla.Validation.BrokenRulesCollection bs = item.ValidationRules.GetBrokenRules();
                item._ErrorMessage = "Failed Validation:";

                foreach (Csla.Validation.BrokenRule rule in bs)
                    item._ErrorMessage += "\r\n\tFailure: " + rule.RuleName;
            }
            return item;
        }

        /// <summary>
        /// Deletes by ID without loading the object; the DataPortal routes PKCriteria to
        /// DataPortal_Delete. The cache is not touched here.
        /// </summary>
        public static void Delete(int stageID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Stage");
            try
            {
                DataPortal.Delete(new PKCriteria(stageID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Stage.Delete", ex);
            }
        }

        /// <summary>
        /// Delete permission is checked for deleted objects and add permission for new ones. Edit
        /// permission is checked for every save, including inserts and deletes.
        /// </summary>
        public override Stage Save()
        {
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Stage");
            if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Stage");
            if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a Stage");
            try
            {
                // Order matters: collect dirty objects before saving, save, swap this instance for
                // the returned one in the cache, then refresh. Any failure, including one thrown
                // by base.Save, is wrapped in DbCslaException.
                BuildRefreshList();
                Stage stage = base.Save();
                RemoveFromDictionaries();
                AddToCache(stage);
                ProcessRefreshList();
                return stage;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }
        #endregion //_ New and Save  _______________________________
        #region VE// get methods <Get Level="-1">____________________________________________________
        /// <summary>
        /// Checks the cache first; a hit returns the existing instance as it is, without a database
        /// round trip. On a miss it fetches the stage and both child lists through getStage and
        /// caches the result.
        /// </summary>
        public static Stage Get(int stageID)
        {
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Stage");

            try
            {
                Stage item = GetCachedByPrimaryKey(stageID);
                if (item == null)
                {
                    item = DataPortal.Fetch<Stage>(new PKCriteria(stageID));
                    // The DataPortal's instance was already registered by the constructor;
                    // AddToCache's Contains check keeps it in the pending list only once.
                    AddToCache(item);
                }
                // When no row was found, the placeholder object is disposed, which also takes it
                // out of the cache, and null is returned.
                if (item.ErrorMessage == "No Record Found")
                {
                    item.Dispose();
                    item = null;
                }
                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Stage.Get", ex);
            }
        }
		
        /// <summary>
        /// Reads the next row of an open reader and builds a stage from it; the result is null once
        /// the reader is exhausted. The cache is not consulted.
        /// </summary>
        public static Stage Get(Csla.Data.SafeDataReader dr)
        {
            return (dr.Read()) ? new Stage(dr) : null;
        }

		internal Stage(Csla.Data.SafeDataReader dr) { ReadData(dr); }

        #endregion //_ NoDb CR: Create/Read methods ___________________________
        #region VE// get methods j <Get Level="-1">____________________________________________________
        /// <summary>
        /// Always queries the database with getJustStage and skips the cache lookup. The child
        /// lists stay unloaded and are fetched later by the getters when the row's counts are
        /// positive.
        /// </summary>
        public static Stage GetJustStage(int stageID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Stage");

            try
            {
                Stage item = DataPortal.Fetch<Stage>(new PKCriteriaJustStage(stageID));
                if (item.ErrorMessage == "No Record Found")
                {
                    item.Dispose();
                    item = null;
                }
                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Stage.GetJustStage", ex);
            }
        }
		
		#endregion //_ Read Methods: Get/Fetch/Read _
        #region VE// NoDB Create/Read methods <CRUD Level="-1">____________________________________________________

        /// <summary>
        /// Separate criteria types let the DataPortal choose the DataPortal_Fetch overload by type:
        /// PKCriteriaJustStage leads to getJustStage and PKCriteria leads to getStage.
        /// </summary>
        [Serializable()]
        protected class PKCriteriaJustStage
        {
            private int _StageID;
            public int StageID { get { return _StageID; } }

            public PKCriteriaJustStage(int stageID)
            {
                _StageID = stageID;
            }
        }

        /// <summary>
        /// Also used by Delete and DataPortal_DeleteSelf to carry the ID to DataPortal_Delete.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _StageID;
            public int StageID { get { return _StageID; } }

            public PKCriteria(int stageID)
            {
                _StageID = stageID;
            }
        }

        /// <summary>
        /// RunLocal makes the create run where it is called. Defaults go straight into the fields,
        /// bypassing PropertyHasChanged, and CheckRules then evaluates every rule once, so an empty
        /// Name is already reported as broken.
        /// </summary>
        [RunLocal()]
        private void DataPortal_Create()
        {
            _StageID = NextStageID;
            _IsApproved = _StageExtension.DefaultIsApproved;
            _DTS = _StageExtension.DefaultDTS;
            _UserID = _StageExtension.DefaultUserID;
            ValidationRules.CheckRules();
        }
        
        #endregion //_ NoDb CR: Create/Read methods _______________________
        #region VE// get methods j Fetch <Db Get Level="-1">____________________________________________________
        /// <summary>
        /// Loads only the stage row. When there is no row, ErrorMessage is set and the object keeps
        /// its initial values.
        /// </summary>
        private void DataPortal_Fetch(PKCriteriaJustStage criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RODb.DataPortal_Fetch",GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
					// The connection is published so code running inside this fetch can reuse it.
					ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getJustStage";
                        cm.Parameters.AddWithValue("@StageID", criteria.StageID);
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
					// The LocalContext entry is removed only when the DataPortal runs on the
					// client side; elsewhere it stays.
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                // Logs the error, records the message and rethrows it wrapped in DbCslaException.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Stage.DataPortal_Fetch", ex);
            }
        }
		
        /// <summary>
        /// Copies the current row into the fields by column name. MarkOld then marks the object as
        /// not new and not dirty, so the next save runs an update.
        /// </summary>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.ReadData",GetHashCode());
            // Value Properties
            try
            {
                _StageID = dr.GetInt32("StageID");
                _Name = dr.GetString("Name");
                _Description = dr.GetString("Description");
                _IsApproved = dr.GetInt32("IsApproved");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Copies eight bytes of the row version into the existing buffer.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                // These counts drive the lazy loading in the StageChecks and StageVersions getters
                // and the CanDelete test.
                _StageCheckCount = dr.GetInt32("CheckCount");
                _StageVersionCount = dr.GetInt32("VersionCount");

                this.MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.ReadData", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Stage.ReadData",ex);
            }
        }
        #endregion //_ Get and ReadData Methods: GetCommand/DataPortal_Fetch/ReadData ____
        #region VE#region VE#region VE// get method Fetch k with children  <DbgetLtSt Level="-1">____________________________________________________
        /// <summary>
        /// getStage returns three result sets in order: the stage row, its checks and its versions.
        /// The NextResult calls must follow that order.
        /// </summary>
        private void DataPortal_Fetch(PKCriteria crit)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.DataPortal_Fetch",GetHashCode());
            {
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
				        ApplicationContext.LocalContext["cn"] = cn;
                        using (SqlCommand cm = cn.CreateCommand()) 
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "getStage";
                            cm.Parameters.AddWithValue("@StageID", crit.StageID);
                            cm.CommandTimeout = Database.DefaultTimeout;
                            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                            {
                                if (!dr.Read()) 
                                {
                                    _ErrorMessage = "No Record Found";
                                    return;
                                }
                                ReadData(dr);
                                dr.NextResult();
                                // With both lists filled here, the getters do not query again for
                                // a stage loaded through Get.
                                _StageChecks = StageChecks.Get(dr);
                                dr.NextResult();
                                _StageVersions = StageVersions.Get(dr);
                            }
                        }
					    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						    ApplicationContext.LocalContext.Remove("cn");
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Fetch", ex);
                    _ErrorMessage = ex.Message;
                    throw new DbCslaException("Stage.DataPortal_Fetch",ex);
                }
            }
        }
		
		#endregion //_ get method Fetch k with children  __________
		#region VE// Insert and Insert Support <InsertSupport Level="-1">_________________________________________________
 
        /// <summary>
        /// Called by csla to do a SQL insert
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            // TransactionScope wraps the whole insert, including the children's updates, in one
            // transaction. The connection is published in LocalContext for SQLInsert and the
            // children.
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
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Stage.DataPortal_Insert", ex);
            }
            finally
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.DataPortal_Insert",GetHashCode());
            }
        }
        /// <summary>
        /// Expects LocalContext["cn"] to hold the connection set by DataPortal_Insert or another
        /// caller.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // Skips when neither the stage nor any loaded child has changes.
            if (!IsDirty) return;
            try
            {
                SqlConnection cn = (SqlConnection) ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addStage";
                    // Parameters mirror the fields. @DTS is added only for years 1753 through
                    // 9999, so a DTS left at default(DateTime), year 1, sends no @DTS at all.
                    cm.Parameters.AddWithValue("@Name",_Name);
                    cm.Parameters.AddWithValue("@Description",_Description);
                    cm.Parameters.AddWithValue("@IsApproved",_IsApproved);
                    
                    // For SMallDateTime types
                    if(_DTS.Year >= 1753 && _DTS.Year <= 9999)
                        cm.Parameters.AddWithValue("@DTS",_DTS);
                    
                    cm.Parameters.AddWithValue("@UserID",_UserID);

                    // Output parameters carry back the new identity and row version after
                    // ExecuteNonQuery.
                    SqlParameter newStageID = new SqlParameter("@newStageID", SqlDbType.Int);
                    newStageID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(newStageID);

                    SqlParameter lastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    lastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(lastChanged);

                    cm.ExecuteNonQuery();
                    // Replaces the negative temporary ID from NextStageID with the database ID.
                    _StageID = (int)cm.Parameters["@newStageID"].Value;
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                this.MarkOld();
                
                // Children are saved after the stage row exists and StageID holds its real value,
                // and each receives this stage as its parent.
                if (_StageChecks != null) _StageChecks.Update(this);
                if (_StageVersions != null) _StageVersions.Update(this);
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.SQLInsert",GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Stage.SQLInsert", ex);
            }
        }

        /// <summary>
        /// Static variant that uses the caller's connection instead of LocalContext. It returns the
        /// new row version and passes the new ID back through stageID.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int stageID, string name,string description,int isApproved,DateTime dts,string userID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.Add",0);
            try
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "addStage";
                        cm.Parameters.AddWithValue("@Name",name);
                        cm.Parameters.AddWithValue("@Description",description);
                        cm.Parameters.AddWithValue("@IsApproved",isApproved);
                    
                        // For SMallDateTime types
                        if(dts.Year >= 1753 && dts.Year <= 9999)
                            cm.Parameters.AddWithValue("@DTS",dts);
                    
                        cm.Parameters.AddWithValue("@UserID",userID);

                        SqlParameter newStageID = new SqlParameter("@newStageID", SqlDbType.Int);
                        newStageID.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(newStageID);

                        SqlParameter lastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        lastChanged.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(lastChanged);

                        cm.ExecuteNonQuery();
                        stageID = (int)cm.Parameters["@newStageID"].Value;
                        return (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.Add", ex);
                    throw new DbCslaException("Stage.Add", ex);
                }
        }
        #endregion //_ Insert and Insert Support
        #region VE// Update and Update Support  <UpdateSupport Level="-1">_________________________________________________
		/// <summary>
        /// Called by csla to do a SQL update
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // Returns early when nothing in the graph is dirty.
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.DataPortal_Update",GetHashCode());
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
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Update",ex);
                _ErrorMessage = ex.Message;
                // An exception whose message ends with "has been edited by another user." is only
                // logged and stored in ErrorMessage, and the save continues without throwing. Any
                // other exception is rethrown unwrapped.
                if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
            }
        }
        /// <summary>
        /// Uses the connection from LocalContext, like SQLInsert.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
        {
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.SQLUpdate",GetHashCode());
            try
            {
                SqlConnection cn = (SqlConnection) ApplicationContext.LocalContext["cn"];
                // base.IsDirty covers only this stage's own fields; when only children changed, no
                // updateStage call is made and only the children are saved.
                if (base.IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateStage";
                        cm.Parameters.AddWithValue("@StageID",_StageID);
                        cm.Parameters.AddWithValue("@Name",_Name);
                        cm.Parameters.AddWithValue("@Description",_Description);
                        cm.Parameters.AddWithValue("@IsApproved",_IsApproved);
                        
                        // For SMallDateTime types
                        if(_DTS.Year >= 1753 && _DTS.Year <= 9999)
                            cm.Parameters.AddWithValue("@DTS",_DTS);
                        
                        cm.Parameters.AddWithValue("@UserID",_UserID);
                        // The stored row version goes in and the new one comes back through
                        // @newLastChanged.
                        cm.Parameters.AddWithValue("@LastChanged",_LastChanged);
                        SqlParameter lastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        lastChanged.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(lastChanged);
                        cm.ExecuteNonQuery();
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                // Runs even when the row itself was not written, clearing the stage's own dirty
                // state before the children are saved.
                this.MarkOld();
                if (_StageChecks != null) _StageChecks.Update(this);
                if (_StageVersions != null) _StageVersions.Update(this);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.SQLUpdate",ex);
                _ErrorMessage = ex.Message;
                // Same handling as DataPortal_Update: the edited-by-another-user message is stored
                // and not thrown.
                if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
            }
        }
        
        /// <summary>
        /// Saves through the connection already in LocalContext["cn"] without opening one. A new
        /// stage goes through the static Add and an existing one through the static Update, and the
        /// loaded children are saved afterwards in both cases.
        /// </summary>
        internal void Update()
        {
            if (!IsDirty) return;
            if (base.IsDirty)
            {
    		    SqlConnection cn = (SqlConnection) ApplicationContext.LocalContext["cn"];
                if (base.IsNew)
                    _LastChanged = Stage.Add(cn,ref _StageID, _Name, _Description, _IsApproved, _DTS, _UserID);
                else
                    _LastChanged = Stage.Update(cn,ref _StageID, _Name, _Description, _IsApproved, _DTS, _UserID, ref _LastChanged);
		        this.MarkOld();
            }
		    if (_StageChecks != null) _StageChecks.Update(this);
            if (_StageVersions != null) _StageVersions.Update(this);
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int stageID, string name, string description, int isApproved, DateTime dts, string userID, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.Update",0);
            try
                {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateStage";
                    cm.Parameters.AddWithValue("@StageID",stageID);
                    cm.Parameters.AddWithValue("@Name",name);
                    cm.Parameters.AddWithValue("@Description",description);
                    cm.Parameters.AddWithValue("@IsApproved",isApproved);
                    // For SMallDateTime types
                    if(dts.Year >= 1753 && dts.Year <= 9999)
                        cm.Parameters.AddWithValue("@DTS",dts);
                    cm.Parameters.AddWithValue("@UserID",userID);
                    cm.Parameters.AddWithValue("@LastChanged",lastChanged);

                    SqlParameter newLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    newLastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(newLastChanged);

                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.Update", ex);
                throw new DbCslaException("Stage.Update", ex);
            }
        }
        #endregion //_ CRUD Methods: DataPortal_Insert etc ____________
        #region VE// Removal support Methods <RemoveSupport Level="-1">_________________________________________________
        /// <summary>
        /// Called by csla
        /// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf() 
        {
            // CSLA calls this when a stage marked for deletion is saved; it deletes by the
            // object's own ID.
            DataPortal_Delete(new PKCriteria(_StageID)); 
        }
        
		/// <summary>
		/// Opens its own connection rather than using LocalContext. Failures are logged, recorded
		/// and rethrown wrapped.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.DataPortal_Delete",GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteStage";
                        cm.Parameters.AddWithValue("@StageID",criteria.StageID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex) 
            {
	            if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Stage.DataPortal_Delete", ex);
            }
        }
		
		/// <summary>
		/// Static delete on the caller's connection; it does not touch the cache.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int stageID) 
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.Remove",0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "deleteStage";
                    cm.Parameters.AddWithValue("@StageID",stageID);
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.Remove", ex);
                throw new DbCslaException("Stage.Remove", ex);
            }
        }

		/// <summary>
		/// Runs ExistsCommand through the DataPortal and returns its flag; no permission check is
		/// made.
		/// </summary>
		public static bool Exists(int stageID)
		{
            try
            {
                ExistsCommand cmd = DataPortal.Execute<ExistsCommand>(new ExistsCommand(stageID));
                return cmd.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Stage.Exists", ex);
            }
		}

        /// <summary>
        /// CommandBase object. The DataPortal runs DataPortal_Execute and the result travels back
        /// in _exists.
        /// </summary>
        [Serializable]
        private class ExistsCommand : CommandBase
        {
            private int _StageID;

            private bool _exists;
            public bool Exists { get { return _exists; } }
            public ExistsCommand(int stageID)
            {
                _StageID = stageID;
            }

            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Stage.DataPortal_Execute",GetHashCode());
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsStage";
                            cm.Parameters.AddWithValue("@StageID",_StageID);
                            // existsStage must return an int scalar; any count above zero means
                            // the stage exists.
                            int count = (int)cm.ExecuteScalar();
                            _exists = count > 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("Stage.DataPortal_Execute", ex);
                    throw new DbCslaException("Stage.DataPortal_Execute",ex);
                }
            }
        }

        #endregion //_ Remove/Exists Methods
        #endregion //_ Factory Methods _____________________________________

    }// End of Class
}// End of Namespace
