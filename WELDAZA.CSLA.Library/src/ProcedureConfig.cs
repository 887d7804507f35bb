using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one procedure's Config XML to a property grid. A setting the procedure lacks is taken
    /// from its procedure set and then its folders. With SelectedSlave set, the revision settings
    /// are those of that unit (&lt;Slaves&gt;&lt;Slave index="n" Rev=".." RevDate=".."/&gt;&lt;/Slaves&gt;).
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ProcedureConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private Procedure _Procedure;
        private ProcedureInfo _ProcedureInfo;
        internal override bool IsReadOnly { get { return _Procedure == null; } }
        [Browsable(false)]
        public bool ParentLookup
        {
            get { return _Xp.ParentLookup; }
            set { _Xp.ParentLookup = value; }
        }
        public ProcedureConfig(Procedure procedure)
        {
            _Procedure = procedure;
            _Xp = new XMLProperties(procedure.MyContent.Config);
            _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        public ProcedureConfig(ProcedureInfo procedureInfo)
        {
            _ProcedureInfo = procedureInfo;
            _Xp = new XMLProperties(procedureInfo.MyContent.Config);
            _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        private string Xp_LookInAncestor(object sender, XMLPropertiesArgs args)
        {
            if (!args.AncestorLookup && !ParentLookup) return string.Empty;
            ProcedureInfo pi = (_Procedure != null) ? _Procedure.MyProcedureInfo : _ProcedureInfo;
            DocVersionInfo dvi = (pi == null) ? null : pi.MyDocVersion;
            if (dvi == null) return string.Empty;
            // The set's own lookup goes on to its folders.
            return dvi.DocVersionConfig.GetValue(args.Group, args.Item);
        }
        public string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }
        public void SetValue(string group, string item, string newvalue)
        {
            _Xp[group, item] = newvalue;
            OnPropertyChanged(group + "_" + item);
        }
        [Browsable(false)]
        public Procedure MyProcedure { get { return _Procedure; } }
        /// <summary>
        /// The procedure's number and title (its content's), written only through a Procedure.
        /// </summary>
        [Category("General")]
        [DisplayName("Number")]
        [Description("Number")]
        public string Number
        {
            get { return (_Procedure != null) ? _Procedure.MyContent.Number : _ProcedureInfo.MyContent.Number; }
            set { if (_Procedure != null) _Procedure.MyContent.Number = value; }
        }
        [Category("General")]
        [DisplayName("Title")]
        [Description("Title")]
        public string Title
        {
            get { return (_Procedure != null) ? _Procedure.MyContent.Text : _ProcedureInfo.MyContent.Text; }
            set { if (_Procedure != null) _Procedure.MyContent.Text = value; }
        }
        private int _SelectedSlave = 0;
        /// <summary>
        /// The unit whose revision settings are read and written; 0 for the procedure's own.
        /// </summary>
        [Browsable(false)]
        public int SelectedSlave
        {
            get { return _SelectedSlave; }
            set { _SelectedSlave = value; }
        }
        private string PrintValue(string item)
        {
            if (_SelectedSlave > 0)
                return (_Xp.SlaveNode(_SelectedSlave) == null) ? string.Empty : _Xp.SlaveValue(_SelectedSlave, item);
            return _Xp["Print", item];
        }
        private void SetPrintValue(string item, string value, string propertyName)
        {
            if (_SelectedSlave > 0) _Xp.SetSlaveValue(_SelectedSlave, item, value);
            else _Xp["Print", item] = value;
            OnPropertyChanged(propertyName);
        }
        [Category("Print Settings")]
        [DisplayName("Revision")]
        [Description("Revision Number")]
        public string Print_Rev { get { return PrintValue("Rev"); } set { SetPrintValue("Rev", value, "Print_Rev"); } }
        [Category("Print Settings")]
        [DisplayName("Revision Date")]
        [Description("Revision Date")]
        public string Print_RevDate { get { return PrintValue("RevDate"); } set { SetPrintValue("RevDate", value, "Print_RevDate"); } }
        [Category("Print Settings")]
        [DisplayName("Review Date")]
        [Description("Review Date")]
        public string Print_ReviewDate { get { return PrintValue("ReviewDate"); } set { SetPrintValue("ReviewDate", value, "Print_ReviewDate"); } }
        /// <summary>
        /// When the procedure was last approved; changes after it get change bars.
        /// </summary>
        [Category("Print Settings")]
        [DisplayName("Change Bar Date")]
        [Description("Change Bar Date")]
        public string Print_ChangeBarDate { get { return PrintValue("ChangeBarDate"); } set { SetPrintValue("ChangeBarDate", value, "Print_ChangeBarDate"); } }
        [Category("Print Settings")]
        [DisplayName("Watermark")]
        [Description("Watermark")]
        public PrintWatermark Print_Watermark
        {
            get { return EnumValue<PrintWatermark>(_Xp["PrintSettings", "Watermark"]); }
            set { _Xp["PrintSettings", "Watermark"] = ((int)value).ToString(); OnPropertyChanged("Print_Watermark"); }
        }
        [Category("Format")]
        [DisplayName("Column Layout")]
        [Description("Column Layout")]
        public FormatColumns Format_Columns
        {
            get { return EnumValue<FormatColumns>(_Xp["Format", "Columns"]); }
            set { _Xp["Format", "Columns"] = ((int)value).ToString(); OnPropertyChanged("Format_Columns"); }
        }
        /// <summary>
        /// ItemID (as text) of the section that transitions go to by default.
        /// </summary>
        [Browsable(false)]
        public string SectionStart
        {
            get { return _Xp["Procedure", "SectionStart"]; }
            set { _Xp["Procedure", "SectionStart"] = value; OnPropertyChanged("SectionStart"); }
        }
        public override string ToString()
        {
            // A config with no settings returns an empty string rather than an empty root element.
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
}
