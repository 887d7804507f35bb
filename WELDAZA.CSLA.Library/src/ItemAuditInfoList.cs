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
	/// ItemAuditInfoList (read only list).<br/>
	/// This is a generated <see cref="ItemAuditInfoList"/> business object.
	/// </summary>
	[TypeConverter(typeof(ItemAuditInfoListConverter))]
    [Serializable()]
  public class ItemAuditInfoList : ReadOnlyListBase<ItemAuditInfoList, ItemAuditInfo>, ICustomTypeDescriptor, IDisposable
  {
    #region Business Methods


    #endregion
    #region Factory Methods
    /// <summary>
    /// Each call queries again and returns a new, uncached list. Its items' Changed events are not
    /// hooked unless AddEvents is called.
    /// </summary>
    public static ItemAuditInfoList Get(int itemID)
    {
      try
      {
        return DataPortal.Fetch<ItemAuditInfoList>(new ItemIDCriteria(itemID));
      }
      catch (Exception ex)
      {
        throw new DbCslaException("Error on ItemAuditInfoList.Get", ex);
      }
    }

    #endregion

	#region Data Access

	/// <summary>
	/// The criteria type selects the DataPortal_Fetch overload that runs. It is serializable so it
	/// can pass through the data portal.
	/// </summary>
	[Serializable()]
	protected class ItemIDCriteria
		{
			private int _ItemID;
            public int ItemID
			{
				get { return _ItemID; }
			}
			public ItemIDCriteria(int itemID)
			{
				_ItemID = itemID;
			}
		}

	/// <summary>
	/// Load a ItemAuditInfoList collection from the database, based on criteria.
	/// </summary>
	/// <param name="criteria">The fetch criteria.</param> 
	private void DataPortal_Fetch(ItemIDCriteria criteria)
	{
		// Change events are off during the load so bound views are not told about every row. They
		// come back on only when the load succeeds.
		this.RaiseListChangedEvents = false;
		if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAuditInfoList.DataPortal_Fetch", GetHashCode());
        try
        {
            using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = "getItemAuditsByItemID";
                    cmd.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                    cmd.CommandTimeout = Database.DefaultTimeout;
                    using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                    {
                        // Add is refused while the list is read-only, so it is opened just for the
                        // read loop and closed again after.
                        IsReadOnly = false;
                        while (dr.Read())
                        {
                            ItemAuditInfo tmp = new ItemAuditInfo(dr);
                            // Level and ItemType come from columns that only the by-item query
                            // supplies. The full fetch does not set them, so entries loaded there
                            // keep the field defaults. If either column is missing from the
                            // result, the read throws and the load fails with a DbCslaException.
                            tmp._Level = dr.GetInt32("Level");
                            tmp._ItemType = dr.GetString("ItemType");
                            this.Add(tmp);
                        }
                        IsReadOnly = true;
                    }
                }
            }

        }
        catch (Exception e)
        {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAuditInfoList.DataPortal_Fetch", e);
            throw new DbCslaException("ItemAuditInfoList.DataPortal_Fetch", e);
        }
 		this.RaiseListChangedEvents = true;
	}
	internal IList<ItemAuditInfo> Items { get { return base.Items; } }
	/// <summary>
	/// Explicitly Adds an Events to the ItemAuditInfoList
	/// </summary>
	public void AddEvents()
	{ foreach(ItemAuditInfo li in this)
		{ li.Changed+=new ItemAuditInfoEvent(tmp_Changed); } }
	/// <summary>
	/// Handles the change to the ItemAuditInfoList
	/// </summary>
	/// <param name="sender">ItemAuditInfo</param>
	private void tmp_Changed(object sender)
	{
		// bubble up that something has changed all the way to the top of the list
		for (int i=0;i<this.Count;i++)
		{
			// Items are matched by reference, and each matching index raises ItemChanged. The cost
			// grows with the list length.
			if(this[i]==sender) OnListChanged( new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged,i));
		}
	}

	#endregion
	#region Disposed, Finalized


		// used to track the count of ItemAuditInfoList objects created
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary>
		/// This is created minus disposed; 7 created and 4 disposed gives 3.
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
		~ItemAuditInfoList()
		{ 
			// The finalizer only counts and leaves item events hooked.
			++_CountFinalized;
		}

		public void Dispose()
		{ 
			// Later calls stop here, so counting and unhooking happen once.
			if (_Disposed) return;	// Only once.
			++_CountDisposed;
			_Disposed = true;

			foreach (ItemAuditInfo li in this)
			{ li.Changed-=new ItemAuditInfoEvent(tmp_Changed); } 
			// Disconnects the event handlers from the objects' event sources to allow any object to be garbage collected
		}

	#endregion

	#region Static Methods

		public static ItemAuditInfoList _ItemAuditInfoList = null;

		public static ItemAuditInfoList Get()
		{
			try
			{
				// Once cached, the list is reused with no new query until Reset. Lists fetched by
				// item number are never cached here.
				if (_ItemAuditInfoList != null)
					return _ItemAuditInfoList;

				ItemAuditInfoList tmp =
					DataPortal.Fetch<ItemAuditInfoList>();
				ItemAuditInfo.AddList(tmp);
				tmp.AddEvents();
				// The cache is filled only after the fetch, registration and event hooking have
				// all succeeded. A failure leaves it null so the next call tries again.
				_ItemAuditInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemAuditInfoList.Get", ex);
			}
		}

		public static void Reset()
		{
			// Only the reference is dropped and the old list is not disposed. Holders keep it and
			// its handlers until they call Dispose.
			_ItemAuditInfoList = null;
		}

		#endregion
		/// <summary>
		/// Only the DataPortal fetches create instances, through this private constructor.
		/// </summary>
		private ItemAuditInfoList()
		{
			// Prevent direct creation - must use factory methods
		}

	/// <summary>
	/// Load the complete ItemAuditInfoList collection from the database.
	/// </summary>
	private void DataPortal_Fetch()
	{
		this.RaiseListChangedEvents = false;
		if(_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAuditInfoList.DataPortal_Fetch", GetHashCode());
        try
        {
            using (SqlConnection cnn = Database.WELDAZA_SqlConnection)
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // With no parameters, the procedure returns every item audit row.
                    cmd.CommandText = "getItemAudits";
                    cmd.CommandTimeout = Database.DefaultTimeout;
                    using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                    {
                        IsReadOnly = false;
                        while (dr.Read())
                            Add(new ItemAuditInfo(dr));
                        IsReadOnly = true;
                    }
                }
            }

        }
        catch (Exception e)
        {
            if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAuditInfoList.DataPortal_Fetch", e);
            throw new DbCslaException("ItemAuditInfoList.DataPortal_Fetch", e);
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
			// methods. Without it the call would recurse back here. The same holds for the lookups
			// below.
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
			return this;
		}

		/// <summary>
		/// Get a collection of properties for this collection
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored.
			return this.GetProperties();
		}

		/// <summary>
		/// Get a collection of properties for this collection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// Each entry gets a descriptor for its index, so a property grid shows one row per
			// audit. Two entries give indexes 0 and 1; an empty list gives an empty collection.
			PropertyDescriptorCollection pds = 
				new PropertyDescriptorCollection(null);
			for (int i = 0 ; i < this.Items.Count; i++)
			{
				ItemAuditInfoListPropertyDescriptor pd = 
					new ItemAuditInfoListPropertyDescriptor(this,i);
				pds.Add( pd );
			}
			return pds;
		}
		#endregion

	}
} // end of WELDAZA.CSLA.Library
