/*
 * Defines a CSLA editable business object for one document audit record, holding its content,
 * text, PDF bytes and metadata, and reads and writes it through SQL Server stored procedures. The
 * factories New, Get, MakeDocumentAudit and Delete go through CSLA's DataPortal, which calls the
 * DataPortal_ methods. Those methods open a connection and store it in
 * ApplicationContext.LocalContext["cn"]. SQLInsert, SQLUpdate and Update read the connection from
 * there, so it must be stored before they run. Each instance built by the protected constructor
 * goes into a static pending list, which is later moved into a dictionary keyed by AuditID; Get
 * checks that dictionary before the database, and Save and Dispose take instances back out. Save
 * collects the object before saving so DocumentAuditInfo.Refresh can be called for it afterward,
 * while static counters track creation, disposal and finalization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// The business object for the DocumentAudit Table.
  /// </summary>
  [Serializable]
  [TypeConverter(typeof(DocumentAuditConverter))]
  public class DocumentAudit : BusinessBase<DocumentAudit>, IDisposable, IVEHasBrokenRules
  {
    #region RefreshList
    /// <summary>
    /// Holds the instances collected by BuildRefreshList before a save and handed to
    /// DocumentAuditInfo.Refresh after it; it is replaced with a new list rather than cleared in
    /// place.
    /// </summary>
    private List<DocumentAudit> _RefreshDocumentAudits = new List<DocumentAudit>();
    /// <summary>
    /// Adds this object to the given list only when it has unsaved changes, so saving an unchanged
    /// object triggers no refresh call.
    /// </summary>
    private void AddToRefreshList(List<DocumentAudit> refreshDocumentAudits)
    {
      if (base.IsDirty)
        refreshDocumentAudits.Add(this);
    }

    private void ClearRefreshList()
    {
      _RefreshDocumentAudits = new List<DocumentAudit>();
    }

    /// <summary>
    /// Resets the list, then adds this object if it is dirty; Save calls this before base.Save so
    /// the dirty state is read as it was before saving.
    /// </summary>
    private void BuildRefreshList()
    {
      ClearRefreshList();
      AddToRefreshList(_RefreshDocumentAudits);
    }

    /// <summary>
    /// Calls DocumentAuditInfo.Refresh with each collected object, then empties the list so the
    /// next save starts with nothing carried over.
    /// </summary>
    private void ProcessRefreshList()
    {
      foreach (DocumentAudit o in _RefreshDocumentAudits)
      {
        DocumentAuditInfo.Refresh(o);
      }
      ClearRefreshList();
    }
    #endregion

    #region cache
    /// <summary>
    /// Newly constructed instances wait here until a lookup moves them into _CacheByPrimaryKey;
    /// both collections are static and shared by every instance.
    /// </summary>
    private static List<DocumentAudit> _CacheList = new List<DocumentAudit>();
    /// <summary>
    /// Keyed by AuditID as a string, e.g. AuditID 42 is stored under "42"; one key can hold several
    /// instances that have the same AuditID.
    /// </summary>
    private static Dictionary<string, List<DocumentAudit>> _CacheByPrimaryKey = new Dictionary<string, List<DocumentAudit>>();

    /// <summary>
    /// The Contains check keeps an instance from appearing twice in the pending list; it does not
    /// look in the dictionary.
    /// </summary>
    protected static void AddToCache(DocumentAudit documentAudit)
    {
      if (!_CacheList.Contains(documentAudit))
        _CacheList.Add(documentAudit);
    }

    /// <summary>
    /// Removes every occurrence from the pending list only; entries already moved into the
    /// dictionary are removed by RemoveFromDictionaries.
    /// </summary>
    protected static void RemoveFromCache(DocumentAudit documentAudit)
    {
      while (_CacheList.Contains(documentAudit))
        _CacheList.Remove(documentAudit);
    }

    /// <summary>
    /// Drains the pending list from the front, appending each instance to the dictionary list for
    /// its AuditID. The key is read at the moment of the move, so an AuditID that changes later
    /// leaves the instance under its old key.
    /// </summary>
    private static void ConvertListToDictionary()
    {
      while (_CacheList.Count > 0)
      {
        DocumentAudit documentAudit = _CacheList[0];
        string pk = documentAudit.AuditID.ToString();
        if (!_CacheByPrimaryKey.ContainsKey(pk))
        {
          _CacheByPrimaryKey[pk] = new List<DocumentAudit>();
        }
        _CacheByPrimaryKey[pk].Add(documentAudit);
        _CacheList.RemoveAt(0);
      }
    }

    /// <summary>
    /// Flushes pending instances first so objects created since the last lookup can be found, then
    /// returns the first instance stored under the key, or null when there is none.
    /// </summary>
    protected static DocumentAudit GetCachedByPrimaryKey(long auditID)
    {
      ConvertListToDictionary();
      string pk = auditID.ToString();
      if (_CacheByPrimaryKey.ContainsKey(pk))
        return _CacheByPrimaryKey[pk][0];

      return null;
    }
    #endregion

    #region Private Class Members

    /// <summary>
    /// One logger for the whole class, named after the declaring type.
    /// </summary>
    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Re-entrance flag for HasBrokenRules; because it is NonSerialized, it is not carried across a
    /// data portal trip and comes back as false.
    /// </summary>
    [NonSerialized]
    private bool _CheckingBrokenRules = false;

    /// <summary>
    /// Messages returned from the business object methods
    /// </summary>
    private string _ErrorMessage = string.Empty;

    /// <summary>
    /// Source of temporary keys for new objects; it starts at -1 and counts down, so unsaved
    /// objects get negative AuditIDs that differ from each other.
    /// </summary>
    private static int _nextAuditID = -1;

    private long _AuditID;
    private int _DocID;
    private string _LibTitle = string.Empty;
    private string _DocAscii = string.Empty;
    private string _Config = string.Empty;
    /// <summary>
    /// DateTime.MinValue is year 1, which is outside the 1753–9999 range the SQL methods check, so
    /// an unset DTS is left out of the insert and update parameters.
    /// </summary>
    private DateTime _DTS = DateTime.MinValue;
    private string _UserID = string.Empty;
    private string _FileExtension = string.Empty;
    /// <summary>
    /// The byte arrays have no initializer and stay null until they are set or read from the
    /// database.
    /// </summary>
    private byte[] _DocContent;
    private byte[] _DocPdf;
    private int _DeleteStatus;
    #endregion

    #region Properties

    /// <summary>
    /// Gets the ErrorMessage for the DocumentAudit.  This is only valid after a method that returns a DocumentAudit. 
    /// This is not the error message returned from the attempt to open the business object.
    /// Clients must handle the database error messages.
    /// </summary>
    public string ErrorMessage
    {
      // The value is set to the validation text by MakeDocumentAudit, to "No Record Found" by a
      // fetch that finds no row, and to the exception message by the data access methods.
      get { return _ErrorMessage; }
    }

    /// <summary>
    /// Post-decrement, so each read returns the current value and then lowers it, e.g. the first
    /// reads give -1, then -2, then -3.
    /// </summary>
    public static int NextAuditID
    {
      get { return _nextAuditID--; }
    }
    /// <summary>
    /// Marks AuditID as the primary key and an identity column for data-bound designers.
    /// </summary>
    [System.ComponentModel.DataObjectField(true, true)]
    public long AuditID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // Passing true makes CSLA throw when access is denied instead of returning false; every
        // getter and setter here does the same.
        CanReadProperty("AuditID", true);
        return _AuditID;
      }
    }

    public int DocID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocID", true);
        return _DocID;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DocID", true);
        // The object is marked changed only when the value differs, so assigning the same DocID
        // leaves IsDirty untouched.
        if (!_DocID.Equals(value))
        {
          _DocID = value;
          PropertyHasChanged();
        }
      } 
    }

    public string LibTitle
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("LibTitle", true);
        return _LibTitle;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("LibTitle", true);
        // Null is stored as an empty string, so the field is never null and the Equals call on it
        // cannot throw; the other string setters do the same.
        if (value == null) value = string.Empty;
        if (!_LibTitle.Equals(value))
        {
          _LibTitle = value;
          PropertyHasChanged();
        }
      } 
    }

    public byte[] DocContent
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocContent", true);
        return _DocContent;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DocContent", true);
        // Byte arrays are compared by reference. A new array with identical bytes still counts as
        // a change, but changing bytes inside the current array does not.
        if (_DocContent != value)
        {
          _DocContent = value;
          PropertyHasChanged();
        }
      } 
    }

    public string DocAscii
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocAscii", true);
        return _DocAscii;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DocAscii", true);
        if (value == null) value = string.Empty;
        if (!_DocAscii.Equals(value))
        {
          _DocAscii = value;
          PropertyHasChanged();
        }
      } 
    }

    public string Config
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("Config", true);
        return _Config;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("Config", true);
        if (value == null) value = string.Empty;
        if (!_Config.Equals(value))
        {
          _Config = value;
          PropertyHasChanged();
        }
      } 
    }

    public DateTime DTS
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DTS", true);
        return _DTS;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DTS", true);
        // DateTime.Equals compares ticks, so a value that differs by even one tick marks the
        // object changed.
        if (!_DTS.Equals(value))
        {
          _DTS = value;
          PropertyHasChanged();
        }
      } 
    }

    public string UserID
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("UserID", true);
        return _UserID;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("UserID", true);
        if (value == null) value = string.Empty;
        if (!_UserID.Equals(value))
        {
          _UserID = value;
          PropertyHasChanged();
        }
      } 
    }

    public string FileExtension
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("FileExtension", true);
        return _FileExtension;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("FileExtension", true);
        if (value == null) value = string.Empty;
        if (!_FileExtension.Equals(value))
        {
          _FileExtension = value;
          PropertyHasChanged();
        }
      } 
    }

    public byte[] DocPdf
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DocPdf", true);
        return _DocPdf;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DocPdf", true);
        if (_DocPdf != value)
        {
          _DocPdf = value;
          PropertyHasChanged();
        }
      } 
    }

    public int DeleteStatus
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        CanReadProperty("DeleteStatus", true);
        return _DeleteStatus;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        CanWriteProperty("DeleteStatus", true);
        if (!_DeleteStatus.Equals(value))
        {
          _DeleteStatus = value;
          PropertyHasChanged();
        }
      } 
    }

    public override bool IsDirty
    {
      get
      {
        // Passes straight through to CSLA's dirty flag, with no child objects involved.
        return base.IsDirty;
      }
    }

    public bool IsDirtyList(List<object> list)
    {
      // Answers from this object's own dirty flag alone, giving the same result as IsDirty.
      return base.IsDirty; 
    }

    public override bool IsValid
    {
      get
      {
        // a new object that has not been changed is treated as valid
        if (base.IsNew && !base.IsDirty) return true;
        
        // Reached only for objects that are old or have been changed, so a freshly created object
        // with empty required fields still reports valid.
        return base.IsValid;
      }
    }

    public bool IsValidList(List<object> list)
    {
      // a new object that has not been changed is treated as valid
      if (base.IsNew && !base.IsDirty) return true;
      
      // Applies the same rule as IsValid: new and unchanged counts as valid.
      return base.IsValid; 
    }

    protected override object GetIdValue()
    {
      // CSLA uses this value as the object's identity, so two instances with the same AuditID stay
      // distinct; the value is the per-instance counter drawn from DocumentAuditUnique.
      return _MyDocumentAuditUnique;
    }

	/// <summary>
	/// Returns null when there are no broken rules otherwise returns this object implementing the IVEHasBrokenRules interface.
	/// The Value of this null or the object is the count of the rules that are broken.
	/// It is an alias to the BrokenRules object that is normally called
	/// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        // Returns null if the property is entered again while a check is already running.
        if (_CheckingBrokenRules) return null;
        // A new, unchanged object reports no broken rules even when some fail, which matches
        // IsValid; otherwise any broken rule makes the property return this object.
        if ((base.IsDirty || !base.IsNew) && base.BrokenRulesCollection.Count > 0) return this;
        // From here the result is always null, with the re-entrance flag set and cleared around
        // it.
        try
        {
          _CheckingBrokenRules = true;
          IVEHasBrokenRules returnValue = null;
          return returnValue;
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
        // Returns the CSLA collection when HasBrokenRules is this object and null when it is null,
        // so callers get null rather than an empty collection.
        return this.Equals(hasBrokenRules) ? base.BrokenRulesCollection : hasBrokenRules != null ? hasBrokenRules.BrokenRules : null;
      }
    }

    protected override void AddBusinessRules()
    {
      // Length limits per property, e.g. LibTitle allows up to 2048 characters.
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("LibTitle", 2048));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("DocAscii", 1073741823));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
      // UserID and FileExtension are required, so a new object fails validation while they are
      // empty, which is their default, until they are set, for example through the five-argument
      // New.
      ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 200));
      ValidationRules.AddRule(CommonRules.StringRequired, "FileExtension");
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FileExtension", 20));

      // The extension hook runs after the built-in rules; DocumentAuditExtension as defined adds
      // nothing.
      _DocumentAuditExtension.AddValidationRules(ValidationRules);
    }

    /// <summary>
    /// Instance rules
    /// </summary>
    protected override void AddInstanceBusinessRules()
    {
      // Per-instance rules come only from the extension hook.
      _DocumentAuditExtension.AddInstanceValidationRules(ValidationRules);
    }
    #region Authorization Rules

    protected override void AddAuthorizationRules()
    {
      // Type-level authorization rules come only from the extension.
      _DocumentAuditExtension.AddAuthorizationRules(AuthorizationRules);

    }

    /// <summary>
    /// Instance authorization
    /// </summary>
    protected override void AddInstanceAuthorizationRules()
    {
      _DocumentAuditExtension.AddInstanceAuthorizationRules(AuthorizationRules);
    }

    /// <summary>
    /// These static checks guard the factory methods and Save; each returns true, so the security
    /// exceptions that depend on them are not thrown.
    /// </summary>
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
    #endregion
    #region extensionBase
    /// <summary>
    /// Empty virtual hooks; a derived class overrides them to add rules.
    /// </summary>
    [Serializable()]
    private class extensionBase
    {
      public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }

      public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
      {
      }

      public virtual void AddValidationRules(ValidationRules rules)
      {
      }

      public virtual void AddInstanceValidationRules(ValidationRules rules)
      {
      }
    }
    #endregion
    #region DocumentAuditExtension

    /// <summary>
    /// As a field initializer this runs before any base-class constructor code, so the extension
    /// already exists if rules are added during construction.
    /// </summary>
    private DocumentAuditExtension _DocumentAuditExtension = new DocumentAuditExtension();

    [Serializable()]
    private class DocumentAuditExtension : extensionBase
    {
    }
		#endregion
    #region Constructor

    protected DocumentAudit()
    { 
      // Every instance built through this constructor, including those made by DataPortal.Create
      // and Fetch, enters the pending list; its key is read later, when the list is converted.
      AddToCache(this);
    }

    #endregion
    #region Factory Methods

    /// <summary>
    /// Draws the next unique number when the instance is created, e.g. the first DocumentAudit
    /// since startup gets 1 and the next gets 2.
    /// </summary>
    private int _MyDocumentAuditUnique = DocumentAuditUnique;

    protected static int DocumentAuditUnique
    {
      // Pre-increment done through an assignment, so the property returns the value after adding
      // one.
      get { return _DocumentAuditUnique = _DocumentAuditUnique + 1; }
    }

    public int CurrentEditLevel
    {
      get
      {
        // Exposes CSLA's edit level, the depth of nested BeginEdit calls, so outside code can
        // inspect it.
        return EditLevel;
      }
    }
    public int MyDocumentAuditUnique
    {
      get
      {
        return _MyDocumentAuditUnique;
      }
    }

    /// <summary>
    /// First DocumentAudit created since last startup
    /// </summary>
    private static int _DocumentAuditUnique = 0;
    /// <summary>
    /// Lets Dispose do its work only once per instance.
    /// </summary>
    private bool _Disposed = false;
    /// <summary>
    /// Each instance raises the static creation count as it is built.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// Returns the count after incrementing, e.g. 0 becomes 1 for the first instance.
    /// </summary>
    private static int IncrementCountCreated   { get { return _CountCreated = _CountCreated + 1; } }
    /// <summary>
    /// DocumentAudits created since last startup
    /// </summary>    
    public static int CountCreated    { get { return _CountCreated; } }
    /// <summary>
    /// DocumentAudits that have not been disposed since last startup
    /// </summary>
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    /// <summary>
    /// DocumentAudits that have not been Finalized since last startup
    /// </summary>
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

    ~DocumentAudit()
    {
      // The finalizer only counts. While a static cache still holds an instance, it cannot be
      // finalized, so CountNotFinalized includes every cached instance.
      _CountFinalized++;
    }
    /// <summary>
    /// Generated because of db pooling to remove the DocumentAudit from the dictionaries, 
    /// </summary>
    public void Dispose()
    {
      // Later calls return at once, so each instance is counted once; e.g. 5 created and 2
      // disposed gives CountNotDisposed 3.
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
      RemoveFromDictionaries();
    }

    private void RemoveFromDictionaries()
    {
      RemoveFromCache(this);

      // Looks up by the current AuditID, so only the entry under that key is cleaned. A list left
      // empty has its key deleted.
      if(_CacheByPrimaryKey.ContainsKey(this.AuditID.ToString()))
      {
        List<DocumentAudit> list = _CacheByPrimaryKey[this.AuditID.ToString()];
        while(list.Contains(this)) list.Remove(this);
        if (list.Count == 0) _CacheByPrimaryKey.Remove(this.AuditID.ToString());
      }
    }

    /// <summary>
    /// Factory method. Creates a new <see cref="DocumentAudit"/> object.
    /// </summary>
    /// <returns>A reference to the created <see cref="DocumentAudit"/> object.</returns>
    public static DocumentAudit New()
    {
      // The authorization check runs before the data portal call; the security exception it throws
      // is not wrapped.
      if (!CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a DocumentAudit");
      try
      {
        // DataPortal.Create runs DataPortal_Create, which assigns a negative temporary AuditID and
        // checks the rules; any failure is wrapped in DbCslaException.
        return DataPortal.Create<DocumentAudit>();
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocumentAudit.New", ex);
      }
    }

    /// <summary>
    /// Factory method. Create a DocumentAudit with the required properties.
    /// </summary>
    /// <param name="docID"></param>
    /// <param name="dts"></param>
    /// <param name="userID"></param>
    /// <param name="fileExtension"></param>
    /// <param name="deleteStatus"></param>
    /// <returns>A reference to the created <see cref="DocumentAudit"/> object.</returns>
    public static DocumentAudit New(int docID, DateTime dts, string userID, string fileExtension, int deleteStatus)
    {
      // Values go through the property setters, so each change marks the object dirty and reruns
      // that property's rules.
      DocumentAudit documentAudit = New();
      documentAudit.DocID = docID;
      documentAudit.DTS = dts;
      documentAudit.UserID = userID;
      documentAudit.FileExtension = fileExtension;
      documentAudit.DeleteStatus = deleteStatus;
      return documentAudit;
    }

    /// <summary>
    /// Factory method. Creates a new <see cref="DocumentAudit"/> object, initializes it with default values 
    /// and saves it to the database.
    /// </summary>
    public static DocumentAudit MakeDocumentAudit(int docID, string libTitle, Byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension, Byte[] docPdf, int deleteStatus)
    {
      DocumentAudit documentAudit = DocumentAudit.New(docID, libTitle, docContent, docAscii, config, dts, userID, fileExtension, docPdf, deleteStatus);
      // Saves only when CSLA reports the object savable; otherwise the unsaved object is returned
      // with ErrorMessage listing the broken rules.
      if (documentAudit.IsSavable)
      documentAudit = documentAudit.Save();
      else
      {
        Csla.Validation.BrokenRulesCollection brokenRules = documentAudit.ValidationRules.GetBrokenRules();
        documentAudit._ErrorMessage = "Failed Validation:";
        foreach (Csla.Validation.BrokenRule br in brokenRules)
        {
          // Each broken rule adds a line, e.g. two broken rules give "Failed Validation:" followed
          // by two "\r\n\tFailure: " entries with their rule names.
          documentAudit._ErrorMessage = documentAudit._ErrorMessage + "\r\n\tFailure: " + br.RuleName;
        }
      }
      return documentAudit;
    }

    /// <summary>
    /// Factory method. Create a DocumentAudit with the required properties.
    /// </summary>
    /// <param name="docID"></param>
    /// <param name="libTitle"></param>
    /// <param name="docContent"></param>
    /// <param name="docAscii"></param>
    /// <param name="config"></param>
    /// <param name="dts"></param>
    /// <param name="userID"></param>
    /// <param name="fileExtension"></param>
    /// <param name="docPdf"></param>
    /// <param name="deleteStatus"></param>
    /// <returns>A reference to the created <see cref="DocumentAudit"/> object.</returns>
    public static DocumentAudit New(int docID, string libTitle, Byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension, Byte[] docPdf, int deleteStatus)
    {
      // Unlike the short overload, this also sets the optional text and byte fields; null strings
      // become empty through the setters.
      DocumentAudit documentAudit = New();
      documentAudit.DocID = docID;
      documentAudit.LibTitle = libTitle;
      documentAudit.DocContent = docContent;
      documentAudit.DocAscii = docAscii;
      documentAudit.Config = config;
      documentAudit.DTS = dts;
      documentAudit.UserID = userID;
      documentAudit.FileExtension = fileExtension;
      documentAudit.DocPdf = docPdf;
      documentAudit.DeleteStatus = deleteStatus;
      return documentAudit;
    }

    /// <summary>
    /// Factory method. Loads a <see cref="DocumentAudit"/> object, based on given parameters.
    /// </summary>
    /// <param name="auditID">The AuditID parameter of the DocumentAudit to fetch.</param>
    /// <returns>A reference to the fetched <see cref="DocumentAudit"/> object.</returns>
    public static DocumentAudit Get(long auditID)
    {
      if (!CanGetObject())
        throw new System.Security.SecurityException("User not authorized to view a DocumentAudit");
      try
      {
        // Checks the cache first; a hit returns without any database call.
        DocumentAudit documentAudit = GetCachedByPrimaryKey(auditID);
        if (documentAudit == null)
        {
          // On a miss the fetched object is added to the cache. Its constructor already listed it,
          // so AddToCache skips it if it is still in the pending list.
          documentAudit = DataPortal.Fetch<DocumentAudit>(new PKCriteria(auditID));
          AddToCache(documentAudit);
        }
        // Fetch leaves this message when the stored procedure returns no row; the empty object is
        // then disposed, which removes it from the caches, and null is returned.
        if (documentAudit.ErrorMessage == "No Record Found")
        {
          documentAudit.Dispose();
          documentAudit = null;
        }
        return documentAudit;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocumentAudit.Get", ex);
      }
    }

    /// <summary>
    /// Factory method. Loads a <see cref="DocumentAudit"/> object from the given SafeDataReader.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    /// <returns>A reference to the fetched <see cref="DocumentAudit"/> object.</returns>
    public static DocumentAudit Get(SafeDataReader dr)
    {
      // Reads the next row and returns null when there are no more; the instance is built by the
      // internal constructor.
      if (dr.Read())
        return new DocumentAudit(dr);
      return null;
    }

    #endregion Factory Methods
    #region Data Access

    /// <summary>
    /// Factory method. Loads a <see cref="DocumentAudit"/> object from the given SafeDataReader.
    /// The constructor is only used internally. 
    /// Static Get is used for interface access.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    internal DocumentAudit(SafeDataReader dr)
    {
      // Loads the fields and marks the object old; this constructor does not chain to the
      // protected one, so the instance is not put in the cache.
      ReadData(dr);
    }
    /// <summary>
    /// Criteria carried through the data portal to DataPortal_Fetch and DataPortal_Delete; it is
    /// Serializable so it can cross a remote portal.
    /// </summary>
    [Serializable()]
    protected class PKCriteria
    {
      private long _AuditID;

      public long AuditID
      {
        get { return _AuditID;}
      }

      public PKCriteria(long auditID)
      {
        _AuditID = auditID;
      }
    }

    /// <summary>
    /// Deletes the <see cref="DocumentAudit"/> with the given AuditID from the database.
    /// </summary>
    public static void Delete(long auditID)
    {
      if (!CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a DocumentAudit");
      try
      {
        // Deletes by key without loading the object; any cached instances with that AuditID stay
        // in the caches.
        DataPortal.Delete(new PKCriteria(auditID));
      }
      catch(Exception ex)
      {
        throw new DbCslaException("Error on DocumentAudit.Delete", ex);
      }
    }

	/// <summary>
	/// Saves an object to the database, whether it is new or 'old'
	/// and returns a (possibly new) object containing the saved values.
    /// Normally used after making changes to an object.
	/// </summary>
    public override DocumentAudit Save()
    {
      // if it gets here the object is either savable or deleted.
      if (base.IsDeleted && !CanDeleteObject())
        throw new System.Security.SecurityException("User not authorized to remove a DocumentAudit");
      // The checks run in the order delete, add, edit; since all three return true, none of them
      // throws here.
      if (base.IsNew && !CanAddObject())
        throw new System.Security.SecurityException("User not authorized to add a DocumentAudit");
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to update a DocumentAudit");

      try
      {
        // Collected before saving. After base.Save, this instance leaves the caches, the returned
        // one joins the pending list, and only then is the refresh run.
        BuildRefreshList();
        DocumentAudit returnValue = base.Save();
        RemoveFromDictionaries();
        AddToCache(returnValue);
        ProcessRefreshList();
        return returnValue;
      }
      catch (Exception ex)
      {
        // Failures inside the try, from the save or the cache and refresh steps, are wrapped; the
        // authorization exceptions above are thrown unwrapped.
        throw new DbCslaException("Error on CSLA Save", ex);
      }

    }
    #endregion

    #region DataPortal methods on the business object.

    /// <summary>
    /// Create is not overridable
    /// </summary>
    [RunLocal()]
    private void DataPortal_Create()
    {
      //must update property directly to prevent updating IsChanged flag
      _AuditID = NextAuditID;
      // Rules are checked right away, so broken-rule lists reflect the empty required fields from
      // the start.
      ValidationRules.CheckRules();
    }

    /// <summary>
    /// Used by the static fetch methods.
    /// </summary>
    /// <param name="dr"></param>
    private void ReadData(SafeDataReader dr)
    {
      // The hash code ties log lines to one instance.
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.ReadData", this.GetHashCode());
      try
      {
        _AuditID = dr.GetInt64("AuditID");
        _DocID = dr.GetInt32("DocID");
        _LibTitle = dr.GetString("LibTitle");
        // DocContent and DocPdf are read as raw values and cast to byte arrays.
        _DocContent = (byte [])dr.GetValue("DocContent");
        _DocAscii = dr.GetString("DocAscii");
        _Config = dr.GetString("Config");
        _DTS = dr.GetDateTime("DTS");
        _UserID = dr.GetString("UserID");
        _FileExtension = dr.GetString("FileExtension");
        _DocPdf = (byte [])dr.GetValue("DocPdf");
        _DeleteStatus = dr.GetInt32("DeleteStatus");

        // Marks the object as existing and clean; the assignments above bypass the setters, so
        // nothing has marked it dirty.
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.ReadData", ex);
        // Keeps the message on the object, then throws the wrapped exception.
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocumentAudit.ReadData", ex);
      }
    }

    /// <summary>
    /// Fetch is not overridable.
    /// </summary>
    /// <param name="criteria"></param>
    private void DataPortal_Fetch(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          // Stores the connection for code that runs while it is open; the entry is removed only
          // when running on the client.
          ApplicationContext.LocalContext["cn"] = cn;
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getDocumentAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // With no row, records "No Record Found" and returns with the fields at their
              // defaults; Get checks for this message.
              if (!dr.Read())
              {
                _ErrorMessage = "No Record Found";
                return;
              }
              ReadData(dr);

            }
          }
          // The no-row return skips this step, so on that path the context entry is left in place.
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.DataPortal_Fetch", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocumentAudit.DataPortal_Fetch", ex);
      }
    }
    /// <summary>
    /// Asks CSLA to run the method inside a System.Transactions scope.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Insert()
    {
  			try
			{

    			using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			    {
					  // SQLInsert reads the connection from LocalContext, so it must be stored
					  // first.
					  ApplicationContext.LocalContext["cn"] = cn;
					  SQLInsert();
					  if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
			  if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.DataPortal_Insert", ex);
			  _ErrorMessage = ex.Message;
			  throw new DbCslaException("DocumentAudit.DataPortal_Insert", ex);
			}
			finally           
			{
			  // Runs whether the insert succeeded or failed.
			  if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.DataPortal_Insert", this.GetHashCode());
			}

    }
    /// <summary>
    /// SQLInsert is ALWAYS a NEW Record!
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLInsert()
    {
      // A clean object is not written.
      if (!IsDirty) return;
      try
      {
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addDocumentAudit";
          cm.Parameters.AddWithValue("@DocID", _DocID);
          cm.Parameters.AddWithValue("@LibTitle", _LibTitle);
          cm.Parameters.AddWithValue("@DocContent", _DocContent);
          cm.Parameters.AddWithValue("@DocAscii", _DocAscii);
          cm.Parameters.AddWithValue("@Config", _Config);
          // Outside the SQL Server datetime range of 1753–9999, e.g. an unset DTS of year 1, the
          // stored procedure gets no @DTS parameter at all.
          if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
              cm.Parameters.AddWithValue("@DTS", _DTS);
          cm.Parameters.AddWithValue("@UserID", _UserID);
          cm.Parameters.AddWithValue("@FileExtension", _FileExtension);
          cm.Parameters.AddWithValue("@DocPdf", _DocPdf);
          cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);

          //Need to send the key back out as a parameter
          SqlParameter AuditIDOut = new SqlParameter("@newAuditID", System.Data.SqlDbType.BigInt);
          // The output parameter returns the key generated by the insert.
          AuditIDOut.Direction = ParameterDirection.Output;
          cm.Parameters.Add(AuditIDOut);

          cm.ExecuteNonQuery();
          // Replaces the negative temporary key with the key returned by the database.
          _AuditID = (long)cm.Parameters["@newAuditID"].Value;

        }

        // Marks the object old and clean, so a later save goes through update.
        MarkOld();
      	if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.SQLInsert", this.GetHashCode());
			}
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.SQLInsert", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocumentAudit.SQLInsert", ex);
      }
    }
    /// <summary>
    /// Static insert for callers that already hold a connection; the new key comes back through the
    /// ref parameter, and no object, cache or ErrorMessage is touched.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Add(SqlConnection cn, ref long auditID, int docID, string libTitle, Byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension, byte[] docPdf, int deleteStatus)
    {
	  // Logs 0 in place of an instance hash because there is no instance.
	  if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.Add", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "addDocumentAudit";
          cm.Parameters.AddWithValue("@DocID", docID);
          cm.Parameters.AddWithValue("@LibTitle", libTitle);
          cm.Parameters.AddWithValue("@DocContent", docContent);
          cm.Parameters.AddWithValue("@DocAscii", docAscii);
          cm.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999)
              cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          cm.Parameters.AddWithValue("@FileExtension", fileExtension);
          cm.Parameters.AddWithValue("@DocPdf", docPdf);
          cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);

          //Need to send the key back out as a parameter
          SqlParameter AuditIDOut = new SqlParameter("@newAuditID", System.Data.SqlDbType.BigInt);
          AuditIDOut.Direction = ParameterDirection.Output;
          cm.Parameters.Add(AuditIDOut);

          cm.ExecuteNonQuery();
          auditID = (long)cm.Parameters["@newAuditID"].Value;

        }
      }
      catch (Exception ex)
      {
		if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.Add", ex);
		throw new DbCslaException("DocumentAudit.Add", ex);
      }
    }
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_Update()
    {  
      // A clean object does nothing here, and no debug line is logged.
      if (!IsDirty)
        return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.DataPortal_Update", this.GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          ApplicationContext.LocalContext["cn"] = cn;
          SQLUpdate();
          if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
            ApplicationContext.LocalContext.Remove("cn");

        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.DataPortal_Update", ex);
        _ErrorMessage = ex.Message;
        // An exception whose message ends with "has been edited by another user." is swallowed,
        // with its text left in ErrorMessage, and the method returns normally; every other
        // exception is rethrown unwrapped.
        if (!ex.Message.EndsWith("has been edited by another user.")) //Concurrency rule
          throw ex;
      }
    }
    [Transactional(TransactionalTypes.TransactionScope)]
    internal void SQLUpdate()
    {
      if (!IsDirty)
        return;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.SQLUpdate", this.GetHashCode());
      try
      {
        // The connection comes from LocalContext, where DataPortal_Update stored it.
        SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
        if (IsDirty)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "updateDocumentAudit";
            //load the parameters so the fields update correctly
            cm.Parameters.AddWithValue("@AuditID", _AuditID);
            cm.Parameters.AddWithValue("@DocID", _DocID);
            cm.Parameters.AddWithValue("@LibTitle", _LibTitle);
            cm.Parameters.AddWithValue("@DocContent", _DocContent);
            cm.Parameters.AddWithValue("@DocAscii", _DocAscii);
            cm.Parameters.AddWithValue("@Config", _Config);
            if (_DTS.Year >= 1753 && _DTS.Year <= 9999)
                cm.Parameters.AddWithValue("@DTS", _DTS);
            cm.Parameters.AddWithValue("@UserID", _UserID);
            cm.Parameters.AddWithValue("@FileExtension", _FileExtension);
            cm.Parameters.AddWithValue("@DocPdf", _DocPdf);
            cm.Parameters.AddWithValue("@DeleteStatus", _DeleteStatus);

            // There are no output parameters here; AuditID is sent only as the key of the row to
            // update.
            cm.ExecuteNonQuery();
          }
        }
        // An exception from the command jumps to the catch and skips this line, so a swallowed
        // concurrency exception leaves the object dirty.
        MarkOld();
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.SQLUpdate", ex);
        _ErrorMessage = ex.Message;
        // Same message rule as DataPortal_Update, so a concurrency exception caught here never
        // reaches that method.
        if (!ex.Message.EndsWith("has been edited by another user.")) //Concurrency rule
          throw ex;
      }
    }

    /// <summary>
    /// Adds or updates the record through the static Add and Update methods.
    /// </summary>
    internal void Update()
    {
      // The caller must have set LocalContext["cn"]. New objects go to Add, which writes the new
      // key into _AuditID through ref; existing ones go to the static Update.
      if (!IsDirty)
        return;
      {
        if (IsDirty)
        {
          SqlConnection cn = (SqlConnection) ApplicationContext.LocalContext["cn"];
          if (IsNew)
            Add(cn, ref _AuditID, _DocID, _LibTitle, _DocContent, _DocAscii, _Config, _DTS, _UserID, _FileExtension, _DocPdf, _DeleteStatus);
          else
            Update(cn, ref _AuditID, _DocID, _LibTitle, _DocContent, _DocAscii, _Config, _DTS, _UserID, _FileExtension, _DocPdf, _DeleteStatus);
        }
        // Marks the object old after either path; an exception from Add or Update propagates and
        // skips this line.
        MarkOld();
      }
    }
    /// <summary>
    /// Static update on the caller's connection; auditID is passed by ref but is not assigned here.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Update(SqlConnection cn, ref long auditID, int docID, string libTitle, Byte[] docContent, string docAscii, string config, DateTime dts, string userID, string fileExtension, byte[] docPdf, int deleteStatus)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.Update", 0);
      try
      {
        using (SqlCommand cm = cn.CreateCommand())
        {
          cm.CommandType = CommandType.StoredProcedure;
          cm.CommandText = "updateDocumentAudit";
          //load the parameters so the fields update correctly
          cm.Parameters.AddWithValue("@AuditID", auditID);
          cm.Parameters.AddWithValue("@DocID", docID);
          cm.Parameters.AddWithValue("@LibTitle", libTitle);
          cm.Parameters.AddWithValue("@DocContent", docContent);
          cm.Parameters.AddWithValue("@DocAscii", docAscii);
          cm.Parameters.AddWithValue("@Config", config);
          if (dts.Year >= 1753 && dts.Year <= 9999)
              cm.Parameters.AddWithValue("@DTS", dts);
          cm.Parameters.AddWithValue("@UserID", userID);
          cm.Parameters.AddWithValue("@FileExtension", fileExtension);
          cm.Parameters.AddWithValue("@DocPdf", docPdf);
          cm.Parameters.AddWithValue("@DeleteStatus", deleteStatus);

          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.Update", ex);
        throw new DbCslaException("DocumentAudit.Update", ex);
      }
    }
    [Transactional(TransactionalTypes.TransactionScope)]
    protected override void DataPortal_DeleteSelf()
    {
      // Deletes by the object's current key, through the same method the static Delete reaches.
      DataPortal_Delete(new PKCriteria(_AuditID));
    }
    [Transactional(TransactionalTypes.TransactionScope)]
    private void DataPortal_Delete(PKCriteria criteria)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.DataPortal_Delete", this.GetHashCode());
      try
      {
        // Opens its own connection and does not use or set LocalContext["cn"], and no
        // CommandTimeout is set.
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deleteDocumentAudit";
            cm.Parameters.AddWithValue("@AuditID", criteria.AuditID);
            cm.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.DataPortal_Delete", ex);
        _ErrorMessage = ex.Message;
        throw new DbCslaException("DocumentAudit.DataPortal_Delete", ex);
      }
    }
    /// <summary>
    /// Static delete on the caller's connection; it leaves the caches and ErrorMessage untouched.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    public static void Remove(SqlConnection cn, long auditID)
    {
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAudit.Remove", 0);
      try
      {
      using (SqlCommand cm = cn.CreateCommand())
        {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "deleteDocumentAudit";
            cm.Parameters.AddWithValue("@AuditID", auditID);
          cm.ExecuteNonQuery();
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAudit.Remove", ex);
        throw new DbCslaException("DocumentAudit.Remove", ex);
      }
    }
		
    #endregion

  }
}
