using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Text;

namespace VG
{
    /// <summary>
    /// Output by the ITextSharp package that output PDF
    /// </summary>
    public class VGOut_ITextSharp : IVGOutput
    {
        /// <summary>
        /// Both font lookups run once, when the type is first used. If a registry key is missing
        /// (off Windows), they are null.
        /// </summary>
        static RegistryKey _FontKey = Registry.LocalMachine.OpenSubKey("Software")?.OpenSubKey("Microsoft")?.OpenSubKey("Windows NT")?.OpenSubKey("CurrentVersion")?.OpenSubKey("Fonts");
        static string _FontFolder = (string)Registry.CurrentUser.OpenSubKey("Software")?.OpenSubKey("Microsoft")?.OpenSubKey("Windows")?.OpenSubKey("CurrentVersion")?.OpenSubKey("Explorer")?.OpenSubKey("Shell Folders")?.GetValue("Fonts");
        private PdfContentByte _VGOutput;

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


        public VGOut_ITextSharp(PdfContentByte vgOutput)
        {
            _VGOutput = vgOutput;
        }


        public float Scale
        {
            get
            {
                return 1.0F;
            }
        }

        public void DrawLine(Pen pn, float startx, float starty, float endx, float endy)
        {
            _VGOutput.SaveState();
            SetStrokeData(pn);
            // PDF's y axis points up from the page bottom, so every y coordinate goes through
            // ScaleY to flip it from the top-down layout.
            _VGOutput.MoveTo(startx, ScaleY(starty));
            _VGOutput.LineTo(endx, ScaleY(endy));
            _VGOutput.Stroke();
            _VGOutput.RestoreState();
        }


        /// <summary>
        /// Sets the stroke data values for VGOutput
        /// </summary>
        /// <param name="pn"></param>
        private void SetStrokeData(Pen pn)
        {
            _VGOutput.SetLineWidth(pn.Width);
            _VGOutput.SetColorStroke(new iTextSharp.text.BaseColor(pn.Color.R, pn.Color.G, pn.Color.B, pn.Color.A));
        }


        public void DrawRectangle(Pen pn, RectangleF rectf)
        {
            _VGOutput.SaveState();
            SetStrokeData(pn);
            // The rectangle starts at the flipped top edge, so its height is negated to extend
            // downward on the PDF page.
            _VGOutput.Rectangle(rectf.X, ScaleY(rectf.Y), rectf.Width, -rectf.Height);
            _VGOutput.Stroke();
            _VGOutput.RestoreState();
        }

        public void DrawEllipse(Pen pn, float cx, float cy, float dx, float dy)
        {
            _VGOutput.SaveState();
            SetStrokeData(pn);
            // Ellipse takes two corners: (cx, cy) is the top-left one and dx, dy the size of the
            // box, as for Graphics.DrawEllipse.
            _VGOutput.Ellipse(cx, ScaleY(cy), cx + dx, ScaleY(cy + dy));
            _VGOutput.Stroke();
            _VGOutput.RestoreState();
        }

        public void DrawImage(Bitmap bm, RectangleF rectf)
        {
            _VGOutput.SaveState();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                bm.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(ms.ToArray());
                image.ScaleAbsolute(rectf.Width, rectf.Height);
                // An image is placed by its bottom-left corner, so it hangs down from the flipped top.
                image.SetAbsolutePosition(rectf.X, ScaleY(rectf.Y) - rectf.Height);
                _VGOutput.AddImage(image);
            }
            _VGOutput.RestoreState();
        }

        public void DrawString(string text, System.Drawing.Font myFont, Brush brush, RectangleF rectf)
        {
            _VGOutput.SaveState();
            _VGOutput.BeginText();
            iTextSharp.text.Font itf = GetFont(myFont.Name);
            BaseFont btf = itf.BaseFont;
            // PDF text is positioned by its baseline, so the start point moves down one font size
            // from the top of the box.
            _VGOutput.MoveText(rectf.X, ScaleY(rectf.Y) - myFont.SizeInPoints);
            _VGOutput.SetFontAndSize(btf, myFont.SizeInPoints);
            _VGOutput.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_FILL);
            _VGOutput.ShowTextKerned(text);
            _VGOutput.EndText();
            _VGOutput.RestoreState();
        }
        public void DrawArc(Pen pn, RectangleF rectf, float startAngle, float sweepAngle)
        {
            _VGOutput.SaveState();
            SetStrokeData(pn);
            // The angles are negated because flipping y reverses the direction of rotation
            // compared with screen drawing.
            _VGOutput.Arc(rectf.X, ScaleY(rectf.Y), rectf.X + rectf.Width, ScaleY(rectf.Y + rectf.Height), -startAngle, -sweepAngle);
            _VGOutput.Stroke();
            _VGOutput.RestoreState();
        }

        public SizeF MeasureString(string text, System.Drawing.Font myFont)
        {
            iTextSharp.text.Font itf = GetFont(myFont.Name);
            BaseFont btf = itf.BaseFont;
            return new SizeF(btf.GetWidthPoint(text, myFont.SizeInPoints), btf.GetAscentPoint(text, myFont.SizeInPoints) + btf.GetDescentPoint(text, myFont.SizeInPoints));
        }

        public void Save(string fileName)
        {
        }

        public float FontSizeAdjust
        {
            get
            {
                // The font size already arrives in points, which match PDF units, so no adjustment
                // is applied.
                return 1.00F;
            }
        }

        /// <summary>
        /// Get the font associated with a given font name
        /// </summary>
        /// <param name="fontName"></param>
        /// <returns></returns>
        public static iTextSharp.text.Font GetFont(string fontName)
        {
            RegisterFont(fontName);
            // Identity-H encoding with embedding turned on writes the glyphs into the PDF, so the
            // text can show characters beyond a single-byte code page.
            return FontFactory.GetFont(fontName, BaseFont.IDENTITY_H, true);
        }

        /// <summary>
        /// Register fonts to be in use for iTextSharp.text
        /// </summary>
        /// <param name="fontName"></param>
        public static void RegisterFont(string fontName)
        {
            // Registration is skipped once the name is known, so the registry is scanned only the
            // first time a font name is requested.
            // Without the registry (off Windows) the fullest copy, JaldalinPdf.RegisterFont, does it.
            if (FontKey == null) Jaldalin.Svg.Library.JaldalinPdf.RegisterFont(fontName);
            else if (!iTextSharp.text.FontFactory.IsRegistered(fontName))
            {
                string[] nms = FontKey.GetValueNames();
                for (int indx = 0; indx < nms.Length; indx++)
                {
                    string nm = nms[indx];
                    // Matching is by prefix, so every registry entry whose name starts with the
                    // font name is registered, including its bold and italic variants.
                    if (nm.StartsWith(fontName))
                    {
                        string fn = (string)FontKey.GetValue(nm);
                        // Registry values can be a bare file name or a full path. Only bare names
                        // are joined to the fonts folder.
                        FontFactory.Register(fn.Contains("\\") ? fn : FontFolder + @"\" + fn);
                    }
                }
            }
        }
        /// <summary>
        /// Current Font Registry
        /// </summary>
        public static RegistryKey FontKey
        {
            get
            {
                return _FontKey;
            }
        }

        /// <summary>
        /// Folder containing the installed fonts
        /// </summary>
        public static string FontFolder
        {
            get
            {
                return _FontFolder;
            }
        }

        float ScaleY(float y)
        {
            // The value is measured from the page height, so ScaleY(0) is the top edge of the PDF
            // page.
            return _VGOutput.PdfWriter.PageSize.Height - y;

        }

    }
}
