namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// Macro Class
  /// </summary>
  [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
  public class Macro : obvolorFormatItem, IObvolorNamedFormatItem
  {
    #region Private Variables

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _Name;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _MacroDef;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _SingleColMacroDef;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _MacroXOffSet;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<float?> _SingleColWidthAdjust;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _LocWithXOff;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<int?> _Grouping;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _NotInRNO;

    /// <summary>
    /// Whether the Macro definition is inherited
    /// </summary>
    private bool? _Inherited;

    #endregion
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the Macro class.
    /// </summary>
    /// <param name="xmlNode">The XML Node used to construct this class</param>
    public Macro(XmlNode xmlNode) : base(xmlNode)
    {
    }
    
    /// <summary>
    /// Initializes a new instance of the Macro class.
    /// </summary>
    public Macro()
    {
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets The value for Name
    /// Lazily loads @Name from xml node Name
    /// </summary>
    public string Name
    {
      get
      {
        // Not routed through inheritance setup, because that setup uses Name to find the inherited
        // macro.
        return LazyLoad(ref this._Name, "@Name");
      }
    }

    /// <summary>
    /// Gets The value for MacroDef
    /// Lazily loads @Macro from xml node Name
    /// </summary>
    public string MacroDef
    {
      get
      {
        // Setup must run before the LazyLoad call because it may overwrite _MacroDef with the
        // inherited value. Reversing the order would cache this node's own value first.
        if (!_Inherited.HasValue)
          SetupStepInheritance();

        return LazyLoad(ref this._MacroDef, "@Macro");
      }
    }

    /// <summary>
    /// Gets The value for SingleColMacroDef
    /// Lazily loads @SingleColMacro from xml node Name
    /// </summary>
    public string SingleColMacroDef
    {
      get
      {
        if (!_Inherited.HasValue)
          SetupStepInheritance();

        return LazyLoad(ref this._SingleColMacroDef, "@SingleColMacro");
      }
    }

    /// <summary>
    /// Gets The value for MacroXOffSet
    /// Lazily loads @MacroXOffSet from xml node Name
    /// </summary>
    public float? MacroXOffSet
    {
      get
      {
        // MacroXOffSet, SingleColWidthAdjust and LocWithXOff take part in no inheritance. They are
        // read from this node only.
        return LazyLoad(ref this._MacroXOffSet, "@MacroXOffSet");
      }
    }

    /// <summary>
    /// Gets The value for SingleColWidthAdjust
    /// Lazily loads @SingleColWidthAdjust from xml node Macros
    /// </summary>
    public float? SingleColWidthAdjust
    {
      get
      {
        return LazyLoad(ref this._SingleColWidthAdjust, "@SingleColWidthAdjust");
      }
    }

    /// <summary>
    /// Gets The value for LocWithXOff
    /// Lazily loads @LocWithXOff from xml node Name
    /// </summary>
    public bool? LocWithXOff
    {
      get
      {
        return LazyLoad(ref this._LocWithXOff, "@LocWithXOff");
      }
    }

    /// <summary>
    /// Gets The value for Grouping
    /// Lazily loads @Grouping from xml node Name
    /// </summary>
    public int? Grouping
    {
      get
      {
        if (!_Inherited.HasValue)
          SetupStepInheritance();

        return LazyLoad(ref this._Grouping, "@Grouping");
      }
    }

    /// <summary>
    /// Gets The value for NotInRNO
    /// Lazily loads @NotInRNO from xml node Name
    /// </summary>
    public bool NotInRNO
    {
      get
      {
        if (!_Inherited.HasValue)
          SetupStepInheritance();

        return LazyLoad(ref this._NotInRNO, "@NotInRNO");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the Macro was inherited from the parent or not.
    /// </summary>
    public bool Inherited
    {
      get
      {
        // Worked out once. True when this node's own Macro attribute lookup yields null.
        if (!_Inherited.HasValue)
          SetupStepInheritance();
      
        return _Inherited.Value;
      }
    }

    /// <summary>
    /// Setup the Inheritance for this element
    /// </summary>
    private void SetupStepInheritance()
    {
      // Runs at most once per instance. Every inherited getter calls it, but only the first call
      // does the work.
      if (_Inherited.HasValue)
        return;

      // A throwaway cache is used so this test does not fill _MacroDef with this node's own value
      // before the inherited lookup below.
      LazyLoad<string> myMacroDef = null;
      _Inherited = LazyLoad(ref myMacroDef, "@Macro") == null;
    
      // Macro uses a different method to find the inherited attributes
      string s =
        string.Format("TabData/MacroList/Macro[@Name='{0}' and @Macro]", Name);
      // Name is placed inside single quotes in the XPath, so it must not contain a single quote.
      // The three ParentNode steps climb from Macro past MacroList and TabData to the step
      // element, which the Macro node must have above it.
      XmlNode inherit =
        obvolorFormatDocument.LookupSingleStepNode(
          XmlNode.ParentNode.ParentNode.ParentNode, s);
      // The lookup runs whether or not this node has its own Macro attribute. If a node is found,
      // its values replace MacroDef, Grouping and NotInRNO.
      if (inherit != null)
      {
        // All three fields are overwritten together, so an inherited Macro also brings that node's
        // Grouping and NotInRNO, even when those attributes are absent there.
        _MacroDef = new LazyLoad<string>(RetrieveString(inherit.SelectSingleNode("@Macro")));
        _Grouping = new LazyLoad<int?>(RetrieveInt("@Grouping", inherit.SelectSingleNode("@Grouping")));
        _NotInRNO = new LazyLoad<bool>(RetrieveBool(inherit.SelectSingleNode("@NotInRNO")));
      }
    }

    #endregion
  }
}
