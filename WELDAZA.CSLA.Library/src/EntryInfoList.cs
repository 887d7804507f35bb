/*
 * Loads read-only lists of EntryInfo rows from SQL Server stored procedures through the CSLA data
 * portal: either all entries, or only those for one content id or one document id. Each factory
 * method calls DataPortal.Fetch, which runs the DataPortal_Fetch overload that matches its
 * criteria type. The factory then registers the list with EntryInfo.AddList and subscribes to each
 * item's Changed event, so an item change is raised again as ListChanged ItemChanged at that
 * item's index. The unfiltered list stays cached in a static field until Reset clears it. A custom
 * type descriptor and converter let property grids show one property per item and the label "N
 * Entries".
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Csla;
using System.Data.SqlClient;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// EntryInfoList (read only list).<br />
	/// This is a generated base class of <see cref="EntryInfoList"/> business object.
	/// </summary>
	/// <remarks>
	/// The items of the collection are <see cref="EntryInfo"/> objects.
	/// </remarks>
	[Serializable]
    [TypeConverter(typeof(EntryInfoListConverter))]
	public class EntryInfoList : ReadOnlyListBase<EntryInfoList, EntryInfo>, ICustomTypeDescriptor, IDisposable
	{
        /// <summary>
        /// Gives other classes in the assembly the base list's underlying items; GetProperties and
        /// the converter use it for counts.
        /// </summary>
        internal IList<EntryInfo> Items { get { return base.Items; } }
 
        #region Entry Changed Event Processing
        /// <summary>
        /// Subscribes tmp_Changed to every item now in the list; each factory method calls it once
        /// after fetching. Calling it again would add a second handler per item, so every change
        /// would raise ListChanged twice.
        /// </summary>
        public void AddEvents()
        {
            foreach (EntryInfo item in this)
                item.Changed += new EntryInfoEvent(tmp_Changed);
        }
        /// <summary>
        /// Finds the sender by reference equality with a linear scan and raises ItemChanged for
        /// each matching index, e.g. a change on the item at index 3 raises ItemChanged with index
        /// 3. A sender not in the list raises nothing.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            for (int i = 0; i < Count; i++)
                if (this[i] == sender)
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
        }
        #endregion
		#region Diagnostics
		/// <summary>
		/// Logger keyed on the declaring type, used for debug traces of each fetch and for fetch
		/// errors.
		/// </summary>
		private static readonly log4net.ILog _MyLog=log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#region Finalize, Dispose
		/// <summary>
		/// These counters are shared by all instances; the public properties below report them or
		/// their differences.
		/// </summary>
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		/// <summary>
		/// Increments the count and returns the new value, so the third instance created reads 3.
		/// </summary>
		private static int IncrementCountCreated { get { return _CountCreated = _CountCreated+1; } }
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary>
		/// Instances created minus those disposed, e.g. 5 created and 3 disposed gives 2.
		/// </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		private bool _Disposed = false;
		/// <summary>
		/// This field initializer runs for every new instance, including those the data portal
		/// builds, and records that instance's creation number.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_EntryInfoList")]
		~EntryInfoList()
		{
			_CountFinalized++;
		}
		/// <summary>
		/// The _Disposed flag makes a second call do nothing. Removing a new delegate for the same
		/// method and target undoes the subscription made by AddEvents, because delegates compare
		/// equal by method and target.
		/// </summary>
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
            foreach (EntryInfo item in this)
                item.Changed -= new EntryInfoEvent(tmp_Changed);
		}
		#endregion
		#endregion

		#region Factory Methods
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static EntryInfoList _EntryInfoList = null;
		/// <summary>
		/// Returns the cached list if there is one; otherwise it fetches all entries, registers and
		/// subscribes them, and caches the result. Any exception, including one from the fetch, is
		/// wrapped in a DbCslaException.
		/// </summary>
		public static EntryInfoList Get()
		{
			try
			{
				if (_EntryInfoList != null) return _EntryInfoList;
                EntryInfoList ret = Csla.DataPortal.Fetch<EntryInfoList>();
				EntryInfo.AddList(ret);

				ret.AddEvents();
				_EntryInfoList = ret;
				return ret;
			}
			catch (System.Exception e)
			{
				throw new DbCslaException("Error on EntryInfoList.Get", e);
			}
		}
        /// <summary>
        /// The next Get then fetches from the database again; lists already handed out keep their
        /// items and subscriptions.
        /// </summary>
        public static void Reset()
        {
            _EntryInfoList = null;
        }

		/// <summary>
		/// Not cached: every call runs a new fetch and returns a new list.
		/// </summary>
		public static EntryInfoList GetByContentID(int contentID)
		{
			try
			{
				EntryInfoList ret = Csla.DataPortal.Fetch<EntryInfoList>(new ContentIDCriteria(contentID));
				EntryInfo.AddList(ret);
                ret.AddEvents();

                return ret;
            }
			catch (System.Exception e)
			{
				throw new DbCslaException("Error on EntryInfoList.GetByContentID", e);
			}
		}
        /// <summary>
        /// Criteria passed through the data portal; its type selects
        /// DataPortal_Fetch(ContentIDCriteria). It is serializable so it can cross a remote data
        /// portal.
        /// </summary>
        [Serializable()]
        private class ContentIDCriteria
        {
            private int _ContentID;
            public ContentIDCriteria(int contentID) { _ContentID = contentID; } 
            public int ContentID { get { return _ContentID; } set { _ContentID = value; } }
        }

		public static EntryInfoList GetByDocID(int docID)
		{
			try
			{
				EntryInfoList ret = Csla.DataPortal.Fetch<EntryInfoList>(new DocIDCriteria(docID));
				EntryInfo.AddList(ret);
                ret.AddEvents();

                return ret;
            }
			catch (System.Exception e)
			{
				throw new DbCslaException("Error on EntryInfoList.GetByDocID", e);
			}
		}
        /// <summary>
        /// Its type selects DataPortal_Fetch(DocIDCriteria) when passed to the data portal.
        /// </summary>
        [Serializable()]
        private class DocIDCriteria
        {
            private int _DocID;
            public DocIDCriteria(int docID) { _DocID = docID; } 
            public int DocID { get { return _DocID; } set { _DocID = value; } }
        }
		#endregion
        #region Class Constructor
		/// <summary>
		/// Private, so instances come only from the data portal through the factory methods.
		/// </summary>
		private EntryInfoList()
		{ /* require use of factory method */ }
		#endregion
 
		#region Data Access
		/// <summary>
		/// Runs for a fetch with no criteria. ListChanged events stay off while rows are added, and
		/// IsReadOnly is lifted only around the Add loop because the read-only base rejects Add
		/// otherwise. Each reader row becomes one EntryInfo; an empty result leaves the list empty.
		/// </summary>
		private void DataPortal_Fetch()
		{
            RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfoList.DataPortal_Fetch",GetHashCode());
			try
			{
				// The using blocks dispose the connection, command and reader even when reading
				// throws.
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.CommandText = "getEntries";
						cm.CommandTimeout = Database.DefaultTimeout;
						// CSLA's SafeDataReader returns default values in place of database nulls
						// when EntryInfo reads columns.
						using (var dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
                                Add(new EntryInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfoList.DataPortal_Fetch",e);
				throw new DbCslaException("EntryInfoList.DataPortal_Fetch", e);
			}
            // Reached only when no exception occurred; after an error the exception propagates and
            // events stay off on this instance.
            RaiseListChangedEvents = true;
		}
		private void DataPortal_Fetch(ContentIDCriteria criteria)
		{
            RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfoList.DataPortal_FetchContentID",GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.CommandText = "getEntriesByContentID";
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (var dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
                                Add(new EntryInfo(dr));
                            IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfoList.DataPortal_FetchContentID",e);
				throw new DbCslaException("EntryInfoList.DataPortal_Fetch", e);
			}
            RaiseListChangedEvents = true;
		}
		private void DataPortal_Fetch(DocIDCriteria criteria)
		{
            RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] EntryInfoList.DataPortal_FetchDocID",GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.CommandText = "getEntriesByDocID";
                        cm.Parameters.AddWithValue("@DocID", criteria.DocID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (var dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read())
                                Add(new EntryInfo(dr));
                            IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("EntryInfoList.DataPortal_FetchDocID",e);
				throw new DbCslaException("EntryInfoList.DataPortal_Fetch", e);
			}
            RaiseListChangedEvents = true;
		}


		#endregion
		#region ICustomTypeDescriptor Members

		/// <summary>
		/// Most descriptor members pass true for noCustomTypeDesc, so TypeDescriptor returns the
		/// type's default metadata instead of calling back into this descriptor.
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
		/// Every property comes from this list's descriptors, so the list itself owns them.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		/// <summary>
		/// Ignores the attribute filter and returns the same collection as GetProperties().
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		/// <summary>
		/// Builds one descriptor per item from the list and the item's index, so a property grid
		/// shows each entry as its own row; an empty list yields an empty collection.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
			for (int i = 0; i < Items.Count; i++)
			{
				EntryInfoListPropertyDescriptor epdc = new EntryInfoListPropertyDescriptor(this,i);
				pdc.Add(epdc);
			}
			return pdc;
		}

		#endregion

	}
	#region MyPropertyDescriptor
	public class EntryInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		/// <summary>
		/// Casts the base class's _Item field to EntryInfo.
		/// </summary>
		private EntryInfo Item { get { return (EntryInfo)_Item; } }
		public EntryInfoListPropertyDescriptor(EntryInfoList collection, int index) : base(collection, index) { }
	}
	#endregion
    /// <summary>
    /// Applied through the TypeConverter attribute on EntryInfoList.
    /// </summary>
    class EntryInfoListConverter : ExpandableObjectConverter
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // When converting a list to string it returns the item count plus " Entries", e.g. 12
            // items give "12 Entries". Other targets and values go to the expandable base
            // converter, which lets the grid expand the list into its item properties.
            if (destType == typeof(string) && value is EntryInfoList)
            {
                return ((EntryInfoList)value).Items.Count.ToString() + " Entries";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
