/*
 * Adds per-page decoration to a PDF built with iTextSharp. SvgPageHelper is a page event handler:
 * at the end of each page it stamps an imported background page beneath the content, then an Svg
 * page list, a text watermark and, if enabled, a grid of zoom links above it, while keeping page
 * counters. SvgWatermark builds a watermark image once from GDI+ text and places it across the
 * page. SvgPageTotal holds a small template into which a page count is written.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
    public class SvgPageTotal
    {

        private System.Drawing.Font _MyFont;
        private PdfTemplate _MyTemplate;
        public PdfTemplate MyTemplate { get { return _MyTemplate; } }

        private int _PageCount = 1;

        /// <summary>
        /// The template is 100 by 100 units, and its bounding box starts at -20 so text slightly
        /// left of or below the origin is not clipped.
        /// </summary>
        public SvgPageTotal(System.Drawing.Font myFont, PdfContentByte cb)
        {
            _MyFont = myFont;
            _MyTemplate = cb.CreateTemplate(100, 100);
            _MyTemplate.BoundingBox = new iTextSharp.text.Rectangle(-20, -20, 100, 100);
        }
        /// <summary>
        /// BeginText and EndText must wrap the font setting and ShowText calls, as the PDF text
        /// operators require.
        /// </summary>
        public void Draw()
        {
            _MyTemplate.BeginText();
            // The PDF base font is looked up by the GDI+ font's name, and the GDI+ Size is used as
            // the PDF size.
            iTextSharp.text.Font font = Svg.GetFont(_MyFont.Name);
            BaseFont bf = font.BaseFont;
            _MyTemplate.SetFontAndSize(bf, _MyFont.Size);
            _MyTemplate.SetTextMatrix(0, 0);
            _MyTemplate.ShowText(_PageCount.ToString());
            _MyTemplate.EndText();
        }
    }
    /// <summary>
    /// The public flags and counters are set by the code that builds the document; OnEndPage reads
    /// them for each finished page.
    /// </summary>
    public class SvgPageHelper : PdfPageEventHelper
    {
        private bool _IsLandscape;
        public bool IsLandscape { get { return _IsLandscape; } set { _IsLandscape = value; } }
        private List<string> _AllowedWatermarks = new List<string>();
        public List<string> AllowedWatermarks { get { return _AllowedWatermarks; } set { _AllowedWatermarks = value; } }
        private Svg _MySvg;
        public Svg MySvg { get { return _MySvg; } set { _MySvg = value; } }
        private PdfLayer _PageListLayer;
        public PdfLayer PageListLayer { get { return _PageListLayer; } set { _PageListLayer = value; } }
        private PdfLayer _WatermarkLayer;
        public PdfLayer WatermarkLayer { get { return _WatermarkLayer; } set { _WatermarkLayer = value; } }
        private string _Watermark = string.Empty;
        public string Watermark { get { return _Watermark; } set { _Watermark = value; } }
        private bool _DoZoomOMatic = false;
        public bool DoZoomOMatic { get { return _DoZoomOMatic; } set { _DoZoomOMatic = value; } }
        private int _CurrentPageNumber = 0;
        public int CurrentPageNumber { get { return _CurrentPageNumber; } set { _CurrentPageNumber = value; } }
        private int _CurrentPageNumberNoFoldouts = 0;
        public int CurrentPageNumberNoFoldouts { get { return _CurrentPageNumberNoFoldouts; } set { _CurrentPageNumberNoFoldouts = value; } }
        private int _CurrentTOCPageNumber = 0;
        public int CurrentTOCPageNumber { get { return _CurrentTOCPageNumber; } set { _CurrentTOCPageNumber = value; } }
        private bool _OnFoldoutPage = false;
        public bool OnFoldoutPage { get { return _OnFoldoutPage; } set { _OnFoldoutPage = value; } }
        private bool _CreatingFoldoutPage = false;
        public bool CreatingFoldoutPage { get { return _CreatingFoldoutPage; } set { _CreatingFoldoutPage = value; } }
        private bool _CreatingSupInfoPage = false;
        public bool CreatingSupInfoPage { get { return _CreatingSupInfoPage; } set { _CreatingSupInfoPage = value; } }

        private int _BGPageOffset = 0;



        public SvgPageHelper(Svg mySvg)
        {
            _MySvg = mySvg;
        }
        public SvgPageHelper()
        {
        }
        public int BackgroundPageOffset { get { return _BGPageOffset; } set { _BGPageOffset = value; } }
        protected virtual string ReplacePageListToken(Match match) { return string.Empty; }
        public override void OnOpenDocument(PdfWriter writer, Document document) { }
        /// <summary>
        /// Normal pages advance both counters; foldout pages advance only CurrentPageNumber, so
        /// CurrentPageNumberNoFoldouts skips them.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {

            if (!OnFoldoutPage)
            {
                base.OnEndPage(writer, document);
                // While a foldout or supporting-info page is being created, no decoration is
                // drawn, but on a normal page the counters still advance.
                if (!(CreatingFoldoutPage || CreatingSupInfoPage))
                {
                    // DirectContentUnder puts the background beneath the page content, while the
                    // later layers go in DirectContent above it.
                    DrawBackground(writer.DirectContentUnder);
                    DrawPageList(writer.DirectContent);
                    DrawWatermark(writer.DirectContent);
                    if (DoZoomOMatic) DrawZoomOMatic(writer.DirectContent);
                }
                CurrentPageNumber++;
                CurrentPageNumberNoFoldouts++;
            }
            else
            {
                // On a foldout page both the decoration and the counter step depend on not
                // creating a foldout or supporting-info page.
                if (!(CreatingFoldoutPage || CreatingSupInfoPage))
                {
                    DrawBackground(writer.DirectContentUnder);
                    DrawPageList(writer.DirectContent);
                    DrawWatermark(writer.DirectContent);
                    if (DoZoomOMatic) DrawZoomOMatic(writer.DirectContent);
                    CurrentPageNumber++;
                }
            }
        }

        private string _BackgroundFile = null;
        public string BackgroundFile { get { return _BackgroundFile; } set { _BackgroundFile = value; } }
        private PdfReader _BackgroundReader = null;
        /// <summary>
        /// Opened the first time it is read after BackgroundFile names an existing file, and reused
        /// after that; with no file it stays null.
        /// </summary>
        public PdfReader BackgroundReader
        {
            get
            {
                if (_BackgroundReader == null && _BackgroundFile != null && File.Exists(_BackgroundFile))
                    _BackgroundReader = new PdfReader(_BackgroundFile);
                return _BackgroundReader;
            }
        }
        /// <summary>
        /// True only when a background is open and its Producer info entry starts with
        /// "iTextSharp".
        /// </summary>
        public bool Back32BitPROMS
        { get { if (BackgroundReader == null) return false; else return BackgroundReader.Info["Producer"].ToString().StartsWith("iTextSharp"); } }

        private PdfLayer _BackgroundLayer = null;
        public PdfLayer BackgroundLayer { get { return _BackgroundLayer; } set { _BackgroundLayer = value; } }
        private PointF _BackgroundOffset = new PointF(0, 0);
        public PointF BackgroundOffset { get { return _BackgroundOffset; } set { _BackgroundOffset = value; } }
        public int BackgroundPageCount { get { return (BackgroundReader == null) ? 0 : BackgroundReader.NumberOfPages; } }
        private PdfImportedPage GetBackgroundPage(PdfContentByte cb)
        {
            if (BackgroundReader == null) return null;
            // Adds the offset to the writer's page number; for example, on page 3 with an offset
            // of -1, background page 2 is used.
            int currentpage = cb.PdfWriter.CurrentPageNumber + BackgroundPageOffset;
            // A page outside 1..BackgroundPageCount gives no background, so pages past the end of
            // the background file stay bare.
            if (currentpage < 1 || currentpage > BackgroundPageCount) return null;
            return cb.PdfWriter.GetImportedPage(BackgroundReader, currentpage);
        }
        private void DrawBackground(PdfContentByte cb)
        {
            PdfImportedPage backgroundPage = GetBackgroundPage(cb);
            if (backgroundPage == null) return;
            if (BackgroundLayer != null) cb.BeginLayer(BackgroundLayer);
            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(backgroundPage);
            image.SetAbsolutePosition(BackgroundOffset.X, BackgroundOffset.Y);
            cb.AddImage(image);
            if (BackgroundLayer != null) cb.EndLayer();
        }
        private void DrawZoomOMatic(PdfContentByte cb)
        {
            cb.SaveState();
            ZoomOMatic(cb, 36);
            cb.RestoreState();
        }
        // allows foldout/supporting info pages to display their watermarks
        private bool _AllowAllWatermarks = false;
        public bool AllowAllWatermarks { get { return _AllowAllWatermarks; } set { _AllowAllWatermarks = value; } }

        private void DrawWatermark(PdfContentByte cb)
        {
            // Any text containing "none" in any case, such as "NONE", turns the watermark off.
            if (Watermark != null && Watermark.Length > 0 && !Watermark.ToLower().Contains("none") && !Watermark.Equals(""))
            {
                // List.Contains is an exact, case-sensitive match, so the text must appear in
                // AllowedWatermarks as written unless AllowAllWatermarks is set.
                if (AllowAllWatermarks || AllowedWatermarks.Contains(Watermark))
                {
                    // SaveState and RestoreState keep the rotation and layer from affecting what
                    // is drawn later on the page.
                    cb.SaveState();
                    if (WatermarkLayer != null) cb.BeginLayer(WatermarkLayer);
                    if (IsLandscape)
                    {
                        double angle = -Math.PI / 2;
                        // With angle -π/2 the matrix maps (x, y) to (y, 800 - x), turning the
                        // watermark a quarter turn for landscape pages.
                        Matrix m = new Matrix((float)Math.Cos(angle), (float)Math.Sin(angle), -(float)Math.Sin(angle), (float)Math.Cos(angle), 0, 800);
                        cb.Transform(m);
                    }
                    SvgWatermark svgWatermark = new SvgWatermark(cb, Watermark, System.Drawing.Color.Blue, .15f);
                    svgWatermark.Draw();
                    if (WatermarkLayer != null) cb.EndLayer();
                    cb.RestoreState();
                }
            }
        }
        private void DrawPageList(PdfContentByte cb)
        {
            if (_MySvg != null)
            {
                cb.SaveState();
                if (PageListLayer != null) cb.BeginLayer(PageListLayer);
                if (IsLandscape)
                {
                    // This maps (x, y) to (H - y, x), where H is the page height, turning the page
                    // list a quarter turn the other way and shifting it back onto the page.
                    Matrix m = new Matrix(0, 1, -1, 0, cb.PdfDocument.PageSize.Height, 0);
                    cb.Transform(m);
                }
                _MySvg.Draw(cb);
                if (PageListLayer != null) cb.EndLayer();
                cb.RestoreState();
            }
        }
        /// <summary>
        /// Lays a grid of link areas across the page, each centred on a grid point and jumping to a
        /// close-up view of that spot on the same page.
        /// </summary>
        private void ZoomOMatic(PdfContentByte cb, float size)
        {
            for (float x = 0; x < cb.PdfDocument.PageSize.Width; x += size)
            {
                for (float y = 0; y < cb.PdfDocument.PageSize.Height; y += size)
                {
                    // For size 36 at point (36, 36), the link covers (0, 0) to (72, 72) and the
                    // destination fits the view to (-18, -18) to (90, 90).
                    PdfDestination dest = new PdfDestination(PdfDestination.FITR, x - 1.5f * size, y - 1.5f * size, x + 1.5f * size, y + 1.5f * size);
                    cb.SetAction(PdfAction.GotoLocalPage(cb.PdfWriter.CurrentPageNumber, dest, cb.PdfWriter), x - size, y - size, x + size, y + size);
                }
            }

        }
        public override void OnStartPage(PdfWriter writer, Document document) { }
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
        }
    }
    /// <summary>
    /// Draws a large text watermark as a semi-transparent image, which is built once and cached.
    /// </summary>
    public class SvgWatermark
    {
        private PdfContentByte _ContentByte;
        private string _Text;
        private iTextSharp.text.BaseColor _Color;
        private PdfPatternPainter _PatternPainter;
        private BaseFont _Basefont;
        private float _Fontsize;
        private float _XOffset;
        private float _YOffset;
        private float _TextAngle;
        private float _Opacity;
        private iTextSharp.text.Image _WatermarkImage;

        public SvgWatermark(PdfContentByte contentByte, string text, System.Drawing.Color color, float opacity)
        {
            _ContentByte = contentByte;
            _Text = text;
            _Color = new iTextSharp.text.BaseColor(color);
            _Opacity = opacity;
        }

        /// <summary>
        /// The state save and restore keep anything changed while adding the image from leaking
        /// into later drawing.
        /// </summary>
        public void Draw()
        {
            _ContentByte.SaveState();
            _ContentByte.AddImage(WatermarkImage);
            _ContentByte.RestoreState();
        }

        public iTextSharp.text.Image WatermarkImage
        {
            get
            {
                if (_WatermarkImage == null)
                {

                    // The text is first laid out as a path at 200 points to measure its bounds,
                    // and those bounds size the bitmap.
                    float fontSizeFirstTime = 200.0f;
                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontSizeFirstTime);
                    string watermarkText = _Text;
                    GraphicsPath graphicsPath = new GraphicsPath();
                    graphicsPath.AddString(watermarkText, font.FontFamily, (int)FontStyle.Regular, fontSizeFirstTime, new System.Drawing.Point(0, 0), StringFormat.GenericTypographic);
                    RectangleF rectF = graphicsPath.GetBounds();
                    graphicsPath.Reset();
                    int bmpHeight = (int)rectF.Height;
                    int bmpWidth = (int)rectF.Width;

                    // The usable area leaves 72 units on each side, matching the 72, 72 position
                    // set on the image below.
                    float width = _ContentByte.PdfWriter.PageSize.Width - 144;
                    float height = _ContentByte.PdfWriter.PageSize.Height - 144;
                    // The text's width-to-height ratio is used to find the angle and scale at
                    // which the image fits corner to corner in the margin box.
                    float anglewh = rectF.Width / rectF.Height;
                    float xcoordreltiveregh = (height - (width / anglewh)) / (anglewh - 1 / anglewh);
                    float xcoordreltiveregw = width - xcoordreltiveregh;
                    float ycoordreltiveregw = (float)(Math.Sqrt(-4 * (xcoordreltiveregw * xcoordreltiveregh) + (height * height)) + height) / 2;
                    float ycoordreltiveregh = height - ycoordreltiveregw;
                    float angley = (float)Math.Atan(ycoordreltiveregw / xcoordreltiveregw);
                    float scaleh = ycoordreltiveregh / (float)Math.Cos(angley);
                    float scalew = ycoordreltiveregw / (float)Math.Sin(angley);


                    Bitmap bmp = new Bitmap(bmpWidth + 2, bmpHeight + 2);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.FillRectangle(Brushes.Transparent, 0, 0, bmpWidth, bmpHeight);
                        g.InterpolationMode = InterpolationMode.High;
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        g.CompositingQuality = CompositingQuality.HighQuality;

                        // The path is added again, offset by the measured bounds, so the glyphs
                        // start at the bitmap's top-left corner.
                        graphicsPath.AddString(watermarkText, font.FontFamily, (int)FontStyle.Regular, fontSizeFirstTime, new PointF(-rectF.X, -rectF.Y), StringFormat.GenericTypographic);
                        // The hatch fill and the thin outline both use blue at partial alpha, so
                        // the watermark stays faint.
                        HatchBrush hatchBrush = new HatchBrush(HatchStyle.Percent25, System.Drawing.Color.FromArgb(64, System.Drawing.Color.Blue), System.Drawing.Color.Transparent);
                        g.FillPath(hatchBrush, graphicsPath);
                        g.DrawPath(new Pen(System.Drawing.Color.FromArgb(96, System.Drawing.Color.Blue)), graphicsPath);
                    }

                    _WatermarkImage = SvgITextLibrary.GetImage(bmp, System.Drawing.Imaging.ImageFormat.Png);
                    _WatermarkImage.SetAbsolutePosition(72, 72);
                    // The computed angle is in radians, the unit iTextSharp's Image.Rotation uses.
                    _WatermarkImage.Rotation = angley;
                    _WatermarkImage.ScaleAbsolute(scalew, scaleh);
                }
                return _WatermarkImage;
            }
        }
    }
}
