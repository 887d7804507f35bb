/*
 * Wraps one DocStyle element of a format XML document and exposes its attributes and child
 * elements as typed, read-only properties for code and for property grids. Attribute values are
 * read through the base class LazyLoad overloads. Each field starts null, is filled on its first
 * read from the named attribute, and is reused after that, so each attribute is parsed at most
 * once per object. Child elements such as Layout, SectTop, Continue, End, Final and
 * StructureStyle, as well as the Font and the page style, are wrapped in their own format item
 * objects on first access and cached the same way. Index is what obvolorIndexedFormatList matches
 * on, and ToString also shows it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Implements IObvolorIndexedFormatItem so DocStyleList can find styles through the Index
    /// property. The ExpandableObjectConverter lets a property grid expand a DocStyle into its
    /// properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DocStyle : obvolorFormatItem, IObvolorIndexedFormatItem
    {
        /// <summary>
        /// Used by obvolorIndexedFormatList to find a style by Index rather than by position.
        /// </summary>
        private LazyLoad<int?> _Index;

        [Description("Document Styles Name")]
        private LazyLoad<string> _Name;

        /// <summary>
        /// Created on the first read of Font from this style's own node, not from a child node, and
        /// kept after that.
        /// </summary>
        private VE_Font _Font = null;

        [Description("Numbering Sequence")]
        [Category("Miscellaneous")]
        private LazyLoad<E_NumberingSequence?> _NumberingSequence;

        [Category("Miscellaneous")]
        [Description("IndexOtherThanFirstPage")]
        private LazyLoad<int?> _IndexOtherThanFirstPage;

        [Category("Miscellaneous")]
        [Description("Is a Step Section")]
        private LazyLoad<bool> _IsStepSection;

        [Category("Miscellaneous")]
        [Description("Is Active Section Type")]
        private LazyLoad<bool> _Inactive;

        [Category("Miscellaneous")]
        [Description("Should PageList be landscape")]
        private LazyLoad<bool> _LandscapePageList;

        [Category("Miscellaneous")]
        [Description("Should Section Titles be shown")]
        private LazyLoad<bool> _ShowSectionTitles;

        [Category("Miscellaneous")]
        [Description("Reset first page of section on Separate pagination section")]
        private LazyLoad<bool> _ResetFirstPageOnSection;

        [Category("Miscellaneous")]
        [Description("Include in Auto Table Of Contents")]
        private LazyLoad<bool> _IncludeInTOC;

        [Category("Miscellaneous")]
        [Description("Section Uses Checkoffs")]
        private LazyLoad<bool> _UseCheckOffs;

        [Category("Miscellaneous")]
        [Description("Section Uses MetaSection ColSByLevel")]
        private LazyLoad<bool> _UseColSByLevel;

        [Category("Miscellaneous")]
        [Description("Convert from old to new")]
        private LazyLoad<int?> _OldToNew;

        [Category("Miscellaneous")]
        [Description("Section Cancel Section Title")]
        private LazyLoad<bool> _CancelSectTitle;

        /// <summary>
        /// The four center line values are nullable floats. An absent attribute gives null, but
        /// empty or non-numeric text makes the getter throw. Parsing uses the invariant culture, so
        /// "1.5" means one and a half in any machine locale.
        /// </summary>
        private LazyLoad<float?> _CenterLineX;

        private LazyLoad<float?> _CenterLineYTop;

        private LazyLoad<float?> _CenterLineYBottom;

        private LazyLoad<float?> _CLineWidth;

        [Category("Miscellaneous")]
        [Description("Section Optional Content")]
        private LazyLoad<bool> _OptionalSectionContent;

        [Category("Miscellaneous")]
        [Description("Section Special Steps Foldout")]
        private LazyLoad<bool> _SpecialStepsFoldout;

        [Category("Miscellaneous")]
        [Description("Section Extra Line Header")]
        private LazyLoad<bool> _ExtraLineHeader;

        [Category("Miscellaneous")]
        [Description("Section Cancel Section Title")]
        private LazyLoad<bool> _UndSpecialStepsFoldout;

        [Category("Miscellaneous")]
        [Description("Align HLS Tab With Sect")]
        private LazyLoad<bool> _AlignHLSTabWithSect;

        [Category("Miscellaneous")]
        [Description("Component List")]
        private LazyLoad<bool> _ComponentList;

        /// <summary>
        /// Child-element wrappers, each built on the first access of its property and kept for the
        /// life of this object. Later edits to the XML are not reflected in an already built
        /// wrapper.
        /// </summary>
        private PageStyle _pagestyle = null;
        private Layout _Layout = null;
        private SectTop _SectTop = null;
        private Continue _Continue = null;
        private End _End = null;
        private Final _Final = null;
        private StructureStyle _StructureStyle = null;


        /// <summary>
        /// Binds the item to its DocStyle element; nothing is read until a property is accessed.
        /// </summary>
        public DocStyle(XmlNode xmlNode)
            : base(xmlNode)
        {

        }
        /// <summary>
        /// Needed for new T() in obvolorFormatList. XmlNode is assigned after construction.
        /// </summary>
        public DocStyle()
            : base()
        {

        }


        public int? Index
        {
            // Null when the attribute is absent or empty. Other non-numeric text throws on the
            // first read.
            get { return LazyLoad(ref _Index, "@Index"); }
        }


        public string Name
        {
            get { return LazyLoad(ref _Name, "@Name"); }
        }

        [Category("Font")]
        [Description("Font")]
        [DisplayName("Font")]
        public VE_Font Font
        {
            get
            {
                if (_Font != null) return _Font;
                return _Font = new VE_Font(XmlNode);
            }
        }


        public E_NumberingSequence? NumberingSequence
        {
            // Parsed as an enum value. An absent attribute gives null. An empty attribute gives
            // the enum member whose value is zero if one exists, otherwise null. An unknown name
            // is written to the console and yields null instead of throwing.
            get { return this.LazyLoad<E_NumberingSequence>(ref _NumberingSequence, "@NumberingSequence"); }
        }


        public int? IndexOtherThanFirstPage
        {
            get { return LazyLoad(ref _IndexOtherThanFirstPage, "@IndexOtherThanFirstPage"); }
        }


        /// <summary>
        /// This and the other bool properties are true only when the attribute text equals "true"
        /// in any letter case. An absent attribute, or other text such as "1" or "yes", gives
        /// false.
        /// </summary>
        public bool IsStepSection
        {
            get { return LazyLoad(ref _IsStepSection, "@IsStepSection"); }
        }


        /// <summary>
        /// DocStyles.DocStyleListActive leaves out every style whose Inactive reads true, so an
        /// absent attribute keeps the style active.
        /// </summary>
        public bool Inactive
        {
            get { return LazyLoad(ref _Inactive, "@Inactive"); }
        }


        public bool LandscapePageList
        {
            get { return LazyLoad(ref _LandscapePageList, "@LandscapePageList"); }
        }


        public bool ShowSectionTitles
        {
            get { return LazyLoad(ref _ShowSectionTitles, "@ShowSectionTitles"); }
        }


        public bool ResetFirstPageOnSection
        {
            get { return LazyLoad(ref _ResetFirstPageOnSection, "@ResetFirstPageOnSection"); }
        }


        public bool IncludeInTOC
        {
            get { return LazyLoad(ref _IncludeInTOC, "@IncludeInTOC"); }
        }

        public bool UseCheckOffs
        {
            get { return LazyLoad(ref _UseCheckOffs, "@UseCheckOffs"); }
        }


        public bool UseColSByLevel
        {
            get { return LazyLoad(ref _UseColSByLevel, "@UseColSByLevel"); }
        }


        public int? OldToNew
        {
            // Same rules as Index: null when absent or empty, and a throw for other non-numeric
            // text.
            get { return LazyLoad(ref _OldToNew, "@OldToNew"); }
        }


        public bool CancelSectTitle
        {
            get { return LazyLoad(ref _CancelSectTitle, "@CancelSectTitle"); }
        }

        [Category("CenterLine")]
        [DisplayName("X Location")]
        [Description("Distance from left side of page")]
        public float? CenterLineX
        {
            get { return LazyLoad(ref _CenterLineX, "@CenterLineX"); }
        }


        [Category("CenterLine")]
        [DisplayName("Y Top Location")]
        [Description("starting vertical point of line")]
        public float? CenterLineYTop
        {
            get { return LazyLoad(ref _CenterLineYTop, "@CenterLineYTop"); }
        }


        [Category("CenterLine")]
        [DisplayName("Y Bottom Location")]
        [Description("ending vertical point of line")]
        public float? CenterLineYBottom
        {
            get { return LazyLoad(ref _CenterLineYBottom, "@CenterLineYBottom"); }
        }

        [Category("CenterLine")]
        [DisplayName("Line Width")]
        [Description("Width of Lines Internal to Boxes")]
        public float? CLineWidth
        {
            get { return LazyLoad(ref _CLineWidth, "@CLineWidth"); }
        }

        public bool OptionalSectionContent
        {
            get { return LazyLoad(ref _OptionalSectionContent, "@OptionalSectionContent"); }
        }


        public bool SpecialStepsFoldout
        {
            get { return LazyLoad(ref _SpecialStepsFoldout, "@SpecialStepsFoldout"); }
        }


        public bool ExtraLineHeader
        {
            get { return LazyLoad(ref _ExtraLineHeader, "@ExtraLineHeader"); }
        }


        public bool UndSpecialStepsFoldout
        {
            get { return LazyLoad(ref _UndSpecialStepsFoldout, "@UndSpecialStepsFoldout"); }
        }


        public bool AlignHLSTabWithSect
        {
            get { return LazyLoad(ref _AlignHLSTabWithSect, "@AlignHLSTabWithSect"); }
        }


        public bool ComponentList
        {
            get { return LazyLoad(ref _ComponentList, "@ComponentList"); }
        }

        private LazyLoad<bool> _SupplementalInformation;
        /// <summary>
        /// Loaded like the other flags: true only for "true" in any case, false when absent.
        /// </summary>
        public bool SupplementalInformation { get { return LazyLoad(ref _SupplementalInformation, "@SupplementalInformation"); } }

        [Category("Miscellaneous")]
        [Description("Page Style")]
        [DisplayName("Page Style")]
        public PageStyle pagestyle
        {
            get
            {
                // The @PageStyle value is zero-based while XPath positions start at 1, hence the
                // +1. For example, PageStyle="2" selects "//PageStyles/PageStyle[3]", the third
                // page style in document order. The leading // makes the path absolute, so several
                // doc styles can share one page style.
                string q = "//PageStyles/PageStyle[";
                string path = q + (IntLookup("@PageStyle") + 1).ToString() + "]";
                XmlNode x = SelectSingleNode(path);
                // Only the first call builds and caches the PageStyle; later calls return that
                // same object.
                if (_pagestyle == null)
                    _pagestyle = new PageStyle(SelectSingleNode(q + (IntLookup("@PageStyle") + 1).ToString() + "]"));
                return _pagestyle;
            }
        }


        public Layout Layout
        {
            get
            {
                if (_Layout != null) return _Layout;
                // The path has no leading slash, so in XPath terms it is resolved relative to this
                // DocStyle element, unlike the absolute page style path.
                return _Layout = new Layout(SelectSingleNode("Layout"));
            }
        }


        public SectTop SectTop
        {
            get
            {
                if (_SectTop != null) return _SectTop;
                return _SectTop = new SectTop(SelectSingleNode("SectTop"));
            }
        }


        public Continue Continue
        {
            get
            {
                if (_Continue != null) return _Continue;
                return _Continue = new Continue(SelectSingleNode("Continue"));
            }
        }


        public End End
        {
            get
            {
                if (_End != null) return _End;
                return _End = new End(SelectSingleNode("End"));
            }
        }


        public Final Final
        {
            get
            {
                if (_Final != null) return _Final;
                return _Final = new Final(SelectSingleNode("Final"));
            }
        }


        public StructureStyle StructureStyle
        {
            get
            {
                if (_StructureStyle != null) return _StructureStyle;
                return _StructureStyle = new StructureStyle(SelectSingleNode("StructureStyle"));
            }
        }

		public override string ToString()
		{
			// D2 pads the index to two digits: Index 3 with Name "Main" gives "03 - Main". A null
			// Index prints nothing before the dash.
			return String.Format("{0:D2} - {1}", Index, Name);
		}

    }


}
