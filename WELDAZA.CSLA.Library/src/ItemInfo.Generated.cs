using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Generated half of ItemInfo: the read-only view of an item (Items table) with its content,
	/// its place in the tree (parts of the parent's content, by FromType), caches and counters.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ItemInfoConverter))]
	public partial class ItemInfo
	{
		#region Events
		public event ItemInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		// backing fields of the events declared in ItemInfo.cs
		[NonSerialized]
		private ItemInfoEvent ai;
		[NonSerialized]
		private static ItemInfoEvent aj;
		[NonSerialized]
		private ItemInfoEvent ak;
		[NonSerialized]
		private ItemInfoEvent al;
		[NonSerialized]
		private ItemInfoInsertEvent am;
		[NonSerialized]
		private ItemInfoInsertEvent an;
		[NonSerialized]
		private ItemInfoInsertEvent ao;
		public static event ItemInfoEvent InfoRestored;
		private static void OnInfoRestored(ItemInfo restored)
		{
			if (InfoRestored != null) InfoRestored(restored);
		}
		#endregion
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ItemInfo> _CacheList = new List<ItemInfo>();
		protected static void AddToCache(ItemInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ItemInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		protected static Dictionary<string, List<ItemInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ItemInfo>>();
		protected static void ConvertListToDictionary()
		{
			List<ItemInfo> remove = new List<ItemInfo>();
			foreach (ItemInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ItemID.ToString()))
					_CacheByPrimaryKey[tmp.ItemID.ToString()] = new List<ItemInfo>();
				_CacheByPrimaryKey[tmp.ItemID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ItemInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ItemInfo GetCachedByPrimaryKey(int itemID)
		{
			ConvertListToDictionary();
			string key = itemID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ItemID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<ItemInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		internal static void AddList(ItemInfoList lst)
		{
			foreach (ItemInfo tmp in lst) AddToCache(tmp);
		}
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _ItemID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				return _ItemID;
			}
		}
		private int? _PreviousID;
		private ItemInfo _MyPrevious;
		public int? PreviousID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PreviousID", true);
				if (_MyPrevious != null) _PreviousID = _MyPrevious.ItemID;
				return _PreviousID;
			}
		}
		public ItemInfo MyPrevious
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyPrevious", true);
				if (_MyPrevious == null && _PreviousID != null) _MyPrevious = ItemInfo.Get((int)_PreviousID);
				return _MyPrevious;
			}
		}
		private int _ContentID;
		private ContentInfo _MyContent;
		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				if (_MyContent != null) _ContentID = _MyContent.ContentID;
				return _ContentID;
			}
		}
		public ContentInfo MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _ContentID != 0) _MyContent = ContentInfo.Get(_ContentID);
				return _MyContent;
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
		// Child counts start at -1 (unknown): the list is fetched when first asked for.
		private int _ItemAnnotationCount = -1;
		public int ItemAnnotationCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemAnnotationCount", true);
				if (_ItemAnnotationCount < 0) _ItemAnnotationCount = ItemAnnotations.Count;
				return _ItemAnnotationCount;
			}
		}
		private AnnotationInfoList _ItemAnnotations = null;
		[TypeConverter(typeof(AnnotationInfoListConverter))]
		public AnnotationInfoList ItemAnnotations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemAnnotations", true);
				if (_ItemAnnotationCount < 0 || (_ItemAnnotationCount > 0 && _ItemAnnotations == null)) _ItemAnnotations = AnnotationInfoList.GetByItemID(_ItemID);
				if (_ItemAnnotationCount < 0) _ItemAnnotationCount = _ItemAnnotations.Count;
				return _ItemAnnotations;
			}
		}
		public void RefreshItemAnnotations()
		{
			_ItemAnnotationCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ItemID.ToString()))
				foreach (ItemInfo tmp in _CacheByPrimaryKey[_ItemID.ToString()])
					tmp._ItemAnnotationCount = -1; // This will cause the data to be requeried
		}
		private int _ItemDocVersionCount = -1;
		public int ItemDocVersionCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemDocVersionCount", true);
				if (_ItemDocVersionCount < 0) _ItemDocVersionCount = ItemDocVersions.Count;
				return _ItemDocVersionCount;
			}
		}
		private DocVersionInfoList _ItemDocVersions = null;
		public DocVersionInfoList ItemDocVersions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemDocVersions", true);
				if (_ItemDocVersionCount < 0 || (_ItemDocVersionCount > 0 && _ItemDocVersions == null)) _ItemDocVersions = DocVersionInfoList.GetByItemID(_ItemID);
				if (_ItemDocVersionCount < 0) _ItemDocVersionCount = _ItemDocVersions.Count;
				return _ItemDocVersions;
			}
		}
		public void RefreshItemDocVersions()
		{
			_ItemDocVersionCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ItemID.ToString()))
				foreach (ItemInfo tmp in _CacheByPrimaryKey[_ItemID.ToString()])
					tmp._ItemDocVersionCount = -1; // This will cause the data to be requeried
		}
		private int _NextItemCount = -1;
		public int NextItemCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("NextItemCount", true);
				if (_NextItemCount < 0) _NextItemCount = NextItems.Count;
				return _NextItemCount;
			}
		}
		private ItemInfoList _NextItems = null;
		/// <summary>
		/// The items whose PreviousID is this item: the item that follows this one in its part.
		/// </summary>
		[TypeConverter(typeof(ItemInfoListConverter))]
		public ItemInfoList NextItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("NextItems", true);
				if (_NextItemCount < 0 || (_NextItemCount > 0 && _NextItems == null)) _NextItems = ItemInfoList.GetNext(_ItemID);
				if (_NextItemCount < 0) _NextItemCount = _NextItems.Count;
				return _NextItems;
			}
		}
		public void RefreshNextItems()
		{
			_NextItemCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ItemID.ToString()))
				foreach (ItemInfo tmp in _CacheByPrimaryKey[_ItemID.ToString()])
					tmp._NextItemCount = -1; // This will cause the data to be requeried
		}
		private int _ItemPartCount = -1;
		public int ItemPartCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemPartCount", true);
				if (_ItemPartCount < 0) _ItemPartCount = ItemParts.Count;
				return _ItemPartCount;
			}
		}
		private PartInfoList _ItemParts = null;
		/// <summary>
		/// The parts that start with this item (Parts.ItemID): where a first child hangs off its parent.
		/// </summary>
		[TypeConverter(typeof(PartInfoListConverter))]
		public PartInfoList ItemParts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemParts", true);
				if (_ItemPartCount < 0 || (_ItemPartCount > 0 && _ItemParts == null)) _ItemParts = PartInfoList.GetByItemID(_ItemID);
				if (_ItemPartCount < 0) _ItemPartCount = _ItemParts.Count;
				return _ItemParts;
			}
		}
		public void RefreshItemParts()
		{
			_ItemPartCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ItemID.ToString()))
				foreach (ItemInfo tmp in _CacheByPrimaryKey[_ItemID.ToString()])
					tmp._ItemPartCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			// shown plain (tree nodes, messages): without the bold, italics, underline and super/subscript commands that DisplayText keeps
			return Regex.Replace(string.Format("{0} {1}", DisplayNumber, DisplayText), @"(?<!\\)\\(?:b|i|ulnone|ul|up|dn)[0-9]*(?![a-z]) ?", "").Trim();
		}
		protected override object GetIdValue()
		{
			return MyItemInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ItemInfoUnique = 0;
		private static int ItemInfoUnique { get { return ++_ItemInfoUnique; } }
		private int _MyItemInfoUnique = ItemInfoUnique;
		public int MyItemInfoUnique { get { return _MyItemInfoUnique; } }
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
		~ItemInfo() { ++_CountFinalized; }
		#endregion
		protected ItemInfo()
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
		[NonSerialized]
		protected Item _Editable;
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
		public Item Get()
		{
			return _Editable = Item.Get(_ItemID);
		}
		public static void Refresh(Item tmp)
		{
			string key = tmp.ItemID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ItemInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Item tmp)
		{
			if (_PreviousID != tmp.PreviousID)
			{
				if (MyPrevious != null) MyPrevious.RefreshNextItems();
				_PreviousID = tmp.PreviousID;
				_MyPrevious = null;
				if (MyPrevious != null) MyPrevious.RefreshNextItems();
				_Ordinal = 0;
			}
			_MyPrevious = null;
			if (_ContentID != tmp.ContentID)
			{
				if (MyContent != null) MyContent.RefreshContentItems();
				_ContentID = tmp.ContentID;
			}
			_MyContent = null;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_ItemInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		/// <summary>
		/// Drops what the subclasses build from the refreshed data (configuration, tags).
		/// </summary>
		protected void ExtensionRefreshFields(Item tmp)
		{
			_MyConfig = null;
			_TagsSetup = false;
			_MyTab = null;
		}
		public void RefreshConfig()
		{
			_MyConfig = null;
			if (this is ProcedureInfo) (this as ProcedureInfo).MyConfig = null;
			else if (this is SectionInfo) (this as SectionInfo).MyConfig = null;
			else if (this is StepInfo) (this as StepInfo).MyConfig = null;
		}
		public static ItemInfo Get(int itemID)
		{
			try
			{
				ItemInfo tmp = GetCachedByPrimaryKey(itemID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ItemInfo>(new PKCriteria(itemID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ItemInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ItemInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.Constructor", ex);
				throw new DbCslaException("ItemInfo.Constructor", ex);
			}
		}
		/// <summary>
		/// Used by the typed subclasses (ProcedureInfo, SectionInfo, StepInfo) for rows of lists and
		/// procedure trees; with noCache the object stays out of the cache, as tree members do.
		/// </summary>
		internal ItemInfo(SafeDataReader dr, bool noCache) : this(dr)
		{
			if (!noCache) AddToCache(this);
		}
		[Serializable()]
		public class PKCriteria
		{
			private int _ItemID;
			public int ItemID
			{ get { return _ItemID; } }
			public PKCriteria(int itemID)
			{
				_ItemID = itemID;
			}
		}
		protected void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfo.ReadData", GetHashCode());
			try
			{
				_ItemID = dr.GetInt32("ItemID");
				_PreviousID = (int?)dr.GetValue("PreviousID");
				_ContentID = dr.GetInt32("ContentID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				if (HasColumn(dr, "Inconsistencies")) _Inconsistencies = dr.GetString("Inconsistencies");
				if (HasColumn(dr, "SearchAnnotationID")) _SearchAnnotationID = dr.GetInt32("SearchAnnotationID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ItemInfo.ReadData", ex);
			}
		}
		// Columns that only some lists return: Inconsistencies (the approval lists
		// vesp_GetAllInconsistencies and vesp_GetMoreProcedures) and SearchAnnotationID (the
		// annotation search); which ones a reader has is found once per reader.
		[ThreadStatic]
		private static SafeDataReader _CheckedReader;
		[ThreadStatic]
		private static Dictionary<string, bool> _CheckedColumns;
		private static bool HasColumn(SafeDataReader dr, string name)
		{
			if (dr != _CheckedReader)
			{
				_CheckedReader = dr;
				_CheckedColumns = new Dictionary<string, bool>();
			}
			if (!_CheckedColumns.ContainsKey(name))
			{
				try
				{
					dr.GetOrdinal(name);
					_CheckedColumns[name] = true;
				}
				catch (IndexOutOfRangeException)
				{
					_CheckedColumns[name] = false;
				}
			}
			return _CheckedColumns[name];
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getItem";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ItemInfo.DataPortal_Fetch", ex);
			}
		}
		/// <summary>
		/// Procedure trees: the row's content is this item's content. The tree is read afresh, so
		/// its parts are read again too: sections and steps added since it was cached are found.
		/// </summary>
		internal void AddContent(SafeDataReader dr)
		{
			_MyContent = ContentInfo.Get(dr.GetInt32("ContentID"));
			_MyContent.RefreshContentParts();
		}
		/// <summary>
		/// Procedure trees: itemInfo is a child row that hangs off this item's content by the row's
		/// FromType. The first item of a part takes the part's type; the items that follow it keep it.
		/// </summary>
		internal void AddPart(SafeDataReader dr, ItemInfo itemInfo)
		{
			itemInfo._FromType = (E_FromType)dr.GetInt32("FromType");
			itemInfo._MyParent = this;
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ItemInfo tmp) { }
		}
		[Serializable()]
		private class ItemInfoExtension : extensionBase
		{
			public override void Refresh(ItemInfo tmp) { tmp.ExtensionRefreshFields(null); }
		}
		private ItemInfoExtension _ItemInfoExtension = new ItemInfoExtension();
		#endregion
	}
	public class ItemInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemInfo)
			{
				// Return the ToString value
				return ((ItemInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
