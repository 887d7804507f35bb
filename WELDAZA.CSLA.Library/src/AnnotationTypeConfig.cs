using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one annotation type's Config XML: where its text is printed and, for a type handled
    /// by an outside program, that program and the pipes it talks through.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class AnnotationTypeConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        internal override bool IsReadOnly { get { return true; } }
        public AnnotationTypeConfig(AnnotationTypeInfo annotationTypeInfo)
        {
            _Xp = new XMLProperties(annotationTypeInfo.Config);
        }
        /// <summary>
        /// Column the annotation's text is printed at; 0 when the type's text is not printed.
        /// </summary>
        [Category("Printable Text")]
        [DisplayName("X Location")]
        [Description("Column the annotation text prints at")]
        public int PrintableText_XLocation
        {
            get { return IntValue(_Xp["PrintableText", "XLocation"]); }
        }
        [Category("Integration")]
        [DisplayName("Executable")]
        [Description("Program that handles annotations of this type")]
        public string Integration_Executable
        {
            get { return _Xp["Integration", "Executable"]; }
        }
        [Category("Integration")]
        [DisplayName("Pipe In")]
        [Description("Pipe the program sends on")]
        public string Integration_PipeIn
        {
            get { return _Xp["Integration", "PipeIn"]; }
        }
        [Category("Integration")]
        [DisplayName("Pipe Out")]
        [Description("Pipe the program listens on")]
        public string Integration_PipeOut
        {
            get { return _Xp["Integration", "PipeOut"]; }
        }
        public override string ToString()
        {
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
    public partial class AnnotationTypeInfo
    {
        /// <summary>
        /// The annotation type's Config, read afresh on each access.
        /// </summary>
        public AnnotationTypeConfig AnnotationTypeConfig
        {
            get { return new AnnotationTypeConfig(this); }
        }
    }
}
