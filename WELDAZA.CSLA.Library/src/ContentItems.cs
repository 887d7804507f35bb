using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Csla.Security;
using Csla.Validation;
using Database = WELDAZA.CSLA.Library.Database;
using System.Data.SqlClient;
using Csla.Data;
using log4net;
namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// ContentItems (editable child list).<br/>
  /// This is a generated <see cref="ContentItems"/> business object.
  /// The items of the collection are <see cref="ContentItem"/> objects.
  /// </summary>
  [Serializable()]
  [TypeConverter(typeof(ContentItemsConverter))]
  public class ContentItems : BusinessListBase<ContentItems, ContentItem>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
  {
    private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private string _ErrorMessage = string.Empty;
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
    }

    #region Business Methods

    /// <summary>
    /// Gets a given ContentItem item from the current collection object.
    /// </summary>
    /// <param name="myItem">The <see cref="Item"/> to find</param>
    /// <returns>A ContentItem object</returns>
    public ContentItem this[Item myItem]
    {
      get
      {
        // Matches by ItemID and returns the first match, or null when none is found. myItem must
        // not be null.
        foreach (ContentItem tmpItem in this)
        {
          if (tmpItem.ItemID == myItem.ItemID)
            return tmpItem;
        }
        return null;
      }
    }

    /// <summary>
    /// Returns a read only list of <see cref="ContentItem"/> objects.
    /// </summary>
    public IList<ContentItem> Items { get { return base.Items; } }

    /// <summary>
    /// Returns the <see cref="ContentItem"/> that corresponds to a specific <see cref="Item"/>.
    /// </summary>
    /// <param name="myItem">The <see cref="Item"/> to retrieve the <see cref="ContentItem"/> from.</param>
    /// <returns>The desired <see cref="ContentItem"/>.</returns>
    public ContentItem GetItem(Item myItem)
    {
      foreach (ContentItem CI in this)
        if (CI.ItemID == myItem.ItemID)
          return CI;
      return null;
    }

    /// <summary>
    /// Returns a new <see cref="ContentItem"/>
    /// </summary>
    public ContentItem Add()
    {
      // New entries are created through ContentItem.New, so each is a child whose rules are
      // already checked.
      ContentItem item = ContentItem.New();
      Add(item);
      return item;
    }

    /// <summary>
    /// Removes a <see cref="ContentItem"/> from the list.
    /// </summary>
    /// <param name="myItem">The <see cref="Item"/> whose <see cref="ContentItem"/> is removed.</param>
    public void Remove(Item myItem)
    {
      foreach (ContentItem CI in this)
      {
        if (CI.ItemID == myItem.ItemID)
        {
          // Removing an entry places it on DeletedList until the list is saved. The break is
          // required because changing the list inside foreach would throw on the next step.
          Remove(CI);
          break;
        }
      }
    }

    /// <summary>
    /// Returns a value indicating whether or not the collection contains 
    /// a given <see cref="ContentItem"/>.
    /// </summary>
    /// <param name="myItem">The <see cref="ContentItem"/> to check.</param>
    /// <returns>True,if the Item is in the collection. </returns>
    public bool Contains(Item myItem)
    {
      foreach (ContentItem CI in this)
        if (CI.ItemID == myItem.ItemID)
          return true;
      return false;
    }

    /// <summary>
    /// Returns a value indicating whether or not the collection's 
    /// DeletedList contains a given <see cref="ContentItem"/>.
    /// </summary>
    /// <param name="myItem">The <see cref="ContentItem"/> to check.</param>
    /// <returns>True, if the Item is on the deleted list.</returns>
    public bool ContainsDeleted(Item myItem)
    {
      // Looks only at entries removed but not yet saved.
      foreach (ContentItem CI in DeletedList)
        if (CI.ItemID == myItem.ItemID)
          return true;
      return false;
    }

    public bool IsDirtyList(List<object> list)
    {
      // A deleted entry that was never saved needs no database work, so only deleted existing rows
      // make the list dirty.
      foreach (ContentItem CI in DeletedList)
        if (!(CI.IsNew))
          return true;
      foreach (ContentItem CI in this)
        if (CI.IsDirtyList(list))
          return true;
      return false;
    }
    public override bool IsValid
    {
      // Uses the per-entry IsValidList, so untouched new entries do not make the list invalid. An
      // empty list is valid.
      get { return IsValidList(new List<object>()); }
    }
    public bool IsValidList(List<object> list)
    {
      foreach (ContentItem CI in this)
        if (!CI.IsValidList(list))
          return false;
      return true;
    }
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules tmpBroken = null;
        foreach (ContentItem tmpItem in this)
        {
          // Returns the first entry with broken rules, in list order.
          if ((tmpBroken = tmpItem.HasBrokenRules) != null) return tmpBroken;
        }
        return tmpBroken;
      }
    }
    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules HBRItem = HasBrokenRules;
        return HBRItem == null ? null : HBRItem.BrokenRules;
      }
    }
    #endregion

    #region Factory Methods

    /// <summary>
    /// Factory method. Creates a new <see cref="ContentItems"/> collection.
    /// </summary>
    /// <returns>A reference to the created <see cref="ContentItems"/> collection.</returns>
    internal static ContentItems New()
    {
      return new ContentItems();
    }

    internal static ContentItems Get(SafeDataReader dr)
    { return new ContentItems(dr); }

    [Serializable()]
    private class ContentIDCriteria
    {
      private int _ContentID;

      public ContentIDCriteria(int contentID)
      { _ContentID = contentID; }

      public int ContentID
      {
        get { return _ContentID; }
        set { _ContentID = value; }
      }
    }

    public static ContentItems GetByContentID(int contentID)
    {
      try
      {
        // The data portal calls DataPortal_Fetch with this criteria. Any failure reaches the
        // caller wrapped in a DbCslaException.
        return DataPortal.Fetch<ContentItems>(new ContentIDCriteria(contentID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ContentItems.GetByContentID", ex);
      }
    }

    #endregion

    #region Constructor
    private ContentItems() 
    {
      // A child list is saved through its parent's Update, not on its own.
      MarkAsChild();
    }
    internal ContentItems(SafeDataReader dr)
    {
      MarkAsChild();
      Fetch(dr);
    }

    #endregion

    #region Counting

    private static int _CountCreated = 0;
    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    private static int _CountDisposed = 0;
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    private static int _CountFinalized = 0;
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    #endregion
    #region IDisposable Members
    private bool _Disposed = false;
    private int _CountWhenCreated = IncrementCountCreated;

    ~ContentItems()
    {
      _CountFinalized++;
    }

    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
    }

    #endregion


    #region Data Access

    private void Fetch(SafeDataReader dr)
    {
      // List-changed events are off during the bulk load, so bound controls do not redraw once per
      // row.
      RaiseListChangedEvents = false;
      while (dr.Read())
        this.Add(ContentItem.Get(dr));
      RaiseListChangedEvents = true;
    }
    private void DataPortal_Fetch(ContentIDCriteria criteria)
    {
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled)
        _MyLog.DebugFormat("[{0}] ContentItems.DataPortal_FetchContentID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.CommandText = "getItemsByContentID";
            cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // Loads each row as in Fetch(dr), from the rows of getItemsByContentID.
              while (dr.Read())
                this.Add(ContentItem.Get(dr));           
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled)
          _MyLog.Error("ContentItems.DataPortal_FetchContentID", ex);
        throw new DbCslaException("ContentItems.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }

    /// <summary>
    /// Update the collection of <see cref="ContentItem"/> objects.
    /// </summary>
    internal void Update(Content content)
    {
      // Deletions run first, then inserts and updates. DeletedList is cleared only after every
      // DeleteSelf returns, so if one throws, the remaining deletions stay queued. The finally
      // block restores events even on error.
      RaiseListChangedEvents = false;
      try
      {
        // update (thus deleting) any deleted child objects
        foreach (ContentItem obj in DeletedList)
          obj.DeleteSelf(content);
        // now that they are deleted, remove them from memory too
        DeletedList.Clear();

        // add/update any current child objects
        foreach (ContentItem obj in this)
        {
          // New entries are inserted and existing ones updated. Each call returns early when the
          // entry is not dirty.
          if (obj.IsNew)
            obj.Insert(content);
          else
            obj.Update(content);
        }
      }
      finally
      {
        RaiseListChangedEvents = true;
      }
    }

    #endregion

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

    public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    public Object GetPropertyOwner(PropertyDescriptor pd)
    {
      // Every property described here belongs to this list itself.
      return this;
    }

    public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
    {
      // The attribute filter is ignored, so all entries are always returned.
      return GetProperties();
    }

    public PropertyDescriptorCollection GetProperties()
    {
      // Builds one property per entry, addressed by index. An empty list yields no properties.
      PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
      for (int i = 0; i < Items.Count; i++)
      {
        ContentItemsPropertyDescriptor pd = new ContentItemsPropertyDescriptor(this, i);
        pdc.Add(pd);
      }
      return pdc;
    }

    #endregion

  } //eofclass ContentItems
} //eofns WELDAZA.CSLA.Library
