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
	/// ROFstInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ROFstInfoConverter))]
	public partial class ROFstInfo : ReadOnlyBase<ROFstInfo>, IDisposable
	{
		public event ROFstInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ROFstInfo> _CacheList = new List<ROFstInfo>();
		protected static void AddToCache(ROFstInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ROFstInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<ROFstInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ROFstInfo>>();
		private static void ConvertListToDictionary()
		{
			List<ROFstInfo> remove = new List<ROFstInfo>();
			foreach (ROFstInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ROFstID.ToString()))
					_CacheByPrimaryKey[tmp.ROFstID.ToString()] = new List<ROFstInfo>();
				_CacheByPrimaryKey[tmp.ROFstID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ROFstInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ROFstInfo GetCachedByPrimaryKey(int roFstID)
		{
			ConvertListToDictionary();
			string key = roFstID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ROFstID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<ROFstInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(ROFstInfoList lst)
		{
			foreach (ROFstInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _ROFstID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ROFstID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstID", true);
				return _ROFstID;
			}
		}
		private int _RODbID;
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
		private RODbInfo _MyRODb;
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
		private byte[] _ROLookup;
		public byte[] ROLookup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROLookup", true);
				return _ROLookup;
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
		private int _ROFstAssociationCount = 0;
		public int ROFstAssociationCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstAssociationCount", true);
				if (_ROFstAssociationCount < 0) _ROFstAssociationCount = ROFstAssociations.Count;
				return _ROFstAssociationCount;
			}
		}
		private AssociationInfoList _ROFstAssociations = null;
		[TypeConverter(typeof(AssociationInfoListConverter))]
		public AssociationInfoList ROFstAssociations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstAssociations", true);
				if (_ROFstAssociationCount < 0 || (_ROFstAssociationCount > 0 && _ROFstAssociations == null)) _ROFstAssociations = AssociationInfoList.GetByROFstID(_ROFstID);
				if (_ROFstAssociationCount < 0) _ROFstAssociationCount = _ROFstAssociations.Count;
				return _ROFstAssociations;
			}
		}
		public void RefreshROFstAssociations()
		{
			_ROFstAssociationCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ROFstID.ToString()))
				foreach (ROFstInfo tmp in _CacheByPrimaryKey[_ROFstID.ToString()])
					tmp._ROFstAssociationCount = -1; // This will cause the data to be requeried
		}
		private int _ROFstFigureCount = 0;
		public int ROFstFigureCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstFigureCount", true);
				if (_ROFstFigureCount < 0) _ROFstFigureCount = ROFstFigures.Count;
				return _ROFstFigureCount;
			}
		}
		private FigureInfoList _ROFstFigures = null;
		[TypeConverter(typeof(FigureInfoListConverter))]
		public FigureInfoList ROFstFigures
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstFigures", true);
				if (_ROFstFigureCount < 0 || (_ROFstFigureCount > 0 && _ROFstFigures == null)) _ROFstFigures = FigureInfoList.GetByROFstID(_ROFstID);
				if (_ROFstFigureCount < 0) _ROFstFigureCount = _ROFstFigures.Count;
				return _ROFstFigures;
			}
		}
		public void RefreshROFstFigures()
		{
			_ROFstFigureCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ROFstID.ToString()))
				foreach (ROFstInfo tmp in _CacheByPrimaryKey[_ROFstID.ToString()])
					tmp._ROFstFigureCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return string.Format("{0} - {1}", MyRODb == null ? "" : MyRODb.ROName, _DTS);
		}
		protected override object GetIdValue()
		{
			return MyROFstInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ROFstInfoUnique = 0;
		private static int ROFstInfoUnique { get { return ++_ROFstInfoUnique; } }
		private int _MyROFstInfoUnique = ROFstInfoUnique;
		public int MyROFstInfoUnique { get { return _MyROFstInfoUnique; } }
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
		~ROFstInfo() { ++_CountFinalized; }
		#endregion
		protected ROFstInfo()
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
		private ROFst _Editable;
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
		public ROFst Get()
		{
			return _Editable = ROFst.Get(_ROFstID);
		}
		public static void Refresh(ROFst tmp)
		{
			string key = tmp.ROFstID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ROFstInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(ROFst tmp)
		{
			if (_RODbID != tmp.RODbID)
			{
				_RODbID = tmp.RODbID;
				_MyRODb = null;
			}
			_ROLookup = tmp.ROLookup;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_ROFstInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static ROFstInfo Get(int roFstID)
		{
			try
			{
				ROFstInfo tmp = GetCachedByPrimaryKey(roFstID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ROFstInfo>(new PKCriteria(roFstID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ROFstInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ROFstInfo.Get", ex);
			}
		}
		/// <summary>
		/// The ROFst row alone (getJustROFst reads no associations or figures).
		/// </summary>
		public static ROFstInfo GetJustROFst(int roFstID)
		{
			try
			{
				ROFstInfo tmp = GetCachedByPrimaryKey(roFstID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ROFstInfo>(new PKCriteriaJustROFst(roFstID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ROFstInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ROFstInfo.GetJustROFst", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ROFstInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROFstInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ROFstInfo.Constructor", ex);
				throw new DbCslaException("ROFstInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _ROFstID;
			public int ROFstID
			{ get { return _ROFstID; } }
			public PKCriteria(int roFstID)
			{
				_ROFstID = roFstID;
			}
		}
		[Serializable()]
		protected class PKCriteriaJustROFst
		{
			private int _ROFstID;
			public int ROFstID
			{ get { return _ROFstID; } }
			public PKCriteriaJustROFst(int roFstID)
			{
				_ROFstID = roFstID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROFstInfo.ReadData", GetHashCode());
			try
			{
				_ROFstID = dr.GetInt32("ROFstID");
				_RODbID = dr.GetInt32("RODbID");
				_ROLookup = (byte[])dr.GetValue("ROLookup");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_ROFstAssociationCount = dr.GetInt32("AssociationCount");
				_ROFstFigureCount = dr.GetInt32("FigureCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ROFstInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ROFstInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			Fetch("getROFst", criteria.ROFstID);
		}
		private void DataPortal_Fetch(PKCriteriaJustROFst criteria)
		{
			Fetch("getJustROFst", criteria.ROFstID);
		}
		private void Fetch(string procedure, int roFstID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROFstInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = procedure;
						cm.Parameters.AddWithValue("@ROFstID", roFstID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ROFstInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ROFstInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ROFstInfo tmp) { }
		}
		[Serializable()]
		private class ROFstInfoExtension : extensionBase
		{
		}
		private ROFstInfoExtension _ROFstInfoExtension = new ROFstInfoExtension();
		#endregion
	}
}
