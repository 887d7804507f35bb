/*
 * Holds a user's memberships as a CSLA child list of UserMembership items. The list is filled
 * either from a reader supplied by a parent or through the data portal by user id, using the
 * stored procedure getMembershipsByUID. Every lookup by Membership compares UGID and scans the
 * list in order. Validity, dirtiness and broken rules are gathered from the items. Update(User)
 * writes pending deletions first, then inserts or updates the remaining items.
 * ICustomTypeDescriptor exposes each item as a property for property grids, and static counters
 * track how many instances were created, disposed and finalized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(UserMembershipsConverter))]
    public class UserMemberships : BusinessListBase<UserMemberships, UserMembership>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
        #region Business Methods
        public string ErrorMessage {get {return _ErrorMessage;}}
        private string _ErrorMessage = string.Empty;

        /// <summary>
        /// Returns the first item whose UGID matches, or null when none does. An empty list returns
        /// null without reading myMembership, but a null argument throws as soon as there is an
        /// item to compare.
        /// </summary>
        public UserMembership this[Membership myMembership]
        {
            get
            {
                foreach (UserMembership item in this)
                    if (item.UGID == myMembership.UGID)
                        return item;
                return null;
            }
        }

        public IList<UserMembership> Items { get {return base.Items;}}

        /// <summary>
        /// Does the same search as the indexer, for callers that prefer a method.
        /// </summary>
        public UserMembership GetItem(Membership myMembership)
        {
            foreach (UserMembership item in this)
                if (item.UGID == myMembership.UGID)
                    return item;
            return null;
        }

        /// <summary>
        /// Creates the child through UserMembership.New and appends it, returning it so the caller
        /// can keep working with the new item.
        /// </summary>
        public UserMembership Add(Group myGroup)
        {
            UserMembership myUserMembership = UserMembership.New(myGroup);
            Add(myUserMembership);
            return myUserMembership;
        }

        /// <summary>
        /// Removes only the first match. The break leaves the loop right after the list changes, so
        /// the enumerator is never advanced over a modified collection.
        /// </summary>
        public void Remove(Membership myMembership)
        {
            foreach (UserMembership item in this)
            {
                if (item.UGID == myMembership.UGID)
                {
                    Remove(item);
                    break;
                }
            }
        }

        public bool Contains(Membership myMembership)
        {
            foreach (UserMembership item in this)
                if (item.UGID == myMembership.UGID)
                    return true;
            return false;
        }

        /// <summary>
        /// Searches DeletedList instead of the live items, so a membership removed before the next
        /// save is still found here.
        /// </summary>
        public bool ContainsDeleted(Membership myMembership)
        {
            foreach (UserMembership item in DeletedList)
                if (item.UGID == myMembership.UGID)
                    return true;
            return false;
        }

        /// <summary>
        /// A deleted item that was never new still needs a database delete, so it makes the list
        /// dirty. A deleted item that was new never reached the database and is ignored. After
        /// that, the first dirty child decides the result.
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {
            // DeletedList records are always dirty!
            foreach (UserMembership item in DeletedList)
                if (!item.IsNew)
                    return true;
            foreach (UserMembership item in this)
                if (item.IsDirtyList(list))
                    return true;
            return false;
        }

        /// <summary>
        /// Each call starts with a fresh empty list, which is then passed on to every child check.
        /// </summary>
        public override bool IsValid
        {
            get { return IsValidList(new List<object>()); }
        }

        /// <summary>
        /// Stops at the first invalid child. An empty list is valid.
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            foreach (UserMembership item in this)
                if (!item.IsValidList(list))
                {
                    return false;
                }
            return true;
        }
        
        /// <summary>
        /// Returns the first child that reports broken rules, or null if none does or the list is
        /// empty.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules 
        { 
            get
            {
                IVEHasBrokenRules bh = null;
                foreach (UserMembership child in this)
                    if ((bh = child.HasBrokenRules) != null)
                        return bh;

                return bh;
            }
        }
        
        /// <summary>
        /// Gives the broken rules of that first failing child only. Rules from other children are
        /// not merged in.
        /// </summary>
        public BrokenRulesCollection BrokenRules 
        { 
            get
            {
                IVEHasBrokenRules bh = HasBrokenRules;

                return (bh != null) ? bh.BrokenRules : null;
            }
        }

        #endregion
        #region Factory Methods

        /// <summary>
        /// Returns an empty child list for a parent that is being created.
        /// </summary>
        internal static UserMemberships New()
        {
            return new UserMemberships();
        }

        internal static UserMemberships Get(SafeDataReader dr)
        {
            return new UserMemberships(dr);
        }

        /// <summary>
        /// DataPortal.Fetch picks the DataPortal_Fetch overload that takes UIDCriteria. Any failure
        /// comes back wrapped in a DbCslaException.
        /// </summary>
        public static UserMemberships GetByUID(int uid)
        {
            try
            {
                return DataPortal.Fetch<UserMemberships>(new UIDCriteria(uid));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on UserMemberships.GetByUID", ex);
            }
        }

		#endregion
        #region Constructors

        /// <summary>
        /// Marking the list as a child means it is saved through its parent's Update call rather
        /// than on its own.
        /// </summary>
        private UserMemberships()
        { MarkAsChild(); }

        internal UserMemberships(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        #endregion


        #region IDisposable Members

        private bool _Disposed = false;

        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        /// <summary>
        /// The initializer runs on every construction, so each instance bumps the static count and
        /// keeps its own sequence number. For example, the third instance stores 3.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;

        private static int IncrementCountCreated
        {
            get { return ++_CountCreated; }
        }

        public static int CountCreated
        {
            get { return _CountCreated; }

        }

        /// <summary>
        /// For example, 5 created and 3 disposed gives 2.
        /// </summary>
        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }

        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        /// <summary>
        /// Finalization still runs after Dispose, so an instance counts here whether or not it was
        /// disposed.
        /// </summary>
        ~UserMemberships()
        {
            _CountFinalized++;
        }

        /// <summary>
        /// Repeated calls return early, so one instance adds to _CountDisposed at most once.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed)
                return;

            _CountDisposed++;
            _Disposed = true;
        }

        #endregion
        #region Data Access
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Turns off ListChanged notifications while rows are added, one item per row, then turns
        /// them back on so bound controls refresh once.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            RaiseListChangedEvents = false;

            while (dr.Read()) Add(UserMembership.Get(dr));

            RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Notifications are turned off while the rows load. They are turned back on only when the
        /// fetch succeeds, because a failure leaves through the rethrow.
        /// </summary>
        private void DataPortal_Fetch(UIDCriteria criteria)
        {
            RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] UserMemberships.DataPortal_FetchUID", GetHashCode());
            try
            {
                // The using blocks close the reader, command and connection even when reading
                // fails.
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getMembershipsByUID";
                        cm.Parameters.AddWithValue("@UID", criteria.UID);
                        cm.CommandTimeout = Database.DefaultTimeout;

                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                Add(new UserMembership(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before it is wrapped, so the original error is recorded
                // even if the caller only sees the DbCslaException.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("UserMemberships.DataPortal_FetchUID", ex);
                throw new DbCslaException("UserMemberships.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Deletions are written before any inserts or updates, and all go through the same User.
        /// </summary>
        internal void Update(User user)
        {
            RaiseListChangedEvents = false;
            try
            {
                foreach (UserMembership item in DeletedList)
                {
                    UserMembership child = item;
                    child.DeleteSelf(user);
                }
                // now that they are deleted, remove them from memory too
                DeletedList.Clear();

                foreach (UserMembership item in this)
                {
                    UserMembership child = item;
                    // New items are inserted and existing items are updated. Nothing here skips
                    // items that are unchanged, so that choice rests with each child.
                    if (child.IsNew)
                        child.Insert(user);
                    else
                        child.Update(user);
                }
            }
            finally
            {
                // The finally block turns notifications back on even when a child save throws.
                RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// Marked serializable so it can pass through the data portal. Its type is what routes the
        /// fetch to DataPortal_Fetch(UIDCriteria).
        /// </summary>
        [Serializable()]
        private class UIDCriteria
        {
            private int _UID;

            public UIDCriteria(int uid)
            {
                _UID = uid;
            }
            public int UID
            {
                get { return _UID; }
                set { _UID = value; }
            }
        }
        #endregion

        #region ICustomTypeDescriptor impl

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
        /// The list itself owns every descriptor it hands out.
        /// </summary>
        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region GetProperties code

        /// <summary>
        /// The attribute filter is ignored, so every item is returned.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds one descriptor per item, keyed by position. For example, three items give
        /// descriptors for indexes 0, 1 and 2. The descriptors hold indexes, so they go stale if
        /// the list changes afterward.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                UserMembershipsPropertyDescriptor pd = new UserMembershipsPropertyDescriptor(this, i);
                pdc.Add(pd);
            }

            return pdc;
        }
        #endregion
	}

    /// <summary>
    /// Presents one list item, chosen by index, as a property. The base class keeps the item in
    /// _Item.
    /// </summary>
    public class UserMembershipsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private UserMembership Item { get { return (UserMembership)_Item; } }

		public UserMembershipsPropertyDescriptor(UserMemberships collection, int index) :
			base(collection, index)
		{
		}
	}

    internal class UserMembershipsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Shows a list as a count in property grids, so three items display as "3 Memberships".
        /// Any other value or target type falls through to the expandable base converter.
        /// </summary>
        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destType)
        {
            if (destType == typeof(System.String) && value is UserMemberships)
            {
                return ((UserMemberships)value).Items.Count.ToString() + " Memberships";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
