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
	/// Permission Generated Class
	/// </summary>
	[Serializable()]
	public partial class Permission : BusinessBase<Permission>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Permission> _CacheList = new List<Permission>();
		protected static void AddToCache(Permission tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Permission tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Permission>> _CacheByPrimaryKey = new Dictionary<string, List<Permission>>();
		private static void ConvertListToDictionary()
		{
			List<Permission> remove = new List<Permission>();
			foreach (Permission tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.PID.ToString()))
					_CacheByPrimaryKey[tmp.PID.ToString()] = new List<Permission>();
				_CacheByPrimaryKey[tmp.PID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Permission tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Permission GetCachedByPrimaryKey(int pid)
		{
			ConvertListToDictionary();
			string key = pid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.PID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Permission> lst = _CacheByPrimaryKey[key];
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
		private static int _nextPID = -1;
		public static int NextPID
		{
			get { return _nextPID--; }
		}
		private int _PID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int PID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PID", true);
				return _PID;
			}
		}
		private int _RID;
		private Role _MyRole;
		public int RID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RID", true);
				if (_MyRole != null) _RID = _MyRole.RID;
				return _RID;
			}
		}
		public Role MyRole
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRole", true);
				if (_MyRole == null && _RID != 0) _MyRole = Role.Get(_RID);
				return _MyRole;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRole", true);
				if (_MyRole == value) return;
				_MyRole = value;
				_RID = value.RID;
				PropertyHasChanged();
			}
		}
		private int _PermLevel;
		public int PermLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PermLevel", true);
				return _PermLevel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PermLevel", true);
				if (_PermLevel != value)
				{
					_PermLevel = value;
					PropertyHasChanged();
				}
			}
		}
		private int _VersionType;
		public int VersionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("VersionType", true);
				return _VersionType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("VersionType", true);
				if (_VersionType != value)
				{
					_VersionType = value;
					PropertyHasChanged();
				}
			}
		}
		private int _PermValue;
		public int PermValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PermValue", true);
				return _PermValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PermValue", true);
				if (_PermValue != value)
				{
					_PermValue = value;
					PropertyHasChanged();
				}
			}
		}
		private int _PermAD;
		public int PermAD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PermAD", true);
				return _PermAD;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PermAD", true);
				if (_PermAD != value)
				{
					_PermAD = value;
					PropertyHasChanged();
				}
			}
		}
		private string _StartDate = string.Empty;
		public string StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StartDate", true);
				return _StartDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("StartDate", true);
				if (value == null) value = string.Empty;
				if (_StartDate != value)
				{
					_StartDate = value;
					PropertyHasChanged();
				}
			}
		}
		private string _EndDate = string.Empty;
		public string EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("EndDate", true);
				return _EndDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("EndDate", true);
				if (value == null) value = string.Empty;
				if (_EndDate != value)
				{
					_EndDate = value;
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
			return base.IsDirty || (_MyRole == null ? false : _MyRole.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyRole == null ? true : _MyRole.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyPermissionUnique;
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
					if (_MyRole != null && (hasBrokenRules = _MyRole.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Permission>(MyRoleRequired, "MyRole");
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
			_PermissionExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_PermissionExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyRoleRequired(Permission target, RuleArgs e)
		{
			if (target._RID == 0 && target._MyRole == null)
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
			_PermissionExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_PermissionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _PermissionUnique = 0;
		private static int PermissionUnique { get { return ++_PermissionUnique; } }
		private int _MyPermissionUnique = PermissionUnique;
		public int MyPermissionUnique { get { return _MyPermissionUnique; } }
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
		~Permission() { ++_CountFinalized; }
		#endregion
		protected Permission()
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
		public static Permission New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Permission");
			try
			{
				return DataPortal.Create<Permission>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Permission.New", ex);
			}
		}
		public static Permission Get(int pid)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Permission");
			try
			{
				Permission tmp = GetCachedByPrimaryKey(pid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Permission>(new PKCriteria(pid));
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
				throw new DbCslaException("Error on Permission.Get", ex);
			}
		}
		public static Permission Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Permission(dr);
			return null;
		}
		internal Permission(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int pid)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Permission");
			try
			{
				DataPortal.Delete(new PKCriteria(pid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Permission.Delete", ex);
			}
		}
		public override Permission Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Permission");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Permission");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Permission");
			try
			{
				Permission permission = base.Save();
				RemoveFromDictionaries();
				AddToCache(permission);
				PermissionInfo.Refresh(permission);
				return permission;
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
			private int _PID;
			public int PID
			{ get { return _PID; } }
			public PKCriteria(int pid)
			{
				_PID = pid;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_PID = NextPID;
			_StartDate = _PermissionExtension.DefaultStartDate;
			_DTS = _PermissionExtension.DefaultDTS;
			_UsrID = _PermissionExtension.DefaultUsrID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.ReadData", GetHashCode());
			try
			{
				_PID = dr.GetInt32("PID");
				_RID = dr.GetInt32("RID");
				_PermLevel = dr.GetInt32("PermLevel");
				_VersionType = dr.GetInt32("VersionType");
				_PermValue = dr.GetInt32("PermValue");
				_PermAD = dr.GetInt32("PermAD");
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Permission.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getPermission";
						cm.Parameters.AddWithValue("@PID", criteria.PID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Permission.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Permission.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyRole != null) _MyRole.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addPermission";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@RID", RID);
					cm.Parameters.AddWithValue("@PermLevel", _PermLevel);
					cm.Parameters.AddWithValue("@VersionType", _VersionType);
					cm.Parameters.AddWithValue("@PermValue", _PermValue);
					cm.Parameters.AddWithValue("@PermAD", _PermAD);
					cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
					cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					// Output Calculated Columns
					SqlParameter param_PID = new SqlParameter("@newPID", SqlDbType.Int);
					param_PID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_PID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_PID = (int)cm.Parameters["@newPID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Permission.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int pid, Role myRole, int permLevel, int versionType, int permValue, int permAD, SmartDate startDate, SmartDate endDate, string config, DateTime dts, string usrID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addPermission";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@RID", myRole.RID);
					cm.Parameters.AddWithValue("@PermLevel", permLevel);
					cm.Parameters.AddWithValue("@VersionType", versionType);
					cm.Parameters.AddWithValue("@PermValue", permValue);
					cm.Parameters.AddWithValue("@PermAD", permAD);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					// Output Calculated Columns
					SqlParameter param_PID = new SqlParameter("@newPID", SqlDbType.Int);
					param_PID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_PID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					pid = (int)cm.Parameters["@newPID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.Add", ex);
				throw new DbCslaException("Permission.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.SQLUpdate", GetHashCode());
			try
			{
				if (_MyRole != null) _MyRole.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updatePermission";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@PID", _PID);
						cm.Parameters.AddWithValue("@RID", RID);
						cm.Parameters.AddWithValue("@PermLevel", _PermLevel);
						cm.Parameters.AddWithValue("@VersionType", _VersionType);
						cm.Parameters.AddWithValue("@PermValue", _PermValue);
						cm.Parameters.AddWithValue("@PermAD", _PermAD);
						cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
						cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.SQLUpdate", ex);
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
					_LastChanged = Permission.Add(cn, ref _PID, _MyRole, _PermLevel, _VersionType, _PermValue, _PermAD, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID);
				else
					_LastChanged = Permission.Update(cn, ref _PID, _RID, _PermLevel, _VersionType, _PermValue, _PermAD, new SmartDate(_StartDate), new SmartDate(_EndDate), _Config, _DTS, _UsrID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int pid, int rid, int permLevel, int versionType, int permValue, int permAD, SmartDate startDate, SmartDate endDate, string config, DateTime dts, string usrID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updatePermission";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@PID", pid);
					cm.Parameters.AddWithValue("@RID", rid);
					cm.Parameters.AddWithValue("@PermLevel", permLevel);
					cm.Parameters.AddWithValue("@VersionType", versionType);
					cm.Parameters.AddWithValue("@PermValue", permValue);
					cm.Parameters.AddWithValue("@PermAD", permAD);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.Update", ex);
				throw new DbCslaException("Permission.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_PID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deletePermission";
						cm.Parameters.AddWithValue("@PID", criteria.PID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Permission.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int pid)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Permission.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deletePermission";
					// Input PK Fields
					cm.Parameters.AddWithValue("@PID", pid);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Permission.Remove", ex);
				throw new DbCslaException("Permission.Remove", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual string DefaultStartDate { get { return DateTime.Now.ToShortDateString(); } }
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
		}
		[Serializable()]
		private class PermissionExtension : extensionBase
		{
		}
		private PermissionExtension _PermissionExtension = new PermissionExtension();
		#endregion
	}
	public class PermissionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Permission)
			{
				// Return the ToString value
				return ((Permission)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
