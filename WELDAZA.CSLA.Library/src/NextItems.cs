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
	/// NextItems Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(NextItemsConverter))]
	public partial class NextItems : BusinessListBase<NextItems, Item>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public Item this[Item myItem]
		{
			get
			{
				foreach (Item item in this)
					if (item.ItemID == myItem.ItemID)
						return item;
				return null;
			}
		}
		public new System.Collections.Generic.IList<Item> Items
		{
			get { return base.Items; }
		}
		public Item GetItem(Item myItem)
		{
			foreach (Item item in this)
				if (item.ItemID == myItem.ItemID)
					return item;
			return null;
		}
		public void Remove(Item myItem)
		{
			foreach (Item item in this)
			{
				if (item.ItemID == myItem.ItemID)
				{
					Remove(item);
					break;
				}
			}
		}
		public bool Contains(Item myItem)
		{
			foreach (Item item in this)
				if (item.ItemID == myItem.ItemID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Item myItem)
		{
			foreach (Item item in DeletedList)
				if (item.ItemID == myItem.ItemID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (Item item in this)
				if (item.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (Item item in this)
				if (!item.IsValidList(list))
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
				foreach (Item item in this)
					if ((hasBrokenRules = item.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static NextItems New()
		{
			return new NextItems();
		}
		internal static NextItems Get(SafeDataReader dr)
		{
			return new NextItems(dr);
		}
		public static NextItems GetByPreviousID(int previousID)
		{
			try
			{
				return DataPortal.Fetch<NextItems>(new PreviousIDCriteria(previousID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on NextItems.GetByPreviousID", ex);
			}
		}
		private NextItems()
		{
			MarkAsChild();
		}
		internal NextItems(SafeDataReader dr)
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
		~NextItems() { ++_CountFinalized; }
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
				this.Add(new Item(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class PreviousIDCriteria
		{
			public PreviousIDCriteria(int previousID)
			{
				_PreviousID = previousID;
			}
			private int _PreviousID;
			public int PreviousID
			{
				get { return _PreviousID; }
				set { _PreviousID = value; }
			}
		}
		private void DataPortal_Fetch(PreviousIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] NextItems.DataPortal_FetchPreviousID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getItemsByPreviousID";
						cm.Parameters.AddWithValue("@PreviousID", criteria.PreviousID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new Item(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("NextItems.DataPortal_FetchPreviousID", ex);
				throw new DbCslaException("NextItems.DataPortal_FetchPreviousID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Item myItem)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (Item obj in DeletedList)
					Item.Remove((SqlConnection)ApplicationContext.LocalContext["cn"], obj.ItemID);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (Item obj in this)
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
				NextItemsPropertyDescriptor pd = new NextItemsPropertyDescriptor(this, i);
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
	public partial class NextItemsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private Item Item { get { return (Item)_Item; } }
		public NextItemsPropertyDescriptor(NextItems collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class NextItemsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is NextItems)
			{
				// Return department and department role separated by comma.
				return ((NextItems)value).Items.Count.ToString() + " Items";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
