using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VG
{
    /// <summary>
    /// VG framework output type
    /// </summary>
    public interface IVGOutput
    {
        /// <summary>
        /// scale output for floating point correction
        /// </summary>
        float Scale
        {
            get;
        }
        /// <summary>
        /// Debug status for VG drawing interface
        /// </summary>
        int DebugStatus
        {
            get;
            set;
        }
        /// <summary>
        /// Draw line
        /// </summary>
        /// <param name="pn"></param>
        /// <param name="startx"></param>
        /// <param name="starty"></param>
        /// <param name="endx"></param>
        /// <param name="endy"></param>
        void DrawLine(Pen pn, float startx, float starty, float endx, float endy);
        /// <summary>
        /// Draw Rectangle
        /// </summary>
        /// <param name="pn"></param>
        /// <param name="rectf"></param>
        void DrawRectangle(Pen pn, RectangleF rectf);
        /// <summary>
        /// Draw ellipse
        /// </summary>
        /// <param name="pn"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        void DrawEllipse(Pen pn, float cx, float cy, float dx, float dy);
        /// <summary>
        /// Draw image
        /// </summary>
        /// <param name="bm"></param>
        /// <param name="rectf"></param>
        void DrawImage(Bitmap bm, RectangleF rectf);
        /// <summary>
        /// Draw string
        /// </summary>
        /// <param name="text"></param>
        /// <param name="myFont"></param>
        /// <param name="brush"></param>
        /// <param name="rectf"></param>
        void DrawString(string text, Font myFont, Brush brush, RectangleF rectf);
        /// <summary>
        /// Draw arc
        /// </summary>
        /// <param name="pn"></param>
        /// <param name="rectf"></param>
        /// <param name="startAngle"></param>
        /// <param name="sweepAngle"></param>
        void DrawArc(Pen pn, RectangleF rectf, float startAngle, float sweepAngle);

        /// <summary>
        /// Measure size of string using myFont
        /// </summary>
        /// <param name="text"></param>
        /// <param name="myFont"></param>
        /// <returns></returns>
        SizeF MeasureString(string text, Font myFont);

        /// <summary>
        /// Save VGOutput to fileName
        /// </summary>
        /// <param name="fileName"></param>
        void Save(string fileName);

        /// <summary>
        /// Font size adjust for VGOutput font sizes
        /// </summary>
        float FontSizeAdjust
        {
            get;
        }

    }
}
