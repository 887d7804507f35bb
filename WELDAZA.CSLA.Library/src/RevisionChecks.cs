/*
 * Holds the RevisionCheck children of one revision as an editable child list. It is filled either
 * from a reader passed in by a parent or by its own DataPortal_Fetch, which runs the
 * getChecksByRevisionID stored procedure. Lookups, removal and membership tests all match items on
 * CheckID against a given Check. Update, called with the owning Revision, first deletes removed
 * items and clears DeletedList, then inserts new items and updates the others. Dirty, valid and
 * broken-rule checks walk the items and pass them a shared visited list. The ICustomTypeDescriptor
 * members expose each item as its own property for display.
 */
using System;
using System.Collections.Generic;

using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using WELDAZA.CSLA.Library;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// RevisionChecks (editable child list).<br/>
	/// This is a generated <see cref="RevisionChecks"/> business object.
	/// This class is a collection of <see cref="RevisionCheck"/> items.
	/// </summary>
    [Serializable()]
    [TypeConverter(typeof(RevisionChecksConverter))]
    public class RevisionChecks : BusinessListBase<RevisionChecks, RevisionCheck>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
	{
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); 
		public string ErrorMessage { get { return _ErrorMessage; } }

		#region Business Properties and Methods


        /// <summary>
        /// Linear scan that returns the first item whose CheckID equals the given Check's id, or
        /// null when there is none.
        /// </summary>
        public RevisionCheck this[Check myCheck]
        {
            get
            {
                foreach (RevisionCheck item in this)
                    if (item.CheckID == myCheck.CheckID)
                        return item;
                return null;
            }
        }

        /// <summary>
        /// Hides the base Items so callers get an IList&lt;RevisionCheck&gt;. GetProperties and the
        /// converter count items through it.
        /// </summary>
        public new IList<RevisionCheck> Items
        {
            get
            {
                return base.Items;
            }
        }



        /// <summary>
        /// Same search as the Check indexer, offered as a method.
        /// </summary>
        public RevisionCheck GetItem(Check myCheck)
        {
            foreach (RevisionCheck item in this)
                if (item.CheckID == myCheck.CheckID)
                    return item;
            return null;
        }


        /// <summary>
        /// RevisionCheck.New gives the item the next check id, default DTS and UserID, and the
        /// stage. The item is returned so the caller can fill in more fields.
        /// </summary>
        public RevisionCheck Add(Stage myStage)
        {
            var item = RevisionCheck.New(myStage);
            base.Add(item);
			return item;
		}

        /// <summary>
        /// Removes only the first match. The break is required because changing the list inside
        /// foreach would make the next loop step throw. Removal through the base list moves the
        /// item into DeletedList, where Update later deletes it.
        /// </summary>
        public void Remove(Check myCheck)
        {
            foreach (RevisionCheck item in this)
            {
                if (item.CheckID == myCheck.CheckID)
                {
                    base.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks only at active items; items already removed are found by ContainsDeleted.
        /// </summary>
        public bool Contains(Check myCheck)
        {
            foreach (RevisionCheck item in this)
                if (item.CheckID == myCheck.CheckID)
                    return true;
            return false;
        }

        public bool ContainsDeleted(Check myCheck)
        {
            foreach (RevisionCheck item in DeletedList)
                if (item.CheckID == myCheck.CheckID)
                    return true;
            return false;
        }
        #endregion // Business Properties and Methods

		#region Child Stuff
		/// <summary>
		/// A removed item that already exists in the database makes the list dirty because it still
		/// needs a delete. Removed items that were never saved are ignored.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			foreach (RevisionCheck item in DeletedList)
				if (!item.IsNew) return true;

			foreach (RevisionCheck item in this)
				if (item.IsDirtyList(list)) return true;
			return false;
		}
		public override bool IsValid
		{
			get
			{
				// An empty list is valid, and removed items are not checked.
				return IsValidList(new List<object>());
			}
		}

		public bool IsValidList(List<object> list)
		{
			foreach (RevisionCheck item in this)
				if (!item.IsValidList(list)) return false;
			return true;
		}

		/// <summary>
		/// Returns the first broken-rule source in list order, searching each item and its Stage,
		/// or null when none is found.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get 
			{
                IVEHasBrokenRules brokenRulesObject = null;
                foreach (RevisionCheck item in this)
                    if ((brokenRulesObject = item.HasBrokenRules) != null) 
                        return brokenRulesObject; 
				return brokenRulesObject;
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get 
			{
				IVEHasBrokenRules vehbr = HasBrokenRules;
				// Null when no item reports a broken rule.
				return vehbr != null ? vehbr.BrokenRules : null;
			}

		}

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates an empty list already marked as a child.
        /// </summary>
        internal static RevisionChecks New()
        {
            return new RevisionChecks();
        }

        internal static RevisionChecks Get(SafeDataReader dr)
        {
            return new RevisionChecks(dr);
        }


        /// <summary>
        /// Routes through the data portal to DataPortal_Fetch with the revision id. Any failure is
        /// wrapped in DbCslaException.
        /// </summary>
        public static RevisionChecks GetByRevisionID(int revisionID)
        {
            try
            {
                RevisionIDCriteria criteria = new RevisionIDCriteria(revisionID);
                return DataPortal.Fetch<RevisionChecks>(criteria);
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on RevisionChecks.GetByRevisionID", ex);
            }
        }

		#endregion

		#region Constructor
		private string _ErrorMessage = string.Empty;
		/// <summary>
		/// Constructor is marked private to force use of factory methods instead.
		/// </summary>
		private RevisionChecks() 
		{
			// Use factory methods and do not use direct creation.
			MarkAsChild();
		}


		/// <summary>
		/// Marks the list as a child before Fetch reads every remaining row of the reader.
		/// </summary>
		internal RevisionChecks(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion

		#region Object Counting
		/// <summary>
		/// Same counting scheme as RevisionCheck, kept separately for this list type.
		/// </summary>
		private bool _Disposed = false;
			private static int _CountDisposed = 0;
		private static int _CountCreated = 0;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }

			private static int _CountFinalized = 0;
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~RevisionChecks() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#endregion

		#region Data Access

		// called to load data after object creation
		private void Fetch(SafeDataReader dr)
		{
			// List-changed events are switched off during the bulk load so bound controls are not
			// notified once per row, then switched back on.
			RaiseListChangedEvents = false;
			while (dr.Read())
				Add(RevisionCheck.Get(dr));
			RaiseListChangedEvents = true;
		}

        /// <summary>
        /// Serializable so it can carry the revision id through the data portal.
        /// </summary>
        [Serializable()]
        private class RevisionIDCriteria
        {
            private int _RevisionID;
            public RevisionIDCriteria(int revisionID)
            {
                _RevisionID = revisionID;
            }
            public int RevisionID { get { return _RevisionID; } set { _RevisionID = value ; } }
        }

        /// <summary>
        /// The using blocks close the reader, the command and the connection even when the query
        /// fails. The failure is then logged and rethrown as DbCslaException.
        /// </summary>
        private void DataPortal_Fetch(RevisionIDCriteria criteria)
        {
            RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionChecks.DataPortal_FetchRevisionID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getChecksByRevisionID";
						cm.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
							// Each row becomes a child through the reader constructor, which marks
							// it old.
							while (dr.Read())
								Add(new RevisionCheck(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionChecks.DataPortal_FetchRevisionID", ex);
                throw new DbCslaException("RevisionChecks.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

		// called to save update to the database
		internal void Update(Revision revision)
		{
			// Deletes run before inserts and updates, and DeletedList is cleared only after every
			// DeleteSelf returns. The finally block turns events back on even if a save throws.
			RaiseListChangedEvents = false;
            try
            {
                // Loop through each deleted child object and call its DeleteSelf() method
                foreach (RevisionCheck item in DeletedList)
                    item.DeleteSelf(revision);

                // Then clear the list of deleted objects because they are truly gone now.
                DeletedList.Clear();
                // Loop through each non-deleted child object and call its Insert() or Update() method
                foreach (RevisionCheck item in this)
                {
                    // IsNew chooses between Insert and Update. Either call returns at once for an
                    // item with no changes.
                    if (item.IsNew)
                        item.Insert(revision);
                    else
                        item.Update(revision);
                }
            }
            finally
            {
                RaiseListChangedEvents = true;
            }
		}


		#endregion
		#region ICustomTypeDescriptor impl

		/// <summary>
		/// Passing true tells TypeDescriptor to read the type's own metadata instead of calling
		/// back into this implementation, which would recurse.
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
		/// Every generated descriptor reads from this list, so the list itself is the owner.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		/// <summary>
		/// The attribute filter is ignored, and the full per-item set is returned.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Builds one descriptor per item index, so a list of three checks shows three
			// properties, at indexes 0, 1 and 2.
			PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);
			for (int i = 0; i < this.Items.Count; i++)
			{
				RevisionChecksPropertyDescriptor pd = new RevisionChecksPropertyDescriptor(this, i);
				coll.Add(pd);
			}
			return coll;
		}
		#endregion
    }

	/// <summary>
	/// Item casts the base class's stored _Item back to RevisionCheck.
	/// </summary>
	public class RevisionChecksPropertyDescriptor : obvolorListPropertyDescriptor
	{
		RevisionCheck Item { get { return (RevisionCheck)_Item; } }

		public RevisionChecksPropertyDescriptor(RevisionChecks collection, int index) : base(collection, index)
		{
		}
	}

	class RevisionChecksConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionChecks)
			{
				// A list holding three items shows as "3 Checks".
				return ((RevisionChecks)value).Items.Count.ToString() + " Checks";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
