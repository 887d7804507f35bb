using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// A generated child list of <see cref="ROFstAssociation"/> business objects.
  /// </summary>
  [TypeConverter(typeof(ROFstAssociationsConverter))] // converted to string via GetAttributes
  [Serializable()]
  public class ROFstAssociations : BusinessListBase<ROFstAssociations, ROFstAssociation>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
  {
    #region Business Methods
    public string ErrorMessage { get { return _ErrorMessage; } }
    private string _ErrorMessage = String.Empty;

    /// <summary>
    /// There is multiple overloading of this Property.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ROFstAssociation this[Association myAssociation]
    {
      get
      {
        // Linear scan by AssociationID that returns the first match, or null if none matches.
        foreach (ROFstAssociation RFA in this)
          if (RFA.AssociationID == myAssociation.AssociationID) return RFA;
        return null;
      }
    }

    /// <summary>
    /// needed so refactoring the Linq on this collection 
    ///   does not result in the list being copied.
    /// Used by LINQ expression
    /// </summary>
    public IList<ROFstAssociation> Items
    {
      get { return base.Items; }
    }

    /// <summary>
    /// There is multiple overloading of this method.
    /// </summary>
    /// <returns>Child object or Null if not in collection.</returns>
    public ROFstAssociation GetItem(Association myAssociation)
    {
      foreach (ROFstAssociation RFA in this)
        if (RFA.AssociationID == myAssociation.AssociationID) return RFA;
      return null;
    }
    /// <summary>
    ///  Add a new ROFstAssociation
    /// </summary>
    /// <param name="myDocVersion"></param>
    /// <returns></returns>
    public ROFstAssociation Add(DocVersion myDocVersion)
    {
      // Duplicates are judged by VersionID, and only among current items. A version that was
      // removed and is then added again in the same edit gets a new entry.
      if (!Contains(myDocVersion))
      {
        ROFstAssociation rOFstAssociation = ROFstAssociation.New(myDocVersion);
        this.Add(rOFstAssociation);
        return rOFstAssociation;
      }
      // A second link to the same DocVersion is refused with this exception.
      throw new System.InvalidOperationException("association already exists");
    }

    /// <summary>
    /// There is multiple overloading of this method.
    /// </summary>
    /// <param name="id"></param>
    public void Remove(Association myAssociation)
    {
      foreach (ROFstAssociation RFA in this)
      {
        if (RFA.AssociationID == myAssociation.AssociationID)
        {
          // The break is required. Remove changes the collection, and continuing the foreach would
          // throw.
          Remove(RFA);
          break;
        }
      }
    }
    /// <summary>
    /// There is multiple overloading of this method to Contains.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool Contains(Association myAssociation)
    {
      foreach (ROFstAssociation RFA in this)
        if (RFA.AssociationID == myAssociation.AssociationID) return true;
      return false;
    }

    public bool ContainsDeleted(Association myAssociation)
    {
      foreach (ROFstAssociation nAssociation in DeletedList)
        if (nAssociation.AssociationID == myAssociation.AssociationID) return true;
      return false;
    }

    public bool IsDirtyList(List<object> list)
    {
      // Deleted items that were stored make the list dirty. Items that were new when deleted never
      // reached the database and are ignored.
      foreach (ROFstAssociation Obj in DeletedList) if (!Obj.IsNew) return true;
      foreach (ROFstAssociation Obj in this) if (Obj.IsDirtyList(list)) return true;
      return false;
    }

    public override bool IsValid { get { return this.IsValidList(new List<object>()); } }

    public bool IsValidList(List<object> list)
    {
      // Only current items are validated. Entries in DeletedList are not checked.
      foreach (ROFstAssociation Obj in this)
      {
        if (!Obj.IsValidList(list))
        {
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// There is multiple overloading of this method.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool Contains(DocVersion myDocVersion)
    {
      // Compared by VersionID only, so a new link whose DocVersion has VersionID 0 matches any
      // other unsaved one.
      foreach (ROFstAssociation RFA in this)
        if (RFA.VersionID == myDocVersion.VersionID) return true;
      return false;
    }

    public bool ContainsDeleted(DocVersion myDocVersion)
    {
      foreach (ROFstAssociation nAssociation in DeletedList)
        if (nAssociation.VersionID == myDocVersion.VersionID) return true;
      return false;
    }

    /// <summary>
    /// Returns first child object that has BrokenRules.
    /// Current return value is checked for NULL.
    /// </summary>
    /// <value>Child</value>
    public IVEHasBrokenRules HasBrokenRules
    {
      get
      {
        IVEHasBrokenRules result = null;
        // Returns the first child with broken rules, in list order, or null when none has any.
        foreach (ROFstAssociation nAssociation in this)
          if ((result = nAssociation.HasBrokenRules) != null) return result;
        return result;
      }
    }

    public BrokenRulesCollection BrokenRules
    {
      get
      {
        IVEHasBrokenRules h = HasBrokenRules;
        return h == null ? null : h.BrokenRules;
      }
    }

    #endregion

    #region Factory Methods

    internal static ROFstAssociations New()
    { return new ROFstAssociations(); }
    internal static ROFstAssociations Get(SafeDataReader dr)
    { return new ROFstAssociations(dr); }
    /// <summary>
    /// Any failure, including from the data portal, reaches the caller wrapped in a
    /// DbCslaException.
    /// </summary>
    public static ROFstAssociations GetByROFstID(int rOFstID)
    {
      try
      {
        return DataPortal.Fetch<ROFstAssociations>(new ROFstIDCriteria(rOFstID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ROFstAssociations.GetByROFstID", ex);
      }
    }

    #endregion
    #region Data Access

    #region Implementation

    /// <summary>
    ///  this is Fetch from database
    /// </summary>
    /// <param name="dr"></param>
    internal ROFstAssociations(SafeDataReader dr)
    {
      MarkAsChild();
      Fetch(dr);
    }
    #endregion
    #region Constructor(s), Server-Side Code

    private ROFstAssociations() { MarkAsChild(); }

    #region Count Created and Destroyed (for testing)

    private static int IncrementCountCreated { get { return ++_CountCreated; } }
    public static int CountCreated { get { return _CountCreated; } }
    public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
    public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
    private int _CountWhenCreated = IncrementCountCreated;
    ~ROFstAssociations() { _CountFinalized++; }
    public void Dispose()
    {
      if (_Disposed) return;
      _CountDisposed++;
      _Disposed = true;
    }

    private static int _CountCreated = 0;
    private static int _CountDisposed = 0;
    private static int _CountFinalized = 0;
    private bool _Disposed = false;

    #endregion

    #region Fetch
    private void Fetch(SafeDataReader dr)
    {
      // ListChanged is off while rows are added, so bound controls get no event per row.
      RaiseListChangedEvents = false;
      while (dr.Read()) this.Add(ROFstAssociation.Get(dr));
      RaiseListChangedEvents = true;
    }

    [Serializable()]
    private class ROFstIDCriteria
    {
      private int _ROFstID;

      public ROFstIDCriteria(int rOFstID)
      { _ROFstID = rOFstID; }
      public int ROFstID
      {
        get { return _ROFstID; }
        set { _ROFstID = value; }
      }
    }

    private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    // this is called by ROFstAssociations.GetByROFstID
    private void DataPortal_Fetch(ROFstIDCriteria criteria)
    {
      // Events stay off during the load. They are turned back on only after the reader finishes
      // without error.
      RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROFstAssociations.DataPortal_FetchROFstID", GetHashCode());

      try
      {
        // The using blocks close the connection and the reader even when a row fails to load.
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = CommandType.StoredProcedure;
            // Each returned row must carry every column that ROFstAssociation.Fetch reads,
            // including the joined DocVersion_ columns.
            cm.CommandText = "getAssociationsByROFstID";
            cm.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              while (dr.Read()) this.Add(new ROFstAssociation(dr));
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("ROFstAssociations.DataPortal_FetchROFstID", ex);
        throw new DbCslaException("ROFstAssociations.DataPortal_Fetch", ex);
      }
      RaiseListChangedEvents = true;
    }
    #endregion

    #region Database Interaction (Server-Side)

    // called by ROFst
    // It is always called - even if none are IsDirty see Link ONE

    internal void Update(ROFst rOFst)
    {
      // Deletes run first and DeletedList is then cleared, so a later save does not repeat them.
      // Each child skips itself when it is not dirty.
      RaiseListChangedEvents = false;
      try
      {
        //Link ONE
        foreach (ROFstAssociation RFA in DeletedList) RFA.DeleteSelf(rOFst);
        DeletedList.Clear();
        foreach (ROFstAssociation RFA in this)
          if (RFA.IsNew) RFA.Insert(rOFst); else RFA.Update(rOFst);
      }
      finally { RaiseListChangedEvents = true; }
    }

      #endregion

      #endregion

    #endregion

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
    /// Grid edits are applied to this list itself.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    { return this; }
    /// <summary>
    /// Called to get the properties of this type. Returns properties with certain
    /// attributes. this restriction is not implemented here.
    /// </summary>
    /// <param name="attributes"></param>
    /// <returns></returns>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    { return GetProperties(); }
    /// <summary>
    /// Called to get the properties of this type.
    /// </summary>
    /// <returns></returns>
    public PropertyDescriptorCollection GetProperties()
    {
      // Create a collection object to hold property descriptors
      PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
      // Iterate the list 
      for (int i = 0; i < this.Items.Count; i++)
      {
        // Create a property descriptor for the item and add to the property descriptor collection
        ROFstAssociationsPropertyDescriptor pd = new ROFstAssociationsPropertyDescriptor(this, i);
        pds.Add(pd);
      }
      // return the property descriptor collection
      return pds;
    }
    #endregion
  }
}
