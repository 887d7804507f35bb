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
	/// RevisionInfo Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RevisionInfoConverter))]
	public partial class RevisionInfo : ReadOnlyBase<RevisionInfo>, IDisposable
	{
		public event RevisionInfoEvent Changed;
		private void OnChange()
		{
			if (Changed != null) Changed(this);
		}
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<RevisionInfo> _CacheList = new List<RevisionInfo>();
		protected static void AddToCache(RevisionInfo tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(RevisionInfo tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<RevisionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<RevisionInfo>>();
		private static void ConvertListToDictionary()
		{
			List<RevisionInfo> remove = new List<RevisionInfo>();
			foreach (RevisionInfo tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.RevisionID.ToString()))
					_CacheByPrimaryKey[tmp.RevisionID.ToString()] = new List<RevisionInfo>();
				_CacheByPrimaryKey[tmp.RevisionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (RevisionInfo tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static RevisionInfo GetCachedByPrimaryKey(int revisionID)
		{
			ConvertListToDictionary();
			string key = revisionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.RevisionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<RevisionInfo> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		#endregion
		internal static void AddList(RevisionInfoList lst)
		{
			foreach (RevisionInfo tmp in lst) AddToCache(tmp);
		}
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _RevisionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int RevisionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionID", true);
				return _RevisionID;
			}
		}
		private int _ItemID;
		public int ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				return _ItemID;
			}
		}
		private int _TypeID;
		public int TypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TypeID", true);
				return _TypeID;
			}
		}
		private string _RevisionNumber = string.Empty;
		public string RevisionNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionNumber", true);
				return _RevisionNumber;
			}
		}
		private DateTime? _RevisionDate;
		public DateTime? RevisionDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionDate", true);
				return _RevisionDate;
			}
		}
		private string _Notes = string.Empty;
		public string Notes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Notes", true);
				return _Notes;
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
		private int _RevisionCheckCount = 0;
		public int RevisionCheckCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionCheckCount", true);
				if (_RevisionCheckCount < 0) _RevisionCheckCount = RevisionChecks.Count;
				return _RevisionCheckCount;
			}
		}
		private CheckInfoList _RevisionChecks = null;
		[TypeConverter(typeof(CheckInfoListConverter))]
		public CheckInfoList RevisionChecks
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionChecks", true);
				if (_RevisionCheckCount < 0 || (_RevisionCheckCount > 0 && _RevisionChecks == null)) _RevisionChecks = CheckInfoList.GetByRevisionID(_RevisionID);
				if (_RevisionCheckCount < 0) _RevisionCheckCount = _RevisionChecks.Count;
				return _RevisionChecks;
			}
		}
		public void RefreshRevisionChecks()
		{
			_RevisionCheckCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_RevisionID.ToString()))
				foreach (RevisionInfo tmp in _CacheByPrimaryKey[_RevisionID.ToString()])
					tmp._RevisionCheckCount = -1; // This will cause the data to be requeried
		}
		private int _RevisionVersionCount = 0;
		public int RevisionVersionCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionVersionCount", true);
				if (_RevisionVersionCount < 0) _RevisionVersionCount = RevisionVersions.Count;
				return _RevisionVersionCount;
			}
		}
		private VersionInfoList _RevisionVersions = null;
		[TypeConverter(typeof(VersionInfoListConverter))]
		public VersionInfoList RevisionVersions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionVersions", true);
				if (_RevisionVersionCount < 0 || (_RevisionVersionCount > 0 && _RevisionVersions == null)) _RevisionVersions = VersionInfoList.GetByRevisionID(_RevisionID);
				if (_RevisionVersionCount < 0) _RevisionVersionCount = _RevisionVersions.Count;
				return _RevisionVersions;
			}
		}
		public void RefreshRevisionVersions()
		{
			_RevisionVersionCount = -1;
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(_RevisionID.ToString()))
				foreach (RevisionInfo tmp in _CacheByPrimaryKey[_RevisionID.ToString()])
					tmp._RevisionVersionCount = -1; // This will cause the data to be requeried
		}
		public override string ToString()
		{
			return _RevisionNumber;
		}
		protected override object GetIdValue()
		{
			return MyRevisionInfoUnique;
		}
		#endregion
		#region Factory Methods
		private static int _RevisionInfoUnique = 0;
		private static int RevisionInfoUnique { get { return ++_RevisionInfoUnique; } }
		private int _MyRevisionInfoUnique = RevisionInfoUnique;
		public int MyRevisionInfoUnique { get { return _MyRevisionInfoUnique; } }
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
		~RevisionInfo() { ++_CountFinalized; }
		#endregion
		protected RevisionInfo()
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
		private Revision _Editable;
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
		public Revision Get()
		{
			return _Editable = Revision.Get(_RevisionID);
		}
		public static void Refresh(Revision tmp)
		{
			string key = tmp.RevisionID.ToString();
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(key))
				foreach (RevisionInfo tmpInfo in _CacheByPrimaryKey[key])
					tmpInfo.RefreshFields(tmp);
		}
		protected virtual void RefreshFields(Revision tmp)
		{
			_ItemID = tmp.ItemID;
			_TypeID = tmp.TypeID;
			_RevisionNumber = tmp.RevisionNumber;
			_RevisionDate = tmp.RevisionDate;
			_Notes = tmp.Notes;
			_Config = tmp.Config;
			_DTS = tmp.DTS;
			_UserID = tmp.UserID;
			_RevisionInfoExtension.Refresh(this);
			OnChange();// raise an event
		}
		public static RevisionInfo Get(int revisionID)
		{
			try
			{
				RevisionInfo tmp = GetCachedByPrimaryKey(revisionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<RevisionInfo>(new PKCriteria(revisionID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose(); // Clean-up RevisionInfo
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RevisionInfo.Get", ex);
			}
		}
		#endregion
		#region Data Access Portal
		internal RevisionInfo(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionInfo.Constructor", GetHashCode());
			try
			{
				ReadData(dr);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionInfo.Constructor", ex);
				throw new DbCslaException("RevisionInfo.Constructor", ex);
			}
		}
		[Serializable()]
		protected class PKCriteria
		{
			private int _RevisionID;
			public int RevisionID
			{ get { return _RevisionID; } }
			public PKCriteria(int revisionID)
			{
				_RevisionID = revisionID;
			}
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionInfo.ReadData", GetHashCode());
			try
			{
				_RevisionID = dr.GetInt32("RevisionID");
				_ItemID = dr.GetInt32("ItemID");
				_TypeID = dr.GetInt32("TypeID");
				_RevisionNumber = dr.GetString("RevisionNumber");
				_RevisionDate = (DateTime?)dr.GetValue("RevisionDate");
				_Notes = dr.GetString("Notes");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RevisionCheckCount = dr.GetInt32("CheckCount");
				_RevisionVersionCount = dr.GetInt32("VersionCount");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionInfo.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RevisionInfo.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getRevision";
						cm.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RevisionInfo.DataPortal_Fetch", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual void Refresh(RevisionInfo tmp) { }
		}
		[Serializable()]
		private class RevisionInfoExtension : extensionBase
		{
		}
		private RevisionInfoExtension _RevisionInfoExtension = new RevisionInfoExtension();
		#endregion
		public static RevisionInfo GetCurrentByItemID(int itemID)
		{
			try
			{
				RevisionInfo tmp = DataPortal.Fetch<RevisionInfo>(new CurrentCriteria(itemID));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RevisionInfo.GetCurrentByItemID", ex);
			}
		}
		[Serializable()]
		private class CurrentCriteria
		{
			private int _ItemID;
			public int ItemID
			{ get { return _ItemID; } }
			public CurrentCriteria(int itemID)
			{
				_ItemID = itemID;
			}
		}
		private void DataPortal_Fetch(CurrentCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getCurrentRevisionByItemID";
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
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RevisionInfo.DataPortal_Fetch", ex);
			}
		}
		public static RevisionInfo GetCurrentByItemIDandUnitID(int itemID, int unitID)
		{
			try
			{
				RevisionInfo tmp = DataPortal.Fetch<RevisionInfo>(new CurrentUnitCriteria(itemID, unitID));
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					return null;
				}
				AddToCache(tmp);
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RevisionInfo.GetCurrentByItemIDandUnitID", ex);
			}
		}
		[Serializable()]
		private class CurrentUnitCriteria
		{
			private int _ItemID;
			public int ItemID
			{ get { return _ItemID; } }
			private int _UnitID;
			public int UnitID
			{ get { return _UnitID; } }
			public CurrentUnitCriteria(int itemID, int unitID)
			{
				_ItemID = itemID;
				_UnitID = unitID;
			}
		}
		private void DataPortal_Fetch(CurrentUnitCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionInfo.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getCurrentRevisionByItemIDandUnitID";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cm.Parameters.AddWithValue("@UnitID", criteria.UnitID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionInfo.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("RevisionInfo.DataPortal_Fetch", ex);
			}
		}
		public VersionInfo LatestVersion
		{
			get
			{
				VersionInfo latest = null;
				if (RevisionVersionCount > 0)
					foreach (VersionInfo vi in RevisionVersions)
						if (latest == null || vi.VersionID > latest.VersionID) latest = vi;
				return latest;
			}
		}
		[NonSerialized]
		private RevisionConfig _MyConfig;
		public RevisionConfig MyConfig
		{
			get
			{
				if (_MyConfig == null) _MyConfig = new RevisionConfig(_Config);
				return _MyConfig;
			}
		}
		/// <summary>
		/// The consistency record of a procedure at approval: the values of its referenced objects,
		/// the texts of its transitions both ways and the dates of its library documents.
		/// </summary>
		public static string BuildRevisionChecks(ProcedureInfo pi)
		{
			ConsistencyChecks cc = new ConsistencyChecks();
			cc.ItemID = pi.ItemID;
			ROFstInfo myROFst = (pi.MyDocVersion.DocVersionAssociationCount > 0) ? pi.MyDocVersion.DocVersionAssociations[0].MyROFst : null;
			if (myROFst != null)
			{
				ROFSTLookup lookup = myROFst.GetROFSTLookup(pi.MyDocVersion);
				foreach (RoUsageInfo rou in RoUsageInfoList.GetAllForProcedure(pi))
					cc.AddROCheck(rou.ROID, lookup.GetRoValue(rou.ROID));
			}
			foreach (TransitionInfo ti in TransitionInfoList.GetAllForProcedure(pi, true))
				cc.AddTransitionFromCheck(ti.TransitionID, ti.ResolvePathTo(pi.ActiveFormat, pi, ti.TranType, ti.MyItemToID, ti.MyItemRangeID));
			foreach (TransitionInfo ti in TransitionInfoList.GetAllForProcedure(pi, false))
				cc.AddTransitionToCheck(ti.TransitionID, ti.ResolvePathTo(pi.ActiveFormat, pi, ti.TranType, ti.MyItemToID, ti.MyItemRangeID));
			foreach (DocumentInfo di in DocumentInfoList.GetAllForProcedure(pi))
				cc.AddLibDocCheck(di.DocID, di.DTS);
			return cc.ToString();
		}
	}
}
