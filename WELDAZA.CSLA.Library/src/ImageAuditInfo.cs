/*
 * Loads read-only image audit rows by AuditID from the getImageAudit stored procedure through the
 * CSLA data portal, including the image type, file name and binary data. Instances are cached per
 * type. The constructor queues each new instance in a pending list, and lookups and refreshes then
 * key the pending instances by AuditID text in a dictionary of lists. Get serves the first cached
 * match or fetches one, and returns null when no row exists. Refresh pushes an edited ImageAudit's
 * values into every cached copy with the same AuditID and raises Changed, while Dispose removes an
 * instance from the cache and static counters report instances not yet disposed or finalized.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ImageAuditInfo (read only object).<br/>
	/// This is a generated <see cref="ImageAuditInfo"/> business object.
	/// </summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(ImageAuditInfoConverter))]
	public class ImageAuditInfo : ReadOnlyBase<ImageAuditInfo>, IDisposable
	{
	  #region Property Changed
	   /// <summary>
	   /// Fired by RefreshFields once new values from an ImageAudit have been copied in.
	   /// </summary>
	   public event ImageAuditInfoEvent Changed;
	  private void OnChange()
	  {
	    if (Changed != null)
	      Changed(this);
	  }
	  #endregion

    #region Cache Management

    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Pending instances. Their key is taken from AuditID only when ConvertListToDictionary runs,
    /// not when they are added.
    /// </summary>
    private static List<ImageAuditInfo> _CacheList = new List<ImageAuditInfo>();
    /// <summary>
    /// One list per AuditID string. Several live copies of the same audit row can sit under one
    /// key.
    /// </summary>
    private static Dictionary<string, List<ImageAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<ImageAuditInfo>>();

    /// <summary>
    /// Skips instances already pending, so an object is never queued twice.
    /// </summary>
    protected static void AddToCache(ImageAuditInfo imageAuditInfo)
    {
      if (!_CacheList.Contains(imageAuditInfo))
        _CacheList.Add(imageAuditInfo);
    }
    /// <summary>
    /// Repeats until no match is left, because Remove takes out only one occurrence.
    /// </summary>
    protected static void RemoveFromCache(ImageAuditInfo imageAuditInfo)
    {
      while (_CacheList.Contains(imageAuditInfo))
        _CacheList.Remove(imageAuditInfo);
    }
    /// <summary>
    /// Moves every pending instance into the dictionary and empties _CacheList. For example,
    /// pending instances with AuditIDs 7, 7 and 9 give key "7" a list of two and key "9" a list of
    /// one.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        ImageAuditInfo tmp = _CacheList[0];
        string tmpPK = tmp.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(tmpPK))
        {
          _CacheByPrimaryKey[tmpPK] = new List<ImageAuditInfo>();
        }
        _CacheByPrimaryKey[tmpPK].Add(tmp);
        _CacheList.RemoveAt(0);
      }
    }
    /// <summary>
    /// Queues each item of a list that was read, so that Get and Refresh can find it by AuditID.
    /// </summary>
    internal static void AddList(ImageAuditInfoList lst)
    {
      foreach (ImageAuditInfo tmp in lst)
        AddToCache(tmp);
    }
    /// <summary>
    /// The pending list is drained first so that newly built instances are found. Returns null when
    /// the key is missing.
    /// </summary>
    protected static ImageAuditInfo GetCachedByPrimaryKey(long auditID)
    {
      ConvertListToDictionary();
      string tmpPK = auditID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(tmpPK))
        return _CacheByPrimaryKey[tmpPK][0];
      else
        return null;
    }

    /// <summary>
    /// Empty after a normal load. It becomes "No Record Found" when no row is read, or the
    /// exception message on failure, and Get tests for the first value.
    /// </summary>
    private string _ErrorMessage = string.Empty;
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    #endregion

		#region HasBroken

		/// <summary>
		/// Null unless Get() has loaded an editable ImageAudit.
		/// </summary>
		private IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules tobj = null;
        if (_Editable != null)
          tobj = _Editable.HasBrokenRules;
				return tobj;
			}
		}
		#endregion

		#region Business Properties and Methods

		//declare members
		protected ImageAudit _Editable;
		/// <summary>
		/// These stay at their defaults when the fetch reads no row.
		/// </summary>
		private long _AuditID = 0;
		private int _ContentID = 0;
		private int _ImageType = 0;
		private string _FileName = string.Empty;
		private byte[] _Data = null;
		private string _Config = string.Empty;
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty;
		private int _DeleteStatus = 0;

		//add allowGet methods for public properties
		[System.ComponentModel.DataObjectField(true, true)]
		public long AuditID
		{
			// Passing true makes the base class check throw when reading is not allowed, rather
			// than returning false. The other getters follow the same pattern.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("AuditID", true); return _AuditID; }
		}
		public int ContentID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ContentID", true); return _ContentID; }
		}
		public int ImageType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ImageType", true); return _ImageType; }
		}
		public string FileName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("FileName", true); return _FileName; }
		}
		public byte[] Data
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Data", true); return _Data; }
		}
		public string Config
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Config", true); return _Config; }
		}
		public DateTime DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("DTS", true); return _DTS; }
		}
		public string UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("UserID", true); return _UserID; }
		}
		public int DeleteStatus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("DeleteStatus", true); return _DeleteStatus; }
		}
    //override ToString method

    public override string ToString()
    {
      // Produces "<UserID> - <DTS> Deleted" for a nonzero DeleteStatus. For zero the text ends in
      // a trailing space. DTS uses the default DateTime formatting.
      return string.Format("{0} - {1} {2}", UserID, DTS, DeleteStatus == 0 ? "" : "Deleted");
    }
		#endregion

		#region Factory Methods

    /// <summary>
    /// Uses the per-instance counter rather than AuditID, so each object has a distinct id value
    /// even for the same audit row.
    /// </summary>
    protected override object GetIdValue()
    {
      return MyImageAuditInfoUnique;
    }

    /// <summary>
    /// Pre-increments, so the first instance gets 1 and the next gets 2.
    /// </summary>
    private static int ImageAuditInfoUnique { get { return ++_ImageAuditInfoUnique; } }
    private int _MyImageAuditInfoUnique = ImageAuditInfoUnique;
    public int MyImageAuditInfoUnique { get { return _MyImageAuditInfoUnique; } }

    private bool _Disposed = false;
    /// <summary>
    /// Runs for every constructor, so instances built from a reader are counted as created too.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _ImageAuditInfoUnique = 0;
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// The reader constructor does not chain here, so only objects built through this constructor,
    /// such as data portal fetches, queue themselves.
    /// </summary>
    protected ImageAuditInfo()
    {
      AddToCache(this);
    }
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    /// <summary>
    /// Created minus disposed, for example 5 created and 2 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    /// <summary>
    /// Runs only once no cache list refers to the instance, which for a cached instance means after
    /// Dispose.
    /// </summary>
    ~ImageAuditInfo() { _CountFinalized++; }

    /// <summary>
    /// The _Disposed flag makes a second call a no-op, so CountDisposed rises once per instance.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      // Manually remove from cache so child will no longer participate in stale chain reaction
      RemoveFromCache(this);
      // The instance is removed from its AuditID list, and the key is dropped when the list
      // empties so that Get fetches from the database again.
      if (_CacheByPrimaryKey.ContainsKey(AuditID.ToString()))
      {
        List<ImageAuditInfo> tmp = _CacheByPrimaryKey[AuditID.ToString()];
        while (tmp.Contains(this))
          tmp.Remove(this);
        if (tmp.Count == 0)
          _CacheByPrimaryKey.Remove(AuditID.ToString());
      }
    }
    /// <summary>
    /// Its Refresh runs after each field copy. The empty subclass keeps the default, which does
    /// nothing.
    /// </summary>
    [Serializable()]
    class extensionBase
    {
      public virtual void Refresh(ImageAuditInfo tmp) { }
    }
    [Serializable()]
    class ImageAuditInfoExtension : extensionBase
    {
    }
    private ImageAuditInfoExtension _ImageAuditInfoExtension = new ImageAuditInfoExtension();
    /// <summary>
    /// Fetches the editable ImageAudit for this AuditID and holds it in _Editable for
    /// HasBrokenRules.
    /// </summary>
    public virtual ImageAudit Get()
    {
      return _Editable = ImageAudit.Get(_AuditID);
    }
    public static void Refresh(ImageAudit tmp)
    {
      string tmpPK = tmp.AuditID.ToString();
      // Pending instances are keyed first, so recently built copies also receive the new values.
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(tmpPK))
      {
        foreach (ImageAuditInfo tmpItem in _CacheByPrimaryKey[tmpPK])
          tmpItem.RefreshFields(tmp);
      }
    }
		/// <summary>
		/// Every field except AuditID is overwritten. AuditID is the cache key and stays fixed.
		/// </summary>
		protected virtual void RefreshFields(ImageAudit tmp)
		{
      _ContentID = tmp.ContentID;
      _ImageType = tmp.ImageType;
      _FileName = tmp.FileName;
      _Data = tmp.Data;
      _Config = tmp.Config;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _DeleteStatus = tmp.DeleteStatus;
			_ImageAuditInfoExtension.Refresh(this);
      OnChange();
		}

    // Called by Cache Manager when Object not found (Csla.DataPortal.Fetch<ImageAuditInfo>)
		public static ImageAuditInfo Get(long auditID)
		{
			try
			{
        // Returns the first cached copy without touching the database when one exists.
        ImageAuditInfo tmp = GetCachedByPrimaryKey(auditID);
        if (tmp == null)
        {
          // The protected constructor has already queued this object, so the AddToCache that
          // follows is usually a no-op.
          tmp = DataPortal.Fetch<ImageAuditInfo>(new PKCriteria(auditID));
          AddToCache(tmp);
        }
        // A result whose fetch read no row, whether new or from the cache, is disposed out of the
        // cache, and null goes back to the caller.
        if (tmp.ErrorMessage == "No Record Found")
        {
          tmp.Dispose();
          tmp = null;
        }
        return tmp;
			}
			catch (Exception ex)
			{
        // Wraps every failure in a DbCslaException.
        throw new DbCslaException("Error on ImageAuditInfo.Get", ex);
			}
		}

		//constructor 
		internal ImageAuditInfo(SafeDataReader dr) {
			// Builds an instance from the current reader row. Errors are logged, then rethrown as
			// a DbCslaException.
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] ImageAuditInfo.Constructor",this.GetHashCode());
			try
			{
				ReadData(dr);
			} catch(Exception _ex) {
				if(_MyLog.IsErrorEnabled)_MyLog.Error("ImageAuditInfo.Constructor",_ex);
				throw new DbCslaException("ImageAuditInfo.Constructor", _ex);
			}
		}
		#endregion

		#region Data Access

		//private function to load data
		private void ReadData(SafeDataReader dr) {
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] ImageAuditInfo.ReadData",this.GetHashCode());
			try
			{
				// Each column is looked up by name rather than position.
				_AuditID = dr.GetInt64("AuditID");
				_ContentID = dr.GetInt32("ContentID");
				_ImageType = dr.GetInt32("ImageType");
				_FileName = dr.GetString("FileName");
				// The binary column is read as a raw value and cast to byte[].
				_Data = (byte[])dr.GetValue("Data");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				_DeleteStatus = dr.GetInt32("DeleteStatus");
			}
			catch (Exception ex)
			{
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAuditInfo.ReadData", ex);
        // Stores the message for ErrorMessage before the wrapped exception propagates.
        _ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAuditInfo.ReadData", ex);
			}
		}

    /// <summary>
    /// Serializable criteria that carry the AuditID to DataPortal_Fetch, including across a remote
    /// data portal.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private long _AuditID;
      public long AuditID { get { return _AuditID; } }
      public PKCriteria(long auditID)
      {
        _AuditID = auditID;
      }
    }
		/// <summary>
		/// Invoked by the CSLA data portal when DataPortal.Fetch receives a PKCriteria.
		/// </summary>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if(_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] ImageAuditInfo.DataPortal_Fetch",this.GetHashCode());
			try
			{
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Makes the open connection available through the local context for the duration of the
          // fetch.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cmd = cn.CreateCommand())
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "getImageAudit";
            cmd.Parameters.AddWithValue("@AuditID", criteria.AuditID);
            cmd.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
            {
              // Reads at most one row. A missing row sets _ErrorMessage instead of throwing, and
              // Get then returns null.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
          // The "cn" context entry is removed only when execution is at the client.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
			}
			catch (Exception ex)
			{
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAuditInfo.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
				throw new DbCslaException("ImageAuditInfo.DataPortal_Fetch", ex);
			}
		}

		#endregion
	}

}
