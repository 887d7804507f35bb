using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// Fonts for the reports, found by name among the fonts registered for printing.
    /// </summary>
    public static class pdf
    {
        public static Font GetFont(string fontName, float size, int style, BaseColor color)
        {
            Jaldalin.Svg.Library.JaldalinPdf.RegisterFont(fontName);
            return FontFactory.GetFont(fontName, BaseFont.IDENTITY_H, BaseFont.EMBEDDED, size, style, color);
        }
    }
}
