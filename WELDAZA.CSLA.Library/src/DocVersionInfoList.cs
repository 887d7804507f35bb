/*
 * Loads read-only lists of DocVersionInfo rows through CSLA's data portal: either every row, kept
 * in one shared static cache, or a fresh uncached list filtered by folder, format or item. Each
 * factory method calls DataPortal.Fetch, which picks the DataPortal_Fetch overload by the criteria
 * object's type; that overload runs a stored procedure and builds one DocVersionInfo per row.
 * After a fetch, the factory passes the list to DocVersionInfo.AddList, then AddEvents hooks each
 * item's Changed event so the list can report ItemChanged at that item's index. Dispose removes
 * those hooks, and static counters track how many lists were created, disposed and finalized. The
 * ICustomTypeDescriptor members and the converter let a property grid show the list as an
 * expandable "N DocVersions" node with one property per item.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using log4net;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// DocVersionInfoList
    /// (
    /// read only
    /// simple collection 
    /// non-editable grid
    /// auto refresh
    /// lazy load caching
    /// GetByFolderID
    /// )
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(DocVersionInfoListConverter))]
    public class DocVersionInfoList : ReadOnlyListBase<DocVersionInfoList, DocVersionInfo>, ICustomTypeDescriptor, IDisposable
    {
        #region move to SharedBase

        /// <summary>
        /// Exposes the base collection inside the assembly, so GetProperties and the converter can
        /// read the item count directly.
        /// </summary>
        internal System.Collections.Generic.IList<DocVersionInfo> Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Every factory method except GetNonEnhancedDocVersions calls this after a fetch; Dispose
        /// removes the same handler from each item.
        /// </summary>
        public void AddEvents()
        {
            foreach (DocVersionInfo ws in this)
                ws.Changed += new DocVersionInfoEvent(tmp_Changed);
        }
        /// <summary>
        /// Finds the sender by reference equality and raises ItemChanged for each index that holds
        /// it; an item stored at two indexes raises two events. Each change scans the whole list.
        /// </summary>
        private void tmp_Changed(object sender)
        {
            for (int i = 0; i < Count; i++)
                if (this[i] == sender)
                    this.OnListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, i));
        }

        #endregion

        #region ctor

        /// <summary>
        /// Adds one to the shared total and returns the new value; its only caller is the field
        /// initializer of _CountWhenCreated, so each constructed list bumps the count.
        /// </summary>
        static int IncrementCountCreated { get { return _CountCreated += 1; } }
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Lists created but not yet disposed: for example, 5 created and 3 disposed gives 2.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Lists created but not yet collected by the garbage collector, counted by the finalizer
        /// below.
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
        /// <summary>
        /// The finalizer only counts; it does not touch item event subscriptions.
        /// </summary>
        ~DocVersionInfoList() { _CountFinalized += 1; }
        /// <summary>
        /// The _Disposed guard means a second call does nothing, so each list is counted as
        /// disposed at most once. The removal works because a new delegate with the same target and
        /// method compares equal to the one AddEvents added.
        /// </summary>
        public void Dispose()
        {
            if (this._Disposed) return;
            _CountDisposed += 1;
            this._Disposed = true;
            foreach (DocVersionInfo ww in this)
                ww.Changed -= new DocVersionInfoEvent(tmp_Changed);
        }
        private bool _Disposed = false;
        /// <summary>
        /// This instance's sequence number: for example, the third list constructed gets 3.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        #endregion

        /// <summary>
        /// The shared list of all rows, filled by Get and cleared by Reset. Filtered lists are
        /// never stored here.
        /// </summary>
        public static DocVersionInfoList _DocVersionInfoList = null;

        /// <summary>
        /// The procedure sets that are no enhanced set of another (their config has no source
        /// pointer): those that may be linked as enhanced documents.
        /// </summary>
        public static DocVersionInfoList GetNonEnhancedDocVersions()
        {
            // Uses the private constructor directly, so this list skips AddList and AddEvents. Its
            // items are the same objects as in the cached list, but changes to them raise no
            // ListChanged on this list.
            DocVersionInfoList result = new DocVersionInfoList();
            result.IsReadOnly = false;
            // Fetched again, so that a set made since the list was cached is offered.
            Reset();
            // Keeps an item only when the enhanced-documents part of its config reports no source
            // pointer.
            foreach (DocVersionInfo dvi in Get())
                if (!dvi.DocVersionConfig.MyEnhancedDocuments.HasSourcePointer)
                    result.Add(dvi);
            result.IsReadOnly = true;
            return result;
        }
        /// <summary>
        /// Get DocVersionInfoList (cached list)
        /// </summary>
        /// <returns></returns>
        public static DocVersionInfoList Get()
        {
            // Returns the cached list without touching the database when there is one. Any failure
            // is wrapped in DbCslaException, and the cache is set only after AddList and AddEvents
            // succeed, so a failed call leaves it null and the next call fetches again.
            try
            {
                if (_DocVersionInfoList != null)
                    return _DocVersionInfoList;
                // With no criteria, the data portal runs the parameterless DataPortal_Fetch, which
                // loads every row.
                DocVersionInfoList ww = DataPortal.Fetch<DocVersionInfoList>();
                DocVersionInfo.AddList(ww);
                ww.AddEvents();
                    _DocVersionInfoList = ww;
                return ww;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on DocVersionInfoList.Get", e);
            }
        }
        /// <summary>
        /// Forcibly set list to null for refresh
        /// </summary>
        public static void Reset()
        {
            // The next Get fetches again. Code already holding the old instance keeps using it,
            // with its event subscriptions still in place.
            _DocVersionInfoList = null;
        }
        /// <summary>
        /// Get DocVersionInfoList Filtered by FolderID
        /// </summary>
        /// <param name="folderID"></param>
        /// <returns></returns>
        public static DocVersionInfoList GetByFolderID(int folderID)
        {
            try
            {
                // Not cached: every call runs the query again and returns a new list. The
                // FolderIDCriteria type selects the matching fetch overload.
                DocVersionInfoList ww = DataPortal.Fetch<DocVersionInfoList>(new FolderIDCriteria(folderID));
                DocVersionInfo.AddList(ww);
                ww.AddEvents();
                return ww;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on DocVersionInfoList.GetByFolderID", e);
            }
        }
        /// <summary>
        /// Get DocVersionInfoList Filtered by FormatID
        /// </summary>
        /// <param name="formatID"></param>
        /// <returns></returns>
        public static DocVersionInfoList GetByFormatID(Nullable<int> formatID)
        {
            try
            {
                // The FormatIDCriteria type routes to the format overload; formatID may be null
                // and is passed on unchanged.
                DocVersionInfoList ww = DataPortal.Fetch<DocVersionInfoList>(new FormatIDCriteria(formatID));
                DocVersionInfo.AddList(ww);
                ww.AddEvents();
                return ww;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on DocVersionInfoList.GetByFormatID", e);
            }
        }
        /// <summary>
        /// Get DocVersionInfoList Filtered by ItemID
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public static DocVersionInfoList GetByItemID(Nullable<int> itemID)
        {
            try
            {
                // The ItemIDCriteria type routes to the item overload; like the format lookup,
                // each call returns a new uncached list.
                DocVersionInfoList ww = DataPortal.Fetch<DocVersionInfoList>(new ItemIDCriteria(itemID));
                DocVersionInfo.AddList(ww);
                ww.AddEvents();
                return ww;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on DocVersionInfoList.GetByItemID", e);
            }
        }
        #region Data Access
        /// <summary>
        /// One logger shared by all instances, named after this class through reflection.
        /// </summary>
        static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region FolderIDCriteria
        /// <summary>
        /// The criteria classes must be serializable because the data portal may send them across a
        /// process boundary; only their type and value matter to the fetch.
        /// </summary>
        [Serializable()]
        private class FolderIDCriteria
        {
            private int _FolderID;
            public FolderIDCriteria(int folderID)
            {
                _FolderID = folderID;
            }
            public int FolderID
            {
                get { return _FolderID; }
                set { _FolderID = value; }
            }
        }
        #endregion
        #region FormatIDCriteria
        [Serializable()]
        private class FormatIDCriteria
        {
            private Nullable<int> _FormatID;
            public FormatIDCriteria(Nullable<int> formatID)
            {
                _FormatID = formatID;
            }
            public Nullable<int> FormatID
            {
                get { return _FormatID; }
                set { _FormatID = value; }
            }
        }
        #endregion
        #region ItemIDCriteria
        [Serializable()]
        private class ItemIDCriteria
        {
            private Nullable<int> _ItemID;
            public ItemIDCriteria(Nullable<int> itemID)
            {
                _ItemID = itemID;
            }
            public Nullable<int> ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }
        #endregion

        /// <summary>
        /// Private, so outside code must use the static factory methods; the data portal and
        /// GetNonEnhancedDocVersions still construct lists through it.
        /// </summary>
        private DocVersionInfoList()
        {   /* Require use of factory methods */ }

        #region DataAccessPortal
        /// <summary>
        /// Loads every row from getDocVersions into this list. ListChanged events are switched back
        /// on only when loading succeeds; on failure the exception propagates and the half-filled
        /// list is never returned.
        /// </summary>
        private void DataPortal_Fetch()
        {
            // We don't want to raise ListChanged events while we
            // are populating the list, because we don't have
            // UI as yet
            this.RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfoList.DataPortal_Fetch", GetHashCode());

            try
            {
                // The using blocks dispose the connection, the command and the reader even when a
                // row fails to load.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersions";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        // CSLA's SafeDataReader returns default values in place of database nulls,
                        // so the DocVersionInfo reader constructor does not need null checks.
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyCollectionBase requires we make it not read only - Bug
                            this.IsReadOnly = false;
                            while (dr.Read())
                            {
                                this.Add(new DocVersionInfo(dr));
                            }
                            // Locks the list again once all rows are added, so callers get a list
                            // that rejects Add.
                            this.IsReadOnly = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfoList.DataPortal_Fetch", e);
                // The log entry names the overload, but all four overloads throw with the same
                // message, so only the log tells them apart.
                throw new DbCslaException("DocVersionInfoList.DataPortal_Fetch", e);
            }
            this.RaiseListChangedEvents = true;
        }
        private void DataPortal_Fetch(FolderIDCriteria criteria)
        {
            // We don't want to raise ListChanged events while we
            // are populating the list, because we don't have
            // UI as yet
            this.RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfoList.DataPortal_FetchFolderID", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersionsByFolderID";
                        // The folder key is the only parameter; otherwise the flow is the same as
                        // the unfiltered fetch.
                        cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyCollectionBase requires we make it not read only - Bug
                            this.IsReadOnly = false;
                            while (dr.Read())
                            {
                                this.Add(new DocVersionInfo(dr));
                            }
                            this.IsReadOnly = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfoList.DataPortal_FetchFolderID", e);
                throw new DbCslaException("DocVersionInfoList.DataPortal_Fetch", e);
            }
            this.RaiseListChangedEvents = true;
        }
        private void DataPortal_Fetch(FormatIDCriteria criteria)
        {
            // We don't want to raise ListChanged events while we
            // are populating the list, because we don't have
            // UI as yet
            this.RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfoList.DataPortal_FetchFormatID", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersionsByFormatID";
                        // FormatID is nullable, and its value goes to the stored procedure as
                        // given.
                        cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyCollectionBase requires we make it not read only - Bug
                            this.IsReadOnly = false;
                            while (dr.Read())
                            {
                                this.Add(new DocVersionInfo(dr));
                            }
                            this.IsReadOnly = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfoList.DataPortal_FetchFormatID", e);
                throw new DbCslaException("DocVersionInfoList.DataPortal_Fetch", e);
            }
            this.RaiseListChangedEvents = true;
        }
        private void DataPortal_Fetch(ItemIDCriteria criteria)
        {
            // We don't want to raise ListChanged events while we
            // are populating the list, because we don't have
            // UI as yet
            this.RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfoList.DataPortal_FetchItemID", GetHashCode());

            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersionsByItemID";
                        // ItemID is nullable, and it is passed on in the same way as FormatID.
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyCollectionBase requires we make it not read only - Bug
                            this.IsReadOnly = false;
                            while (dr.Read())
                            {
                                this.Add(new DocVersionInfo(dr));
                            }
                            this.IsReadOnly = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfoList.DataPortal_FetchItemID", e);
                throw new DbCslaException("DocVersionInfoList.DataPortal_Fetch", e);
            }
            this.RaiseListChangedEvents = true;
        }
        #endregion
        #endregion

        #region ICustomTypeDescriptor impl

        /// <summary>
        /// The standard descriptor members pass true for noCustomTypeDesc, so TypeDescriptor
        /// returns reflection-based metadata and does not call back into this implementation.
        /// </summary>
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
        /// Every item descriptor reports the list itself as the owner of its value.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored, so the same per-item set is returned either way.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds one descriptor per item index, fresh on each call, so it follows the current
        /// count. For example, a list of 3 items yields descriptors for indexes 0, 1 and 2, which a
        /// property grid shows as three child rows.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection propertyDescCollection = new PropertyDescriptorCollection(null);

            for (int i = 0; i < Items.Count; i++)
            {
                DocVersionInfoListPropertyDescriptor propertyDesc = new DocVersionInfoListPropertyDescriptor(this, i);
                propertyDescCollection.Add(propertyDesc);
            }

            return propertyDescCollection;
        }
        #endregion ICustomTypeDescriptor impl

        #region ContainerListPropertyDescriptor

    }
    /// <summary>
    /// Binds the list and one index to the base descriptor; Item casts the base's _Item to
    /// DocVersionInfo.
    /// </summary>
    public class DocVersionInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        DocVersionInfo Item
        {
            get { return (DocVersionInfo)_Item; }
        }

        public DocVersionInfoListPropertyDescriptor(DocVersionInfoList collection, int index)
            : base(collection, index)
        {
        }
    }

    #endregion

    #region DocVersionInfoListConverter

    /// <summary>
    /// Attached to DocVersionInfoList through its TypeConverter attribute. For a string target it
    /// returns the count plus a label, so 12 items show as "12 DocVersions". Every other conversion
    /// falls through to ExpandableObjectConverter, which lets the grid expand the node into the
    /// per-item properties from GetProperties.
    /// </summary>
    class DocVersionInfoListConverter : ExpandableObjectConverter
    {
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            if (destType == typeof(string) && value is DocVersionInfoList)
            {
                return ((DocVersionInfoList)value).Items.Count.ToString() + " DocVersions";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
}
