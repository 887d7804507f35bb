/*
 * Walks a parsed RTF document as a visitor and builds one iTextSharp Paragraph from its visuals.
 * Convert clears the shared paragraph and the remembered font, then lets each visual call back
 * into the DoVisit overrides, which append chunks for text, special characters, breaks and images.
 * AdjustChunk gives each text run its background, underline or strike line, rise and size for
 * subscript or superscript, and paragraph alignment. Bracketed Mean tokens get an overline. The
 * first font applied becomes the paragraph font and is reused for later special characters.
 */
using System;
using System.IO;
using System.Text;
using Itenso.Rtf;
using Itenso.Rtf.Support;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Text.RegularExpressions;
using Jaldalin.Svg.Library;
using Jaldalin.Base.Library;

namespace Jaldalin.Print.Library
{
    public class Rtf2iTextSharp : RtfVisualVisitorBase
    {
        // ctor(s)
        #region Ctor(s)
        public Rtf2iTextSharp(IRtfDocument rtfDoc)
        {
            if (rtfDoc == null) throw new System.ArgumentNullException("rtfDoc");
            _RtfDoc = rtfDoc;
        }
        private IRtfDocument _RtfDoc;
        private Font _MyFont;
        #endregion

        // public methods
        #region Convert
        /// <summary>
        /// Convert an rtfDoc into an ITextSharp Paragraph
        /// </summary>
        /// <returns>Paragraph</returns>
        public Paragraph Convert()
        {
            int page = ProfileTimer.Push(">>>> Rtf2ITextSharp.Convert");
            // The returned Paragraph is this field itself, so a later Convert clears content a
            // caller may still hold. Resetting _MyFont lets the first text run choose the
            // paragraph font again.
            _MyParagraph.Clear();
            _MyFont = null;
            foreach (IRtfVisual visual in _RtfDoc.VisualContent)
            {
                visual.Visit(this);
            }
            ProfileTimer.Pop(page);
            return _MyParagraph;
        }
        #endregion

        #region HasIndent
        /// <summary>
        /// Read only by DoVisitBreak: when true, paragraph breaks become 200 spaces instead of
        /// Chunk.Newline.
        /// </summary>
        private bool _HasIndent = false;
        public bool HasIndent
        {
            get { return _HasIndent; }
            set { _HasIndent = value; }
        }
        #endregion

        #region MyParagraph
        private Paragraph _MyParagraph = new Paragraph();
        #endregion

        #region DoingComparison

        private static bool _DoingComparison = false;
        public static bool DoingComparison
        {
            get { return _DoingComparison; }
            set { _DoingComparison = value; }
        }
        #endregion

        #region DefaultFont
        private Font _DefaultFont;
        public Font DefaultFont
        {
            get { return _DefaultFont; }
            set { _DefaultFont = value; }
        }
        #endregion

        private string _MyDebugID = null;
        public string MyDebugID
        {
            get { return _MyDebugID; }
            set { _MyDebugID = value; }
        }

