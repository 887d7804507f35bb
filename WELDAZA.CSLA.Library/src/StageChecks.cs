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
	/// StageChecks Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(StageChecksConverter))]
	public partial class StageChecks : BusinessListBase<StageChecks, StageCheck>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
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
		public StageCheck this[Check myCheck]
		{
			get
			{
				foreach (StageCheck stageCheck in this)
					if (stageCheck.CheckID == myCheck.CheckID)
						return stageCheck;
				return null;
			}
		}
		public new System.Collections.Generic.IList<StageCheck> Items
		{
			get { return base.Items; }
		}
		public StageCheck GetItem(Check myCheck)
		{
			foreach (StageCheck stageCheck in this)
				if (stageCheck.CheckID == myCheck.CheckID)
					return stageCheck;
			return null;
		}
		public StageCheck Add(Revision myRevision) // One to Many
		{
			StageCheck stageCheck = StageCheck.New(myRevision);
			this.Add(stageCheck);
			return stageCheck;
		}
		public void Remove(Check myCheck)
		{
			foreach (StageCheck stageCheck in this)
			{
				if (stageCheck.CheckID == myCheck.CheckID)
				{
					Remove(stageCheck);
					break;
				}
			}
		}
		public bool Contains(Check myCheck)
		{
			foreach (StageCheck stageCheck in this)
				if (stageCheck.CheckID == myCheck.CheckID)
					return true;
			return false;
		}
		public bool ContainsDeleted(Check myCheck)
		{
			foreach (StageCheck stageCheck in DeletedList)
				if (stageCheck.CheckID == myCheck.CheckID)
					return true;
			return false;
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty) return true;
			foreach (StageCheck stageCheck in this)
				if (stageCheck.IsDirtyList(list))
					return true;
			return false;
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (StageCheck stageCheck in this)
				if (!stageCheck.IsValidList(list))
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
				foreach (StageCheck stageCheck in this)
					if ((hasBrokenRules = stageCheck.HasBrokenRules) != null) return hasBrokenRules;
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
		internal static StageChecks New()
		{
			return new StageChecks();
		}
		internal static StageChecks Get(SafeDataReader dr)
		{
			return new StageChecks(dr);
		}
		public static StageChecks GetByStageID(int stageID)
		{
			try
			{
				return DataPortal.Fetch<StageChecks>(new StageIDCriteria(stageID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on StageChecks.GetByStageID", ex);
			}
		}
		private StageChecks()
		{
			MarkAsChild();
		}
		internal StageChecks(SafeDataReader dr)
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
		~StageChecks() { ++_CountFinalized; }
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
				this.Add(StageCheck.Get(dr));
			this.RaiseListChangedEvents = true;
		}
		[Serializable()]
		private class StageIDCriteria
		{
			public StageIDCriteria(int stageID)
			{
				_StageID = stageID;
			}
			private int _StageID;
			public int StageID
			{
				get { return _StageID; }
				set { _StageID = value; }
			}
		}
		private void DataPortal_Fetch(StageIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] StageChecks.DataPortal_FetchStageID", GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getChecksByStageID";
						cm.Parameters.AddWithValue("@StageID", criteria.StageID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read()) this.Add(new StageCheck(dr));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("StageChecks.DataPortal_FetchStageID", ex);
				throw new DbCslaException("StageChecks.DataPortal_FetchStageID", ex);
			}
			this.RaiseListChangedEvents = true;
		}
		internal void Update(Stage myStage)
		{
			this.RaiseListChangedEvents = false;
			try
			{
				// update (thus deleting) any deleted child objects
				foreach (StageCheck obj in DeletedList)
					obj.DeleteSelf(myStage);// Deletes related record
				// now clear the deleted objects from the list
				DeletedList.Clear();
				// add/update any current child objects
				foreach (StageCheck obj in this)
				{
					if (obj.IsNew)
						obj.Insert(myStage);
					else
						obj.Update(myStage);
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
				StageChecksPropertyDescriptor pd = new StageChecksPropertyDescriptor(this, i);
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
	public partial class StageChecksPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private StageCheck Item { get { return (StageCheck)_Item; } }
		public StageChecksPropertyDescriptor(StageChecks collection, int index) : base(collection, index) { ; }
	}
	#endregion
	#region Converter
	internal class StageChecksConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is StageChecks)
			{
				// Return department and department role separated by comma.
				return ((StageChecks)value).Items.Count.ToString() + " Checks";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
} // Namespace
