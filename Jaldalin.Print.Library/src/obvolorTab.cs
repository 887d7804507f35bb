/*
 * Builds the tab printed in front of a paragraph (number, bullet or label) as an RTF fragment
 * placed in PDF coordinates. The constructor does all the work: it picks a width, pulls out any
 * "{!...}" macro into an obvolorMacro, adds RTF underline codes, replaces symbol and caution/note
 * words, and sets XOffset. ToPdf then draws that RTF through Rtf2Pdf.TextAt. TabAlign and
 * TabOffset are computed lazily from Text and cached in their nullable fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Jaldalin.Svg.Library.Processed;
using Jaldalin.Svg.Library;
using Jaldalin.Controls.Library;


namespace Jaldalin.Print.Library
{
    /// <summary>
    /// Relies on inherited state from obvolorText (Text, MyFont, Width, XOffset, YOffset, Rtf,
    /// IParagraph), which the constructor fills before ToPdf reads it.
    /// </summary>
    public class obvolorTab : obvolorText
    {
        #region Fields
        /// <summary>
        /// Null means not yet computed; the value is a character index that the getters convert to
        /// twips.
        /// </summary>
        private float? _TabAlign;
        private float? _TabOffset;
        private obvolorMacro _MyMacro;
        private string _SymbolFontName;
        #endregion
        #region Properties
        public float TabAlign
        {
            get
            {
                // Example: Text "  12." skips two spaces to index 2, skips the digits to index 4,
                // then steps back to 3 so the tab aligns on the '2'.
                if (_TabAlign == null)
                {
                    _TabAlign = 0;
                    // Alignment is skipped, and stays 0, for step items whose format sets
                    // NoTabAlign.
                    if (Text != null && (!MyParent.MyItemInfo.IsStep || !MyParent.MyItemInfo.FormatStepData.TabData.NoTabAlign))
                    {
                        while (_TabAlign < Text.Length && Text[(int)_TabAlign] == ' ') _TabAlign++; // Skip spaces
                        if (_TabAlign < Text.Length)
                        {
                            if ("0123456789".Contains(Text[(int)_TabAlign].ToString()))
                            {
                                while (_TabAlign < Text.Length && "0123456789".Contains(Text[(int)_TabAlign].ToString())) _TabAlign++; // Skip digits
                                _TabAlign--; // Align on last digit rather than first
                            }
                        }
                        else
                            _TabAlign = 0;
                    }
                }
                return (float)_TabAlign * MyFont.CharsToTwips; // in twips
            }
        }
        public float TabOffset
        {
            // tab may not align; macros will make it not line up correctly
            get
            {
                // Counts leading spaces once; for example "   A" caches 3.
                if (_TabOffset == null)
                {
                    _TabOffset = 0;
                    if (Text != null)
                        while (_TabOffset < Text.Length && Text[(int)_TabOffset] == ' ') _TabOffset++; // Skip spaces
                }
                // Checked on every read, not only the first, so an index at or past the end of
                // Text (all spaces) always yields 0.
                if (Text != null && _TabOffset >= Text.Length) _TabOffset = 0;
                return (float)_TabOffset * MyFont.CharsToTwips; // in twips
            }
        }

        /// <summary>
        /// Set by the constructor only when the original tab contains a "{!" macro.
        /// </summary>
        public Jaldalin.Print.Library.obvolorMacro MyMacro { get { return _MyMacro; } set { _MyMacro = value; } }
        /// <summary>
        /// Only an exact Italic value measures as italic; any other value, including bold or
        /// combined styles, measures as Regular.
        /// </summary>
        private FontStyle GetSysFontStyle(VE_Font f)
        {
            if (f.Style == E_Style.Italic)
                return System.Drawing.FontStyle.Italic;
            else
                return System.Drawing.FontStyle.Regular;
        }
        /// <summary>
        /// Uses the stored SymbolFontName for the characters in symblsStr.
        /// </summary>
        public float GetTextWidth(VE_Font vefont, string txt)
        {
            return GetTextWidth(vefont, txt, SymbolFontName);
        }
        /// <summary>
        /// Each character is measured on its own, so kerning between neighbouring characters is not
        /// counted. The result is in points at the font's size.
        /// </summary>
        private float GetTextWidth(VE_Font vefont, string txt, string symblFontName)
        {
            System.Drawing.Font winsysfont = VE_Font.GetWinSysFont(vefont.Family, vefont.Size.Value, GetSysFontStyle(vefont));
            System.Drawing.Font winsymbfont = VE_Font.GetWinSysFont(symblFontName, vefont.Size.Value);
            iTextSharp.text.Font txtfont = JaldalinPdf.GetFont(winsysfont);
            iTextSharp.text.Font symbfont = JaldalinPdf.GetFont(winsymbfont);

            float width = 0;

            //Items in symblsStr are used from symbfont all else are from txtfont.
            foreach (var te in txt)
            {
                var tIndex = symblsStr.IndexOf(te);
                if (tIndex >= 0)
                    width += symbfont.BaseFont.GetWidthPointKerned(symblsStr[tIndex].ToString(), vefont.Size.Value);
                else
                    width += txtfont.BaseFont.GetWidthPointKerned(te.ToString(), vefont.Size.Value);
            }

            return width;
        }
        /// <summary>
        /// These characters are measured in the symbol font and later escaped into RTF font 1.
        /// </summary>
        string symblsStr = "●Δ";
        private bool _ScriptCaution = false;
        public bool ScriptCaution { get { return _ScriptCaution;} set { _ScriptCaution=value; } }

        private bool _SeparateBullet = false;
        public bool SeparateBullet { get { return _SeparateBullet; } set { _SeparateBullet = value; } }

        public string SymbolFontName
        {
            get
            {
                return _SymbolFontName;
            }
            set{
                _SymbolFontName=value;
            }
        }
        #endregion
        #region Constructors
        public obvolorTab(iTextSharp.text.pdf.PdfContentByte cb, obvolorParagraph myparent, string origTab, string cleanTab, float xoffset, float yoffset,
                      VE_Font vFont, bool doSectTab, string symblFontName,bool removedUnderline)
        {
            SymbolFontName = symblFontName;
            bool aloneSeparateBullet = false;
            // The script-style caution gets a fixed width and fully replaced RTF further down.
            ScriptCaution=origTab.Contains("Caution") && vFont.Family=="JaldalinScript";
            MyContentByte = cb;
            MyParent = myparent;
            YOffset = yoffset;
            Text = cleanTab;
            MyFont = vFont;
            // Only the local vFont is enlarged; MyFont stays the original font. Width is therefore
            // measured in the original font, while the RTF below is built in the 14pt bold one.
            if (doSectTab && myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.SectionNumber.Level0Big && myparent.MyItemInfo.MyParent.IsProcedure)
                vFont = new VE_Font(vFont.Family, 14, vFont.Style.Value | E_Style.Bold, 8f);
            // Ten C's and ten i's have equal width only in a monospaced font, so wdth != wdth1
            // marks a proportional font throughout this constructor.
            float wdth = GetTextWidth(MyFont, "CCCCCCCCCC", symblFontName);
            float wdth1 = GetTextWidth(MyFont, "iiiiiiiiii", symblFontName);

            string origTab1 = origTab;

            // Width priority: script caution is 90; then a positive IdentWidth; then, for
            // proportional fonts, TabPtsPerChar (null or 0 become 6) times the raw tab length,
            // e.g. "12." gives 18; otherwise the measured width of Text.
            if (ScriptCaution)
            {
                Text = origTab.Replace("Caution  ", "");
                Width = 90;
            }
            else if (myparent.MyItemInfo.FormatStepData != null && myparent.MyItemInfo.FormatStepData.TabData.IdentWidth != null && myparent.MyItemInfo.FormatStepData.TabData.IdentWidth > 0)
                Width = myparent.MyItemInfo.FormatStepData.TabData.IdentWidth.Value;
            else if (wdth != wdth1)
            {
                float stepTabPtsPerChar = myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionLayoutData.TabPtsPerChar != null ?
                myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionLayoutData.TabPtsPerChar.Value : 6;
                Width = (stepTabPtsPerChar == 0 ? 6 : stepTabPtsPerChar) * origTab.Length;
            }
            else
                Width = GetTextWidth(MyFont, Text != null ? Text : origTab, symblFontName);

            // A separate bullet counts only when the item has a neighbour; a lone item instead
            // gets IdentB appended when the width is re-measured below.
            if (myparent.MyItemInfo.FormatStepData != null && myparent.MyItemInfo.FormatStepData.TabData.Bullet.Separate)
                if (myparent.MyItemInfo.MyPrevious != null || myparent.MyItemInfo.NextItem!=null) SeparateBullet = true; else aloneSeparateBullet = true;
            if (origTab.Contains("{!"))
            {

                // Example: "{!C1}12." gives startmacro 0 and endmacro 4, so macro is "{!C1}", the
                // macro name passed on is "C1", and tabrightadjust is 3 characters' worth of
                // twips.
                int startmacro = origTab.IndexOf("{!");
                int endmacro = origTab.IndexOf("}", startmacro);

                string macro = origTab.Substring(startmacro, endmacro - startmacro + 1);
                //Make sure the length is only the length of the tab.
                //If the tab has multiple items before the macro and the macro is in 
                //a box then the Box should still be sized to the tab without the macro.
                float tabrightadjust = MyFont.CharsToTwips * (origTab.Length - endmacro - 1);

                MyMacro = new obvolorMacro(xoffset - tabrightadjust, yoffset, macro.Substring(2, macro.Length - 3));
                // move tab over as the macro will take up the space
                xoffset += myparent.MyItemInfo.FormatStepData.TabData.MacroTabAdjust ?? 0;
                // cleanTab is reassigned here, but Text was already set from the original
                // cleanTab, so Text is unaffected.
                origTab = origTab.Replace(macro, "");
                cleanTab = origTab;

                //Make sure the length is only the length of the tab.

                //Actions with a macro do not get the character length added in.
                if (wdth != wdth1)
                {
                    float? tmpTabPtsPerChar = myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionLayoutData.TabPtsPerChar;
                    if (tmpTabPtsPerChar != null) Width = tmpTabPtsPerChar.Value * origTab.Length;
                    else if (myparent.MyItemInfo.FormatStepData != null && myparent.MyItemInfo.FormatStepData.TabData.IdentWidth != null && myparent.MyItemInfo.FormatStepData.TabData.IdentWidth > 0)
                        Width = myparent.MyItemInfo.FormatStepData.TabData.IdentWidth.Value;
                    else
                    {
                        origTab += " ";
                        origTab = origTab.TrimStart(" ".ToCharArray());
                        if (startmacro > 2)
                            Width = 6 * (origTab.Length - 1);
                        else
                            Width = 3 + 6 * origTab.Length;
                    }
                }
                else
                    Width = GetTextWidth(MyFont, cleanTab != null ? cleanTab : origTab, symblFontName);
            }
            else
            {
                // Without a macro, origTab keeps the text it came in with.
                origTab = origTab1;
            }

            if (removedUnderline)
            {
                int unln = origTab.IndexOfAny(". ".ToCharArray());
                string pattrnb = (vFont.Style & E_Style.Bold)!= 0 ? "\\b\\ul " : "\\ul ";
                string pattrneb = (vFont.Style & E_Style.Bold) != 0 ? "\\b0\\ulnone " : "\\ulnone ";
                origTab = origTab.Substring(0, unln) + pattrneb + origTab.Substring(unln);
                origTab = pattrnb + origTab;
            }
            List<UnderlineTerminate> undterm = myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.UnderlineTerminateList;
            // For the first (or always-tabbed) underlined step containing NOTE: or CAUTION: in any
            // case, the Windows font is rebuilt without underline and only the text before the
            // first colon is underlined in RTF.
            if (myparent.MyItemInfo.IsStep && (myparent.MyItemInfo.FormatStepData.AlwaysTab || myparent.MyItemInfo.MyPrevious == null) && (vFont.Style & E_Style.Underline) != 0
                && (origTab.ToUpper().Contains("NOTE:") || origTab.ToUpper().Contains("CAUTION:")))
            {
                FontStyle f = System.Drawing.FontStyle.Regular;
                if ((vFont.Style & E_Style.Bold) > 0) f |= System.Drawing.FontStyle.Bold;
                if ((vFont.Style & E_Style.Italic) > 0) f |= System.Drawing.FontStyle.Italic;
                // Keeps bold and italic but drops underline, because underlining is now carried by
                // the RTF codes.
                vFont.WindowsFont = VE_Font.GetWinSysFont(vFont.Family, vFont.Size.Value, f);
                int i = origTab.IndexOf(":");
                origTab = "\\ul " + origTab.Substring(0, i) + "\\ulnone" + origTab.Substring(i);
            }
            else if (undterm != null && undterm.Count > 0 && ((vFont.Style & E_Style.Underline) > 0))
            {
                // Only the first terminator found is applied, because of the break. This match is
                // case-sensitive, unlike the NOTE/CAUTION test above.
                foreach (UnderlineTerminate ud in undterm)
                {
                    if (origTab.Contains(ud.Text))
                    {
                        FontStyle f = System.Drawing.FontStyle.Regular;
                        if ((vFont.Style & E_Style.Bold) > 0) f |= System.Drawing.FontStyle.Bold;
                        if ((vFont.Style & E_Style.Italic) > 0) f |= System.Drawing.FontStyle.Italic;
                        vFont.WindowsFont = VE_Font.GetWinSysFont(vFont.Family, vFont.Size.Value, f);
                        int i = origTab.IndexOf(ud.Text);
                        string pattrnb = (vFont.Style & E_Style.Bold) != 0 ? "\\b\\ul " : "\\ul ";
                        string pattrneb = (vFont.Style & E_Style.Bold) != 0 ? "\\b0\\ulnone " : "\\ulnone ";
                        origTab = pattrnb+origTab.Substring(0, i) + pattrneb + origTab.Substring(i);
                        break;
                    }
                }
            }

            // Built with vFont, which may be the enlarged section font or carry the rebuilt
            // WindowsFont.
            Rtf = obvolorPrintObject.GetRtf(origTab, vFont);
            
            // Delta is written as a Unicode escape in RTF font 1, matching the symbol-font
            // measurement above.
            Rtf = Rtf.Replace("Δ", "\\f1\\u916?\\f0 ");

            // The script caution discards the RTF built above and regenerates it from fixed text.
            // The bullet goes in font 1 at \fs20, followed by a paragraph break and \fs64, since
            // RTF sizes are in half-points.
            if (ScriptCaution)
            {
                Rtf = obvolorPrintObject.GetRtf("●Caution  ", vFont);
                Rtf = Rtf.Replace("●", @"\f1\fs20              \u9679?\f0\par\f0\fs64 ");
                // A later caution in a series that is not always tabbed has the 9-character
                // "Caution  " replaced by nine escaped characters instead of the word.
                if (myparent.MyItemInfo.FormatStepData != null && !myparent.MyItemInfo.FormatStepData.AlwaysTab && myparent.MyItemInfo.MyPrevious != null)
                    Rtf = Rtf.Replace("Caution  ", "\\u61472?\\u61472?\\u61472?\\u61472?\\u61472?\\u61472?\\u61472?\\u61472?\\u61472?");
                else
                {
                    // Reached only when there is no previous item in this case; a caution with no
                    // next item also loses its bullet.
                    if (myparent.MyItemInfo.FormatStepData != null && !myparent.MyItemInfo.FormatStepData.AlwaysTab)
                        if (myparent.MyItemInfo.NextItem == null)
                            Rtf = Rtf.Replace("\\u9679?", "");
                    Rtf = Rtf.Replace("Caution  ", "\\u61507?\\u61537?\\u61557?\\u61556?\\u61545?\\u61551?\\u61550?\\u61472?\\u61472?");
                }
            }
            else
            {
                // A separate bullet is removed from the tab text; otherwise the bullet is escaped
                // into font 1.
                if (SeparateBullet)
                    Rtf = Rtf.Replace("●", "");
                else
                    Rtf = Rtf.Replace("●", "\\f1\\u9679?\\f0 ");
                // Later items in a caution/note series lose their label, optionally only when the
                // previous item has the same content type. Each label becomes the same number of
                // spaces, e.g. "Caution:" becomes 8 spaces, so the alignment holds.
                if (myparent.MyItemInfo.FormatStepData != null && !myparent.MyItemInfo.FormatStepData.AlwaysTab && myparent.MyItemInfo.MyPrevious != null && (myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.OnlyBulletSameCautionNoteType
                    ? myparent.MyItemInfo.MyPrevious.MyContent.Type == myparent.MyItemInfo.MyContent.Type : true))
                {
                    // Forms with a colon go first; otherwise replacing "Caution" would leave a
                    // stray ':' behind.
                    Rtf = Rtf.Replace("Caution:", "        ");
                    Rtf = Rtf.Replace("Note:", "     ");
                    Rtf = Rtf.Replace("CAUTION:", "        ");
                    Rtf = Rtf.Replace("NOTE:", "     ");
                    Rtf = Rtf.Replace("Caution", "       ");
                    Rtf = Rtf.Replace("Note", "    ");
                    Rtf = Rtf.Replace("CAUTION", "       ");
                    Rtf = Rtf.Replace("NOTE", "    ");
                }
            }

            // Section tabs start at xoffset; a tab without a trailing space is widened slightly.
            if (doSectTab)
            {
                XOffset = xoffset;
                if (!cleanTab.EndsWith(" "))
                    Width += .1f;
            }
            else
            {
                // When a proportional tab font differs in family or size from the step's font, the
                // width is re-measured from the whole string in regular style, so kerning between
                // characters counts here.
                if (wdth != wdth1 && (MyFont.Family != myparent.MyItemInfo.FormatStepData.Font.Family || MyFont.Size != myparent.MyItemInfo.FormatStepData.Font.Size))
                {
                    string tabStr = Text;
                    if (aloneSeparateBullet)
                        tabStr += myparent.MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.IdentB;
                    System.Drawing.Font winfont = VE_Font.GetWinSysFont(MyFont.Family, MyFont.Size.Value);
                    iTextSharp.text.Font txtfont = JaldalinPdf.GetFont(winfont);
                    float wid = txtfont.BaseFont.GetWidthPointKerned(tabStr, MyFont.Size.Value);

                    Width = wid;
                }

                // Other tabs end at xoffset; for example xoffset 100 and Width 18 give XOffset 82.
                XOffset = xoffset - Width;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns yPageStart unchanged, so drawing a tab never moves the position the caller
        /// continues from.
        /// </summary>
        public override float ToPdf(PdfContentByte cb, float yPageStart, ref float yTopMargin, ref float yBottomMargin)
        {
            //Do not add tab character if it is in a table grid cell.
            if (MyParent.MyItemInfo.MyContent.MyGrid != null) 
                return yPageStart;

            // PosAdjust, or 0 if null, is added to the stored XOffset itself rather than to a
            // local copy.
            if (MyParent.MyItemInfo.FormatStepData != null && MyParent.MyItemInfo.FormatStepData.StepPrintData != null)
                XOffset += MyParent.MyItemInfo.FormatStepData.StepPrintData.PosAdjust ?? 0;

            float yImageBottom = CalculateYOffset(yPageStart, yTopMargin);
            // Draws the RTF paragraph at XOffset within a box of the computed Width and a height
            // of 100.
            Rtf2Pdf.TextAt(cb, IParagraph, XOffset, yImageBottom, Width, 100, string.Empty, yBottomMargin);
            return yPageStart;
        }
        #endregion
    }
}
