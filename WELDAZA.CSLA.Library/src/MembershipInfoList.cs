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
	/// MembershipInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(MembershipInfoListConverter))]
	public partial class MembershipInfoList : ReadOnlyListBase<MembershipInfoList, MembershipInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<MembershipInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (MembershipInfo tmp in this)
				tmp.Changed += new MembershipInfoEvent(tmp_Changed);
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
		~MembershipInfoList() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (MembershipInfo tmp in this)
				tmp.Changed -= new MembershipInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static MembershipInfoList _MembershipInfoList = null;
		/// <summary>
		/// Return a list of all MembershipInfo.
		/// </summary>
		public static MembershipInfoList Get()
		{
			try
			{
				if (_MembershipInfoList != null)
					return _MembershipInfoList;
				MembershipInfoList tmp = DataPortal.Fetch<MembershipInfoList>();
				MembershipInfo.AddList(tmp);
				tmp.AddEvents();
				_MembershipInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on MembershipInfoList.Get", ex);
			}
		}
		public static void Reset()
		{
			_MembershipInfoList = null;
		}
		public static MembershipInfoList GetByUID(int uid)
		{
			try
			{
				MembershipInfoList tmp = DataPortal.Fetch<MembershipInfoList>(new UIDCriteria(uid));
				MembershipInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on MembershipInfoList.GetByUID", ex);
			}
		}
		public static MembershipInfoList GetByGID(int gid)
		{
			try
			{
				MembershipInfoList tmp = DataPortal.Fetch<MembershipInfoList>(new GIDCriteria(gid));
				MembershipInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on MembershipInfoList.GetByGID", ex);
			}
		}
		private MembershipInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private void DataPortal_Fetch()
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getMemberships";
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new MembershipInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("MembershipInfoList.DataPortal_Fetch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class UIDCriteria
		{
			public UIDCriteria(int uid)
			{
				_UID = uid;
			}
			private int _UID;
			public int UID
			{
				get { return _UID; }
				set { _UID = value; }
			}
		}
		private void DataPortal_Fetch(UIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfoList.DataPortal_FetchByUID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getMembershipsByUID";
						cm.Parameters.AddWithValue("@UID", criteria.UID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new MembershipInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfoList.DataPortal_FetchByUID", ex);
				throw new DbCslaException("MembershipInfoList.DataPortal_FetchByUID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class GIDCriteria
		{
			public GIDCriteria(int gid)
			{
				_GID = gid;
			}
			private int _GID;
			public int GID
			{
				get { return _GID; }
				set { _GID = value; }
			}
		}
		private void DataPortal_Fetch(GIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] MembershipInfoList.DataPortal_FetchByGID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getMembershipsByGID";
						cm.Parameters.AddWithValue("@GID", criteria.GID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new MembershipInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("MembershipInfoList.DataPortal_FetchByGID", ex);
				throw new DbCslaException("MembershipInfoList.DataPortal_FetchByGID", ex);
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
				MembershipInfoListPropertyDescriptor pd = new MembershipInfoListPropertyDescriptor(this, i);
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
	public partial class MembershipInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private MembershipInfo Item { get { return (MembershipInfo)_Item; } }
		public MembershipInfoListPropertyDescriptor(MembershipInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class MembershipInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is MembershipInfoList)
			{
				// Return department and department role separated by comma.
				return ((MembershipInfoList)value).Items.Count.ToString() + " Memberships";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
