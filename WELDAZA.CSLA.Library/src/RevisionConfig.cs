using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one approval revision's Config XML: the unit it applies to and the date its change
    /// history starts from.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class RevisionConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private Revision _Revision;
        internal override bool IsReadOnly { get { return false; } }
        public RevisionConfig(Revision revision)
        {
            _Revision = revision;
            _Xp = new XMLProperties(revision.Config);
        }
        public RevisionConfig(RevisionInfo revisionInfo)
        {
            _Xp = new XMLProperties(revisionInfo.Config);
        }
        public RevisionConfig(string xml)
        {
            _Xp = new XMLProperties(xml);
        }
        public RevisionConfig()
        {
            _Xp = new XMLProperties();
        }
        /// <summary>
        /// The unit (slave) the revision was approved for; 0 for a single-unit set.
        /// </summary>
        [Category("Applicability")]
        [DisplayName("Index")]
        [Description("Unit the revision applies to")]
        public int Applicability_Index
        {
            get { return IntValue(_Xp["Applicability", "Index"]); }
            set { _Xp["Applicability", "Index"] = value.ToString(); OnPropertyChanged("Applicability_Index"); }
        }
        /// <summary>
        /// Stored as yyyy-MM-dd HH:mm:ss; a missing date reads as 1/1/1980, the "no date" sentinel.
        /// </summary>
        [Category("History")]
        [DisplayName("Start Date")]
        [Description("Start of the change history")]
        public DateTime History_StartDate
        {
            get
            {
                DateTime dt;
                if (DateTime.TryParse(_Xp["History", "StartDate"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt)) return dt;
                return new DateTime(1980, 1, 1);
            }
            set { _Xp["History", "StartDate"] = value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); OnPropertyChanged("History_StartDate"); }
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
