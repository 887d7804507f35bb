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
	/// RoUsageInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RoUsageInfoConverter))]
	public partial class RoUsageInfo : ReadOnlyBase<RoUsageInfo>, IDisposable
	{
		public event RoUsageInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<RoUsageInfo> _CacheList = new List<RoUsageInfo>();
		protected static void AddToCache(RoUsageInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(RoUsageInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<RoUsageInfo>> _CacheByPrimaryKey = new Dictionary<string, List<RoUsageInfo>>();
		private static void ConvertListToDictionary()
		{
			List<RoUsageInfo> remove = new List<RoUsageInfo>();
			foreach (RoUsageInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ROUsageID.ToString()))
					_CacheByPrimaryKey[tmp.ROUsageID.ToString()] = new List<RoUsageInfo>();
				_CacheByPrimaryKey[tmp.ROUsageID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (RoUsageInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static RoUsageInfo GetCachedByPrimaryKey(int roUsageID)
		{
			ConvertListToDictionary();
			string key = roUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ROUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<RoUsageInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(RoUsageInfoList lst)
		{
			foreach (RoUsageInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _ROUsageID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ROUsageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROUsageID", true);
				return _ROUsageID;
			}
		}
		private int _ContentID;
		private ContentInfo _MyContent;
		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				if (_MyContent != null) _ContentID = _MyContent.ContentID;
				return _ContentID;
			}
		}
		public ContentInfo MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _ContentID != 0) _MyContent = ContentInfo.Get(_ContentID);
				return _MyContent;
			}
		}
		private string _ROID = string.Empty;
		public string ROID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROID", true);
				return _ROID;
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
		private int _RODbID;
		private RODbInfo _MyRODb;
		public int RODbID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbID", true);
				if (_MyRODb != null) _RODbID = _MyRODb.RODbID;
				return _RODbID;
			}
		}
		public RODbInfo MyRODb
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRODb", true);
				if (_MyRODb == null && _RODbID != 0) _MyRODb = RODbInfo.Get(_RODbID);
				return _MyRODb;
			}
		}
		protected override object GetIdValue()
		{
			return MyRoUsageInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _RoUsageInfoUnique = 0;
		private static int RoUsageInfoUnique { get { return ++_RoUsageInfoUnique; } }
		private int _MyRoUsageInfoUnique = RoUsageInfoUnique;
		public int MyRoUsageInfoUnique { get { return _MyRoUsageInfoUnique; } }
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
		~RoUsageInfo() { ++_CountFinalized; }
		#endregion
		protected RoUsageInfo()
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
		private RoUsage _Editable;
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
		public RoUsage Get()
		{
			return _Editable = RoUsage.Get(_ROUsageID);
		}
		public static void Refresh(RoUsage tmp)
		{
			string key = tmp.ROUsageID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (RoUsageInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(RoUsage tmp)
		{
			_ContentID = tmp.ContentID;
			_MyContent = null;
			_ROID = tmp.ROID;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_RODbID = tmp.RODbID;
			_MyRODb = null;
			_RoUsageInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static RoUsageInfo Get(int roUsageID)
		{
			try
			{
				RoUsageInfo tmp = GetCachedByPrimaryKey(roUsageID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<RoUsageInfo>(new PKCriteria(roUsageID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up RoUsageInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RoUsageInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal RoUsageInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfo.Constructor", ex);
				throw new DbCslaException("RoUsageInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _ROUsageID;
			public int ROUsageID
			{ get { return _ROUsageID; } }
			public PKCriteria(int roUsageID)
			{
				_ROUsageID = roUsageID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfo.ReadData", GetHashCode());
			try
			{
				_ROUsageID = dr.GetInt32("ROUsageID");
				_ContentID = dr.GetInt32("ContentID");
				_ROID = dr.GetString("ROID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RODbID = dr.GetInt32("RODbID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RoUsageInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoUsageInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getRoUsage";
						cm.Parameters.AddWithValue("@ROUsageID", criteria.ROUsageID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RoUsageInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RoUsageInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(RoUsageInfo tmp) { }
		}
		[Serializable()]
		private class RoUsageInfoExtension : extensionBase
		{
		}
		private RoUsageInfoExtension _RoUsageInfoExtension = new RoUsageInfoExtension();
		#endregion
	}
	public class RoUsageInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RoUsageInfo)
			{
				// Return the ToString value
				return ((RoUsageInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
