using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Csla.Data;
using Csla;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// VersionInfoList (read only list).<br/>
    /// This is a generated <see cref="VersionInfoList"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is a root collection.
    /// </remarks>
    [Serializable()]
    [TypeConverter(typeof(VersionInfoListConverter))]
    public class VersionInfoList : ReadOnlyListBase<VersionInfoList, VersionInfo>,ICustomTypeDescriptor,IDisposable 

    {
        /// <summary>
        /// Gives access to the underlying items.
        /// </summary>
        internal new IList<VersionInfo> Items
        {
            // Exposes the protected item list inside the assembly, for the type converter and
            // GetProperties.
            get { return base.Items; }
        }

        #region Event Handler

        /// <summary>
        /// Wire up events for CRUD
        /// </summary>
        public void AddEvents()
        {
            // Calling this twice subscribes twice, and each change is then reported twice. The
            // factories call it once on each new list.
            foreach (VersionInfo item in this)
            {
                item.Changed += new VersionInfoEvent(tmp_Changed);
            }
        }

        
        /// <summary>
        /// Handles the Changed event of the tmp control.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            // Compares by reference and does not stop at the first match, so every position
            // holding the sender gets its own ItemChanged notice.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == sender)
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }


        #endregion

        // a counter to keep track of how many instances we
        // created - for auditing and testing purposes
        private static int _CountCreated = 0;

        // The Standard CountCreated, CountDisposed, and CountFinalized code
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private bool _Disposed = false;
        /// <summary>
        /// Runs for every list created and records its creation sequence number.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        #region Counters
        // a counter to keep track of how many instances we
        // created - for auditing and testing purposes
        /// <summary>
        /// Gets the count created.
        /// </summary>
        /// <value>The count created.</value>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        /// <summary>
        /// Gets the count not disposed.
        /// </summary>
        /// <value>The count not disposed.</value>
        public static int CountNotDisposed
        {
            // Example: 4 lists created and 1 disposed gives 3.
            get { return (_CountCreated - _CountDisposed); }
        }

        /// <summary>
        /// Gets the count not finalized.
        /// </summary>
        /// <value>The count not finalized.</value>
        public static int CountNotFinalized
        {
            get { return (_CountCreated - _CountFinalized); }
        }

        /// <summary>
        /// Increments the count created.
        /// </summary>
        /// <value>The increment count created.</value>
        private static int IncrementCountCreated
        {
            get { return _CountCreated = _CountCreated + 1; }
        }

        ~VersionInfoList()
        {
            _CountFinalized++;
        }
        #endregion

        /// <summary>
        /// Unhooks the item events so a disposed list stops receiving them. The items themselves
        /// are not disposed and stay in the VersionInfo cache. A second call does nothing.
        /// </summary>
        public void Dispose()
        {

            // Prevent us from trying to disconnect twice...
            if (_Disposed == true) return;

            _CountDisposed++;
            _Disposed = true;

            // Stop listening for Events
            foreach (VersionInfo item in this)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in AddEvents.
                item.Changed -= new VersionInfoEvent(tmp_Changed);
            }
        }

        #region Factory Methods

        /// <summary>
        /// The log4net MethodBase
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The static VersionInfoList
        /// </summary>  
        public static VersionInfoList _VersionInfoList = null;

        /// <summary>
        /// Gets the cached list of all Versions.
        /// </summary>
        public static VersionInfoList Get()
        {
            try
            {
                // Once loaded, the full list is returned as is until Reset. Later changes reach it
                // only through Refresh calls on its items.
                if (VersionInfoList._VersionInfoList != null) return VersionInfoList._VersionInfoList;
                VersionInfoList lst = DataPortal.Fetch<VersionInfoList>();
                // Items enter the VersionInfo cache before events are wired, so a Refresh on any
                // of them reaches this list through Changed.
                VersionInfo.AddList(lst);
                lst.AddEvents();
                VersionInfoList._VersionInfoList = lst;
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on VersionInfoList.Get", ex);
            }
        }

        /// <summary>
        /// Only drops the shared reference. The old items stay cached and subscribed, and the next
        /// Get fetches a new list.
        /// </summary>
        public static void Reset()
        {
            VersionInfoList._VersionInfoList = null;
        }

        /// <summary>
        /// Gets a VersionInfoList of Version by RevisionID.
        /// </summary>
        /// <param name="revisionID">The RevisionID used to limit the collection of Version</param>
        public static VersionInfoList GetByRevisionID(int revisionID)
        {
            try
            {
                // Not kept in a static field; every call fetches a fresh list from the database.
                VersionInfoList lst = DataPortal.Fetch<VersionInfoList>(new RevisionIDCriteria(revisionID));
                VersionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on VersionInfoList.GetByRevisionID", ex);
            }
        }

        [Serializable()]
        private class RevisionIDCriteria
        {
            private int _RevisionID;
            /// <summary>
            /// Initializes a new instance of the <see cref="RevisionIDCriteria"/> class.
            /// </summary>
            /// <param name="revisionID">The revisionID.</param>
            public RevisionIDCriteria(int revisionID)
            { _RevisionID = revisionID; }
            /// <summary>
            /// Gets or sets the revisionID.
            /// </summary>
            /// <value>The revisionID.</value>
            public int RevisionID
            {
                get { return _RevisionID; }
                set { _RevisionID = value; }
            }
        }
        /// <summary>
        /// Gets a VersionInfoList of Version by StageID.
        /// </summary>
        /// <param name="stageID">The StageID used to limit the collection of Version</param>
        public static VersionInfoList GetByStageID(int stageID)
        {
            try
            {
                VersionInfoList lst = DataPortal.Fetch<VersionInfoList>(new StageIDCriteria(stageID));
                VersionInfo.AddList(lst);
                lst.AddEvents();
                return lst;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on VersionInfoList.GetByStageID", ex);
            }
        }

        [Serializable()]
        private class StageIDCriteria
        {
            private int _StageID;
            /// <summary>
            /// Initializes a new instance of the <see cref="StageIDCriteria"/> class.
            /// </summary>
            /// <param name="stageID">The stageID.</param>
            public StageIDCriteria(int stageID)
            { _StageID = stageID; }
            /// <summary>
            /// Gets or sets the stageID.
            /// </summary>
            /// <value>The stageID.</value>
            public int StageID
            {
                get { return _StageID; }
                set { _StageID = value; }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfoList"/> class.
        /// </summary>
        private VersionInfoList() { /* Use factory methods and do not use direct creation. */ }

        /// <summary>
        /// Loads all <see cref="VersionInfoList"/> collection items from the database.
        /// </summary>
        private void DataPortal_Fetch()
        {
            // List change events are off while loading, so no Add raises a notice. They are
            // switched back on once every row has been added.
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfoList.DataPortal_Fetch",this.GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection) 
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getVersions";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // The list accepts Add only while rows are being read, then is made
                            // read-only again.
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                Add(new VersionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfoList.DataPortal_Fetch", ex);

                throw new DbCslaException("VersionInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Loads the <see cref="VersionInfoList"/> collection items for a RevisionID from the database.
        /// </summary>
        /// <param name="criteria">The RevisionID criteria.</param>
        private void DataPortal_Fetch(RevisionIDCriteria criteria)
        {
            // Same load pattern as the full fetch, limited to one revision.
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfoList.DataPortal_FetchRevisionID",this.GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection) 
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getVersionsByRevisionID";
                        cm.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                Add(new VersionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfoList.DataPortal_FetchRevisionID", ex);

                throw new DbCslaException("VersionInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Loads the <see cref="VersionInfoList"/> collection items for a StageID from the database.
        /// </summary>
        /// <param name="criteria">The StageID criteria.</param>
        private void DataPortal_Fetch(StageIDCriteria criteria)
        {
            // Same load pattern as the full fetch, limited to one stage.
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] VersionInfoList.DataPortal_FetchStageID",this.GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection) 
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getVersionsByStageID";
                        cm.Parameters.AddWithValue("@StageID", criteria.StageID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read())
                            {
                                Add(new VersionInfo(dr));
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("VersionInfoList.DataPortal_FetchStageID", ex);

                throw new DbCslaException("VersionInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }

        #endregion

        #region Custom Type Descriptor for changes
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

        public object GetEditor(System.Type editorBaseType)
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

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Property values are read from the list itself.
            return this;
        }


        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the grid always gets one entry per item.
            return this.GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // One descriptor per item, by position. Example: a list of 3 versions shows 3 rows in
            // a property grid.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.Items.Count; i++)
            {
                VersionInfoListPropertyDescriptor pd = new VersionInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }

        #endregion Custom Type Descriptor
    }

    /// <summary>
    /// VersionInfoList ConverterHoverTemplate.<br/>
    /// </summary>
    internal class VersionInfoListConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Sets up default converter.<br/>
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
        {
            if (destType == typeof(String) && value is VersionInfoList)
            {
                // Shows the item count, for example "3 Versions" for a list of 3 items.
                return ((VersionInfoList)value).Items.Count.ToString() + " Versions";
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }

    }
}
