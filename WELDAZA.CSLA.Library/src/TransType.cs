namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// Transtype Class
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class TransType : obvolorFormatItem, IObvolorIndexedFormatItem
  {
    #region Private Variables

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<int?> _Index;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<int?> _Type;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _TransFormat;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<E_TransUI?> _TransUI;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _TransMenu;

    #endregion
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the TransType class.
    /// </summary>
    /// <param name="xmlNode">The XML Node</param>
    public TransType(XmlNode xmlNode) : base(xmlNode)
    {
    }
    
    /// <summary>
    /// Initializes a new instance of the TransType class.
    /// </summary>
    public TransType()
    {
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets The value for Index
    /// Lazily loads @Index from xml node TransType
    /// </summary>
    public int? Index
    {
      get
      {
        // Identifies this entry within TransTypeList. Lookups by index may fall through to the
        // parent format's list.
        return LazyLoad(ref this._Index, "@Index");
      }
    }

    /// <summary>
    /// Gets The value for Type
    /// Lazily loads @TransType from xml node TransType
    /// </summary>
    public int? Type
    {
      get
      {
        // Reads the TransType attribute, not one named Type.
        return LazyLoad(ref this._Type, "@TransType");
      }
    }

    /// <summary>
    /// Gets The value for TransFormat
    /// Lazily loads @TransFormat from xml node TransType
    /// </summary>
    public string TransFormat
    {
      get
      {
        return LazyLoad(ref this._TransFormat, "@TransFormat");
      }
    }

    /// <summary>
    /// Gets The value for TransUI
    /// Lazily loads @TransUI from xml node TransType
    /// </summary>
    public E_TransUI? TransUI
    {
      get
      {
        // The generic LazyLoad call converts the attribute into E_TransUI. The result is nullable.
        return LazyLoad<E_TransUI>(ref this._TransUI, "@TransUI");
      }
    }

    /// <summary>
    /// Gets The value for TransMenu
    /// Lazily loads @TransMenu from xml node TransType
    /// </summary>
    public string TransMenu
    {
      get
      {
        return LazyLoad(ref this._TransMenu, "@TransMenu");
      }
    }

    /// <summary>
    /// GetPDDisplayName
    /// </summary>
    /// <returns>String to describe Attribute</returns>
    public override string GetPDDisplayName()
    {
      // Index 2 with Type 5 is shown as "[2] - Type 5". Null values format as empty.
      return string.Format("[{0}] - Type {1}", Index, Type);
    }

    /// <summary>
    /// Get the Property Description Category
    /// </summary>
    /// <returns>String for category</returns>
    public override string GetPDCategory()
    {
      return "Transition Type Data";
    }

    /// <summary>
    /// ToString method used by property grid
    /// </summary>
    /// <returns>String used to display in property grid</returns>
    public override string ToString()
    {
      // Null parts format as empty, so an entry with neither attribute is shown as " - ".
      return string.Format("{0} - {1}", TransFormat, TransMenu);
    }
    #endregion
  }
}
