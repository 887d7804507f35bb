/*
 * Holds PDF helpers built on iTextSharp. RegisterFont makes a font name known to FontFactory by
 * scanning wider and wider font directories until the name resolves, and both GetFont overloads
 * call it before asking FontFactory for an Identity-H embedded font. The internal extensions draw
 * onto a PdfContentByte: they apply a transform, turn a System.Drawing image into an iTextSharp
 * one, and pick the paint operator for a path.
 */
using System.Runtime.CompilerServices;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

namespace Jaldalin.Svg.Library 
{
    public static class JaldalinPdf
    {
        private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Opens the whole file in a PdfReader only to read its page count, then closes it.
        /// </summary>
        public static int PageCount(string fileName) { PdfReader pr = new PdfReader(fileName); int rval = pr.NumberOfPages; pr.Close(); return rval; }
        public static void RegisterFont(string fontName)
        { int sw1 = Jaldalin.Base.Library.ProfileTimer.Push(string.Format(">>>> RegisterFont {0}", fontName));
            if (!FontFactory.IsRegistered(fontName))
            {
                // The second argument is FontFind.FontDir. When the setting yields that same
                // directory, the comparison further down skips retrying it and goes straight to
                // the system-wide scan.
                string prFontDir = Jaldalin.Base.Library.ObvolorSettings.GetCommand("PromsFonts", FontFind.FontDir);
                int sw2 = Jaldalin.Base.Library.ProfileTimer.Push(">>>> RegisterDirectory " + prFontDir);
                FontFactory.RegisterDirectory(prFontDir);
                Jaldalin.Base.Library.ProfileTimer.Pop(sw2);
                if (!FontFactory.IsRegistered(fontName))
                {
                    _MyLog.WarnFormat("Problem with Font {0} in {1}", fontName, prFontDir);
                    if (prFontDir != FontFind.FontDir) // if we have a prFont directory for iTextSharp, but it didn't work.
                    {
                        int sw3 = Jaldalin.Base.Library.ProfileTimer.Push(">>>> RegisterDirectory " + FontFind.FontDir);
                        FontFactory.RegisterDirectory(FontFind.FontDir);
                        Jaldalin.Base.Library.ProfileTimer.Pop(sw3);
                        if (!FontFactory.IsRegistered(fontName))
                        {
                            _MyLog.WarnFormat("Problem with Font {0} in {1}", fontName, FontFind.FontDir);
                            // If nothing seems to work to find the font - try the whole font collection and give it one last shot.
                            int sw5 = Jaldalin.Base.Library.ProfileTimer.Push(">>>> RegisterDirectories");
                            // A full scan of the system font folders is the last directory search
                            // tried before the substitute lookup.
                            FontFactory.RegisterDirectories();
                            Jaldalin.Base.Library.ProfileTimer.Pop(sw5);
                        }
                    }
                    else
                    {
                        // If nothing seems to work to find the font - try the whole font collection and give it one last shot.
                        int sw4 = Jaldalin.Base.Library.ProfileTimer.Push(">>>> RegisterDirectories");
                        FontFactory.RegisterDirectories();
                        Jaldalin.Base.Library.ProfileTimer.Pop(sw4);
                    }
                }
                // A name that no installed file carries (Arial off Windows) gets the family that
                // stands in for it.
                if (!FontFactory.IsRegistered(fontName)) FontFind.RegisterSubstitute(fontName);
                if (!FontFactory.IsRegistered(fontName))
                    _MyLog.WarnFormat("Font {0} could not be found!", fontName);
                else
                {
                    // Being registered is not enough. A 10pt test font with no BaseFont means the
                    // name maps to nothing usable, which is worth a separate warning.
                    iTextSharp.text.Font testFont = FontFactory.GetFont(fontName, 10f);
                    if (testFont.BaseFont == null)
                        _MyLog.WarnFormat("Font {0} is not installed properly!", fontName);
                }
            }
            Jaldalin.Base.Library.ProfileTimer.Pop(sw1);
        }
        /// <summary>
        /// Read once in the static initializer. The null-conditional chain leaves the key null if
        /// any subkey along the path is missing.
        /// </summary>
        public static Microsoft.Win32.RegistryKey FontKey { get { return _FontKey; } } private static Microsoft.Win32.RegistryKey _FontKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software")?.OpenSubKey("Microsoft")?.OpenSubKey("Windows NT")?.OpenSubKey("CurrentVersion")?.OpenSubKey("Fonts");
        /// <summary>
        /// This is the per-user Shell Folders value named "Fonts". It stays null if any key on the
        /// way is absent.
        /// </summary>
        public static string FontFolder { get { return _FontFolder; } } static string _FontFolder = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software")?.OpenSubKey("Microsoft")?.OpenSubKey("Windows")?.OpenSubKey("CurrentVersion")?.OpenSubKey("Explorer")?.OpenSubKey("Shell Folders")?.GetValue("Fonts");
        public static iTextSharp.text.Font GetFont(string fontName, int size, int style)
        { RegisterFont(fontName); return FontFactory.GetFont(fontName, "Identity-H", true, size / 2f, style); }
        public static iTextSharp.text.Font GetFont(System.Drawing.Font font)
        { RegisterFont(font.Name); int fiStyle = (font.Bold ? 1 : 0) + (font.Italic ? 2 : 0); return FontFactory.GetFont(font.Name, "Identity-H", true, font.Size, fiStyle); }
    }

    internal static class SvgITextLibrary 
    {
        /// <summary>
        /// Applies a System.Drawing matrix to the content byte's transformation.
        /// </summary>
        public static void Transform(this PdfContentByte cb, System.Drawing.Drawing2D.Matrix m)
        {
            float[] e = m.Elements;
            // Matrix.Elements comes in the order m11, m12, m21, m22, dx, dy, which is the a–f
            // operand order of the PDF cm operator. ConcatCtm multiplies this onto the current
            // matrix rather than replacing it.
            cb.ConcatCtm(e[0], e[1], e[2], e[3], e[4], e[5]);
        }
        /// <summary>
        /// An iTextSharp image of a System.Drawing image, handed over in the given file format.
        /// </summary>
        public static Image GetImage(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                image.Save(ms, format);
                // ToArray copies the encoded bytes out, so the image survives disposal of the
                // stream.
                return Image.GetInstance(ms.ToArray());
            }
        }
        public static void StrokeAndFill(PdfContentByte cb, bool stroke, bool fill) 
        {
            // The two flags are packed into 0–3. For example, stroke and fill both true gives
            // 1+2=3, which selects FillStroke; neither flag gives 0, and no paint operator is
            // written.
            switch ((stroke ? 1 : 0) + (fill ? 2 : 0)) 
            {
                case 0:
                    break;
                case 1:
                    cb.Stroke();
                    break;
                case 2:
                    cb.Fill();
                    break;
                case 3:
                    cb.FillStroke();
                    break;
            }
        }
    }
}
