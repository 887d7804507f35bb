/*
 * Wraps a Layout element of a format document and exposes its page geometry and print placement
 * adjustments as typed, read-only properties. Each value is parsed on its first read from the
 * attribute of the same name and then cached in its LazyLoad field, so the XML is read once per
 * property.
 */
using System.Xml;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Layout : obvolorFormatItem
    {

        /// <summary>
        /// Float fields read null when their attribute is absent. Empty or non-numeric text throws
        /// on the first read. Parsing uses the invariant culture, so "0.5" means one half in any
        /// locale.
        /// </summary>
        private LazyLoad<float?> _TopMargin;
        private LazyLoad<float?> _FooterLength;
        private LazyLoad<float?> _LeftMargin;
        private LazyLoad<float?> _PageLength;
        private LazyLoad<float?> _PageWidth;

        private LazyLoad<float?> _MSWordXAdj;
        private LazyLoad<float?> _MSWordYAdj;
        /// <summary>
        /// Null when the attribute is absent; otherwise the attribute text as written, which may be
        /// an empty string.
        /// </summary>
        private LazyLoad<string> _SectionMacro;
        [Category("Layout")]
        [Description("CenterToStepThenPage")]
        private LazyLoad<bool> _CenterToStepThenPage;



        public Layout(XmlNode xmlNode)
            : base(xmlNode)
        {
        }
        /// <summary>
        /// Leaves the node unset until it is assigned afterwards; properties read attributes
        /// relative to that node.
        /// </summary>
        public Layout()
            : base()
        {
        }



        [Category("Layout")]
        [Description("Top Margin on Printed Page")]
        [DisplayName("Top Margin on Printed Page")]
        public float? TopMargin
        {
            get { return LazyLoad(ref _TopMargin, "@TopMargin"); }
        }
 

        [Category("Location")]
        [Description("Number of lines required for footer")]
        [DisplayName("Number of lines required for footer")]
        public float? FooterLength
        {
            get { return LazyLoad(ref _FooterLength, "@FooterLength"); }
        }


        [DisplayName("Size of left margin")]
        [Category("Location")]
        [Description("Size of left margin")]
        public float? LeftMargin
        {
            get { return LazyLoad(ref _LeftMargin, "@LeftMargin"); }
        }


        [Description("Length of Page")]
        [Category("Location")]
        [DisplayName("Length of Page")]
        public float? PageLength
        {
            get { return LazyLoad(ref _PageLength, "@PageLength"); }
        }


        [DisplayName("Width of Page")]
        [Description("Width of Page")]
        [Category("Location")]
        public float? PageWidth
        {
            get { return LazyLoad(ref _PageWidth, "@PageWidth"); }
        }


        [Category("Location")]
        [DisplayName("MSWord X Adjustment")]
        [Description("X Placement of PDF during Print")]
        public float? MSWordXAdj
        {
            get { return LazyLoad(ref _MSWordXAdj, "@MSWordXAdj"); }
        }


        [Category("Location")]
        [DisplayName("MSWord Y Adjustment")]
        [Description("Y Placement of PDF during Print")]
        public float? MSWordYAdj
        {
            get { return LazyLoad(ref _MSWordYAdj, "@MSWordYAdj"); }
        }


        [Category("Extras")]
        [DisplayName("Section Macro")]
        [Description("Section Macro Prints With Title")]
        public string SectionMacro
        {
            get { return LazyLoad(ref _SectionMacro, "@SectionMacro"); }
        }


        public bool CenterToStepThenPage
        {
            // True only when the attribute text is "true" in any letter case; absent means false.
            get { return LazyLoad(ref _CenterToStepThenPage, "@CenterToStepThenPage"); }
        }
        private LazyLoad<float?> _TopRow;
        /// <summary>
        /// Follows the same nullable float rules as the other measurements.
        /// </summary>
        public float? TopRow { get { return LazyLoad(ref _TopRow, "@TopRow"); } }

    }


}
