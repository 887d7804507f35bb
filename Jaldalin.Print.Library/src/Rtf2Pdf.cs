/*
 * Places iTextSharp paragraphs, images and grids at absolute coordinates on a PdfContentByte, all
 * shifted by the shared static Offset. Each call draws into the page event's text layer when the
 * writer's page event is an ObvolorSvgPageHelper, and can add a labelled debug box on that
 * helper's debug layer. TextAt runs a trial fit before drawing and returns the next y, or 0 when
 * the paragraph does not fit above the bottom margin. The static settings (Offset, PdfDebug,
 * FillWidth, the counter, the scrunching flags) are shared by every caller. The instance part
 * holds RTF text and a file name, and Process turns the RTF into a Letter-size PDF laid out in two
 * sample columns.
 */
using System;
using System.Text;

using Itenso.Rtf;
using Itenso.Rtf.Support;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Parser;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;

using Jaldalin.Print.Library;
using System.IO;
using Jaldalin.Controls.Library;
using System.Drawing.Imaging;

namespace Jaldalin.Print.Library
{
    public class Rtf2Pdf
    {
        /// <summary>
        /// Defaults to on, but DrawPdfDebug draws nothing unless the page event helper supplies a
        /// DebugLayer.
        /// </summary>
        static bool _PdfDebug = true;
        public static bool PdfDebug
        {
            get { return Rtf2Pdf._PdfDebug; }
            set { Rtf2Pdf._PdfDebug = value; }
        }


        /// <summary>
        /// Added to every x and y in TextAt, FigureAt, GridAt and RtfRawAt; being static, a change
        /// affects all later output.
        /// </summary>
        static PointF _Offset = new PointF(0, 0);
        public static PointF Offset
        {
            get { return Rtf2Pdf._Offset; }
            set { Rtf2Pdf._Offset = value; }
        }

        /// <summary>
        /// Overwritten by each successful TextAt with the filled width of the column it just
        /// rendered.
        /// </summary>
        public static float FillWidth = 0;

        static int _TextAtCounter = 0;
        public static int TextAtCounter
        {
            get { return Rtf2Pdf._TextAtCounter; }
            set { Rtf2Pdf._TextAtCounter = value; }
        }
        /// <summary>
        /// Pre-increments, so with the counter at 0 the first debug label reads [1]; TextAt,
        /// FigureAt and RtfRawAt share the same sequence.
        /// </summary>
        private static int NextTextAtCounter
        {
            get { return ++TextAtCounter; }
        }

        public static TableScrunching AllowTableScrunching
        {
            get { return Rtf2Pdf._AllowTableScrunching; }
            set { Rtf2Pdf._AllowTableScrunching = value; }
        }
        /// <summary>
        /// True only when every flag bit in val is also allowed, so a value combining two phases
        /// fails if just one is enabled; a value with no bits set always returns true.
        /// </summary>
        public static bool GetTableScrunchingStatus(TableScrunching val)
        {
            return ((val & Rtf2Pdf._AllowTableScrunching) == val);
        }

