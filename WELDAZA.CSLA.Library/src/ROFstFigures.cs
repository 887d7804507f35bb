/*
 * Holds the ROFstFigure children of one ROFst as a CSLA child list. It is filled either through
 * GetByROFstID, which runs the getFiguresByROFstID stored procedure through the data portal, or
 * from a reader supplied by the parent. Lookups by Figure compare FigureID and lookups by ROImage
 * compare ImageID, each by a linear scan. The parent ROFst calls Update, which first deletes
 * removed items and then inserts or updates the rest. The ICustomTypeDescriptor members expose
 * each item as a property so a property grid can show the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using log4net;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	///ROFstFigures Object.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ROFstFiguresConverter))]
	public class ROFstFigures : BusinessListBase<ROFstFigures, ROFstFigure>, ICustomTypeDescriptor, IVEHasBrokenRules,IDisposable
	{
		#region Properties and Methods
		#region vIsDirty
		
	    public string ErrorMessage
		{
			get
			{
				return _ErrorMessage;
			}
		}
	
		/// <summary>
		/// Returns the ROFstFigure object associated with the Figure.
		/// </summary>
		/// <value>FigureID</value>
		public ROFstFigure this[Figure myFigure]
		{
			// This is a linear scan that returns the first item with a matching FigureID, or null.
			// A null myFigure throws NullReferenceException.
			get
			{
				foreach (ROFstFigure rOFstFigure in this)
				{
					if (rOFstFigure.FigureID == myFigure.FigureID)
						return rOFstFigure;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Gets a reference to the underlying list of ROFstFigure objects.
		/// </summary>
		/// <value></value>
		public IList<ROFstFigure> Items
        {
            get
            {
                // This returns the wrapped inner list. Changes made through it skip the
                // collection's add and remove handling, including CSLA's move of removed children
                // into DeletedList.
                return base.Items;
            }
        }
		
		/// <summary>
		/// Same lookup as the indexer, in method form.
		/// </summary>
		public ROFstFigure GetItem(Figure myFigure)
		{
			
			foreach (ROFstFigure rOFstFigure in this)
			{
				if (rOFstFigure.FigureID == myFigure.FigureID)
					return rOFstFigure;
			}
			return null;
		}
		
		public ROFstFigure Add(ROImage myROImage)
		{
			// Uniqueness is by ImageID among live items only; an item in DeletedList with the same
			// image does not block the add. A duplicate throws InvalidOperationException.
			if (!Contains(myROImage))
			{
				ROFstFigure rOFstFigure = ROFstFigure.New(myROImage);
				base.Add(rOFstFigure);
				return rOFstFigure;
			}
			throw new System.InvalidOperationException("figure already exists");
		}
		
		public void Remove(Figure myFigure)
		{
			// Only the first match is removed. The break also matters because changing the list
			// while enumerating it would throw on the next step.
			foreach (ROFstFigure rOFstFigure in this)
			{
				if (rOFstFigure.FigureID == myFigure.FigureID)
				{
					// base.Remove goes through the list's RemoveItem, which in CSLA moves the
					// child to DeletedList for deletion on the next Update.
					base.Remove(rOFstFigure);
					break;
				}
			}
		}
		
		
		public bool Contains(Figure myFigure)
		{
			foreach (ROFstFigure rOFstFigure in this)
				if (rOFstFigure.FigureID == myFigure.FigureID)
					return true;
			return false;
		}
		
		public bool ContainsDeleted(Figure myFigure)
		{
			// This checks removals waiting for deletion, not the live items.
			foreach (ROFstFigure rOFstFigure in DeletedList)
				if (rOFstFigure.FigureID == myFigure.FigureID)
					return true;
			return false;
		}
		
		/// <summary>
		/// A removed item that already exists in the database makes the list dirty even if the item
		/// itself is clean. Live items share the visited list so that cycles stop.
		/// </summary>
		public bool IsDirtyList(List<object> list)
		{
			foreach (ROFstFigure rOFstFigure in DeletedList)
				if (!rOFstFigure.IsNew) return true;

			foreach (ROFstFigure rOFstFigure in this)
				if (rOFstFigure.IsDirtyList(list)) return true;
			return false;
		}
		
		public override bool IsValid
		{
			get
			{
				return IsValidList(list: new System.Collections.Generic.List<object>());
			}
		}
		
		/// <summary>
		/// Stops at the first invalid item, so an empty list is valid. Deleted items are not
		/// checked.
		/// </summary>
		public bool IsValidList(System.Collections.Generic.List<object> list)
		{
			foreach (ROFstFigure rOFstFigure in this)
			{
				if (!rOFstFigure.IsValidList(list))
				{
					return false;
				}
			}
			return true;
		}
		#endregion
		
		public bool Contains(ROImage myROImage)
		{
			// Items are matched by ImageID, the same key Add uses to reject duplicates.
			foreach (ROFstFigure rOFstFigure in this)
				if (rOFstFigure.ImageID == myROImage.ImageID)
					return true;
			return false;
		}
		
		public bool ContainsDeleted(ROImage myROImage)
		{
			foreach (ROFstFigure rOFstFigure in DeletedList)
				if (rOFstFigure.ImageID == myROImage.ImageID)
					return true;
			return false;
		}
		
		#region Infrastructure
		/// <summary>
		/// Returns the first child that reports broken rules, or null when there are none or the
		/// list is empty.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules child = null;
				foreach (ROFstFigure rOFstFigure in this)
					if ((child = rOFstFigure.HasBrokenRules) != null)
						return child;
				return child;
			}
		}

		public Csla.Validation.BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules child = this.HasBrokenRules;
				// When nothing is broken this returns null, not an empty collection.
				return child != null ? child.BrokenRules : null;
			}
		}
		#endregion
		#endregion
		#region Factory Methods
		/// <summary>
        /// Creates a new ROFstFigures object.
		/// </summary>
		/// <returns>A reference to the created <see cref="ROFstFigures"/> object.</returns>
        internal static ROFstFigures New()
		{
			return new ROFstFigures();
		}
		
  		/// <summary>
        /// Gets an existing ROFstFigures object.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		/// <returns>A reference to the fetched <see cref="ROFstFigures"/> object.</returns>
        internal static ROFstFigures Get(SafeDataReader dr)
        {
			return new ROFstFigures(dr);
        }

        #region Criteria
        /// <summary>
        /// Passed to DataPortal.Fetch, which CSLA routes to the DataPortal_Fetch overload whose
        /// parameter type matches this class.
        /// </summary>
        [Serializable]
		private class ROFstIDCriteria
		{
			private int _ROFstID;
			public ROFstIDCriteria(int rOFstID)
			{
				_ROFstID = rOFstID;
			}
			public int ROFstID
			{
				get {return _ROFstID;}
				set { _ROFstID = value;}
			}
		}
        #endregion
		
		
		public static ROFstFigures GetByROFstID(int rOFstID)
		{
			try
			{
				// Any failure, including one raised inside DataPortal_Fetch, is rethrown as
				// DbCslaException with the original as inner exception.
				return DataPortal.Fetch<ROFstFigures>(new ROFstIDCriteria(rOFstID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ROFstFigures.GetByROFstID", ex);
			}
		}
		#endregion
        #region Constructor
		private string _ErrorMessage = string.Empty;
        /// <summary>
        /// MarkAsChild means the list is saved through its parent and not on its own.
        /// </summary>
        private ROFstFigures()
		{
		    // require use of factory methods
		    MarkAsChild();
		}

        /// <summary>
        /// Used by Child Factory Methods to initialize object from a datareader.
        /// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
        internal ROFstFigures(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
        #region Instrumentation
        private static int _CountCreated = 0;
        private static int IncrementCountCreated
        {
            get {
                return ++_CountCreated; }
        }

        /// <summary>
        /// The number of instances of this object that have been created.
        /// </summary>
        public static int CountCreated
        {
            get { return _CountCreated; }
        }

		private bool _Disposed = false;
		private int _CountWhenCreated = IncrementCountCreated;

        private static int _CountDisposed = 0;
        /// <summary>
        /// The number of instances of this object that have been disposed but not finalized.
        /// </summary>
        public static int CountNotDisposed
        {
            get { return CountCreated - _CountDisposed; }
        }

        private static int _CountFinalized = 0;
        /// <summary>
        /// The number of instances of this object that have been finalized.
        /// </summary>
        public static int CountNotFinalized
        {
            get { return CountCreated - _CountFinalized; }
        }

        ~ROFstFigures()
        {
            _CountFinalized++;
        }
		public void Dispose()
		{
			if (_Disposed == true) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#endregion
        #region Data Access
        /// <summary>
		/// Loads all ROFstFigures objects from the given SafeDataReader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
        private void Fetch(SafeDataReader dr)
        {
			// List-changed events are suppressed during the bulk load so bound controls are not
			// notified once per row, then restored.
			this.RaiseListChangedEvents = false;
            while (dr.Read())
                this.Add(ROFstFigure.Get(dr));
			this.RaiseListChangedEvents = true;
        }

		#region DataPortal methods
		
		private void DataPortal_Fetch(ROFstIDCriteria criteria)
		{
			this.RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] ROFstFigures.DataPortal_FetchROFstID", this.GetHashCode());
				try {
				     
				     // Each using block disposes the reader, command and connection in reverse
				     // order, including when an exception is thrown.
				     using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				     {
						using (SqlCommand cm = cn.CreateCommand())
				     	{
				     		cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "getFiguresByROFstID";
					cm.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
					cm.CommandTimeout = Database.DefaultTimeout;
							using (var dr = new SafeDataReader(cm.ExecuteReader()))
							{
								while (dr.Read())
									this.Add(new ROFstFigure(dr));
							}
						}
				     }
					}
					catch (Exception ex)
					{
						if (_MyLog.IsErrorEnabled)
							_MyLog.Error("ROFstFigures.DataPortal_FetchROFstID", ex);
						throw new DbCslaException("ROFstFigures.DataPortal_Fetch", ex);
					}
			this.RaiseListChangedEvents = true;
		}
		
		/// <summary>
		/// Updates in the database all changes made to the ROFstFigure.
		/// </summary>
		internal void Update(ROFst rOFst)
		{
			// Deletions run before inserts and updates. Each child returns early when it is clean,
			// so only changed rows reach the database. The finally block restores list events even
			// if a save throws.
			this.RaiseListChangedEvents = false;
			try
			{
				foreach (ROFstFigure item in DeletedList)
					item.DeleteSelf(rOFst);
				// The deleted items are cleared after deletion so they are not processed again on
				// the next save.
				DeletedList.Clear();
				foreach (ROFstFigure item in this)
				{
					if (item.IsNew)
						item.Insert(rOFst);
					else
						item.Update(rOFst);
				}
			}
			finally
			{
				this.RaiseListChangedEvents = true;
			}
		}
		#endregion

        #endregion

        #region ICustomTypeDescriptor impl

        /// <summary>
        /// These ICustomTypeDescriptor members delegate to TypeDescriptor with noCustomTypeDesc set
        /// to true, which stops the call from coming back into this implementation.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Each item descriptor reads from this list, so the list itself owns every exposed
            // property.
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the full per-item set is returned.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
			// This builds one descriptor per index, so a list of 3 items shows 3 properties and an
			// empty list shows none.
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < (this as IList).Count; i++)
            {
                ROFstFiguresPropertyDescriptor pd = new ROFstFiguresPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
			return pdc;
        }

        #endregion

        #region Log4NET Logging
        private static readonly ILog _MyLog = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
	}
	
	public class ROFstFiguresPropertyDescriptor : obvolorListPropertyDescriptor
	{
        private ROFstFigure Item
        {
            // This casts the base class's stored item to ROFstFigure for typed access.
            get { return (ROFstFigure)_Item; }
        }
	
		public ROFstFiguresPropertyDescriptor(ROFstFigures collection, int index) : base(collection, index)
		{
		}
	}

	#region ROFstFiguresConverter
	internal class ROFstFiguresConverter : System.ComponentModel.ExpandableObjectConverter 
	{ 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is ROFstFigures) 
			{ 
				ROFstFigures ro = (ROFstFigures)value;
				// For example, a list holding 3 items displays as "3 Figures".
				return ro.Items.Count.ToString() + " Figures"; 
			} 
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
