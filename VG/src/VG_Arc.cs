using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;

namespace VG
{
    public class VG_Arc : VG
    {
        public float sweepAngle;
        public float startAngle;
        public float stX, stY, rWid, rHgt;

        /// <summary>
        /// The position and size are floats in twips, while the stroke width is an int in twips.
        /// </summary>
        public VG_Arc(float sx, float sy, float width, float hight, float stAngle, float swpAngle, int w, Page ipg)
        {
            // A negative width or height is normalised by moving the origin and flipping the sign,
            // so the bounding box is never negative.
            if (width > 0)
            {
                stX = sx;
                rWid = width;
            }
            else
            {
                stX = sx + width;
                rWid = -width;
            }
            if (hight > 0)
            {
                stY = sy;
                rHgt = hight;
            }
            else
            {
                stY = sy + hight;
                rHgt = -hight;
            }
            startAngle = stAngle;
            sweepAngle = swpAngle;
            lnwid = w;
            pg = ipg;
        }

        public void Draw(IVGOutput vgOutput)
        {
            Pen pn = new Pen(VG.BlackBrush, ToPoints(lnwid));

            // need to make sure width is always positive
            // In landscape the box turns a quarter as a rectangle's does, and its angles turn back 90.
            float startX = pg.Portrait ? stX + pg.LeftMargin : pg.TopMargin + stY;
            float startY = pg.Portrait ? stY + pg.TopMargin : pg.LeftMargin - stX - rWid;
            float start = pg.Portrait ? startAngle : startAngle - 90;
            RectangleF rectf = new RectangleF(ToPoints(startX), ToPoints(startY), ToPoints(pg.Portrait ? rWid : rHgt), ToPoints(pg.Portrait ? rHgt : rWid));
            // A negative sweep is rewritten as a positive sweep that starts at the other end. For
            // example, a start of 90 with a sweep of -30 becomes a start of 60 with a sweep of 30.
            if (sweepAngle > 0) // ? why I am not sure but need to correct it
                vgOutput.DrawArc(pn, rectf, start, sweepAngle);
            else
                vgOutput.DrawArc(pn, rectf, start + sweepAngle, -sweepAngle);
        }
    }
}
