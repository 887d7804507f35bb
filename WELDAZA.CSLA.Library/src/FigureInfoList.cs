/*
 * Loads read-only collections of FigureInfo from SQL Server stored procedures through the CSLA
 * DataPortal, and lets a property grid browse them. Each factory method calls DataPortal.Fetch
 * with a criteria object, which routes to the private DataPortal_Fetch overload matching that
 * criteria type, then hands the filled list to FigureInfo.AddList and subscribes to each item's
 * Changed event. Only Get caches its result, in the static _FigureInfoList, until Reset clears it.
 * Static counters track how many lists were created, disposed and finalized, and the
 * ICustomTypeDescriptor members expose one property per item index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.ComponentModel;

using log4net;

using Csla;
using Csla.Validation;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// FigureInfoList (read only list).<br/>
	/// This is a generated <see cref="FigureInfoList"/> business object.
	/// </summary>
	/// <remarks>
	/// This class is a collection of <see cref="FigureInfo"/>.
	/// </remarks>
    [Serializable()]
    [TypeConverter(typeof (FigureInfoListConverter))]
    public class FigureInfoList : ReadOnlyListBase<FigureInfoList, FigureInfo>, ICustomTypeDescriptor, IDisposable
    {

      #region Business Methods

    /// <summary>
    /// Gives GetProperties direct access to the underlying item list from inside the assembly.
    /// </summary>
    internal IList<FigureInfo> Items
    {
      get { return base.Items; }
    }
    /// <summary>
    /// Subscribes this list to each current item's Changed event, so it must run after loading;
    /// items added later are not hooked, and Dispose removes these handlers.
    /// </summary>
    public void AddEvents()
    {
      foreach (FigureInfo tmp in this)
        tmp.Changed += new FigureInfoEvent(tmp_Changed);
    }
    /// <summary>
    /// Finds the sender by reference, not equality, and raises ItemChanged with its index so bound
    /// controls refresh that row; for example, a change in the item at index 3 of 10 raises one
    /// event with index 3, and an item present twice raises one event per position.
    /// </summary>
    void tmp_Changed(object sender)
    {
      for (int i = 0; i < Count; i++)
      {
        if (this[i] == sender)
          OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
      }
    }
      #endregion // Business Methods

     //a way to track create, dispose, and finalize
     private bool _Disposed = false;
     /// <summary>
     /// Each new instance takes the incremented total as its creation number, so the third list
     /// created gets 3.
     /// </summary>
     private int _CountWhenCreated = IncrementCountCreated;
     private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

     private static int IncrementCountCreated { get { return _CountCreated += 1; } }
     public static int CountCreated { get { return _CountCreated; } }
     /// <summary>
     /// Lists created minus lists disposed; with 5 created and 2 disposed this returns 3.
     /// </summary>
     public static int CountNotDisposed { get { return _CountCreated - _CountDisposed;} }
     public static int CountNotFinalized { get { return _CountCreated - _CountFinalized;} }
     private static int _CountCreated = 0;
     private static int _CountDisposed = 0;
     private static int _CountFinalized = 0;
     /// <summary>
     /// Counts finalization only; it does not unhook events or touch _Disposed.
     /// </summary>
     ~FigureInfoList() { _CountFinalized++; }
     public void Dispose()
     {
       // Guards against double counting, so a second Dispose call returns without changing
       // _CountDisposed.
       if (_Disposed) return;
       _CountDisposed++;
       _Disposed=true;
       // Removes the handlers added by AddEvents so the items no longer call back into this list.
       foreach(FigureInfo temp in this)
       {
         temp.Changed -=new FigureInfoEvent(tmp_Changed);
       }
     }

      #region Factory Methods

      /// <summary>
      /// Returns the cached list when one exists, so later calls see the same instance until Reset
      /// is called; any failure, including a fetch error, is wrapped in DbCslaException.
      /// </summary>
      public static FigureInfoList Get()
      {
        try
        {
          if (_FigureInfoList != null)
            return _FigureInfoList;
          // With no criteria, the DataPortal runs the parameterless DataPortal_Fetch, which loads
          // every row from getFigures.
          FigureInfoList temp = DataPortal.Fetch<FigureInfoList>();
          FigureInfo.AddList(temp);
          temp.AddEvents();
          // The list is cached only after AddList and AddEvents succeed, so a failed load leaves
          // the cache empty and the next call retries.
          _FigureInfoList = temp;
          return temp;
        }
        catch (Exception ex)
        {
          throw new DbCslaException("Error on FigureInfoList.Get", ex);
        }
      }
      /// <summary>
      /// Clears the cache so the next Get reloads from the database; lists already handed out
      /// remain in use by their holders.
      /// </summary>
      public static void Reset()
        {
            _FigureInfoList = null;
        }
    /// <summary>
    /// Shared cache for Get; being public, other code can also read or replace it directly.
    /// </summary>
    public static FigureInfoList _FigureInfoList = null;


      /// <summary>
      /// Unlike Get, this and the other filtered factories fetch a fresh list on every call and do
      /// not cache it.
      /// </summary>
      public static FigureInfoList GetByROFstID(int rOFstID)
        {
            try
            {
                FigureInfoList temp = DataPortal.Fetch<FigureInfoList>(new ROFstIDCriteria(rOFstID));
                FigureInfo.AddList(temp);
                temp.AddEvents();
                return temp;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on FigureInfoList.GetByROFstID", ex);
            }
        }

    public static FigureInfoList GetByImageID(int imageID)
    {
      try
      {
        FigureInfoList temp = DataPortal.Fetch<FigureInfoList>(new ImageIDCriteria(imageID));
        FigureInfo.AddList(temp);
        temp.AddEvents();
        return temp;
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on FigureInfoList.GetByImageID", ex);
      }
    }

      /// <summary>
      /// Runs a stored procedure named for adding figures, then returns the rows it yields as the
      /// list; imageIDs is passed as one string parameter unchanged.
      /// </summary>
      public static FigureInfoList AddByROFstIDImageIDs(int rOFstID, string imageIDs)
      {
        try
        {
          FigureInfoList temp = DataPortal.Fetch<FigureInfoList>(new AddByROFstIDImageIDCriteria(rOFstID, imageIDs));
          FigureInfo.AddList(temp);
          temp.AddEvents();
          return temp;
        }
        catch (Exception ex)
        {
          throw new DbCslaException("Error on FigureInfoList.AddByROFstIDImageIDs", ex);
        }
      }
      #endregion

        #region Constructor

    /// <summary>
    /// Carries both arguments through the DataPortal so the fetch overload taking this type is
    /// selected.
    /// </summary>
    [Serializable()]
    private class AddByROFstIDImageIDCriteria
    {
      private int _ROFstID;
      private string _ImagedIDs;

      public int ROFstID
      {
        get { return _ROFstID; }
      }

      public string ImagedIDs
      {
        get { return _ImagedIDs; }
      }

      public AddByROFstIDImageIDCriteria(int rOFstID, string imagedIDs)
      {
        _ROFstID = rOFstID;
        _ImagedIDs = imagedIDs;
      }
    }

    /// <summary>
    /// Loads the rows returned by addFiguresByROFstIDandImageIDs for the given ROFstID and image id
    /// string.
    /// </summary>
    private void DataPortal_Fetch(AddByROFstIDImageIDCriteria criteria)
    {
      // Suppresses a ListChanged event for every Add during loading; it is turned back on only
      // when the load completes without an exception.
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfoList.DataPortal_FetchROFstID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.CommandText = "addFiguresByROFstIDandImageIDs";
            cm.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
            cm.Parameters.AddWithValue("@ImageIDs", criteria.ImagedIDs);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              // ReadOnlyListBase rejects Add while IsReadOnly is true, so it is lifted just for
              // the read loop and restored right after; an empty result leaves the list empty.
              IsReadOnly = false;
              while (dr.Read())
                Add(new FigureInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfoList.DataPortal_FetchROFstID", ex);
        throw new DbCslaException("FigureInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;

    }
      /// <summary>
      /// Private so lists are created only through the factory methods and the DataPortal.
      /// </summary>
      private FigureInfoList()
      {/* Require use of factory methods */}

    /// <summary>
    /// Fills the list with one FigureInfo per row of getFigures; an error is logged when error
    /// logging is on and rethrown as DbCslaException.
    /// </summary>
    private void DataPortal_Fetch()
      {
        this.RaiseListChangedEvents = false;
        if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfoList.DataPortal_Fetch",GetHashCode());
        try
        {
            using (SqlConnection cn = Database.WELDAZA_SqlConnection)
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.CommandText = "getFigures";
                    cm.CommandTimeout = Database.DefaultTimeout;
                    using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                    {
                        IsReadOnly = false;
                        while (dr.Read())
                            Add(new FigureInfo(dr));
                        IsReadOnly = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfoList.DataPortal_Fetch", ex);
            throw new DbCslaException("FigureInfoList.DataPortal_Fetch", ex);
        }
        this.RaiseListChangedEvents = true;
      }

        #endregion

        #region Common Properties and Methods.

    #region Nested  type: ROFstIDCriteria

    [Serializable]
    private class ROFstIDCriteria
    {
      private Int32 _ROFstID;

      public ROFstIDCriteria(int rOFstID)
      {
        _ROFstID = rOFstID;
      }

      public Int32 ROFstID
      {
        get { return _ROFstID; }
        set { _ROFstID = value; }
      }
    }
    #endregion

    /// <summary>
    /// Same load pattern as the other fetches, filtered by the ROFstID passed to
    /// getFiguresByROFstID.
    /// </summary>
    private void DataPortal_Fetch(ROFstIDCriteria criteria)
    {
      this.RaiseListChangedEvents=false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfoList.DataPortal_FetchROFstID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.CommandText = "getFiguresByROFstID";
            cm.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              IsReadOnly = false;
              while (dr.Read())Add(new FigureInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfoList.DataPortal_FetchROFstID", ex);
        throw new DbCslaException("FigureInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    #region Nested  type: ImageIDCriteria

    [Serializable]
    private class ImageIDCriteria
    {
      private Int32 _ImageID;

      public ImageIDCriteria(int imageID)
      {
        _ImageID = imageID;
      }

      public Int32 ImageID
      {
        get { return _ImageID; }
        set { _ImageID = value; }
      }
    }
    #endregion

    /// <summary>
    /// Same load pattern, filtered by the ImageID passed to getFiguresByImageID.
    /// </summary>
    private void DataPortal_Fetch(ImageIDCriteria criteria)
    {
      this.RaiseListChangedEvents = false;
      if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FigureInfoList.DataPortal_FetchImageID", GetHashCode());
      try
      {
        using (SqlConnection cn = Database.WELDAZA_SqlConnection)
        {
          using (SqlCommand cm = cn.CreateCommand())
          {
            cm.CommandType = System.Data.CommandType.StoredProcedure;
            cm.CommandText = "getFiguresByImageID";
            cm.Parameters.AddWithValue("@ImageID", criteria.ImageID);
            cm.CommandTimeout = Database.DefaultTimeout;
            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
            {
              IsReadOnly = false;
              while (dr.Read())
                Add(new FigureInfo(dr));
              IsReadOnly = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (_MyLog.IsErrorEnabled) _MyLog.Error("FigureInfoList.DataPortal_FetchImageID", ex);
        throw new DbCslaException("FigureInfoList.DataPortal_Fetch", ex);
      }
      this.RaiseListChangedEvents = true;
    }

    /// <summary>
    /// The true argument makes TypeDescriptor ignore this class's own ICustomTypeDescriptor, which
    /// keeps these pass-through members from calling back into themselves.
    /// </summary>
    public string GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetComponentName()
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
    /// Every property descriptor returned by GetProperties belongs to this list, so the list itself
    /// is the owner.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    /// <summary>
    /// The attribute filter is ignored, so filtered and unfiltered requests get the same per-item
    /// properties.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return GetProperties();
    }

    /// <summary>
    /// Builds one FigureInfoListPropertyDescriptor per item index, so a list of 4 items shows 4
    /// properties for indexes 0 to 3, and an empty list shows none.
    /// </summary>
    public PropertyDescriptorCollection GetProperties()
    {
      PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
      for (int i = 0; i < Items.Count; i++)
      {
        FigureInfoListPropertyDescriptor pd = new FigureInfoListPropertyDescriptor(this, i);
        pdc.Add(pd);
      }
      return pdc;
    }



        #endregion
    }
}
