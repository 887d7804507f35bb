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
	/// GroupInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(GroupInfoConverter))]
	public partial class GroupInfo : ReadOnlyBase<GroupInfo>, IDisposable
	{
		public event GroupInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<GroupInfo> _CacheList = new List<GroupInfo>();
		protected static void AddToCache(GroupInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(GroupInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<GroupInfo>> _CacheByPrimaryKey = new Dictionary<string, List<GroupInfo>>();
		private static void ConvertListToDictionary()
		{
			List<GroupInfo> remove = new List<GroupInfo>();
			foreach (GroupInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.GID.ToString()))
					_CacheByPrimaryKey[tmp.GID.ToString()] = new List<GroupInfo>();
				_CacheByPrimaryKey[tmp.GID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (GroupInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static GroupInfo GetCachedByPrimaryKey(int gid)
		{
			ConvertListToDictionary();
			string key = gid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.GID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<GroupInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(GroupInfoList lst)
		{
			foreach (GroupInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _GID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int GID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GID", true);
				return _GID;
			}
		}
		private string _GroupName = string.Empty;
		public string GroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupName", true);
				return _GroupName;
			}
		}
		private int? _GroupType;
		public int? GroupType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupType", true);
				return _GroupType;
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
		private int _GroupAssignmentCount = 0;
		public int GroupAssignmentCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupAssignmentCount", true);
				if (_GroupAssignmentCount < 0) _GroupAssignmentCount = GroupAssignments.Count;
				return _GroupAssignmentCount;
			}
		}
		private AssignmentInfoList _GroupAssignments = null;
		[TypeConverter(typeof(AssignmentInfoListConverter))]
		public AssignmentInfoList GroupAssignments
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupAssignments", true);
				if (_GroupAssignmentCount < 0 || (_GroupAssignmentCount > 0 && _GroupAssignments == null)) _GroupAssignments = AssignmentInfoList.GetByGID(_GID);
				if (_GroupAssignmentCount < 0) _GroupAssignmentCount = _GroupAssignments.Count;
				return _GroupAssignments;
			}
		}
		public void RefreshGroupAssignments()
		{
			_GroupAssignmentCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_GID.ToString()))
				foreach (GroupInfo tmp in _CacheByPrimaryKey[_GID.ToString()])
					tmp._GroupAssignmentCount = -1; // This will cause the data to be requeried
		}
		private int _GroupMembershipCount = 0;
		public int GroupMembershipCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupMembershipCount", true);
				if (_GroupMembershipCount < 0) _GroupMembershipCount = GroupMemberships.Count;
				return _GroupMembershipCount;
			}
		}
		private MembershipInfoList _GroupMemberships = null;
		[TypeConverter(typeof(MembershipInfoListConverter))]
		public MembershipInfoList GroupMemberships
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GroupMemberships", true);
				if (_GroupMembershipCount < 0 || (_GroupMembershipCount > 0 && _GroupMemberships == null)) _GroupMemberships = MembershipInfoList.GetByGID(_GID);
				if (_GroupMembershipCount < 0) _GroupMembershipCount = _GroupMemberships.Count;
				return _GroupMemberships;
			}
		}
		public void RefreshGroupMemberships()
		{
			_GroupMembershipCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_GID.ToString()))
				foreach (GroupInfo tmp in _CacheByPrimaryKey[_GID.ToString()])
					tmp._GroupMembershipCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _GroupName;
		}
		protected override object GetIdValue()
		{
			return MyGroupInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _GroupInfoUnique = 0;
		private static int GroupInfoUnique { get { return ++_GroupInfoUnique; } }
		private int _MyGroupInfoUnique = GroupInfoUnique;
		public int MyGroupInfoUnique { get { return _MyGroupInfoUnique; } }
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
		~GroupInfo() { ++_CountFinalized; }
		#endregion
		protected GroupInfo()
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
		private Group _Editable;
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
		public Group Get()
		{
			return _Editable = Group.Get(_GID);
		}
		public static void Refresh(Group tmp)
		{
			string key = tmp.GID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (GroupInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Group tmp)
		{
			_GroupName = tmp.GroupName;
			_GroupType = tmp.GroupType;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UsrID = tmp.UsrID;
			_GroupInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static GroupInfo Get(int gid)
		{
			try
			{
				GroupInfo tmp = GetCachedByPrimaryKey(gid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<GroupInfo>(new PKCriteria(gid));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up GroupInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on GroupInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal GroupInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GroupInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("GroupInfo.Constructor", ex);
				throw new DbCslaException("GroupInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _GID;
			public int GID
			{ get { return _GID; } }
			public PKCriteria(int gid)
			{
				_GID = gid;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GroupInfo.ReadData", GetHashCode());
			try
			{
				_GID = dr.GetInt32("GID");
				_GroupName = dr.GetString("GroupName");
				_GroupType = (int?)dr.GetValue("GroupType");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				_GroupAssignmentCount = dr.GetInt32("AssignmentCount");
				_GroupMembershipCount = dr.GetInt32("MembershipCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("GroupInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("GroupInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GroupInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getGroup";
						cm.Parameters.AddWithValue("@GID", criteria.GID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("GroupInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("GroupInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(GroupInfo tmp) { }
		}
		[Serializable()]
		private class GroupInfoExtension : extensionBase
		{
		}
		private GroupInfoExtension _GroupInfoExtension = new GroupInfoExtension();
		#endregion
	}
	public class GroupInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is GroupInfo)
			{
				// Return the ToString value
				return ((GroupInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
