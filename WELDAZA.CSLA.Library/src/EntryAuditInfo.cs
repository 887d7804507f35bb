using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Csla;
using System.Data;
using log4net;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
  /// <remarks>
  /// To add an event for each property in the business class's Propert region, via a code snippet:
  /// For read write properties:
  /// #13 event for CSLA Read Write Property
  /// For read only properties:
  /// #14 event for CSLA Read Only
  /// </remarks>
  [Serializable(), System.ComponentModel.TypeConverter(typeof(EntryAuditInfoConverter))]
  public class EntryAuditInfo : ReadOnlyBase<EntryAuditInfo>, IDisposable
  {
    #region Event Handler

    /// <summary>
    /// The Changed event is excluded from n-level undo. It is raised only from RefreshFields after
    /// a saved EntryAudit updates this instance.
    /// </summary>
    [NotUndoable()]
    private EntryAuditInfoEvent _Changed = null;
    /// <remarks>
    /// To invoke this event from a test app: 
    /// After you add your event handler to an instance of a business object,
    /// you can use these sample instructions to invoke the event:
    /// System.Reflection.MethodInfo simulate = business_instance_name.GetType()
    ///     .GetMethod("OnChange", 
    ///     System.Reflection.BindingFlags.NonPublic | 
    ///     System.Reflection.BindingFlags.Instance);
    /// simulate.Invoke(business_instance_name, new object[] { });
    /// 
    /// (replace "business_instance_name" with the name of your business instance) 
    /// </remarks>
    public event EntryAuditInfoEvent Changed
    {
      // Subscribing without a lock uses a retry loop. If CompareExchange finds _Changed was
      // replaced by another thread, the combine is redone, so no handler is dropped.
      add { EntryAuditInfoEvent currentHandler; EntryAuditInfoEvent newHandler; do { currentHandler = _Changed; newHandler = (EntryAuditInfoEvent)Delegate.Combine(currentHandler, value); } while ((object)currentHandler != (object)System.Threading.Interlocked.CompareExchange(ref _Changed, newHandler, currentHandler)); }
      remove { EntryAuditInfoEvent currentHandler; EntryAuditInfoEvent newHandler; do { currentHandler = _Changed; newHandler = (EntryAuditInfoEvent)Delegate.Remove(currentHandler, value); } while ((object)currentHandler != (object)System.Threading.Interlocked.CompareExchange(ref _Changed, newHandler, currentHandler)); }
    }
    #endregion

    public override string ToString()
    {
      // Any nonzero DeleteStatus prints "Deleted", and 0 prints nothing after the date.
      return string.Format("{0} - {1} {2}", UserID, DTS, DeleteStatus == 0 ? "" : "Deleted");
    }

    #region Cache Routines

    /// <summary>
    /// Instances wait here unkeyed because the protected constructor adds them while AuditID is
    /// still 0.
    /// </summary>
    private static List<EntryAuditInfo> _CacheList = new List<EntryAuditInfo>();
    /// <summary>
    /// The key is AuditID as text. A list per key allows several instances with the same AuditID.
    /// </summary>
    private static Dictionary<string, List<EntryAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<EntryAuditInfo>>();

    private void OnChange()
    {
      if (_Changed != null) _Changed(this);
    }
    /// <summary>
    /// Adds a EntryAuditInfo object to the cache. 
    /// </summary>
    /// <param name="entryAuditInfo">A <see cref="EntryAuditInfo"/> object</param>
    protected static void AddToCache(EntryAuditInfo entryAuditInfo)
    {
      
      // This stops the same instance being listed twice when Get adds an object its constructor
      // already added.
      if (!_CacheList.Contains(entryAuditInfo))
        _CacheList.Add(entryAuditInfo);
    }

    /// <summary>
    /// Removes a EntryAuditInfo object from the cache.
    /// </summary>
    /// <param name="entryAuditInfo">A <see cref="EntryAuditInfo"/> object</param>
    protected static void RemoveFromCache(EntryAuditInfo entryAuditInfo)
    {
      while (_CacheList.Contains(entryAuditInfo))
        _CacheList.Remove(entryAuditInfo);
    }

    /// <summary>
    /// Call this before every keyed lookup. It moves all pending instances into their groups and
    /// leaves _CacheList empty.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        EntryAuditInfo tmp = _CacheList[0];
        string ob = tmp.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(ob))
        { _CacheByPrimaryKey[ob] = new List<EntryAuditInfo>(); }
        _CacheByPrimaryKey[ob].Add(tmp);
        _CacheList.RemoveAt(0);
      }
    }
    /// <summary>
    /// Adds every item of a list to the cache.
    /// </summary>
    /// <param name="lst">A <see cref="EntryAuditInfoList"/> object</param>
    internal static void AddList(EntryAuditInfoList lst)
    {
      foreach (EntryAuditInfo tmp in lst)
        AddToCache(tmp);
    }

    /// <summary>
    /// Retrieves an instance of <see cref="EntryAuditInfo"/> from the cache
    /// </summary>
    /// <param name="auditID">The primary key of the <see cref="EntryAuditInfo"/>
    /// object.</param>
    protected static EntryAuditInfo GetCachedByPrimaryKey(Int64 auditID)
    {      	  
      ConvertListToDictionary();
      string ob = auditID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(ob))
        return _CacheByPrimaryKey[ob][0];
      return null;
    }
    #endregion
    #region Data Access - Criteria Object
    [Serializable]
    protected class PKCriteria
    {
    
      private Int64 _AuditID;

      /// <remarks>
      /// This property is created via template:
      /// SnCrProp (Type: PK; Scope: Get)
      /// </remarks>
      public Int64 AuditID //[startsnip SnCrProp Scope="Get" Type="PK"]
      {
        get { return _AuditID; }
      }//[endsnip SnCrProp]

      /// <summary>
      /// Creates an instance of of <see cref="PKCriteria"/> 
      /// that uniquely identifies the <see cref="EntryAuditInfo" />.
      /// </summary>
      /// <remarks>
      /// This constructor is created via template:
      /// SnCrCtr (Type: PK)
      /// </remarks>
      public PKCriteria(Int64 auditID) //[startsnip SnCrCtr Type="PK"]
      {
        _AuditID = auditID;
      }//[endsnip SnCrCtr]
    }

    #endregion

    #region Fields

        #region SimpleFields
        private string _ErrorMessage = string.Empty;

        /// <summary>
        /// Returns the error message from the database in an attempt to retrieve a row.
        /// </summary>
        public string ErrorMessage { get { return _ErrorMessage; } }

        #endregion

    /// <summary>
    /// A read only property.
    /// </summary>
    private IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules tmp = null;      
        // This is null until Get() has loaded the editable EntryAudit.
        if (_Editable != null) tmp = _Editable.HasBrokenRules;
        return tmp;
      }
    }

    private Int64 _AuditID;

    private int _ContentID;

    private int _DocID;
    
    private DateTime _DTS = DateTime.MinValue;
    
    private string _UserID = string.Empty;

    private int _DeleteStatus;
    
    protected EntryAudit _Editable;
    /// <summary>
    /// Counter used to give each instance a unique value
    /// </summary>
    private static int _EntryAuditInfoUnique = 0;
    /// <summary>
    /// Each construction takes the next counter value, starting at 1.
    /// </summary>
    private int _MyEntryAuditInfoUnique = EntryAuditInfoUnique;

    /// <summary>
    /// Each instance of an object has a unique value that 
    /// does not change during its life span.
    /// </summary>
    private static int EntryAuditInfoUnique
    {
      get
      {
        return ++_EntryAuditInfoUnique;
      }
    }

    /// <summary>
    /// Each instance of an object has a unique value that 
    /// does not change during its life span.
    ///  </summary>
    ///  <returns>An integer that identifies this instance of an object.</returns>
    public int MyEntryAuditInfoUnique
    {
      get
      {
        return _MyEntryAuditInfoUnique;
      }
    }
    private bool _Disposed = false;
    /// <summary>
    /// The initializer itself increments CountCreated, so any constructor counts.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;

    #endregion
    #region Properties

    [System.ComponentModel.DataObjectField(true, true)]
    public Int64 AuditID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("AuditID", true);
        return _AuditID;
      }
    }

    public int ContentID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("ContentID", true);
        return _ContentID;
      }
    }

    public int DocID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocID", true);
        return _DocID;
      }
    }

    public DateTime DTS
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DTS", true);
        return _DTS;
      }
    }

    public string UserID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("UserID", true);
        return _UserID;
      }
    }

    public int DeleteStatus
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DeleteStatus", true);
        return _DeleteStatus;
      }
    }

    protected override object GetIdValue()
    {
      // The per-instance counter is the CSLA identity, so equal AuditIDs do not make two instances
      // equal.
      return MyEntryAuditInfoUnique;
    }
    #endregion
    #region Constructor
    /// <remarks>
    /// The empty constructor is marked protected to prevent direct
    /// creation of objects.
    /// </remarks>	
    protected EntryAuditInfo()
    {
      // Only this constructor caches itself. Reader-built instances are added through AddList.
      AddToCache(this);
    }

    private static int IncrementCountCreated{ get { return ++_CountCreated; } }
    private static int _CountCreated = 0;
    /// <summary>
    /// Returns number of times an instance of the EntryAuditInfo class was created, not including object deserialization if Remoting is used.
    /// </summary>
    public static int CountCreated { get { return _CountCreated; } }
    private static int _CountDisposed = 0;
    /// <summary>
    /// Returns number of Disposes of an instance of the EntryAuditInfo class....should equal CountCreated.
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    private static int _CountFinalized = 0;
    /// <summary>
    /// Returns number of times the destructor ran to "finalize" an instance of the EntryAuditInfo class, not including object deserialization if Remoting is used.
    /// </summary>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    /// <summary>
    /// The static cache keeps cached instances reachable, so only disposed ones can be finalized
    /// and counted here.
    /// </summary>
    ~EntryAuditInfo()
    {
      _CountFinalized++;
    }

    #region IDisposable Members
    /// <summary>
    /// Indicates that the object can now be moved to Gen 0 by Garbage Collection.
    /// </summary>
    public void Dispose()
    {

      // Dispose is safe to call more than once, and the disposal count moves only the first time.
      if (_Disposed)
      {
        return;
      }

      _CountDisposed++;
      _Disposed = true;
      RemoveFromCache(this);
      // An instance that was still pending has already been removed from the list above.
      if (!_CacheByPrimaryKey.ContainsKey(AuditID.ToString())) return;
      List<EntryAuditInfo> group = _CacheByPrimaryKey[AuditID.ToString()];
      while (group.Contains(this)) group.Remove(this);
      // Removing the empty group forces the next Get for this AuditID back to the database.
      if (group.Count == 0) _CacheByPrimaryKey.Remove(AuditID.ToString());
    }
    #endregion


    #endregion
    /// <summary>
    /// Retrieves a 'live' version of this instance from the database.
    /// </summary>
    public virtual EntryAudit Get()
    {
      // _Editable is set so HasBrokenRules reflects the loaded EntryAudit.
      return _Editable = EntryAudit.Get(_AuditID);
    }
    #region Static Refresh
    /// <summary>
    /// Called from the EntryAudit object to update values
    /// for items that may be calculated or whose values may not
    /// be known at the time of a save.   Note that each instance
    /// that was created and is still out there has its own values
    /// updated.
    /// </summary>
    /// <param name="tmp">A <see cref="EntryAudit"/> object</param>
    public static void Refresh(EntryAudit tmp)
    {
      string ob = tmp.AuditID.ToString();
      // Key pending instances first so none are skipped. An AuditID with no cached instance is
      // ignored.
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(ob))
      {
        foreach (EntryAuditInfo tmpl in _CacheByPrimaryKey[ob])
          tmpl.RefreshFields(tmp);
      }
    }

    /// <summary>
    /// This code is generated via template:
    /// FpmRefreshFields (Toggle strikethrough)
    /// </summary>
    protected virtual void RefreshFields(EntryAudit tmp)  //[startsnip FpmRefreshFields]
    {
      // AuditID stays as it is because the cache groups instances by it.
      _ContentID = tmp.ContentID;
      _DocID = tmp.DocID;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _DeleteStatus = tmp.DeleteStatus;
      // The hook sees the updated fields, and Changed fires only after it returns.
      _EntryAuditInfoExtension.Refresh(this);

      OnChange();
    }//[endsnip FpmRefreshFields]
    #endregion
    #region Root Data Access

    public static EntryAuditInfo Get(Int64 auditID)
    {
      try
      {
        // Cached instances are returned without querying the database.
        EntryAuditInfo tmp = GetCachedByPrimaryKey(auditID);
        if (tmp == null)
        {
          tmp =
            DataPortal.Fetch<EntryAuditInfo>(
              new PKCriteria(auditID));
          AddToCache(tmp);
				}
        // A missing row comes back as an instance with this marker, not an exception. It is
        // disposed so it leaves the cache, and null is returned.
        if (tmp.ErrorMessage == "No Record Found") { tmp.Dispose(); tmp = null; }
				return tmp;

      }
      catch (Exception ex)
      {
        // Callers see every failure here as DbCslaException.
        throw new DbCslaException("Error on EntryAuditInfo.Get", ex);
      }
    }

    internal EntryAuditInfo(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] EntryAuditInfo.Constructor", GetHashCode());
      try
      {
        ReadData(dr);
      }
      catch (Exception ex)
      { if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryAuditInfo.Constructor", ex); throw new DbCslaException("EntryAuditInfo.Constructor", ex); }
    }

    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] EntryAuditInfo.ReadData", GetHashCode());
      try
      {
        _AuditID = dr.GetInt64("AuditID");
        _ContentID = dr.GetInt32("ContentID");
        _DocID = dr.GetInt32("DocID");
        _DTS = dr.GetDateTime("DTS");
        // SafeDataReader returns an empty string for a null UserID.
        _UserID = dr.GetString("UserID");
        _DeleteStatus = dr.GetInt32("DeleteStatus");
      }
    	catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryAuditInfo.ReadData", ex);
        // The reader error is recorded on the instance before being rethrown.
        _ErrorMessage = ex.Message;
		                                     throw new DbCslaException("EntryAuditInfo.ReadData", ex);
      }
    }
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryAuditInfo.DataPortal_Fetch", GetHashCode());
      try
      {
      	using (SqlConnection cn = Database.WELDAZA_SqlConnection)
      	{ ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getEntryAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
    				cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // No row leaves the fields at their defaults and only sets the marker that the
              // static Get looks for.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
        	// The connection entry is removed only when executing on the client.
        	if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryAuditInfo.DataPortal_Fetch", ex);
          _ErrorMessage = ex.Message;
				throw new DbCslaException("EntryAuditInfo.DataPortal_Fetch", ex);
      }
    }
    #endregion
    #region SubClass Extension Support

    [Serializable]
    private class extensionBase  //[startsnip TriSubClsExBase]
    { //[startsnip TriSubClsExBaseRefresh] 
      /// <summary>
      /// Does nothing by default, and runs after each RefreshFields.
      /// </summary>
      public virtual void Refresh(EntryAuditInfo tmp) { }  //[endsnip]
    }//[endsnip TriSubClsExBase]

    [Serializable]
    private class EntryAuditInfoExtension : extensionBase { }  //[startsnip TriSubClassExtension ClassName="EntryAuditInfo"]
    private EntryAuditInfoExtension _EntryAuditInfoExtension = new EntryAuditInfoExtension(); //[endsnip TriSubClassExtension]
    #endregion

    /// <summary>
    /// This static member is used for logging.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
