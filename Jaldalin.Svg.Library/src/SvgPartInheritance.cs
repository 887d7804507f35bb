/*
 * Carries the settings a container passes down to its children. Stroke, fill and font attributes
 * are stored as strings in an SvgInheritedSettings, which children reach through
 * MyInheritedSettings. Its Draw methods draw nothing; containers such as SvgGroup override them.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
	public class SvgPartInheritance : SvgPart
	{
		/// <summary>
		/// Children link to this object in their SetupInheritance, so replacing it through the
		/// setter reaches them only on their next draw.
		/// </summary>
		internal SvgInheritedSettings _MyInheritedSettings = new SvgInheritedSettings();

		public override void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
		}
		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
		}

		[XmlIgnore]
		internal SvgInheritedSettings MyInheritedSettings
		{
			get { return _MyInheritedSettings; }
			set { _MyInheritedSettings = value; }
		}
		/// <summary>
		/// These attribute names match those on SvgLinePart and SvgShapePart, but here the values
		/// go into the inherited settings that children read.
		/// </summary>
		[XmlAttribute("stroke"), DefaultValue("")]
		public string Stroke
		{
			get { return _MyInheritedSettings.Stroke; }
			set { _MyInheritedSettings.Stroke = value; }
		}
		[XmlAttribute("stroke-width"), DefaultValue("")]
		public string StrokeWidth
		{
			get { return _MyInheritedSettings.StrokeWidth; }
			set { _MyInheritedSettings.StrokeWidth = value; }
		}
		[XmlAttribute("fill"), DefaultValue("")]
		public string Fill
		{
			get { return _MyInheritedSettings.Fill; }
			set { _MyInheritedSettings.Fill = value; }
		}
		[XmlAttribute("font-family"), DefaultValue("")]
		public string FontFamily
		{
			get { return _MyInheritedSettings.FontFamily; }
			set { _MyInheritedSettings.FontFamily = value; }
		}
		[XmlAttribute("font-size"), DefaultValue("")]
		public string FontSize
		{
			get { return _MyInheritedSettings.FontSize; }
			set { _MyInheritedSettings.FontSize = value; }
		}
		[XmlAttribute("font-style"), DefaultValue("")]
		public string SVGFontStyle
		{
			get { return _MyInheritedSettings.SVGFontStyle; }
			set { _MyInheritedSettings.SVGFontStyle = value; }
		}
		[XmlAttribute("font-weight"), DefaultValue("")]
		public string FontWeight
		{
			get { return _MyInheritedSettings.FontWeight; }
			set { _MyInheritedSettings.FontWeight = value; }
		}
		[XmlAttribute("text-decoration"), DefaultValue("")]
		public string TextDecoration
		{
			get { return _MyInheritedSettings.TextDecoration; }
			set { _MyInheritedSettings.TextDecoration =  value; }
		}
		/// <summary>
		/// Links to the parent's whole inherited settings, whereas shape parts link only to its
		/// line or fill part.
		/// </summary>
		internal override void SetupInheritance(SvgInheritedSettings myParentsSettings)
		{
			_MyInheritedSettings.MyParentsSettings = myParentsSettings;
		}
	}
}
