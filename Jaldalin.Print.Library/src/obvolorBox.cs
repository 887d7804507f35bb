/*
 * Draws the border of a boxed step onto a PDF page with iTextSharp, around content whose height
 * comes from its paragraph. ToPdf works out the box's top, bottom, left and right edges from the
 * page position, the document style margins and the box's Start/End. It then takes one of three
 * paths: a plain clipped rectangle when DefBox is set to something other than DOUBLEboxHLS, a
 * double horizontal-line box when it equals DOUBLEboxHLS, or a drawing chosen by matching
 * MyBox.BoxStyle against the style strings declared here. Line styles become stroked paths, while
 * asterisk styles are written as rows and columns of characters through Rtf2Pdf.TextAt and
 * measured with GetTextWidth. The asterisk helpers reassign the shared Rtf and IParagraph members
 * before each text call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using WELDAZA.CSLA.Library;

using Jaldalin.Base.Library;
using Jaldalin.Svg.Library;
using System.Drawing;
using log4net;
using System.Reflection;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// obvolorBox
    /// </summary>
    public class obvolorBox : obvolorPrintObject
    {
        /// <summary>
        /// Value of DefBox that selects DrawDoubleHlsBox and the center-line gap adjustment in
        /// ToPdf.
        /// </summary>
        public const string DOUBLEboxHLS = "DoubleBox";

        /// <summary>
        /// Box style strings; the switch in ToPdf compares MyBox.BoxStyle to them by exact content,
        /// so changing any character here stops that style from matching and sends it to the
        /// logging default branch.
        /// </summary>
        public const string BoxThin =
                   "┐.─.┌.│. . .┘.└. .─. . ";

        private const string BoxThick =
                   "▄.▄.▄.█. . .▀.▀. .▀. . ";

        private const string BoxDouble =
                   "╗.═.╔.║. . .╝.╚. .═. . ";

        private const string BoxFPLNote =
                   "╗.═\u00AD.╔\u00AD.║. . .╝.╚\u00AD. .═\u00AD. . ";

        private const string BoxFPLCaution =
                   "█.▀.█.█. . .█.█. .▄. . ";

        private const string BoxAsterisk =
                    " *.* .* . . . . *.* . .* . . ";

        private const string BoxAsteriskWithSides1 =
                    " *.* .* .* . . . *.* . .* . . ";
        private const string BoxAsteriskWithSides2 =
                    " *. *.*.*. . . *.*. . *. . ";
        private const string BoxAsteriskWithSides3 =
                    "*.*.*.*.*.*.*.*.*.*.*.*";
        private const string BoxAsteriskWithSides4 =
                    "*.*.*.*.*.*.*.*. .*. . ";
        private const string BoxAsteriskWithSides5 =
                    "*.*.*.*. . .*.*. .*.*.*";
        private const string BoxAsteriskTopBottom =
                    "*.*.*. . . .*.*. .*. . ";
        private const string BoxLineTopBottom =
                    "─.─.─. . . .─.─. .─. . ";

        private const string BoxAsteriskTopBotton2 =
                    " .*. . . . . . . .*. . ";


        int _LineType = 0;

        System.Drawing.Color _Color;

        public System.Drawing.Color Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        Box _MyBox;

        public Box MyBox
        {
            get { return _MyBox; }
            set { _MyBox = value; }
        }

        /// <summary>
        /// Measured lazily from IParagraph at the current Width; zero counts as unset, so a
        /// measured height of zero is recomputed on every read. The value is unscaled, and ToPdf
        /// multiplies it by YMultiplier where it needs page units.
        /// </summary>
        public override float Height
        {
            get
            {
                if (_Height == 0) _Height = GetParagraphHeight(MyContentByte, IParagraph, string.Empty, Width);
                return _Height;
            }
            set
            {
                _Height = value;
            }
        }

        /// <summary>
        /// When true the asterisk helpers skip the top row and start the side columns at the top
        /// margin.
        /// </summary>
        public bool ContainsPageBreak
        {
            get { return _ContainsPageBreak; }
            set { _ContainsPageBreak = value; }
        }
        bool _ContainsPageBreak = false;

        public bool DoubleBoxHls
        {
            get { return _DoubleBoxHls; }
            set { _DoubleBoxHls = value; }
        }
        bool _DoubleBoxHls = false;

        /// <summary>
        /// A non-null DefBox other than DOUBLEboxHLS makes ToPdf draw a plain rectangle and ignore
        /// MyBox.BoxStyle.
        /// </summary>
        public string DefBox = null;

        /// <summary>
        /// Right-edge offset from the left margin, used when MyBox.End is null.
        /// </summary>
        public float DefEnd = 0f;


        public obvolorBox()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="paragraph"></param>
        public obvolorBox(obvolorParagraph paragraph)
        {
        }

        static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so each unrecognised style string is logged once for all instances rather than
        /// once per box.
        /// </summary>
        static List<string> _UnimplementedBoxStyles = new List<string>();

        /// <summary>
        /// Returns yPageStart unchanged, so drawing the box never moves later content; with no
        /// MyBox nothing is drawn and no graphics state is touched.
        /// </summary>
        public override float ToPdf(PdfContentByte cb, float yPageStart, ref float yTopMargin, ref float yBottomMargin)
        {
            if (MyBox == null) return (yPageStart);

            // Paired with RestoreState at the end, which also discards the line width and the dash
            // pattern set by the note style so they do not carry into later drawing on the page.
            cb.SaveState();
            ObvolorSvgPageHelper pageHelper = cb.PdfWriter.PageEvent as ObvolorSvgPageHelper;
            PdfLayer layer = pageHelper == null ? null : pageHelper.TextLayer;
            if (layer != null)
                cb.BeginLayer(layer);

            MyContentByte = cb;

            // The border starts 7 scaled units below the content's offset. Reading Height here
            // normally caches it before any asterisk helper replaces IParagraph.
            float top = CalculateYOffset(yPageStart, yTopMargin) - 7.0f * MyPageHelper.YMultiplier;
            float bottom = top - Height * MyPageHelper.YMultiplier;
            float left, right;
            float extraleft = 0;

            // Edges are offsets from the layout's left margin, both shifted by the format's
            // optional BoxLeftAdj; e.g. Start 10, left margin 72 and BoxLeftAdj "2.5" give left
            // 84.5, and End 400 gives right 474.5.
            left = (float)((MyBox.Start ?? 0) + MyParent.MyItemInfo.MyDocStyle.Layout.LeftMargin);
            if (MyParent.MyItemInfo.ActiveFormat.MyStepSectionLayoutData.BoxLeftAdj != null) extraleft = float.Parse(MyParent.MyItemInfo.ActiveFormat.MyStepSectionLayoutData.BoxLeftAdj);
            left += extraleft;
            right = (float)MyParent.MyItemInfo.MyDocStyle.Layout.LeftMargin + (MyBox.End ?? DefEnd);
            right += extraleft;
            // The stroke colour is black passed through PrintOverride.OverrideBoxColor; the Color
            // property is not consulted here.
            iTextSharp.text.BaseColor boxColor = new iTextSharp.text.BaseColor(PrintOverride.OverrideBoxColor(System.Drawing.Color.Black));
            cb.SetColorStroke(boxColor);
            float firstY = top;
            float lastY = (top - Height);
            // For the double box on pages with a center line, the gap starts at CenterLineYTop
            // when three lines above top would pass it, otherwise 1.3 lines above top, matching
            // the top line drawn by DrawDoubleHlsBox.
            if (MyParent.MyItemInfo.MyDocStyle.CenterLineYTop != null && this.DefBox == DOUBLEboxHLS)
            {
                firstY = (top + (3 * obvolorPrintObject.SixLinesPerInch) > MyParent.MyItemInfo.MyDocStyle.CenterLineYTop) ? (float)MyParent.MyItemInfo.MyDocStyle.CenterLineYTop : top + 1.3f * obvolorPrintObject.SixLinesPerInch;
                lastY -= 3.2f;
            }
            // lastY is top minus the unscaled Height, so the recorded gap follows the content
            // height rather than the scaled bottom.
            if (MyParent.MyItemInfo.MyDocStyle.CenterLineYTop != null) pageHelper.MyGaps.Add(firstY, lastY);

            // Clips the rectangle to the margins; e.g. top 700, Height 100, margins 690 and 620
            // with multiplier 1: thisheight becomes 90, then 70 with bottom raised to 620, so the
            // rectangle spans 620 to 690.
            if (DefBox != null && DefBox != DOUBLEboxHLS)
            {
                cb.SetLineWidth(0.6f);
                float thisheight = Height;
                if (top > yTopMargin)      // clip top
                {
                    thisheight -= (top - yTopMargin);
                }
                if (bottom < yBottomMargin)
                {
                    thisheight += (bottom - yBottomMargin);
                    bottom = yBottomMargin;
                }
                cb.Rectangle(left, bottom, right - left, thisheight * MyPageHelper.YMultiplier);
            }
            else if (this.DefBox == DOUBLEboxHLS)
            {
                // The right edge passed is the full page width, not the computed right, so this
                // box spans to the page edge.
                DrawDoubleHlsBox(cb, top, bottom, left, (float)MyParent.MyItemInfo.MyDocStyle.Layout.PageWidth);
            }
            else
            {
                // Each line style builds a path that the single Stroke after the switch draws; the
                // asterisk styles only write text and add no path.
                float linewidth = 0;

                switch (MyBox.BoxStyle)
                {
                    // Raising the bottom by half the line width and shortening the height by a
                    // full width keeps the stroke's outer edge inside the content area; the box is
                    // shifted 3 units right while its width stays right - left.
                    case BoxThin:
                        linewidth = 0.6f;
                        cb.SetLineWidth(linewidth);
                        cb.Rectangle(left + 3, bottom + linewidth / 2,
                                   right - left, (Height - linewidth) * MyPageHelper.YMultiplier);
                        break;
                    case BoxThick:
                        linewidth = 6;
                        cb.SetLineWidth(linewidth);
                        cb.Rectangle(left + 3, bottom + linewidth / 2,
                                   right - left, (Height - linewidth) * MyPageHelper.YMultiplier);
                        break;
                    case BoxDouble:
                        // Three lines draws a third rectangle 2.4 units outside the first on each
                        // side, all at half line width; otherwise two rectangles are drawn, one
                        // 0.9 units outside and one 0.6 units inside the shifted edges.
                        if ((MyBox.NumLines == 3))

                        {
                            // need to scale the double box so it does not get covered by the information inside it
                            linewidth = 0.6f;
                            cb.SetLineWidth(linewidth / 2);
                            cb.Rectangle(left + 3 - linewidth * 1.5f, bottom - linewidth,
                                       right - left + linewidth * 3, (Height + linewidth * 2) * MyPageHelper.YMultiplier);
                            cb.Rectangle(left + 3 + linewidth, bottom + linewidth * 1.5f,
                                       right - left - linewidth * 2, (Height - linewidth * 3) * MyPageHelper.YMultiplier);
                            cb.Rectangle(left + 3 - linewidth * 4, bottom - linewidth * 3.5f,
                                       right - left + linewidth * 8, (Height + linewidth * 7) * MyPageHelper.YMultiplier);
                        }

                        else
                        {
                            linewidth = 0.6f;
                            cb.SetLineWidth(linewidth);
                            cb.Rectangle(left + 3 - linewidth * 1.5f, bottom - linewidth,
                                       right - left + linewidth * 3, (Height + linewidth * 2) * MyPageHelper.YMultiplier);
                            cb.Rectangle(left + 3 + linewidth, bottom + linewidth * 1.5f,
                                       right - left - linewidth * 2, (Height - linewidth * 3) * MyPageHelper.YMultiplier);
                        };
                        break;
                    case BoxFPLNote:
                        {
                            linewidth = 2;
                            cb.SetLineWidth(linewidth);
                            // Dash pattern 6 on, 1.75 off, 2.5 on, 1.75 off, started 3 units into
                            // the pattern.
                            float[] array = new float[] { 6, 1.75f, 2.5f, 1.75f };
                            cb.SetLineDash(array, 3);
                            cb.Rectangle(left + 3, bottom + linewidth / 2 - 1,
                                       right - left, (2 + Height - linewidth) * MyPageHelper.YMultiplier);
                            break;
                        }
                    case BoxFPLCaution:
                        linewidth = 3;
                        cb.SetLineWidth(linewidth);
                        // extend the box on top and on bottom for Precaution Box
                        float bdiff = 6.5f;
                        cb.Rectangle(left + 3, bottom - bdiff + linewidth / 2,
                                   right - left, (Height - linewidth + 2 * bdiff) * MyPageHelper.YMultiplier);
                        break;
                    case BoxAsterisk:
                    case BoxAsteriskTopBottom:
                    case BoxAsteriskTopBotton2:
                        // top and bottom are passed by reference and overwritten with the helper's
                        // own values.
                        DrawAsteriskTopBottom(cb, yPageStart, yTopMargin, yBottomMargin, ref top, ref bottom, left, MyBox.Font);
                        break;
                    case BoxLineTopBottom:
                        linewidth = 0.6f;
                        cb.SetLineWidth(linewidth);
                        // Only horizontal rules at top and bottom; no sides are drawn.
                        cb.MoveTo(left + 3, bottom);
                        cb.LineTo(right, bottom);
                        cb.MoveTo(left + 3, top);
                        cb.LineTo(right, top);
                        break;
                    case BoxAsteriskWithSides1:
                    case BoxAsteriskWithSides3:
                    case BoxAsteriskWithSides4:
                    case BoxAsteriskWithSides5:
                        // The side helper takes the top and bottom just set by the top/bottom
                        // helper, though it recomputes them itself.
                        DrawAsteriskTopBottom(cb, yPageStart, yTopMargin, yBottomMargin, ref top, ref bottom, left, MyBox.Font);
                        DrawAsteriskSide(cb, yPageStart, yTopMargin, yBottomMargin, top, bottom, left, right, MyBox.Font);
                        break;
                    case BoxAsteriskWithSides2:
                        DrawAsteriskTopBottomHLS(cb, yPageStart, yTopMargin, yBottomMargin, ref top, ref bottom, left, MyBox.Font);
                        DrawAsteriskSideHLS(cb, yPageStart, yTopMargin, yBottomMargin, top, bottom, left, right, MyBox.Font);
                        break;
                    // Unknown styles draw nothing; ShowBoxStyle turns non-ASCII characters into
                    // hex codes so the log line stays readable.
                    default:
                        if (!_UnimplementedBoxStyles.Contains(MyBox.BoxStyle))
                        {
                            _UnimplementedBoxStyles.Add(MyBox.BoxStyle);
                            _MyLog.InfoFormat("Unimplemented Box Style {0} {1}", ShowBoxStyle(MyBox.BoxStyle), MyParent.MyItemInfo.ShortPath);
                        }
                        break;
                }
            }
            // Strokes whatever path the chosen branch built; the layer is closed before the state
            // is restored, reversing the order they were opened in.
            cb.Stroke();
            if (layer != null)
                cb.EndLayer();
            cb.RestoreState();
            return yPageStart;
        }

        /// <summary>
        /// Draws an outer rectangle outline whose top sits 1.3 lines above top0 and whose bottom
        /// sits 2 units below bottom, plus an inner outline inset 3.6 units on each side and 3
        /// units from each of those lines.
        /// </summary>
        private static void DrawDoubleHlsBox(PdfContentByte cb, float top0, float bottom, float left, float right)
        {
            float linewidth = 0.6f;

            float hlsTop = 1.3f * obvolorPrintObject.SixLinesPerInch;

            cb.SetLineWidth(linewidth);
            // Top line
            cb.MoveTo(left, top0 + hlsTop);
            cb.LineTo(right, top0 + hlsTop);
            // Top Inner Line (for a free standing box)
            cb.MoveTo(left + 3.6f, top0 + hlsTop - 3);
            cb.LineTo(right - 3.6f, top0 + hlsTop - 3);
            // Bottom Line
            cb.MoveTo(left, bottom - 2);
            cb.LineTo(right, bottom - 2);
            // Bottom Inner Line (for a free standing box)
            cb.MoveTo(left + 3.6f, bottom + 1);
            cb.LineTo(right - 3.6f, bottom + 1);

            // Left Vertical Line
            cb.MoveTo(left + 3.6f, top0 + hlsTop - 3);
            cb.LineTo(left + 3.6f, bottom + 1);
            // Right Vertical Line
            cb.MoveTo(right - 3.6f, top0 + hlsTop - 3);
            cb.LineTo(right - 3.6f, bottom + 1);

        }



        /// <summary>
        /// Writes the top and bottom asterisk rows as text and reports the edges it used back
        /// through top and bottom. It uses the content offset without the 7-unit drop that ToPdf
        /// applies.
        /// </summary>
        private void DrawAsteriskTopBottom(PdfContentByte cb, float yPageStart, float yTopMargin, float yBottomMargin, ref float top, ref float bottom, float left, VE_Font vef)
        {
            top = CalculateYOffset(yPageStart, yTopMargin);
            bottom = top - Height * MyPageHelper.YMultiplier;
            // Only the ePortFixedSmall bit of the box font's style is kept, and a null style
            // counts as none.
            E_Style style = (vef.Style ?? 0) & E_Style.ePortFixedSmall;
            VE_Font BoxFont = null;
            bool _DifferCont = false;
            // Any exception while walking the format chain leaves _DifferCont false, so the step
            // font is used.
            try // added try to check for CLoseAnd/DiffContd settings in formatting record
            { _DifferCont = MyParent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionPrintData.DiffContActBox; }
            catch { }
            // With DiffContActBox the box font's family and size are used, otherwise the step
            // font's; the CPI always comes from the step font.
            if (_DifferCont)
                BoxFont = new VE_Font(vef.Family, vef.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
            else
                BoxFont = new VE_Font(MyParent.MyItemInfo.FormatStepData.Font.Family, MyParent.MyItemInfo.FormatStepData.Font.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
           // Width reserved for the right corner: one character when the fill ends in a space and
           // the corner starts with one, otherwise the corner's full length. E.g. End 400, Start
           // 10, 6 points per character, a 2-character corner: space = 390 - 12 = 378.
           int sizeMinusSpaces = (MyBox.BXHorz[MyBox.BXHorz.Length - 1] == ' ' && MyBox.BXURC[0] == ' ') ? 1 : MyBox.BXURC.Length;
            float space = (MyBox.End.Value - MyBox.Start.Value) - (float)(sizeMinusSpaces * (72 / BoxFont.CPI));
            float AsteriskWidth = GetTextWidth(BoxFont, MyBox.BXHorz);
            StringBuilder sb = new StringBuilder();
            sb.Append(MyBox.BXULC);
            float nCharWidth = GetTextWidth(BoxFont, MyBox.BXULC);
            string str = null;
            if (!ContainsPageBreak)
            {
                // Adds whole fill strings until the measured width reaches space, so the row can
                // overshoot by up to one fill width.
                while (nCharWidth < space)
                {
                    sb.Append(MyBox.BXHorz);
                    nCharWidth += AsteriskWidth;
                }
                str = sb.ToString();
                // TrimEnd with an empty array strips trailing whitespace, so two adjoining spaces
                // where fill meets corner collapse.
                if (str[str.Length - 1] == ' ' && MyBox.BXURC[0] == ' ')
                    str = str.TrimEnd(new char[0]);
                str += MyBox.BXURC;
                nCharWidth += GetTextWidth(BoxFont, MyBox.BXURC);
                Rtf = GetRtf(str, BoxFont);
                IParagraph = null;
                // The text box is given 10 units of slack beyond the measured width.
                Rtf2Pdf.TextAt(cb, IParagraph, left, top, nCharWidth + 10, 100, "", yBottomMargin);
            }

            // A bottom below the bottom margin leaves the bottom row for a later page.
            if (bottom < yBottomMargin) return;
            sb.Remove(0, sb.Length);
            sb.Append(MyBox.BXLLC);
            nCharWidth = GetTextWidth(BoxFont, MyBox.BXLLC);
            while (nCharWidth < space)
            {
                sb.Append(MyBox.BXHorz);
                nCharWidth += AsteriskWidth;
            }
            // Trailing whitespace is always trimmed before the lower right corner, unlike the top
            // row.
            str = sb.ToString().TrimEnd(new char[0]) + MyBox.BXLRC;
            nCharWidth += GetTextWidth(BoxFont, MyBox.BXLRC);
            Rtf = GetRtf(str, BoxFont);
            IParagraph = null;
            Rtf2Pdf.TextAt(cb, IParagraph, left, bottom, nCharWidth + 10, 100, "", yBottomMargin);
        }

        /// <summary>
        /// Only a style exactly equal to Italic maps to italic; every other combination, including
        /// null, becomes Regular.
        /// </summary>
        private FontStyle GetSysFontStyle(VE_Font f)
        {
            if (f.Style == E_Style.Italic)
                return FontStyle.Italic;
            else
              return FontStyle.Regular;
        }

        /// <summary>
        /// Characters in symblsStr are measured with a symbol font instead of the box font.
        /// </summary>
        string symblsStr = "●Δ";
        /// <summary>
        /// Sums per-character kerned widths at the font's size; the symbol font is chosen by
        /// whether the box font is proportional.
        /// </summary>
        float GetTextWidth(VE_Font vefont, string txt)
        {
            string nStr = vefont.FontIsProportional() ? "Arial Unicode MS" : "VESymbFix";
            System.Drawing.Font f = VE_Font.GetWinSysFont(vefont.Family, vefont.Size.Value, GetSysFontStyle(vefont));
            System.Drawing.Font fSymbol = VE_Font.GetWinSysFont(nStr, vefont.Size.Value);

            iTextSharp.text.Font f1 = JaldalinPdf.GetFont(f);
            iTextSharp.text.Font fSymbol1 = JaldalinPdf.GetFont(fSymbol);
            float width = 0;
            foreach (char ch in txt)
            {
                int ind = symblsStr.IndexOf(ch);
                if (ind >= 0)
                    width += fSymbol1.BaseFont.GetWidthPointKerned(symblsStr[ind].ToString(), vefont.Size.Value);
                else
                    width += f1.BaseFont.GetWidthPointKerned(ch.ToString(), vefont.Size.Value);
            }
            return width;
            
        }

        /// <summary>
        /// Ignores the passed top and bottom and recomputes them; after a page break the columns
        /// start at the top margin, and the bottom is clamped to the bottom margin.
        /// </summary>
        private void DrawAsteriskSide(PdfContentByte cb, float yPageStart, float yTopMargin, float yBottomMargin, float top, float bottom, float left, float right, VE_Font vef)
        {
            // Start drawing asterisks at the top+1slj below the asterisks already drawn
            if (!ContainsPageBreak)
            {
                top = CalculateYOffset(yPageStart, yTopMargin);
                bottom = top - Height * MyPageHelper.YMultiplier;
            }
            else
            {
                top = CalculateYOffset(yPageStart, yTopMargin);
                bottom = top - Height * MyPageHelper.YMultiplier;
                top = yTopMargin;
            }
            if (bottom < yBottomMargin)
                bottom = yBottomMargin;

            // Height of each text cell: one scaled line plus 4.
            float yoffset = SixLinesPerInch * MyPageHelper.YMultiplier + 4;
            E_Style style = (vef.Style ?? 0) & E_Style.ePortFixedSmall;
            VE_Font BoxFont = null;
            bool _DifferCont = false;
            try // added try to check for CLoseAnd/DiffContd settings in formatting record
            { _DifferCont = MyParent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionPrintData.DiffContActBox; }
            catch { }
            if (_DifferCont)
                BoxFont = new VE_Font(vef.Family, vef.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
            else
                BoxFont = new VE_Font(MyParent.MyItemInfo.FormatStepData.Font.Family, MyParent.MyItemInfo.FormatStepData.Font.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);

            Rtf = GetRtf(MyBox.BXVert, BoxFont);
            IParagraph = null;

            // The first row is one line below top, under the asterisk row. E.g. top 700, bottom
            // 640 and a 12-unit line give rows at 688, 676, 664 and 652; 640 fails the strict
            // test.
            float ptop = top - SixLinesPerInch * MyPageHelper.YMultiplier;
            // Cell width is the character count at 72/CPI points each.
            float boxwidth = (float)(MyBox.BXVert.Length * (72 / BoxFont.CPI));


            while (ptop > bottom)
            {
                Rtf2Pdf.TextAt(cb, IParagraph, left, ptop, boxwidth, yoffset, "", yBottomMargin);
                ptop -= SixLinesPerInch * MyPageHelper.YMultiplier;
            }

            ptop = top - SixLinesPerInch * MyPageHelper.YMultiplier;
            // The right column uses the vertical string with trailing whitespace trimmed and is
            // placed at right.
            Rtf = GetRtf(MyBox.BXVert.TrimEnd(new char[0]), BoxFont);
            IParagraph = null;
            while (ptop > bottom)
            {
                Rtf2Pdf.TextAt(cb, IParagraph, right, ptop, boxwidth, yoffset, "", yBottomMargin);
                ptop -= SixLinesPerInch * MyPageHelper.YMultiplier;
            }

        }

        /// <summary>
        /// Printable ASCII is kept and other characters are written as x followed by their
        /// hexadecimal code.
        /// </summary>
        private string ShowBoxStyle(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in str)
                if (ch >= 32 && ch < 128)
                    sb.Append(ch);
                else
                    sb.Append(string.Format("x{0:X0000}", (int)ch));
            return sb.ToString();
        }

        /// <summary>
        /// Characters from 32 to 126 are kept; others become \x plus lowercase hex.
        /// </summary>
        private string CharToAsc(string p)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in p)
            {
                if (ch >= 32 && ch < 127)
                    sb.Append(ch);
                else
                    sb.Append(string.Format("\\x{0:x}", (int)ch));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same drawing as DrawAsteriskTopBottom, but the bottom comes from the parent's
        /// YBottomForBox, or YBottomMost when that is not positive, and top is raised 2 units when
        /// scaled.
        /// </summary>
        private void DrawAsteriskTopBottomHLS(PdfContentByte cb, float yPageStart, float yTopMargin, float yBottomMargin, ref float top, ref float bottom, float left, VE_Font vef)
        {
            top = CalculateYOffset(yPageStart, yTopMargin);
            if (MyPageHelper.YMultiplier != 1) top += 2;
            float yBottomNew = (yPageStart - (MyParent.YBottomForBox > 0 ? MyParent.YBottomForBox : MyParent.YBottomMost));
            if (MyPageHelper.YMultiplier != 1)
            {
                // Scales the distance below the top margin and adds a net 1 unit; e.g. margin 750,
                // yBottomNew 500, multiplier 0.8: 750 - 200 - 1 + 2 = 551.
                yBottomNew = -1 + yTopMargin - ((yTopMargin - yBottomNew) * MyPageHelper.YMultiplier) + 2;
            }
            bottom = yBottomNew;
            E_Style style = (vef.Style ?? 0) & E_Style.ePortFixedSmall;
            VE_Font BoxFont = null;
            bool _DifferCont = false;
            try // added try to check for CLoseAnd/DiffContd settings in formatting record
            { _DifferCont = MyParent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionPrintData.DiffContActBox; }
            catch { }
            if (_DifferCont)
                BoxFont = new VE_Font(vef.Family, vef.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
            else
                BoxFont = new VE_Font(MyParent.MyItemInfo.FormatStepData.Font.Family, MyParent.MyItemInfo.FormatStepData.Font.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);

            int sizeMinusSpaces = (MyBox.BXHorz[MyBox.BXHorz.Length - 1] == ' ' && MyBox.BXURC[0] == ' ') ? 1 : MyBox.BXURC.Length;
            float space = (MyBox.End.Value - MyBox.Start.Value) - (float)(sizeMinusSpaces * (72 / BoxFont.CPI));
            float AsteriskWidth = GetTextWidth(BoxFont, MyBox.BXHorz);
            StringBuilder sb = new StringBuilder();
            sb.Append(MyBox.BXULC);
            float nCharWidth = GetTextWidth(BoxFont, MyBox.BXULC);
            string str = null;
            if (!ContainsPageBreak)
            {
                while (nCharWidth < space)
                {
                    sb.Append(MyBox.BXHorz);
                    nCharWidth += AsteriskWidth;
                }
                str = sb.ToString();
                if (str[str.Length - 1] == ' ' && MyBox.BXURC[0] == ' ')
                    str = str.TrimEnd(new char[0]);
                str += MyBox.BXURC;
                nCharWidth += GetTextWidth(BoxFont, MyBox.BXURC);
                Rtf = GetRtf(str, BoxFont);
                IParagraph = null;
                Rtf2Pdf.TextAt(cb, IParagraph, left, top, nCharWidth + 10, 100, "", yBottomMargin);
            }

            if (bottom < yBottomMargin) return;
            sb.Remove(0, sb.Length);
            sb.Append(MyBox.BXLLC);
            nCharWidth = GetTextWidth(BoxFont, MyBox.BXLLC);
            while (nCharWidth < space)
            {
                sb.Append(MyBox.BXHorz);
                nCharWidth += AsteriskWidth;
            }
            str = sb.ToString().TrimEnd(new char[0]) + MyBox.BXLRC;
            nCharWidth += GetTextWidth(BoxFont, MyBox.BXLRC);
            Rtf = GetRtf(str, BoxFont);
            IParagraph = null;
            Rtf2Pdf.TextAt(cb, IParagraph, left, bottom, nCharWidth + 10, 100, "", yBottomMargin);
        }

        /// <summary>
        /// Like DrawAsteriskSide, but the bottom comes from the first recorded paragraph break when
        /// its offset is positive, otherwise from the parent's bottom values.
        /// </summary>
        private void DrawAsteriskSideHLS(PdfContentByte cb, float yPageStart, float yTopMargin, float yBottomMargin, float top, float bottom, float left, float right, VE_Font vef)
        {
            // Start drawing asterisks at the top+1slj below the asterisks already drawn
            float yBottomNew = 0;
            if (!ContainsPageBreak)
            {
                top = CalculateYOffset(yPageStart, yTopMargin);
                if (MyPageHelper.YMultiplier != 1) top += 2;
                // A positive break offset gives bottom = (yPageStart - offset) * YMultiplier.
                yBottomNew = MyPageHelper.ParaBreaks.Count > 0 ? MyPageHelper.ParaBreaks[0].YOffset : 0;
                if (yBottomNew > 0)
                    bottom = (yPageStart - yBottomNew) * MyPageHelper.YMultiplier;
                else
                {
                    yBottomNew = (yPageStart - (MyParent.YBottomForBox > 0 ? MyParent.YBottomForBox : MyParent.YBottomMost));
                    if (MyPageHelper.YMultiplier != 1)
                    {
                        // Unlike the top/bottom helper, no 2 units are added back here, so when
                        // scaled the columns end 2 units above the bottom row's bottom value.
                        yBottomNew = -1 + yTopMargin - ((yTopMargin - yBottomNew) * MyPageHelper.YMultiplier);
                    }
                    bottom = yBottomNew;
                }
            }
            else
            {
                top = CalculateYOffset(yPageStart, yTopMargin);
                yBottomNew = MyPageHelper.ParaBreaks.Count > 0 ? MyPageHelper.ParaBreaks[0].YOffset : 0;
                if (yBottomNew > 0)
                    bottom = (yPageStart - yBottomNew) * MyPageHelper.YMultiplier;
                else
                {
                    yBottomNew = (yPageStart - (MyParent.YBottomForBox > 0 ? MyParent.YBottomForBox : MyParent.YBottomMost));
                    if (MyPageHelper.YMultiplier != 1)
                    {
                        yBottomNew = -1 + yTopMargin - ((yTopMargin - yBottomNew) * MyPageHelper.YMultiplier);
                    }
                    bottom = yBottomNew;
                }
                // After a page break the columns start at the top margin; top is not raised by 2
                // here.
                top = yTopMargin;
            }
            if (bottom < yBottomMargin)
                bottom = yBottomMargin;



            float yoffset = SixLinesPerInch * MyPageHelper.YMultiplier + 4;
            E_Style style = (vef.Style ?? 0) & E_Style.ePortFixedSmall;
            VE_Font BoxFont = null;
            bool _DifferCont = false;
            try // added try to check for CLoseAnd/DiffContd settings in formatting record
            { _DifferCont = MyParent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionPrintData.DiffContActBox; }
            catch { }
            if (_DifferCont)
                BoxFont = new VE_Font(vef.Family, vef.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
            else
                BoxFont = new VE_Font(MyParent.MyItemInfo.FormatStepData.Font.Family, MyParent.MyItemInfo.FormatStepData.Font.Size.Value, style, MyParent.MyItemInfo.FormatStepData.Font.CPI.Value);
            Rtf = GetRtf(MyBox.BXVert, BoxFont);
            IParagraph = null;

            float ptop = top - SixLinesPerInch * MyPageHelper.YMultiplier;
            float boxwidth = (float)(MyBox.BXVert.Length * (72 / BoxFont.CPI));

            while (ptop > bottom)
            {
                Rtf2Pdf.TextAt(cb, IParagraph, left, ptop, boxwidth, yoffset, "", yBottomMargin);
                ptop -= SixLinesPerInch * MyPageHelper.YMultiplier;
            }

            ptop = top - SixLinesPerInch * MyPageHelper.YMultiplier;
            Rtf = GetRtf(MyBox.BXVert.TrimEnd(new char[0]), BoxFont);
            IParagraph = null;
            while (ptop > bottom)
            {
                Rtf2Pdf.TextAt(cb, IParagraph, right, ptop, boxwidth, yoffset, "", yBottomMargin);
                ptop -= SixLinesPerInch * MyPageHelper.YMultiplier;
            }

        }
    }
}