        #region protected Methods
        protected override void DoVisitBreak(IRtfVisualBreak visualBreak)
        {
            switch (visualBreak.BreakKind)
            {
                case RtfVisualBreakKind.Line:
                    // A line break adds a chunk of 200 spaces rather than a newline; page and
                    // section breaks add nothing.
                    Chunk chkLine = HasIndent ? new Chunk("".PadLeft(200)) : new Chunk("".PadLeft(200));
                    _MyParagraph.Add(chkLine);
                    break;
                case RtfVisualBreakKind.Page:
                    break;
                case RtfVisualBreakKind.Paragraph:
                    Chunk chkPara = HasIndent ? new Chunk("".PadLeft(200)) : Chunk.Newline;
                    _MyParagraph.Add(chkPara);
                    break;
                case RtfVisualBreakKind.Section:
                    break;
            }
        }
        private void AddChunk(string str, Font font)
        {
            if (font == null)
                _MyParagraph.Add(new Chunk(str));
            else
                _MyParagraph.Add(new Chunk(str, font));
        }
        protected override void DoVisitSpecial(IRtfVisualSpecialChar visualSpecialChar)
        {
            // _MyFont is set only after a text run has been adjusted, so special characters before
            // any text use DefaultFont. If both are null, AddChunk builds the chunk without a
            // font.
            Font font = _MyFont ?? DefaultFont;
            switch (visualSpecialChar.CharKind)
            {
                case RtfVisualSpecialCharKind.EmDash: AddChunk("—", font); break;
                case RtfVisualSpecialCharKind.EnDash: AddChunk("–", font); break;
                case RtfVisualSpecialCharKind.Bullet: AddChunk("•", font); break;
                case RtfVisualSpecialCharKind.EmSpace: AddChunk("\u2003", font); break;
                case RtfVisualSpecialCharKind.ParagraphNumberBegin: break; // no action
                case RtfVisualSpecialCharKind.EnSpace: AddChunk(" ", font); break;
                case RtfVisualSpecialCharKind.QmSpace: break; // no action
                case RtfVisualSpecialCharKind.Tabulator: break; // no action
                case RtfVisualSpecialCharKind.LeftDoubleQuote: AddChunk("“", font); break;
                case RtfVisualSpecialCharKind.RightDoubleQuote: AddChunk("”", font); break;
                case RtfVisualSpecialCharKind.LeftSingleQuote: AddChunk("‘", font); break;
                case RtfVisualSpecialCharKind.RightSingleQuote: AddChunk("’", font); break;
                case RtfVisualSpecialCharKind.NonBreakingHyphen: AddChunk("‑", font); break;
                case RtfVisualSpecialCharKind.NonBreakingSpace: AddChunk("\u00A0", font); break; 
                case RtfVisualSpecialCharKind.OptionalHyphen: AddChunk("\u00AD", font); break; 
                case RtfVisualSpecialCharKind.ParagraphNumberEnd: break; // no action
                default: break; // no action
            }
        }

        private bool ContainsAllSymbols(string p)
        {
            // True only when every character is above 127, and an empty string also returns true.
            foreach (char c in p) if (c <= 127) return false;
            return true;
        }

        private bool ContainsAnySymbols(string p)
        {
            foreach (char c in p) if (c > 127 && c != 160 && c != 176) return true;
            return false;
       }

        protected override void DoVisitText(IRtfVisualText visualText)
        {
            int page = ProfileTimer.Push(">>>> DoVisitText");
            // Hidden text adds nothing, and the timer entry is popped before the early return so
            // pushes and pops stay paired.
            if (visualText.Format.IsHidden)
            {
                ProfileTimer.Pop(page);
                return;
            }
            // Style flags are summed, so bold italic gives Font.BOLD + Font.ITALIC. The color
            // passes through PrintOverride, so a set TextColor replaces the RTF foreground color.
            Font font = JaldalinPdf.GetFont(visualText.Format.Font.Name, visualText.Format.FontSize, (visualText.Format.IsBold?Font.BOLD:0)+(visualText.Format.IsItalic?Font.ITALIC:0));
            font.Color = new iTextSharp.text.BaseColor(PrintOverride.OverrideTextColor(visualText.Format.ForegroundColor.AsDrawingColor));
            FontSelector fontSelector = new FontSelector();
            // VESymbFix runs made up entirely of non-ASCII characters go through a FontSelector,
            // which splits the text into chunks using the first added font that has a glyph for
            // each character.
            if (visualText.Format.Font.Name == "VESymbFix" && ContainsAllSymbols(visualText.Text))
            {
                int style = (visualText.Format.IsBold ? Font.BOLD : 0) + (visualText.Format.IsItalic ? Font.ITALIC : 0);
                fontSelector.AddFont(font);
                // The fallback fonts are sized at 1.1/2 of the RTF font size, so a FontSize of 20
                // gives 11.
                fontSelector.AddFont(FontFactory.GetFont("Consolas", BaseFont.IDENTITY_H, BaseFont.EMBEDDED, visualText.Format.FontSize * 1.1f / 2f, style, font.Color));
                fontSelector.AddFont(FontFactory.GetFont("FreeMono", BaseFont.IDENTITY_H, BaseFont.EMBEDDED, visualText.Format.FontSize * 1.1f / 2f, style, font.Color));
                Phrase phrase = fontSelector.Process(visualText.Text);
                foreach (Chunk chk in phrase.Chunks)
                {
                    AdjustChunk(visualText, font, chk);
                    _MyParagraph.Add(chk);
                }
            }
            else
            {
                // Other text has "●" replaced with "•" before any [Mean ...] token is handled.
                ProcessMeans(visualText, visualText.Text.Replace("●", "•"), font);
            }
            ProfileTimer.Pop(page);
        }

