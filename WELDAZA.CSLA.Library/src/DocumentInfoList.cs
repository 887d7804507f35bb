using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using log4net;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// List of DocumentInfo objects
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(DocumentInfoListConverter))]
	public class DocumentInfoList : Csla.ReadOnlyListBase<DocumentInfoList, DocumentInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods

		/// <summary>
		/// Get all library documents
		/// </summary>
		public static DocumentInfoList GetLibraries(bool forceload)
		{
			try
			{
				// The library list has its own cache field, kept apart from the one Get uses, until
				// Reset runs. With forceload true, this always queries and replaces the cached list.
				if (!forceload && _LibraryDocumentInfoList != null) return _LibraryDocumentInfoList;
				DocumentInfoList temp = DataPortal.Fetch<DocumentInfoList>(new LibraryCriteria(true));
				DocumentInfo.AddList(temp);
				// Hooks each item's Changed event so an edit to one document raises ItemChanged on
				// this list. Dispose unhooks these handlers.
				temp.AddEvents();
				_LibraryDocumentInfoList = temp;
				return temp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocumentInfoList.Get", ex);
			}
		}

		#region Data Access

		/// <summary>
		/// Criteria for fetching
		/// </summary>
		[Serializable]
		protected class LibraryCriteria
		{
			// declare members scoped to this class
			private bool _IsLibrary;

			// Expose as public properties
			public bool IsLibrary { get { return _IsLibrary; } set { _IsLibrary = value; } }

			public LibraryCriteria(bool islibrary)
			{
				_IsLibrary = islibrary;
			}
		}

		/// <summary>
		/// Load a DocumentInfoList object with data
		/// </summary>
		/// <param name="criteria"> LibraryCriteria </param>
		private void DataPortal_Fetch(LibraryCriteria criteria)
		{
			// turn off list changed events
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				// get connection from modified Csla library
				// does not use controls
				using (SqlConnection connection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand command = connection.CreateCommand())
					{
						command.CommandType = CommandType.StoredProcedure;
						command.CommandText = "getLibraryDocuments";
						command.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
						{
							// Add throws while IsReadOnly is true, so the list is opened only for
							// the load loop and closed again before the reader is disposed.
							IsReadOnly = false;
							while (dr.Read()) Add(new DocumentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("DocumentInfoList.DataPortal_Fetch", ex);
			}
			// turn on list changed events
			this.RaiseListChangedEvents = true;
		}

		/// <summary>
		/// Get all library documents for given procedure
		/// </summary>
		public static DocumentInfoList GetAllForProcedure(ProcedureInfo proc)
		{
			try
			{
				// This result is not cached, so every call runs getLibDocsForProc again and
				// returns a new list. A null proc throws inside the try and surfaces as
				// DbCslaException.
				DocumentInfoList temp = DataPortal.Fetch<DocumentInfoList>(new AllForProcedureCriteria(proc.ItemID));
				DocumentInfo.AddList(temp);
				temp.AddEvents();
				return temp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocumentInfoList.GetAllForProcedure", ex);
			}
		}

		/// <summary>
		/// Criteria for fetching
		/// </summary>
		[Serializable]
		private class AllForProcedureCriteria
		{
			private int _ItemID;
			public AllForProcedureCriteria(int itemID) { this._ItemID = itemID; }
			public int ItemID { get { return _ItemID; } set { _ItemID = value; } }
		}

		/// <summary>
		/// Load a DocumentInfoList object with data
		/// </summary>
		/// <param name="criteria"> AllForProcedureCriteria </param>
		private void DataPortal_Fetch(AllForProcedureCriteria criteria)
		{
			// turn off list changed events
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfoList.DataPortal_FetchAllForProc", GetHashCode());
			try
			{
				// get connection from modified Csla library
				// does not use controls
				using (SqlConnection connection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand command = connection.CreateCommand())
					{
						command.CommandType = CommandType.StoredProcedure;
						command.CommandText = "getLibDocsForProc";
						command.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						command.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
						{
							// Same read-only window as the library fetch, so rows can be added
							// only inside the loop.
							IsReadOnly = false;
							while (dr.Read()) Add(new DocumentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfoList.DataPortal_FetchAllForProc", ex);
				throw new DbCslaException("DocumentInfoList.DataPortal_Fetch", ex);
			}
			// turn on list changed events
			this.RaiseListChangedEvents = true;
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Gives this assembly access to the base item list; GetProperties uses it for the count.
		/// </summary>
		internal IList<DocumentInfo> Items
		{
			get { return base.Items; }
		}

		public void AddEvents()
		{
			foreach (DocumentInfo cd in this)
			{
				cd.Changed += tmp_Changed;
			}
		}

		private void tmp_Changed(object sender)
		{
			for (int ix = 0; ix < this.Count; ix++)
			{
				// Items are matched by reference. If the same item sits at several indexes,
				// ItemChanged is raised once for each index.
				if (this[ix] == sender)
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, ix));
			}
		}
		#endregion

		#region Instance Tracking Methods (For Debugging Only)
		private static readonly log4net.ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		private static int IncrementCountCreated { get { return _CountCreated = _CountCreated + 1; } }
		/// <summary>
		/// Count of objects created
		/// </summary>
		public static int CountCreated { get { return _CountCreated; } }
		/// <summary>
		/// Count objects not disposes
		/// </summary>
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		/// <summary>
		/// Objects not finalized, within object life cycle
		/// </summary>
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		#endregion

		#region IDisposable, Destructor and Implimentation
		private bool _Disposed = false;
		/// <summary>
		/// The initializer bumps the static counter once per constructed list and keeps the count
		/// reached at that moment.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;
		~DocumentInfoList()
		{
			// The finalizer only counts. CountNotFinalized is created minus finalized, so 5
			// created and 3 finalized gives 2. Dispose does not suppress finalization, so disposed
			// lists are counted here as well.
			_CountFinalized++;
		}
		public void Dispose()
		{
			// This guard makes repeated Dispose calls count once and unhook the handlers once.
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (DocumentInfo cd in this)
			{
				cd.Changed -= tmp_Changed;
			}
		}
		#endregion
		#endregion
		public static DocumentInfoList Get()
		{
			try
			{
				// Returns the cached list of all documents, if any. Only
				// Reset makes this query getDocuments again, because there is no forceload here.
				if (_DocumentInfoList != null) return _DocumentInfoList;
				DocumentInfoList temp = DataPortal.Fetch<DocumentInfoList>();
				DocumentInfo.AddList(temp);
				temp.AddEvents();
				_DocumentInfoList = temp;
				return temp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocumentInfoList.Get", ex);
			}
		}
		public static DocumentInfoList _DocumentInfoList=null;
		private static DocumentInfoList _LibraryDocumentInfoList=null;
		public static void Reset()
		{
			// The next Get or GetLibraries(false) queries the database again. Lists already handed
			// out are not disposed and keep their item handlers.
			_DocumentInfoList=null;
			_LibraryDocumentInfoList=null;
		}
		// Used to allow base class to instantiate object.
		// Private so no one else can.
		private DocumentInfoList()
		{ /* Require use of factory method */
		}

		/// <summary>
		/// Load a DocumentInfoList object with data
		/// </summary>
		private void DataPortal_Fetch()
		{
			// turn off list changed events
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				// get connection from modified Csla library
				// does not use controls
				using (SqlConnection connection = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand command = connection.CreateCommand())
					{
						command.CommandType = CommandType.StoredProcedure;
						command.CommandText = "getDocuments";
						command.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
						{
							// Same read-only window as the library fetch, so rows can be added
							// only inside the loop.
							IsReadOnly = false;
							while (dr.Read()) Add(new DocumentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("DocumentInfoList.DataPortal_Fetch", ex);
			}
			// turn on list changed events
			this.RaiseListChangedEvents = true;
		}
		#region CustomTypeDescriptor impl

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
			// Property values are read from the list itself.
			return this;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored, and the same item descriptors are returned for any
			// filter.
			return GetProperties();
		}

		/// <summary>
		/// Each item becomes a descriptor built from its index, so a property grid lists the
		/// documents as properties of the list.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

			// Iterate the list of documents
			for (int i = 0; i < this.Items.Count; i++)
			{
				// Create a property descriptor for the document item and add to the property descriptor collection
				DocumentInfoListPropertyDescriptor pd = new DocumentInfoListPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}

		#endregion
	}
}
