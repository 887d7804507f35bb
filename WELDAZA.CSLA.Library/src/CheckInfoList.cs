/*
 * Loads collections of CheckInfo snapshots through the CSLA data portal: either every check, or
 * those for one revision or one stage, each through its own stored procedure. Each factory
 * registers the loaded items with CheckInfo's cache and subscribes to their Changed events, so a
 * refresh of one snapshot becomes an ItemChanged notification at that item's index. Get keeps the
 * full list in a static field and returns it until Reset clears it, while the filtered factories
 * fetch again on every call. The list supplies its own type descriptor, which exposes one property
 * per item for property-grid display.
 */
namespace WELDAZA.CSLA.Library
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Data.SqlClient;
  using Csla;
  using Csla.Data;
  using System.Reflection;
  /// <summary>
  /// CheckInfoList (read only list).<br />
  /// This is a generated base class of <see cref="CheckInfoList"/> business object.
  /// </summary>
  [Serializable]
  [System.ComponentModel.TypeConverter(typeof(CheckInfoListConverter))]
  public class CheckInfoList: ReadOnlyListBase<CheckInfoList, CheckInfo>, ICustomTypeDescriptor, IDisposable
  {
    #region Business Methods

    /// <summary>
    /// Exposes the protected inner item list to the converter and descriptor code in this assembly.
    /// </summary>
    internal System.Collections.Generic.IList<CheckInfo> Items
    {
      get { return base.Items; }
    }

    /// <summary>
    /// Subscribes only the items present now, so it must run after loading; the factories call it
    /// straight after AddList.
    /// </summary>
    public void AddEvents()
    {
      foreach (CheckInfo checkInfo in this)
        checkInfo.Changed += new CheckInfoEvent(tmp_Changed);
    }
    /// <summary>
    /// Scans every index, so an item held at two positions raises one notification per position; a
    /// sender that is not in the list raises none.
    /// </summary>
    private void tmp_Changed(object sender)
    {
      for (int idx = 0; idx < Count; idx++)
        if (this[idx] == (sender))
          OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, idx));
    }

    #endregion

    #region Factory Methods
    #region Cache

    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;

    /// <summary>
    /// Each read bumps the shared count; the _CountWhenCreated initializer calls it once per new
    /// list.
    /// </summary>
    private static int IncrementCountCreated { get { return ++_CountCreated; } }

    public static int CountCreated { get { return _CountCreated; } }
    public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }
    public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }
    private bool _Disposed = false;
    private int _CountWhenCreated = IncrementCountCreated;
    ~CheckInfoList()
    {
      ++_CountFinalized;
    }

    /// <summary>
    /// The _Disposed flag makes repeat calls return at once. Removing a delegate for the same
    /// method and target detaches the handler that AddEvents added. Items stay in CheckInfo's
    /// cache.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed) return;
      ++_CountDisposed;
      _Disposed = true;
      foreach (CheckInfo checkInfo in this)
        checkInfo.Changed -= new CheckInfoEvent(tmp_Changed);
    }
    #endregion
    #region CheckInfoList

    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #region Factory Methods

    /// <summary>
    /// Factory method. Loads a <see cref="CheckInfoList"/> collection.
    /// </summary>
    public static CheckInfoList _CheckInfoList = null;
    /// <summary>
    /// Returns the stored full list when present, so later calls skip the database; after Reset the
    /// next call fetches again. If the fetch throws, the field stays null.
    /// </summary>
    public static CheckInfoList Get()
    {
      try
      {
        if (_CheckInfoList != null) return _CheckInfoList;
        CheckInfoList checkInfoList = DataPortal.Fetch<CheckInfoList>();
        // Registering the rows before returning lets CheckInfo.Get find them without another
        // query, and lets Refresh reach them.
        CheckInfo.AddList(checkInfoList);
        checkInfoList.AddEvents();
        _CheckInfoList = checkInfoList;
        return checkInfoList;
        }
        catch (Exception ex)
		{
		  throw new DbCslaException("Error on CheckInfoList.Get", ex);
		}
    }
    /// <summary>
    /// Only drops the reference; the old list and its items stay subscribed and cached until they
    /// are disposed.
    /// </summary>
    public static void Reset()
    {
      _CheckInfoList = null;
    }
    /// <summary>
    /// Fetches a new list on every call; nothing is kept in a static field, unlike Get.
    /// </summary>
    public static CheckInfoList GetByRevisionID(int revisionID)
    {
      try
      {
            CheckInfoList checkInfoList = DataPortal.Fetch<CheckInfoList>(
                new RevisionIDCriteria(revisionID));
        CheckInfo.AddList(checkInfoList);
        checkInfoList.AddEvents();
        return checkInfoList;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CheckInfoList.GetByRevisionID", ex);
      }
    }
    #region Criteria

    /// <summary>
    /// This criteria type tells the data portal to call the DataPortal_Fetch(RevisionIDCriteria)
    /// overload.
    /// </summary>
    [Serializable()]
    private class RevisionIDCriteria
    {
      public RevisionIDCriteria(int revisionID)
      {
        _RevisionID = revisionID;
      }

      private int _RevisionID;
      public int RevisionID
      {
        get { return _RevisionID; }
        set { _RevisionID = value; }
      }
    }
    #endregion

    /// <summary>
    /// Same flow as GetByRevisionID, but the criteria type leads to the getChecksByStageID fetch.
    /// </summary>
    public static CheckInfoList GetByStageID(int stageID)
    {
      try
      {
        CheckInfoList checkInfoList = DataPortal.Fetch<CheckInfoList>(
            new StageIDCriteria(stageID));
        CheckInfo.AddList(checkInfoList);
        checkInfoList.AddEvents();
        return checkInfoList;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on CheckInfoList.GetByStageID", ex);
      }
    }
    #region Criteria

    /// <summary>
    /// This criteria type tells the data portal to call the DataPortal_Fetch(StageIDCriteria)
    /// overload.
    /// </summary>
    [Serializable()]
    private class StageIDCriteria
    {
      public StageIDCriteria(int stageID)
      {
        _StageID = stageID;
      }

      private int _StageID;
      public int StageID
      {
        get { return _StageID; }
        set { _StageID = value; }
      }
    }
    #endregion

    #endregion

    #region Constructor

    /// <summary>
    /// Private, so new lists come only from the data portal through the factory methods.
    /// </summary>
    private CheckInfoList()
    { /* require use of factory method */
    }

    #endregion

    #region Data Access

    /// <summary>
    /// Loads a <see cref="CheckInfoList"/> collection from the database.
    /// </summary>
    private void DataPortal_Fetch()
    {
      // Turns off ListChanged during loading so that bound controls get no per-row events; they
      // are turned back on once loading ends.
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfoList.DataPortal_Fetch", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getChecks";
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // The list is read-only to callers, so the flag is lowered just while rows are added
              // and then raised again.
              IsReadOnly = false;
              // Adds one CheckInfo per row through the reader constructor, and an empty result
              // gives an empty list. Items built this way are not staged by themselves; the
              // factory's AddList call stages them.
              while (dr.Read())
                Add(new CheckInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (System.Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfoList.DataPortal_Fetch", e);
        throw new DbCslaException("CheckInfoList.DataPortal_Fetch", e);
      }
      RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Loads a <see cref="CheckInfoList"/> collection from the database, based on given criteria.
    /// </summary>
    /// <param name="criteria">The RevisionIDCriteria.</param>
    private void DataPortal_Fetch(RevisionIDCriteria criteria)
    {
      // Same steps as the unfiltered fetch, limited by the @RevisionID parameter.
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfoList.DataPortal_FetchRevisionID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getChecksByRevisionID";
            cm.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              IsReadOnly = false;
              while (dr.Read())
                Add(new CheckInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (System.Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfoList.DataPortal_FetchRevisionID", e);
        throw new DbCslaException("CheckInfoList.DataPortal_Fetch", e);
      }
      RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Loads a <see cref="CheckInfoList"/> collection from the database, based on given criteria.
    /// </summary>
    /// <param name="criteria">The StageIDCriteria.</param>
    private void DataPortal_Fetch(StageIDCriteria criteria)
    {
      // Same steps as the unfiltered fetch, limited by the @StageID parameter.
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] CheckInfoList.DataPortal_FetchStageID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getChecksByStageID";
            cm.Parameters.AddWithValue("@StageID", criteria.StageID);
            cm.CommandTimeout = Database.DefaultTimeout;

            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              IsReadOnly = false;
              while (dr.Read())
                Add(new CheckInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (System.Exception e)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("CheckInfoList.DataPortal_FetchStageID", e);
        throw new DbCslaException("CheckInfoList.DataPortal_Fetch", e);
      }
      RaiseListChangedEvents = true;
    }

    #endregion
    #endregion
    #endregion
    #region ICustomTypeDescriptor impl
    /// <summary>
    /// These members pass true as noCustomTypeDesc, so TypeDescriptor returns default metadata
    /// instead of calling back into this implementation.
    /// </summary>
    public String GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public String GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty(this, true);
    }

    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    /// <summary>
    /// The per-item properties built below belong to the list itself, so the list is their owner.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    /// <summary>
    /// Attribute filters are ignored, and the same set of per-item properties is returned.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return GetProperties();
    }
    #endregion
    #region Converter

    /// <summary>
    /// Builds one descriptor per item index, e.g. a list of 3 checks shows three properties for
    /// indexes 0, 1 and 2.
    /// </summary>
    public PropertyDescriptorCollection GetProperties()
    {
      PropertyDescriptorCollection retval =
        new PropertyDescriptorCollection(null);

      for (int i = 0; i < Items.Count; i++)
      {
        CheckInfoListPropertyDescriptor pd =
          new CheckInfoListPropertyDescriptor(this, i);
        retval.Add(pd);
      }
      return retval;
    }
    #endregion
  }

  /// <summary>
  /// Sums up a list as its item count, e.g. "3 Checks".
  /// </summary>
  internal class CheckInfoListConverter : System.ComponentModel.ExpandableObjectConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is CheckInfoList)
      {
        // Cast the value to an CheckInfoList type
        CheckInfoList pl = (CheckInfoList)value;

        return pl.Items.Count.ToString() + " Checks";
      }
      else
        // Allow the base class to convert
        return base.ConvertTo(context, culture, value, destType);
    }
  }

  /// <summary>
  /// Property descriptor for one list position; its Item casts the base class's _Item to CheckInfo.
  /// </summary>
  public class CheckInfoListPropertyDescriptor : obvolorListPropertyDescriptor
  {

    CheckInfo Item
    {
      get { return (CheckInfo)_Item; }
    }

    public CheckInfoListPropertyDescriptor(CheckInfoList collection, int index) :
      base(collection, index)
    {
    }
  }
}
