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
	/// ZTransitionInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ZTransitionInfoConverter))]
	public partial class ZTransitionInfo : ReadOnlyBase<ZTransitionInfo>, IDisposable
	{
		public event ZTransitionInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ZTransitionInfo> _CacheList = new List<ZTransitionInfo>();
		protected static void AddToCache(ZTransitionInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ZTransitionInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<ZTransitionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ZTransitionInfo>>();
		private static void ConvertListToDictionary()
		{
			List<ZTransitionInfo> remove = new List<ZTransitionInfo>();
			foreach (ZTransitionInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.TransitionID.ToString()))
					_CacheByPrimaryKey[tmp.TransitionID.ToString()] = new List<ZTransitionInfo>();
				_CacheByPrimaryKey[tmp.TransitionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ZTransitionInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ZTransitionInfo GetCachedByPrimaryKey(int transitionID)
		{
			ConvertListToDictionary();
			string key = transitionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.TransitionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<ZTransitionInfo> lst = _CacheByPrimaryKey[key];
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
		private int _TransitionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int TransitionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TransitionID", true);
				return _TransitionID;
			}
		}
		private string _Oldto = string.Empty;
		public string Oldto
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Oldto", true);
				return _Oldto;
			}
		}
		protected override object GetIdValue()
		{
			return MyZTransitionInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ZTransitionInfoUnique = 0;
		private static int ZTransitionInfoUnique { get { return ++_ZTransitionInfoUnique; } }
		private int _MyZTransitionInfoUnique = ZTransitionInfoUnique;
		public int MyZTransitionInfoUnique { get { return _MyZTransitionInfoUnique; } }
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
		~ZTransitionInfo() { ++_CountFinalized; }
		#endregion
		protected ZTransitionInfo()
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
		private ZTransition _Editable;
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
		public ZTransition Get()
		{
			return _Editable = ZTransition.Get(_TransitionID);
		}
		public static void Refresh(ZTransition tmp)
		{
			string key = tmp.TransitionID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ZTransitionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(ZTransition tmp)
		{
			_Oldto = tmp.Oldto;
			_ZTransitionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static ZTransitionInfo Get(int transitionID)
		{
			try
			{
				ZTransitionInfo tmp = GetCachedByPrimaryKey(transitionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ZTransitionInfo>(new PKCriteria(transitionID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ZTransitionInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ZTransitionInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ZTransitionInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransitionInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransitionInfo.Constructor", ex);
				throw new DbCslaException("ZTransitionInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _TransitionID;
			public int TransitionID
			{ get { return _TransitionID; } }
			public PKCriteria(int transitionID)
			{
				_TransitionID = transitionID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransitionInfo.ReadData", GetHashCode());
			try
			{
				_TransitionID = dr.GetInt32("TransitionID");
				_Oldto = dr.GetString("Oldto");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransitionInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ZTransitionInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ZTransitionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getZTransition";
						cm.Parameters.AddWithValue("@TransitionID", criteria.TransitionID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ZTransitionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ZTransitionInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ZTransitionInfo tmp) { }
		}
		[Serializable()]
		private class ZTransitionInfoExtension : extensionBase
		{
		}
		private ZTransitionInfoExtension _ZTransitionInfoExtension = new ZTransitionInfoExtension();
		#endregion
	}
	public class ZTransitionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ZTransitionInfo)
			{
				// Return the ToString value
				return ((ZTransitionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
