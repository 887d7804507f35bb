using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;


namespace VG
{
    /// <summary>
    /// VG_Element for a ellipse
    /// </summary>
    public class VG_Ellipse : VG
    {

        /// <summary>
        /// Creates an instance of an VG Ellipse
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="ex"></param>
        /// <param name="ey"></param>
        /// <param name="w"></param>
        /// <param name="ipg"></param>
        public VG_Ellipse(int sx, int sy, int ex, int ey, int w, Page ipg)
        {
            cx = sx;
            cy = sy;
            dx = ex;
            dy = ey;
            lnwid = w;
            pg = ipg;
        }

        /// <summary>
        /// Creates instance of VG_Ellipse parsing an XMLElement
        /// </summary>
        /// <param name="svg"></param>
        /// <param name="ipg"></param>
        public VG_Ellipse(XmlElement svg, Page ipg)
        {
            // The centre less the radii is the box's corner, and twice the radii fill the width and
            // height slots of the base class, as Draw takes them.
            cx = Convert.ToInt32(svg.GetAttribute("cx")) - Convert.ToInt32(svg.GetAttribute("rx"));
            cy = Convert.ToInt32(svg.GetAttribute("cy")) - Convert.ToInt32(svg.GetAttribute("ry"));
            dx = 2 * Convert.ToInt32(svg.GetAttribute("rx"));
            dy = 2 * Convert.ToInt32(svg.GetAttribute("ry"));
            if (svg.HasAttribute("stroke-width"))
                lnwid = Convert.ToInt32(svg.GetAttribute("stroke-width"));
            pg = ipg;
        }

        /// <summary>
        /// draws the ellipse with the VG environment 
        /// </summary>
        /// <param name="vgOutput"></param>
        public void Draw(IVGOutput vgOutput)
        {
            Pen pn = new Pen(VG.BlackBrush, ToPoints(lnwid));
            // In landscape the box turns a quarter as a rectangle's does.
            float startX = pg.Portrait ? cx + pg.LeftMargin : pg.TopMargin + cy;
            float startY = pg.Portrait ? cy + pg.TopMargin : pg.LeftMargin - cx - dx;
            vgOutput.DrawEllipse(pn, ToPoints(startX), ToPoints(startY), ToPoints(pg.Portrait ? dx : dy), ToPoints(pg.Portrait ? dy : dx));
        }

    }
}
