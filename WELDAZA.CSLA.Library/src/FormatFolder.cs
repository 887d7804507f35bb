/*
 * Represents one folder row, as an editable CSLA child object linked to a format, together with
 * read-only columns copied from its connection. An instance is either built new with defaults from
 * the nested extension class, or filled from a SafeDataReader row by Fetch, which then marks it
 * old. The owning Format later calls Insert, Update or DeleteSelf and passes itself in. These
 * methods use the SqlConnection stored in ApplicationContext.LocalContext["cn"] and hand the work
 * to static Folder methods. The linked Folder, parent Folder and Connection are loaded lazily from
 * their IDs, and the IsDirty, IsValid and HasBrokenRules checks walk into those linked objects
 * with guards that stop cycles.
 */
using System;
using System.Collections.Generic;

using log4net;

using System.ComponentModel;
using System.Data.SqlClient;
using System.Reflection;
using Csla;
using Csla.Security;
using Csla.Validation;
using Csla.Data;
using Jaldalin.Base.Library;
using System.Data;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// A child folder record linked to a format
	/// </summary>
    [Serializable()]
    [TypeConverter(typeof(FormatFolderConverter))]
    public class FormatFolder : BusinessBase<FormatFolder>, IVEHasBrokenRules, IDisposable
	{
		#region Log4Net
		/// <summary>
		/// One logger for the declaring type, used by Fetch for a debug trace and for error logging
		/// before it rethrows.
		/// </summary>
		private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Fetch by Child
        /// <summary>
        /// The reader must be on a row that has every column Fetch reads, including the joined
        /// Connection_ columns, or Fetch throws.
        /// </summary>
        internal static FormatFolder Get(SafeDataReader dr)
        {
            return new FormatFolder(dr);
        }

        /// <summary>
        /// Fetch ends with MarkOld, so an object loaded this way is neither new nor dirty after
        /// construction.
        /// </summary>
        internal FormatFolder(SafeDataReader dr)
        {
            // MarkAsChild() will allow this object to be edited.
            MarkAsChild();
            Fetch(dr);
        }

        /// <summary>
        /// Builds a new child without a parent object, so ParentID and DBID take the extension
        /// defaults, both 1. CheckRules runs last so the broken rules reflect these values; for
        /// example, the empty Name and ShortName break StringRequired at once.
        /// </summary>
        public FormatFolder()
        {
            MarkAsChild();
            // The unsaved object gets an ID before insert; Insert passes _FolderID by ref, so
            // Folder.Add can write the stored ID back into it.
            _FolderID = Folder.NextFolderID;
            _ParentID = _FormatFolderExtension.DefaultParentID;
            _DBID = _FormatFolderExtension.DefaultDBID;
            _DTS = _FormatFolderExtension.DefaultDTS;
            _UsrID = _FormatFolderExtension.DefaultUsrID;
            ValidationRules.CheckRules();
        }
		#endregion
		#region Extensibility Hook

		private FormatFolderExtension _FormatFolderExtension = new FormatFolderExtension();
		#endregion

		#region Validation Rules

		/// <summary>
		/// MyFolder and MyConnection use the custom rules below, and the rest are CSLA string
		/// rules. A StringMaxLength rule fails only when the text is longer than the given count,
		/// so Name may hold up to 100 characters and ShortName up to 20.
		/// </summary>
		protected override void AddBusinessRules()
		{
		    ValidationRules.AddRule<FormatFolder>(MyFolderRequired, "MyFolder");
		    ValidationRules.AddRule<FormatFolder>(MyConnectionRequired, "MyConnection");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "Name");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Name", 100));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Title", 510));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "ShortName");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("ShortName", 20));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UsrID", 100));
		}
        /// <summary>
        /// Fails only when _ParentID is 0 and no Folder object is held; the constructor default
        /// ParentID of 1 makes it pass. For example, ParentID 0 with _MyFolder null gives the
        /// description "Required" and a broken rule.
        /// </summary>
        private static bool MyFolderRequired(FormatFolder target, Csla.Validation.RuleArgs e)
        {
            if (target._ParentID == 0 && target._MyFolder == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern for the connection: a broken rule only when _DBID is 0 and no Connection
        /// object is held, so the default DBID of 1 passes.
        /// </summary>
        private static bool MyConnectionRequired(FormatFolder target, Csla.Validation.RuleArgs e)
        {
            if (target._DBID == 0 && target._MyConnection == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }
		#endregion

		#region Authorization Rules

		/// <summary>
		/// No authorization rules are registered, so the CanReadProperty and CanWriteProperty calls
		/// below have no rules to check here.
		/// </summary>
		protected override void AddAuthorizationRules()
		{
		}

		/// <summary>
		/// This and the next three static checks return true with no test.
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
        /// Exposes CSLA's EditLevel, the number of BeginEdit snapshots currently taken on this
        /// object.
        /// </summary>
        public int CurrentEditLevel { get { return this.EditLevel; } }

		#endregion
		#region Factory Methods
        /// <summary>
        /// Returns a new <see cref="FormatFolder"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="FormatFolder"/> object.</returns>
        internal static FormatFolder New(Folder myParent, string name, string shortName)
        {
            // Used by a parent Folder; Name and ShortName are set before CheckRules, so the
            // required-string rules see the given values.
            return new FormatFolder(myParent, name, shortName);
        }
        private FormatFolder(Folder myParent, string name, string shortName)
        {
            MarkAsChild();
            _FolderID = Folder.NextFolderID;
            _ParentID = _FormatFolderExtension.DefaultParentID;
            _DBID = _FormatFolderExtension.DefaultDBID;
            _DTS = _FormatFolderExtension.DefaultDTS;
            _UsrID = _FormatFolderExtension.DefaultUsrID;
            // The parent is stored as an object, so ParentID later reads its FolderID instead of
            // the default 1.
            _MyParent = myParent;
            _Name = name;
            _ShortName = shortName;
            ValidationRules.CheckRules();
        }
	    #endregion
        #region MyFormatFolderUnique

        private static int FormatFolderUnique
        {
            // Pre-increments a static counter, so each read returns a fresh number: the first
            // instance gets 1, the next 2, and so on.
            get { return _FormatFolderUnique = _FormatFolderUnique + 1; }
        }
        private static int _FormatFolderUnique = 0;
        /// <summary>
        /// Assigned by the field initializer, so every constructor gives the instance its number.
        /// GetIdValue returns it, and CSLA bases equality and hash code on that value, so two
        /// objects loaded for the same FolderID are not equal.
        /// </summary>
        private int _MyFormatFolderUnique = FormatFolderUnique;
        public int MyFormatFolderUnique { get { return _MyFormatFolderUnique; } }

        #endregion

        #region Reference Properties
        private string _ErrorMessage = string.Empty;
        public string ErrorMessage { get { return _ErrorMessage; } }

        /// <summary>
        /// Read-only. The getter copies the ID from a loaded Folder, so after that Folder is saved
        /// and gets a new ID this value follows it.
        /// </summary>
        private int _FolderID;
        [System.ComponentModel.DataObjectField(true, true)]
        public int FolderID
        {
            get
            {
                CanReadProperty("FolderID", true);
                if (_MyFolder != null) _FolderID = _MyFolder.FolderID;
                return _FolderID;
            }
        }

        private Folder _MyFolder;
        [System.ComponentModel.DataObjectField(true, true)]
        public Folder MyFolder
        {
            get
            {
                CanReadProperty("MyFolder", true);
                // Loads the Folder on first read when an ID is known and caches it; with ID 0 it
                // stays null.
                if (_MyFolder == null && _FolderID != 0)
                    _MyFolder = Folder.Get(_FolderID);
                return _MyFolder;
            }
        }

        private string _Name = string.Empty;
        /// <summary>
        /// All string setters follow this pattern. Null becomes an empty string, and
        /// PropertyHasChanged runs only on a real change. That call marks the object dirty,
        /// rechecks the rules tied to this property and raises PropertyChanged.
        /// </summary>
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
                if (value == null) value = string.Empty;
                if (!_Name.Equals(value))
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
                if (!_Title.Equals(value))
                {
                    _Title = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _ShortName = string.Empty;
        public string ShortName
        {
            get
            {
                CanReadProperty("ShortName", true);
                return _ShortName;
            }
            set
            {
                CanWriteProperty("ShortName", true);
                if (value == null) value = string.Empty;
                if (!_ShortName.Equals(value))
                {
                    _ShortName = value;
                    PropertyHasChanged();
                }
            }
        }
        private System.Nullable<double>  _ManualOrder;
        public System.Nullable<double>  ManualOrder
        {
            get
            {
                CanReadProperty("ManualOrder", true);
                return _ManualOrder;
            }
            set
            {
                CanWriteProperty("ManualOrder", true);
                // The != on a nullable double treats two nulls as equal, so setting null over null
                // changes nothing, while null over 2.5 counts as a change.
                if (_ManualOrder != value)
                {
                    _ManualOrder = value;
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
                if (!_Config.Equals(value))
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Starts as DateTime.MinValue, but each constructor replaces it with the extension
        /// default, the current local time.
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
                if (!_DTS.Equals(value))
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _UsrID = string.Empty;
        public string UsrID
        {
            get
            {
                CanReadProperty("UsrID", true);
                return _UsrID;
            }
            set
            {
                CanWriteProperty("UsrID", true);
                if (value == null) value = string.Empty;
                if (!_UsrID.Equals(value))
                {
                    _UsrID = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Eight bytes read from the LastChanged column and replaced by the value that Folder.Add
        /// or Folder.Update returns. Update also passes it by ref.
        /// </summary>
        private byte[] _LastChanged = new byte[8];

        private int _ParentID;
        public int ParentID
        {
            get
            {
                CanReadProperty("ParentID", true);
                // When a parent object is held, its FolderID wins over the stored ID.
                if (_MyParent != null) _ParentID = _MyParent.FolderID;
                return _ParentID;
            }
        }
        private Folder _MyParent;
        public Folder MyParent
        {
            get
            {
                CanReadProperty("MyParent", true);
                // The parent is loaded only when its ID differs from this folder's own ID. A
                // folder with FolderID 1 and ParentID 1 returns null here instead of loading
                // itself as its own parent.
                if (_MyParent == null && _ParentID != _FolderID)
                    _MyParent = Folder.Get(_ParentID);
                return _MyParent;
            }
            set
            {
                CanWriteProperty("MyParent", true);
                // Compares by reference and then updates both the object and the ID field, so
                // ParentID and MyParent stay consistent.
                if (!Object.ReferenceEquals(_MyParent, value))
                {
                    _MyParent = value;
                    _ParentID = value.FolderID;
                    PropertyHasChanged();
                }
            }
        }

        private int _DBID;
        public int DBID
        {
            get
            {
                CanReadProperty("DBID", true);
                // A held Connection supplies the ID, the same way FolderID and ParentID are
                // refreshed.
                if (_MyConnection != null) _DBID = _MyConnection.DBID;
                return _DBID;
            }
        }
        private Connection _MyConnection;
        public Connection MyConnection
        {
            get
            {
                CanReadProperty("MyConnection", true);
                // Loads the Connection on first read when DBID is not 0 and caches it.
                if (_MyConnection == null && _DBID != 0)
                    _MyConnection = Connection.Get(_DBID);
                return _MyConnection;
            }
            set
            {
                CanWriteProperty("MyConnection", true);
                // Stores the new object and copies its DBID, then marks the change.
                if (!Object.ReferenceEquals(_MyConnection, value))
                {
                    _MyConnection = value;
                    _DBID = value.DBID;
                    PropertyHasChanged();
                }
            }
        }

        #endregion

        #region Read Only Properties

        /// <summary>
        /// These values are copied from the joined reader columns in Fetch and are not refreshed
        /// when MyConnection is later set to another connection.
        /// </summary>
        public string Connection_Name { get { CanReadProperty("Connection_Name", true); return _Connection_Name; } }
        private string _Connection_Name = string.Empty;
        public string Connection_Title { get { CanReadProperty("Connection_Title", true); return _Connection_Title; } }
        private string _Connection_Title = string.Empty;
        public string Connection_ConnectionString { get { CanReadProperty("Connection_ConnectionString", true); return _Connection_ConnectionString; } }
        private string _Connection_ConnectionString = string.Empty;
        public int Connection_ServerType { get { CanReadProperty("Connection_ServerType", true); return _Connection_ServerType; } }
        private int _Connection_ServerType;
        public string Connection_Config { get { CanReadProperty("Connection_Config", true); return _Connection_Config; } }
        private string _Connection_Config = string.Empty;
        public DateTime Connection_DTS { get { CanReadProperty("Connection_DTS", true); return _Connection_DTS; } }
        private DateTime _Connection_DTS = new DateTime();
        public string Connection_UsrID { get { CanReadProperty("Connection_UsrID", true); return _Connection_UsrID; } }
        private string _Connection_UsrID = string.Empty;

        #endregion

        #region Extra Code
        /// <summary>
        /// A per-instance reentry guard for HasBrokenRules; it is not serialized because it only
        /// matters during one call.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;
        protected override object GetIdValue()
        {
            return MyFormatFolderUnique;
        }

        #region IsDirty
        public override bool IsDirty
        {
            get
            {
                // The object's own edits are checked first; only if there are none are the linked
                // Folder and Connection searched, with a fresh visited list.
                if (base.IsDirty) return true;
                return IsDirtyList(new List<object>());
            }
        }
        public bool IsDirtyList(List<object> list)
        {
            // The visited list stops endless recursion when linked objects refer back to this one.
            // A second visit returns only this object's own dirty flag, and the || stops at the
            // first dirty object found.
            if (base.IsDirty || list.Contains(this)) return base.IsDirty;
            list.Add(this);
            return
                (_MyFolder != null && _MyFolder.IsDirtyList(list)) ||
                (_MyConnection != null && _MyConnection.IsDirtyList(list));
        }
        #endregion

        #region IsValid
        public override bool IsValid
        {
            get
            {
                // Each call starts with an empty visited list, so every check walks the whole
                // linked graph again.
                return IsValidList(new List<object>());
            }
        }
        public bool IsValidList(List<object> list)
        {
            // A new object that has not been edited counts as valid even with broken rules, so a
            // freshly created child with an empty Name passes this test.
            if (list.Contains(this)) return IsNew && !IsDirty || base.IsValid;
            list.Add(this);
            // Valid only when this object and every loaded Folder and Connection pass; objects
            // that are not loaded are treated as valid.
            return
                (IsNew && !IsDirty || base.IsValid) &&
                (_MyFolder == null || _MyFolder.IsValidList(list)) &&
                (_MyConnection == null || _MyConnection.IsValidList(list));
        }
        #endregion

        #region HasBrokenRules
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // Returning null on reentry breaks cycles when a linked object leads back here
                // during the search.
                if (_CheckingBrokenRules) return null;
                // The search order is this object, then the linked Folder, then the Connection;
                // the first one with broken rules is returned.
                if (BrokenRulesCollection.Count > 0) return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules HBR = null;
                    if (_MyFolder != null && (HBR = _MyFolder.HasBrokenRules) != null) return HBR;
                    if (_MyConnection != null && (HBR = _MyConnection.HasBrokenRules) != null) return HBR;
                    return HBR;
                }
                finally
                {
                    // The flag is reset in finally, so a thrown exception does not leave this
                    // object stuck returning null.
                    _CheckingBrokenRules = false;
                }
            }
        }
        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules HBR = HasBrokenRules;
                // Equals uses MyFormatFolderUnique, so this branch is taken only when the culprit
                // is this very instance; otherwise the rules of the linked culprit, or null when
                // none is found.
                if (this.Equals(HBR))
                    return BrokenRulesCollection;
                return HBR == null ? null : HBR.BrokenRules;
            }
        }
        #endregion

        #region ICountMe Members and Stuff

        /// <summary>
        /// Static counters for instance tracking. For example, five created and two disposed make
        /// CountNotDisposed 3.
        /// </summary>
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        /// <summary>
        /// This field initializer runs for every constructor, including the reader path, so each
        /// instance is counted once when created.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated
        {
            get { return _CountCreated = _CountCreated + 1; }
        }
        public static int CountCreated { get { return _CountCreated; } }
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
        #endregion

        #region Finalize, IDisposable

        /// <summary>
        /// Counts the object as finalized.
        /// </summary>
        ~FormatFolder()
        {
            // Runs on the garbage collector's finalizer thread whenever an instance is collected,
            // whether or not it was disposed.
            _CountFinalized++;
        }

        /// <summary>
        /// Counts the object as disposed; repeated calls have no further effect.
        /// </summary>
        public void Dispose()
        {
            // The _Disposed flag makes repeated calls count only once.
            if (_Disposed) return;
            // Use _CountDisposed to represent objects that have actually been Disposed.
            _CountDisposed++;
            _Disposed = true;
        }
        private bool _Disposed = false;
        #endregion

        #endregion

        #region Data Access

        /// <summary>
        /// Loads a <see cref="FormatFolder"/> object from the database.
        /// </summary>
        /// <param name="dr"></param>
        private void Fetch(SafeDataReader dr)
        {
        	// Value properties
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatFolder.FetchDR", this.GetHashCode());
        	// Columns are read by name; any failure is logged and rethrown wrapped in
        	// DbCslaException, and MarkOld is skipped.
        	try
            {
                _FolderID = dr.GetInt32("FolderID");
                _ParentID = dr.GetInt32("ParentID");
                _DBID = dr.GetInt32("DBID");
                _Name = dr.GetString("Name");
                _Title = dr.GetString("Title");
                _ShortName = dr.GetString("ShortName");
                // The raw value is cast straight to a nullable double, so the column value must be
                // a double or null.
                _ManualOrder = (double?)dr.GetValue("ManualOrder");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UsrID = dr.GetString("UsrID");
                // Copies exactly 8 bytes into the existing buffer, starting at offset 0.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _Connection_Name = dr.GetString("Connection_Name");
                _Connection_Title = dr.GetString("Connection_Title");
                _Connection_ConnectionString = dr.GetString("Connection_ConnectionString");
                _Connection_ServerType = dr.GetInt32("Connection_ServerType");
                _Connection_Config = dr.GetString("Connection_Config");
                _Connection_DTS = dr.GetDateTime("Connection_DTS");
                _Connection_UsrID = dr.GetString("Connection_UsrID");
        	}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatFolder.FetchDR", ex);
                throw new DbCslaException("FormatFolder.Fetch", ex);
        	}
        	// After a successful read the object is marked as existing and not dirty.
        	MarkOld();
        }

        /// <summary>
        /// Inserts a new <see cref="FormatFolder"/> object in the database.
        /// </summary>
		internal void Insert(Format myFormat)
		{
			// if we're not dirty have no data changes
            if (!base.IsDirty) return;
			// The caller must have put an open SqlConnection under the key "cn" before saving
			// children; the cast fails for any other type.
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // Reading MyParent and MyConnection here may load those objects from the database
            // before Folder.Add is called.
            _LastChanged = Folder.Add(cn, ref _FolderID, MyParent, MyConnection, _Name, _Title, _ShortName, myFormat, _ManualOrder, _Config, _DTS, _UsrID);
			MarkOld();
		}

        /// <summary>
        /// Updates in the database all changes made to the <see cref="FormatFolder"/> object.
        /// </summary>
		internal void Update(Format myFormat)
		{
			// if we're not dirty have no data changes
            if (!base.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // ParentID is read through its property, so a parent set with MyParent is saved by its
            // current ID. A null format is passed on as a null FormatID.
            _LastChanged = Folder.Update(cn, ref _FolderID, ParentID, _DBID, _Name, _Title, _ShortName, (myFormat == null ? (int?)null : myFormat.FormatID), _ManualOrder, _Config, _DTS, _UsrID, ref _LastChanged);
			MarkOld();
		}

        /// <summary>
        /// Self deletes the <see cref="FormatFolder"/> object from database.
        /// </summary>
        internal void DeleteSelf(Format myFormat)
		{
			// if we're not dirty have no data changes
            if (!base.IsDirty) return;
            // if we are "new" we don't have any record in the database
            if (base.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            // In the folder one we don't use a LastChanged
            Folder.Remove(cn, _FolderID);
            // MarkNew turns the object back into a new one, so a later save would insert it again
            // instead of updating it.
            MarkNew();
		}
        #endregion

        #region FormatFolderExtension

        /// <summary>
        /// Supplies the default values used by the constructors: ParentID 1, DBID 1, the current
        /// local time and ObvolorSettings.UserID. The members are virtual so the derived class can
        /// replace them.
        /// </summary>
        [Serializable]
        class extensionBase
        {
            public virtual int DefaultParentID { get { return 1; } }
            public virtual int DefaultDBID { get { return 1; } }
            public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
            public virtual string DefaultUsrID { get { return ObvolorSettings.UserID; } }
            public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddValidationRules(ValidationRules rules) { }
            public virtual void AddInstanceValidationRules(ValidationRules rules) { }
        }
        /// <summary>
        /// The class the object actually uses; it overrides nothing, so every default comes from
        /// extensionBase.
        /// </summary>
        [Serializable]
        class FormatFolderExtension : extensionBase
        {}
        #endregion
	}
    #region Converter

    /// <summary>
    /// Attached to FormatFolder through the TypeConverter attribute, so property grids can expand
    /// the object's properties.
    /// </summary>
    class FormatFolderConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // A conversion to string uses ToString, and any other target type falls through to the
            // expandable base converter.
            if (destType == typeof(string) && value is FormatFolder)
            {
                return ((FormatFolder)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
}
