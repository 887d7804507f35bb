namespace WELDAZA.CSLA.Library
{
  using System;
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// Box Class
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Box : obvolorFormatItem, IObvolorIndexedFormatItem
  {
    #region Private Variables

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<int?> _Index;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _Start;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _End;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _TxtStart;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _TxtWidth;
    
    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _Height;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _TabPos;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<int?> _TxtRowAdj;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXURC;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXHorz; 
    
    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXULC;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXVert;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXMLS;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXMRS;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXLRC;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXLLC;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXMID;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXLHorz;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXUMID;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _BXLMID;

    /// <summary>
    /// Hold Font Child
    /// </summary>
    private VE_Font _Font;

    #endregion
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the Box class.
    /// </summary>
    /// <param name="xmlNode">The XML node.</param>
    public Box(XmlNode xmlNode) : base(xmlNode)
    {
    }
    
    /// <summary>
    /// Initializes a new instance of the Box class.
    /// </summary>
    public Box()
    {
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets The value for Index
    /// Lazily loads @Index from xml node Box
    /// </summary>
    public int? Index
    {
      get
      {
        // Identifies this box inside BoxList. It is nullable, so a Box with no Index attribute
        // shows as "[]" in the grid.
        return LazyLoad(ref this._Index, "@Index");
      }
    }

    /// <summary>
    /// Gets The value for Start
    /// Lazily loads @Start from xml node Box
    /// </summary>
    public float? Start
    {
      get
      {
        return LazyLoad(ref this._Start, "@Start");
      }
    }
    
    /// <summary>
    /// Gets The value for End
    /// Lazily loads @End from xml node Box
    /// </summary>
    public float? End
    {
      get
      {
        return LazyLoad(ref this._End, "@End");
      }
    }

    /// <summary>
    /// Gets The value for TxtStart
    /// Lazily loads @TxtStart from xml node Box
    /// </summary>
    public float? TxtStart
    {
      get
      {
        return LazyLoad(ref this._TxtStart, "@TxtStart");
      }
    }

    /// <summary>
    /// Gets The value for TxtWidth
    /// Lazily loads @TxtWidth from xml node Box
    /// </summary>
    public float? TxtWidth
    {
      get
      {
        return LazyLoad(ref this._TxtWidth, "@TxtWidth");
      }
    }

    /// <summary>
    /// Gets The value for Height
    /// Lazily loads @Height from xml node Box
    /// </summary>
    public float? Height
    {
      get
      {
        return LazyLoad(ref this._Height, "@Height");
      }
    }

    /// <summary>
    /// Gets The value for TabPos
    /// Lazily loads @TabPos from xml node Box
    /// </summary>
    public float? TabPos
    {
      get
      {
        return LazyLoad(ref this._TabPos, "@TabPos");
      }
    }

    /// <summary>
    /// Gets The value for TxtRowAdj
    /// Lazily loads @TxtRowAdj from xml node Box
    /// </summary>
    public int? TxtRowAdj
    {
      get
      {
        return LazyLoad(ref this._TxtRowAdj, "@TxtRowAdj");
      }
    }

    /// <summary>
    /// Gets The value for BXURC
    /// Lazily loads @BXURC from xml node Box
    /// </summary>
    public string BXURC
    {
      get
      {
        return LazyLoad(ref this._BXURC, "@BXURC");
      }
    }

    /// <summary>
    /// Gets The value for BXHorz
    /// Lazily loads @BXHorz from xml node Box
    /// </summary>
    public string BXHorz
    {
      get
      {
        return LazyLoad(ref this._BXHorz, "@BXHorz");
      }
    }

    /// <summary>
    /// Gets The value for BXULC
    /// Lazily loads @BXULC from xml node Box
    /// </summary>
    public string BXULC
    {
      get
      {
        return LazyLoad(ref this._BXULC, "@BXULC");
      }
    }

    /// <summary>
    /// Gets The value for BXVert
    /// Lazily loads @BXVert from xml node Box
    /// </summary>
    public string BXVert
    {
      get
      {
        return LazyLoad(ref this._BXVert, "@BXVert");
      }
    }

    /// <summary>
    /// Gets The value for BXMLS
    /// Lazily loads @BXMLS from xml node Box
    /// </summary>
    public string BXMLS
    {
      get
      {
        return LazyLoad(ref this._BXMLS, "@BXMLS");
      }
    }

    /// <summary>
    /// Gets The value for BXMRS
    /// Lazily loads @BXMRS from xml node Box
    /// </summary>
    public string BXMRS
    {
      get
      {
        return LazyLoad(ref this._BXMRS, "@BXMRS");
      }
    }

    /// <summary>
    /// Gets The value for BXLRC
    /// Lazily loads @BXLRC from xml node Box
    /// </summary>
    public string BXLRC
    {
      get
      {
        return LazyLoad(ref this._BXLRC, "@BXLRC");
      }
    }

    /// <summary>
    /// Gets The value for BXLLC
    /// Lazily loads @BXLLC from xml node Box
    /// </summary>
    public string BXLLC
    {
      get
      {
        return LazyLoad(ref this._BXLLC, "@BXLLC");
      }
    }

    /// <summary>
    /// Gets The value for BXMID
    /// Lazily loads @BXMID from xml node Box
    /// </summary>
    public string BXMID
    {
      get
      {
        return LazyLoad(ref this._BXMID, "@BXMID");
      }
    }

    /// <summary>
    /// Gets The value for BXLHorz
    /// Lazily loads @BXLHorz from xml node Box
    /// </summary>
    public string BXLHorz
    {
      get
      {
        return LazyLoad(ref this._BXLHorz, "@BXLHorz");
      }
    }

    /// <summary>
    /// Gets The value for BXUMID
    /// Lazily loads @BXUMID from xml node Box
    /// </summary>
    public string BXUMID
    {
      get
      {
        return LazyLoad(ref this._BXUMID, "@BXUMID");
      }
    }

    /// <summary>
    /// Gets The value for BXLMID
    /// Lazily loads @BXLMID from xml node Box
    /// </summary>
    public string BXLMID
    {
      get
      {
        return LazyLoad(ref this._BXLMID, "@BXLMID");
      }
    }

    private LazyLoad<int?> _NumLines;
    public int? NumLines { get { return LazyLoad(ref this._NumLines, "@NumLines"); } }

    /// <summary>
    /// Gets The value for Font
    /// Lazily loads Child Font
    /// </summary>
    public VE_Font Font
    {
      get
      {
        // Built on this Box node directly and kept after the first read.
        return _Font ?? (_Font = new VE_Font(XmlNode));
      }
    }

    /// <summary>
    /// GetPDDisplayName
    /// </summary>
    /// <returns>String to describe Attribute</returns>
    public override string GetPDDisplayName()
    {
      // Index 3 is shown as "[3]". A null Index formats as empty, giving "[]".
      return String.Format("[{0}]", Index);
    }

    /// <summary>
    /// Get the Property Description Category
    /// </summary>
    /// <returns>String for category</returns>
    public override string GetPDCategory()
    {
      // All boxes share this category, so the property grid groups them together.
      return "Box Definition";
    }

    /// <summary>
    /// ToString method used by property grid
    /// </summary>
    /// <returns>String used to display in property grid</returns>
    public override string ToString()
    {
      // The twelve box characters, comma-separated in the same order as BoxStyle. A missing one
      // leaves an empty slot between commas.
      return String.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}", BXURC, BXHorz, BXULC, BXVert, BXMLS, BXMRS, BXLRC, BXLLC, BXMID, BXLHorz, BXUMID, BXLMID);
    }

    /// <summary>
    /// Gets a string representing the BoxStyle for the Parasyntax
    /// </summary>
    public string BoxStyle
    {
      get
      {
        // Any order change here changes the style string's meaning. Missing characters become a
        // single space, except BXLHorz, which falls back to BXHorz. With only BXHorz set to "-",
        // the result is " .-. . . . . . . .-. . ". If BXHorz is also missing, that slot is left
        // empty rather than a space.
        return string.Format("{0}.{1}.{2}.{3}.{4}.{5}.{6}.{7}.{8}.{9}.{10}.{11}", BXURC ?? " ", BXHorz ?? " ", BXULC ?? " ", BXVert ?? " ", BXMLS ?? " ", BXMRS ?? " ", BXLRC ?? " ", BXLLC ?? " ", BXMID ?? " ", BXLHorz ?? BXHorz, BXUMID ?? " ", BXLMID ?? " ");
      }
    }

    #endregion
  }
}
