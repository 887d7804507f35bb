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
	/// DocVersionAssociations Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(DocVersionAssociationsConverter))]
	public partial class DocVersionAssociations : BusinessListBase<DocVersionAssociations, DocVersionAssociation>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public DocVersionAssociation this[Association myAssociation]
		{
			get
			{
				foreach (DocVersionAssociation docVersionAssociation in this)
					if (docVersionAssociation.AssociationID == myAssociation.AssociationID)
						return docVersionAssociation;
				return null;
			}
		}
		public new System.Collections.Generic.IList<DocVersionAssociation> Items
		{
			get { return base.Items; }
		}
		public DocVersionAssociation GetItem(Association myAssociation)
		{
			foreach (DocVersionAssociation docVersionAssociation in this)
				if (docVersionAssociation.AssociationID == myAssociation.AssociationID)
					return docVersionAssociation;
			return null;
		}
		public DocVersionAssociation Add(ROFst myROFst) // One to Many
		{
			DocVersionAssociation docVersionAssociation = DocVersionAssociation.New(myROFst);
			this.Add(docVersionAssociation);
			return docVersionAssociation;
		}
		public void Remove(Association myAssociation)
		{
			foreach (DocVersionAssociation docVersionAssociation in this)
			{
				if (docVersionAssociation.AssociationID == myAssociation.AssociationID)
				{
					Remove(docVersionAssociation);
					break;
				}
			}
		}
		public bool Contains(Association myAssociation)
		{
			foreach (DocVersionAssociation docVersionAssociation in this)
				if (docVersionAssociation.AssociationID == myAssociation.AssociationID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Association myAssociation)
		{
			foreach (DocVersionAssociation docVersionAssociation in DeletedList)
				if (docVersionAssociation.AssociationID == myAssociation.AssociationID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (DocVersionAssociation docVersionAssociation in this)
				if (docVersionAssociation.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (DocVersionAssociation docVersionAssociation in this)
				if (!docVersionAssociation.IsValidList(list))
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
				foreach (DocVersionAssociation docVersionAssociation in this)
					if ((hasBrokenRules = docVersionAssociation.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static DocVersionAssociations New()
		{
			return new DocVersionAssociations();
		}
		internal static DocVersionAssociations Get(SafeDataReader dr)
		{
			return new DocVersionAssociations(dr);
		}
		public static DocVersionAssociations GetByVersionID(int versionID)
		{
			try
			{
				return DataPortal.Fetch<DocVersionAssociations>(new VersionIDCriteria(versionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on DocVersionAssociations.GetByVersionID", ex);
			}
		}
		private DocVersionAssociations()
		{
			MarkAsChild();
		}
		internal DocVersionAssociations(SafeDataReader dr)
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
		~DocVersionAssociations() { ++_CountFinalized; }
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
				this.Add(DocVersionAssociation.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class VersionIDCriteria
		{
			public VersionIDCriteria(int versionID)
			{
				_VersionID = versionID;
			}
			private int _VersionID;
			public int VersionID
			{
				get { return _VersionID; }
				set { _VersionID = value; }
			}
		}
		private void DataPortal_Fetch(VersionIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] DocVersionAssociations.DataPortal_FetchVersionID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssociationsByVersionID";
						cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new DocVersionAssociation(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("DocVersionAssociations.DataPortal_FetchVersionID", ex);
				throw new DbCslaException("DocVersionAssociations.DataPortal_FetchVersionID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(DocVersion myDocVersion)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (DocVersionAssociation obj in DeletedList)
					obj.DeleteSelf(myDocVersion);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (DocVersionAssociation obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myDocVersion);
					else
						obj.Update(myDocVersion);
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
				DocVersionAssociationsPropertyDescriptor pd = new DocVersionAssociationsPropertyDescriptor(this, i);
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
	public partial class DocVersionAssociationsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private DocVersionAssociation Item { get { return (DocVersionAssociation)_Item; } }
		public DocVersionAssociationsPropertyDescriptor(DocVersionAssociations collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class DocVersionAssociationsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocVersionAssociations)
			{
				// Return department and department role separated by comma.
				return ((DocVersionAssociations)value).Items.Count.ToString() + " Associations";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
