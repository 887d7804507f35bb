/*
 * Holds one annotation type record (an integer key, a name, a config text, a timestamp and a user
 * ID) as an editable CSLA business object, together with its child collection of annotations. The
 * Get methods look first in a static in-memory cache indexed by TypeID and by Name. On a miss they
 * go through the CSLA DataPortal, which calls the private DataPortal_ methods; these run stored
 * procedures on a SqlConnection that is parked in ApplicationContext.LocalContext under "cn" so
 * child objects can reuse it. Save records which objects are dirty, calls the base save, re-caches
 * the returned copy and then refreshes the matching info objects. The static Add, Update and
 * Remove methods run the same procedures on a connection the caller passes in, and the instance
 * Update picks between them for use inside a parent's save.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Security.Principal;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using System.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// IVEHasBrokenRules lets a caller ask this object, or the first of its children, for broken
    /// validation rules. The type converter attribute controls how the object is shown in property
    /// grids.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(AnnotationTypeConverter))]
    public class AnnotationType : BusinessBase<AnnotationType>, IDisposable, IVEHasBrokenRules
    {
        /// <summary>
        /// One logger is shared by all instances. Each debug call checks IsDebugEnabled first, so
        /// messages are only formatted when debug logging is on.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the backing field directly, so no read-permission check is made; an object with
        /// no name shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }

        #region Refresh List related stuff

        /// <summary>
        /// Objects captured by BuildRefreshList just before a save and consumed by
        /// ProcessRefreshList just after it.
        /// </summary>
        private List<AnnotationType> _RefreshAnnotationTypes = new List<AnnotationType>();

        /// <summary>
        /// Dirty child annotations captured together with the parent, so their info objects can be
        /// refreshed after the save.
        /// </summary>
        private List<AnnotationTypeAnnotation> _RefreshAnnotationTypeAnnotations = new List<AnnotationTypeAnnotation>();

        /// <summary>
        /// Adds this object when IsDirty is true, which also counts dirty children. Children are
        /// scanned only when the collection has been loaded or created and reports itself dirty,
        /// and only the dirty ones are added.
        /// </summary>
        private void AddToRefreshList(List<AnnotationType> refreshAnnotationTypes, List<AnnotationTypeAnnotation> refreshAnnotationTypeAnnotations)
        {
            if (this.IsDirty) refreshAnnotationTypes.Add(this);
            if (_AnnotationTypeAnnotations != null && _AnnotationTypeAnnotations.IsDirty)
            {
                foreach (AnnotationTypeAnnotation annotationTypeAnnotation in _AnnotationTypeAnnotations)
                {
                    if (annotationTypeAnnotation.IsDirty) refreshAnnotationTypeAnnotations.Add(annotationTypeAnnotation);
                }
            }
        }

        /// <summary>
        /// Assigns new lists instead of calling Clear, so any list obtained earlier keeps its
        /// contents.
        /// </summary>
        private void ClearRefreshList()
        {
            _RefreshAnnotationTypes = new List<AnnotationType>();
            _RefreshAnnotationTypeAnnotations = new List<AnnotationTypeAnnotation>();
        }

        /// <summary>
        /// Starts from empty lists so that entries left by a save that threw before
        /// ProcessRefreshList ran are not carried into this one.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshAnnotationTypes, _RefreshAnnotationTypeAnnotations);
        }

        /// <summary>
        /// Must run after base.Save. It holds the instances captured before the save (this object
        /// and its children), not the copy that Save returns. It hands each one to the static
        /// Refresh of AnnotationTypeInfo or AnnotationInfo and then empties both lists.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (AnnotationType annotationType in _RefreshAnnotationTypes)
            {
                AnnotationTypeInfo.Refresh(annotationType);
            }
            foreach (AnnotationTypeAnnotation annotationTypeAnnotation in _RefreshAnnotationTypeAnnotations)
            {
                AnnotationInfo.Refresh(annotationTypeAnnotation);
            }
            ClearRefreshList();
        }
        #endregion
        #region Cache related stuff
        /// <summary>
        /// Only stages the instance in _CacheList; it is indexed into the dictionaries later, on
        /// the next lookup. The Contains check skips an instance that is already staged.
        /// </summary>
        protected static void AddToCache(AnnotationType annotationType)
        {
            if (!_CacheList.Contains(annotationType)) _CacheList.Add(annotationType);
        }

        /// <summary>
        /// Removes every occurrence from the staging list only; dictionary entries are removed in
        /// RemoveFromDictionaries.
        /// </summary>
        protected static void RemoveFromCache(AnnotationType annotationType)
        {
            while ( _CacheList.Contains(annotationType)) _CacheList.Remove(annotationType);
        }

        /// <summary>
        /// Staging list for instances that have not yet been indexed by ConvertListToDictionary.
        /// </summary>
        private static List<AnnotationType> _CacheList = new List<AnnotationType>();
        /// <summary>
        /// Maps the TypeID text to every cached instance with that key. Lookups return the first
        /// one, so the instance cached earliest for a key wins.
        /// </summary>
        private static Dictionary<string, List<AnnotationType>> _CacheByPrimaryKey = new Dictionary<string, List<AnnotationType>>();
        /// <summary>
        /// Maps Name to cached instances, with the same first-wins lookup.
        /// </summary>
        private static Dictionary<string, List<AnnotationType>> _CacheByName = new Dictionary<string, List<AnnotationType>>();

        /// <summary>
        /// Drains the staging list from the front into both dictionaries. Keys are read now, not
        /// when AddToCache ran, so an object made by New is indexed under whatever TypeID and Name
        /// it has at the next lookup. When a TypeID is seen for the first time, a fresh list is
        /// also assigned for its Name, replacing any list already under that name. Example: A and B
        /// both with TypeID 5 and Name "X" give "5" → [A, B] and "X" → [A, B].
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                AnnotationType annotationType = _CacheList[0];

                string primaryKey = annotationType.TypeID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(primaryKey))
                {
                    _CacheByPrimaryKey[primaryKey] = new List<AnnotationType>();
                    _CacheByName[annotationType.Name.ToString()] = new List<AnnotationType>();
                }
                _CacheByPrimaryKey[primaryKey].Add(annotationType);
                _CacheByName[annotationType.Name.ToString()].Add(annotationType);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Flushes the staging list first so instances created since the last lookup are found.
        /// Example: typeID 42 looks up key "42" and returns the first instance in that bucket, or
        /// null if there is no bucket.
        /// </summary>
        protected static AnnotationType GetCachedByPrimaryKey(int typeID)
        {
            ConvertListToDictionary();

            string primaryKey = typeID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(primaryKey)) return _CacheByPrimaryKey[primaryKey][0];

            return null;
        }

        /// <summary>
        /// Same lookup keyed by name. A null name throws NullReferenceException at ToString, which
        /// the public Get methods wrap in DbCslaException.
        /// </summary>
        protected static AnnotationType GetCachedByName(string name)
        {
            ConvertListToDictionary();

            string nameKey = name.ToString();
            if (_CacheByName.ContainsKey(nameKey)) return _CacheByName[nameKey][0];

            return null;
        }
        #endregion
        #region Business Properties and Methods

        /// <summary>
        /// Set to "No Record Found" when a fetch finds no row, to the exception message when data
        /// access fails, or to a list of failed rule names by MakeAnnotationType. Get, GetByName
        /// and GetByNameOrCreate compare it against that exact literal.
        /// </summary>
        private string _ErrorMessage = string.Empty;
        /// <summary>
        /// Gets the Error Message Retrieved from ReadData()
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        // The default keycount is -1 - this is deliberate, so that we start from -1 and go negative. This way, we won't clash with any actual IDs
        private static int _nextTypeID = -1;
        /// <summary>
        /// Get the next TypeID to use.  Will always be a negative number
        /// </summary>
        public static int NextTypeID
        {
            // Post-decrement returns the current value and then moves the counter down. The first
            // call returns -1 and leaves -2, the second returns -2, and so on for the life of the
            // process.
            get { return _nextTypeID--; }
        }

        private int _TypeID;

        /// <summary>
        /// Gets the Type ID.
        /// </summary>
        /// <value>The Type ID.</value>
        [System.ComponentModel.DataObjectField(true, true)]
        public int TypeID
        {
            // Passing true to CanReadProperty makes CSLA throw when the current user may not read
            // the property, rather than return false.
            get
            {
                CanReadProperty("TypeID", true);
                return _TypeID;
            }
        }

        string _Name = string.Empty;
        public string Name
        {
            get
            {
                CanReadProperty("Name", true);
                return _Name;
            }
            // A null value is turned into an empty string, so _Name is never null and the Equals
            // call cannot throw. PropertyHasChanged runs only on a real change; it marks the
            // object dirty and reruns the Name rules (required, at most 100 characters).
            set
            {
                CanWriteProperty("Name", true);
                if (value == null) value = string.Empty;
                if (!_Name.Equals(value))
                {
                    _Name = value;
                    PropertyHasChanged();
                }
            }
        }

        string _Config = string.Empty;
        public string Config
        {
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
            // Same null-to-empty and change-only rule as Name. Only the very large maximum-length
            // rule applies to Config.
            set
            {
                CanWriteProperty("Config", true);
                if (value == null) value = string.Empty;
                if (!_Config.Equals(value))
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Starts at DateTime's default (year 1) until DataPortal_Create or ReadData sets it. The
        /// SQL methods send it only when its year lies between 1753 and 9999.
        /// </summary>
        DateTime _DTS = new DateTime();
        public DateTime DTS
        {
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            // DateTime is a value type, so there is no null case; an equal value does not mark the
            // object dirty.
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

        string _UserID = string.Empty;
        public string UserID
        {
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            // Same null-to-empty rule. An empty UserID breaks the required rule, so the object
            // cannot be saved until it is set.
            set
            {
                CanWriteProperty("UserID", true);
                if (value == null) value = string.Empty;
                if (!_UserID.Equals(value))
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }

        System.Byte[] _LastChanged = new byte[8];

        /// <summary>
        /// Gets the Annotation Type Annotation count.
        /// </summary>
        /// <value>The Annotation Type Annotation count.</value>
        public int AnnotationTypeAnnotationCount
        {
            get
            {
                CanReadProperty("AnnotationTypeAnnotationCount", true);
                return _AnnotationTypeAnnotationCount;
            }
        }

        /// <summary>
        /// Comes from the AnnotationCount column when a row is read, so children can be loaded
        /// lazily. Reset_AnnotationTypeAnnotations sets it to -1 to force a reload; 0 means no
        /// children are expected.
        /// </summary>
        private int _AnnotationTypeAnnotationCount = 0;

        private AnnotationTypeAnnotations _AnnotationTypeAnnotations = null;

        [System.ComponentModel.TypeConverter(typeof(AnnotationTypeAnnotationsConverter))]
        public AnnotationTypeAnnotations AnnotationTypeAnnotations
        {
            // Three cases. If the count is -1, the collection is reloaded by TypeID and the count
            // is set from it (example: after Reset, a load of 3 items sets the count to 3). If the
            // count is positive and nothing is loaded yet, it is loaded once. If the count is 0
            // and nothing is loaded, an empty collection is created, so the getter never returns
            // null.
            get
            {
                CanReadProperty("AnnotationTypeAnnotations", true);
                if (_AnnotationTypeAnnotationCount < 0 || (_AnnotationTypeAnnotationCount > 0 && _AnnotationTypeAnnotations == null)) _AnnotationTypeAnnotations = WELDAZA.CSLA.Library.AnnotationTypeAnnotations.GetByTypeID(TypeID);
                if (_AnnotationTypeAnnotationCount < 0) _AnnotationTypeAnnotationCount = (_AnnotationTypeAnnotations == null ? 0 : _AnnotationTypeAnnotations.Count);

                if (_AnnotationTypeAnnotations == null) _AnnotationTypeAnnotations = WELDAZA.CSLA.Library.AnnotationTypeAnnotations.New();
                return _AnnotationTypeAnnotations;
            }
        }

        /// <summary>
        /// Only marks the collection as stale. The reload happens on the next read of
        /// AnnotationTypeAnnotations, which then replaces any collection already held.
        /// </summary>
        public void Reset_AnnotationTypeAnnotations()
        {
            _AnnotationTypeAnnotationCount = -1;
        }

        public override bool IsDirty
        {
            // Counts this object as dirty when any loaded child is dirty. A new visited list is
            // used for each check.
            get { return base.IsDirty || IsDirtyList(new List<object>()); }
        }
        /// <summary>
        /// The shared visited list stops the walk at an object already seen, so a graph that leads
        /// back here ends instead of recursing forever. A revisited object reports only its own
        /// base.IsDirty.
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {
            if (base.IsDirty || list.Contains(this)) return base.IsDirty;
            list.Add(this);
            return base.IsDirty || (_AnnotationTypeAnnotations != null && _AnnotationTypeAnnotations.IsDirtyList(list));
        }

        public override bool IsValid
        {
            get { return IsValidList(new List<object>()); }
        }

        /// <summary>
        /// A new object that has not been edited counts as valid even with broken rules.
        /// DataPortal_Create runs CheckRules, so an untouched New() with an empty Name already
        /// breaks StringRequired but still reports valid. Once edited, or once loaded, its own
        /// rules apply, and every loaded child must also be valid.
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            if (list.Contains(this)) return (!IsNew || IsDirty) ? base.IsValid : true;
            list.Add(this);
            return ((!IsNew || IsDirty) ? base.IsValid : true) && (_AnnotationTypeAnnotations == null || _AnnotationTypeAnnotations.IsValidList(list)); 
        }

        /// <summary>
        /// Each instance takes the next value of the static counter when it is constructed, so the
        /// first instance gets 1 and the second gets 2.
        /// </summary>
        int _MyAnnotationTypeUnique = AnnotationTypeUnique;

        private static int _AnnotationTypeUnique = 0;

        /// <summary>
        /// Utile for tracking whether an instance is in the cache, disposed list, or neither
        /// </summary>
        protected static int AnnotationTypeUnique { get { return ++_AnnotationTypeUnique; } }

        /// <summary>
        /// Utile for tracking whether an instance is in the cache, disposed list, or neither
        /// </summary>
        public int MyAnnotationTypeUnique { get { return _MyAnnotationTypeUnique; } }

        /// <summary>
        /// CSLA's BusinessBase bases Equals and GetHashCode on GetIdValue. Returning the
        /// per-instance number instead of TypeID keeps two instances with the same TypeID distinct
        /// in the cache lists' Contains and Remove calls.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyAnnotationTypeUnique;
        }

        /// <summary>
        /// Re-entrancy guard for HasBrokenRules. It is not serialized, so a copy that crosses the
        /// DataPortal starts with it false.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;

        /// <summary>
        /// Returns Self if this object has broken rules otherwise it returns the first child with broken rules if one exists
        /// </summary>
        /// <value></value>
        public IVEHasBrokenRules HasBrokenRules
        {
            // Returns this object when it has broken rules and is either edited or already stored;
            // otherwise it returns the first child that reports broken rules, or null. While the
            // children are checked the flag is set, so a call that comes back to this object
            // returns null. The finally block clears the flag even if a child throws.
            get
            {
                if (_CheckingBrokenRules) return null;
                if ((this.IsDirty || !this.IsNew) && this.BrokenRulesCollection.Count > 0) return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules hbr = null;

                    if (_AnnotationTypeAnnotations != null)
                        if ((hbr = _AnnotationTypeAnnotations.HasBrokenRules) != null) return hbr;

                    return hbr;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        /// <summary>
        /// Returns this object's own collection when it is the offender, the child's collection
        /// when a child is, or null when nothing is broken.
        /// </summary>
        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = this.HasBrokenRules;
                return this.Equals(hbr) ? this.BrokenRulesCollection : hbr != null ? hbr.BrokenRules : null;
            }
        }

        #endregion
        #region Authorization Rules

        /// <summary>
        /// Name is required and at most 100 characters, and UserID is required and at most 100.
        /// Extra rules can then be added through the extension object.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "Name");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Name", 100));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Config", 1073741823)); // NO MAX FOR NTEXT FIELDS
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));
            // C# runs field initializers before the base constructor, so _AnnotationTypeExtension
            // is already set even when CSLA calls these overrides during construction.
            _AnnotationTypeExtension.AddValidationRules(ValidationRules);
        }

        protected override void AddInstanceBusinessRules()
        {
            _AnnotationTypeExtension.AddInstanceValidationRules(ValidationRules);
        }

        protected override void AddAuthorizationRules()
        {
            _AnnotationTypeExtension.AddAuthorizationRules(AuthorizationRules);
        }

        protected override void AddInstanceAuthorizationRules()
        {
            _AnnotationTypeExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

        #endregion
        #region Factory Methods

        /// <summary>
        /// These static checks return true, so the SecurityException branches in the factories and
        /// in Save are not taken.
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
        /// True only when the stored child count is exactly 0. Example: a count of 2 gives false,
        /// and after Reset_AnnotationTypeAnnotations the count of -1 also gives false until the
        /// collection is read again.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                int childcount = 0;
                childcount += _AnnotationTypeAnnotationCount;
                return (childcount == 0); 
            }
        }

        public static bool CanEditObject()
        {
            return true;
        }

        /// <summary>
        /// Exposes CSLA's protected EditLevel, the depth of nested BeginEdit calls.
        /// </summary>
        public int CurrentEditLevel
        {
            get { return EditLevel; }
        }
        /// <summary>
        /// Number of AnnotationType Objects that have ever been created
        /// </summary>
        private static int _CountCreated = 0;
        /// <summary>
        /// Number of AnnotationType Objects that have ever been explicitly disposed
        /// </summary>
        private static int _CountDisposed = 0;
        /// <summary>
        /// Number of AnnotationType Objects that have ever been finalized
        /// </summary>
        private static int _CountFinalized = 0;
        /// <summary>
        /// Count of AnnotationType Objects created, not yet finalized (may be more than disposed, but shouldn't be less)
        /// </summary>
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Count of AnnotationType Objects created, not yet finalized (should be zero at appropriate time after running GC)
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Count of AnnotationType Objects created, not yet finalized (always zero after running GC)
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Makes Dispose idempotent, so the disposed counter is incremented at most once per
        /// instance.
        /// </summary>
        private bool _Disposed = false;

        /// <summary>
        /// This is only used if you want to count the number of instances of this type
        /// in memory that have not been claimed by the .NET Garbage Collector
        /// </summary>

        private int _CountWhenCreated = IncrementCountCreated;

        #region AnnotationTypeExtension (Used by generated partial class to override)

        /// <summary>
        /// This class contains methods that can be overridden to extend-customize the generated partial class
        /// </summary>
        [Serializable]
        private class AnnotationTypeExtension : extensionBase
        {
            /// <summary>
            /// Adds nothing of its own, so the defaults in extensionBase apply.
            /// </summary>
            public AnnotationTypeExtension()
            {
            }
        }

        /// <summary>
        /// Virtual defaults and empty rule hooks that AnnotationTypeExtension can override.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            /// <summary>
            /// Gives new objects the local time at creation.
            /// </summary>
            public virtual DateTime DefaultDTS { get {return DateTime.Now;} }

            /// <summary>
            /// Gives new objects the user ID held in ObvolorSettings.
            /// </summary>
            public virtual string DefaultUserID { get {return ObvolorSettings.UserID;} }

            /// <summary>
            /// This method is part of an extension class, and the instance AnnotationType _AnnotationTypeExtension used to override
            /// </summary>
            /// <param name="rules"></param>
            /// <returns></returns>
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {

            }

            /// <summary>
            /// This method is part of an extension class, and the instance AnnotationType _AnnotationTypeExtension used to override
            /// </summary>
            /// <param name="rules"></param>
            /// <returns></returns>
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {

            }

            /// <summary>
            /// This method is part of an extension class, and the instance AnnotationType _AnnotationTypeExtension used to override
            /// </summary>
            /// <param name="rules"></param>
            /// <returns></returns>
            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {

            }

            /// <summary>
            /// This method is part of an extension class, and the instance AnnotationType _AnnotationTypeExtension used to override
            /// </summary>
            /// <param name="rules"></param>
            /// <returns></returns>
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {

            }
        }

        /// <summary>
        /// One extension object per instance, created before any rule hooks or DataPortal_Create
        /// run.
        /// </summary>
        private AnnotationTypeExtension _AnnotationTypeExtension = new AnnotationTypeExtension();
        #endregion

        /// <summary>
        /// Internal .NET Garbage Collector support
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }

        /// <summary>
        /// Internal .NET Garbage Collector support
        /// </summary>
        protected AnnotationType() 
        {
            // Every instance built through this constructor is staged for the cache, including
            // those the DataPortal creates for New and for fetches. Instances built from a data
            // reader use the internal constructor, which does not chain here, so they are not
            // cached.
            AddToCache(this);
        }

        #endregion
        #region .NET Garbage Collector Code
        /// <summary>
        /// Finalizer for a AnnotationType object.
        /// </summary>
        ~AnnotationType() { _CountFinalized++; }
        /// <summary>
        /// Explicit delete method that doesn't wait for the garbage collector
        /// </summary>
        public void Dispose()
        {
            // A second call returns at once, so the counters stay balanced.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;

            // Dispose frees no other resources; it only makes the instance unreachable through the
            // caches.
            RemoveFromDictionaries();
        }

        /// <summary>
        /// Removes this instance from the staging list and from the TypeID bucket for its current
        /// TypeID, dropping the bucket when it becomes empty. Name buckets are scanned by
        /// membership rather than by the current Name, because Name may have changed since the
        /// instance was indexed. Only the last matching name key is handled, and a single
        /// occurrence is removed from it.
        /// </summary>
        private void RemoveFromDictionaries()
        {
            RemoveFromCache(this);

            if (_CacheByPrimaryKey.ContainsKey(TypeID.ToString()))
            {
                List<AnnotationType> annotationTypeList = _CacheByPrimaryKey[TypeID.ToString()];
                while (annotationTypeList.Contains(this)) annotationTypeList.Remove(this);
                if (annotationTypeList.Count == 0) _CacheByPrimaryKey.Remove(TypeID.ToString());
            }

            string _EdittingByKey = null;
            foreach (String key in _CacheByName.Keys) if (_CacheByName[key].Contains(this)) _EdittingByKey = key;
            if (_EdittingByKey != null)
            {
                List<AnnotationType> annotationTypeList = _CacheByName[_EdittingByKey];
                annotationTypeList.Remove(this);
                if (annotationTypeList.Count == 0) _CacheByName.Remove(_EdittingByKey);
            }
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// </summary>
        /// <returns>A reference to the created <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType New()
        {
            // DataPortal_Create is marked RunLocal, so the new object is built in the calling
            // process. Any failure comes back wrapped in DbCslaException.
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a AnnotationType");

            try
            {
                return DataPortal.Create<AnnotationType>();
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.New", e);
            }
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// <param name="name">Name</param>
        /// </summary>
        /// <returns>A reference to the created <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType New(string name)
        {
            // Sets Name through the property so the change is tracked and the Name rules are
            // rechecked.
            AnnotationType annotationType = New();
            annotationType.Name = name;
            return annotationType;
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// <param name="name">Name</param>
        /// <param name="config">Config</param>
        /// <param name="dts">DTS</param>
        /// <param name="userID">UserID</param>
        /// </summary>
        /// <returns>A reference to the created <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType New(string name, string config, DateTime dts, string userID)
        {
            // Each value goes through its setter, so null strings become empty and each real
            // change marks the object dirty.
            AnnotationType annotationType = New();
            annotationType.Name = name;
            annotationType.Config = config;
            annotationType.DTS = dts;
            annotationType.UserID = userID;
            return annotationType;
        }

        /// <summary>
        /// Factory method. Creates and saves a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// <param name="name">Name</param>
        /// <param name="config">Config</param>
        /// <param name="dts">DTS</param>
        /// <param name="userID">UserID</param>
        /// </summary>
        public static AnnotationType MakeAnnotationType(string name, string config, DateTime dts, string userID)
        {
            // Saves only when IsSavable is true (dirty and valid). Otherwise it returns the
            // unsaved object with ErrorMessage built from the broken rule names, for example
            // "Failed Validation:" followed by a "\r\n\tFailure: " line per rule. Callers must
            // check IsNew or ErrorMessage to know whether a row was written.
            AnnotationType annotationType = New(name, config, dts, userID);
            if (annotationType.IsSavable) annotationType = annotationType.Save();
            else
            {
                Csla.Validation.BrokenRulesCollection broken = annotationType.ValidationRules.GetBrokenRules();
                annotationType._ErrorMessage = "Failed Validation:";
                foreach (Csla.Validation.BrokenRule error in broken) annotationType._ErrorMessage += "\r\n\tFailure: " + error.RuleName;
            }
            return annotationType;
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// <param name="name">Name</param>
        /// <param name="config">Config</param>
        /// </summary>
        /// <returns>A reference to the created <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType New(string name, string config)
        {
            // Leaves DTS and UserID at the defaults set by DataPortal_Create.
            AnnotationType annotationType = New();
            annotationType.Name = name;
            annotationType.Config = config;
            return annotationType;
        }

        /// <summary>
        /// Factory method. Creates and saves a new <see cref="AnnotationType"/> object of <see cref="AnnotationType"/>.
        /// <param name="name">Name</param>
        /// <param name="config">Config</param>
        /// </summary>

        public static AnnotationType MakeAnnotationType(string name, string config)
        {
            // Same save-or-report behavior as the four-argument MakeAnnotationType.
            AnnotationType annotationType = New(name, config);
            if (annotationType.IsSavable) annotationType = annotationType.Save();
            else
            {
                Csla.Validation.BrokenRulesCollection broken = annotationType.ValidationRules.GetBrokenRules();
                annotationType._ErrorMessage = "Failed Validation:";
                foreach (Csla.Validation.BrokenRule error in broken) annotationType._ErrorMessage += "\r\n\tFailure: " + error.RuleName;
            }
            return annotationType;
        }

        /// <summary>
        /// Factory method. Retrieves an existing <see cref="AnnotationType"/> object, based on the given primary key.
        /// <param name="typeID">Type ID</param>
        /// </summary>
        /// <returns>A reference to the fetched <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType Get(int typeID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a AnnotationType");

            try
            {
                // The cache is checked first, so a repeated Get returns the same instance without
                // a database call. When no row exists, the fetched object carries "No Record
                // Found" and is disposed, which removes it from the caches, and null is returned.
                // Example: Get(42) with no row 42 returns null and leaves nothing cached for it.
                AnnotationType annotationType = GetCachedByPrimaryKey(typeID);
                if (annotationType == null)
                {
                    annotationType = DataPortal.Fetch<AnnotationType>(new PKCriteria(typeID));
                    AddToCache(annotationType);
                }
                if (annotationType.ErrorMessage == "No Record Found")
                {
                    annotationType.Dispose();
                    annotationType = null;
                }
                return annotationType;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.Get", e);
            }
        }

        /// <summary>
        /// Factory method. Retrieves an existing <see cref="AnnotationType"/> object, based on its name.
        /// <param name="name">Name</param>
        /// </summary>
        /// <returns>A reference to the fetched <see cref="AnnotationType"/> object.</returns>

        public static AnnotationType GetByName(string name)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a AnnotationType");

            try
            {
                // Same cache-then-fetch flow keyed by Name. This path reads only the main row;
                // children load lazily from the stored count.
                AnnotationType annotationType = GetCachedByName(name);
                if (annotationType == null)
                {
                    annotationType = DataPortal.Fetch<AnnotationType>(new NameCriteria(name));
                    AddToCache(annotationType);
                }
                if (annotationType.ErrorMessage == "No Record Found")
                {
                    annotationType.Dispose();
                    annotationType = null;
                }
                return annotationType;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.GetByName", e);
            }
        }

        /// <summary>
        /// Factory method. Retrieves an existing <see cref="AnnotationType"/> object by name, or creates one if none exists.
        /// <param name="name">Name</param>
        /// </summary>
        /// <returns>A reference to the fetched <see cref="AnnotationType"/> object.</returns>

        public static AnnotationType GetByNameOrCreate(string name)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a AnnotationType");

            try
            {
                // When no row has the name, a new type is saved with this name and an empty
                // Config, cached, and AnnotationTypeInfoList is refreshed. If validation fails,
                // for example with a name longer than 100 characters, the unsaved object is
                // returned with its ErrorMessage set.
                AnnotationType annotationType = GetCachedByName(name);
                if (annotationType == null)
                {
                    annotationType = DataPortal.Fetch<AnnotationType>(new NameCriteria(name));
                    AddToCache(annotationType);
                }
                if (annotationType.ErrorMessage == "No Record Found")
                {
                    annotationType.Dispose();
                    annotationType = null;
                    annotationType = MakeAnnotationType(name, null);
                    AddToCache(annotationType);
                    AnnotationTypeInfoList.Refresh();
                }
                return annotationType;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.GetByNameOrCreate", e);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="AnnotationType"/> object from the given <see cref="SafeDataReader"/>.
        /// </summary>
        /// <param name="dr">A <see cref="SafeDataReader"/> object should have been returned from the DataAccess Layer</param>
        /// <returns>A reference to the fetched <see cref="AnnotationType"/> object.</returns>
        public static AnnotationType Get(SafeDataReader dr)
        {
            // Advances the reader by one row and builds the object from it, or returns null when
            // the reader has no more rows. The object is not added to the cache.
            if (dr.Read()) return new AnnotationType(dr);
            return null;
        }

        /// <summary>
        /// Factory method.  Loads a <see cref="AnnotationType"/> object, based on given parameters.
        /// </summary>
        internal AnnotationType(SafeDataReader dr)
        {
            // ReadData sets every field and marks the object old, so it starts neither new nor
            // dirty.
            ReadData(dr);
        }

        /// <summary>
        /// Factory method. Deletes a <see cref="AnnotationType"/> object, based on given parameters.
        /// <param name="typeID">Type ID</param>
        /// </summary>
        public static void Delete(int typeID)
        {
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a AnnotationType");
            try
            {
                // Routed by CSLA to DataPortal_Delete(PKCriteria). Cached instances with this
                // TypeID are left in place.
                DataPortal.Delete(new PKCriteria(typeID));
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.Delete", e);
            }
        }

        /// <summary>
        /// The permission checks run before any database work.
        /// </summary>
        public override AnnotationType Save()
        {
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a AnnotationType");
            if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a AnnotationType");
            if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a AnnotationType");
            try
            {
                // The dirty set must be captured before base.Save, because a successful save marks
                // the objects old and they would no longer report dirty.
                BuildRefreshList();
                AnnotationType savedAnnotationType = base.Save();
                // Removes the pre-save instance from the caches, so later lookups find the copy
                // the save returned.
                RemoveFromDictionaries(); // remove from memory dictionaries
                AddToCache(savedAnnotationType); // Add to memory cache
                ProcessRefreshList();
                return savedAnnotationType;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on CSLA Save", e);
            }
        }
        #endregion

        #region DataPortal methods

        [RunLocal()]
        private void DataPortal_Create()
        {
            // The temporary negative ID cannot clash with a stored key. CheckRules runs at once,
            // so broken rules such as the empty Name exist from the start.
            _TypeID = NextTypeID;
            _DTS = _AnnotationTypeExtension.DefaultDTS;
            _UserID = _AnnotationTypeExtension.DefaultUserID;
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Reads the named columns of the current row. GetBytes copies 8 bytes into the existing
        /// _LastChanged array. AnnotationCount sets the child count used for lazy loading, and
        /// MarkOld clears the new and dirty flags. On failure the message is kept in _ErrorMessage
        /// and the error is rethrown wrapped.
        /// </summary>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.ReadData", GetHashCode());
            try
            {
                _TypeID = dr.GetInt32("TypeID");
                _Name = dr.GetString("Name");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);

                _AnnotationTypeAnnotationCount = dr.GetInt32("AnnotationCount");
                MarkOld();
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.ReadData", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.ReadData", e);
            }
        }
        /// <summary>
        /// Calls getAnnotationType, which returns two result sets: the type row, then its
        /// annotations. The second set is passed to AnnotationTypeAnnotations.Get, so this path
        /// loads children eagerly.
        /// </summary>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // The connection is parked in LocalContext so code running during this call
                    // can reach it.
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAnnotationType";
                        cmd.Parameters.AddWithValue("@TypeID", criteria.TypeID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            // With no row, only the error message is set and the object keeps its
                            // default fields; the caller then sees "No Record Found".
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                            dr.NextResult();
                            _AnnotationTypeAnnotations = AnnotationTypeAnnotations.Get(dr);
                        }
                    }
                    // Removed only when running on the client; the using block disposes the
                    // connection in either case.
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Fetch", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.DataPortal_Fetch", e);
            }
        }
        /// <summary>
        /// Calls getAnnotationTypeByName and reads only the first result set, so children are not
        /// loaded here.
        /// </summary>
        private void DataPortal_Fetch(NameCriteria criteria)
	    {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Fetch", GetHashCode());
	       try 
	       {
               using (SqlConnection cn = Database.WELDAZA_SqlConnection)
               {
                   ApplicationContext.LocalContext["cn"] = cn;
                   using (SqlCommand cmd = cn.CreateCommand())
                   {
                       cmd.CommandType = CommandType.StoredProcedure;
                       cmd.CommandText = "getAnnotationTypeByName";
                       cmd.Parameters.AddWithValue("@Name", criteria.Name);
                       cmd.CommandTimeout = Database.DefaultTimeout;
                       using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                       {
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
	       catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Fetch", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.DataPortal_Fetch", e);
	       }
	    }

        /// <summary>
        /// CSLA runs this inside a TransactionScope. The connection is parked in LocalContext
        /// before SQLInsert, which reads it from there.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Insert()
        {
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLInsert();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Insert", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.DataPortal_Insert", e);
            }
            finally
            {
                // Runs in finally, so the debug line is written whether the insert succeeded or
                // failed.
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Insert", GetHashCode());
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            // Nothing is written for a clean object. The connection must already be in
            // LocalContext under "cn".
            if (!IsDirty)
            {
                return;
            }
            try
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "addAnnotationType";
                    cmd.Parameters.AddWithValue("@Name", _Name);
                    cmd.Parameters.AddWithValue("@Config", _Config);
                    // SQL Server's datetime type covers years 1753 to 9999. A DTS outside that
                    // range, such as the default year 1, is not sent and is left to the stored
                    // procedure.
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cmd.Parameters.AddWithValue("@DTS", _DTS);
                    cmd.Parameters.AddWithValue("@UserID", _UserID);
                    SqlParameter pTypeID = new SqlParameter("@newTypeID", SqlDbType.Int);
                    pTypeID.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pTypeID);
                    SqlParameter pLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    pLastChanged.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pLastChanged);
                    cmd.ExecuteNonQuery();
                    // Replaces the temporary negative ID with the key the database assigned and
                    // stores the new row version.
                    _TypeID = (int)cmd.Parameters["@newTypeID"].Value;
                    _LastChanged = (byte[])cmd.Parameters["@newLastChanged"].Value;
                }
                // The object is marked old before the children are saved, so they receive a parent
                // that already carries its real TypeID.
                MarkOld();
                if (_AnnotationTypeAnnotations != null) _AnnotationTypeAnnotations.Update(this);
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.SQLInsert", GetHashCode());
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.SQLInsert", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.SQLInsert", e);
            }
        }

        /// <summary>
        /// Uses the connection the caller passes in and sets no instance state. The new key comes
        /// back through typeID and the row version is the return value.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int typeID, string name, string config, DateTime dts, string userID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.Add", 0);
            try
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "addAnnotationType";
                    cmd.Parameters.AddWithValue("@Name", name);
                    cmd.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cmd.Parameters.AddWithValue("@DTS", dts);
                    cmd.Parameters.AddWithValue("@UserID", userID);
                    SqlParameter pTypeID = new SqlParameter("@newTypeID", SqlDbType.Int);
                    pTypeID.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pTypeID);
                    SqlParameter pLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    pLastChanged.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pLastChanged);
                    cmd.ExecuteNonQuery();
                    typeID = (int)cmd.Parameters["@newTypeID"].Value;
                    return (byte[])cmd.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.Add", e);
                throw new DbCslaException("AnnotationType.Add", e);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_Update()
        {
            // Nothing is written when neither this object nor any loaded child is dirty.
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Update", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLUpdate();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client) ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Update", e);
                _ErrorMessage = e.Message;
                // A message ending in "has been edited by another user." is not rethrown; it stays
                // only in _ErrorMessage, so the save appears to succeed. Any other error is
                // rethrown.
                if (!e.Message.EndsWith("has been edited by another user.")) throw e;
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            // base.IsDirty below separates this object's own changes from changes only in its
            // children.
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.SQLUpdate", GetHashCode());
            try
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                // updateAnnotationType runs only when this object's own fields changed. When only
                // children changed, the update is skipped but the children are still saved below.
                if (base.IsDirty)
                {
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "updateAnnotationType";
                        cmd.Parameters.AddWithValue("@TypeID", _TypeID);
                        cmd.Parameters.AddWithValue("@Name", _Name);
                        cmd.Parameters.AddWithValue("@Config", _Config);
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cmd.Parameters.AddWithValue("@DTS", _DTS);
                        cmd.Parameters.AddWithValue("@UserID", _UserID);
                        // The row version read earlier is sent with the update, and the new one
                        // from @newLastChanged replaces it.
                        cmd.Parameters.AddWithValue("@LastChanged", _LastChanged);
                        SqlParameter pLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        pLastChanged.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(pLastChanged);
                        cmd.ExecuteNonQuery();
                        _LastChanged = (byte[])cmd.Parameters["@newLastChanged"].Value;
                    }
                }
                MarkOld();
                if (_AnnotationTypeAnnotations != null) _AnnotationTypeAnnotations.Update(this);
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.SQLUpdate", e);
                _ErrorMessage = e.Message;
                // Same rule as DataPortal_Update: the "edited by another user" error is kept in
                // _ErrorMessage and not rethrown.
                if (!e.Message.EndsWith("has been edited by another user.")) throw e;
            }
        }

        /// <summary>
        /// Used while a parent object is saved, with the connection already in LocalContext. A new
        /// object is added (its _TypeID is set through ref) and an existing one is updated with its
        /// row version. In either case the loaded children are saved afterwards.
        /// </summary>
        internal void Update()
        {
            if (!this.IsDirty) return;
            if (base.IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (base.IsNew)
                    _LastChanged = Add(cn, ref _TypeID, _Name, _Config, _DTS, _UserID);
                else
                    _LastChanged = Update(cn, ref _TypeID, _Name, _Config, _DTS, _UserID, ref _LastChanged);
                MarkOld();
            }
            if (_AnnotationTypeAnnotations != null) _AnnotationTypeAnnotations.Update(this);
        }

        /// <summary>
        /// Static form of the update on a caller-supplied connection. It returns the new row
        /// version; the ref parameters are not reassigned.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int typeID, string name, string config, DateTime dts, string userID, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.Update", 0);
            try
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "updateAnnotationType";
                    cmd.Parameters.AddWithValue("@TypeID", typeID);
                    cmd.Parameters.AddWithValue("@Name", name);
                    cmd.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cmd.Parameters.AddWithValue("@DTS", dts);
                    cmd.Parameters.AddWithValue("@UserID", userID);
                    cmd.Parameters.AddWithValue("@LastChanged", lastChanged);
                    SqlParameter pLastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                    pLastChanged.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pLastChanged);
                    cmd.ExecuteNonQuery();
                    return (byte[])cmd.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.Update", e);
                throw new DbCslaException("AnnotationType.Update", e);
            }
        }

        [Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            // Reached when a deleted object is saved; it deletes by the object's current TypeID.
            DataPortal_Delete(new PKCriteria(_TypeID));
        }

        /// <summary>
        /// Opens its own connection and does not park it in LocalContext.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Delete", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "deleteAnnotationType";
                        cmd.Parameters.AddWithValue("@TypeID", criteria.TypeID);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Delete", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("AnnotationType.DataPortal_Delete", e);
            }
        }

        /// <summary>
        /// Deletes on a connection the caller supplies and keeps no instance state.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int typeID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.Remove", 0);
            try
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "deleteAnnotationType";
                    cmd.Parameters.AddWithValue("@TypeID", typeID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.Remove", e);
                throw new DbCslaException("AnnotationType.Remove", e);
            }
        }

        #endregion
        #region ExistsCommand

        /// <summary>
        /// Carries the TypeID through the DataPortal. CSLA picks the DataPortal_Fetch or
        /// DataPortal_Delete overload by the criteria type, and Serializable lets it cross a
        /// process boundary.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            private int _TypeID;

            public int TypeID
            {
                get { return _TypeID; }
            }

            public PKCriteria(int typeID)
            {
                _TypeID = typeID;
            }
        }

        /// <summary>
        /// Carries the name to the name-based DataPortal_Fetch overload.
        /// </summary>
        [Serializable()]
        private class NameCriteria
        {
            private string _Name;

            public string Name
            {
                get { return _Name; }
            }

            public NameCriteria(string name)
            {
                _Name = name;
            }
        }

        /// <summary>
        /// CSLA command object run through the DataPortal to check for a row without loading it.
        /// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
        {

            private int _TypeID;
            private bool _exists;

            public bool Exists
            {
                get { return _exists; }
            }

            public ExistsCommand(int typeID)
            {
                _TypeID = typeID;
            }
            protected override void DataPortal_Execute()
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationType.DataPortal_Execute", GetHashCode());
                try
                {
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        using (SqlCommand cmd = cn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "existsAnnotationType";
                            cmd.Parameters.AddWithValue("@TypeID", _TypeID);
                            // The stored procedure's scalar result is read as an int, and any
                            // value above zero counts as existing.
                            int result = (int)cmd.ExecuteScalar();
                            _exists = result > 0;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationType.DataPortal_Execute", e);
                    throw new DbCslaException("AnnotationType.DataPortal_Execute", e);
                }
            }
        }
        /// <summary>
        /// Checks whether a AnnotationType exists.
        /// </summary>
        /// <param name="typeID">Primary key of the AnnotationType to check.</param>
        public static bool Exists(int typeID)
        {
            try
            {
                // The result is read from the command the DataPortal returns, which holds the
                // value set during execution.
                ExistsCommand command = DataPortal.Execute<ExistsCommand>(new ExistsCommand(typeID));
                return command.Exists;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AnnotationType.Exists", e);
            }
        }
        #endregion
    }
}
