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
	/// Format Generated Class
	/// </summary>
	[Serializable()]
	public partial class Format : BusinessBase<Format>, IDisposable, IVEHasBrokenRules, IFormatOrFormatInfo
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Format> _CacheList = new List<Format>();
		protected static void AddToCache(Format tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Format tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Format>> _CacheByPrimaryKey = new Dictionary<string, List<Format>>();
		private static void ConvertListToDictionary()
		{
			List<Format> remove = new List<Format>();
			foreach (Format tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.FormatID.ToString()))
					_CacheByPrimaryKey[tmp.FormatID.ToString()] = new List<Format>();
				_CacheByPrimaryKey[tmp.FormatID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Format tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Format GetCachedByPrimaryKey(int formatID)
		{
			ConvertListToDictionary();
			string key = formatID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.FormatID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Format> lst = _CacheByPrimaryKey[key];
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
		private static int _nextFormatID = -1;
		public static int NextFormatID
		{
			get { return _nextFormatID--; }
		}
		private int _FormatID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatID", true);
				return _FormatID;
			}
		}
		private int _ParentID;
		private Format _MyParent;
		public int ParentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ParentID", true);
				if (_MyParent != null) _ParentID = _MyParent.FormatID;
				return _ParentID;
			}
		}
		public Format MyParent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyParent", true);
				if (_MyParent == null && _ParentID != 0) _MyParent = Format.Get(_ParentID);
				return _MyParent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyParent", true);
				if (_MyParent == value) return;
				_MyParent = value;
				_ParentID = value.FormatID;
				PropertyHasChanged();
			}
		}
		private string _Name = string.Empty;
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Name", true);
				return _Name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Name", true);
				if (value == null) value = string.Empty;
				if (_Name != value)
				{
					_Name = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Description = string.Empty;
		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Description", true);
				return _Description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Description", true);
				if (value == null) value = string.Empty;
				if (_Description != value)
				{
					_Description = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Data = string.Empty;
		public string Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Data", true);
				return _Data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Data", true);
				if (value == null) value = string.Empty;
				if (_Data != value)
				{
					_Data = value;
					PropertyHasChanged();
				}
			}
		}
		private string _GenMac = string.Empty;
		public string GenMac
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("GenMac", true);
				return _GenMac;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("GenMac", true);
				if (value == null) value = string.Empty;
				if (_GenMac != value)
				{
					_GenMac = value;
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
			return base.IsDirty || (_MyParent == null ? false : _MyParent.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyParent == null ? true : _MyParent.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyFormatUnique;
		}
		public override string ToString()
		{
			return _Name;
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
					if (_MyParent != null && (hasBrokenRules = _MyParent.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Format>(MyParentRequired, "MyParent");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_FormatExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_FormatExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyParentRequired(Format target, RuleArgs e)
		{
			if (target._ParentID == 0 && target._MyParent == null)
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
			_FormatExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_FormatExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _FormatUnique = 0;
		private static int FormatUnique { get { return ++_FormatUnique; } }
		private int _MyFormatUnique = FormatUnique;
		public int MyFormatUnique { get { return _MyFormatUnique; } }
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
		~Format() { ++_CountFinalized; }
		#endregion
		protected Format()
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
		public static Format New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Format");
			try
			{
				return DataPortal.Create<Format>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Format.New", ex);
			}
		}
		public static Format Get(int formatID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Format");
			try
			{
				Format tmp = GetCachedByPrimaryKey(formatID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Format>(new PKCriteria(formatID));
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
				throw new DbCslaException("Error on Format.Get", ex);
			}
		}
		public static Format Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Format(dr);
			return null;
		}
		internal Format(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int formatID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Format");
			try
			{
				DataPortal.Delete(new PKCriteria(formatID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Format.Delete", ex);
			}
		}
		public override Format Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Format");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Format");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Format");
			try
			{
				Format format = base.Save();
				RemoveFromDictionaries();
				AddToCache(format);
				FormatInfo.Refresh(format);
				return format;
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
			private int _FormatID;
			public int FormatID
			{ get { return _FormatID; } }
			public PKCriteria(int formatID)
			{
				_FormatID = formatID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_FormatID = NextFormatID;
			_DTS = _FormatExtension.DefaultDTS;
			_UserID = _FormatExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.ReadData", GetHashCode());
			try
			{
				_FormatID = dr.GetInt32("FormatID");
				_ParentID = dr.GetInt32("ParentID");
				_Name = dr.GetString("Name");
				_Description = dr.GetString("Description");
				_Data = dr.GetString("Data");
				_GenMac = dr.GetString("GenMac");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Format.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFormat";
						cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Format.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Format.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyParent != null) _MyParent.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addFormat";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ParentID", ParentID);
					cm.Parameters.AddWithValue("@Name", _Name);
					cm.Parameters.AddWithValue("@Description", _Description);
					cm.Parameters.AddWithValue("@Data", _Data);
					cm.Parameters.AddWithValue("@GenMac", _GenMac);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_FormatID = new SqlParameter("@newFormatID", SqlDbType.Int);
					param_FormatID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_FormatID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_FormatID = (int)cm.Parameters["@newFormatID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Format.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int formatID, Format myParent, string name, string description, string data, string genMac, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addFormat";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ParentID", myParent.FormatID);
					cm.Parameters.AddWithValue("@Name", name);
					cm.Parameters.AddWithValue("@Description", description);
					cm.Parameters.AddWithValue("@Data", data);
					cm.Parameters.AddWithValue("@GenMac", genMac);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_FormatID = new SqlParameter("@newFormatID", SqlDbType.Int);
					param_FormatID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_FormatID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					formatID = (int)cm.Parameters["@newFormatID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.Add", ex);
				throw new DbCslaException("Format.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.SQLUpdate", GetHashCode());
			try
			{
				if (_MyParent != null) _MyParent.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateFormat";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@FormatID", _FormatID);
						cm.Parameters.AddWithValue("@ParentID", ParentID);
						cm.Parameters.AddWithValue("@Name", _Name);
						cm.Parameters.AddWithValue("@Description", _Description);
						cm.Parameters.AddWithValue("@Data", _Data);
						cm.Parameters.AddWithValue("@GenMac", _GenMac);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.SQLUpdate", ex);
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
					_LastChanged = Format.Add(cn, ref _FormatID, _MyParent, _Name, _Description, _Data, _GenMac, _DTS, _UserID);
				else
					_LastChanged = Format.Update(cn, ref _FormatID, _ParentID, _Name, _Description, _Data, _GenMac, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int formatID, int parentID, string name, string description, string data, string genMac, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateFormat";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@FormatID", formatID);
					cm.Parameters.AddWithValue("@ParentID", parentID);
					cm.Parameters.AddWithValue("@Name", name);
					cm.Parameters.AddWithValue("@Description", description);
					cm.Parameters.AddWithValue("@Data", data);
					cm.Parameters.AddWithValue("@GenMac", genMac);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.Update", ex);
				throw new DbCslaException("Format.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_FormatID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteFormat";
						cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Format.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int formatID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Format.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteFormat";
					// Input PK Fields
					cm.Parameters.AddWithValue("@FormatID", formatID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.Remove", ex);
				throw new DbCslaException("Format.Remove", ex);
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
		private class FormatExtension : extensionBase
		{
		}
		private FormatExtension _FormatExtension = new FormatExtension();
		#endregion
		public string FullName
		{
			get
			{
				// the names from the base format down to this one
				if (_ParentID == _FormatID || MyParent == null) return _Name;
				return MyParent.FullName + "/" + _Name;
			}
		}
		public IFormatOrFormatInfo MyIParent
		{
			get { return (_ParentID == _FormatID) ? null : MyParent; }
		}
		[NonSerialized]
		private PlantFormat _PlantFormat;
		public PlantFormat PlantFormat
		{
			get
			{
				if (_PlantFormat == null) _PlantFormat = new PlantFormat(this);
				return _PlantFormat;
			}
		}
		public static event FormatEvent FormatLoaded;
		private static void OnFormatLoaded(object sender, FormatEventArgs args)
		{
			if (FormatLoaded != null) FormatLoaded(sender, args);
		}
		/// <summary>
		/// Loads the plant formats (fmtPath\\name.xml) with their macros (genmacPath\\name.svg) into
		/// the database: a format of the same name is updated, any other is added under the base format.
		/// </summary>
		public static void UpdateFormats(string fmtPath, string genmacPath)
		{
			System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(fmtPath);
			if (!di.Exists)
			{
				OnFormatLoaded(null, new FormatEventArgs("Error: " + fmtPath + " not found"));
				return;
			}
			System.IO.FileInfo[] files = di.GetFiles("*.xml");
			OnFormatLoaded(null, new FormatEventArgs(files.Length.ToString() + " Formats to Load"));
			FormatInfoList formats = FormatInfoList.Get();
			FormatInfo baseFormat = null;
			foreach (FormatInfo fi in formats)
				if (fi.ParentID == fi.FormatID) baseFormat = fi;
			foreach (System.IO.FileInfo fi in files)
			{
				string name = System.IO.Path.GetFileNameWithoutExtension(fi.Name);
				try
				{
					OnFormatLoaded(null, new FormatEventArgs(name));
					string data = System.IO.File.ReadAllText(fi.FullName);
					string genmac = null;
					if (genmacPath != null && System.IO.File.Exists(System.IO.Path.Combine(genmacPath, name + ".svg")))
						genmac = System.IO.File.ReadAllText(System.IO.Path.Combine(genmacPath, name + ".svg"));
					FormatInfo existing = null;
					foreach (FormatInfo f in formats)
						if (f.Name == name) existing = f;
					using (Format fmt = existing != null ? existing.Get() : Format.New())
					{
						if (existing == null)
						{
							fmt.Name = name;
							if (baseFormat != null) fmt.MyParent = baseFormat.Get();
						}
						fmt.Data = data;
						if (genmac != null) fmt.GenMac = genmac;
						fmt.DTS = DateTime.Now;
						fmt.UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
						using (Format saved = fmt.Save())
						{
							if (existing == null && baseFormat == null) baseFormat = FormatInfo.Get(saved.FormatID);
						}
					}
				}
				catch (Exception ex)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Format.UpdateFormats " + name, ex);
					OnFormatLoaded(null, new FormatEventArgs("Error Loading " + name + ": " + ex.Message));
				}
			}
			FormatInfoList.Reset();
		}
	}
	public class FormatConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Format)
			{
				// Return the ToString value
				return ((Format)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