        private void ProcessMeans(IRtfVisualText visualText, string txt, Font font)
        {
            // Greedy groups make this match the last "[Mean ...]" token. For "a [Mean x] b [Mean
            // y] c", group 1 is "a [Mean x] b ", group 2 is "y" and group 3 is " c". Group 1
            // recurses so earlier tokens are drawn first. Group 3 holds no further token because
            // group 2 already runs to the last closing bracket.
            Match m = Regex.Match(txt, "(.*)[[]Mean (.+)[]](.*)", RegexOptions.IgnoreCase);
            if (m.Groups.Count == 4)
            {
                ProcessMeans(visualText, m.Groups[1].Value, font);
                Chunk chk = new Chunk(m.Groups[2].Value, font);
                // The overline height is a multiple of font size: 0.8 by default, or 0.6 when the
                // token has only the listed lowercase letters. Subscript subtracts 0.2 and
                // superscript adds 0.3, and each adds 0.2 back under CompressPropSubSup. A
                // superscript "x" therefore gives 0.6 + 0.3 = 0.9.
                float delta = 0.8f;
                if (Regex.IsMatch(m.Groups[2].Value, "^[acgmnopqrsuvwxyz]+$"))
                    delta = 0.6f;
                if (visualText.Format.SuperScript < 0)
                {
                    delta -= 0.2f;
                    if (PrintOverride.CompressPropSubSup) delta += 0.2f;
                }
                if (visualText.Format.SuperScript > 0)
                {
                    delta += 0.3f;
                    if (PrintOverride.CompressPropSubSup) delta += 0.2f;
                }
                chk.SetUnderline(font.Color, 0, 0.05f, 0, delta, 1);    // overline
                AdjustChunk(visualText, font, chk);
                _MyParagraph.Add(chk);
                chk = new Chunk(m.Groups[3].Value, font);
                AdjustChunk(visualText, font, chk);
                _MyParagraph.Add(chk);
            }
            else
            {
                Chunk chk = new Chunk(txt, font);
                AdjustChunk(visualText, font, chk);
                _MyParagraph.Add(chk);
            }
        }

