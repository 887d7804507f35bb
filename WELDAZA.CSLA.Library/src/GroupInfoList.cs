/*
 * Loads every group through the getGroups stored procedure into one cached, read-only list of
 * GroupInfo. Get fetches the list once through the CSLA DataPortal, registers it with
 * GroupInfo.AddList, hooks each item's Changed event and stores it in a static field. Later calls
 * return that stored instance until Reset clears it. When an item changes, the list raises an
 * ItemChanged notification at that item's index. Static counters track how many lists were
 * created, disposed and finalized. The type descriptor methods expose each item as its own
 * property, for display in a property grid.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Csla;
using System.Data.SqlClient;
using Csla.Data;
using log4net;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(GroupInfoListConverter))]
    public class GroupInfoList : ReadOnlyListBase<GroupInfoList, GroupInfo>, ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// Exposes the base class's protected item list inside the assembly, so
        /// GroupInfoListConverter can read its Count.
        /// </summary>
        internal System.Collections.Generic.IList<GroupInfo> Items
        {get {return base.Items;}}

        /// <summary>
        /// Get calls this once, right after the fetch, so that item changes reach tmp_Changed.
        /// </summary>
        public void AddEvents()
        {
            foreach(GroupInfo gi in this)
                gi.Changed += new GroupInfoEvent(tmp_Changed);
        }

        /// <summary>
        /// Finds the sender by reference in a linear scan and raises ItemChanged at its index; a
        /// sender that is not in the list raises nothing.
        /// </summary>
        void tmp_Changed(object sender)
        {
            for (int i = 0; i < this.Count; i++)
                if (this[i] == sender)
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
        }
        #region Factory Methods
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }
        }
        public static int CountCreated
        {
            get { return _CountCreated; }
        }
        public static int CountNotDisposed
        {
            // Gives the number of lists created but not yet disposed; for example, 5 created and 3
            // disposed gives 2.
            get { return _CountCreated - _CountDisposed; }
        }
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        ~GroupInfoList()
        {
            _CountFinalized++;
        }

        /// <summary>
        /// The _Disposed guard counts each instance once. Removing a new delegate works because
        /// delegates compare equal when they have the same target and method.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            foreach (GroupInfo gn in this)
                gn.Changed -= new GroupInfoEvent(tmp_Changed);
        }
        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;

        #endregion // Factory Methods


        #region Data Access
        /// <summary>
        /// Any failure, including one already wrapped by DataPortal_Fetch, is wrapped again in a
        /// DbCslaException.
        /// </summary>
        public static GroupInfoList Get()
        {
            try
            {
                if (_GroupInfoList != null)
                    return _GroupInfoList;
                GroupInfoList ret =Csla.DataPortal.Fetch<GroupInfoList>();
                // Registration and event hookup happen before the list is cached, so a cached list
                // is always fully set up.
                GroupInfo.AddList(ret);
                ret.AddEvents();
                _GroupInfoList = ret;
                return ret;
            }
            catch (Exception except)
            {
                throw new DbCslaException("Error on GroupInfoList.Get", except);
            }
        }
        /// <summary>
        /// Makes the next Get fetch again; the old instance keeps its event subscriptions.
        /// </summary>
        public static void Reset()
        {
            _GroupInfoList = null;
        }
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static GroupInfoList _GroupInfoList = null;

        // Hide the constructor in the base class to ensure objects are only retrieved
        // via the factory methods in this class.
        private GroupInfoList() { }

        /// <summary>
        /// Retrieves all child objects.
        /// </summary>
        private void DataPortal_Fetch()
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] GroupInfoList.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getGroups";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            // ReadOnlyListBase blocks Add while IsReadOnly is true, so the flag is
                            // lifted only for the load loop.
                            IsReadOnly = false;
                            while (dr.Read())
                                Add(new GroupInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("GroupInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("GroupInfoList.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }
        #endregion // Data Access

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
        /// Every descriptor this type creates reads its values from this list.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        { return this; }
        /// <summary>
        /// Called to get the properties of this type. Returns properties with certain
        /// attributes. this restriction is not implemented here.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        { return GetProperties(); }
        /// <summary>
        /// Called to get the properties of this type.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            // Iterate the list
            for (int i = 0; i < Items.Count; i++)
            {
                // Create a property descriptor for the item and add to the property descriptor collection
                GroupInfoListPropertyDescriptor pd = new GroupInfoListPropertyDescriptor(this, i);
                // Adds one descriptor per index, so a list of 3 groups shows 3 properties.
                pds.Add(pd);
            }
            // return the property descriptor collection
            return pds;
        }
        #endregion
    }
}
