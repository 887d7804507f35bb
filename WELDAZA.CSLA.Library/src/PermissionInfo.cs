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
	/// PermissionInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(PermissionInfoConverter))]
	public partial class PermissionInfo : ReadOnlyBase<PermissionInfo>, IDisposable
	{
		public event PermissionInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<PermissionInfo> _CacheList = new List<PermissionInfo>();
		protected static void AddToCache(PermissionInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(PermissionInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<PermissionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<PermissionInfo>>();
		private static void ConvertListToDictionary()
		{
			List<PermissionInfo> remove = new List<PermissionInfo>();
			foreach (PermissionInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.PID.ToString()))
					_CacheByPrimaryKey[tmp.PID.ToString()] = new List<PermissionInfo>();
				_CacheByPrimaryKey[tmp.PID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (PermissionInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static PermissionInfo GetCachedByPrimaryKey(int pid)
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
				List<PermissionInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(PermissionInfoList lst)
		{
			foreach (PermissionInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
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
		private RoleInfo _MyRole;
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
		public RoleInfo MyRole
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRole", true);
				if (_MyRole == null && _RID != 0) _MyRole = RoleInfo.Get(_RID);
				return _MyRole;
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
		}
		protected override object GetIdValue()
		{
			return MyPermissionInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _PermissionInfoUnique = 0;
		private static int PermissionInfoUnique { get { return ++_PermissionInfoUnique; } }
		private int _MyPermissionInfoUnique = PermissionInfoUnique;
		public int MyPermissionInfoUnique { get { return _MyPermissionInfoUnique; } }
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
		~PermissionInfo() { ++_CountFinalized; }
		#endregion
		protected PermissionInfo()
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
		private Permission _Editable;
		private IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = null;
				if (_Editable != null)
					hasBrokenRules = _Editable.HasBrokenRules;
				return hasBrokenRules;
			}
		}
		public Permission Get()
		{
			return _Editable = Permission.Get(_PID);
		}
		public static void Refresh(Permission tmp)
		{
			string key = tmp.PID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (PermissionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Permission tmp)
		{
			_RID = tmp.RID;
			_MyRole = null;
			_PermLevel = tmp.PermLevel;
			_VersionType = tmp.VersionType;
			_PermValue = tmp.PermValue;
			_PermAD = tmp.PermAD;
			_StartDate = tmp.StartDate;
			_EndDate = tmp.EndDate;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_PermissionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(RolePermission tmp)
		{
			string key = tmp.PID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (PermissionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(RolePermission tmp)
		{
			_PermLevel = tmp.PermLevel;
			_VersionType = tmp.VersionType;
			_PermValue = tmp.PermValue;
			_PermAD = tmp.PermAD;
			_StartDate = tmp.StartDate;
			_EndDate = tmp.EndDate;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_PermissionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static PermissionInfo Get(int pid)
		{
			try
			{
				PermissionInfo tmp = GetCachedByPrimaryKey(pid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<PermissionInfo>(new PKCriteria(pid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up PermissionInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on PermissionInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal PermissionInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PermissionInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PermissionInfo.Constructor", ex);
				throw new DbCslaException("PermissionInfo.Constructor", ex);
			}
		}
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
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PermissionInfo.ReadData", GetHashCode());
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
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PermissionInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PermissionInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PermissionInfo.DataPortal_Fetch", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PermissionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PermissionInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(PermissionInfo tmp) { }
		}
		[Serializable()]
		private class PermissionInfoExtension : extensionBase
		{
		}
		private PermissionInfoExtension _PermissionInfoExtension = new PermissionInfoExtension();
		#endregion
	}
	public class PermissionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PermissionInfo)
			{
				// Return the ToString value
				return ((PermissionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
