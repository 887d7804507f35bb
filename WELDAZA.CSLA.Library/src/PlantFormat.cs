using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A format's plant-format XML: &lt;PlantFormat&gt;&lt;FormatData .../&gt;&lt;PageStyles/&gt;&lt;DocStyles/&gt;&lt;/PlantFormat&gt;.
    /// The document is read on first use.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PlantFormat
    {
        private IFormatOrFormatInfo _MyFormat;
        public IFormatOrFormatInfo MyFormat { get { return _MyFormat; } }
        public PlantFormat(IFormatOrFormatInfo format)
        {
            _MyFormat = format;
        }
        private obvolorFormatDocument _XmlDoc;
        internal obvolorFormatDocument XmlDoc
        {
            get { return _XmlDoc ?? (_XmlDoc = new obvolorFormatDocument(_MyFormat)); }
        }
        private FormatData _FormatData;
        public FormatData FormatData
        {
            get { return _FormatData ?? (_FormatData = new FormatData(obvolorFormatDocument.LookupSingleNode(XmlDoc.DocumentElement, "FormatData"))); }
        }
        private DocStyles _DocStyles;
        public DocStyles DocStyles
        {
            get { return _DocStyles ?? (_DocStyles = new DocStyles(obvolorFormatDocument.LookupSingleNode(XmlDoc.DocumentElement, "DocStyles"))); }
        }
        /// <summary>
        /// True when an item of one of the page styles prints the token, e.g. "{REVIEWDATE}".
        /// </summary>
        public bool HasPageListToken(string token)
        {
            XmlNodeList items = obvolorFormatDocument.LookupNodes(XmlDoc.DocumentElement, "PageStyles/PageStyle/Item");
            foreach (XmlElement xe in items)
                if (xe.GetAttribute("Token").Contains(token)) return true;
            return false;
        }
        public override string ToString()
        {
            return _MyFormat == null ? base.ToString() : _MyFormat.FullName;
        }
    }

    /// <summary>
    /// The FormatData element: the format's settings for the whole procedure.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FormatData : obvolorFormatItem
    {
        public FormatData(XmlNode xmlNode) : base(xmlNode) { }
        private VE_Font _Font;
        private LazyLoad<E_PurchaseOptions?> _PurchaseOptions;
        private LazyLoad<bool> _NewTemplateFormat;
        private PrintData _PrintData;
        private ProcData _ProcData;
        private SectData _SectData;
        private StepDataList _StepDataList;
        private BoxList _BoxList;
        private TransData _TransData;
        private ROData _ROData;
        private TemplateList _Templates;
        private SI _SI;
        private SymbolList _SymbolList;

        [Category("Font")]
        [Description("Default font of the format")]
        public VE_Font Font { get { return _Font ?? (_Font = new VE_Font(XmlNode)); } }
        /// <summary>
        /// The options this plant bought, e.g. PurchaseOptions="EnhancedDeviations, EnhancedBackgrounds".
        /// </summary>
        public E_PurchaseOptions? PurchaseOptions { get { return LazyLoad<E_PurchaseOptions>(ref _PurchaseOptions, "@PurchaseOptions"); } }
        /// <summary>
        /// With the new template format, a template step takes the text it is given rather than
        /// the template's own text.
        /// </summary>
        public bool NewTemplateFormat { get { return LazyLoad(ref _NewTemplateFormat, "@NewTemplateFormat"); } }
        public PrintData PrintData { get { return _PrintData ?? (_PrintData = new PrintData(SelectSingleNode("PrintData"))); } }
        public ProcData ProcData { get { return _ProcData ?? (_ProcData = new ProcData(SelectSingleNode("ProcData"))); } }
        public SectData SectData { get { return _SectData ?? (_SectData = new SectData(SelectSingleNode("SectData"))); } }
        public StepDataList StepDataList { get { return _StepDataList ?? (_StepDataList = new StepDataList(SelectNodes("StepData/Step"), MyFormat)); } }
        public BoxList BoxList { get { return _BoxList ?? (_BoxList = new BoxList(SelectNodes("BoxData/Box"), MyFormat)); } }
        public TransData TransData { get { return _TransData ?? (_TransData = new TransData(SelectSingleNode("TransData"))); } }
        public ROData ROData { get { return _ROData ?? (_ROData = new ROData(SelectSingleNode("ROData"))); } }
        public TemplateList Templates { get { return _Templates ?? (_Templates = new TemplateList(SelectNodes("Templates/Template"))); } }
        /// <summary>
        /// The dialog of folder and procedure-set specific information (null when the format has none).
        /// </summary>
        public SI SI
        {
            get
            {
                if (_SI == null)
                {
                    XmlNode xn = SelectSingleNode("SI");
                    if (xn != null) _SI = new SI(xn);
                }
                return _SI;
            }
        }
        public SymbolList SymbolList { get { return _SymbolList ?? (_SymbolList = new SymbolList(SelectNodes("SymbolData/Symbol"))); } }

        /// <summary>
        /// The step type whose parent type is "Base" that the given type descends from (the type
        /// itself when it is one).
        /// </summary>
        public StepData StepTopUnderBase(StepData sd, int formatStepType)
        {
            StepData top = sd ?? StepDataList[formatStepType];
            for (int depth = 0; top != null && depth < 50; depth++)
            {
                if (top.ParentType == null || top.ParentType == "Base") return top;
                StepData parent = StepDataList[top.ParentType];
                if (parent == null) return top;
                top = parent;
            }
            return top;
        }
        /// <summary>
        /// The step types in the edit menu that descend from topType (itself included): their menu
        /// text (the RNO text for an item in the right-hand column) and index. curIndex is set to
        /// the position of curType in the result, -1 when it is not there.
        /// </summary>
        public List<StepDataRetval> StepGetLevelTypes(bool alwaysAdd, StepData topType, ref int curIndex, string curType, ItemInfo itemInfo)
        {
            List<StepDataRetval> result = new List<StepDataRetval>();
            bool rno = itemInfo != null && itemInfo.IsInRNO;
            foreach (StepData sd in StepDataList)
            {
                if (sd.Inactive || !DescendsFrom(sd, topType)) continue;
                TypeMenu tm = sd.StepEditData.TypeMenu;
                bool inMenu = rno ? tm.RnoInMenu : tm.InMenu;
                if (!inMenu && !alwaysAdd) continue;
                string name = (rno && tm.RnoMenuItem != null) ? tm.RnoMenuItem : (tm.MenuItem ?? sd.Type);
                if (sd.Type == curType) curIndex = result.Count;
                result.Add(new StepDataRetval(name, sd.Index ?? 0));
            }
            return result;
        }
        private bool DescendsFrom(StepData sd, StepData topType)
        {
            for (int depth = 0; sd != null && depth < 50; depth++)
            {
                if (sd.Type == topType.Type) return true;
                if (sd.ParentType == null || sd.ParentType == "Base") return false;
                sd = StepDataList[sd.ParentType];
            }
            return false;
        }
    }

    /// <summary>
    /// FormatData/PrintData: print options.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PrintData : obvolorFormatItem
    {
        public PrintData(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<bool> _AllowDuplex, _DoRevDate, _RevDateWithForwardSlash, _WCNTraining;
        private LazyLoad<string> _SlashReplace;
        public bool AllowDuplex { get { return LazyLoad(ref _AllowDuplex, "@AllowDuplex"); } }
        /// <summary>
        /// The revision number is printed with its date, as "rev/date".
        /// </summary>
        public bool DoRevDate { get { return LazyLoad(ref _DoRevDate, "@DoRevDate"); } }
        /// <summary>
        /// As DoRevDate with a backslash, "rev\date".
        /// </summary>
        public bool RevDateWithForwardSlash { get { return LazyLoad(ref _RevDateWithForwardSlash, "@RevDateWithForwardSlash"); } }
        public bool WCNTraining { get { return LazyLoad(ref _WCNTraining, "@WCNTraining"); } }
        /// <summary>
        /// Text put in place of a slash in procedure numbers used as file names.
        /// </summary>
        public string SlashReplace { get { return LazyLoad(ref _SlashReplace, "@SlashReplace"); } }
    }

    /// <summary>
    /// One template step, FormatData/Templates/Template: its level, step type and text.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Template : obvolorFormatItem
    {
        public Template(XmlNode xmlNode) : base(xmlNode) { }
        public Template() { }
        private LazyLoad<int?> _level, _type;
        private LazyLoad<string> _text;
        public int level { get { return LazyLoad(ref _level, "@level") ?? 0; } }
        public int type { get { return LazyLoad(ref _type, "@type") ?? 0; } }
        public string text { get { return LazyLoad(ref _text, "@text"); } }
        public override string ToString() { return string.Format("{0} {1} {2}", level, type, text); }
    }
    [TypeConverter(typeof(obvolorListConverter<TemplateList, Template>))]
    public class TemplateList : obvolorFormatList<Template>
    {
        public TemplateList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }

    /// <summary>
    /// A symbol offered in the editor and search, FormatData/SymbolData/Symbol.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Symbol : obvolorFormatItem
    {
        public Symbol(XmlNode xmlNode) : base(xmlNode) { }
        public Symbol() { }
        private LazyLoad<int?> _Unicode;
        private LazyLoad<string> _Desc;
        public int? Unicode { get { return LazyLoad(ref _Unicode, "@Unicode"); } }
        public string Desc { get { return LazyLoad(ref _Desc, "@Desc"); } }
        public override string ToString() { return Desc; }
    }
    [TypeConverter(typeof(obvolorListConverter<SymbolList, Symbol>))]
    public class SymbolList : obvolorFormatList<Symbol>
    {
        public SymbolList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }

    /// <summary>
    /// A dialog of extra information: FormatData/SI for folders and procedure sets,
    /// FormatData/ProcData/PSI for procedures. Its Label and Field children lay it out; the values
    /// are kept in the config under the SI or PSI group, one item per field name.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SI : obvolorFormatItem
    {
        public SI(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<string> _Caption, _ButtonsOnBottom;
        private LazyLoad<int?> _x, _y;
        private SILabelList _LabelList;
        private SIFieldList _FieldList;
        public string Caption { get { return LazyLoad(ref _Caption, "@Caption"); } }
        public string ButtonsOnBottom { get { return LazyLoad(ref _ButtonsOnBottom, "@ButtonsOnBottom"); } }
        public int? x { get { return LazyLoad(ref _x, "@x"); } }
        public int? y { get { return LazyLoad(ref _y, "@y"); } }
        public SILabelList LabelList { get { return _LabelList ?? (_LabelList = new SILabelList(SelectNodes("Label"))); } }
        public SIFieldList FieldList { get { return _FieldList ?? (_FieldList = new SIFieldList(SelectNodes("Field"))); } }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PSI : SI
    {
        public PSI(XmlNode xmlNode) : base(xmlNode) { }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SILabel : obvolorFormatItem
    {
        public SILabel(XmlNode xmlNode) : base(xmlNode) { }
        public SILabel() { }
        private LazyLoad<string> _text;
        private LazyLoad<int?> _x, _y, _width, _height;
        public string text { get { return LazyLoad(ref _text, "@text"); } }
        public int? x { get { return LazyLoad(ref _x, "@x"); } }
        public int? y { get { return LazyLoad(ref _y, "@y"); } }
        public int? width { get { return LazyLoad(ref _width, "@width"); } }
        public int? height { get { return LazyLoad(ref _height, "@height"); } }
    }
    public class SILabelList : obvolorFormatList<SILabel>
    {
        public SILabelList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }
    /// <summary>
    /// A field: type "text" (an edit box) or "logical" (a check box stored as Y or N).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SIField : SILabel
    {
        public SIField(XmlNode xmlNode) : base(xmlNode) { }
        public SIField() { }
        private LazyLoad<string> _name, _type;
        public string name { get { return LazyLoad(ref _name, "@name"); } }
        public string type { get { return LazyLoad(ref _type, "@type"); } }
    }
    public class SIFieldList : obvolorFormatList<SIField>
    {
        public SIFieldList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }
}
