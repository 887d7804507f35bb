using System;
using Csla;
using Csla.Data;
using System.Data.SqlClient;
using WELDAZA.CSLA.Library;
using System.ComponentModel;
using System.Collections.Generic;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ImageAuditInfoList (read only list).<br/>
	/// This is a generated <see cref="ImageAuditInfoList"/> business object.
	/// </summary>
	[TypeConverter(typeof(ImageAuditInfoListConverter))]
    [Serializable()]
  public class ImageAuditInfoList : ReadOnlyListBase<ImageAuditInfoList, ImageAuditInfo>, ICustomTypeDescriptor, IDisposable
  {
    #region Business Methods


    #endregion
    #region Factory Methods
    /// <summary>
    /// Each call runs a fresh query and returns a new list. It is not cached, and its items'
    /// Changed events are not hooked, so item changes are not raised as list changes unless
    /// AddEvents is called.
    /// </summary>
    public static ImageAuditInfoList Get(int contentID)
    {
      try
      {
        return DataPortal.Fetch<ImageAuditInfoList>(new ContentIDCriteria(contentID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ImageAuditInfoList.Get", ex);
      }
    }

    #endregion

	#region Data Access

	/// <summary>
	/// The criteria type picks which DataPortal_Fetch overload runs. It is serializable so it can
	/// travel through the data portal.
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
	/// Load a ImageAuditInfoList collection from the database, based on criteria.
	/// </summary>
	/// <param name="criteria">The fetch criteria.</param> 
	private void DataPortal_Fetch(ContentIDCriteria criteria)
	{
		// List change events stay off while rows are added, so bound views are not notified once
		// per row. They are turned back on only after a load that succeeds.
		this.RaiseListChangedEvents = false;
		if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAuditInfoList.DataPortal_Fetch", GetHashCode());
        try
        {
            using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = "getImageAuditsByContentID";
                    cmd.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                    cmd.CommandTimeout = Database.DefaultTimeout;
                    using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                    {
                        // Outside loading the list is read-only and Add is refused, so it is
                        // opened only for the read loop.
                        IsReadOnly = false;
                        while (dr.Read())
                            Add(new ImageAuditInfo(dr));
                        IsReadOnly = true;
                    }
                }
            }

        }
        catch (Exception e)
        {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAuditInfoList.DataPortal_Fetch", e);
            throw new DbCslaException("ImageAuditInfoList.DataPortal_Fetch", e);
        }
 		this.RaiseListChangedEvents = true;
	}
	internal IList<ImageAuditInfo> Items { get { return base.Items; } }
	/// <summary>
	/// Explicitly Adds an Events to the ImageAuditInfoList
	/// </summary>
	public void AddEvents()
	{ foreach(ImageAuditInfo li in this)
		{ li.Changed+=new ImageAuditInfoEvent(tmp_Changed); } }
	/// <summary>
	/// Handles the change to the ImageAuditInfoList
	/// </summary>
	/// <param name="sender">ImageAuditInfo</param>
	private void tmp_Changed(object sender)
	{
		// bubble up that something has changed all the way to the top of the list
		for (int i=0;i<this.Count;i++)
		{
			// Items are matched by reference, and each matching position raises its own
			// ItemChanged. The scan is linear in the list size.
			if(this[i]==sender) OnListChanged( new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged,i));
		}
	}

	#endregion
	#region Disposed, Finalized


		// used to track the count of ImageAuditInfoList objects created
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary>
		/// This counts lists created but not yet disposed; for example, 5 created and 3 disposed
		/// gives 2.
		/// </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		// Use this to determine if the object has been disposed
		private bool _Disposed = false;
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(
										System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		// Use this in instances of Equals, GetHashCode and when Displaying reports to check for memory leaks.
		private int _CountWhenCreated = IncrementCountCreated;

		/// <summary>
		/// Finalizer increments CountFinalized.
		/// </summary>
		~ImageAuditInfoList()
		{ 
			// The finalizer only counts; it does not unhook item events.
			++_CountFinalized;
		}

		public void Dispose()
		{ 
			// Repeat calls return here, so the disposed count and handler removal happen once per
			// list.
			if (_Disposed) return;	// Only once.
			++_CountDisposed;
			_Disposed = true;

			foreach (ImageAuditInfo li in this)
			{ li.Changed-=new ImageAuditInfoEvent(tmp_Changed); } 
			// Disconnects the event handlers from the objects' event sources to allow any object to be garbage collected
		}

	#endregion

	#region Static Methods

		public static ImageAuditInfoList _ImageAuditInfoList = null;

		public static ImageAuditInfoList Get()
		{
			try
			{
				// Once cached, the list is returned without going back to the database until Reset
				// is called. Lists fetched by content number never enter this cache.
				if (_ImageAuditInfoList != null)
					return _ImageAuditInfoList;

				ImageAuditInfoList tmp =
					DataPortal.Fetch<ImageAuditInfoList>();
				// Registration and event hooking happen before the list is published through the
				// cache.
				ImageAuditInfo.AddList(tmp);
				tmp.AddEvents();
				// The cache is set only after fetching, registering and hooking events all
				// succeed. A failed call leaves it null, and the next call fetches again.
				_ImageAuditInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ImageAuditInfoList.Get", ex);
			}
		}

		public static void Reset()
		{
			// Only the reference is dropped and the old list is not disposed. Anyone still holding
			// it keeps it and its item handlers until they call Dispose.
			_ImageAuditInfoList = null;
		}

		#endregion
		/// <summary>
		/// Instances come only from the DataPortal fetches, which create the object through this
		/// private constructor.
		/// </summary>
		private ImageAuditInfoList()
		{
			// Prevent direct creation - must use factory methods
		}

	/// <summary>
	/// Load the complete ImageAuditInfoList collection from the database.
	/// </summary>
	private void DataPortal_Fetch()
	{
		this.RaiseListChangedEvents = false;
		if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageAuditInfoList.DataPortal_Fetch", GetHashCode());
        try
        {
            using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // With no parameters, the procedure returns every image audit row.
                    cmd.CommandText = "getImageAudits";
                    cmd.CommandTimeout = Database.DefaultTimeout;
                    using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                    {
                        IsReadOnly = false;
                        while (dr.Read())
                            Add(new ImageAuditInfo(dr));
                        IsReadOnly = true;
                    }
                }
            }

        }
        catch (Exception e)
        {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageAuditInfoList.DataPortal_Fetch", e);
            throw new DbCslaException("ImageAuditInfoList.DataPortal_Fetch", e);
        }
 		this.RaiseListChangedEvents = true;
	}
		#region ICustomTypeDescriptor impl

		/// <summary>
		/// Get a 'Class Name' for this object within .Net
		/// </summary>
		/// <returns></returns>
		public String GetClassName()
		{
			// Passing true makes TypeDescriptor skip this class's own ICustomTypeDescriptor
			// methods. Without it the call would come straight back here and recurse without end.
			// The same holds for the other lookups below.
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// Get the Attributes for the properties of this collection
		/// </summary>
		/// <returns></returns>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		/// <summary>
		/// get the a 'Component Name' for this object within .Net
		/// </summary>
		/// <returns></returns>
		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Get a reference the the Type converter for this object
		/// </summary>
		/// <returns></returns>
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		/// <summary>
		/// Get a refrence to the default event descriptor for this object
		/// </summary>
		/// <returns></returns>
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		/// <summary>
		/// Get a refrence to the default for this object
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		/// <summary>
		/// Get a reference to the editor for this object
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public Object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		/// <summary>
		/// Get the events of this object
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Get the events of this object
		/// </summary>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// Always returns this object
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
		{
			// Every descriptor reads from this list, so the list itself owns each property.
			return this;
		}

		/// <summary>
		/// Get a collection of properties for this collection
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored, and the same per-entry descriptors are returned.
			return this.GetProperties();
		}

		/// <summary>
		/// Get a collection of properties for this collection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// There is one descriptor per entry, keyed by its index, so a property grid lists the
			// audits as rows. Three entries give descriptors for indexes 0, 1 and 2; an empty list
			// gives an empty collection.
			PropertyDescriptorCollection pds = 
				new PropertyDescriptorCollection(null);
			for (int i = 0 ; i < this.Items.Count; i++)
			{
				ImageAuditInfoListPropertyDescriptor pd = 
					new ImageAuditInfoListPropertyDescriptor(this,i);
				pds.Add( pd );
			}
			return pds;
		}
		#endregion

	}
} // end of WELDAZA.CSLA.Library
