using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// User Generated Class
	/// </summary>
	[Serializable()]
	public partial class User : BusinessBase<User>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<User> _CacheList = new List<User>();
		protected static void AddToCache(User tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(User tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<User>> _CacheByPrimaryKey = new Dictionary<string, List<User>>();
		private static void ConvertListToDictionary()
		{
			List<User> remove = new List<User>();
			foreach (User tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.UID.ToString()))
					_CacheByPrimaryKey[tmp.UID.ToString()] = new List<User>();
				_CacheByPrimaryKey[tmp.UID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (User tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static User GetCachedByPrimaryKey(int uid)
		{
			ConvertListToDictionary();
			string key = uid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.UID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<User> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private static int _nextUID = -1;
		public static int NextUID
		{
			get { return _nextUID--; }
		}
		private int _UID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int UID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UID", true);
				return _UID;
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
		private string _FirstName = string.Empty;
		public string FirstName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FirstName", true);
				return _FirstName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("FirstName", true);
				if (value == null) value = string.Empty;
				if (_FirstName != value)
				{
					_FirstName = value;
					PropertyHasChanged();
				}
			}
		}
		private string _MiddleName = string.Empty;
		public string MiddleName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MiddleName", true);
				return _MiddleName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MiddleName", true);
				if (value == null) value = string.Empty;
				if (_MiddleName != value)
				{
					_MiddleName = value;
					PropertyHasChanged();
				}
			}
		}
		private string _LastName = string.Empty;
		public string LastName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("LastName", true);
				return _LastName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("LastName", true);
				if (value == null) value = string.Empty;
				if (_LastName != value)
				{
					_LastName = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Suffix = string.Empty;
		public string Suffix
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Suffix", true);
				return _Suffix;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Suffix", true);
				if (value == null) value = string.Empty;
				if (_Suffix != value)
				{
					_Suffix = value;
					PropertyHasChanged();
				}
			}
		}
		private string _CourtesyTitle = string.Empty;
		public string CourtesyTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("CourtesyTitle", true);
				return _CourtesyTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("CourtesyTitle", true);
				if (value == null) value = string.Empty;
				if (_CourtesyTitle != value)
				{
					_CourtesyTitle = value;
					PropertyHasChanged();
				}
			}
		}
		private string _PhoneNumber = string.Empty;
		public string PhoneNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PhoneNumber", true);
				return _PhoneNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PhoneNumber", true);
				if (value == null) value = string.Empty;
				if (_PhoneNumber != value)
				{
					_PhoneNumber = value;
					PropertyHasChanged();
				}
			}
		}
		private string _CFGName = string.Empty;
		public string CFGName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("CFGName", true);
				return _CFGName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("CFGName", true);
				if (value == null) value = string.Empty;
				if (_CFGName != value)
				{
					_CFGName = value;
					PropertyHasChanged();
				}
			}
		}
		private string _UserLogin = string.Empty;
		public string UserLogin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserLogin", true);
				return _UserLogin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserLogin", true);
				if (value == null) value = string.Empty;
				if (_UserLogin != value)
				{
					_UserLogin = value;
					PropertyHasChanged();
				}
			}
		}
		private string _UserName = string.Empty;
		public string UserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserName", true);
				return _UserName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserName", true);
				if (value == null) value = string.Empty;
				if (_UserName != value)
				{
					_UserName = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Config = string.Empty;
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
				if (value == null) value = string.Empty;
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
		private byte[] _LastChanged = new byte[8];
		public override bool IsDirty
		{
			get { return base.IsDirty || IsDirtyList(new List<object>()); }
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid);
		}
		protected override object GetIdValue()
		{
			return MyUserUnique;
		}
		public override string ToString()
		{
			return _UserID;
		}
		#endregion
		#region ValidationRules
		[NonSerialized]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules hasBrokenRules = null;
					return hasBrokenRules;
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
				IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
				if (this.Equals(hasBrokenRules)) return BrokenRulesCollection;
				return (hasBrokenRules != null ? hasBrokenRules.BrokenRules : null);
			}
		}
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
			_UserExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_UserExtension.AddInstanceValidationRules(ValidationRules);
		}
		#endregion
		#region Authorization Rules
		protected override void AddAuthorizationRules()
		{
			_UserExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_UserExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _UserUnique = 0;
		private static int UserUnique { get { return ++_UserUnique; } }
		private int _MyUserUnique = UserUnique;
		public int MyUserUnique { get { return _MyUserUnique; } }
		#region Code to track count of number not disposed
		private bool _Disposed = false;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		~User() { ++_CountFinalized; }
		#endregion
		protected User()
		{
			/* require use of factory methods */
			AddToCache(this);
		}
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		public static User New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a User");
			try
			{
				return DataPortal.Create<User>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on User.New", ex);
			}
		}
		public static User New(string userID, string firstName, string middleName, string lastName, string suffix, string courtesyTitle, string phoneNumber, string cfgName, string userLogin, string userName, string config, DateTime dts, string usrID)
		{
			User tmp = User.New();
			tmp.UserID = userID;
			tmp.FirstName = firstName;
			tmp.MiddleName = middleName;
			tmp.LastName = lastName;
			tmp.Suffix = suffix;
			tmp.CourtesyTitle = courtesyTitle;
			tmp.PhoneNumber = phoneNumber;
			tmp.CFGName = cfgName;
			tmp.UserLogin = userLogin;
			tmp.UserName = userName;
			tmp.Config = config;
			tmp.DTS = dts;
			tmp.UsrID = usrID;
			return tmp;
		}
		public static User MakeUser(string userID, string firstName, string middleName, string lastName, string suffix, string courtesyTitle, string phoneNumber, string cfgName, string userLogin, string userName, string config, DateTime dts, string usrID)
		{
			User tmp = User.New(userID, firstName, middleName, lastName, suffix, courtesyTitle, phoneNumber, cfgName, userLogin, userName, config, dts, usrID);
			if (tmp.IsSavable)
				tmp = tmp.Save();
			else
			{
				Csla.Validation.BrokenRulesCollection brc = tmp.ValidationRules.GetBrokenRules();
				tmp._ErrorMessage = "Failed Validation:";
				foreach (Csla.Validation.BrokenRule br in brc)
					tmp._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
			}
			return tmp;
		}
		public static User Get(int uid)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a User");
			try
			{
				User tmp = GetCachedByPrimaryKey(uid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<User>(new PKCriteria(uid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on User.Get", ex);
			}
		}
		public static User Get(SafeDataReader dr)
		{
			if (dr.Read()) return new User(dr);
			return null;
		}
		internal User(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int uid)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a User");
			try
			{
				DataPortal.Delete(new PKCriteria(uid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on User.Delete", ex);
			}
		}
		public override User Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a User");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a User");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a User");
			try
			{
				User user = base.Save();
				RemoveFromDictionaries();
				AddToCache(user);
				UserInfo.Refresh(user);
				return user;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on CSLA Save", ex);
			}
		}
		#endregion
		#region Data Access Portal
		[Serializable()]
		protected class PKCriteria
		{
			private int _UID;
			public int UID
			{ get { return _UID; } }
			public PKCriteria(int uid)
			{
				_UID = uid;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_UID = NextUID;
			_DTS = _UserExtension.DefaultDTS;
			_UsrID = _UserExtension.DefaultUsrID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.ReadData", GetHashCode());
			try
			{
				_UID = dr.GetInt32("UID");
				_UserID = dr.GetString("UserID");
				_FirstName = dr.GetString("FirstName");
				_MiddleName = dr.GetString("MiddleName");
				_LastName = dr.GetString("LastName");
				_Suffix = dr.GetString("Suffix");
				_CourtesyTitle = dr.GetString("CourtesyTitle");
				_PhoneNumber = dr.GetString("PhoneNumber");
				_CFGName = dr.GetString("CFGName");
				_UserLogin = dr.GetString("UserLogin");
				_UserName = dr.GetString("UserName");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("User.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getUser";
						cm.Parameters.AddWithValue("@UID", criteria.UID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("User.DataPortal_Fetch", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLInsert();
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("User.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addUser";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@UserID", _UserID);
					cm.Parameters.AddWithValue("@FirstName", _FirstName);
					cm.Parameters.AddWithValue("@MiddleName", _MiddleName);
					cm.Parameters.AddWithValue("@LastName", _LastName);
					cm.Parameters.AddWithValue("@Suffix", _Suffix);
					cm.Parameters.AddWithValue("@CourtesyTitle", _CourtesyTitle);
					cm.Parameters.AddWithValue("@PhoneNumber", _PhoneNumber);
					cm.Parameters.AddWithValue("@CFGName", _CFGName);
					cm.Parameters.AddWithValue("@UserLogin", _UserLogin);
					cm.Parameters.AddWithValue("@UserName", _UserName);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					// Output Calculated Columns
					SqlParameter param_UID = new SqlParameter("@newUID", SqlDbType.Int);
					param_UID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_UID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_UID = (int)cm.Parameters["@newUID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("User.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int uid, string userID, string firstName, string middleName, string lastName, string suffix, string courtesyTitle, string phoneNumber, string cfgName, string userLogin, string userName, string config, DateTime dts, string usrID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addUser";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@FirstName", firstName);
					cm.Parameters.AddWithValue("@MiddleName", middleName);
					cm.Parameters.AddWithValue("@LastName", lastName);
					cm.Parameters.AddWithValue("@Suffix", suffix);
					cm.Parameters.AddWithValue("@CourtesyTitle", courtesyTitle);
					cm.Parameters.AddWithValue("@PhoneNumber", phoneNumber);
					cm.Parameters.AddWithValue("@CFGName", cfgName);
					cm.Parameters.AddWithValue("@UserLogin", userLogin);
					cm.Parameters.AddWithValue("@UserName", userName);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					// Output Calculated Columns
					SqlParameter param_UID = new SqlParameter("@newUID", SqlDbType.Int);
					param_UID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_UID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					uid = (int)cm.Parameters["@newUID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.Add", ex);
				throw new DbCslaException("User.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.DataPortal_Update", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLUpdate();
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.SQLUpdate", GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateUser";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@UID", _UID);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						cm.Parameters.AddWithValue("@FirstName", _FirstName);
						cm.Parameters.AddWithValue("@MiddleName", _MiddleName);
						cm.Parameters.AddWithValue("@LastName", _LastName);
						cm.Parameters.AddWithValue("@Suffix", _Suffix);
						cm.Parameters.AddWithValue("@CourtesyTitle", _CourtesyTitle);
						cm.Parameters.AddWithValue("@PhoneNumber", _PhoneNumber);
						cm.Parameters.AddWithValue("@CFGName", _CFGName);
						cm.Parameters.AddWithValue("@UserLogin", _UserLogin);
						cm.Parameters.AddWithValue("@UserName", _UserName);
						cm.Parameters.AddWithValue("@Config", _Config);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UsrID", _UsrID);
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
				MarkOld();
				// use the open connection to update child objects
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.SQLUpdate", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		internal void Update()
		{
			if (!this.IsDirty) return;
			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (IsNew)
					_LastChanged = User.Add(cn, ref _UID, _UserID, _FirstName, _MiddleName, _LastName, _Suffix, _CourtesyTitle, _PhoneNumber, _CFGName, _UserLogin, _UserName, _Config, _DTS, _UsrID);
				else
					_LastChanged = User.Update(cn, ref _UID, _UserID, _FirstName, _MiddleName, _LastName, _Suffix, _CourtesyTitle, _PhoneNumber, _CFGName, _UserLogin, _UserName, _Config, _DTS, _UsrID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int uid, string userID, string firstName, string middleName, string lastName, string suffix, string courtesyTitle, string phoneNumber, string cfgName, string userLogin, string userName, string config, DateTime dts, string usrID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateUser";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@UID", uid);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@FirstName", firstName);
					cm.Parameters.AddWithValue("@MiddleName", middleName);
					cm.Parameters.AddWithValue("@LastName", lastName);
					cm.Parameters.AddWithValue("@Suffix", suffix);
					cm.Parameters.AddWithValue("@CourtesyTitle", courtesyTitle);
					cm.Parameters.AddWithValue("@PhoneNumber", phoneNumber);
					cm.Parameters.AddWithValue("@CFGName", cfgName);
					cm.Parameters.AddWithValue("@UserLogin", userLogin);
					cm.Parameters.AddWithValue("@UserName", userName);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.Update", ex);
				throw new DbCslaException("User.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_UID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteUser";
						cm.Parameters.AddWithValue("@UID", criteria.UID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("User.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int uid)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] User.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteUser";
					// Input PK Fields
					cm.Parameters.AddWithValue("@UID", uid);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("User.Remove", ex);
				throw new DbCslaException("User.Remove", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
		}
		[Serializable()]
		private class UserExtension : extensionBase
		{
		}
		private UserExtension _UserExtension = new UserExtension();
		#endregion
	}
	public class UserConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is User)
			{
				// Return the ToString value
				return ((User)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
