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
	public delegate void ContentInfoEvent(object sender);
	/// <summary>
	/// ContentInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ContentInfoConverter))]
	public partial class ContentInfo : ReadOnlyBase<ContentInfo>, IDisposable
	{
		public event ContentInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<ContentInfo> _CacheList = new List<ContentInfo>();
		protected static void AddToCache(ContentInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(ContentInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<ContentInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ContentInfo>>();
		private static void ConvertListToDictionary()
		{
			List<ContentInfo> remove = new List<ContentInfo>();
			foreach (ContentInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ContentID.ToString()))
					_CacheByPrimaryKey[tmp.ContentID.ToString()] = new List<ContentInfo>();
				_CacheByPrimaryKey[tmp.ContentID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (ContentInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static ContentInfo GetCachedByPrimaryKey(int contentID)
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
				List<ContentInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(ContentInfoList lst)
		{
			foreach (ContentInfo tmp in lst) AddToCache(tmp);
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
		private string _Number = string.Empty;
		public string Number
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Number", true);
				return _Number;
			}
		}
		private string _Text = string.Empty;
		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Text", true);
				return _Text;
			}
		}
		private int? _Type;
		public int? Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Type", true);
				return _Type;
			}
		}
		private int? _FormatID;
		private FormatInfo _MyFormat;
		public int? FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatID", true);
				if (_MyFormat != null) _FormatID = _MyFormat.FormatID;
				return _FormatID;
			}
		}
		public FormatInfo MyFormat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFormat", true);
				if (_MyFormat == null && _FormatID != null) _MyFormat = FormatInfo.Get((int)_FormatID);
				return _MyFormat;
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
		private int _ContentItemCount = 0;
		public int ContentItemCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentItemCount", true);
				if (_ContentItemCount < 0) _ContentItemCount = ContentItems.Count;
				return _ContentItemCount;
			}
		}
		private ItemInfoList _ContentItems = null;
		[TypeConverter(typeof(ItemInfoListConverter))]
		public ItemInfoList ContentItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentItems", true);
				if (_ContentItemCount < 0 || (_ContentItemCount > 0 && _ContentItems == null)) _ContentItems = ItemInfoList.GetByContentID(_ContentID);
				if (_ContentItemCount < 0) _ContentItemCount = _ContentItems.Count;
				return _ContentItems;
			}
		}
		public void RefreshContentItems()
		{
			_ContentItemCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ContentID.ToString()))
				foreach (ContentInfo tmp in _CacheByPrimaryKey[_ContentID.ToString()])
					tmp._ContentItemCount = -1; // This will cause the data to be requeried
		}
		private int _ContentPartCount = 0;
		public int ContentPartCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentPartCount", true);
				if (_ContentPartCount < 0) _ContentPartCount = ContentParts.Count;
				return _ContentPartCount;
			}
		}
		private PartInfoList _ContentParts = null;
		[TypeConverter(typeof(PartInfoListConverter))]
		public PartInfoList ContentParts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentParts", true);
				if (_ContentPartCount < 0 || (_ContentPartCount > 0 && _ContentParts == null)) _ContentParts = PartInfoList.GetByContentID(_ContentID);
				if (_ContentPartCount < 0) _ContentPartCount = _ContentParts.Count;
				return _ContentParts;
			}
		}
		public void RefreshContentParts()
		{
			_ContentPartCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ContentID.ToString()))
				foreach (ContentInfo tmp in _CacheByPrimaryKey[_ContentID.ToString()])
					tmp._ContentPartCount = -1; // This will cause the data to be requeried
		}
		private int _ContentRoUsageCount = 0;
		public int ContentRoUsageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentRoUsageCount", true);
				if (_ContentRoUsageCount < 0) _ContentRoUsageCount = ContentRoUsages.Count;
				return _ContentRoUsageCount;
			}
		}
		private RoUsageInfoList _ContentRoUsages = null;
		[TypeConverter(typeof(RoUsageInfoListConverter))]
		public RoUsageInfoList ContentRoUsages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentRoUsages", true);
				if (_ContentRoUsageCount < 0 || (_ContentRoUsageCount > 0 && _ContentRoUsages == null)) _ContentRoUsages = RoUsageInfoList.GetByContentID(_ContentID);
				if (_ContentRoUsageCount < 0) _ContentRoUsageCount = _ContentRoUsages.Count;
				return _ContentRoUsages;
			}
		}
		public void RefreshContentRoUsages()
		{
			_ContentRoUsageCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ContentID.ToString()))
				foreach (ContentInfo tmp in _CacheByPrimaryKey[_ContentID.ToString()])
					tmp._ContentRoUsageCount = -1; // This will cause the data to be requeried
		}
		private int _ContentTransitionCount = 0;
		public int ContentTransitionCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentTransitionCount", true);
				if (_ContentTransitionCount < 0) _ContentTransitionCount = ContentTransitions.Count;
				return _ContentTransitionCount;
			}
		}
		private TransitionInfoList _ContentTransitions = null;
		[TypeConverter(typeof(TransitionInfoListConverter))]
		public TransitionInfoList ContentTransitions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentTransitions", true);
				if (_ContentTransitionCount < 0 || (_ContentTransitionCount > 0 && _ContentTransitions == null)) _ContentTransitions = TransitionInfoList.GetByFromID(_ContentID);
				if (_ContentTransitionCount < 0) _ContentTransitionCount = _ContentTransitions.Count;
				return _ContentTransitions;
			}
		}
		public void RefreshContentTransitions()
		{
			_ContentTransitionCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ContentID.ToString()))
				foreach (ContentInfo tmp in _CacheByPrimaryKey[_ContentID.ToString()])
					tmp._ContentTransitionCount = -1; // This will cause the data to be requeried
		}
		private int _ContentDetailCount = 0;
		public int ContentDetailCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentDetailCount", true);
				if (_ContentDetailCount < 0) _ContentDetailCount = ContentDetails.Count;
				return _ContentDetailCount;
			}
		}
		private DetailInfoList _ContentDetails = null;
		[TypeConverter(typeof(DetailInfoListConverter))]
		public DetailInfoList ContentDetails
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentDetails", true);
				if (_ContentDetailCount < 0 || (_ContentDetailCount > 0 && _ContentDetails == null)) _ContentDetails = DetailInfoList.GetByContentID(_ContentID);
				if (_ContentDetailCount < 0) _ContentDetailCount = _ContentDetails.Count;
				return _ContentDetails;
			}
		}
		public void RefreshContentDetails()
		{
			_ContentDetailCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_ContentID.ToString()))
				foreach (ContentInfo tmp in _CacheByPrimaryKey[_ContentID.ToString()])
					tmp._ContentDetailCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return string.Format("{0} - {1}", _Number, _Text);
		}
		protected override object GetIdValue()
		{
			return MyContentInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _ContentInfoUnique = 0;
		private static int ContentInfoUnique { get { return ++_ContentInfoUnique; } }
		private int _MyContentInfoUnique = ContentInfoUnique;
		public int MyContentInfoUnique { get { return _MyContentInfoUnique; } }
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
		~ContentInfo() { ++_CountFinalized; }
		#endregion
		protected ContentInfo()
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
		private Content _Editable;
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
		public Content Get()
		{
			return _Editable = Content.Get(_ContentID);
		}
		public static void Refresh(Content tmp)
		{
			string key = tmp.ContentID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (ContentInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Content tmp)
		{
			_Number = tmp.Number;
			_Text = tmp.Text;
			_Type = tmp.Type;
			_FormatID = tmp.FormatID;
			_MyFormat = null;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			// An entry (a Word section's document) may have been made since: it is looked up again.
			_ContentEntryCount = -1;
			_MyEntry = null;
			_ContentTransitionCount = _ContentRoUsageCount = -1; // the save may have linked or unlinked some: requeried
			// So may its image (a figure inserted in the editor): looked up again.
			_MyImage = null;
			_ImageLooked = false;
			_ContentInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static ContentInfo Get(int contentID)
		{
			try
			{
				ContentInfo tmp = GetCachedByPrimaryKey(contentID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<ContentInfo>(new PKCriteria(contentID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up ContentInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal ContentInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentInfo.Constructor", ex);
				throw new DbCslaException("ContentInfo.Constructor", ex);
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentInfo.ReadData", GetHashCode());
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_Number = dr.GetString("Number");
				_Text = dr.GetString("Text");
				_Type = (int?)dr.GetValue("Type");
				_FormatID = (int?)dr.GetValue("FormatID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_ContentItemCount = dr.GetInt32("ItemCount");
				_ContentPartCount = dr.GetInt32("PartCount");
				_ContentRoUsageCount = dr.GetInt32("RoUsageCount");
				_ContentTransitionCount = dr.GetInt32("TransitionCount");
				_ContentDetailCount = dr.GetInt32("DetailCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ContentInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getContent";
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ContentInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(ContentInfo tmp) { }
		}
		[Serializable()]
		private class ContentInfoExtension : extensionBase
		{
		}
		private ContentInfoExtension _ContentInfoExtension = new ContentInfoExtension();
		#endregion
		public static string FormatByteArray(byte[] bytes)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("0x");
			foreach (byte b in bytes) sb.Append(b.ToString("X2"));
			return sb.ToString();
		}
		public static event ContentInfoEvent InfoChanged;
		public static event StaticContentInfoEvent StaticContentInfoChange;
		internal static void OnStaticContentInfoChange(object sender, StaticContentInfoEventArgs args)
		{
			if (StaticContentInfoChange != null) StaticContentInfoChange(sender, args);
		}
		private void RefreshFrom(ContentInfo tmp)
		{
			_Number = tmp._Number;
			_Text = tmp._Text;
			_Type = tmp._Type;
			_FormatID = tmp._FormatID;
			_MyFormat = null;
			_Config = tmp._Config;
			_DTS = tmp._DTS;
			_UserID = tmp._UserID;
			_MyGrid = null;
			_GridLooked = false;
			_MyImage = null;
			_ImageLooked = false;
			OnChange();
		}
		/// <summary>
		/// Puts the audited version back in place and hands back the record as it is now.
		/// </summary>
		public static ContentInfo RestoreContent(ContentAuditInfo audit, ROFstInfo myROFst)
		{
			try
			{
				ContentInfo tmp = DataPortal.Fetch<ContentInfo>(new RestoreCriteria(audit.AuditID, "vesp_RestoreContentAudit"));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				ConvertListToDictionary();
				string key = tmp.ContentID.ToString();
				foreach (ContentInfo other in _CacheByPrimaryKey[key].ToArray())
					if (other != tmp) other.RefreshFrom(tmp);
				if (InfoChanged != null) InfoChanged(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentInfo.RestoreContent", ex);
			}
		}
		/// <summary>
		/// Puts the audited version back in place and hands back the record as it is now.
		/// </summary>
		public static ContentInfo RestoreImage(ImageAuditInfo audit)
		{
			try
			{
				ContentInfo tmp = DataPortal.Fetch<ContentInfo>(new RestoreCriteria(audit.AuditID, "vesp_RestoreImageAudit"));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				ConvertListToDictionary();
				string key = tmp.ContentID.ToString();
				foreach (ContentInfo other in _CacheByPrimaryKey[key].ToArray())
					if (other != tmp) other.RefreshFrom(tmp);
				if (InfoChanged != null) InfoChanged(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentInfo.RestoreImage", ex);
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentInfo.DataPortal_Fetch", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("ContentInfo.DataPortal_Fetch", ex);
			}
		}
		private EntryInfo _MyEntry;
		public EntryInfo MyEntry
		{
			get
			{
				if (_MyEntry == null && ContentEntryCount > 0) _MyEntry = EntryInfoList.GetByContentID(_ContentID)[0];
				return _MyEntry;
			}
		}
		public int ContentEntryCount
		{
			get
			{
				if (_ContentEntryCount < 0) _ContentEntryCount = EntryInfoList.GetByContentID(_ContentID).Count;
				return _ContentEntryCount;
			}
		}
		private int _ContentEntryCount = -1;
		private GridInfo _MyGrid;
		private bool _GridLooked = false;
		public GridInfo MyGrid
		{
			get
			{
				if (_MyGrid == null && !_GridLooked) { _MyGrid = GridInfo.Get(_ContentID); _GridLooked = true; }
				return _MyGrid;
			}
		}
		private ImageInfo _MyImage;
		private bool _ImageLooked = false;
		public ImageInfo MyImage
		{
			get
			{
				if (_MyImage == null && !_ImageLooked) { _MyImage = ImageInfo.Get(_ContentID); _ImageLooked = true; }
				return _MyImage;
			}
		}
		private ZContentInfo _MyZContent;
		private bool _ZContentLooked = false;
		public ZContentInfo MyZContent
		{
			get
			{
				if (_MyZContent == null && !_ZContentLooked) { _MyZContent = ZContentInfo.Get(_ContentID); _ZContentLooked = true; }
				return _MyZContent;
			}
		}
		public int ContentGridCount
		{
			get { return MyGrid == null ? 0 : 1; }
		}
		public int ContentImageCount
		{
			get { return MyImage == null ? 0 : 1; }
		}
	}
	public class ContentInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentInfo)
			{
				// Return the ToString value
				return ((ContentInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
