namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// obvolor Named Format List
  /// </summary>
  /// <typeparam name="T">Database Object</typeparam>
  public class obvolorNamedFormatList<T> : obvolorFormatList<T>, ICustomTypeDescriptor
    where T : obvolorFormatItem, IObvolorNamedFormatItem, new()
  {
    #region constructor

    /// <summary>
    /// Initializes a new instance of the obvolorNamedFormatList class.
    /// </summary>
    /// <param name="xmlNodeList">List of xml nodes</param>
    /// <param name="myFormat">Parent format</param>
    public obvolorNamedFormatList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat) : base(xmlNodeList)
    {
      // Kept so that subclasses can reach the parent format in InheritedList. It may be null, as
      // MacroList passes null, so overrides that use it must allow for that or not use it.
      MyFormat = myFormat;
    }

    /// <summary>
    /// Initializes a new instance of the obvolorNamedFormatList class.
    /// </summary>
    public obvolorNamedFormatList()
    {
    }

    #endregion
    #region public properties

    /// <summary>
    /// Retrieve the Inherited List Property
    /// </summary>
    public virtual obvolorNamedFormatList<T> InheritedList
    {
      get
      {
        // Returning null ends every name or index lookup at this list. Subclasses override this to
        // chain to the same list in a parent format.
        return null;
      }
    }
    #endregion
    /// <summary>
    /// Indexer that uses the name of the item to retrieve
    /// </summary>
    /// <param name="name">Which item requested</param>
    /// <returns>Item</returns>
    public T this[string name]
    {
      get
      {
        foreach (T t in this)
        {
          // Names are compared with ==, which is ordinal and case-sensitive. The first match wins,
          // so an earlier duplicate hides a later one, and a local item hides a parent item with
          // the same name.
          if (t.Name == name)
            return t;
        }

        // If we didn't find this one here and we have a parent check there too
        obvolorNamedFormatList<T> parent = InheritedList;
        // Climbs the parent chain recursively and returns null only when no list in the chain has
        // the name.
        if (parent != null)
          return parent[name];
        else
          return null;
      }
    }

    /// <summary>
    /// Indexer that uses the index of the item to retrieve
    /// </summary>
    /// <param name="index">Which item requested</param>
    /// <returns>Item</returns>
    public T this[int index]
    {
      // An index past the local items is passed unchanged to the parent, not reduced by the local
      // count. With 3 local items, index 5 returns the parent's item 5, not its item 2.
      get
      {
        // Check if we have it
        if (base.Count > index)
          return base[index];

        // If not check the parent
        obvolorNamedFormatList<T> parent = InheritedList;
        if (parent != null)
          return parent[index];

        // We couldn't find it return null
        return null;
      }
    }

    /// <summary>
    /// Count - just returns the number of elements in list
    /// </summary>
    public new int Count
    {
      get
      {
        // Counts local items only. Items reachable through the inherited list are not counted, so
        // a loop up to Count never reaches them.
        return (base.Count);
      }
    }

    #region ICustomTypeDescriptor Members

    /// <summary>
    /// Get the class name
    /// </summary>
    /// <returns>class name</returns>
    public string GetClassName()
    {
      // Passing true bypasses this custom descriptor. Without it the TypeDescriptor call would
      // come back into this class and recurse.
      return TypeDescriptor.GetClassName(this, true);
    }

    /// <summary>
    /// Get the attributes
    /// </summary>
    /// <returns>attributes</returns>
    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    /// <summary>
    /// Get the component name
    /// </summary>
    /// <returns>Component name</returns>
    public string GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    /// <summary>
    /// Get the type converter
    /// </summary>
    /// <returns>TypeConverter</returns>
    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    /// <summary>
    /// Get the default event
    /// </summary>
    /// <returns>EventDescriptor</returns>
    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    /// <summary>
    /// Get the properties
    /// </summary>
    /// <returns>Property Descriptor</returns>
    public PropertyDescriptor GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty(this, true);
    }

    /// <summary>
    /// Get the editor
    /// </summary>
    /// <param name="editorBaseType">Editor Base type</param>
    /// <returns>Object for editing</returns>
    public object GetEditor(System.Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    /// <summary>
    /// Get the events
    /// </summary>
    /// <param name="attributes">Attributes</param>
    /// <returns>EventDescriptorCollection</returns>
    public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    /// <summary>
    /// Get the events
    /// </summary>
    /// <returns>EventDescriptorCollection</returns>
    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    /// <summary>
    /// Get the properties
    /// </summary>
    /// <param name="pd">Property descriptor</param>
    /// <returns>Property owner</returns>
    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }
    
    /// <summary>
    /// Get the properties
    /// </summary>
    /// <param name="attributes">Attributes</param>
    /// <returns>Property descriptor collection</returns>
    public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
    {
      // The attribute filter is ignored, so the property grid always gets the full per-item list.
      return GetProperties();
    }
    
    /// <summary>
    /// Get the properties
    /// </summary>
    /// <returns>Property descriptor collection</returns>
    public virtual PropertyDescriptorCollection GetProperties()
    {
      // One descriptor per local item, by position. Inherited items do not appear in the grid.
      PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
      for (int i = 0; i < this.Count; i++)
      {
        pdc.Add(new obvolorPropertyDescriptor<obvolorFormatList<T>, T>(this, i));
      }

      return pdc;
    }

    #endregion
  }
}
