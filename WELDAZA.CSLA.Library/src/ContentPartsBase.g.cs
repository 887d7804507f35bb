using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// public commented base class ContentParts (editable root collection).<br />
    /// This is a generated base class of <see cref="ContentParts"/> business object.
    /// </summary>
	[Serializable]
	[TypeConverter(typeof(ContentPartsConverter))]
	public class ContentParts : Csla.BusinessListBase<ContentParts, ContentPart>, ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
    {
		#region ICustomTypeDescriptor impl
		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public String GetComponentName()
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
			return this;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);
			for (int i = 0; i < Items.Count; i++)
			{
				ContentPartsPropertyDescriptor desc =
					new ContentPartsPropertyDescriptor(this, i);
				coll.Add(desc);
			}
			return coll;
		}
		#endregion

        #region Validation Rules
        private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}

        public ContentPart this[int fromType]
        {
            get
            {
                foreach (ContentPart part in this)
                {
                    if (part.FromType == fromType) return part;
                }
                return null;
            }
        }

        public System.Collections.Generic.IList<ContentPart> Items
        {
          get { return base.Items; }
        }

        public ContentPart GetItem(int fromType)
        {
            foreach (ContentPart part in this)
            {
                if (part.FromType == fromType) return part;
            }
            return null;
        }

        public ContentPart Add(int fromType, Item myItem)
        {
            if (!Contains(fromType))
            {
                ContentPart part = ContentPart.New(fromType, myItem);
                base.Add(part);
                return part;
            }
            else
                throw new InvalidOperationException("part already exists");
        }

        public void Remove(int fromType)
        {
            foreach (ContentPart part in this)
            {
                if (part.FromType == fromType)
                {
                    base.Remove(part);
                    break;
                }
            }
        }

        public bool Contains(int fromType)
        {
            foreach (ContentPart part in this)
                if (part.FromType == fromType) return true;
            return false;
        }

        public bool ContainsDeleted(int fromType)
        {
            foreach (ContentPart part in DeletedList)
                if (part.FromType == fromType) return true;
            return false;
        }


        public bool IsDirtyList(List<object> list)
        {
			foreach (ContentPart item in DeletedList)
				if (!item.IsNew)
					return true;

            foreach (ContentPart part in this)
                if (part.IsDirtyList(list))
                    return true;
            return false;
        }

        public override bool IsValid
        {
            get { return IsValidList(new List<object>()); }
        }


        public bool IsValidList(List<object> list)
        {
            foreach (ContentPart part in this)
            {
                if (!part.IsValidList(list))
                {
                    return false;
                }
            }
            return true;
		}


		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules result = null;
					foreach (ContentPart child in this)
						if ((result = child.HasBrokenRules) != null)
							return result;
				return result;
			}
		}

		public Csla.Validation.BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules checkrules = this.HasBrokenRules;
				return checkrules != null ? checkrules.BrokenRules : null;
			}
		}
		#endregion
        #region Domain Methods

        #endregion
        #region Factory Methods
        /// <summary>
        /// Factory method. Creates a new <see cref="ContentParts"/> collection.
        /// </summary>
        /// <returns>A reference to the created <see cref="ContentParts"/> collection.</returns>
		internal static ContentParts New()
		{
			return new ContentParts();
		}

        /// <summary>
        /// Factory method. Loads a <see cref="ContentParts"/> collection, based on given criteria.
        /// </summary>
        /// <param name="dr">SafeDataReader to fetch data from</param>
        /// <returns>A reference to the fetched <see cref="ContentParts"/> collection.</returns>
		internal static ContentParts Get(SafeDataReader dr)
		{
			return new ContentParts(dr);
		}

        /// <summary>
        /// Factory method. Loads a <see cref="ContentParts"/> collection.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="ContentParts"/> collection.</returns>
        public static ContentParts GetByContentID(int contentID)
        {
            try
            {
                return DataPortal.Fetch<ContentParts>(new ContentIDCriteria(contentID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ContentParts.GetByContentID", ex);
            }
        }
        #endregion
        #region Constructor
        ContentParts()
        /* require use of factory method */
        {
            MarkAsChild();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentParts"/> class.
        /// </summary>
        /// <param name="dr">The SafeDataReader to use.</param>
        internal ContentParts(SafeDataReader dr)
        /* require use of factory method */
        {
            MarkAsChild();
            Fetch(dr);
        }
        #endregion
        #region Disposable Pattern
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;

		// implement IDisposable
		private bool _Disposed = false;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private int _CountWhenCreated = ContentParts.IncrementCountCreated;
		public static int CountCreated { get { return _CountCreated; }	}
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~ContentParts()
		{
			_CountFinalized++;
		}

		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
        #endregion // Disposable Pattern

        #region Data Access

        private void Fetch(SafeDataReader dr)
        {
            RaiseListChangedEvents = false;
            // value properties
            while (dr.Read())
                this.Add(ContentPart.Get(dr));
            RaiseListChangedEvents = true;
        }

        [Serializable]
        private class ContentIDCriteria
        {
            private int _ContentID;

            public ContentIDCriteria(int contentID)
            {
                _ContentID = contentID;
            }

            public int ContentID
            {
                get { return _ContentID; }
                set { _ContentID = value; }
            }
        }

        private void DataPortal_Fetch(ContentIDCriteria criteria)
        {
            RaiseListChangedEvents = false;

            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentParts.DataPortal_FetchContentID", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getPartsByContentID";
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            while (dr.Read())
                                this.Add(new ContentPart(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentParts.DataPortal_FetchContentID", ex);
                throw new DbCslaException("ContentParts.DataPortal_Fetch", ex);
            }
            RaiseListChangedEvents = true;
        }

        private static readonly log4net.ILog _MyLog =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Csla Server DataPortal synch

        #region Update
        /// <summary>
        /// Update the <see cref="ContentParts"/> collection.
        /// </summary>
		internal void Update(Content content)
		{
			RaiseListChangedEvents = false;
			try
			{
				foreach (ContentPart item in DeletedList)
					item.DeleteSelf(content);
				DeletedList.Clear();
				foreach (ContentPart item in this)
				{
					if (item.IsNew) item.Insert(content); else item.Update(content);
				}
			}
			finally
			{
				RaiseListChangedEvents = true;
			}
		}
        #endregion
        #endregion
    }
}
