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
	/// FolderDocVersions Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(FolderDocVersionsConverter))]
	public partial class FolderDocVersions : BusinessListBase<FolderDocVersions, FolderDocVersion>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public FolderDocVersion this[DocVersion myDocVersion]
		{
			get
			{
				foreach (FolderDocVersion folderDocVersion in this)
					if (folderDocVersion.VersionID == myDocVersion.VersionID)
						return folderDocVersion;
				return null;
			}
		}
		public new System.Collections.Generic.IList<FolderDocVersion> Items
		{
			get { return base.Items; }
		}
		public FolderDocVersion GetItem(DocVersion myDocVersion)
		{
			foreach (FolderDocVersion folderDocVersion in this)
				if (folderDocVersion.VersionID == myDocVersion.VersionID)
					return folderDocVersion;
			return null;
		}
		public FolderDocVersion Add(string name) // One to Many
		{
			FolderDocVersion folderDocVersion = FolderDocVersion.New(name);
			this.Add(folderDocVersion);
			return folderDocVersion;
		}
		public void Remove(DocVersion myDocVersion)
		{
			foreach (FolderDocVersion folderDocVersion in this)
			{
				if (folderDocVersion.VersionID == myDocVersion.VersionID)
				{
					Remove(folderDocVersion);
					break;
				}
			}
		}
		public bool Contains(DocVersion myDocVersion)
		{
			foreach (FolderDocVersion folderDocVersion in this)
				if (folderDocVersion.VersionID == myDocVersion.VersionID)
					return true;
			return false;
		}
		public bool ContainsDeleted(DocVersion myDocVersion)
		{
			foreach (FolderDocVersion folderDocVersion in DeletedList)
				if (folderDocVersion.VersionID == myDocVersion.VersionID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (FolderDocVersion folderDocVersion in this)
				if (folderDocVersion.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (FolderDocVersion folderDocVersion in this)
				if (!folderDocVersion.IsValidList(list))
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
				foreach (FolderDocVersion folderDocVersion in this)
					if ((hasBrokenRules = folderDocVersion.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static FolderDocVersions New()
		{
			return new FolderDocVersions();
		}
		internal static FolderDocVersions Get(SafeDataReader dr)
		{
			return new FolderDocVersions(dr);
		}
		public static FolderDocVersions GetByFolderID(int folderID)
		{
			try
			{
				return DataPortal.Fetch<FolderDocVersions>(new FolderIDCriteria(folderID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on FolderDocVersions.GetByFolderID", ex);
			}
		}
		private FolderDocVersions()
		{
			MarkAsChild();
		}
		internal FolderDocVersions(SafeDataReader dr)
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
		~FolderDocVersions() { ++_CountFinalized; }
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
				this.Add(FolderDocVersion.Get(dr));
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
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] FolderDocVersions.DataPortal_FetchFolderID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getDocVersionsByFolderID";
						cm.Parameters.AddWithValue("@FolderID", criteria.FolderID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new FolderDocVersion(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("FolderDocVersions.DataPortal_FetchFolderID", ex);
				throw new DbCslaException("FolderDocVersions.DataPortal_FetchFolderID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Folder myFolder)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (FolderDocVersion obj in DeletedList)
					obj.DeleteSelf(myFolder);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (FolderDocVersion obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myFolder);
					else
						obj.Update(myFolder);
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
				FolderDocVersionsPropertyDescriptor pd = new FolderDocVersionsPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			// return the property descriptor collection
			return pds;
		}
		#endregion
	} // Class
	#region Converter
	internal class FolderDocVersionsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FolderDocVersions)
			{
				// Return department and department role separated by comma.
				return ((FolderDocVersions)value).Items.Count.ToString() + " DocVersions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
