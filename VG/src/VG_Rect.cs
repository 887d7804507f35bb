using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;


namespace VG
{
    public class VG_Rect : VG
    {
        /// <summary>
        /// Create instance of a VG rectangle
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="ex"></param>
        /// <param name="ey"></param>
        /// <param name="w"></param>
        /// <param name="ipg"></param>
        public VG_Rect(int sx, int sy, int ex, int ey, int w, Page ipg)
        {
            cx = sx;
            cy = sy;
            dx = ex;
            dy = ey;
            lnwid = w;
            pg = ipg;
        }

        /// <summary>
        /// Create instance of a VG rectangle parsing from an xml element
        /// </summary>
        /// <param name="svg"></param>
        /// <param name="ipg"></param>
        public VG_Rect(XmlElement svg, Page ipg)
        {
            cx = Convert.ToInt32(svg.GetAttribute("x"));
            cy = Convert.ToInt32(svg.GetAttribute("y"));
            // Here dx and dy hold the width and height rather than an end point.
            dx = Convert.ToInt32(svg.GetAttribute("width"));
            dy = Convert.ToInt32(svg.GetAttribute("height"));
            if (svg.HasAttribute("stroke-width"))
                lnwid = Convert.ToInt32(svg.GetAttribute("stroke-width"));
            pg = ipg;
        }

        public void Draw(IVGOutput vgOutput)
        {
            // This uses a plain pen, so thin strokes do not get the lightening that lines get.
            Pen pn = new Pen(VG.BlackBrush, ToPoints(lnwid));

            float startX = pg.Portrait ? cx + pg.LeftMargin : pg.TopMargin + cy;
            // In landscape the width and height swap along with the axes, and the top rises by the
            // old width, so the box turns a quarter as its lines' ends do.
            float startY = pg.Portrait ? cy + pg.TopMargin : pg.LeftMargin - cx - dx;
            float width = pg.Portrait ? dx : dy;
            float height = pg.Portrait ? dy : dx;
            RectangleF rectf = new RectangleF(ToPoints(startX), ToPoints(startY), ToPoints(width), ToPoints(height));

            vgOutput.DrawRectangle(pn, rectf);
        }

    }
}
