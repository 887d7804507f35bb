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
	/// ItemDocVersions Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ItemDocVersionsConverter))]
	public partial class ItemDocVersions : BusinessListBase<ItemDocVersions, ItemDocVersion>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public ItemDocVersion this[DocVersion myDocVersion]
		{
			get
			{
				foreach (ItemDocVersion itemDocVersion in this)
					if (itemDocVersion.VersionID == myDocVersion.VersionID)
						return itemDocVersion;
				return null;
			}
		}
		public new System.Collections.Generic.IList<ItemDocVersion> Items
		{
			get { return base.Items; }
		}
		public ItemDocVersion GetItem(DocVersion myDocVersion)
		{
			foreach (ItemDocVersion itemDocVersion in this)
				if (itemDocVersion.VersionID == myDocVersion.VersionID)
					return itemDocVersion;
			return null;
		}
		public void Remove(DocVersion myDocVersion)
		{
			foreach (ItemDocVersion itemDocVersion in this)
			{
				if (itemDocVersion.VersionID == myDocVersion.VersionID)
				{
					Remove(itemDocVersion);
					break;
				}
			}
		}
		public bool Contains(DocVersion myDocVersion)
		{
			foreach (ItemDocVersion itemDocVersion in this)
				if (itemDocVersion.VersionID == myDocVersion.VersionID)
					return true;
			return false;
		}
		public bool ContainsDeleted(DocVersion myDocVersion)
		{
			foreach (ItemDocVersion itemDocVersion in DeletedList)
				if (itemDocVersion.VersionID == myDocVersion.VersionID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (ItemDocVersion itemDocVersion in this)
				if (itemDocVersion.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (ItemDocVersion itemDocVersion in this)
				if (!itemDocVersion.IsValidList(list))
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
				foreach (ItemDocVersion itemDocVersion in this)
					if ((hasBrokenRules = itemDocVersion.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static ItemDocVersions New()
		{
			return new ItemDocVersions();
		}
		internal static ItemDocVersions Get(SafeDataReader dr)
		{
			return new ItemDocVersions(dr);
		}
		public static ItemDocVersions GetByItemID(int itemID)
		{
			try
			{
				return DataPortal.Fetch<ItemDocVersions>(new ItemIDCriteria(itemID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ItemDocVersions.GetByItemID", ex);
			}
		}
		private ItemDocVersions()
		{
			MarkAsChild();
		}
		internal ItemDocVersions(SafeDataReader dr)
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
		~ItemDocVersions() { ++_CountFinalized; }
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
				this.Add(ItemDocVersion.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ItemIDCriteria
		{
			public ItemIDCriteria(int itemID)
			{
				_ItemID = itemID;
			}
			private int _ItemID;
			public int ItemID
			{
				get { return _ItemID; }
				set { _ItemID = value; }
			}
		}
		private void DataPortal_Fetch(ItemIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemDocVersions.DataPortal_FetchItemID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDocVersionsByItemID";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new ItemDocVersion(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemDocVersions.DataPortal_FetchItemID", ex);
				throw new DbCslaException("ItemDocVersions.DataPortal_FetchItemID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Item myItem)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (ItemDocVersion obj in DeletedList)
					obj.DeleteSelf(myItem);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (ItemDocVersion obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myItem);
					else
						obj.Update(myItem);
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
				ItemDocVersionsPropertyDescriptor pd = new ItemDocVersionsPropertyDescriptor(this, i);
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
	public partial class ItemDocVersionsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ItemDocVersion Item { get { return (ItemDocVersion)_Item; } }
		public ItemDocVersionsPropertyDescriptor(ItemDocVersions collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class ItemDocVersionsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemDocVersions)
			{
				// Return department and department role separated by comma.
				return ((ItemDocVersions)value).Items.Count.ToString() + " DocVersions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
