using iTextSharp.text;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// The iTextSharp calls that the print code makes in their 4.x form, on the LGPL port.
    /// </summary>
    internal static class ITextSharpLibrary
    {
        /// <summary>
        /// Adds the text as a chunk in the phrase's font.
        /// </summary>
        public static bool Add(this Phrase phrase, string text)
        {
            return phrase.Add(new Chunk(text, phrase.Font));
        }
        /// <summary>
        /// An image of a System.Drawing image, its transparent parts on the given colour.
        /// </summary>
        public static Image GetInstance(System.Drawing.Image image, BaseColor color)
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image.Width, image.Height))
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.FromArgb(color.R, color.G, color.B));
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return Image.GetInstance(ms.ToArray());
            }
        }
    }
}
