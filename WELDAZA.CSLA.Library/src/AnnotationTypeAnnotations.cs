/*
 * Keeps the annotations that belong to one annotation type. It is loaded either from a reader
 * already positioned on its rows or by the data portal through the getAnnotationsByTypeID stored
 * procedure. Lookups, Remove and Contains match children by AnnotationID with a linear scan.
 * Validity and broken-rule checks delegate to each child, and validity passes a shared visited
 * list. On save the parent calls Update, which deletes removed children first and then inserts or
 * updates the rest. The list also describes itself as one property per child, so a property grid
 * can show each annotation.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using Jaldalin.Base.Library;
namespace WELDAZA.CSLA.Library
{
	[Serializable()]
	[TypeConverter(typeof(AnnotationTypeAnnotationsConverter))]
	public class AnnotationTypeAnnotations : BusinessListBase<AnnotationTypeAnnotations, AnnotationTypeAnnotation>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
	{
		#region	Errors
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		#endregion
		#region	Parent Links
		/// <summary>
		/// Returns the first child whose AnnotationID matches, or null if none does; a null
		/// argument throws when its AnnotationID is read.
		/// </summary>
		public AnnotationTypeAnnotation this[Annotation myAnnotation]
		{
			get
			{
				foreach (AnnotationTypeAnnotation children in this)
					if (children.AnnotationID == myAnnotation.AnnotationID) return children;
				return null;
			}
		}
		#endregion
		#region	Parent Factory Methods
		/// <summary>
		/// Exposes the base list of children, whose Count is used by GetProperties and by the
		/// list's converter.
		/// </summary>
		public IList<AnnotationTypeAnnotation> Items
		{

			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return base.Items;
			}
		}
		public AnnotationTypeAnnotation GetItem(Annotation myAnnotation)
		{
			foreach (AnnotationTypeAnnotation children in this)
				if (children.AnnotationID == myAnnotation.AnnotationID) return children;
			return null;
		}
		public AnnotationTypeAnnotation Add(Item myItem)
		{
			// The factory links the item and takes an ID from NextAnnotationID before the child is
			// added to the list.
			AnnotationTypeAnnotation children = AnnotationTypeAnnotation.New(myItem);
			Add(children);
			return children;
		}
		public void Remove(Annotation myAnnotation)
		{
			foreach (AnnotationTypeAnnotation children in this)
				if (children.AnnotationID == myAnnotation.AnnotationID) { Remove(children); break; }
		}
		public bool Contains(Annotation myAnnotation)
		{
			foreach (AnnotationTypeAnnotation children in this)
				if (children.AnnotationID == myAnnotation.AnnotationID) return true;
			return false;
		}
		/// <summary>
		/// Searches only the children that were removed and are waiting for deletion.
		/// </summary>
		public bool ContainsDeleted(Annotation myAnnotation)
		{
			foreach (AnnotationTypeAnnotation children in DeletedList)
				if (children.AnnotationID == myAnnotation.AnnotationID) return true;
			return false;
		}
		#endregion
		#region	Dirty/Valid
		public bool IsDirtyList(List<object> list)
		{
			// A removed child that was never saved leaves nothing to delete, so only non-new
			// entries in DeletedList make the list dirty.
			foreach (AnnotationTypeAnnotation children in this.DeletedList)
				if (!children.IsNew) return true;
			foreach (AnnotationTypeAnnotation children in this)
				if (children.IsDirtyList(list)) return true;
			return false;
		}
		public override bool IsValid
		{
			// Each top-level check starts a fresh visited list.
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			foreach (AnnotationTypeAnnotation children in this)
			{
				// Returns false at the first invalid child.
				if (!children.IsValidList(list))
				{
					return false;
				}
			}
			return true;
		}
		#endregion
		#region	HasBrokenRules
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules hbr = null;
				foreach (AnnotationTypeAnnotation children in this)
					if (null != (hbr = children.HasBrokenRules)) return hbr;
				return hbr;
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hbr = HasBrokenRules;
				// Null when no child has broken rules.
				return null != hbr ? hbr.BrokenRules : null;
			}
		}

		#endregion
		#region	Factory Methods

		/// <summary>
		/// Factory Method
		/// </summary>
		internal static AnnotationTypeAnnotations New()
		{
			return new AnnotationTypeAnnotations();
		}

		/// <summary>
		/// Factory Method
		/// </summary>
		internal static AnnotationTypeAnnotations Get(SafeDataReader dr)
		{
			return new AnnotationTypeAnnotations(dr);
		}

		#endregion
		#region	Complex Factory Methods

		/// <summary>
		/// Factory Method
		/// </summary>
		public static AnnotationTypeAnnotations GetByTypeID(int typeID)
		{
			try
			{
				// The data portal creates the list and calls the DataPortal_Fetch overload whose
				// parameter type matches TypeIDCriteria; any failure is wrapped in a
				// DbCslaException.
				return DataPortal.Fetch<AnnotationTypeAnnotations>(new TypeIDCriteria(typeID));
			}
			catch(System.Exception e)
			{
				throw new DbCslaException("Error on AnnotationTypeAnnotations.GetByTypeID", e);
			}
		}

		#endregion
		#region	Constructor(s)
		private AnnotationTypeAnnotations()
		{
			/* low level constructor, prevents direct creation */
			/* suggested alternatives: dynamically called factory method or ApplyEdit child object solution */
			MarkAsChild();
		}
		internal AnnotationTypeAnnotations(SafeDataReader dr)
		{
			/* low level constructor, prevents direct creation */
			/* suggested alternatives: dynamically called factory method or ApplyEdit child object solution */
			MarkAsChild();
			// Each remaining row of the reader becomes one child.
			Fetch(dr);
		}
		#endregion
		#region	Counters
		/// <summary>
		/// Counts instances in the same way as the child class: the field initializer increments
		/// the count at construction, Dispose and the finalizer add to their own counts, and the
		/// public values are differences.
		/// </summary>
		private static int _CountCreated = 0;
		private static int IncrementCountCreated
		{
			get { return _CountCreated = _CountCreated + 1; }
		}
		/* Count of CountCreated objects */
		public static int CountCreated
		{
			get { return _CountCreated; }
		}
		private static int _CountDisposed = 0;
		public static int CountNotDisposed
		{
			get { return _CountCreated - _CountDisposed; }
		}
		/* Count of CountNotDisposed objects */
		private static int _CountFinalized = 0;
		public static int CountNotFinalized
		{
			get { return _CountCreated - _CountFinalized; }
		}
		/* Count of CountNotFinalized objects */
		private int _CountWhenCreated = IncrementCountCreated; /* AutoIncrement on CountCreated, Report on CountWhenCreated */
		#endregion
		#region	Destructor
		~AnnotationTypeAnnotations()
		{
			_CountFinalized++;
		}
		#endregion
		#region	IDisposable
		private bool _Disposed = false;
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#endregion
		#region	Override Common Methods
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private void Fetch(SafeDataReader dr)
		{
			// List-changed events are switched off during the bulk add, so listeners are not
			// notified once for each row.
			RaiseListChangedEvents = false;
			while (dr.Read())
				Add(AnnotationTypeAnnotation.Get(dr));
			RaiseListChangedEvents = true;
		}
		/// <summary>
		/// Carries the type ID to the data portal and is Serializable, so it can be sent with the
		/// fetch request.
		/// </summary>
		[Serializable()]
		private class TypeIDCriteria
		{
			private int _TypeID;
			public TypeIDCriteria(int typeID)
			{
				_TypeID = typeID;
			}
			public int TypeID
			{
				get { return _TypeID; }
				set { _TypeID = value; }
			}
		}
		private void DataPortal_Fetch(TypeIDCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationTypeAnnotations.DataPortal_FetchTypeID", GetHashCode());
			RaiseListChangedEvents = false;
			try
			{
				// The connection comes from Database.WELDAZA_SqlConnection, and the using blocks
				// close the connection and the reader.
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getAnnotationsByTypeID";
						cm.Parameters.AddWithValue("@TypeID", criteria.TypeID);
						cm.CommandTimeout = Database.DefaultTimeout;
						using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
						{
							// Each row becomes a child through the internal constructor, which
							// marks it as already stored.
							while (dr.Read())
								Add(new AnnotationTypeAnnotation(dr));
						}
					}
				}
			}
			catch(System.Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationTypeAnnotations.DataPortal_FetchTypeID",e);
				throw new DbCslaException("AnnotationTypeAnnotations.DataPortal_Fetch", e);
			}
			RaiseListChangedEvents = true;
		}
		internal void Update(AnnotationType annotationType)
		{
			RaiseListChangedEvents = false;
			try
			{
				// Deletions run first; each DeleteSelf returns early for children that are new or
				// clean.
				foreach (AnnotationTypeAnnotation deletedAnnotation in DeletedList)
					deletedAnnotation.DeleteSelf(annotationType);
				// Clearing the list keeps the next save from trying to delete the same rows again.
				DeletedList.Clear();
				foreach (AnnotationTypeAnnotation annotation in this)
				{
					// New children are inserted and existing ones updated; clean children return
					// early inside Insert and Update.
					if (annotation.IsNew)
						annotation.Insert(annotationType);
					else
						annotation.Update(annotationType);
				}
			}
			finally
			{
				// The finally block restores list-changed events even when a child's save throws.
				RaiseListChangedEvents = true;
			}
		}
		#endregion
		#region	ICustomTypeDescriptor impl

		public string GetClassName()
		{ return TypeDescriptor.GetClassName(this, true); }

		public AttributeCollection GetAttributes()
		{ return TypeDescriptor.GetAttributes(this, true); }

		public string GetComponentName()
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

		/// <summary>
		/// The list itself is the owner of every per-child descriptor.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{ return this; }

		/// <summary>
		/// The attribute filter is ignored, and every child is returned.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ return GetProperties(); }

		public PropertyDescriptorCollection GetProperties()
		{
			// Creates one descriptor for each child index; for example, three children produce
			// three properties.
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
			for (int i = 0; i < Items.Count; i++)
			{
				AnnotationTypeAnnotationsPropertyDescriptor pd = new AnnotationTypeAnnotationsPropertyDescriptor(this, i);
				pdc.Add(pd);
			}
			return pdc;
		}

		#endregion
	}
}