        private static TableScrunching _AllowTableScrunching = TableScrunching.AllPhases;
        /// <summary>
        /// Puts text at a certain x,y location
        /// </summary>
        /// <param name="cb">PfdContentByte to use</param>
        /// <param name="iParagraph">iTextSharp.text.Paragraph to be printed out</param>
        /// <param name="x">xLocation</param>
        /// <param name="y">yLocation</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static float TextAt(PdfContentByte cb, Paragraph iParagraph,
       float x,
       float y,
       float width,
       float height,
       string debugText,
       float yBottomMargin)
        {
            // Gives each chunk the space-only splitter once; the presence of the "NoSplit" key,
            // whatever its value, stops the marking from repeating when the same paragraph is
            // placed again.
            foreach (Chunk c in iParagraph)
            {
                if (c.Attributes == null || !c.Attributes.ContainsKey("NoSplit"))
                {
                    // A null attribute dictionary is created first so the following Add cannot
                    // fail.
                    if (c.Attributes == null) c.Attributes = new System.util.NullValueDictionary<string, object>();
                    c.SetSplitCharacter(mySplitter);
                    c.Attributes.Add("NoSplit", false);
                }
            }
            // Deal with optional layer output
            ObvolorSvgPageHelper helper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            PdfLayer layer = helper == null ? null : helper.TextLayer;
            float xOffset = x + Offset.X;
            // When the helper is present its TableAdjustment also moves the text vertically.
            float yOffset = y + Offset.Y + (helper == null ? 0 : helper.TableAdjustment);
            float x2 = xOffset + width;
            float y2 = yOffset - height;

            // Main text fit
            ColumnText ct = new ColumnText(cb);
            // The column runs from yOffset down to yBottomMargin, so the height argument does not
            // limit the text; it only feeds y2.
            ct.SetSimpleColumn(xOffset, yOffset, xOffset + width, yBottomMargin);
            ct.AddElement(iParagraph);
            float TopUsed = ct.YLine;
            // Simulation pass: nothing is drawn, and if the paragraph overflows the bottom margin
            // the method returns 0, which ends callers such as SampleParagraphs.
            int go = ct.Go(true);
            if (ColumnText.HasMoreText(go))
                return 0;   // indicates no more fit

            // The simulated pass consumed the content and moved YLine, so YLine is reset and the
            // paragraph re-added before the real render.
            ct.YLine = TopUsed;
            ct.AddElement(iParagraph);
            if (layer != null) cb.BeginLayer(layer);
            ct.Go(false);
            FillWidth = ct.FilledWidth;
            if (layer != null) cb.EndLayer();

#pragma warning disable 1573
            // Vertical shift for the debug box: with leading 12 the fallback is 2.4; with a base
            // font the descent of "Almg" is negative, so negating it gives a positive downward
            // shift.
            float ydelta = iParagraph.Leading / 5f;     // Best guess, assume Leading is about x5 of 'font'
            if (iParagraph.Font.BaseFont != null)
                ydelta = -iParagraph.Font.BaseFont.GetDescentPoint("Almg", iParagraph.Font.Size);

            // Add debugging review information if requested
            if (PdfDebug)
            {
                int myCounter = NextTextAtCounter;
                string debug = String.Format("[{0}]{1}", myCounter,(debugText??""));
                // The box spans from the requested top to the YLine actually reached, not to y -
                // height.
                DrawPdfDebug(cb, xOffset, yOffset, x2, ct.YLine, debug, ydelta);
            }
#pragma warning restore 1573

            // YLine after rendering is the bottom of the placed text, used as the next top.
            return ct.YLine;   // next yposition, may need some adjustment
        }
        /// <summary>
        /// Linear scan; an empty examples list returns false.
        /// </summary>
        private static bool InList(int value, params int[] examples)
        {
            foreach (int i in examples)
                if (i == value) return true;
            return false;
        }
        public static float FigureAt(PdfContentByte cb, iTextSharp.text.Image image,
           float x,
           float y,
           float width,
           float height,
           string debugText,
           float yBottommargin,
           bool hasBorder)
        {
            // Deal with optional layer output
            ObvolorSvgPageHelper helper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            PdfLayer layer = helper == null ? null : helper.TextLayer;

            // Figure may be overridden and move its YLocation location, causing conflicts
            float xOffset = x + Offset.X;
            // The image top sits 12 units above the requested y; the image then extends height
            // units below that.
            float yOffset = y + Offset.Y + 12; // +12 for border margin
            float y2Offset = yOffset - height;

            // Width and height are set independently, so the aspect ratio is not preserved.
            image.ScaleAbsoluteWidth(width);
            image.ScaleAbsoluteHeight(height);
            // The absolute position is the lower-left corner, hence y2Offset rather than the top.
            image.SetAbsolutePosition(xOffset, y2Offset);

            if (layer != null) cb.BeginLayer(layer);
            cb.AddImage(image);
            if (hasBorder)
            {
                iTextSharp.text.BaseColor rectColor = new iTextSharp.text.BaseColor(System.Drawing.Color.Black);
                cb.SetColorStroke(rectColor);
                cb.SetLineWidth(0.85f);
                // The border lies 1.5 units outside each edge, which is why 3 is added to both
                // dimensions.
                cb.Rectangle(xOffset - 1.5f, y2Offset - 1.5f, width + 3f, height + 3f);
                cb.Stroke();
            }
            if (layer != null) cb.EndLayer();

#pragma warning disable 
            // Add debugging review information if requested
            if (PdfDebug)
            {
                int myCounter = NextTextAtCounter;
                string debug = String.Format("[{0}]{1}", myCounter, (debugText ?? ""));
                DrawPdfDebug(cb, xOffset, yOffset, xOffset + width, yOffset - height, debug, 0);
            }
#pragma warning restore 1573

            // Returns the image bottom: y=700, Offset.Y=0, height=100 gives yOffset 712 and a
            // return of 612.
            return y2Offset;   // next yposition, may need some adjustment
        }

        public static float GridTopAdjust
        {
            get { return Rtf2Pdf._GridTopAdjust; }
            set { Rtf2Pdf._GridTopAdjust = value; }
        }
        /// <summary>
        /// Added to the top y handed to the grid, moving grids 10 units down by default.
        /// </summary>
        private static float _GridTopAdjust = -10;

