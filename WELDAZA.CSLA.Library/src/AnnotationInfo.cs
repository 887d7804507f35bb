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
	public delegate void AnnotationInfoEvent(object sender);
	/// <summary>
	/// AnnotationInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AnnotationInfoConverter))]
	public partial class AnnotationInfo : ReadOnlyBase<AnnotationInfo>, IDisposable
	{
		public event AnnotationInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<AnnotationInfo> _CacheList = new List<AnnotationInfo>();
		protected static void AddToCache(AnnotationInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(AnnotationInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<AnnotationInfo>> _CacheByPrimaryKey = new Dictionary<string, List<AnnotationInfo>>();
		private static void ConvertListToDictionary()
		{
			List<AnnotationInfo> remove = new List<AnnotationInfo>();
			foreach (AnnotationInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.AnnotationID.ToString()))
					_CacheByPrimaryKey[tmp.AnnotationID.ToString()] = new List<AnnotationInfo>();
				_CacheByPrimaryKey[tmp.AnnotationID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (AnnotationInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static AnnotationInfo GetCachedByPrimaryKey(int annotationID)
		{
			ConvertListToDictionary();
			string key = annotationID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.AnnotationID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<AnnotationInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(AnnotationInfoList lst)
		{
			foreach (AnnotationInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _AnnotationID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int AnnotationID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AnnotationID", true);
				return _AnnotationID;
			}
		}
		private int _ItemID;
		private ItemInfo _MyItem;
		public int ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				if (_MyItem != null) _ItemID = _MyItem.ItemID;
				return _ItemID;
			}
		}
		public ItemInfo MyItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItem", true);
				if (_MyItem == null && _ItemID != 0) _MyItem = ItemInfo.Get(_ItemID);
				return _MyItem;
			}
		}
		private int _TypeID;
		private AnnotationTypeInfo _MyAnnotationType;
		public int TypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TypeID", true);
				if (_MyAnnotationType != null) _TypeID = _MyAnnotationType.TypeID;
				return _TypeID;
			}
		}
		public AnnotationTypeInfo MyAnnotationType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyAnnotationType", true);
				if (_MyAnnotationType == null && _TypeID != 0) _MyAnnotationType = AnnotationTypeInfo.Get(_TypeID);
				return _MyAnnotationType;
			}
		}
		private string _RtfText = string.Empty;
		public string RtfText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RtfText", true);
				return _RtfText;
			}
		}
		private string _SearchText = string.Empty;
		public string SearchText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SearchText", true);
				return _SearchText;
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
		protected override object GetIdValue()
		{
			return MyAnnotationInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _AnnotationInfoUnique = 0;
		private static int AnnotationInfoUnique { get { return ++_AnnotationInfoUnique; } }
		private int _MyAnnotationInfoUnique = AnnotationInfoUnique;
		public int MyAnnotationInfoUnique { get { return _MyAnnotationInfoUnique; } }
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
		~AnnotationInfo() { ++_CountFinalized; }
		#endregion
		protected AnnotationInfo()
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
		private Annotation _Editable;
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
		public Annotation Get()
		{
			return _Editable = Annotation.Get(_AnnotationID);
		}
		public static void Refresh(Annotation tmp)
		{
			string key = tmp.AnnotationID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (AnnotationInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Annotation tmp)
		{
			_ItemID = tmp.ItemID;
			_MyItem = null;
			_TypeID = tmp.TypeID;
			_MyAnnotationType = null;
			_RtfText = tmp.RtfText;
			_SearchText = tmp.SearchText;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_AnnotationInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(AnnotationTypeAnnotation tmp)
		{
			string key = tmp.AnnotationID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (AnnotationInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(AnnotationTypeAnnotation tmp)
		{
			_ItemID = tmp.ItemID;
			_MyItem = null;
			_RtfText = tmp.RtfText;
			_SearchText = tmp.SearchText;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_AnnotationInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static AnnotationInfo Get(int annotationID)
		{
			try
			{
				AnnotationInfo tmp = GetCachedByPrimaryKey(annotationID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<AnnotationInfo>(new PKCriteria(annotationID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up AnnotationInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal AnnotationInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfo.Constructor", ex);
				throw new DbCslaException("AnnotationInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _AnnotationID;
			public int AnnotationID
			{ get { return _AnnotationID; } }
			public PKCriteria(int annotationID)
			{
				_AnnotationID = annotationID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfo.ReadData", GetHashCode());
			try
			{
				_AnnotationID = dr.GetInt32("AnnotationID");
				_ItemID = dr.GetInt32("ItemID");
				_TypeID = dr.GetInt32("TypeID");
				_RtfText = dr.GetString("RtfText");
				_SearchText = dr.GetString("SearchText");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotation";
						cm.Parameters.AddWithValue("@AnnotationID", criteria.AnnotationID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(AnnotationInfo tmp) { }
		}
		[Serializable()]
		private class AnnotationInfoExtension : extensionBase
		{
		}
		private AnnotationInfoExtension _AnnotationInfoExtension = new AnnotationInfoExtension();
		#endregion
		public static event AnnotationInfoEvent InfoChanged;
		private void RefreshFrom(AnnotationInfo tmp)
		{
			_ItemID = tmp._ItemID;
			_MyItem = null;
			_TypeID = tmp._TypeID;
			_MyAnnotationType = null;
			_RtfText = tmp._RtfText;
			_SearchText = tmp._SearchText;
			_Config = tmp._Config;
			_DTS = tmp._DTS;
			_UserID = tmp._UserID;
			OnChange();
		}
		/// <summary>
		/// Puts the audited version back in place and hands back the record as it is now.
		/// </summary>
		public static AnnotationInfo RestoreAnnotation(AnnotationAuditInfo audit)
		{
			try
			{
				AnnotationInfo tmp = DataPortal.Fetch<AnnotationInfo>(new RestoreCriteria(audit.AuditID, "vesp_RestoreAnnotationAudit"));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				ConvertListToDictionary();
				string key = tmp.AnnotationID.ToString();
				foreach (AnnotationInfo other in _CacheByPrimaryKey[key].ToArray())
					if (other != tmp) other.RefreshFrom(tmp);
				if (InfoChanged != null) InfoChanged(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationInfo.RestoreAnnotation", ex);
			}
		}
		[Serializable()]
		private class RestoreCriteria
		{
			private long _AuditID;
			public long AuditID
			{ get { return _AuditID; } }
			private string _Procedure;
			public string Procedure
			{ get { return _Procedure; } }
			public RestoreCriteria(long auditID, string procedure)
			{
				_AuditID = auditID;
				_Procedure = procedure;
			}
		}
		private void DataPortal_Fetch(RestoreCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = criteria.Procedure;
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
						cm.Parameters.AddWithValue("@UserID", Jaldalin.Base.Library.ObvolorSettings.UserID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationInfo.DataPortal_Fetch", ex);
			}
		}
	}
	public class AnnotationInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationInfo)
			{
				// Return the ToString value
				return ((AnnotationInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
