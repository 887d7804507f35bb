/*
 * Holds a node with a title, path, type and a property dictionary with uppercase keys, linked to
 * an optional parent and a list of children, and converts it to and from XML. ReadXml takes the
 * attributes of the first element it reaches, then reads nested property and parent elements,
 * building the parent chain recursively. WriteXml writes the same shape back and, by default,
 * nests the whole ancestor chain. LoadChildren and AllChildren read and write a list of child
 * nodes. ProcessString fills {{field}} and {field} placeholders through FindField.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace welroLio
{
	// obvolorObject Class
	[System.Serializable]
	public class obvolorObject : IXmlSerializable, IDisposable
	{
		// MEMBER VARIABLES
		private obvolorObject			m_Parent;
		private string				m_Title;
		private string				m_Path;
		private string				m_Type;
		private Dictionary<string, string> m_PropArray;
		private List<obvolorObject>	m_Children;

		public void Dispose()
		{
		}

		// CONSTRUCTORS
		public obvolorObject(obvolorObject parent, string type, string title, string path)
		{
			m_Parent    = parent;
			m_Type      = type;
			m_Title     = title;
			m_Path      = path;
			m_PropArray = new Dictionary<string, string>();
		}
		public obvolorObject()
		{
			m_Parent    = null;
			m_Title     = null;
			m_Path      = null;
			m_Type      = null;
			m_PropArray = new Dictionary<string, string>();
		}
		public obvolorObject(XmlReader xr)
		{
			m_Parent    = null;
			m_PropArray = new Dictionary<string, string>();
			ReadXml(xr);
		}

		/// <summary>
		/// XmlResolver is set to null so the parser does not resolve external resources while
		/// reading sXML.
		/// </summary>
		public obvolorObject(string sXML)
		{
			m_Parent    = null;
			m_PropArray = new Dictionary<string, string>();
			XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(sXML));
			xtr.XmlResolver = null;
			ReadXml(xtr);
		}

		// PROPERTIES
		public obvolorObject Parent
		{
			get { return m_Parent; }
			set { m_Parent = value; }
		}

		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		public string Path
		{
			get { return m_Path; }
			set { m_Path = value; }
		}

		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public Dictionary<string, string> PropArray
		{
			get { return m_PropArray; }
			set { m_PropArray = value; }
		}

		// MEMBER FUNCTIONS
		public obvolorObject Add(string type, string title, string path)
		{
			// The new object gets this as its parent but is not added to Children.
			obvolorObject vo = new obvolorObject(this, type, title, path);
			return vo;
		}

		public void AddProp(string name, string value)
		{
			// Keys are uppercased because FindField uppercases its lookup, so "name" and "NAME"
			// are the same key, and the later value wins.
			PropArray[name.ToUpper()] = value;
		}

		/// <summary>
		/// Expects a subtree reader on one property element; if either attribute is missing,
		/// nothing is stored. Closing a subtree reader leaves the outer reader on that element's
		/// end tag.
		/// </summary>
		public void AddProp(XmlReader xr)
		{
			SkipToElement(xr);
			String name = null;
			String val  = null;
			if (xr.MoveToAttribute("name")) name = xr.Value;
			if (xr.MoveToAttribute("value")) val = xr.Value;
			if (name != null && val != null) AddProp(name, val);
			xr.Close();
		}

		#region IXmlIO Members

		public void WriteXml(XmlWriter w)
		{
			WriteXml(w, true);
		}

		/// <summary>
		/// Writes only attributes and child elements, so the caller must already have opened this
		/// object's element, as XmlSerializer does.
		/// </summary>
		public void WriteXml(XmlWriter w, bool bSaveParent)
		{
			// Write ourselves out
			w.WriteAttributeString("title", Title);
			w.WriteAttributeString("path", Path);
			w.WriteAttributeString("type", Type);
			if (m_PropArray.Count > 0)
			{
				w.WriteStartElement("properties");
				foreach (string s in m_PropArray.Keys)
				{
					w.WriteStartElement("property");
					w.WriteAttributeString("name", s);
					w.WriteAttributeString("value", PropArray[s]);
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			if (bSaveParent && Parent != null)
			{
				w.WriteStartElement("parent");
				// Calls the one-argument overload, so every further ancestor is nested too.
				Parent.WriteXml(w);
				w.WriteEndElement();
			}
		}

		// Skips to the next element in the XmlReader
		private bool SkipToElement(XmlReader xr)
		{
			// Returns false at an end tag, which is how the loops in ReadXml and LoadChildren know
			// an element's content is finished.
			while (xr.Read())
				if (xr.NodeType == XmlNodeType.Element || xr.NodeType ==  XmlNodeType.EndElement) return xr.NodeType == XmlNodeType.Element;
			return false;
		}
		public void ReadXml(XmlReader xr)
		{
			// Attributes that are absent keep their current values, which are null on a new
			// object.
			SkipToElement(xr);
			if (xr.MoveToAttribute("title")) m_Title = xr.Value;
			if (xr.MoveToAttribute("type"))  m_Type  = xr.Value;
			if (xr.MoveToAttribute("path"))  m_Path  = xr.Value;
			while (SkipToElement(xr))
			{
				if (xr.NodeType == XmlNodeType.Element && xr.Name == "properties")
					while (SkipToElement(xr))
						if (xr.NodeType == XmlNodeType.Element && xr.Name == "property")
							AddProp(xr.ReadSubtree());
				if (xr.NodeType == XmlNodeType.Element && xr.Name == "parent")
					m_Parent = new obvolorObject(xr.ReadSubtree());
			}
			xr.Close();
		}

		#endregion

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		#endregion
		public override string ToString()
		{
			StringWriter sw = new StringWriter();
			XmlSerializer xs = new XmlSerializer(this.GetType());
			xs.Serialize(sw, this);
			return sw.ToString();
		}
		// This is the children of this object
		public List<obvolorObject> Children
		{
			get { return m_Children; }
			set { m_Children = value; }
		}
		public void LoadChildren(string sXml)
		{
			XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(sXml));
			xtr.XmlResolver = null;
			LoadChildren(xtr);
		}
		public void LoadChildren(XmlReader xr)
		{
			// Replaces any earlier list. The first SkipToElement consumes the wrapper element,
			// such as the "children" element that AllChildren writes, and each later start element
			// becomes one child.
			m_Children = new List<obvolorObject>();
			SkipToElement(xr);
			while (SkipToElement(xr))
			{
				obvolorObject obvolorO = new obvolorObject(xr.ReadSubtree());
				obvolorO.Parent = this;
				m_Children.Add(obvolorO);
			}
		}
		/// <summary>
		/// Children is null until LoadChildren or the setter assigns it.
		/// </summary>
		public string AllChildren()
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter tw = new XmlTextWriter(sw);
			tw.WriteStartElement("children");
			foreach (obvolorObject o in this.Children)
			{
				tw.WriteStartElement("obvolorObject");
				o.WriteXml(tw, false);
				tw.WriteEndElement();
			}
			tw.WriteEndElement();
			return sw.ToString();
		}
		public string ProcessString(string s)
		{
			// Double braces are handled first. Otherwise the lazy single-brace pattern would match
			// "{{x}" and leave a stray "}". With NAME=Bob, "Hi {{name}}" becomes "Hi Bob".
			string sRes = Regex.Replace(s, "{{.*?}}", new MatchEvaluator(ReplaceRow));
			sRes = Regex.Replace(sRes, "{.*?}", new MatchEvaluator(ReplaceDrv));
			return sRes;
		}
		private string ReplaceRow(Match m)
		{
			// Strips the two braces on each side, then searches up the parent chain before logging
			// a failure.
			string sRes = FindField(m.Value.Substring(2, m.Value.Length - 4));
			if (sRes == null && Parent != null)
			{
				sRes = Parent.ReplaceRow(m);
			}
			if (sRes == null)
			{
				log.ErrorFormat("obvolorObject - Couldn't find {0}", m.Value);
			}
			return sRes;
		}
		private string ReplaceDrv(Match m)
		{
			// An unknown single-brace field becomes an empty string and is not looked up in any
			// parent.
			string sRes = FindField(m.Value.Substring(1, m.Value.Length - 2));
			if (sRes == null) sRes = "";
			return sRes;
		}
		private string FindField(string s)
		{
			string res = "";
			string [] st = s.ToUpper().Split(":".ToCharArray());
			// The switch uses the whole text, so "PATH:10" skips this case and is looked up as the
			// property PATH.
			switch (s.ToUpper())
			{
				case "PATH":res = m_Path; break;
				case "TYPE":res = m_Type; break;
				default:
					if (PropArray.ContainsKey(st[0]))
					{
						res = PropArray[st[0]].ToString();
					}
					else
					{
					    return null;
					}
					break;
			}
			// The part after the colon is a width. If it starts with a space or "0", the value is
			// padded on the left with that character: "42" with "05" gives "00042". Otherwise the
			// value is cut to that width and trimmed: "Hello World" with "5" gives "Hello".
			if (st.Length > 1)
			{
				int n = Convert.ToInt32(st[1]);
				if (st[1][0] == ' ' || st[1][0] == '0')
					res = res.PadLeft(n, st[1][0]);
				else
					res = res.PadRight(n).Substring(0, n).Trim();
			}
			return res;
		}
		/// <summary>
		/// The logger is named after the declaring type, found through reflection.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
