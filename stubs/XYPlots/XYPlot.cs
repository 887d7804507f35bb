// Stand-in for the XY-plot library (XYPlots.XYPlot), which no registry serves and whose plot
// language is not in this tree. PrintMSWord frmAnalyze hands it an X/Y plot RO's text and draws it
// through a VG output: here the plot is drawn plainly as its text in a frame, sized to the text,
// so that the RO's value stands where the plot goes. Written from that caller.
using System;
using System.Drawing;
using VG;

namespace XYPlots
{
    public class XYPlot
    {
        private static Color _BlackColor = Color.Black;
        /// <summary>
        /// The colour of the plot's lines and text.
        /// </summary>
        public static Color BlackColor
        {
            get { return _BlackColor; }
            set { _BlackColor = value; }
        }
        private string _PlotText;
        private int _LeftMargin, _RightMargin, _TopMargin, _BottomMargin;
        private float _Width, _Height;
        /// <summary>
        /// Width and height of the plot as last drawn (in the output's units, with its margins).
        /// </summary>
        public float Width { get { return _Width; } }
        public float Height { get { return _Height; } }
        public XYPlot(string plotText)
        {
            _PlotText = plotText ?? "";
        }
        public void SetMargins(int left, int top, int right, int bottom)
        {
            _LeftMargin = left;
            _TopMargin = top;
            _RightMargin = right;
            _BottomMargin = bottom;
        }
        /// <summary>
        /// Draws the plot's lines of text inside a frame, below and right of the margins.
        /// </summary>
        public void Process(IVGOutput output)
        {
            string[] lines = _PlotText.Replace("\r\n", "\n").Split('\n');
            using (Font font = new Font("Courier New", 10 * output.FontSizeAdjust))
            using (Pen pen = new Pen(BlackColor, 1))
            using (Brush brush = new SolidBrush(BlackColor))
            {
                float lineHeight = output.MeasureString("X", font).Height;
                float textWidth = 0;
                foreach (string line in lines)
                    textWidth = Math.Max(textWidth, output.MeasureString(line, font).Width);
                float pad = lineHeight / 2;
                RectangleF frame = new RectangleF(_LeftMargin, _TopMargin, textWidth + 2 * pad, lines.Length * lineHeight + 2 * pad);
                output.DrawRectangle(pen, frame);
                for (int i = 0; i < lines.Length; i++)
                    output.DrawString(lines[i], font, brush, new RectangleF(frame.X + pad, frame.Y + pad + i * lineHeight, textWidth + pad, lineHeight));
                _Width = _LeftMargin + frame.Width + _RightMargin;
                _Height = _TopMargin + frame.Height + _BottomMargin;
            }
        }
    }
}
