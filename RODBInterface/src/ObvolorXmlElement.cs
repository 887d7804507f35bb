using System;
using System.Collections;
using System.Text;
using System.Xml;
using ROFields;

namespace RODBInterface
{
	/// <summary>
	/// Element of the RO tree: the root (RO_Root), a group (obvolorGroup) or an RO whose child
	/// elements are its field values. A group carries the templates of the ROs and subgroups below
	/// it (RetVal, MenuItem, GroupMenuItem, AccPageID); an element without one uses its nearest
	/// ancestor's. Templates name fields as &lt;name&gt;, a menu field as &lt;name,width,length&gt;.
	/// </summary>
	public class ObvolorXmlElement : XmlElement
	{
		private string _MyROID;
		private static ROField namer = new ROField(null, null, null, 0);

		public ObvolorXmlElement(string prefix, string localName, string nsURI, ObvolorXmlDocument doc)
			: base(prefix, localName, nsURI, doc)
		{
		}

		/// <summary>
		/// The record id of this element in the database.
		/// </summary>
		public string MyROID
		{
			get { return _MyROID; }
			set { _MyROID = value; }
		}

		/// <summary>
		/// The value of attr on this element or its nearest ancestor that has it; with groupsOnly
		/// only groups count (an RO's own AccPageID is its value, not a template). Null if none.
		/// </summary>
		private string GetInherited(string attr, bool groupsOnly)
		{
			XmlNode nd = this;
			while (nd is XmlElement)
			{
				XmlElement el = (XmlElement)nd;
				if ((!groupsOnly || el.Name == "obvolorGroup") && el.GetAttribute(attr) != "")
					return el.GetAttribute(attr);
				if (el.Name == "RO_Root")
					break;
				nd = nd.ParentNode;
			}
			return null;
		}

		public string GetMenuValueTemplate(string attr)
		{
			return GetInherited(attr, false);
		}

		public string GetAccPageIDTemplate()
		{
			return GetInherited("AccPageID", true);
		}

		/// <summary>
		/// The template with which RO.FST stores this group's ROs, as stored (encoded).
		/// </summary>
		public string GetReturnValueTemplate()
		{
			return GetInherited("RetVal", false);
		}

		/// <summary>
		/// The field names, as the user sees them, of each &lt;name...&gt; in a template.
		/// </summary>
		private static ArrayList TemplateFields(string tmpl)
		{
			ArrayList flds = new ArrayList();
			int start = (tmpl == null) ? -1 : tmpl.IndexOf('<');
			while (start >= 0)
			{
				int end = tmpl.IndexOf('>', start);
				if (end < 0) break;
				string spec = tmpl.Substring(start + 1, end - start - 1);
				int comma = spec.IndexOf(',');
				flds.Add(comma >= 0 ? spec.Substring(0, comma) : spec);
				start = tmpl.IndexOf('<', end);
			}
			return flds;
		}

		/// <summary>
		/// The fields the menu title and accessory page id are built from, as "element\tmessage";
		/// the form will not save without them.
		/// </summary>
		public ArrayList GetRequiredFields()
		{
			ArrayList req = new ArrayList();
			if (Name == "obvolorGroup")
			{
				foreach (string f in TemplateFields(GetMenuValueTemplate("GroupMenuItem")))
					req.Add(namer.MakeFieldName(f) + "\tMenu Value of the subgroup.");
			}
			else
			{
				foreach (string f in TemplateFields(GetMenuValueTemplate("MenuItem")))
					req.Add(namer.MakeFieldName(f) + "\tMenu Value of the Referenced Object.");
				foreach (string f in TemplateFields(GetAccPageIDTemplate()))
					req.Add(namer.MakeFieldName(f) + "\tAccessory Page ID of the Referenced Object.");
			}
			return req;
		}

		/// <summary>
		/// The chosen form of a combination field (stored as name plus a, b, c or d): the first
		/// one present, since the editor puts the chosen one first.
		/// </summary>
		public XmlNode GetCurrentOfMultiFields(XmlNode elem, string name)
		{
			foreach (XmlNode ch in elem.ChildNodes)
			{
				if (ch is XmlElement && ch.Name.Length == name.Length + 1 && ch.Name.StartsWith(name)
					&& "abcd".IndexOf(ch.Name[name.Length]) >= 0)
					return ch;
			}
			return null;
		}

		/// <summary>
		/// The element holding a field's value: a child, a grandchild (fields under an image), or
		/// the chosen form of a combination field. With directOnly only a child.
		/// </summary>
		private XmlNode FindField(string username, bool directOnly)
		{
			string fld = namer.MakeFieldName(username);
			foreach (XmlNode ch in ChildNodes)
				if (ch is XmlElement && ch.Name == fld) return ch;
			if (directOnly) return null;
			XmlNode nd = SelectSingleNode("*/" + fld);
			if (nd == null) nd = GetCurrentOfMultiFields(this, fld);
			return nd;
		}

