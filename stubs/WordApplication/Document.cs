// Stand-in for a document of the word processor that the ProgID "Word.Application" names (see
// Application.cs). A document is kept as a plain text file: each line is a paragraph, and in
// memory a paragraph ends with "\r" as in the word processor. The font name and size, the
// paragraph spacing and the page setup hold for the whole document; colour and raised or lowered
// position are kept per character, and none of these formats is written back to the file. Pages
// are laid out by measuring the text with the PDF fonts, and the PDF export draws that layout
// with iTextSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using PdfDocument = iTextSharp.text.Document;
using PdfImage = iTextSharp.text.Image;

namespace WordApplication
{
    internal struct CharFormat
    {
        public int Color;
        public int Position;
    }

    /// <summary>
    /// One laid-out line: the characters from Start to End, on Page, Top points below the page's top.
    /// </summary>
    internal class Line
    {
        public int Start, End, Page;
        public float Top;
    }

    public class Document
    {
        internal const int ColorAutomatic = -16777216;
        private readonly Application _App;
        private readonly string _FullName;
        internal readonly StringBuilder Text = new StringBuilder();
        internal readonly List<CharFormat> Formats = new List<CharFormat>();
        internal string FontName = "Times New Roman";
        internal float FontSize = 12f;

        public Document(Application app, string fullName)
        {
            _App = app;
            _FullName = fullName;
            string content = File.ReadAllText(fullName);
            content = content.Replace("\r\n", "\r").Replace('\n', '\r');
            if (!content.EndsWith("\r")) content += "\r";
            Replace(0, 0, content, new CharFormat { Color = ColorAutomatic });
            Selection = new Selection(this, 0, 0);
            PageSetup = new PageSetup();
            ParagraphFormat = new ParagraphFormat();
            ActiveWindow = new Window();
            Shapes = new Shapes(this);
        }

        public Application Application
        {
            get { return _App; }
        }

        public string FullName
        {
            get { return _FullName; }
        }

        internal Selection Selection { get; private set; }
        public PageSetup PageSetup { get; private set; }
        internal ParagraphFormat ParagraphFormat { get; private set; }
        public Window ActiveWindow { get; private set; }
        public Shapes Shapes { get; private set; }

        /// <summary>
        /// Start and End left out give the whole document.
        /// </summary>
        public Range Range(object Start = null, object End = null)
        {
            return new Range(this, Start == null ? 0 : Convert.ToInt32(Start), End == null ? Text.Length : Convert.ToInt32(End));
        }

        /// <summary>
        /// Puts text in place of the characters from start to end, in the given format.
        /// </summary>
        internal void Replace(int start, int end, string text, CharFormat format)
        {
            Text.Remove(start, end - start);
            Formats.RemoveRange(start, end - start);
            Text.Insert(start, text);
            for (int i = 0; i < text.Length; i++) Formats.Insert(start + i, format);
        }

        internal CharFormat FormatAt(int position)
        {
            if (Formats.Count == 0) return new CharFormat { Color = ColorAutomatic };
            return Formats[Math.Max(0, Math.Min(position, Formats.Count - 1))];
        }

        public void Save()
        {
            File.WriteAllText(_FullName, Text.ToString().Replace("\r", "\r\n"));
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (Application.IsTrue(SaveChanges)) Save();
            _App.Documents.Items.Remove(this);
        }

