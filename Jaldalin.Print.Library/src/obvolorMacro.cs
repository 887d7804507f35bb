using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// A macro of the page list (a group of drawing parts such as a circle around a tab), drawn
    /// at a place of the step text.
    /// </summary>
    public class obvolorMacro : obvolorPrintObject
    {
        private string _MacroDef;
        public string MacroDef { get { return _MacroDef; } set { _MacroDef = value; } }
        public obvolorMacro(float xoffset, float yoffset, string macroDef)
        {
            XOffset = xoffset;
            YOffset = yoffset;
            _MacroDef = macroDef;
        }
        public override float ToPdf(PdfContentByte cb, float yPageStart, ref float yTopMargin, ref float yBottomMargin)
        {
            ObvolorSvgPageHelper helper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            if (helper == null || helper.MySvg == null) return yPageStart;
            MyContentByte = cb;
            float y = CalculateYOffset(yPageStart, yTopMargin);
            cb.SaveState();
            if (helper.TextLayer != null) cb.BeginLayer(helper.TextLayer);
            helper.MySvg.DrawMacro(MacroDef, XOffset, y, cb);
            if (helper.TextLayer != null) cb.EndLayer();
            cb.RestoreState();
            return yPageStart;
        }
    }
}
