using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;


namespace VG
{
    public class VG_Image : VG
    {
        private int Scale;
        private string FileName;


        /// <summary>
        /// Create instance of a VG Image
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="iscale"></param>
        /// <param name="fname"></param>
        /// <param name="ipg"></param>
        public VG_Image(int sx, int sy, int iscale, string fname, Page ipg)
        {
            cx = sx;
            cy = sy;
            Scale = iscale;
            FileName = fname;
            pg = ipg;
        }

        /// <summary>
        /// Create instance of a VG Image parsing from an xml element
        /// </summary>
        /// <param name="svg"></param>
        /// <param name="ipg"></param>
        public VG_Image(XmlElement svg, Page ipg)
        {
            cx = Convert.ToInt32(svg.GetAttribute("x"));
            cy = Convert.ToInt32(svg.GetAttribute("y"));
            Scale = 1;
            if (svg.HasAttribute("scale"))
                Scale = Convert.ToInt32(svg.GetAttribute("scale"));
            FileName = svg.GetAttribute("bname");
            pg = ipg;
        }

        public void Draw(IVGOutput vgOutput)
        {
            Pen pn = new Pen(VG.BlackBrush, lnwid);
            
            Bitmap bm = new Bitmap(FileName);
            // In landscape the image turns a quarter, as a rectangle does.
            if (!pg.Portrait) bm.RotateFlip(RotateFlipType.Rotate270FlipNone);
            RectangleF rectf = new RectangleF();
            // Pixel sizes are multiplied by 4.8 to get twips before the conversion to points. For
            // example, a 100-pixel-wide image at scale 1 becomes 480 twips, which is 24 points.
            rectf.Height = ToPoints(bm.Height * Scale * 4.8F);
            rectf.Width = ToPoints(bm.Width * Scale * 4.8F);
            rectf.X = ToPoints(pg.Portrait ? pg.LeftMargin + cx : pg.TopMargin + cy);
            rectf.Y = pg.Portrait ? ToPoints(pg.TopMargin + cy) : ToPoints(pg.LeftMargin - cx) - rectf.Height;
            vgOutput.DrawImage(bm, rectf);
            bm.Dispose();
        }
    }
}
