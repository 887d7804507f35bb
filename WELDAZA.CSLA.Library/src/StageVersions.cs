/*
 * Holds the StageVersion children of one Stage as a CSLA child list. It is loaded either from a
 * reader the parent already has or on its own through GetByStageID and the getVersionsByStageID
 * stored procedure. Lookup, removal and containment helpers find items by comparing VersionID with
 * a given Version's. Dirty, valid and broken-rule checks ask each child, passing one visited list
 * through so that object cycles end. Update saves pending deletions first, then inserts new items
 * and updates existing ones, always with the parent Stage, while the ICustomTypeDescriptor members
 * expose one property descriptor per item.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.Data;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(StageVersionsConverter))]
    public class StageVersions : BusinessListBase<StageVersions, StageVersion>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
        #region Business Methods

        public string ErrorMessage { get { return _ErrorMessage; } }
        private string _ErrorMessage = String.Empty;

        /// <summary>
        /// Linear search by VersionID that returns the first match or null; myVersion must not be
        /// null, since its VersionID is read on every comparison.
        /// </summary>
        public StageVersion this[Version myVersion]
        {
            get
            {
                foreach (StageVersion fred in this)
                {
                    if (fred.VersionID == myVersion.VersionID) return fred;
                }
                return null;
            }
        }

        /// <summary>
        /// Exposes the underlying item list publicly; GetProperties and StageVersionsConverter
        /// count through it.
        /// </summary>
        public System.Collections.Generic.IList<StageVersion> Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Same search as the Version indexer: first match by VersionID, or null.
        /// </summary>
        public StageVersion GetItem(Version myVersion)
        {
            foreach (StageVersion fred in this)
            {
                if (fred.VersionID == myVersion.VersionID) return fred;
            }
            return null;
        }

        /// <summary>
        /// Creates the child through StageVersion.New and appends it; the returned item is the one
        /// now in the list, new and waiting for Insert on the next Update.
        /// </summary>
        public StageVersion Add(Revision myRevision, DateTime dts, String userID)
        {
            StageVersion item = StageVersion.New(myRevision, dts, userID);
            Add(item);
            return item;
        }

        /// <summary>
        /// Removes only the first item with a matching VersionID. The break is required because
        /// changing the list inside foreach would make the next iteration throw. BusinessListBase
        /// moves removed children into DeletedList.
        /// </summary>
        public void Remove(Version myVersion)
        {
            foreach (StageVersion fred in this)
            {
                if (fred.VersionID == myVersion.VersionID)
                {
                    Remove(fred);
                    break;
                }
            }
        }

        public bool Contains(Version myVersion)
        {
            foreach (StageVersion fred in this)
            {
                if (fred.VersionID == myVersion.VersionID) return true;
            }
            return false;
        }

        /// <summary>
        /// Searches items removed from the list that Update has not yet deleted.
        /// </summary>
        public bool ContainsDeleted(Version myVersion)
        {
            foreach (StageVersion fred in DeletedList)
                if (fred.VersionID == myVersion.VersionID) return true;
            return false;
        }

        /// <summary>
        /// Only items in DeletedList that were already saved count, since a new item that was
        /// removed never reached the database. After that, any child reporting dirty through the
        /// shared visited list makes the list dirty.
        /// </summary>
        public Boolean IsDirtyList(System.Collections.Generic.List<Object> list)
        {
            // any deleted children?
            foreach (StageVersion item in DeletedList)
                if (!item.IsNew) return true;

            // any dirty children?
            foreach (StageVersion item in this)
                if (item.IsDirtyList(list)) return true;

            return false;
        }

        /// <summary>
        /// Valid when every child passes IsValidList with one shared visited list; an empty list is
        /// valid.
        /// </summary>
        public override Boolean IsValid
        {
            get
            {
                return IsValidList(new System.Collections.Generic.List<Object>());
            }
        }

        public Boolean IsValidList(System.Collections.Generic.List<Object> list)
        {
            foreach (StageVersion item in this)
            {
                if (!item.IsValidList(list))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This will return the first broken rules
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // any broken rules from this object or its child objects?
                IVEHasBrokenRules ihbr = null;
                // Checks children in list order and returns the first holder of broken rules, or
                // null; items in DeletedList are not checked.
                foreach (StageVersion item in this)
                    if ((ihbr = item.HasBrokenRules) != null) return ihbr;
                return ihbr;
            }
        }

        public BrokenRulesCollection BrokenRules
        {
            get
            {
                // The caller sees only the first offender's rules, or null when every child is
                // clean.
                IVEHasBrokenRules ihbr = HasBrokenRules;
                return (ihbr != null) ? ihbr.BrokenRules : null;
            }
        }

        #endregion

        #region Object Factory Methods

        /// <summary>
        /// Gives a new Stage an empty child list.
        /// </summary>
        internal static StageVersions New()
        {
            return new StageVersions();
        }

        /// <summary>
        /// Reads from a reader the caller already executed; every remaining row becomes an item.
        /// </summary>
        internal static StageVersions Get(SafeDataReader dr)
        {
            return new StageVersions(dr);
        }


        /// <summary>
        /// Serializable so DataPortal can carry it between tiers; its type is what routes
        /// DataPortal.Fetch to the DataPortal_Fetch overload below.
        /// </summary>
        [Serializable()]
        private class StageIDCriteria
        {
            private int _StageID;


            public StageIDCriteria(int stageID)
            {
                _StageID = stageID;
            }

            public int StageID
            {
                get { return _StageID; }
                set { _StageID = value; }
            }
        }

        // Gets all Versions for a given Stage.
        public static StageVersions GetByStageID(int stageID)
        {
            try
            {
                return DataPortal.Fetch<StageVersions>(new StageIDCriteria(stageID));
            }
            catch (Exception ex)
            {
                // Any failure from the data portal is wrapped again in a DbCslaException carrying
                // this message.
                throw new DbCslaException("Error on StageVersions.GetByStageID", ex);
            }
        }

        private StageVersions()
        {
            //prevent direct creation (must go through factory methods)
            MarkAsChild();
        }

        internal StageVersions(SafeDataReader dr)
        { 
            //prevent direct creation (must go through factory methods)
            MarkAsChild();
            // Loads the items before returning, so the list is complete when Get hands it back.
            Fetch(dr);
        }

        #endregion

        #region Disposable support

        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        public static int CountCreated { get { return _CountCreated; } }
        public static int CountNotDisposed { get { return (_CountCreated - _CountDisposed); } }
        public static int CountNotFinalized { get { return (_CountCreated - _CountFinalized); } }

        ~StageVersions()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }

        private bool _Disposed = false;
        private int _CountWhenCreated = IncrementCountCreated;

        #endregion //Disposable support

        #region Data Access


        private void Fetch(SafeDataReader dr)
        {
            // ListChanged notifications are off while loading so listeners get no per-item events;
            // rows are read until the reader is exhausted, each through StageVersion.Get.
            RaiseListChangedEvents = false;
            while (dr.Read()) Add(StageVersion.Get(dr));
            RaiseListChangedEvents = true;
        }

        // Loads all Stage Versions for a given Stage.
        private void DataPortal_Fetch(StageIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] StageVersions.DataPortal_FetchStageID", GetHashCode());
            try
            {
                // The using blocks dispose the connection taken from
                // Database.WELDAZA_SqlConnection, the command and the reader once loading ends.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getVersionsByStageID";
                        cm.Parameters.AddWithValue("@StageID", criteria.StageID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        // Each row becomes a child through the internal reader constructor, which
                        // ends with MarkOld, so loaded items start clean.
                        using (var dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read()) Add(new StageVersion(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows it as a DbCslaException with the original inside.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("StageVersions.DataPortal_FetchStageID", ex);
                throw new DbCslaException("StageVersions.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Saves in a fixed order, pending deletions first and then current items, each given the
        /// parent Stage; the finally turns ListChanged events back on even when a save throws.
        /// </summary>
        internal void Update(Stage stage)
        {
            RaiseListChangedEvents = false;
            // DeletedList is cleared only after every DeleteSelf has run, so if one throws the
            // list stays intact. Each current item goes to Insert when IsNew and to Update
            // otherwise, and each skips itself when clean.
            try
            {
                // update (thus deleting) any deleted child objects
                foreach (StageVersion item in DeletedList)
                    item.DeleteSelf(stage);

                // now that they are deleted, remove them from memory too
                DeletedList.Clear();

                // add/update any current child objects
                foreach (StageVersion item in this)
                    if (item.IsNew) 
                        item.Insert(stage); else item.Update(stage);
            }
            finally
            {
                RaiseListChangedEvents = true;
            }
        }

        #endregion

        #region ICustomTypeDescriptor impl

        /// <summary>
        /// Each TypeDescriptor call here passes noCustomTypeDesc true, so it reads the type's
        /// default metadata instead of calling back into this ICustomTypeDescriptor implementation
        /// and recursing.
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
        /// The per-item descriptors read from this list, so the list is the owner for every one of
        /// them.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, and the same per-item descriptors are returned.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Builds one descriptor per item, keyed by index: three items give descriptors for
            // indexes 0, 1 and 2. The collection is rebuilt on each call, so it follows the
            // current count.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                StageVersionsPropertyDescriptor pd = new StageVersionsPropertyDescriptor(this,i);
                pdc.Add(pd);
            }
            return pdc;
        }

        #endregion
    }


    /// <summary>
    /// Per-index descriptor whose private Item property casts the base class's _Item to
    /// StageVersion.
    /// </summary>
    public class StageVersionsPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private StageVersion Item
        {
            get { return (StageVersion)_Item; }
        }

        public StageVersionsPropertyDescriptor(StageVersions collection, int index)
            : base(collection, index)
        {
        }
    }
    /// <summary>
    /// Shows the list as its count plus " Versions", so 2 items read "2 Versions", while keeping it
    /// expandable; other conversions go to the base converter.
    /// </summary>
    class StageVersionsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is StageVersions)
            {
                return ((StageVersions)value).Items.Count.ToString() + " Versions";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