        /// <summary>
        /// Outputs a obvolorTable grid at a certain x,y location
        /// </summary>
        /// <param name="cb">PdfContentByte to be used by the grid</param>
        /// <param name="myGrid">obvolorTable to be printed out</param>
        /// <param name="x">Upperleft corner xLocation</param>
        /// <param name="y">Upperleft corner yLocation</param>
        /// <param name="width">Width of the grid</param>
        /// <param name="height">Height of the grid</param>
        /// 
        public static float GridAt(PdfContentByte cb, obvolorTable myGrid,
           float x,
           float y,
           float width,
           float height,
           string debugText,
           float yBottomMargin,
           bool hasBorder)
        {
            float xOffset = x + Offset.X;
            float yOffset = y + Offset.Y;
            float x2 = xOffset + width;
            float y2 = yOffset - height;

            ColumnText ct = new ColumnText(cb);
            // The grid does its own drawing through the column and coordinates passed to ToPdf.
            ct.SetSimpleColumn(xOffset, yOffset, xOffset + width, yBottomMargin);
            myGrid.ToPdf(ct, xOffset, yOffset + GridTopAdjust);

            // The returned bottom comes from the requested height, not from how far the grid
            // actually drew.
            return y2;
        }
        /// <summary>
        /// Draws a thin outline and a small label on the debug layer only; SaveState and
        /// RestoreState keep the gray stroke and fill from leaking into later drawing.
        /// </summary>
        internal static void DrawPdfDebug(PdfContentByte cb, float left, float top, float right,
          float bottom, string debugText, float yDescent)
        {
            // Deal with optional layer output
            ObvolorSvgPageHelper helper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            PdfLayer layer = helper == null ? null : helper.DebugLayer;
            if (layer == null) return;                  // no debug layer
            // The base gray can be replaced through PrintOverride before use.
            System.Drawing.Color gray = PrintOverride.OverrideDebugColor(System.Drawing.Color.Gray);
            cb.SaveState();
            cb.BeginLayer(layer);
            cb.SetColorStroke(new iTextSharp.text.BaseColor(gray));
            cb.SetLineWidth(.1f);
            // Every corner is shifted down by yDescent so the box lines up with the text's
            // descenders.
            cb.MoveTo(left, top - yDescent); cb.LineTo(right, top - yDescent);
            cb.LineTo(right, bottom - yDescent); cb.LineTo(left, bottom - yDescent);
            cb.LineTo(left, top - yDescent); cb.Stroke();

            // The label is 2pt Arial, set from 4 units above the shifted top, and ends with the
            // unshifted top value.
            if (debugText != "")
            {
                ColumnText ct = new ColumnText(cb);
                ct.SetSimpleColumn(left, 4 + top - yDescent + 0, right, top - yDescent - 50 + 0);
                iTextSharp.text.Font f = iTextSharp.text.FontFactory.GetFont("Arial", "Identity-H", true, 2f);
                Chunk c = new Chunk(debugText + string.Format(", Top = {0}", top), f);
                Phrase p = new Phrase(c);
                ct.AddElement(p);
                cb.SetColorFill(new iTextSharp.text.BaseColor(gray));
                ct.Go();
            }
            cb.EndLayer();
            cb.RestoreState();
        }
        #region Raw Image conversion
        /// <summary>
        /// Converts a System.Drawing image and draws it at 0.6 of the requested size, with optional
        /// border and debug box matching the scaled bounds.
        /// </summary>
        internal static float RtfRawAt(PdfContentByte cb, System.Drawing.Image image,
  float XOffset,
  float yLocation,
  float Width,
  float Height,
  string debug,
  float yBottomMargin,
  bool hasBorder)
        {
            ObvolorSvgPageHelper helper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            PdfLayer layer = helper == null ? null : helper.TextLayer;

            // Offset to proper spot
            float xOffset = XOffset + Offset.X;
            float yOffset = yLocation + Offset.Y;
            // The returned bottom uses the unscaled Height: with yLocation 500 and Height 100 the
            // image covers 500 to 440, yet 400 is returned.
            float y2Offset = yOffset - Height;

            float scaling = 0.6f;

            // May throw puke!
            iTextSharp.text.Image img = null;

            if (layer != null) cb.BeginLayer(layer);
            try
            {
                // Conversion uses a white background; a failure here is only written to the
                // console, and the border and debug box are still drawn.
                img = ITextSharpLibrary.GetInstance(image, iTextSharp.text.BaseColor.White);
                float xx = scaling * (float)Width * 300 / 72f;
                float yy = scaling * (float)Height * 300 / 72f;
                img.ScaleAbsoluteWidth(scaling * Width); // iTextSharp.text.Image is funky, the .net Image scale ...
                img.ScaleAbsoluteHeight(scaling * Height); // iTextSharp.text.Image is funky, the .net Image scale ...
                // Lower-left corner is the top minus the scaled height.
                img.SetAbsolutePosition(xOffset, yOffset - scaling * Height);
                cb.AddImage(img);
            }
            catch (Exception eee)
            {
                System.Console.WriteLine("Exception {0}", eee.Message);
            }

            // Add optional border
            if (hasBorder)
            {
                iTextSharp.text.BaseColor rectColor = new iTextSharp.text.BaseColor(System.Drawing.Color.Black);
                cb.SetColorStroke(rectColor);
                cb.SetLineWidth(0.85f);
                cb.Rectangle(xOffset - 1.5f, yOffset - scaling * Height - 1.5f,
                  scaling * Width + 3f, scaling * Height + 3f);
                cb.Stroke();
            }

            // Ending the layer after the border puts the border in the same text layer as the
            // image.
            if (layer != null) cb.EndLayer();

            // Add debugging review information if requested
            if (PdfDebug)
            {
                int myCounter = NextTextAtCounter;
                string debugText = String.Format("[{0}]{1}", myCounter, (debug ?? ""));
                DrawPdfDebug(cb, xOffset, yOffset,
                  xOffset + scaling * Width, yOffset - scaling * Height, debugText, 0);
            }
            return y2Offset;   // next yposition, may need some adjustment

        }
        #endregion

