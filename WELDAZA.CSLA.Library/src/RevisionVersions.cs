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
	/// RevisionVersions Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(RevisionVersionsConverter))]
	public partial class RevisionVersions : BusinessListBase<RevisionVersions, RevisionVersion>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public RevisionVersion this[Version myVersion]
		{
			get
			{
				foreach (RevisionVersion revisionVersion in this)
					if (revisionVersion.VersionID == myVersion.VersionID)
						return revisionVersion;
				return null;
			}
		}
		public new System.Collections.Generic.IList<RevisionVersion> Items
		{
			get { return base.Items; }
		}
		public RevisionVersion GetItem(Version myVersion)
		{
			foreach (RevisionVersion revisionVersion in this)
				if (revisionVersion.VersionID == myVersion.VersionID)
					return revisionVersion;
			return null;
		}
		public RevisionVersion Add(Stage myStage) // One to Many
		{
			RevisionVersion revisionVersion = RevisionVersion.New(myStage);
			this.Add(revisionVersion);
			return revisionVersion;
		}
		public void Remove(Version myVersion)
		{
			foreach (RevisionVersion revisionVersion in this)
			{
				if (revisionVersion.VersionID == myVersion.VersionID)
				{
					Remove(revisionVersion);
					break;
				}
			}
		}
		public bool Contains(Version myVersion)
		{
			foreach (RevisionVersion revisionVersion in this)
				if (revisionVersion.VersionID == myVersion.VersionID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Version myVersion)
		{
			foreach (RevisionVersion revisionVersion in DeletedList)
				if (revisionVersion.VersionID == myVersion.VersionID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (RevisionVersion revisionVersion in this)
				if (revisionVersion.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (RevisionVersion revisionVersion in this)
				if (!revisionVersion.IsValidList(list))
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
				foreach (RevisionVersion revisionVersion in this)
					if ((hasBrokenRules = revisionVersion.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static RevisionVersions New()
		{
			return new RevisionVersions();
		}
		internal static RevisionVersions Get(SafeDataReader dr)
		{
			return new RevisionVersions(dr);
		}
		public static RevisionVersions GetByRevisionID(int revisionID)
		{
			try
			{
				return DataPortal.Fetch<RevisionVersions>(new RevisionIDCriteria(revisionID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on RevisionVersions.GetByRevisionID", ex);
			}
		}
		private RevisionVersions()
		{
			MarkAsChild();
		}
		internal RevisionVersions(SafeDataReader dr)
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
		~RevisionVersions() { ++_CountFinalized; }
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
				this.Add(RevisionVersion.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class RevisionIDCriteria
		{
			public RevisionIDCriteria(int revisionID)
			{
				_RevisionID = revisionID;
			}
			private int _RevisionID;
			public int RevisionID
			{
				get { return _RevisionID; }
				set { _RevisionID = value; }
			}
		}
		private void DataPortal_Fetch(RevisionIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] RevisionVersions.DataPortal_FetchRevisionID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getVersionsByRevisionID";
						cm.Parameters.AddWithValue("@RevisionID", criteria.RevisionID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new RevisionVersion(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("RevisionVersions.DataPortal_FetchRevisionID", ex);
				throw new DbCslaException("RevisionVersions.DataPortal_FetchRevisionID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Revision myRevision)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (RevisionVersion obj in DeletedList)
					obj.DeleteSelf(myRevision);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (RevisionVersion obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myRevision);
					else
						obj.Update(myRevision);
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
				RevisionVersionsPropertyDescriptor pd = new RevisionVersionsPropertyDescriptor(this, i);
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
	public partial class RevisionVersionsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private RevisionVersion Item { get { return (RevisionVersion)_Item; } }
		public RevisionVersionsPropertyDescriptor(RevisionVersions collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class RevisionVersionsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionVersions)
			{
				// Return department and department role separated by comma.
				return ((RevisionVersions)value).Items.Count.ToString() + " Versions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
