/*
 * Abstract base of every drawable part: one Draw per target (GDI+, PDF content byte, PDF template)
 * and an optional id used to find the part in a document's lookup table.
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
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SvgPart
	{
		protected string _ID = string.Empty;
		public abstract void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent);
		public abstract void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent);
		public abstract void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent);

		[XmlAttribute("id"), DefaultValue("")]
		public string ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		internal virtual void SetupInheritance(SvgInheritedSettings myParentsSettings) { }

		/// <summary>
		/// Skips parts with an empty id, and keeps the first part on a duplicate id instead of
		/// throwing.
		/// </summary>
		internal virtual void AddLookup(Dictionary<string, SvgPart> lookUp)
		{
			if (_ID != string.Empty && !lookUp.ContainsKey(_ID))
				lookUp.Add(_ID, this);
		}
	}


}
