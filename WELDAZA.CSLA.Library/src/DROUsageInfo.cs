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
	public delegate void DROUsageInfoEvent(object sender);
	/// <summary>
	/// DROUsageInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DROUsageInfoConverter))]
	public partial class DROUsageInfo : ReadOnlyBase<DROUsageInfo>, IDisposable
	{
		public event DROUsageInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<DROUsageInfo> _CacheList = new List<DROUsageInfo>();
		protected static void AddToCache(DROUsageInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(DROUsageInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<DROUsageInfo>> _CacheByPrimaryKey = new Dictionary<string, List<DROUsageInfo>>();
		private static void ConvertListToDictionary()
		{
			List<DROUsageInfo> remove = new List<DROUsageInfo>();
			foreach (DROUsageInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.DROUsageID.ToString()))
					_CacheByPrimaryKey[tmp.DROUsageID.ToString()] = new List<DROUsageInfo>();
				_CacheByPrimaryKey[tmp.DROUsageID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (DROUsageInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static DROUsageInfo GetCachedByPrimaryKey(int droUsageID)
		{
			ConvertListToDictionary();
			string key = droUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.DROUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<DROUsageInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(DROUsageInfoList lst)
		{
			foreach (DROUsageInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _DROUsageID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DROUsageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DROUsageID", true);
				return _DROUsageID;
			}
		}
		private int _DocID;
		private DocumentInfo _MyDocument;
		public int DocID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocID", true);
				if (_MyDocument != null) _DocID = _MyDocument.DocID;
				return _DocID;
			}
		}
		public DocumentInfo MyDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDocument", true);
				if (_MyDocument == null && _DocID != 0) _MyDocument = DocumentInfo.Get(_DocID);
				return _MyDocument;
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
			return MyDROUsageInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _DROUsageInfoUnique = 0;
		private static int DROUsageInfoUnique { get { return ++_DROUsageInfoUnique; } }
		private int _MyDROUsageInfoUnique = DROUsageInfoUnique;
		public int MyDROUsageInfoUnique { get { return _MyDROUsageInfoUnique; } }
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
		~DROUsageInfo() { ++_CountFinalized; }
		#endregion
		protected DROUsageInfo()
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
		private DROUsage _Editable;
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
		public DROUsage Get()
		{
			return _Editable = DROUsage.Get(_DROUsageID);
		}
		public static void Refresh(DROUsage tmp)
		{
			string key = tmp.DROUsageID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (DROUsageInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(DROUsage tmp)
		{
			_DocID = tmp.DocID;
			_MyDocument = null;
			_ROID = tmp.ROID;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_RODbID = tmp.RODbID;
			_MyRODb = null;
			_DROUsageInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(DocumentDROUsage tmp)
		{
			string key = tmp.DROUsageID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (DROUsageInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(DocumentDROUsage tmp)
		{
			_ROID = tmp.ROID;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_RODbID = tmp.RODbID;
			_MyRODb = null;
			_DROUsageInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static DROUsageInfo Get(int droUsageID)
		{
			try
			{
				DROUsageInfo tmp = GetCachedByPrimaryKey(droUsageID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<DROUsageInfo>(new PKCriteria(droUsageID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up DROUsageInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DROUsageInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal DROUsageInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfo.Constructor", ex);
				throw new DbCslaException("DROUsageInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _DROUsageID;
			public int DROUsageID
			{ get { return _DROUsageID; } }
			public PKCriteria(int droUsageID)
			{
				_DROUsageID = droUsageID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfo.ReadData", GetHashCode());
			try
			{
				_DROUsageID = dr.GetInt32("DROUsageID");
				_DocID = dr.GetInt32("DocID");
				_ROID = dr.GetString("ROID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RODbID = dr.GetInt32("RODbID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsageInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsageInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDROUsage";
						cm.Parameters.AddWithValue("@DROUsageID", criteria.DROUsageID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsageInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsageInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(DROUsageInfo tmp) { }
		}
		[Serializable()]
		private class DROUsageInfoExtension : extensionBase
		{
		}
		private DROUsageInfoExtension _DROUsageInfoExtension = new DROUsageInfoExtension();
		#endregion
	}
	public class DROUsageInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DROUsageInfo)
			{
				// Return the ToString value
				return ((DROUsageInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
