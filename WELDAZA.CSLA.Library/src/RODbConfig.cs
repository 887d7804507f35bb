using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one RO database's Config XML. Its graphics file extension, when it sets none, is the
    /// top folder's, and ".TIF" when neither does.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class RODbConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        internal override bool IsReadOnly { get { return true; } }
        public RODbConfig(RODbInfo rODbInfo)
        {
            _Xp = new XMLProperties(rODbInfo.Config);
        }
        public RODbConfig()
        {
            _Xp = new XMLProperties();
        }
        private string FolderGraphicExtension
        {
            get
            {
                FolderInfo top = FolderInfo.GetTop();
                return top == null ? string.Empty : top.FolderConfig.Graphics_defaultext;
            }
        }
        public string GetDefaultGraphicExtension()
        {
            string ext = _Xp["Graphics", "defaultext"];
            if (ext == string.Empty) ext = FolderGraphicExtension;
            return ext == string.Empty ? ".TIF" : ext;
        }
        /// <summary>
        /// Where the extension comes from, as shown beside it.
        /// </summary>
        public string GetDefaultGraphicExtensionLocation()
        {
            if (_Xp["Graphics", "defaultext"] != string.Empty) return "(RO database)";
            if (FolderGraphicExtension != string.Empty) return "(folder)";
            return "(default)";
        }
        public override string ToString()
        {
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
}
