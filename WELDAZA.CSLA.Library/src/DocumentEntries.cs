using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// DocumentEntries Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DocumentEntriesConverter))]
	public partial class DocumentEntries : BusinessListBase<DocumentEntries, DocumentEntry>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		// One To Many
		public DocumentEntry this[Entry myEntry]
		{
			get
			{
				foreach (DocumentEntry documentEntry in this)
					if (documentEntry.ContentID == myEntry.ContentID)
						return documentEntry;
				return null;
			}
		}
		public new System.Collections.Generic.IList<DocumentEntry> Items
		{
			get { return base.Items; }
		}
		public DocumentEntry GetItem(Entry myEntry)
		{
			foreach (DocumentEntry documentEntry in this)
				if (documentEntry.ContentID == myEntry.ContentID)
					return documentEntry;
			return null;
		}
		public void Remove(Entry myEntry)
		{
			foreach (DocumentEntry documentEntry in this)
			{
				if (documentEntry.ContentID == myEntry.ContentID)
				{
					Remove(documentEntry);
					break;
				}
			}
		}
		public bool Contains(Entry myEntry)
		{
			foreach (DocumentEntry documentEntry in this)
				if (documentEntry.ContentID == myEntry.ContentID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Entry myEntry)
		{
			foreach (DocumentEntry documentEntry in DeletedList)
				if (documentEntry.ContentID == myEntry.ContentID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (DocumentEntry documentEntry in this)
				if (documentEntry.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (DocumentEntry documentEntry in this)
				if (!documentEntry.IsValidList(list))
					return false;
			return true;
		}
		#endregion
		#region ValidationRules
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = null;
				foreach (DocumentEntry documentEntry in this)
					if ((hasBrokenRules = documentEntry.HasBrokenRules) != null) return hasBrokenRules;
				return hasBrokenRules;
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
				return (hasBrokenRules != null ? hasBrokenRules.BrokenRules : null);
			}
		}
		#endregion
		#region Factory Methods
		internal static DocumentEntries New()
		{
			return new DocumentEntries();
		}
		internal static DocumentEntries Get(SafeDataReader dr)
		{
			return new DocumentEntries(dr);
		}
		public static DocumentEntries GetByDocID(int docID)
		{
			try
			{
				return DataPortal.Fetch<DocumentEntries>(new DocIDCriteria(docID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocumentEntries.GetByDocID", ex);
			}
		}
		private DocumentEntries()
		{
			MarkAsChild();
		}
		internal DocumentEntries(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Code to track count of number not disposed
		private bool _Disposed = false;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		~DocumentEntries() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#region Data Access Portal
		// called to load data from the database
		private void Fetch(SafeDataReader dr)
		{
			this.RaiseListChangedEvents = false;
			while (dr.Read())
				this.Add(DocumentEntry.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class DocIDCriteria
		{
			public DocIDCriteria(int docID)
			{
				_DocID = docID;
			}
			private int _DocID;
			public int DocID
			{
				get { return _DocID; }
				set { _DocID = value; }
			}
		}
		private void DataPortal_Fetch(DocIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocumentEntries.DataPortal_FetchDocID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getEntriesByDocID";
						cm.Parameters.AddWithValue("@DocID", criteria.DocID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new DocumentEntry(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocumentEntries.DataPortal_FetchDocID", ex);
				throw new DbCslaException("DocumentEntries.DataPortal_FetchDocID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Document myDocument)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (DocumentEntry obj in DeletedList)
					obj.DeleteSelf(myDocument);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (DocumentEntry obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myDocument);
					else
						obj.Update(myDocument);
				}
			}
			finally
			{
				this.RaiseListChangedEvents = true;
			}
		}
		#endregion
		#region ICustomTypeDescriptor impl
		public String GetClassName()
		{ return TypeDescriptor.GetClassName(this, true); }
		public AttributeCollection GetAttributes()
		{ return TypeDescriptor.GetAttributes(this, true); }
		public String GetComponentName()
		{ return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter()
		{ return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent()
		{ return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty()
		{ return TypeDescriptor.GetDefaultProperty(this, true); }
		public object GetEditor(Type editorBaseType)
		{ return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{ return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents()
		{ return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd)
		{ return this; }
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ return GetProperties(); }
		public PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
			// Iterate the list
			for (int i = 0; i < this.Items.Count; i++)
			{
				// Create a property descriptor for the item and add to the property descriptor collection
				DocumentEntriesPropertyDescriptor pd = new DocumentEntriesPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}
		#endregion
	} // Class
	#region Property Descriptor
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class DocumentEntriesPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private DocumentEntry Item { get { return (DocumentEntry)_Item; } }
		public DocumentEntriesPropertyDescriptor(DocumentEntries collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class DocumentEntriesConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentEntries)
			{
				// Return department and department role separated by comma.
				return ((DocumentEntries)value).Items.Count.ToString() + " Entries";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
