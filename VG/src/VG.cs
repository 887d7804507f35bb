using System;
using System.Text;
using System.Drawing;
using iTextSharp.text.pdf;

namespace VG
{
    public class VG
    {
        /// <summary>
        /// These values are shared by every element, so changing BlackColor changes the colour of
        /// everything drawn afterwards.
        /// </summary>
        private static Brush _BlackBrush = Brushes.Black;
        private static Color _BlackColor = Color.Black;
        /// <summary>
        /// Brush that is used for black
        /// </summary>
        public static Brush BlackBrush
        {
            get
            {
                return _BlackBrush;
            }
            set
            {
                _BlackBrush = value;
            }
        }

        /// <summary>
        /// Color that identifies black
        /// </summary>
        public static Color BlackColor
        {
            get
            {
                return _BlackColor;
            }
            set
            {
                _BlackColor = value;
                // The brush is rebuilt here so that BlackBrush always matches BlackColor. Setting
                // BlackBrush alone does not update BlackColor.
                _BlackBrush = new SolidBrush(value);
            }
        }

        /// <summary>
        /// Dimensions of the VG object
        /// </summary>
        public int cx, cy;
        public int dx, dy;
        /// <summary>
        /// width of the line if appropriate
        /// </summary>
        public float lnwid;
        /// <summary>
        /// information about the VG page and margins
        /// </summary>
        public Page pg;
        /// <summary>
        /// MoveAbsolute is stored by the constructors only.
        /// </summary>
        public bool MoveAbsolute;


        /// <summary>
        /// Create instance with default settings
        /// </summary>
        public VG()
        {
            cx = 0;
            cy = 0;
            dx = 0;
            dy = 0;
            MoveAbsolute = false;
            pg = null;
        }

        /// <summary>
        /// Create instance of graphic object
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="ex"></param>
        /// <param name="ey"></param>
        /// <param name="ima"></param>
        /// <param name="ipg"></param>
        public VG(int sx, int sy, int ex, int ey, bool ima, Page ipg)
        {
            cx = sx;
            cy = sy;
            dx = ex;
            dy = ey;
            MoveAbsolute = ima;
            pg = ipg;
        }

        /// <summary>
        /// Convert VG coordinates to Graphic style points
        /// </summary>
        /// <param name="twip"></param>
        /// <returns></returns>
        public float ToPoints(float twip)
        {
            // VG uses an antiquated twip structure that is 20 * Point size
            // we have to divide by 20.0
            float pnt = ((float)twip) * .05F;
            return pnt;
        }

        /// <summary>
        /// Update Page info for a graphic object
        /// </summary>
        /// <param name="pa"></param>
        public void UpdatePageInfo(Page pa)
        {
            // Only the left margin, top margin and orientation are copied across. The right and
            // bottom margins stay as they were, and pg must not be null.
            pg.LeftMargin = pa.LeftMargin;
            pg.Portrait = pa.Portrait;
            pg.TopMargin = pa.TopMargin;
        }

        /// <summary>
        /// Add char stylings to a RTF string
        /// </summary>
        /// <param name="origStr"></param>
        /// <param name="bold"></param>
        /// <param name="underline"></param>
        /// <param name="italics"></param>
        /// <returns></returns>
        public string AddRTFBUI(string origStr, string bold, string underline, string italics)
        {
            // Any style argument that is not empty, even an unrecognised value, still adds a
            // leading space to the text.
            if (!((bold == "" && underline == "") && italics == "")) 
            {
                StringBuilder sb = new StringBuilder();
                if (bold == "bold") 
                    sb.Append("{\\b");
                if (underline == "underline") 
                    sb.Append("{\\ul");
                if (italics == "italics")
                    sb.Append("{\\i");
                sb.Append(" ");
                sb.Append(origStr);
                if (bold == "bold")
                    sb.Append("}");
                if (underline == "underline")
                    sb.Append("}");
                if (italics == "italics")
                    sb.Append("}");
                return sb.ToString();
            }
            else 
            {
                return origStr;
            }
        }

        /// <summary>
        /// Create Pen to be used 
        /// </summary>
        /// <param name="color"></param>
        /// <param name="wid"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static Pen CreatePen(Color color, float wid, float scale)
        {
            Pen pn;
            // The width is multiplied by the output's Scale before the size is chosen.
            float s2 = wid * scale;
            float tw = (float) Math.Sqrt(s2);
            // Pens thinner than half a unit are drawn at that thin width but in a colour blended
            // toward white, with sqrt of the width as the weight. For example, a width of 0.25
            // gives a weight of 0.5, so black becomes gray 127.
            if (s2 < .5)
            {
                int red = (int)(tw * color.R);
                int reds = (int)((1 - tw) * Color.White.R);
                int green = (int)(tw * color.G);
                int greens = (int)((1 - tw) * Color.White.G);
                int blue = (int)(tw * color.B);
                int blues = (int)((1 - tw) * Color.White.B);
                pn = new Pen(Color.FromArgb(red + reds, green + greens, blue + blues), s2);
            }
            else
            {
                pn = new Pen(color, s2);
            }
            return pn;
        }

    }
}
