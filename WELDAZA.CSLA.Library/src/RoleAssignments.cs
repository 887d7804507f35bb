/*
 * Holds the RoleAssignment children of a Role as a CSLA child collection. Items are matched by AID
 * when they are looked up, removed or tested. The list is built either from a SafeDataReader or
 * from the getAssignmentsByRID stored procedure, and it is written back through Update with the
 * Role passed in. Validity and broken rules are found by asking each item in turn, with one shared
 * list object handed to every item's check. Static counters record instances created, disposed and
 * finalized, and the ICustomTypeDescriptor members show each item as its own property in designers
 * and property grids.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using Csla;
using log4net;
namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Summary description for RoleAssignments.<br />
    /// This is a generated <see cref="RoleAssignments"/> business object.
    /// </summary>
    /// This class is a Child object.<br />
    /// This class is a Collection item of the <see cref="Role"/> DataPortal_Fetch().<br />
    /// The items of the collection are <see cref="RoleAssignment"/> objects.
    [Serializable()]
    [TypeConverter(typeof(RoleAssignmentsConverter))]
    public class RoleAssignments : BusinessListBase<RoleAssignments, RoleAssignment>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
        private string _ErrorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        /// <summary>
        /// Linear scan that returns the first item whose AID equals the given Assignment's AID, or
        /// null when none matches. On an empty list, null comes back without myAssignment ever
        /// being read, so a null argument only throws when there are items to compare.
        /// </summary>
        public RoleAssignment this[Assignment myAssignment]
        {
            get
            {
                foreach (RoleAssignment tmp in this)
                {
                    if (tmp.AID == myAssignment.AID) return tmp;
                }
                return null;
            }
        }

        /// <summary>
        /// Exposes the base collection's item list; GetProperties and RoleAssignmentsConverter read
        /// its Count.
        /// </summary>
        public IList<RoleAssignment> Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Same first-match AID scan as the indexer, offered as a method.
        /// </summary>
        public RoleAssignment GetItem(Assignment myAssignment)
        {
            foreach (RoleAssignment tmp in this)
            {
                if (tmp.AID == myAssignment.AID) return tmp;
            }
            return null;
        }

        /// <summary>
        /// Creates the child through RoleAssignment.New from the Group and Folder, then appends it.
        /// Because the child is new, Update inserts it rather than updating it.
        /// </summary>
        public RoleAssignment Add(Group myGroup, Folder myFolder)
        {
            RoleAssignment tmp = RoleAssignment.New(myGroup, myFolder);
            base.Add(tmp);
            return tmp;
        }

        /// <summary>
        /// Removes only the first item with a matching AID through the base Remove. CSLA's list
        /// base then moves that child into DeletedList, and Update processes it there.
        /// </summary>
        public void Remove(Assignment myAssignment)
        {
            foreach (RoleAssignment tmp in this)
            {
                if (tmp.AID == myAssignment.AID)
                {
                    base.Remove(tmp);
                    // Leaving the foreach right after the removal keeps the loop from reading the
                    // collection again after it has changed, which would throw.
                    break;
                }
            }
        }

        public bool Contains(Assignment myAssignment)
        {
            foreach (RoleAssignment tmp in this)
            {
                if (tmp.AID == myAssignment.AID) return true;
            }
            return false;
        }

        /// <summary>
        /// Searches DeletedList, so an item removed since the last Update still matches here even
        /// though Contains no longer finds it.
        /// </summary>
        public bool ContainsDeleted(Assignment myAssignment)
        {
            foreach (RoleAssignment tmp in DeletedList)
                if (tmp.AID == myAssignment.AID) return true;
            return false;
        }
        /// <summary>
        /// Returns dirty when any deleted item is not new, since new items have no stored row to
        /// delete. Otherwise it returns dirty when any remaining item reports dirty through its own
        /// IsDirtyList, which receives the same list.
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {
            foreach (RoleAssignment item in DeletedList)
                if (!item.IsNew) return true;
            foreach (RoleAssignment item in this)
            {
                if (item.IsDirtyList(list)) return true;
            }
            return false;
        }
        /// <summary>
        /// Starts the validity walk with a fresh empty list; an empty collection counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get { return IsValidList(new List<object>()); }
        }
        /// <summary>
        /// Stops at the first item whose IsValidList returns false; true only when every item
        /// passes.
        /// </summary>
        public bool IsValidList(List<Object> list)
        {
            foreach (RoleAssignment item in this)
            {
                if (!item.IsValidList(list))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the first non-null holder found among the items in list order. It returns null
        /// when every item gives null or the list is empty. The assignment inside the if both
        /// stores and tests the value.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules ReturnValue = null;
                foreach (RoleAssignment item in this)
                {
                    if ((ReturnValue = item.HasBrokenRules) != null) return ReturnValue;
                }
                return ReturnValue;
            }
        }
        /// <summary>
        /// Null when no item has broken rules; otherwise the BrokenRules of the first holder that
        /// HasBrokenRules finds.
        /// </summary>
        public Csla.Validation.BrokenRulesCollection BrokenRules
        {
            get { IVEHasBrokenRules hbr = HasBrokenRules; return (hbr == null ? null : hbr.BrokenRules); }
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="RoleAssignments"/> collection.
        /// </summary>
        /// <returns>A reference to the created <see cref="RoleAssignments"/> collection.</returns>
        internal static RoleAssignments New()
        {
            return new RoleAssignments();
        }

        /// <summary>
        /// Factory method. Loads a <see cref="RoleAssignments"/> object from the given SafeDataReader.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="RoleAssignments"/> collection.</returns>
        internal static RoleAssignments Get(Csla.Data.SafeDataReader dr)
        {
            return new RoleAssignments(dr);
        }

        /// <summary>
        /// Factory method. Loads a <see cref="RoleAssignments"/> collection.
        /// </summary>
        public static RoleAssignments GetByRID(int rid)
        {
            // CSLA routes the RIDCriteria to the DataPortal_Fetch overload that takes it. Any
            // failure on that path is wrapped in a DbCslaException, with the original as its inner
            // exception.
            try
            {
                return DataPortal.Fetch<RoleAssignments>(new RIDCriteria(rid));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on RoleAssignments.GetByRID", ex);
            }
        }

        #region Criteria
        /// <summary>
        /// Serializable so it can cross the data portal; it only carries the RID to
        /// DataPortal_Fetch.
        /// </summary>
        [Serializable()]
        private class RIDCriteria
        {
            private int _RID;
            public RIDCriteria(int rid)
            {
                _RID = rid;
            }
            public int RID
            {
                get { return _RID; }
                set { _RID = value; }
            }
        }
        #endregion

        #region Dispose Pattern

        // Track whether Dispose has been called.
        private bool _Disposed = false;

        // Track constructions/disposal for testing
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        /// <summary>
        /// Each instance takes the next creation number as it is constructed: 1 for the first, 2
        /// for the second, and so on.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }
        }
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Instances created but not yet disposed; for example, 5 created and 3 disposed gives 2.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~RoleAssignments()
        {
            // Only counts finalization; nothing is released here.
            _CountFinalized += 1;
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            // A repeated call returns here, so each instance is counted at most once in
            // _CountDisposed.
            if (_Disposed) return;

            _CountDisposed += 1;
            _Disposed = true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// MarkAsChild tells CSLA this list is saved through its parent rather than on its own.
        /// Both constructors call it before any item is added.
        /// </summary>
        private RoleAssignments()
        { // prevent direct creation
            MarkAsChild();
        }
        internal RoleAssignments(Csla.Data.SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }

        #endregion

        #region Fetch

        /// <summary>
        /// Adds one RoleAssignment per remaining row. List-changed events are off meanwhile, so
        /// bound controls are not notified once per row. The reader belongs to the caller, who
        /// disposes it.
        /// </summary>
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            RaiseListChangedEvents = false;
            while (dr.Read())
                Add(RoleAssignment.Get(dr));
            RaiseListChangedEvents = true;
        }
        /// <summary>
        /// In a static initializer, GetCurrentMethod().DeclaringType is RoleAssignments, so entries
        /// go to this class's logger.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private void DataPortal_Fetch(RIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RoleAssignments.DataPortal_FetchRID", this.GetHashCode());
            try
            {
                using (var cn = Database.WELDAZA_SqlConnection)
                {
                    using (var cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getAssignmentsByRID";
                        cm.Parameters.AddWithValue("@RID", criteria.RID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (var dr = new Csla.Data.SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                Add(new RoleAssignment(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RoleAssignments.DataPortal_FetchRID", ex);
                throw new DbCslaException("RoleAssignments.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        #endregion

        #region Update, Insert, Remove, DeleteSelf

        /// <summary>
        /// Saves the children for the given Role. Deleted items go first, each removing itself
        /// through DeleteSelf. The remaining items are then inserted if new, or updated otherwise.
        /// The finally block restores list-changed events even when a save throws.
        /// </summary>
        internal void Update(Role role)
        {
            RaiseListChangedEvents = false;
            try
            {
                // Delete RoleAssignments
                RoleAssignment tmp;
                foreach (RoleAssignment item in DeletedList)
                {
                    tmp = item;
                    tmp.DeleteSelf(role);
                }
                // Clearing once after the loop, not inside it, avoids changing DeletedList while
                // it is being enumerated. It also stops the next Update from deleting the same
                // items again.
                DeletedList.Clear();
                // Insert/Update RoleAssignments
                foreach (RoleAssignment item in this)
                {
                    tmp = item;
                    if (tmp.IsNew) tmp.Insert(role);
                    else tmp.Update(role);
                }
            }
            finally
            {
                RaiseListChangedEvents = true;
            }
        }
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
        /// <summary>
        /// Returning the collection makes it the owner for every descriptor that GetProperties
        /// builds.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Attribute filters are ignored; the same per-item set is returned.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds one descriptor per item index, so a list of 3 items shows as three properties for
        /// indices 0, 1 and 2. The descriptors hold indices, so they match the list only until it
        /// changes.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                RoleAssignmentsPropertyDescriptor pd = new RoleAssignmentsPropertyDescriptor(this, i);
                pds.Add(pd);
            }
            return pds;
        }

        #endregion

    }

    /// <summary>
    /// Describes one item of a RoleAssignments list by passing collection and index to
    /// obvolorListPropertyDescriptor. Item casts that base's _Item to RoleAssignment.
    /// </summary>
    public class RoleAssignmentsPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private RoleAssignment Item
        {
            get { return (RoleAssignment)_Item; }
        }
        public RoleAssignmentsPropertyDescriptor(RoleAssignments collection, int index)
            : base(collection, index)
        {
        }
    }

    /// <summary>
    /// Converts the list to text as its item count; for example, three items become "3
    /// Assignments". Other conversions fall through to ExpandableObjectConverter, which also lets
    /// grids expand the list.
    /// </summary>
    internal class RoleAssignmentsConverter : ExpandableObjectConverter
    {

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is RoleAssignments)
            {
                return ((RoleAssignments)value).Items.Count.ToString() + " Assignments";
            }
            return base.ConvertTo(context, culture, value, destType);
        }


    }

}
