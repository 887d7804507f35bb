/*
 * Loads read-only lists of ContentInfo rows through the CSLA data portal. Each factory passes a
 * criteria object whose type picks the matching private DataPortal_Fetch overload, which runs one
 * stored procedure and adds a ContentInfo per reader row while the list is briefly writable. Most
 * factories then pass the result to ContentInfo.AddList and call AddEvents, so a change in an item
 * is raised again as an ItemChanged list event, and Dispose detaches those handlers. Get keeps one
 * shared list in a static field until Reset clears it, and static counters track instances
 * created, disposed and finalized.
 */
using System;
using Csla;
using Csla.Data;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing.Design;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
	[Serializable()]
	[TypeConverter(typeof(ContentInfoListConverter))]
	public class ContentInfoList : ReadOnlyListBase<ContentInfoList, ContentInfo>,
    ICustomTypeDescriptor, IDisposable
    {
        /// <summary>
        /// One logger per declaring type, shared by every instance; only the parameterless and
        /// format fetches write to it.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private bool _Disposed = false;
        /// <summary>
        /// The field initializer runs on every construction, including the private one the data
        /// portal uses, so each instance records the running total after its own increment; the
        /// third list built gets 3.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        /// <summary>
        /// Cache filled by the first successful Get and returned by later calls until Reset sets it
        /// back to null.
        /// </summary>
        public static ContentInfoList _ContentInfoList = null;

        private ContentInfoList() 
        { 
            /* require use of factory method */ 
        }

        /// <summary>
        /// A null itemID is passed to the procedure as a database null. Any failure, including one
        /// from AddList or AddEvents, reaches the caller wrapped in a DbCslaException.
        /// </summary>
        public static ContentInfoList GetList(int? itemID)
        {
            try
            {
                // The data portal matches the criteria's runtime type to the
                // DataPortal_Fetch(ContentListCriteria) overload below.
                var result = DataPortal.Fetch<ContentInfoList>(new ContentListCriteria(itemID));

                ContentInfo.AddList(result);
                result.AddEvents();
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ItemInfoList.GetChildren", ex);
            }
        }

		#region Data Access

		private void DataPortal_Fetch(ContentListCriteria criteria)
		{
            // Turned off so that each Add during loading does not raise its own list-changed
            // notification, and turned back on once loading succeeds.
            this.RaiseListChangedEvents = false;
			try
			{
				using (var tmpConnection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand query = tmpConnection.CreateCommand())
					{
						query.CommandType = CommandType.StoredProcedure;
						query.CommandText = "vesp_ListContentsByItemID";
						// The cast to object lets the null-coalescing pick DBNull.Value when
						// ItemID has no value.
						query.Parameters.AddWithValue("@ItemID", (object)criteria.ItemID ?? DBNull.Value);
						query.CommandTimeout = Database.DefaultTimeout;
						using (var reader = new SafeDataReader(query.ExecuteReader()))
						{
							// A CSLA read-only list refuses Add while IsReadOnly is true, so it is
							// lifted only for the read loop and set again before the reader
							// closes.
							IsReadOnly = false;
							while (reader.Read())
							{
								ContentInfo tmpCI = new ContentInfo(reader);
								Add(tmpCI);
							}
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
                // The error is logged here, then rethrown wrapped, so the factory wraps it a
                // second time.
                Database.LogException("ContentInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("ContentInfoList.DataPortal_Fetch",ex);
			}
            this.RaiseListChangedEvents = true;
		}

        #region Change List

        /// <summary>
        /// Returns the rows the procedure reports as changed after the given value. The result is
        /// wired for change events but, unlike GetList, is not passed to ContentInfo.AddList.
        /// </summary>
        public static ContentInfoList GetChangedList(Byte[] lastChanged)
        {
            try
            {
                var result = DataPortal.Fetch<ContentInfoList>(new ChangeListCriteria(lastChanged));
                result.AddEvents();
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentInfoList.GetChangedList", ex);
            }
        }

        private void DataPortal_Fetch(ChangeListCriteria criteria)
        {
            this.RaiseListChangedEvents = false;
            try
            {
                using (var tmpConnection = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand query = tmpConnection.CreateCommand())
                    {
                        query.CommandType = CommandType.StoredProcedure;
                        query.CommandText = "vesp_ListContentsAfterLastChanged";
                        // The byte array goes to the procedure as given, with no null-to-DBNull
                        // translation as the item and format fetches use.
                        query.Parameters.AddWithValue("@LastChanged", criteria.LastChanged);
                        query.CommandTimeout = Database.DefaultTimeout;
                        using (var reader = new SafeDataReader(query.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (reader.Read())
                            {
                                ContentInfo tmp = new ContentInfo(reader);
                                Add(tmp);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Database.LogException("ContentInfoList.DataPortal_Fetch", ex);
                throw new DbCslaException("ContentInfoList.DataPortal_Fetch", ex);
            }
            this.RaiseListChangedEvents = true;
        }

        #endregion

        #region ClearCBOverride List

        /// <summary>
        /// Neither AddList nor AddEvents is called here, so item changes in this list raise no list
        /// events; a later Dispose still tries to remove handlers, which has no effect.
        /// </summary>
        public static ContentInfoList GetClearedCBOverrides(int itemID)
        {
            try
            {
                 var result = DataPortal.Fetch<ContentInfoList>(new ClearCBOverrideCriteria(itemID));
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentInfoList.GetClearedCBOverrides", ex);
            }
        }

        /// <summary>
        /// Reads the rows the procedure returns for the item. Unlike the other fetches, list-change
        /// notifications are left enabled while rows are added.
        /// </summary>
        private void DataPortal_Fetch(ClearCBOverrideCriteria criteria)
        {
            try
            {
                using (var tmpConnection = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand query = tmpConnection.CreateCommand())
                    {
                        query.CommandType = CommandType.StoredProcedure;
                        query.CommandText = "ClearCBOverrideForProcedure";
                        query.Parameters.AddWithValue("@ItemID", criteria.ItemID);
                        query.CommandTimeout = Database.DefaultTimeout;
                        using (var reader = new SafeDataReader(query.ExecuteReader()))
                        {
                            IsReadOnly = false;
                            while (reader.Read())
                            {
                                ContentInfo tmp = new ContentInfo(reader);
                                Add(tmp);
                            }
                            IsReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Database.LogException("ClearCBOverrideCriteria.DataPortal_Fetch", ex);
                throw new DbCslaException("ClearCBOverrideCriteria.DataPortal_Fetch", ex);
            }
        }

        #endregion

        /// <summary>
        /// Exposes the base collection inside the assembly; GetProperties counts through it to
        /// build one descriptor per item.
        /// </summary>
        internal System.Collections.Generic.IList<ContentInfo> Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Calling this twice subscribes each item twice, so every change would be raised twice,
        /// while Dispose removes only one subscription per item.
        /// </summary>
        public void AddEvents()
        {
            foreach (ContentInfo tmp in this)
            {
                // NOTE: require a matching -= in Dispose
                tmp.Changed += new ContentInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// Finds the sender by reference with a linear scan and raises ItemChanged at its index;
        /// with five items and the sender at position 2, one event with index 2 is raised. An item
        /// held at two positions raises one event per position.
        /// </summary>
        void tmp_Changed(object sender)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == sender)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }

        /// <summary>
        /// Pre-increments the static counter and returns the new value, so the first instance sees
        /// 1, not 0.
        /// </summary>
        private static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }
        }

        public static int CountCreated
        {
            get { return _CountCreated; }
        }

        /// <summary>
        /// Instances never disposed; with 5 created and 3 disposed this gives 2.
        /// </summary>
        public static int CountNotDisposed
        {
            get { return _CountCreated - _CountDisposed; }
        }

        /// <summary>
        /// Finalized count lags behind until the garbage collector runs finalizers, so this can
        /// stay above zero for lists no longer referenced.
        /// </summary>
        public static int CountNotFinalized
        {
            get { return _CountCreated - _CountFinalized; }
        }

        /// <summary>
        /// Only counts; it does not detach item handlers, which Dispose alone does.
        /// </summary>
        ~ContentInfoList()
        {
            _CountFinalized += 1;
        }

        /// <summary>
        /// The _Disposed flag makes a second call return at once, so the disposed counter rises at
        /// most once per instance.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed)
                return;

            _CountDisposed += 1;
            _Disposed = true;

            foreach (ContentInfo tmp in this)
            {
                // A freshly built delegate removes the earlier one because delegates compare equal
                // when target and method match.
                tmp.Changed -= new ContentInfoEvent(tmp_Changed);
            }
        }

        /// <summary>
        /// The first call fetches every content row, registers the list and wires events; later
        /// calls return that same instance without touching the database, even after its rows
        /// change.
        /// </summary>
        public static ContentInfoList Get()
        {
            try
            {
                if (_ContentInfoList != null)
                    return _ContentInfoList;
                // Fetch with no criteria routes to the parameterless DataPortal_Fetch, which calls
                // getContents.
                var result = DataPortal.Fetch<ContentInfoList>();

                ContentInfo.AddList(result);
                result.AddEvents();
                _ContentInfoList = result;

                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentInfoList.Get", ex);
            }
        }

        /// <summary>
        /// Drops the cache only; the previous list is not disposed, so its item handlers stay
        /// attached while callers still hold it.
        /// </summary>
        public static void Reset()
        {
            _ContentInfoList = null;
        }

        /// <summary>
        /// A null formatID reaches the procedure as a database null, as handled in the matching
        /// fetch.
        /// </summary>
        public static ContentInfoList GetByFormatID(int? formatID)
        {
            try
            {
                var result = DataPortal.Fetch<ContentInfoList>(new FormatIDCriteria(formatID));
                ContentInfo.AddList(result);
                result.AddEvents();
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentInfoList.GetByFormatID", ex);
            }
        }

		private void DataPortal_Fetch()
		{
            this.RaiseListChangedEvents = false;

			// The hash code tags the message so log lines from different list instances can be
			// told apart.
			if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] ContentInfoList.DataPortal_Fetch", this.GetHashCode());

			try
			{
				using (var tmpConnection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand query = tmpConnection.CreateCommand())
					{
						query.CommandType = CommandType.StoredProcedure;
						query.CommandText = "getContents";
						query.CommandTimeout = Database.DefaultTimeout;
						using (var reader = new SafeDataReader(query.ExecuteReader()))
						{
							IsReadOnly = false;
							while (reader.Read())
								Add(new ContentInfo(reader));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This overload logs through log4net rather than Database.LogException before
				// wrapping the exception.
				if (_MyLog.IsErrorEnabled)_MyLog.Error("ContentInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("ContentInfoList.DataPortal_Fetch",ex);
			}
            this.RaiseListChangedEvents = true;
		}

		private void DataPortal_Fetch(FormatIDCriteria criteria)
		{
            this.RaiseListChangedEvents = false;

			if (_MyLog.IsDebugEnabled)_MyLog.DebugFormat("[{0}] ContentInfoList.DataPortal_FetchFormatID", this.GetHashCode());

			try
			{
				using (var tmpConnection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand query = tmpConnection.CreateCommand())
					{
						query.CommandType = CommandType.StoredProcedure;
						query.CommandText = "getContentsByFormatID";

						// A null FormatID from the caller is passed on as a database null
						// parameter value.
						query.Parameters.AddWithValue("@FormatID", (object)criteria.FormatID ?? DBNull.Value);
						query.CommandTimeout = Database.DefaultTimeout;
						using (var reader = new SafeDataReader(query.ExecuteReader()))
						{
							IsReadOnly = false;
							while (reader.Read())
								Add(new ContentInfo(reader));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentInfoList.DataPortal_FetchFormatID", ex);
				throw new DbCslaException("ContentInfoList.DataPortal_Fetch",ex);
			}
            this.RaiseListChangedEvents = true;
		}

		#endregion

        #region ICustomTypeDescriptor impl

        public string GetClassName()
        {
            // Passing true asks TypeDescriptor to ignore this ICustomTypeDescriptor
            // implementation, which keeps these calls from coming back into it.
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
        /// Every property descriptor built below reads from this list, so the list itself owns each
        /// property.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // just call the other one, because we don't filter on attributes
            return GetProperties();
        }

        /// <summary>
        /// Items appear as properties, one per position, rather than the list's own members; three
        /// items give descriptors for indexes 0, 1 and 2. Descriptors hold an index, so they go
        /// stale if the list is later reloaded.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            int i;
            // iterate the list
            for (i = 0; i < this.Items.Count; i++)
            {
                // create a property descriptor for the item and add to the property descriptor collection
                ContentInfoListPropertyDescriptor pd = new ContentInfoListPropertyDescriptor(this, i);
                pds.Add(pd);
            }
            // return the property descriptor collection
            return pds;
        }

        #endregion

        #region Content List Criteria

        /// <summary>
        /// Criteria classes are serializable because the data portal may carry them across a
        /// process boundary to the fetch.
        /// </summary>
        [Serializable()]
        private class ContentListCriteria
        {
            private int? _ItemID;
            
            public ContentListCriteria(int? itemID)
            {
                _ItemID = itemID;
            }


            public int? ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        #endregion

        #region Change List Criteria

        /// <summary>
        /// The byte array reference is stored as given, not copied.
        /// </summary>
        [Serializable()]
        private class ChangeListCriteria
        {
            private byte[] _LastChanged;

            public byte[] LastChanged {
                get { return _LastChanged; }
                set { _LastChanged = value; }
            }

            public ChangeListCriteria(byte[] lastChanged)
            {
                _LastChanged = lastChanged;
            }
        }

        #endregion

        #region ClearCBOverride List Criteria

        /// <summary>
        /// ItemID is nullable here though the factory always supplies an int, and the fetch passes
        /// it without a DBNull conversion.
        /// </summary>
        [Serializable()]
        private class ClearCBOverrideCriteria
        {
            private int? _ItemID;

            public ClearCBOverrideCriteria(int? itemID)
            {
                _ItemID = itemID;
            }


            public int? ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }
        }

        #endregion

        #region FormatID List Criteria

        /// <summary>
        /// Holds the optional format key that selects getContentsByFormatID; its value may be null.
        /// </summary>
        [Serializable()]
        private class FormatIDCriteria
        {
            private int? _FormatID;

            public FormatIDCriteria(int? formatID)
            {
                _FormatID = formatID;
            }

            public int? FormatID
            {
                get { return _FormatID; }
                set { _FormatID = value; }
            }
        }
        #endregion
    }
}
