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
	/// PartInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(PartInfoConverter))]
	public partial class PartInfo : ReadOnlyBase<PartInfo>, IDisposable
	{
		public event PartInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<PartInfo> _CacheList = new List<PartInfo>();
		protected static void AddToCache(PartInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(PartInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<PartInfo>> _CacheByPrimaryKey = new Dictionary<string, List<PartInfo>>();
		private static void ConvertListToDictionary()
		{
			List<PartInfo> remove = new List<PartInfo>();
			foreach (PartInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ContentID.ToString() + "_" + tmp.FromType.ToString()))
					_CacheByPrimaryKey[tmp.ContentID.ToString() + "_" + tmp.FromType.ToString()] = new List<PartInfo>();
				_CacheByPrimaryKey[tmp.ContentID.ToString() + "_" + tmp.FromType.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (PartInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static PartInfo GetCachedByPrimaryKey(int contentID, int fromType)
		{
			ConvertListToDictionary();
			string key = contentID.ToString() + "_" + fromType.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ContentID.ToString() + "_" + this.FromType.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<PartInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(PartInfoList lst)
		{
			foreach (PartInfo tmp in lst) AddToCache(tmp);
		}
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
		private int _FromType;
		public int FromType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FromType", true);
				return _FromType;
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
			return MyPartInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _PartInfoUnique = 0;
		private static int PartInfoUnique { get { return ++_PartInfoUnique; } }
		private int _MyPartInfoUnique = PartInfoUnique;
		public int MyPartInfoUnique { get { return _MyPartInfoUnique; } }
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
		~PartInfo() { ++_CountFinalized; }
		#endregion
		protected PartInfo()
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
		private Part _Editable;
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
		public Part Get()
		{
			return _Editable = Part.Get(_ContentID, _FromType);
		}
		public static void Refresh(Part tmp)
		{
			string key = tmp.ContentID.ToString() + "_" + tmp.FromType.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (PartInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Part tmp)
		{
			_FromType = tmp.FromType;
			_ItemID = tmp.ItemID;
			_MyItem = null;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_PartInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static PartInfo Get(int contentID, int fromType)
		{
			try
			{
				PartInfo tmp = GetCachedByPrimaryKey(contentID, fromType);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<PartInfo>(new PKCriteria(contentID, fromType));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up PartInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on PartInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal PartInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PartInfo.Constructor", ex);
				throw new DbCslaException("PartInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _ContentID;
			public int ContentID
			{ get { return _ContentID; } }
			private int _FromType;
			public int FromType
			{ get { return _FromType; } }
			public PKCriteria(int contentID, int fromType)
			{
				_ContentID = contentID;
				_FromType = fromType;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartInfo.ReadData", GetHashCode());
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_FromType = dr.GetInt32("FromType");
				_ItemID = dr.GetInt32("ItemID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PartInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PartInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PartInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getPart";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
						cm.Parameters.AddWithValue("@FromType", criteria.FromType);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("PartInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("PartInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(PartInfo tmp) { }
		}
		[Serializable()]
		private class PartInfoExtension : extensionBase
		{
		}
		private PartInfoExtension _PartInfoExtension = new PartInfoExtension();
		#endregion
		private ItemInfoList _MyItems;
		// the items of this part: the first one and those that follow it
		public ItemInfoList MyItems
		{
			get
			{
				if (_MyItems == null) _MyItems = ItemInfoList.GetList(_ItemID, _FromType);
				return _MyItems;
			}
		}
		internal PartInfo(SafeDataReader dr, ItemInfo itemInfo) : this(dr)
		{
			_MyItem = itemInfo;
		}
		public E_FromType PartType
		{
			get { return (E_FromType)_FromType; }
		}
	}
	public class PartInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PartInfo)
			{
				// Return the ToString value
				return ((PartInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
