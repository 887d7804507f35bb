/*
 * Holds two parallel CSLA child lists of transition records, one keyed by a range id and one by a
 * to-id, with the same shape. Each list is filled in one of two ways. A parent can hand it an open
 * SafeDataReader, or the public static getter can run a stored procedure through the data portal.
 * Lookups, removal and containment checks match children to a Transition by comparing
 * TransitionID. Validity and broken rules are taken from the children. Update(Item) writes changes
 * by deleting removed children first and then inserting new ones or updating existing ones. The
 * type-descriptor members and the converter let designers and grids show each element as a
 * property and show the list as a count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;			// TypeConverter, PropertyDescriptorCollection
using System.Reflection;				// MethodInfo

using Csla;
using Csla.Data;
using WELDAZA.CSLA.Library;
using Csla.Validation; // Used for the Validation Rules
using log4net;


namespace WELDAZA.CSLA.Library
{
  #region ItemTransitions_RangeID

  /// <summary>
  /// Child collection of ItemTransition_RangeID objects. The TypeConverter attribute sets the
  /// summary text shown when the list is viewed as a property.
  /// </summary>
  [Serializable()]
  [TypeConverter(typeof(ItemTransitions_RangeIDConverter))]
  public class ItemTransitions_RangeID : BusinessListBase<ItemTransitions_RangeID, ItemTransition_RangeID>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
  {
    string _ErrorMessage = string.Empty;
    public string ErrorMessage { get { return _ErrorMessage; } }

    #region IDisposable

    private bool _Disposed = false;
    /// <summary>
    /// Takes the running creation count when the instance is built, so each instance keeps its
    /// creation order; the third instance built stores 3.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    /// <summary>
    /// Pre-increment, so the first call returns 1 and the counter never stays at 0 once any
    /// instance exists.
    /// </summary>
    private static int IncrementCountCreated { get { return ++_CountCreated; } }

    /// <summary>
    /// Number of objects created
    /// </summary>
    public static int CountCreated { get { return _CountCreated; } }

    /// <summary>
    /// Number of objects not disposed.
    /// </summary>
    public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }

    /// <summary>
    /// Number of objects not garbage collected
    /// </summary>
    public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

    /// <summary>
    /// Runs only when the garbage collector finalizes the instance. CountNotFinalized drops only
    /// after collection, not after Dispose.
    /// </summary>
    ~ItemTransitions_RangeID()
    {
      _CountFinalized++;
    }

    /// <summary>
    /// Only adjusts counters. The _Disposed flag ensures repeated calls count once, so
    /// CountNotDisposed falls by exactly one per instance.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed)
        return;

      _CountDisposed++;
      _Disposed = true;
    }

    #endregion

    #region Collection Handling
    /// <summary>
    /// Linear scan over live children that returns the first child whose TransitionID matches. It
    /// returns null when nothing matches and does not look in DeletedList.
    /// </summary>
    public ItemTransition_RangeID this[Transition myTransition]
    {
      get
      {
        foreach (ItemTransition_RangeID child in this)
          if (child.TransitionID == myTransition.TransitionID)
            return child;

        return null;
      }
    }

    /// <summary>
    /// Exposes the underlying list. GetProperties and the converter read Count from it.
    /// </summary>
    public System.Collections.Generic.IList<ItemTransition_RangeID> Items
    {
      get { return base.Items; }
    }

    /// <summary>
    /// Same lookup as the Transition indexer, in method form: first match by TransitionID, or null.
    /// </summary>
    public ItemTransition_RangeID GetItem(Transition myTransition)
    {
      foreach (ItemTransition_RangeID child in this)
        if (child.TransitionID == myTransition.TransitionID)
          return child;

      return null;
    }

    /// <summary>
    /// The new child comes from ItemTransition_RangeID.New and is appended through the base Add. It
    /// is returned so the caller can set its fields. It stays new until Update inserts it.
    /// </summary>
    public ItemTransition_RangeID Add(Content myContent, Item myItemToID)
    {
      ItemTransition_RangeID ItemTransition_RangeID = WELDAZA.CSLA.Library.ItemTransition_RangeID.New(myContent, myItemToID);
      base.Add(ItemTransition_RangeID);
      return ItemTransition_RangeID;
    }

    /// <summary>
    /// Removes only the first match. The break matters because removing during foreach changes the
    /// list being enumerated. The base list's removal moves a child into DeletedList, so Update can
    /// delete it later.
    /// </summary>
    public void Remove(Transition myTransition)
    {
      foreach (ItemTransition_RangeID child in this)
      {
        if (child.TransitionID == myTransition.TransitionID)
        {
          Remove(child);
          break;
        }
      }
    }

    /// <summary>
    /// True only for a live child with the same TransitionID. Removed children are found with
    /// ContainsDeleted instead.
    /// </summary>
    public bool Contains(Transition myTransition)
    {
      foreach (ItemTransition_RangeID child in this)
        if (child.TransitionID == myTransition.TransitionID)
          return true;

      return false;
    }

    /// <summary>
    /// Searches children removed since the last Update, which are still waiting for DeleteSelf.
    /// </summary>
    public bool ContainsDeleted(Transition myTransition)
    {
      foreach (ItemTransition_RangeID child in DeletedList)
        if (child.TransitionID == myTransition.TransitionID)
          return true;
      return false;
    }

    /// <summary>
    /// Any deleted child that is not new means a pending database delete, so the list is dirty.
    /// Otherwise the answer comes from each child, and the same list argument is passed to every
    /// child unchanged.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      foreach (ItemTransition_RangeID child in DeletedList)
        if (!child.IsNew)
          return true;
      foreach (ItemTransition_RangeID child in this)
        if (child.IsDirtyList(list))
          return true;
      return false;
    }

    /// <summary>
    /// Validity is recomputed from the children on every read, starting with a fresh empty list.
    /// </summary>
    public override bool IsValid
    {
      get

      {
        return IsValidList(new List<object>());
      }

    }

    /// <summary>
    /// Stops at the first child that reports invalid. An empty list is valid.
    /// </summary>
    public bool IsValidList(List<object> list)
    {

      foreach (ItemTransition_RangeID myChild in this)
      {
        if (!myChild.IsValidList(list))
        {
          return false; // Got an invalid child, so *this* obj is not valid
        }
      }
      return true;

    }

    /// <summary>
    /// Returns the first child that reports broken rules, or null when none does or the list is
    /// empty.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules myStuff = null;
        foreach (ItemTransition_RangeID child in this)
          if ((myStuff = child.HasBrokenRules) != null) return myStuff;
        return myStuff;
      }
    }
    /// <summary>
    /// Returns only the broken rules of that first offending child, not a merged set from all
    /// children.
    /// </summary>
    public Csla.Validation.BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules myStuff = HasBrokenRules;
        return null == myStuff ? null : myStuff.BrokenRules;
      }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Empty child list for a parent that is creating new data.
    /// </summary>
    internal static ItemTransitions_RangeID New()
    {
      return new ItemTransitions_RangeID( );
    }
    /// <summary>
    /// Builds the list from a reader that the caller has already positioned. The caller keeps
    /// ownership of the reader.
    /// </summary>
    internal static ItemTransitions_RangeID Get(SafeDataReader dr)
    {
      return new ItemTransitions_RangeID(dr);
    }

    /// <summary>
    /// DataPortal.Fetch creates an instance and routes the RangeIDCriteria to the matching
    /// DataPortal_Fetch overload. Any failure, including database errors, reaches the caller
    /// wrapped in a DbCslaException.
    /// </summary>
    public static ItemTransitions_RangeID GetByRangeID(int rangeID)
    {
      try
      {
        return DataPortal.Fetch<ItemTransitions_RangeID>(new RangeIDCriteria(rangeID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ItemTransitions_RangeID.GetByRangeID", ex);
      }
    }

    /// <summary>
    /// Marking as child means this list is saved through its parent's Update, not on its own.
    /// </summary>
    private ItemTransitions_RangeID( ) 
    {
      // require use of factory methods
      MarkAsChild();
    }
 
    internal ItemTransitions_RangeID(SafeDataReader dr)
    {
      MarkAsChild();
      Fetch(dr);
    }
    /// <summary>
    /// Reads every remaining row and makes one child per row. List-changed events are off during
    /// the load so bound controls are not notified once per row.
    /// </summary>
    private void Fetch(SafeDataReader dr)
    {
      RaiseListChangedEvents = false;
      while (dr.Read())
        this.Add(ItemTransition_RangeID.Get(dr));
      RaiseListChangedEvents = true;
    }
    #endregion

    #region DataPortal Criteria

    /// <summary>
    /// Serializable so the data portal can carry the criteria to wherever DataPortal_Fetch runs.
    /// The criteria type is also what selects that overload.
    /// </summary>
    [Serializable]
    class RangeIDCriteria
    {
      private int _RangeID;

      public RangeIDCriteria(int rangeID)
      {
        _RangeID = rangeID;
      }

      public int RangeID
      {
        get { return _RangeID; }
        set { _RangeID = value; }
      }
    }
    #endregion

    #region DataPortal

    /// <summary>
    /// Runs the stored procedure with the range id as its only parameter and builds one child per
    /// returned row. The connection, command and reader are all disposed by the using blocks.
    /// </summary>
    private void DataPortal_Fetch(RangeIDCriteria criteria)
    {
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemTransitions_RangeID.DataPortal_FetchRangeID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getTransitionsByRangeID";
            cm.Parameters.AddWithValue("@RangeID", criteria.RangeID);
            // The timeout comes from the shared Database setting, not the ADO.NET default.
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // This path builds children with the child constructor, while the reader path in
              // Fetch uses ItemTransition_RangeID.Get.
              while (dr.Read())
                Add(new ItemTransition_RangeID(dr));
            }
          }
        }
      }
      catch (Exception ex)
      {
        // The error is logged here with the fetch name and then rethrown wrapped, so callers see a
        // DbCslaException rather than the raw SQL error.
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("ItemTransitions_RangeID.DataPortal_FetchRangeID", ex);
        throw new DbCslaException("ItemTransitions_RangeID.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }

    #endregion
    #region Update

    /// <summary>
    /// Saves the list for the given Item. Deletes run before inserts and updates, so a removed
    /// record is gone before a new one takes its place.
    /// </summary>
    internal void Update(Item item)
    {
      RaiseListChangedEvents = false;
      try
      {
        ItemTransition_RangeID item_RangeID;
        foreach (ItemTransition_RangeID item_RangeID_loopVariable in DeletedList)
        {
          item_RangeID = item_RangeID_loopVariable;
          item_RangeID.DeleteSelf(item);
        }
        // Cleared only after every DeleteSelf succeeds. If a delete throws, the list is kept and a
        // later save tries again.
        DeletedList.Clear();
        foreach (ItemTransition_RangeID item_RangeID_loopVariable in this)
        {
          item_RangeID = item_RangeID_loopVariable;
          // IsNew selects the operation. Children read from the database go to Update, and
          // children made by Add go to Insert.
          if (item_RangeID.IsNew)
            item_RangeID.Insert(item);
          else
            item_RangeID.Update(item);
        }
      }
      finally
      {
        // In a finally block so list-changed events come back on even when a child save throws.
        RaiseListChangedEvents = true;
      }
    }

    #endregion

    // Implementation of ICustomTypeDescriptor interface.

    #region ICustomTypeDescriptor impl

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
    /// Every descriptor returned by GetProperties is resolved against this list itself.
    /// </summary>
    public Object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    /// <summary>
    /// The attribute filter is ignored. The same per-element descriptors are returned either way.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return GetProperties();
    }

    /// <summary>
    /// Makes one descriptor per element index instead of per class property, so a property grid
    /// shows the children. With 3 children, descriptors are built for indexes 0, 1 and 2.
    /// </summary>
    public PropertyDescriptorCollection GetProperties()
    {
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

      for (int i = 0; i < Items.Count; i++)
      {
        ItemTransitions_RangeIDPropertyDescriptor pd = new ItemTransitions_RangeIDPropertyDescriptor(this, i);
        pds.Add(pd);
      }

      return pds;
    }

    #endregion
  }

  /// <summary>
  /// Descriptor for one element of ItemTransitions_RangeID, located by index through the base
  /// constructor. Item casts the base's stored element to the concrete child type.
  /// </summary>
  public class ItemTransitions_RangeIDPropertyDescriptor : obvolorListPropertyDescriptor
  {
    private ItemTransition_RangeID Item
    {
      get { return (ItemTransition_RangeID)_Item; }
    }

    public ItemTransitions_RangeIDPropertyDescriptor(ItemTransitions_RangeID collection, int index)
      : base(collection, index)
    {
    }
  }

  /// <summary>
  /// Expandable converter, so the list can be opened in a property grid. Its collapsed text is the
  /// element count.
  /// </summary>
  class ItemTransitions_RangeIDConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context,
                                     System.Globalization.CultureInfo culture,
                                     object value,
                                     Type destType)
    {
      // Only the string conversion of this list type is customised. A list of 3 children shows as
      // "3 Transitions_RangeID", and every other case falls through to the base converter.
      if (destType == typeof(String) && value is ItemTransitions_RangeID)
      {
        return ((ItemTransitions_RangeID)value).Items.Count.ToString() +
              " Transitions_RangeID";
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion

  #region ItemTransitions_ToID

  /// <summary>
  /// Child collection of ItemTransition_ToID objects. It has the same structure and rules as
  /// ItemTransitions_RangeID but is fetched by a to-id.
  /// </summary>
  [Serializable()]
  [TypeConverter(typeof(ItemTransitions_ToIDConverter))]
  public class ItemTransitions_ToID : BusinessListBase<ItemTransitions_ToID, ItemTransition_ToID>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
  {
    string _ErrorMessage = string.Empty;
    public string ErrorMessage { get { return _ErrorMessage; } }

    #region IDisposable

    private bool _Disposed = false;
    /// <summary>
    /// Creation order per instance for this type. These counters are separate statics, not shared
    /// with the range list.
    /// </summary>
    private int _CountWhenCreated = IncrementCountCreated;
    private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    private static int IncrementCountCreated { get { return ++_CountCreated; } }

    /// <summary>
    /// Number of objects created
    /// </summary>
    public static int CountCreated { get { return _CountCreated; } }

    /// <summary>
    /// Number of objects not disposed.
    /// </summary>
    public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }

    /// <summary>
    /// Number of objects not garbage collected
    /// </summary>
    public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

    ~ItemTransitions_ToID()
    {
      _CountFinalized++;
    }

    /// <summary>
    /// Only adjusts this type's counters, and the flag makes repeated calls count once.
    /// </summary>
    public void Dispose()
    {
      if (_Disposed)
        return;

      _CountDisposed++;
      _Disposed = true;
    }

    #endregion

    #region Collection Handling
    /// <summary>
    /// First live child with a matching TransitionID, or null. Deleted children are not searched.
    /// </summary>
    public ItemTransition_ToID this[Transition myTransition]
    {
      get
      {
        foreach (ItemTransition_ToID child in this)
          if (child.TransitionID == myTransition.TransitionID)
            return child;

        return null;
      }
    }

    public System.Collections.Generic.IList<ItemTransition_ToID> Items
    {
      get { return base.Items; }
    }

    public ItemTransition_ToID GetItem(Transition myTransition)
    {
      foreach (ItemTransition_ToID child in this)
        if (child.TransitionID == myTransition.TransitionID)
          return child;

      return null;
    }

    /// <summary>
    /// The new child is built by ItemTransition_ToID.New from the content and the range-side item,
    /// then appended. It is inserted on the next Update because it is new.
    /// </summary>
    public ItemTransition_ToID Add(Content myContent, Item myItemRangeID)
    {
      ItemTransition_ToID ItemTransition_ToID = WELDAZA.CSLA.Library.ItemTransition_ToID.New(myContent, myItemRangeID);
      base.Add(ItemTransition_ToID);
      return ItemTransition_ToID;
    }

    /// <summary>
    /// Removes only the first match and stops, because the list cannot change under an active
    /// foreach. The base removal moves the child into DeletedList.
    /// </summary>
    public void Remove(Transition myTransition)
    {
      foreach (ItemTransition_ToID child in this)
      {
        if (child.TransitionID == myTransition.TransitionID)
        {
          Remove(child);
          break;
        }
      }
    }

    public bool Contains(Transition myTransition)
    {
      foreach (ItemTransition_ToID child in this)
        if (child.TransitionID == myTransition.TransitionID)
          return true;

      return false;
    }

    public bool ContainsDeleted(Transition myTransition)
    {
      foreach (ItemTransition_ToID child in DeletedList)
        if (child.TransitionID == myTransition.TransitionID)
          return true;
      return false;
    }

    /// <summary>
    /// Dirty when a deleted child not created in this session must still be removed from the
    /// database, or when any live child reports dirty through the shared list.
    /// </summary>
    public bool IsDirtyList(List<object> list)
    {
      foreach (ItemTransition_ToID child in DeletedList)
        if (!child.IsNew)
          return true;
      foreach (ItemTransition_ToID child in this)
        if (child.IsDirtyList(list))
          return true;
      return false;
    }

    public override bool IsValid
    {
      get

      {
        return IsValidList(new List<object>());
      }

    }

    /// <summary>
    /// Short-circuits on the first invalid child. With no children the result is true.
    /// </summary>
    public bool IsValidList(List<object> list)
    {

      foreach (ItemTransition_ToID myChild in this)
      {
        if (!myChild.IsValidList(list))
        {
          return false; // Got an invalid child, so *this* obj is not valid
        }
      }
      return true;

    }

    /// <summary>
    /// First child with broken rules, or null. BrokenRules below reports that single child's
    /// collection.
    /// </summary>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules myStuff = null;
        foreach (ItemTransition_ToID child in this)
          if ((myStuff = child.HasBrokenRules) != null) return myStuff;
        return myStuff;
      }
    }
    public Csla.Validation.BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules myStuff = HasBrokenRules;
        return null == myStuff ? null : myStuff.BrokenRules;
      }
    }
    #endregion

    #region Constructors

    internal static ItemTransitions_ToID New()
    {
      return new ItemTransitions_ToID( );
    }

    internal static ItemTransitions_ToID Get(SafeDataReader dr)
    {
      return new ItemTransitions_ToID(dr);
    }

    /// <summary>
    /// Fetch through the data portal with ToIDCriteria, which selects the to-id DataPortal_Fetch
    /// overload. Errors come back wrapped as DbCslaException.
    /// </summary>
    public static ItemTransitions_ToID GetByToID(int toID)
    {
      try
      {
        return DataPortal.Fetch<ItemTransitions_ToID>(new ToIDCriteria(toID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ItemTransitions_ToID.GetByToID", ex);
      }
    }

    /// <summary>
    /// Private, so instances come only from New, Get, the reader constructor or the data portal.
    /// MarkAsChild ties saving to the parent.
    /// </summary>
    private ItemTransitions_ToID( ) 
    {
      // require use of factory methods
      MarkAsChild();
    }
 
    internal ItemTransitions_ToID(SafeDataReader dr)
    {
      MarkAsChild();
      Fetch(dr);
    }
    /// <summary>
    /// Loads one child per remaining reader row with change notification off, and turns it back on
    /// after the loop.
    /// </summary>
    private void Fetch(SafeDataReader dr)
    {
      RaiseListChangedEvents = false;
      while (dr.Read())
        this.Add(ItemTransition_ToID.Get(dr));
      RaiseListChangedEvents = true;
    }
    #endregion

    #region DataPortal Criteria

    [Serializable]
    class ToIDCriteria
    {
      private int _ToID;

      public ToIDCriteria(int toID)
      {
        _ToID = toID;
      }

      public int ToID
      {
        get { return _ToID; }
        set { _ToID = value; }
      }
    }

    #endregion

    #region DataPortal

    /// <summary>
    /// Calls the stored procedure with the to-id, adds a child for each row, logs any failure and
    /// rethrows it wrapped.
    /// </summary>
    private void DataPortal_Fetch(ToIDCriteria criteria)
    {
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemTransitions_ToID.DataPortal_FetchToID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "getTransitionsByToID";
            cm.Parameters.AddWithValue("@ToID", criteria.ToID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              while (dr.Read())
                Add(new ItemTransition_ToID(dr));
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("ItemTransitions_ToID.DataPortal_FetchToID", ex);
        throw new DbCslaException("ItemTransitions_ToID.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }

    #endregion

    #region Update

    /// <summary>
    /// Same save order as the range list: DeleteSelf for each removed child, clear the deleted set,
    /// then Insert or Update each live child depending on IsNew.
    /// </summary>
    internal void Update(Item item)
    {
      RaiseListChangedEvents = false;
      try
      {
        ItemTransition_ToID item_ToID;
        foreach (ItemTransition_ToID item_ToID_loopVariable in DeletedList)
        {
          item_ToID = item_ToID_loopVariable;
          item_ToID.DeleteSelf(item);
        }
        // Clearing after the deletes keeps the next save from deleting the same records again.
        DeletedList.Clear();
        foreach (ItemTransition_ToID item_ToID_loopVariable in this)
        {
          item_ToID = item_ToID_loopVariable;
          if (item_ToID.IsNew)
            item_ToID.Insert(item);
          else
            item_ToID.Update(item);
        }
      }
      finally
      {
        // Restores change notification whether or not a child save threw.
        RaiseListChangedEvents = true;
      }
    }

    #endregion

    // Implementation of ICustomTypeDescriptor interface.

    #region ICustomTypeDescriptor impl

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

    public Object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return GetProperties();
    }

    /// <summary>
    /// One descriptor per index; an empty list gives an empty collection, so a grid shows no rows.
    /// </summary>
    public PropertyDescriptorCollection GetProperties()
    {
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

      for (int i = 0; i < Items.Count; i++)
      {
        ItemTransitions_ToIDPropertyDescriptor pd = new ItemTransitions_ToIDPropertyDescriptor(this, i);
        pds.Add(pd);
      }

      return pds;
    }

    #endregion
  }

  /// <summary>
  /// Index-based descriptor for one ItemTransition_ToID element, with the lookup handled by the
  /// base class.
  /// </summary>
  public class ItemTransitions_ToIDPropertyDescriptor : obvolorListPropertyDescriptor
  {
    private ItemTransition_ToID Item
    {
      get { return (ItemTransition_ToID)_Item; }
    }

    public ItemTransitions_ToIDPropertyDescriptor(ItemTransitions_ToID collection, int index)
      : base(collection, index)
    {
    }
  }

  /// <summary>
  /// Shows the collapsed list as its count, for example "0 Transitions_ToID" for an empty list.
  /// Other conversions go to the base converter.
  /// </summary>
  class ItemTransitions_ToIDConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context,
                                     System.Globalization.CultureInfo culture,
                                     object value,
                                     Type destType)
    {
      if (destType == typeof(String) && value is ItemTransitions_ToID)
      {
        return ((ItemTransitions_ToID)value).Items.Count.ToString() +
              " Transitions_ToID";
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion

}
