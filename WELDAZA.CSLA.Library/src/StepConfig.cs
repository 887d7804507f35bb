using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one step's Config XML (its content's Config): the &lt;Step&gt; group holds the step's
    /// own settings and &lt;Image&gt; a figure's size. Setters change the XML only; the caller saves
    /// ToString() into the content.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class StepConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private ItemInfo _ItemInfo;
        internal override bool IsReadOnly { get { return false; } }
        public StepConfig(ItemInfo itemInfo)
        {
            _ItemInfo = itemInfo;
            _Xp = new XMLProperties(itemInfo.MyContent.Config);
        }
        public StepConfig(string xml)
        {
            _Xp = new XMLProperties(xml);
        }
        public StepConfig()
        {
            _Xp = new XMLProperties();
        }
        internal string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }
        /// <summary>
        /// A missing setting reads as null for the callers that tell "not set" from a value.
        /// </summary>
        private string NullIfEmpty(string group, string item)
        {
            string s = _Xp[group, item];
            return s == string.Empty ? null : s;
        }
        /// <summary>
        /// 0 takes the section's default check-off; others pick an entry of the format's check-off list.
        /// </summary>
        [Category("Step")]
        [DisplayName("Check Off Index")]
        [Description("Check Off Index")]
        public int Step_CheckOffIndex
        {
            get { return IntValue(_Xp["Step", "CheckOffIndex"]); }
            set { _Xp["Step", "CheckOffIndex"] = value.ToString(); OnPropertyChanged("Step_CheckOffIndex"); }
        }
        /// <summary>
        /// ItemID of the step whose foldout page this step uses; 0 for none.
        /// </summary>
        [Category("Step")]
        [DisplayName("Floating Foldout")]
        [Description("Floating Foldout")]
        public int Step_FloatingFoldout
        {
            get { return IntValue(_Xp["Step", "FloatingFoldout"]); }
            set { _Xp["Step", "FloatingFoldout"] = value == 0 ? null : value.ToString(); OnPropertyChanged("Step_FloatingFoldout"); }
        }
        [Category("Image")]
        [DisplayName("Width")]
        [Description("Image Width in points")]
        public int Step_ImageWidth
        {
            get { return IntValue(_Xp["Image", "Width"]); }
            set { _Xp["Image", "Width"] = value.ToString(); OnPropertyChanged("Step_ImageWidth"); }
        }
        [Category("Image")]
        [DisplayName("Height")]
        [Description("Image Height in points")]
        public int Step_ImageHeight
        {
            get { return IntValue(_Xp["Image", "Height"]); }
            set { _Xp["Image", "Height"] = value.ToString(); OnPropertyChanged("Step_ImageHeight"); }
        }
        [Category("Step")]
        [DisplayName("Change ID")]
        [Description("Change ID")]
        public string Step_ChangeID
        {
            get { return _Xp["Step", "ChangeID"]; }
            set { _Xp["Step", "ChangeID"] = value; OnPropertyChanged("Step_ChangeID"); }
        }
        /// <summary>
        /// "On" or "Off" forces the change bar; null leaves it to the step's changes.
        /// </summary>
        [Category("Step")]
        [DisplayName("Change Bar Override")]
        [Description("Change Bar Override")]
        public string Step_CBOverride
        {
            get { return NullIfEmpty("Step", "CBOverride"); }
            set { _Xp["Step", "CBOverride"] = value; OnPropertyChanged("Step_CBOverride"); }
        }
        /// <summary>
        /// "True" or "False" for inclusion in the continuous action summary; null when not set.
        /// </summary>
        [Category("Step")]
        [DisplayName("Continuous Action Summary")]
        [Description("Include on Continuous Action Summary")]
        public string Step_CAS
        {
            get { return NullIfEmpty("Step", "ContActSum"); }
            set { _Xp["Step", "ContActSum"] = value; OnPropertyChanged("Step_CAS"); }
        }
        /// <summary>
        /// "Y" on the placekeeper, "C" as a continuous action, "N" not.
        /// </summary>
        [Category("Step")]
        [DisplayName("Placekeeper")]
        [Description("Placekeeper")]
        public string Step_Placekeeper
        {
            get { return _Xp["Step", "Placekeeper"]; }
            set { _Xp["Step", "Placekeeper"] = value; OnPropertyChanged("Step_Placekeeper"); }
        }
        [Category("Step")]
        [DisplayName("Manual Pagebreak")]
        [Description("Manual Pagebreak")]
        public bool Step_NewManualPagebreak
        {
            get { return BoolValue(_Xp["Step", "NewManualPagebreak"]); }
            set { _Xp["Step", "NewManualPagebreak"] = value ? "True" : null; OnPropertyChanged("Step_NewManualPagebreak"); }
        }
        [Category("Step")]
        [DisplayName("Preferred Pagebreak")]
        [Description("Preferred Pagebreak")]
        public bool Step_PreferredPagebreak
        {
            get { return BoolValue(_Xp["Step", "PreferredPagebreak"]); }
            set { _Xp["Step", "PreferredPagebreak"] = value ? "True" : null; OnPropertyChanged("Step_PreferredPagebreak"); }
        }
        [Category("Step")]
        [DisplayName("Responsibility")]
        [Description("Responsibility")]
        public string Step_Responsibility
        {
            get { return _Xp["Step", "Responsibility"]; }
            set { _Xp["Step", "Responsibility"] = value; OnPropertyChanged("Step_Responsibility"); }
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
