/*
 * Models one stored version row as an editable CSLA child object that links a Revision to PDF,
 * summary PDF and approved XML content plus timestamp and user fields. Existing rows arrive
 * through the SafeDataReader constructor and Fetch, which also copies joined Revision_* columns
 * into read-only fields; new objects come from New or the public constructor. The owning
 * StageVersions list later calls Insert, Update or DeleteSelf with the parent Stage. Each of those
 * reads a SqlConnection that the caller stored in ApplicationContext.LocalContext under "cn" and
 * hands the work to Version's static methods. IsDirty, IsValid and HasBrokenRules also consult the
 * referenced Revision, passing a visited list or a flag so that a loop back to this object ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using log4net;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(StageVersionConverter))]
    public class StageVersion : BusinessBase<StageVersion>, IVEHasBrokenRules, IDisposable
    {
        #region Business Properties and Methods

        public string ErrorMessage { get { return _ErrorMessage; } }

        private string _ErrorMessage = String.Empty;

        /// <summary>
        /// Flags VersionID to data-binding designers as the primary key and an identity value. The
        /// getter prefers the id of a loaded MyVersion, copying it into _VersionID; otherwise it
        /// returns the id set by a constructor or read by Fetch.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public int VersionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // With the second argument true, CanReadProperty throws instead of returning false
                // when reading is denied; most property accessors here follow the same pattern.
                CanReadProperty("VersionID", true);
                if (_MyVersion != null) _VersionID = _MyVersion.VersionID;
                return _VersionID;
            }
        }
        private int _VersionID = 0;


        [DataObjectField(true, true)]
        public Version MyVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyVersion", true);
                // Lazily loads the Version through Version.Get on first read, but only when a
                // nonzero _VersionID is known; with id 0 it returns null. The loaded object is
                // cached, and from then on VersionID reads its id from it.
                if (_MyVersion == null && _VersionID != 0) _MyVersion = Version.Get(_VersionID);
                return _MyVersion;
            }
        }
        private Version _MyVersion = null;

        public int RevisionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RevisionID", true);
                // A loaded MyRevision takes precedence: its RevisionID is copied into _RevisionID
                // and returned. Otherwise this returns the id read by Fetch, or 0 for an object
                // built without a Revision.
                if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID;
                return _RevisionID;
            }
        }
        private int _RevisionID = 0;

        public Revision MyRevision
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyRevision", true);
                // After Fetch only _RevisionID is set, so the Revision object is fetched through
                // Revision.Get on the first read and cached.
                if (_MyRevision == null && _RevisionID != 0) _MyRevision = Revision.Get(_RevisionID);
                return _MyRevision;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("MyRevision", true);
                // References are compared, so assigning the same Revision again does nothing. A
                // different one updates both the cached object and the id, then PropertyHasChanged
                // marks the object dirty and reruns its rules, which satisfies MyRevisionRequired.
                if (_MyRevision != value)
                {
                    _MyRevision = value;
                    _RevisionID = value.RevisionID;
                    PropertyHasChanged();
                }
            }
        }
        private Revision _MyRevision = null;

        public Byte[] PDF
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("PDF", true);
                return _PDF;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("PDF", true);
                // != on arrays compares references, so assigning a new array with identical bytes
                // still counts as a change and marks the object dirty.
                if (_PDF != value)
                {
                    _PDF = value;
                    PropertyHasChanged();
                }
            }
        }
        private Byte[] _PDF = null;

        public Byte[] SummaryPDF
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("SummaryPDF", true);
                return _SummaryPDF;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("SummaryPDF", true);
                // As with PDF, only a different array reference counts as a change.
                if (_SummaryPDF != value)
                {
                    _SummaryPDF = value;
                    PropertyHasChanged();
                }
            }
        }
        private Byte[] _SummaryPDF = null;

        public String ApprovedXML
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ApprovedXML", true);
                return _ApprovedXML;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("ApprovedXML", true);
                // String != compares text, so assigning equal XML leaves the object clean.
                if (_ApprovedXML != value)
                {
                    _ApprovedXML = value;
                    PropertyHasChanged();
                }
            }
        }
        private String _ApprovedXML = null;

        public DateTime DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DTS", true);
                // Until a constructor or Fetch sets it, the value stays DateTime.MinValue; the
                // public constructor leaves it there.
                if (_DTS != value)
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }
        private DateTime _DTS = DateTime.MinValue;

        public String UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("UserID", true);
                // Null becomes the empty string before the comparison, so the field is never null,
                // and the StringRequired rule reports it as missing.
                if (value == null) value = string.Empty;
                if (_UserID != value)
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _UserID = String.Empty;

        /// <summary>
        /// Holds the 8 bytes read from the LastChanged column. Update sends it to Version.Update by
        /// ref, and both Insert and Update replace it with the bytes their Version call returns.
        /// </summary>
        private Byte[] _LastChanged = new Byte[8];

        /// <summary>
        /// This and the following Revision_* properties are read-only copies of columns joined into
        /// the fetched row. Only Fetch sets them, so objects from New or the public constructor
        /// keep the defaults, and the values do not follow later changes to MyRevision.
        /// </summary>
        public Int32 Revision_ItemID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_ItemID", true);
                return _Revision_ItemID;
            }
        }
        private Int32 _Revision_ItemID;

        public Int32 Revision_TypeID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_TypeID", true);
                return _Revision_TypeID;
            }
        }
        private Int32 _Revision_TypeID;

        public String Revision_RevisionNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_RevisionNumber", true);
                return _Revision_RevisionNumber;
            }
        }
        private String _Revision_RevisionNumber = String.Empty;

        public DateTime? Revision_RevisionDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_RevisionDate", true);
                return _Revision_RevisionDate;
            }
        }
        /// <summary>
        /// Stays null when the fetched Revision_RevisionDate column is DBNull.
        /// </summary>
        private DateTime? _Revision_RevisionDate;

        public String Revision_Notes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_Notes", true);
                return _Revision_Notes;
            }
        }
        private String _Revision_Notes = String.Empty;

        public String Revision_Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_Config", true);
                return _Revision_Config;
            }
        }
        private String _Revision_Config = String.Empty;

        public DateTime Revision_DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_DTS", true);
                return _Revision_DTS;
            }
        }
        private DateTime _Revision_DTS = DateTime.MinValue;

        public String Revision_UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Revision_UserID", true);
                return _Revision_UserID;
            }
        }
        private String _Revision_UserID = String.Empty;

        /// <summary>
        /// The id is a per-instance counter rather than VersionID, so Equals treats two objects as
        /// equal only when they are the same instance, even if both were fetched from the same row.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyStageVersionUnique; //this is so the BusinessBase.Equals() will work
        }

        /// <summary>
        /// Reports dirty when this object's own fields changed or, via IsDirtyList with a fresh
        /// visited list, when a loaded Revision reports changes; a Revision not yet loaded is not
        /// fetched just to ask.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                if (base.IsDirty) return true;
                return IsDirtyList(new List<Object>());  //check child objects
            }
        }

        /// <summary>
        /// Set only while HasBrokenRules queries the Revision, so a call that comes back to this
        /// object returns null instead of recursing; it is NonSerialized because it only matters
        /// during that call.
        /// </summary>
        [NonSerialized]
        bool _CheckingBrokenRules = false;

        public Boolean IsDirtyList(List<Object> list)
        {
            // Returns early when this object is dirty itself (true) or was already visited in this
            // walk (its own state), which stops cycles between objects that reference each other.
            if (base.IsDirty || list.Contains(this)) return base.IsDirty;
            list.Add(this);
            // Reached only for a clean, unvisited object. Having added itself to the list, it asks
            // the cached Revision with the same list, so that walk skips this object.
            if (base.IsDirty == false && _MyRevision != null && _MyRevision.IsDirtyList(list))
            {
                return true;
            }
            return base.IsDirty;
        }

        public override Boolean IsValid
        {
            get
            {
                return IsValidList(new List<Object>());
            }
        }

        public Boolean IsValidList(List<Object> list)
        {
            // An object that is new and not dirty counts as valid whatever its rules say;
            // otherwise its own rules must pass. Already visited objects answer for themselves
            // only, which ends cycles.
            if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
            list.Add(this);
            // For an unvisited object, its own validity is combined with the loaded Revision's
            // validity, checked with the same list; no Revision loaded means only its own validity
            // counts.
            return ((IsNew && !IsDirty) || base.IsValid) && (_MyRevision == null || _MyRevision.IsValidList(list));
        }

        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // Re-entry while the check below is running answers null, so the walk ends.
                if (_CheckingBrokenRules) return null;
                // This object's own broken rules are reported before the Revision is asked.
                if (BrokenRulesCollection.Count > 0) return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules ihbr = null;
                    // Otherwise returns the Revision's first holder of broken rules, or null when
                    // there is none or no Revision is loaded; the finally clears the flag even if
                    // the Revision throws.
                    if (_MyRevision != null && (ihbr = _MyRevision.HasBrokenRules) != null) return ihbr;
                    return ihbr;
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
                IVEHasBrokenRules ihbr = HasBrokenRules;
                // Equals compares the per-instance id from GetIdValue, so this branch is taken
                // only when HasBrokenRules returned this very object.
                if (this.Equals(ihbr)) return BrokenRulesCollection;
                return (ihbr != null) ? ihbr.BrokenRules : null;
            }
        }

        protected override void AddBusinessRules()
        {
            // MyRevisionRequired reads the fields directly so the rule does not trigger the lazy
            // Revision.Get in the MyRevision getter. UserID must be non-empty and at most 200
            // characters.
            ValidationRules.AddRule<StageVersion>(MyRevisionRequired, "MyRevision");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 200));
        }

        static bool MyRevisionRequired(StageVersion target, RuleArgs e)
        {
            // Passes when either an id (from Fetch) or an object (from New or the setter) is
            // present. For example, after Fetch with RevisionID 7 and no Revision loaded, it
            // passes.
            if (target._RevisionID == 0 && target._MyRevision == null)
            {
                e.Description = "Required";
                return false;
            }
            else return true;
        }

        protected override void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// All four permission checks return true unconditionally, and AddAuthorizationRules adds
        /// no rules.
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
        /// Exposes CSLA's protected undo EditLevel, which rises with each BeginEdit and falls with
        /// CancelEdit or ApplyEdit.
        /// </summary>
        public int CurrentEditLevel { get { return this.EditLevel; } }

        /// <summary>
        /// Pre-increments a shared static counter, so the first instance gets 1, the second 2 and
        /// so on; values are never handed out twice within the AppDomain.
        /// </summary>
        private static int StageVersionUnique { get { return ++_StageVersionUnique; } }
        private static int _StageVersionUnique = 0;

        public int MyStageVersionUnique { get { return _MyStageVersionUnique; } }
        /// <summary>
        /// Assigned by a field initializer, which runs before any constructor body, so every
        /// constructor path draws one number.
        /// </summary>
        private int _MyStageVersionUnique = StageVersionUnique;

        #endregion

        #region Factory Methods

        /// <summary>
        /// Builds a new child bound to myRevision; StageVersions.Add calls this.
        /// </summary>
        internal static StageVersion New(Revision myRevision, DateTime dts, String userID)
        {
            return new StageVersion(myRevision, dts, userID);
        }

        internal static StageVersion Get(SafeDataReader dr)
        {
            return new StageVersion(dr);
        }

        /// <summary>
        /// Creates a child object with a VersionID taken from Version.NextVersionID and no Revision
        /// or UserID, so CheckRules immediately records MyRevisionRequired and the UserID
        /// StringRequired rule as broken.
        /// </summary>
        public StageVersion()
        {
            MarkAsChild();
            _VersionID = WELDAZA.CSLA.Library.Version.NextVersionID;
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Same as the public constructor, but the Revision, timestamp and user are set before
        /// CheckRules, so the rules judge the supplied values.
        /// </summary>
        private StageVersion(Revision myRevision, DateTime dts, String userID)
        {
            MarkAsChild();
            _VersionID = WELDAZA.CSLA.Library.Version.NextVersionID;
            _MyRevision = myRevision;
            _DTS = dts;
            _UserID = userID;
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loads an existing row from the reader's current record; both StageVersions fetch paths
        /// use it. The object is marked as child before Fetch, which ends with MarkOld.
        /// </summary>
        internal StageVersion(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        #endregion

        #region Disposable support

        /// <summary>
        /// Diagnostic instance counters: the initializer of _CountWhenCreated bumps _CountCreated,
        /// and Dispose and the finalizer bump their own counts. With 5 created and 3 disposed,
        /// CountNotDisposed reads 2.
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        /// <summary>
        /// GetCurrentMethod runs inside the static initializer here, so DeclaringType is
        /// StageVersion and the logger is named after it.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        public static int CountCreated { get { return _CountCreated; } }
        public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }
        public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

        /// <summary>
        /// Only counts finalizations; it releases nothing.
        /// </summary>
        ~StageVersion()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            // Repeat calls return here, so each object adds at most one to _CountDisposed.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }

        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;

        #endregion //Disposable support

        #region Data Access

        private void Fetch(SafeDataReader dr)
        {
            // Logs entry at debug level with the hash code to tell instances apart.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] StageVersion.FetchDR", GetHashCode());
            try
            {
                _VersionID = dr.GetInt32("VersionID");
                _RevisionID = dr.GetInt32("RevisionID");
                _PDF = (Byte[])dr.GetValue("PDF");
                _SummaryPDF = (Byte[])dr.GetValue("SummaryPDF");
                // ApprovedXML is optional: a DBNull value leaves the field null.
                if (!dr.IsDBNull(dr.GetOrdinal("ApprovedXML"))) _ApprovedXML = dr.GetString("ApprovedXML");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Copies exactly 8 bytes from offset 0 into the existing _LastChanged buffer.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _Revision_ItemID = dr.GetInt32("Revision_ItemID");
                _Revision_TypeID = dr.GetInt32("Revision_TypeID");
                _Revision_RevisionNumber = dr.GetString("Revision_RevisionNumber");
                if (!dr.IsDBNull(dr.GetOrdinal("Revision_RevisionDate"))) _Revision_RevisionDate = dr.GetDateTime("Revision_RevisionDate");
                _Revision_Notes = dr.GetString("Revision_Notes");
                _Revision_Config = dr.GetString("Revision_Config");
                _Revision_DTS = dr.GetDateTime("Revision_DTS");
                _Revision_UserID = dr.GetString("Revision_UserID");
            }
            catch (Exception ex)
            {
                // Any read failure, such as a missing column, is logged and rethrown as a
                // DbCslaException with the original exception inside.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("StageVersion.FetchDR", ex);
                throw new DbCslaException("StageVersion.Fetch", ex);
            }
            // Reached only after every column was read. MarkOld makes the object neither new nor
            // dirty, so Insert and Update skip it until a property changes.
            MarkOld();
        }

        internal void Insert(Stage myStage)
        {
            // IsDirty here includes a loaded Revision's changes, so a changed Revision alone is
            // enough to proceed.
            if (!IsDirty) return;   //don't save the child if it has not been changed
            // No connection is opened here; the caller must already have stored a SqlConnection in
            // LocalContext under "cn".
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // _VersionID goes by ref so Version.Add can write an id back. The Revision and Stage
            // are passed as whole objects, and the returned bytes replace _LastChanged.
            _LastChanged = Version.Add(cn, ref _VersionID, _MyRevision, myStage, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID);
            // Marks the object as saved, so on the next save StageVersions.Update sends it to
            // Update rather than Insert.
            MarkOld();
        }

        internal void Update(Stage myStage)
        {
            if (!IsDirty) return;  //don't save the child if it has not been changed
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // Unlike Insert, this passes ids (RevisionID, which prefers a loaded Revision's id,
            // and the Stage's StageID) together with the current _LastChanged by ref; the returned
            // bytes become the new _LastChanged.
            _LastChanged = Version.Update(cn, ref _VersionID, RevisionID, myStage.StageID, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID, ref _LastChanged);
            MarkOld();
        }

        internal void DeleteSelf(Stage myStage)
        {
            if (!IsDirty) return;   //don't save the child if it has not been changed
            // A new object has no stored row to remove, so it returns without a database call.
            if (base.IsNew) return;   //don't save the child if it has not yet been saved
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // Removes by _VersionID only. MarkNew then flags the object as new, so if it were
            // saved again it would go through Insert.
            WELDAZA.CSLA.Library.Version.Remove(cn, _VersionID);
            MarkNew();
        }
        #endregion
        /// <summary>
        /// Empty virtual hooks for authorization and validation rules; StageVersionExtension
        /// overrides none of them, and each StageVersion holds its own instance in
        /// _StageVersionExtension.
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
        }
        [Serializable()]
        private class StageVersionExtension : extensionBase
        {
        }
        StageVersionExtension _StageVersionExtension = new StageVersionExtension();
    }
    /// <summary>
    /// Shows a StageVersion as its ToString() text while keeping it expandable; other conversions
    /// go to the base converter.
    /// </summary>
    class StageVersionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is StageVersion)
            {
                return ((StageVersion)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
