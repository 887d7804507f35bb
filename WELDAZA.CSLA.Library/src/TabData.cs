namespace WELDAZA.CSLA.Library
{
  using System;
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// TabData class object to hold the tab settings of a step type
  /// </summary>
  [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
  public class TabData : obvolorFormatItem
  {
    #region fields

    /// <summary>
    /// Macro list
    /// </summary>
    private MacroList _MacroList;

    #endregion
    #region Private LazyLoad Variables

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _IdentEdit;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _IdentPrint;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _IdentAltPrint;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _RNOIdentEdit;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _RNOIdent;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _RNOIdentPrint;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _RNOExcludeMacros;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _NoTabAlign;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _Justify;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UsePreviousStyle;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _IsTransition;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _IdentWidth;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _RNOAdjustTabSize;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _MacroTabAdjust;

    /// <summary>
    /// Hold Font Child
    /// </summary>
    private VE_Font _Font;

    /// <summary>
    /// Hold Bullet Child
    /// </summary>
    private Bullet _Bullet;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _NoTrim;

    #endregion
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the TabData class.
    /// </summary>
    /// <param name="xmlNode">The XML Node used to construct this class</param>
    public TabData(XmlNode xmlNode) : base(xmlNode)
    {
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets The value for MacroList
    /// Lazily loads Child Macros
    /// </summary>
    public MacroList MacroList
    {
      get
      {
        // The list is built on first access and kept. MacroList never chains to a parent list, so
        // only macros under this node's TabData are included.
        return _MacroList ?? (_MacroList = new MacroList(SelectNodes("TabData/MacroList/Macro")));
      }
    }

    /// <summary>
    /// Gets The value for IdentEdit
    /// Lazily loads @IdentEdit from xml node TabData
    /// </summary>
    public string IdentEdit
    {
      get
      {
        // Every path here starts at TabData, so this item's node must be the step element that
        // holds the TabData child, not TabData itself. Each property passes its own field by ref,
        // so the first read fills that field and later reads use it.
        return LazyLoad(ref this._IdentEdit, "TabData/@IdentEdit");
      }
    }

    /// <summary>
    /// Gets The value for IdentPrint
    /// Lazily loads @Ident from xml node TabData
    /// </summary>
    public string IdentPrint
    {
      get
      {
        // Reads the Ident attribute. No attribute named IdentPrint is read.
        return LazyLoad(ref this._IdentPrint, "TabData/@Ident");
      }
    }

    /// <summary>
    /// Gets The value for IdentAltPrint
    /// Lazily loads @IdentAltPrint from xml node TabData
    /// </summary>
    public string IdentAltPrint
    {
      get
      {
        return LazyLoad(ref this._IdentAltPrint, "TabData/@IdentAltPrint");
      }
    }

    /// <summary>
    /// Gets The value for RNOIdentEdit
    /// Lazily loads @RNOIdentEdit from xml node TabData
    /// </summary>
    public string RNOIdentEdit
    {
      get
      {
        return LazyLoad(ref this._RNOIdentEdit, "TabData/@RNOIdentEdit");
      }
    }

    /// <summary>
    /// Gets The value for RNOIdent
    /// Lazily loads @RNOIdent from xml node TabData
    /// </summary>
    public string RNOIdent
    {
      get
      {
        return LazyLoad(ref this._RNOIdent, "TabData/@RNOIdent");
      }
    }

    /// <summary>
    /// Gets The value for RNOIdentPrint
    /// Lazily loads @RNOIdent from xml node TabData
    /// </summary>
    public string RNOIdentPrint
    {
      get
      {
        // Reads the same RNOIdent attribute as RNOIdent but caches it in a separate field, so both
        // properties return the same text.
        return LazyLoad(ref this._RNOIdentPrint, "TabData/@RNOIdent");
      }
    }
    
    /// <summary>
    /// Gets The value for RNOExcludeMacros
    /// Lazily loads @RNOExcludeMacros from xml node TabData
    /// </summary>
    public bool RNOExcludeMacros
    {
      get
      {
        return LazyLoad(ref this._RNOExcludeMacros, "TabData/@RNOExcludeMacros");
      }
    }

    /// <summary>
    /// Gets The value for NoTabAlign
    /// Lazily loads @NoTabAlign from xml node TabData
    /// </summary>
    public bool NoTabAlign
    {
      get
      {
        return LazyLoad(ref this._NoTabAlign, "TabData/@NoTabAlign");
      }
    }

    /// <summary>
    /// Gets The value for Justify
    /// Lazily loads @Justify from xml node TabData
    /// </summary>
    public string Justify
    {
      get
      {
        return LazyLoad(ref this._Justify, "TabData/@Justify");
      }
    }

    /// <summary>
    /// Gets The value for UsePreviousStyle
    /// Lazily loads @UsePreviousStyle from xml node TabData
    /// </summary>
    public bool UsePreviousStyle
    {
      get
      {
        return LazyLoad(ref this._UsePreviousStyle, "TabData/@UsePreviousStyle");
      }
    }

    /// <summary>
    /// Gets The value for IsTransition
    /// Lazily loads @IsTransition from xml node TabData
    /// </summary>
    public bool IsTransition
    {
      get
      {
        return LazyLoad(ref this._IsTransition, "TabData/@IsTransition");
      }
    }

    /// <summary>
    /// Gets The value for IdentWidth
    /// Lazily loads @IdentWidth from xml node TabData
    /// </summary>
    public float? IdentWidth
    {
      get
      {
        return LazyLoad(ref this._IdentWidth, "TabData/@IdentWidth");
      }
    }

    /// <summary>
    /// Gets The value for RNOAdjustTabSize
    /// Lazily loads @RNOAdjustTabSize from xml node TabData
    /// </summary>
    public float? RNOAdjustTabSize
    {
      get
      {
        return LazyLoad(ref this._RNOAdjustTabSize, "TabData/@RNOAdjustTabSize");
      }
    }


    /// <summary>
    /// Gets The value for MacroTabAdjust
    /// Lazily loads @MacroTabAdjust from xml node TabData
    /// </summary>
    public float? MacroTabAdjust
    {
      get
      {
        return LazyLoad(ref this._MacroTabAdjust, "TabData/@MacroTabAdjust");
      }
    }

    /// <summary>
    /// Gets The value for Font
    /// Lazily loads Child Font
    /// </summary>
    public VE_Font Font
    {
      get
      {
        if (_Font == null)
        {
          // Unlike Bullet, the Font comes from whatever node the step lookup returns for a TabData
          // that has a Font child. That node may not be this item's own node.
          XmlNode node = obvolorFormatDocument.LookupSingleStepNode(XmlNode, "TabData[Font]");
          _Font = new VE_Font(node);
        }

        return _Font;
      }
    }


    /// <summary>
    /// Gets The value for Bullet
    /// Lazily loads Child Bullet
    /// </summary>
    public Bullet Bullet
    {
      get
      {
        // Built directly on this item's node with no lookup, and cached after the first read.
        return _Bullet ?? (_Bullet = new Bullet(XmlNode));
      }
    }


    /// <summary>
    /// Gets The value for NoTrim
    /// Lazily loads @NoTrim from xml node TabData
    /// </summary>
    public bool NoTrim
    {
      get
      {
        return LazyLoad(ref this._NoTrim, "TabData/@NoTrim");
      }
    }
    #endregion
  }
}
