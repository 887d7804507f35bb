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
	public delegate void ConnectionInfoEvent(object sender);
	/// <summary>
	/// ConnectionInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ConnectionInfoConverter))]
	public partial class ConnectionInfo : ReadOnlyBase<ConnectionInfo>, IDisposable
	{
		public event ConnectionInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ConnectionInfo> _CacheList = new List<ConnectionInfo>();
		protected static void AddToCache(ConnectionInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ConnectionInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<ConnectionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ConnectionInfo>>();
		private static void ConvertListToDictionary()
		{
			List<ConnectionInfo> remove = new List<ConnectionInfo>();
			foreach (ConnectionInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.DBID.ToString()))
					_CacheByPrimaryKey[tmp.DBID.ToString()] = new List<ConnectionInfo>();
				_CacheByPrimaryKey[tmp.DBID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ConnectionInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ConnectionInfo GetCachedByPrimaryKey(int dbid)
		{
			ConvertListToDictionary();
			string key = dbid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.DBID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<ConnectionInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(ConnectionInfoList lst)
		{
			foreach (ConnectionInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _DBID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DBID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DBID", true);
				return _DBID;
			}
		}
		private string _Name = string.Empty;
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Name", true);
				return _Name;
			}
		}
		private string _Title = string.Empty;
		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Title", true);
				return _Title;
			}
		}
		private string _ConnectionString = string.Empty;
		public string ConnectionString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ConnectionString", true);
				return _ConnectionString;
			}
		}
		private int _ServerType;
		public int ServerType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ServerType", true);
				return _ServerType;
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
		private int _ConnectionFolderCount = 0;
		public int ConnectionFolderCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ConnectionFolderCount", true);
				if (_ConnectionFolderCount < 0) _ConnectionFolderCount = ConnectionFolders.Count;
				return _ConnectionFolderCount;
			}
		}
		private FolderInfoList _ConnectionFolders = null;
		[TypeConverter(typeof(FolderInfoListConverter))]
		public FolderInfoList ConnectionFolders
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ConnectionFolders", true);
				if (_ConnectionFolderCount < 0 || (_ConnectionFolderCount > 0 && _ConnectionFolders == null)) _ConnectionFolders = FolderInfoList.GetByDBID(_DBID);
				if (_ConnectionFolderCount < 0) _ConnectionFolderCount = _ConnectionFolders.Count;
				return _ConnectionFolders;
			}
		}
		public void RefreshConnectionFolders()
		{
			_ConnectionFolderCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_DBID.ToString()))
				foreach (ConnectionInfo tmp in _CacheByPrimaryKey[_DBID.ToString()])
					tmp._ConnectionFolderCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _Name;
		}
		protected override object GetIdValue()
		{
			return MyConnectionInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ConnectionInfoUnique = 0;
		private static int ConnectionInfoUnique { get { return ++_ConnectionInfoUnique; } }
		private int _MyConnectionInfoUnique = ConnectionInfoUnique;
		public int MyConnectionInfoUnique { get { return _MyConnectionInfoUnique; } }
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
		~ConnectionInfo() { ++_CountFinalized; }
		#endregion
		protected ConnectionInfo()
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
		private Connection _Editable;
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
		public Connection Get()
		{
			return _Editable = Connection.Get(_DBID);
		}
		public static void Refresh(Connection tmp)
		{
			string key = tmp.DBID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ConnectionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Connection tmp)
		{
			_Name = tmp.Name;
			_Title = tmp.Title;
			_ConnectionString = tmp.ConnectionString;
			_ServerType = tmp.ServerType;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_ConnectionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static ConnectionInfo Get(int dbid)
		{
			try
			{
				ConnectionInfo tmp = GetCachedByPrimaryKey(dbid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ConnectionInfo>(new PKCriteria(dbid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ConnectionInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ConnectionInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ConnectionInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ConnectionInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ConnectionInfo.Constructor", ex);
				throw new DbCslaException("ConnectionInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _DBID;
			public int DBID
			{ get { return _DBID; } }
			public PKCriteria(int dbid)
			{
				_DBID = dbid;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ConnectionInfo.ReadData", GetHashCode());
			try
			{
				_DBID = dr.GetInt32("DBID");
				_Name = dr.GetString("Name");
				_Title = dr.GetString("Title");
				_ConnectionString = dr.GetString("ConnectionString");
				_ServerType = dr.GetInt32("ServerType");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				_ConnectionFolderCount = dr.GetInt32("FolderCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ConnectionInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ConnectionInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ConnectionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getConnection";
						cm.Parameters.AddWithValue("@DBID", criteria.DBID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ConnectionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ConnectionInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ConnectionInfo tmp) { }
		}
		[Serializable()]
		private class ConnectionInfoExtension : extensionBase
		{
		}
		private ConnectionInfoExtension _ConnectionInfoExtension = new ConnectionInfoExtension();
		#endregion
	}
	public class ConnectionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ConnectionInfo)
			{
				// Return the ToString value
				return ((ConnectionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
