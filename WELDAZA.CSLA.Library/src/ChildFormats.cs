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
	/// ChildFormats Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ChildFormatsConverter))]
	public partial class ChildFormats : BusinessListBase<ChildFormats, Format>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public Format this[Format myFormat]
		{
			get
			{
				foreach (Format format in this)
					if (format.FormatID == myFormat.FormatID)
						return format;
				return null;
			}
		}
		public new System.Collections.Generic.IList<Format> Items
		{
			get { return base.Items; }
		}
		public Format GetItem(Format myFormat)
		{
			foreach (Format format in this)
				if (format.FormatID == myFormat.FormatID)
					return format;
			return null;
		}
		public void Remove(Format myFormat)
		{
			foreach (Format format in this)
			{
				if (format.FormatID == myFormat.FormatID)
				{
					Remove(format);
					break;
				}
			}
		}
		public bool Contains(Format myFormat)
		{
			foreach (Format format in this)
				if (format.FormatID == myFormat.FormatID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Format myFormat)
		{
			foreach (Format format in DeletedList)
				if (format.FormatID == myFormat.FormatID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (Format format in this)
				if (format.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (Format format in this)
				if (!format.IsValidList(list))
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
				foreach (Format format in this)
					if ((hasBrokenRules = format.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static ChildFormats New()
		{
			return new ChildFormats();
		}
		internal static ChildFormats Get(SafeDataReader dr)
		{
			return new ChildFormats(dr);
		}
		public static ChildFormats GetByParentID(int parentID)
		{
			try
			{
				return DataPortal.Fetch<ChildFormats>(new ParentIDCriteria(parentID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ChildFormats.GetByParentID", ex);
			}
		}
		private ChildFormats()
		{
			MarkAsChild();
		}
		internal ChildFormats(SafeDataReader dr)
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
		~ChildFormats() { ++_CountFinalized; }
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
				this.Add(new Format(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ParentIDCriteria
		{
			public ParentIDCriteria(int parentID)
			{
				_ParentID = parentID;
			}
			private int _ParentID;
			public int ParentID
			{
				get { return _ParentID; }
				set { _ParentID = value; }
			}
		}
		private void DataPortal_Fetch(ParentIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ChildFormats.DataPortal_FetchParentID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFormatsByParentID";
						cm.Parameters.AddWithValue("@ParentID", criteria.ParentID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new Format(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ChildFormats.DataPortal_FetchParentID", ex);
				throw new DbCslaException("ChildFormats.DataPortal_FetchParentID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Format myFormat)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (Format obj in DeletedList)
					Format.Remove((SqlConnection)ApplicationContext.LocalContext["cn"], obj.FormatID);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (Format obj in this)
				{
					obj.Update();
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
				ChildFormatsPropertyDescriptor pd = new ChildFormatsPropertyDescriptor(this, i);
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
	public partial class ChildFormatsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private Format Item { get { return (Format)_Item; } }
		public ChildFormatsPropertyDescriptor(ChildFormats collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class ChildFormatsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ChildFormats)
			{
				// Return department and department role separated by comma.
				return ((ChildFormats)value).Items.Count.ToString() + " Formats";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
