/*
 * Defines ROImage, a CSLA editable root that stores one image row: its parent RODb, file name, raw
 * content bytes, a config string, a timestamp and a user ID, together with the child
 * ROImageFigures collection. Factory methods go through the CSLA DataPortal to the
 * DataPortal_Create, DataPortal_Fetch, DataPortal_Insert, DataPortal_Update and DataPortal_Delete
 * handlers, which call stored procedures over a SqlConnection. Insert and update share that
 * connection with their helpers through ApplicationContext.LocalContext["cn"]. Every constructed
 * instance is put in a static pending list, and lookups move that list into two dictionaries, one
 * keyed by ImageID and one by RODbID, FileName and DTS. Save records which objects are dirty
 * before saving, re-caches the returned object, and then refreshes the matching ROImageInfo,
 * RODbInfo and FigureInfo data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Core;
using Csla.Data;
using Csla.Security;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Csla.Validation;
using log4net;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ROImage (editable root object).<br/>
	/// This is a generated <see cref="ROImage"/> business object.
	/// This class is a root object.
	/// This class has no child classes.
	/// </summary>
	/// <remarks>
	/// This class contains one-to-many collection of <see cref="ROImageFigures"/> objects.
	/// </remarks>
	[Serializable()]
    [System.ComponentModel.TypeConverter(typeof(ROImageConverter))]
    public partial class ROImage : BusinessBase<ROImage>, IDisposable, IVEHasBrokenRules
    {
        #region Refresh
        /// <summary>
        /// Objects captured by BuildRefreshList just before a save, so that ProcessRefreshList
        /// knows which Info objects to refresh afterwards.
        /// </summary>
        List<ROImage> _RefreshROImages = new List<ROImage>();
        List<ROImageFigure> _RefreshROImageFigures = new List<ROImageFigure>();
        /// <summary>
        /// Adds this image when it has unsaved changes, and adds each dirty figure when the loaded
        /// figure collection reports itself dirty. An unloaded collection (null) contributes
        /// nothing.
        /// </summary>
        private void AddToRefreshList(List<ROImage> refreshROImages, List<ROImageFigure> refreshROImageFigures)
        {
            // IsDirty here is the overridden property, so an image whose only changes are in its
            // figures or its RODb is still listed.
            if (IsDirty) refreshROImages.Add(this);
            if (_ROImageFigures != null && _ROImageFigures.IsDirty) foreach (ROImageFigure figure in _ROImageFigures) if (figure.IsDirty) refreshROImageFigures.Add(figure);
        }

        /// <summary>
        /// Replaces both lists with new empty ones, so a later build never sees entries left over
        /// from an earlier save.
        /// </summary>
        private void ClearRefreshList()
        {
            _RefreshROImages = new List<ROImage>();
            _RefreshROImageFigures = new List<ROImageFigure>();
        }

        /// <summary>
        /// Must run before base.Save, because the save marks the objects old and they would no
        /// longer report themselves dirty.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshROImages, _RefreshROImageFigures);
        }

        /// <summary>
        /// Runs after a successful save. It pushes each saved image, its RODb when one is attached,
        /// and each saved figure to the matching Info type's Refresh, and then empties the lists.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (ROImage rOImage in _RefreshROImages)
            {
                // The RODb refresh is skipped when _MyRODb was never loaded, because only a linked
                // object can have changed.
                ROImageInfo.Refresh(rOImage);
                if (rOImage._MyRODb != null) RODbInfo.Refresh(rOImage._MyRODb);
            }
            foreach (ROImageFigure rOImageFigure in _RefreshROImageFigures)
            {
                FigureInfo.Refresh(rOImageFigure);
            }
            // Clearing here drops the references, so saved objects are not held beyond the save.
            ClearRefreshList();
        }
        #endregion


        #region static Cache
        /// <summary>
        /// Puts an instance in the pending list only. It does not reach the keyed dictionaries
        /// until ConvertListToDictionary runs at the next cached lookup.
        /// </summary>
        protected static void AddToCache(ROImage rOImage)
        {
            if (!_CacheList.Contains(rOImage)) _CacheList.Add(rOImage);
        }
        /// <summary>
        /// Loops while the instance is present, so a duplicate entry is removed as well.
        /// </summary>
        protected static void RemoveFromCache(ROImage rOImage)
        {
            while (_CacheList.Contains(rOImage)) _CacheList.Remove(rOImage);
        }
        /// <summary>
        /// Drains the pending list from the front. Each image is appended under its ImageID key and
        /// under its "RODbID_FileName_DTS" key, for example "7_pump.bmp_" followed by the DTS text.
        /// Both key lists are created when the ImageID key is first seen.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                ROImage rOImage = _CacheList[0];
                string key = rOImage.ImageID.ToString();
                // Both dictionaries hold lists, so instances that share a key pile up, and lookups
                // return the first one.
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<ROImage>();
                    _CacheByRODbID_FileName_DTS[rOImage.RODbID.ToString() + "_" + rOImage.FileName.ToString() + "_" + rOImage.DTS.ToString()] = new List<ROImage>();
                }
                _CacheByPrimaryKey[key].Add(rOImage);
                _CacheByRODbID_FileName_DTS[rOImage.RODbID.ToString() + "_" + rOImage.FileName.ToString() + "_" + rOImage.DTS.ToString()].Add(rOImage);
                // The item is removed only after it has been indexed, so the loop ends once the
                // list is empty.
                _CacheList.RemoveAt(0);
            }
        }
        /// <summary>
        /// Indexes any pending instances first so that newly built objects can be found. The first
        /// instance stored for the ID wins, and null means a miss.
        /// </summary>
        protected static ROImage GetCachedByPrimaryKey(int imageID)
        {
            ConvertListToDictionary();
            string key = imageID.ToString();
            // The string key is ImageID.ToString(), so 42 is looked up as "42".
            if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
            return null;
        }
        /// <summary>
        /// Builds the same composite key that ConvertListToDictionary writes, so the DTS must match
        /// to the same text produced by DateTime.ToString.
        /// </summary>
        protected static ROImage GetCachedByRODbID_FileName_DTS(int rODbID, string fileName, DateTime dts)
        {
            ConvertListToDictionary();
            // A null fileName cannot build this key, so callers must pass a string.
            string key = rODbID.ToString() + "_" + fileName.ToString() + "_" + dts.ToString();
            if (_CacheByRODbID_FileName_DTS.ContainsKey(key)) return _CacheByRODbID_FileName_DTS[key][0];
            return null;
        }

        #endregion
        #region Objects Memory Managment

        /// <summary>
        /// One log4net logger shared by every ROImage. Each debug and error call checks the level
        /// flag before formatting.
        /// </summary>
        private static readonly log4net.ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // cache for ROImage List and Dictionaries
        static List<ROImage> _CacheList = new List<ROImage>();
        /// <summary>
        /// Maps ImageID text to every live instance loaded or saved under that ID.
        /// </summary>
        static Dictionary<string, List<ROImage>> _CacheByPrimaryKey = new Dictionary<string, List<ROImage>>();
        /// <summary>
        /// Maps "RODbID_FileName_DTS" text to instances, matching the alternate fetch criteria.
        /// </summary>
        static Dictionary<string, List<ROImage>> _CacheByRODbID_FileName_DTS = new Dictionary<string, List<ROImage>>();

        /// <summary>
        /// Holds the last data-access exception message, "No Record Found" after an empty fetch, or
        /// the validation summary built by MakeROImage. Get and GetByRODbID_FileName_DTS test it
        /// against "No Record Found".
        /// </summary>
        string _ErrorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        #region Smart Guid Implementation
        /// <summary>
        /// Class-wide counter. The ROImageUnique getter pre-increments it, so the first instance
        /// gets 1, the next gets 2, and so on.
        /// </summary>
        static int _ROImageUnique = 0;

        protected static int ROImageUnique
        {
            get { return ++_ROImageUnique; }
        }
        /// <summary>
        /// Assigned once per instance from ROImageUnique. GetIdValue returns it, so each instance
        /// has its own identity value even when two hold the same ImageID.
        /// </summary>
        int _MyROImageUnique = ROImageUnique;        //for debugging / tracking Managment

        public int MyROImageUnique
        {
            get
            {
                return _MyROImageUnique;
            }
        }

        #endregion

        #region Disposed Managment
        /// <summary>
        /// The finalizer is called when it's time to cleanup the object.
        /// </summary>
        ~ROImage()
        {
            // keep track of finalized objects
            _CountFinalized++;
        }

        bool _Disposed = false;
        /// <summary>
        /// Counting happens in the field initializer, so every constructor path, including the
        /// SafeDataReader one, bumps _CountCreated.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        static int _CountCreated = 0;

        public static int CountCreated { get { return _CountCreated; } }

        static int _CountDisposed = 0;

        /// <summary>
        /// Live-object estimate. For example, 5 created and 2 disposed gives 3.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

        static int _CountFinalized = 0;

        /// <summary>
        /// Counts instances whose finalizer has not yet run. The number drops as the garbage
        /// collector finalizes them.
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Returns early when called again, so the disposed counter and the cache removal happen
        /// once per instance.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
            RemoveFromDictionaries();
        }

        /// <summary>
        /// Takes this instance out of the pending list and out of both dictionaries, and deletes a
        /// key whose list becomes empty. The composite key is found by scanning, because the
        /// current field values may no longer match the key the instance was stored under.
        /// </summary>
        private void RemoveFromDictionaries()
        {
            RemoveFromCache(this);
            List<ROImage> dummyArray;
            // Uses the current ImageID, so this branch finds the instance only if its ID is the
            // same as when it was indexed.
            if (_CacheByPrimaryKey.ContainsKey(ImageID.ToString()))
            {
                dummyArray = _CacheByPrimaryKey[ImageID.ToString()];
                while (dummyArray.Contains(this)) dummyArray.Remove(this);
                if (dummyArray.Count == 0) _CacheByPrimaryKey.Remove(ImageID.ToString());
            }
            string foundKey = null;
            // Scans every key, and the last key holding this instance is the one that gets
            // cleaned.
            foreach (string key in _CacheByRODbID_FileName_DTS.Keys) if (_CacheByRODbID_FileName_DTS[key].Contains(this)) foundKey = key;
            if (foundKey != null)
            {
                dummyArray = _CacheByRODbID_FileName_DTS[foundKey];
                dummyArray.Remove(this);
                if (dummyArray.Count == 0) _CacheByRODbID_FileName_DTS.Remove(foundKey);
            }
        }
        #endregion
        #endregion
        #region NextID Managment
        /// <summary>
        /// Temporary IDs for objects not yet inserted count down from -1 (-1, -2, …), so each new
        /// object in the process gets a different key. SQLInsert replaces it with the database
        /// value.
        /// </summary>
        private static int _nextImageID = -1;

        /// <summary>
        /// Post-decrement: the getter returns the current value and then lowers the stored one.
        /// </summary>
        public static int NextImageID { get { return _nextImageID--; } }
        #endregion
        #region Variables for Accumulating (aggregating) Child and Value Object Validation BrokenRules

        /// <summary>
        /// Re-entry guard for HasBrokenRules. It is NonSerialized so it never travels with the
        /// object through the data portal.
        /// </summary>
        [NonSerialized]
        bool _CheckingBrokenRules = false;

        /// <summary>
        /// Number of figures known for this image, read from the FigureCount column. -1 means
        /// "reload", as set by Reset_ROImageFigures. The ROImageFigures getter and CanDelete both
        /// depend on it.
        /// </summary>
        int _ROImageFigureCount = 0;

        #endregion
        #region Business Properties and Methods

        //declare members
        private int _ImageID;
        [System.ComponentModel.DataObjectField(true, true)]
        public int ImageID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ImageID", true);
                return _ImageID;
            }
        }

        private int _RODbID = new int();

        public int RODbID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RODbID", true);
                // Prefers the linked RODb object's ID when one is attached, so the value follows
                // that object after it is inserted and receives its real ID.
                if (_MyRODb != null) _RODbID = _MyRODb.RODbID;
                return _RODbID;
            }
        }

        RODb _MyRODb = null;

        public RODb MyRODb
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyRODb", true);
                // Lazy load: the RODb is fetched by ID the first time it is asked for, and only
                // when an ID is known. With ID 0 and no object, null is returned.
                if (_MyRODb == null && _RODbID != 0) _MyRODb = RODb.Get(_RODbID);
                return _MyRODb;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("MyRODb", true);
                if (_MyRODb != value)
                {
                    _MyRODb = value;
                    // Keeps the stored ID in step with the object, so MyRODbRequired and the
                    // update path both see the new parent.
                    _RODbID = value.RODbID;
                    PropertyHasChanged();
                }
            }
        }

        //declare members
        private string _FileName = string.Empty;
        public string FileName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FileName", true);
                return _FileName;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("FileName", true);
                // Null is stored as an empty string, so the StringRequired and length rules always
                // get a string.
                if (value == null) value = string.Empty;
                if (_FileName != value)
                {
                    _FileName = value;
                    PropertyHasChanged();
                }
            }
        }

        private byte[] _Content = null;
        public byte[] Content
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Content", true);
                return _Content;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Content", true);
                // Compares array references, not contents, so assigning a different array with the
                // same bytes still marks the object changed.
                if (_Content != value)
                {
                    _Content = value;
                    PropertyHasChanged();
                }
            }
        }

        //declare members
        private string _Config = string.Empty;
        public string Config
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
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

        //declare members
        private DateTime _DTS = new DateTime();
        public DateTime DTS
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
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

        //declare members
        private string _UserID = string.Empty;
        public string UserID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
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


        public int ROImageFigureCount
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ROImageFigureCount", true);
                return _ROImageFigureCount;
            }
        }

        ROImageFigures _ROImageFigures = null;
        //Type coverter is used to show/store the name in the property grid.
        [TypeConverter(typeof(ROImageFiguresConverter))]
        public ROImageFigures ROImageFigures
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ROImageFigures", true);
                // && binds tighter than ||: the collection reloads when the count is -1 (after a
                // reset), or when figures exist but were not loaded yet.
                if (_ROImageFigureCount < 0 || _ROImageFigureCount > 0 && _ROImageFigures == null) _ROImageFigures = ROImageFigures.GetByImageID(ImageID);
                // After a reset the count is replaced with the real size. For example, -1 becomes
                // 3 when the reload returns three figures.
                if (_ROImageFigureCount < 0) _ROImageFigureCount = _ROImageFigures == null ? 0 : _ROImageFigures.Count;
                // When no figures exist (count 0), an empty collection is created so callers never
                // get null.
                if (_ROImageFigures == null) _ROImageFigures = ROImageFigures.New();
                return _ROImageFigures;
            }
        }

        /// <summary>
        /// Marks the figure list stale. The next ROImageFigures read refetches it from the database
        /// and recounts, and until then CanDelete reports false.
        /// </summary>
        public void Reset_ROImageFigures()
        {
            _ROImageFigureCount = -1;
        }

        public override bool IsDirty
        {
            get
            {
                // A quick check on this object's own fields first. The graph walk runs only when
                // those are clean.
                if (base.IsDirty) return true;
                else return IsDirtyList(new List<object>());
            }
        }

        public bool IsDirtyList(List<object> list)
        {
            // A visited list stops the walk from looping between objects that refer to each other.
            // A node already seen reports only its own state.
            if (base.IsDirty || list.Contains(this)) return base.IsDirty;
            list.Add(this);
            return base.IsDirty
                 || (_ROImageFigures != null && _ROImageFigures.IsDirtyList(list))
                 || (_MyRODb != null && _MyRODb.IsDirtyList(list))
                ;
        }

        public override bool IsValid
        {
            get
            {
                return IsValidList(new List<object>());
            }
        }
        /// <summary>
        /// Walks the same graph as IsDirtyList. A new object that has not been edited counts as
        /// valid, so an untouched child does not block its parent, while an edited one has its
        /// rules honoured.
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            if (list.Contains(this))
                return (IsNew && !IsDirty) /*Do not check rules when created, this is because a parent is new*/
                   || base.IsValid;
            list.Add(this);
            return ((IsNew && !IsDirty) /*Do not check rules when created, this is because a parent is new*/
                   || base.IsValid)
                 && (_ROImageFigures == null || _ROImageFigures.IsValidList(list))
                 && (_MyRODb == null || _MyRODb.IsValidList(list))
                ;
        }

        /// <summary>
        /// CSLA uses this value for instance identity, so the per-instance counter is returned
        /// rather than ImageID.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyROImageUnique;
        }

        /// <summary>
        /// Returns the first object in the graph that has broken rules: this object, then the
        /// figures, then the RODb. It returns null when there are none.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // Returning null while a check is already running keeps a cycle back to this
                // object from recursing forever.
                if (_CheckingBrokenRules)
                    return null;

                // The object's own rules count only once it has been edited or loaded from the
                // database, which matches the IsNew-and-not-dirty exemption in IsValidList.
                if (((IsDirty || !IsNew) && this.BrokenRulesCollection.Count > 0))
                    return this;

                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules BRChildOrValueProperty = null;
                    // The assignment inside the condition keeps the child's answer, so it can be
                    // returned directly.
                    if (_ROImageFigures != null && (BRChildOrValueProperty = _ROImageFigures.HasBrokenRules) != null) return BRChildOrValueProperty;
                    if (_MyRODb != null && (BRChildOrValueProperty = _MyRODb.HasBrokenRules) != null) return BRChildOrValueProperty;
                    return BRChildOrValueProperty;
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
                // Resolves which object owns the broken rules, then returns that object's
                // collection. It returns null when nothing is broken.
                IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
                if (this.Equals(hasBrokenRules))
                    return this.BrokenRulesCollection;
                else
                {
                    if (hasBrokenRules != null) return hasBrokenRules.BrokenRules;
                    return null;
                }
            }
        }

        /// <summary>
        /// The foreign-key rule passes when either a nonzero RODbID or an attached RODb object is
        /// present. It reads the fields directly so that no lazy load runs.
        /// </summary>
        private static bool MyRODbRequired(ROImage target, RuleArgs e)
        {
            if (target._RODbID == 0 && target._MyRODb == null)
            {
                e.Description = "Required";
                return false;
            }
            else return true;
        }

        #endregion
        #region Authorization Rules

        /// <summary>
        /// Add validation rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            //Standard for Foreign Keys
            ValidationRules.AddRule<ROImage>(MyRODbRequired, "MyRODb");

            // FileName must be non-empty and at most 255 characters. UserID must be non-empty and
            // at most 100 characters.
            ValidationRules.AddRule(CommonRules.StringRequired, "FileName");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FileName", 255));
            // Config carries only a length limit, so an empty Config is allowed.
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
            // The extension hooks run after the standard rules, so any rules they add sit
            // alongside them.
            _ROImageExtension.AddValidationRules(ValidationRules);
        }

        /// <summary>
        /// Per-instance rules come only from the extension, whose hook is empty here.
        /// </summary>
        protected override void AddInstanceBusinessRules()
        {
            _ROImageExtension.AddInstanceValidationRules(ValidationRules);
        }

        /// <summary>
        /// Add authorization rules.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
            _ROImageExtension.AddAuthorizationRules(AuthorizationRules);
        }

        protected override void AddInstanceAuthorizationRules()
        {
            _ROImageExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

        /// <summary>
        /// Determines whether the current user can create a new ROImage
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the current user is allowed to add this object; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanAddObject()
        {
            // Each Can…Object check returns true unconditionally, so as written the static
            // authorization guards in New, Get, Delete and Save never throw.
            return true;

        }

        /// <summary>
        /// Determines whether the current user can retrieve the requested ROImage.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the current user is allowed to get this object; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Determines whether the current user can delete the requested ROImage.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the current user is allowed to delete this object; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// Determines whether this instance can be deleted.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance has no associated figures; otherwise, <c>false</c>.
        /// </returns>
        public bool CanDelete
        {
            get
            {
                // Only the cached figure count is considered. For example, 0 allows deletion, 2
                // does not, and -1 after Reset_ROImageFigures also does not.
                int childCount = 0;
                childCount += _ROImageFigureCount;
                return childCount == 0;
            }
        }

        /// <summary>
        /// Determines whether the current user can edit the requested ROImage.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the current user is allowed to edit this object; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanEditObject()
        {
            return true;
        }

        #endregion

        #region Usefull Properties

        /// <summary>
        /// Exposes CSLA's EditLevel, the depth of nested BeginEdit calls on this object.
        /// </summary>
        public int CurrentEditLevel
        {
            get { return EditLevel; }
        }
        #endregion
        #region Extensions Declaration
        /// <summary>
        /// A field initializer, which C# runs before the base constructor, so the object is ready
        /// whenever the rule hooks are called.
        /// </summary>
        private ROImageExtension _ROImageExtension = new ROImageExtension();
        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new ROImage that is empty.
        /// </summary>
        protected ROImage()
        {
            // Prevent direct creation

            AddToCache(this);
        }

        /// <summary>
        /// DataPortal.Create runs DataPortal_Create, which gives the new object a negative
        /// temporary ID and default DTS and UserID. Any failure comes back wrapped in
        /// DbCslaException.
        /// </summary>
        public static ROImage New()
        {
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a ROImage");
            try
            {
                return DataPortal.Create<ROImage>();
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ROImage.New", ex);
            }
        }

        /// <summary>
        /// Builds an unsaved image through the property setters, so each one fires
        /// PropertyHasChanged and re-runs its rules. DTS and UserID keep the defaults set at
        /// creation.
        /// </summary>
        public static ROImage New(RODb myRODb, string fileName, byte[] content)
        {
            ROImage aROImage = ROImage.New();
            aROImage.MyRODb = myRODb;
            aROImage.FileName = fileName;
            aROImage.Content = content;

            return aROImage;
        }

        public static ROImage New(RODb myRODb, string fileName, byte[] content, string config, DateTime dts, string userID)
        {
            ROImage aROImage = ROImage.New();
            aROImage.MyRODb = myRODb;
            aROImage.FileName = fileName;
            aROImage.Content = content;
            aROImage.Config = config;
            aROImage.DTS = dts;
            aROImage.UserID = userID;

            return aROImage;
        }

        /// <summary>
        /// Creates and saves in one call. When validation fails, nothing is saved: the unsaved
        /// object is returned with ErrorMessage listing the broken rule names, so callers must
        /// check it.
        /// </summary>
        public static ROImage MakeROImage(RODb myRODb, string fileName, byte[] content, string config, DateTime dts, string userID)
        {
            ROImage aROImage = ROImage.New(myRODb, fileName, content, config, dts, userID);
            // IsSavable requires the object to be dirty and valid, so the save runs only when
            // every rule passes.
            if (aROImage.IsSavable)
                aROImage = aROImage.Save();
            else
            {
                // Each broken rule adds a line of the form "\r\n\tFailure: " followed by the rule
                // name after the "Failed Validation:" header.
                Csla.Validation.BrokenRulesCollection brc = aROImage.ValidationRules.GetBrokenRules();
                aROImage._ErrorMessage = "Failed Validation:";
                foreach (Csla.Validation.BrokenRule br in brc)
                {
                    aROImage._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }

            return aROImage;
        }
        /// <summary>
        /// Same as the three-argument overload plus Config. DTS and UserID keep their creation
        /// defaults.
        /// </summary>
        public static ROImage New(RODb myRODb, string fileName, byte[] content, string config)
        {
            ROImage aROImage = ROImage.New();
            aROImage.MyRODb = myRODb;
            aROImage.FileName = fileName;
            aROImage.Content = content;
            aROImage.Config = config;

            return aROImage;
        }

        /// <summary>
        /// Four-argument form of the create-and-save helper, with the same validation-failure
        /// handling.
        /// </summary>
        public static ROImage MakeROImage(RODb myRODb, string fileName, byte[] content, string config)
        {
            ROImage aROImage = ROImage.New(myRODb, fileName, content, config);
            if (aROImage.IsSavable)
                aROImage = aROImage.Save();
            else
            {
                Csla.Validation.BrokenRulesCollection brc = aROImage.ValidationRules.GetBrokenRules();
                aROImage._ErrorMessage = "Failed Validation:";
                foreach (Csla.Validation.BrokenRule br in brc)
                {
                    aROImage._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }

            return aROImage;
        }

        /// <summary>
        /// Factory method. Loads a <see cref="ROImage"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="imageID">The ImageID parameter passed to the DataPortal.</param>
        /// <returns>A reference to the fetched <see cref="ROImage"/> object.</returns>
        public static ROImage Get(int imageID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a ROImage");
            try
            {
                // A cached instance is returned without contacting the database, so its fields
                // reflect the last load or save done in this process.
                ROImage rOImage = GetCachedByPrimaryKey(imageID);
                if (rOImage == null)
                {
                    rOImage = DataPortal.Fetch<ROImage>(new PKCriteria(imageID));
                    AddToCache(rOImage);
                }
                // DataPortal_Fetch records "No Record Found" instead of throwing on an empty
                // result. That placeholder is disposed, which takes it out of the caches, and null
                // is returned.
                if (rOImage.ErrorMessage == "No Record Found")
                {
                    rOImage.Dispose();
                    rOImage = null;
                }
                return rOImage;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ROImage.Get", ex);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="ROImage"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="rODbID">The RODbID parameter passed to the DataPortal.</param>
        /// <param name="fileName">The FileName parameter passed to the DataPortal.</param>
        /// <param name="dts">The DTS parameter passed to the DataPortal.</param>
        /// <returns>A reference to the fetched <see cref="ROImage"/> object.</returns>
        public static ROImage GetByRODbID_FileName_DTS(int rODbID, string fileName, DateTime dts)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a ROImage");
            try
            {
                // Cache hits need the same RODbID, FileName and DTS text that the stored instance
                // produced.
                ROImage rOImage = GetCachedByRODbID_FileName_DTS(rODbID, fileName, dts);
                if (rOImage == null)
                {
                    rOImage = DataPortal.Fetch<ROImage>(new RODbID_FileName_DTSCriteria(rODbID, fileName, dts));
                    AddToCache(rOImage);
                }
                if (rOImage.ErrorMessage == "No Record Found")
                {
                    rOImage.Dispose();
                    rOImage = null;
                }
                return rOImage;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ROImage.GetByRODbID_FileName_DTS", ex);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="ROImage"/> object, based on given parameters.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="ROImage"/> object.</returns>
        public static ROImage Get(SafeDataReader dr)
        {
            // Advances the reader one row and builds an image from it. When no rows remain it
            // returns null.
            if (dr.Read())
                return new ROImage(dr);
            else
                return null;
        }
        /// <summary>
        /// Factory method. Loads a <see cref="ROImage"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        internal ROImage(SafeDataReader dr)
        {
            // ReadData calls MarkOld, so an object built this way starts out neither new nor
            // dirty.
            ReadData(dr);

        }

        /// <summary>
        /// Factory method. Deletes a <see cref="ROImage"/> object, based on given parameters.
        /// </summary>
        /// <param name="imageID">The ImageID of the ROImage to delete.</param>
        public static void Delete(int imageID)
        {
            // Deletes by ID through DataPortal_Delete without loading the object, and any cached
            // instance stays where it is.
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a ROImage");
            try
            {
                DataPortal.Delete(new PKCriteria(imageID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ROImage.Delete", ex);
            }
        }

        #endregion

        #region Saveable Overrides

        /// <summary>
        /// After the authorization checks, it records the dirty objects, saves, moves the cache
        /// entry from this instance to the returned one, and refreshes Info objects. Any failure is
        /// wrapped in DbCslaException.
        /// </summary>
        public override ROImage Save()
        {
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a ROImage");
            if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a ROImage");
            if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a ROImage");
            try
            {
                BuildRefreshList();
                // CSLA's Save may return a different instance from this one, and callers must keep
                // using the returned object.
                ROImage aROImage = base.Save();
                // Removes the pre-save instance from the caches, found under its current ImageID.
                RemoveFromDictionaries();
                // The returned instance goes into the pending list, so it is indexed under its
                // saved ID at the next lookup.
                AddToCache(aROImage);
                // Runs only after base.Save succeeded. If the save throws, the refresh list is
                // left as built.
                ProcessRefreshList();
                return aROImage;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }

        #endregion
        #region Criteria

         #region PKCriteria
        /// <summary>
        /// Criteria carrying the ImageID. DataPortal overload resolution sends it to
        /// DataPortal_Fetch(PKCriteria) or DataPortal_Delete.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _ImageID;
            public int ImageID
            {
                get
                {
                    return _ImageID;
                }
            }

            public PKCriteria(int imageID)
            {
                _ImageID = imageID;
            }
        }
        #endregion
        #region RODbID_FileName_DTSCriteria
        /// <summary>
        /// Criteria for the alternate lookup. Its type selects the DataPortal_Fetch overload that
        /// calls getROImageByRODbID_FileName_DTS.
        /// </summary>
        [Serializable()]
        private class RODbID_FileName_DTSCriteria
        {
            private int _RODbID;
            private string _FileName;
            private DateTime _DTS;
            public int RODbID
            {
                get
                {
                    return _RODbID;
                }
            }
            public string FileName
            {
                get
                {
                    return _FileName;
                }
            }
            public DateTime DTS
            {
                get
                {
                    return _DTS;
                }
            }

            public RODbID_FileName_DTSCriteria(int rODbID, string fileName, DateTime dts)
            {
                _RODbID = rODbID;
                _FileName = fileName;
                _DTS = dts;
            }
        }
        #endregion
        #region ExistsCommand
        /// <summary>
        /// CommandBase that runs existsROImage through the data portal and keeps the result in
        /// Exists.
        /// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {
            private int _ImageID;
            private bool _exists;

            public bool Exists
            {
                get { return _exists; }
            }

            public ExistsCommand(int imageID)
            {
                _ImageID = imageID;
            }

            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Execute", GetHashCode());
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsROImage";

                            cm.Parameters.AddWithValue("@ImageID", _ImageID).Direction = ParameterDirection.Input;

                            // The stored procedure's scalar is unboxed as int, and any count above
                            // zero means the row exists.
                            int count = (int)cm.ExecuteScalar();

                            _exists = (count > 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Execute", ex);
                    throw new DbCslaException("ROImage.DataPortal_Execute", ex);
                }
            }
        }
        #endregion
        #endregion
        #region Data Access - Create

        /// <summary>
        /// Initializes a new <see cref="ROImage"/> object with default values.
        /// </summary>
        [RunLocal()]
        private void DataPortal_Create()
        {
            // The object gets a temporary negative ID until it is inserted. DTS and UserID come
            // from the extension defaults, the current local time and the configured user.
            _ImageID = NextImageID;
            _DTS = _ROImageExtension.DefaultDTS;
            _UserID = _ROImageExtension.DefaultUserID;
            // Runs every rule at creation, so a fresh object already has broken rules for its
            // required fields. IsValidList still treats it as valid until it is edited.
            ValidationRules.CheckRules();
        }

        #endregion
        #region Data Access - Fetch

        /// <summary>
        /// Load properties from SafeDataReader.
        /// </summary>
        /// <param name="dr">The open SafeDataReader.</param>
        private void ReadData(SafeDataReader dr)
        {
            // Column names must match the result set returned by getROImage and
            // getROImageByRODbID_FileName_DTS.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.ReadData", GetHashCode());
            try
            {
                _ImageID = dr.GetInt32("ImageID");
                _RODbID = dr.GetInt32("RODbID");
                _FileName = dr.GetString("FileName");
                // Content is taken as the raw column value and cast to a byte array.
                _Content = (byte[])dr.GetValue("Content");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Copies 8 bytes of the row version into the existing _LastChanged buffer.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                // The figure count arrives with the row, so CanDelete and the lazy ROImageFigures
                // getter work without loading the figures.
                _ROImageFigureCount = dr.GetInt32("FigureCount");

                // Marks the object as loaded, neither new nor dirty, so a later save takes the
                // update path rather than the insert path.
                MarkOld();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.ReadData", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.ReadData", ex);
            }
        }

        /// <summary>
        /// Loads a <see cref="ROImage"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The Criteria.</param>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // The open connection is published under "cn" in LocalContext, which is where
                    // SQLInsert, SQLUpdate and Update look for it.
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getROImage";

                        cm.Parameters.AddWithValue("@ImageID", criteria.ImageID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // An empty result is not an error here. The placeholder message lets
                            // Get dispose the empty object and return null.
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);

                            // The getROImage procedure returns a second result set holding this
                            // image's figures, which is read into the child collection right away.
                            dr.NextResult();
                            _ROImageFigures = ROImageFigures.Get(dr);
                        }
                    }
                    // "cn" is removed only when running on the client, and the using block then
                    // closes the connection.
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.DataPortal_Fetch", ex);
            }
        }

        /// <summary>
        /// Loads a <see cref="ROImage"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">The Criteria.</param>
        private void DataPortal_Fetch(RODbID_FileName_DTSCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getROImageByRODbID_FileName_DTS";

                        cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
                        cm.Parameters.AddWithValue("@FileName", criteria.FileName);
                        // The @DTS parameter is sent only when the year fits SQL Server's datetime
                        // range, 1753 to 9999. Otherwise it is left out of the call.
                        if (criteria.DTS.Year >= 1753 && criteria.DTS.Year <= 9999)
                            cm.Parameters.AddWithValue("@DTS", criteria.DTS);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            // This path does not read figures. _ROImageFigures stays null and the
                            // getter loads them later when FigureCount is above zero.
                            ReadData(dr);
                        }
                    }
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.DataPortal_Fetch", ex);
            }
        }

        #endregion
        #region Data Access - Insert

        /// <summary>
        /// Insert a new <see cref="ROImage"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            // Opens a connection, publishes it as "cn", and lets SQLInsert do the work inside the
            // transaction scope declared on this method.
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLInsert();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Insert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.DataPortal_Insert", ex);
            }
            finally
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Insert", GetHashCode());
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // Uses the overridden IsDirty, so a clean object with no pending child changes skips
            // the insert entirely.
            if (!IsDirty) return;
            try
            {
                // The parent RODb is saved first, so the RODbID read below is the parent's stored
                // ID rather than a temporary one.
                if (_MyRODb != null) _MyRODb.Update();

                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addROImage";

                    cm.Parameters.AddWithValue("@RODbID", RODbID).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@FileName", _FileName).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Content", _Content).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Config", _Config).Direction = ParameterDirection.Input;
                    // DTS is skipped when its year is outside SQL Server's datetime range, for
                    // example the default 0001-01-01.
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@UserID", _UserID).Direction = ParameterDirection.Input;
                    // Output parameters return the identity assigned by the database and the new
                    // row version.
                    SqlParameter parameterImageID = new SqlParameter("@newImageID", SqlDbType.Int);
                    parameterImageID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(parameterImageID);

                    SqlParameter parameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    parameterLastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(parameterLastChanged);

                    cm.ExecuteNonQuery();
                    // Replaces the negative temporary ID, for example -3, with the database ID.
                    _ImageID = (int)cm.Parameters["@newImageID"].Value;
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                // Must come before the children are saved, so the figures see a parent that is no
                // longer new.
                MarkOld();

                // The figures are saved with this image as their parent, after the real ImageID is
                // known.
                if (_ROImageFigures != null) _ROImageFigures.Update(this);
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.SQLInsert", GetHashCode());
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.SQLInsert", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.SQLInsert", ex);
            }
        }

        //*For behind the scenes - use static methods here.*//
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int imageID, RODb myRODb, string fileName, byte[] content, string config, DateTime dts, string userID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.Add", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addROImage";

                    cm.Parameters.AddWithValue("@RODbID", myRODb.RODbID).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@FileName", fileName).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Content", content).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Config", config).Direction = ParameterDirection.Input;
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@UserID", userID).Direction = ParameterDirection.Input;
                    SqlParameter parameterImageID = new SqlParameter("@newImageID", SqlDbType.Int);
                    parameterImageID.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(parameterImageID);

                    SqlParameter parameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    parameterLastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(parameterLastChanged);

                    cm.ExecuteNonQuery();
                    // The ref parameter receives the identity, so Update() can pass its own
                    // _ImageID field and have it overwritten.
                    imageID = (int)cm.Parameters["@newImageID"].Value;
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.Add", ex);
                throw new DbCslaException("ROImage.Add", ex);
            }
        }

        #endregion
        #region Data Access - Update

        /// <summary>
        /// Update a <see cref="ROImage"/> object in the database.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // Nothing is sent when neither this object nor any object reachable from it has
            // changes.
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Update", GetHashCode());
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
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Update", ex);
                _ErrorMessage = ex.Message;
                // Every failure, a conflict too, is kept in ErrorMessage and then rethrown, so the
                // save does not return normally.
                throw ex;
            }
        }

        /// <summary>
        /// Saves the RODb, then updates this row only when its own fields changed, then saves the
        /// figures. It expects "cn" to be set already.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            if (!IsDirty) return;

            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.SQLUpdate", GetHashCode());
            try
            {
                if (_MyRODb != null) _MyRODb.Update();

                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // if we're not dirty then don't update the database
                if (base.IsDirty)
                {
                    // base.IsDirty looks only at this object's fields, so a change that exists
                    // only in the figures skips updateROImage but still reaches
                    // _ROImageFigures.Update below.
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateROImage";
                        cm.Parameters.AddWithValue("@ImageID", _ImageID).Direction = ParameterDirection.Input;
                        cm.Parameters.AddWithValue("@RODbID", RODbID).Direction = ParameterDirection.Input;
                        cm.Parameters.AddWithValue("@FileName", _FileName).Direction = ParameterDirection.Input;
                        cm.Parameters.AddWithValue("@Content", _Content).Direction = ParameterDirection.Input;
                        cm.Parameters.AddWithValue("@Config", _Config).Direction = ParameterDirection.Input;
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS).Direction = ParameterDirection.Input;
                        cm.Parameters.AddWithValue("@UserID", _UserID).Direction = ParameterDirection.Input;
                        // The row version read at load or at the last save is sent as
                        // @LastChanged.
                        cm.Parameters.AddWithValue("@LastChanged", _LastChanged).Direction = ParameterDirection.Input;
                        SqlParameter parameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        parameterLastChanged.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(parameterLastChanged);

                        cm.ExecuteNonQuery();
                        // The new row version is stored so that the next update sends the current
                        // value.
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                // Runs even when no SQL was issued, so the object ends up clean after either path.
                MarkOld();

                // Figures are saved after the parent row in both cases.
                if (_ROImageFigures != null) _ROImageFigures.Update(this);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.SQLUpdate", ex);
                _ErrorMessage = ex.Message;
                throw ex;
            }
        }


        /// <summary>
        /// Saves this object on the connection already placed in LocalContext["cn"], without going
        /// through the data portal. New objects are inserted and existing ones updated through the
        /// static helpers.
        /// </summary>
        internal void Update()
        {
            if (!IsDirty) return;

            // Own-field changes decide whether SQL runs for this row. Child changes alone only
            // reach the figures.
            if (base.IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // For an insert, Add overwrites _ImageID through ref and returns the row version,
                // which is stored in _LastChanged.
                if (IsNew)
                    _LastChanged = Add(cn, ref _ImageID, _MyRODb, _FileName, _Content, _Config, _DTS, _UserID);
                else
                    _LastChanged = Update(cn, ref _ImageID, _RODbID, _FileName, _Content, _Config, _DTS, _UserID, ref _LastChanged);
                // Marks the object old after either branch, so the next call takes the update path
                // with the stored row version.
                MarkOld();
            }
            // The figures are saved even when this row needed no SQL.
            if (_ROImageFigures != null) _ROImageFigures.Update(this);
        }

        /// <summary>
        /// Runs updateROImage on the supplied connection and returns the row version the procedure
        /// outputs. The ref imageID and lastChanged arguments are only read here.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int imageID, int rODbID, string fileName, byte[] content, string config, DateTime dts, string userID, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.Update", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateROImage";

                    cm.Parameters.AddWithValue("@ImageID", imageID).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@RODbID", rODbID).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@FileName", fileName).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Content", content).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@Config", config).Direction = ParameterDirection.Input;
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@UserID", userID).Direction = ParameterDirection.Input;
                    cm.Parameters.AddWithValue("@LastChanged", lastChanged).Direction = ParameterDirection.Input;
                    SqlParameter parameterLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    parameterLastChanged.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(parameterLastChanged);

                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.Update", ex);
                throw new DbCslaException("ROImage.Update", ex);
            }
        }
        #endregion
        #region Data Access - Delete
        /// <summary>
        /// Called by CSLA when a deleted object is saved. It reuses the criteria delete with the
        /// current _ImageID.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // For a new object this passes the negative temporary ID to deleteROImage.
            DataPortal_Delete(new PKCriteria(_ImageID));
        }

        /// <summary>
        /// Delete the <see cref="ROImage"/> object from database based on a criteria.
        /// </summary>
        /// <param name="criteria">The delete criteria.</param>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            // Opens its own connection and does not use LocalContext, so the delete runs on a
            // separate connection inside the declared transaction scope.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.DataPortal_Delete", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "deleteROImage";

                        cm.Parameters.AddWithValue("@ImageID", criteria.ImageID).Direction = ParameterDirection.Input;
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ROImage.DataPortal_Delete", ex);
            }
        }

        //*For behind the scenes - use static methods here.*//
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int imageID)
        {
            // Deletes by ID on the caller's connection, with no cache or object state changes.
            // Failures are logged and wrapped in DbCslaException.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImage.Remove", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "deleteROImage";
                    cm.Parameters.AddWithValue("@ImageID", imageID).Direction = ParameterDirection.Input;
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImage.Remove", ex);
                throw new DbCslaException("ROImage.Remove", ex);
            }
        }
        #endregion
        #region Exists

        /// <summary>
        /// Determines if a <see cref="ROImage"/> object exists in the database, based on a given criteria.
        /// </summary>
        /// <param name="imageID">The ImageID parameter passed to the DataPortal.</param>
        public static bool Exists(int imageID)
        {
            // The check runs through the data portal, so it executes wherever the portal is
            // configured to run, and any failure comes back wrapped in DbCslaException.
            try
            {
                // DataPortal.Execute returns the executed command, possibly a new copy, so Exists
                // is read from the result and not from the local instance.
                ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(imageID));
                return result.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ROImage.Exists", ex);
            }
        }

        #endregion
        #region ExtensionMethods

        #region extensionBase

        /// <summary>
        /// These are the default values and rule hooks. DefaultDTS is local time, and DefaultUserID
        /// comes from ObvolorSettings.
        /// </summary>
        [Serializable()]
        class extensionBase
        {
            /// <summary>
            /// Default timestamp for a new object is the local current time, read when
            /// DataPortal_Create runs.
            /// </summary>
            public virtual DateTime DefaultDTS
            {
                get { return DateTime.Now; }
            }
            public virtual string DefaultUserID
            {
                // Default user for a new object comes from the application's settings class.
                get { return ObvolorSettings.UserID; }
            }

            public extensionBase()
            { }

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
        #endregion
        #region ROImageExtension Class
        /// <summary>
        /// Empty subclass that inherits every default and empty rule hook from extensionBase.
        /// Overriding its virtual members changes the defaults and rules for every ROImage.
        /// </summary>
        [Serializable()]
        class ROImageExtension : extensionBase
        {
            public ROImageExtension()
            { }
        }
        #endregion

        #endregion
    }
}
