using System;
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Document = iTextSharp.text.Document;
using Jaldalin.Svg.Library;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// The page events of a printed procedure: on each page's end it draws the section's page
    /// list (its page style's items: page numbers, procedure and section numbers and titles,
    /// revision), the watermark and the background. Page totals ({OF}, {TOCPAGE}, {FINALPAGE})
    /// go into templates filled when the document closes.
    /// </summary>
    public class ObvolorSvgPageHelper : SvgPageHelper
    {
        private SectionInfo _MySection;
        public SectionInfo MySection
        {
            get { return _MySection; }
            set
            {
                _MySection = value;
                MySvg = BuildSvg(value);
                if (MySvg != null) MySvg.ProcessText += new SvgProcessTextEvent(MySvg_ProcessText);
            }
        }
        private PdfLayer _TextLayer;
        public PdfLayer TextLayer { get { return _TextLayer; } set { _TextLayer = value; } }
        private PdfLayer _DebugLayer;
        public PdfLayer DebugLayer { get { return _DebugLayer; } set { _DebugLayer = value; } }
        private float _TableAdjustment = 0;
        public float TableAdjustment { get { return _TableAdjustment; } set { _TableAdjustment = value; } }
        private float _YMultiplier = 1;
        public float YMultiplier { get { return _YMultiplier; } set { _YMultiplier = value; } }
        private Gaps _MyGaps = new Gaps();
        public Gaps MyGaps { get { return _MyGaps; } set { _MyGaps = value; } }
        private List<obvolorParagraph> _ParaBreaks = new List<obvolorParagraph>();
        public List<obvolorParagraph> ParaBreaks { get { return _ParaBreaks; } set { _ParaBreaks = value; } }
        private PromsPrinter _MyPromsPrinter;
        public PromsPrinter MyPromsPrinter { get { return _MyPromsPrinter; } set { _MyPromsPrinter = value; } }
        private string _Rev;
        public string Rev { get { return _Rev; } set { _Rev = value; } }
        private string _RevDate;
        public string RevDate { get { return _RevDate; } set { _RevDate = value; } }
        private int _CurrentPageOf = 0;
        public int CurrentPageOf { get { return _CurrentPageOf; } set { _CurrentPageOf = value; } }
        private ChangeBarDefinition _ChangeBarDefinition;
        public ChangeBarDefinition ChangeBarDefinition { get { return _ChangeBarDefinition; } set { _ChangeBarDefinition = value; } }
        private PageCounts _MyPageCounts = new PageCounts();
        public PageCounts MyPageCounts { get { return _MyPageCounts; } set { _MyPageCounts = value; } }
        private PdfContentByte _PageListContentByte;

        public ObvolorSvgPageHelper(SectionInfo mySection)
        {
            CurrentPageNumber = 1;
            MySection = mySection;
        }
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            _PageListContentByte = writer.DirectContent;
            MyPageCounts.CanIncrement = true;
            base.OnEndPage(writer, document);
            MyGaps.Clear();
            ParaBreaks.Clear();
        }
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            MyPageCounts.DrawTemplates();
            base.OnCloseDocument(writer, document);
        }
        /// <summary>
        /// The section's page style as an SVG page list: one text for each item, placed by its
        /// row and column (points from the top left of the page) and justified by its flags.
        /// </summary>
        private static Jaldalin.Svg.Library.Svg BuildSvg(SectionInfo section)
        {
            if (section == null || section.MyDocStyle == null || section.MyDocStyle.pagestyle == null) return null;
            Jaldalin.Svg.Library.Svg svg = new Jaldalin.Svg.Library.Svg();
            // A landscape page list is laid out on the page turned a quarter.
            bool landscape = section.MyDocStyle.LandscapePageList;
            svg.Width = new SvgMeasurement(landscape ? 792 : 612, E_MeasurementUnits.PT);
            svg.Height = new SvgMeasurement(landscape ? 612 : 792, E_MeasurementUnits.PT);
            svg.ViewBox = new SvgViewBox("0 0 0 0");
            foreach (PageItem pageItem in section.MyDocStyle.pagestyle.PageItems)
            {
                SvgText text = new SvgText();
                text.Text = pageItem.Token;
                E_Justify justify = pageItem.Justify ?? E_Justify.PSCenter;
                text.Justify = (justify & E_Justify.PSLeft) != 0 ? SvgJustify.start : (justify & E_Justify.PSRight) != 0 ? SvgJustify.end : SvgJustify.middle;
                text.Font = pageItem.Font.WindowsFont;
                text.X = new SvgMeasurement(pageItem.Col ?? 0, E_MeasurementUnits.PT);
                text.Y = new SvgMeasurement(pageItem.Row ?? 0, E_MeasurementUnits.PT);
                svg.SvgParts.Add(text);
            }
            return svg;
        }
        /// <summary>
        /// Fills the tokens of a page-list text. A text with a total that is known only at the end
        /// is drawn into a page-count template placed where the text goes, and nothing is drawn
        /// in its place now.
        /// </summary>
        private string MySvg_ProcessText(object sender, SvgProcessTextArgs args)
        {
            string text = args.MyText;
            if (text == null) return text;
            ProcedureInfo proc = MySection == null ? null : MySection.MyProcedure;
            text = text.Replace("{PROCNUM}", proc == null ? "" : proc.DisplayNumber)
                .Replace("{PROCTITLE}", proc == null ? "" : proc.DisplayText)
                .Replace("{SECNUM}", MySection == null ? "" : MySection.DisplayNumber)
                .Replace("{SECTIONTITLE}", MySection == null ? "" : MySection.DisplayText)
                .Replace("{SECTITLE}", MySection == null ? "" : MySection.DisplayText)
                .Replace("{REV}", Rev ?? "").Replace("{REVDATE}", RevDate ?? "")
                .Replace("{PRINTDATE}", DateTime.Today.ToShortDateString());
            if (CurrentPageOf > 0) text = text.Replace("{OF}", CurrentPageOf.ToString());
            if (text.Contains("{OF}") || text.Contains("{TOCPAGE}") || text.Contains("{FINALPAGE}"))
            {
                SvgText svgText = args.MySvgText;
                string key = text.Contains("{TOCPAGE}") ? "TOC" + text : (MySection == null ? "" : MySection.MyDocStyle.Name) + text;
                int alignment = svgText.Justify == SvgJustify.start ? Element.ALIGN_LEFT : svgText.Justify == SvgJustify.end ? Element.ALIGN_RIGHT : Element.ALIGN_CENTER;
                PdfTemplate template = MyPageCounts.AddToTemplateList(key, _PageListContentByte.PdfWriter, text, svgText.Font, alignment, System.Drawing.Color.Black);
                _PageListContentByte.AddTemplate(template, args.MySvgScale.X(svgText.X), args.MySvgScale.Y(_PageListContentByte, svgText.Y));
                return "";
            }
            return text.Replace("{PAGE}", CurrentPageNumber.ToString());
        }
    }
    /// <summary>
    /// Vertical stretches of a page (top and bottom) that a center line must skip.
    /// </summary>
    public class Gaps : List<Gap>
    {
        public void Add(float yTop, float yBottom) { Add(new Gap(yTop, yBottom)); }
    }
    public class Gap
    {
        private float _YTop;
        public float YTop { get { return _YTop; } }
        private float _YBottom;
        public float YBottom { get { return _YBottom; } }
        public Gap(float yTop, float yBottom) { _YTop = yTop; _YBottom = yBottom; }
    }
}
