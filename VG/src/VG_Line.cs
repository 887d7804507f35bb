using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;


namespace VG
{
    /// <summary>
    /// Instance of a VG_Line in the VG framework
    /// </summary>
    public class VG_Line : VG
    {
        /// <summary>
        /// Create instance of a VG_Line
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="ex"></param>
        /// <param name="ey"></param>
        /// <param name="w"></param>
        /// <param name="ipg"></param>
        public VG_Line(int sx, int sy, int ex, int ey, int w, Page ipg)
        {
            cx = sx;
            cy = sy;
            dx = ex;
            dy = ey;
            lnwid = w;
            pg = ipg;
        }

        /// <summary>
        /// Create Instance of a VG_Line by parsing an XML file
        /// </summary>
        /// <param name="svg"></param>
        /// <param name="ipg"></param>
        public VG_Line(XmlElement svg, Page ipg)
        {
            cx = Convert.ToInt32(svg.GetAttribute("x1"));
            cy = Convert.ToInt32(svg.GetAttribute("y1"));
            dx = Convert.ToInt32(svg.GetAttribute("x2"));
            dy = Convert.ToInt32(svg.GetAttribute("y2"));
            // A missing attribute gives a width of 0, because GetAttribute gives an empty
            // string, which Convert.ToInt32 cannot parse.
            lnwid = svg.HasAttribute("stroke-width") ? Convert.ToInt32(svg.GetAttribute("stroke-width")) : 0;
            pg = ipg;
        }

        /// <summary>
        /// Draw line in VG framework
        /// </summary>
        /// <param name="vgOutput"></param>
        public void Draw(IVGOutput vgOutput)
        {
            // In landscape the axes swap: page x comes from the top margin plus y, and page y is
            // the left margin minus x, which rotates the drawing a quarter turn.
            float startX = pg.Portrait ? cx + pg.LeftMargin : pg.TopMargin + cy;
            float startY = pg.Portrait ? cy + pg.TopMargin : pg.LeftMargin - cx;
            float endX = pg.Portrait ? dx + pg.LeftMargin : pg.TopMargin + dy;
            float endY = pg.Portrait ? dy + pg.TopMargin : pg.LeftMargin - dx;

            // The line width is converted to points before the pen is built. A width below 10
            // twips, which is under half a point, gets the lightened thin-pen colour.
            Pen pn = VG.CreatePen(VG.BlackColor, ToPoints(lnwid), vgOutput.Scale);

            vgOutput.DrawLine(pn, ToPoints(startX), ToPoints(startY), ToPoints(endX), ToPoints(endY));
        }


    }
}
