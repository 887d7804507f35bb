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
	/// AnnotationAudit Generated Class
	/// </summary>
	[Serializable()]
	public partial class AnnotationAudit : BusinessBase<AnnotationAudit>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<AnnotationAudit> _CacheList = new List<AnnotationAudit>();
		protected static void AddToCache(AnnotationAudit tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(AnnotationAudit tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<AnnotationAudit>> _CacheByPrimaryKey = new Dictionary<string, List<AnnotationAudit>>();
		private static void ConvertListToDictionary()
		{
			List<AnnotationAudit> remove = new List<AnnotationAudit>();
			foreach (AnnotationAudit tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.AuditID.ToString()))
					_CacheByPrimaryKey[tmp.AuditID.ToString()] = new List<AnnotationAudit>();
				_CacheByPrimaryKey[tmp.AuditID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (AnnotationAudit tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static AnnotationAudit GetCachedByPrimaryKey(long auditID)
		{
			ConvertListToDictionary();
			string key = auditID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.AuditID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<AnnotationAudit> lst = _CacheByPrimaryKey[key];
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
		private long _AuditID;
		[System.ComponentModel.DataObjectField(true, true)]
		public long AuditID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AuditID", true);
				return _AuditID;
			}
		}
		private int _AnnotationID;
		public int AnnotationID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AnnotationID", true);
				return _AnnotationID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("AnnotationID", true);
				if (_AnnotationID != value)
				{
					_AnnotationID = value;
					PropertyHasChanged();
				}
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ItemID", true);
				if (_ItemID != value)
				{
					_ItemID = value;
					PropertyHasChanged();
				}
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("TypeID", true);
				if (_TypeID != value)
				{
					_TypeID = value;
					PropertyHasChanged();
				}
			}
		}
		private string _RtfText = string.Empty;
		public string RtfText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RtfText", true);
				return _RtfText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("RtfText", true);
				if (value == null) value = string.Empty;
				if (_RtfText != value)
				{
					_RtfText = value;
					PropertyHasChanged();
				}
			}
		}
		private string _SearchText = string.Empty;
		public string SearchText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SearchText", true);
				return _SearchText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("SearchText", true);
				if (value == null) value = string.Empty;
				if (_SearchText != value)
				{
					_SearchText = value;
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
		private int _DeleteStatus;
		public int DeleteStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DeleteStatus", true);
				return _DeleteStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DeleteStatus", true);
				if (_DeleteStatus != value)
				{
					_DeleteStatus = value;
					PropertyHasChanged();
				}
			}
		}
		public override bool IsDirty
		{
			get { return base.IsDirty || IsDirtyList(new List<object>()); }
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty;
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
			return ((IsNew && !IsDirty) || base.IsValid);
		}
		protected override object GetIdValue()
		{
			return MyAnnotationAuditUnique;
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
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_AnnotationAuditExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_AnnotationAuditExtension.AddInstanceValidationRules(ValidationRules);
		}
		#endregion
		#region Authorization Rules
		protected override void AddAuthorizationRules()
		{
			_AnnotationAuditExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_AnnotationAuditExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _AnnotationAuditUnique = 0;
		private static int AnnotationAuditUnique { get { return ++_AnnotationAuditUnique; } }
		private int _MyAnnotationAuditUnique = AnnotationAuditUnique;
		public int MyAnnotationAuditUnique { get { return _MyAnnotationAuditUnique; } }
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
		~AnnotationAudit() { ++_CountFinalized; }
		#endregion
		protected AnnotationAudit()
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
		public static AnnotationAudit New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a AnnotationAudit");
			try
			{
				return DataPortal.Create<AnnotationAudit>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationAudit.New", ex);
			}
		}
		public static AnnotationAudit Get(long auditID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a AnnotationAudit");
			try
			{
				AnnotationAudit tmp = GetCachedByPrimaryKey(auditID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<AnnotationAudit>(new PKCriteria(auditID));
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
				throw new DbCslaException("Error on AnnotationAudit.Get", ex);
			}
		}
		public static AnnotationAudit Get(SafeDataReader dr)
		{
			if (dr.Read()) return new AnnotationAudit(dr);
			return null;
		}
		internal AnnotationAudit(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(long auditID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a AnnotationAudit");
			try
			{
				DataPortal.Delete(new PKCriteria(auditID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationAudit.Delete", ex);
			}
		}
		public override AnnotationAudit Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a AnnotationAudit");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a AnnotationAudit");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a AnnotationAudit");
			try
			{
				AnnotationAudit annotationAudit = base.Save();
				RemoveFromDictionaries();
				AddToCache(annotationAudit);
				AnnotationAuditInfo.Refresh(annotationAudit);
				return annotationAudit;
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
			private long _AuditID;
			public long AuditID
			{ get { return _AuditID; } }
			public PKCriteria(long auditID)
			{
				_AuditID = auditID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_DTS = _AnnotationAuditExtension.DefaultDTS;
			_UserID = _AnnotationAuditExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.ReadData", GetHashCode());
			try
			{
				_AuditID = dr.GetInt64("AuditID");
				_AnnotationID = dr.GetInt32("AnnotationID");
				_ItemID = dr.GetInt32("ItemID");
				_TypeID = dr.GetInt32("TypeID");
				_RtfText = dr.GetString("RtfText");
				_SearchText = dr.GetString("SearchText");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationAudit.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotationAudit";
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationAudit.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationAudit.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAnnotationAudit";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@AnnotationID", _AnnotationID);
					cm.Parameters.AddWithValue("@ItemID", _ItemID);
					cm.Parameters.AddWithValue("@TypeID", _TypeID);
					cm.Parameters.AddWithValue("@RtfText", _RtfText);
					cm.Parameters.AddWithValue("@SearchText", _SearchText);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
					// Output Calculated Columns
					SqlParameter param_AuditID = new SqlParameter("@newAuditID", SqlDbType.BigInt);
					param_AuditID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AuditID);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_AuditID = (long)cm.Parameters["@newAuditID"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationAudit.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Add(SqlConnection cn, ref long auditID, int annotationID, int itemID, int typeID, string rtfText, string searchText, string config, DateTime dts, string userID, int deleteStatus)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAnnotationAudit";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@AnnotationID", annotationID);
					cm.Parameters.AddWithValue("@ItemID", itemID);
					cm.Parameters.AddWithValue("@TypeID", typeID);
					cm.Parameters.AddWithValue("@RtfText", rtfText);
					cm.Parameters.AddWithValue("@SearchText", searchText);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
					// Output Calculated Columns
					SqlParameter param_AuditID = new SqlParameter("@newAuditID", SqlDbType.BigInt);
					param_AuditID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AuditID);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					auditID = (long)cm.Parameters["@newAuditID"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.Add", ex);
				throw new DbCslaException("AnnotationAudit.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.SQLUpdate", GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateAnnotationAudit";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@AuditID", _AuditID);
						cm.Parameters.AddWithValue("@AnnotationID", _AnnotationID);
						cm.Parameters.AddWithValue("@ItemID", _ItemID);
						cm.Parameters.AddWithValue("@TypeID", _TypeID);
						cm.Parameters.AddWithValue("@RtfText", _RtfText);
						cm.Parameters.AddWithValue("@SearchText", _SearchText);
						cm.Parameters.AddWithValue("@Config", _Config);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);
						// Output Calculated Columns
						cm.ExecuteNonQuery();
					}
				}
				MarkOld();
				// use the open connection to update child objects
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.SQLUpdate", ex);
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
					AnnotationAudit.Add(cn, ref _AuditID, _AnnotationID, _ItemID, _TypeID, _RtfText, _SearchText, _Config, _DTS, _UserID, _DeleteStatus);
				else
					AnnotationAudit.Update(cn, ref _AuditID, _AnnotationID, _ItemID, _TypeID, _RtfText, _SearchText, _Config, _DTS, _UserID, _DeleteStatus);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Update(SqlConnection cn, ref long auditID, int annotationID, int itemID, int typeID, string rtfText, string searchText, string config, DateTime dts, string userID, int deleteStatus)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateAnnotationAudit";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@AuditID", auditID);
					cm.Parameters.AddWithValue("@AnnotationID", annotationID);
					cm.Parameters.AddWithValue("@ItemID", itemID);
					cm.Parameters.AddWithValue("@TypeID", typeID);
					cm.Parameters.AddWithValue("@RtfText", rtfText);
					cm.Parameters.AddWithValue("@SearchText", searchText);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.Update", ex);
				throw new DbCslaException("AnnotationAudit.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_AuditID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteAnnotationAudit";
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("AnnotationAudit.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, long auditID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationAudit.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteAnnotationAudit";
					// Input PK Fields
					cm.Parameters.AddWithValue("@AuditID", auditID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationAudit.Remove", ex);
				throw new DbCslaException("AnnotationAudit.Remove", ex);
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
		private class AnnotationAuditExtension : extensionBase
		{
		}
		private AnnotationAuditExtension _AnnotationAuditExtension = new AnnotationAuditExtension();
		#endregion
	}
	public class AnnotationAuditConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationAudit)
			{
				// Return the ToString value
				return ((AnnotationAudit)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
