/*
 * Holds a read-only CSLA list of PartInfo objects, filled by one of three stored procedures (all
 * parts, parts of a content, parts of an item) or one row at a time from a reader supplied by
 * other code. The static factories fetch through the DataPortal, which calls the matching
 * DataPortal_Fetch overload. They then pass the list to PartInfo.AddList and hook each item's
 * Changed event, so an item change is re-raised as a ListChanged ItemChanged event at that item's
 * index; Dispose removes those handlers. Get keeps the all-parts list in a static field until
 * Reset is called. Static counters track created, disposed and finalized instances, and the
 * ICustomTypeDescriptor members expose each item as a property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using Csla;
using Csla.Data;
using log4net;


namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(PartInfoListConverter))]
    public class PartInfoList : ReadOnlyListBase<PartInfoList, PartInfo>, ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// Guards Dispose so that a second call neither unhooks again nor counts the instance
        /// twice.
        /// </summary>
        private bool _Disposed = false;
        /// <summary>
        /// Each instance takes a sequence number at construction from IncrementCountCreated, so the
        /// first list created gets 1.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// These counters are shared by every instance; comparing them gives the number of lists
        /// not yet disposed or finalized.
        /// </summary>
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        
        #region Factory Methods

        /// <summary>
        /// Builds a list from the reader's current row, paired with the given ItemInfo, rather than
        /// running a stored procedure.
        /// </summary>
        internal PartInfoList(SafeDataReader dr, ItemInfo itemInfo)
        {
            AddPartInfo(dr, itemInfo);
        }

        /// <summary>
        /// ReadOnlyListBase rejects Add while IsReadOnly is true, so the flag is lifted for the one
        /// Add and then set back.
        /// </summary>
        internal void AddPartInfo(SafeDataReader dr, ItemInfo itemInfo)
        {
            this.IsReadOnly = false;
            this.Add(new PartInfo(dr, itemInfo));
            this.IsReadOnly = true;
        }


        #endregion

        /// <summary>
        /// Linear scan comparing each part's FromType with the enum's integer value; the first
        /// match wins, and null comes back when nothing matches or the list is empty.
        /// </summary>
        public PartInfo Find(E_FromType fromType)
        {
            foreach (PartInfo part in this)
            {
                if (part.FromType == (int)fromType)
                    return part;
            }

            return null;
        }

        /// <summary>
        /// Matches on MyItem.ItemID. itemInfo is dereferenced once for each part, so a null
        /// argument throws unless the list is empty.
        /// </summary>
        public PartInfo Find(ItemInfo itemInfo)
        {
            foreach (PartInfo part in this)
            {
                if (part.MyItem.ItemID == itemInfo.ItemID)
                    return part;
            }

            return null;
        }

        /// <summary>
        /// Exposes the base list's protected Items to this assembly; GetProperties uses it for the
        /// item count.
        /// </summary>
        internal IList<PartInfo> Items
        {
            get
            {
                return base.Items;
            }
        }

        /// <summary>
        /// Calling this twice subscribes the handler twice, so one item change would then raise two
        /// ListChanged events.
        /// </summary>
        public void AddEvents()
        {
            foreach (PartInfo info in this)
            {
                info.Changed += new WELDAZA.CSLA.Library.PartInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// Finds the sender by reference. For example, a change from the part at index 2 raises
        /// ItemChanged with NewIndex 2, and a sender not in the list raises nothing.
        /// </summary>
        void tmp_Changed(object sender)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if ((object)this[i] == sender)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }

        /// <summary>
        /// Pre-increments, so the value returned already includes the new instance.
        /// </summary>
        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        public static int CountCreated { get { return _CountCreated; } }
        
        /// <summary>
        /// For example, 5 lists created and 3 disposed gives 2.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
        
       
        /// <summary>
        /// Only counts finalizations; there is no cleanup here.
        /// </summary>
        ~PartInfoList()
        {
            _CountFinalized++;
        }

         /// <summary>
         /// Removes handlers with a freshly built delegate, which works because delegates with the
         /// same target and method compare equal. Disposing the list held in _PartInfoList leaves
         /// it cached but with its item events unhooked.
         /// </summary>
         public void Dispose()
        {
            if (_Disposed)
                return;

            _CountDisposed++;
            _Disposed = true;


            foreach (PartInfo info in this)
            {
                info.Changed -= new WELDAZA.CSLA.Library.PartInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// Cache for the all-parts list; Get sets it and Reset clears it.
        /// </summary>
        public static PartInfoList _PartInfoList = null;

        #region Factory Methods

        /// <summary>
        /// Get list of all parts
        /// </summary>
        public static PartInfoList Get()
        {
            // Only the first call, or the first call after Reset, hits the database; later calls
            // return the same instance. Any failure, including one inside AddList or AddEvents, is
            // wrapped in DbCslaException.
            try
            {
                if (_PartInfoList != null)
                    return _PartInfoList;

                PartInfoList list = DataPortal.Fetch<PartInfoList>();
                PartInfo.AddList(list);
                list.AddEvents();
                _PartInfoList = list;
                return list;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on PartInfoList.Get", ex);
            }
        }

        /// <summary>
        /// The next Get fetches again. The previous list is not disposed here, and its item
        /// handlers stay attached.
        /// </summary>
        public static void Reset()
        {
            _PartInfoList = null;
        }

        /// <summary>
        /// Get list of parts in a content
        /// </summary>
        public static PartInfoList GetByContentID(int contentID)
        {
            try
            {
                // Not cached: each call builds a new list, which the caller may Dispose to unhook
                // its item events.
                PartInfoList list = DataPortal.Fetch<PartInfoList>(new ContentIDCriteria(contentID));
                PartInfo.AddList(list);
                list.AddEvents();
                return list;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on PartInfoList.GetByContentID", ex);
            }
        }

        /// <summary>
        /// Get list of parts of an item
        /// </summary>
        public static PartInfoList GetByItemID(int itemID)
        {
            try
            {
                // Not cached; it follows the same fetch, register and hook sequence as
                // GetByContentID.
                PartInfoList list = DataPortal.Fetch<PartInfoList>(new ItemIDCriteria(itemID));
                PartInfo.AddList(list);
                list.AddEvents();
                return list;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on PartInfoList.GetByItemID", ex);
            }
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Private so lists are created only by the DataPortal or by the reader constructor.
        /// </summary>
        private PartInfoList() { }

        /// <summary>
        /// Marked serializable because the DataPortal may carry criteria across a process boundary.
        /// The criteria type selects which DataPortal_Fetch overload runs.
        /// </summary>
        [Serializable()]
        private class ContentIDCriteria
        {
            public ContentIDCriteria(int contentID)
            {
                _ContentID = contentID;
            }
            private int _ContentID;
            public int ContentID
            {
                get { return _ContentID; }
                set { _ContentID = value; }
            }
        }

        [Serializable()]
        private class ItemIDCriteria
        {
            public ItemIDCriteria(int itemID)
            {
                _ItemID = itemID;
            }
            private int _ItemID;
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }

        }

        /// <summary>
        /// Runs when Fetch is called without criteria and loads every row returned by getParts.
        /// </summary>
        private void DataPortal_Fetch()
        {
            // Suppresses ListChanged while rows are added, so binding sees one finished list
            // rather than an event per row.
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] PartInfoList.DataPortal_Fetch", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getParts";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        // SafeDataReader wraps the raw reader so each PartInfo reads nulls as
                        // default values. Rows use the one-argument PartInfo constructor, unlike
                        // AddPartInfo.
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                                this.Add(new PartInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("PartInfoList.DataPortal_Fetch", ex);
                // Logged first, then rethrown, so the restore of RaiseListChangedEvents below runs
                // only after a successful load.
                throw new DbCslaException("PartInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        private void DataPortal_Fetch(ContentIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] PartInfoList.DataPortal_FetchContentID", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getPartsByContentID";
                        // The parameter name must match the one declared by the stored procedure.
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                                this.Add(new PartInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("PartInfoList.DataPortal_FetchContentID", ex);
                // The wrapped message matches the other overloads; only the log text tells which
                // fetch failed.
                throw new DbCslaException("PartInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        private void DataPortal_Fetch(ItemIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] PartInfoList.DataPortal_FetchItemID", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getPartsByItemID";
                        // Rows come back only for this item ID; an unknown ID yields an empty
                        // list, not an error.
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                                this.Add(new PartInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("PartInfoList.DataPortal_FetchItemID", ex);
                throw new DbCslaException("PartInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        #endregion

        #region ICustomTypeDescriptor impl
        /// <summary>
        /// Each TypeDescriptor call passes noCustomTypeDesc true so that it reads the class's
        /// default metadata instead of calling back into this implementation and recursing.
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
        /// Every item descriptor is owned by the list itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored, so filtered and unfiltered requests return the same
        /// descriptors.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Produces one PartInfoListPropertyDescriptor per item, indexed by position, so a property
        /// grid shows the parts as properties; three parts yield three descriptors, and an empty
        /// list yields an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

            // Iterate the list
            for (int i = 0; i < Items.Count; i++)
            {
                // Create a property descriptor for the item and add to the property descriptor collection
                PartInfoListPropertyDescriptor pd = new PartInfoListPropertyDescriptor(this, i);
                pds.Add(pd);
            }
            // return the property descriptor collection
            return pds;
        }


        #endregion

    }
}
