using System;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// FormatData/SectData: how sections are numbered, titled and laid out, and the words replaced
    /// in their text.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SectData : obvolorFormatItem
    {
        public SectData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _DefaultNoSubAutoIndent, _TurnOffReplaceWords, _ReplaceWordsInROs;
        private SectionNumber _SectionNumber;
        private SectionHeader _SectionHeader;
        private StepSectionData _StepSectionData;
        private MetaSectionList _MetaSectionList;
        private ReplaceStrList _ReplaceStrList;
        public bool DefaultNoSubAutoIndent { get { return LazyLoad(ref _DefaultNoSubAutoIndent, "@DefaultNoSubAutoIndent"); } }
        public bool TurnOffReplaceWords { get { return LazyLoad(ref _TurnOffReplaceWords, "@TurnOffReplaceWords"); } }
        public bool ReplaceWordsInROs { get { return LazyLoad(ref _ReplaceWordsInROs, "@ReplaceWordsInROs"); } }
        public SectionNumber SectionNumber { get { return _SectionNumber ?? (_SectionNumber = new SectionNumber(SelectSingleNode("SectionNumber"))); } }
        public SectionHeader SectionHeader { get { return _SectionHeader ?? (_SectionHeader = new SectionHeader(SelectSingleNode("SectionHeader"))); } }
        public StepSectionData StepSectionData { get { return _StepSectionData ?? (_StepSectionData = new StepSectionData(SelectSingleNode("StepSectionData"))); } }
        public MetaSectionList MetaSectionList { get { return _MetaSectionList ?? (_MetaSectionList = new MetaSectionList(SelectNodes("MetaSectionData/MetaSection"), MyFormat)); } }
        public ReplaceStrList ReplaceStrList { get { return _ReplaceStrList ?? (_ReplaceStrList = new ReplaceStrList(SelectNodes("ReplaceStrData/ReplaceStr"))); } }
    }

    /// <summary>
    /// SectData/SectionNumber: the section number's font and level.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SectionNumber : obvolorFormatItem
    {
        public SectionNumber(XmlNode xmlNode) : base(xmlNode) { }
        private VE_Font _Font;
        private LazyLoad<int?> _Level;
        private LazyLoad<bool> _Level0Big;
        public VE_Font Font { get { return _Font ?? (_Font = new VE_Font(XmlNode)); } }
        public int? Level { get { return LazyLoad(ref _Level, "@Level"); } }
        /// <summary>
        /// A top-level section's number is printed large.
        /// </summary>
        public bool Level0Big { get { return LazyLoad(ref _Level0Big, "@Level0Big"); } }
    }

    /// <summary>
    /// SectData/SectionHeader: the section title's font.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SectionHeader : obvolorFormatItem
    {
        public SectionHeader(XmlNode xmlNode) : base(xmlNode) { }
        private VE_Font _Font;
        public VE_Font Font { get { return _Font ?? (_Font = new VE_Font(XmlNode)); } }
    }

    /// <summary>
    /// SectData/StepSectionData: settings of step sections.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StepSectionData : obvolorFormatItem
    {
        public StepSectionData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _FortranFormatNumbers, _OnlyBulletSameCautionNoteType;
        private LazyLoad<string> _IdentB;
        private StepSectionLayoutData _StepSectionLayoutData;
        private StepSectionPrintData _StepSectionPrintData;
        private UnderlineTerminateList _UnderlineTerminateList;
        /// <summary>
        /// Numbers such as 1.0E-3 are kept as written instead of being formatted.
        /// </summary>
        public bool FortranFormatNumbers { get { return LazyLoad(ref _FortranFormatNumbers, "@FortranFormatNumbers"); } }
        public bool OnlyBulletSameCautionNoteType { get { return LazyLoad(ref _OnlyBulletSameCautionNoteType, "@OnlyBulletSameCautionNoteType"); } }
        /// <summary>
        /// The bullet text put after a step tab.
        /// </summary>
        public string IdentB { get { return LazyLoad(ref _IdentB, "@IdentB"); } }
        public StepSectionLayoutData StepSectionLayoutData { get { return _StepSectionLayoutData ?? (_StepSectionLayoutData = new StepSectionLayoutData(SelectSingleNode("StepSectionLayoutData"))); } }
        public StepSectionPrintData StepSectionPrintData { get { return _StepSectionPrintData ?? (_StepSectionPrintData = new StepSectionPrintData(SelectSingleNode("StepSectionPrintData"))); } }
        /// <summary>
        /// Texts at which underlining of a step's text stops.
        /// </summary>
        public UnderlineTerminateList UnderlineTerminateList { get { return _UnderlineTerminateList ?? (_UnderlineTerminateList = new UnderlineTerminateList(SelectNodes("UnderlineTerminateList/UnderlineTerminate"))); } }
    }

    /// <summary>
    /// StepSectionData/StepSectionLayoutData.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StepSectionLayoutData : obvolorFormatItem
    {
        public StepSectionLayoutData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<int?> _PMode;
        private LazyLoad<bool> _BreakOnSections, _TieTabToLevel;
        private LazyLoad<float?> _TabPtsPerChar;
        private LazyLoad<string> _BoxLeftAdj;
        /// <summary>
        /// Column mode of the steps: 1 to 4 columns, 0 or missing for one.
        /// </summary>
        public int? PMode { get { return LazyLoad(ref _PMode, "@PMode"); } }
        /// <summary>
        /// Each section starts on a new page.
        /// </summary>
        public bool BreakOnSections { get { return LazyLoad(ref _BreakOnSections, "@BreakOnSections"); } }
        public bool TieTabToLevel { get { return LazyLoad(ref _TieTabToLevel, "@TieTabToLevel"); } }
        public float? TabPtsPerChar { get { return LazyLoad(ref _TabPtsPerChar, "@TabPtsPerChar"); } }
        /// <summary>
        /// Points the boxes are moved right, as text.
        /// </summary>
        public string BoxLeftAdj { get { return LazyLoad(ref _BoxLeftAdj, "@BoxLeftAdj"); } }
    }

    /// <summary>
    /// StepSectionData/StepSectionPrintData.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StepSectionPrintData : obvolorFormatItem
    {
        public StepSectionPrintData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _DiffContActBox;
        /// <summary>
        /// Continuous-action boxes are drawn differently from other boxes.
        /// </summary>
        public bool DiffContActBox { get { return LazyLoad(ref _DiffContActBox, "@DiffContActBox"); } }
    }

    /// <summary>
    /// A word replaced in step text: SectData/ReplaceStrData/ReplaceStr Flag=".." ReplaceWord=".." ReplaceWith="..".
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ReplaceStr : obvolorFormatItem
    {
        public ReplaceStr(XmlNode xmlNode) : base(xmlNode) { }
        public ReplaceStr() { }
        private LazyLoad<E_ReplaceFlags?> _Flag;
        private LazyLoad<string> _ReplaceWord, _ReplaceWith;
        /// <summary>
        /// Where the replacement applies, e.g. Flag="High, RNO, Caution".
        /// </summary>
        public E_ReplaceFlags? Flag { get { return LazyLoad<E_ReplaceFlags>(ref _Flag, "@Flag"); } }
        public string ReplaceWord { get { return LazyLoad(ref _ReplaceWord, "@ReplaceWord"); } }
        public string ReplaceWith { get { return LazyLoad(ref _ReplaceWith, "@ReplaceWith"); } }
        public override string ToString() { return ReplaceWord; }
    }
    [TypeConverter(typeof(obvolorListConverter<ReplaceStrList, ReplaceStr>))]
    public class ReplaceStrList : obvolorFormatList<ReplaceStr>
    {
        public ReplaceStrList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }

    /// <summary>
    /// StepSectionData/UnderlineTerminateList/UnderlineTerminate Text="..".
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UnderlineTerminate : obvolorFormatItem
    {
        public UnderlineTerminate(XmlNode xmlNode) : base(xmlNode) { }
        public UnderlineTerminate() { }
        private LazyLoad<string> _Text;
        public string Text { get { return LazyLoad(ref _Text, "@Text"); } }
        public override string ToString() { return Text; }
    }
    [TypeConverter(typeof(obvolorListConverter<UnderlineTerminateList, UnderlineTerminate>))]
    public class UnderlineTerminateList : obvolorFormatList<UnderlineTerminate>
    {
        public UnderlineTerminateList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }
}