        private void AdjustChunk(IRtfVisualText visualText, Font font, Chunk chk)
        {
            // The background is set only when the RTF color differs from white, compared by ARGB
            // value.
            if (!(visualText.Format.BackgroundColor.AsDrawingColor.ToArgb() == System.Drawing.Color.White.ToArgb()))
                chk.SetBackground(new iTextSharp.text.BaseColor(visualText.Format.BackgroundColor.AsDrawingColor));
            // Strike-through is drawn as a line raised to 0.3 × the font size.
            if (visualText.Format.IsStrikeThrough)
                chk.SetUnderline(font.Color, 0, 0.05f, 0, 0.3f, 1);
            // Underline depth depends on script position and the compress switches. Plain text
            // sits at -0.131 × size, or at -0.060 when the leading is under 12 and the font is at
            // least 12. Compressed subscripts and superscripts use a 0.07 line at -0.18 or -0.060.
            // Uncompressed subscripts sit at -0.381.
            if (visualText.Format.IsUnderline)
                if (visualText.Format.SuperScript < 0)
                {
                    if (PrintOverride.CompressSub)
                    {
                        float y = _MyParagraph.Leading < 12 && font.Size >= 12 ? -0.060f : -0.18f;
                        chk.SetUnderline(font.Color, 0, 0.07f, 0, y, 1);
                    }
                    else chk.SetUnderline(font.Color, 0, 0.05f, 0, -0.381f, 1);
                }
                else if (visualText.Format.SuperScript > 0 && PrintOverride.CompressSuper)
                {
                    float y = _MyParagraph.Leading < 12 && font.Size >= 12 ? -0.060f : -0.18f;
                    chk.SetUnderline(font.Color, 0, 0.07f, 0, y, 1);
                }
                else
                {
                    float y = _MyParagraph.Leading < 12 && font.Size >= 12 ? -0.060f : -0.131f;
                    chk.SetUnderline(font.Color, 0, 0.05f, 0, y, 1);
                }
            // Rise is computed from the size before any shrink. Under CompressPropSubSup, a 12 pt
            // superscript rises 3.96 and becomes 9 pt. Otherwise it rises 3 and keeps its size
            // unless CompressSuper fixes it at 9 pt.
            if (visualText.Format.SuperScript > 0)
            {
                if (PrintOverride.CompressPropSubSup)
                {
                    chk.SetTextRise(0.33f * chk.Font.Size);
                    chk.Font.Size *= 0.75f;
                }
                else
                {
                    chk.SetTextRise(0.25f * chk.Font.Size);
                    if (PrintOverride.CompressSuper) chk.Font.Size = 9f;
                }
            }
            else if (visualText.Format.SuperScript < 0)
            {
                // Proportional compression shrinks a subscript without lowering it.
                if (PrintOverride.CompressPropSubSup) chk.Font.Size *= 0.75f;
                else
                {
                    // A compressed, underlined subscript is not lowered, so it stays on the
                    // baseline with its underline.
                    if (!PrintOverride.CompressSub || !visualText.Format.IsUnderline)
                        chk.SetTextRise(-0.25f * chk.Font.Size);
                    if (PrintOverride.CompressSub) chk.Font.Size = 9f;
                }
            }
            else
                chk.SetTextRise(0);
            // Alignment applies to the whole paragraph, so the last adjusted run decides it; other
            // alignment values leave it unchanged.
            switch (visualText.Format.Alignment)
            {
                case RtfTextAlignment.Center: _MyParagraph.Alignment = Element.ALIGN_CENTER; break;
                case RtfTextAlignment.Justify: _MyParagraph.Alignment = Element.ALIGN_JUSTIFIED; break;
                case RtfTextAlignment.Left: _MyParagraph.Alignment = Element.ALIGN_LEFT; break;
                case RtfTextAlignment.Right: _MyParagraph.Alignment = Element.ALIGN_RIGHT; break;
            }
            // Only the first adjusted run sets the paragraph font, and DoVisitSpecial reuses it
            // afterward.
            if (_MyFont == null)
            {
                _MyFont = font;
                _MyParagraph.Font = _MyFont;
            }
        }
        
        private string ShowSpecialCharacters(string p)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in p)
            {
                int v = (int)c;
                // Characters below decimal 20 or above 0x7F are written as hex in angle brackets,
                // so "é" becomes "<e9>" and a tab becomes "<9>".
                if (v < 20 || v > 0x7f) builder.Append(string.Format("<{0:x}>", v));
                else builder.Append(c);
            }
            return builder.ToString();

        }

        protected override void DoVisitImage(IRtfVisualImage visualImage)
        {
            // The image is encoded as JPEG into memory and the stream rewound so iTextSharp reads
            // it from the start. It is then added inline in the paragraph.
            MemoryStream ms = new MemoryStream();
            visualImage.ImageForDrawing.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Seek(0, SeekOrigin.Begin);
            Image img = Image.GetInstance(ms);
            _MyParagraph.Add(img);
        }
        #endregion
    }
} // end of namespace
