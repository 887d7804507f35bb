/*
 * Describes an SVG ellipse by centre and two radii and paints it on a System.Drawing Graphics
 * surface, a PDF content byte or a PDF template. Each Draw calls SetupInheritance with the
 * parent's inherited settings before reading any colour or width. It then builds the bounding box
 * from CX, CY, RX and RY and fills and/or strokes it according to the fill colour, outline width
 * and outline colour. The four measurements map to the cx, cy, rx and ry XML attributes through
 * string surrogate properties.
 */
#region Using Directives

using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	public class SvgEllipse : SvgShapePart
	{
		#region Fields

		/// <summary>
		/// Starting every measurement as a new object keeps Draw from reading null after
		/// parameterless construction or deserialization with a missing attribute.
		/// </summary>
		private SvgMeasurement _CX= new SvgMeasurement();
		private SvgMeasurement _CY= new SvgMeasurement();
		private SvgMeasurement _RX= new SvgMeasurement();
		private SvgMeasurement _RY= new SvgMeasurement();

		#endregion

		public SvgEllipse()
		{
		}

		/// <summary>
		/// Only the Value of each existing measurement is set, and the stroke settings go to
		/// LineColor and LineWidth.
		/// </summary>
		public SvgEllipse(PointF location, float radiusX, float radiusY, Color fillColor, Color lineColor, float lineWidth)
		{
			_CX.Value = location.X;
			_CY.Value = location.Y;
			_RX.Value = radiusX;
			_RY.Value = radiusY;
			FillColor = fillColor;
			LineColor = lineColor;
			LineWidth = new SvgMeasurement(lineWidth);
		}

		#region Overridden Methods

		/// <summary>
		/// Each axis uses its own radius. With CX 50, CY 30, RX 20 and RY 5, the box corner is (30,
		/// 25) and its size is 40 by 10 before scaling.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			// Must run before the colour and width tests so the parent's settings are already
			// applied; myParent must not be null.
			this.SetupInheritance(myParent.MyInheritedSettings);
			if (FillColor != Color.Transparent)
			{
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
				{
                    graphics.FillEllipse(fillBrush, scale.X(CX - RX), scale.Y(CY - RY), scale.M(2 * RX), scale.M(2 * RY));
				}
			}
			// The fill is painted first so this outline sits over it; a zero width or an empty
			// colour skips it.
			if (OutlineWidth.Value != 0 && OutlineColor != System.Drawing.Color.Empty)
			{
                using (Pen myPen = new Pen(OutlineColor, scale.M(OutlineWidth)))
				{
                    graphics.DrawEllipse(myPen, scale.X(CX - RX), scale.Y(CY - RY), scale.M(2 * RX), scale.M(2 * RY));
				}
			}
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			// Colour and width changes stay inside this saved state and RestoreState undoes them,
			// so they do not leak to later parts.
			cb.SaveState();
			bool haveFill = FillColor != Color.Transparent;
			bool haveStroke = OutlineWidth.Value != 0 && OutlineColor != System.Drawing.Color.Empty;
			if (haveFill)
				cb.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
			if (haveStroke)
			{
				cb.SetLineWidth(scale.M(OutlineWidth));
				cb.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			// The ellipse is given by two opposite corners, centre minus radius and centre plus
			// radius on each axis, and y passes through the scale together with cb.
			cb.Ellipse(scale.X(CX - RX), scale.Y(cb, CY - RY), scale.X(CX + RX), scale.Y(cb, CY + RY));
			// Both flags go to StrokeAndFill, which chooses the painting operation for the path.
			SvgITextLibrary.StrokeAndFill(cb, haveStroke, haveFill);
			cb.RestoreState();
		}

		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			tmp.SaveState();
			bool haveFill = FillColor != Color.Transparent;
			bool haveStroke = OutlineWidth.Value != 0 && OutlineColor != System.Drawing.Color.Empty;
			if (haveFill)
				tmp.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
			if (haveStroke)
			{
				tmp.SetLineWidth(scale.M(OutlineWidth));
				tmp.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			// In the template path, y is scaled without a content byte.
			tmp.Ellipse(scale.X(CX - RX), scale.Y(CY - RY), scale.X(CX + RX), scale.Y(CY + RY));
			SvgITextLibrary.StrokeAndFill(tmp, haveStroke, haveFill);
			tmp.RestoreState();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The x-axis coordinate for the center of the ellipse
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement CX
		{
			get	{ return _CX; }
			set	{ _CX = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the CX Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("cx")]
		public string CX_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_CX); }
			set { _CX = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The y-axis coordinate for the center of the ellipse
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement CY
		{
			get	{ return _CY; }
			set	{ _CY = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the CY Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("cy")]
		public string CY_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_CY); }
			set { _CY = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The x-axis radius of the ellipse
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement RX
		{
			get	{ return _RX; }
			set	{ _RX = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the RX Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("rx")]
		public string RX_RXmlSurrogate
		{
			// The rx text is converted both ways by SvgXmlConverter, and the setter swaps in a new
			// measurement object.
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_RX); }
			set { _RX = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The y-axis radius of the ellipse
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement RY
		{
			get	{ return _RY; }
			set	{ _RY = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the RY Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("ry")]
		public string RY_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_RY); }
			set { _RY = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		#endregion
	}
}
