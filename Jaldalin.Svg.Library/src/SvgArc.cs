/*
 * Draws a circle given by centre (cx, cy) and radius r, read from XML through string surrogates,
 * to GDI+, a PDF content byte or a PDF template. Each Draw first links the arc's line and fill
 * settings to the parent's. It then fills when FillColor is not Transparent, and outlines when
 * OutlineWidth is non-zero and OutlineColor is not Empty. Both PDF paths wrap the work in
 * SaveState and RestoreState, so the colors and width set here do not carry over to later parts.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Color = System.Drawing.Color;

namespace Jaldalin.Svg.Library
{
/// <summary>
/// This in turn inherits from SvgShapePart, so
/// Fill, FillColor, Stroke, StrokeWidth, LineWidth, and LineColor tags are available.
/// </summary>
	public class SvgArc : SvgShapePart
	{
		private SvgMeasurement _CX = new SvgMeasurement();
		private SvgMeasurement _CY = new SvgMeasurement();
		private SvgMeasurement _Radius = new SvgMeasurement();
		public SvgArc()
		{
		}
		/// <summary>
		/// Only the Value of each default measurement is changed, so their unit stays as
		/// SvgMeasurement() set it.
		/// </summary>
		public SvgArc(PointF location, float radius, float startAngle, float endAngle
			, Color fillColor, Color lineColor, float lineWidth)
		{
			_CX.Value = location.X;
			_CY.Value = location.Y;
			_Radius.Value = radius;
			FillColor = fillColor;
			LineColor = lineColor;
			LineWidth = new SvgMeasurement(lineWidth);
		}
		[XmlAttribute("cx"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string CX_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_CX); }
			set { _CX = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}
		[XmlIgnore]
		public SvgMeasurement CX
		{
			get { return _CX; }
			set { _CX = value; }
		}

		[XmlAttribute("cy"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string CY_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_CY); }
			set { _CY = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}
		[XmlIgnore]
		public SvgMeasurement CY
		{
			get { return _CY; }
			set { _CY = value; }
		}

		/// <summary>
		/// Radius is read from and written to the r attribute.
		/// </summary>
		[XmlAttribute("r"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string X_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Radius); }
			set { _Radius = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}
		[XmlIgnore]
		public SvgMeasurement Radius
		{
			get { return _Radius; }
			set { _Radius = value; }
		}

		public override void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			// Inheritance is linked before any color or width is read below, so those reads see
			// this parent's settings.
			SetupInheritance(myParent.MyInheritedSettings);
			if (FillColor != Color.Transparent)
			{
				using (Brush br = new SolidBrush(FillColor))
				{
					// GDI+ takes the bounding box corner and size: cx 50, cy 30 and r 10 give a
					// box starting at (40, 20), 20 wide and 20 high, before scaling.
					graphics.FillEllipse(br, scale.X(CX-Radius), scale.Y(CY-Radius), scale.M(Radius*2), scale.M(Radius*2));
				}
			}
			if (OutlineWidth.Value!=0 && OutlineColor != Color.Empty)
			{
				using (Pen lpn = new Pen(OutlineColor,scale.M(OutlineWidth)))
				{
					graphics.DrawEllipse(lpn, scale.X(CX-Radius), scale.Y(CY-Radius), scale.M(Radius*2), scale.M(Radius*2));
				}
			}
		}

		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			cb.SaveState();
			SetupInheritance(myParent.MyInheritedSettings);
			if (FillColor != Color.Transparent)
			{
				cb.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
				
			}
			if (OutlineWidth.Value != 0 && OutlineColor != Color.Empty)
			{
				cb.SetLineWidth(scale.M(OutlineWidth));
				cb.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			// PDF takes two opposite corners, (cx - r, cy - r) and (cx + r, cy + r). This path
			// passes cb to the Y overload, while the template path below uses the plain one.
			cb.Ellipse(scale.X(CX - Radius), scale.Y(cb, CY - Radius), scale.X(CX + Radius), scale.Y(cb, CY + Radius));
			// Called with the same two tests that chose the stroke and fill settings above.
			SvgITextLibrary.StrokeAndFill(cb, OutlineWidth.Value != 0 && OutlineColor != Color.Empty, FillColor != Color.Transparent);
			cb.RestoreState();
		}

		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			tmp.SaveState();
			SetupInheritance(myParent.MyInheritedSettings);
			if (FillColor != Color.Transparent)
			{
				tmp.SetColorFill(new iTextSharp.text.BaseColor(FillColor));

			}
			if (OutlineWidth.Value != 0 && OutlineColor != Color.Empty)
			{
				tmp.SetLineWidth(scale.M(OutlineWidth));
				tmp.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			tmp.Ellipse(scale.X(CX - Radius), scale.Y(CY - Radius), scale.X(CX + Radius), scale.Y(CY + Radius));
			SvgITextLibrary.StrokeAndFill(tmp, OutlineWidth.Value != 0 && OutlineColor != Color.Empty, FillColor != Color.Transparent);
			tmp.RestoreState();
		}
	}
}
