using System;
using System.Xml;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Config XML kept as &lt;Config&gt;&lt;Group Item="value"/&gt;&lt;/Config&gt;: each setting is an
    /// attribute of an element named after its group. A missing setting reads as an empty string,
    /// after LookInAncestor (if hooked) has had the chance to supply an inherited one.
    /// </summary>
    [Serializable()]
    public class XMLProperties
    {
        private XmlDocument _XmlContents;
        public XmlDocument XmlContents { get { return _XmlContents; } }
        private bool _ParentLookup = false;
        /// <summary>
        /// When set, a setting this object lacks is also looked for in its ancestors.
        /// </summary>
        public bool ParentLookup
        {
            get { return _ParentLookup; }
            set { _ParentLookup = value; }
        }
        [NonSerialized]
        private XMLPropertiesEvent _LookInAncestor;
        public event XMLPropertiesEvent LookInAncestor
        {
            add { _LookInAncestor += value; }
            remove { _LookInAncestor -= value; }
        }
        public XMLProperties() : this("<Config/>") { }
        public XMLProperties(string xml)
        {
            _XmlContents = new XmlDocument();
            _XmlContents.LoadXml(xml == null || xml == string.Empty ? "<Config/>" : xml);
        }
        private XmlAttribute FindAttribute(string group, string item)
        {
            XmlNode xn = _XmlContents.DocumentElement.SelectSingleNode(group);
            return xn == null ? null : xn.Attributes[item];
        }
        /// <summary>
        /// Setting null or an empty string removes the setting, and its group element once empty.
        /// </summary>
        public string this[string group, string item]
        {
            get
            {
                XmlAttribute xa = FindAttribute(group, item);
                if (xa != null) return xa.Value;
                return Ancestor(group, item, false);
            }
            set
            {
                XmlNode xg = _XmlContents.DocumentElement.SelectSingleNode(group);
                if (value == null || value == string.Empty)
                {
                    if (xg == null) return;
                    if (xg.Attributes[item] != null) xg.Attributes.Remove(xg.Attributes[item]);
                    if (xg.Attributes.Count == 0 && !xg.HasChildNodes) xg.ParentNode.RemoveChild(xg);
                    return;
                }
                if (xg == null) xg = _XmlContents.DocumentElement.AppendChild(_XmlContents.CreateElement(group));
                XmlAttribute xa = xg.Attributes[item];
                if (xa == null) xa = xg.Attributes.Append(_XmlContents.CreateAttribute(item));
                xa.Value = value;
            }
        }
        /// <summary>
        /// The value an ancestor gives, whether or not this object has its own; empty when none.
        /// </summary>
        public string ParentValue(string group, string item)
        {
            return Ancestor(group, item, true);
        }
        private string Ancestor(string group, string item, bool ancestorLookup)
        {
            if (_LookInAncestor == null) return string.Empty;
            return _LookInAncestor(this, new XMLPropertiesArgs(group, item, ancestorLookup)) ?? string.Empty;
        }
        /// <summary>
        /// The element of one unit (slave), &lt;Slaves&gt;&lt;Slave index="n" .../&gt;&lt;/Slaves&gt;, or null.
        /// </summary>
        internal XmlNode SlaveNode(int index)
        {
            return _XmlContents.DocumentElement.SelectSingleNode(string.Format("Slaves/Slave[@index='{0}']", index));
        }
        internal XmlNodeList SlaveNodes
        {
            get { return _XmlContents.DocumentElement.SelectNodes("Slaves/Slave"); }
        }
        /// <summary>
        /// A unit's own setting; a unit that is not there throws, as the callers that walk the
        /// unit numbers expect.
        /// </summary>
        internal string SlaveValue(int index, string item)
        {
            XmlNode xn = SlaveNode(index);
            if (xn == null) throw new ArgumentException(string.Format("Unit {0} is not defined", index));
            XmlAttribute xa = xn.Attributes[item];
            return xa == null ? string.Empty : xa.Value;
        }
        internal void SetSlaveValue(int index, string item, string value)
        {
            XmlNode xn = SlaveNode(index);
            if (xn == null)
            {
                XmlNode xs = _XmlContents.DocumentElement.SelectSingleNode("Slaves") ?? _XmlContents.DocumentElement.AppendChild(_XmlContents.CreateElement("Slaves"));
                xn = xs.AppendChild(_XmlContents.CreateElement("Slave"));
                ((XmlElement)xn).SetAttribute("index", index.ToString());
            }
            if (value == null || value == string.Empty) ((XmlElement)xn).RemoveAttribute(item);
            else ((XmlElement)xn).SetAttribute(item, value);
        }
        public override string ToString()
        {
            return _XmlContents.OuterXml;
        }
    }
}
