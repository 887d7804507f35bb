using System;
using System.Text;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A plant format's XML, kept with the format it belongs to. The static lookups find a path
    /// under a node and, when the node lacks it, under the same node of the parent format, and so
    /// on up to the base format: a format holds only what differs from its parent.
    /// </summary>
    public class obvolorFormatDocument : XmlDocument
    {
        private IFormatOrFormatInfo _MyFormat;
        public IFormatOrFormatInfo MyFormat
        {
            get { return _MyFormat; }
            set { _MyFormat = value; }
        }
        /// <summary>
        /// Reads the format's Data; a format with no data gets an empty &lt;PlantFormat/&gt;, and so
        /// inherits everything.
        /// </summary>
        public obvolorFormatDocument(IFormatOrFormatInfo myFormat)
        {
            _MyFormat = myFormat;
            string data = myFormat.Data;
            LoadXml(data == null || data.Trim() == string.Empty ? "<PlantFormat/>" : data);
        }
        /// <summary>
        /// Absolute path of an element, with [@Index=..], [@Type=..] or [@Name=..] on elements below
        /// the top two levels that carry one, so that the same item is found in the parent format.
        /// </summary>
        private static string PathTo(XmlNode xn)
        {
            StringBuilder sb = new StringBuilder();
            for (XmlNode n = xn; n != null && n.NodeType == XmlNodeType.Element; n = n.ParentNode)
            {
                XmlElement xe = (XmlElement)n;
                string key = (n.ParentNode is XmlDocument || n.ParentNode.ParentNode is XmlDocument) ? null : xe.HasAttribute("Index") ? "Index" : xe.HasAttribute("Type") ? "Type" : xe.HasAttribute("Name") ? "Name" : null;
                string step = (key == null) ? xe.Name : string.Format("{0}[@{1}='{2}']", xe.Name, key, xe.GetAttribute(key));
                sb.Insert(0, "/" + step);
            }
            return sb.ToString();
        }
        /// <summary>
        /// The node of the parent format that stands where this one stands, or null.
        /// </summary>
        private static XmlNode InheritedNode(XmlNode xn)
        {
            obvolorFormatDocument doc = (xn as obvolorFormatDocument) ?? (xn.OwnerDocument as obvolorFormatDocument);
            if (doc == null || doc.MyFormat == null) return null;
            IFormatOrFormatInfo parent = doc.MyFormat.MyIParent;
            if (parent == null || parent.PlantFormat == null) return null;
            obvolorFormatDocument pdoc = parent.PlantFormat.XmlDoc;
            if (pdoc == doc) return null;
            if (xn is XmlDocument) return pdoc;
            string path = PathTo(xn);
            return path == string.Empty ? null : pdoc.SelectSingleNode(path);
        }
        public static XmlNode LookupSingleNode(XmlNode xn, string path)
        {
            for (int depth = 0; xn != null && depth < 20; depth++)
            {
                XmlNode found = xn.SelectSingleNode(path);
                if (found != null) return found;
                xn = InheritedNode(xn);
            }
            return null;
        }
        /// <summary>
        /// The nodes under the first of this node and its inherited ones that has any; an empty
        /// list when none does; null for no node.
        /// </summary>
        public static XmlNodeList LookupNodes(XmlNode xn, string path)
        {
            if (xn == null) return null;
            XmlNodeList first = xn.SelectNodes(path);
            for (int depth = 0; xn != null && depth < 20; depth++)
            {
                XmlNodeList found = xn.SelectNodes(path);
                if (found.Count > 0) return found;
                xn = InheritedNode(xn);
            }
            return first;
        }
        /// <summary>
        /// A font setting: from the node itself or, when neither it nor its inherited nodes have
        /// the path, from the nearest enclosing element that has.
        /// </summary>
        public static XmlNode LookupSingleFontNode(XmlNode xn, string path)
        {
            for (XmlNode n = xn; n != null && n.NodeType == XmlNodeType.Element; n = n.ParentNode)
            {
                XmlNode found = LookupSingleNode(n, path);
                if (found != null) return found;
            }
            return null;
        }
        /// <summary>
        /// For a step type's node: the path under the step, else under the step type named by its
        /// @ParentType, and so on.
        /// </summary>
        public static XmlNode LookupSingleStepNode(XmlNode xn, string path)
        {
            for (int depth = 0; xn != null && depth < 50; depth++)
            {
                XmlNode found = LookupSingleNode(xn, path);
                if (found != null) return found;
                XmlAttribute pt = xn.Attributes == null ? null : xn.Attributes["ParentType"];
                if (pt == null || pt.Value == string.Empty || xn.ParentNode == null) return null;
                xn = LookupSingleNode(xn.ParentNode, string.Format("*[@Type='{0}']", pt.Value));
            }
            return null;
        }
        public static string Lookup(XmlNode xn, string path)
        {
            XmlNode found = LookupSingleNode(xn, path);
            return found == null ? null : found.InnerText;
        }
        /// <summary>
        /// Null when the value is missing or not a number.
        /// </summary>
        public static int? IntLookup(XmlNode xn, string path)
        {
            int i;
            string s = Lookup(xn, path);
            if (s != null && int.TryParse(s, out i)) return i;
            return null;
        }
        /// <summary>
        /// T must be an enum; a missing value gives default(T), names or numbers are accepted.
        /// </summary>
        public static T EnumLookup<T>(XmlNode xn, string path)
        {
            string s = Lookup(xn, path);
            if (s == null || s == string.Empty) return default(T);
            return (T)Enum.Parse(typeof(T), s);
        }
    }
}
