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
	/// FigureInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FigureInfoConverter))]
	public partial class FigureInfo : ReadOnlyBase<FigureInfo>, IDisposable
	{
		public event FigureInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<FigureInfo> _CacheList = new List<FigureInfo>();
		protected static void AddToCache(FigureInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(FigureInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<FigureInfo>> _CacheByPrimaryKey = new Dictionary<string, List<FigureInfo>>();
		private static void ConvertListToDictionary()
		{
			List<FigureInfo> remove = new List<FigureInfo>();
			foreach (FigureInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.FigureID.ToString()))
					_CacheByPrimaryKey[tmp.FigureID.ToString()] = new List<FigureInfo>();
				_CacheByPrimaryKey[tmp.FigureID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (FigureInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static FigureInfo GetCachedByPrimaryKey(int figureID)
		{
			ConvertListToDictionary();
			string key = figureID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.FigureID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<FigureInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(FigureInfoList lst)
		{
			foreach (FigureInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _FigureID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int FigureID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FigureID", true);
				return _FigureID;
			}
		}
		private int _ROFstID;
		private ROFstInfo _MyROFst;
		public int ROFstID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROFstID", true);
				if (_MyROFst != null) _ROFstID = _MyROFst.ROFstID;
				return _ROFstID;
			}
		}
		public ROFstInfo MyROFst
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyROFst", true);
				if (_MyROFst == null && _ROFstID != 0) _MyROFst = ROFstInfo.Get(_ROFstID);
				return _MyROFst;
			}
		}
		private int _ImageID;
		private ROImageInfo _MyROImage;
		public int ImageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ImageID", true);
				if (_MyROImage != null) _ImageID = _MyROImage.ImageID;
				return _ImageID;
			}
		}
		public ROImageInfo MyROImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyROImage", true);
				if (_MyROImage == null && _ImageID != 0) _MyROImage = ROImageInfo.Get(_ImageID);
				return _MyROImage;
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
			return MyFigureInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _FigureInfoUnique = 0;
		private static int FigureInfoUnique { get { return ++_FigureInfoUnique; } }
		private int _MyFigureInfoUnique = FigureInfoUnique;
		public int MyFigureInfoUnique { get { return _MyFigureInfoUnique; } }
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
		~FigureInfo() { ++_CountFinalized; }
		#endregion
		protected FigureInfo()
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
		private Figure _Editable;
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
		public Figure Get()
		{
			return _Editable = Figure.Get(_FigureID);
		}
		public static void Refresh(Figure tmp)
		{
			string key = tmp.FigureID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (FigureInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Figure tmp)
		{
			_ROFstID = tmp.ROFstID;
			_MyROFst = null;
			_ImageID = tmp.ImageID;
			_MyROImage = null;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_FigureInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(ROImageFigure tmp)
		{
			string key = tmp.FigureID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (FigureInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(ROImageFigure tmp)
		{
			_ROFstID = tmp.ROFstID;
			_MyROFst = null;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_FigureInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static FigureInfo Get(int figureID)
		{
			try
			{
				FigureInfo tmp = GetCachedByPrimaryKey(figureID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<FigureInfo>(new PKCriteria(figureID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up FigureInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FigureInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal FigureInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfo.Constructor", ex);
				throw new DbCslaException("FigureInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _FigureID;
			public int FigureID
			{ get { return _FigureID; } }
			public PKCriteria(int figureID)
			{
				_FigureID = figureID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfo.ReadData", GetHashCode());
			try
			{
				_FigureID = dr.GetInt32("FigureID");
				_ROFstID = dr.GetInt32("ROFstID");
				_ImageID = dr.GetInt32("ImageID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("FigureInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFigure";
						cm.Parameters.AddWithValue("@FigureID", criteria.FigureID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("FigureInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(FigureInfo tmp) { }
		}
		[Serializable()]
		private class FigureInfoExtension : extensionBase
		{
		}
		private FigureInfoExtension _FigureInfoExtension = new FigureInfoExtension();
		#endregion
	}
	public class FigureInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FigureInfo)
			{
				// Return the ToString value
				return ((FigureInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
