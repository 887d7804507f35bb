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
	/// SessionInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(SessionInfoListConverter))]
	public partial class SessionInfoList : ReadOnlyListBase<SessionInfoList, SessionInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<SessionInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (SessionInfo tmp in this)
				tmp.Changed += new SessionInfoEvent(tmp_Changed);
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
		~SessionInfoList() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (SessionInfo tmp in this)
				tmp.Changed -= new SessionInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static SessionInfoList _SessionInfoList = null;
		/// <summary>
		/// Return a list of all SessionInfo.
		/// </summary>
		public static SessionInfoList Get()
		{
			try
			{
				if (_SessionInfoList != null)
					return _SessionInfoList;
				SessionInfoList tmp = DataPortal.Fetch<SessionInfoList>();
				SessionInfo.AddList(tmp);
				tmp.AddEvents();
				_SessionInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on SessionInfoList.Get", ex);
			}
		}
		public static void Reset()
		{
			_SessionInfoList = null;
		}
		private SessionInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private void DataPortal_Fetch()
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getSessions";
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new SessionInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("SessionInfoList.DataPortal_Fetch", ex);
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
				SessionInfoListPropertyDescriptor pd = new SessionInfoListPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}
		#endregion
		[Serializable()]
		public class CanCheckOutItemCriteria
		{
			private int _ObjectID;
			public int ObjectID
			{ get { return _ObjectID; } }
			private CheckOutType _ObjectType;
			public CheckOutType ObjectType
			{ get { return _ObjectType; } }
			public CanCheckOutItemCriteria(int objectID, CheckOutType objectType)
			{
				_ObjectID = objectID;
				_ObjectType = objectType;
			}
		}
		private void DataPortal_Fetch(CanCheckOutItemCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] SessionInfoList.DataPortal_FetchCanCheckOutItem", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "vesp_SessionCanCheckOutItem";
						cm.Parameters.AddWithValue("@ObjectID", criteria.ObjectID);
						cm.Parameters.AddWithValue("@ObjectType", (int)criteria.ObjectType);
						cm.CommandTimeout = 0;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new SessionInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("SessionInfoList.DataPortal_FetchCanCheckOutItem", ex);
				throw new DbCslaException("SessionInfoList.DataPortal_FetchCanCheckOutItem", ex);
			}
			this.RaiseListChangedEvents = true;
		}
	} // Class
	#region Property Descriptor
	/// <summary>
	/// Summary description for CollectionPropertyDescriptor.
	/// </summary>
	public partial class SessionInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private SessionInfo Item { get { return (SessionInfo)_Item; } }
		public SessionInfoListPropertyDescriptor(SessionInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class SessionInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is SessionInfoList)
			{
				// Return department and department role separated by comma.
				return ((SessionInfoList)value).Items.Count.ToString() + " Sessions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
