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
	/// RODbInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RODbInfoConverter))]
	public partial class RODbInfo : ReadOnlyBase<RODbInfo>, IDisposable
	{
		public event RODbInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<RODbInfo> _CacheList = new List<RODbInfo>();
		protected static void AddToCache(RODbInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(RODbInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<RODbInfo>> _CacheByPrimaryKey = new Dictionary<string, List<RODbInfo>>();
		private static void ConvertListToDictionary()
		{
			List<RODbInfo> remove = new List<RODbInfo>();
			foreach (RODbInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.RODbID.ToString()))
					_CacheByPrimaryKey[tmp.RODbID.ToString()] = new List<RODbInfo>();
				_CacheByPrimaryKey[tmp.RODbID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (RODbInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static RODbInfo GetCachedByPrimaryKey(int roDbID)
		{
			ConvertListToDictionary();
			string key = roDbID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.RODbID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<RODbInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(RODbInfoList lst)
		{
			foreach (RODbInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _RODbID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int RODbID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbID", true);
				return _RODbID;
			}
		}
		private string _ROName = string.Empty;
		public string ROName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROName", true);
				return _ROName;
			}
		}
		private string _FolderPath = string.Empty;
		public string FolderPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FolderPath", true);
				return _FolderPath;
			}
		}
		private string _DBConnectionString = string.Empty;
		public string DBConnectionString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DBConnectionString", true);
				return _DBConnectionString;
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
		private int _RODbROFstCount = 0;
		public int RODbROFstCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbROFstCount", true);
				if (_RODbROFstCount < 0) _RODbROFstCount = RODbROFsts.Count;
				return _RODbROFstCount;
			}
		}
		private ROFstInfoList _RODbROFsts = null;
		[TypeConverter(typeof(ROFstInfoListConverter))]
		public ROFstInfoList RODbROFsts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbROFsts", true);
				if (_RODbROFstCount < 0 || _RODbROFsts == null) _RODbROFsts = ROFstInfoList.GetByRODbID(_RODbID);
				if (_RODbROFstCount < 0) _RODbROFstCount = _RODbROFsts.Count;
				return _RODbROFsts;
			}
		}
		public void RefreshRODbROFsts()
		{
			_RODbROFstCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_RODbID.ToString()))
				foreach (RODbInfo tmp in _CacheByPrimaryKey[_RODbID.ToString()])
					tmp._RODbROFstCount = -1; // This will cause the data to be requeried
		}
		private int _RODbROImageCount = 0;
		public int RODbROImageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbROImageCount", true);
				if (_RODbROImageCount < 0) _RODbROImageCount = RODbROImages.Count;
				return _RODbROImageCount;
			}
		}
		private ROImageInfoList _RODbROImages = null;
		[TypeConverter(typeof(ROImageInfoListConverter))]
		public ROImageInfoList RODbROImages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbROImages", true);
				if (_RODbROImageCount < 0 || (_RODbROImageCount > 0 && _RODbROImages == null)) _RODbROImages = ROImageInfoList.GetByRODbID(_RODbID);
				if (_RODbROImageCount < 0) _RODbROImageCount = _RODbROImages.Count;
				return _RODbROImages;
			}
		}
		public void RefreshRODbROImages()
		{
			_RODbROImageCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_RODbID.ToString()))
				foreach (RODbInfo tmp in _CacheByPrimaryKey[_RODbID.ToString()])
					tmp._RODbROImageCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _ROName;
		}
		protected override object GetIdValue()
		{
			return MyRODbInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _RODbInfoUnique = 0;
		private static int RODbInfoUnique { get { return ++_RODbInfoUnique; } }
		private int _MyRODbInfoUnique = RODbInfoUnique;
		public int MyRODbInfoUnique { get { return _MyRODbInfoUnique; } }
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
		~RODbInfo() { ++_CountFinalized; }
		#endregion
		protected RODbInfo()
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
		private RODb _Editable;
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
		public RODb Get()
		{
			return _Editable = RODb.Get(_RODbID);
		}
		public static void Refresh(RODb tmp)
		{
			string key = tmp.RODbID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (RODbInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(RODb tmp)
		{
			_ROName = tmp.ROName;
			_FolderPath = tmp.FolderPath;
			_DBConnectionString = tmp.DBConnectionString;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_RODbInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static RODbInfo Get(int roDbID)
		{
			try
			{
				RODbInfo tmp = GetCachedByPrimaryKey(roDbID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<RODbInfo>(new PKCriteria(roDbID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up RODbInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RODbInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal RODbInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RODbInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RODbInfo.Constructor", ex);
				throw new DbCslaException("RODbInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _RODbID;
			public int RODbID
			{ get { return _RODbID; } }
			public PKCriteria(int roDbID)
			{
				_RODbID = roDbID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RODbInfo.ReadData", GetHashCode());
			try
			{
				_RODbID = dr.GetInt32("RODbID");
				_ROName = dr.GetString("ROName");
				_FolderPath = dr.GetString("FolderPath");
				_DBConnectionString = dr.GetString("DBConnectionString");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RODbROFstCount = dr.GetInt32("ROFstCount");
				_RODbROImageCount = dr.GetInt32("ROImageCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RODbInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RODbInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RODbInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getRODb";
						cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RODbInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RODbInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(RODbInfo tmp) { }
		}
		[Serializable()]
		private class RODbInfoExtension : extensionBase
		{
		}
		private RODbInfoExtension _RODbInfoExtension = new RODbInfoExtension();
		#endregion
		public static RODbInfo GetJustRODB(int rODbID)
		{
			return Get(rODbID);
		}
	}
	public class RODbInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RODbInfo)
			{
				// Return the ToString value
				return ((RODbInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
