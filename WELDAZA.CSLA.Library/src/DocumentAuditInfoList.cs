/*
 * Loads document audit rows from the database through CSLA's data portal into a read-only list
 * that can be bound to controls. The parameterless Get keeps one full list in a static field until
 * Reset clears it. Get with a document id fetches a new filtered list on every call. Both
 * factories call DataPortal.Fetch, which builds the list through the private constructor and runs
 * the matching DataPortal_Fetch. They then attach Changed handlers so that item changes show up as
 * ListChanged events, while static counters track how many lists were created, disposed and
 * finalized.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.Reflection;
using log4net;
using System.Collections;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Read-only list of <see cref="DocumentAuditInfo"/>.
  /// </summary>
  [Serializable()]
  [TypeConverter(typeof(DocumentAuditInfoListConverter))]
  public class DocumentAuditInfoList : ReadOnlyListBase<DocumentAuditInfoList, DocumentAuditInfo>, ICustomTypeDescriptor, IDisposable
  {
    /// <summary>
    /// Logger named after this type, which is resolved by reflection when the field is initialized.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #region Static

    /// <summary>
    /// Shared cache for the full list; while it is null, the next Get() call fetches from the
    /// database.
    /// </summary>
    public static DocumentAuditInfoList _DocumentAuditInfoList = null;

    #region Get()

    /// <summary>
    /// Gets the cached read-only list of all <see cref="DocumentAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="DocumentAuditInfo"/>.</returns>
    public static DocumentAuditInfoList Get()
    {
      try
      {
        // On a cache hit every caller receives the same instance, so all of them share one set of
        // items and handlers.
        if (_DocumentAuditInfoList != null)
          return _DocumentAuditInfoList;
        // Handlers are attached and the field is assigned only after the fetch succeeds, so a
        // failed fetch leaves the cache null and the next call tries again.
        DocumentAuditInfoList tmp = DataPortal.Fetch<DocumentAuditInfoList>();
        DocumentAuditInfo.AddList(tmp);
        tmp.AddEvents();
        _DocumentAuditInfoList = tmp;
        return tmp;
      }
      catch (Exception ex)
      {
        // A failure inside DataPortal_Fetch arrives here already wrapped in a DbCslaException, so
        // the caller receives it wrapped a second time.
        throw new DbCslaException("Error on DocumentAuditInfoList.Get", ex);
      }
    }

    /// <summary>
    /// Only clears the field: a list already handed out stays usable and keeps its handlers, and
    /// the next Get() loads a new one.
    /// </summary>
    public static void Reset()
    {
      _DocumentAuditInfoList = null;
    }

    #endregion

    #region Get(int docID)

    /// <summary>
    /// Gets a read-only list of <see cref="DocumentAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="DocumentAuditInfo"/>.</returns>
    public static DocumentAuditInfoList Get(Int32 docID)
    {
      try
      {
        // Lists fetched for one document are not cached as the full list is, but their items are
        // registered and get Changed handlers, so item changes raise ListChanged on them too.
        DocumentAuditInfoList info = DataPortal.Fetch<DocumentAuditInfoList>(new DocumentIDCriteria(docID));
        DocumentAuditInfo.AddList(info);
        info.AddEvents();
        return info;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on DocumentAuditInfoList.Get", ex);
      }
    }

    #endregion

    #region Constructor

    private DocumentAuditInfoList()
    { /* require use of factory methods */ }

    #endregion

    #region DataPortal_Fetch

    /// <summary>
    /// Loads the full <see cref="DocumentAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch()
    {
      // Stops ListChanged during loading so bound controls get no event for each added row; events
      // are turned back on only after the read completes without an exception.
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getDocumentAudits";
            command.CommandTimeout = Database.DefaultTimeout;
            // SafeDataReader is CSLA's reader wrapper that returns default values for DBNull
            // columns; each DocumentAuditInfo is built from the current row.
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              // ReadOnlyListBase rejects Add while IsReadOnly is true, so the flag is lowered only
              // for the loop and raised again afterwards so callers cannot change the list.
              IsReadOnly = false;

              // One item per row; a procedure that returns no rows leaves an empty list, not null.
              while (dr.Read())
                Add(new DocumentAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("DocumentAuditInfoList.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Serializable because the data portal may carry criteria to another process; the criteria
    /// type is what selects the DataPortal_Fetch overload below.
    /// </summary>
    [Serializable()]
    protected class DocumentIDCriteria
    {
      private int _DocID;
      public int DocID
      {
        get { return _DocID; }
      }
      public DocumentIDCriteria(int docID)
      {
        _DocID = docID;
      }
    }

    /// <summary>
    /// Loads a <see cref="DocumentAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch(DocumentIDCriteria criteria)
    {
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getDocumentAuditsByDocID";
            // The id goes to the stored procedure as @DocID; apart from that the load matches the
            // full fetch.
            command.Parameters.AddWithValue("@DocID", criteria.DocID);
            command.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              IsReadOnly = false;

              while (dr.Read())
                Add(new DocumentAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("DocumentAuditInfoList.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }

    #endregion

    #endregion

    /// <summary>
    /// Exposes the protected base item list inside the assembly, so code such as the index-based
    /// property descriptors can reach the items.
    /// </summary>
    internal IList<DocumentAuditInfo> Items
    {
      get { return base.Items; }
    }
    #region ICustomTypeDescriptor impl
    public String GetClassName()
    { return TypeDescriptor.GetClassName(this, true); }
    public AttributeCollection GetAttributes()
    { return TypeDescriptor.GetAttributes(this, true); }
    public String GetComponentName()
    { return TypeDescriptor.GetComponentName(this, true); }
    public TypeConverter GetConverter()
    { return TypeDescriptor.GetConverter(this, true); }
    public EventDescriptor GetDefaultEvent()
    { return TypeDescriptor.GetDefaultEvent(this, true); }
    public PropertyDescriptor GetDefaultProperty()
    { return TypeDescriptor.GetDefaultProperty(this, true); }
    public object GetEditor(Type editorBaseType)
    { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    { return TypeDescriptor.GetEvents(this, attributes, true); }
    public EventDescriptorCollection GetEvents()
    { return TypeDescriptor.GetEvents(this, true); }
    /// <summary>
    /// Property values are resolved against the list itself, because each descriptor addresses an
    /// item by its index.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    { return this; }
    /// <summary>
    /// Called to get the properties of this type. Returns properties with certain
    /// attributes. this restriction is not implemented here.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    { return GetProperties(); }
    /// <summary>
    /// Called to get the properties of this type.
    /// </summary>
    public PropertyDescriptorCollection GetProperties()
    {
      // One descriptor per item index: a list of three items yields descriptors for 0, 1 and 2,
      // and an empty list yields an empty collection.
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
      for (int i = 0; i < Items.Count; i++)
      {
        DocumentAuditInfoListPropertyDescriptor pd = new DocumentAuditInfoListPropertyDescriptor(this, i);
        pds.Add(pd);
      }
      return pds;
    }
    #endregion
    #region Event handler addition and cleanup

    /// <summary>
    /// Method used to ensure that events are occurring on this object, even after
    /// de-serialization
    /// </summary>
    public void AddEvents()
    {
      // Each call adds another subscription, so calling it twice on one list makes every item
      // change raise two ListChanged events.
      foreach (DocumentAuditInfo obj in this)
        obj.Changed += new DocumentAuditInfoEvent(tmp_Changed);
    }

    /// <summary>
    /// Finds the sender by reference and raises ItemChanged with its index; a change to the item at
    /// position 4 raises ItemChanged for index 4. The scan is linear in the list length.
    /// </summary>
    void tmp_Changed(object sender)
    {
      for(int i = 0; i < Count; i++)
	      if (this[i] == sender)
		      OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
    }
    #endregion
    #region Debugging and test Code

    private bool _Disposed = false;
    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// This initializer runs at construction, raises the shared created count and stores this
    /// instance's sequence number; the first list built gets 1.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static int IncrementCountCreated
    {
      get { return _CountCreated = _CountCreated + 1; }
    }
    public static int CountCreated
    {
      get { return _CountCreated; }
    }
    /// <summary>
    /// For example, 5 lists created and 2 disposed gives 3.
    /// </summary>
    public static int CountNotDisposed
    {
      get { return _CountCreated - _CountDisposed; }
    }
    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }
    /// <summary>
    /// The finalizer only counts; it does not detach the item handlers.
    /// </summary>
    ~DocumentAuditInfoList()
    {
      _CountFinalized++;
    }
    public void Dispose()
    {
      // The guard makes repeated calls count only once.
      if (_Disposed)
        return;
      _CountDisposed++;
      _Disposed = true;
      // Removing a newly created delegate works because delegates compare equal by target and
      // method, so this detaches the handler that AddEvents added.
      foreach (DocumentAuditInfo obj in this)
        obj.Changed -= new DocumentAuditInfoEvent(tmp_Changed);
    }
    #endregion
  }
}
