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
	/// EntryInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(EntryInfoConverter))]
	public partial class EntryInfo : ReadOnlyBase<EntryInfo>, IDisposable
	{
		public event EntryInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<EntryInfo> _CacheList = new List<EntryInfo>();
		protected static void AddToCache(EntryInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(EntryInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<EntryInfo>> _CacheByPrimaryKey = new Dictionary<string, List<EntryInfo>>();
		private static void ConvertListToDictionary()
		{
			List<EntryInfo> remove = new List<EntryInfo>();
			foreach (EntryInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ContentID.ToString()))
					_CacheByPrimaryKey[tmp.ContentID.ToString()] = new List<EntryInfo>();
				_CacheByPrimaryKey[tmp.ContentID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (EntryInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static EntryInfo GetCachedByPrimaryKey(int contentID)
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
				List<EntryInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(EntryInfoList lst)
		{
			foreach (EntryInfo tmp in lst) AddToCache(tmp);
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
		private int _DocID;
		private DocumentInfo _MyDocument;
		public int DocID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DocID", true);
				if (_MyDocument != null) _DocID = _MyDocument.DocID;
				return _DocID;
			}
		}
		public DocumentInfo MyDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDocument", true);
				if (_MyDocument == null && _DocID != 0) _MyDocument = DocumentInfo.Get(_DocID);
				return _MyDocument;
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
			return MyEntryInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _EntryInfoUnique = 0;
		private static int EntryInfoUnique { get { return ++_EntryInfoUnique; } }
		private int _MyEntryInfoUnique = EntryInfoUnique;
		public int MyEntryInfoUnique { get { return _MyEntryInfoUnique; } }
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
		~EntryInfo() { ++_CountFinalized; }
		#endregion
		protected EntryInfo()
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
		private Entry _Editable;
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
		public Entry Get()
		{
			return _Editable = Entry.Get(_ContentID);
		}
		public static void Refresh(Entry tmp)
		{
			string key = tmp.ContentID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (EntryInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Entry tmp)
		{
			_DocID = tmp.DocID;
			_MyDocument = null;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_EntryInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static void Refresh(DocumentEntry tmp)
		{
			string key = tmp.ContentID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (EntryInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(DocumentEntry tmp)
		{
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_EntryInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static EntryInfo Get(int contentID)
		{
			try
			{
				EntryInfo tmp = GetCachedByPrimaryKey(contentID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<EntryInfo>(new PKCriteria(contentID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up EntryInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on EntryInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal EntryInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfo.Constructor", ex);
				throw new DbCslaException("EntryInfo.Constructor", ex);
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfo.ReadData", GetHashCode());
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_DocID = dr.GetInt32("DocID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("EntryInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getEntry";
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("EntryInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(EntryInfo tmp) { }
		}
		[Serializable()]
		private class EntryInfoExtension : extensionBase
		{
		}
		private EntryInfoExtension _EntryInfoExtension = new EntryInfoExtension();
		#endregion
		private ContentInfo _MyContent;
		public ContentInfo MyContent
		{
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _ContentID != 0) _MyContent = ContentInfo.Get(_ContentID);
				return _MyContent;
			}
		}
	}
}
