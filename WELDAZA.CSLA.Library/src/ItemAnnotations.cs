using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.ComponentModel;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ItemAnnotations (editable list).<br/>
	/// This is a generated <see cref="ItemAnnotations"/> business object.
	/// </summary>
    [Serializable]
    [TypeConverter(typeof(ItemAnnotationsConverter))]
    public class ItemAnnotations : BusinessListBase<ItemAnnotations, ItemAnnotation>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
	{
        #region Attributes

        private string _ErrorMessage = string.Empty;
        /// <summary>
        /// Returns BusinessRule/Validation Errors associated with this object
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
        }

        #endregion

        #region Business Methods

        // Return Item with ID matching Annotation ID from List of Item Annotations
        public ItemAnnotation this[Annotation myAnnotation]
        {
            get
            {
                // Matches by AnnotationID, not by reference; the first hit wins and null means no
                // entry.
                foreach (ItemAnnotation itmann in this)
                    if (itmann.AnnotationID == myAnnotation.AnnotationID)
                        return itmann;
                return null; // None found
            }
        }
        
        /// <summary>
        /// Underlying list of the collection; adding or removing through it skips the list's own
        /// add and remove handling.
        /// </summary>
        public IList<ItemAnnotation> Items
		{
			get
			{
				return base.Items;
			}
		}

		// Return Item in list with Annotation matching the one passed
		public ItemAnnotation GetItem(Annotation myAnnotation)
		{
			// Same lookup as the Annotation indexer.
			foreach (ItemAnnotation myItemAnnotation in this)
			{
				if (myItemAnnotation.AnnotationID == myAnnotation.AnnotationID)
				{
					return myItemAnnotation;
				}
			}
			return null; // None found
		}

        // Add new Item Annotation based on the specified Annotation Type
        public ItemAnnotation Add(AnnotationType myAnnotationType)
        {
            ItemAnnotation myItemAnnotation = ItemAnnotation.New(myAnnotationType);
            Add(myItemAnnotation);
            return myItemAnnotation;
        }

        // Delete the Item Annotation associated with the annotation
        public void Remove(Annotation myAnnotation)
        {
            // Stops at the first match, because removing inside foreach and then moving on would
            // throw; CSLA keeps the removed entry in DeletedList until Update.
            foreach (ItemAnnotation myItemAnnotation in this)
            {
                if (myItemAnnotation.AnnotationID == myAnnotation.AnnotationID)
                {
                    Remove(myItemAnnotation);
                    break;
                }
            }
        }

        // Return true if Item Annotation associated with the annotation exists in collection
		public bool Contains(Annotation myAnnotation)
		{
			foreach (ItemAnnotation myItemAnnotation in this)
			{
				if (myItemAnnotation.AnnotationID == myAnnotation.AnnotationID)
				{
					return true;
				}
			}
			return false;
		}

        // Return true if Item Annotation associated with the annotation is deleted
		public bool ContainsDeleted(Annotation myAnnotation)
		{
			// Looks only at entries removed since the last save, not at the live list.
			foreach (ItemAnnotation myItemAnnotation in DeletedList)
			{
				if (myItemAnnotation.AnnotationID == myAnnotation.AnnotationID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Deleted entries that were still new never reached the database, so only deletes of saved
		/// entries count as unsaved changes; the list is handed on to each entry's own check.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			foreach (ItemAnnotation myItemAnnotation in DeletedList)
				if (!myItemAnnotation.IsNew)
					return true; // deletes are not new, but should indicate we need to save
			foreach (ItemAnnotation myItemAnnotation in this)
				if (myItemAnnotation.IsDirtyList(list))
					return true;
			return false;
		}

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
		public override bool IsValid
		{
			get
			{
				// Starts with an empty list that is passed down through each entry's check; an
				// empty collection is valid.
				return IsValidList(new List<object>());
			}
		}

        public bool IsValidList(List<object> list)
		{
			foreach (ItemAnnotation myItemAnnotation in this)
			{
				if (!myItemAnnotation.IsValidList(list))
					return false;
			}
			return true;
		}

		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules ret = null; // none found at this level
				// Returns the first entry reporting broken rules; null when none do, including for
				// an empty list.
				foreach (ItemAnnotation myItemAnnotation in this)
                    if ((ret = myItemAnnotation.HasBrokenRules) != null)
                        return ret;
				return ret;
			}
		}

		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules myHasBrokenRules = HasBrokenRules;
				// Null rather than an empty collection when nothing is broken.
				return myHasBrokenRules != null ? myHasBrokenRules.BrokenRules : null;
			}
		}
        #endregion

        #region Factory Methods

        /// <summary>
        /// Used by Item child public property to provide a new instance of the ItemAnnotations collection.
        /// </summary>
        /// <returns>A reference to the created <see cref="ItemAnnotations"/> collection.</returns>
        internal static ItemAnnotations New()
        {
            // The list is a child, saved only through its parent Item via Update.
            return new ItemAnnotations();
        }
        /// <summary>
        /// Used by Item to provide an existing instance of the ItemAnnotations collection.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        /// <returns>A reference to the fetched <see cref="ItemAnnotations"/> collection.</returns>
        internal static ItemAnnotations Get(SafeDataReader dr)
        {
            // Every remaining row of the reader is read as one annotation.
            return new ItemAnnotations(dr);
        }

        /// <summary>
        /// Any failure is rethrown as DbCslaException with the original as inner exception.
        /// </summary>
        public static ItemAnnotations GetByItemID(int itemID)
        {
            try
            {
                return DataPortal.Fetch<ItemAnnotations>(new ItemIDCriteria(itemID));
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on ItemAnnotations.GetByItemID", e);
            }
        }

        /// <summary>
        /// Serializable because the data portal may carry the criteria to the server.
        /// </summary>
        [Serializable()]
        private class ItemIDCriteria
        {
            private Int32 _ItemID;
            public ItemIDCriteria(Int32 itemID)
            {
                _ItemID = itemID;
            }
            public Int32 ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemAnnotations"/> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private ItemAnnotations()
        {
            /* Require use of factory methods */
            MarkAsChild();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemAnnotations"/> class.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        internal ItemAnnotations(SafeDataReader dr)
        {
            /* Require use of factory methods */
            MarkAsChild();
            Fetch(dr);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Static counters shared by every instance; CountNotDisposed is created minus disposed,
        /// e.g. 5 created and 3 disposed leave 2.
        /// </summary>
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private bool _Disposed = false;
        /// <summary>
        /// Increment count for each object created
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Return incremented count of objects created
        /// </summary>
        private static int IncrementCountCreated { get { return ++_CountCreated; } }

        /// <summary>
        /// Return count of objects created
        /// </summary>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        /// <summary>
        /// Return count of objects created not yet disposed
        /// </summary>
        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }

        /// <summary>
        /// Return count of objects created not yet finalized
        /// </summary>
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }
        ~ItemAnnotations()
        {
            // Runs on garbage collection whether or not Dispose was called.
            ++_CountFinalized;
        }
        public void Dispose()
        {
            // Repeated calls are counted only once.
            if (_Disposed) return;
            ++_CountDisposed;
            _Disposed = true;
        }
        #endregion

        #region Fetch

        /// <summary>
        /// Called by the server-side DataPortal to create a list of Annotation.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        private void Fetch(SafeDataReader dr)
        {
            // Events stay off while rows load so bound controls are not notified once per row.
            this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(ItemAnnotation.Get(dr));
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// One logger for the declaring type, shared by all instances.
        /// </summary>
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reached through the data portal for ItemIDCriteria; loads the rows of
        /// getAnnotationsByItemID for one item.
        /// </summary>
        private void DataPortal_Fetch(ItemIDCriteria criteria)
        {
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAnnotations.DataPortal_FetchItemID", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "getAnnotationsByItemID";
                        cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                this.Add(new ItemAnnotation(dr));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAnnotations.DataPortal_FetchItemID", Ex);
                throw new DbCslaException("ItemAnnotations.DataPortal_Fetch", Ex);
            }
            this.RaiseListChangedEvents = true;
        }
        #endregion

        #region Update

        /// <summary>
        /// Called by the server-side DataPortal to update Item.
        /// </summary>
        internal void Update(Item item)
        {
            // Deletes run before inserts and updates, and the deleted list is cleared so a later
            // save does not delete them again; events come back on even if a write throws.
            RaiseListChangedEvents = false;
            try
            {
                foreach (ItemAnnotation itmann in DeletedList)
                    itmann.DeleteSelf(item);
                DeletedList.Clear();

                foreach (ItemAnnotation itmann in this)
                    if (itmann.IsNew)
                        itmann.Insert(item);
                    else
                        itmann.Update(item);
            }
            finally
            {
                RaiseListChangedEvents = true;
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

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Descriptors use the collection itself as the property owner.
			return this;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Filter attributes are ignored; the same entry list is always returned.
			return GetProperties();
		}
        
		public PropertyDescriptorCollection GetProperties()
		{	
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
			// One descriptor per entry, keyed by position, so the grid shows each annotation as
			// its own row.
			for (int i = 0; i < this.Items.Count; i++)
			{
				ItemAnnotationsPropertyDescriptor pd = new ItemAnnotationsPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			return pds;
		}	
		#endregion  
    }
}
