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
	/// Item Generated Class
	/// </summary>
	[Serializable()]
	public partial class Item : BusinessBase<Item>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Item> _CacheList = new List<Item>();
		protected static void AddToCache(Item tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Item tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Item>> _CacheByPrimaryKey = new Dictionary<string, List<Item>>();
		private static void ConvertListToDictionary()
		{
			List<Item> remove = new List<Item>();
			foreach (Item tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ItemID.ToString()))
					_CacheByPrimaryKey[tmp.ItemID.ToString()] = new List<Item>();
				_CacheByPrimaryKey[tmp.ItemID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Item tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Item GetCachedByPrimaryKey(int itemID)
		{
			ConvertListToDictionary();
			string key = itemID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ItemID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Item> lst = _CacheByPrimaryKey[key];
				while (lst.Contains(this)) lst.Remove(this);
				if (lst.Count == 0) _CacheByPrimaryKey.Remove(key);
			}
		}
		/// <summary>
		/// Reads the item again after a stored procedure moved it (an insert or paste beside it): its
		/// cached copies take its new place, and the ItemInfos theirs. Returns it as read.
		/// </summary>
		public static Item RefreshMoved(int itemID)
		{
			Item fresh = DataPortal.Fetch<Item>(new PKCriteria(itemID));
			ConvertListToDictionary();
			if (_CacheByPrimaryKey.ContainsKey(itemID.ToString()))
				foreach (Item tmp in _CacheByPrimaryKey[itemID.ToString()])
				{
					tmp._PreviousID = fresh._PreviousID;
					tmp._MyPrevious = null;
					tmp._LastChanged = fresh._LastChanged;
				}
			ItemInfo.Refresh(fresh);
			return fresh;
		}
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private static int _nextItemID = -1;
		public static int NextItemID
		{
			get { return _nextItemID--; }
		}
		private int _ItemID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ItemID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				return _ItemID;
			}
		}
		private int? _PreviousID;
		private Item _MyPrevious;
		public int? PreviousID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("PreviousID", true);
				if (_MyPrevious != null) _PreviousID = _MyPrevious.ItemID;
				return _PreviousID;
			}
		}
		public Item MyPrevious
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyPrevious", true);
				if (_MyPrevious == null && _PreviousID != null) _MyPrevious = Item.Get((int)_PreviousID);
				return _MyPrevious;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyPrevious", true);
				if ((_MyPrevious == null ? _PreviousID : (int?)_MyPrevious.ItemID) == (value == null ? null : (int?)value.ItemID)) return;
				_MyPrevious = value;
				_PreviousID = (value == null ? null : (int?)value.ItemID);
				PropertyHasChanged();
			}
		}
		private int _ContentID;
		private Content _MyContent;
		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				if (_MyContent != null) _ContentID = _MyContent.ContentID;
				return _ContentID;
			}
		}
		public Content MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _ContentID != 0) _MyContent = Content.Get(_ContentID);
				return _MyContent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyContent", true);
				if (_MyContent == value) return;
				_MyContent = value;
				_ContentID = value.ContentID;
				PropertyHasChanged();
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
		private int _ItemAnnotationCount = 0;
		public int ItemAnnotationCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemAnnotationCount", true);
				return _ItemAnnotationCount;
			}
		}
		private ItemAnnotations _ItemAnnotations = null;
		[TypeConverter(typeof(ItemAnnotationsConverter))]
		public ItemAnnotations ItemAnnotations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemAnnotations", true);
				if (_ItemAnnotationCount < 0 || (_ItemAnnotationCount > 0 && _ItemAnnotations == null)) _ItemAnnotations = ItemAnnotations.GetByItemID(_ItemID);
				if (_ItemAnnotationCount < 0) _ItemAnnotationCount = _ItemAnnotations == null ? 0 : _ItemAnnotations.Count;
				if (_ItemAnnotations == null) _ItemAnnotations = ItemAnnotations.New();
				return _ItemAnnotations;
			}
		}
		public void Reset_ItemAnnotations()
		{
			_ItemAnnotationCount = -1;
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
			return base.IsDirty || (_ItemAnnotations == null ? false : _ItemAnnotations.IsDirtyList(list)) || (_MyPrevious == null ? false : _MyPrevious.IsDirtyList(list)) || (_MyContent == null ? false : _MyContent.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_ItemAnnotations == null ? true : _ItemAnnotations.IsValidList(list)) && (_MyPrevious == null ? true : _MyPrevious.IsValidList(list)) && (_MyContent == null ? true : _MyContent.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyItemUnique;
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
					if (_ItemAnnotations != null && (hasBrokenRules = _ItemAnnotations.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyPrevious != null && (hasBrokenRules = _MyPrevious.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyContent != null && (hasBrokenRules = _MyContent.HasBrokenRules) != null) return hasBrokenRules;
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
			ValidationRules.AddRule<Item>(MyContentRequired, "MyContent");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
			_ItemExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_ItemExtension.AddInstanceValidationRules(ValidationRules);
		}
		private static bool MyContentRequired(Item target, RuleArgs e)
		{
			if (target._ContentID == 0 && target._MyContent == null)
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
			_ItemExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_ItemExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _ItemUnique = 0;
		private static int ItemUnique { get { return ++_ItemUnique; } }
		private int _MyItemUnique = ItemUnique;
		public int MyItemUnique { get { return _MyItemUnique; } }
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
		~Item() { ++_CountFinalized; }
		#endregion
		protected Item()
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
		public static Item New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Item");
			try
			{
				return DataPortal.Create<Item>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Item.New", ex);
			}
		}
		public static Item New(Item myPrevious, Content myContent, DateTime dts, string userID)
		{
			Item tmp = Item.New();
			tmp.MyPrevious = myPrevious;
			tmp.MyContent = myContent;
			tmp.DTS = dts;
			tmp.UserID = userID;
			return tmp;
		}
		public static Item MakeItem(Item myPrevious, Content myContent, DateTime dts, string userID)
		{
			Item tmp = Item.New(myPrevious, myContent, dts, userID);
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
		public static Item Get(int itemID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Item");
			try
			{
				Item tmp = GetCachedByPrimaryKey(itemID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Item>(new PKCriteria(itemID));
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
				throw new DbCslaException("Error on Item.Get", ex);
			}
		}
		public static Item Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Item(dr);
			return null;
		}
		internal Item(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int itemID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Item");
			try
			{
				DataPortal.Delete(new PKCriteria(itemID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Item.Delete", ex);
			}
		}
		public override Item Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Item");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Item");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Item");
			try
			{
				bool contentChanged = _MyContent != null && _MyContent.IsDirty;
				Item item = base.Save();
				RemoveFromDictionaries();
				AddToCache(item);
				ItemInfo.Refresh(item);
				if (contentChanged) ContentInfo.Refresh(item._MyContent);
				return item;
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
			private int _ItemID;
			public int ItemID
			{ get { return _ItemID; } }
			public PKCriteria(int itemID)
			{
				_ItemID = itemID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_ItemID = NextItemID;
			_DTS = _ItemExtension.DefaultDTS;
			_UserID = _ItemExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.ReadData", GetHashCode());
			try
			{
				_ItemID = dr.GetInt32("ItemID");
				_PreviousID = (int?)dr.GetValue("PreviousID");
				_ContentID = dr.GetInt32("ContentID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_ItemAnnotationCount = dr.GetInt32("AnnotationCount");
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Item.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getItem";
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
					// removing of item only needed for local data portal
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Item.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Item.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyPrevious != null) _MyPrevious.Update();
				if (_MyContent != null) _MyContent.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addItem";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@PreviousID", PreviousID);
					cm.Parameters.AddWithValue("@ContentID", ContentID);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_ItemID = new SqlParameter("@newItemID", SqlDbType.Int);
					param_ItemID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_ItemID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_ItemID = (int)cm.Parameters["@newItemID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_ItemAnnotations != null) _ItemAnnotations.Update(this);
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Item.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int itemID, Item myPrevious, Content myContent, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addItem";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@PreviousID", myPrevious == null ? null : (int?)myPrevious.ItemID);
					cm.Parameters.AddWithValue("@ContentID", myContent.ContentID);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_ItemID = new SqlParameter("@newItemID", SqlDbType.Int);
					param_ItemID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_ItemID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					itemID = (int)cm.Parameters["@newItemID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.Add", ex);
				throw new DbCslaException("Item.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.SQLUpdate", GetHashCode());
			try
			{
				if (_MyPrevious != null) _MyPrevious.Update();
				if (_MyContent != null) _MyContent.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateItem";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@ItemID", _ItemID);
						cm.Parameters.AddWithValue("@PreviousID", PreviousID);
						cm.Parameters.AddWithValue("@ContentID", ContentID);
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
				if (_ItemAnnotations != null) _ItemAnnotations.Update(this);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.SQLUpdate", ex);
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
					_LastChanged = Item.Add(cn, ref _ItemID, _MyPrevious, _MyContent, _DTS, _UserID);
				else
					_LastChanged = Item.Update(cn, ref _ItemID, _PreviousID, _ContentID, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
			if (_ItemAnnotations != null) _ItemAnnotations.Update(this);
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int itemID, int? previousID, int contentID, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateItem";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ItemID", itemID);
					cm.Parameters.AddWithValue("@PreviousID", previousID);
					cm.Parameters.AddWithValue("@ContentID", contentID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.Update", ex);
				throw new DbCslaException("Item.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_ItemID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteItem";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Item.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int itemID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Item.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteItem";
					// Input PK Fields
					cm.Parameters.AddWithValue("@ItemID", itemID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.Remove", ex);
				throw new DbCslaException("Item.Remove", ex);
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
		private class ItemExtension : extensionBase
		{
		}
		private ItemExtension _ItemExtension = new ItemExtension();
		#endregion
		#region MakeNewItem
		/// <summary>
		/// Makes a new item (with its content) after previousInfo, or as the first child of parentInfo
		/// when there is no previous item, and returns its ItemID.
		/// </summary>
		public static int MakeNewItem(IVEDrillDownReadOnly parentInfo, ItemInfo previousInfo, string number, string title, int type, E_FromType partType)
		{
			int newItemID = 0;
			if (previousInfo == null && parentInfo is DocVersionInfo)
			{
				// the first procedure of a procedure set hangs off the DocVersion
				using (Content cont = Content.New(number, title, type, null, null, DateTime.Now, Jaldalin.Base.Library.ObvolorSettings.UserID))
				{
					using (Item item = Item.New(null, cont, DateTime.Now, Jaldalin.Base.Library.ObvolorSettings.UserID))
					{
						using (Item saved = item.Save())
						{
							newItemID = saved.ItemID;
							using (DocVersion dv = DocVersion.Get((parentInfo as DocVersionInfo).VersionID))
							{
								dv.MyItem = saved;
								dv.Save();
							}
						}
					}
				}
				DocVersionInfo.ResetProcedures((parentInfo as DocVersionInfo).VersionID);
				return newItemID;
			}
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandTimeout = Database.DefaultTimeout;
						if (previousInfo != null)
						{
							cm.CommandText = "addItemSiblingAfter";
							cm.Parameters.AddWithValue("@ItemID", previousInfo.ItemID);
						}
						else
						{
							cm.CommandText = "addItemChild";
							cm.Parameters.AddWithValue("@ItemID", (parentInfo as ItemInfo).ItemID);
							cm.Parameters.AddWithValue("@FromType", (int)partType);
						}
						cm.Parameters.AddWithValue("@Number", number);
						cm.Parameters.AddWithValue("@Text", title);
						cm.Parameters.AddWithValue("@Type", type);
						cm.Parameters.AddWithValue("@FormatID", DBNull.Value);
						cm.Parameters.AddWithValue("@Config", DBNull.Value);
						cm.Parameters.AddWithValue("@DTS", DateTime.Now);
						cm.Parameters.AddWithValue("@UserID", Jaldalin.Base.Library.ObvolorSettings.UserID);
						// Output Calculated Columns
						SqlParameter param_ItemID = new SqlParameter("@newItemID", SqlDbType.Int);
						param_ItemID.Direction = ParameterDirection.Output;
						cm.Parameters.Add(param_ItemID);
						cm.ExecuteNonQuery();
						newItemID = (int)cm.Parameters["@newItemID"].Value;
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.MakeNewItem", ex);
				throw new DbCslaException("Item.MakeNewItem", ex);
			}
			// The parent lists the new item, as after a delete: its parts (or the set's procedures) are read again.
			IVEDrillDownReadOnly parent = previousInfo != null ? previousInfo.ActiveParent : parentInfo;
			if (previousInfo != null) previousInfo.RefreshNextItems();
			if (parent is ItemInfo) (parent as ItemInfo).MyContent.RefreshContentParts();
			else if (parent is DocVersionInfo) DocVersionInfo.ResetProcedures((parent as DocVersionInfo).VersionID);
			return newItemID;
		}
		#endregion
		/// <summary>
		/// Deletes the item with its children (and their contents) from the database, links the item
		/// after it to the one before it, and takes it out of the caches.
		/// </summary>
		public static void DeleteItemAndChildren(ItemInfo item)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Item");
			// those that keep the item or its children (the bookmarks) let them go
			item.OnBeforeDelete();
			// the neighbours and the parent that list the item, read before it goes
			ItemInfo previous = item.MyPrevious, next = item.NextItem, parent = item.ActiveParent as ItemInfo;
			DocVersionInfo set = item.ActiveParent as DocVersionInfo; // a procedure's set
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "DeleteItemAndChildren";
						cm.Parameters.AddWithValue("@ItemID", item.ItemID);
						cm.Parameters.AddWithValue("@UserID", Jaldalin.Base.Library.ObvolorSettings.UserID);
						cm.CommandTimeout = Database.DefaultTimeout;
						cm.ExecuteNonQuery();
					}
				}
				Item cached = GetCachedByPrimaryKey(item.ItemID);
				if (cached != null) cached.Dispose();
				if (previous != null) previous.RefreshNextItems();
				if (next != null) RefreshMoved(next.ItemID);
				if (parent != null) parent.MyContent.RefreshContentParts();
				// the set now starts at the next procedure: a cached copy of the set, older than that change, is dropped to be read again,
				// and its read-only copies (whose procedures list starts at its first) take the change
				if (set != null && previous == null) { DocVersion.Get(set.VersionID).Dispose(); using (DocVersion dv = DocVersion.Get(set.VersionID)) DocVersionInfo.Refresh(dv); }
				// the set's procedures list, read before the delete, is read again without the deleted procedure
				if (set != null) DocVersionInfo.ResetProcedures(set.VersionID);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Item.DeleteItemAndChildren", ex);
				throw new DbCslaException("Item.DeleteItemAndChildren", ex);
			}
			// those that show the item (the tree, the History panel) and its parent's lists are told
			item.OnDeleted(item);
		}
	}
}
