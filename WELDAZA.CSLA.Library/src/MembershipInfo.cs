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
	/// MembershipInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(MembershipInfoConverter))]
	public partial class MembershipInfo : ReadOnlyBase<MembershipInfo>, IDisposable
	{
		public event MembershipInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<MembershipInfo> _CacheList = new List<MembershipInfo>();
		protected static void AddToCache(MembershipInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(MembershipInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<MembershipInfo>> _CacheByPrimaryKey = new Dictionary<string, List<MembershipInfo>>();
		private static void ConvertListToDictionary()
		{
			List<MembershipInfo> remove = new List<MembershipInfo>();
			foreach (MembershipInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.UGID.ToString()))
					_CacheByPrimaryKey[tmp.UGID.ToString()] = new List<MembershipInfo>();
				_CacheByPrimaryKey[tmp.UGID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (MembershipInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static MembershipInfo GetCachedByPrimaryKey(int ugid)
		{
			ConvertListToDictionary();
			string key = ugid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.UGID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<MembershipInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(MembershipInfoList lst)
		{
			foreach (MembershipInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _UGID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int UGID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UGID", true);
				return _UGID;
			}
		}
		private int _UID;
		private UserInfo _MyUser;
		public int UID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UID", true);
				if (_MyUser != null) _UID = _MyUser.UID;
				return _UID;
			}
		}
		public UserInfo MyUser
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyUser", true);
				if (_MyUser == null && _UID != 0) _MyUser = UserInfo.Get(_UID);
				return _MyUser;
			}
		}
		private int _GID;
		private GroupInfo _MyGroup;
		public int GID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GID", true);
				if (_MyGroup != null) _GID = _MyGroup.GID;
				return _GID;
			}
		}
		public GroupInfo MyGroup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyGroup", true);
				if (_MyGroup == null && _GID != 0) _MyGroup = GroupInfo.Get(_GID);
				return _MyGroup;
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
			return MyMembershipInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _MembershipInfoUnique = 0;
		private static int MembershipInfoUnique { get { return ++_MembershipInfoUnique; } }
		private int _MyMembershipInfoUnique = MembershipInfoUnique;
		public int MyMembershipInfoUnique { get { return _MyMembershipInfoUnique; } }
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
		~MembershipInfo() { ++_CountFinalized; }
		#endregion
		protected MembershipInfo()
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
		private Membership _Editable;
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
		public Membership Get()
		{
			return _Editable = Membership.Get(_UGID);
		}
		public static void Refresh(Membership tmp)
		{
			string key = tmp.UGID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (MembershipInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Membership tmp)
		{
			_UID = tmp.UID;
			_MyUser = null;
			_GID = tmp.GID;
			_MyGroup = null;
			_StartDate = tmp.StartDate;
			_EndDate = tmp.EndDate;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_MembershipInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static MembershipInfo Get(int ugid)
		{
			try
			{
				MembershipInfo tmp = GetCachedByPrimaryKey(ugid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<MembershipInfo>(new PKCriteria(ugid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up MembershipInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on MembershipInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal MembershipInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfo.Constructor", ex);
				throw new DbCslaException("MembershipInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _UGID;
			public int UGID
			{ get { return _UGID; } }
			public PKCriteria(int ugid)
			{
				_UGID = ugid;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfo.ReadData", GetHashCode());
			try
			{
				_UGID = dr.GetInt32("UGID");
				_UID = dr.GetInt32("UID");
				_GID = dr.GetInt32("GID");
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("MembershipInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getMembership";
						cm.Parameters.AddWithValue("@UGID", criteria.UGID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("MembershipInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(MembershipInfo tmp) { }
		}
		[Serializable()]
		private class MembershipInfoExtension : extensionBase
		{
		}
		private MembershipInfoExtension _MembershipInfoExtension = new MembershipInfoExtension();
		#endregion
	}
	public class MembershipInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is MembershipInfo)
			{
				// Return the ToString value
				return ((MembershipInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
