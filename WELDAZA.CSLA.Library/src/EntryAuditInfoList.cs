/*
 * Reads entry audit rows through CSLA's data portal into a read-only list that can be bound to
 * controls. Two stored procedures feed it: one returns every entry audit and one filters by
 * content id. The full list is cached in a static field after the first successful Get() and is
 * dropped by Reset. Lists filtered by content id are fetched again on each call. After either
 * fetch the factory registers the list and attaches item Changed handlers, and Dispose later
 * detaches them; static counters record creations, disposals and finalizations.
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
  /// Read-only list of <see cref="EntryAuditInfo"/>.
	/// </summary>
	[Serializable()]
  [TypeConverter(typeof(EntryAuditInfoListConverter))]
  public class EntryAuditInfoList : ReadOnlyListBase<EntryAuditInfoList, EntryAuditInfo>, ICustomTypeDescriptor, IDisposable
  {
    /// <summary>
    /// Per-type logger obtained through reflection on the declaring type.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #region Static

    /// <summary>
    /// Public static cache; any code that assigns it directly bypasses Get's fetch and handler
    /// wiring.
    /// </summary>
    public static EntryAuditInfoList _EntryAuditInfoList = null;

    #region Get()

    /// <summary>
    /// Gets the cached read-only list of all <see cref="EntryAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="EntryAuditInfo"/>.</returns>
    public static EntryAuditInfoList Get()
    {
      try
      {
        // A non-null cache is returned as is, with no check against the database.
        if (_EntryAuditInfoList != null)
          return _EntryAuditInfoList;
        // The data portal creates the instance through the private constructor and calls the
        // parameterless DataPortal_Fetch.
        EntryAuditInfoList tmp = DataPortal.Fetch<EntryAuditInfoList>();
        EntryAuditInfo.AddList(tmp);
        tmp.AddEvents();
        _EntryAuditInfoList = tmp;
        return tmp;
      }
      catch (Exception ex)
      {
        // The fetch's own DbCslaException becomes the inner exception of this one.
        throw new DbCslaException("Error on EntryAuditInfoList.Get", ex);
      }
    }

    /// <summary>
    /// Forces the next Get() to read from the database; instances already returned are not
    /// disposed.
    /// </summary>
    public static void Reset()
    {
      _EntryAuditInfoList = null;
    }

    #endregion

    #region Get(int contentID)

    /// <summary>
    /// Gets a read-only list of <see cref="EntryAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="EntryAuditInfo"/>.</returns>
    public static EntryAuditInfoList Get(Int32 contentID)
		{
      try
      {
        // Per-content lists are not cached as the full list is, but their items are registered and
        // get Changed handlers, so item changes raise ListChanged on them too.
        EntryAuditInfoList info = DataPortal.Fetch<EntryAuditInfoList>(new ContentIDCriteria(contentID));
        EntryAuditInfo.AddList(info);
        info.AddEvents();
        return info;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on EntryAuditInfoList.Get", ex);
      }
    }

		#endregion

    #region Constructor

    /// <summary>
    /// Private so lists come only from the Get factories via the data portal.
    /// </summary>
    private EntryAuditInfoList()
    { /* require use of factory methods */ }

    #endregion

    #region DataPortal_Fetch

    /// <summary>
    /// Loads the full <see cref="EntryAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch()
    {
      // While false, each Add during the load raises no ListChanged; the flag is restored at the
      // end, on the success path only.
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getEntryAudits";
            command.CommandTimeout = Database.DefaultTimeout;
            // Each row is read through CSLA's SafeDataReader, which gives default values for
            // DBNull columns.
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              // The base list refuses Add while read-only, so the flag is dropped for the loop and
              // set again before the reader closes.
              IsReadOnly = false;

              while (dr.Read())
                this.Add(new EntryAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Logged before rethrowing, so the error is recorded even though the caller wraps it
        // again.
        if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("EntryAuditInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Carries the content id through the data portal; it is serializable so the criteria can
    /// travel to a remote portal, and its type picks the matching fetch overload.
    /// </summary>
    [Serializable()]
    protected class ContentIDCriteria
    {
      private int _ContentID;
      public int ContentID
      {
        get { return _ContentID; }
      }
      public ContentIDCriteria(int contentID)
      {
        _ContentID = contentID;
      }
    }

    /// <summary>
    /// Loads a <see cref="EntryAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch(ContentIDCriteria criteria)
    {
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getEntryAuditsByContentID";
            // The content id is sent as @ContentID to the filtering procedure; a content id with
            // no audits yields an empty list.
            command.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            command.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              IsReadOnly = false;

              while (dr.Read())
                this.Add(new EntryAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("EntryAuditInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    #endregion

    #endregion

    /// <summary>
    /// Gives assembly code index access to the underlying items, which the property descriptor loop
    /// counts.
    /// </summary>
    internal IList<EntryAuditInfo> Items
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
      // Builds one index-based descriptor per item, so a property grid shows each entry audit as
      // its own property; five items give indices 0 to 4.
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
      for (int i = 0; i < Items.Count; i++)
      {
        EntryAuditInfoListPropertyDescriptor pd = new EntryAuditInfoListPropertyDescriptor(this, i);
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
      // Not idempotent: each call subscribes the handler again on every item currently in the
      // list.
      foreach (EntryAuditInfo obj in this)
        obj.Changed += new EntryAuditInfoEvent(tmp_Changed);
    }

    /// <summary>
    /// Compares every position by reference; if the same item were stored twice, one change would
    /// raise ItemChanged for both indices.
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
    /// Runs for each new instance, incrementing the shared created count and keeping the resulting
    /// sequence number.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    /// <summary>
    /// A getter with a side effect: reading it increments the count and returns the new value.
    /// </summary>
    private static int IncrementCountCreated
    {
      get { return _CountCreated = _CountCreated + 1; }
    }
    public static int CountCreated
    {
      get { return _CountCreated; }
    }
    public static int CountNotDisposed
    {
      get { return _CountCreated - _CountDisposed; }
    }
    /// <summary>
    /// Created minus finalized; for example, 10 created and 7 finalized gives 3 still awaiting
    /// finalization.
    /// </summary>
    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }
    ~EntryAuditInfoList()
    {
      _CountFinalized++;
    }
    public void Dispose()
    {
      // A second Dispose returns here without counting again or removing handlers again.
      if (_Disposed)
        return;
      _CountDisposed++;
      _Disposed = true;
      // Unsubscribes with an equal delegate, detaching the handler AddEvents attached to each item
      // still in the list.
      foreach (EntryAuditInfo obj in this)
        obj.Changed -= new EntryAuditInfoEvent(tmp_Changed);
    }
    #endregion
  }
}
