using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one transition's Config XML, such as &lt;Config&gt;&lt;Transition Formatted="True"/&gt;&lt;/Config&gt;.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TransitionConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        public TransitionConfig(string xml)
        {
            _Xp = new XMLProperties(xml);
        }
        /// <summary>
        /// "True" when the transition's page number has been formatted into its text.
        /// </summary>
        [Category("Transition")]
        [DisplayName("Formatted")]
        [Description("Page number formatted")]
        public string Transition_Formatted
        {
            get { return _Xp["Transition", "Formatted"]; }
            set { _Xp["Transition", "Formatted"] = value; OnPropertyChanged("Transition_Formatted"); }
        }
        public override string ToString()
        {
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
}
