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
	/// TransitionInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(TransitionInfoConverter))]
	public partial class TransitionInfo : ReadOnlyBase<TransitionInfo>, IDisposable
	{
		public event TransitionInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<TransitionInfo> _CacheList = new List<TransitionInfo>();
		protected static void AddToCache(TransitionInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(TransitionInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<TransitionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<TransitionInfo>>();
		private static void ConvertListToDictionary()
		{
			List<TransitionInfo> remove = new List<TransitionInfo>();
			foreach (TransitionInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.TransitionID.ToString()))
					_CacheByPrimaryKey[tmp.TransitionID.ToString()] = new List<TransitionInfo>();
				_CacheByPrimaryKey[tmp.TransitionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (TransitionInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static TransitionInfo GetCachedByPrimaryKey(int transitionID)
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
				List<TransitionInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(TransitionInfoList lst)
		{
			foreach (TransitionInfo tmp in lst) AddToCache(tmp);
		}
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
		private int _FromID;
		private ContentInfo _MyContent;
		public int FromID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FromID", true);
				if (_MyContent != null) _FromID = _MyContent.ContentID;
				return _FromID;
			}
		}
		public ContentInfo MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _FromID != 0) _MyContent = ContentInfo.Get(_FromID);
				return _MyContent;
			}
		}
		private int _ToID;
		private ItemInfo _MyItemToID;
		public int ToID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ToID", true);
				if (_MyItemToID != null) _ToID = _MyItemToID.ItemID;
				return _ToID;
			}
		}
		public ItemInfo MyItemToID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItemToID", true);
				if (_MyItemToID == null && _ToID != 0) _MyItemToID = ItemInfo.Get(_ToID);
				return _MyItemToID;
			}
		}
		private int _RangeID;
		private ItemInfo _MyItemRangeID;
		public int RangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RangeID", true);
				if (_MyItemRangeID != null) _RangeID = _MyItemRangeID.ItemID;
				return _RangeID;
			}
		}
		public ItemInfo MyItemRangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItemRangeID", true);
				if (_MyItemRangeID == null && _RangeID != 0) _MyItemRangeID = ItemInfo.Get(_RangeID);
				return _MyItemRangeID;
			}
		}
		private int _IsRange;
		public int IsRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("IsRange", true);
				return _IsRange;
			}
		}
		private int _TranType;
		public int TranType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TranType", true);
				return _TranType;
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
			return MyTransitionInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _TransitionInfoUnique = 0;
		private static int TransitionInfoUnique { get { return ++_TransitionInfoUnique; } }
		private int _MyTransitionInfoUnique = TransitionInfoUnique;
		public int MyTransitionInfoUnique { get { return _MyTransitionInfoUnique; } }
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
		~TransitionInfo() { ++_CountFinalized; }
		#endregion
		protected TransitionInfo()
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
		private Transition _Editable;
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
		public Transition Get()
		{
			return _Editable = Transition.Get(_TransitionID);
		}
		public static void Refresh(Transition tmp)
		{
			string key = tmp.TransitionID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (TransitionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Transition tmp)
		{
			_FromID = tmp.FromID;
			_MyContent = null;
			_ToID = tmp.ToID;
			_MyItemToID = null;
			_RangeID = tmp.RangeID;
			_MyItemRangeID = null;
			_IsRange = tmp.IsRange;
			_TranType = tmp.TranType;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_TransitionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static TransitionInfo Get(int transitionID)
		{
			try
			{
				TransitionInfo tmp = GetCachedByPrimaryKey(transitionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<TransitionInfo>(new PKCriteria(transitionID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up TransitionInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on TransitionInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal TransitionInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfo.Constructor", ex);
				throw new DbCslaException("TransitionInfo.Constructor", ex);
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfo.ReadData", GetHashCode());
			try
			{
				_TransitionID = dr.GetInt32("TransitionID");
				_FromID = dr.GetInt32("FromID");
				_ToID = dr.GetInt32("ToID");
				_RangeID = dr.GetInt32("RangeID");
				_IsRange = dr.GetInt32("IsRange");
				_TranType = dr.GetInt32("TranType");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("TransitionInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] TransitionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getTransition";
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("TransitionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("TransitionInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(TransitionInfo tmp) { }
		}
		[Serializable()]
		private class TransitionInfoExtension : extensionBase
		{
		}
		private TransitionInfoExtension _TransitionInfoExtension = new TransitionInfoExtension();
		#endregion
		private string _ContentText;
		// the from step's text, read by the report lists
		public string ContentText
		{
			get { return _ContentText; }
			set { _ContentText = value; }
		}
		private int _Level;
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		public string PathFrom
		{
			get { return MyContent.ContentItems[0].Path; }
		}
		/// <summary>
		/// The text a transition shows, from the transition format of the item it is in.
		/// </summary>
		public string ResolvePathTo(FormatInfo formatInfo, ItemInfo itemInfo, int tranType, ItemInfo toItem, ItemInfo rangeItem)
		{
			return TransitionText.GetResolvedText(itemInfo, tranType, toItem, rangeItem, false);
		}
		public string PathTo
		{
			get { return MyItemToID.Path; }
		}
	}
	public class TransitionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is TransitionInfo)
			{
				// Return the ToString value
				return ((TransitionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
