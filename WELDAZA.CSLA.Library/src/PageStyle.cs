using System;
using System.ComponentModel;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// One page layout of PlantFormat/PageStyles: the items (page number, titles, ...) printed on
    /// each page, as &lt;PageStyle Name=".."&gt;&lt;Item Token="{PAGE}" Row=".." Col=".." Justify=".."&gt;&lt;Font/&gt;&lt;/Item&gt;&lt;/PageStyle&gt;.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PageStyle : obvolorFormatItem
    {
        public PageStyle(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<string> _Name;
        private PageItemList _PageItems;
        public string Name { get { return LazyLoad(ref _Name, "@Name"); } }
        public PageItemList PageItems { get { return _PageItems ?? (_PageItems = new PageItemList(SelectNodes("Item"))); } }
        public override string ToString() { return Name; }
    }

    /// <summary>
    /// An item printed on a page: its token (text with {TOKENS}), row and column in points, and
    /// justification.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PageItem : obvolorFormatItem
    {
        public PageItem(XmlNode xmlNode) : base(xmlNode) { }
        public PageItem() { }
        private LazyLoad<string> _Token;
        private LazyLoad<float?> _Row, _Col;
        private LazyLoad<E_Justify?> _Justify;
        private VE_Font _Font;
        public string Token { get { return LazyLoad(ref _Token, "@Token"); } }
        public float? Row { get { return LazyLoad(ref _Row, "@Row"); } }
        public float? Col { get { return LazyLoad(ref _Col, "@Col"); } }
        public E_Justify? Justify { get { return LazyLoad<E_Justify>(ref _Justify, "@Justify"); } }
        public VE_Font Font { get { return _Font ?? (_Font = new VE_Font(XmlNode)); } }
        public override string ToString() { return Token; }
    }
    [TypeConverter(typeof(obvolorListConverter<PageItemList, PageItem>))]
    public class PageItemList : obvolorFormatList<PageItem>
    {
        public PageItemList(XmlNodeList xmlNodeList) : base(xmlNodeList) { }
    }

    /// <summary>
    /// DocStyle/SectTop: the top of a section's first page.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SectTop : obvolorFormatItem
    {
        public SectTop(XmlNode xmlNode) : base(xmlNode) { }
    }

    /// <summary>
    /// DocStyle/Continue: the continue message at the foot and head of broken pages.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Continue : obvolorFormatItem
    {
        public Continue(XmlNode xmlNode) : base(xmlNode) { }
    }

    /// <summary>
    /// DocStyle/End: the end message of a section.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class End : obvolorFormatItem
    {
        public End(XmlNode xmlNode) : base(xmlNode) { }
    }

    /// <summary>
    /// DocStyle/Final: the message after the last section.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Final : obvolorFormatItem
    {
        public Final(XmlNode xmlNode) : base(xmlNode) { }
    }

    /// <summary>
    /// DocStyle/StructureStyle Style="..": how the section's pages are built, e.g. Landscape.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StructureStyle : obvolorFormatItem
    {
        public StructureStyle(XmlNode xmlNode) : base(xmlNode) { }
        private LazyLoad<E_DocStructStyle?> _Style;
        public E_DocStructStyle? Style { get { return LazyLoad<E_DocStructStyle>(ref _Style, "@Style"); } }
    }

    [Flags]
    public enum E_DocStructStyle : uint
    {
        Landscape = 0x1
    }
}
