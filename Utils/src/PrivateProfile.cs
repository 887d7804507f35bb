using System;
using System.IO;
using System.Xml;

namespace Utils
{
	/// <summary>
	/// This class emulates GetPrivateProfileString() in KERNEL32.DLL
	/// and maps the text UI configuration file into XML
	/// </summary>
	public class PrivateProfile 
	{
		#region Private Members
		/// <summary>
		/// Add a node to xml;
		/// use when the new node has no children and the node content is text
		/// </summary>
		private XmlNode AddNode(XmlNode xParent, string sName, string sValue) {
				
			XmlNode xReturn = xParent.OwnerDocument.CreateNode(XmlNodeType.Element, sName, "");
			xParent.AppendChild(xReturn);
						
			xReturn.Value = sValue;
						
			return xReturn;
		}
		
		/// <summary>
		/// Add a node to xml;
		/// use when the new node has children
		/// </summary>
		private XmlNode AddNode(XmlNode xParent, string sName) {
				
			XmlNode xReturn = xParent.OwnerDocument.CreateNode(XmlNodeType.Element, sName, "");
			xParent.AppendChild(xReturn);
						
			return xReturn;
					
		}
		
		/// <summary>
		/// Add an attribute to xml; an empty value removes the attribute
		/// </summary>
		private void AddAttribute(XmlNode xParent, string sName, string sValue) {
				
			// Values are trimmed of spaces first, so an all-space value removes the attribute
			// instead of storing it.
			XmlNode xAttribute = xParent.Attributes.GetNamedItem(sName);
					
			sValue = sValue.Trim(' ');
					
			if (sValue.Equals("")) {
				if (xAttribute != null) {
					xParent.Attributes.RemoveNamedItem(sName);
				}
			} else {
				if (xAttribute == null) {
					xAttribute = xParent.OwnerDocument.CreateNode(XmlNodeType.Attribute, sName, "");
					xParent.Attributes.SetNamedItem(xAttribute);
				}
				xAttribute.Value = sValue;
			}
		}
		
		/// <summary>
		/// Add a named section to xml
		/// </summary>
		private XmlNode AddSection(XmlNode xParent, string sSection) {
				
			XmlNode xReturn = AddNode(xParent, "section");
						
			// The name is the text between the first character and the first ']', so "[Colors]"
			// gives "Colors". A header with no ']' makes Substring throw.
			AddAttribute(xReturn, "name", sSection.Substring(1, sSection.IndexOf("]")-1));
			
			return xReturn;
		}
		
		/// <summary>
		/// Add an upper case named section to xml
		/// </summary>
		private XmlNode AddSection_UC(XmlNode xParent, string sSection) {
			
			// "[Colors]" becomes "COLORS__UC"; the upper-case form lets Attr(section, parameter)
			// ignore case.
			string sName = sSection.Substring(1, sSection.IndexOf("]")-1).ToUpper() + "__UC";
				
			XmlNode xReturn = AddNode(xParent, "sectionUC");
						
			AddAttribute(xReturn, "name", sName);
			
			return xReturn;
		}
		
		/// <summary>
		/// Add comment section to xml;
		/// a comment directly following another comment is appended to it
		/// </summary>
		private void AddComment(XmlNode xParent, string sComment) {
					
			// Consecutive ';' lines are joined into one comment's text with CRLF. Any other node
			// in between starts a new comment.
			if (xParent.ChildNodes.Count > 0) {
				XmlNode xCommentLast = xParent.ChildNodes.Item(xParent.ChildNodes.Count-1);
				if (xCommentLast.Name == "comment") {
					XmlNode xAttribute = xCommentLast.Attributes.GetNamedItem("text");
					xAttribute.Value = xAttribute.Value + "\r\n" + sComment;
					return;
				}
			}

			XmlNode xReturn = AddNode(xParent, "comment");
			AddAttribute(xReturn, "text", sComment);
		}
	
		/// <summary>
		/// Add line section to xml
		///</summary>
		private void AddLine(XmlNode xParent, string sLine) {
				
			XmlNode xReturn = AddNode(xParent, "line");
			AddAttribute(xReturn, "text", sLine);
				
		}

		/// <summary>
		/// Add param section to xml
		/// </summary>
		private void AddParam(XmlNode xParent, string sParam) {
						
			// Only the first '=' splits the line, so "a = b=c" gives name "a" and value "b=c". An
			// empty name or value leaves that attribute off.
			int nPos = sParam.IndexOf("=");
					
			string sName = sParam.Substring(0, nPos);
			string sValue = sParam.Substring(nPos+1);

			XmlNode xReturn = AddNode(xParent, "param");

			sName = sName.Trim(' ');
			
			AddAttribute(xReturn, "name", sName);
			AddAttribute(xReturn, "value", sValue);
		}