        #region ObvolorSplitCharacter
        /// <summary>
        /// Lines may break only at spaces, for both the per-position and the single-character
        /// checks.
        /// </summary>
        public class ObvolorSplitCharacter : ISplitCharacter
        {
            public bool IsSplitCharacter(int start, int current, int end, char[] cc, PdfChunk[] ck)
            {
                return cc[current] == ' ';
            }

            public bool IsSplitCharacter(char c)
            {
                return c == ' ';
            }
        }
        /// <summary>
        /// One shared instance, attached by TextAt to each chunk it places.
        /// </summary>
        public static ObvolorSplitCharacter mySplitter = new ObvolorSplitCharacter();
        #endregion

        private string _Rtf;
        private string _FileName;

        public string Rtf
        {
            get { return _Rtf; }
            set { _Rtf = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// Converts rtf to pdf format
        /// </summary>
        /// <param name="rtf">string containing rich text (.rtf) formatting </param>
        /// <param name="fileName">Path where the old iTextSharp.text.pdf.PdfWritter will output the pdf document</param>
        /// <remarks>
        /// Uses iTextSharp.text.Document iDocument which was ported from java to .NET and designed for .NET usage
        /// using RtfReader, which reads rich text format (.rtf format)
        /// into a information of type RtfIElement which then has to be converted into iTextSharp.text.Phrases (.Net usage) 
        /// so that iTextSharp.text.Document can parse
        /// </remarks>
        public Rtf2Pdf(string rtf, string fileName)
        {
            // Only stores the inputs; nothing is parsed or written until Process is called.
            _Rtf = rtf;
            _FileName = fileName;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file; the RTF is interpreted, converted into one
        /// paragraph with a fixed 12-unit leading, and drawn at absolute positions.
        /// </summary>
        public void Process()
        {
            // iTextSharp uses Document to make pdf, accepts iTextSharp.text.Phrases
            iTextSharp.text.Document doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.Letter);
            iTextSharp.text.pdf.PdfWriter pdfWritter = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(FileName, FileMode.Create));
            doc.Open();

            IRtfDocument rtfDoc;
            rtfDoc = RtfInterpreterTool.BuildDoc(Rtf);

            Rtf2iTextSharp rtfImagesParagraph = new Rtf2iTextSharp(rtfDoc);
            iTextSharp.text.Paragraph combinedPhrase = rtfImagesParagraph.Convert();
            // LINE SPACING ADJUSTMENTS
            combinedPhrase.SetLeading(12f, 0f);

            // Direct content bypasses the document's own flow, so all placement comes from the
            // coordinates given.
            PdfContentByte cb = pdfWritter.DirectContent;
            // First column starts at x=36, 252 wide, from y=756; the second starts at x=324, so on
            // a 612x792 Letter page both columns keep 36-unit outer margins.
            SampleParagraphs(combinedPhrase, cb, 756f, 252f, 36f);
            // The same paragraph object gets " (continued)" appended, so the second column repeats
            // the full text plus that suffix.
            combinedPhrase.Add(new Chunk(" (continued)", combinedPhrase.Font));
            SampleParagraphs(combinedPhrase, cb, 756f, 252f, 324f);

            doc.Close();
        }

        /// <summary>
        /// Places the paragraph repeatedly, each copy 12 units below the last, narrowing by 16 each
        /// time (252, 236, 220, ...), until TextAt returns 0 because a copy no longer fits above
        /// the 36-unit bottom margin.
        /// </summary>
        private static void SampleParagraphs(Paragraph para, PdfContentByte cb, float yTop, float width, float x)
        {
            while (yTop > 0)
            {
                yTop = TextAt(cb, para, x, yTop - 12, width, 100, "", 36);
                width -= 16;
            }
        }

    }
}
