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
	/// ContentDetails Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ContentDetailsConverter))]
	public partial class ContentDetails : BusinessListBase<ContentDetails, ContentDetail>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public ContentDetail this[Detail myDetail]
		{
			get
			{
				foreach (ContentDetail contentDetail in this)
					if (contentDetail.DetailID == myDetail.DetailID)
						return contentDetail;
				return null;
			}
		}
		public new System.Collections.Generic.IList<ContentDetail> Items
		{
			get { return base.Items; }
		}
		public ContentDetail GetItem(Detail myDetail)
		{
			foreach (ContentDetail contentDetail in this)
				if (contentDetail.DetailID == myDetail.DetailID)
					return contentDetail;
			return null;
		}
		public ContentDetail Add(int itemType, string text) // One to Many
		{
			ContentDetail contentDetail = ContentDetail.New(itemType, text);
			this.Add(contentDetail);
			return contentDetail;
		}
		public void Remove(Detail myDetail)
		{
			foreach (ContentDetail contentDetail in this)
			{
				if (contentDetail.DetailID == myDetail.DetailID)
				{
					Remove(contentDetail);
					break;
				}
			}
		}
		public bool Contains(Detail myDetail)
		{
			foreach (ContentDetail contentDetail in this)
				if (contentDetail.DetailID == myDetail.DetailID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Detail myDetail)
		{
			foreach (ContentDetail contentDetail in DeletedList)
				if (contentDetail.DetailID == myDetail.DetailID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (ContentDetail contentDetail in this)
				if (contentDetail.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (ContentDetail contentDetail in this)
				if (!contentDetail.IsValidList(list))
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
				foreach (ContentDetail contentDetail in this)
					if ((hasBrokenRules = contentDetail.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static ContentDetails New()
		{
			return new ContentDetails();
		}
		internal static ContentDetails Get(SafeDataReader dr)
		{
			return new ContentDetails(dr);
		}
		public static ContentDetails GetByContentID(int contentID)
		{
			try
			{
				return DataPortal.Fetch<ContentDetails>(new ContentIDCriteria(contentID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentDetails.GetByContentID", ex);
			}
		}
		private ContentDetails()
		{
			MarkAsChild();
		}
		internal ContentDetails(SafeDataReader dr)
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
		~ContentDetails() { ++_CountFinalized; }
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
				this.Add(ContentDetail.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ContentIDCriteria
		{
			public ContentIDCriteria(int contentID)
			{
				_ContentID = contentID;
			}
			private int _ContentID;
			public int ContentID
			{
				get { return _ContentID; }
				set { _ContentID = value; }
			}
		}
		private void DataPortal_Fetch(ContentIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentDetails.DataPortal_FetchContentID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDetailsByContentID";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new ContentDetail(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentDetails.DataPortal_FetchContentID", ex);
				throw new DbCslaException("ContentDetails.DataPortal_FetchContentID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Content myContent)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (ContentDetail obj in DeletedList)
					obj.DeleteSelf(myContent);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (ContentDetail obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myContent);
					else
						obj.Update(myContent);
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
				ContentDetailsPropertyDescriptor pd = new ContentDetailsPropertyDescriptor(this, i);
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
	public partial class ContentDetailsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ContentDetail Item { get { return (ContentDetail)_Item; } }
		public ContentDetailsPropertyDescriptor(ContentDetails collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class ContentDetailsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentDetails)
			{
				// Return department and department role separated by comma.
				return ((ContentDetails)value).Items.Count.ToString() + " Details";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
