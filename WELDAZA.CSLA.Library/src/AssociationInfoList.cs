using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;
using System.Data;
using log4net;


namespace WELDAZA.CSLA.Library
{
    /// <summary>Association - Read Only (Criteria - List) </summary>
    /// <remarks>
    /// This is a generated <see cref="AssociationInfoList"/> business class.<br />
    /// This class is a root collection.<br/>
    /// The items of the collection are <see cref="AssociationInfo"/> objects.<br />
    /// </remarks>
    [Serializable()]
#if WIN32
    [System.ComponentModel.TypeConverter(typeof(AssociationInfoListConverter))]
#endif
    public class AssociationInfoList : ReadOnlyListBase<AssociationInfoList, AssociationInfo>, ICustomTypeDescriptor, IDisposable
    {
        #region Collection Business Methods
        private static readonly ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Common
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        internal IList<AssociationInfo> Items
        {
            get
            {
                return base.Items;
            }
        }

        public void AddEvents()
        {
            foreach (AssociationInfo tmp in this)
            {
                tmp.Changed += new AssociationInfoEvent(tmp_Changed);
            }
        }

        void tmp_Changed(object sender)
        {
            for (int index = 0; index < this.Count; index++)
                if (this[index] == sender)
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }

        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        ~AssociationInfoList()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;
            foreach (AssociationInfo tmp in this)
            {
                tmp.Changed -= new AssociationInfoEvent(tmp_Changed);
            }
        }
        #endregion

        /// <summary>
        /// Gets <see cref="AssociationInfoList"/> object.
        /// </summary>
        /// <returns>A <see cref="AssociationInfoList"/> object.</returns>
        public static AssociationInfoList Get()
        {
            try
            {
                if (_AssociationInfoList != null)
                    return _AssociationInfoList;
                AssociationInfoList tmp = Csla.DataPortal.Fetch<AssociationInfoList>();
                AssociationInfo.AddList(tmp);
                tmp.AddEvents();
                _AssociationInfoList = tmp;
                return tmp;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AssociationInfoList.Get", e);
            }
        }

        public static void Reset()
        {
            _AssociationInfoList = null;
        }

        [Serializable()]
        private class VersionIDCriteria
        {
            private int _VersionID;
            public VersionIDCriteria(int versionID)
            {
                _VersionID = versionID;
            }
            public int VersionID { get { return _VersionID; } set { _VersionID = value; } }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="AssociationInfoList"/> collection, based on given parameters.
        /// </summary>
        /// <param name="versionID">The VersionID parameter of the AssociationInfoList to fetch.</param>
        /// <returns>A reference to the fetched <see cref="AssociationInfoList"/> collection.</returns>
        public static AssociationInfoList GetByVersionID(int versionID)
        {
            try
            {
                AssociationInfoList tmp = DataPortal.Fetch<AssociationInfoList>(new VersionIDCriteria(versionID));
                AssociationInfo.AddList(tmp);
                tmp.AddEvents();
                return tmp;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AssociationInfoList.GetByVersionID", e);
            }
        }

        [Serializable()]
        private class ROFstIDCriteria
        {
            private int _ROFstID;
            public ROFstIDCriteria(int rOFstID)
            {
                _ROFstID = rOFstID;
            }
            public int ROFstID { get { return _ROFstID; } set { _ROFstID = value; } }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="AssociationInfoList"/> collection, based on given parameters.
        /// </summary>
        /// <param name="rOFstID">The ROFstID parameter of the AssociationInfoList to fetch.</param>
        /// <returns>A reference to the fetched <see cref="AssociationInfoList"/> collection.</returns>
        public static AssociationInfoList GetByROFstID(int rOFstID)
        {
            try
            {
                AssociationInfoList tmp = DataPortal.Fetch<AssociationInfoList>(new ROFstIDCriteria(rOFstID));
                AssociationInfo.AddList(tmp);
                tmp.AddEvents();
                return tmp;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on AssociationInfoList.GetByROFstID", e);
            }
        }

        private AssociationInfoList() { /* Require use of factory methods */ }

        /// <summary>
        /// Load all <see cref="AssociationInfoList"/> collection items.
        /// </summary>
        private void DataPortal_Fetch()
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfoList.DataPortal_Fetch"
                , GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAssociations";
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new AssociationInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfoList.DataPortal_Fetch", e);
                throw new DbCslaException("AssociationInfoList.DataPortal_Fetch", e);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Load all <see cref="AssociationInfoList"/> collection items from criteria.
        /// </summary>
        /// <param name="criteria">VersionID</param>
        private void DataPortal_Fetch(VersionIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfoList.DataPortal_FetchVersionID"
                , GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAssociationsByVersionID";
                        cmd.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new AssociationInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfoList.DataPortal_FetchVersionID", e);
                throw new DbCslaException("AssociationInfoList.DataPortal_Fetch", e);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Load all <see cref="AssociationInfoList"/> collection items from criteria.
        /// </summary>
        /// <param name="criteria">ROFstID</param>
        private void DataPortal_Fetch(ROFstIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssociationInfoList.DataPortal_FetchROFstID"
                , GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getAssociationsByROFstID";
                        cmd.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (dr.Read()) Add(new AssociationInfo(dr));
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("AssociationInfoList.DataPortal_FetchROFstID", e);
                throw new DbCslaException("AssociationInfoList.DataPortal_Fetch", e);
            }
            RaiseListChangedEvents = true;
        }

        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;
        public static AssociationInfoList _AssociationInfoList = null;
        #endregion

        #region ICustomTypeDescriptor impl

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

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

            // Iterate the list
            for (int i = 0; i < Items.Count; i++)
            {
                // Create a property descriptor for the item and add to the property descriptor collection
                AssociationInfoListPropertyDescriptor pd = new AssociationInfoListPropertyDescriptor(this, i);
                pds.Add(pd);
            }
            return pds;
        }

        #endregion
    }
}
