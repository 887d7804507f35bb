namespace WELDAZA.CSLA.Library
{
  using System.ComponentModel;
  using System.Xml;

  /// <summary>
  /// TransData Class
  /// </summary>
  [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
  public class TransData : obvolorFormatItem
  {
    #region Private Variables

    /// <summary>
    /// TransType list
    /// </summary>
    private TransTypeList _TransTypeList;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _DelimiterForTransitionTitle;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _StepSubstepDelimeter;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<string> _ThroughString;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _SpecifiedSubstepsOnly;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapsTransitions;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapsTransitionsSection;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _CapTranStep;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _Underline;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _TStepNoFlag;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _LowerCaseTranNumber;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UpcaseTranAnd;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _SuppressAndInTran;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _Cap1stCharTrans;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _Cap1stCharTransSection;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UseTransitionModifier;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UseSpecificTransitionModifier;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UseSpecificPageNo;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _UseSecTitles;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _DoSectionTransitions;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _NoDefaultSectReq;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _AllowTransitionFromSection;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _HardSpTranProcNumb;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _XchngTranSpForHard;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _AbsoluteTransitionUpdate;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _LowerCaseStepInTran;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _BoldTransition;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _BoldTransitionExceptHLS;

    /// <summary>
    /// Lazy Loaded value
    /// </summary>
    private LazyLoad<bool> _AdjustStepTransitionText;

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets the TransTypeList we have a TransData::TransType list
    /// </summary>
    public TransTypeList TransTypeList
    {
      get
      {
        // A list whose MaxIndex is 0 is rebuilt on every read, so a format with no TransTypes
        // nodes creates a new empty list each time. A non-empty list is built once. MyFormat is
        // passed so the list can fall back to the parent format's transition types.
        return (_TransTypeList != null && _TransTypeList.MaxIndex != 0) ? _TransTypeList : (_TransTypeList = new TransTypeList(SelectNodes("TransTypeData/TransTypes"), MyFormat));
      }
    }

    /// <summary>
    /// Initializes a new instance of the TransData class.
    /// </summary>
    /// <param name="xmlNode">The XML Node used to construct this class</param>
    public TransData(XmlNode xmlNode) : base(xmlNode)
    {
    }

    /// <summary>
    /// Gets The value for DelimiterForTransitionTitle
    /// Lazily loads @DelimiterForTransitionTitle from xml node TransData
    /// </summary>
    public string DelimiterForTransitionTitle
    {
      get
      {
        // Every attribute in this class is read from this TransData node itself ("@..."), with no
        // step lookup or parent format involved. An attribute missing here is not taken from a
        // parent format.
        return LazyLoad(ref this._DelimiterForTransitionTitle, "@DelimiterForTransitionTitle");
      }
    }

    /// <summary>
    /// Gets The value for StepSubstepDelimeter
    /// Lazily loads @StepSubstepDelimeter from xml node TransData
    /// </summary>
    public string StepSubstepDelimeter
    {
      get
      {
        // The path must match the XML attribute name exactly, including its spelling. A different
        // spelling would never be found.
        return LazyLoad(ref this._StepSubstepDelimeter, "@StepSubstepDelimeter");
      }
    }

    /// <summary>
    /// Gets The value for ThroughString
    /// Lazily loads @ThroughString from xml node TransData
    /// </summary>
    public string ThroughString
    {
      get
      {
        return LazyLoad(ref this._ThroughString, "@ThroughString");
      }
    }

    /// <summary>
    /// Gets The value for SpecifiedSubstepsOnly
    /// Lazily loads @SpecifiedSubstepsOnly from xml node TransData
    /// </summary>
    public bool SpecifiedSubstepsOnly
    {
      get
      {
        return LazyLoad(ref this._SpecifiedSubstepsOnly, "@SpecifiedSubstepsOnly");
      }
    }

    /// <summary>
    /// Gets The value for CapsTransitions
    /// Lazily loads @CapsTransitions from xml node TransData
    /// </summary>
    public bool CapsTransitions
    {
      get
      {
        // CapsTransitions and CapsTransitionsSection are separate attributes, read independently.
        // Setting one in the XML has no effect on the other.
        return LazyLoad(ref this._CapsTransitions, "@CapsTransitions");
      }
    }
    
    /// <summary>
    /// Gets The value for CapsTransitionsSection
    /// Lazily loads @CapsTransitionsSection from xml node TransData
    /// </summary>
    public bool CapsTransitionsSection
    {
      get
      {
        // Read only from this node, independent of CapsTransitions.
        return LazyLoad(ref this._CapsTransitionsSection, "@CapsTransitionsSection");
      }
    }

    /// <summary>
    /// Gets The value for CapTranStep
    /// Lazily loads @CapTranStep from xml node TransData
    /// </summary>
    public bool CapTranStep
    {
      get
      {
        return LazyLoad(ref this._CapTranStep, "@CapTranStep");
      }
    }

    /// <summary>
    /// Gets The value for Underline
    /// Lazily loads @Underline from xml node TransData
    /// </summary>
    public bool Underline
    {
      get
      {
        return LazyLoad(ref this._Underline, "@Underline");
      }
    }

    /// <summary>
    /// Gets The value for TStepNoFlag
    /// Lazily loads @TStepNoFlag from xml node TransData
    /// </summary>
    public bool TStepNoFlag
    {
      get
      {
        return LazyLoad(ref this._TStepNoFlag, "@TStepNoFlag");
      }
    }

    /// <summary>
    /// Gets The value for LowerCaseTranNumber
    /// Lazily loads @LowerCaseTranNumber from xml node TransData
    /// </summary>
    public bool LowerCaseTranNumber
    {
      get
      {
        return LazyLoad(ref this._LowerCaseTranNumber, "@LowerCaseTranNumber");
      }
    }

    /// <summary>
    /// Gets The value for UpcaseTranAnd
    /// Lazily loads @UpcaseTranAnd from xml node TransData
    /// </summary>
    public bool UpcaseTranAnd
    {
      get
      {
        return LazyLoad(ref this._UpcaseTranAnd, "@UpcaseTranAnd");
      }
    }

    /// <summary>
    /// Gets The value for SuppressAndInTran
    /// Lazily loads @SuppressAndInTran from xml node TransData
    /// </summary>
    public bool SuppressAndInTran
    {
      get
      {
        return LazyLoad(ref this._SuppressAndInTran, "@SuppressAndInTran");
      }
    }

    /// <summary>
    /// Gets The value for Cap1stCharTrans
    /// Lazily loads @Cap1stCharTrans from xml node TransData
    /// </summary>
    public bool Cap1stCharTrans
    {
      get
      {
        // Cap1stCharTrans and Cap1stCharTransSection are read independently, and neither is
        // derived from the CapsTransitions flags.
        return LazyLoad(ref this._Cap1stCharTrans, "@Cap1stCharTrans");
      }
    }

    /// <summary>
    /// Gets The value for Cap1stCharTransSection
    /// Lazily loads @Cap1stCharTransSection from xml node TransData
    /// </summary>
    public bool Cap1stCharTransSection
    {
      get
      {
        return LazyLoad(ref this._Cap1stCharTransSection, "@Cap1stCharTransSection");
      }
    }

    /// <summary>
    /// Gets The value for UseTransitionModifier
    /// Lazily loads @UseTransitionModifier from xml node TransData
    /// </summary>
    public bool UseTransitionModifier
    {
      get
      {
        // UseTransitionModifier and UseSpecificTransitionModifier are separate attributes. Neither
        // property reads or implies the other.
        return LazyLoad(ref this._UseTransitionModifier, "@UseTransitionModifier");
      }
    }

    /// <summary>
    /// Gets The value for UseSpecificTransitionModifier
    /// Lazily loads @UseSpecificTransitionModifier from xml node TransData
    /// </summary>
    public bool UseSpecificTransitionModifier
    {
      get
      {
        return LazyLoad(ref this._UseSpecificTransitionModifier, "@UseSpecificTransitionModifier");
      }
    }

    /// <summary>
    /// Gets The value for UseSpecificPageNo
    /// Lazily loads @UseSpecificPageNo from xml node TransData
    /// </summary>
    public bool UseSpecificPageNo
    {
      get
      {
        return LazyLoad(ref this._UseSpecificPageNo, "@UseSpecificPageNo");
      }
    }

    /// <summary>
    /// Gets The value for UseSecTitles
    /// Lazily loads @UseSecTitles from xml node TransData
    /// </summary>
    public bool UseSecTitles
    {
      get
      {
        return LazyLoad(ref this._UseSecTitles, "@UseSecTitles");
      }
    }

    /// <summary>
    /// Gets The value for DoSectionTransitions
    /// Lazily loads @DoSectionTransitions from xml node TransData
    /// </summary>
    public bool DoSectionTransitions
    {
      get
      {
        return LazyLoad(ref this._DoSectionTransitions, "@DoSectionTransitions");
      }
    }

    /// <summary>
    /// Gets The value for NoDefaultSectReq
    /// Lazily loads @NoDefaultSectReq from xml node TransData
    /// </summary>
    public bool NoDefaultSectReq
    {
      get
      {
        return LazyLoad(ref this._NoDefaultSectReq, "@NoDefaultSectReq");
      }
    }

    /// <summary>
    /// Gets The value for AllowTransitionFromSection
    /// Lazily loads @AllowTransitionFromSection from xml node TransData
    /// </summary>
    public bool AllowTransitionFromSection
    {
      get
      {
        return LazyLoad(ref this._AllowTransitionFromSection, "@AllowTransitionFromSection");
      }
    }

    /// <summary>
    /// Gets The value for HardSpTranProcNumb
    /// Lazily loads @HardSpTranProcNumb from xml node TransData
    /// </summary>
    public bool HardSpTranProcNumb
    {
      get
      {
        return LazyLoad(ref this._HardSpTranProcNumb, "@HardSpTranProcNumb");
      }
    }

    /// <summary>
    /// Gets The value for XchngTranSpForHard
    /// Lazily loads @XchngTranSpForHard from xml node TransData
    /// </summary>
    public bool XchngTranSpForHard
    {
      get
      {
        return LazyLoad(ref this._XchngTranSpForHard, "@XchngTranSpForHard");
      }
    }

    /// <summary>
    /// Gets The value for AbsoluteTransitionUpdate
    /// Lazily loads @AbsoluteTransitionUpdate from xml node TransData
    /// </summary>
    public bool AbsoluteTransitionUpdate
    {
      get
      {
        return LazyLoad(ref this._AbsoluteTransitionUpdate, "@AbsoluteTransitionUpdate");
      }
    }

    /// <summary>
    /// Gets The value for LowerCaseStepInTran
    /// Lazily loads @LowerCaseStepInTran from xml node TransData
    /// </summary>
    public bool LowerCaseStepInTran
    {
      get
      {
        return LazyLoad(ref this._LowerCaseStepInTran, "@LowerCaseStepInTran");
      }
    }

    /// <summary>
    /// Gets The value for BoldTransition
    /// Lazily loads @BoldTransition from xml node TransData
    /// </summary>
    public bool BoldTransition
    {
      get
      {
        // BoldTransition and BoldTransitionExceptHLS are separate attributes, and each property
        // returns only its own.
        return LazyLoad(ref this._BoldTransition, "@BoldTransition");
      }
    }

    /// <summary>
    /// Gets The value for BoldTransitionExceptHLS
    /// Lazily loads @BoldTransitionExceptHLS from xml node TransData
    /// </summary>
    public bool BoldTransitionExceptHLS
    {
      get
      {
        return LazyLoad(ref this._BoldTransitionExceptHLS, "@BoldTransitionExceptHLS");
      }
    }

    /// <summary>
    /// Gets The value for AdjustStepTransitionText
    /// Lazily loads @AdjustStepTransitionText from xml node TransData
    /// </summary>
    public bool AdjustStepTransitionText
    {
      get
      {
        return LazyLoad(ref this._AdjustStepTransitionText, "@AdjustStepTransitionText");
      }
    }
    #endregion
  }
}
