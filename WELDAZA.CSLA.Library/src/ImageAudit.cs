using System;
using System.Net;
using System.Collections.Generic;
using System.Reflection;

using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;


using System.ComponentModel;

using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Security;
using Csla.Validation;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ImageAudit (editable root object).<br/>
	/// This is a generated <see cref="ImageAudit"/> business object.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ImageAuditConverter))]
	public class ImageAudit : BusinessBase<ImageAudit>, IDisposable, IVEHasBrokenRules
	{
		#region RefreshList
		private List<ImageAudit> _RefreshImageAudits = new List<ImageAudit>();

		private void AddToRefreshList(List<ImageAudit> refreshImageAudits)
		{
			// Only a dirty object is queued. A Save of an unchanged object refreshes nothing.
			if (IsDirty) { refreshImageAudits.Add(this); };
		}

		private void ClearRefreshList()
		{
			_RefreshImageAudits = new List<ImageAudit>();
		}

		private void BuildRefreshList()
		{
			ClearRefreshList();
			AddToRefreshList(_RefreshImageAudits);
		}

		private void ProcessRefreshList()
		{
			// Each queued object is handed to ImageAuditInfo.Refresh, and the list is then
			// emptied. If Save throws, this step never runs and the next BuildRefreshList discards
			// the list.
			foreach (ImageAudit imageAudit in _RefreshImageAudits)
			{
				ImageAuditInfo.Refresh(imageAudit);
			}
			ClearRefreshList();
		}
		#endregion

		#region Variables
		/// <summary>
		/// Set by data access failures, by a fetch that found no row, and by MakeImageAudit when
		/// validation fails.
		/// </summary>
		string _ErrorMessage = string.Empty;

		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}

		//Used to set the primary key when you add a new object, it can get QUITE slow to actually add the object to the database to call NewId (and when there is no communication it can seem like "the app hung"
		private static int _nextAuditID = -1; //Negative indicates a not in database primary key
	
		public static int NextAuditID
		{
			// Post-decrement, so the first call returns -1, the next -2, and so on. Each unsaved
			// object gets a distinct negative key until SQLInsert replaces it with the database
			// value.
			get { return _nextAuditID--; } //Guarantees a unique number for this field
		}
		private static int _ImageAuditUnique = 0;

		protected static int ImageAuditUnique
		{
			// Pre-increment, so the first instance gets 1.
			get { return ++_ImageAuditUnique; }
		}
		#endregion

		#region Properties

		#region Primary Key (AuditID)
		private long _AuditID;

		/// <summary>
		/// Primary key.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public long AuditID
		{
			get
			{
				CanReadProperty("AuditID", true);
				return _AuditID;
			}
		}
	
		#endregion

		#region ContentID
		private int _ContentID;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> ContentID.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> ContentID.</value>
		public int ContentID
		{
			get
			{
				CanReadProperty("ContentID", true);
				return _ContentID;
			}
			set
			{
				{
					CanWriteProperty("ContentID", true);
					if (!_ContentID.Equals(value))
					{
						_ContentID = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		#region ImageType
		private int _ImageType;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> ImageType.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> ImageType.</value>
		public int ImageType
		{
			get
			{
				CanReadProperty("ImageType", true);
				return _ImageType;
			}
			set
			{
				{
					CanWriteProperty("ImageType", true);
					if (!_ImageType.Equals(value))
					{
						_ImageType = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		#region FileName
		private string _FileName = string.Empty;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> FileName.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> FileName.</value>
		public string FileName
		{
			get
			{
				CanReadProperty("FileName", true);
				return _FileName;
			}
			set
			{
				{
					CanWriteProperty("FileName", true);
					// Null is stored as an empty string, so assigning null to an empty FileName
					// does not mark the object dirty. The StringRequired rule still treats it as
					// missing.
					if (value == null) value = string.Empty;
					if (_FileName != value)
					{
						_FileName = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		#region Data
		private byte[] _Data;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> ImageData.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> ImageData.</value>
		public byte[] Data
		{
			get
			{
				CanReadProperty("Data", true);
				return _Data;
			}
			set
			{
				{
					CanWriteProperty("Data", true);
					// Arrays are compared by reference. Assigning a different array with the same
					// bytes marks the object dirty, while changing bytes inside the current array
					// does not.
					if (_Data != value)
					{
						_Data = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		#region Config
		private string _Config = string.Empty;

		/// <summary>
		/// Configuration Value - Holds extra information.
		/// </summary>
		public string Config
		{
			get
			{
				CanReadProperty("Config", true);
				return _Config;
			}
			set
			{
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
		}
		#endregion
		
		#region DTS
		private System.DateTime _DTS = new System.DateTime();

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> DTS.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> DTS.</value>
		public System.DateTime DTS
		{
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			set
			{
				{
					CanWriteProperty("DTS", true);
					if (!_DTS.Equals(value))
					{
						_DTS = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		#region UserID
		private string _UserID = string.Empty;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> UserID.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> UserID.</value>
		public string UserID
		{
			get
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			set
			{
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
		}
		#endregion

		#region DeleteStatus
		private int _DeleteStatus;

		/// <summary>
		/// Gets and sets the <see cref="ImageAudit"/> DeleteStatus.
		/// </summary>
		/// <value>The <see cref="ImageAudit"/> DeleteStatus.</value>
		public int DeleteStatus
		{
			get
			{
				CanReadProperty("DeleteStatus", true);
				return _DeleteStatus;
			}
			set
			{
				{
					CanWriteProperty("DeleteStatus", true);
					if (!_DeleteStatus.Equals(value))
					{
						_DeleteStatus = value;
						PropertyHasChanged();
					}
				}
			}
		}
		#endregion

		public override bool IsDirty
		{
			get { return base.IsDirty; }
		}

		public bool IsDirtyList(List<Object> list)
		{
			return base.IsDirty;
		}

		public override bool IsValid
		{
			get { 
				// A new object that has not been edited counts as valid even though its
				// required-field rules are broken, so a blank new object does not show as invalid.
				return (IsNew && !IsDirty) ? true : base.IsValid; 
			}
		}

		public bool IsValidList(List<Object> list)
		{
			return (IsNew && !IsDirty) ? true : base.IsValid;
		}

		protected override object GetIdValue()
		{
			return MyImageAuditUnique;
		}

		/// <summary>
		/// Each instance takes its own number from ImageAuditUnique, and GetIdValue returns it.
		/// CSLA identity is therefore per instance, not per AuditID: two objects loaded for the
		/// same AuditID are distinct.
		/// </summary>
		private int _MyImageAuditUnique = ImageAuditUnique;

		public int MyImageAuditUnique
		{
			get { return _MyImageAuditUnique; }
		}

		[NonSerialized()]
		private bool _CheckingBrokenRules = false;

		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				// Returns this only when the object has been edited or was loaded, and has broken
				// rules. A new, untouched object reports none. While _CheckingBrokenRules is set,
				// a re-entrant call gets null.
				if (_CheckingBrokenRules) return null;
				else if ((IsDirty || !IsNew) && base.BrokenRulesCollection.Count > 0) 
					return this; 
				else 
				{
					try
					{
						_CheckingBrokenRules = true;
						return null;
					}
					finally
					{
						_CheckingBrokenRules = false;
					}
				}
			}
		}

		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hbr = HasBrokenRules;
				// Returns this object's own rules when it has broken ones, and null when it has
				// none.
				if (this.Equals(hbr))
					return base.BrokenRulesCollection;
				else
				if (hbr != null)
					return hbr.BrokenRules;
				else 
					return null;
			}
		}
		#endregion

		#region Validation Rules

		/// <summary>
		/// Add validation rules using ValidationRules.AddRule or CommonRules
		/// PropertyChangedRule - adds a simple rule based upon one method, cannot handle a CAB
		/// DependentPropertyRule - verifies that one property is valid in respect to another.
		/// RuleHandler - a single method does the whole job, Can add complex rules to a CAB
		/// </summary>
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "FileName");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FileName", 510));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 200));

			// ImageAuditExtension overrides none of the extensionBase hooks, so these calls add no
			// rules beyond the ones above.
			_ImageAuditExtension.AddValidationRules(ValidationRules);

		}

		protected override void AddInstanceBusinessRules()
		{
			_ImageAuditExtension.AddInstanceValidationRules(ValidationRules);
		}

		protected override void AddAuthorizationRules()
		{
			_ImageAuditExtension.AddAuthorizationRules(AuthorizationRules);
		}

		protected override void AddInstanceAuthorizationRules()
		{
			_ImageAuditExtension.AddInstanceAuthorizationRules(AuthorizationRules);
		}
		#endregion

		#region Authorization Rules

		public static bool CanAddObject()
		{
			return true;
		}

		public static bool CanGetObject()
		{
			return true;
		}

		public static bool CanDeleteObject()
		{
			return true;
		}

		public static bool CanEditObject()
		{
			return true;
		}

		#endregion

		#region Factory Methods

		public int CurrentEditLevel
		{
			get { return EditLevel; }
		}

		#region CreateObject

		[Serializable()]
		class extensionBase
		{
			public virtual void AddAuthorizationRules(AuthorizationRules rules) { }

			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }

			public virtual void AddValidationRules(ValidationRules rules) { }

			public virtual void AddInstanceValidationRules(ValidationRules rules) { }
		}

		[Serializable()]
		class ImageAuditExtension : extensionBase
		{

		}
		ImageAuditExtension _ImageAuditExtension = new ImageAuditExtension();
		#endregion
		
		#region Original constructors
		/// <summary>
		/// Constructors are protected or internal to force consumers of your objects
		/// to use the New and Get methods only
		/// </summary>
		protected ImageAudit() 
		{ 
            // Only this constructor adds to the cache. Objects built from a SafeDataReader through
            // the internal constructor are never cached.
            AddToCache(this); 
        }

		internal ImageAudit(SafeDataReader dr)
		{
			ReadData(dr);
		}
		#endregion

		#region Counting
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated {get { return ++_CountCreated; }}
		private static int _CountCreated = 0; //ImageAuditBusinessObjects created, used for debugging only
		private static int _CountDisposed = 0; //ImageAuditBusinessObjects disposed of , used for debugging only
		private static int _CountFinalized = 0; //ImageAuditBusinessObjects finalized , used for debugging only
		/// <summary> Total number of ImageAudit BOs created (Not reset or readonlyed) </summary>
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary> Total current ImageAudit BOs not Disposed if leaks occur this number keeps getting higher - for debugging only </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		/// <summary> Total current ImageAudit BOs not Finalized - 0 means GC had no work, should never be negitive (if so someone called dispose twice)</summary>
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		/// <summary>
		/// The finalizer only counts, and it does not touch the caches.
		/// </summary>
		~ImageAudit() {_CountFinalized++;}
		private bool _Disposed = false;
		/// <summary> Removes this object from the caches</summary>
		public void Dispose() 
		{
			// Dispose can be called more than once. Only the first call counts toward
			// CountNotDisposed and removes the object from the caches.
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			RemoveFromDictionaries();
		}
		private void RemoveFromDictionaries()
		{
			RemoveFromCache(this);
			// Removes ImageAudit object from Cache
			if (_CacheByPrimaryKey.ContainsKey(AuditID.ToString()))
			{
				List<ImageAudit> list = _CacheByPrimaryKey[AuditID.ToString()];
				// A loop is used so that every occurrence is removed. An empty list drops its key
				// so the dictionary does not keep stale entries.
				while (list.Contains(this))
					list.Remove(this);
				if (list.Count == 0)
					_CacheByPrimaryKey.Remove(AuditID.ToString());
			}
		}
		#endregion

		#region Caching

		protected static void AddToCache(ImageAudit imageAudit)
		{
			if (!_CacheList.Contains(imageAudit))
				_CacheList.Add(imageAudit);
		}

		protected static void RemoveFromCache(ImageAudit imageAudit)
		{
			while (_CacheList.Contains(imageAudit))
				_CacheList.Remove(imageAudit);
		}

		private static List<ImageAudit> _CacheList = new List<ImageAudit>();
		/// <summary>
		/// Convert List to Dictionary objects
		/// </summary>
		private static void ConvertListToDictionary()
		{
			// This drains _CacheList into _CacheByPrimaryKey, keyed by AuditID as a string.
			// Several instances can share a key, for example the same record loaded twice, so each
			// key holds a list.
			while (_CacheList.Count > 0)
			{
				ImageAudit imageAudit = _CacheList[0];
				string key = imageAudit.AuditID.ToString();
				if (!_CacheByPrimaryKey.ContainsKey(key))
				{
					_CacheByPrimaryKey[key] = new List<ImageAudit>();
				}

				_CacheByPrimaryKey[key].Add(imageAudit);

				_CacheList.RemoveAt(0);
			}
		}
		private static Dictionary<string, List<ImageAudit>> _CacheByPrimaryKey = new Dictionary<string, List<ImageAudit>>();
		/// <summary>
		/// Gets and ImageAudit object from cache based on PrimaryKey.
		/// </summary>
		/// <returns>ImageAudit</returns>
		/// <param name="auditID">The auditID.</param>
		protected static ImageAudit GetCachedByPrimaryKey(long auditID)
		{
			ConvertListToDictionary();

			string key = auditID.ToString();
			if (_CacheByPrimaryKey.ContainsKey(key))
				return _CacheByPrimaryKey[key][0];

			return null;
		}

		#endregion

		#region New Object
		/// <summary>
		/// Creates a new <see cref="ImageAudit"/> object.
		/// </summary>
		/// <returns>A reference to the created <see cref="ImageAudit"/>.</returns>
		public static ImageAudit New()
		{
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a ImageAudit");

			try
			{
				// Any failure, including one from DataPortal_Create, comes back wrapped in
				// DbCslaException.
				return DataPortal.Create<ImageAudit>();
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ImageAudit.New", ex);
			}
		}

		public static ImageAudit New(int contentID, int imageType, string fileName, Byte[] data, DateTime dts, string userID, int deleteStatus)
		{
			ImageAudit obj = New();
			obj.ContentID = contentID;
			obj.ImageType = imageType;
			obj.FileName = fileName;
			obj.Data = data;
			obj.DTS = dts;
			obj.UserID = userID;
			obj.DeleteStatus = deleteStatus;
			return obj;
		}

		public static ImageAudit New(int contentID, int imageType, string fileName, Byte[] data, string config, DateTime dts, string userID, int deleteStatus)
		{
			ImageAudit obj = New();
			obj.ContentID = contentID;
			obj.ImageType = imageType;
			obj.FileName = fileName;
			obj.Data = data;
			obj.Config = config;
			obj.DTS = dts;
			obj.UserID = userID;
			obj.DeleteStatus = deleteStatus;
			return obj;
		}
		#endregion

		#region MakeImageAudit
		/// <summary>
		/// Creates a new <see cref="ImageAudit"/> object.
		/// </summary>
		/// <returns>A reference to the created <see cref="ImageAudit"/>.</returns>
		public static ImageAudit MakeImageAudit(int contentID, int imageType, string fileName, Byte[] data, string config, DateTime dts, string userID, int deleteStatus)
		{
			ImageAudit imageAudit = New(contentID, imageType, fileName, data, config, dts, userID, deleteStatus);

			// When the object cannot be saved, the unsaved object is still returned, with
			// ErrorMessage set to "Failed Validation:" followed by one "\r\n\tFailure: <rule
			// name>" line per broken rule. Callers must check IsNew or ErrorMessage.
			if (imageAudit.IsSavable)
				imageAudit = imageAudit.Save();
			else
			{
				BrokenRulesCollection bkr = imageAudit.ValidationRules.GetBrokenRules();

				imageAudit._ErrorMessage = "Failed Validation:";
				foreach (BrokenRule br in bkr)
				{
					imageAudit._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
				}
			}

			return imageAudit;
		}
		#endregion

		#region PK Get
		/// <summary>
		/// Gets an existing <see cref="ImageAudit"/> object.
		/// </summary>
		/// <returns>Returns a null value is the row/object is not found.</returns>
		/// <param name="auditID">The auditID.</param>		
		public static ImageAudit Get(long auditID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a ImageAudit");

			try
			{
				ImageAudit imageAudit = GetCachedByPrimaryKey(auditID);
				if (imageAudit == null)
				{
					imageAudit = DataPortal.Fetch<ImageAudit>(new PKCriteria(auditID));
                    // AddToCache skips the object while it is still in _CacheList, so an instance
                    // the constructor already added is not added twice.
                    AddToCache(imageAudit);

                }
				// When no row is found, the fetched object has already been cached. Dispose takes
				// it back out before null is returned.
				if (imageAudit.ErrorMessage == "No Record Found")
				{
					imageAudit.Dispose();
					imageAudit = null;
				}
				return imageAudit;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ImageAudit.Get", ex);
			}
		}
		#endregion

		#region Get (by SafeDataReader)
		/// <summary>
		/// Gets an existing <see cref="ImageAudit"/> object by SafeDataReader.
		/// </summary>
		/// <returns>Returns a null value is the row/object is not found.</returns>
		/// <param name="dr">The SafeDataReader to read the next row from.</param>		
		public static ImageAudit Get(SafeDataReader dr)
		{
			// Same as GetObject but no cache or fetch
			if (dr.Read())
				return new ImageAudit(dr);
			else
				return null;
		}
		#endregion

		#region Destroy Object
		/// <summary>
		/// Deletes an existing <see cref="ImageAudit"/> object.
		/// </summary>
		/// <param name="auditID">The auditID.</param>		
		public static void Delete(long auditID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a ImageAudit");
			try
			{
				DataPortal.Delete(new PKCriteria(auditID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ImageAudit.Delete", ex);
			}
		}
		#endregion

		#region Save Override
		/// <summary>
		/// Saves the <see cref="ImageAudit"/> object, and returns a new version of the object.<br></br>
		/// Saving a deleted object causes it to be deleted from the database.
		/// </summary>
        /// <returns>A new <see cref="ImageAudit"/> object.</returns>
		public override ImageAudit Save()
		{
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a ImageAudit");
			
			if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a ImageAudit");
			
			if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a ImageAudit");


			try
			{
				// The refresh list must be built before base.Save, because AddToRefreshList keeps
				// this object only while it is dirty, and a saved object no longer is.
				BuildRefreshList();
				ImageAudit imageAudit = base.Save();
				// The instance returned by base.Save replaces this one in the caches, so the old
				// instance is taken out first and the returned one added after.
				RemoveFromDictionaries();
				AddToCache(imageAudit);
				ProcessRefreshList();

				return imageAudit;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on CSLA Save", ex);
			}
		}
		#endregion

		#endregion

		#region Data Access

		#region Create defaults

		[RunLocal]
		private void DataPortal_Create()
		{
			
			// New objects get a temporary negative key here instead of a database round trip.
			// CheckRules runs right away, so FileName and UserID start out broken as required
			// fields.
			_AuditID = NextAuditID;
			
			ValidationRules.CheckRules();
		}
		#endregion

		#region ReadData

		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private void ReadData(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.ReadData", this.GetHashCode());

			try
			{
				_AuditID = dr.GetInt64("AuditID");
				_ContentID = dr.GetInt32("ContentID");
				_ImageType = dr.GetInt32("ImageType");
				_FileName = dr.GetString("FileName");
				_Data = (Byte[])dr.GetValue("Data");
				_Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.ReadData",ex);

				_ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAudit.ReadData", ex);
			}
		}
		#endregion

		#region DataPortal_Fetch

		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.DataPortal_Fetch", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Make the connection available to validation rules using AppContext
					ApplicationContext.LocalContext["cn"] = cn;
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getImageAudit";
						// Parameters
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							// On this early return the "cn" entry placed in LocalContext above is
							// not removed.
							if (!dr.Read())
							{
								// A missing row is reported through ErrorMessage, not an
								// exception. Get checks for this exact text, so both strings must
								// stay the same.
								_ErrorMessage = "No Record Found";
								return;
							}
							ReadData(dr);
						}
					}
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.DataPortal_Fetch",ex);

				_ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAudit.DataPortal_Fetch", ex);
			}
		}
		#endregion

		#region DataPortal_Insert

		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Make the connection available to validation rules using AppContext
					ApplicationContext.LocalContext["cn"] = cn;

					// Call SQLInsert to do the actual insert
					// You don't have to do it this way, but you could write the code here instead
					// However, implementing SQLInsert is a convenient way to allow other objects to 
					// add themselves to the database
					SQLInsert();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.DataPortal_Insert", ex);

                _ErrorMessage = ex.Message;
                throw new DbCslaException("ImageAudit.DataPortal_Insert", ex);
            }
			finally 
            {
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.DataPortal_Insert", this.GetHashCode());
            }
        }
        #endregion

        #region SQLInsert

        // Made this internal so generated base classes can access it, but not public
        [Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			// Precondition: LocalContext["cn"] must already hold an open connection, as set by
			// DataPortal_Insert or by another object saving this one.
			if (!IsDirty) return; // short circuit
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "addImageAudit";
						// Value properties

						cm.Parameters.AddWithValue("@ContentID", _ContentID);
						cm.Parameters.AddWithValue("@ImageType", _ImageType);
						cm.Parameters.AddWithValue("@FileName", _FileName);
						cm.Parameters.AddWithValue("@Data", _Data);
						cm.Parameters.AddWithValue("@Config", _Config);
						// SQL Server datetime only holds years 1753 to 9999, so a DTS outside that
						// range, including an unset DateTime (year 1), is not sent at all and @DTS
						// is left out of the call.
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);

						SqlParameter AuditIDParam = new SqlParameter("@newAuditID", SqlDbType.BigInt);
						AuditIDParam.Direction = ParameterDirection.Output;
						cm.Parameters.Add(AuditIDParam);

						cm.ExecuteNonQuery();
						// The output parameter carries the key the database assigned, replacing
						// the temporary negative AuditID. The cache entry is still keyed by the
						// old value until Save re-adds the object.
						_AuditID = (long)cm.Parameters["@newAuditID"].Value;
					}

					// Once marked old, a later Save goes to DataPortal_Update rather than
					// inserting again.
					MarkOld();
					if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.SQLInsert", this.GetHashCode());
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.SQLInsert",ex);

				_ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAudit.SQLInsert", ex);
			}
		}

		/// <summary>
		/// Generic add (not this object).
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Add(SqlConnection cn, ref long auditID, int contentID, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID, int deleteStatus)
		{
			// The caller owns the connection and its opening. The incoming auditID value is
			// ignored and overwritten with the new key.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.Add", 0);
			try
			{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "addImageAudit";
						// Value properties

						cm.Parameters.AddWithValue("@ContentID", contentID);
						cm.Parameters.AddWithValue("@ImageType", imageType);
						cm.Parameters.AddWithValue("@FileName", fileName);
						cm.Parameters.AddWithValue("@Data", data);
						cm.Parameters.AddWithValue("@Config", config);
						if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
						cm.Parameters.AddWithValue("@UserID", userID);
						cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);

						SqlParameter AuditIDParam = new SqlParameter("@newAuditID", SqlDbType.BigInt);
                        AuditIDParam.Direction = ParameterDirection.Output;
						cm.Parameters.Add(AuditIDParam);

						cm.ExecuteNonQuery();
						auditID = (long)cm.Parameters["@newAuditID"].Value;
					}
				}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.Add",ex);

				throw new DbCslaException("ImageAudit.Add", ex);
			}
		}
		#endregion

		#region DataPortal_Update

		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!this.IsDirty) return; // short circuit
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.DataPortal_Update", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Make the connection available to validation rules using AppContext
					ApplicationContext.LocalContext["cn"] = cn;

					// You don't have to do it this way, but you could write the code here instead
					// However, implementing SQLUpdate is a convenient way to allow other objects to 
					// update themselves to the database
					SQLUpdate();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.DataPortal_Update",ex);

				_ErrorMessage = ex.Message;
				// An exception whose message ends with "has been edited by another user." is not
				// rethrown. Its text stays in ErrorMessage and the save returns as if it had
				// succeeded, so callers must check ErrorMessage.
				if (!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}
		#endregion

		#region SQLUpdate

		// Made this internal so generated base classes can access it, but not public
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!this.IsDirty) return; // short circuit
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.SQLUpdate", this.GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				{
					// IsDirty here returns base.IsDirty unchanged, so this test always agrees with
					// the one at the top of the method.
					if (base.IsDirty)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = CommandType.StoredProcedure;
							cm.CommandText = "updateImageAudit";
							// Primary Key Properties
							cm.Parameters.AddWithValue("@AuditID", _AuditID);
							// Value properties
							cm.Parameters.AddWithValue("@ContentID", _ContentID);
							cm.Parameters.AddWithValue("@ImageType", _ImageType);
							cm.Parameters.AddWithValue("@FileName", _FileName);
							cm.Parameters.AddWithValue("@Data", _Data);
							cm.Parameters.AddWithValue("@Config", _Config);
							if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
							cm.Parameters.AddWithValue("@UserID", _UserID);
							cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);

							cm.ExecuteNonQuery();
						}
					}
					MarkOld();
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.SQLUpdate",ex);

				_ErrorMessage = ex.Message;
				// Same rule as DataPortal_Update: the "edited by another user" message is kept in
				// ErrorMessage and not rethrown.
				if (!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}

		/// <summary>
		/// This also relies on LocalContext["cn"]. IsNew decides between insert and update, and on
		/// insert Add writes the new key straight into _AuditID through the ref argument.
		/// </summary>
		internal void Update()
		{
			if (!IsDirty) return;

			if (base.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				if (base.IsNew)
					Add(cn, ref _AuditID, _ContentID, _ImageType, _FileName, _Data, _Config, _DTS, _UserID, _DeleteStatus);
				else
					Update(cn, ref _AuditID, _ContentID, _ImageType, _FileName, _Data, _Config, _DTS, _UserID, _DeleteStatus);
				MarkOld();
			}
		}

		/// <summary>
		/// Generic update (not this object).
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Update(SqlConnection cn, ref long auditID, int contentID, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID, int deleteStatus)
		{
			// auditID is passed by ref but only read here; it selects the row to update.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.Update", 0);
			try
			{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "updateImageAudit";
						// Primary Key Properties
						cm.Parameters.AddWithValue("@AuditID", auditID);
						// Value properties
						cm.Parameters.AddWithValue("@ContentID", contentID);
						cm.Parameters.AddWithValue("@ImageType", imageType);
						cm.Parameters.AddWithValue("@FileName", fileName);
						cm.Parameters.AddWithValue("@Data", data);
						cm.Parameters.AddWithValue("@Config", config);
						if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
						cm.Parameters.AddWithValue("@UserID", userID);
						cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);
						cm.ExecuteNonQuery();
					}
				}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.Update",ex);

				throw new DbCslaException("ImageAudit.Update", ex);
			}
		}
		#endregion

		#region DataPortal_Delete self

		/// <summary>
		/// Runs when this object is deleted and saved.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
			// Deleting a saved object goes through the same path as Delete(auditID), using this
			// object's current key.
			DataPortal_Delete(new ImageAudit.PKCriteria(_AuditID));
		}
		#endregion

		#region DataPortal_Delete

		/// <summary>
		/// Criteria holding the primary key.
		/// </summary>
		[Serializable()]
		protected class PKCriteria
		{
			private long _AuditID;
			public long AuditID
			{
				get { return _AuditID; }
			}

			public PKCriteria(long auditID)
			{
				_AuditID = auditID;
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.DataPortal_Delete", this.GetHashCode());
			try
			{
				// No LocalContext["cn"] is set here, because this method issues its command
				// directly.
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteImageAudit";
						cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
						cm.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.DataPortal_Delete",ex);

				_ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAudit.DataPortal_Delete", ex);
			}
		}

		/// <summary>
		/// Generic remove (not this object).
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, long auditID)
		{
			// The caller supplies the connection, and nothing is removed from the in-memory
			// caches.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAudit.Remove", 0);
			try
			{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "deleteImageAudit";
						cm.Parameters.AddWithValue("@AuditID", auditID);
						cm.ExecuteNonQuery();
					}
				}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAudit.Remove",ex);

				throw new DbCslaException("ImageAudit.Remove", ex);
			}
		}
		#endregion

		#endregion
	}
}
