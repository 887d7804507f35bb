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
	public delegate void DocumentInfoEvent(object sender);
	/// <summary>
	/// DocumentInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DocumentInfoConverter))]
	public partial class DocumentInfo : ReadOnlyBase<DocumentInfo>, IDisposable
	{
		public event DocumentInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<DocumentInfo> _CacheList = new List<DocumentInfo>();
		protected static void AddToCache(DocumentInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(DocumentInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<DocumentInfo>> _CacheByPrimaryKey = new Dictionary<string, List<DocumentInfo>>();
		private static void ConvertListToDictionary()
		{
			List<DocumentInfo> remove = new List<DocumentInfo>();
			foreach (DocumentInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.DocID.ToString()))
					_CacheByPrimaryKey[tmp.DocID.ToString()] = new List<DocumentInfo>();
				_CacheByPrimaryKey[tmp.DocID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (DocumentInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static DocumentInfo GetCachedByPrimaryKey(int docID)
		{
			ConvertListToDictionary();
			string key = docID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.DocID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<DocumentInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(DocumentInfoList lst)
		{
			foreach (DocumentInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _DocID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DocID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocID", true);
				return _DocID;
			}
		}
		private string _LibTitle = string.Empty;
		public string LibTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("LibTitle", true);
				return _LibTitle;
			}
		}
		private byte[] _DocContent;
		public byte[] DocContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocContent", true);
				return _DocContent;
			}
		}
		private string _DocAscii = string.Empty;
		public string DocAscii
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocAscii", true);
				return _DocAscii;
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
		private string _FileExtension = string.Empty;
		public string FileExtension
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FileExtension", true);
				return _FileExtension;
			}
		}
		private int _DocumentDROUsageCount = 0;
		public int DocumentDROUsageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentDROUsageCount", true);
				if (_DocumentDROUsageCount < 0) _DocumentDROUsageCount = DocumentDROUsages.Count;
				return _DocumentDROUsageCount;
			}
		}
		private DROUsageInfoList _DocumentDROUsages = null;
		[TypeConverter(typeof(DROUsageInfoListConverter))]
		public DROUsageInfoList DocumentDROUsages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentDROUsages", true);
				if (_DocumentDROUsageCount < 0 || (_DocumentDROUsageCount > 0 && _DocumentDROUsages == null)) _DocumentDROUsages = DROUsageInfoList.GetByDocID(_DocID);
				if (_DocumentDROUsageCount < 0) _DocumentDROUsageCount = _DocumentDROUsages.Count;
				return _DocumentDROUsages;
			}
		}
		public void RefreshDocumentDROUsages()
		{
			_DocumentDROUsageCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_DocID.ToString()))
				foreach (DocumentInfo tmp in _CacheByPrimaryKey[_DocID.ToString()])
					tmp._DocumentDROUsageCount = -1; // This will cause the data to be requeried
		}
		private int _DocumentEntryCount = 0;
		public int DocumentEntryCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentEntryCount", true);
				if (_DocumentEntryCount < 0) _DocumentEntryCount = DocumentEntries.Count;
				return _DocumentEntryCount;
			}
		}
		private EntryInfoList _DocumentEntries = null;
		[TypeConverter(typeof(EntryInfoListConverter))]
		public EntryInfoList DocumentEntries
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentEntries", true);
				if (_DocumentEntryCount < 0 || (_DocumentEntryCount > 0 && _DocumentEntries == null)) _DocumentEntries = EntryInfoList.GetByDocID(_DocID);
				if (_DocumentEntryCount < 0) _DocumentEntryCount = _DocumentEntries.Count;
				return _DocumentEntries;
			}
		}
		public void RefreshDocumentEntries()
		{
			_DocumentEntryCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_DocID.ToString()))
				foreach (DocumentInfo tmp in _CacheByPrimaryKey[_DocID.ToString()])
					tmp._DocumentEntryCount = -1; // This will cause the data to be requeried
		}
		private int _DocumentPdfCount = 0;
		public int DocumentPdfCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentPdfCount", true);
				if (_DocumentPdfCount < 0) _DocumentPdfCount = DocumentPdfs.Count;
				return _DocumentPdfCount;
			}
		}
		private PdfInfoList _DocumentPdfs = null;
		[TypeConverter(typeof(PdfInfoListConverter))]
		public PdfInfoList DocumentPdfs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocumentPdfs", true);
				if (_DocumentPdfCount < 0 || (_DocumentPdfCount > 0 && _DocumentPdfs == null)) _DocumentPdfs = PdfInfoList.GetByDocID(_DocID);
				if (_DocumentPdfCount < 0) _DocumentPdfCount = _DocumentPdfs.Count;
				return _DocumentPdfs;
			}
		}
		public void RefreshDocumentPdfs()
		{
			_DocumentPdfCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_DocID.ToString()))
				foreach (DocumentInfo tmp in _CacheByPrimaryKey[_DocID.ToString()])
					tmp._DocumentPdfCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _LibTitle;
		}
		protected override object GetIdValue()
		{
			return MyDocumentInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _DocumentInfoUnique = 0;
		private static int DocumentInfoUnique { get { return ++_DocumentInfoUnique; } }
		private int _MyDocumentInfoUnique = DocumentInfoUnique;
		public int MyDocumentInfoUnique { get { return _MyDocumentInfoUnique; } }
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
		~DocumentInfo() { ++_CountFinalized; }
		#endregion
		protected DocumentInfo()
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
		private Document _Editable;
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
		public Document Get()
		{
			return _Editable = Document.Get(_DocID);
		}
		public static void Refresh(Document tmp)
		{
			string key = tmp.DocID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (DocumentInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Document tmp)
		{
			_LibTitle = tmp.LibTitle;
			_DocContent = tmp.DocContent;
			_DocAscii = tmp.DocAscii;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_FileExtension = tmp.FileExtension;
			_DocumentInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static DocumentInfo Get(int docID)
		{
			try
			{
				DocumentInfo tmp = GetCachedByPrimaryKey(docID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<DocumentInfo>(new PKCriteria(docID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up DocumentInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocumentInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal DocumentInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfo.Constructor", ex);
				throw new DbCslaException("DocumentInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _DocID;
			public int DocID
			{ get { return _DocID; } }
			public PKCriteria(int docID)
			{
				_DocID = docID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfo.ReadData", GetHashCode());
			try
			{
				_DocID = dr.GetInt32("DocID");
				_LibTitle = dr.GetString("LibTitle");
				_DocContent = (byte[])dr.GetValue("DocContent");
				_DocAscii = dr.GetString("DocAscii");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_FileExtension = dr.GetString("FileExtension");
				_DocumentDROUsageCount = dr.GetInt32("DROUsageCount");
				_DocumentEntryCount = dr.GetInt32("EntryCount");
				_DocumentPdfCount = dr.GetInt32("PdfCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DocumentInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDocument";
						cm.Parameters.AddWithValue("@DocID", criteria.DocID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DocumentInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(DocumentInfo tmp) { }
		}
		[Serializable()]
		private class DocumentInfoExtension : extensionBase
		{
		}
		private DocumentInfoExtension _DocumentInfoExtension = new DocumentInfoExtension();
		#endregion
		// the title shown for a library document
		public string DocumentTitle
		{
			get { return (_LibTitle == null || _LibTitle == "") ? "Document " + _DocID.ToString() : _LibTitle; }
		}
		// The items whose content is an entry of this document
		public ItemInfoList LibraryDocumentUsageList
		{
			get
			{
				ItemInfoList list = null;
				if (DocumentEntryCount > 0)
					foreach (EntryInfo ei in DocumentEntries)
					{
						ItemInfoList items = ItemInfoList.GetByContentID(ei.ContentID);
						if (list == null) list = items;
						else foreach (ItemInfo ii in items) list.AddItemInfo(ii);
					}
				return list;
			}
		}
	}
	public class DocumentInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentInfo)
			{
				// Return the ToString value
				return ((DocumentInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
