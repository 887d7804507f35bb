using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one procedure set's (DocVersion's) Config XML to a property grid. A setting the set
    /// lacks is taken from its folder and the folder's parents. For a multi-unit set, each unit is a
    /// &lt;Slaves&gt;&lt;Slave index="n" Name=".." Number=".." .../&gt;&lt;/Slaves&gt; element; the Unit_*
    /// properties read the unit chosen by SelectedSlave, or the &lt;Unit&gt; group when none is.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DocVersionConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private DocVersion _DocVersion;
        private DocVersionInfo _DocVersionInfo;
        internal override bool IsReadOnly { get { return _DocVersion == null; } }
        [Browsable(false)]
        public bool ParentLookup
        {
            get { return _Xp.ParentLookup; }
            set { _Xp.ParentLookup = value; }
        }
        private bool _SaveChangesToDocVersionConfig = true;
        /// <summary>
        /// While false, changes are kept here and not handed on to the owner through PropertyChanged.
        /// </summary>
        [Browsable(false)]
        public bool SaveChangesToDocVersionConfig
        {
            get { return _SaveChangesToDocVersionConfig; }
            set { _SaveChangesToDocVersionConfig = value; }
        }
        private void Changed(string propertyName)
        {
            if (_SaveChangesToDocVersionConfig) OnPropertyChanged(propertyName);
        }
        public DocVersionConfig(DocVersion docVersion)
        {
            _DocVersion = docVersion;
            _Xp = new XMLProperties(docVersion.Config);
            _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        public DocVersionConfig(DocVersionInfo docVersionInfo)
        {
            _DocVersionInfo = docVersionInfo;
            _Xp = new XMLProperties(docVersionInfo.Config);
            _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        /// <summary>
        /// From Config text alone: only this text's own values are seen.
        /// </summary>
        public DocVersionConfig(string xml)
        {
            _Xp = new XMLProperties(xml);
        }
        private string Xp_LookInAncestor(object sender, XMLPropertiesArgs args)
        {
            if (!args.AncestorLookup && !ParentLookup) return string.Empty;
            FolderInfo fi = (_DocVersion != null) ? (_DocVersion.MyFolder == null ? null : _DocVersion.MyFolder.MyFolderInfo) : _DocVersionInfo.MyFolder;
            while (fi != null)
            {
                string val = fi.FolderConfig.GetValue(args.Group, args.Item);
                if (val != string.Empty) return val;
                fi = fi.MyParent;
            }
            return string.Empty;
        }
        public string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }
        public void SetValue(string group, string item, string newvalue)
        {
            _Xp[group, item] = newvalue;
            Changed(group + "_" + item);
        }
        [Browsable(false)]
        public DocVersion MyDocVersion { get { return _DocVersion; } }

        #region Units
        private int _SelectedSlave = 0;
        /// <summary>
        /// The unit (1..MaxSlaveIndex) whose values the Unit_* properties give; 0 for none.
        /// </summary>
        [Browsable(false)]
        public int SelectedSlave
        {
            get { return _SelectedSlave; }
            set { _SelectedSlave = value; }
        }
        [Browsable(false)]
        public int Unit_Count { get { return _Xp.SlaveNodes.Count; } }
        [Browsable(false)]
        public int MaxSlaveIndex
        {
            get
            {
                int max = 0;
                foreach (XmlNode xn in _Xp.SlaveNodes)
                {
                    int i = IntValue(((XmlElement)xn).GetAttribute("index"));
                    if (i > max) max = i;
                }
                return max;
            }
        }
        /// <summary>
        /// The selected unit's value, falling back to the Unit group's; a unit that is not defined
        /// throws.
        /// </summary>
        private string UnitValue(string item)
        {
            if (_SelectedSlave > 0)
            {
                string val = _Xp.SlaveValue(_SelectedSlave, item);
                if (val != string.Empty) return val;
            }
            return _Xp["Unit", item];
        }
        private void SetUnitValue(string item, string value, string propertyName)
        {
            if (_SelectedSlave > 0) _Xp.SetSlaveValue(_SelectedSlave, item, value);
            else _Xp["Unit", item] = value;
            Changed(propertyName);
        }
        /// <summary>
        /// The selected unit's own name, without the Unit group's; empty for a deleted unit.
        /// </summary>
        [Browsable(false)]
        public string Unit_OwnName { get { return _Xp.SlaveValue(_SelectedSlave, "Name"); } }
        [Category("Unit")]
        [DisplayName("Name")]
        [Description("Unit Name")]
        public string Unit_Name { get { return UnitValue("Name"); } set { SetUnitValue("Name", value, "Unit_Name"); } }
        [Category("Unit")]
        [DisplayName("Number")]
        [Description("Unit Number")]
        public string Unit_Number { get { return UnitValue("Number"); } set { SetUnitValue("Number", value, "Unit_Number"); } }
        [Category("Unit")]
        [DisplayName("ID")]
        [Description("Unit ID")]
        public string Unit_ID { get { return UnitValue("ID"); } set { SetUnitValue("ID", value, "Unit_ID"); } }
        [Category("Unit")]
        [DisplayName("Text")]
        [Description("Unit Text")]
        public string Unit_Text { get { return UnitValue("Text"); } set { SetUnitValue("Text", value, "Unit_Text"); } }
        [Category("Unit")]
        [DisplayName("Procedure Number Mask")]
        [Description("Procedure number for this unit; # stands for the procedure's own number")]
        public string Unit_ProcedureNumber { get { return UnitValue("ProcedureNumber"); } set { SetUnitValue("ProcedureNumber", value, "Unit_ProcedureNumber"); } }
        [Category("Unit")]
        [DisplayName("Procedure Set ID")]
        [Description("Procedure Set ID")]
        public string Unit_ProcedureSetID { get { return UnitValue("ProcedureSetID"); } set { SetUnitValue("ProcedureSetID", value, "Unit_ProcedureSetID"); } }
        [Category("Unit")]
        [DisplayName("Procedure Set Name")]
        [Description("Procedure Set Name")]
        public string Unit_ProcedureSetName { get { return UnitValue("ProcedureSetName"); } set { SetUnitValue("ProcedureSetName", value, "Unit_ProcedureSetName"); } }
        [Category("Unit")]
        [DisplayName("Other Unit ID")]
        [Description("ID of the other unit")]
        public string Other_Unit_ID { get { return UnitValue("OtherID"); } set { SetUnitValue("OtherID", value, "Other_Unit_ID"); } }
        [Category("Unit")]
        [DisplayName("Other Unit Name")]
        [Description("Name of the other unit")]
        public string Other_Unit_Name { get { return UnitValue("OtherName"); } set { SetUnitValue("OtherName", value, "Other_Unit_Name"); } }
        [Category("Unit")]
        [DisplayName("Other Unit Text")]
        [Description("Text of the other unit")]
        public string Other_Unit_Text { get { return UnitValue("OtherText"); } set { SetUnitValue("OtherText", value, "Other_Unit_Text"); } }
        [Category("Unit")]
        [DisplayName("Other Unit Number")]
        [Description("Number of the other unit")]
        public string Other_Unit_Number { get { return UnitValue("OtherNumber"); } set { SetUnitValue("OtherNumber", value, "Other_Unit_Number"); } }
        #endregion

        [Category("Referenced Objects")]
        [DisplayName("Graphics Prefix")]
        [Description("Graphics Prefix")]
        public string RODefaults_graphicsprefix
        {
            get { return _Xp["RODefaults", "Graphicsprefix"]; }
            set { _Xp["RODefaults", "Graphicsprefix"] = value; Changed("RODefaults_graphicsprefix"); }
        }
        [Category("Referenced Objects")]
        [DisplayName("Setpoint Prefix")]
        [Description("Setpoint Prefix")]
        public string RODefaults_setpointprefix
        {
            get { return _Xp["RODefaults", "Setpointprefix"]; }
            set { _Xp["RODefaults", "Setpointprefix"] = value; Changed("RODefaults_setpointprefix"); }
        }

        #region Print
        [Category("Print Settings")]
        [DisplayName("Watermark")]
        [Description("Watermark")]
        public PrintWatermark Print_Watermark
        {
            get { return EnumValue<PrintWatermark>(_Xp["PrintSettings", "Watermark"]); }
            set { _Xp["PrintSettings", "Watermark"] = ((int)value).ToString(); Changed("Print_Watermark"); }
        }
        [Category("Print Settings")]
        [DisplayName("Disable Automatic Duplexing")]
        [Description("Disable Automatic Duplexing")]
        public bool Print_DisableDuplex
        {
            get { return BoolValue(_Xp["PrintSettings", "disableduplex"]); }
            set { _Xp["PrintSettings", "disableduplex"] = value ? "True" : "False"; Changed("Print_DisableDuplex"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar")]
        [Description("Change Bar Use")]
        public PrintChangeBar Print_ChangeBar
        {
            get { return EnumValue<PrintChangeBar>(_Xp["PrintSettings", "ChangeBar"]); }
            set { _Xp["PrintSettings", "ChangeBar"] = ((int)value).ToString(); Changed("Print_ChangeBar"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar Location")]
        [Description("Change Bar Location")]
        public PrintChangeBarLoc Print_ChangeBarLoc
        {
            get { return EnumValue<PrintChangeBarLoc>(_Xp["PrintSettings", "ChangeBarLoc"]); }
            set { _Xp["PrintSettings", "ChangeBarLoc"] = ((int)value).ToString(); Changed("Print_ChangeBarLoc"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar Text")]
        [Description("Change Bar Text")]
        public PrintChangeBarText Print_ChangeBarText
        {
            get { return EnumValue<PrintChangeBarText>(_Xp["PrintSettings", "ChangeBarText"]); }
            set { _Xp["PrintSettings", "ChangeBarText"] = ((int)value).ToString(); Changed("Print_ChangeBarText"); }
        }
        [Category("Print Settings")]
        [DisplayName("User Change Bar Message1")]
        [Description("User Change Bar Message1")]
        public string Print_UserCBMess1
        {
            get { return _Xp["PrintSettings", "usercbmess1"]; }
            set { _Xp["PrintSettings", "usercbmess1"] = value; Changed("Print_UserCBMess1"); }
        }
        [Category("Print Settings")]
        [DisplayName("User Change Bar Message2")]
        [Description("User Change Bar Message2")]
        public string Print_UserCBMess2
        {
            get { return _Xp["PrintSettings", "usercbmess2"]; }
            set { _Xp["PrintSettings", "usercbmess2"] = value; Changed("Print_UserCBMess2"); }
        }
        [Category("Print Settings")]
        [DisplayName("PDF Location")]
        [Description("Folder the PDF files are written to")]
        public string Print_PDFLocation
        {
            get { return _Xp["PrintSettings", "PDFLocation"]; }
            set { _Xp["PrintSettings", "PDFLocation"] = value; Changed("Print_PDFLocation"); }
        }
        [Category("Print Settings")]
        [DisplayName("PDF File Prefix")]
        [Description("PDF File Prefix")]
        public string Print_PDFFilePrefix
        {
            get { return _Xp["PrintSettings", "PDFFilePrefix"]; }
            set { _Xp["PrintSettings", "PDFFilePrefix"] = value; Changed("Print_PDFFilePrefix"); }
        }
        [Category("Print Settings")]
        [DisplayName("PDF File Suffix")]
        [Description("PDF File Suffix")]
        public string Print_PDFFileSuffix
        {
            get { return _Xp["PrintSettings", "PDFFileSuffix"]; }
            set { _Xp["PrintSettings", "PDFFileSuffix"] = value; Changed("Print_PDFFileSuffix"); }
        }
        [Category("Print Settings")]
        [DisplayName("Always Overwrite PDF")]
        [Description("Always Overwrite PDF")]
        public bool Print_AlwaysOverwritePDF
        {
            get { return BoolValue(_Xp["PrintSettings", "AlwaysOverwritePDF"]); }
            set { _Xp["PrintSettings", "AlwaysOverwritePDF"] = value ? "True" : "False"; Changed("Print_AlwaysOverwritePDF"); }
        }
        [Category("Print Settings")]
        [DisplayName("Always View PDF After Create")]
        [Description("Always View PDF After Create")]
        public bool Print_AlwaysViewPDFAfterCreate
        {
            get { return BoolValue(_Xp["PrintSettings", "AlwaysViewPDFAfterCreate"]); }
            set { _Xp["PrintSettings", "AlwaysViewPDFAfterCreate"] = value ? "True" : "False"; Changed("Print_AlwaysViewPDFAfterCreate"); }
        }
        [Category("Print Settings")]
        [DisplayName("Add Blank Pages When Using Duplex Foldouts")]
        [Description("Add Blank Pages When Using Duplex Foldouts")]
        public bool Print_AddBlankPagesWhenUsingDuplexFoldouts
        {
            get { return BoolValue(_Xp["PrintSettings", "AddBlankPagesWhenUsingDuplexFoldouts"]); }
            set { _Xp["PrintSettings", "AddBlankPagesWhenUsingDuplexFoldouts"] = value ? "True" : "False"; Changed("Print_AddBlankPagesWhenUsingDuplexFoldouts"); }
        }
        #endregion

        private DVEnhancedDocuments _MyEnhancedDocuments = null;
        /// <summary>
        /// The linked enhanced (background, deviation) sets, from the &lt;Enhanced Type= VersionID= Name=/&gt; nodes.
        /// </summary>
        [Browsable(false)]
        public DVEnhancedDocuments MyEnhancedDocuments
        {
            get
            {
                if (_MyEnhancedDocuments == null) _MyEnhancedDocuments = DVEnhancedDocuments.Load(_Xp);
                return _MyEnhancedDocuments;
            }
            set { _MyEnhancedDocuments = value; }
        }
        /// <summary>Links a set: an enhanced set of the type, or (type 0) the source set.</summary>
        public void AddEnhancedDocument(int type, int versionID, string name)
        {
            MyEnhancedDocuments.Add(new DVEnhancedDocument(type, versionID, name));
            SaveEnhancedDocuments();
        }
        /// <summary>Drops the links to a set.</summary>
        public void RemoveEnhancedDocuments(int versionID)
        {
            MyEnhancedDocuments.RemoveAll(delegate(DVEnhancedDocument ed) { return ed.VersionID == versionID; });
            SaveEnhancedDocuments();
        }
        /// <summary>Writes MyEnhancedDocuments as the Enhanced nodes under the root, in place of those there.</summary>
        public void SaveEnhancedDocuments()
        {
            XmlDocument xd = _Xp.XmlContents;
            List<XmlNode> old = new List<XmlNode>();
            foreach (XmlNode node in xd.SelectNodes("//Enhanced")) old.Add(node);
            foreach (XmlNode node in old) node.ParentNode.RemoveChild(node);
            foreach (DVEnhancedDocument ed in MyEnhancedDocuments)
            {
                XmlElement xe = xd.CreateElement("Enhanced");
                xe.SetAttribute("Type", ed.Type.ToString());
                xe.SetAttribute("VersionID", ed.VersionID.ToString());
                xe.SetAttribute("Name", ed.Name ?? "");
                xd.DocumentElement.AppendChild(xe);
            }
            Changed("MyEnhancedDocuments");
        }
        public override string ToString()
        {
            // A config with no settings returns an empty string rather than an empty root element.
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }

    /// <summary>
    /// The enhanced sets linked to a procedure set, in XML document order.
    /// </summary>
    public class DVEnhancedDocuments : List<DVEnhancedDocument>
    {
        public static DVEnhancedDocuments Load(XMLProperties xp)
        {
            DVEnhancedDocuments eds = new DVEnhancedDocuments();
            foreach (XmlElement xe in xp.XmlContents.SelectNodes("//Enhanced"))
                eds.Add(new DVEnhancedDocument(int.Parse(xe.GetAttribute("Type")), int.Parse(xe.GetAttribute("VersionID")), xe.GetAttribute("Name")));
            return eds;
        }
        /// <summary>Whether the set is an enhanced set: one entry (Type 0) points back to its source set.</summary>
        public bool HasSourcePointer
        {
            get
            {
                foreach (DVEnhancedDocument ed in this)
                    if (ed.Type == 0) return true;
                return false;
            }
        }
    }

    public class DVEnhancedDocument
    {
        private int _Type;
        public int Type { get { return _Type; } set { _Type = value; } }
        private int _VersionID;
        public int VersionID { get { return _VersionID; } set { _VersionID = value; } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; } }
        public DVEnhancedDocument(int type, int versionID, string name) { _Type = type; _VersionID = versionID; _Name = name; }
        public override string ToString() { return String.Format("{0}.VersionID={1}", Type, VersionID); }
    }
}
