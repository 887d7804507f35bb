/*
 * Draws onto a GDI+ Graphics surface by passing each call straight through, with a scale of 1.
 * Rectangles are first filled, then outlined. Text is drawn and measured with one string format,
 * so the two agree.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;


namespace VG
{
    /// <summary>
    /// Output to Graphics on Form
    /// </summary>
    public class VGOut_Graphics : IVGOutput
    {
        public int DebugStatus
        {
            get
            {
                return _DebugStatus;
            }
            set
            {
                _DebugStatus = value;
            }
        }

        private int _DebugStatus = 0;

        private Graphics _VGOutput;

        public VGOut_Graphics(Graphics vgOutput)
        {
            _VGOutput = vgOutput;
        }

        public float Scale
        {
            get
            {
                // With a scale of 1, VG.CreatePen keeps line widths unchanged.
                return 1.0F;
            }
        }

        public void DrawLine(Pen pn, float startx, float starty, float endx, float endy)
        {
            _VGOutput.DrawLine(pn, startx, starty, endx, endy);
        }

        public void DrawRectangle(Pen pn, RectangleF rectf)
        {
            // SourceCopy makes the fill replace the pixels beneath rather than blend with them, so
            // in debug mode 1 the transparent brush clears the box.
            _VGOutput.CompositingMode = CompositingMode.SourceCopy;
            // its trick to make transparent paper behind othe papers
            _VGOutput.FillRectangle(DebugStatus == 1 ? Brushes.Transparent : Brushes.White, rectf.X, rectf.Y, rectf.Width, rectf.Height);
            // Blending is restored so the outline and later drawing mix normally.
            _VGOutput.CompositingMode = CompositingMode.SourceOver;
            _VGOutput.DrawRectangle(pn, rectf.X, rectf.Y, rectf.Width, rectf.Height);
        }

        public void DrawEllipse(Pen pn, float cx, float cy, float dx, float dy)
        {
            _VGOutput.DrawEllipse(pn, cx, cy, dx, dy);
        }

        public void DrawImage(Bitmap bm, RectangleF rectf)
        {
            _VGOutput.DrawImage(bm, rectf);
        }

        public void DrawString(string text, Font myFont, Brush brush, RectangleF rectf)
        {
            _VGOutput.DrawString(text, myFont, brush, rectf, StringFormat.GenericTypographic);
        }

        public void DrawArc(Pen pn, RectangleF rectf, float startAngle, float sweepAngle)
        {
            _VGOutput.DrawArc(pn, rectf, startAngle, sweepAngle);
        }


        public SizeF MeasureString(string text, Font myFont)
        {
            // GenericTypographic adds no padding, so this size matches what DrawString lays out.
            return _VGOutput.MeasureString(text, myFont, new PointF(0, 0), StringFormat.GenericTypographic);
        }
        /// <summary>
        /// Nothing is written; the drawing stays in the Graphics given to the constructor.
        /// </summary>
        public void Save(string fileName)
        {
        }

        public float FontSizeAdjust
        {
            get
            {
                // Font sizes scale with device DPI: at 96 DPI, 68.16 / 96 ≈ 0.71, so size 10
                // becomes about 7.1.
                return 68.16F / _VGOutput.DpiX;
            }
        }

    }
}
