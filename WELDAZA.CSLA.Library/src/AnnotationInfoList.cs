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
	/// AnnotationInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AnnotationInfoListConverter))]
	public partial class AnnotationInfoList : ReadOnlyListBase<AnnotationInfoList, AnnotationInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<AnnotationInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (AnnotationInfo tmp in this)
				tmp.Changed += new AnnotationInfoEvent(tmp_Changed);
		}
		void tmp_Changed(object sender)
		{
			for (int i = 0; i < Count; i++)
			{
				if (base[i] == sender)
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
			}
		}
		private bool _Disposed = false;
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private int _CountWhenCreated = IncrementCountCreated;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		~AnnotationInfoList() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (AnnotationInfo tmp in this)
				tmp.Changed -= new AnnotationInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static AnnotationInfoList _AnnotationInfoList = null;
		/// <summary>
		/// Return a list of all AnnotationInfo.
		/// </summary>
		public static AnnotationInfoList Get()
		{
			try
			{
				if (_AnnotationInfoList != null)
					return _AnnotationInfoList;
				AnnotationInfoList tmp = DataPortal.Fetch<AnnotationInfoList>();
				AnnotationInfo.AddList(tmp);
				tmp.AddEvents();
				_AnnotationInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationInfoList.Get", ex);
			}
		}
		public static void Reset()
		{
			_AnnotationInfoList = null;
		}
		public static AnnotationInfoList GetByItemID(int itemID)
		{
			try
			{
				AnnotationInfoList tmp = DataPortal.Fetch<AnnotationInfoList>(new ItemIDCriteria(itemID));
				AnnotationInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationInfoList.GetByItemID", ex);
			}
		}
		public static AnnotationInfoList GetByTypeID(int typeID)
		{
			try
			{
				AnnotationInfoList tmp = DataPortal.Fetch<AnnotationInfoList>(new TypeIDCriteria(typeID));
				AnnotationInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AnnotationInfoList.GetByTypeID", ex);
			}
		}
		private AnnotationInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private void DataPortal_Fetch()
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotations";
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AnnotationInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("AnnotationInfoList.DataPortal_Fetch", ex);
			}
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfoList.DataPortal_FetchByItemID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotationsByItemID";
						cm.Parameters.AddWithValue("@ItemID", criteria.ItemID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AnnotationInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfoList.DataPortal_FetchByItemID", ex);
				throw new DbCslaException("AnnotationInfoList.DataPortal_FetchByItemID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class TypeIDCriteria
		{
			public TypeIDCriteria(int typeID)
			{
				_TypeID = typeID;
			}
			private int _TypeID;
			public int TypeID
			{
				get { return _TypeID; }
				set { _TypeID = value; }
			}
		}
		private void DataPortal_Fetch(TypeIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationInfoList.DataPortal_FetchByTypeID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotationsByTypeID";
						cm.Parameters.AddWithValue("@TypeID", criteria.TypeID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AnnotationInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationInfoList.DataPortal_FetchByTypeID", ex);
				throw new DbCslaException("AnnotationInfoList.DataPortal_FetchByTypeID", ex);
			}
			this.RaiseListChangedEvents = true;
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
		/// <summary>
		/// Called to get the properties of this type. Returns properties with certain
		/// attributes. this restriction is not implemented here.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ return GetProperties(); }
		/// <summary>
		/// Called to get the properties of this type.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
			// Iterate the list
			for (int i = 0; i < this.Items.Count; i++)
			{
				// Create a property descriptor for the item and add to the property descriptor collection
				AnnotationInfoListPropertyDescriptor pd = new AnnotationInfoListPropertyDescriptor(this, i);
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
	public partial class AnnotationInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private AnnotationInfo Item { get { return (AnnotationInfo)_Item; } }
		public AnnotationInfoListPropertyDescriptor(AnnotationInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class AnnotationInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationInfoList)
			{
				// Return department and department role separated by comma.
				return ((AnnotationInfoList)value).Items.Count.ToString() + " Annotations";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
