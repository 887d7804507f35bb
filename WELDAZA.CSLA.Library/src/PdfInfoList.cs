/*
 * Holds a read-only, data-bindable list of PdfInfo records loaded through the CSLA data portal,
 * either all records or those for one document ID. Get keeps the full list in a static field and
 * returns it on later calls until Reset clears it; GetByDocID fetches anew on each call. After a
 * fetch, each list is passed to PdfInfo.AddList and its items' Changed events are wired so that a
 * change to one item raises ListChanged for that item's position. Dispose removes those handlers,
 * and static counters record creations, disposals and finalizations. Through ICustomTypeDescriptor
 * the list exposes each item as its own property for a property grid.
 */
using System;
using System.Reflection;
using System.Collections;
using Csla;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// PdfInfoList<br/>
	/// List of Pdf Info available<br/>
	/// See also the PdfInfo class which is the list item<br/>
	/// </summary>
	// Example business object code to support list databinding.
	[Serializable()]
	[TypeConverter(typeof(PdfInfoListConverter))]
	public class PdfInfoList:
        Csla.ReadOnlyListBase<PdfInfoList, PdfInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region AddEvents

        /// <summary>
        /// Gives code in the same assembly access to the protected inner list, which GetProperties
        /// uses for its count.
        /// </summary>
        internal IList<PdfInfo> Items
        {
            get { return base.Items; }
        }
		public void AddEvents()
		{
			foreach (PdfInfo tmp in this)
			{
				// Must run after loading; without it, item edits would not reach bound controls.
				tmp.Changed += new PdfInfoEvent(tmp_Changed);
			}
		}
		private void tmp_Changed(Object sender)
		{
			// Matches by reference and raises ItemChanged for each position holding the sender, so
			// an item present at positions 2 and 5 raises two events.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i] == sender) this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
			}
		}
		#endregion

		#region IDisposable Members

		// Track if Dispose has been called so we always have only one disposal.
		private Boolean _Disposed = false;
		// Track if we were closed properly, and counts.
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		/// <summary>
		/// Each new instance runs this initializer, which bumps the shared created count and keeps
		/// the resulting number, e.g. the third list made stores 3.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;
        private static int IncrementCountCreated
        {
            // This getter has a side effect: every read adds one to the shared count.
            get { return _CountCreated += 1; }
        }
        public static int CountCreated
        {
            get { return _CountCreated; }
        }
        public static int CountNotDisposed
        {
            // Creations minus disposals, so 5 lists made and 3 disposed gives 2.
            get { return _CountCreated - _CountDisposed; }
        }
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }
        ~PdfInfoList()
        {
            // Dispose does not suppress finalization, so disposed instances are counted here too
            // once collected.
            _CountFinalized++;
        }
        public void Dispose()
        {
            // Confirm has Dispose has not been called before, and if so get out.
            if (_Disposed) return;  // Can't be "already disposed".
            _CountDisposed++; // Count this one as being disposed.
            _Disposed = true;

            foreach (PdfInfo tmp in this)
            {
                // A new delegate over the same target and method compares equal, so this detaches
                // the handler added in AddEvents.
                tmp.Changed -= new PdfInfoEvent(tmp_Changed);
            }
        }
		#endregion

        /// <summary>
        /// Gets the PdfInfoList list<br/>
        /// Gets the list of PdfInfoList
        /// </summary>
        public static PdfInfoList Get()
        {
			try
			{
                // Returns the cached list when present; the try also wraps any failure in
                // DbCslaException.
                if (_PdfInfoList != null)
                    return _PdfInfoList;

                // The data portal calls the parameterless DataPortal_Fetch below.
                PdfInfoList tmp = Csla.DataPortal.Fetch<PdfInfoList>();
                PdfInfo.AddList(tmp);
                tmp.AddEvents();
                _PdfInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
                throw new DbCslaException("Error on PdfInfoList.Get", ex);
			}
        }
		public static void Reset()
		{
			// Only clears the cache; the earlier list keeps its event handlers and is not
			// disposed, and the next Get fetches again.
			_PdfInfoList = null;
		}

		/// <summary>
		/// Gets the PdfInfoList list List of PdfInfo data objects.
		/// </summary>
        /// <param name="docID">PdfSprocListData.DocIDCol value.</param>
		public static PdfInfoList GetByDocID(Int32 docID)
		{
			try
			{
				// Passing DocIDCriteria makes the data portal run the DataPortal_Fetch overload
				// that takes that criteria type.
				PdfInfoList pdfInfoList = Csla.DataPortal.Fetch<PdfInfoList>(new DocIDCriteria(docID));
				PdfInfo.AddList(pdfInfoList);
				pdfInfoList.AddEvents();
				return pdfInfoList;
			}
			catch (Exception ex)
			{
                throw new DbCslaException("Error on PdfInfoList.GetByDocID", ex);
			}
		}
		
		#region Factory Methods

        private PdfInfoList()
        { /* constructor is 'private' to force the use of the Get factory methods. */
        }

        #endregion

		#region Criteria

        [Serializable()]
        private class DocIDCriteria
        {
            private Int32 _DocID;

            public DocIDCriteria(Int32 docID)
            { _DocID = docID; }

            public Int32 DocID
            {
                get { return _DocID; }
                set { _DocID = value; }
            }
       }

		#endregion

		#region Data Access

        /// <summary>
        /// Called by the server-side DataPortal to create a list of PdfInfoList
        /// </summary>
        private void DataPortal_Fetch()
        {
            // Change events are held off while loading so bound controls are not notified once per
            // added row.
            this.RaiseListChangedEvents = false;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PdfInfoList.DataPortal_Fetch", this.GetHashCode());
			try
			{
                using (SqlConnection connection = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getPdfs";
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            // The list is read-only, so the flag is lifted only while rows are
                            // added and set again once the reader is exhausted.
                            base.IsReadOnly = false;
                            while (dr.Read())
                                Add(new PdfInfo(dr));
                            base.IsReadOnly = true;
                        }
                    }
                }
			}
			catch (Exception ex)
			{
                // The error is logged and then rethrown wrapped, so Get or GetByDocID wraps it a
                // second time.
                if (_MyLog.IsErrorEnabled) _MyLog.Error("PdfInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("PdfInfoList.DataPortal_Fetch", ex);
			}
            // Reached only after a successful load, since the catch above always throws.
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Called by the server-side DataPortal to create a list of PdfInfoList
        /// </summary>
		/// <param name="criteria">The DocID criteria containing the PdfSprocListData.DocIDCol input parameter.</param>
        private void DataPortal_Fetch(DocIDCriteria criteria)
        {
            this.RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] PdfInfoList.DataPortal_FetchDocID", this.GetHashCode());
			try
			{
                using (SqlConnection connection = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "getPdfsByDocID";
                        // The document ID from the criteria is the only parameter to the stored
                        // procedure.
                        cmd.Parameters.AddWithValue("@DocID", criteria.DocID);
                        cmd.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
                        {
                            base.IsReadOnly = false;
                            while (dr.Read())
                                Add(new PdfInfo(dr));
                            base.IsReadOnly = true;
                        }
                    }
                }
			}
			catch (Exception ex)
			{
                if (_MyLog.IsErrorEnabled) _MyLog.Error("PdfInfoList.DataPortal_FetchDocID", ex);
                throw new DbCslaException("PdfInfoList.DataPortal_Fetch", ex);
			}
            this.RaiseListChangedEvents = true;
        }

		#endregion

		#region Internal Property, and Lists

        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Public static cache of the full list shared by every caller of Get; any code may read or
        /// replace it.
        /// </summary>
        public static PdfInfoList _PdfInfoList = null;
		#endregion

        #region TypeDescriptor & Properties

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
            // Each item descriptor resolves against the list itself, which is the owner of all
            // exposed properties.
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the same per-item properties are returned.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // One PdfInfoListPropertyDescriptor per item, given the list and the item's position,
            // so a list of 4 items shows 4 properties.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.Items.Count; i++)
            {
                PdfInfoListPropertyDescriptor pd = new PdfInfoListPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }

        #endregion

    }
}
