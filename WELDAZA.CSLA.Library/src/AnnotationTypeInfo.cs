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
	public delegate void AnnotationTypeInfoEvent(object sender);
	/// <summary>
	/// AnnotationTypeInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AnnotationTypeInfoConverter))]
	public partial class AnnotationTypeInfo : ReadOnlyBase<AnnotationTypeInfo>, IDisposable
	{
		public event AnnotationTypeInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<AnnotationTypeInfo> _CacheList = new List<AnnotationTypeInfo>();
		protected static void AddToCache(AnnotationTypeInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(AnnotationTypeInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<AnnotationTypeInfo>> _CacheByPrimaryKey = new Dictionary<string, List<AnnotationTypeInfo>>();
		private static void ConvertListToDictionary()
		{
			List<AnnotationTypeInfo> remove = new List<AnnotationTypeInfo>();
			foreach (AnnotationTypeInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.TypeID.ToString()))
					_CacheByPrimaryKey[tmp.TypeID.ToString()] = new List<AnnotationTypeInfo>();
				_CacheByPrimaryKey[tmp.TypeID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (AnnotationTypeInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static AnnotationTypeInfo GetCachedByPrimaryKey(int typeID)
		{
			ConvertListToDictionary();
			string key = typeID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.TypeID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<AnnotationTypeInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(AnnotationTypeInfoList lst)
		{
			foreach (AnnotationTypeInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _TypeID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int TypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TypeID", true);
				return _TypeID;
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
		private int _AnnotationTypeAnnotationCount = 0;
		public int AnnotationTypeAnnotationCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AnnotationTypeAnnotationCount", true);
				if (_AnnotationTypeAnnotationCount < 0) _AnnotationTypeAnnotationCount = AnnotationTypeAnnotations.Count;
				return _AnnotationTypeAnnotationCount;
			}
		}
		private AnnotationInfoList _AnnotationTypeAnnotations = null;
		[TypeConverter(typeof(AnnotationInfoListConverter))]
		public AnnotationInfoList AnnotationTypeAnnotations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AnnotationTypeAnnotations", true);
				if (_AnnotationTypeAnnotationCount < 0 || (_AnnotationTypeAnnotationCount > 0 && _AnnotationTypeAnnotations == null)) _AnnotationTypeAnnotations = AnnotationInfoList.GetByTypeID(_TypeID);
				if (_AnnotationTypeAnnotationCount < 0) _AnnotationTypeAnnotationCount = _AnnotationTypeAnnotations.Count;
				return _AnnotationTypeAnnotations;
			}
		}
		public void RefreshAnnotationTypeAnnotations()
		{
			_AnnotationTypeAnnotationCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_TypeID.ToString()))
				foreach (AnnotationTypeInfo tmp in _CacheByPrimaryKey[_TypeID.ToString()])
					tmp._AnnotationTypeAnnotationCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _Name;
		}
		protected override object GetIdValue()
		{
			return MyAnnotationTypeInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _AnnotationTypeInfoUnique = 0;
		private static int AnnotationTypeInfoUnique { get { return ++_AnnotationTypeInfoUnique; } }
		private int _MyAnnotationTypeInfoUnique = AnnotationTypeInfoUnique;
		public int MyAnnotationTypeInfoUnique { get { return _MyAnnotationTypeInfoUnique; } }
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
		~AnnotationTypeInfo() { ++_CountFinalized; }
		#endregion
		protected AnnotationTypeInfo()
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
		private AnnotationType _Editable;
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
		public AnnotationType Get()
		{
			return _Editable = AnnotationType.Get(_TypeID);
		}
		public static void Refresh(AnnotationType tmp)
		{
			string key = tmp.TypeID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (AnnotationTypeInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(AnnotationType tmp)
		{
			_Name = tmp.Name;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_AnnotationTypeInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static AnnotationTypeInfo Get(int typeID)
		{
			try
			{
				AnnotationTypeInfo tmp = GetCachedByPrimaryKey(typeID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<AnnotationTypeInfo>(new PKCriteria(typeID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up AnnotationTypeInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationTypeInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal AnnotationTypeInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationTypeInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationTypeInfo.Constructor", ex);
				throw new DbCslaException("AnnotationTypeInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _TypeID;
			public int TypeID
			{ get { return _TypeID; } }
			public PKCriteria(int typeID)
			{
				_TypeID = typeID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationTypeInfo.ReadData", GetHashCode());
			try
			{
				_TypeID = dr.GetInt32("TypeID");
				_Name = dr.GetString("Name");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_AnnotationTypeAnnotationCount = dr.GetInt32("AnnotationCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationTypeInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationTypeInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationTypeInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotationType";
						cm.Parameters.AddWithValue("@TypeID", criteria.TypeID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationTypeInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationTypeInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(AnnotationTypeInfo tmp) { }
		}
		[Serializable()]
		private class AnnotationTypeInfoExtension : extensionBase
		{
		}
		private AnnotationTypeInfoExtension _AnnotationTypeInfoExtension = new AnnotationTypeInfoExtension();
		#endregion
	}
}
