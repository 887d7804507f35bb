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
	/// RODbROImages Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RODbROImagesConverter))]
	public partial class RODbROImages : BusinessListBase<RODbROImages, RODbROImage>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public RODbROImage this[ROImage myROImage]
		{
			get
			{
				foreach (RODbROImage roDbROImage in this)
					if (roDbROImage.ImageID == myROImage.ImageID)
						return roDbROImage;
				return null;
			}
		}
		public new System.Collections.Generic.IList<RODbROImage> Items
		{
			get { return base.Items; }
		}
		public RODbROImage GetItem(ROImage myROImage)
		{
			foreach (RODbROImage roDbROImage in this)
				if (roDbROImage.ImageID == myROImage.ImageID)
					return roDbROImage;
			return null;
		}
		public RODbROImage Add(string fileName) // One to Many
		{
			RODbROImage roDbROImage = RODbROImage.New(fileName);
			this.Add(roDbROImage);
			return roDbROImage;
		}
		public void Remove(ROImage myROImage)
		{
			foreach (RODbROImage roDbROImage in this)
			{
				if (roDbROImage.ImageID == myROImage.ImageID)
				{
					Remove(roDbROImage);
					break;
				}
			}
		}
		public bool Contains(ROImage myROImage)
		{
			foreach (RODbROImage roDbROImage in this)
				if (roDbROImage.ImageID == myROImage.ImageID)
					return true;
			return false;
		}
		public bool ContainsDeleted(ROImage myROImage)
		{
			foreach (RODbROImage roDbROImage in DeletedList)
				if (roDbROImage.ImageID == myROImage.ImageID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (RODbROImage roDbROImage in this)
				if (roDbROImage.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (RODbROImage roDbROImage in this)
				if (!roDbROImage.IsValidList(list))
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
				foreach (RODbROImage roDbROImage in this)
					if ((hasBrokenRules = roDbROImage.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static RODbROImages New()
		{
			return new RODbROImages();
		}
		internal static RODbROImages Get(SafeDataReader dr)
		{
			return new RODbROImages(dr);
		}
		public static RODbROImages GetByRODbID(int roDbID)
		{
			try
			{
				return DataPortal.Fetch<RODbROImages>(new RODbIDCriteria(roDbID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RODbROImages.GetByRODbID", ex);
			}
		}
		private RODbROImages()
		{
			MarkAsChild();
		}
		internal RODbROImages(SafeDataReader dr)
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
		~RODbROImages() { ++_CountFinalized; }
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
				this.Add(RODbROImage.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class RODbIDCriteria
		{
			public RODbIDCriteria(int roDbID)
			{
				_RODbID = roDbID;
			}
			private int _RODbID;
			public int RODbID
			{
				get { return _RODbID; }
				set { _RODbID = value; }
			}
		}
		private void DataPortal_Fetch(RODbIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RODbROImages.DataPortal_FetchRODbID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getROImagesByRODbID";
						cm.Parameters.AddWithValue("@RODbID", criteria.RODbID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new RODbROImage(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RODbROImages.DataPortal_FetchRODbID", ex);
				throw new DbCslaException("RODbROImages.DataPortal_FetchRODbID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(RODb myRODb)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (RODbROImage obj in DeletedList)
					obj.DeleteSelf(myRODb);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (RODbROImage obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myRODb);
					else
						obj.Update(myRODb);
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
				RODbROImagesPropertyDescriptor pd = new RODbROImagesPropertyDescriptor(this, i);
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
	public partial class RODbROImagesPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private RODbROImage Item { get { return (RODbROImage)_Item; } }
		public RODbROImagesPropertyDescriptor(RODbROImages collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class RODbROImagesConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RODbROImages)
			{
				// Return department and department role separated by comma.
				return ((RODbROImages)value).Items.Count.ToString() + " ROImages";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
