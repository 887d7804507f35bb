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
	/// DROUsage Generated Class
	/// </summary>
	[Serializable()]
	public partial class DROUsage : BusinessBase<DROUsage>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<DROUsage> _CacheList = new List<DROUsage>();
		protected static void AddToCache(DROUsage tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(DROUsage tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<DROUsage>> _CacheByPrimaryKey = new Dictionary<string, List<DROUsage>>();
		private static void ConvertListToDictionary()
		{
			List<DROUsage> remove = new List<DROUsage>();
			foreach (DROUsage tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.DROUsageID.ToString()))
					_CacheByPrimaryKey[tmp.DROUsageID.ToString()] = new List<DROUsage>();
				_CacheByPrimaryKey[tmp.DROUsageID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (DROUsage tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static DROUsage GetCachedByPrimaryKey(int droUsageID)
		{
			ConvertListToDictionary();
			string key = droUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.DROUsageID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<DROUsage> lst = _CacheByPrimaryKey[key];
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
		private static int _nextDROUsageID = -1;
		public static int NextDROUsageID
		{
			get { return _nextDROUsageID--; }
		}
		private int _DROUsageID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int DROUsageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DROUsageID", true);
				return _DROUsageID;
			}
		}
		private int _DocID;
		private Document _MyDocument;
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
		public Document MyDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyDocument", true);
				if (_MyDocument == null && _DocID != 0) _MyDocument = Document.Get(_DocID);
				return _MyDocument;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyDocument", true);
				if (_MyDocument == value) return;
				_MyDocument = value;
				_DocID = value.DocID;
				PropertyHasChanged();
			}
		}
		private string _ROID = string.Empty;
		public string ROID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROID", true);
				return _ROID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ROID", true);
				if (value == null) value = string.Empty;
				if (_ROID != value)
				{
					_ROID = value;
					PropertyHasChanged();
				}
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Config", true);
				if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DTS", true);
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserID", true);
				if (value == null) value = string.Empty;
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		private int _RODbID;
		private RODb _MyRODb;
		public int RODbID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RODbID", true);
				if (_MyRODb != null) _RODbID = _MyRODb.RODbID;
				return _RODbID;
			}
		}
		public RODb MyRODb
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRODb", true);
				if (_MyRODb == null && _RODbID != 0) _MyRODb = RODb.Get(_RODbID);
				return _MyRODb;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRODb", true);
				if (_MyRODb == value) return;
				_MyRODb = value;
				_RODbID = value.RODbID;
				PropertyHasChanged();
			}
		}
		private byte[] _LastChanged = new byte[8];
		public override bool IsDirty
		{
			get { return base.IsDirty || IsDirtyList(new List<object>()); }
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty || (_MyDocument == null ? false : _MyDocument.IsDirtyList(list)) || (_MyRODb == null ? false : _MyRODb.IsDirtyList(list));
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyDocument == null ? true : _MyDocument.IsValidList(list)) && (_MyRODb == null ? true : _MyRODb.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyDROUsageUnique;
		}
		#endregion
		#region ValidationRules
		[NonSerialized]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules hasBrokenRules = null;
					if (_MyDocument != null && (hasBrokenRules = _MyDocument.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyRODb != null && (hasBrokenRules = _MyRODb.HasBrokenRules) != null) return hasBrokenRules;
					return hasBrokenRules;
				}
				finally
				{
					_CheckingBrokenRules = false;
				}
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
				if (this.Equals(hasBrokenRules)) return BrokenRulesCollection;
				return (hasBrokenRules != null ? hasBrokenRules.BrokenRules : null);
			}
		}
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule<DROUsage>(MyDocumentRequired, "MyDocument");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			ValidationRules.AddRule<DROUsage>(MyRODbRequired, "MyRODb");
			_DROUsageExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_DROUsageExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyDocumentRequired(DROUsage target, RuleArgs e)
		{
			if (target._DocID == 0 && target._MyDocument == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyRODbRequired(DROUsage target, RuleArgs e)
		{
			if (target._RODbID == 0 && target._MyRODb == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		#endregion
		#region Authorization Rules
		protected override void AddAuthorizationRules()
		{
			_DROUsageExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_DROUsageExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _DROUsageUnique = 0;
		private static int DROUsageUnique { get { return ++_DROUsageUnique; } }
		private int _MyDROUsageUnique = DROUsageUnique;
		public int MyDROUsageUnique { get { return _MyDROUsageUnique; } }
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
		~DROUsage() { ++_CountFinalized; }
		#endregion
		protected DROUsage()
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
		public static DROUsage New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a DROUsage");
			try
			{
				return DataPortal.Create<DROUsage>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DROUsage.New", ex);
			}
		}
		public static DROUsage Get(int droUsageID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a DROUsage");
			try
			{
				DROUsage tmp = GetCachedByPrimaryKey(droUsageID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<DROUsage>(new PKCriteria(droUsageID));
					AddToCache(tmp);
				}
				if (tmp.ErrorMessage == "No Record Found")
				{
					tmp.Dispose();
					tmp = null;
				}
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DROUsage.Get", ex);
			}
		}
		public static DROUsage Get(SafeDataReader dr)
		{
			if (dr.Read()) return new DROUsage(dr);
			return null;
		}
		internal DROUsage(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int droUsageID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a DROUsage");
			try
			{
				DataPortal.Delete(new PKCriteria(droUsageID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DROUsage.Delete", ex);
			}
		}
		public override DROUsage Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a DROUsage");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a DROUsage");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a DROUsage");
			try
			{
				DROUsage droUsage = base.Save();
				RemoveFromDictionaries();
				AddToCache(droUsage);
				DROUsageInfo.Refresh(droUsage);
				return droUsage;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on CSLA Save", ex);
			}
		}
		#endregion
		#region Data Access Portal
		[Serializable()]
		protected class PKCriteria
		{
			private int _DROUsageID;
			public int DROUsageID
			{ get { return _DROUsageID; } }
			public PKCriteria(int droUsageID)
			{
				_DROUsageID = droUsageID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_DROUsageID = NextDROUsageID;
			_DTS = _DROUsageExtension.DefaultDTS;
			_UserID = _DROUsageExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.ReadData", GetHashCode());
			try
			{
				_DROUsageID = dr.GetInt32("DROUsageID");
				_DocID = dr.GetInt32("DocID");
				_ROID = dr.GetString("ROID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_RODbID = dr.GetInt32("RODbID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsage.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDROUsage";
						cm.Parameters.AddWithValue("@DROUsageID", criteria.DROUsageID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsage.DataPortal_Fetch", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLInsert();
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsage.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyDocument != null) _MyDocument.Update();
				if (_MyRODb != null) _MyRODb.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addDROUsage";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@DocID", DocID);
					cm.Parameters.AddWithValue("@ROID", _ROID);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					cm.Parameters.AddWithValue("@RODbID", RODbID);
					// Output Calculated Columns
					SqlParameter param_DROUsageID = new SqlParameter("@newDROUsageID", SqlDbType.Int);
					param_DROUsageID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_DROUsageID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_DROUsageID = (int)cm.Parameters["@newDROUsageID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsage.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int droUsageID, Document myDocument, string roid, string config, DateTime dts, string userID, RODb myRODb)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addDROUsage";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@DocID", myDocument.DocID);
					cm.Parameters.AddWithValue("@ROID", roid);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@RODbID", myRODb.RODbID);
					// Output Calculated Columns
					SqlParameter param_DROUsageID = new SqlParameter("@newDROUsageID", SqlDbType.Int);
					param_DROUsageID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_DROUsageID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					droUsageID = (int)cm.Parameters["@newDROUsageID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.Add", ex);
				throw new DbCslaException("DROUsage.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.DataPortal_Update", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					SQLUpdate();
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.SQLUpdate", GetHashCode());
			try
			{
				if (_MyDocument != null) _MyDocument.Update();
				if (_MyRODb != null) _MyRODb.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateDROUsage";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@DROUsageID", _DROUsageID);
						cm.Parameters.AddWithValue("@DocID", DocID);
						cm.Parameters.AddWithValue("@ROID", _ROID);
						cm.Parameters.AddWithValue("@Config", _Config);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						cm.Parameters.AddWithValue("@RODbID", RODbID);
						cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
						// Output Calculated Columns
						SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
						param_LastChanged.Direction = ParameterDirection.Output;
						cm.Parameters.Add(param_LastChanged);
						cm.ExecuteNonQuery();
						// Save all values being returned from the Procedure
						_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					}
				}
				MarkOld();
				// use the open connection to update child objects
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.SQLUpdate", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		internal void Update()
		{
			if (!this.IsDirty) return;
			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (IsNew)
					_LastChanged = DROUsage.Add(cn, ref _DROUsageID, _MyDocument, _ROID, _Config, _DTS, _UserID, _MyRODb);
				else
					_LastChanged = DROUsage.Update(cn, ref _DROUsageID, _DocID, _ROID, _Config, _DTS, _UserID, ref _LastChanged, _RODbID);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int droUsageID, int docID, string roid, string config, DateTime dts, string userID, ref byte[] lastChanged, int roDbID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateDROUsage";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@DROUsageID", droUsageID);
					cm.Parameters.AddWithValue("@DocID", docID);
					cm.Parameters.AddWithValue("@ROID", roid);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@RODbID", roDbID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);
					// Output Calculated Columns
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.Update", ex);
				throw new DbCslaException("DROUsage.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_DROUsageID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteDROUsage";
						cm.Parameters.AddWithValue("@DROUsageID", criteria.DROUsageID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("DROUsage.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int droUsageID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DROUsage.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteDROUsage";
					// Input PK Fields
					cm.Parameters.AddWithValue("@DROUsageID", droUsageID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DROUsage.Remove", ex);
				throw new DbCslaException("DROUsage.Remove", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			public virtual string DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
		}
		[Serializable()]
		private class DROUsageExtension : extensionBase
		{
		}
		private DROUsageExtension _DROUsageExtension = new DROUsageExtension();
		#endregion
	}
	public class DROUsageConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DROUsage)
			{
				// Return the ToString value
				return ((DROUsage)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
