/*
 * Describes an SVG line segment between (X1, Y1) and (X2, Y2), drawn with LineColor and LineWidth
 * on a System.Drawing Graphics surface, a PDF content byte or a PDF template. Each Draw calls
 * SetupInheritance with the parent's settings before reading the colour. On a content byte the
 * line gets round caps, and when the parent is an SvgGroup whose Description is "ABSOLUTE" in any
 * letter case, the endpoints go through AbsX and AbsY instead of X and Y. The endpoints map to the
 * x1, y1, x2 and y2 attributes through string surrogates, and Description maps to a desc element.
 */
#region Using Directives

using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
    public class SvgLine : SvgLinePart
    {
        #region Fields

        private SvgMeasurement _X1 = new SvgMeasurement();
        private SvgMeasurement _Y1 = new SvgMeasurement();
        private SvgMeasurement _X2 = new SvgMeasurement();
        private SvgMeasurement _Y2 = new SvgMeasurement();
        /// <summary>
        /// Starts empty so that, with the DefaultValue on Description, XmlSerializer leaves out the
        /// desc element unless text has been set.
        /// </summary>
        private string _Description = string.Empty;

        #endregion

        public SvgLine()
        {
        }

        /// <summary>
        /// Only the endpoint Values and the stroke settings are set, and there is no fill.
        /// </summary>
        public SvgLine(PointF location1, PointF location2, Color lineColor, float lineWidth)
        {
            _X1.Value = location1.X;
            _Y1.Value = location1.Y;
            _X2.Value = location2.X;
            _Y2.Value = location2.Y;
            LineColor = lineColor;
            LineWidth = new SvgMeasurement(lineWidth);
        }

        #region Overridden Methods
        /// <summary>
        /// Widths above 1 keep the colour unchanged. At 1 or less, the alpha becomes the width
        /// times 255, rounded by Convert.ToInt32: 0.5 gives 127.5, which rounds to even 128, and
        /// 1.0 gives 255. A negative width yields a negative alpha, which Color.FromArgb rejects
        /// with an exception.
        /// </summary>
        private Color AdjustColorForWidth(Color myColor, float myWidth)
        {
            if (myWidth > 1.0f)
                return myColor;
            return Color.FromArgb(Convert.ToInt32(myWidth * 255), myColor);
        }
        public override void Draw(System.Drawing.Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
        {
            // Runs first so the parent's settings are applied before LineColor is tested; myParent
            // must not be null.
            this.SetupInheritance(myParent.MyInheritedSettings);
            if (LineColor != System.Drawing.Color.Empty)
            {
                Color adjustedColor = this.AdjustColorForWidth(LineColor, scale.M(LineWidth));
                // The pen takes the scaled line width, and an empty LineColor skips the line
                // entirely.
                using (Pen myPen = new Pen(LineColor, scale.M(LineWidth)))
                {
                    graphics.DrawLine(myPen, scale.X(X1), scale.Y(Y1), scale.X(X2), scale.Y(Y2));
                }
            }
        }
        public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
        {
            this.SetupInheritance(myParent.MyInheritedSettings);
            cb.SaveState();
            // An empty LineColor leaves the stroke colour and width as they already are in the
            // graphics state.
            bool haveStroke = LineColor != System.Drawing.Color.Empty;
            if (haveStroke)
            {
                cb.SetLineWidth(scale.M(LineWidth));
                cb.SetColorStroke(new iTextSharp.text.BaseColor(LineColor));
            }
            // Round caps are set whether or not a colour was applied, and RestoreState undoes them
            // along with the colour and width.
            cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
            // The description test calls ToUpper, so a group whose Description is null would throw
            // here; any other parent type takes the scaled branch.
            if (myParent is SvgGroup && (myParent as SvgGroup).Description.ToUpper() == "ABSOLUTE")
            {
                cb.MoveTo(scale.AbsX(X1), scale.AbsY(cb, Y1));
                cb.LineTo(scale.AbsX(X2), scale.AbsY(cb, Y2));
            }
            else
            {
                cb.MoveTo(scale.X(X1), scale.Y(cb, Y1));
                cb.LineTo(scale.X(X2), scale.Y(cb, Y2));
            }
            // Stroke runs even when haveStroke is false, so the line is then painted with whatever
            // stroke colour and width the saved state already held.
            cb.Stroke();
            cb.RestoreState();
        }

        public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
        {
            this.SetupInheritance(myParent.MyInheritedSettings);
            tmp.SaveState();
            bool haveStroke = LineColor != System.Drawing.Color.Empty;
            if (haveStroke)
            {
                tmp.SetLineWidth(scale.M(LineWidth));
                tmp.SetColorStroke(new iTextSharp.text.BaseColor(LineColor));
            }
            // In the template path, y is scaled without a content byte and no absolute case is
            // checked.
            tmp.MoveTo(scale.X(X1), scale.Y(Y1));
            tmp.LineTo(scale.X(X2), scale.Y(Y2));
            tmp.Stroke();
            tmp.RestoreState();
            // After the state is restored, the two scaled endpoints are passed to
            // Svg.FixBoundingBox with the template.
            Svg.FixBoundingBox(tmp, scale.X(X1), scale.Y(Y1), scale.X(X2), scale.Y(Y2));
        }

        #endregion

        #region Properties

        /// <summary>
        /// One end of the line
        /// </summary>
        [XmlIgnore]
        public SvgMeasurement X1
        {
            get { return _X1; }
            set { _X1 = value; }
        }
        /// <summary>
        /// xml serializer surrogate for the X1 Property
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("x1")]
        public string X1_XmlSurrogate
        {
            // The x1 text is converted both ways by SvgXmlConverter, and the setter replaces the
            // measurement object instead of its Value.
            get { return SvgXmlConverter<SvgMeasurement>.GetString(_X1); }
            set { _X1 = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
        }

        /// <summary>
        /// One end of the line
        /// </summary>
        [XmlIgnore]
        public SvgMeasurement Y1
        {
            get { return _Y1; }
            set { _Y1 = value; }
        }
        /// <summary>
        /// xml serializer surrogate for the Y1 Property
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("y1")]
        public string Y1_XmlSurrogate
        {
            get { return SvgXmlConverter<SvgMeasurement>.GetString(_Y1); }
            set { _Y1 = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
        }

        /// <summary>
        /// The other end of the line
        /// </summary>
        [XmlIgnore]
        public SvgMeasurement X2
        {
            get { return _X2; }
            set { _X2 = value; }
        }
        /// <summary>
        /// xml serializer surrogate for the X2 Property
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("x2")]
        public string X2_XmlSurrogate
        {
            get { return SvgXmlConverter<SvgMeasurement>.GetString(_X2); }
            set { _X2 = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
        }

        [XmlIgnore]
        public SvgMeasurement Y2
        {
            get { return _Y2; }
            set { _Y2 = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("y2")]
        public string Y_XmlSurrogate
        {
            get { return SvgXmlConverter<SvgMeasurement>.GetString(_Y2); }
            set { _Y2 = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
        }

        /// <summary>
        /// Written as a desc child element, and omitted by XmlSerializer while it equals the empty
        /// default.
        /// </summary>
        [XmlElement("desc"), DefaultValue("")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        #endregion
    }
}
