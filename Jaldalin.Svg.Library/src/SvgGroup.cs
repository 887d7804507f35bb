/*
 * Holds a group's child parts, title and description, and draws the children with the group as
 * their parent so they take its inherited settings. The serializer fills SvgParts from the child
 * element names listed on that property.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
	public class SvgGroup : SvgPartInheritance
	{
		private string _Description = string.Empty;
		private string _Title = string.Empty;
		private SvgParts _SvgParts = new SvgParts();

		public override void Draw(Graphics graphics, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			_SvgParts.Draw(graphics, myScale, mySvg, this);
		}

		public override void Draw(iTextSharp.text.pdf.PdfContentByte cb, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			_SvgParts.Draw(cb, myScale, mySvg, this);
		}

		public override void Draw(PdfTemplate tmp, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			// A group with an id draws its children into the document's template of that name
			// instead of tmp. This needs Svg.Draw(PdfContentByte) to have set up the template
			// table and content byte.
			if (ID != "")
				tmp = mySvg.GetTemplate(ID, mySvg.MyContentByte);
			SvgParts.Draw(tmp, myScale, mySvg, this); 
		}

		[XmlElement("desc"), DefaultValue("")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		[XmlElement("title"), DefaultValue("")]
		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}
		/// <summary>
		/// Child elements with names not listed here are not mapped to parts.
		/// </summary>
		[XmlElement("text", typeof(SvgText)),
		XmlElement("rect", typeof(SvgRectangle)),
		XmlElement("ellipse", typeof(SvgEllipse)),
		XmlElement("image", typeof(SvgImage)),
		XmlElement("use", typeof(SvgUse)),
		XmlElement("circle", typeof(SvgCircle)),
		XmlElement("g", typeof(SvgGroup)),
		XmlElement("defs", typeof(SvgDefine)),
		XmlElement("svg", typeof(Svg)),
		XmlElement("line", typeof(SvgLine)),
		]
		public SvgParts SvgParts
		{
			get { return _SvgParts; }
			set { _SvgParts = value; }
		}
		public SvgPart Add(SvgPart svgPart)
		{
			_SvgParts.Add(svgPart);
			return svgPart;
		}
		public void RemoveAt(int i)
		{
			_SvgParts.RemoveAt(i);
		}

		public int Count
		{
			get { return _SvgParts. Count; }
		}

		/// <summary>
		/// Registers the group before its children, so on a shared id the group keeps the key.
		/// </summary>
		internal override void AddLookup(Dictionary<string, SvgPart> lookUp)
		{
			base.AddLookup(lookUp);
			this.SvgParts.AddLookup(lookUp);
		}
		public override string ToString()
		{
			return ID;
		}

	}

}
