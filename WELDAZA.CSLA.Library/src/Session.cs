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
	/// Session Generated Class
	/// </summary>
	[Serializable()]
	public partial class Session : BusinessBase<Session>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Session> _CacheList = new List<Session>();
		protected static void AddToCache(Session tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Session tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Session>> _CacheByPrimaryKey = new Dictionary<string, List<Session>>();
		private static void ConvertListToDictionary()
		{
			List<Session> remove = new List<Session>();
			foreach (Session tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.SessionID.ToString()))
					_CacheByPrimaryKey[tmp.SessionID.ToString()] = new List<Session>();
				_CacheByPrimaryKey[tmp.SessionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Session tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Session GetCachedByPrimaryKey(int sessionID)
		{
			ConvertListToDictionary();
			string key = sessionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.SessionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Session> lst = _CacheByPrimaryKey[key];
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
		private static int _nextSessionID = -1;
		public static int NextSessionID
		{
			get { return _nextSessionID--; }
		}
		private int _SessionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int SessionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SessionID", true);
				return _SessionID;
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
		private DateTime _DTSDtart = new DateTime();
		public DateTime DTSDtart
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTSDtart", true);
				return _DTSDtart;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DTSDtart", true);
				if (_DTSDtart != value)
				{
					_DTSDtart = value;
					PropertyHasChanged();
				}
			}
		}
		private DateTime? _DTSEnd;
		public DateTime? DTSEnd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTSEnd", true);
				return _DTSEnd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DTSEnd", true);
				if (_DTSEnd != value)
				{
					_DTSEnd = value;
					PropertyHasChanged();
				}
			}
		}
		private DateTime _DTSActivity = new DateTime();
		public DateTime DTSActivity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTSActivity", true);
				return _DTSActivity;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("DTSActivity", true);
				if (_DTSActivity != value)
				{
					_DTSActivity = value;
					PropertyHasChanged();
				}
			}
		}
		private string _MachineName = string.Empty;
		public string MachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MachineName", true);
				return _MachineName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MachineName", true);
				if (value == null) value = string.Empty;
				if (_MachineName != value)
				{
					_MachineName = value;
					PropertyHasChanged();
				}
			}
		}
		private int _ProcessID;
		public int ProcessID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ProcessID", true);
				return _ProcessID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ProcessID", true);
				if (_ProcessID != value)
				{
					_ProcessID = value;
					PropertyHasChanged();
				}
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
			return MySessionUnique;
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
			_SessionExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_SessionExtension.AddInstanceValidationRules(ValidationRules);
		}
		#endregion
		#region Authorization Rules
		protected override void AddAuthorizationRules()
		{
			_SessionExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_SessionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _SessionUnique = 0;
		private static int SessionUnique { get { return ++_SessionUnique; } }
		private int _MySessionUnique = SessionUnique;
		public int MySessionUnique { get { return _MySessionUnique; } }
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
		~Session() { ++_CountFinalized; }
		#endregion
		protected Session()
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
		public static Session New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Session");
			try
			{
				return DataPortal.Create<Session>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Session.New", ex);
			}
		}
		public static Session Get(int sessionID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Session");
			try
			{
				Session tmp = GetCachedByPrimaryKey(sessionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Session>(new PKCriteria(sessionID));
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
				throw new DbCslaException("Error on Session.Get", ex);
			}
		}
		public static Session Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Session(dr);
			return null;
		}
		internal Session(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int sessionID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Session");
			try
			{
				DataPortal.Delete(new PKCriteria(sessionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Session.Delete", ex);
			}
		}
		public override Session Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Session");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Session");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Session");
			try
			{
				Session session = base.Save();
				RemoveFromDictionaries();
				AddToCache(session);
				SessionInfo.Refresh(session);
				return session;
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
			private int _SessionID;
			public int SessionID
			{ get { return _SessionID; } }
			public PKCriteria(int sessionID)
			{
				_SessionID = sessionID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_SessionID = NextSessionID;
			_UserID = _SessionExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.ReadData", GetHashCode());
			try
			{
				_SessionID = dr.GetInt32("SessionID");
				_UserID = dr.GetString("UserID");
				_DTSDtart = dr.GetDateTime("DTSDtart");
				_DTSEnd = (DateTime?)dr.GetValue("DTSEnd");
				_DTSActivity = dr.GetDateTime("DTSActivity");
				_MachineName = dr.GetString("MachineName");
				_ProcessID = dr.GetInt32("ProcessID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Session.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getSession";
						cm.Parameters.AddWithValue("@SessionID", criteria.SessionID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Session.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Session.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.DataPortal_Insert", GetHashCode());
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
					cm.CommandText = "addSession";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@UserID", _UserID);
					cm.Parameters.AddWithValue("@DTSDtart", _DTSDtart);
					cm.Parameters.AddWithValue("@DTSEnd", _DTSEnd);
					cm.Parameters.AddWithValue("@DTSActivity", _DTSActivity);
					cm.Parameters.AddWithValue("@MachineName", _MachineName);
					cm.Parameters.AddWithValue("@ProcessID", _ProcessID);
					// Output Calculated Columns
					SqlParameter param_SessionID = new SqlParameter("@newSessionID", SqlDbType.Int);
					param_SessionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_SessionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_SessionID = (int)cm.Parameters["@newSessionID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Session.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int sessionID, string userID, DateTime dtsDtart, DateTime? dtsEnd, DateTime dtsActivity, string machineName, int processID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addSession";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DTSDtart", dtsDtart);
					cm.Parameters.AddWithValue("@DTSEnd", dtsEnd);
					cm.Parameters.AddWithValue("@DTSActivity", dtsActivity);
					cm.Parameters.AddWithValue("@MachineName", machineName);
					cm.Parameters.AddWithValue("@ProcessID", processID);
					// Output Calculated Columns
					SqlParameter param_SessionID = new SqlParameter("@newSessionID", SqlDbType.Int);
					param_SessionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_SessionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					sessionID = (int)cm.Parameters["@newSessionID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.Add", ex);
				throw new DbCslaException("Session.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.SQLUpdate", GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateSession";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@SessionID", _SessionID);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						cm.Parameters.AddWithValue("@DTSDtart", _DTSDtart);
						cm.Parameters.AddWithValue("@DTSEnd", _DTSEnd);
						cm.Parameters.AddWithValue("@DTSActivity", _DTSActivity);
						cm.Parameters.AddWithValue("@MachineName", _MachineName);
						cm.Parameters.AddWithValue("@ProcessID", _ProcessID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.SQLUpdate", ex);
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
					_LastChanged = Session.Add(cn, ref _SessionID, _UserID, _DTSDtart, _DTSEnd, _DTSActivity, _MachineName, _ProcessID);
				else
					_LastChanged = Session.Update(cn, ref _SessionID, _UserID, _DTSDtart, _DTSEnd, _DTSActivity, _MachineName, _ProcessID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int sessionID, string userID, DateTime dtsDtart, DateTime? dtsEnd, DateTime dtsActivity, string machineName, int processID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateSession";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@SessionID", sessionID);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@DTSDtart", dtsDtart);
					cm.Parameters.AddWithValue("@DTSEnd", dtsEnd);
					cm.Parameters.AddWithValue("@DTSActivity", dtsActivity);
					cm.Parameters.AddWithValue("@MachineName", machineName);
					cm.Parameters.AddWithValue("@ProcessID", processID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.Update", ex);
				throw new DbCslaException("Session.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_SessionID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteSession";
						cm.Parameters.AddWithValue("@SessionID", criteria.SessionID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Session.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int sessionID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Session.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteSession";
					// Input PK Fields
					cm.Parameters.AddWithValue("@SessionID", sessionID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Session.Remove", ex);
				throw new DbCslaException("Session.Remove", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual string DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
		}
		[Serializable()]
		private class SessionExtension : extensionBase
		{
		}
		private SessionExtension _SessionExtension = new SessionExtension();
		#endregion
	}
	public class SessionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Session)
			{
				// Return the ToString value
				return ((Session)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
