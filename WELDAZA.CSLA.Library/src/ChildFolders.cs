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
	/// ChildFolders Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ChildFoldersConverter))]
	public partial class ChildFolders : BusinessListBase<ChildFolders, Folder>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public Folder this[Folder myFolder]
		{
			get
			{
				foreach (Folder folder in this)
					if (folder.FolderID == myFolder.FolderID)
						return folder;
				return null;
			}
		}
		public new System.Collections.Generic.IList<Folder> Items
		{
			get { return base.Items; }
		}
		public Folder GetItem(Folder myFolder)
		{
			foreach (Folder folder in this)
				if (folder.FolderID == myFolder.FolderID)
					return folder;
			return null;
		}
		public void Remove(Folder myFolder)
		{
			foreach (Folder folder in this)
			{
				if (folder.FolderID == myFolder.FolderID)
				{
					Remove(folder);
					break;
				}
			}
		}
		public bool Contains(Folder myFolder)
		{
			foreach (Folder folder in this)
				if (folder.FolderID == myFolder.FolderID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Folder myFolder)
		{
			foreach (Folder folder in DeletedList)
				if (folder.FolderID == myFolder.FolderID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (Folder folder in this)
				if (folder.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (Folder folder in this)
				if (!folder.IsValidList(list))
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
				foreach (Folder folder in this)
					if ((hasBrokenRules = folder.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static ChildFolders New()
		{
			return new ChildFolders();
		}
		internal static ChildFolders Get(SafeDataReader dr)
		{
			return new ChildFolders(dr);
		}
		public static ChildFolders GetByParentID(int parentID)
		{
			try
			{
				return DataPortal.Fetch<ChildFolders>(new ParentIDCriteria(parentID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ChildFolders.GetByParentID", ex);
			}
		}
		private ChildFolders()
		{
			MarkAsChild();
		}
		internal ChildFolders(SafeDataReader dr)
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
		~ChildFolders() { ++_CountFinalized; }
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
				this.Add(new Folder(dr, 0));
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ChildFolders.DataPortal_FetchParentID", GetHashCode());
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
							while (dr.Read()) this.Add(new Folder(dr, criteria.ParentID));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ChildFolders.DataPortal_FetchParentID", ex);
				throw new DbCslaException("ChildFolders.DataPortal_FetchParentID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Folder myFolder)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (Folder obj in DeletedList)
					obj.DeleteSelf(myFolder);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (Folder obj in this)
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
				ChildFoldersPropertyDescriptor pd = new ChildFoldersPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}
		#endregion
	} // Class
	#region Converter
	internal class ChildFoldersConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ChildFolders)
			{
				// Return department and department role separated by comma.
				return ((ChildFolders)value).Items.Count.ToString() + " Folders";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
