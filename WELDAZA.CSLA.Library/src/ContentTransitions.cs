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
	/// ContentTransitions Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ContentTransitionsConverter))]
	public partial class ContentTransitions : BusinessListBase<ContentTransitions, ContentTransition>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public ContentTransition this[Transition myTransition]
		{
			get
			{
				foreach (ContentTransition contentTransition in this)
					if (contentTransition.TransitionID == myTransition.TransitionID)
						return contentTransition;
				return null;
			}
		}
		public new System.Collections.Generic.IList<ContentTransition> Items
		{
			get { return base.Items; }
		}
		public ContentTransition GetItem(Transition myTransition)
		{
			foreach (ContentTransition contentTransition in this)
				if (contentTransition.TransitionID == myTransition.TransitionID)
					return contentTransition;
			return null;
		}
		public ContentTransition Add(Item myItemToID, Item myItemRangeID) // One to Many
		{
			ContentTransition contentTransition = ContentTransition.New(myItemToID, myItemRangeID);
			this.Add(contentTransition);
			return contentTransition;
		}
		public void Remove(Transition myTransition)
		{
			foreach (ContentTransition contentTransition in this)
			{
				if (contentTransition.TransitionID == myTransition.TransitionID)
				{
					Remove(contentTransition);
					break;
				}
			}
		}
		public bool Contains(Transition myTransition)
		{
			foreach (ContentTransition contentTransition in this)
				if (contentTransition.TransitionID == myTransition.TransitionID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Transition myTransition)
		{
			foreach (ContentTransition contentTransition in DeletedList)
				if (contentTransition.TransitionID == myTransition.TransitionID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (ContentTransition contentTransition in this)
				if (contentTransition.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (ContentTransition contentTransition in this)
				if (!contentTransition.IsValidList(list))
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
				foreach (ContentTransition contentTransition in this)
					if ((hasBrokenRules = contentTransition.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static ContentTransitions New()
		{
			return new ContentTransitions();
		}
		internal static ContentTransitions Get(SafeDataReader dr)
		{
			return new ContentTransitions(dr);
		}
		public static ContentTransitions GetByContentID(int fromID)
		{
			try
			{
				return DataPortal.Fetch<ContentTransitions>(new ContentIDCriteria(fromID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ContentTransitions.GetByContentID", ex);
			}
		}
		private ContentTransitions()
		{
			MarkAsChild();
		}
		internal ContentTransitions(SafeDataReader dr)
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
		~ContentTransitions() { ++_CountFinalized; }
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
				this.Add(ContentTransition.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class ContentIDCriteria
		{
			public ContentIDCriteria(int fromID)
			{
				_FromID = fromID;
			}
			private int _FromID;
			public int FromID
			{
				get { return _FromID; }
				set { _FromID = value; }
			}
		}
		private void DataPortal_Fetch(ContentIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentTransitions.DataPortal_FetchContentID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getTransitionsByFromID";
						cm.Parameters.AddWithValue("@FromID", criteria.FromID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new ContentTransition(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentTransitions.DataPortal_FetchContentID", ex);
				throw new DbCslaException("ContentTransitions.DataPortal_FetchContentID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Content myContent)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (ContentTransition obj in DeletedList)
					obj.DeleteSelf(myContent);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (ContentTransition obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myContent);
					else
						obj.Update(myContent);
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
				ContentTransitionsPropertyDescriptor pd = new ContentTransitionsPropertyDescriptor(this, i);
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
	public partial class ContentTransitionsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ContentTransition Item { get { return (ContentTransition)_Item; } }
		public ContentTransitionsPropertyDescriptor(ContentTransitions collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class ContentTransitionsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentTransitions)
			{
				// Return department and department role separated by comma.
				return ((ContentTransitions)value).Items.Count.ToString() + " Transitions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
