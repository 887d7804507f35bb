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
  [Serializable(), System.ComponentModel.TypeConverter(typeof(DocumentAuditInfoConverter))]
  public class DocumentAuditInfo : ReadOnlyBase<DocumentAuditInfo>, IDisposable
  {
    #region Event Handler

    /// <summary>
    /// The Changed event is not saved by n-level undo. It is raised after RefreshFields has copied
    /// in new values from a saved DocumentAudit.
    /// </summary>
    [NotUndoable()]
    private DocumentAuditInfoEvent _Changed = null;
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
    public event DocumentAuditInfoEvent Changed
    {
      // This is a lock-free subscribe. If another thread changes _Changed between the read and the
      // CompareExchange, the loop reads it again and retries, so no concurrent handler is lost.
      add { DocumentAuditInfoEvent currentHandler; DocumentAuditInfoEvent newHandler; do { currentHandler = _Changed; newHandler = (DocumentAuditInfoEvent)Delegate.Combine(currentHandler, value); } while ((object)currentHandler != (object)System.Threading.Interlocked.CompareExchange(ref _Changed, newHandler, currentHandler)); }
      remove { DocumentAuditInfoEvent currentHandler; DocumentAuditInfoEvent newHandler; do { currentHandler = _Changed; newHandler = (DocumentAuditInfoEvent)Delegate.Remove(currentHandler, value); } while ((object)currentHandler != (object)System.Threading.Interlocked.CompareExchange(ref _Changed, newHandler, currentHandler)); }
    }
    #endregion

    public override string ToString()
    {
      // DeleteStatus 0 means live, and any other value appends "Deleted". For example, status 1
      // gives "UserID - DTS Deleted".
      return string.Format("{0} - {1} {2}", UserID, DTS, DeleteStatus == 0 ? "" : "Deleted");
    }

    #region Cache Routines

    /// <summary>
    /// This holds newly created instances that are not yet keyed. The protected constructor adds an
    /// instance here before AuditID is read, when AuditID is still 0. Keying is deferred to
    /// ConvertListToDictionary.
    /// </summary>
    private static List<DocumentAuditInfo> _CacheList = new List<DocumentAuditInfo>();
    /// <summary>
    /// The key is AuditID as a string. Each key holds a list because several live instances can
    /// share one AuditID, and Refresh updates all of them.
    /// </summary>
    private static Dictionary<string, List<DocumentAuditInfo>> _CacheByPrimaryKey = new Dictionary<string, List<DocumentAuditInfo>>();

    private void OnChange()
    {
      if (_Changed != null) _Changed(this);
    }
    /// <summary>
    /// Adds a DocumentAuditInfo object to the cache. 
    /// </summary>
    /// <param name="documentAuditInfo">A <see cref="DocumentAuditInfo"/> object</param>
    protected static void AddToCache(DocumentAuditInfo documentAuditInfo)
    {
      
      // Contains prevents duplicates when the constructor and Get both add the same instance.
      if (!_CacheList.Contains(documentAuditInfo))
        _CacheList.Add(documentAuditInfo);
    }

    /// <summary>
    /// Removes a DocumentAuditInfo object from the cache.
    /// </summary>
    /// <param name="documentAuditInfo">A <see cref="DocumentAuditInfo"/> object</param>
    protected static void RemoveFromCache(DocumentAuditInfo documentAuditInfo)
    {
      // A loop rather than a single Remove, so every occurrence is removed.
      while (_CacheList.Contains(documentAuditInfo))
        _CacheList.Remove(documentAuditInfo);
    }

    /// <summary>
    /// This must run before any lookup by AuditID. It drains _CacheList from the front into the
    /// keyed groups, and the list is always empty afterwards.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        DocumentAuditInfo tmp = _CacheList[0];
        string ob = tmp.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(ob))
        { _CacheByPrimaryKey[ob] = new List<DocumentAuditInfo>(); }
        _CacheByPrimaryKey[ob].Add(tmp);
        _CacheList.RemoveAt(0);
      }
    }
    /// <summary>
    /// Adds every item of a list to the cache.
    /// </summary>
    /// <param name="lst">A <see cref="DocumentAuditInfoList"/> object</param>
    internal static void AddList(DocumentAuditInfoList lst)
    {
      foreach (DocumentAuditInfo tmp in lst)
        AddToCache(tmp);
    }

    /// <summary>
    /// Retrieves an instance of <see cref="DocumentAuditInfo"/> from the cache
    /// </summary>
    /// <param name="auditID">The primary key of the <see cref="DocumentAuditInfo"/>
    /// object.</param>
    protected static DocumentAuditInfo GetCachedByPrimaryKey(Int64 auditID)
    {      	  
      // Pending instances are keyed first, so objects created since the last lookup can be found.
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
      /// that uniquely identifies the <see cref="DocumentAuditInfo" />.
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
        // This stays null until the instance Get() has loaded the editable object.
        if (_Editable != null) tmp = _Editable.HasBrokenRules;
        return tmp;
      }
    }

    private Int64 _AuditID;

    private int _DocID;
    
    private string _LibTitle = string.Empty;

    private byte[] _DocContent;
    
    private string _DocAscii = string.Empty;
    
    private string _Config = string.Empty;
    
    private DateTime _DTS = DateTime.MinValue;
    
    private string _UserID = string.Empty;
    
    private string _FileExtension = string.Empty;

    private int _DeleteStatus;
    
    protected DocumentAudit _Editable;
    /// <summary>
    /// Counter used to give each instance a unique value
    /// </summary>
    private static int _DocumentAuditInfoUnique = 0;
    /// <summary>
    /// The field initializer takes the next counter value, so identifiers start at 1 and are never
    /// reused within a process.
    /// </summary>
    private int _MyDocumentAuditInfoUnique = DocumentAuditInfoUnique;

    /// <summary>
    /// Each instance of an object has a unique value that 
    /// does not change during its life span.
    /// </summary>
    private static int DocumentAuditInfoUnique
    {
      get
      {
        return ++_DocumentAuditInfoUnique;
      }
    }

    /// <summary>
    /// Each instance of an object has a unique value that 
    /// does not change during its life span.
    ///  </summary>
    ///  <returns>An integer that identifies this instance of an object.</returns>
    public int MyDocumentAuditInfoUnique
    {
      get
      {
        return _MyDocumentAuditInfoUnique;
      }
    }
    private bool _Disposed = false;
    /// <summary>
    /// Initializing this field bumps CountCreated as a side effect. Keep it as an initializer so
    /// every constructor path counts.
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

    public int DocID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocID", true);
        return _DocID;
      }
    }

    public string LibTitle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("LibTitle", true);
        return _LibTitle;
      }
    }

    public byte[] DocContent
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocContent", true);
        return _DocContent;
      }
    }

    public string DocAscii
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocAscii", true);
        return _DocAscii;
      }
    }

    public string Config
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Config", true);
        return _Config;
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

    public string FileExtension
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FileExtension", true);
        return _FileExtension;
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
      // Identity comes from the per-instance counter, not AuditID. Two instances loaded for the
      // same audit row are therefore distinct objects.
      return MyDocumentAuditInfoUnique;
    }
    #endregion
    #region Constructor
    /// <remarks>
    /// The empty constructor is marked protected to prevent direct
    /// creation of objects.
    /// </remarks>	
    protected DocumentAuditInfo()
    {
      // Only this constructor adds to the cache. The reader constructor does not chain here, and
      // its objects enter through AddList.
      AddToCache(this);
    }

    private static int IncrementCountCreated{ get { return ++_CountCreated; } }
    private static int _CountCreated = 0;
    /// <summary>
    /// Returns number of times an instance of the DocumentAuditInfo class was created, not including object deserialization if Remoting is used.
    /// </summary>
    public static int CountCreated { get { return _CountCreated; } }
    private static int _CountDisposed = 0;
    /// <summary>
    /// Returns number of Disposes of an instance of the DocumentAuditInfo class....should equal CountCreated.
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    private static int _CountFinalized = 0;
    /// <summary>
    /// Returns number of times the destructor ran to "finalize" an instance of the DocumentAuditInfo class, not including object deserialization if Remoting is used.
    /// </summary>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    /// <summary>
    /// This only counts finalizations. The static cache lists hold strong references, so a cached
    /// instance is never finalized until Dispose removes it.
    /// </summary>
    ~DocumentAuditInfo()
    {
      _CountFinalized++;
    }

    #region IDisposable Members
    /// <summary>
    /// Indicates that the object can now be moved to Gen 0 by Garbage Collection.
    /// </summary>
    public void Dispose()
    {

      // A repeated Dispose returns early, so _CountDisposed is counted once per instance.
      if (_Disposed)
      {
        return;
      }

      _CountDisposed++;
      _Disposed = true;
      RemoveFromCache(this);
      // If the instance was never keyed, removing it from the pending list is enough.
      if (!_CacheByPrimaryKey.ContainsKey(AuditID.ToString())) return;
      List<DocumentAuditInfo> group = _CacheByPrimaryKey[AuditID.ToString()];
      while (group.Contains(this)) group.Remove(this);
      // An emptied group is dropped, so the next Get for this AuditID misses the cache and goes to
      // the database.
      if (group.Count == 0) _CacheByPrimaryKey.Remove(AuditID.ToString());
    }
    #endregion


    #endregion
    /// <summary>
    /// Retrieves a 'live' version of this instance from the database.
    /// </summary>
    public virtual DocumentAudit Get()
    {
      // The editable object is kept in _Editable so HasBrokenRules can report its rules.
      return _Editable = DocumentAudit.Get(_AuditID);
    }
    #region Static Refresh
    /// <summary>
    /// Called from the DocumentAudit object to update values
    /// for items that may be calculated or whose values may not
    /// be known at the time of a save.   Note that each instance
    /// that was created and is still out there has its own values
    /// updated.
    /// </summary>
    /// <param name="tmp">A <see cref="DocumentAudit"/> object</param>
    public static void Refresh(DocumentAudit tmp)
    {
      string ob = tmp.AuditID.ToString();
      // Pending instances are keyed first so they receive the refresh too. If no instance exists
      // for the AuditID, nothing happens.
      ConvertListToDictionary();
      if (_CacheByPrimaryKey.ContainsKey(ob))
      {
        foreach (DocumentAuditInfo tmpl in _CacheByPrimaryKey[ob])
          tmpl.RefreshFields(tmp);
      }
    }

    /// <summary>
    /// This code is generated via template:
    /// FpmRefreshFields (Toggle strikethrough)
    /// </summary>
    protected virtual void RefreshFields(DocumentAudit tmp)  //[startsnip FpmRefreshFields]
    {
      // AuditID is not copied because it is the cache key and cannot change.
      _DocID = tmp.DocID;
      _LibTitle = tmp.LibTitle;
      _DocContent = tmp.DocContent;
      _DocAscii = tmp.DocAscii;
      _Config = tmp.Config;
      _DTS = tmp.DTS;
      _UserID = tmp.UserID;
      _FileExtension = tmp.FileExtension;
      _DeleteStatus = tmp.DeleteStatus;
      // The extension hook runs after all fields are updated and before Changed is raised, so
      // handlers see final values.
      _DocumentAuditInfoExtension.Refresh(this);

      OnChange();
    }//[endsnip FpmRefreshFields]
    #endregion
    #region Root Data Access

    public static DocumentAuditInfo Get(Int64 auditID)
    {
      try
      {
        // A cache hit returns without a database call.
        DocumentAuditInfo tmp = GetCachedByPrimaryKey(auditID);
        if (tmp == null)
        {
          tmp =
            DataPortal.Fetch<DocumentAuditInfo>(
              new PKCriteria(auditID));
          AddToCache(tmp);
				}
        // When no row exists, Fetch returns an instance carrying this marker instead of throwing.
        // It is disposed to take it out of the cache, and the caller gets null.
        if (tmp.ErrorMessage == "No Record Found") { tmp.Dispose(); tmp = null; }
				return tmp;

      }
      catch (Exception ex)
      {
        // Every failure, including cache and portal errors, reaches the caller wrapped as
        // DbCslaException.
        throw new DbCslaException("Error on DocumentAuditInfo.Get", ex);
      }
    }

    internal DocumentAuditInfo(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] DocumentAuditInfo.Constructor", GetHashCode());
      try
      {
        ReadData(dr);
      }
      catch (Exception ex)
      { if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAuditInfo.Constructor", ex); throw new DbCslaException("DocumentAuditInfo.Constructor", ex); }
    }

    /// <summary>
    /// Reads a single row into the fields. Column names must match what the stored procedure
    /// returns.
    /// </summary>
    private void ReadData(SafeDataReader dr)
    {
      if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] DocumentAuditInfo.ReadData", GetHashCode());
      try
      {
        _AuditID = dr.GetInt64("AuditID");
        _DocID = dr.GetInt32("DocID");
        // SafeDataReader turns database nulls into empty strings, so string fields are never null
        // here.
        _LibTitle = dr.GetString("LibTitle");
        _DocContent = (byte[])dr.GetValue("DocContent");
        _DocAscii = dr.GetString("DocAscii");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        _FileExtension = dr.GetString("FileExtension");
        _DeleteStatus = dr.GetInt32("DeleteStatus");
      }
    	catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAuditInfo.ReadData", ex);
        // The message is kept on the instance before it is rethrown.
        _ErrorMessage = ex.Message;
		                                     throw new DbCslaException("DocumentAuditInfo.ReadData", ex);
      }
    }
    /// <summary>
    /// CSLA DataPortal invokes this method by reflection, so it can stay private.
    /// </summary>
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAuditInfo.DataPortal_Fetch", GetHashCode());
      try
      {
      	using (SqlConnection cn = Database.WELDAZA_SqlConnection)
      	{ ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getDocumentAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
    				cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // An empty result is not an error here. The marker is set and the method returns
              // normally, and the static Get checks for it.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);
            }
          }
        	// The connection entry is cleared only when running on the client.
        	if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAuditInfo.DataPortal_Fetch", ex);
          _ErrorMessage = ex.Message;
				throw new DbCslaException("DocumentAuditInfo.DataPortal_Fetch", ex);
      }
    }
    #endregion
    #region SubClass Extension Support

    [Serializable]
    private class extensionBase  //[startsnip TriSubClsExBase]
    { //[startsnip TriSubClsExBaseRefresh] 
      /// <summary>
      /// The default does nothing. RefreshFields calls this after every refresh.
      /// </summary>
      public virtual void Refresh(DocumentAuditInfo tmp) { }  //[endsnip]
    }//[endsnip TriSubClsExBase]

    [Serializable]
    private class DocumentAuditInfoExtension : extensionBase { }  //[startsnip TriSubClassExtension ClassName="DocumentAuditInfo"]
    private DocumentAuditInfoExtension _DocumentAuditInfoExtension = new DocumentAuditInfoExtension(); //[endsnip TriSubClassExtension]
    #endregion

    /// <summary>
    /// This static member is used for logging.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
