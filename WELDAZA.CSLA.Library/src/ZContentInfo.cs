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
	/// ZContentInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ZContentInfoConverter))]
	public partial class ZContentInfo : ReadOnlyBase<ZContentInfo>, IDisposable
	{
		public event ZContentInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ZContentInfo> _CacheList = new List<ZContentInfo>();
		protected static void AddToCache(ZContentInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ZContentInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<ZContentInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ZContentInfo>>();
		private static void ConvertListToDictionary()
		{
			List<ZContentInfo> remove = new List<ZContentInfo>();
			foreach (ZContentInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ContentID.ToString()))
					_CacheByPrimaryKey[tmp.ContentID.ToString()] = new List<ZContentInfo>();
				_CacheByPrimaryKey[tmp.ContentID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ZContentInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ZContentInfo GetCachedByPrimaryKey(int contentID)
		{
			ConvertListToDictionary();
			string key = contentID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ContentID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<ZContentInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _ContentID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				return _ContentID;
			}
		}
		private string _OldStepSequence = string.Empty;
		public string OldStepSequence
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("OldStepSequence", true);
				return _OldStepSequence;
			}
		}
		protected override object GetIdValue()
		{
			return MyZContentInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ZContentInfoUnique = 0;
		private static int ZContentInfoUnique { get { return ++_ZContentInfoUnique; } }
		private int _MyZContentInfoUnique = ZContentInfoUnique;
		public int MyZContentInfoUnique { get { return _MyZContentInfoUnique; } }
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
		~ZContentInfo() { ++_CountFinalized; }
		#endregion
		protected ZContentInfo()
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
		private ZContent _Editable;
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
		public ZContent Get()
		{
			return _Editable = ZContent.Get(_ContentID);
		}
		public static void Refresh(ZContent tmp)
		{
			string key = tmp.ContentID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ZContentInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(ZContent tmp)
		{
			_OldStepSequence = tmp.OldStepSequence;
			_ZContentInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static ZContentInfo Get(int contentID)
		{
			try
			{
				ZContentInfo tmp = GetCachedByPrimaryKey(contentID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ZContentInfo>(new PKCriteria(contentID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ZContentInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ZContentInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ZContentInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContentInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContentInfo.Constructor", ex);
				throw new DbCslaException("ZContentInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _ContentID;
			public int ContentID
			{ get { return _ContentID; } }
			public PKCriteria(int contentID)
			{
				_ContentID = contentID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContentInfo.ReadData", GetHashCode());
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_OldStepSequence = dr.GetString("OldStepSequence");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContentInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ZContentInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZContentInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getZContent";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZContentInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ZContentInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ZContentInfo tmp) { }
		}
		[Serializable()]
		private class ZContentInfoExtension : extensionBase
		{
		}
		private ZContentInfoExtension _ZContentInfoExtension = new ZContentInfoExtension();
		#endregion
	}
	public class ZContentInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ZContentInfo)
			{
				// Return the ToString value
				return ((ZContentInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
