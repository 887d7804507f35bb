/*
 * Fetches grid audit rows from the database via CSLA's data portal into a read-only, bindable
 * list. The parameterless Get caches the full list in a static field, registers it and hooks item
 * Changed events. Get with a content id returns a new filtered list each call without that
 * registration or hooking. Both paths run a stored procedure through DataPortal_Fetch and add one
 * item per returned row, with list events suppressed during the load. Debug counters record how
 * many instances were created, disposed and finalized.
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
  /// Read-only list of <see cref="GridAuditInfo"/>.
	/// </summary>
	[Serializable()]
  [TypeConverter(typeof(GridAuditInfoListConverter))]
  public class GridAuditInfoList : ReadOnlyListBase<GridAuditInfoList, GridAuditInfo>, ICustomTypeDescriptor, IDisposable
  {
    /// <summary>
    /// Logger for this type, named from the reflected declaring type.
    /// </summary>
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #region Static

    /// <summary>
    /// Holds the full list after the first successful Get(); Reset sets it back to null.
    /// </summary>
    public static GridAuditInfoList _GridAuditInfoList = null;

    #region Get()

    /// <summary>
    /// Gets the cached read-only list of all <see cref="GridAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="GridAuditInfo"/>.</returns>
    public static GridAuditInfoList Get()
    {
      try
      {
        // Returns the cached instance, so changes seen through it are shared by all callers.
        if (_GridAuditInfoList != null)
          return _GridAuditInfoList;
        // The data portal builds the list and runs the parameterless fetch; only after that
        // succeeds is it registered, hooked and cached.
        GridAuditInfoList tmp = DataPortal.Fetch<GridAuditInfoList>();
        GridAuditInfo.AddList(tmp);
        tmp.AddEvents();
        _GridAuditInfoList = tmp;
        return tmp;
      }
      catch (Exception ex)
      {
        // Wraps any failure, including the fetch's own DbCslaException, in a new DbCslaException.
        throw new DbCslaException("Error on GridAuditInfoList.Get", ex);
      }
    }

    /// <summary>
    /// Clearing the field does not dispose the old list, whose handlers stay attached.
    /// </summary>
    public static void Reset()
    {
      _GridAuditInfoList = null;
    }

    #endregion

    #region Get(int contentID)

    /// <summary>
    /// Gets a read-only list of <see cref="GridAuditInfo"/>.
    /// </summary>
    /// <returns>A list of <see cref="GridAuditInfo"/>.</returns>
    public static GridAuditInfoList Get(Int32 contentID)
		{
      try
      {
        // This result is returned without AddList or AddEvents, so item Changed events raise no
        // ListChanged on it unless the caller calls AddEvents.
        GridAuditInfoList info = DataPortal.Fetch<GridAuditInfoList>(new ContentIDCriteria(contentID));
        return info;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on GridAuditInfoList.Get", ex);
      }
    }

		#endregion

    #region Constructor

    private GridAuditInfoList()
    { /* require use of factory methods */ }

    #endregion

    #region DataPortal_Fetch

    /// <summary>
    /// Loads the full <see cref="GridAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch()
    {
      // Keeps bound controls from receiving an event for each row during the load; events come
      // back on only after the whole read succeeds.
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GridAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getGridAudits";
            command.CommandTimeout = Database.DefaultTimeout;
            // CSLA's SafeDataReader supplies default values for null columns as each GridAuditInfo
            // is built from a row.
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              // Temporarily writable, because ReadOnlyListBase blocks Add while read-only.
              IsReadOnly = false;

              while (dr.Read())
                this.Add(new GridAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // The error is logged and then rethrown, wrapped, to the data portal.
        if (_MyLog.IsErrorEnabled) _MyLog.Error("GridAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("GridAuditInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Serializable criteria object for the data portal; its type selects the content-id fetch
    /// overload.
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
    /// Loads a <see cref="GridAuditInfoList"/> collection.
    /// </summary>
    private void DataPortal_Fetch(ContentIDCriteria criteria)
    {
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GridAuditInfoList.DataPortal_Fetch", this.GetHashCode());
      try
      {
        using (SqlConnection connection = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "getGridAuditsByContentID";
            // Sends the content id as @ContentID to the filtering procedure.
            command.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            command.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
            {
              IsReadOnly = false;

              while (dr.Read())
                this.Add(new GridAuditInfo(dr));

              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("GridAuditInfoList.DataPortal_Fetch", ex);
        throw new DbCslaException("GridAuditInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    #endregion

    #endregion

    /// <summary>
    /// Internal access to the base items, used for counting in GetProperties.
    /// </summary>
    internal IList<GridAuditInfo> Items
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
    /// Descriptors read their values from this list by item index.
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
      // Index-based descriptors, one per grid audit item; an empty list yields no properties.
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
      for (int i = 0; i < Items.Count; i++)
      {
        GridAuditInfoListPropertyDescriptor pd = new GridAuditInfoListPropertyDescriptor(this, i);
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
      // Subscribes tmp_Changed on each current item; a second call doubles the subscriptions.
      foreach (GridAuditInfo obj in this)
        obj.Changed += new GridAuditInfoEvent(tmp_Changed);
    }

    /// <summary>
    /// Maps the changed item to its position by reference and raises ItemChanged for that index.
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
    /// Evaluated for each new instance, so the shared count goes up and this list keeps its own
    /// sequence number.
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
    public static int CountNotDisposed
    {
      // Created minus disposed; for example, 4 created and 4 disposed gives 0.
      get { return _CountCreated - _CountDisposed; }
    }
    public static int CountNotFinalized
    {
      get { return _CountCreated - _CountFinalized; }
    }
    ~GridAuditInfoList()
    {
      _CountFinalized++;
    }
    public void Dispose()
    {
      // Makes Dispose count once, however often it is called.
      if (_Disposed)
        return;
      _CountDisposed++;
      _Disposed = true;
      // Detaches the item handlers; on a list where AddEvents was never called, such as one from
      // Get(contentID), removing the delegate changes nothing.
      foreach (GridAuditInfo obj in this)
        obj.Changed -= new GridAuditInfoEvent(tmp_Changed);
    }
    #endregion
  }
}
