/*
 * Holds the FormatDocVersion children of a Format as a CSLA child list, filled either from a data
 * reader handed over by the parent or through the data portal with the getDocVersionsByFormatID
 * stored procedure. Lookups, removal and membership tests match items by VersionID, not by
 * reference. Update pushes changes through the owning Format: pending deletions first, then
 * inserts or updates of current items. Property grids see each item as a property through
 * ICustomTypeDescriptor and the descriptor class, and the converter shows the list as an item
 * count. Static counters record how many instances were created, disposed and finalized.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// List of FormatDocVersions
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(FormatDocVersionsConverter))]
    public class FormatDocVersions : BusinessListBase<FormatDocVersions, FormatDocVersion>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
        /// <summary>
        /// Logger named after the declaring type, used here only by DataPortal_Fetch for its debug
        /// trace and error report.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Business Methods
        private string _ErrorMessage = string.Empty;

        /// <summary>	
        /// Gets the error message of this collection class.
        /// </summary>
        /// 
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// Allows indexer to return specified item based on corresponding DocVersion as key
        /// </summary>
        public FormatDocVersion this[DocVersion myDocVersion]
        {
            get
            {
                // Linear scan that returns the first item whose VersionID equals the key's, or
                // null when none matches; a null key throws NullReferenceException on the
                // VersionID access.
                foreach (FormatDocVersion FormatDocVersion in this)
                    if (FormatDocVersion.VersionID == myDocVersion.VersionID)
                        return FormatDocVersion;

                return null;
            }
        }

        /// <summary>
        /// Gets reference to item in list
        /// </summary>
        public System.Collections.Generic.IList<FormatDocVersion> Items
        {
            // Returns the list wrapped by the base collection, the same object the indexer and
            // enumerator walk, so GetProperties and the converter see its live count.
            get{return base.Items;}
        }
        /// <summary>
        /// Allows the easier retrieval of an item from the collection.
        /// Example: FormatDocVersions.GetItem(myDocVersion);
        /// </summary>
        public FormatDocVersion GetItem(DocVersion myDocVersion)
        {
            // Same VersionID search as the indexer, offered as a method so callers can write
            // GetItem(myDocVersion).
            foreach (FormatDocVersion FormatDocVersion in this)
                if (FormatDocVersion.VersionID == myDocVersion.VersionID)
                    return FormatDocVersion;

            return null;
        }

        public FormatDocVersion Add(Folder myFolder, string name)
        {
            // The new child is built from the folder and name, appended, and returned so the
            // caller can keep working with it; Update later inserts it if it reports IsNew.
            FormatDocVersion item = FormatDocVersion.New(myFolder, name);
            this.Add(item);
            return item;
        }

        public void Remove(DocVersion myDocVersion)
        {
            foreach (FormatDocVersion FormatDocVersion in this)
            {
                // Only the first match is removed; the break is needed because removing changes
                // the list being enumerated, and the next MoveNext would throw
                // InvalidOperationException. BusinessListBase moves a removed child into
                // DeletedList, so the next Update deletes it.
                if (FormatDocVersion.VersionID == myDocVersion.VersionID)
                {
                    Remove(FormatDocVersion);
                    break;
                }
            }
        }

        public bool Contains(DocVersion myDocVersion)
        {
            foreach (FormatDocVersion FormatDocVersion in this)
                if (FormatDocVersion.VersionID == myDocVersion.VersionID)
                    return true;

            return false;
        }

        public bool ContainsDeleted(DocVersion myDocVersion)
        {
            // Looks only in DeletedList, which holds items removed from the list but not yet
            // deleted by Update.
            foreach (FormatDocVersion FormatDocVersion in DeletedList)
                if (FormatDocVersion.VersionID == myDocVersion.VersionID)
                    return true;

            return false;
        }
 
     /// <summary>
     /// The list argument is passed unchanged to each child's IsDirtyList. A deleted child counts
     /// as a pending change only if it is not new, since a new one has nothing to delete.
     /// </summary>
     public bool IsDirtyList(System.Collections.Generic.List<object> list)
        {
            // any deleted children are dirty
            foreach (FormatDocVersion item in DeletedList)
                if (!item.IsNew) return true;

            // see if any of our items are dirty
            foreach (FormatDocVersion item in this)
                if (item.IsDirtyList(list)) return true;

            return false;
        }

        public override bool IsValid
        {
            // Each call starts a new empty list for IsValidList, so no state carries over between
            // checks.
            get { return this.IsValidList(new System.Collections.Generic.List<object>()); }
        }

        public bool IsValidList(System.Collections.Generic.List<object> list)
        {
            // Only current items are checked, not deleted ones, and an empty list is valid; the
            // first invalid child ends the scan with false.
            foreach (FormatDocVersion FormatDocVersion in this)
                if (!FormatDocVersion.IsValidList(list))
                {
                    return false;
                }
            return true;
        }

        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                // Yields the first child whose HasBrokenRules is non-null, or null when every
                // child reports null or the list is empty.
                IVEHasBrokenRules hbr = null;
                foreach (FormatDocVersion item in this)
                    if ((hbr = item.HasBrokenRules) != null)
                        return hbr;

                return hbr;
            }
        }

        public BrokenRulesCollection BrokenRules
        {
            get
            {
                // Gives the broken rules of that first broken child only; rules of later children
                // are not merged in.
                IVEHasBrokenRules hbr = HasBrokenRules;
                return hbr == null ? null : hbr.BrokenRules;
            }
        }
        #endregion

        #region Factory Methods

        internal static FormatDocVersions New()
        {
            return new FormatDocVersions();
        }

        internal static FormatDocVersions Get(SafeDataReader dr)
        {
            // The parent supplies an open reader positioned on this list's rows; the constructor
            // reads them all.
            return new FormatDocVersions(dr);
        }

        public static FormatDocVersions GetByFormatID(int formatID)
        {
            try
            {
                // The data portal routes this criteria object to
                // DataPortal_Fetch(FormatIDCriteria); any failure reaches the caller wrapped in a
                // DbCslaException.
                return DataPortal.Fetch<FormatDocVersions>(new FormatIDCriteria(formatID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on FormatDocVersions.GetByFormatID", ex);
            }
        }
        #endregion

        #region Constructor

        private FormatDocVersions()
        {
            // Marking the list as a child means it is saved through its parent's call to Update
            // rather than saved on its own.
            MarkAsChild();
        }

        internal FormatDocVersions(SafeDataReader dr)
        {
            MarkAsChild();
            // Fetch reads until dr.Read() returns false, so the reader is exhausted when the
            // constructor returns.
            Fetch(dr);
        }
        #endregion

        #region Instance Count
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private bool _Disposed = false;
        /// <summary>
        /// The initializer runs once per construction, so each instance records its sequence
        /// number; the third list created gets 3.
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

        public static int CountNotDisposed
        {
            // Created minus disposed: with 5 created and 2 disposed this returns 3.
            get { return _CountCreated - _CountDisposed; }
        }

        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        ~FormatDocVersions()
        {
            // Runs when the garbage collector finalizes the instance, whether or not Dispose was
            // called.
            _CountFinalized++;
        }
        public void Dispose()
        {
            // The flag makes repeated Dispose calls count once.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
        }
        #endregion

        #region Data Access
        #region Fetch
        private void Fetch(SafeDataReader dr)
        {
            // ListChanged events are switched off during the bulk load so bound controls are not
            // notified for every row, then switched back on.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                Add(FormatDocVersion.Get(dr));
            this.RaiseListChangedEvents = true;
        }

        [Serializable]
        private class FormatIDCriteria
        {
            #region Business Methods
            private int _FormatID;
            public FormatIDCriteria(int formatID)
            {
                _FormatID = formatID;
            }

            public int FormatID
            {
                get { return _FormatID; }
                set { _FormatID = value; }
            }
            #endregion
        }

        /// <summary>
        /// Builds each child with the FormatDocVersion reader constructor, while Fetch uses
        /// FormatDocVersion.Get; connection, command and reader are all closed by their using
        /// blocks.
        /// </summary>
        private void DataPortal_Fetch(FormatIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FormatDocVersions.DataPortal_FetchFormatID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {

                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersionsByFormatID";
                        cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
                        // Uses the shared default timeout from Database instead of the SqlCommand
                        // default.
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                base.Add(new FormatDocVersion(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("FormatDocVersions.DataPortal_FetchFormatID", ex);
                // The error is logged before it is wrapped, so the log keeps the original
                // exception even if the caller discards the wrapper.
                throw new DbCslaException("FormatDocVersions.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }
        #endregion

        #region Update
        /// <summary>
        /// Deletions run before any insert or update. DeletedList is cleared only after every
        /// DeleteSelf call has returned, so if one throws, the remaining deleted items stay queued.
        /// </summary>
        internal void Update(Format format)
        {
            RaiseListChangedEvents = false;
            try
            {
                // update (thus deleting) any deleted child objects
                foreach (FormatDocVersion item in this.DeletedList)
                {
                    item.DeleteSelf(format);
                }
                // now that they are deleted, remove them from memory too
                this.DeletedList.Clear();
                // add/update any current child objects
                foreach (FormatDocVersion item in this)
                {
                    // IsNew chooses between Insert and Update for each current child, both given
                    // the owning Format.
                    if (item.IsNew)
                        item.Insert(format);
                    else
                        item.Update(format);
                }
            }
            finally
            {
                // Runs in finally, so list events are switched back on even when a child save
                // throws.
                this.RaiseListChangedEvents = true;
            }
        }

        #endregion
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

        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The collection itself owns every item descriptor, so the grid passes it back when
            // reading a property value.
            return this;
        }

        public PropertyDescriptorCollection GetProperties(
                Attribute[] attributes)
        {
            // The attribute filter is ignored; the same per-item collection is returned.
            return GetProperties();
        }

        // Called to get the properties of this type. Returns properties with certain
        // attributes. this restriction is not implemented here.
        public PropertyDescriptorCollection GetProperties()
        {
            ///	Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds =
                               new PropertyDescriptorCollection(null);

            ///	Iterate the list of items
            for (int i = 0; i < Items.Count; i++)
            {
                /// Create a property descriptor for the item and add
                /// to the property descriptor collection
                FormatDocVersionsPropertyDescriptor pd = new FormatDocVersionsPropertyDescriptor(this, i);
                // One descriptor per index, so a list of three items shows three properties built
                // with indexes 0, 1 and 2.
                pds.Add(pd);
            }
            return pds;
        }
        #endregion
    }

    public class FormatDocVersionsPropertyDescriptor : obvolorListPropertyDescriptor
    {
        /// <summary>
        /// Casts the base class's _Item field to FormatDocVersion.
        /// </summary>
        private FormatDocVersion Item { get { return (FormatDocVersion)_Item; } }

        public FormatDocVersionsPropertyDescriptor(FormatDocVersions collection, int index)
            : base(collection, index)
        {
        }
    }

    internal class FormatDocVersionsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
                      System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // For string display the list shows as its count, for example "3 DocVersions"; other
            // conversions go to ExpandableObjectConverter, which lets the grid expand the list
            // into its items.
            if (destType == typeof(string) && value is FormatDocVersions)
            {
                // Return the item count as a string
                return ((FormatDocVersions)value).Items.Count.ToString() + " DocVersions";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
