/*
 * Represents one transition row as a CSLA editable child of a content record, linking a ToID item
 * and a RangeID item and carrying IsRange, TranType, Config, DTS and UserID, plus read-only
 * columns copied from the two items. Objects come from New, which is given both items, or from
 * Get, which reads a SafeDataReader through Fetch and marks the result old. Later Insert, Update
 * or DeleteSelf is called with the owning Content; each one, once past its dirty check, takes the
 * open SqlConnection that must already sit in ApplicationContext.LocalContext["cn"] and hands the
 * SQL work to static Transition methods. Dirty, valid and broken-rule checks descend into
 * whichever items are loaded, and a visited list or a flag makes them stop on reference cycles.
 * Static counters record how many instances were created, disposed and finalized.
 */
using System;
using System.Text.RegularExpressions;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using Csla.Validation;
using log4net;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Jaldalin.Base.Library;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary> This is the BusinessObject ContentTransition EditableChild.</summary>
    [Serializable()]
    [TypeConverter(typeof(ContentTransitionConverter))]
    public class ContentTransition : BusinessBase<ContentTransition>, IVEHasBrokenRules, IDisposable
    {
        /// <summary>
        /// One logger shared by all instances; Fetch writes a debug line per row and logs errors
        /// before rethrowing.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Attribute declarations
        private int _TransitionID;
        /// <summary>
        /// Each key is kept twice, as a raw id and as a lazily loaded object; the id getters copy
        /// the key from the object whenever the object is loaded, so the object wins.
        /// </summary>
        private Transition _MyTransition;
        private int _ToID;
        private Item _MyItemToID;
        private int _RangeID;
        private Item _MyItemRangeID;
        private int _IsRange;
        private int _TranType;

        /// <summary>
        /// Columns copied from the joined item rows during Fetch; nothing in this class writes them
        /// afterwards, so they only describe the items as they were read.
        /// </summary>
        private int? _Item_RangeID_PreviousID;
        private int _Item_RangeID_ContentID;
        private int? _Item_ToID_PreviousID;
        private int _Item_ToID_ContentID;
        #endregion

        #region Business Properties and Methods

        #region UnMapped variables

        /// <summary>
        /// Holds an empty string for the lifetime of the object, since no member here assigns it.
        /// </summary>
        string _ErrorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        #endregion

        #region Mapped Attribute Properties

        [System.ComponentModel.DataObjectField(true, true)]
        public int TransitionID
        {
            get
            {
                CanReadProperty("TransitionID", true);
                // Copies the loaded Transition's id back into the field, so the value stays
                // current if that object's id changes after an insert.
                if (_MyTransition != null) _TransitionID = _MyTransition.TransitionID;
                return _TransitionID;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public Transition MyTransition
        {
            get
            {
                CanReadProperty("MyTransition", true);
                // Lazy load: the lookup through Transition.Get runs only on first access and only
                // when an id is known, so an id of 0 with nothing loaded returns null.
                if (_MyTransition == null && _TransitionID != 0)
                    _MyTransition = Transition.Get(_TransitionID);
                return _MyTransition;
            }
        }

        public int ToID
        {
            get
            {
                CanReadProperty("ToID", true);
                // The loaded item's ItemID takes precedence over the stored id, so an item
                // assigned through MyItemToID is reported even before the row is saved.
                if (_MyItemToID != null) _ToID = _MyItemToID.ItemID;
                return _ToID;
            }
        }


        /// <summary>
        /// Get the Item referenced by ToID
        /// </summary>
        public Item MyItemToID
        {
            get
            {
                CanReadProperty("MyItemToID", true);
                // Loads the item on first read when only the id from Fetch is known; later reads
                // reuse the cached object.
                if (_MyItemToID == null && _ToID != 0)
                    _MyItemToID = Item.Get(_ToID);
                return _MyItemToID;
            }
            set
            {
                CanWriteProperty("MyItemToID", true);
                // Compares references, so assigning the same Item again neither dirties the object
                // nor raises a change; a different object always updates both the pointer and
                // _ToID.
                if (_MyItemToID != value)
                {
                    _MyItemToID = value;
                    _ToID = value.ItemID;
                    PropertyHasChanged();
                }
            }
        }

        public int RangeID
        {
            get
            {
                CanReadProperty("RangeID", true);
                // Same rule as ToID: the loaded item's ItemID overrides the stored id.
                if (_MyItemRangeID != null) _RangeID = _MyItemRangeID.ItemID;
                return _RangeID;
            }
        }


        /// <summary>
        /// Get the Item referenced by RangeID
        /// </summary>
        public Item MyItemRangeID
        {
            get
            {
                CanReadProperty("MyItemRangeID", true);
                // Loads the range item on first read when only the fetched id is known.
                if (_MyItemRangeID == null && _RangeID != 0)
                    _MyItemRangeID = Item.Get(_RangeID);
                return _MyItemRangeID;
            }
            set
            {
                CanWriteProperty("MyItemRangeID", true);
                if (_MyItemRangeID != value)
                {
                    _MyItemRangeID = value;
                    // Keeps _RangeID in step with the new item so RangeID and the required rule
                    // see it without a reload.
                    _RangeID = value.ItemID;
                    PropertyHasChanged();
                }
            }
        }


        public int IsRange
        {
            get
            {
                CanReadProperty("IsRange", true);
                return _IsRange;
            }
            set
            {
                CanWriteProperty("IsRange", true);
                if (_IsRange != value)
                {
                    _IsRange = value;
                    PropertyHasChanged();
                }
            }
        }

        public int TranType
        {
            get
            {
                CanReadProperty("TranType", true);
                return _TranType;
            }
            set
            {
                CanWriteProperty("TranType", true);
                if (_TranType != value)
                {
                    _TranType = value;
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
            set
            {
                CanWriteProperty("Config", true);
                // Null is normalised to an empty string, so the getter never returns null and
                // setting null on an empty value causes no change.
                if (value == null) value = string.Empty;
                if (_Config != value)
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }

        DateTime _DTS = new DateTime();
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

        string _UserID = string.Empty;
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
                // Normalises null to empty before the comparison, which lets the StringRequired
                // rule on UserID fail on an empty value.
                if (value == null) value = string.Empty;
                if (_UserID != value)
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }

        }

        /// <summary>
        /// Eight-byte concurrency stamp filled by Fetch and replaced by the return value of
        /// Transition.Add or Transition.Update; Update passes it by reference so the stored
        /// procedure layer can check it.
        /// </summary>
        byte[] _LastChanged = new byte[8];

        public int? Item_RangeID_PreviousID
        {
            get
            {
                CanReadProperty("Item_RangeID_PreviousID", true);
                return _Item_RangeID_PreviousID;
            }
        }
        public int Item_RangeID_ContentID
        {
            get
            {
                CanReadProperty("Item_RangeID_ContentID", true);
                return _Item_RangeID_ContentID;
            }
        }
        DateTime _Item_RangeID_DTS = new DateTime();
        public DateTime Item_RangeID_DTS
        {
            get
            {
                CanReadProperty("Item_RangeID_DTS", true);
                return _Item_RangeID_DTS;
            }
        }
        string _Item_RangeID_UserID = string.Empty;
        public string Item_RangeID_UserID
        {
            get
            {
                CanReadProperty("Item_RangeID_UserID", true);
                return _Item_RangeID_UserID;
            }
        }
        public int? Item_ToID_PreviousID
        {
            get
            {
                CanReadProperty("Item_ToID_PreviousID", true);
                return _Item_ToID_PreviousID;
            }
        }
        public int Item_ToID_ContentID
        {
            get
            {
                CanReadProperty("Item_ToID_ContentID", true);
                return _Item_ToID_ContentID;
            }
        }
        DateTime _Item_ToID_DTS = new DateTime();
        public DateTime Item_ToID_DTS
        {
            get
            {
                CanReadProperty("Item_ToID_DTS", true);
                return _Item_ToID_DTS;
            }
        }
        string _Item_ToID_UserID = string.Empty;
        public string Item_ToID_UserID
        {
            get
            {
                CanReadProperty("Item_ToID_UserID", true);
                return _Item_ToID_UserID;
            }
        }

        #endregion

        #region Unmapped Properties and Methods

        /// <summary>Use this routine if the object has an "integer" primary key</summary>
        /// <returns>The Primary Key value.</returns>
        protected override object GetIdValue()
        {
            // Returns the per-instance counter rather than TransitionID, so every instance has its
            // own identity even when two instances load the same row.
            return _MyContentTransitionUnique;
        }
        #region Is[Dirty, Valid] and [HasBroken]Rules overrides
        // Propagates IsDirty from Parent to Child objects; IsDirty if self or child IsDirty
        public override bool IsDirty
        {
            get
            {
                // Short cut: if this object itself is dirty there is no need to walk the
                // referenced items.
                if (base.IsDirty) return true;
                return IsDirtyList(new List<object>());
            }
        }
        // Propagates IsDirty from Parent to Child objects; override if more logic is needed
        public bool IsDirtyList(List<object> list)
        {
            // A visited object answers with its own flag only; this breaks cycles where items
            // point back to this transition.
            if (base.IsDirty || list.Contains(this))
                return base.IsDirty;
            list.Add(this);

            // Only items already loaded are asked; an id that has never been turned into an object
            // counts as clean.
            return
                (base.IsDirty ||
                (_MyItemToID != null && _MyItemToID.IsDirtyList(list)) ||   // Light-weight Pointers for foreign keys not loaded are Not Dirty, Not New, No object pointer
                (_MyItemRangeID != null && _MyItemRangeID.IsDirtyList(list)) ||   // Light-weight Pointers for foreign keys not loaded are Not Dirty, Not New, No object pointer
                (false));
        }

        public override bool IsValid
        {
            get { return IsValidList(new List<object>()); }
        }
        public bool IsValidList(List<object> list)
        {
            // Already visited: answer for this object alone so cyclic graphs terminate.
            if (list.Contains(this))
                return ((IsNew && !this.IsDirty) || base.IsValid);
            list.Add(this);
            // A new object that has not been edited counts as valid even with broken rules, so a
            // freshly created child does not block saving its parent; loaded items must also be
            // valid.
            return
            (
                ((IsNew && !this.IsDirty) || base.IsValid) &&
                (_MyItemToID == null || _MyItemToID.IsValidList(list)) &&
                (_MyItemRangeID == null || _MyItemRangeID.IsValidList(list)) &&
                (true)
            );
        }
        /// <summary>Use this HasBrokenRules to find which object is Broken</summary>
        [NonSerialized()]
        private bool _CheckingBrokenRules = false;
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // Re-entry guard: when a cycle leads back here while a check is running, null is
                // returned so the walk ends instead of recursing forever.
                if (_CheckingBrokenRules) return null;
                // Own broken rules take priority over those of the referenced items.
                if (BrokenRulesCollection.Count > 0) return this;
                try
                {
                    // The flag is set before asking the items and cleared in finally, so it resets
                    // after an early return or an exception.
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules brok = null;
                    if (_MyItemToID != null && (brok = _MyItemToID.HasBrokenRules) != null) return brok;  // Light-weight Pointer for foreign keys not loaded 
                    if (_MyItemRangeID != null && (brok = _MyItemRangeID.HasBrokenRules) != null) return brok;  // Light-weight Pointer for foreign keys not loaded 
                    // Reached only when neither loaded item reports a broken object, so brok is
                    // null here.
                    return brok;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        /// <summary>Use this BrokenRules to find the list of Broken objects and rules</summary>
        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules brok = HasBrokenRules;
                // Returns this object's own collection when it is the broken one, the collection
                // of the first broken item otherwise, and null when nothing is broken.
                return (this.Equals(brok)) ? BrokenRulesCollection : (brok != null) ? brok.BrokenRules : null;
            }
        }
        #endregion

        #region Validation Rules

        /// <summary>Add rules for objects, properties, and authorization</summary>
        protected override void AddBusinessRules()
        {
            // Both item links are required: each rule fails only when the stored id is 0 and no
            // item object is assigned.
            ValidationRules.AddRule<ContentTransition>(MyItemToIDRequired, "MyItemToID");
            ValidationRules.AddRule<ContentTransition>(MyItemRangeIDRequired, "MyItemRangeID");
            // Config has a very large upper length limit, while UserID must be present and at most
            // 100 characters.
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
        }
        private static bool MyItemToIDRequired(ContentTransition target, RuleArgs e)
        {
            // Checks the raw field and the pointer rather than the lazy property, so validating
            // never triggers a database load.
            if (target._ToID == 0 && target._MyItemToID == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }
        private static bool MyItemRangeIDRequired(ContentTransition target, RuleArgs e)
        {
            if (target._RangeID == 0 && target._MyItemRangeID == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }

        #endregion Validation Rules

        #region Authorization Rules
        /// <summary>Get/Set User authorization rules for CRUD operations on objects and properties</summary>
        protected override void AddAuthorizationRules()
        {
        }
        /// <summary>
        /// All four CRUD permission checks return true unconditionally, and AddAuthorizationRules
        /// registers nothing, so no user is refused.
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

        #endregion

        #region Private Instance Variables and Properties
        /// <summary>Gets the EditLevel within transaction</summary>
        public int CurrentEditLevel
        {
            // Exposes CSLA's protected EditLevel, the current depth of BeginEdit calls, to code
            // outside the class.
            get { return EditLevel; }
        }
        /// <summary>Assign values to the unique identifier for the object</summary>
        static int _ContentTransitionUnique = 0;
        static int ContentTransitionUnique
        {
            // Pre-increment, so the first instance gets 1, the second 2, and so on; no instance
            // gets 0.
            get { return ++_ContentTransitionUnique; }
        }
        /// <summary>
        /// The field initializer runs once per construction, fixing the id returned by GetIdValue
        /// for the object's lifetime.
        /// </summary>
        private int _MyContentTransitionUnique = ContentTransitionUnique;
        /// <summary>Read-only value that uniquely identifies the object instance for tracking in the Garbage Collection Hash</summary>
        public int MyContentTransitionUnique
        {
            get { return _MyContentTransitionUnique; }
        }

        #endregion

        #endregion // Business Methods

        #region New or Factory Routines
        #region New Factory

        /// <summary>Factory method. Creates a new object that is a child of the Parent Csla BusinessBase object. </summary>
        /// <returns>A reference to the created <see cref="ContentTransition" /> Extended Child.</returns>
        internal static ContentTransition New(Item myItemToID, Item myItemRangeID)
        {
            // Passes both items straight to the private constructor, which sets defaults and runs
            // the validation rules.
            return new ContentTransition(myItemToID, myItemRangeID);
        }
        #endregion
        #region Get Factory

        /// <summary>Factory method. Loads a <see cref="ContentTransition" /> object with the supplied <see cref="SafeDataReader" />.</summary>
        /// <returns>A reference to the fetched <see cref="ContentTransition" />child object.</returns>
        internal static ContentTransition Get(SafeDataReader dr)
        {
            // The reader must be positioned on a row containing every column that Fetch reads.
            return new ContentTransition(dr);
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Shared by all instances; the difference between these counters shows how many objects
        /// are still alive or undisposed.
        /// </summary>
        private static int _CountCreated = 0;		/* this is to count the number of Object Instances created */
        private static int _CountDisposed = 0;		/* this is to count the number of Object Instances Disposed by app via OM */
        private static int _CountFinalized = 0;		/* this is to count the number of Object Instances Finalized by the GC */
        private bool _Disposed = false;
        /// <summary>
        /// Increments the shared create counter during every construction and records the value, so
        /// an object created when three already existed stores 4.
        /// </summary>
        private int _CountWhenCreated = ++_CountCreated;

        /// <summary>
        /// Supplies the default values used by both creating constructors.
        /// </summary>
        private ContentTransitionExtension _ContentTransitionExtension = new ContentTransitionExtension();

        [Serializable()]
        private class extensionBase
        {
            #region "Defaults for new object creation"
            /// <summary>
            /// Defaults for new objects: IsRange and TranType start at 0, DTS at the creation time
            /// and UserID at the current settings user.
            /// </summary>
            virtual public int DefaultIsRange { get { return 0; } }
            virtual public int DefaultTranType { get { return 0; } }
            virtual public DateTime DefaultDTS { get { return DateTime.Now; } }
            virtual public string DefaultUserID { get { return ObvolorSettings.UserID; } }
            #endregion
            #region "AddRule Methods"
            virtual public void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            virtual public void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            virtual public void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            virtual public void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            #endregion
        }

        [Serializable()]
        private class ContentTransitionExtension : extensionBase
        {
        }

        /// <summary>Constructor. Invoked by the Factory Insert method. Creates a new <see cref="ContentTransition" /> Extendeds that is a child of Csla.BusinessBase object.</summary>
        public ContentTransition()
        {
            // Marks the object as a child, so CSLA expects it to be saved through its parent
            // rather than on its own.
            MarkAsChild();
            // A new object takes its TransitionID from Transition.NextTransitionID; Insert later
            // passes it by reference to Transition.Add, which may replace it.
            _TransitionID = Transition.NextTransitionID;
            _IsRange = _ContentTransitionExtension.DefaultIsRange;
            _TranType = _ContentTransitionExtension.DefaultTranType;
            _DTS = _ContentTransitionExtension.DefaultDTS;
            _UserID = _ContentTransitionExtension.DefaultUserID;

            // Rules run at once, so an object made by this constructor, which has no items, starts
            // with both required-item rules broken.
            ValidationRules.CheckRules();
        }
        /// <summary>Constructor. Invoked by a "specific" Factory Insert method. Creates a new <see cref="ContentTransition" /> Extendeds that is a child of Csla.BusinessBase object.</summary>
        private ContentTransition(Item myItemToID, Item myItemRangeID)
        {
            MarkAsChild();
            _TransitionID = Transition.NextTransitionID;
            _IsRange = _ContentTransitionExtension.DefaultIsRange;
            _TranType = _ContentTransitionExtension.DefaultTranType;
            _DTS = _ContentTransitionExtension.DefaultDTS;
            _UserID = _ContentTransitionExtension.DefaultUserID;
            // The items are stored without reading their ids; the ToID and RangeID getters take
            // the ids from them.
            _MyItemToID = myItemToID;
            _MyItemRangeID = myItemRangeID;
            ValidationRules.CheckRules();
        }
        /// <summary>Constructor. Invoked by the Factory Fetch method. Creates a new <see cref="ContentTransition" /> Extendeds that is a child of Csla.BusinessBase object.</summary>
        internal ContentTransition(SafeDataReader dr)
        {
            MarkAsChild();
            // No defaults or rule checks run here; every value comes from the reader and Fetch
            // marks the object old.
            Fetch(dr);
        }

        #region IDisposable, Count Creates, Finalize

        #region Garbage Counters for Create and not Finalized or not Disposed
        /// <summary>Used by Garbage Collection to count object Creates</summary>
        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }
        /// <summary>Gets the Total Count for the Number of Object Instances Created</summary>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }
        /// <summary>Gets the Total Count for the Number of Object Instances Not yet Disposed</summary>
        public static int CountNotDisposed
        {
            // Example: 10 created and 4 disposed gives 6 not yet disposed.
            get { return _CountCreated - _CountDisposed; }
        }
        /// <summary>Gets the Total Count for the Number of Object Instances Not yet Finalized</summary>
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }
        /// <summary>Finalizer for the Garbage Collection to call which finalizes object Instance </summary>
        ~ContentTransition()
        {
            // Runs on the garbage collector's finalizer thread, so it counts objects actually
            // collected.
            _CountFinalized++;
        }
        #endregion
        #region IDisposable

        /// <summary>Public Dispose function called by app for deterministic finalization</summary>
        public void Dispose()
        {
            // Repeated calls return early, so each instance adds at most one to the dispose count.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }
        #endregion // IDisposable
        #endregion // Create Count / Finalize

        #endregion // Constructors



        #region Data Access

        #region Fetch

        /// <summary>Loads a Csla <see cref="ContentTransition" /> object from the database.</summary>
        private void Fetch(SafeDataReader dr)
        {
            // The hash code tags the log line so rows fetched by different instances can be told
            // apart.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentTransition.FetchDR", GetHashCode());
            try
            {
                // Value properties

                _TransitionID = dr.GetInt32("TransitionID");
                _ToID = dr.GetInt32("ToID");
                _RangeID = dr.GetInt32("RangeID");
                _IsRange = dr.GetInt32("IsRange");
                _TranType = dr.GetInt32("TranType");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Copies exactly eight bytes of the concurrency stamp into the preallocated
                // buffer.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);


                // The previous-id columns are cast to nullable int, while the other item columns
                // are read as required values.
                _Item_RangeID_PreviousID = (int?)dr.GetValue("Item_RangeID_PreviousID");
                _Item_RangeID_ContentID = dr.GetInt32("Item_RangeID_ContentID");
                _Item_RangeID_DTS = dr.GetDateTime("Item_RangeID_DTS");
                _Item_RangeID_UserID = dr.GetString("Item_RangeID_UserID");
                _Item_ToID_PreviousID = (int?)dr.GetValue("Item_ToID_PreviousID");
                _Item_ToID_ContentID = dr.GetInt32("Item_ToID_ContentID");
                _Item_ToID_DTS = dr.GetDateTime("Item_ToID_DTS");
                _Item_ToID_UserID = dr.GetString("Item_ToID_UserID");
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentTransition.FetchDR", e);
                // Any reading failure, such as a missing column, is logged and rethrown wrapped in
                // DbCslaException.
                throw new DbCslaException("ContentTransition.Fetch", e);
            }

            // Clears the new and dirty flags, so a freshly fetched object is not saved again
            // unless edited.
            MarkOld();
        }
        #endregion

        #region Insert/Update/Delete of Self


        /// <summary>Insert a Csla <see cref="ContentTransition" /> object into the database.</summary>
        internal void Insert(Content myContent)
        {
            // Only when dirty
            if (!base.IsDirty) return;
            // Precondition: the caller must have stored an open SqlConnection under the key "cn"
            // for this call context.
            SqlConnection conn = (SqlConnection)ApplicationContext.LocalContext["cn"];

            // Builds a pattern for the link marker of this transition in the content text; for
            // TransitionID 12 it needs "<CTID=12>", and group 1 captures the text between the
            // opening marker and the "#Link:Transition" or "#Link:TransitionRange" part.
            string theRegex = string.Format(@"<START\]\\v0([^#]*)\\v #Link:Transition(|Range):[0-9]* <CTID={0}>( [0-9]*){{1,2}}\[END>", _TransitionID);
            Match m = Regex.Match(myContent.Text, theRegex);
            // The pattern always defines groups, so the count check passes even without a match;
            // then group 1 is empty and Config is cleared, while a captured text containing "(Page
            // ~)" sets the formatted-transition Config.
            if (m.Groups.Count > 1 && m.Groups[1].Value.Contains("(Page ~)"))
                _Config = @"<Config><Transition Formatted=""True"" /></Config>";
            else
                _Config = string.Empty;
            // Saves the row with the loaded item objects; the id may be updated through ref and
            // the returned stamp replaces the stored one.
            _LastChanged = Transition.Add(conn, ref _TransitionID, myContent, _MyItemToID, _MyItemRangeID, _IsRange, _TranType, _Config, _DTS, _UserID);

            // After this the object is old and clean, so a later save goes through Update rather
            // than Insert.
            MarkOld();

        }


        /// <summary>Update a Csla <see cref="ContentTransition" /> object in the database.</summary>
        internal void Update(Content myContent)
        {
            // Only when dirty
            if (!base.IsDirty) return;
            SqlConnection conn = (SqlConnection)ApplicationContext.LocalContext["cn"];

            // Unlike Insert, this passes ids through the ToID and RangeID getters, so ids of
            // loaded items win over the stored ones.
            _LastChanged = Transition.Update(conn, ref _TransitionID, myContent.ContentID, ToID, RangeID, _IsRange, _TranType,
                _Config, _DTS, _UserID, ref _LastChanged);

            MarkOld();
        }

        /// <summary>DeleteSelf a Csla <see cref="ContentTransition" /> object in the database.</summary>
        internal void DeleteSelf(Content myContent)
        {
            // Only when dirty and not new
            if (!base.IsDirty) return;
            // A new object has no row yet, so there is nothing to remove; the dirty check before
            // it means a clean object is also skipped.
            if (IsNew) return;
            SqlConnection conn = (SqlConnection)ApplicationContext.LocalContext["cn"];

            Transition.Remove(conn, _TransitionID);
            // Marking it new again means a later save of the same instance inserts a row instead
            // of updating the removed one.
            MarkNew();	// so next time it'll insert
        }
        #endregion

        #endregion // Data Access
        #endregion // Unmapped Properties and Methods
    }
    #region Converter
    class ContentTransitionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Only string conversion of a ContentTransition is handled here, using its ToString;
            // every other request goes to the expandable converter.
            if (destType == typeof(string) && value is ContentTransition)
            {
                return ((ContentTransition)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion // Converter
}
