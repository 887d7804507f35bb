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
	/// RolePermissions Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RolePermissionsConverter))]
	public partial class RolePermissions : BusinessListBase<RolePermissions, RolePermission>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public RolePermission this[Permission myPermission]
		{
			get
			{
				foreach (RolePermission rolePermission in this)
					if (rolePermission.PID == myPermission.PID)
						return rolePermission;
				return null;
			}
		}
		public new System.Collections.Generic.IList<RolePermission> Items
		{
			get { return base.Items; }
		}
		public RolePermission GetItem(Permission myPermission)
		{
			foreach (RolePermission rolePermission in this)
				if (rolePermission.PID == myPermission.PID)
					return rolePermission;
			return null;
		}
		public RolePermission Add(int permLevel, int versionType, int permValue) // One to Many
		{
			RolePermission rolePermission = RolePermission.New(permLevel, versionType, permValue);
			this.Add(rolePermission);
			return rolePermission;
		}
		public void Remove(Permission myPermission)
		{
			foreach (RolePermission rolePermission in this)
			{
				if (rolePermission.PID == myPermission.PID)
				{
					Remove(rolePermission);
					break;
				}
			}
		}
		public bool Contains(Permission myPermission)
		{
			foreach (RolePermission rolePermission in this)
				if (rolePermission.PID == myPermission.PID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Permission myPermission)
		{
			foreach (RolePermission rolePermission in DeletedList)
				if (rolePermission.PID == myPermission.PID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (RolePermission rolePermission in this)
				if (rolePermission.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (RolePermission rolePermission in this)
				if (!rolePermission.IsValidList(list))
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
				foreach (RolePermission rolePermission in this)
					if ((hasBrokenRules = rolePermission.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static RolePermissions New()
		{
			return new RolePermissions();
		}
		internal static RolePermissions Get(SafeDataReader dr)
		{
			return new RolePermissions(dr);
		}
		public static RolePermissions GetByRID(int rid)
		{
			try
			{
				return DataPortal.Fetch<RolePermissions>(new RIDCriteria(rid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RolePermissions.GetByRID", ex);
			}
		}
		private RolePermissions()
		{
			MarkAsChild();
		}
		internal RolePermissions(SafeDataReader dr)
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
		~RolePermissions() { ++_CountFinalized; }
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
				this.Add(RolePermission.Get(dr));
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RolePermissions.DataPortal_FetchRID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getPermissionsByRID";
						cm.Parameters.AddWithValue("@RID", criteria.RID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new RolePermission(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RolePermissions.DataPortal_FetchRID", ex);
				throw new DbCslaException("RolePermissions.DataPortal_FetchRID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Role myRole)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (RolePermission obj in DeletedList)
					obj.DeleteSelf(myRole);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (RolePermission obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myRole);
					else
						obj.Update(myRole);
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
				RolePermissionsPropertyDescriptor pd = new RolePermissionsPropertyDescriptor(this, i);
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
	public partial class RolePermissionsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private RolePermission Item { get { return (RolePermission)_Item; } }
		public RolePermissionsPropertyDescriptor(RolePermissions collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class RolePermissionsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RolePermissions)
			{
				// Return department and department role separated by comma.
				return ((RolePermissions)value).Items.Count.ToString() + " Permissions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
