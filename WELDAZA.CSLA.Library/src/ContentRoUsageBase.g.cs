using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;
namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// public commented base class ContentRoUsage (editable child object).<br />
    /// This is a generated base class of <see cref="ContentRoUsage"/> business object.
    /// </summary>
	[Serializable]
	[TypeConverter(typeof(ContentRoUsageConverter))]
	public partial class ContentRoUsage : BusinessBase<ContentRoUsage>, IVEHasBrokenRules, IDisposable
    {
        #region Validation Rules
        private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}

	    /// <summary>
	    /// Gets the ROUsageID property;.
	    /// </summary>
        [System.ComponentModel.DataObjectField(true,true)]
        public int ROUsageID
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("ROUsageID", true);
                    if (_MyRoUsage != null) _ROUsageID = _MyRoUsage.ROUsageID;
				    return _ROUsageID; }
	    }

		int _ROUsageID;

	    /// <summary>
	    /// Gets the MyRoUsage property;.
	    /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public RoUsage MyRoUsage
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("MyRoUsage", true);
                            if (_MyRoUsage == null && _ROUsageID != 0) _MyRoUsage = RoUsage.Get(_ROUsageID);
				    return _MyRoUsage; }

	    }

		RoUsage _MyRoUsage;
	    /// <summary>
	    /// Gets or sets the ROID property;.
	    /// </summary>
	    public string ROID
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("ROID", true);
				    return _ROID; }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set { CanWriteProperty("ROID", true);
                if (value == null) value = string.Empty;
				    if (_ROID != value)
				    {
					    _ROID = value;
					    PropertyHasChanged();
				    }
			    }
	    }

	    /// <summary>
	    /// Gets or sets the Config property;.
	    /// </summary>
	    public string Config
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("Config", true);
				    return _Config; }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set { CanWriteProperty("Config", true);
                if (value == null) value = string.Empty;
				    if (_Config != value)
				    {
					    _Config = value;
					    PropertyHasChanged();
				    }
			    }
	    }

	    /// <summary>
	    /// Gets or sets the DTS property;.
	    /// </summary>
	    public System.DateTime DTS
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("DTS", true);
				    return _DTS; }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set { CanWriteProperty("DTS", true);
				    if (!_DTS.Equals(value))
				    {
					    _DTS = value;
					    PropertyHasChanged();
				    }
			    }
	    }

	    /// <summary>
	    /// Gets or sets the UserID property;.
	    /// </summary>
	    public string UserID
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("UserID", true);
				    return _UserID; }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set { CanWriteProperty("UserID", true);
                if (value == null) value = string.Empty;
				    if (_UserID != value)
				    {
					    _UserID = value;
					    PropertyHasChanged();
				    }
			    }
	    }

	    /// <summary>
	    /// Gets the RODbID property;.
	    /// </summary>
	    public int RODbID
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODbID", true);
                    if (_MyRODb != null) _RODbID = _MyRODb.RODbID;
				    return _RODbID; }
	    }

		int _RODbID;

	    /// <summary>
	    /// Gets or sets the MyRODb property;.
	    /// </summary>
	    public RODb MyRODb
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("MyRODb", true);
                            if (_MyRODb == null && _RODbID != 0) _MyRODb = RODb.Get(_RODbID);
				    return _MyRODb; }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set { CanWriteProperty("MyRODb", true);
				    if (!((object)_MyRODb == (object)value))
				    {
					    _MyRODb = value;
					    _RODbID = value == null ? 0 : value.RODbID;
					    PropertyHasChanged();
				    }
			    }
	    }

		RODb _MyRODb;
	    /// <summary>
	    /// Gets the RODb_ROName.
	    /// </summary>
	    public string RODb_ROName
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_ROName", true);
				    return _RODb_ROName; }
	    }

	    /// <summary>
	    /// Gets the RODb_FolderPath.
	    /// </summary>
	    public string RODb_FolderPath
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_FolderPath", true);
				    return _RODb_FolderPath; }
	    }

	    /// <summary>
	    /// Gets the RODb_DBConnectionString.
	    /// </summary>
	    public string RODb_DBConnectionString
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_DBConnectionString", true);
				    return _RODb_DBConnectionString; }
	    }

	    /// <summary>
	    /// Gets the RODb_Config.
	    /// </summary>
	    public string RODb_Config
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_Config", true);
				    return _RODb_Config; }
	    }

	    /// <summary>
	    /// Gets the RODb_DTS.
	    /// </summary>
	    public System.DateTime RODb_DTS
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_DTS", true);
				    return _RODb_DTS; }
	    }

	    /// <summary>
	    /// Gets the RODb_UserID.
	    /// </summary>
	    public string RODb_UserID
	    {
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get { CanReadProperty("RODb_UserID", true);
				    return _RODb_UserID; }
	    }

		string _ROID = string.Empty;
		string _Config = string.Empty;
		DateTime _DTS = new DateTime();
		string _UserID = string.Empty;
		byte[] _LastChanged = new byte[8];
		string _RODb_ROName = string.Empty;
		string _RODb_FolderPath = string.Empty;
		string _RODb_DBConnectionString = string.Empty;
		string _RODb_Config = string.Empty;
		DateTime _RODb_DTS = new DateTime();
		string _RODb_UserID = string.Empty;

		[NonSerialized]
		private bool _CheckingBrokenRules = false;

	    /// <summary>
	    /// Gets the current edit level of the object.
	    /// </summary>
	    public int CurrentEditLevel { get { return EditLevel; } }

        private static int _ContentRoUsageUnique = 0;
        private static int ContentRoUsageUnique { get { return ++_ContentRoUsageUnique; } }
        private int _MyContentRoUsageUnique = ContentRoUsageUnique;

	    /// <summary>
	    /// Gets MyContentRoUsageUnique (a number unique to an object instance)
	    /// </summary>
	    public int MyContentRoUsageUnique { get { return _MyContentRoUsageUnique; } }

	    /// <summary>
	    /// Returns a value defined by the developer to uniquely identify this instance.
	    /// </summary>
        protected override object GetIdValue()
        {
            return MyContentRoUsageUnique;
        }


        public override bool IsDirty { get { if (base.IsDirty) return true; return IsDirtyList(new List<object>()); } }
        public bool IsDirtyList(List<object> list)
        {
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty ||
			    (_MyRODb != null && _MyRODb.IsDirtyList(list));
		}

		public override bool IsValid { get { return IsValidList(new List<object>()); } }
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				// then it has already been checked
				return (IsNew && !this.IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !this.IsDirty) || base.IsValid) &&
			    (_MyRODb == null || _MyRODb.IsValidList(list));
		}

		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules)
					// don't check within check - avoid endless loops
					return null;
				if (BrokenRulesCollection.Count > 0)
					return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules result = null;
					if (_MyRODb != null && (result = _MyRODb.HasBrokenRules) != null)
					    return result;
					return result;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}

		public Csla.Validation.BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules checkrules = this.HasBrokenRules;
				if (this.Equals(checkrules))
					return BrokenRulesCollection;
				return checkrules != null ? checkrules.BrokenRules : null;
			}
		}

		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "ROID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ROID", 16));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			ValidationRules.AddRule<ContentRoUsage>(MyRODbRequired, "MyRODb");
		}

        static bool MyRODbRequired(ContentRoUsage target, Csla.Validation.RuleArgs e)
        {
            if (target._RODbID == 0 && target._MyRODb == null)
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
        }

        /// <summary>
        /// Checks if the current user can create a new ContentRoUsage object.
        /// </summary>
        /// <returns>A value indicating if the current user has permission to create a new ContentRoUsage object.</returns>
        public static bool CanAddObject()
        {
            return true;
        }

        /// <summary>
        /// Checks if the current user can retrieve ContentRoUsage's properties.
        /// </summary>
        /// <returns>A value indicating if the current user has permission to retrieve ContentRoUsage's properties.</returns>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Checks if the current user can delete a ContentRoUsage object.
        /// </summary>
        /// <returns>A value indicating if the current user has permission to delete a ContentRoUsage object.</returns>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// Checks if the current user can change ContentRoUsage's properties.
        /// </summary>
        /// <returns>A value indicating if the current user has permission to change ContentRoUsage's properties.</returns>
        public static bool CanEditObject()
        {
            return true;
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// Factory method. Creates a new <see cref="ContentRoUsage"/> object.
        /// </summary>
        /// <returns>A reference to the created <see cref="ContentRoUsage"/> object.</returns>
		internal static ContentRoUsage New( string roid, RODb myRODb)
		{
			return new ContentRoUsage(roid, myRODb);
		}

        /// <summary>
        /// Factory method. Loads a <see cref="ContentRoUsage"/> object, based on given parameters.
        /// </summary>
        /// <param name="dr">SafeDataReader to get the data from</param>
        /// <returns>A reference to the fetched <see cref="ContentRoUsage"/> object.</returns>
		internal static ContentRoUsage Get(SafeDataReader dr)
		{
			return new ContentRoUsage(dr);
		}
        #endregion
        #region Constructor
		public ContentRoUsage()
		/* require use of factory method */
		{
			MarkAsChild();
			_ROUsageID = RoUsage.NextROUsageID;
			_DTS = _ContentRoUsageExtension.DefaultDTS;
			_UserID = _ContentRoUsageExtension.DefaultUserID;
			ValidationRules.CheckRules();
		} 
		private ContentRoUsage(string roid, RODb myRODb)
		{
			MarkAsChild();
			_ROUsageID = RoUsage.NextROUsageID;
			_DTS = _ContentRoUsageExtension.DefaultDTS;
			_UserID = _ContentRoUsageExtension.DefaultUserID;
			_ROID = roid;
			_MyRODb = myRODb;
			ValidationRules.CheckRules();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentRoUsage"/> class.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        internal ContentRoUsage(SafeDataReader dr)
        /* require use of factory method */
        {
			MarkAsChild();
			Fetch(dr);
        }
        #endregion
        #region Disposable Pattern
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;

		// implement IDisposable
		private bool _Disposed = false;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private int _CountWhenCreated = ContentRoUsage.IncrementCountCreated;
		public static int CountCreated { get { return _CountCreated; }	}
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~ContentRoUsage()
		{
			_CountFinalized++;
		}

		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
        #endregion // Disposable Pattern

        #region Data Access

        /// <summary>
        /// Loads a <see cref="ContentRoUsage"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private void Fetch(SafeDataReader dr)
        {
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] ContentRoUsage.FetchDR", GetHashCode());
            // Value properties
            try
            {
                _ROUsageID = dr.GetInt32("ROUsageID");
                _ROID = dr.GetString("ROID");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _RODbID = dr.GetInt32("RODbID");
                _RODb_ROName = dr.GetString("RODb_ROName");
                _RODb_FolderPath = dr.GetString("RODb_FolderPath");
                _RODb_DBConnectionString = dr.GetString("RODb_DBConnectionString");
                _RODb_Config = dr.GetString("RODb_Config");
                _RODb_DTS = dr.GetDateTime("RODb_DTS");
                _RODb_UserID = dr.GetString("RODb_UserID");
            }
            catch (Exception ex)
            {
				if (_MyLog.IsErrorEnabled)
					_MyLog.Error("ContentRoUsage.FetchDR", ex);
                throw new DbCslaException("ContentRoUsage.Fetch", ex);
            }
            MarkOld();
        }

        private static readonly log4net.ILog _MyLog =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Csla Server DataPortal synch


        #region Insert
		/// <summary>
		/// Insert a new <see cref="ContentRoUsage"/> object in database.
		/// </summary>
		/// <param name="myContent"><see cref="Content"/> this<see cref="ContentRoUsage"/> object belongs to.</param>
		internal void Insert(Content myContent)
		{
			if (!IsDirty)
				return;

			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			
			_LastChanged =
			  RoUsage.Add( 
                       cn, ref _ROUsageID, myContent, _ROID, _Config, _DTS, 
                       _UserID, _MyRODb);

			MarkOld();
		}
        #endregion

        #region Update
		/// <summary>
		/// Update mediated data in database.
		/// </summary>
		/// <param name="myContent"><see cref="Content"/> this<see cref="ContentRoUsage"/> object belongs to.</param>
		internal void Update(Content myContent)
		{
			if (!IsDirty)
				return;

			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			
			_LastChanged =
			  RoUsage.Update( 
			     cn, ref _ROUsageID, myContent.ContentID, _ROID, _Config, _DTS, _UserID, ref _LastChanged, _RODbID);

			MarkOld();

        }
        #endregion

        #region DeleteSelf
        /// <summary>
        /// Self delete the <see cref="ContentRoUsage"/> object from database.
        /// </summary>
        /// <param name="myContent"><see cref="Content"/> this<see cref="ContentRoUsage"/> object belongs to.</param>
        internal void DeleteSelf(Content myContent)
        {
            if (!this.IsDirty) return;
            // if we're not dirty then don't update the database
            if (this.IsNew) return;
            
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];

			RoUsage.Remove( cn, _ROUsageID );

            MarkNew();
        }
        #endregion
        #endregion

    }
}
