/*
 * Wraps the element that holds the DocStyle children of a format document and offers them as two
 * cached DocStyleLists: all styles, and only those not marked Inactive. Each list is built on its
 * first read by wrapping every DocStyle child node and adding those items to a fresh list. The
 * setters let callers replace either cached list.
 */
using System.Xml;
using System.ComponentModel;



namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DocStyles : obvolorFormatItem
    {
        [Description("Document Styles Name")]
        private LazyLoad<string> _Name;

        public string Name
        {
            get { return LazyLoad(ref _Name, "@Name"); }
        }

        private DocStyleList _DocStyleList = null;
        public DocStyleList DocStyleList
        {
            get
            {
                if (_DocStyleList == null)
                {
                    DocStyleList dsl = new DocStyleList(SelectNodes("DocStyle"));
                    // Built with a null node list so it starts empty, and the node-backed items
                    // are added into it as the same objects.
                    DocStyleList dsl2 = new DocStyleList(null);
                    foreach (DocStyle sty in dsl)
                        dsl2.Add(sty);
                    _DocStyleList = dsl2;
                }
                return _DocStyleList;
            }
            set { _DocStyleList = value; }
        }

        private DocStyleList _DocStyleListActive = null;
        public DocStyleList DocStyleListActive
        {
            get
            {
                if (_DocStyleListActive == null)
                {
                    DocStyleList dsl = new DocStyleList(SelectNodes("DocStyle"));
                    DocStyleList dsl2 = new DocStyleList(null);
                    foreach (DocStyle sty in dsl)
                    {
                        // Inactive is false when the attribute is absent, so styles without it are
                        // counted as active.
                        if (!sty.Inactive)
                            dsl2.Add(sty);
                    }
                    _DocStyleListActive = dsl2;
                }
                return _DocStyleListActive;
            }
            set { _DocStyleListActive = value; }
        }

        public DocStyles(XmlNode xmlNode)
            : base(xmlNode)
        {

        }
    }


}
