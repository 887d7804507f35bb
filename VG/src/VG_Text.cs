using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text.pdf;


namespace VG
{
    public class VG_Text : VG
    {
        string FontName;
        int FontSize;
        string Bold;
        string Underline;
        string Italics;
        string Text;


        /// <summary>
        /// Creates an instance of a VG_Text block
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="fs"></param>
        /// <param name="txt"></param>
        /// <param name="fn"></param>
        /// <param name="ibold"></param>
        /// <param name="iunder"></param>
        /// <param name="iitalics"></param>
        /// <param name="ipg"></param>
        public VG_Text(int sx, int sy, int fs, string txt, string fn, string ibold, string iunder, string iitalics, Page ipg)
        {
            cx = sx;
            cy = sy;
            FontSize = fs;
            FontName = fn;
            Text = txt;
            Bold = ibold;
            Underline = iunder;
            Italics = iitalics;
            pg = ipg;
        }

        /// <summary>
        /// Create instance of VG_Text by parsing an XmlElement
        /// </summary>
        /// <param name="svg"></param>
        /// <param name="ipg"></param>
        public VG_Text(XmlElement svg, Page ipg)
        {
            cx = Convert.ToInt32(svg.GetAttribute("x"));
            cy = Convert.ToInt32(svg.GetAttribute("y"));
            FontSize = Convert.ToInt32(svg.GetAttribute("font-size"));
            Bold = svg.GetAttribute("font-weight");
            Underline = svg.GetAttribute("text-decoration");
            Italics = svg.GetAttribute("font-style");
            FontName = svg.GetAttribute("font-family");
            // InnerText joins the text of all child nodes.
            Text = svg.InnerText;
            pg = ipg;
        }

        /// <summary>
        /// Draw VG_Text object in VG environment
        /// </summary>
        /// <param name="vgOutput"></param>
        public void Draw(IVGOutput vgOutput)
        {
            // The font size is scaled by the output's own adjustment, so the screen and the PDF
            // interpret the same font-size differently.
            Font myFont = new Font(FontName, FontSize * vgOutput.FontSizeAdjust);
            RectangleF rectf = new RectangleF();
            rectf.Size = vgOutput.MeasureString(Text, myFont);
            rectf.X = ToPoints(pg.LeftMargin + cx);
            // The font size is subtracted as given, not converted from twips, which raises the box
            // by that many points.
            rectf.Y = ToPoints(pg.TopMargin + cy) - FontSize;
            // The tiny enlargement of the height keeps the measured box from being exactly as tall
            // as the text.
            rectf.Height *= 1.0000001F;


            vgOutput.DrawString(Text, myFont, BlackBrush, rectf);
        }
    }
}
