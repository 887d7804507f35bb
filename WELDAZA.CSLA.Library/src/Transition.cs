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
	/// Transition Generated Class
	/// </summary>
	[Serializable()]
	public partial class Transition : BusinessBase<Transition>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Transition> _CacheList = new List<Transition>();
		protected static void AddToCache(Transition tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Transition tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Transition>> _CacheByPrimaryKey = new Dictionary<string, List<Transition>>();
		private static void ConvertListToDictionary()
		{
			List<Transition> remove = new List<Transition>();
			foreach (Transition tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.TransitionID.ToString()))
					_CacheByPrimaryKey[tmp.TransitionID.ToString()] = new List<Transition>();
				_CacheByPrimaryKey[tmp.TransitionID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Transition tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Transition GetCachedByPrimaryKey(int transitionID)
		{
			ConvertListToDictionary();
			string key = transitionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.TransitionID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Transition> lst = _CacheByPrimaryKey[key];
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
		private static int _nextTransitionID = -1;
		public static int NextTransitionID
		{
			get { return _nextTransitionID--; }
		}
		private int _TransitionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int TransitionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TransitionID", true);
				return _TransitionID;
			}
		}
		private int _FromID;
		private Content _MyContent;
		public int FromID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FromID", true);
				if (_MyContent != null) _FromID = _MyContent.ContentID;
				return _FromID;
			}
		}
		public Content MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _FromID != 0) _MyContent = Content.Get(_FromID);
				return _MyContent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyContent", true);
				if (_MyContent == value) return;
				_MyContent = value;
				_FromID = value.ContentID;
				PropertyHasChanged();
			}
		}
		private int _ToID;
		private Item _MyItemToID;
		public int ToID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ToID", true);
				if (_MyItemToID != null) _ToID = _MyItemToID.ItemID;
				return _ToID;
			}
		}
		public Item MyItemToID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItemToID", true);
				if (_MyItemToID == null && _ToID != 0) _MyItemToID = Item.Get(_ToID);
				return _MyItemToID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItemToID", true);
				if (_MyItemToID == value) return;
				_MyItemToID = value;
				_ToID = value.ItemID;
				PropertyHasChanged();
			}
		}
		private int _RangeID;
		private Item _MyItemRangeID;
		public int RangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RangeID", true);
				if (_MyItemRangeID != null) _RangeID = _MyItemRangeID.ItemID;
				return _RangeID;
			}
		}
		public Item MyItemRangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItemRangeID", true);
				if (_MyItemRangeID == null && _RangeID != 0) _MyItemRangeID = Item.Get(_RangeID);
				return _MyItemRangeID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItemRangeID", true);
				if (_MyItemRangeID == value) return;
				_MyItemRangeID = value;
				_RangeID = value.ItemID;
				PropertyHasChanged();
			}
		}
		private int _IsRange;
		public int IsRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("IsRange", true);
				return _IsRange;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("IsRange", true);
				if (_IsRange != value)
				{
					_IsRange = value;
					PropertyHasChanged();
				}
			}
		}
		private int _TranType;
		public int TranType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TranType", true);
				return _TranType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("TranType", true);
				if (_TranType != value)
				{
					_TranType = value;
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
			return base.IsDirty || (_MyContent == null ? false : _MyContent.IsDirtyList(list)) || (_MyItemToID == null ? false : _MyItemToID.IsDirtyList(list)) || (_MyItemRangeID == null ? false : _MyItemRangeID.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyContent == null ? true : _MyContent.IsValidList(list)) && (_MyItemToID == null ? true : _MyItemToID.IsValidList(list)) && (_MyItemRangeID == null ? true : _MyItemRangeID.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyTransitionUnique;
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
					if (_MyContent != null && (hasBrokenRules = _MyContent.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyItemToID != null && (hasBrokenRules = _MyItemToID.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyItemRangeID != null && (hasBrokenRules = _MyItemRangeID.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Transition>(MyContentRequired, "MyContent");
			ValidationRules.AddRule<Transition>(MyItemToIDRequired, "MyItemToID");
			ValidationRules.AddRule<Transition>(MyItemRangeIDRequired, "MyItemRangeID");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_TransitionExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_TransitionExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyContentRequired(Transition target, RuleArgs e)
		{
			if (target._FromID == 0 && target._MyContent == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyItemToIDRequired(Transition target, RuleArgs e)
		{
			if (target._ToID == 0 && target._MyItemToID == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		private static bool MyItemRangeIDRequired(Transition target, RuleArgs e)
		{
			if (target._RangeID == 0 && target._MyItemRangeID == null)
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
			_TransitionExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_TransitionExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _TransitionUnique = 0;
		private static int TransitionUnique { get { return ++_TransitionUnique; } }
		private int _MyTransitionUnique = TransitionUnique;
		public int MyTransitionUnique { get { return _MyTransitionUnique; } }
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
		~Transition() { ++_CountFinalized; }
		#endregion
		protected Transition()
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
		public static Transition New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Transition");
			try
			{
				return DataPortal.Create<Transition>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Transition.New", ex);
			}
		}
		public static Transition New(Content myContent, Item myItemToID, Item myItemRangeID, int isRange, int tranType, string config, DateTime dts, string userID)
		{
			Transition tmp = Transition.New();
			tmp.MyContent = myContent;
			tmp.MyItemToID = myItemToID;
			tmp.MyItemRangeID = myItemRangeID;
			tmp.IsRange = isRange;
			tmp.TranType = tranType;
			tmp.Config = config;
			tmp.DTS = dts;
			tmp.UserID = userID;
			return tmp;
		}
		public static Transition MakeTransition(Content myContent, Item myItemToID, Item myItemRangeID, int isRange, int tranType, string config, DateTime dts, string userID)
		{
			Transition tmp = Transition.New(myContent, myItemToID, myItemRangeID, isRange, tranType, config, dts, userID);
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
		public static Transition Get(int transitionID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Transition");
			try
			{
				Transition tmp = GetCachedByPrimaryKey(transitionID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Transition>(new PKCriteria(transitionID));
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
				throw new DbCslaException("Error on Transition.Get", ex);
			}
		}
		public static Transition Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Transition(dr);
			return null;
		}
		internal Transition(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int transitionID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Transition");
			try
			{
				DataPortal.Delete(new PKCriteria(transitionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Transition.Delete", ex);
			}
		}
		public override Transition Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Transition");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Transition");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Transition");
			try
			{
				Transition transition = base.Save();
				RemoveFromDictionaries();
				AddToCache(transition);
				TransitionInfo.Refresh(transition);
				return transition;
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
			private int _TransitionID;
			public int TransitionID
			{ get { return _TransitionID; } }
			public PKCriteria(int transitionID)
			{
				_TransitionID = transitionID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_TransitionID = NextTransitionID;
			_DTS = _TransitionExtension.DefaultDTS;
			_UserID = _TransitionExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.ReadData", GetHashCode());
			try
			{
				_TransitionID = dr.GetInt32("TransitionID");
				_FromID = dr.GetInt32("FromID");
				_ToID = dr.GetInt32("ToID");
				_RangeID = dr.GetInt32("RangeID");
				_IsRange = dr.GetInt32("IsRange");
				_TranType = dr.GetInt32("TranType");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Transition.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getTransition";
						cm.Parameters.AddWithValue("@TransitionID", criteria.TransitionID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Transition.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Transition.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyContent != null) _MyContent.Update();
				if (_MyItemToID != null) _MyItemToID.Update();
				if (_MyItemRangeID != null) _MyItemRangeID.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addTransition";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@FromID", FromID);
					cm.Parameters.AddWithValue("@ToID", ToID);
					cm.Parameters.AddWithValue("@RangeID", RangeID);
					cm.Parameters.AddWithValue("@IsRange", _IsRange);
					cm.Parameters.AddWithValue("@TranType", _TranType);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_TransitionID = new SqlParameter("@newTransitionID", SqlDbType.Int);
					param_TransitionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_TransitionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_TransitionID = (int)cm.Parameters["@newTransitionID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Transition.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int transitionID, Content myContent, Item myItemToID, Item myItemRangeID, int isRange, int tranType, string config, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addTransition";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@FromID", myContent.ContentID);
					cm.Parameters.AddWithValue("@ToID", myItemToID.ItemID);
					cm.Parameters.AddWithValue("@RangeID", myItemRangeID.ItemID);
					cm.Parameters.AddWithValue("@IsRange", isRange);
					cm.Parameters.AddWithValue("@TranType", tranType);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_TransitionID = new SqlParameter("@newTransitionID", SqlDbType.Int);
					param_TransitionID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_TransitionID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					transitionID = (int)cm.Parameters["@newTransitionID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.Add", ex);
				throw new DbCslaException("Transition.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.SQLUpdate", GetHashCode());
			try
			{
				if (_MyContent != null) _MyContent.Update();
				if (_MyItemToID != null) _MyItemToID.Update();
				if (_MyItemRangeID != null) _MyItemRangeID.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateTransition";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@TransitionID", _TransitionID);
						cm.Parameters.AddWithValue("@FromID", FromID);
						cm.Parameters.AddWithValue("@ToID", ToID);
						cm.Parameters.AddWithValue("@RangeID", RangeID);
						cm.Parameters.AddWithValue("@IsRange", _IsRange);
						cm.Parameters.AddWithValue("@TranType", _TranType);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.SQLUpdate", ex);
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
					_LastChanged = Transition.Add(cn, ref _TransitionID, _MyContent, _MyItemToID, _MyItemRangeID, _IsRange, _TranType, _Config, _DTS, _UserID);
				else
					_LastChanged = Transition.Update(cn, ref _TransitionID, _FromID, _ToID, _RangeID, _IsRange, _TranType, _Config, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int transitionID, int fromID, int toID, int rangeID, int isRange, int tranType, string config, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateTransition";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@TransitionID", transitionID);
					cm.Parameters.AddWithValue("@FromID", fromID);
					cm.Parameters.AddWithValue("@ToID", toID);
					cm.Parameters.AddWithValue("@RangeID", rangeID);
					cm.Parameters.AddWithValue("@IsRange", isRange);
					cm.Parameters.AddWithValue("@TranType", tranType);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.Update", ex);
				throw new DbCslaException("Transition.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_TransitionID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteTransition";
						cm.Parameters.AddWithValue("@TransitionID", criteria.TransitionID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Transition.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int transitionID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Transition.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteTransition";
					// Input PK Fields
					cm.Parameters.AddWithValue("@TransitionID", transitionID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Transition.Remove", ex);
				throw new DbCslaException("Transition.Remove", ex);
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
		private class TransitionExtension : extensionBase
		{
		}
		private TransitionExtension _TransitionExtension = new TransitionExtension();
		#endregion
	}
	public class TransitionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Transition)
			{
				// Return the ToString value
				return ((Transition)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
