namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// ROData Class
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ROData : obvolorFormatItem
  {
    #region Private Variables

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _AllUnits;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UpRoAftrDash;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UpRoImmAftrDashSpace;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UpcaseAllRoUnits;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapHighRo;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapRoIfLastLower;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapSPIfLastLower;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UpRoIfPrevUpper;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UnderlineRo;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapFirstLetterInHighRO;

    #endregion
    #region Public Properties

    /// <summary>
    /// Initializes a new instance of the ROData class.
    /// </summary>
    /// <param name="xmlNode">The XML Node used to construct this class</param>
    public ROData(XmlNode xmlNode) : base(xmlNode)
    {
    }

    /// <summary>
    /// Gets The value for AllUnits
    /// Lazily loads @AllUnits from xml node ROData
    /// </summary>
    public bool AllUnits
    {
      get
      {
        // Every flag here is read from this ROData node alone, with no inheritance. Each attribute
        // stands on its own, and no flag is derived from another.
        return LazyLoad(ref this._AllUnits, "@AllUnits");
      }
    }

    /// <summary>
    /// Gets The value for UpRoAftrDash
    /// Lazily loads @UpRoAftrDash from xml node ROData
    /// </summary>
    public bool UpRoAftrDash
    {
      get
      {
        return LazyLoad(ref this._UpRoAftrDash, "@UpRoAftrDash");
      }
    }

    /// <summary>
    /// Gets The value for UpRoImmAftrDashSpace
    /// Lazily loads @UpRoImmAftrDashSpace from xml node ROData
    /// </summary>
    public bool UpRoImmAftrDashSpace
    {
      get
      {
        return LazyLoad(ref this._UpRoImmAftrDashSpace, "@UpRoImmAftrDashSpace");
      }
    }

    /// <summary>
    /// Gets The value for UpcaseAllRoUnits
    /// Lazily loads @UpcaseAllRoUnits from xml node ROData
    /// </summary>
    public bool UpcaseAllRoUnits
    {
      get
      {
        return LazyLoad(ref this._UpcaseAllRoUnits, "@UpcaseAllRoUnits");
      }
    }

    /// <summary>
    /// Gets The value for CapHighRo
    /// Lazily loads @CapHighRo from xml node ROData
    /// </summary>
    public bool CapHighRo
    {
      get
      {
        return LazyLoad(ref this._CapHighRo, "@CapHighRo");
      }
    }

    /// <summary>
    /// Gets The value for CapRoIfLastLower
    /// Lazily loads @CapRoIfLastLower from xml node ROData
    /// </summary>
    public bool CapRoIfLastLower
    {
      get
      {
        // CapRoIfLastLower and CapSPIfLastLower are distinct attributes, and each is read only
        // under its own name.
        return LazyLoad(ref this._CapRoIfLastLower, "@CapRoIfLastLower");
      }
    }

    /// <summary>
    /// Gets The value for CapSPIfLastLower
    /// Lazily loads @CapSPIfLastLower from xml node ROData
    /// </summary>
    public bool CapSPIfLastLower
    {
      get
      {
        return LazyLoad(ref this._CapSPIfLastLower, "@CapSPIfLastLower");
      }
    }

    /// <summary>
    /// Gets The value for UpRoIfPrevUpper
    /// Lazily loads @UpRoIfPrevUpper from xml node ROData
    /// </summary>
    public bool UpRoIfPrevUpper
    {
      get
      {
        return LazyLoad(ref this._UpRoIfPrevUpper, "@UpRoIfPrevUpper");
      }
    }

    /// <summary>
    /// Gets The value for UnderlineRo
    /// Lazily loads @UnderlineRo from xml node ROData
    /// </summary>
    public bool UnderlineRo
    {
      get
      {
        return LazyLoad(ref this._UnderlineRo, "@UnderlineRo");
      }
    }

    /// <summary>
    /// Gets The value for CapFirstLetterInHighRO
    /// Lazily loads @CapFirstLetterInHighRO from xml node ROData
    /// </summary>
    public bool CapFirstLetterInHighRO
    {
      get
      {
        return LazyLoad(ref this._CapFirstLetterInHighRO, "@CapFirstLetterInHighRO");
      }
    }
  }
}
#endregion
