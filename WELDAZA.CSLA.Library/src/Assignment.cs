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
	/// Assignment Generated Class
	/// </summary>
	[Serializable()]
	public partial class Assignment : BusinessBase<Assignment>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Assignment> _CacheList = new List<Assignment>();
		protected static void AddToCache(Assignment tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Assignment tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Assignment>> _CacheByPrimaryKey = new Dictionary<string, List<Assignment>>();
		private static void ConvertListToDictionary()
		{
			List<Assignment> remove = new List<Assignment>();
			foreach (Assignment tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.AID.ToString()))
					_CacheByPrimaryKey[tmp.AID.ToString()] = new List<Assignment>();
				_CacheByPrimaryKey[tmp.AID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Assignment tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Assignment GetCachedByPrimaryKey(int aid)
		{
			ConvertListToDictionary();
			string key = aid.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.AID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Assignment> lst = _CacheByPrimaryKey[key];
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
		private static int _nextAID = -1;
		public static int NextAID
		{
			get { return _nextAID--; }
		}
		private int _AID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int AID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AID", true);
				return _AID;
			}
		}
		private int _GID;
		private Group _MyGroup;
		public int GID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GID", true);
				if (_MyGroup != null) _GID = _MyGroup.GID;
				return _GID;
			}
		}
		public Group MyGroup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyGroup", true);
				if (_MyGroup == null && _GID != 0) _MyGroup = Group.Get(_GID);
				return _MyGroup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyGroup", true);
				if (_MyGroup == value) return;
				_MyGroup = value;
				_GID = value.GID;
				PropertyHasChanged();
			}
		}
		private int _RID;
		private Role _MyRole;
		public int RID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RID", true);
				if (_MyRole != null) _RID = _MyRole.RID;
				return _RID;
			}
		}
		public Role MyRole
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRole", true);
				if (_MyRole == null && _RID != 0) _MyRole = Role.Get(_RID);
				return _MyRole;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRole", true);
				if (_MyRole == value) return;
				_MyRole = value;
				_RID = value.RID;
				PropertyHasChanged();
			}
		}
		private int _FolderID;
		private Folder _MyFolder;
		public int FolderID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FolderID", true);
				if (_MyFolder != null) _FolderID = _MyFolder.FolderID;
				return _FolderID;
			}
		}
		public Folder MyFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFolder", true);
				if (_MyFolder == null && _FolderID != 0) _MyFolder = Folder.Get(_FolderID);
				return _MyFolder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyFolder", true);
				if (_MyFolder == value) return;
				_MyFolder = value;
				_FolderID = value.FolderID;
				PropertyHasChanged();
			}
		}
		private string _StartDate = string.Empty;
		public string StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StartDate", true);
				return _StartDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("StartDate", true);
				if (value == null) value = string.Empty;
				if (_StartDate != value)
				{
					_StartDate = value;
					PropertyHasChanged();
				}
			}
		}
		private string _EndDate = string.Empty;
		public string EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("EndDate", true);
				return _EndDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("EndDate", true);
				if (value == null) value = string.Empty;
				if (_EndDate != value)
				{
					_EndDate = value;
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
		private string _UsrID = string.Empty;
		public string UsrID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UsrID", true);
				return _UsrID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UsrID", true);
				if (value == null) value = string.Empty;
				if (_UsrID != value)
				{
					_UsrID = value;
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
			return base.IsDirty || (_MyGroup == null ? false : _MyGroup.IsDirtyList(list)) || (_MyRole == null ? false : _MyRole.IsDirtyList(list)) || (_MyFolder == null ? false : _MyFolder.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyGroup == null ? true : _MyGroup.IsValidList(list)) && (_MyRole == null ? true : _MyRole.IsValidList(list)) && (_MyFolder == null ? true : _MyFolder.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyAssignmentUnique;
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
					if (_MyGroup != null && (hasBrokenRules = _MyGroup.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyRole != null && (hasBrokenRules = _MyRole.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyFolder != null && (hasBrokenRules = _MyFolder.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Assignment>(MyGroupRequired, "MyGroup");
			ValidationRules.AddRule<Assignment>(MyRoleRequired, "MyRole");
			ValidationRules.AddRule<Assignment>(MyFolderRequired, "MyFolder");
			ValidationRules.AddRule(CommonRules.StringRequired, "UsrID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UsrID", 100));
			_AssignmentExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_AssignmentExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyGroupRequired(Assignment target, RuleArgs e)
		{
			if (target._GID == 0 && target._MyGroup == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyRoleRequired(Assignment target, RuleArgs e)
		{
			if (target._RID == 0 && target._MyRole == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyFolderRequired(Assignment target, RuleArgs e)
		{
			if (target._FolderID == 0 && target._MyFolder == null)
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
			_AssignmentExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_AssignmentExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _AssignmentUnique = 0;
		private static int AssignmentUnique { get { return ++_AssignmentUnique; } }
		private int _MyAssignmentUnique = AssignmentUnique;
		public int MyAssignmentUnique { get { return _MyAssignmentUnique; } }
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
		~Assignment() { ++_CountFinalized; }
		#endregion
		protected Assignment()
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
		public static Assignment New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Assignment");
			try
			{
				return DataPortal.Create<Assignment>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Assignment.New", ex);
			}
		}
		public static Assignment New(Group myGroup, Role myRole, Folder myFolder, string endDate)
		{
			Assignment tmp = Assignment.New();
			tmp.MyGroup = myGroup;
			tmp.MyRole = myRole;
			tmp.MyFolder = myFolder;
			tmp.EndDate = endDate;
			return tmp;
		}
		public static Assignment MakeAssignment(Group myGroup, Role myRole, Folder myFolder, string endDate)
		{
			Assignment tmp = Assignment.New(myGroup, myRole, myFolder, endDate);
			if (tmp.IsSavable)
				tmp = tmp.Save();
			else
			{
				Csla.Validation.BrokenRulesCollection brc = tmp.ValidationRules.GetBrokenRules();
				tmp._ErrorMessage = "Failed Validation:";
				foreach (Csla.Validation.BrokenRule br in brc)
					tmp._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
			}
			return tmp;
		}
		public static Assignment Get(int aid)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Assignment");
			try
			{
				Assignment tmp = GetCachedByPrimaryKey(aid);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Assignment>(new PKCriteria(aid));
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
				throw new DbCslaException("Error on Assignment.Get", ex);
			}
		}
		public static Assignment Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Assignment(dr);
			return null;
		}
		internal Assignment(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int aid)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Assignment");
			try
			{
				DataPortal.Delete(new PKCriteria(aid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Assignment.Delete", ex);
			}
		}
		public override Assignment Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Assignment");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Assignment");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Assignment");
			try
			{
				Assignment assignment = base.Save();
				RemoveFromDictionaries();
				AddToCache(assignment);
				AssignmentInfo.Refresh(assignment);
				return assignment;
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
			private int _AID;
			public int AID
			{ get { return _AID; } }
			public PKCriteria(int aid)
			{
				_AID = aid;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_AID = NextAID;
			_StartDate = _AssignmentExtension.DefaultStartDate;
			_DTS = _AssignmentExtension.DefaultDTS;
			_UsrID = _AssignmentExtension.DefaultUsrID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.ReadData", GetHashCode());
			try
			{
				_AID = dr.GetInt32("AID");
				_GID = dr.GetInt32("GID");
				_RID = dr.GetInt32("RID");
				_FolderID = dr.GetInt32("FolderID");
				_StartDate = dr.GetSmartDate("StartDate").Text;
				_EndDate = dr.GetSmartDate("EndDate").Text;
				_DTS = dr.GetDateTime("DTS");
				_UsrID = dr.GetString("UsrID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Assignment.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssignment";
						cm.Parameters.AddWithValue("@AID", criteria.AID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Assignment.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Assignment.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyGroup != null) _MyGroup.Update();
				if (_MyRole != null) _MyRole.Update();
				if (_MyFolder != null) _MyFolder.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAssignment";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@GID", GID);
					cm.Parameters.AddWithValue("@RID", RID);
					cm.Parameters.AddWithValue("@FolderID", FolderID);
					cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
					cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UsrID", _UsrID);
					// Output Calculated Columns
					SqlParameter param_AID = new SqlParameter("@newAID", SqlDbType.Int);
					param_AID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_AID = (int)cm.Parameters["@newAID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Assignment.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int aid, Group myGroup, Role myRole, Folder myFolder, SmartDate startDate, SmartDate endDate, DateTime dts, string usrID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAssignment";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@GID", myGroup.GID);
					cm.Parameters.AddWithValue("@RID", myRole.RID);
					cm.Parameters.AddWithValue("@FolderID", myFolder.FolderID);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
					// Output Calculated Columns
					SqlParameter param_AID = new SqlParameter("@newAID", SqlDbType.Int);
					param_AID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					aid = (int)cm.Parameters["@newAID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.Add", ex);
				throw new DbCslaException("Assignment.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.SQLUpdate", GetHashCode());
			try
			{
				if (_MyGroup != null) _MyGroup.Update();
				if (_MyRole != null) _MyRole.Update();
				if (_MyFolder != null) _MyFolder.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateAssignment";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@AID", _AID);
						cm.Parameters.AddWithValue("@GID", GID);
						cm.Parameters.AddWithValue("@RID", RID);
						cm.Parameters.AddWithValue("@FolderID", FolderID);
						cm.Parameters.AddWithValue("@StartDate", new SmartDate(_StartDate).DBValue);
						cm.Parameters.AddWithValue("@EndDate", new SmartDate(_EndDate).DBValue);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UsrID", _UsrID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.SQLUpdate", ex);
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
					_LastChanged = Assignment.Add(cn, ref _AID, _MyGroup, _MyRole, _MyFolder, new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID);
				else
					_LastChanged = Assignment.Update(cn, ref _AID, _GID, _RID, _FolderID, new SmartDate(_StartDate), new SmartDate(_EndDate), _DTS, _UsrID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int aid, int gid, int rid, int folderID, SmartDate startDate, SmartDate endDate, DateTime dts, string usrID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateAssignment";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@AID", aid);
					cm.Parameters.AddWithValue("@GID", gid);
					cm.Parameters.AddWithValue("@RID", rid);
					cm.Parameters.AddWithValue("@FolderID", folderID);
					cm.Parameters.AddWithValue("@StartDate", startDate.DBValue);
					cm.Parameters.AddWithValue("@EndDate", endDate.DBValue);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UsrID", usrID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.Update", ex);
				throw new DbCslaException("Assignment.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_AID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteAssignment";
						cm.Parameters.AddWithValue("@AID", criteria.AID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Assignment.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int aid)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Assignment.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteAssignment";
					// Input PK Fields
					cm.Parameters.AddWithValue("@AID", aid);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Assignment.Remove", ex);
				throw new DbCslaException("Assignment.Remove", ex);
			}
		}
		#endregion
		#region extension
		[Serializable()]
		private class extensionBase
		{
			public virtual string DefaultStartDate { get { return DateTime.Now.ToShortDateString(); } }
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			public virtual string DefaultUsrID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
			public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
		}
		[Serializable()]
		private class AssignmentExtension : extensionBase
		{
		}
		private AssignmentExtension _AssignmentExtension = new AssignmentExtension();
		#endregion
	}
}