        #region Layout
        internal BaseFont PdfFont
        {
            get
            {
                string name = FontName.ToUpperInvariant();
                if (name.Contains("COURIER") || name.Contains("PRESTIGE") || name.Contains("GOTHIC"))
                    return BaseFont.CreateFont(BaseFont.COURIER, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                if (name.Contains("TIMES"))
                    return BaseFont.CreateFont(BaseFont.TIMES_ROMAN, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                return BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
            }
        }

        /// <summary>
        /// Line height by the paragraph format's rule (the word processor's numbering: single,
        /// one and a half, double, at least, exactly, multiple).
        /// </summary>
        internal float LineHeight
        {
            get
            {
                float single = FontSize * 1.2f;
                switch (Convert.ToInt32(ParagraphFormat.LineSpacingRule))
                {
                    case 1: return single * 1.5f;
                    case 2: return single * 2f;
                    case 3: return Math.Max(single, ParagraphFormat.LineSpacing);
                    case 4: return ParagraphFormat.LineSpacing;
                    case 5: return single * ParagraphFormat.LineSpacing / 12f;
                    default: return single;
                }
            }
        }

        /// <summary>
        /// The text as drawn: paragraph marks drop out and a tab is drawn as four spaces.
        /// </summary>
        internal static string Drawn(string text)
        {
            return text.Replace("\r", "").Replace("\t", "    ");
        }

        /// <summary>
        /// Breaks each paragraph into lines at the spaces that fit the width between the margins,
        /// and the lines into pages.
        /// </summary>
        internal List<Line> Layout()
        {
            List<Line> lines = new List<Line>();
            BaseFont font = PdfFont;
            float width = PageSetup.PageWidth - PageSetup.LeftMargin - PageSetup.RightMargin;
            float bottom = PageSetup.PageHeight - PageSetup.BottomMargin;
            float lineHeight = LineHeight;
            string text = Text.ToString();
            int page = 1;
            float y = PageSetup.TopMargin;
            int paragraphStart = 0;
            while (paragraphStart < text.Length)
            {
                int paragraphEnd = text.IndexOf('\r', paragraphStart) + 1;
                if (paragraphEnd == 0) paragraphEnd = text.Length;
                if (y > PageSetup.TopMargin) y += ParagraphFormat.SpaceBefore;
                int start = paragraphStart;
                do
                {
                    int end = start + 1, fits = start + 1;
                    while (end < paragraphEnd && font.GetWidthPoint(Drawn(text.Substring(start, end + 1 - start)), FontSize) <= width)
                    {
                        end++;
                        if (text[end - 1] == ' ') fits = end;
                    }
                    if (end < paragraphEnd && fits > start + 1) end = fits;
                    if (y + lineHeight > bottom && y > PageSetup.TopMargin)
                    {
                        page++;
                        y = PageSetup.TopMargin;
                    }
                    lines.Add(new Line { Start = start, End = end, Page = page, Top = y });
                    y += lineHeight;
                    start = end;
                } while (start < paragraphEnd);
                y += ParagraphFormat.SpaceAfter;
                paragraphStart = paragraphEnd;
            }
            return lines;
        }

        internal static Line LineAt(List<Line> lines, int position)
        {
            foreach (Line line in lines)
                if (position < line.End) return line;
            return lines[lines.Count - 1];
        }

        /// <summary>
        /// Where a position stands: 3 the page number of the position, 4 the number of pages,
        /// 5 its distance from the page's left edge, 6 the top of its line from the page's top.
        /// </summary>
        internal object Information(int type, int position)
        {
            List<Line> lines = Layout();
            Line line = LineAt(lines, position);
            switch (type)
            {
                case 3: return line.Page;
                case 4: return lines[lines.Count - 1].Page;
                case 5: return PageSetup.LeftMargin + PdfFont.GetWidthPoint(Drawn(Text.ToString(line.Start, Math.Max(0, position - line.Start))), FontSize);
                case 6: return line.Top;
                default: throw new NotSupportedException("Information " + type);
            }
        }
        #endregion

        /// <summary>
        /// Writes the laid-out pages to a PDF file: each run of characters in one format at its
        /// place, then the pictures on the page of their anchor. Only the PDF format (17) is made.
        /// </summary>
        public void ExportAsFixedFormat(object OutputFileName, object ExportFormat, object OpenAfterExport = null,
            object OptimizeFor = null, object Range = null, object From = null, object To = null, object Item = null,
            object IncludeDocProps = null, object KeepIRM = null, object CreateBookmarks = null,
            object DocStructureTags = null, object BitmapMissingFonts = null, object UseISO19005_1 = null,
            object FixedFormatExtClassPtr = null)
        {
            if (Convert.ToInt32(ExportFormat) != 17) throw new NotSupportedException("Only PDF export is supported");
            List<Line> lines = Layout();
            BaseFont font = PdfFont;
            string text = Text.ToString();
            PdfDocument pdf = new PdfDocument(new iTextSharp.text.Rectangle(PageSetup.PageWidth, PageSetup.PageHeight));
            using (FileStream stream = new FileStream(OutputFileName.ToString(), FileMode.Create))
            {
                PdfWriter writer = PdfWriter.GetInstance(pdf, stream);
                pdf.Open();
                int lastPage = lines[lines.Count - 1].Page;
                for (int page = 1; page <= lastPage; page++)
                {
                    if (page > 1) pdf.NewPage();
                    writer.PageEmpty = false;
                    PdfContentByte cb = writer.DirectContent;
                    foreach (Line line in lines)
                    {
                        if (line.Page != page) continue;
                        float x = PageSetup.LeftMargin;
                        float baseLine = PageSetup.PageHeight - line.Top - FontSize;
                        for (int start = line.Start; start < line.End; )
                        {
                            CharFormat format = Formats[start];
                            int end = start + 1;
                            while (end < line.End && Formats[end].Equals(format)) end++;
                            string run = Drawn(text.Substring(start, end - start));
                            int color = format.Color == ColorAutomatic ? 0 : format.Color;
                            cb.BeginText();
                            cb.SetFontAndSize(font, FontSize);
                            cb.SetRgbColorFill(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
                            cb.SetTextMatrix(x, baseLine + format.Position);
                            cb.ShowText(run);
                            cb.EndText();
                            x += font.GetWidthPoint(run, FontSize);
                            start = end;
                        }
                    }
                    foreach (Shape shape in Shapes.Items)
                    {
                        Line anchor = LineAt(lines, shape.AnchorPosition);
                        if (anchor.Page != page) continue;
                        PdfImage image = PdfImage.GetInstance(shape.FileName);
                        float top = anchor.Top + shape.Top;
                        cb.AddImage(image, shape.Width, 0, 0, shape.Height, shape.Left, PageSetup.PageHeight - top - shape.Height);
                    }
                }
                pdf.Close();
            }
        }
    }

    /// <summary>
    /// Page size and margins in points; a new document is a Letter page with one-inch margins.
    /// </summary>
    public class PageSetup
    {
        public float TopMargin { get; set; } = 72f;
        public float LeftMargin { get; set; } = 72f;
        public float BottomMargin { get; set; } = 72f;
        public float RightMargin { get; set; } = 72f;
        public float PageHeight { get; set; } = 792f;
        public float PageWidth { get; set; } = 612f;
    }

    public class ParagraphFormat
    {
        public float SpaceBefore { get; set; }
        public float SpaceAfter { get; set; }
        public object LineSpacingRule { get; set; } = 0;
        public float LineSpacing { get; set; } = 12f;
    }

    /// <summary>
    /// The pictures of a document, each anchored to a position of the text.
    /// </summary>
    public class Shapes
    {
        internal readonly List<Shape> Items = new List<Shape>();
        private readonly Document _Document;

        internal Shapes(Document document)
        {
            _Document = document;
        }

        /// <summary>
        /// Left is from the page's left edge and Top from the top of the anchor's line, in points;
        /// without Width and Height the picture keeps its own size at its resolution.
        /// </summary>
        public Shape AddPicture(object FileName, object LinkToFile = null, object SaveWithDocument = null,
            object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null)
        {
            Shape shape = new Shape();
            shape.FileName = FileName.ToString();
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(shape.FileName))
            {
                shape.Width = Width == null ? image.Width * 72f / image.HorizontalResolution : Convert.ToSingle(Width);
                shape.Height = Height == null ? image.Height * 72f / image.VerticalResolution : Convert.ToSingle(Height);
            }
            shape.Left = Left == null ? _Document.PageSetup.LeftMargin : Convert.ToSingle(Left);
            shape.Top = Top == null ? 0f : Convert.ToSingle(Top);
            shape.AnchorPosition = Anchor is Range ? ((Range)Anchor).Start : _Document.Selection.Start;
            Items.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        internal string FileName;
        internal float Left, Top;
        internal int AnchorPosition;
        private float _Width, _Height;

        /// <summary>
        /// 0 is false; the word processor's true is -1 (or 1).
        /// </summary>
        public object LockAspectRatio { get; set; } = 0;

        public float Width
        {
            get { return _Width; }
            set
            {
                if (Application.IsTrue(LockAspectRatio) && _Width > 0) _Height *= value / _Width;
                _Width = value;
            }
        }

        public float Height
        {
            get { return _Height; }
            set
            {
                if (Application.IsTrue(LockAspectRatio) && _Height > 0) _Width *= value / _Height;
                _Height = value;
            }
        }
    }
}
