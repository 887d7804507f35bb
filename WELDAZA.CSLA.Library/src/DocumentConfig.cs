using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one library or section Word document's Config XML.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DocumentConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private Document _Document;
        internal override bool IsReadOnly { get { return _Document == null; } }
        public DocumentConfig(Document document)
        {
            _Document = document;
            _Xp = new XMLProperties(document.Config);
        }
        public DocumentConfig(DocumentInfo documentInfo)
        {
            _Xp = new XMLProperties(documentInfo.Config);
        }
        /// <summary>
        /// Set once the document's RO values and layout have been set up in Word.
        /// </summary>
        [Browsable(false)]
        public bool Edit_Initialized
        {
            get { return BoolValue(_Xp["Edit", "Initialized"]); }
            set { _Xp["Edit", "Initialized"] = value ? "True" : "False"; OnPropertyChanged("Edit_Initialized"); }
        }
        /// <summary>
        /// Length of the printed document's text, in lines (0 when not recorded).
        /// </summary>
        [Category("Printing")]
        [DisplayName("Length")]
        [Description("Length of the printed document")]
        public float Printing_Length
        {
            get
            {
                float f;
                return float.TryParse(_Xp["Printing", "Length"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0;
            }
            set { _Xp["Printing", "Length"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); OnPropertyChanged("Printing_Length"); }
        }
        [Category("LibraryDocument")]
        [DisplayName("Comment")]
        [Description("LibraryDocument Comment")]
        public string LibDoc_Comment
        {
            get { return _Xp["LibraryDocument", "Comment"]; }
            set { _Xp["LibraryDocument", "Comment"] = value; OnPropertyChanged("LibDoc_Comment"); }
        }
        public override string ToString()
        {
            // A config with no settings returns an empty string rather than an empty root element.
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
    public partial class DocumentInfo
    {
        /// <summary>
        /// The document's Config, read afresh on each access.
        /// </summary>
        public DocumentConfig DocumentConfig
        {
            get { return new DocumentConfig(this); }
        }
    }
}
