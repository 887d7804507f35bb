/*
 * Provides List-based collections of format items that are built from XML node lists and shown in
 * property grids as one expandable property per item. obvolorFormatList creates an item with new
 * T() for each node, assigns the node, and adds the items in node order. Its MyFormat comes from
 * the first node's owner document unless it is set directly. obvolorIndexedFormatList adds an
 * indexer that matches items by their Index value rather than their position, falling back to
 * InheritedList, and a MaxIndex for sizing. DocStyleList is the concrete list for DocStyle items.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    public class obvolorFormatList<T> : List<T>, System.ComponentModel.ICustomTypeDescriptor
        where T : obvolorFormatItem, new()
    {
        internal XmlNodeList XmlNodeList 
        { 
            get
            {
                return _XmlNodeList;
            }
            // Items are appended to whatever the list already holds, so setting the node list a
            // second time adds a second set of items.
            set
            {
                _XmlNodeList = value;
                foreach (XmlNode xn in _XmlNodeList)
                {
                    T t = new T();
                    t.XmlNode = xn;
                    Add(t);
                    }
            }
        }
        private XmlNodeList _XmlNodeList= null;

        public obvolorFormatList(XmlNodeList xmlNodeList)
        {
            // A null list leaves the collection empty and the node list unset, which is how
            // DocStyles makes an empty list to fill by hand.
            if (xmlNodeList == null) return;
            XmlNodeList = xmlNodeList;
        }
        public obvolorFormatList()
		{
        }

        private IFormatOrFormatInfo _MyFormat = null;
        public IFormatOrFormatInfo MyFormat
        {
            get 
            {
                if (_MyFormat == null)
                {
                    // An empty XmlNodeList returns null for index 0, so an empty list behaves like
                    // a null one. A null result is not cached, so the lookup is tried again on
                    // every read.
                    XmlNode xn = _XmlNodeList == null ? null : _XmlNodeList[0];
                    obvolorFormatDocument doc = null;
                    if (xn != null)
                        doc = xn.OwnerDocument as obvolorFormatDocument;
                    if (doc != null)
                        _MyFormat = doc.MyFormat;
                }
                return _MyFormat;
 
            }
            set
            {
                // Overrides the value derived from the nodes. Setting null lets the getter fall
                // back to the first node's document again.
                _MyFormat = value;
            }
        }



        #region ICustomTypeDescriptor interface
        /// <summary>
        /// This code exposes the properties of all contained objects
        /// </summary>
        /// 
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
            // Descriptors are created against this list, so the list itself is reported as their
            // owner.
            return this;
        }

        
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
    	/// <summary>
    	/// Each item becomes one property descriptor addressed by its position i, which lets a
    	/// property grid expand the list into its items. The attribute filter overload ignores its
    	/// filter and comes here.
    	/// </summary>
    	public virtual PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Count; i++)
            {
                pdc.Add(new obvolorPropertyDescriptor<obvolorFormatList<T>, T>(this, i));
            }
            return pdc;
        }
        #endregion

    }

    public class obvolorIndexedFormatList<T> : obvolorFormatList<T>, System.ComponentModel.ICustomTypeDescriptor
        where T : obvolorFormatItem, IObvolorIndexedFormatItem, new()
    {
        public obvolorIndexedFormatList(XmlNodeList xmlNodeList,IFormatOrFormatInfo myFormat)
            : base(xmlNodeList)
        {
            MyFormat = myFormat;
        }
        public obvolorIndexedFormatList()
            : base()
        {

        }

        /// <summary>
        /// The base returns null, so lookups stop at this list; a subclass can override it to chain
        /// to another list that supplies missing indexes.
        /// </summary>
        public virtual obvolorIndexedFormatList<T> InheritedList
        {
            get { return null; }
        }
        public T this[int index]
        {
            get
            {
                // A linear search by Index value, not by position: with items indexed 0, 2 and 5,
                // this[2] returns the second item, and this[1] returns null unless InheritedList
                // has it. The first match wins if two items share an Index. This indexer hides the
                // positional one of List<T>, which code holding the list as List<T> still gets.
                foreach (T t in this)
                    if (t.Index == index)
                        return t;
                obvolorIndexedFormatList<T> Inherit = InheritedList;
                if (Inherit != null)
                    return Inherit[index];
                return default(T);
            }
        }
        public int MaxIndex
        {
            get
            {
                // The result starts at Count and rises to one past the largest Index. Items
                // indexed 0, 2 and 7 give 8, while 0, 1 and 2 stay at 3. A null Index is skipped
                // because the lifted comparison is false. The inherited list's MaxIndex is used
                // only when it is larger.
                int rslt = Count;
                foreach (T t in this)
                    if (t.Index >= rslt)
                        rslt = t.Index.Value + 1;
                obvolorIndexedFormatList<T> Inherit = InheritedList;
                if (Inherit != null)
                {
                    int other = Inherit.MaxIndex;
                    if (other > rslt)
                        return other;
                }
                return rslt;
            }
        }

        #region ICustomTypeDescriptor interface
        /// <summary>
        /// This code exposes the properties of all contained objects
        /// </summary>
        /// 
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
            return this;
        }


        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
        /// <summary>
        /// Matches the base list's GetProperties. It is declared again because this class
        /// re-implements ICustomTypeDescriptor.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Count; i++)
            {
                pdc.Add(new obvolorPropertyDescriptor<obvolorFormatList<T>, T>(this, i));
            }
            return pdc;
        }
        #endregion

    }


	/// <summary>
	/// The list converter lets a property grid show a DocStyleList. A null format is passed, so
	/// MyFormat is taken from the first node's owner document when read.
	/// </summary>
	[TypeConverter(typeof(obvolorListConverter<DocStyleList, DocStyle>))]
	public class DocStyleList : obvolorIndexedFormatList<DocStyle>
    {
		public DocStyleList(System.Xml.XmlNodeList xmlNodeList)
            : base(xmlNodeList, null)
		{}

	}

}
