#region Using Directives

using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	public class SvgRectangle : SvgShapePart
	{
		#region Fields

		private SvgMeasurement _X = new SvgMeasurement();
		private SvgMeasurement _Y = new SvgMeasurement();
		private SvgMeasurement _Width = new SvgMeasurement();
		private SvgMeasurement _Height = new SvgMeasurement();

		#endregion

		public SvgRectangle()
		{
		}

		#region Overridden Methods

		public override void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			if (FillColor != Color.Transparent)
			{
				using (SolidBrush fillBrush = new SolidBrush(FillColor))
				{
					graphics.FillRectangle(fillBrush, scale.X(X), scale.Y(Y), scale.M(Width), scale.M(Height));
				}
			}
			if (OutlineWidth.Value != 0 && OutlineColor != Color.Empty)
			{
				using (Pen myPen = new Pen(OutlineColor, scale.M(OutlineWidth)))
				{
					graphics.DrawRectangle(myPen, scale.X(X), scale.Y(Y), scale.M(Width), scale.M(Height));
				}
			}
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			cb.SaveState();
			bool haveFill = FillColor != Color.Transparent;
			bool haveStroke = OutlineWidth.Value != 0 && OutlineColor != Color.Empty;
			if (haveFill)
				cb.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
			if (haveStroke)
			{
				cb.SetLineWidth(scale.M(OutlineWidth));
				cb.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			// y is the top edge; a PDF rectangle starts at its bottom-left corner.
			cb.Rectangle(scale.X(X), scale.Y(cb, Y) - scale.M(Height), scale.M(Width), scale.M(Height));
			SvgITextLibrary.StrokeAndFill(cb, haveStroke, haveFill);
			cb.RestoreState();
		}
		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			tmp.SaveState();
			bool haveFill = FillColor != Color.Transparent;
			bool haveStroke = OutlineWidth.Value != 0 && OutlineColor != Color.Empty;
			if (haveFill)
				tmp.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
			if (haveStroke)
			{
				tmp.SetLineWidth(scale.M(OutlineWidth));
				tmp.SetColorStroke(new iTextSharp.text.BaseColor(OutlineColor));
			}
			tmp.Rectangle(scale.X(X), scale.Y(Y), scale.M(Width), scale.M(Height));
			SvgITextLibrary.StrokeAndFill(tmp, haveStroke, haveFill);
			tmp.RestoreState();
			Svg.FixBoundingBox(tmp, scale.X(X), scale.Y(Y), scale.X(X) + scale.M(Width), scale.Y(Y) + scale.M(Height));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The x-axis value of the left edge
		/// </summary>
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

		/// <summary>
		/// The y-axis value of the top edge
		/// </summary>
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

		[XmlIgnore]
		public SvgMeasurement Width
		{
			get { return _Width; }
			set { _Width = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("width")]
		public string Width_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Width); }
			set { _Width = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		[XmlIgnore]
		public SvgMeasurement Height
		{
			get { return _Height; }
			set { _Height = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("height")]
		public string Height_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Height); }
			set { _Height = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		#endregion
	}
}
