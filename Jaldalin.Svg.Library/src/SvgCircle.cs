/*
 * Describes an SVG circle by centre and radius and paints it on one of three targets: a
 * System.Drawing Graphics surface, a PDF content byte or a PDF template. Each Draw first calls
 * SetupInheritance with the parent's inherited settings. It then derives the circle's bounding box
 * from CX, CY and Radius, and fills and/or strokes it depending on the fill colour, outline width
 * and outline colour. The centre and radius are SvgMeasurement values that reach XML through
 * string surrogate properties mapped to the cx, cy and r attributes.
 */
#region Using Directives

using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	public class SvgCircle : SvgShapePart
	{
		#region Fields

		/// <summary>
		/// Each measurement starts as a fresh object, so a circle built with the parameterless
		/// constructor, as XmlSerializer does, still has measurements to read in Draw when an
		/// attribute is absent.
		/// </summary>
		private SvgMeasurement _CX= new SvgMeasurement();
		private SvgMeasurement _CY= new SvgMeasurement();
		private SvgMeasurement _Radius= new SvgMeasurement();

		#endregion

		public SvgCircle()
		{
		}

		/// <summary>
		/// Only the Value of the existing measurements is set here, while the stroke settings go to
		/// LineColor and LineWidth.
		/// </summary>
		public SvgCircle(PointF location, float radius, Color fillColor, Color lineColor, float lineWidth)
		{
			_CX.Value = location.X;
			_CY.Value = location.Y;
			_Radius.Value = radius;
			FillColor = fillColor;
			LineColor = lineColor;
			LineWidth = new SvgMeasurement(lineWidth);
		}

		#region Overridden Methods
		/// <summary>
		/// The Graphics ellipse calls take a top-left corner plus a width and height. The corner is
		/// the centre minus the radius and both sides are twice the radius: CX 50, CY 30 and Radius
		/// 10 give a 20 by 20 box at (40, 20) before scaling.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			// Runs before any colour or width is read, so whatever it applies from the parent's
			// settings is in place for the tests below; myParent must not be null.
			this.SetupInheritance(myParent.MyInheritedSettings);
			// Only the exact Color.Transparent value skips the fill, and the fill is painted
			// before the outline so the outline lands on top of it.
			if (FillColor != Color.Transparent)
			{
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
				{
                    graphics.FillEllipse(fillBrush, scale.X(CX - Radius), scale.Y(CY - Radius), scale.M(Radius * 2), scale.M(Radius * 2));
				}
			}
			// A zero outline width or an empty outline colour skips the stroke entirely.
			if (OutlineWidth.Value != 0 && OutlineColor != System.Drawing.Color.Empty)
			{
                using (Pen myPen = new Pen(OutlineColor, scale.M(OutlineWidth)))
				{
					graphics.DrawEllipse(myPen, scale.X(CX - Radius), scale.Y(CY - Radius), scale.M(Radius * 2), scale.M(Radius * 2));
				}
			}
		}
		/// <summary>
		/// The PDF ellipse is given as two opposite corners rather than a corner and a size, so
		/// each axis runs from centre minus radius to centre plus radius, and the y values go
		/// through the scale together with cb.
		/// </summary>
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			// The colour and width changes below live inside this saved state and are undone by
			// RestoreState, so they do not carry over to the next part drawn on the same content
			// byte.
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
			float left=scale.X(CX - Radius);
			float top=scale.Y(cb, CY - Radius);
			float right=scale.X(CX + Radius);
			float bottom=scale.Y(cb, CY + Radius);
			cb.Ellipse(left, top, right, bottom);
			// Both flags go to StrokeAndFill, which picks the painting operation for the path just
			// built.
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
			tmp.Ellipse(scale.X(CX - Radius), scale.Y(CY - Radius), scale.X(CX + Radius), scale.Y(CY + Radius));
			SvgITextLibrary.StrokeAndFill(tmp, haveStroke, haveFill);
			tmp.RestoreState();
			// After the state is restored, the same scaled corners are handed to
			// Svg.FixBoundingBox with the template.
			Svg.FixBoundingBox(tmp, scale.X(CX - Radius), scale.Y(CY - Radius), scale.X(CX + Radius), scale.Y(CY + Radius));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The x-axis coordinate for the center of the circle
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
			// The cx text is converted both ways by SvgXmlConverter, and setting it replaces the
			// whole measurement object instead of its Value.
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_CX); }
			set { _CX = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The y-axis coordinate for the center of the circle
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
		/// The radius of the circle
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement Radius
		{
			get	{ return _Radius; }
			set	{ _Radius = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the Radius Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("r")]
		public string X_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Radius); }
			set { _Radius = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		#endregion
	}
}
