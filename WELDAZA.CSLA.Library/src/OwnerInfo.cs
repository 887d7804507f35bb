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
	/// OwnerInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(OwnerInfoConverter))]
	public partial class OwnerInfo : ReadOnlyBase<OwnerInfo>, IDisposable
	{
		public event OwnerInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<OwnerInfo> _CacheList = new List<OwnerInfo>();
		protected static void AddToCache(OwnerInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(OwnerInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<OwnerInfo>> _CacheByPrimaryKey = new Dictionary<string, List<OwnerInfo>>();
		private static void ConvertListToDictionary()
		{
			List<OwnerInfo> remove = new List<OwnerInfo>();
			foreach (OwnerInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.OwnerID.ToString()))
					_CacheByPrimaryKey[tmp.OwnerID.ToString()] = new List<OwnerInfo>();
				_CacheByPrimaryKey[tmp.OwnerID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (OwnerInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static OwnerInfo GetCachedByPrimaryKey(int ownerID)
		{
			ConvertListToDictionary();
			string key = ownerID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.OwnerID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<OwnerInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(OwnerInfoList lst)
		{
			foreach (OwnerInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _OwnerID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int OwnerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("OwnerID", true);
				return _OwnerID;
			}
		}
		private int _SessionID;
		public int SessionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SessionID", true);
				return _SessionID;
			}
		}
		private byte _OwnerType;
		public byte OwnerType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("OwnerType", true);
				return _OwnerType;
			}
		}
		private int _OwnerItemID;
		public int OwnerItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("OwnerItemID", true);
				return _OwnerItemID;
			}
		}
		private DateTime _DTSStart = new DateTime();
		public DateTime DTSStart
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTSStart", true);
				return _DTSStart;
			}
		}
		protected override object GetIdValue()
		{
			return MyOwnerInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _OwnerInfoUnique = 0;
		private static int OwnerInfoUnique { get { return ++_OwnerInfoUnique; } }
		private int _MyOwnerInfoUnique = OwnerInfoUnique;
		public int MyOwnerInfoUnique { get { return _MyOwnerInfoUnique; } }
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
		~OwnerInfo() { ++_CountFinalized; }
		#endregion
		protected OwnerInfo()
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
		public static OwnerInfo Get(int ownerID)
		{
			try
			{
				OwnerInfo tmp = GetCachedByPrimaryKey(ownerID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<OwnerInfo>(new PKCriteria(ownerID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up OwnerInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on OwnerInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal OwnerInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] OwnerInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("OwnerInfo.Constructor", ex);
				throw new DbCslaException("OwnerInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _OwnerID;
			public int OwnerID
			{ get { return _OwnerID; } }
			public PKCriteria(int ownerID)
			{
				_OwnerID = ownerID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] OwnerInfo.ReadData", GetHashCode());
			try
			{
				_OwnerID = dr.GetInt32("OwnerID");
				_SessionID = dr.GetInt32("SessionID");
				_OwnerType = Convert.ToByte(dr.GetValue("OwnerType"));
				_OwnerItemID = dr.GetInt32("OwnerItemID");
				_DTSStart = dr.GetDateTime("DTSStart");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("OwnerInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("OwnerInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] OwnerInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getOwner";
						cm.Parameters.AddWithValue("@OwnerID", criteria.OwnerID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("OwnerInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("OwnerInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(OwnerInfo tmp) { }
		}
		[Serializable()]
		private class OwnerInfoExtension : extensionBase
		{
		}
		private OwnerInfoExtension _OwnerInfoExtension = new OwnerInfoExtension();
		#endregion
		public static OwnerInfo GetBySessionIDandFolderID(int sessionID, int folderID)
		{
			return GetBySessionIDandObject(sessionID, folderID, "getOwnerBySessionIDandFolderID", "@FolderID");
		}
		public static OwnerInfo GetBySessionIDandVersionID(int sessionID, int versionID)
		{
			return GetBySessionIDandObject(sessionID, versionID, "getOwnerBySessionIDandVersionID", "@VersionID");
		}
		public static OwnerInfo GetByItemID(int itemID, CheckOutType itemType)
		{
			return GetBySessionIDandObject(0, itemID, "getOwnerByItemID", "@ItemID", (int)itemType);
		}
		private static OwnerInfo GetBySessionIDandObject(int sessionID, int objectID, string procedure, string objectParameter, int? ownerType = null)
		{
			try
			{
				OwnerInfo tmp = DataPortal.Fetch<OwnerInfo>(new ObjectCriteria(sessionID, objectID, procedure, objectParameter, ownerType));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on OwnerInfo." + procedure, ex);
			}
		}
		[Serializable()]
		private class ObjectCriteria
		{
			public int SessionID;
			public int ObjectID;
			public string Procedure;
			public string ObjectParameter;
			public int? OwnerType;
			public ObjectCriteria(int sessionID, int objectID, string procedure, string objectParameter, int? ownerType)
			{
				SessionID = sessionID;
				ObjectID = objectID;
				Procedure = procedure;
				ObjectParameter = objectParameter;
				OwnerType = ownerType;
			}
		}
		private void DataPortal_Fetch(ObjectCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] OwnerInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = criteria.Procedure;
						if (criteria.OwnerType == null) cm.Parameters.AddWithValue("@SessionID", criteria.SessionID);
						else cm.Parameters.AddWithValue("@OwnerType", criteria.OwnerType);
						cm.Parameters.AddWithValue(criteria.ObjectParameter, criteria.ObjectID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("OwnerInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("OwnerInfo.DataPortal_Fetch", ex);
			}
		}
		private SessionInfo _MySession;
		public SessionInfo MySession
		{
			get
			{
				if (_MySession == null) _MySession = SessionInfo.Get(_SessionID);
				return _MySession;
			}
		}
		public string SessionUserID
		{
			get { return MySession == null ? null : MySession.UserID; }
		}
	}
	public class OwnerInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is OwnerInfo)
			{
				// Return the ToString value
				return ((OwnerInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
