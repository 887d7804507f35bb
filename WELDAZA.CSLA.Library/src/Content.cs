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
	/// Content Generated Class
	/// </summary>
	[Serializable()]
	public partial class Content : BusinessBase<Content>, IDisposable, IVEHasBrokenRules
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Cache Helpers
		private static List<Content> _CacheList = new List<Content>();
		protected static void AddToCache(Content tmp)
		{
			if (!_CacheList.Contains(tmp)) _CacheList.Add(tmp);
		}
		protected static void RemoveFromCache(Content tmp)
		{
			while (_CacheList.Contains(tmp)) _CacheList.Remove(tmp);
		}
		private static Dictionary<string, List<Content>> _CacheByPrimaryKey = new Dictionary<string, List<Content>>();
		private static void ConvertListToDictionary()
		{
			List<Content> remove = new List<Content>();
			foreach (Content tmp in _CacheList)
			{
				if (!_CacheByPrimaryKey.ContainsKey(tmp.ContentID.ToString()))
					_CacheByPrimaryKey[tmp.ContentID.ToString()] = new List<Content>();
				_CacheByPrimaryKey[tmp.ContentID.ToString()].Add(tmp);
				remove.Add(tmp);
			}
			foreach (Content tmp in remove)
				RemoveFromCache(tmp);
		}
		protected static Content GetCachedByPrimaryKey(int contentID)
		{
			ConvertListToDictionary();
			string key = contentID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key)) return _CacheByPrimaryKey[key][0];
			return null;
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			string key = this.ContentID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
			{
				List<Content> lst = _CacheByPrimaryKey[key];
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
		private static int _nextContentID = -1;
		public static int NextContentID
		{
			get { return _nextContentID--; }
		}
		private int _ContentID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int ContentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentID", true);
				return _ContentID;
			}
		}
		private string _Number = string.Empty;
		public string Number
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Number", true);
				return _Number;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Number", true);
				if (value == null) value = string.Empty;
				if (_Number != value)
				{
					_Number = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Text = string.Empty;
		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Text", true);
				return _Text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Text", true);
				if (value == null) value = string.Empty;
				if (_Text != value)
				{
					_Text = value;
					PropertyHasChanged();
				}
			}
		}
		private int? _Type;
		public int? Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Type", true);
				return _Type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Type", true);
				if (_Type != value)
				{
					_Type = value;
					PropertyHasChanged();
				}
			}
		}
		private int? _FormatID;
		private Format _MyFormat;
		public int? FormatID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FormatID", true);
				if (_MyFormat != null) _FormatID = _MyFormat.FormatID;
				return _FormatID;
			}
		}
		public Format MyFormat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFormat", true);
				if (_MyFormat == null && _FormatID != null) _MyFormat = Format.Get((int)_FormatID);
				return _MyFormat;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyFormat", true);
				if ((_MyFormat == null ? _FormatID : (int?)_MyFormat.FormatID) == (value == null ? null : (int?)value.FormatID)) return;
				_MyFormat = value;
				_FormatID = (value == null ? null : (int?)value.FormatID);
				PropertyHasChanged();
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
		private int _ContentItemCount = 0;
		public int ContentItemCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentItemCount", true);
				return _ContentItemCount;
			}
		}
		private ContentItems _ContentItems = null;
		[TypeConverter(typeof(ContentItemsConverter))]
		public ContentItems ContentItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentItems", true);
				if (_ContentItemCount < 0 || (_ContentItemCount > 0 && _ContentItems == null)) _ContentItems = ContentItems.GetByContentID(_ContentID);
				if (_ContentItemCount < 0) _ContentItemCount = _ContentItems == null ? 0 : _ContentItems.Count;
				if (_ContentItems == null) _ContentItems = ContentItems.New();
				return _ContentItems;
			}
		}
		public void Reset_ContentItems()
		{
			_ContentItemCount = -1;
		}
		private int _ContentPartCount = 0;
		public int ContentPartCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentPartCount", true);
				return _ContentPartCount;
			}
		}
		private ContentParts _ContentParts = null;
		[TypeConverter(typeof(ContentPartsConverter))]
		public ContentParts ContentParts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentParts", true);
				if (_ContentPartCount < 0 || (_ContentPartCount > 0 && _ContentParts == null)) _ContentParts = ContentParts.GetByContentID(_ContentID);
				if (_ContentPartCount < 0) _ContentPartCount = _ContentParts == null ? 0 : _ContentParts.Count;
				if (_ContentParts == null) _ContentParts = ContentParts.New();
				return _ContentParts;
			}
		}
		public void Reset_ContentParts()
		{
			_ContentPartCount = -1;
		}
		private int _ContentRoUsageCount = 0;
		public int ContentRoUsageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentRoUsageCount", true);
				return _ContentRoUsageCount;
			}
		}
		private ContentRoUsages _ContentRoUsages = null;
		[TypeConverter(typeof(ContentRoUsagesConverter))]
		public ContentRoUsages ContentRoUsages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentRoUsages", true);
				if (_ContentRoUsageCount < 0 || (_ContentRoUsageCount > 0 && _ContentRoUsages == null)) _ContentRoUsages = ContentRoUsages.GetByContentID(_ContentID);
				if (_ContentRoUsageCount < 0) _ContentRoUsageCount = _ContentRoUsages == null ? 0 : _ContentRoUsages.Count;
				if (_ContentRoUsages == null) _ContentRoUsages = ContentRoUsages.New();
				return _ContentRoUsages;
			}
		}
		public void Reset_ContentRoUsages()
		{
			_ContentRoUsageCount = -1;
		}
		private int _ContentTransitionCount = 0;
		public int ContentTransitionCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentTransitionCount", true);
				return _ContentTransitionCount;
			}
		}
		private ContentTransitions _ContentTransitions = null;
		[TypeConverter(typeof(ContentTransitionsConverter))]
		public ContentTransitions ContentTransitions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ContentTransitions", true);
				if (_ContentTransitionCount < 0 || (_ContentTransitionCount > 0 && _ContentTransitions == null)) _ContentTransitions = ContentTransitions.GetByContentID(_ContentID);
				if (_ContentTransitionCount < 0) _ContentTransitionCount = _ContentTransitions == null ? 0 : _ContentTransitions.Count;
				if (_ContentTransitions == null) _ContentTransitions = ContentTransitions.New();
				return _ContentTransitions;
			}
		}
		public void Reset_ContentTransitions()
		{
			_ContentTransitionCount = -1;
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
			return base.IsDirty || (_ContentItems == null ? false : _ContentItems.IsDirtyList(list)) || (_ContentParts == null ? false : _ContentParts.IsDirtyList(list)) || (_ContentRoUsages == null ? false : _ContentRoUsages.IsDirtyList(list)) || (_ContentTransitions == null ? false : _ContentTransitions.IsDirtyList(list)) || (_MyFormat == null ? false : _MyFormat.IsDirtyList(list));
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
			return ((IsNew && !IsDirty) || base.IsValid) && (_ContentItems == null ? true : _ContentItems.IsValidList(list)) && (_ContentParts == null ? true : _ContentParts.IsValidList(list)) && (_ContentRoUsages == null ? true : _ContentRoUsages.IsValidList(list)) && (_ContentTransitions == null ? true : _ContentTransitions.IsValidList(list)) && (_MyFormat == null ? true : _MyFormat.IsValidList(list));
		}
		protected override object GetIdValue()
		{
			return MyContentUnique;
		}
		public override string ToString()
		{
			return string.Format("{0} - {1}", _Number, _Text);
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
					if (_ContentItems != null && (hasBrokenRules = _ContentItems.HasBrokenRules) != null) return hasBrokenRules;
					if (_ContentParts != null && (hasBrokenRules = _ContentParts.HasBrokenRules) != null) return hasBrokenRules;
					if (_ContentRoUsages != null && (hasBrokenRules = _ContentRoUsages.HasBrokenRules) != null) return hasBrokenRules;
					if (_ContentTransitions != null && (hasBrokenRules = _ContentTransitions.HasBrokenRules) != null) return hasBrokenRules;
					if (_MyFormat != null && (hasBrokenRules = _MyFormat.HasBrokenRules) != null) return hasBrokenRules;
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
			_ContentExtension.AddValidationRules(ValidationRules);
		}
		protected override void AddInstanceBusinessRules()
		{
			_ContentExtension.AddInstanceValidationRules(ValidationRules);
		}
		#endregion
		#region Authorization Rules
		protected override void AddAuthorizationRules()
		{
			_ContentExtension.AddAuthorizationRules(AuthorizationRules);
		}
		protected override void AddInstanceAuthorizationRules()
		{
			_ContentExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		public static bool CanAddObject() { return true; }
		public static bool CanGetObject() { return true; }
		public static bool CanDeleteObject() { return true; }
		public static bool CanEditObject() { return true; }
		#endregion
		#region Factory Methods
		private static int _ContentUnique = 0;
		private static int ContentUnique { get { return ++_ContentUnique; } }
		private int _MyContentUnique = ContentUnique;
		public int MyContentUnique { get { return _MyContentUnique; } }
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
		~Content() { ++_CountFinalized; }
		#endregion
		protected Content()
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
		public static Content New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Content");
			try
			{
				return DataPortal.Create<Content>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Content.New", ex);
			}
		}
		public static Content New(string number, string text, int? type, Format myFormat, string config, DateTime dts, string userID)
		{
			Content tmp = Content.New();
			tmp.Number = number;
			tmp.Text = text;
			tmp.Type = type;
			tmp.MyFormat = myFormat;
			tmp.Config = config;
			tmp.DTS = dts;
			tmp.UserID = userID;
			return tmp;
		}
		public static Content MakeContent(string number, string text, int? type, Format myFormat, string config, DateTime dts, string userID)
		{
			Content tmp = Content.New(number, text, type, myFormat, config, dts, userID);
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
		public static Content Get(int contentID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Content");
			try
			{
				Content tmp = GetCachedByPrimaryKey(contentID);
				if (tmp == null)
				{
					tmp = DataPortal.Fetch<Content>(new PKCriteria(contentID));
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
				throw new DbCslaException("Error on Content.Get", ex);
			}
		}
		public static Content Get(SafeDataReader dr)
		{
			if (dr.Read()) return new Content(dr);
			return null;
		}
		internal Content(SafeDataReader dr)
		{
			ReadData(dr);
		}
		public static void Delete(int contentID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Content");
			try
			{
				DataPortal.Delete(new PKCriteria(contentID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on Content.Delete", ex);
			}
		}
		public override Content Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Content");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Content");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Content");
			try
			{
				Content content = base.Save();
				RemoveFromDictionaries();
				AddToCache(content);
				ContentInfo.Refresh(content);
				return content;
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
			private int _ContentID;
			public int ContentID
			{ get { return _ContentID; } }
			public PKCriteria(int contentID)
			{
				_ContentID = contentID;
			}
		}
		[RunLocal()]
		private void DataPortal_Create()
		{
			_ContentID = NextContentID;
			_DTS = _ContentExtension.DefaultDTS;
			_UserID = _ContentExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.ReadData", GetHashCode());
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_Number = dr.GetString("Number");
				_Text = dr.GetString("Text");
				_Type = (int?)dr.GetValue("Type");
				_FormatID = (int?)dr.GetValue("FormatID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_ContentItemCount = dr.GetInt32("ItemCount");
				_ContentPartCount = dr.GetInt32("PartCount");
				_ContentRoUsageCount = dr.GetInt32("RoUsageCount");
				_ContentTransitionCount = dr.GetInt32("TransitionCount");
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.ReadData", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Content.ReadData", ex);
			}
		}
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getContent";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Content.DataPortal_Fetch", ex);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.DataPortal_Insert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Content.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.DataPortal_Insert", GetHashCode());
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			if (!this.IsDirty) return;
			try
			{
				if (_MyFormat != null) _MyFormat.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addContent";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@Number", _Number);
					cm.Parameters.AddWithValue("@Text", _Text);
					cm.Parameters.AddWithValue("@Type", _Type);
					cm.Parameters.AddWithValue("@FormatID", FormatID);
					cm.Parameters.AddWithValue("@Config", _Config);
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// Output Calculated Columns
					SqlParameter param_ContentID = new SqlParameter("@newContentID", SqlDbType.Int);
					param_ContentID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_ContentID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					_ContentID = (int)cm.Parameters["@newContentID"].Value;
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				MarkOld();
				// update child objects
				if (_ContentItems != null) _ContentItems.Update(this);
				if (_ContentParts != null) _ContentParts.Update(this);
				if (_ContentRoUsages != null) _ContentRoUsages.Update(this);
				if (_ContentTransitions != null) _ContentTransitions.Update(this);
			if (_MyImage != null) _MyImage.Update(this);
				if (_MyImage != null) _MyImage.Update(this);
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.SQLInsert", GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.SQLInsert", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Content.SQLInsert", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, ref int contentID, string number, string text, int? type, Format myFormat, string config, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "addContent";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@Number", number);
					cm.Parameters.AddWithValue("@Text", text);
					cm.Parameters.AddWithValue("@Type", type);
					cm.Parameters.AddWithValue("@FormatID", myFormat == null ? null : (int?)myFormat.FormatID);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					// Output Calculated Columns
					SqlParameter param_ContentID = new SqlParameter("@newContentID", SqlDbType.Int);
					param_ContentID.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_ContentID);
					SqlParameter param_LastChanged = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
					param_LastChanged.Direction = ParameterDirection.Output;
					cm.Parameters.Add(param_LastChanged);
					cm.ExecuteNonQuery();
					// Save all values being returned from the Procedure
					contentID = (int)cm.Parameters["@newContentID"].Value;
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.Add", ex);
				throw new DbCslaException("Content.Add", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.DataPortal_Update", GetHashCode());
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				if (!ex.Message.EndsWith("has been edited by another user.")) throw ex;
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!IsDirty) return; // If not dirty - nothing to do
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.SQLUpdate", GetHashCode());
			try
			{
				if (_MyFormat != null) _MyFormat.Update();
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateContent";
						// All Fields including Calculated Fields
						cm.Parameters.AddWithValue("@ContentID", _ContentID);
						cm.Parameters.AddWithValue("@Number", _Number);
						cm.Parameters.AddWithValue("@Text", _Text);
						cm.Parameters.AddWithValue("@Type", _Type);
						cm.Parameters.AddWithValue("@FormatID", FormatID);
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
				if (_ContentItems != null) _ContentItems.Update(this);
				if (_ContentParts != null) _ContentParts.Update(this);
				if (_ContentRoUsages != null) _ContentRoUsages.Update(this);
				if (_ContentTransitions != null) _ContentTransitions.Update(this);
			if (_MyImage != null) _MyImage.Update(this);
				if (_MyImage != null) _MyImage.Update(this);
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.SQLUpdate", ex);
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
					_LastChanged = Content.Add(cn, ref _ContentID, _Number, _Text, _Type, _MyFormat, _Config, _DTS, _UserID);
				else
					_LastChanged = Content.Update(cn, ref _ContentID, _Number, _Text, _Type, _FormatID, _Config, _DTS, _UserID, ref _LastChanged);
				MarkOld();
			}
			if (_ContentItems != null) _ContentItems.Update(this);
			if (_ContentParts != null) _ContentParts.Update(this);
			if (_ContentRoUsages != null) _ContentRoUsages.Update(this);
			if (_ContentTransitions != null) _ContentTransitions.Update(this);
			if (_MyImage != null) _MyImage.Update(this);
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Update(SqlConnection cn, ref int contentID, string number, string text, int? type, int? formatID, string config, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "updateContent";
					// Input All Fields - Except Calculated Columns
					cm.Parameters.AddWithValue("@ContentID", contentID);
					cm.Parameters.AddWithValue("@Number", number);
					cm.Parameters.AddWithValue("@Text", text);
					cm.Parameters.AddWithValue("@Type", type);
					cm.Parameters.AddWithValue("@FormatID", formatID);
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
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.Update", ex);
				throw new DbCslaException("Content.Update", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			DataPortal_Delete(new PKCriteria(_ContentID));
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.DataPortal_Delete", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteContent";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.DataPortal_Delete", ex);
				_ErrorMessage = ex.Message;
				throw new DbCslaException("Content.DataPortal_Delete", ex);
			}
		}
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int contentID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Content.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteContent";
					// Input PK Fields
					cm.Parameters.AddWithValue("@ContentID", contentID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Content.Remove", ex);
				throw new DbCslaException("Content.Remove", ex);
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
		private class ContentExtension : extensionBase
		{
		}
		private ContentExtension _ContentExtension = new ContentExtension();
		#endregion
		private Image _MyImage;
		// The figure of this content, saved with it (a new, clean one when it has none yet).
		public Image MyImage { get { return _MyImage ?? (_MyImage = Image.Get(_ContentID) ?? Image.New(this)); } }
		private ZContent _MyZContent;
		public ZContent MyZContent
		{
			get
			{
				if (_MyZContent == null && ZContent.Exists(_ContentID)) _MyZContent = ZContent.Get(_ContentID);
				return _MyZContent;
			}
		}
		public void FixTransitionText(TransitionInfo tran)
		{
			FixTransitionText(tran, false);
		}
		/// <summary>
		/// Replaces the visible text of the transition link to tran with its resolved text; hyper
		/// names the page, for a transition into a section that is not edited as steps.
		/// </summary>
		public void FixTransitionText(TransitionInfo tran, bool hyper)
		{
			string transText = TransitionText.GetResolvedText(tran.MyContent.ContentItems[0], tran.TranType, tran.MyItemToID, tran.MyItemRangeID, hyper);
			string lookFor = string.Format(@"<START\][^<]*?#Link:Transition[^:]*?:{0} {1}( [0-9]+)*\[END>", tran.TranType, tran.TransitionID);
			string newText = Text;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(newText, lookFor);
			if (m.Success)
			{
				// the link text sits between the start token's \v and the #Link marker
				int vStart = newText.IndexOf(@"\v", m.Index);
				int linkStart = newText.IndexOf("#Link:", m.Index);
				if (vStart >= 0 && vStart < linkStart)
				{
					int textStart = newText.IndexOf(' ', vStart) + 1;
					int textEnd = newText.LastIndexOf(@"\v", linkStart);
					if (textStart > 0 && textEnd > textStart && newText.Substring(textStart, textEnd - textStart) != transText)
						Text = newText.Substring(0, textStart) + transText + newText.Substring(textEnd);
				}
			}
		}
		private Grid _MyGrid;
		[NonSerialized]
		private bool _GridLooked = false;
		public Grid MyGrid
		{
			get
			{
				if (_MyGrid == null && !_GridLooked) { _MyGrid = Grid.Get(_ContentID); _GridLooked = true; }
				return _MyGrid;
			}
			set { _MyGrid = value; _GridLooked = true; }
		}
	}
	public class ContentConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Content)
			{
				// Return the ToString value
				return ((Content)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
