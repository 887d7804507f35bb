using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using log4net;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Read-only list of DetailInfo. Its items are registered in the DetailInfo cache, and each
    /// item's Changed event is raised again as the list's ItemChanged.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DetailInfoListConverter))]
    public class DetailInfoList : ReadOnlyListBase<DetailInfoList, DetailInfo>, ICustomTypeDescriptor, IDisposable
    {
        #region MyEvent
        /// <summary>
        /// Gives the converter and property descriptors in this assembly indexed access to the
        /// underlying items.
        /// </summary>
        internal IList<DetailInfo> Items { get { return base.Items; } }
        /// <summary>
        /// Call once per list. A second call subscribes again, and each change would then raise
        /// ItemChanged twice.
        /// </summary>
        public void AddEvents()
        {
            foreach(DetailInfo tmp in this)
                tmp.Changed += new DetailInfoEvent(tmp_Changed);
        }

        void tmp_Changed(object sender)
        {
            // Compares references and raises ItemChanged for every index holding that instance.
            for (int i = 0; i < Count; i++)
                if (this[i] == sender)
                    this.OnListChanged(new System.ComponentModel.ListChangedEventArgs(ListChangedType.ItemChanged, i));
        }
        #endregion
        #region Diagnostics

        //This holds the instance of log4Net to this class
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //This static integer is the count of the instances of this DetailInfoList created
        private static int _CountCreated = 0;

        //This static integer is the count the number of DetailInfoList objects disposed
        private static int _CountDisposed = 0;

        //This static integer is the count the number of DetailInfoList objects finalized
        private static int _CountFinalized = 0;

        //This returns a unique integer id each time it is called
        private static int IncrementCountCreated
        {
            get
            {
                return ++_CountCreated;
            }
        }

        //This returns the number of defined (created with a constructor) instances of this DetailInfoList
        public static int CountCreated
        {
            get
            {
                return _CountCreated;
            }
        }

        //This returns the number of defined but not Disposed object for this DetailInfoList
        public static int CountNotDisposed
        {
            get
            {
                return (_CountCreated - _CountDisposed);
            }
        }

        //This returns the number of defined but not finalized object for this DetailInfoList
        public static int CountNotFinalized
        {
            get
            {
                return (_CountCreated - _CountFinalized);
            }
        }

        #endregion
        #region Finalize
        //This method is the object Finalize
        ~DetailInfoList()
        {
            _CountFinalized++;
        }
        #endregion
        #region Dispose
        //This method is called to tell the instance of DetailInfoList that it is no longer going to be used
        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            // A new delegate with the same target and method still matches the one added, so this
            // unsubscribes. Items are not disposed and stay in the DetailInfo cache.
            foreach(DetailInfo tmp in this)
                tmp.Changed -= new DetailInfoEvent(tmp_Changed);
        }
        #endregion

        #region CreateConstructor


        //This boolean true if the Dispose() is called for this DetailInfoList
        private bool _Disposed = false;

        //This holds a unique number for this DetailInfoList instance
        private int _CountWhenCreated = IncrementCountCreated;

        //This holds the list of all details so later calls to Get reuse it
        public static DetailInfoList _DetailInfoList = null;

        //Needed for business class to be serializable
        private DetailInfoList() { }

        #endregion

        #region Data Access

        #region Populate All DetailInfoList

        //This returns the list of all DetailInfo objects, fetching it only once
        public static DetailInfoList Get()
        {
            try
            {
                // After the first fetch every call returns the same shared list until Reset.
                if (_DetailInfoList != null) return _DetailInfoList;
                DetailInfoList val = DataPortal.Fetch<DetailInfoList>();
                // Registers items in the cache before subscribing, so Refresh reaches them and the
                // list then reports the change.
                DetailInfo.AddList(val);
                val.AddEvents();
                _DetailInfoList = val;
                return val;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DetailInfoList.Get", ex);
            }
        }

        //Set _DetailInfoList to null so Get will create a new instance
        public static void Reset()
        {
            // Only drops the shared reference. The old list is not disposed and its items stay
            // cached and keep receiving refreshes.
            _DetailInfoList = null;
        }

        #endregion
        #region Populate Partial DetailInfoList
        #region ContentID Criteria

        //This stores the required parameters for the fetching of all DetailInfo used in the DataPortalCriteria structure
        [Serializable()]
        private class ContentIDCriteria
        {
            private int _ContentID;

            //This prime constructor for the class
            public ContentIDCriteria(int contentID)
            {
                _ContentID = contentID;
            }

            // This defines the criteria structure to fetch the header with parameter ContentID
            public int ContentID
            {
                get { return _ContentID; }
                set { _ContentID = value; }
            }
        }
        #endregion

        //This returns a list of DetailInfo containing all DetailInfo that meet the required parameters for the DataPortalCriteria
        public static DetailInfoList GetByContentID(int contentID)
        {
            try
            {
                // Not kept like Get(). Each call fetches a new list and registers its items again.
                DetailInfoList val = DataPortal.Fetch<DetailInfoList>(new ContentIDCriteria(contentID));
                DetailInfo.AddList(val);
                val.AddEvents();
                return val;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on DetailInfoList.GetByContentID", ex);
            }
        }

        #endregion

        #region Client-Side Data-Access

        //This sets the DataPortal_Fetch() method so it can be called by the DataPortal
        private void DataPortal_Fetch()
        {
            // Suppresses a ListChanged event for every Add while loading. Events are turned back
            // on after the load.
            this.RaiseListChangedEvents = false;
            _MyLog.DebugFormat("[{0}] DetailInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDetails";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyListBase rejects Add while IsReadOnly is true, so it is
                            // opened only for the load.
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new DetailInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _MyLog.Error("DetailInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("DetailInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }

        //This sets the DataPortal_Fetch(ContentIDCriteria criteria) method so it can be called by the DataPortal
        private void DataPortal_Fetch(ContentIDCriteria criteria)
        {
            this.RaiseListChangedEvents = false;
            _MyLog.DebugFormat("[{0}] DetailInfoList.DataPortal_FetchContentID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDetailsByContentID";
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // Same load pattern as the full fetch: opened for Add, then read-only
                            // again.
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new DetailInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _MyLog.Error("DetailInfoList.DataPortal_FetchContentID", ex);
                throw new DbCslaException("DetailInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }
        #endregion
        #endregion

        #region Populate ListView

        #region Getting Properties

        //This gets the class name for DetailInfoList
        public System.String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        //This gets the attributes for DetailInfoList
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        //This gets the component name for DetailInfoList
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        //This gets the converter for DetailInfoList
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        //This gets the default event for DetailInfoList
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        //This gets the default property for DetailInfoList
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        //This gets the editor for DetailInfoList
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
        /// Descriptors index into this list, so the list itself owns every property.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        //This returns the PropertyDescriptorCollection for the Details of this DetailInfoList, ignoring the attributes
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Attributes are ignored, so every item is returned whatever filter is asked for.
            return GetProperties();
        }

        //This returns the PropertyDescriptorCollection for the Details of this DetailInfoList
        public PropertyDescriptorCollection GetProperties()
        {
            // One descriptor per item, by position, so three items give three rows in the grid.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                DetailInfoListPropertyDescriptor pd = new DetailInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }
        #endregion
    }
}