		/// <summary>
		/// The menu title from a menu template: each &lt;name&gt; becomes the field's text, cut to
		/// length and padded to width when &lt;name,width,length&gt; gives them (like "%width.lengths").
		/// With directOnly the fields are looked for only among this element's children, as a
		/// group keeps them.
		/// </summary>
		public string GetMenuString(string tmpl, bool directOnly)
		{
			if (tmpl == null) return "";
			StringBuilder sb = new StringBuilder();
			int pos = 0;
			int start = tmpl.IndexOf('<');
			while (start >= 0)
			{
				int end = tmpl.IndexOf('>', start);
				if (end < 0) break;
				sb.Append(tmpl, pos, start - pos);
				string[] spec = tmpl.Substring(start + 1, end - start - 1).Split(',');
				XmlNode nd = FindField(spec[0], directOnly);
				string val = nd == null ? "" : nd.InnerText;
				if (spec.Length > 2 && spec[2] != "" && val.Length > Convert.ToInt32(spec[2]))
					val = val.Substring(0, Convert.ToInt32(spec[2]));
				if (spec.Length > 1 && spec[1] != "")
				{
					int wid = Convert.ToInt32(spec[1]);
					val = val.Length > wid ? val.Substring(0, wid) : val.PadRight(wid);
				}
				sb.Append(val);
				pos = end + 1;
				start = tmpl.IndexOf('<', pos);
			}
			sb.Append(tmpl.Substring(pos));
			return sb.ToString();
		}

		/// <summary>
		/// True when another element beside this one already has the menu title.
		/// </summary>
		public bool IsDuplicateMenuTitle(string title)
		{
			if (ParentNode == null) return false;
			foreach (XmlNode sib in ParentNode.ChildNodes)
			{
				if (sib != this && sib is XmlElement && ((XmlElement)sib).GetAttribute("MenuTitle") == title)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The accessory page id from its template ("text&lt;field&gt;text"). No template gives "";
		/// a field of the template that this RO lacks gives null.
		/// </summary>
		public string GetAccPageIDString(string tmpl)
		{
			if (tmpl == null) return "";
			StringBuilder sb = new StringBuilder();
			int pos = 0;
			int start = tmpl.IndexOf('<');
			while (start >= 0)
			{
				int end = tmpl.IndexOf('>', start);
				if (end < 0) break;
				sb.Append(tmpl, pos, start - pos);
				XmlNode nd = FindField(tmpl.Substring(start + 1, end - start - 1), false);
				if (nd == null || nd.InnerText == "") return null;
				sb.Append(nd.InnerText);
				pos = end + 1;
				start = tmpl.IndexOf('<', pos);
			}
			sb.Append(tmpl.Substring(pos));
			return sb.ToString();
		}

		/// <summary>
		/// The value RO.FST stores for this RO: the return-value template (user field names) with
		/// each &lt;field&gt; in use replaced by its value, the rest ({...} and &lt;U-..&gt; forms) left
		/// for the reader. type gets the RO.FST type of the fields used (1 text, 2 table, 4 X/Y plot,
		/// 8 image); an image gives "date file", its height and its width on lines of their own.
		/// </summary>
		public string GetReturnValue(RODB db, string table, string tmpl, ArrayList inUse, ref ushort type)
		{
			StringBuilder sb = new StringBuilder();
			int pos = 0;
			int start = (tmpl == null) ? -1 : tmpl.IndexOf('<');
			while (start >= 0)
			{
				int end = tmpl.IndexOf('>', start);
				if (end < 0) break;
				string name = tmpl.Substring(start + 1, end - start - 1);
				ROField fld = null;
				foreach (ROField f in inUse)
					if (f.GetFieldname == name) fld = f;
				if (fld != null)
				{
					sb.Append(tmpl, pos, start - pos);
					pos = end + 1;
					XmlNode nd = FindField(name, false);
					if (fld.GetFieldType == (uint)FieldTypes.Combination)
					{
						if (nd != null)
							type |= (ushort)(nd.Name.EndsWith("c") ? 2 : nd.Name.EndsWith("d") ? 4 : 1);
					}
					else
						type |= db.RODB_GetFieldType(this, table, namer.MakeFieldName(name));
					if (nd != null && fld.GetFieldType == (uint)FieldTypes.Image)
					{
						foreach (string part in new string[] { "Image_Filename", "Image_Height", "Image_Width" })
						{
							XmlNode pn = nd.SelectSingleNode(part);
							sb.Append(pn == null ? "" : pn.InnerText);
							sb.Append("\r\n");
						}
					}
					else if (nd != null)
						sb.Append(nd.InnerText);
				}
				start = tmpl.IndexOf('<', end);
			}
			if (tmpl != null) sb.Append(tmpl.Substring(pos));
			if (type == 0) type = 1;
			return sb.ToString();
		}
	}
}