		/// <summary>
		/// Add upper case param section to xml
		/// </summary>
		private void AddParam_UC(XmlNode xParent, string sParam) {
						
			int nPos = sParam.IndexOf("=");
					
			string sName = sParam.Substring(0, nPos);
			string sValue = sParam.Substring(nPos+1);

			XmlNode xReturn = AddNode(xParent, "paramUC");

			sName = sName.Trim(' ');
			
			// Same split as AddParam, stored under the upper-cased name plus "__UC" so lookups can
			// ignore case.
			AddAttribute(xReturn, "name", sName.ToUpper() + "__UC");
			AddAttribute(xReturn, "value", sValue);
		}
		/// <summary>
		/// Load the XML file with our data
		/// </summary>
		private void LoadXML()
		{
			// Each header adds two sibling nodes under the root. "section" keeps original names,
			// comments and plain lines, while "sectionUC" holds only upper-cased params for Attr.
			// Lines before the first header attach to the root.
			ppXml.LoadXml("<ini/>");

			XmlNode 
				xRoot = ppXml.DocumentElement,
				xSection = ppXml.DocumentElement,
				xSectionUC = ppXml.DocumentElement;

			string sLine;
			// StreamReader defaults to UTF-8 with byte-order-mark detection.
			StreamReader sr = new StreamReader(ppName);
			
			while ((sLine = sr.ReadLine()) != null) {
				
				// Empty lines are dropped. Lines with leading whitespace are not trimmed and fall
				// through to the default case.
				if (sLine.Length > 0) {
					
					// Start of section
					switch (sLine.Substring(0,1)) {
				        case "[":
							xSection = AddSection(xRoot, sLine);
							xSectionUC = AddSection_UC(xRoot, sLine);
					        break;
						
				        case ";":
							AddComment(xSection, sLine);
					        break;
						default: 
							// Lines without '=' are kept as raw text in the original section only.
							if (sLine.IndexOf("=") < 0) {
								AddLine(xSection, sLine);
							}
							else {
								AddParam(xSection, sLine);
								AddParam_UC(xSectionUC, sLine);
							}

							break;
					}
				}
			}
			
			sr.Close();
		}
		#endregion

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="sFileName"></param>
		public PrivateProfile(string sFileName)
		{
			// The file is read and parsed only here, so later changes to it are not seen.
			ppName = sFileName;
			ppXml = new XmlDocument();
			LoadXML();				
		}
		
		/// <summary>
		/// Destructor
		/// </summary>
		~PrivateProfile() {
		}
		#region Public Member Methods
		

		/// <summary>
		/// Make ini xml pretty
		/// </summary>
		public string PrettyNode(XmlNode nd, int level) {
			// Indents two spaces per level, joins lines with CRLF, and writes attribute values in
			// single quotes exactly as stored.
			string sReturn = "";
					
			string sSpaces = new string(' ', level * 2);
					
			// Only nodes with children get a separate closing tag; the rest are written
			// self-closed.
			if (nd.ChildNodes.Count > 0) {
				sReturn = sSpaces + "<" + nd.Name;
				for (int i = 0; i < nd.Attributes.Count; i++) {
					sReturn = sReturn + " " + nd.Attributes.Item(i).Name + "='" + nd.Attributes.Item(i).Value + "'";
				}
				sReturn = sReturn + ">";
				for (int i = 0; i < nd.ChildNodes.Count; i++) {
					sReturn = sReturn + "\r\n" + PrettyNode(nd.ChildNodes.Item(i), level + 1);
				}
				sReturn = sReturn + "\r\n" + sSpaces + "</" + nd.Name + ">";
			}
			else {
				sReturn = sSpaces + "<" + nd.Name;
				for (int i = 0; i < nd.Attributes.Count; i++) {
					sReturn = sReturn + " " + nd.Attributes.Item(i).Name + "='" + nd.Attributes.Item(i).Value + "'";
				}
				sReturn = sReturn + "/>";
			}
					
			return sReturn;
		}

		/// <summary>
		/// Make ini xml pretty
		/// </summary>
		public string PrettyXML() {
			return PrettyNode(ppXml.DocumentElement, 0);
		}

		#endregion
		
		#region Public Members
 
		/// <summary>
		/// Get the ini xml doc
		/// </summary>
		public XmlDocument XML() {
			return ppXml;
		}

		#endregion
		#region Public Standard Methods
		/// <summary>
		/// Get string representation of the object
		/// </summary>
		public override string ToString() {
			return "";
		}
		
		public void Save() {
			SaveAs(ppName);
		}
		
		public void SaveAs(string sName) {
		}

		#endregion
		#region Attr
		/// <summary>
		/// Returns the value selected by a full xpath; a value enclosed in
		/// double quotes is returned without them.
		/// </summary>
		public string Attr(string sPath) {
						
			string sReturn = "";
			// If a section is repeated, the first matching node in document order wins.
			XmlNode xReturn = ppXml.SelectSingleNode(sPath);
					
			if (xReturn != null) {
				 string sData = xReturn.Value;
				// A value wrapped in double quotes loses them, so "\"abc\"" returns abc.
				if (sData.Substring(0,1) == "\"" && sData.Substring(sData.Length-1,1) == "\"")
					sReturn = sData.Substring(1,sData.Length-2);
				else
					sReturn =  xReturn.Value;
			}
						
			return sReturn;
				
					
		}


		/// <summary>
		/// a Section-Parameter style of the attribute query. Example: Attr("Colors","FilenameText")
		/// </summary>
		public string Attr(string sSection, string sParameter) {
			string sPath;
					
			// Upper-casing both names to match the "__UC" forms makes the lookup case-insensitive;
			// ("Colors","FilenameText") selects the value of FILENAMETEXT__UC in COLORS__UC.
			sPath = "/ini/sectionUC[@name='" + sSection.ToUpper() + "__UC']/paramUC[@name='" 
					+ sParameter.ToUpper() + "__UC']/@value";
					
			return Attr(sPath);
		}

		#endregion
		#region Instance Fields
		private string ppName;
		private XmlDocument ppXml;
		#endregion		
	}

}
