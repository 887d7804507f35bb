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
	/// Annotation Generated Class
	/// </summary>
	[Serializable()]
	public partial class Annotation : BusinessBase<Annotation>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Annotation> _CacheList = new List<Annotation>();
		protected static void AddToCache(Annotation tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Annotation tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Annotation>> _CacheByPrimaryKey = new Dictionary<string, List<Annotation>>();
		private static void ConvertListToDictionary()
		{
			List<Annotation> remove = new List<Annotation>();
			foreach (Annotation tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.AnnotationID.ToString()))
					_CacheByPrimaryKey[tmp.AnnotationID.ToString()] = new List<Annotation>();
				_CacheByPrimaryKey[tmp.AnnotationID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Annotation tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Annotation GetCachedByPrimaryKey(int annotationID)
		{
			ConvertListToDictionary();
			string key = annotationID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.AnnotationID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Annotation> lst = _CacheByPrimaryKey[key];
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
		private static int _nextAnnotationID = -1;
		public static int NextAnnotationID
		{
			get { return _nextAnnotationID--; }
		}
		private int _AnnotationID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int AnnotationID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("AnnotationID", true);
				return _AnnotationID;
			}
		}
		private int _ItemID;
		private Item _MyItem;
		public int ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				if (_MyItem != null) _ItemID = _MyItem.ItemID;
				return _ItemID;
			}
		}
		public Item MyItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItem", true);
				if (_MyItem == null && _ItemID != 0) _MyItem = Item.Get(_ItemID);
				return _MyItem;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItem", true);
				if (_MyItem == value) return;
				_MyItem = value;
				_ItemID = value.ItemID;
				PropertyHasChanged();
			}
		}
		private int _TypeID;
		private AnnotationType _MyAnnotationType;
		public int TypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TypeID", true);
				if (_MyAnnotationType != null) _TypeID = _MyAnnotationType.TypeID;
				return _TypeID;
			}
		}
		public AnnotationType MyAnnotationType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyAnnotationType", true);
				if (_MyAnnotationType == null && _TypeID != 0) _MyAnnotationType = AnnotationType.Get(_TypeID);
				return _MyAnnotationType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyAnnotationType", true);
				if (_MyAnnotationType == value) return;
				_MyAnnotationType = value;
				_TypeID = value.TypeID;
				PropertyHasChanged();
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
			return base.IsDirty || (_MyItem == null ? false : _MyItem.IsDirtyList(list)) || (_MyAnnotationType == null ? false : _MyAnnotationType.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyItem == null ? true : _MyItem.IsValidList(list)) && (_MyAnnotationType == null ? true : _MyAnnotationType.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyAnnotationUnique;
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
					if (_MyItem != null && (hasBrokenRules = _MyItem.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyAnnotationType != null && (hasBrokenRules = _MyAnnotationType.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Annotation>(MyItemRequired, "MyItem");
			ValidationRules.AddRule<Annotation>(MyAnnotationTypeRequired, "MyAnnotationType");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_AnnotationExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_AnnotationExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyItemRequired(Annotation target, RuleArgs e)
		{
			if (target._ItemID == 0 && target._MyItem == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyAnnotationTypeRequired(Annotation target, RuleArgs e)
		{
			if (target._TypeID == 0 && target._MyAnnotationType == null)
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
			_AnnotationExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_AnnotationExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _AnnotationUnique = 0;
		private static int AnnotationUnique { get { return ++_AnnotationUnique; } }
		private int _MyAnnotationUnique = AnnotationUnique;
		public int MyAnnotationUnique { get { return _MyAnnotationUnique; } }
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
		~Annotation() { ++_CountFinalized; }
		#endregion
		protected Annotation()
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
		public static Annotation New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Annotation");
			try
			{
				return DataPortal.Create<Annotation>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Annotation.New", ex);
			}
		}
		public static Annotation New(Item myItem, AnnotationType myAnnotationType, string rtfText, string searchText, string config)
		{
			Annotation tmp = Annotation.New();
			tmp.MyItem = myItem;
			tmp.MyAnnotationType = myAnnotationType;
			tmp.RtfText = rtfText;
			tmp.SearchText = searchText;
			tmp.Config = config;
			return tmp;
		}
		public static Annotation MakeAnnotation(Item myItem, AnnotationType myAnnotationType, string rtfText, string searchText, string config)
		{
			Annotation tmp = Annotation.New(myItem, myAnnotationType, rtfText, searchText, config);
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
		public static Annotation Get(int annotationID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Annotation");
			try
			{
				Annotation tmp = GetCachedByPrimaryKey(annotationID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Annotation>(new PKCriteria(annotationID));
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
				throw new DbCslaException("Error on Annotation.Get", ex);
			}
		}
		public static Annotation Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Annotation(dr);
			return null;
		}
		internal Annotation(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int annotationID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Annotation");
			try
			{
				DataPortal.Delete(new PKCriteria(annotationID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Annotation.Delete", ex);
			}
		}
		public override Annotation Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Annotation");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Annotation");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Annotation");
			try
			{
				Annotation annotation = base.Save();
				RemoveFromDictionaries();
				AddToCache(annotation);
				AnnotationInfo.Refresh(annotation);
				return annotation;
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
			private int _AnnotationID;
			public int AnnotationID
			{ get { return _AnnotationID; } }
			public PKCriteria(int annotationID)
			{
				_AnnotationID = annotationID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_AnnotationID = NextAnnotationID;
			_DTS = _AnnotationExtension.DefaultDTS;
			_UserID = _AnnotationExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.ReadData", GetHashCode());
			try
			{
				_AnnotationID = dr.GetInt32("AnnotationID");
				_ItemID = dr.GetInt32("ItemID");
				_TypeID = dr.GetInt32("TypeID");
				_RtfText = dr.GetString("RtfText");
				_SearchText = dr.GetString("SearchText");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Annotation.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotation";
						cm.Parameters.AddWithValue("@AnnotationID", criteria.AnnotationID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Annotation.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Annotation.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyItem != null) _MyItem.Update();
				if (_MyAnnotationType != null) _MyAnnotationType.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAnnotation";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ItemID", ItemID);
					cm.Parameters.AddWithValue("@TypeID", TypeID);
					cm.Parameters.AddWithValue("@RtfText", _RtfText);
					cm.Parameters.AddWithValue("@SearchText", _SearchText);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_AnnotationID = new SqlParameter("@newAnnotationID", SqlDbType.Int);
					param_AnnotationID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AnnotationID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_AnnotationID = (int)cm.Parameters["@newAnnotationID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Annotation.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int annotationID, Item myItem, AnnotationType myAnnotationType, string rtfText, string searchText, string config, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addAnnotation";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ItemID", myItem.ItemID);
					cm.Parameters.AddWithValue("@TypeID", myAnnotationType.TypeID);
					cm.Parameters.AddWithValue("@RtfText", rtfText);
					cm.Parameters.AddWithValue("@SearchText", searchText);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_AnnotationID = new SqlParameter("@newAnnotationID", SqlDbType.Int);
					param_AnnotationID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_AnnotationID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					annotationID = (int)cm.Parameters["@newAnnotationID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.Add", ex);
				throw new DbCslaException("Annotation.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.SQLUpdate", GetHashCode());
			try
			{
				if (_MyItem != null) _MyItem.Update();
				if (_MyAnnotationType != null) _MyAnnotationType.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateAnnotation";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@AnnotationID", _AnnotationID);
						cm.Parameters.AddWithValue("@ItemID", ItemID);
						cm.Parameters.AddWithValue("@TypeID", TypeID);
						cm.Parameters.AddWithValue("@RtfText", _RtfText);
						cm.Parameters.AddWithValue("@SearchText", _SearchText);
						cm.Parameters.AddWithValue("@Config", _Config);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.SQLUpdate", ex);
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
					_LastChanged = Annotation.Add(cn, ref _AnnotationID, _MyItem, _MyAnnotationType, _RtfText, _SearchText, _Config, _DTS, _UserID);
				else
					_LastChanged = Annotation.Update(cn, ref _AnnotationID, _ItemID, _TypeID, _RtfText, _SearchText, _Config, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int annotationID, int itemID, int typeID, string rtfText, string searchText, string config, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateAnnotation";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@AnnotationID", annotationID);
					cm.Parameters.AddWithValue("@ItemID", itemID);
					cm.Parameters.AddWithValue("@TypeID", typeID);
					cm.Parameters.AddWithValue("@RtfText", rtfText);
					cm.Parameters.AddWithValue("@SearchText", searchText);
					cm.Parameters.AddWithValue("@Config", config);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.Update", ex);
				throw new DbCslaException("Annotation.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_AnnotationID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteAnnotation";
						cm.Parameters.AddWithValue("@AnnotationID", criteria.AnnotationID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Annotation.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int annotationID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Annotation.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteAnnotation";
					// Input PK Fields
					cm.Parameters.AddWithValue("@AnnotationID", annotationID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Annotation.Remove", ex);
				throw new DbCslaException("Annotation.Remove", ex);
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
		private class AnnotationExtension : extensionBase
		{
		}
		private AnnotationExtension _AnnotationExtension = new AnnotationExtension();
		#endregion
		public static void DeleteAnnotation(AnnotationInfo obj)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Annotation");
			try
			{
				DataPortal.Delete(new PKCriteria(obj.AnnotationID));
				if (obj.MyItem != null) obj.MyItem.RefreshItemAnnotations();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Annotation.DeleteAnnotation", ex);
			}
		}
	}
	public class AnnotationConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Annotation)
			{
				// Return the ToString value
				return ((Annotation)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
