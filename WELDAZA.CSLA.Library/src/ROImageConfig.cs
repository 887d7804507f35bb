/*
 * Wraps an image's configuration XML in an XMLProperties store so its settings can be read and
 * edited as properties. Image_Size maps to the Size item of the Image group, and each change is
 * announced through OnPropertyChanged. An instance is built either from a ROImageInfo, using its
 * Config text, or empty. ToString turns the store back into XML.
 */
using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ROImageConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private ROImageInfo _ROImageInfo;
        /// <summary>
        /// Only the parameterless constructor leaves the image info unset, so only those instances
        /// report read-only.
        /// </summary>
        internal override bool IsReadOnly { get { return _ROImageInfo == null; } }
        private XMLProperties Xp { get { return _Xp; } }

        public ROImageConfig(ROImageInfo rOImageInfo)
        {
            _ROImageInfo = rOImageInfo;
            string tempxml = rOImageInfo.Config;
            // An empty Config string is replaced by an empty Config element, so the XML store
            // always starts from a root element.
            if (tempxml == string.Empty) tempxml = "<Config/>";
            _Xp = new XMLProperties(tempxml);
        }
        public ROImageConfig()
        {
            string tempxml = "<Config/>";
            _Xp = new XMLProperties(tempxml);
        }

        internal string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }

        [Category("Image")]
        [DisplayName("Size")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Size")]
        [Browsable(false)]
        public string Image_Size
        {
            get
            {
                return _Xp["Image", "Size"];
            }
            set
            {
                _Xp["Image", "Size"] = value;
                OnPropertyChanged("Image_Size");
            }
        }

        public override string ToString()
        {
            // An empty Config element, in either form, comes back as an empty string, so an unused
            // configuration saves as nothing.
            string xmlString = _Xp.ToString();
            if (xmlString == "<Config/>" || xmlString == "<Config></Config>")
                return String.Empty;
            else
                return xmlString;
        }
    }
}
