/*
 * Represents one check of a revision as an editable child object, created for a stage or loaded
 * from one data reader row. It is saved through the static Check add, update and remove calls,
 * using the SqlConnection the caller stores in ApplicationContext.LocalContext under "cn". The
 * parent list creates items through New or Get and later calls Insert, Update or DeleteSelf with
 * the owning Revision; each of the three returns at once when the object is not dirty. Dirty,
 * valid and broken-rule queries also descend into the linked Stage, with a visited list or a flag
 * that stops them when objects refer back to each other. Static counters track how many instances
 * were created, disposed and finalized.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;
using Jaldalin.Base.Library;
using Csla.Security;
using log4net;
using System.Reflection;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// RevisionCheck (editable child object).<br/>
    /// This is a generated <see cref="RevisionCheck"/> business object.
    /// </summary>
    [TypeConverter(typeof(RevisionCheckConverter))]
    [Serializable()]
    public class RevisionCheck : BusinessBase<RevisionCheck>, IVEHasBrokenRules, IDisposable
	{
        /// <summary>
        /// One logger per class, named after the declaring type; Fetch uses it for debug tracing
        /// and for error output.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); 

		private string _ErrorMessage = string.Empty;
		public string ErrorMessage { get { return _ErrorMessage; } }

		#region Business Properties and Methods


		#region Properties

		//----- CheckID -----
		private int _CheckID;
		/// <summary>
		/// When a Check object is cached, its id wins and is copied into the field. Otherwise the
		/// stored value is returned: Check.NextCheckID for a new object, the row value after Fetch,
		/// or whatever Check.Add wrote back through its ref argument.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int CheckID
		{
			get 
			{
				CanReadProperty("CheckID", true);
				if (_MyCheck != null) _CheckID = _MyCheck.CheckID;
				return _CheckID;
			}
		}

		//----- My Check -----
		private Check _MyCheck;
		[System.ComponentModel.DataObjectField(true, true)]
		public Check MyCheck
		{
			// Loads the Check lazily by id and caches it. It returns null when nothing is cached
			// and the id is zero.
			get
			{
				CanReadProperty("MyCheck", true);
				if (_MyCheck == null && _CheckID != 0)
					_MyCheck = Check.Get(_CheckID);
				return _MyCheck;
			}
		}

		//----- StageID -----
		private int _StageID;
		public int StageID
		{
			// Kept in step with the cached Stage, so a stage assigned through MyStage is reflected
			// here and in what Update sends to the database.
			get
			{
				CanReadProperty("StageID", true);
				if (_MyStage != null) _StageID = _MyStage.StageID;
				return _StageID;
			}
		}

		//----- My Stage -----
		private Stage _MyStage;
		public Stage MyStage
		{
			// Loaded lazily through Stage.GetJustStage when only the id is known. The result is
			// cached, so later reads reuse the same Stage object.
			get
			{
				CanReadProperty("MyStage", true);
				if (_MyStage == null && _StageID != 0)
					_MyStage = Stage.GetJustStage(_StageID);
				return _MyStage;
			}
			// Stores both the reference and its StageID so MyStageRequired and StageID agree.
			// PropertyHasChanged then marks the object dirty and reruns its rules. Assigning the
			// reference already held changes nothing.
			set
			{
				CanWriteProperty("MyStage",true);
				if (_MyStage != value)
				{
					_MyStage = value;
					_StageID = value.StageID;
					PropertyHasChanged();
				}
			}
		}

		//----- ConsistencyChecks -----
		private string _ConsistencyChecks = string.Empty;
		public string ConsistencyChecks
		{
			get 
			{
				CanReadProperty("ConsistencyChecks", true);
				return _ConsistencyChecks;
			}
			// Null is turned into an empty string before the comparison, so the field never holds
			// null and the max-length rule always has a string to measure.
			set
			{
				CanWriteProperty("ConsistencyChecks", true);
				if (value == null) value = string.Empty;
				if (_ConsistencyChecks != value)
				{
                    _ConsistencyChecks = value;
					PropertyHasChanged();
				}
			}
		}

		//----- DTS -----
		private DateTime _DTS = new DateTime();
		/// <summary>
		/// New objects start from the extension's DefaultDTS, the current local time. Fetch
		/// replaces it with the stored value.
		/// </summary>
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

		//----- UserID -----
		private string _UserID = string.Empty;
		public string UserID
		{
			get 
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			// Null becomes empty, which the StringRequired rule on UserID then reports as broken.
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

		//----- LastChanged -----
		private Byte[] _LastChanged = new Byte[8];

		//----- Stage_Name -----
		private string _Stage_Name = string.Empty;
		/// <summary>
		/// Only Fetch assigns the Stage_ fields, from joined columns of the row. They keep those
		/// values and do not follow a later MyStage assignment.
		/// </summary>
		public string Stage_Name
		{
			get 
			{
				CanReadProperty("Stage_Name", true);
				return _Stage_Name;
			}
		}
       
		//----- Stage_Description -----
		private string _Stage_Description = string.Empty;
		public string Stage_Description
		{
			get 
			{
				CanReadProperty("Stage_Description", true);
				return _Stage_Description;
			}
		}
       
		//----- Stage_IsApproved -----
		private int _Stage_IsApproved = new int();
		public int Stage_IsApproved
		{
			get 
			{
				CanReadProperty("Stage_IsApproved", true);
				return _Stage_IsApproved;
			}
		}
       
		//----- Stage_DTS -----
		private DateTime _Stage_DTS = new DateTime();
		public DateTime Stage_DTS
		{
			get 
			{
				CanReadProperty("Stage_DTS", true);
				return _Stage_DTS;
			}
		}
       
		//----- Stage_UserID -----
		private string _Stage_UserID = string.Empty;
		public string Stage_UserID
		{
			get 
			{
				CanReadProperty("Stage_UserID", true);
				return _Stage_UserID;
			}
		}
		#endregion
		#endregion
       
        #region Extensibility Method Calls

		//----- GetIdValue -----
		protected override object GetIdValue()
		{
			// Identity for the base class is the per-instance sequence number, not CheckID. Two
			// objects carrying the same CheckID still count as different objects.
			return MyRevisionCheckUnique;
		}

		#endregion

		#region Child Stuff
		/// <summary>
		/// Re-entry guard for HasBrokenRules. It is excluded from serialization because it only
		/// matters during a single call.
		/// </summary>
		[NonSerialized]
        private bool _CheckingBrokenRules = false;
		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				// Own changes are checked first. Otherwise a fresh visited list starts the walk
				// into the linked Stage.
				return IsDirtyList(new List<object>());
			}
		}

		public bool IsDirtyList(List<object> list)
		{
			// An object already in the list returns its own dirty state without descending again,
			// which ends the walk when a Stage leads back to this object.
			if (base.IsDirty || list.Contains(this)) return base.IsDirty;
			list.Add(this);

			return
				base.IsDirty ||
				(_MyStage != null && _MyStage.IsDirtyList(list)) ||
				false;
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

			// A new object that has not been edited counts as valid even with broken rules. A
			// revisited object applies only this local test.
			if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);

			return
				((IsNew && !IsDirty) || base.IsValid) &&
				(_MyStage == null || _MyStage.IsValidList(list)) &&
				true;
		}
		/// <summary>
		/// Returns this object when its own rules are broken, otherwise the first broken-rule
		/// source found under MyStage, otherwise null. While the flag is set, a call that comes
		/// back to this object returns null instead of recursing.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if (BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
                    IVEHasBrokenRules brokenRulesObject =  null;
					if (_MyStage != null && ( brokenRulesObject = _MyStage.HasBrokenRules) != null) return brokenRulesObject;
					return brokenRulesObject;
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
				IVEHasBrokenRules vehbr = HasBrokenRules;
				// Shows this object's own collection when it is the source, the source's
				// collection when another object is, and null when no rule is broken.
				return this.Equals(vehbr) ? BrokenRulesCollection : (vehbr != null ? vehbr.BrokenRules : null);
			}
		}
		#endregion

		#region Validation Rules

		protected override void AddBusinessRules()
		{
			// MyStage must be set, ConsistencyChecks may be at most 1073741823 characters, and
			// UserID is required with at most 100 characters.
			ValidationRules.AddRule<RevisionCheck>(MyStageRequired, "MyStage");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("ConsistencyChecks", 1073741823));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));
		}

        private static bool MyStageRequired(RevisionCheck target, RuleArgs e)
        {
            // The rule passes if either the id or the reference is present, so a fetched object
            // with only StageID loaded is valid without loading the Stage.
            if (target._StageID == 0 && target._MyStage == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }

		#endregion

		#region Authorization Rules

		/// <summary>
		/// No per-property authorization is defined, and every static Can* method returns true, so
		/// every action is allowed.
		/// </summary>
		protected override void AddAuthorizationRules()
		{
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

		public static bool CanEditObject()
		{
			return true;
		}

		#endregion

		#region Level 2 Distance

		/// <summary>
		/// Exposes the base class's protected EditLevel to callers.
		/// </summary>
		public int CurrentEditLevel { get { return EditLevel; } }

		#endregion

		#region Factory Methods

		#region Local Definitions
		/// <summary>
		/// Shared counter. Each instance takes the next value in its field initializer, so the
		/// first object gets 1 and the second gets 2.
		/// </summary>
		private static int _RevisionCheckUnique = 0;
		private static int RevisionCheckUnique { get { return ++_RevisionCheckUnique; } }
		private int _MyRevisionCheckUnique = RevisionCheckUnique;
		public int MyRevisionCheckUnique { get { return _MyRevisionCheckUnique; } }
		#endregion

		/// <summary>
		/// Factory method. Creates a new <see cref="RevisionCheck"/> object.
		/// </summary>
		/// <returns>A reference to the created <see cref="RevisionCheck"/> object.</returns>
		internal static RevisionCheck New(Stage myStage)
		{
			// Used by RevisionChecks.Add, which appends the result to the list.
			return new RevisionCheck(myStage);
		}

		/// <summary>
		/// Factory method. Loads a <see cref="RevisionCheck"/> object from the given <see cref="SafeDataReader"/>.
		/// </summary>
		/// <returns>A reference to the fetched <see cref="RevisionCheck"/> object.</returns>
		internal static RevisionCheck Get(SafeDataReader dr)
		{
			// Used by RevisionChecks.Fetch once for each row of the reader.
			return new RevisionCheck(dr);
		}
		#endregion

		#region Constructor

	    /// <summary>
	    /// Field initializers, including the extension instance, have already run here. CheckRules
	    /// at the end makes MyStageRequired report at once, because no stage is set.
	    /// </summary>
	    public RevisionCheck() 
		{ 
			// Use Factory methods instead
			MarkAsChild();
			_CheckID = Check.NextCheckID;
			_DTS = _RevisionCheckExtension.DefaultDTS;
			_UserID = _RevisionCheckExtension.DefaultUserID;
            ValidationRules.CheckRules();
		}

		/// <summary>
		/// Same defaults as the parameterless constructor. The stage is stored before CheckRules,
		/// so MyStageRequired passes when a stage is given.
		/// </summary>
		private RevisionCheck(Stage myStage) 
		{ 
			// Use Factory methods instead
			MarkAsChild();
			_CheckID = Check.NextCheckID;
			_DTS = _RevisionCheckExtension.DefaultDTS;
			_UserID = _RevisionCheckExtension.DefaultUserID;
			_MyStage = myStage;
            ValidationRules.CheckRules();
		}

		internal RevisionCheck(SafeDataReader dr)
		{
			MarkAsChild();
			// Fetch ends with MarkOld, so a loaded object is treated as existing and clean.
			Fetch(dr);
		}
		#endregion

		#region Object Counting

		/// <summary>
		/// _CountWhenCreated raises _CountCreated for every instance. The finalizer and Dispose
		/// raise their own counters, and Dispose counts each object only once.
		/// </summary>
		private bool _Disposed = false;
			private static int _CountDisposed = 0;

		private static int _CountCreated = 0;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

			private static int _CountFinalized = 0;
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~RevisionCheck() 
        { 
            _CountFinalized++; 
        }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#endregion

		#region Extensibility Method Definitions

		/// <summary>
		/// Supplies DefaultDTS and DefaultUserID to the constructors. It is a field initializer, so
		/// it exists before either constructor body reads it.
		/// </summary>
		private RevisionCheckExtension _RevisionCheckExtension = new RevisionCheckExtension();
		#endregion

		#region Data Access

		// called to load data after object creation
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionCheck.FetchDR", GetHashCode());
			// Value properties
			try
			{
				// Any failure while reading a column is logged and rethrown wrapped in
				// DbCslaException, and MarkOld is then not reached.
				_CheckID = dr.GetInt32("CheckID");
				_StageID = dr.GetInt32("StageID");
				_ConsistencyChecks = dr.GetString("ConsistencyChecks");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies up to 8 bytes of the row's LastChanged value into the preallocated
				// buffer. Update later sends this buffer back.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_Stage_Name = dr.GetString("Stage_Name");
				_Stage_Description = dr.GetString("Stage_Description");
				_Stage_IsApproved = dr.GetInt32("Stage_IsApproved");
				_Stage_DTS = dr.GetDateTime("Stage_DTS");
				_Stage_UserID = dr.GetString("Stage_UserID");
			}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionCheck.FetchDR", ex);
                throw new DbCslaException("RevisionCheck.Fetch", ex);
            }
			MarkOld();
		}

		// called when inserting a new object
		internal void Insert(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// Check.Add may rewrite _CheckID through the ref argument and returns the new
			// LastChanged value. MarkOld then routes later saves to Update.
			_LastChanged = Check.Add(cn, ref _CheckID, myRevision, _MyStage, _ConsistencyChecks, _DTS, _UserID);
			MarkOld();
		}

		// called when updating an existing object
		internal void Update(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// Sends StageID through the property, so a stage assigned since the fetch is written.
			// The stored LastChanged goes in by ref and is replaced by the returned value.
			_LastChanged = Check.Update(cn, ref _CheckID, myRevision.RevisionID, StageID, _ConsistencyChecks, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}

		// called when deleting self
		internal void DeleteSelf(Revision myRevision)
		{
			// if we're not dirty then don't update the database
			if (!IsDirty) return;
			// if we're new there is nothing to delete
			if (IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// tell the database to delete us
			Check.Remove(cn, _CheckID);
			// After the row is removed, the object is marked new again, so saving it later would
			// go through Insert.
			MarkNew();
		}
		#endregion
        #region business extension

        /// <summary>
        /// Default values for new objects: DefaultDTS is the current local time and DefaultUserID
        /// comes from ObvolorSettings.UserID. The rule hooks have empty bodies.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            // edit this define new default values.
            public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
            public virtual string DefaultUserID { get { return ObvolorSettings.UserID; } }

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

        /// <summary>
        /// Keeps every default of extensionBase unchanged.
        /// </summary>
        [Serializable]
        private class RevisionCheckExtension : extensionBase
        {
        }

        #endregion

    }

	class RevisionCheckConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Turns a RevisionCheck into its ToString text for display. Every other conversion goes to
		/// ExpandableObjectConverter, which lets property grids expand the object.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionCheck)
			{
				return ((RevisionCheck)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
