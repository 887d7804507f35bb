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
	/// GroupAssignments Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(GroupAssignmentsConverter))]
	public partial class GroupAssignments : BusinessListBase<GroupAssignments, GroupAssignment>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public GroupAssignment this[Assignment myAssignment]
		{
			get
			{
				foreach (GroupAssignment groupAssignment in this)
					if (groupAssignment.AID == myAssignment.AID)
						return groupAssignment;
				return null;
			}
		}
		public new System.Collections.Generic.IList<GroupAssignment> Items
		{
			get { return base.Items; }
		}
		public GroupAssignment GetItem(Assignment myAssignment)
		{
			foreach (GroupAssignment groupAssignment in this)
				if (groupAssignment.AID == myAssignment.AID)
					return groupAssignment;
			return null;
		}
		public GroupAssignment Add(Role myRole, Folder myFolder) // One to Many
		{
			GroupAssignment groupAssignment = GroupAssignment.New(myRole, myFolder);
			this.Add(groupAssignment);
			return groupAssignment;
		}
		public void Remove(Assignment myAssignment)
		{
			foreach (GroupAssignment groupAssignment in this)
			{
				if (groupAssignment.AID == myAssignment.AID)
				{
					Remove(groupAssignment);
					break;
				}
			}
		}
		public bool Contains(Assignment myAssignment)
		{
			foreach (GroupAssignment groupAssignment in this)
				if (groupAssignment.AID == myAssignment.AID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Assignment myAssignment)
		{
			foreach (GroupAssignment groupAssignment in DeletedList)
				if (groupAssignment.AID == myAssignment.AID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (GroupAssignment groupAssignment in this)
				if (groupAssignment.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (GroupAssignment groupAssignment in this)
				if (!groupAssignment.IsValidList(list))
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
				foreach (GroupAssignment groupAssignment in this)
					if ((hasBrokenRules = groupAssignment.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static GroupAssignments New()
		{
			return new GroupAssignments();
		}
		internal static GroupAssignments Get(SafeDataReader dr)
		{
			return new GroupAssignments(dr);
		}
		public static GroupAssignments GetByGID(int gid)
		{
			try
			{
				return DataPortal.Fetch<GroupAssignments>(new GIDCriteria(gid));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on GroupAssignments.GetByGID", ex);
			}
		}
		private GroupAssignments()
		{
			MarkAsChild();
		}
		internal GroupAssignments(SafeDataReader dr)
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
		~GroupAssignments() { ++_CountFinalized; }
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
				this.Add(GroupAssignment.Get(dr));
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] GroupAssignments.DataPortal_FetchGID", GetHashCode());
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
							while (dr.Read()) this.Add(new GroupAssignment(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("GroupAssignments.DataPortal_FetchGID", ex);
				throw new DbCslaException("GroupAssignments.DataPortal_FetchGID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Group myGroup)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (GroupAssignment obj in DeletedList)
					obj.DeleteSelf(myGroup);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (GroupAssignment obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myGroup);
					else
						obj.Update(myGroup);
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
				GroupAssignmentsPropertyDescriptor pd = new GroupAssignmentsPropertyDescriptor(this, i);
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
	public partial class GroupAssignmentsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private GroupAssignment Item { get { return (GroupAssignment)_Item; } }
		public GroupAssignmentsPropertyDescriptor(GroupAssignments collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class GroupAssignmentsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is GroupAssignments)
			{
				// Return department and department role separated by comma.
				return ((GroupAssignments)value).Items.Count.ToString() + " Assignments";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
