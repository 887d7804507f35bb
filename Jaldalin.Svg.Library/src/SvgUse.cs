#region Using Directives

using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Draws the part that xlink:href names ("#id", most often a group in the defs) with its
	/// origin moved to x, y. The used part inherits its styles from this element.
	/// </summary>
	public class SvgUse : SvgPartInheritance
	{
		#region Fields

		private SvgMeasurement _X = new SvgMeasurement();
		private SvgMeasurement _Y = new SvgMeasurement();
		private string _UseID = string.Empty;

		#endregion

		public SvgUse()
		{
		}

		#region Overridden Methods

		private SvgPart UsedPart(Svg mySvg)
		{
			return mySvg[_UseID.TrimStart('#')];
		}
		public override void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			UsedPart(mySvg).Draw(graphics, scale.AdjustOrigin(X, Y), mySvg, this);
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			UsedPart(mySvg).Draw(cb, scale.AdjustOrigin(X, Y), mySvg, this);
		}
		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			SetupInheritance(myParent.MyInheritedSettings);
			UsedPart(mySvg).Draw(tmp, scale.AdjustOrigin(X, Y), mySvg, this);
		}

		#endregion

		#region Properties

		[XmlIgnore]
		public SvgMeasurement X
		{
			get { return _X; }
			set { _X = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("x")]
		public string X_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_X); }
			set { _X = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		[XmlIgnore]
		public SvgMeasurement Y
		{
			get { return _Y; }
			set { _Y = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("y")]
		public string Y_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Y); }
			set { _Y = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The id of the part drawn, with its leading '#'
		/// </summary>
		[XmlAttribute(AttributeName = "href", Namespace = "http://www.w3.org/1999/xlink")]
		public string UseID
		{
			get { return _UseID; }
			set { _UseID = value; }
		}

		#endregion
	}
}
