using System;
using System.ComponentModel;
using System.Reflection;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data.SqlClient;
using Jaldalin.Base.Library;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A child object for one user's membership in a group: dates, config and audit fields, plus
    /// read-only copies of the user's columns from the fetched row. Its parent Group saves it
    /// through Insert, Update and DeleteSelf.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(GroupMembershipConverter))]
    public class GroupMembership : BusinessBase<GroupMembership>, IVEHasBrokenRules, IDisposable
    {
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        } string _ErrorMessage = "";

        #region Business Methods

        private int _UGID = 0;
        [System.ComponentModel.DataObjectField(true, true)]
        public int UGID
        {
            // When a Membership is loaded, its UGID takes precedence and is copied into the field
            // on every read.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UGID", true);
                if (_MyMembership != null)
                    _UGID = _MyMembership.UGID;
                return _UGID;
            }
        }
        private Membership _MyMembership = null;
        [System.ComponentModel.DataObjectField(true, true)]
        public Membership MyMembership
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyMembership", true);
                // Loaded lazily on first read, and only for a nonzero id. With an id of 0 this
                // stays null.
                if (_MyMembership == null && _UGID != 0)
                    _MyMembership = Membership.Get(_UGID);
                return _MyMembership;
            }
        }

        private int _UID = 0;
        public int UID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UID", true);
                // A loaded MyUser decides the UID, so the field follows the user that was last
                // assigned.
                if (_MyUser != null)
                    _UID = _MyUser.UID;
                return _UID;
            }
        }
        private User _MyUser = null;
        public User MyUser
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                CanReadProperty("MyUser", true);
                // Lazy load by UID. No lookup is made while UID is 0.
                if(_MyUser == null && _UID != 0)
                    _MyUser = User.Get(_UID);
                return _MyUser;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("MyUser", true);
                // Reference comparison, so assigning the same user does not mark the object dirty.
                // UID is copied as well because Update sends _UID, while Insert sends _MyUser.
                if (_MyUser != value)
                {
                    _MyUser = value;
                    _UID = value.UID;
                    PropertyHasChanged();
                }
            }
        }
        private string _StartDate = string.Empty;
        public string StartDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("StartDate", true);
                return _StartDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("StartDate", true);
                // Null becomes empty. Text that SmartDate parses is replaced by SmartDate's
                // formatted text. Unparseable text is kept as typed so StartDateValid can report
                // it.
                if (value == null)
                    value = string.Empty;
                _StartDate = value;
                try 
                {
                    SmartDate tmp = new SmartDate(value);
                    if (_StartDate != tmp.ToString())
                    {
                        _StartDate = tmp.ToString();
                    }
                }
                catch 
                {
                }
                // Called even when the value is unchanged, so any assignment marks the object
                // dirty and reruns its rules.
                PropertyHasChanged();
            }
        }
        private string _EndDate = string.Empty;
        public string EndDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("EndDate", true);
                return _EndDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("EndDate", true);
                if (value == null)
                    value = string.Empty;
                // Same normalization as StartDate. Unlike StartDate, EndDate has no required rule,
                // only the parse check.
                _EndDate = value;
                try
                {
                    SmartDate tmp = new SmartDate(value);
                    if (_EndDate != tmp.ToString())
                    {
                        _EndDate = tmp.ToString();
                    }
                }
                catch
                {
                }
                PropertyHasChanged();
            }
        }
        private string _Config = string.Empty;
        public string Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Config", true);
                if (value == null)
                    value = string.Empty;
                if (_Config != value)
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }
        private DateTime _DTS = new DateTime();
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
                if (_DTS != value)
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _UsrID = string.Empty;
        public string UsrID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UsrID", true);
                return _UsrID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("UsrID", true);
                if (value == null)
                    value = string.Empty;
                if (_UsrID != value)
                {
                    _UsrID = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Eight bytes read from the LastChanged column. Update sends it back, and both Insert and
        /// Update replace it with the value the save returns.
        /// </summary>
        private byte[] _LastChanged = new byte[8];
        /// <summary>
        /// The User_ fields come only from the fetched row. Setting MyUser does not refresh them,
        /// and a new object leaves them empty.
        /// </summary>
        private string _User_UserID = string.Empty;
        public string User_UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_UserID", true);
                return _User_UserID;
            }
        }
        private string _User_FirstName = string.Empty;
        public string User_FirstName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_FirstName", true);
                return _User_FirstName;
            }
        }
        private string _User_MiddleName = string.Empty;
        public string User_MiddleName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_MiddleName", true);
                return _User_MiddleName;
            }
        }
        private string _User_LastName = string.Empty;
        public string User_LastName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_LastName", true);
                return _User_LastName;
            }
        }
        private string _User_Suffix = string.Empty;
        public string User_Suffix
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_Suffix", true);
                return _User_Suffix;
            }
        }
        private string _User_CourtesyTitle = string.Empty;
        public string User_CourtesyTitle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_CourtesyTitle", true);
                return _User_CourtesyTitle;
            }
        }
        private string _User_PhoneNumber = string.Empty;
        public string User_PhoneNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_PhoneNumber", true);
                return _User_PhoneNumber;
            }
        }
        private string _User_CFGName = string.Empty;
        public string User_CFGName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_CFGName", true);
                return _User_CFGName;
            }
        }
        private string _User_UserLogin = string.Empty;
        public string User_UserLogin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_UserLogin", true);
                return _User_UserLogin;
            }
        }
        private string _User_UserName = string.Empty;
        public string User_UserName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_UserName", true);
                return _User_UserName;
            }
        }
        private string _User_Config = string.Empty;
        public string User_Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_Config", true);
                return _User_Config;
            }
        }
        private DateTime _User_DTS = new DateTime();
        public DateTime User_DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_DTS", true);
                return _User_DTS;
            }
        }
        private string _User_UsrID = string.Empty;
        public string User_UsrID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("User_UsrID", true);
                return _User_UsrID;
            }
        }
        #endregion

        #region IsDirty

        /// <summary>
        /// Identity is a per-instance counter, not UGID. Equality therefore stays stable when
        /// Insert writes back a new UGID, and two instances never match by key.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyGroupMembershipUnique;
        }

        /// <summary>
        /// Gets a value indicating whether this object's data has been changed.
        /// </summary>
        public override bool IsDirty
        {
            // test if this object, any of our children, or any of our deleted children
            // are dirty. If this object or any child is dirty return true
            get
            {
                // start with simple call to Is[Property]Dirty to see if this
                // object is dirty. If true they exit with true value 
                if (base.IsDirty) return true;
                // I am clean (not dirty) since objects have checked themselves first
                // must call test objects to see if they are dirty.
                return IsDirtyList(new System.Collections.Generic.List<object>());
            }
        }
        /// <summary>
        /// The list holds objects already visited, so a path from MyUser back to this membership
        /// stops instead of recursing forever. A user that was never loaded counts as clean.
        /// </summary>
        public bool IsDirtyList(System.Collections.Generic.List<object> list)
        {
            if (list.Contains(this) || base.IsDirty)
                return base.IsDirty;
            list.Add(this);
            bool isDirty = base.IsDirty;

            // test my list objects
            if (_MyUser != null && _MyUser.IsDirtyList(list)) isDirty = true;

            return isDirty;
        }
        #endregion IsDirty

        #region IsValid

        /// <summary>
        /// Gets a value indicating whether this object is currently in a valid state
        /// (has no broken validation rules).
        /// </summary>
        public override bool IsValid
        {
            get { return IsValidList(new System.Collections.Generic.List<object>()); }
        }
        /// <summary>
        /// A new object with no edits counts as valid even if its rules are broken. Visited objects
        /// are tracked as in IsDirtyList.
        /// </summary>
        public bool IsValidList(System.Collections.Generic.List<object> list)
        {
            if (list.Contains(this))
                return (this.IsNew && !IsDirty) || base.IsValid;
            else
            {
                list.Add(this);
                // test if this object is valid and all child objects
                return ((this.IsNew && !IsDirty) || base.IsValid) &&
                    // check each of my child objects (if any) 
                    (_MyUser == null || _MyUser.IsValidList(list));
            }
        }
        #endregion IsValid


        #region Broken Rules
        [NonSerialized()]
        bool _CheckingBrokenRules = false;
        /// <summary>
        /// Gets a collection of broken business and/or validation rules.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get 
            {
                // Reentrancy guard: if checking the user's rules leads back here, this returns
                // null instead of looping.
                if (_CheckingBrokenRules) return null;// these are going to be retrived in the BrokenRules
                // This object's own broken rules are reported first. The user is checked only when
                // this object has none.
                if (BrokenRulesCollection.Count > 0) return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules ret =null;
                    if (_MyUser != null && (ret = _MyUser.HasBrokenRules) != null)
                        return ret;
                    return ret;
                }
                finally { _CheckingBrokenRules = false; }
            }
        }
        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get 
            {
                // Yields the rules of whichever object reported first, this one or its user, or
                // null when neither has broken rules.
                IVEHasBrokenRules tmp = HasBrokenRules;
                if (this.Equals(tmp))
                    return BrokenRulesCollection;
                return (tmp != null) ? tmp.BrokenRules : null;
            }
        }
        /// <summary>
        /// Override this method to add validation rules to the object.
        /// </summary>
        /// <remarks>
        /// Validation rules encapsulate small units of logic that determine if
        /// the business object's property values are valid.
        /// To add a rule, invoke the ValidationRules.AddRule() method in your
        /// overridden version of the AddBusinessRules() method.
        /// For instance,
        /// <code>
        /// ValidationRules.AddRule(MyRuleMethod, "MyProperty");
        /// </code>
        /// AddRule() expects a reference to a rule method and the primary property
        /// that the rule will affect. If your rule uses other properties, 
        /// you can provide a string array of the names of those properties by using 
        /// the overload AddRule(Csla.Validation.RuleHandler rule, params string[] properties).
        /// You can also provide additional arbitrary values as a string or
        /// any other datatype in the final parameter which will be passed to 
        /// the rule method in Csla.Validation.RuleArgs.
        /// </remarks>
        protected override void AddBusinessRules()
        {
            // add all business rules
            ValidationRules.AddRule<GroupMembership>(MyUserRequired, "MyUser");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "StartDate");
            ValidationRules.AddRule<GroupMembership>(StartDateValid, "StartDate");
            ValidationRules.AddRule<GroupMembership>(EndDateValid, "EndDate");
            // Config may be up to 1073741823 characters. UsrID is required and capped at 100.
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired,"UsrID");
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength,new Csla.Validation.CommonRules.MaxLengthRuleArgs("UsrID",100));

        }

        /// <summary>
        /// Checks the stored text, so it sees exactly what the setter kept, including unparseable
        /// input. Any exception from SmartDate.StringToDate breaks the rule with "Invalid Date".
        /// </summary>
        private static bool StartDateValid(GroupMembership target, RuleArgs e)
        {
            try
            {
                DateTime dtsTmp = SmartDate.StringToDate(target._StartDate);
            }
            catch
            {
                e.Description = "Invalid Date";
                return false;
            }
            return true;
        }

        private static bool EndDateValid(GroupMembership target, RuleArgs e)
        {
            try
            {
                DateTime dtsTmp = SmartDate.StringToDate(target._EndDate);
            }
            catch
            {
                e.Description = "Invalid Date";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes when either a user id or a user object is present. The parameterless constructor
        /// leaves both unset, so the rule starts broken until MyUser is assigned.
        /// </summary>
        private static bool MyUserRequired(GroupMembership target, RuleArgs e)
        {
            if (target._UID == 0 && target._MyUser == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }

        #endregion // Broken Rules
        
        /// <summary>
        /// No authorization rules are registered, and every static Can check below returns true.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }
        #region Authorization Rules

        /// <summary>
        /// Returns a value indicating whether the current user is authorized
        /// to create objects of this type.
        /// </summary>
        /// <returns>
        /// True if the user can create new objects; otherwise false.
        /// </returns>
        /// <remarks>
        /// Use this method to determine if the user should even have a New()
        /// method to use to create a new object of this type, and is
        /// generally used to enable or disable UI objects or controls.
        /// </remarks>
        public static bool CanAddObject()
        {
            return true;
        }

        /// <summary>
        /// Returns a value indicating whether the current user is authorized
        /// to retrieve objects of this type.
        /// </summary>
        /// <returns>
        /// True if the user can retrieve objects; otherwise false.
        /// </returns>
        /// <remarks>
        /// Use this method to determine if the user should even have a Get()
        /// method to use to retrieve an object of this type, and is
        /// generally used to enable or disable UI objects or controls.
        /// </remarks>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Returns a value indicating whether the current user is authorized
        /// to delete objects of this type.
        /// </summary>
        /// <returns>
        /// True if the user can delete objects; otherwise false.
        /// </returns>
        /// <remarks>
        /// Use this method to determine if the user should even have a Delete()
        /// method to use to delete an object of this type, and is
        /// generally used to enable or disable UI objects or controls.
        /// </remarks>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// Returns a value indicating whether the current user is authorized
        /// to change objects of this type.
        /// </summary>
        /// <returns>
        /// True if the user can change objects; otherwise false.
        /// </returns>
        /// <remarks>
        /// Use this method to determine if the user should even have a Save()
        /// method to use to update an object of this type, and is
        /// generally used to enable or disable UI objects or controls.
        /// </remarks>
        public static bool CanEditObject()
        {
            return true;
        }
        #endregion
        public int CurrentEditLevel
        {
            get { return base.EditLevel; }
        }

        /// <summary>
        /// Process-wide counter starting at 1. Each construction takes the next value through the
        /// property below.
        /// </summary>
        private static int _GroupMembershipUnique = 0;
        private static int GroupMembershipUnique
        {
            get { return _GroupMembershipUnique += 1; }
        }
        private int _MyGroupMembershipUnique = GroupMembershipUnique;
        public int MyGroupMembershipUnique
        {
            get { return _MyGroupMembershipUnique; }
        }

        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="GroupMembership"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="GroupMembership"/>.</returns>
        internal static GroupMembership New(User myUser)
        {
            return new GroupMembership(myUser);
        }

        /// <summary>
        /// The reader must already be on the row to load. This method does not advance it.
        /// </summary>
        internal static GroupMembership Get(SafeDataReader dr)
        {
            return new GroupMembership(dr);
        }
         #endregion // Factory Methods


        #region Constructors

        /// <summary>
        /// Field initializers run before the constructor bodies, so the defaults are ready when the
        /// constructors read them.
        /// </summary>
        private GroupMembershipExtension _GroupMembershipExtension = new GroupMembershipExtension();

        /// <summary>
        /// Used by DataPortal methods to create an instance of this class.
        /// </summary>
        public GroupMembership()
        {
            // Marked as a child so it is saved through its parent. Defaults are assigned straight
            // to the fields, which skips the StartDate setter's normalization and marks nothing
            // dirty. Rules run last so the new object's broken rules are known at once.
            MarkAsChild();
            _UGID = Membership.NextUGID;
            _StartDate = _GroupMembershipExtension.DefaultStartDate;
            _DTS = _GroupMembershipExtension.DefaultDTS;
            _UsrID = _GroupMembershipExtension.DefaultUsrID;
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// Used by DataPortal methods to create an instance of this class.
        /// </summary>
        private GroupMembership(User myUser)
        {
            // Same as the parameterless constructor, except the user is set on the field directly.
            // The UID field stays 0 until the UID property reads it from the user.
            MarkAsChild();
            _UGID = Membership.NextUGID;
            _StartDate = _GroupMembershipExtension.DefaultStartDate;
            _DTS = _GroupMembershipExtension.DefaultDTS;
            _UsrID = _GroupMembershipExtension.DefaultUsrID;
            _MyUser = myUser;
            ValidationRules.CheckRules();
        }
        internal GroupMembership(SafeDataReader dr)
        {
            MarkAsChild();
            // Fetch marks the object old, so a clean, loaded membership is not inserted again.
            Fetch(dr);
        }

        #endregion // Constructors

        #region Factory Support Methods

        private static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }
        }
        public static int CountCreated
        {
            get { return _CountCreated; }
        }
        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        /// <summary>
        /// The finalizer only counts. No resources are released here.
        /// </summary>
        ~GroupMembership()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
        }
        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        /// <summary>
        /// Loads a <see cref="GroupMembership"/> object from the database, based on given criteria.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private void Fetch(SafeDataReader dr)
        {
            // Value properties
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] GroupMembership.FetchDR", GetHashCode());
            try
            {

                _UGID = dr.GetInt32("UGID");
                _UID = dr.GetInt32("UID");
                // A null date column becomes empty text rather than throwing.
                _StartDate = dr.GetSmartDate ("StartDate").Text;
                _EndDate = dr.GetSmartDate("EndDate").Text;
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UsrID = dr.GetString("UsrID");
                // Copies exactly 8 bytes into the existing buffer.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _User_UserID = dr.GetString("User_UserID");
                _User_FirstName = dr.GetString("User_FirstName");
                _User_MiddleName = dr.GetString("User_MiddleName");
                _User_LastName = dr.GetString("User_LastName");
                _User_Suffix = dr.GetString("User_Suffix");
                _User_CourtesyTitle = dr.GetString("User_CourtesyTitle");
                _User_PhoneNumber = dr.GetString("User_PhoneNumber");
                _User_CFGName = dr.GetString("User_CFGName");
                _User_UserLogin = dr.GetString("User_UserLogin");
                _User_UserName = dr.GetString("User_UserName");
                _User_Config = dr.GetString("User_Config");
                _User_DTS = dr.GetDateTime("User_DTS");
                _User_UsrID = dr.GetString("User_UsrID");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("GroupMembership.FetchDR", ex);
                throw new DbCslaException("GroupMembership.Fetch", ex);
            }
            // Marked old only after every column has loaded, so the object starts clean and not
            // new. A failed read throws before this line.
            MarkOld();
        }
        /// <summary>
        /// Inserts a new <see cref="GroupMembership"/> object in the database.
        /// </summary>
        internal void Insert(Group myGroup)
        {
            // Clean objects are skipped. The parent must store its open connection under "cn" in
            // LocalContext before saving children.
            if (!IsDirty)
                return;

            SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
            // UGID is passed by reference so Membership.Add can write the stored id back into this
            // object.
            _LastChanged = Membership.Add(cn, ref _UGID, _MyUser, myGroup, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID);
            MarkOld();
         }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="GroupMembership"/> object.
        /// </summary>
        internal void Update(Group myGroup)
        {
            if (!IsDirty)
                return;

            SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
            // Sends the LastChanged value from the last load or save and keeps the value returned.
            _LastChanged = Membership.Update(cn, ref _UGID,UID, myGroup.GID, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID,ref _LastChanged);
            MarkOld();
        }

        /// <summary>
        /// Removes from the database the <see cref="GroupMembership"/> object.
        /// </summary>
        internal void DeleteSelf(Group myGroup)
        {
            // Returns without touching the database when the object is clean, or when it is new
            // and was never stored.
            if (!IsDirty)
                return;
            if (this.IsNew)
                return;

            SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
            Membership.Remove(cn, _UGID);
            // Marked new after removal, so saving it again goes down the insert path.
            MarkNew();
        }
        #region log
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #endregion // Factory Support Methods

        #region extension
        /// <summary>
        /// Supplies the defaults for new memberships: today's short date text in the current
        /// culture, the local time at construction, and ObvolorSettings.UserID. The rule hooks are
        /// empty.
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            // Default Values
            public virtual string DefaultStartDate
            {
                get { return DateTime.Now.ToShortDateString(); }
            }
            public virtual DateTime DefaultDTS
            {
                get { return DateTime.Now; }
            }
            public virtual string DefaultUsrID
            {
                get { return ObvolorSettings.UserID; }
            }
            // Authorization Rules
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            // Instance Authorization Rules
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            // Validation Rules
            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            // InstanceValidation Rules
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
        }
        [Serializable()]
        private class GroupMembershipExtension : extensionBase
        {
        }
        #endregion // extension
    }
}
