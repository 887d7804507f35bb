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
	/// UserInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(UserInfoConverter))]
	public partial class UserInfo : ReadOnlyBase<UserInfo>, IDisposable
	{
		public event UserInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<UserInfo> _CacheList = new List<UserInfo>();
		protected static void AddToCache(UserInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(UserInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<UserInfo>> _CacheByPrimaryKey = new Dictionary<string, List<UserInfo>>();
		private static void ConvertListToDictionary()
		{
			List<UserInfo> remove = new List<UserInfo>();
			foreach (UserInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.UID.ToString()))
					_CacheByPrimaryKey[tmp.UID.ToString()] = new List<UserInfo>();
				_CacheByPrimaryKey[tmp.UID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (UserInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static UserInfo GetCachedByPrimaryKey(int uid)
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
				List<UserInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(UserInfoList lst)
		{
			foreach (UserInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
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
		private int _UserMembershipCount = 0;
		public int UserMembershipCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserMembershipCount", true);
				if (_UserMembershipCount < 0) _UserMembershipCount = UserMemberships.Count;
				return _UserMembershipCount;
			}
		}
		private MembershipInfoList _UserMemberships = null;
		[TypeConverter(typeof(MembershipInfoListConverter))]
		public MembershipInfoList UserMemberships
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserMemberships", true);
				if (_UserMembershipCount < 0 || (_UserMembershipCount > 0 && _UserMemberships == null)) _UserMemberships = MembershipInfoList.GetByUID(_UID);
				if (_UserMembershipCount < 0) _UserMembershipCount = _UserMemberships.Count;
				return _UserMemberships;
			}
		}
		public void RefreshUserMemberships()
		{
			_UserMembershipCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_UID.ToString()))
				foreach (UserInfo tmp in _CacheByPrimaryKey[_UID.ToString()])
					tmp._UserMembershipCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _UserID;
		}
		protected override object GetIdValue()
		{
			return MyUserInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _UserInfoUnique = 0;
		private static int UserInfoUnique { get { return ++_UserInfoUnique; } }
		private int _MyUserInfoUnique = UserInfoUnique;
		public int MyUserInfoUnique { get { return _MyUserInfoUnique; } }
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
		~UserInfo() { ++_CountFinalized; }
		#endregion
		protected UserInfo()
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
		private User _Editable;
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
		public User Get()
		{
			return _Editable = User.Get(_UID);
		}
		public static void Refresh(User tmp)
		{
			string key = tmp.UID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (UserInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(User tmp)
		{
			_UserID = tmp.UserID;
			_FirstName = tmp.FirstName;
			_MiddleName = tmp.MiddleName;
			_LastName = tmp.LastName;
			_Suffix = tmp.Suffix;
			_CourtesyTitle = tmp.CourtesyTitle;
			_PhoneNumber = tmp.PhoneNumber;
			_CFGName = tmp.CFGName;
			_UserLogin = tmp.UserLogin;
			_UserName = tmp.UserName;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_UserInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static UserInfo Get(int uid)
		{
			try
			{
				UserInfo tmp = GetCachedByPrimaryKey(uid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<UserInfo>(new PKCriteria(uid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up UserInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on UserInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal UserInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] UserInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("UserInfo.Constructor", ex);
				throw new DbCslaException("UserInfo.Constructor", ex);
			}
		}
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
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] UserInfo.ReadData", GetHashCode());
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
				_UserMembershipCount = dr.GetInt32("UserMembershipCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("UserInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("UserInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] UserInfo.DataPortal_Fetch", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("UserInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("UserInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(UserInfo tmp) { }
		}
		[Serializable()]
		private class UserInfoExtension : extensionBase
		{
		}
		private UserInfoExtension _UserInfoExtension = new UserInfoExtension();
		#endregion
		public static UserInfo GetByUserID(string userID)
		{
			try
			{
				UserInfo tmp = DataPortal.Fetch<UserInfo>(new UserIDCriteria(userID));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on UserInfo.GetByUserID", ex);
			}
		}
		[Serializable()]
		private class UserIDCriteria
		{
			private string _UserID;
			public string UserID
			{ get { return _UserID; } }
			public UserIDCriteria(string userID)
			{
				_UserID = userID;
			}
		}
		private void DataPortal_Fetch(UserIDCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] UserInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getUserByUserID";
						cm.Parameters.AddWithValue("@UserID", criteria.UserID);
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
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("UserInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("UserInfo.DataPortal_Fetch", ex);
			}
		}
		#region Security
		// The roles of the groups this user belongs to, each with the folder it was given on
		private bool HasRole(string roleName, DocVersionInfo dv)
		{
			if (UserMembershipCount == 0) return false;
			foreach (MembershipInfo mi in UserMemberships)
			{
				if (mi.EndDate != null && mi.EndDate != string.Empty) continue;
				if (mi.MyGroup == null || mi.MyGroup.GroupAssignmentCount == 0) continue;
				foreach (AssignmentInfo ai in mi.MyGroup.GroupAssignments)
				{
					if (ai.MyRole == null || ai.MyRole.Name != roleName) continue;
					if (dv == null) return true;
					// a role given on a folder holds for every procedure set below it
					for (FolderInfo fi = dv.MyFolder; fi != null; fi = (fi.ParentID == fi.FolderID ? null : fi.MyParent))
						if (fi.FolderID == ai.FolderID) return true;
				}
			}
			return false;
		}
		public bool IsAdministrator()
		{
			return HasRole("Administrator", null);
		}
		public bool IsSetAdministrator(DocVersionInfo dv)
		{
			return HasRole("Set Administrator", dv);
		}
		public bool IsWriter(DocVersionInfo dv)
		{
			return HasRole("Writer", dv);
		}
		public bool IsReviewer(DocVersionInfo dv)
		{
			return HasRole("Reviewer", dv);
		}
		public bool IsROEditor(DocVersionInfo dv)
		{
			return HasRole("RO Editor", dv);
		}
		public static bool CanEdit(UserInfo ui, DocVersionInfo dv)
		{
			return ui != null && (ui.IsAdministrator() || ui.IsSetAdministrator(dv) || ui.IsWriter(dv));
		}
		#endregion
	}
	public class UserInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is UserInfo)
			{
				// Return the ToString value
				return ((UserInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
