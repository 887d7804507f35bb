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
	/// FormatInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FormatInfoConverter))]
	public partial class FormatInfo : ReadOnlyBase<FormatInfo>, IDisposable, IFormatOrFormatInfo
	{
		public event FormatInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<FormatInfo> _CacheList = new List<FormatInfo>();
		protected static void AddToCache(FormatInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(FormatInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<FormatInfo>> _CacheByPrimaryKey = new Dictionary<string, List<FormatInfo>>();
		private static void ConvertListToDictionary()
		{
			List<FormatInfo> remove = new List<FormatInfo>();
			foreach (FormatInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.FormatID.ToString()))
					_CacheByPrimaryKey[tmp.FormatID.ToString()] = new List<FormatInfo>();
				_CacheByPrimaryKey[tmp.FormatID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (FormatInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static FormatInfo GetCachedByPrimaryKey(int formatID)
		{
			ConvertListToDictionary();
			string key = formatID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.FormatID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<FormatInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(FormatInfoList lst)
		{
			foreach (FormatInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _FormatID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatID", true);
				return _FormatID;
			}
		}
		private int _ParentID;
		private FormatInfo _MyParent;
		public int ParentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ParentID", true);
				if (_MyParent != null) _ParentID = _MyParent.FormatID;
				return _ParentID;
			}
		}
		public FormatInfo MyParent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyParent", true);
				if (_MyParent == null && _ParentID != 0) _MyParent = FormatInfo.Get(_ParentID);
				return _MyParent;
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
		private string _Description = string.Empty;
		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Description", true);
				return _Description;
			}
		}
		private string _Data = string.Empty;
		public string Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Data", true);
				return _Data;
			}
		}
		private string _GenMac = string.Empty;
		public string GenMac
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GenMac", true);
				return _GenMac;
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
		private int _FormatDocVersionCount = 0;
		public int FormatDocVersionCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatDocVersionCount", true);
				if (_FormatDocVersionCount < 0) _FormatDocVersionCount = FormatDocVersions.Count;
				return _FormatDocVersionCount;
			}
		}
		private DocVersionInfoList _FormatDocVersions = null;
		[TypeConverter(typeof(DocVersionInfoListConverter))]
		public DocVersionInfoList FormatDocVersions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatDocVersions", true);
				if (_FormatDocVersionCount < 0 || (_FormatDocVersionCount > 0 && _FormatDocVersions == null)) _FormatDocVersions = DocVersionInfoList.GetByFormatID(_FormatID);
				if (_FormatDocVersionCount < 0) _FormatDocVersionCount = _FormatDocVersions.Count;
				return _FormatDocVersions;
			}
		}
		public void RefreshFormatDocVersions()
		{
			_FormatDocVersionCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_FormatID.ToString()))
				foreach (FormatInfo tmp in _CacheByPrimaryKey[_FormatID.ToString()])
					tmp._FormatDocVersionCount = -1; // This will cause the data to be requeried
		}
		private int _FormatFolderCount = 0;
		public int FormatFolderCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatFolderCount", true);
				if (_FormatFolderCount < 0) _FormatFolderCount = FormatFolders.Count;
				return _FormatFolderCount;
			}
		}
		private FolderInfoList _FormatFolders = null;
		[TypeConverter(typeof(FolderInfoListConverter))]
		public FolderInfoList FormatFolders
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatFolders", true);
				if (_FormatFolderCount < 0 || (_FormatFolderCount > 0 && _FormatFolders == null)) _FormatFolders = FolderInfoList.GetByFormatID(_FormatID);
				if (_FormatFolderCount < 0) _FormatFolderCount = _FormatFolders.Count;
				return _FormatFolders;
			}
		}
		public void RefreshFormatFolders()
		{
			_FormatFolderCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_FormatID.ToString()))
				foreach (FormatInfo tmp in _CacheByPrimaryKey[_FormatID.ToString()])
					tmp._FormatFolderCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _Name;
		}
		protected override object GetIdValue()
		{
			return MyFormatInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _FormatInfoUnique = 0;
		private static int FormatInfoUnique { get { return ++_FormatInfoUnique; } }
		private int _MyFormatInfoUnique = FormatInfoUnique;
		public int MyFormatInfoUnique { get { return _MyFormatInfoUnique; } }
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
		~FormatInfo() { ++_CountFinalized; }
		#endregion
		protected FormatInfo()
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
		private Format _Editable;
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
		public Format Get()
		{
			return _Editable = Format.Get(_FormatID);
		}
		public static void Refresh(Format tmp)
		{
			string key = tmp.FormatID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (FormatInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Format tmp)
		{
			_ParentID = tmp.ParentID;
			_MyParent = null;
			_Name = tmp.Name;
			_Description = tmp.Description;
			_Data = tmp.Data;
			_GenMac = tmp.GenMac;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_FormatInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static FormatInfo Get(int formatID)
		{
			try
			{
				FormatInfo tmp = GetCachedByPrimaryKey(formatID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<FormatInfo>(new PKCriteria(formatID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up FormatInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FormatInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal FormatInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatInfo.Constructor", ex);
				throw new DbCslaException("FormatInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _FormatID;
			public int FormatID
			{ get { return _FormatID; } }
			public PKCriteria(int formatID)
			{
				_FormatID = formatID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatInfo.ReadData", GetHashCode());
			try
			{
				_FormatID = dr.GetInt32("FormatID");
				_ParentID = dr.GetInt32("ParentID");
				_Name = dr.GetString("Name");
				_Description = dr.GetString("Description");
				_Data = dr.GetString("Data");
				_GenMac = dr.GetString("GenMac");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_FormatDocVersionCount = dr.GetInt32("DocVersionCount");
				_FormatFolderCount = dr.GetInt32("FolderCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("FormatInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFormat";
						cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("FormatInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(FormatInfo tmp) { }
		}
		[Serializable()]
		private class FormatInfoExtension : extensionBase
		{
		}
		private FormatInfoExtension _FormatInfoExtension = new FormatInfoExtension();
		#endregion
		public string FullName
		{
			get
			{
				// the names from the base format down to this one
				if (_ParentID == _FormatID || MyParent == null) return _Name;
				return MyParent.FullName + "/" + _Name;
			}
		}
		public IFormatOrFormatInfo MyIParent
		{
			get { return (_ParentID == _FormatID) ? null : MyParent; }
		}
		[NonSerialized]
		private PlantFormat _PlantFormat;
		public PlantFormat PlantFormat
		{
			get
			{
				if (_PlantFormat == null) _PlantFormat = new PlantFormat(this);
				return _PlantFormat;
			}
		}
		public Format GetJustFormat()
		{
			return Format.Get(_FormatID);
		}
		public StepSectionLayoutData MyStepSectionLayoutData
		{
			get { return PlantFormat.FormatData.SectData.StepSectionData.StepSectionLayoutData; }
		}
		// The format at the top of the format tree
		public static PlantFormat PROMSBaseFormat
		{
			get
			{
				foreach (FormatInfo fi in FormatInfoList.Get())
					if (fi.ParentID == fi.FormatID) return fi.PlantFormat;
				return null;
			}
		}
		// The formats are usable when the base format is there and its data reads
		public static bool HasLatestChanges()
		{
			PlantFormat pf = PROMSBaseFormat;
			return pf != null && pf.FormatData != null;
		}
	}
	public class FormatInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FormatInfo)
			{
				// Return the ToString value
				return ((FormatInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
