using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one figure's Image Config XML: the size it is shown at, in points, and the unpacked
    /// size of its data when the data is stored compressed.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ImageConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        internal override bool IsReadOnly { get { return false; } }
        public ImageConfig(ImageInfo imageInfo)
        {
            _Xp = new XMLProperties(imageInfo == null ? null : imageInfo.Config);
        }
        public ImageConfig()
        {
            _Xp = new XMLProperties();
        }
        [Category("Image")]
        [DisplayName("Width")]
        [Description("Width in points; 0 for the picture's own")]
        public int Image_Width
        {
            get { return IntValue(_Xp["Image", "Width"]); }
            set { _Xp["Image", "Width"] = value.ToString(); OnPropertyChanged("Image_Width"); }
        }
        [Category("Image")]
        [DisplayName("Height")]
        [Description("Height in points; 0 for the picture's own")]
        public int Image_Height
        {
            get { return IntValue(_Xp["Image", "Height"]); }
            set { _Xp["Image", "Height"] = value.ToString(); OnPropertyChanged("Image_Height"); }
        }
        /// <summary>
        /// Positive when the stored data is compressed: the size it unpacks to.
        /// </summary>
        [Browsable(false)]
        public int Image_DataSize
        {
            get { return IntValue(_Xp["Image", "DataSize"]); }
            set { _Xp["Image", "DataSize"] = value.ToString(); OnPropertyChanged("Image_DataSize"); }
        }
        public override string ToString()
        {
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
}
