#region Using Directives

using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// A line of text; y is its baseline. Its text goes through Svg.ProcessText before it is
	/// drawn, so page counters and the like are filled in. The fill is the text color; the font
	/// comes from its own attributes, else from its parents.
	/// </summary>
	public class SvgText : SvgShapePart
	{
		#region Fields

		private SvgMeasurement _X = new SvgMeasurement();
		private SvgMeasurement _Y = new SvgMeasurement();
		private string _Text = string.Empty;
		private SvgJustify _Justify = SvgJustify.start;
		private SvgFontSettings _MyFontSettings = new SvgFontSettings();

		#endregion

		public SvgText()
		{
		}

		#region Overridden Methods

		internal override void SetupInheritance(SvgInheritedSettings myParentsSettings)
		{
			base.SetupInheritance(myParentsSettings);
			_MyFontSettings.MyParentsSettings = myParentsSettings.MyFontSettings;
		}
		public override void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			string text = mySvg.OnProcessText(Text, this, scale);
			using (Font font = new Font(Font.FontFamily, scale.M(new SvgMeasurement(Font.SizeInPoints, E_MeasurementUnits.PT)), Font.Style, GraphicsUnit.World))
			using (Brush brush = new SolidBrush(FillColor))
			using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
			{
				// start, middle and end are Near, Center and Far.
				format.Alignment = (StringAlignment)Justify;
				// DrawString places the top of the line, so y moves up from the baseline by the ascent.
				float ascent = font.Size * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
				graphics.DrawString(text, font, brush, scale.X(X), scale.Y(Y) - ascent, format);
			}
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			DrawText(cb, scale.X(X), scale.Y(cb, Y), mySvg.OnProcessText(Text, this, scale), scale);
		}
		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			DrawText(tmp, scale.X(X), scale.Y(Y), mySvg.OnProcessText(Text, this, scale), scale);
		}
		private void DrawText(PdfContentByte cb, float x, float y, string text, SvgScale scale)
		{
			float size = scale.M(new SvgMeasurement(Font.SizeInPoints, E_MeasurementUnits.PT));
			// The style bits of System.Drawing (bold 1, italic 2) are iTextSharp's too.
			BaseFont baseFont = Svg.GetFont(Font.Name, size, (int)Font.Style, FillColor).BaseFont;
			float width = baseFont.GetWidthPoint(text, size);
			x -= width * (int)Justify / 2;
			cb.SaveState();
			cb.SetColorFill(new iTextSharp.text.BaseColor(FillColor));
			cb.BeginText();
			cb.SetFontAndSize(baseFont, size);
			cb.SetTextMatrix(x, y);
			cb.ShowText(text);
			cb.EndText();
			if (Font.Underline)
			{
				cb.SetColorStroke(new iTextSharp.text.BaseColor(FillColor));
				cb.SetLineWidth(size / 20);
				cb.MoveTo(x, y - size / 8);
				cb.LineTo(x + width, y - size / 8);
				cb.Stroke();
			}
			cb.RestoreState();
			if (cb is PdfTemplate)
				Svg.FixBoundingBox(cb as PdfTemplate, x, y - size / 4, x + width, y + size);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Where the text starts, is centered or ends, by Justify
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
		/// The baseline of the text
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

		[XmlAttribute("text-anchor"), DefaultValue(SvgJustify.start)]
		public SvgJustify Justify
		{
			get { return _Justify; }
			set { _Justify = value; }
		}

		[XmlText]
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}

		/// <summary>
		/// Built from the font attributes, inherited where they are empty; setting it sets them.
		/// </summary>
		[XmlIgnore]
		public Font Font
		{
			get { return _MyFontSettings.Font; }
			set { _MyFontSettings.Font = value; }
		}
		[XmlAttribute("font-family"), DefaultValue("")]
		public string FontFamily
		{
			get { return _MyFontSettings.FontFamily; }
			set { _MyFontSettings.FontFamily = value; }
		}
		[XmlAttribute("font-size"), DefaultValue("")]
		public string FontSize
		{
			get { return _MyFontSettings.FontSize; }
			set { _MyFontSettings.FontSize = value; }
		}
		[XmlAttribute("font-style"), DefaultValue("")]
		public string SVGFontStyle
		{
			get { return _MyFontSettings.SVGFontStyle; }
			set { _MyFontSettings.SVGFontStyle = value; }
		}
		[XmlAttribute("font-weight"), DefaultValue("")]
		public string FontWeight
		{
			get { return _MyFontSettings.FontWeight; }
			set { _MyFontSettings.FontWeight = value; }
		}
		[XmlAttribute("text-decoration"), DefaultValue("")]
		public string TextDecoration
		{
			get { return _MyFontSettings.TextDecoration; }
			set { _MyFontSettings.TextDecoration = value; }
		}

		#endregion
	}
}
