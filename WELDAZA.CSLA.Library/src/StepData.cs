/*
 * Wraps one step-type entry of a format's XML, the sub-objects that read its layout, edit, print,
 * tab, menu and bullet settings, and a list of such entries with lookups by type name and by
 * Index. Each property passes its own LazyLoad field and an XPath-style attribute path to the base
 * class's LazyLoad, so values come from the wrapped node when first asked for. The sub-objects are
 * built on the same step node, which is why their paths start with a child element name.
 * StepDataList can fall back to a parent format's list and keeps the standard step types it finds
 * for reuse.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// Handle formatting of steps
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class StepData: obvolorFormatItem, IObvolorIndexedFormatItem
  {
    #region Variables

    //Step Data
    private LazyLoad<int?> _Index;
    /// <summary>
    /// Each LazyLoad field is handed by ref to LazyLoad in its matching property below. Its type
    /// argument sets the property's type: nullable numbers let a property return null, while the
    /// bool flags have no such state.
    /// </summary>
    private LazyLoad<string> _Type, _ParentType;
    private LazyLoad<bool> _ReadOnly, _Inactive;
    private LazyLoad<float?> _ColOverride, _ColOverrideEdit;
    private LazyLoad<string> _WidthOverride;
    private LazyLoad<float?> _WidthOverrideEdit;
    private LazyLoad<string> _Sep, _Prefix, _Suffix,
                            _UnderlineTheseChar, _VertPos;
    private LazyLoad<bool> _DoubleSpace,
             _EnhancedStepNumFromPrev, _UseSmartTemplate,
             _UseOldTemplate, _AlwaysUseExtraLines,
             _SeparateBox, _SeparateBoxCautions, _SpaceDouble,
             _ReduceLineAfter, _SameLevel, _BoldHighLevel,
             _OneLineBeforeTab, _CheckOffOnAllSteps, _BoxIt, _Boxed,
             _XLines_StepFix, _Rebox, _SpcHdr, _ContinueOnly,
             _SepAfterAER, _UseAlternateStepBox, _UnderlineAfterDashSpace,
             _SpaceIn, _PageBreakOnStep, _AlignNullTabWSectHead,
             _ForceAlignNullTabWSectHead, _AlignHLSTabWithSectOvride,
             _TextSubFollowsTextStyle, _TreatAsSequential;
    private LazyLoad<int?> _CautionOrNoteSubstepIndent;
    private LazyLoad<bool> _MatchUpRNO, _InPageList,
             _CenterOneLineOnly, _SubTableGetsUp1Level,
             _Remember, _CenterOneLineAdjust, _Break, _BreakEquipmentList,
             _BreakCautionsNotesOnSubstps, _CenterTextWithinWidth,
             _NewlineAfter, _StartLineWithDash, _BlankLineBeforeSubStep,
             _AlwaysTab, _NoSpaceMultipleRNOs,
             _MixCautionsAndNotes,
             _NumberHighLevel, _NumberWithLevel, _OffsetTab;
    private LazyLoad<float?> _AdjHighLevelTab;
    private LazyLoad<float?> _ChildIndent;
    private LazyLoad<bool> _LeftJustifyBorderless, _StepNumIfOnlyOne,
             _LJTabs, _NumberSubs, _BulletOnContinuous, _StepNumberForHighLevel,
             _SameRowAsParent, _SameRowAsParentMultiLines, _CheckOffSameAsParent,
             _AtLeastTwoDigits, _UseInAcTable, _Number, _ThreeBlanksAbove,
             _CheckOffs, _Quoted;

    //Step Display
    private VE_Font _Font;

    /// <summary>
    /// The sub-object fields start null and are filled by their properties on first use, after
    /// which the same instance is returned.
    /// </summary>
    private StepLayoutData _StepLayoutData;
    private StepEditData _StepEditData;
    private StepPrintData _StepPrintData;
    private TabData _TabData;
    #endregion Variables

    #region Constructors
    /// <summary>
    /// No node is passed in here, unlike MetaSection and the sub-objects below, so the XmlNode that
    /// the properties read comes from the base class.
    /// </summary>
    public StepData() { }
    #endregion Constructors

    #region Properties
    //Step Data
    [Description("Step Index")]
    public int? Index { get { return LazyLoad(ref _Index, "@Index"); } }
    /// <summary>
    /// Type is the key for the list's string indexer and for its HLS, Caution, Note, RNO, Fig,
    /// Table and Substep lookups. Those use ordinal, case-sensitive string equality, so the text
    /// must match exactly, e.g. "High" or "RNOType".
    /// </summary>
    public string Type { get { return LazyLoad(ref _Type, "@Type"); } }
    public string ParentType { get { return LazyLoad(ref _ParentType, "@ParentType"); } }
    public bool ReadOnly { get { return LazyLoad(ref _ReadOnly, "@ReadOnly"); } }
    public bool Inactive { get { return LazyLoad(ref _Inactive, "@Inactive"); } }
    public float? ColOverride { get { return LazyLoad(ref _ColOverride, "@ColOverride"); } }
    public float? ColOverrideEdit { get { return LazyLoad(ref _ColOverrideEdit, "@ColOverrideEdit"); } }
    public string WidthOverride { get { return LazyLoad(ref _WidthOverride, "@WidthOverride"); } }
    public float? WidthOverrideEdit { get { return LazyLoad(ref _WidthOverrideEdit, "@WidthOverrideEdit"); } }
    public string Sep { get { return LazyLoad(ref _Sep, "@Sep"); } }
    public string Prefix { get { return LazyLoad(ref _Prefix, "@Prefix"); } }
    public string Suffix { get { return LazyLoad(ref _Suffix, "@Suffix"); } }
    public string UnderlineTheseChar { get { return LazyLoad(ref _UnderlineTheseChar, "@UnderlineTheseChar"); } }
    public string VertPos { get { return LazyLoad(ref _VertPos, "@VertPos"); } }
    public bool DoubleSpace { get { return LazyLoad(ref _DoubleSpace, "@DoubleSpace"); } }
    public bool EnhancedStepNumFromPrev { get { return LazyLoad(ref _EnhancedStepNumFromPrev, "@EnhancedStepNumFromPrev"); } }
    public bool UseSmartTemplate { get { return LazyLoad(ref _UseSmartTemplate, "@UseSmartTemplate"); } }
    public bool UseOldTemplate { get { return LazyLoad(ref _UseOldTemplate, "@UseOldTemplate"); } }
    public bool AlwaysUseExtraLines { get { return LazyLoad(ref _AlwaysUseExtraLines, "@AlwaysUseExtraLines"); } }
    public bool SeparateBox { get { return LazyLoad(ref _SeparateBox, "@SeparateBox"); } }
    public bool SeparateBoxCautions { get { return LazyLoad(ref _SeparateBoxCautions, "@SeparateBoxCautions"); } }
    public bool SpaceDouble { get { return LazyLoad(ref _SpaceDouble, "@SpaceDouble"); } }
    public bool ReduceLineAfter { get { return LazyLoad(ref _ReduceLineAfter, "@ReduceLineAfter"); } }
    public bool SameLevel { get { return LazyLoad(ref _SameLevel, "@SameLevel"); } }
    public bool BoldHighLevel { get { return LazyLoad(ref _BoldHighLevel, "@BoldHighLevel"); } }
    public bool OneLineBeforeTab { get { return LazyLoad(ref _OneLineBeforeTab, "@OneLineBeforeTab"); } }
    public bool CheckOffOnAllSteps { get { return LazyLoad(ref _CheckOffOnAllSteps, "@CheckOffOnAllSteps"); } }
    public bool BoxIt { get { return LazyLoad(ref _BoxIt, "@BoxIt"); } }
    public bool Boxed { get { return LazyLoad(ref _Boxed, "@Boxed"); } }
    public bool XLines_StepFix { get { return LazyLoad(ref _XLines_StepFix, "@XLines_StepFix"); } }
    public bool Rebox { get { return LazyLoad(ref _Rebox, "@Rebox"); } }
    public bool SpcHdr { get { return LazyLoad(ref _SpcHdr, "@SpcHdr"); } }
    public bool ContinueOnly { get { return LazyLoad(ref _ContinueOnly, "@ContinueOnly"); } }
    public bool SepAfterAER { get { return LazyLoad(ref _SepAfterAER, "@SepAfterAER"); } }
    public bool UseAlternateStepBox { get { return LazyLoad(ref _UseAlternateStepBox, "@UseAlternateStepBox"); } }
    public bool UnderlineAfterDashSpace { get { return LazyLoad(ref _UnderlineAfterDashSpace, "@UnderlineAfterDashSpace"); } }
    public bool SpaceIn { get { return LazyLoad(ref _SpaceIn, "@SpaceIn"); } }
    public bool PageBreakOnStep { get { return LazyLoad(ref _PageBreakOnStep, "@PageBreakOnStep"); } }
    public bool AlignNullTabWSectHead { get { return LazyLoad(ref _AlignNullTabWSectHead, "@AlignNullTabWSectHead"); } }
    public bool ForceAlignNullTabWSectHead { get { return LazyLoad(ref _ForceAlignNullTabWSectHead, "@ForceAlignNullTabWSectHead"); } }
    public bool AlignHLSTabWithSectOvride { get { return LazyLoad(ref _AlignHLSTabWithSectOvride, "@AlignHLSTabWithSectOvride"); } }
    public bool TextSubFollowsTextStyle { get { return LazyLoad(ref _TextSubFollowsTextStyle, "@TextSubFollowsTextStyle"); } }
    public int? CautionOrNoteSubstepIndent { get { return LazyLoad(ref _CautionOrNoteSubstepIndent, "@CautionOrNoteSubstepIndent"); } }
    public bool TreatAsSequential { get { return LazyLoad(ref _TreatAsSequential, "@TreatAsSequential"); } }
    public bool MatchUpRNO { get { return LazyLoad(ref _MatchUpRNO, "@MatchUpRNO"); } }
    public bool InPageList { get { return LazyLoad(ref _InPageList, "@InPageList"); } }
    public bool CenterOneLineOnly { get { return LazyLoad(ref _CenterOneLineOnly, "@CenterOneLineOnly"); } }
    public bool SubTableGetsUp1Level { get { return LazyLoad(ref _SubTableGetsUp1Level, "@SubTableGetsUp1Level"); } }
    public bool Remember { get { return LazyLoad(ref _Remember, "@Remember"); } }
    public bool CenterOneLineAdjust { get { return LazyLoad(ref _CenterOneLineAdjust, "@CenterOneLineAdjust"); } }
    public bool Break { get { return LazyLoad(ref _Break, "@Break"); } }
    public bool BreakEquipmentList { get { return LazyLoad(ref _BreakEquipmentList, "@BreakEquipmentList"); } }
    public bool BreakCautionsNotesOnSubstps { get { return LazyLoad(ref _BreakCautionsNotesOnSubstps, "@BreakCautionsNotesOnSubstps"); } }
    public bool CenterTextWithinWidth { get { return LazyLoad(ref _CenterTextWithinWidth, "@CenterTextWithinWidth"); } }
    public bool NewlineAfter { get { return LazyLoad(ref _NewlineAfter, "@NewlineAfter"); } }
    public bool StartLineWithDash { get { return LazyLoad(ref _StartLineWithDash, "@StartLineWithDash"); } }
    public bool BlankLineBeforeSubStep { get { return LazyLoad(ref _BlankLineBeforeSubStep, "@BlankLineBeforeSubStep"); } }
    public bool AlwaysTab { get { return LazyLoad(ref _AlwaysTab, "@AlwaysTab"); } }
    public bool NoSpaceMultipleRNOs { get { return LazyLoad(ref _NoSpaceMultipleRNOs, "@NoSpaceMultipleRNOs"); } }
    public bool MixCautionsAndNotes { get { return LazyLoad(ref _MixCautionsAndNotes, "@MixCautionsAndNotes"); } }
    public bool NumberHighLevel { get { return LazyLoad(ref _NumberHighLevel, "@NumberHighLevel"); } }
    public bool NumberWithLevel { get { return LazyLoad(ref _NumberWithLevel, "@NumberWithLevel"); } }
    public bool OffsetTab { get { return LazyLoad(ref _OffsetTab, "@OffsetTab"); } }
    public float? AdjHighLevelTab { get { return LazyLoad(ref _AdjHighLevelTab, "@AdjHighLevelTab"); } }
    public float? ChildIndent { get { return LazyLoad(ref _ChildIndent, "@ChildIndent"); } }
    public bool LeftJustifyBorderless { get { return LazyLoad(ref _LeftJustifyBorderless, "@LeftJustifyBorderless"); } }
    public bool StepNumIfOnlyOne { get { return LazyLoad(ref _StepNumIfOnlyOne, "@StepNumIfOnlyOne"); } }
    public bool LJTabs { get { return LazyLoad(ref _LJTabs, "@LJTabs"); } }
    public bool NumberSubs { get { return LazyLoad(ref _NumberSubs, "@NumberSubs"); } }
    public bool BulletOnContinuous { get { return LazyLoad(ref _BulletOnContinuous, "@BulletOnContinuous"); } }
    public bool StepNumberForHighLevel { get { return LazyLoad(ref _StepNumberForHighLevel, "@StepNumberForHighLevel"); } }
    public bool SameRowAsParent { get { return LazyLoad(ref _SameRowAsParent, "@SameRowAsParent"); } }
    public bool SameRowAsParentMultiLines { get { return LazyLoad(ref _SameRowAsParentMultiLines, "@SameRowAsParentMultiLines"); } }
    public bool CheckOffSameAsParent { get { return LazyLoad(ref _CheckOffSameAsParent, "@CheckOffSameAsParent"); } }
    public bool AtLeastTwoDigits { get { return LazyLoad(ref _AtLeastTwoDigits, "@AtLeastTwoDigits"); } }
    public bool UseInAcTable { get { return LazyLoad(ref _UseInAcTable, "@UseInAcTable"); } }
    public bool Number { get { return LazyLoad(ref _Number, "@Number"); } }
    public bool ThreeBlanksAbove { get { return LazyLoad(ref _ThreeBlanksAbove, "@ThreeBlanksAbove"); } }
    public bool CheckOffs { get { return LazyLoad(ref _CheckOffs, "@CheckOffs"); } }
    public bool Quoted { get { return LazyLoad(ref _Quoted, "@Quoted"); } }
    /// <summary>
    /// Font reads from the step node itself. The ?? builds the VE_Font on first access and the
    /// assignment keeps it, so later calls return the same object.
    /// </summary>
    public VE_Font Font { get { return _Font ?? (_Font = new VE_Font(XmlNode)); } }

    //StepLayoutData
    public StepLayoutData StepLayoutData
    {
      get 
      { 
        // The step's own node is passed, not a child node, so StepLayoutData's paths are written
        // as "StepLayoutData/@..." relative to the step. Edit and print data are built the same
        // way.
        return _StepLayoutData ?? (_StepLayoutData = new StepLayoutData(XmlNode)); 
      }
    }

    //StepEditData
    public StepEditData StepEditData
    {
      get
      {
        return _StepEditData ?? (_StepEditData = new StepEditData(XmlNode));
      }
    }

    //StepPrintData
    public StepPrintData StepPrintData
    {
      get
      {
        return _StepPrintData ?? (_StepPrintData = new StepPrintData(XmlNode));
      }
    }

    public TabData TabData
    {
      get
      {
        return _TabData ?? (_TabData = new TabData(XmlNode));
      }
    }
    #endregion Properties

    #region Methods
    public override string ToString()
    {
      // Only Type is shown, so a property grid or list displays the step type name. A null Type
      // gives an empty string.
      return string.Format("{0}", Type);
    }
    #endregion Methods

    #region test
    private LazyLoad<bool> _ExcludeFromContActSum;
    /// <summary>
    /// This flag is the only one whose LazyLoad call passes a third argument, true. The other
    /// properties use the two-argument form.
    /// </summary>
    public bool ExcludeFromContActSum { get { return LazyLoad(ref _ExcludeFromContActSum, "@ExcludeFromContActSum", true); } }
  #endregion test
  }

  [TypeConverter(typeof(obvolorIndexedListConverter<StepDataList, StepData>))]
  public class StepDataList: obvolorIndexedFormatList<StepData>
  {
    /// <summary>
    /// InheritedList climbs one level, from MyFormat to MyIParent. It returns null at the top of
    /// the chain; otherwise it returns the parent's StepDataList, whose own InheritedList can be
    /// followed in turn.
    /// </summary>
    public override obvolorIndexedFormatList<StepData> InheritedList
    {
      get
      {
        IFormatOrFormatInfo parent = MyFormat.MyIParent;
        if (parent != null) return parent.PlantFormat.FormatData.StepDataList;
        return null;
      }
    }
    /// <summary>
    /// The lookup scans in list order and returns the first step whose Type equals the key, or null
    /// if none does. With duplicate types only the first is reachable. InheritedList is not
    /// consulted here.
    /// </summary>
    public StepData this[string type]
    { 
      get
      {
         foreach (StepData Step in this)
         {
           if (Step.Type == type) return Step;
         }
         return null;
      }
    }
    /// <summary>
    /// This lookup matches the Index attribute, not the position, so this[2] returns the step whose
    /// Index is 2 wherever it sits. A step with a null Index never matches. Through a StepDataList
    /// reference, list[i] means this lookup.
    /// </summary>
    public StepData this[int index]
    {
      get
      {
         foreach (StepData Step in this)
         {
           if (Step.Index == index) return Step;
         }
         return null;
      }
    }
    public StepDataList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat)
                            : base(xmlNodeList, myFormat) { }

    /// <summary>
    /// Each of the seven cache fields below holds the first step of one fixed type, found by its
    /// property. They start null.
    /// </summary>
    private StepData _HLS;
    public StepData HLS
    {
      get
      {
        // Once a match is found, later calls return it without scanning. A miss is not stored, so
        // when no step has Type "High", every call scans the whole list again and returns null.
        if (_HLS != null) return _HLS;
        foreach (StepData step in this)
        {
          // The scan stops at the first match, so a later step with the same Type is never
          // returned. Caution, Note, RNO, Fig, Table and Substep repeat this pattern with their
          // own type text.
          if (step.Type == "High")
          {
            _HLS = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _Caution;
    public StepData Caution
    {
      get
      {
        if (_Caution != null) return _Caution;
        foreach (StepData step in this)
        {
          if (step.Type == "Caution")
          {
            _Caution = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _Note;
    public StepData Note
    {
      get
      {
        if (_Note != null) return _Note;
        foreach (StepData step in this)
        {
          if (step.Type == "Note")
          {
            _Note = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _RNO;
    public StepData RNO
    {
      get
      {
        if (_RNO != null) return _RNO;
        foreach (StepData step in this)
        {
          // The RNO property matches the type text "RNOType", not "RNO", so the property name and
          // the XML Type differ here.
          if (step.Type == "RNOType")
          {
            _RNO = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _Fig;
    public StepData Fig
    {
      get
      {
        if (_Fig != null) return _Fig;
        foreach (StepData step in this)
        {
          // Fig matches the full word "Figure".
          if (step.Type == "Figure")
          {
            _Fig = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _Table;
    public StepData Table
    {
      get
      {
        if (_Table != null) return _Table;
        foreach (StepData step in this)
        {
          if (step.Type == "Table")
          {
            _Table = step;
            return step;
          }
        }
        return null;
      }
    }

    private StepData _Substep;
    public StepData Substep
    {
      get
      {
        if (_Substep != null) return _Substep;
        foreach (StepData step in this)
        {
          if (step.Type == "Substep")
          {
            _Substep = step;
            return step;
          }
        }
        return null;
      }
    }
  }

  /// <summary>
  /// Handle formatting of steps
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class StepLayoutData: obvolorFormatItem
  {
    public StepLayoutData(XmlNode xmlNode) : base(xmlNode) { }

    private LazyLoad<string> _ForeColor, _BackColor;
    private LazyLoad<int?> _STExtraSpace, _STBoxindex, _EveryNLines;
    private LazyLoad<bool> _AlignWithParentTab;

    public string ForeColor { get { return LazyLoad(ref _ForeColor, "StepLayoutData/@ForeColor"); } }
    public string BackColor { get { return LazyLoad(ref _BackColor, "StepLayoutData/@BackColor"); } }
    public int? STExtraSpace { get { return LazyLoad(ref _STExtraSpace, "StepLayoutData/@STExtraSpace"); } }
    public int? STBoxindex { get { return LazyLoad(ref _STBoxindex, "StepLayoutData/@STBoxindex"); } }
    public int? EveryNLines { get { return LazyLoad(ref _EveryNLines, "StepLayoutData/@EveryNLines"); } }
    public bool AlignWithParentTab { get { return LazyLoad(ref _AlignWithParentTab, "StepLayoutData/@AlignWithParentTab"); } }
  }

  /// <summary>
  /// Handle formatting of steps
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class StepEditData: obvolorFormatItem
  {
    public StepEditData(XmlNode xmlNode) : base(xmlNode) { }

    private TypeMenu _TypeMenu;
    private LazyLoad<string> _ForeColor, _BackColor;
    private LazyLoad<E_AccStep?> _AcTable;
    private LazyLoad<bool> _Searchable;

    /// <summary>
    /// TypeMenu is created once from the same step node that StepData passed to this object. The
    /// node goes down StepData, then StepEditData, then TypeMenu unchanged, so TypeMenu's paths
    /// carry the full "StepEditData/TypeMenu/@..." prefix.
    /// </summary>
    public TypeMenu TypeMenu { get
                                {
                                  return _TypeMenu ?? (_TypeMenu = new TypeMenu(XmlNode));
                                } }
    public string ForeColor { get { return LazyLoad(ref _ForeColor, "StepEditData/@ForeColor"); } }
    public string BackColor { get { return LazyLoad(ref _BackColor, "StepEditData/@BackColor"); } }
    /// <summary>
    /// The enum type is given to LazyLoad explicitly, and the property returns E_AccStep?, so
    /// callers must handle null.
    /// </summary>
    public E_AccStep? AcTable { get { return LazyLoad<E_AccStep>(ref _AcTable, "StepEditData/@AcTable"); } }
    public bool Searchable { get { return LazyLoad(ref _Searchable, "StepEditData/@Searchable"); } }
  }

  /// <summary>
  /// Handle formatting of steps
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class StepPrintData: obvolorFormatItem
  {
    /// <summary>
    /// As with layout and edit data, the node is the step node, so the paths below start with the
    /// StepPrintData element.
    /// </summary>
    public StepPrintData(XmlNode xmlNode) : base(xmlNode) { }

    private LazyLoad<float?> _PosAdjust;
    private LazyLoad<int?> _HLSLength;
    private LazyLoad<string> _Justify;

    public float? PosAdjust { get { return LazyLoad(ref _PosAdjust, "StepPrintData/@PosAdjust"); } }
    public int? HLSLength { get { return LazyLoad(ref _HLSLength, "StepPrintData/@HLSLength"); } }
    public string Justify { get { return LazyLoad(ref _Justify, "StepPrintData/@Justify"); } }
  }

  /// <summary>
  /// Handle formatting of steps
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class TypeMenu: obvolorFormatItem
  {
    public TypeMenu(XmlNode xmlNode) : base(xmlNode) { }

    private LazyLoad<bool> _InMenu, _RnoInMenu;
    private LazyLoad<string> _MenuItem, _RnoMenuItem;
    private LazyLoad<string> _NoChgReason, _AlternateNameList;

    /// <summary>
    /// Both menu flags and the four strings read attributes of the TypeMenu element nested inside
    /// StepEditData, not of the step element itself.
    /// </summary>
    public bool InMenu { get { return LazyLoad(ref _InMenu, "StepEditData/TypeMenu/@InMenu"); } }
    public bool RnoInMenu { get { return LazyLoad(ref _RnoInMenu, "StepEditData/TypeMenu/@RnoInMenu"); } }
    public string MenuItem { get { return LazyLoad(ref _MenuItem, "StepEditData/TypeMenu/@MenuItem"); } }
    public string RnoMenuItem { get { return LazyLoad(ref _RnoMenuItem, "StepEditData/TypeMenu/@RnoMenuItem"); } }
    public string NoChgReason { get { return LazyLoad(ref _NoChgReason, "StepEditData/TypeMenu/@NoChgReason"); } }
    public string AlternateNameList { get { return LazyLoad(ref _AlternateNameList, "StepEditData/TypeMenu/@AlternateNameList"); } }
  }

  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Bullet : obvolorFormatItem
  {
    public Bullet(XmlNode xmlNode) : base(xmlNode) { }

    private LazyLoad<bool> _Separate;
    private VE_Font _Font;

    public bool Separate { get { return LazyLoad(ref _Separate, "TabData/Bullet/@Separate"); } }
    public VE_Font Font
    {
      get
      {
        // Font is resolved once and kept. LookupSingleStepNode is given the XPath step
        // "Bullet[Font]", which selects a Bullet element that has a Font child, and the VE_Font is
        // built from whatever node that call returns.
        if (_Font == null)
        {
          XmlNode BulletNode = obvolorFormatDocument.LookupSingleStepNode(XmlNode, "Bullet[Font]");
          _Font = new VE_Font(BulletNode);
        }
        return _Font;
      }
    }
  }
}
