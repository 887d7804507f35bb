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
	/// AssignmentInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AssignmentInfoListConverter))]
	public partial class AssignmentInfoList : ReadOnlyListBase<AssignmentInfoList, AssignmentInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<AssignmentInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (AssignmentInfo tmp in this)
				tmp.Changed += new AssignmentInfoEvent(tmp_Changed);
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
		~AssignmentInfoList() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (AssignmentInfo tmp in this)
				tmp.Changed -= new AssignmentInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static AssignmentInfoList _AssignmentInfoList = null;
		/// <summary>
		/// Return a list of all AssignmentInfo.
		/// </summary>
		public static AssignmentInfoList Get()
		{
			try
			{
				if (_AssignmentInfoList != null)
					return _AssignmentInfoList;
				AssignmentInfoList tmp = DataPortal.Fetch<AssignmentInfoList>();
				AssignmentInfo.AddList(tmp);
				tmp.AddEvents();
				_AssignmentInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AssignmentInfoList.Get", ex);
			}
		}
		public static void Reset()
		{
			_AssignmentInfoList = null;
		}
		public static AssignmentInfoList GetByFolderID(int folderID)
		{
			try
			{
				AssignmentInfoList tmp = DataPortal.Fetch<AssignmentInfoList>(new FolderIDCriteria(folderID));
				AssignmentInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AssignmentInfoList.GetByFolderID", ex);
			}
		}
		public static AssignmentInfoList GetByGID(int gid)
		{
			try
			{
				AssignmentInfoList tmp = DataPortal.Fetch<AssignmentInfoList>(new GIDCriteria(gid));
				AssignmentInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AssignmentInfoList.GetByGID", ex);
			}
		}
		public static AssignmentInfoList GetByRID(int rid)
		{
			try
			{
				AssignmentInfoList tmp = DataPortal.Fetch<AssignmentInfoList>(new RIDCriteria(rid));
				AssignmentInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on AssignmentInfoList.GetByRID", ex);
			}
		}
		private AssignmentInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private void DataPortal_Fetch()
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssignmentInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssignments";
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AssignmentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AssignmentInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("AssignmentInfoList.DataPortal_Fetch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class FolderIDCriteria
		{
			public FolderIDCriteria(int folderID)
			{
				_FolderID = folderID;
			}
			private int _FolderID;
			public int FolderID
			{
				get { return _FolderID; }
				set { _FolderID = value; }
			}
		}
		private void DataPortal_Fetch(FolderIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssignmentInfoList.DataPortal_FetchByFolderID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssignmentsByFolderID";
						cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AssignmentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AssignmentInfoList.DataPortal_FetchByFolderID", ex);
				throw new DbCslaException("AssignmentInfoList.DataPortal_FetchByFolderID", ex);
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssignmentInfoList.DataPortal_FetchByGID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssignmentsByGID";
						cm.Parameters.AddWithValue("@GID", criteria.GID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AssignmentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AssignmentInfoList.DataPortal_FetchByGID", ex);
				throw new DbCslaException("AssignmentInfoList.DataPortal_FetchByGID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class RIDCriteria
		{
			public RIDCriteria(int rid)
			{
				_RID = rid;
			}
			private int _RID;
			public int RID
			{
				get { return _RID; }
				set { _RID = value; }
			}
		}
		private void DataPortal_Fetch(RIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AssignmentInfoList.DataPortal_FetchByRID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAssignmentsByRID";
						cm.Parameters.AddWithValue("@RID", criteria.RID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new AssignmentInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AssignmentInfoList.DataPortal_FetchByRID", ex);
				throw new DbCslaException("AssignmentInfoList.DataPortal_FetchByRID", ex);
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
				AssignmentInfoListPropertyDescriptor pd = new AssignmentInfoListPropertyDescriptor(this, i);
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
	public partial class AssignmentInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private AssignmentInfo Item { get { return (AssignmentInfo)_Item; } }
		public AssignmentInfoListPropertyDescriptor(AssignmentInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class AssignmentInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AssignmentInfoList)
			{
				// Return department and department role separated by comma.
				return ((AssignmentInfoList)value).Items.Count.ToString() + " Assignments";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
