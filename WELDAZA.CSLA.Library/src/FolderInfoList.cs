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
	/// FolderInfoList Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FolderInfoListConverter))]
	public partial class FolderInfoList : ReadOnlyListBase<FolderInfoList, FolderInfo>, ICustomTypeDescriptor, IDisposable
	{
		#region Business Methods
		internal new IList<FolderInfo> Items
		{ get { return base.Items; } }
		public void AddEvents()
		{
			foreach (FolderInfo tmp in this)
				tmp.Changed += new FolderInfoEvent(tmp_Changed);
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
		~FolderInfoList() { _CountFinalized++; }
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
			foreach (FolderInfo tmp in this)
				tmp.Changed -= new FolderInfoEvent(tmp_Changed);
		}
		#endregion
		#region Factory Methods
		public static FolderInfoList _FolderInfoList = null;
		/// <summary>
		/// Return a list of all FolderInfo.
		/// </summary>
		public static FolderInfoList Get()
		{
			try
			{
				if (_FolderInfoList != null)
					return _FolderInfoList;
				FolderInfoList tmp = DataPortal.Fetch<FolderInfoList>();
				FolderInfo.AddList(tmp);
				tmp.AddEvents();
				_FolderInfoList = tmp;
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FolderInfoList.Get", ex);
			}
		}
		public static void Reset()
		{
			_FolderInfoList = null;
		}
		public static FolderInfoList GetChildren(int parentID)
		{
			try
			{
				FolderInfoList tmp = DataPortal.Fetch<FolderInfoList>(new ChildrenCriteria(parentID));
				FolderInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FolderInfoList.GetChildren", ex);
			}
		}
		public static FolderInfoList GetByDBID(int dbid)
		{
			try
			{
				FolderInfoList tmp = DataPortal.Fetch<FolderInfoList>(new DBIDCriteria(dbid));
				FolderInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FolderInfoList.GetByDBID", ex);
			}
		}
		public static FolderInfoList GetByFormatID(int formatID)
		{
			try
			{
				FolderInfoList tmp = DataPortal.Fetch<FolderInfoList>(new FormatIDCriteria(formatID));
				FolderInfo.AddList(tmp);
				tmp.AddEvents();
				return tmp;
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FolderInfoList.GetByFormatID", ex);
			}
		}
		private FolderInfoList()
		{ /* require use of factory methods */ }
		#endregion
		#region Data Access Portal
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private void DataPortal_Fetch()
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfoList.DataPortal_Fetch", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFolders";
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new FolderInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfoList.DataPortal_Fetch", ex);
				throw new DbCslaException("FolderInfoList.DataPortal_Fetch", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ChildrenCriteria
		{
			public ChildrenCriteria(int parentID)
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
		private void DataPortal_Fetch(ChildrenCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfoList.DataPortal_FetchChildren", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFoldersByParentID";
						cm.Parameters.AddWithValue("@ParentID", criteria.ParentID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new FolderInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfoList.DataPortal_FetchChildren", ex);
				throw new DbCslaException("FolderInfoList.DataPortal_FetchChildren", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class DBIDCriteria
		{
			public DBIDCriteria(int dbid)
			{
				_DBID = dbid;
			}
			private int _DBID;
			public int DBID
			{
				get { return _DBID; }
				set { _DBID = value; }
			}
		}
		private void DataPortal_Fetch(DBIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfoList.DataPortal_FetchByDBID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFoldersByDBID";
						cm.Parameters.AddWithValue("@DBID", criteria.DBID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new FolderInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfoList.DataPortal_FetchByDBID", ex);
				throw new DbCslaException("FolderInfoList.DataPortal_FetchByDBID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class FormatIDCriteria
		{
			public FormatIDCriteria(int formatID)
			{
				_FormatID = formatID;
			}
			private int _FormatID;
			public int FormatID
			{
				get { return _FormatID; }
				set { _FormatID = value; }
			}
		}
		private void DataPortal_Fetch(FormatIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderInfoList.DataPortal_FetchByFormatID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFoldersByFormatID";
						cm.Parameters.AddWithValue("@FormatID", criteria.FormatID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							IsReadOnly = false;
							while (dr.Read()) this.Add(new FolderInfo(dr));
							IsReadOnly = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderInfoList.DataPortal_FetchByFormatID", ex);
				throw new DbCslaException("FolderInfoList.DataPortal_FetchByFormatID", ex);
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
				FolderInfoListPropertyDescriptor pd = new FolderInfoListPropertyDescriptor(this, i);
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
	public partial class FolderInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private FolderInfo Item { get { return (FolderInfo)_Item; } }
		public FolderInfoListPropertyDescriptor(FolderInfoList collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class FolderInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FolderInfoList)
			{
				// Return department and department role separated by comma.
				return ((FolderInfoList)value).Items.Count.ToString() + " Folders";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
