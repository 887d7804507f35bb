using System;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// FormatData/ProcData: settings of whole procedures: change bars, check-offs and the procedure
    /// specific information dialog.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ProcData : obvolorFormatItem
    {
        public ProcData(XmlNode xmlNode) : base(xmlNode) { }
        private ChangeBarData _ChangeBarData;
        private CheckOffData _CheckOffData;
        private PSI _PSI;
        public ChangeBarData ChangeBarData { get { return _ChangeBarData ?? (_ChangeBarData = new ChangeBarData(SelectSingleNode("ChangeBarData"))); } }
        public CheckOffData CheckOffData { get { return _CheckOffData ?? (_CheckOffData = new CheckOffData(SelectSingleNode("CheckOffData"))); } }
        /// <summary>
        /// The procedure specific information dialog, null when the format has none.
        /// </summary>
        public PSI PSI
        {
            get
            {
                if (_PSI == null)
                {
                    XmlNode xn = SelectSingleNode("PSI");
                    if (xn != null) _PSI = new PSI(xn);
                }
                return _PSI;
            }
        }
    }

    /// <summary>
    /// ProcData/ChangeBarData: where change bars go and what text they carry by default.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChangeBarData : obvolorFormatItem
    {
        public ChangeBarData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _AbsoluteFixedChangeColumn, _ChangeIds;
        private LazyLoad<int?> _FixedChangeColumn;
        private LazyLoad<string> _ChangeBarMessage, _DefaultCBLoc;
        /// <summary>
        /// Change bars always go in FixedChangeColumn.
        /// </summary>
        public bool AbsoluteFixedChangeColumn { get { return LazyLoad(ref _AbsoluteFixedChangeColumn, "@AbsoluteFixedChangeColumn"); } }
        public int? FixedChangeColumn { get { return LazyLoad(ref _FixedChangeColumn, "@FixedChangeColumn"); } }
        /// <summary>
        /// The columns of the change bar locations, space separated, in PrintChangeBarLoc order.
        /// </summary>
        public string DefaultCBLoc { get { return LazyLoad(ref _DefaultCBLoc, "@DefaultCBLoc"); } }
        /// <summary>
        /// The default text: ChgID, DateAndChgID, None, RevNum, or user text.
        /// </summary>
        public string ChangeBarMessage { get { return LazyLoad(ref _ChangeBarMessage, "@ChangeBarMessage"); } }
        /// <summary>
        /// Steps carry a change ID.
        /// </summary>
        public bool ChangeIds { get { return LazyLoad(ref _ChangeIds, "@ChangeIds"); } }
    }

    /// <summary>
    /// ProcData/CheckOffData: the check-offs (sign-off marks) steps can have, and their headings.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CheckOffData : obvolorFormatItem
    {
        public CheckOffData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _CheckOffOnHLSOnly, _CheckoffOnSubStepsOnly;
        private LazyLoad<string> _Menu;
        private CheckOffList _CheckOffList;
        private CheckOffHeaderList _CheckOffHeaderList;
        public bool CheckOffOnHLSOnly { get { return LazyLoad(ref _CheckOffOnHLSOnly, "@CheckOffOnHLSOnly"); } }
        public bool CheckoffOnSubStepsOnly { get { return LazyLoad(ref _CheckoffOnSubStepsOnly, "@CheckoffOnSubStepsOnly"); } }
        /// <summary>
        /// "Signoff" when the menu lists sign-offs rather than check-offs.
        /// </summary>
        public string Menu { get { return LazyLoad(ref _Menu, "@Menu"); } }
        /// <summary>Null when the format (and those it inherits from) has no check-off data, as its callers test.</summary>
        public CheckOffList CheckOffList { get { return _CheckOffList ?? (XmlNode == null ? null : (_CheckOffList = new CheckOffList(SelectNodes("CheckOffList/CheckOff"), MyFormat))); } }
        public CheckOffHeaderList CheckOffHeaderList { get { return _CheckOffHeaderList ?? (_CheckOffHeaderList = new CheckOffHeaderList(SelectNodes("CheckOffHeaderList/CheckOffHeader"), MyFormat)); } }
    }

    /// <summary>
    /// CheckOffData/CheckOffList/CheckOff Index=".." MenuItem="..".
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CheckOff : obvolorFormatItem, IObvolorIndexedFormatItem
    {
        public CheckOff(XmlNode xmlNode) : base(xmlNode) { }
        public CheckOff() { }
        private LazyLoad<int?> _Index;
        private LazyLoad<string> _MenuItem;
        public int? Index { get { return LazyLoad(ref _Index, "@Index"); } }
        public string MenuItem { get { return LazyLoad(ref _MenuItem, "@MenuItem"); } }
        public override string ToString() { return MenuItem; }
    }
    [TypeConverter(typeof(obvolorIndexedListConverter<CheckOffList, CheckOff>))]
    public class CheckOffList : obvolorIndexedFormatList<CheckOff>
    {
        public CheckOffList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat) : base(xmlNodeList, myFormat) { }
    }

    /// <summary>
    /// CheckOffData/CheckOffHeaderList/CheckOffHeader Index=".." CheckOffHeading="..".
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CheckOffHeader : obvolorFormatItem, IObvolorIndexedFormatItem
    {
        public CheckOffHeader(XmlNode xmlNode) : base(xmlNode) { }
        public CheckOffHeader() { }
        private LazyLoad<int?> _Index;
        private LazyLoad<string> _CheckOffHeading;
        public int? Index { get { return LazyLoad(ref _Index, "@Index"); } }
        public string CheckOffHeading { get { return LazyLoad(ref _CheckOffHeading, "@CheckOffHeading"); } }
        public override string ToString() { return CheckOffHeading; }
    }
    [TypeConverter(typeof(obvolorIndexedListConverter<CheckOffHeaderList, CheckOffHeader>))]
    public class CheckOffHeaderList : obvolorIndexedFormatList<CheckOffHeader>
    {
        public CheckOffHeaderList(XmlNodeList xmlNodeList, IFormatOrFormatInfo myFormat) : base(xmlNodeList, myFormat) { }
    }
}
