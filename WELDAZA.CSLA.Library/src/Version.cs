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
	/// Version Generated Class
	/// </summary>
	[Serializable()]
	public partial class Version : BusinessBase<Version>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Version> _CacheList = new List<Version>();
		protected static void AddToCache(Version tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Version tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Version>> _CacheByPrimaryKey = new Dictionary<string, List<Version>>();
		private static void ConvertListToDictionary()
		{
			List<Version> remove = new List<Version>();
			foreach (Version tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.VersionID.ToString()))
					_CacheByPrimaryKey[tmp.VersionID.ToString()] = new List<Version>();
				_CacheByPrimaryKey[tmp.VersionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Version tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Version GetCachedByPrimaryKey(int versionID)
		{
			ConvertListToDictionary();
			string key = versionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.VersionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Version> lst = _CacheByPrimaryKey[key];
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
		private static int _nextVersionID = -1;
		public static int NextVersionID
		{
			get { return _nextVersionID--; }
		}
		private int _VersionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int VersionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("VersionID", true);
				return _VersionID;
			}
		}
		private int _RevisionID;
		private Revision _MyRevision;
		public int RevisionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RevisionID", true);
				if (_MyRevision != null) _RevisionID = _MyRevision.RevisionID;
				return _RevisionID;
			}
		}
		public Revision MyRevision
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyRevision", true);
				if (_MyRevision == null && _RevisionID != 0) _MyRevision = Revision.Get(_RevisionID);
				return _MyRevision;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyRevision", true);
				if (_MyRevision == value) return;
				_MyRevision = value;
				_RevisionID = value.RevisionID;
				PropertyHasChanged();
			}
		}
		private int _StageID;
		private Stage _MyStage;
		public int StageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("StageID", true);
				if (_MyStage != null) _StageID = _MyStage.StageID;
				return _StageID;
			}
		}
		public Stage MyStage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyStage", true);
				if (_MyStage == null && _StageID != 0) _MyStage = Stage.Get(_StageID);
				return _MyStage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyStage", true);
				if (_MyStage == value) return;
				_MyStage = value;
				_StageID = value.StageID;
				PropertyHasChanged();
			}
		}
		private byte[] _PDF;
		public byte[] PDF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PDF", true);
				return _PDF;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("PDF", true);
				if (_PDF != value)
				{
					_PDF = value;
					PropertyHasChanged();
				}
			}
		}
		private byte[] _SummaryPDF;
		public byte[] SummaryPDF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("SummaryPDF", true);
				return _SummaryPDF;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("SummaryPDF", true);
				if (_SummaryPDF != value)
				{
					_SummaryPDF = value;
					PropertyHasChanged();
				}
			}
		}
		private string _ApprovedXML = string.Empty;
		public string ApprovedXML
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ApprovedXML", true);
				return _ApprovedXML;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("ApprovedXML", true);
				if (value == null) value = string.Empty;
				if (_ApprovedXML != value)
				{
					_ApprovedXML = value;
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
			return base.IsDirty || (_MyRevision == null ? false : _MyRevision.IsDirtyList(list)) || (_MyStage == null ? false : _MyStage.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyRevision == null ? true : _MyRevision.IsValidList(list)) && (_MyStage == null ? true : _MyStage.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyVersionUnique;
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
					if (_MyRevision != null && (hasBrokenRules = _MyRevision.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyStage != null && (hasBrokenRules = _MyStage.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Version>(MyRevisionRequired, "MyRevision");
			ValidationRules.AddRule<Version>(MyStageRequired, "MyStage");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_VersionExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_VersionExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyRevisionRequired(Version target, RuleArgs e)
		{
			if (target._RevisionID == 0 && target._MyRevision == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyStageRequired(Version target, RuleArgs e)
		{
			if (target._StageID == 0 && target._MyStage == null)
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
			_VersionExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_VersionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _VersionUnique = 0;
		private static int VersionUnique { get { return ++_VersionUnique; } }
		private int _MyVersionUnique = VersionUnique;
		public int MyVersionUnique { get { return _MyVersionUnique; } }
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
		~Version() { ++_CountFinalized; }
		#endregion
		protected Version()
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
		public static Version New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Version");
			try
			{
				return DataPortal.Create<Version>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Version.New", ex);
			}
		}
		public static Version New(Revision myRevision, Stage myStage, byte[] pdf, byte[] summaryPDF, DateTime dts, string userID)
		{
			Version tmp = Version.New();
			tmp.MyRevision = myRevision;
			tmp.MyStage = myStage;
			tmp.PDF = pdf;
			tmp.SummaryPDF = summaryPDF;
			tmp.DTS = dts;
			tmp.UserID = userID;
			return tmp;
		}
		public static Version MakeVersion(Revision myRevision, Stage myStage, byte[] pdf, byte[] summaryPDF, DateTime dts, string userID)
		{
			Version tmp = Version.New(myRevision, myStage, pdf, summaryPDF, dts, userID);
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
		public static Version Get(int versionID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Version");
			try
			{
				Version tmp = GetCachedByPrimaryKey(versionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Version>(new PKCriteria(versionID));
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
				throw new DbCslaException("Error on Version.Get", ex);
			}
		}
		public static Version Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Version(dr);
			return null;
		}
		internal Version(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int versionID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Version");
			try
			{
				DataPortal.Delete(new PKCriteria(versionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Version.Delete", ex);
			}
		}
		public override Version Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Version");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Version");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Version");
			try
			{
				Version version = base.Save();
				RemoveFromDictionaries();
				AddToCache(version);
				VersionInfo.Refresh(version);
				return version;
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
			private int _VersionID;
			public int VersionID
			{ get { return _VersionID; } }
			public PKCriteria(int versionID)
			{
				_VersionID = versionID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_VersionID = NextVersionID;
			_DTS = _VersionExtension.DefaultDTS;
			_UserID = _VersionExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.ReadData", GetHashCode());
			try
			{
				_VersionID = dr.GetInt32("VersionID");
				_RevisionID = dr.GetInt32("RevisionID");
				_StageID = dr.GetInt32("StageID");
				_PDF = (byte[])dr.GetValue("PDF");
				_SummaryPDF = (byte[])dr.GetValue("SummaryPDF");
				_ApprovedXML = dr.GetString("ApprovedXML");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Version.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getVersion";
						cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Version.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Version.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyRevision != null) _MyRevision.Update();
				if (_MyStage != null) _MyStage.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addVersion";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@RevisionID", RevisionID);
					cm.Parameters.AddWithValue("@StageID", StageID);
					cm.Parameters.AddWithValue("@PDF", _PDF);
					cm.Parameters.AddWithValue("@SummaryPDF", _SummaryPDF);
					cm.Parameters.AddWithValue("@ApprovedXML", _ApprovedXML);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_VersionID = new SqlParameter("@newVersionID", SqlDbType.Int);
					param_VersionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_VersionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_VersionID = (int)cm.Parameters["@newVersionID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Version.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int versionID, Revision myRevision, Stage myStage, byte[] pdf, byte[] summaryPDF, string approvedXML, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addVersion";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@RevisionID", myRevision.RevisionID);
					cm.Parameters.AddWithValue("@StageID", myStage.StageID);
					cm.Parameters.AddWithValue("@PDF", pdf);
					cm.Parameters.AddWithValue("@SummaryPDF", summaryPDF);
					cm.Parameters.AddWithValue("@ApprovedXML", approvedXML);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_VersionID = new SqlParameter("@newVersionID", SqlDbType.Int);
					param_VersionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_VersionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					versionID = (int)cm.Parameters["@newVersionID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.Add", ex);
				throw new DbCslaException("Version.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.SQLUpdate", GetHashCode());
			try
			{
				if (_MyRevision != null) _MyRevision.Update();
				if (_MyStage != null) _MyStage.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateVersion";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@VersionID", _VersionID);
						cm.Parameters.AddWithValue("@RevisionID", RevisionID);
						cm.Parameters.AddWithValue("@StageID", StageID);
						cm.Parameters.AddWithValue("@PDF", _PDF);
						cm.Parameters.AddWithValue("@SummaryPDF", _SummaryPDF);
						cm.Parameters.AddWithValue("@ApprovedXML", _ApprovedXML);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.SQLUpdate", ex);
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
					_LastChanged = Version.Add(cn, ref _VersionID, _MyRevision, _MyStage, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID);
				else
					_LastChanged = Version.Update(cn, ref _VersionID, _RevisionID, _StageID, _PDF, _SummaryPDF, _ApprovedXML, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int versionID, int revisionID, int stageID, byte[] pdf, byte[] summaryPDF, string approvedXML, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateVersion";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@VersionID", versionID);
					cm.Parameters.AddWithValue("@RevisionID", revisionID);
					cm.Parameters.AddWithValue("@StageID", stageID);
					cm.Parameters.AddWithValue("@PDF", pdf);
					cm.Parameters.AddWithValue("@SummaryPDF", summaryPDF);
					cm.Parameters.AddWithValue("@ApprovedXML", approvedXML);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.Update", ex);
				throw new DbCslaException("Version.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_VersionID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteVersion";
						cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Version.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int versionID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Version.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteVersion";
					// Input PK Fields
					cm.Parameters.AddWithValue("@VersionID", versionID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Version.Remove", ex);
				throw new DbCslaException("Version.Remove", ex);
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
		private class VersionExtension : extensionBase
		{
		}
		private VersionExtension _VersionExtension = new VersionExtension();
		#endregion
	}
}
