/*
 * Converts an item's stored text into RTF for editing or printing, and turns edited RTF back into
 * stored text. The constructors run CreateRtf, which applies RO and transition formatting, replace
 * words, unit tokens, link colouring, exponent formatting, font switches around Unicode escapes
 * and dash underlining, and leaves the result in StartText. Save strips RTF through RtfToDbText
 * and splits the text into text, symbol and link elements. It compares those links with the ones
 * in OriginalText to add or remove transition and RO usage records, then saves the item and swaps
 * temporary IDs for saved ones. Save refuses when the stored text no longer equals OriginalText.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using log4net;
using System.Drawing;

namespace WELDAZA.CSLA.Library
{
    public class DisplayText
    {
        /// <summary>
        /// When false, the EditText setter writes Text or StepText without stamping UserID and DTS.
        /// Number edits are stamped either way.
        /// </summary>
        private bool _setDTS = true;
        public bool SetDTS
        {
            get { return _setDTS; }
            set { _setDTS = value; }
        }
        #region Enumerations

        private static readonly ILog _MyLog = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Selects which content field InfoText reads and EditText reads and writes: Text and
        /// StepText share the Text field, Number uses Number, and any other value reads as empty
        /// and is ignored on write.
        /// </summary>
        private E_FieldToEdit _FieldToEdit;
        private ItemInfo _MyItemInfo;
        /// <summary>
        /// Editable copy of the item, set only inside the using block in Save and nulled before it
        /// ends. EditText dereferences it, so EditText can only be used while Save runs.
        /// </summary>
        private Item _MyItem;
        /// <summary>
        /// Rebuilt by RtfToDisplayTextElements, which clears this same list on every call. Save
        /// therefore copies the original links out through GetLinkList before parsing the edited
        /// text into it.
        /// </summary>
        private List<displayTextElement> _DisplayTextElementList;
        private Dictionary<int, string> _dicRtfFontTable;
        private VE_Font _textFont;

        public E_FieldToEdit FieldToEdit
        {
            get { return _FieldToEdit; }
            set { _FieldToEdit = value; }
        }

        /// <summary>
        /// Reads the chosen field from the read-only ItemInfo. The constructor and CleanUpNewIDs
        /// take their starting text from here.
        /// </summary>
        private string InfoText
        {
            get
            {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        return _MyItemInfo.MyContent.Text;
                    case E_FieldToEdit.Number:
                        return _MyItemInfo.MyContent.Number;
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Reads and writes the chosen field on the editable Item. Save compares its getter with
        /// OriginalText to detect edits made outside this session.
        /// </summary>
        private string EditText
        {
            get
            {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        return _MyItem.MyContent.Text;
                    case E_FieldToEdit.Number:
                        return _MyItem.MyContent.Number;
                    default:
                        return String.Empty;
                }
            }
            set
            {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        _MyItem.MyContent.Text = value;
                        if (SetDTS)
                        {
                            _MyItem.MyContent.UserID = ObvolorSettings.UserID;
                            _MyItem.MyContent.DTS = DateTime.Now;
                        }
                        break;
                    // Number edits are stamped with UserID and DTS whatever SetDTS holds.
                    case E_FieldToEdit.Number:
                        _MyItem.MyContent.Number = value;
                        _MyItem.MyContent.UserID = ObvolorSettings.UserID;
                        _MyItem.MyContent.DTS = DateTime.Now;
                    break;
                }
            }
        }

        public List<displayTextElement> DisplayTextElementList
        {
            get { return _DisplayTextElementList; }
            set { _DisplayTextElementList = value; }
        }

        public Dictionary<int, string> dicRtfFontTable
        {
            get { return _dicRtfFontTable; }
            set { _dicRtfFontTable = value; }
        }

        public VE_Font TextFont
        {
            get { return _textFont; }
            set { _textFont = value; }
        }

        #endregion

        /// <summary>
        /// RTF built by a constructor for loading into an editor or printing.
        /// </summary>
        public string StartText;
        /// <summary>
        /// The text as loaded, after any print trimming. Save only writes when the stored field
        /// still equals it, and sets it to the saved text afterwards so later saves compare against
        /// the new value.
        /// </summary>
        public string OriginalText;
        /// <summary>
        /// Static so that the static StaticReplaceRTFClause can name the item in its warnings. The
        /// main constructor sets it just before CreateRtf and clears it right after, and it is
        /// shared by every instance.
        /// </summary>
        static private ItemInfo _MyStaticItemInfo = null;
        private FormatInfo _MyFormat;
        private bool PrintingSmartTemplate = false;
        public DisplayText(ItemInfo itemInfo, E_EditPrintMode epMode,
            E_ViewMode vwMode, bool noEdit, E_FieldToEdit fieldToEdit,
            bool colorLinks, string prefix, string suffix, bool RemoveTrailingHardReturnAndManualPageBreaks)
        {
            int profileVal = ProfileTimer.Push(">>>> DisplayText");
            _FieldToEdit = fieldToEdit;
            _MyItemInfo = itemInfo;
            OriginalText = (epMode == E_EditPrintMode.Print && RemoveTrailingHardReturnAndManualPageBreaks) ?
                Regex.Replace(InfoText, @"(\\line|\r|\n|\\u160\?| )+$", "") : InfoText;
            // In print, each "\{Prerequisite Step: ...\}" run is removed. The lazy .*? stops at
            // the first escaped closing brace after the label.
            if (OriginalText.Contains("Prerequisite") && epMode == E_EditPrintMode.Print)
                OriginalText = Regex.Replace(OriginalText, @"\\{Prerequisite Step: .*?\\}", "");
            TextFont = itemInfo.GetItemFont();
            //Need to break step text up before we can place prefix symbol so the symbol stays at
            //the beginning of the 1st line of the step text + 1 space
            if (itemInfo.IsStep && (itemInfo.FormatStepData.UseSmartTemplate) && (epMode == E_EditPrintMode.Print))
            {
                // Line width falls back to 66 when the format gives no HLSLength. When SplitText
                // returns only one piece, the text is left as it was.
                int splitLength = itemInfo.FormatStepData.StepPrintData.HLSLength ?? 66;
                List<string> s = RtfTools.SplitText(OriginalText, splitLength);
                if (s.Count > 1)
                {
                    string myText = s[0];
                    for (int idx = 1; idx < s.Count; idx++)
                        myText += @"\par " + s[idx];
                    OriginalText = myText;
                }
            }
            // Caller's prefix and suffix are placed around the text before the format's own
            // smart-template prefix and suffix are added below.
            string text = prefix + OriginalText + suffix;
            _MyFormat = itemInfo.ActiveFormat;
            bool tableShouldBeOutlined = false;
            // False only when editing in View mode without noEdit. A true noEdit forces replace
            // words on even in that case.
            bool wordsShouldBeReplaced = (!(epMode == E_EditPrintMode.Edit && vwMode == E_ViewMode.View) || noEdit);
            if (_MyFormat == null)
                Console.WriteLine(_MyItemInfo.MyItemInfoUnique);
            // Exponent formatting follows the same mode rule, and is also off whenever the format
            // sets FortranFormatNumbers.
            bool numbersShouldBeFormated = (!_MyFormat.PlantFormat.FormatData.SectData.StepSectionData.FortranFormatNumbers && (!(epMode == E_EditPrintMode.Edit && vwMode == E_ViewMode.View) || noEdit));
            // Only the last four decimal digits of the type select the step data entry, so for
            // example type 20005 gives index 5.
            int objType = itemInfo.MyContent.Type.Value % 10000;
            bool tableHasBorder = (tableShouldBeOutlined) ? itemInfo.ActiveFormat.PlantFormat.FormatData.StepDataList[objType].Type.IndexOf("Borderless") < 0 : false;
            // RO and transition adjustments run in exactly the cases where replace words run.
            bool ROsShouldBeAdjusted = wordsShouldBeReplaced;
            bool underlineAfterDashSpace = itemInfo.FormatStepData != null && itemInfo.FormatStepData.UnderlineAfterDashSpace;
            // Only printed smart-template steps get this. With a fixed-pitch font, the prefix has
            // its box-drawing characters turned into RTF escapes and goes on its own paragraph
            // before the text. With a proportional font, only paragraph breaks surround the text.
            if (epMode == E_EditPrintMode.Print && _MyItemInfo.IsStep)
                if (_MyItemInfo.FormatStepData.UseSmartTemplate)
                {
                    if (_MyItemInfo.FormatStepData.Prefix != null && _MyItemInfo.FormatStepData.Prefix != "")
                        text = !_MyItemInfo.FormatStepData.Font.FontIsProportional()
                            ? ReplaceLinesWithUnicode(_MyItemInfo.FormatStepData.Prefix) + @"\par " + text + @"\par "
                            : @"\par " + text + @"\par ";
                    // Fixed-pitch fonts get the converted suffix appended; proportional fonts get
                    // three paragraph breaks instead.
                    if (_MyItemInfo.FormatStepData.Suffix != null && _MyItemInfo.FormatStepData.Suffix != "")
                        text += !_MyItemInfo.FormatStepData.Font.FontIsProportional()
                            ? ReplaceLinesWithUnicode(_MyItemInfo.FormatStepData.Suffix)
                            : @"\par\par\par ";
                }
            if (text.Contains(@"\u8209?") && epMode == E_EditPrintMode.Print)
            {
                text = Regex.Replace(text, @"(?<=\\[^\\?' \r\n\t]+)\\u8209\?", " -");
                text = text.Replace(@"\u8209?", "-");
            }
            // Lets StaticReplaceRTFClause name this item in warnings raised while CreateRtf strips
            // RTF. It is cleared straight after.
            _MyStaticItemInfo = _MyItemInfo;
            text = CreateRtf(colorLinks, text,
                tableShouldBeOutlined, wordsShouldBeReplaced, numbersShouldBeFormated, tableHasBorder,
                ROsShouldBeAdjusted, underlineAfterDashSpace, epMode);
            _MyStaticItemInfo = null;
            
            StartText = text;
            ProfileTimer.Pop(profileVal);
        }

        /// <summary>
        /// Saves the current stored text through Save. Links in it that still carry &lt;NewID&gt;
        /// are treated as new by ProcessRoTranChanges, so they get transition or RO usage records.
        /// Like any save, this returns false if the stored text differs from OriginalText.
        /// </summary>
        public void CleanUpNewIDs()
        {
            Save(InfoText);   
        }

        private string ReplaceLinesWithUnicode(string text)
        {
            text = text.Replace("─", @"\u9472?");
            text = text.Replace("│", @"\u9474?");
            text = text.Replace("└", @"\u9492?");
            text = text.Replace("┘", @"\u9496?");
            text = text.Replace("┴", @"\u9524?");
            text = text.Replace("┌", @"\u9484?");
            text = text.Replace("├", @"\u9500?");
            text = text.Replace("┐", @"\u9488?");
            text = text.Replace("┬", @"\u9516?");
            text = text.Replace("┤", @"\u9508?");
            text = text.Replace("┼", @"\u9532?");
            return text;
        }

        // special step Warning/Caution/Note control
        public DisplayText(string text, VE_Font vFont, bool colorLinks)
        {
            // No ItemInfo is given, and every adjustment flag except colorLinks is false.
            // CreateRtf therefore skips the steps that read _MyItemInfo, and
            // FixDiffUnitROReplaceWords returns early because _MyFormat is null.
            TextFont = vFont;
            StartText = CreateRtf(colorLinks, text, false, false, false, false, false, false, E_EditPrintMode.Edit);
        }

        public DisplayText(ItemInfo itemInfo, string text, bool colorLinks)
        {
            // Always edits the Text field and always builds in Edit mode.
            _FieldToEdit = E_FieldToEdit.Text;
            _MyItemInfo = itemInfo;
            OriginalText = text;
            TextFont = itemInfo.GetItemFont();
            _MyFormat = itemInfo.ActiveFormat;
            bool wordsShouldBeReplaced = true;
            bool numbersShouldBeFormated = !_MyFormat.PlantFormat.FormatData.SectData.StepSectionData.FortranFormatNumbers;
            int objType = itemInfo.MyContent.Type.Value % 10000;
            // This local is passed in the ROsShouldBeAdjusted position of CreateRtf below, so RO
            // and transition adjustments run here while table outlining stays off.
            bool tableShouldBeOutlined = wordsShouldBeReplaced;
            bool underlineAfterDashSpace = itemInfo.FormatStepData != null && itemInfo.FormatStepData.UnderlineAfterDashSpace;
            text = CreateRtf(colorLinks, text, false, wordsShouldBeReplaced, numbersShouldBeFormated, false, tableShouldBeOutlined, underlineAfterDashSpace, E_EditPrintMode.Edit);
            StartText = text;
            // StartText keeps the CreateRtf result unless the item is a table whose font is bold.
            // In that case it is rebuilt from the text with its \b0 turn-offs removed.
            if (itemInfo.IsTable && ((TextFont.Style & E_Style.Bold) == E_Style.Bold))
            {
                text = text.Replace(@"\b0 ", " ");       // Table is set Bold we don't want individual words Bold
                text = text.Replace(@"\b0", "");       // Table is set Bold we don't want individual words Bold, if it was at end
                StartText = Regex.Replace(text, @"(\\viewkind.*?)(?= |\\u[0-9]+?|\\'[0-9A-F])", @"$1\b");
            }
        }

        // determine if index of character is within a link in the text
        private bool InLinkedText(string text, int idx)
        {
            // True only when idx lies strictly inside a <START]...[END> span; a match at the
            // span's first character does not count. Singleline lets a span cross line breaks.
            MatchCollection mc = Regex.Matches(text, @"<START\].*?\[END>", RegexOptions.Singleline);
            if (mc.Count == 0)
                return false;
            foreach (Match m in mc)
                if (m.Index < idx && m.Index + m.Length > idx)
                    return true;
            return false;
        }

        /// <summary>
        /// Stages run in a fixed order. RO adjustments come first, while the link markup they match
        /// is intact; then replace words, unit tokens, transition bolding, link colouring, exponent
        /// formatting and table outlining. Plain text is then given RTF line and font markup, dash
        /// underlining follows, and opposite-unit RO replace words run last.
        /// </summary>
        private string CreateRtf(bool colorLinks, string text, bool tableShouldBeOutlined, bool wordsShouldBeReplaced,
            bool numbersShouldBeFormated, bool tableHasBorder,
            bool ROsShouldBeAdjusted, bool underlineAfterDashSpace, E_EditPrintMode epMode)
        {
            int profileVal = ProfileTimer.Push(">>>> CreateRtf");
            if (ROsShouldBeAdjusted)
            {
                try
                {
                    // An exception here is logged with the item's path when there is an item, and
                    // CreateRtf carries on with the unadjusted text.
                    text = DoROAdjustments(text);
                }
                catch (Exception err)
                {
                    if (_MyItemInfo != null)
                        _MyLog.ErrorFormat("<<< ERROR >>> Error doing DoROAdjustments\r\n==>'RO Adjustments Error',{0},'{1}','{2}','{3}'", _MyItemInfo.ItemID,
                            _MyItemInfo.MyDocVersion.MyFolder.Name, _MyItemInfo.ShortPath, err.Message);
                    else
                        _MyLog.Error("DisplayText.CreateRTF Error doing DoROAdjustments", err);
                }
            }
            // The format's TurnOffReplaceWords switch turns this stage off even when the caller
            // asked for it.
            if (wordsShouldBeReplaced && !_MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.TurnOffReplaceWords)
            {
                int profileVal2 = ProfileTimer.Push(">>>> DoReplaceWords2");
                text = DoReplaceWords2(text);
                ProfileTimer.Pop(profileVal2);
            }
            if (_MyItemInfo != null)
            {
                text = Regex.Replace(text, @"\<U\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_Number, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)ID)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_ID, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)NAME)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_Name, RegexOptions.IgnoreCase );
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)TEXT)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_Text, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)NUMBER)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_Number, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)OTHER ID)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Other_Unit_ID, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)OTHER NAME)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Other_Unit_Name, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)OTHER TEXT)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Other_Unit_Text, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\<(U(-|\\u8209\?)OTHER NUMBER)\>", _MyItemInfo.MyDocVersion.DocVersionConfig.Other_Unit_Number, RegexOptions.IgnoreCase);
                // This token is matched exactly as written: case-sensitive, and only with the
                // non-breaking hyphen escape.
                text = text.Replace("<S\\u8209?ID>", _MyItemInfo.MyDocVersion.DocVersionConfig.Unit_ProcedureSetID);
            }
            // && binds before ||, so transitions are bold when BoldTransition is set, or when
            // BoldTransitionExceptHLS is set and the item is not a high-level step.
            if (ROsShouldBeAdjusted)
                text = DoTransitionAdjustments(text, _MyItemInfo.ActiveFormat.PlantFormat.FormatData.TransData.BoldTransition || _MyItemInfo.ActiveFormat.PlantFormat.FormatData.TransData.BoldTransitionExceptHLS && !_MyItemInfo.IsHigh);
            if (colorLinks)
                text = DoColorLinks(text);
            if (numbersShouldBeFormated)
                text = DoFortranFormat(text);
            if (tableShouldBeOutlined)
            {
                OutlineRTFTable ortf = new OutlineRTFTable(text, tableHasBorder);
                if (tableHasBorder)
                    ortf.OutlineTable();
                text = ortf.Lines.ToString();
            }
            // A complete RTF document is left as is. Plain text gets its escapes and line breaks
            // rewritten here.
            if (!text.StartsWith(@"{\rtf"))
            {
                text = text.Replace(@"\~", @"\u160?");
                // "A\r\nB" becomes "A\line B", then "A\pard\line B". The third replacement
                // collapses a doubled \pard when the text already had one.
                text = text.Replace("\r\n", @"\line ");
                text = text.Replace(@"\line", @"\pard\line");
                text = text.Replace(@"\pard\pard\line", @"\pard\line");
                int offset = NextUnicode(text, 0);
                while (offset != -1)
                {
                    int nextOffset = 3;
                    if (text[offset + 2] != 'l')
                    {
                        // next word must take into account \u160? as a escape character sequence
                        text = text.Insert(offset, @"\f1 ");
                        // Searching from offset+5 skips the inserted "\f1 " and the escape's own
                        // backslash. The first backslash, space or question mark after that ends
                        // the escape.
                        int insPos = text.IndexOfAny(@"\ ?".ToCharArray(), offset + 5);
                        // If no terminator follows, \f0 goes before the last character of the
                        // text.
                        if (insPos == -1)
                            text = text.Insert(text.Length - 1, @"\f0 ");
                        else
                        {
                            // A '?' belongs to the escape, so \f0 is placed after it, not before
                            // it.
                            if (text[insPos] == '?')
                                insPos++;
                            text = text.Insert(insPos, @"\f0 ");
                        }
                        nextOffset = 5;
                    }
                    offset = NextUnicode(text, offset + nextOffset);
                }
            }
            if (underlineAfterDashSpace)
            {
                MatchCollection mc = Regex.Matches(text, (epMode == E_EditPrintMode.Edit) ? @"\\u8209\?\\f[0-9]+  " : "- ");
                if (mc.Count > 0)
                {
                    Match m = mc[0];
                    // A dash-space inside link text causes no underlining.
                    if (!InLinkedText(text, m.Index))
                    {
                        // first part is all good
                        string textA = text.Substring(0, m.Index + m.Length);
                        // middle part has to be stripped of \ulnone and \ul directives
                        // because the \ul is superfluous and we will lose the underline
                        // formatting at the end point if this continues through the rest
                        // of the string.
                        string textB = text.Substring(m.Index + m.Length);
                        // end part is after the underline
                        String textC = "";
                        int pos = FindUnderlineTerminator(textB);
                        if (pos >= 0)
                        {
                            textC = textB.Substring(pos);
                            textB = textB.Substring(0, pos);
                        }
                        textB = textB.Replace(@"\ulnone ", "");
                        textB = textB.Replace(@"\ulnone", "");
                        textB = textB.Replace(@"\ul ", "");
                        textB = textB.Replace(@"\ul", "");
                        text = textA + @"\ul " + textB + @"\ulnone " + textC;

                    }
                }
            }
            text = FixDiffUnitROReplaceWords(text);
            ProfileTimer.Pop(profileVal);
            return text;
        }

        /// <summary>
        /// Handles replace words whose ReplaceWord holds {RO}digits{RO}. That marker becomes a
        /// pattern for the start of a linked RO with those digits. The replacement is applied only
        /// where FoundMatches.DiffUnit accepts the digits, and a trailing \v is added so the hidden
        /// link markup stays hidden.
        /// </summary>
        private string FixDiffUnitROReplaceWords(string text)
        {
            if (_MyFormat == null)
                return text;
            ReplaceStrList rplWordsList = _MyFormat.PlantFormat.FormatData.SectData.ReplaceStrList;
            // A list whose only entry has an empty word means there are no replace words.
            if (rplWordsList.Count == 1 && (rplWordsList[0].ReplaceWord == null || rplWordsList[0].ReplaceWord == ""))
                return text;
            List<ReplaceStr> cwrs = new List<ReplaceStr>();
            foreach (ReplaceStr rs in rplWordsList)
            {
                if (rs.ReplaceWord.Contains("{RO}"))
                {
                    string localText = text;
                    string replaceWord = rs.ReplaceWord;
                    // "{RO}12,34{RO}" becomes a pattern matching the literal "\v <START]\v0 "
                    // followed by a group holding "12,34" and then "\v". ReplaceOppositeUnitRO
                    // passes that group to DiffUnit.
                    string replaceWord2 = Regex.Replace(replaceWord,@"(\{RO\})([0-9,]+)(\{RO\})", @"\\v <START]\\v0 ($2)\\v");
                    // \xA0 in the replacement becomes the RTF hex escape \'A0, and \v is appended
                    // so the text after the replacement keeps the hidden state the matched part
                    // had.
                    string replaceWith = rs.ReplaceWith.Replace(@"\xA0", @"\'A0") + @"\v";
                    // A replacement that turns bold off is skipped when the step font is bold.
                    bool isBoldFont = (replaceWith.Contains(@"\b0") && _MyItemInfo.FormatStepData != null && (_MyItemInfo.FormatStepData.Font.Style & E_Style.Bold) != 0);
                    if (!isBoldFont)
                    {
                        // Words that begin with "UNIT " get a second pass that matches "UNIT"
                        // followed by a hard-space escape, for text where the space was already
                        // made hard.
                        text = ReplaceOppositeUnitRO(text, replaceWord2, replaceWith);
                        if (replaceWord2.StartsWith("UNIT ") && text.Contains(@"UNIT\u160?"))
                            text = ReplaceOppositeUnitRO(text, replaceWord2.Replace("UNIT ", @"UNIT\\u160\?"), replaceWith);
                    }
                }
            }
            return text;
        }

        private string ReplaceOppositeUnitRO(string text, string replaceWord2, string replaceWith)
        {
            // Each search runs on the tail after start, so m.Index is relative to start. Replacing
            // "X" with "YY" at tail index 3 with start 0 moves start to 5, past the inserted text,
            // so a replacement is never matched again.
            Match m = Regex.Match(text, replaceWord2, RegexOptions.IgnoreCase);
            int start = 0;
            while (m.Success)
            {
                int len = m.Length;
                if (FoundMatches.DiffUnit(m.Groups[1].Value, _MyItemInfo, ""))
                {
                    text = text.Substring(0, start + m.Index) + replaceWith + text.Substring(start + m.Index + m.Length);
                    len = replaceWith.Length;
                }
                start += m.Index + len;
                m = Regex.Match(text.Substring(start), replaceWord2, RegexOptions.IgnoreCase);
            }
            return text;
        }

        /// <summary>
        /// Returns the first case-insensitive match of the pattern, or null when there is none.
        /// </summary>
        private Match FirstMatch(string text, string replaceWord2)
        {
            MatchCollection mc = Regex.Matches(text, replaceWord2, RegexOptions.IgnoreCase);
            if (mc.Count > 0)
            {
                Match m = Regex.Match(text, replaceWord2, RegexOptions.IgnoreCase);
                return mc[0];
            }
            return null;
        }
        /// <summary>
        /// Takes the last occurrence of each terminator from the format's list and returns the
        /// earliest of those positions, or -1 when none occur. Terminator text is placed into the
        /// pattern unescaped, so it is read as regex.
        /// </summary>
        private int FindUnderlineTerminator(string text)
        {
            int best = -1;
            UnderlineTerminateList utList = _MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.UnderlineTerminateList;
            foreach (UnderlineTerminate ut in utList)
            {
                // check for IteMId or TranId that could include match but not be an underline terminator
                MatchCollection mc = Regex.Matches(text, @"(?<!Link|ReferencedObject|Transition|TransitionRange)" + ut.Text);
                if (mc.Count > 0)
                {
                    // The last occurrence of each terminator is the one compared with the others.
                    Match m = mc[mc.Count - 1];
                    if (best < 0 || best > m.Index)
                        best = m.Index;
                }
            }
            return best;
        }

        private string DoSearchAndReplace(string text, string find, string replace)
        {
            // unused presently
            string localText = text.Replace(find, replace);
            return localText;
        }

        /// <summary>
        /// Adds \cf1 after the \v0 that ends the hidden "&lt;START]" part of each link, then \cf0
        /// before the next \v. For example "\v &lt;START]\v0 Valve\v #Link:..." becomes "\v
        /// &lt;START]\v0\cf1 Valve\cf0\v #Link:...". The lookahead leaves the following space or
        /// backslash in place.
        /// </summary>
        private static string DoColorLinks(string text)
        {
            string localText = text;
            // add \cf1 to all links but not before every space because of RTF inserted by spell checker
            text = Regex.Replace(text, @"(<START\](\\[^v \\]+)*\\v0)((?= |\\))", @"$1\cf1");
            int idx = text.IndexOf(@"\v0\cf1");
            int idxv = 0;
            try
            {
                while (idx != -1)
                {
                    // Skipping four characters moves past "\v0\" so the next \v search cannot find
                    // the \v0 just matched.
                    idx = idx + 4;
                    idxv = text.IndexOf(@"\v", idx);
                    if (idxv > -1)
                    {
                        text = text.Insert(idxv, @"\cf0");
                        idx = text.IndexOf(@"\v0\cf1", idxv);
                    }
                    else
                    {
                        idx = -1;
                        _MyLog.WarnFormat("DisplayText.DoColorLinks Failed\r\norgitext:'{0}'\r\ntext'{1}'", localText, text);
                        continue;
                    }
                }
            }
            catch (Exception)
            {
                _MyLog.WarnFormat("DisplayText.DoColorLinks Failed\r\norgitext:'{0}'\r\ntext'{1}'", localText, text);
            }
            return text;
        }

        private int NextUnicode(string text, int offset)
        {
            Match m = Regex.Match(text.Substring(offset), @"\\u[0-9a-fA-F]");
            while (m.Success && text.Substring(offset + m.Index).StartsWith(@"\u160"))
            {
                offset += m.Index + 5;
                m = Regex.Match(text.Substring(offset), @"\\u[0-9a-fA-F]");
            }
            if (m.Success)
                return m.Index + offset;
            else
                return -1;
        }

        /// <summary>
        /// Finds every linked RO or transition, but formats only ROs. Matches are handled last to
        /// first so a replacement never moves the offsets of earlier matches. Group 3 is the
        /// separator after \v0, group 4 the visible text and group 7 the link kind.
        /// </summary>
        private string DoROAdjustments(string text)
        {
            Regex regLinkRO = new Regex(@"\#Link\:ReferencedObject:([0-9]*|<NewID>) ([0-9a-zA-Z]*) ([0-9]*)", RegexOptions.Singleline);
            string flat = StaticStripRtfCommands(text);
            string regxROText = string.Format(@"<START\](\\[^v \\]+)*\\v0(\\[^v '?{{}}~\\]+)*( |\\u[0-9]{{1,4}}?|\\'[0-9a-fA-F]{{2}}|\\[{{}}~])(.*?)(\\[^v '?{{}}~\\]+)*\\v(\\[^v \\]+)* #Link:(ReferencedObject|Transition[^:]*?):.*?\[END>");
            MatchCollection mc = Regex.Matches(text, regxROText);
            // Holds the formatted value of the RO handled before, which is the next one in the
            // text. RemoveMultipleUnits uses it to drop a repeated unit, and it is updated only
            // when the format's AllUnits is off.
            string unitOne = null;
            for (int idx = mc.Count - 1; idx >= 0; idx--)
            {
                Match m = mc[idx];
                if (m != null)
                    if (m.Groups.Count > 7)
                        if (m.Groups[7].ToString() == "ReferencedObject")
                        {
                            int offset = m.Groups[4].Index;
                            int len = m.Groups[4].Length;
                            // When the separator is an escape, not a plain space, it is treated as
                            // part of the RO text and replaced with it.
                            if (m.Groups[3].Value != " ")
                            {
                                offset = m.Groups[3].Index;
                                len += m.Groups[3].Length;
                            }
                            string roText = text.Substring(offset, len);
                            string textBeforeRo = StaticStripRtfCommands(text.Substring(0, offset));
                            string textAfterRo = StaticStripRtfCommands(text.Substring(offset + len));
                            Match mRo = regLinkRO.Match(m.ToString());
                            if (m.ToString().ToUpper().Contains("<NEWID>"))
                                _MyLog.WarnFormat("Unprocessed RO in {0},({1})", _MyItemInfo.ShortPath, roText);
                            // The first four characters of the link's second field are read as
                            // hexadecimal, so a field starting "002A" gives 42. The third field
                            // picks the RO file.
                            Int32 ROFstID = Convert.ToInt32(mRo.Groups[2].Value.Substring(0, 4), 16);
                            int ROFileID = int.Parse(mRo.Groups[3].Value);
                            ROFstInfo ri = _MyItemInfo.MyDocVersion.GetROFst(ROFileID);
                            bool isSetpoint = ri.IsSetpointDB(ROFstID, _MyItemInfo.MyDocVersion);
                            string rtnstr = DoROFormatFlags(roText, textBeforeRo, textAfterRo, isSetpoint);
                            string tmpstr = RemoveMultipleUnits(unitOne, rtnstr);
                            if (!_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.AllUnits)
                                unitOne = rtnstr;
                            // Setpoint replace words run after unit removal, and hard spaces are
                            // applied last so the replaced words also get them.
                            tmpstr = DoROReplaceWords(_MyFormat.PlantFormat.FormatData.SectData.ReplaceStrList, tmpstr, _MyItemInfo.IsHigh);
                            if (isSetpoint)
                                tmpstr = ReplaceSpaceWithHardspace(tmpstr);
                            // Text is rebuilt only when formatting changed the value.
                            if (roText != tmpstr)
                                text = text.Substring(0, offset) + tmpstr + text.Substring(offset + len);
                        }
            }
            return text;
        }

        /// <summary>
        /// Applies only entries flagged Setpoint, or HLSSetpnt when the item is a high-level step.
        /// Each word must be bounded by non-word characters or the string's ends. ReplaceWord is
        /// used as regex as given, and a pattern that throws is logged and skipped.
        /// </summary>
        private string DoROReplaceWords(ReplaceStrList replaceStrList, string oldvalue, bool isHigh)
        {
            int profileVal = ProfileTimer.Push(">>>> DoROReplaceWords");
            string newvalue = oldvalue;
            foreach (ReplaceStr rs in replaceStrList)
            {
                if (!((rs.Flag & E_ReplaceFlags.Setpoint) > 0) && (!isHigh || !((rs.Flag & E_ReplaceFlags.HLSSetpnt) > 0)))
                    continue;
                try
                {
                    newvalue = Regex.Replace(newvalue, @"(?<=\W|^)" + rs.ReplaceWord + @"(?=\W|$)", rs.ReplaceWith);
                }
                catch (Exception e)
                {
                    _MyLog.Warn("Problem with regular expression", e);
                    continue;
                }
            }
            ProfileTimer.Pop(profileVal);
            return newvalue;
        }

        private string ReplaceSpaceWithHardspace(string newvalue)
        {
            string oldvalue = newvalue;
            // go though the string and replace all space that aren't in RTF clause with hardspace
            int idx = newvalue.IndexOf(" ");
            int idxprev = -1;
            while (idx >= 0)
            {
                // check to see if space that ends RTF directive
                if (EndsRtfCommand(newvalue, idx, idxprev))
                    idxprev = idx;
                else
                {
                    newvalue = newvalue.Remove(idx, 1);
                    newvalue = newvalue.Insert(idx, @"\u160?");
                    idxprev = idx;
                }

                // After an insertion, idx+1 falls inside the six-character escape, which holds no
                // space, so the scan goes on correctly.
                if (idx + 1 < newvalue.Length)
                    idx = newvalue.IndexOf(" ", idx + 1);
                else
                {
                    idx = -1;
                    continue;
                }
            }
            return newvalue;
        }

        /// <summary>
        /// Looks only at the text between the previous space and this one. If it holds a backslash,
        /// the last control word decides: names starting d, b, i or u give false, so the space is
        /// treated as text; any other gives true. Text without a backslash gives false.
        /// </summary>
        private bool EndsRtfCommand(string str, int spindx, int previndx)
        {
            int startindx = (previndx < 0) ? 0 : previndx + 1;
            string check = str.Substring(startindx, spindx - startindx);
            if (check.Contains(@"\"))
            {
                int lastindx = check.LastIndexOf(@"\");
                string command = check.Substring(lastindx);
                switch (command[1])
                {
                    case 'd':
                    case 'b':
                    case 'i':
                    case 'u':
                        break;
                    default:
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Formats transitions found in link markup; group 8 holds the transition ID. Matches are
        /// handled last to first, so offsets taken from the unchanged text still fit newText.
        /// Transitions to steps keep their last word joined by a hard space, and bold and underline
        /// come from the arguments and format.
        /// </summary>
        private string DoTransitionAdjustments(string text, bool boldTran)
        {
            int pid = ProfileTimer.Push(">>>> DoTransitionAdjustments");
            bool blUnUnderlined = _MyItemInfo.ActiveFormat.PlantFormat.FormatData.TransData.Underline;
            string flat = StaticStripRtfCommands(text);
            // The link pattern is like DoROAdjustments' pattern but also captures the second
            // number after the colon as group 8, the transition ID.
            string regxROText = string.Format(@"<START\](\\[^v \\]+)*\\v0(\\[^v'?{{}}~ \\]+)*( |\\u[0-9]{{1,4}}?|\\'[0-9a-fA-F]{{2}}|\\[{{}}~])(.*?)(\\[^v'?{{}}~ \\]+)*\\v(\\[^v \\]+)* #Link:(ReferencedObject|Transition[^:]*?):[0-9]* ([0-9]*).*?\[END>");
            MatchCollection mc = Regex.Matches(text, regxROText);
            // With no links at all, the text is returned untouched.
            if (mc.Count == 0) // speeds up standard variants
            {
                ProfileTimer.Pop(pid);
                return text;
            }
            string newText = text;
            for (int idx = mc.Count - 1; idx >= 0; idx--)
            {
                Match m = mc[idx];
                // Links whose visible text already contains a non-breaking space character are
                // left as they are.
                if (m.Groups[4].Value.Contains("\u00A0"))
                { }
                else if (m != null)
                    if (m.Groups.Count > 8)
                        if (m.Groups[7].ToString().StartsWith("Transition"))
                            if (m.Groups[8].Value != "")
                            {
                                int endOfRO = m.Groups[4].Index;
                                int endOfROLen = m.Groups[4].Length;
                                if (m.Groups[3].Value != " ")
                                {
                                    endOfRO = m.Groups[3].Index;
                                    endOfROLen += m.Groups[3].Length;
                                }
                                // rotext comes from the original text and the prefix from newText.
                                // Both still agree before endOfRO because only later offsets have
                                // changed.
                                string rotext = text.Substring(endOfRO, endOfROLen);
                                string newRtn = newText.Substring(0, endOfRO);
                                string zfter = newText.Substring(endOfRO + endOfROLen);
                                newRtn = DoBeforeTransFlagSupport(newRtn, _MyItemInfo.ActiveFormat.PlantFormat.FormatData.SectData.ReplaceStrList);
                                if (StepTransition(int.Parse(m.Groups[8].Value)))
                                {
                                    int units = rotext.LastIndexOf(' ');
                                    if (units >= 0)
                                        newText = newRtn 
                                                            + (boldTran ? @"\b " : "") 
                                                            + (blUnUnderlined ? @"\ul " : "") 
                                                            + rotext.Substring(0, units) 
                                                            + "\x01" + rotext.Substring(units + 1) 
                                                            + (blUnUnderlined ? @"\ulnone " : "") 
                                                            + (boldTran ? @"\b0" : "") 
                                                            + zfter;
                                    else if (newRtn.EndsWith(" "))
                                        newText = ReplaceLastSpaceWithHardSpace(newRtn) 
                                                            + (boldTran ? @"\b " : "") 
                                                            + (blUnUnderlined ? @"\ul " : "") 
                                                            + rotext 
                                                            + (blUnUnderlined ? @"\ulnone " : "") 
                                                            + (boldTran ? @"\b0" : "") 
                                                            + zfter;
                                    else
                                        Console.Write("");
                                }
                                else if (boldTran)
                                    newText = newRtn + @"\b " + rotext + @"\b0" + zfter;
                            }
            }
            ProfileTimer.Pop(pid);
            // Every \x01 placeholder from this method and ReplaceLastSpaceWithHardSpace becomes a
            // hard-space escape here.
            return newText.Replace("\x01", @"\u160?");

        }

        /// <summary>
        /// For the first BeforeTrans entry whose word ends the text before the last link start,
        /// ignoring case and trailing spaces, that word is wrapped in bold. "Go to \v
        /// &lt;START]\v0" with word "go to" becomes "\b Go to \b0\v &lt;START]\v0".
        /// </summary>
        private string DoBeforeTransFlagSupport(string beforeTran, ReplaceStrList replaceStrList)
        {
            foreach (ReplaceStr rs in replaceStrList)
            {
                // only interested in Before transition directives.
                if (!((rs.Flag & E_ReplaceFlags.BeforeTrans) > 0))
                    continue;
                int transitionStart = beforeTran.LastIndexOf(@"\v <START]\v0");
                if (transitionStart > -1)
                {
                    string directive = beforeTran.Substring(0, beforeTran.LastIndexOf(@"\v <START]\v0"));
                    if (directive != null && directive.Trim().ToUpper().EndsWith(rs.ReplaceWord.ToUpper()))
                    {
                        int idx = directive.Trim().ToUpper().LastIndexOf(rs.ReplaceWord.ToUpper());
                        // idx is found in the trimmed, uppercased copy but applied to the
                        // untrimmed directive, so it matches only when the directive has no
                        // leading whitespace.
                        beforeTran = directive.Substring(0, idx) + @"\b " + directive.Substring(idx) + @"\b0" + beforeTran.Substring(transitionStart);
                        return beforeTran;
                    }
                }
            }
            // unlikely to get here ever, but if so return unchanged.
            return beforeTran;
        }

        /// <summary>
        /// Finds the \v that opens the last link and walks back over escapes that touch it until
        /// one follows a space. That space becomes the \x01 placeholder, so "see \v &lt;START]"
        /// becomes "see" + \x01 + "\v &lt;START]". The string is returned unchanged if a hard space
        /// is already there, if a comma or second space precedes the space, or if no position is
        /// found.
        /// </summary>
        private string ReplaceLastSpaceWithHardSpace(string str)
        {
            int idx = str.LastIndexOf("<START]");
            idx = str.LastIndexOf(@"\", idx);
            while (idx > 0 && str[idx - 1] != ' ')
            {
                if (idx > 5 && str.Substring(0, idx).EndsWith(@"\u160?") || (str.Substring(0, idx).ToLower()).EndsWith(@"\'a0"))
                    return str;
                idx = str.LastIndexOf(@"\", idx - 1);
            }
            if (idx > 1 && (str[idx - 2] == ',' || str[idx - 2] == ' '))
                return str;
            if (idx <= 0)
                return str;
            return str.Substring(0, idx - 1) + "\x01" + str.Substring(idx);
        }

        /// <summary>
        /// Reloads the item's transitions before looking, so links added in this session are found.
        /// An unknown ID or a missing item gives false.
        /// </summary>
        private bool StepTransition(int TransId)
        {
            if (_MyItemInfo == null)
                return false;
            _MyItemInfo.MyContent.RefreshContentTransitions();
            foreach (TransitionInfo ti in _MyItemInfo.MyContent.ContentTransitions)
                if (ti.TransitionID == TransId)
                    return ti.MyItemToID.IsStep;
            return false;
        }

        private string DoFortranFormat(string text)
        {
            if (text.IndexOf(".E") < 0)
                return text;
            // The dot is unescaped, so it matches any character before the E.
            string regOldRO = @"(\d*).E([+-]*\d+)";
            string newstr = text;
            MatchCollection mc = Regex.Matches(text, regOldRO);
            foreach (Match m in mc)
            {
                string mant = m.Groups[1].Value;
                string expt = m.Groups[2].Value;
                string replacetxt = string.Format(@"{0}x10\up2 {1}\up0 ", mant, expt);
                // string.Replace swaps every copy of the matched text, not only the matched
                // position.
                newstr = newstr.Replace(m.Value, replacetxt);
            }
            return newstr;
        }

        public bool Save(RichTextBox rtb)
        {
            // The <BackSlash> token becomes an escaped backslash in the stored text.
            // The RTF's lines end in CRLF as the conversion expects (Mono's RichTextBox ends them in LF).
            string dbstr = RtfToDbText(Regex.Replace(rtb.Rtf, "\r?\n", "\r\n")).Replace("<BackSlash>", "\\\\");
            return Save(dbstr);
        }

        /// <summary>
        /// Returns false, writing nothing, when the stored text has changed since OriginalText was
        /// taken, or when any exception occurs. Text with link markup goes through link processing
        /// and up to three saves so new records get real IDs. Other text is written and saved
        /// directly.
        /// </summary>
        public bool Save(string modtext)
        {
            try
            {
                using (_MyItem = _MyItemInfo.Get())
                {
                    // The annotation is added before the outside-change check below, but it is
                    // only persisted if one of the later Save calls runs.
                    if (_MyItemInfo.NewTransToUnNumberedItem && modtext.Contains("<NewID>"))
                    {
                        ItemAnnotation annot = _MyItem.ItemAnnotations.Add(AnnotationType.GetByName("Verification Required"));
                        annot.SearchText = "Transition to Un-Numbered Step";
                        _MyItemInfo.NewTransToUnNumberedItem = false;
                    }
                    if (OriginalText != EditText)
                    {
                        Console.WriteLine("Save Failed because text changed outside of this edit session.");
                        return false;
                    }
                    // Link processing runs when either the new or the old text holds link markup,
                    // so links that were deleted are also caught.
                    bool hasDTE = (modtext.IndexOf("<START]") > -1) || (OriginalText != null && OriginalText != "" && OriginalText.IndexOf("<START]") > -1);
                    if (hasDTE)
                    {
                        // the RTF from the Rich Text Editor control needs to be converted into something
                        // that can be directly pasted back into the database less <START] [END> tags
                        // we need to break up the text into DTE elements at <START]..<END> expressions
                        // then compare the ReferencedObjects and Transitions with those in the origingal text.
                        // Any not in both need to have the db references set correctly here.  New RO or Transition
                        // entries are added, and deleted ones are removed.
                        RtfToDisplayTextElements(OriginalText);
                        // The original links are copied before the list is parsed again, because
                        // RtfToDisplayTextElements clears this same list.
                        List<displayLinkElement> origList = GetLinkList(DisplayTextElementList);
                        RtfToDisplayTextElements(modtext);
                        // Deletes records for links that were removed and adds records for new
                        // ones. The new ones get placeholder tags holding temporary IDs, which
                        // DteToString writes into the text.
                        ProcessRoTranChanges(_MyItem, origList);
                        EditText = DteToString();
                        // The following code finds <CT ID - - - > and </CTRO > sections and
                        // links up the correct transition so it can be referenced in the text.
                        Dictionary<int, ContentTransition> ctReplacements = BuildCtReplacements(_MyItem.MyContent.ContentTransitions);
                        Dictionary<int, ContentRoUsage> roUsgReplacements = BuildRoUsgReplacements(_MyItem.MyContent.ContentRoUsages);
                        // must set DTS and User ID here.
                        _MyItem.DTS = System.DateTime.Now;
                        _MyItem.UserID = ObvolorSettings.UserID;

                        // Must save item so that the IDs will be valid and can then be inserted into the text
                        _MyItem.Save();
                        if (ctReplacements.Count > 0)
                        {
                            EditText = FixCtReplacements(EditText, ctReplacements);
                            //  must find Transitions in item and set correct Text after previous Save
                            foreach (ContentTransition ct in ctReplacements.Values)
                                using (TransitionInfo ti = TransitionInfo.Get(ct.TransitionID))
                                    _MyItem.MyContent.FixTransitionText(ti);
                            _MyItem.Save();
                        }
                        if (roUsgReplacements.Count > 0)
                        {
                            EditText = FixRoUsgReplacements(EditText, roUsgReplacements);
                            _MyItem.Save();
                        }
                        // OriginalText ends up as the text with real IDs, so the next Save
                        // compares against what was stored.
                        modtext = EditText;
                    }
                    else
                    {
                        EditText = modtext;
                        // Validation failures are only printed to the console; the save is still
                        // attempted.
                        foreach (Csla.Validation.BrokenRule br in _MyItem.MyContent.BrokenRulesCollection)
                        {
                            Console.WriteLine("{0} - {1}", br.Property, br.Description);
                        }
                        _MyItem.Save();
                    }
                    // Clears the editable item so EditText is not used after the using block
                    // disposes it.
                    _MyItem = null;
                    OriginalText = modtext;
                }
                // Non-step items also refresh their transition and RO text after the save.
                if (!this._MyItemInfo.IsStep)
                {
                    _MyItemInfo.UpdateTransitionText();
                    _MyItemInfo.UpdateROText();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("DisplayText Save Failed with error: {0} - {1}\r\n{2}", e.GetType().Name, e.Message, e.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Text and symbol elements contribute their text; link elements contribute TextAndLink,
        /// which keeps the full hidden markup.
        /// </summary>
        private string DteToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (displayTextElement dte in DisplayTextElementList)
            {
                if (dte.Type == E_TextElementType.Text || dte.Type == E_TextElementType.Symbol)
                    sb.Append(dte.Text);
                else
                {
                    displayLinkElement dle = dte as displayLinkElement;
                    if (dte != null)
                        sb.Append(dle.TextAndLink);
                }
            }
            string str = sb.ToString();
            return str;
        }

        /// <summary>
        /// Replaces each "&lt;CROUSGID=n&gt;" tag with the ROUsageID held by the entry under key n.
        /// </summary>
        private string FixRoUsgReplacements(string p, Dictionary<int, ContentRoUsage> roUsgReplacements)
        {
            foreach (int i in roUsgReplacements.Keys)
            {
                p = p.Replace(String.Format("<CROUSGID={0}>", i), roUsgReplacements[i].ROUsageID.ToString());
            }
            return p;
        }

        /// <summary>
        /// Only usages with a negative ID are collected, as those have not yet been saved.
        /// </summary>
        private Dictionary<int, ContentRoUsage> BuildRoUsgReplacements(ContentRoUsages contentRoUsages)
        {
            Dictionary<int, ContentRoUsage> p = new Dictionary<int, ContentRoUsage>();
            foreach (ContentRoUsage ct in contentRoUsages)
            {
                if (ct.ROUsageID < 0)
                    p.Add(ct.ROUsageID, ct);
            }
            return p;
        }

        /// <summary>
        /// Replaces each "&lt;CTID=n&gt;" tag with the TransitionID held by the entry under key n.
        /// </summary>
        private string FixCtReplacements(string p, Dictionary<int, ContentTransition> ctReplacements)
        {
            foreach (int i in ctReplacements.Keys)
            {
                p = p.Replace(String.Format("<CTID={0}>", i), ctReplacements[i].TransitionID.ToString());
            }
            return p;
        }

        /// <summary>
        /// Only transitions with a negative ID are collected, as those have not yet been saved.
        /// </summary>
        private Dictionary<int, ContentTransition> BuildCtReplacements(ContentTransitions contentTransitions)
        {
            Dictionary<int, ContentTransition> p = new Dictionary<int, ContentTransition>();
            foreach (ContentTransition ct in contentTransitions)
            {
                if (ct.TransitionID < 0)
                    p.Add(ct.TransitionID, ct);
            }
            return p;
        }

        /// <summary>
        /// Two passes. The first removes records for original links with no element of the same
        /// type and identical Link text in the new list. The second adds records for new links that
        /// match nothing in the original, or whose original match still holds &lt;NewID&gt;. Each
        /// added link's &lt;NewID&gt; is then replaced by a tag with the new record's temporary ID.
        /// </summary>
        private void ProcessRoTranChanges(Item itm, List<displayLinkElement> origList)
        {
            foreach (displayLinkElement dle in origList)
            {
                displayLinkElement locDLE = dle;
                bool bfound = false;
                foreach (displayTextElement dte in DisplayTextElementList)
                {
                    displayTextElement locDTE = dte;
                    if (locDTE.Type == locDLE.Type)
                    {
                        displayLinkElement locDTEDLE = (displayLinkElement)locDTE;
                        if (locDLE.Link == locDTEDLE.Link)
                        {
                            // found match, so not deleteed so far, but may not still exist in new link list
                            bfound = true;
                            break;
                        }
                    }
                }
                if (!bfound)
                {
                    // not found so deleted so far
                    int contentContentIndex = -1;
                    if (locDLE.Type != E_TextElementType.ReferencedObject)
                    {
                        // transition.
                        int sIdx = locDLE.Link.IndexOf(" ") + 1;
                        // For a transition, the ID is the second space-separated field of the
                        // link.
                        string id = locDLE.Link.Substring(sIdx, locDLE.Link.IndexOf(" ", sIdx) - sIdx);
                        contentContentIndex = Convert.ToInt32(id);
                        foreach (ContentTransition ct in itm.MyContent.ContentTransitions)
                        {
                            ContentTransition locCT = ct;
                            if (locCT.TransitionID == contentContentIndex)
                            {
                                itm.MyContent.ContentTransitions.Remove(locCT);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // ReferencedObject
                        int sIdx = locDLE.Link.IndexOf(" ");
                        // For an RO, the ID runs from after the 17-character "ReferencedObject:"
                        // prefix to the first space.
                        string id = locDLE.Link.Substring(17, sIdx - 17);
                        contentContentIndex = Convert.ToInt32(id);
                        foreach (ContentRoUsage ro in itm.MyContent.ContentRoUsages)
                        {
                            if (ro.ROUsageID == contentContentIndex)
                            {
                                itm.MyContent.ContentRoUsages.Remove(ro);
                                break;
                            }
                        }
                    }
                }
            }
            // check for news ones
            foreach (displayTextElement dte in DisplayTextElementList)
            {
                displayTextElement locDTE = dte;
                bool bfound = false;
                if (locDTE.Type == E_TextElementType.ReferencedObject ||
                    locDTE.Type == E_TextElementType.Transition ||
                    locDTE.Type == E_TextElementType.TransitionRange)
                {
                    foreach (displayLinkElement dle in origList)
                    {
                        displayLinkElement locDLE = dle;
                        if (locDTE.Type == locDLE.Type)
                        {
                            displayLinkElement locDTEDLE = (displayLinkElement)locDTE;
                            if (locDLE.Link == locDTEDLE.Link)
                            {
                                // A match that still holds <NewID> never got a record, so it is
                                // added like a new link.
                                if (!locDLE.Link.Contains("<NewID>"))
                                    bfound = true;
                                // this means it already exists and does not need to be added, but may have changed in the link section
                                break;
                            }
                        }
                    }
                    if (!bfound)
                    {
                        if (locDTE.Type == E_TextElementType.ReferencedObject)
                        {
                            displayLinkElement locDTEDLE = (displayLinkElement)locDTE;
                            // Everything after the first colon is split on spaces: args[1] is
                            // passed to the usage Add, and args[2] picks the RO database.
                            Match m = Regex.Match(locDTEDLE.Link, @"([A-Za-z]*):(.*)");
                            string roInfo = m.Groups[2].Value;
                            string[] args = roInfo.Split(" ".ToCharArray());
                            ContentRoUsage newRO;
                            using (RODb ro = RODb.GetJustRoDb((Convert.ToInt32(args[2]))))
                                newRO = itm.MyContent.ContentRoUsages.Add(args[1], ro);
                            locDTEDLE.Link = locDTEDLE.Link.Replace(@"<NewID>", String.Format(@"<CROUSGID={0}>", newRO.ROUsageID));
                            locDTEDLE.TextAndLink = locDTEDLE.TextAndLink.Replace(@"<NewID>", String.Format(@"<CROUSGID={0}>", newRO.ROUsageID));
                        }
                        else if (locDTE.Type == E_TextElementType.TransitionRange || locDTE.Type == E_TextElementType.Transition)
                        {
                            displayLinkElement locDTEDLE = (displayLinkElement)locDTE;
                            Match m = Regex.Match(locDTEDLE.Link, @"([A-Za-z]*):(.*)");
                            string roInfo = m.Groups[2].Value;
                            string[] args = roInfo.Split(" ".ToCharArray());
                            // For example "Transition:1 <NewID> 345" gives type 1 with both ends
                            // 345. A range link may add a fourth field for its end item.
                            int transType = Convert.ToInt32(args[0]);
                            int argIdx1 = Convert.ToInt32(args[2]);
                            int argIdx2 = argIdx1;
                            if (args.Length > 3)
                                argIdx2 = Convert.ToInt32(args[3]);
                            bool blIFound = false;
                            bool blOFound = false;
                            Item item1 = null;
                            Item item2 = null;
                            // Items are loaded only when they are not the item being edited, and
                            // only those loaded here are disposed afterwards.
                            if (itm.ItemID == argIdx1)
                                item1 = itm;
                            else
                            {
                                blIFound = true;
                                item1 = Item.Get(argIdx1);
                            }
                            if (itm.ItemID == argIdx2)
                                item2 = itm;
                            else if (argIdx1 == argIdx2)
                                item2 = item1;
                            else
                            {
                                blOFound = true;
                                item2 = Item.Get(argIdx2);
                            }
                            ContentTransition newCT = itm.MyContent.ContentTransitions.Add(item1, item2);
                            newCT.TranType = transType;
                            // IsRange is 0 for a plain transition, 1 for a range with different
                            // ends, and 2 for a range whose ends are the same item.
                            if (locDTE.Type == E_TextElementType.Transition)
                                newCT.IsRange = 0;
                            else if (argIdx1 != argIdx2)
                                newCT.IsRange = 1;
                            else
                                newCT.IsRange = 2;
                            locDTEDLE.Link = locDTEDLE.Link.Replace(@"<NewID>", String.Format(@"<CTID={0}>", newCT.TransitionID));
                            locDTEDLE.TextAndLink = locDTEDLE.TextAndLink.Replace(@"<NewID>", String.Format(@"<CTID={0}>", newCT.TransitionID));
                            if (blOFound)
                                item2.Dispose();
                            if (blIFound)
                                item1.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes new link elements holding only Type, Link and Text, so they survive the clearing
        /// of the shared list.
        /// </summary>
        private List<displayLinkElement> GetLinkList(List<displayTextElement> locDisplayTextElementList)
        {
            List<displayLinkElement> tmpTeList = new List<displayLinkElement>();
            foreach (displayTextElement dte in locDisplayTextElementList)
            {
                if (dte.Type == E_TextElementType.ReferencedObject ||
                    dte.Type == E_TextElementType.TransitionRange ||
                    dte.Type == E_TextElementType.Transition)
                {
                    displayLinkElement tmpDle = (displayLinkElement)dte;
                    displayLinkElement copyDle = new displayLinkElement();
                    copyDle.Type = tmpDle.Type;
                    copyDle.Link = tmpDle.Link;
                    copyDle.Text = tmpDle.Text;
                    tmpTeList.Add(copyDle);
                }
            }
            return tmpTeList;
        }

        // OriginalText should hold the original text.
        private void RtfToDisplayTextElements(string text)
        {
            // The shared list is reused and emptied, so the previous parse is lost. Empty or null
            // text leaves it empty.
            if (DisplayTextElementList == null)
                DisplayTextElementList = new List<displayTextElement>();
            else
                DisplayTextElementList.Clear();
            if (text == null || text == "")
                return;
            string newstr = text;
            int offset = 0;
            // search for our tokens "\'", "\u", "\v"
            int pos = -1;
            // special case "><"
            newstr = newstr.Replace("><", @">\v0 \v <");
            while ((pos = FindTokenChar(newstr, offset)) > -1)
            {
                if (pos > offset)
                    DoTextElement(newstr, offset, pos);
                // \'XX indicates XX is a hex code, \v indicates link reference type.
                if (newstr[pos + 1] == 'v')
                    pos = DoLink(newstr, pos);
                else
                    pos = DoSymbol(newstr, offset, pos);
                offset = pos;
                if (offset >= newstr.Length)
                {
                    break;
                }
            }
            // When no token was left, pos is -1, so DoTextElement takes everything from offset to
            // the end.
            if (offset < newstr.Length)
                DoTextElement(newstr, offset, pos);
        }

        public string RtfToDbText(string text)
        {
            // need to replace "\\~" with @"\u160?"  because it's not part of StripRtfCommands
            string newstr = text.Replace(@"\~", @"\u160?");
            // need to replace "\\'a0" with "\\u160?" because it's not part of StripRtfCommands
            // because it looks like it has a space to it.
            newstr = Regex.Replace(newstr, @"\\'[aA]0", @"\u160?");
            newstr = StripRtfCommands(newstr);
            // The hex escape \'05 is turned into the single character U+0005.
            if (newstr.IndexOf(@"\'05") > -1)
                newstr = newstr.Replace(@"\'05", "\u0005");
            return newstr;
        }

        static public string StaticReplaceRTFClause(Match m)
        {
            try
            {
                string s = m.Groups[1].Value;
                switch (s[1])
                {
                    case '\'':
                        return s;
                    case 'u':
                        if (Regex.IsMatch(s, @"^\\u[0-9]+$"))
                            return s;
                        if (Regex.IsMatch(s, @"^\\ulnone ?$"))
                            return s;
                        else if (Regex.IsMatch(s, @"^\\ul.*$"))
                            return s;
                        else if (Regex.IsMatch(s, @"^\\up[0-9] ?$"))
                            return s;
                        break;
                    // Every control word starting with b or i is kept, whatever follows the
                    // letter.
                    case 'b':
                        return s;
                    case 'i':
                        return s;
                    case '{':
                        return s;
                    case '}':
                        return s;
                    case '\\':
                        return s;
                    case 'd':
                        if (Regex.IsMatch(s, @"^\\dn[0-9] ?$"))
                            return s;
                        break;
                    // \viewkind4 is dropped silently. Other \v words besides \v and \v0 are
                    // dropped with a warning that names the item when one is set.
                    case 'v':
                        if (s == @"\viewkind4 ")
                            break;
                        else if (Regex.IsMatch(s, @"^\\v0? ?$"))
                            return s;
                        else if (_MyStaticItemInfo == null)
                            _MyLog.WarnFormat("<<<ERROR>>>\r\n==> Token including Comment not processed '{0}'", s);
                        else
                            _MyLog.WarnFormat("<<<ERROR>>>\r\n==> Token including Comment not processed '{0}' in {1},[{2}]", s, _MyStaticItemInfo.ShortPath, _MyStaticItemInfo.ItemID);
                        break;
                    case '|':
                        break;
                    case 'l':
                        if (Regex.IsMatch(s, @"^\\line ?$"))
                            return s;
                        else if (Regex.IsMatch(s, @"^\\li[-0-9]+ ?$"))
                            return s;
                        break;
                    case 'f':
                        if (Regex.IsMatch(s, @"^\\fi[-0-9]+ ?$"))
                            return s;
                        break;
                    // A \par clause becomes a real line break in the stored text.
                    case 'p':
                        if (Regex.IsMatch(s, @"^\\par ?$"))
                            return "\r\n";
                        break;
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("StaticReplaceRTFClause {0} - {1}", err.GetType().Name, err.Message);
            }
            return "";
        }

        /// <summary>
        /// reg1 turns a \par followed by a line break and no escape into "\par ", and reg2 then
        /// deletes every remaining CR and LF. reg3 unwraps the outer document braces, and reg4 and
        /// reg5 each remove innermost brace groups, so "{\fonttbl{\f0 Arial;}}" is gone after both
        /// passes.
        /// </summary>
        private static Regex reg1 = new Regex(@"\\par\r\n(?!\\)");
        private static Regex reg2 = new Regex(@"[\r\n]", RegexOptions.Singleline);
        private static Regex reg3 = new Regex(@"^\{(.*)\}$", RegexOptions.Singleline);
        private static Regex reg4 = new Regex(@"\{[^{]*?\}", RegexOptions.Singleline);
        private static Regex reg5 = new Regex(@"\{[^{]*?\}", RegexOptions.Singleline);
        /// <summary>
        /// A control word directly followed by another backslash gets a space added, so reg7 sees
        /// every control word with a trailing space.
        /// </summary>
        private static Regex reg6 = new Regex(@"(\\[^' \\?\r\n\t]+)(?=\\)"); // escape sequence that have no text between escapes
        private static Regex reg7 = new Regex(@"(\\[^' \\?\r\n\t]+ )"); // escape sequence that have no match in ReplaceRTFClause		
        private static Regex reg8 = new Regex(@"(\\[^' \\?\r\n\t]+) (?=\\)"); // escape sequence that have left over space after last escape
        private static Regex reg9 = new Regex(@"(\\[^' \\?\r\n\t]+) (?=\r\n)"); // final RTF escape will have this left over space that would get trimmed
        /// <summary>
        /// The sreg set repeats reg1 to reg9, except that sreg7 to sreg9 allow an apostrophe in the
        /// control word, so hex escapes followed by a space also reach the evaluator.
        /// </summary>
        private static Regex sreg1 = new Regex(@"\\par\r\n(?!\\)");
        private static Regex sreg2 = new Regex(@"[\r\n]", RegexOptions.Singleline);
        private static Regex sreg3 = new Regex(@"^\{(.*)\}$", RegexOptions.Singleline);
        private static Regex sreg4 = new Regex(@"\{[^{]*?\}", RegexOptions.Singleline);
        private static Regex sreg5 = new Regex(@"\{[^{]*?\}", RegexOptions.Singleline);
        private static Regex sreg6 = new Regex(@"(\\[^' \\?\r\n\t]+)(?=\\)");
        private static Regex sreg7 = new Regex(@"(\\[^ \\?\r\n\t]+ )");
        private static Regex sreg8 = new Regex(@"(\\[^ \\?\r\n\t]+) (?=\\)");
        private static Regex sreg9 = new Regex(@"(\\[^ \\?\r\n\t]+) (?=\r\n)");


        // replacement escape sequences need to be in there own {} because 
        // they match too greedily and remove text we want to preserve
        public string StripRtfCommands(string rtf)
        {
          
            // Escaped braces are swapped for " (![" and " (!]" so the brace-group patterns leave
            // them alone, and are restored near the end. Unlike the static version, this one calls
            // the item's RemoveRtfStyles, so it needs _MyItemInfo, and it does not convert \~ or
            // \'05 itself.
            string text = rtf.Replace(@"\{", " (![");
            text = text.Replace(@"\}", " (!]");
            text = reg1.Replace(text, @"\par ");
            text = text.Replace("\\v0\r\n", "\\v0 ");
            text = reg2.Replace(text, ""); // replace \r and \n's that are used only escape syntax and not as text.  In the display no semantic meaning + see next line
            text = reg3.Replace(text, "$1");
            text = reg4.Replace(text, "");
            text = reg5.Replace(text, "");
            text = reg6.Replace(text, "$1 ");
            text = reg7.Replace(text, new MatchEvaluator(StaticReplaceRTFClause));
            text = reg8.Replace(text, "$1");
            text = reg9.Replace(text, "$1");
            // Drops the CRLF a final \par leaves behind.
            if (text.EndsWith("\r\n"))
                text = text.Remove(text.Length - 2);
            if (text.Length == 0)
                return "";
            // this took care when final \v before the [END> was left out
            if (text.EndsWith(@"\v"))
                text = text.Remove(text.Length - 2, 2);
            text = _MyItemInfo.RemoveRtfStyles(text);
            text = text.Replace(" (![", @"\{");
            text = text.Replace(" (!]", @"\}");
            // Trailing spaces left by removed control words are cut.
            text = text.TrimEnd(new char[] { ' ' });
            return text;
        }

        public static string StaticStripRtfCommands(string rtf)
        {
            // replacement escape sequences need to be in there own {} because 
            // they match too greedily and remove text we want to preserve
            string text = rtf.Replace(@"\{", " (![");
            // Same steps as StripRtfCommands but with no item, so it can run from static code. It
            // also turns \~ into a hard-space escape and \'05 into U+0005.
            text = text.Replace(@"\}", " (!]");
            text = text.Replace(@"\~", @"\u160?");
            text = sreg1.Replace(text, @"\par ");
            text = text.Replace("\\v0\r\n", "\\v0 ");
            text = sreg2.Replace(text, ""); // replace \r and \n's that are used only escape syntax and not as text.  In the display no semantic meaning + see next line
            text = sreg3.Replace(text, "$1");
            text = sreg4.Replace(text, "");
            text = sreg5.Replace(text, "");
            text = sreg6.Replace(text, "$1 ");
            text = sreg7.Replace(text, new MatchEvaluator(StaticReplaceRTFClause));
            text = sreg8.Replace(text, "$1");
            text = sreg9.Replace(text, "$1");
            // Length checks guard the two-character tail tests on very short text.
            if (text.Length > 1 && text.Substring(text.Length - 2, 2) == "\r\n")
                text = text.Remove(text.Length - 2, 2);
            if (text.Length == 0)
                return "";
            // this took care when final \v before the [END> was left out
            if (text.Length > 1 && text.Substring(text.Length - 2, 2) == @"\v")
                text = text.Remove(text.Length - 2, 2);
            text = text.Replace(" (![", @"\{");
            text = text.Replace(" (!]", @"\}");
            text = text.TrimEnd(new char[] { ' ' });
            if (text.IndexOf(@"\'05") > -1)
                text = text.Replace(@"\'05", "\u0005");
            return text;
        }

        // control RTF Clauses as they occur
        private int FindTokenChar(string txt, int startIndex)
        {
            // for time being we only need \' \u and \v, but don't want to confuse \<some unused RTF char>
            // with unicode escape \u.
            bool bContinue = false;
            while (!bContinue)
            {
                int pos = txt.IndexOf(@"\", startIndex);
                if (pos < 0)
                    return pos;
                if (txt[pos + 1] == 'u' && (txt[pos + 2] != 'l' && txt[pos + 2] != 'p') || txt[pos + 1] == '\'')
                    return pos;
                if (txt[pos + 1] == 'v')
                    return pos;
                startIndex = pos + 1;
            }
            return -1;
        }

        // One DTE is a piece of text that may have Ref or Tran marked up in it
        private int DoTextElement(string text, int startIndex, int index)
        {
            displayTextElement dte = new displayTextElement();
            dte.Type = E_TextElementType.Text;
            // An index of -1 means the element runs to the end of the text.
            int len = index == -1 ? text.Length - startIndex : index - startIndex;
            dte.Text = text.Substring(startIndex, len);
            DisplayTextElementList.Add(dte);
            return index + 1;
        }

        // create a DLE from markup \v0 text \v Ref/Tran <CTID>/<CROUSGID> \v0 text
        private int DoLink(string text, int startIndex)
        {
            // The three characters after "#Link:" decide the kind: "Ref" means an RO, and anything
            // else a transition.
            int retVal = -1;
            int idxOfHash = text.IndexOf(@"#Link:", startIndex);
            if (text.Substring(idxOfHash + 6, 3) == "Ref")
                retVal = DoRO(text, startIndex);
            else
                retVal = DoTran(text, startIndex);
            return retVal;
        }

        private int DoRO(string text, int index)
        {
            displayLinkElement dle = new displayLinkElement();
            dle.Type = E_TextElementType.ReferencedObject;
            return DoLinkElements(text, index, dle);
        }

        /// <summary>
        /// Returns the transition's current resolved text for the ID in the link's second field.
        /// Links still holding &lt;NewID&gt; keep their text. An item with no transitions even
        /// after a refresh gives "*Resolved Transition Text*", and an ID not found keeps the text.
        /// </summary>
        private string FixTransition(string link, string text)
        {
            if (link.IndexOf("<NewID>") != -1)
                return text;
            int tid = Convert.ToInt32(link.Split(" ".ToCharArray())[1]);
            if (_MyItemInfo.MyContent.ContentTransitionCount <= 0)
                _MyItemInfo.MyContent.RefreshContentTransitions();
            if (_MyItemInfo.MyContent.ContentTransitionCount <= 0)
                return "*Resolved Transition Text*";
            foreach (TransitionInfo ti in _MyItemInfo.MyContent.ContentTransitions)
                if (ti.TransitionID == tid)
                {
                    string resolved = ti.ResolvePathTo(_MyFormat, _MyItemInfo, ti.TranType, ti.MyItemToID, ti.MyItemRangeID);
                    return resolved;
                }
            return text;
        }

        private int DoTran(string text, int index)
        {
            displayLinkElement dle = new displayLinkElement();
            int idx = text.IndexOf(@"#Link", index);
            // "#Link:Transition" is 16 characters long, so position 16 holds 'R' only for
            // TransitionRange links.
            dle.Type = text[idx + 16] == 'R' ? E_TextElementType.TransitionRange : E_TextElementType.Transition;
            return DoLinkElements(text, index, dle);
        }

        private string DoROFormatFlags(string roText, string beforeRO, string afterRO, bool isSetpoint)
        {
            // Other linked ROs and hidden \v...\v0 sections are removed from the text around the
            // RO before its case is judged. The first capitalisation rule that applies returns at
            // once, so the rules run in priority order. Setpoint underlining is added first and
            // kept, but only when the step font is not already underlined.
            string rtnstr = roText;
            // Get rid of any linked RO's
            beforeRO = Regex.Replace(beforeRO, @"\<START\].*?#Link:Refer.*?\[END\>", "");
            // Get rid of any Highlight variants
            beforeRO = Regex.Replace(beforeRO, @"(\\[^v \\]+)*\\v(\\[^v \\]+)* .*?\\v0(\\[^v \\]+)*( |$)", "");
            string tmpafterRO = afterRO;
            // Get rid of any Highlight variants
            afterRO = Regex.Replace(afterRO, @"(\\[^v \\]+)*\\v(\\[^v \\]+)* .*?\\v0(\\[^v \\]+)*( |$)", "");

            // Format as a possible setpoint and user flag is set.
            if (isSetpoint && _MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UnderlineRo
                && ((_MyItemInfo.FormatStepData.Font.Style & E_Style.Underline) == 0))
                rtnstr = @"\ul " + rtnstr + @"\ulnone ";
            // Format as a possible setpoint and user flag is set.
            if (isSetpoint && _MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpcaseAllRoUnits)
                return UpperCaseUnits(rtnstr);
            // Capitalize if High Step and flag is set.
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapHighRo &&
                _MyItemInfo.IsHigh)
                return UpperCaseUnits(rtnstr);
            // Format as a possible setpoint and User flag is set and 
            // Always uppercase a setpoint if last preceeding alpha is uppercase and no following text
            if (isSetpoint &&
                _MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapSPIfLastLower
                && !Regex.IsMatch(afterRO, @".*(?<!\\)[a-z].*") && Char.IsUpper(LastAlpha(beforeRO)))
            {
                // This test and the next need the text after the RO to hold no lowercase letter
                // outside a control word, and the nearest letter before the RO to be uppercase.
                return UpperCaseUnits(rtnstr);
            }
            // Capitalize if User flag is set and preceding alpha is uppercase and no following text
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapRoIfLastLower
                && !Regex.IsMatch(afterRO, @".*(?<!\\)[a-z].*") && Char.IsUpper(LastAlpha(beforeRO)))
            {
                return UpperCaseUnits(rtnstr);
            }
            // Capitalize if User flag is set and preceded by Dash.
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoAftrDash 
                && Regex.IsMatch(beforeRO, @".*\\u8209\?( |\\u160\?)"))
            {
                return UpperCaseUnits(rtnstr);
            }
            // Capitalize if User flag is set and immediately preceeded by Dash Space.
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoImmAftrDashSpace 
                && Regex.IsMatch(beforeRO, @".*\\u8209\?( )"))
                return UpperCaseUnits(rtnstr);
            // Capitalize if User flag is set and preceeding Alpha is Upper
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoIfPrevUpper &&
                Char.IsUpper(LastAlpha(beforeRO)))
            {
                return UpperCaseUnits(rtnstr);
            }
            // Uppercases only the first letter after any leading non-letters, so "10 psig" becomes
            // "10 Psig".
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapFirstLetterInHighRO &&
                _MyItemInfo.IsHigh)
            {
                // we know the text is a RO otherwise we wouldn't be in this function
                // Capitalize the First Unit.
                int j = 0;
                String tmpstr = "";
                // add the initial non literals
                while (j < rtnstr.Length && !Char.IsLetter(rtnstr[j]))
                    tmpstr += rtnstr[j++];
                if (j < rtnstr.Length)
                {
                    tmpstr += Char.ToUpper(rtnstr[j]);
                    if (j + 1 < rtnstr.Length)
                        tmpstr += rtnstr.Substring(j + 1);
                }
                rtnstr = tmpstr;
            }
            return rtnstr;
        }

        /// <summary>
        /// With AllUnits off, the unit is the part of the previous value after its last digit. If
        /// the current value ends with that unit, it is removed, so after "100 psig" the value "50
        /// psig" becomes "50". Replace removes every copy of the unit in the value, not only the
        /// ending.
        /// </summary>
        private string RemoveMultipleUnits(string prevValue, string rtnstr)
        {
            if (!_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.AllUnits && prevValue != null)
            {
                string tmp = null;
                int idx = prevValue.LastIndexOfAny("0123456789".ToCharArray());
                if (idx >= 0)
                {
                    string str = prevValue.Substring(0, idx + 1);
                    // When the last digit is the end of a two-hex-digit escape, idx moves back
                    // four places so the whole escape counts as part of the unit.
                    if (Regex.IsMatch(str, @".*\\'[A-Fa-f0-9]{2,2}$")) // RTF code for ~
                        idx -= 4;
                    tmp = prevValue.Substring(idx + 1);
                    if (rtnstr.EndsWith(tmp) && tmp != "")
                    {
                        rtnstr = rtnstr.Replace(tmp, "");
                    }
                }
            }
            return rtnstr;
        }

        /// <summary>
        /// Matches a run of letters together with the character before it, or a run at the start of
        /// the string.
        /// </summary>
        private Regex _RegExUppercaseROUnits = new Regex(@"(^|[^a-zA-Z])[a-zA-Z]+");

        private string MatchEvaluatorUppercaseROUnits(Match match)
        {
            if (match.Value[0] == '\\')
                return match.Value; // leave escsapes alone
            return match.Value.ToUpper();
        }

        private string UpperCaseUnits(string rtnstr)
        {
            rtnstr = _RegExUppercaseROUnits.Replace(rtnstr, MatchEvaluatorUppercaseROUnits);
            // "X10" goes back to "x10" so exponent text from DoFortranFormat keeps its lowercase
            // x, for example "3x10".
            return rtnstr.Replace("X10", "x10");
        }

        private char LastAlpha(string beforeRO)
        {
            // Greedy .* makes this capture the last ASCII letter. With none, '\0' is returned,
            // which is never uppercase.
            Match m = Regex.Match(beforeRO, @".*([a-zA-Z])[^a-zA-Z]*");
            if (m.Success)
                return m.Groups[1].ToString()[0];
            return '\0';
        }

        private int DoLinkElements(string text, int index, displayLinkElement vte)
        {
            int offset = 4;
            int loc1 = text.IndexOf(@"#Link", index);
            int loc2 = text.IndexOf(@"\v0 ", index);
            int loc3 = text.IndexOf(@"\v0", index);
            // "\v0" with no space is used when it comes first, and the offset becomes three
            // instead of four.
            if (loc2 == -1 || loc3 < loc2)
            {
                loc2 = loc3;
                offset = 3;
            }
            int loc4 = text.IndexOf(@"\v ", loc2);
            if (loc4 == -1)
                loc4 = text.IndexOf(@"\v", loc2);
            int locvup0 = text.IndexOf(@"\v\up0 ", loc2);
            if (locvup0 > 0 && (loc4 < 0 || loc4 > locvup0))
                loc4 = locvup0;
            vte.Text = text.Substring(loc2 + offset, loc4 - loc2 - offset);
            int loc3a = text.IndexOf(@"\v0 ", loc1);
            if (loc3a == -1)
                loc3a = text.IndexOf(@"\v0", loc1);
            int loc5 = text.IndexOf("[END>", loc1);
            int mloc = loc3a < loc5 ? loc3a : loc5;
            vte.Link = text.Substring(loc1 + 6, mloc - loc1 - 6);

            string fixedtxt = null;
            // Transition text is replaced by its current resolved text, and TextAndLink's
            // "(Resolved Transition Text)" placeholder is filled with it.
            if (vte.Type != E_TextElementType.ReferencedObject)
            {
                fixedtxt = FixTransition(vte.Link, vte.Text);
                vte.Text = fixedtxt;
            }

            // for transitions, the transition text may have changed since last time, so fix should fix vte.Text
            int idxEnd = (mloc == loc5) ? mloc + 3 : text.IndexOf("[END>", mloc + 3);
            int rtnLoc1 = text.IndexOf(@"\v0", idxEnd);
            int idxadder = 0;
            int newoff = 4;
            if (rtnLoc1 + 3 == text.Length)
                newoff = 3;
            else if (text[rtnLoc1 + 3] == '\\')
                newoff = 3;

            vte.TextAndLink = text.Substring(index, rtnLoc1 - index + newoff);
            idxadder = rtnLoc1 + newoff;
            if (vte.Type != E_TextElementType.ReferencedObject)
            {
                if (vte.TextAndLink.Contains(@"(Resolved Transition Text)"))
                    vte.TextAndLink = vte.TextAndLink.Replace(@"(Resolved Transition Text)", fixedtxt);
                else if (vte.Text != fixedtxt)
                    vte.Text = fixedtxt;
            }
            DisplayTextElementList.Add(vte);
            return idxadder;
        }

        private int DoSymbol(string text, int startIndex, int index)
        {
            displayTextElement dte = new displayTextElement();
            dte.Type = E_TextElementType.Symbol;
            int pos = -1;
            if (text[index + 1] == '\'')
                pos = index + 3;
            else
                pos = text.IndexOf("?", index);
            dte.Text = text.Substring(index, pos - index + 1);
            DisplayTextElementList.Add(dte);
            return pos + 1;
        }

        /// <summary>
        /// Read once from the process command line and cached for the life of the process. The
        /// argument "/NRW", in any case, turns replace words off.
        /// </summary>
        public static bool ProcessReplaceWords
        {
            get
            {
                if (_ProcessReplaceWords == null)
                {
                    String[] clargs = Environment.CommandLine.Split(" ".ToCharArray());
                    _ProcessReplaceWords = true;
                    foreach (String arg in clargs)
                    {
                        if (arg.ToUpper() == "/NRW")
                            _ProcessReplaceWords = false;
                    }
                }
                return (bool)_ProcessReplaceWords;
            }
        }

        private static Nullable<bool> _ProcessReplaceWords;
        /// <summary>
        /// Compiled patterns shared by all instances and keyed by ReplaceStr entry. Entries are
        /// only added, so each one is built once per process.
        /// </summary>
        private static Dictionary<ReplaceStr, Regex> dicReplaceRegex = new Dictionary<ReplaceStr, Regex>();
        private static Regex regFindLink = new Regex(@"\<START\].*?\[END\>", RegexOptions.Singleline);

        /// <summary>
        /// Runs only for steps, as types below 20000 return at once. Whole-word entries go to
        /// FoundMatches, which skips link text as the format's ReplaceWordsInROs setting directs.
        /// Partial entries are applied straight to the whole text afterwards. Whether an entry
        /// applies is worked out once per distinct flag value.
        /// </summary>
        private string DoReplaceWords2(string Text)
        {
            if (!ProcessReplaceWords)
                return Text;
            if (_MyItemInfo.MyContent.Type < 20000) // not a step
                return Text;
            FoundMatches fm = new FoundMatches(Text, _MyItemInfo.FormatStepData.Font, _MyItemInfo);
            fm.AddLink(regFindLink, _MyFormat.PlantFormat.FormatData.SectData.ReplaceWordsInROs, _MyItemInfo.MyProcedure.MyDocVersion);
            ReplaceStrList rplWordsList = _MyFormat.PlantFormat.FormatData.SectData.ReplaceStrList;
            // A list whose only entry has an empty word means there are no replace words.
            if (rplWordsList.Count == 1 && (rplWordsList[0].ReplaceWord == null || rplWordsList[0].ReplaceWord == ""))
                return Text;
            Dictionary<ReplaceStr, Regex> nopartials = new Dictionary<ReplaceStr, Regex>();
            Dictionary<E_ReplaceFlags?, bool> dicShouldIt = new Dictionary<E_ReplaceFlags?, bool>();
            foreach (ReplaceStr rs in rplWordsList)
            {
                bool ispartial = (rs.Flag & E_ReplaceFlags.Partials) == E_ReplaceFlags.Partials;

                if (!dicShouldIt.ContainsKey(rs.Flag))
                {
                    dicShouldIt.Add(rs.Flag, ShouldReplaceIt(rs.Flag));
                }
                bool shouldIt = dicShouldIt[rs.Flag];

                if (shouldIt)
                {
                    if (!dicReplaceRegex.ContainsKey(rs))
                    {
                        // add this new replace word to be cached for regualar expression search - who was re-compiled for every number instance found
                        RegexOptions ro = (rs.Flag & E_ReplaceFlags.CaseInsens) == E_ReplaceFlags.CaseInsens
                                                ? RegexOptions.IgnoreCase : 0;
                        if (ispartial)
                        {
                            dicReplaceRegex.Add(rs, new Regex(rs.ReplaceWord, ro));
                        }
                        else
                        {
                            // Brackets, backslashes and parentheses in the word are escaped so
                            // they match literally.
                            string l1 = Regex.Replace(rs.ReplaceWord, @"[[\]\\()]", @"\$0");
                            // Word-boundary lookarounds are added only on sides where the word
                            // begins or ends with a word character. "RCS" then matches only
                            // between non-word characters and never directly beside a hard space,
                            // a non-breaking hyphen escape, or right after \b.
                            string pre = Regex.IsMatch(l1.Substring(0, 1), @"\W") ? "" : @"(?<=\W|^)";
                            string post = Regex.IsMatch(l1.Substring(l1.Length - 1, 1), @"\W") ? "" : @"(?=\W|$)";
                            string rw = pre + @"(?<!\\u160\?|\\u8209\?|\\b)" + l1 + @"(?!\\u160\?|\\u8209\?)" + post;
                            dicReplaceRegex.Add(rs, new Regex(rw, ro));
                        }
                    }
                    try
                    {
                        if (!ispartial)
                            fm.Add(dicReplaceRegex[rs], rs);
                        else
                            nopartials.Add(rs, dicReplaceRegex[rs]);
                    }
                    catch (Exception err)
                    {
                        Console.WriteLine("{0},'{1}',{2},'{3}'", _MyItemInfo.ActiveFormat.Name, rs.ReplaceWord, err.GetType().Name, err.Message);
                    }
                    ispartial = false;
                }
            }
            Text = fm.ReplaceMatches();

            // Literal \xA0 text from replacements becomes the hard-space escape.
            Text = Text.Replace(@"\xA0", @"\u160?");

            try
            {
                // An exception from a partial pattern stops the remaining partial replacements,
                // and the text keeps what was done so far.
                foreach (ReplaceStr rs in nopartials.Keys)
                    Text = nopartials[rs].Replace(Text, rs.ReplaceWith);
            }
            catch (Exception err)
            {
                _MyLog.WarnFormat("{0} - {1}", err.GetType().Name, err.Message);
            }
            return Text;
        }

        /// <summary>
        /// Returns true when any item category the item belongs to has its flag set: high-level,
        /// table or figure, RNO, caution, note, substep (a non-high step part) or attachment. A
        /// high-level item whose flag lacks High can still qualify through a later category.
        /// </summary>
        private bool ShouldReplaceIt(E_ReplaceFlags? myFlag)
        {
            bool ret = false;
            if (_MyItemInfo.IsHigh && ((myFlag & E_ReplaceFlags.High) > 0))
            {
                ret = true;
            }
            else if ((_MyItemInfo.IsTable || _MyItemInfo.IsFigure) && ((myFlag & E_ReplaceFlags.Table) > 0))
            {
                ret = true;
            }
            else if (_MyItemInfo.IsInRNO && ((myFlag & E_ReplaceFlags.RNO) > 0))
            {
                ret = true;
            }
            else if (_MyItemInfo.IsCaution && ((myFlag & E_ReplaceFlags.Caution) > 0))
            {
                ret = true;
            }
            else if (_MyItemInfo.IsNote && ((myFlag & E_ReplaceFlags.Note) > 0))
            {
                ret = true;
            }
            else if (_MyItemInfo.IsStepPart && !_MyItemInfo.IsHigh && ((myFlag & E_ReplaceFlags.Substep) > 0))
            {
                ret = true;
            }
            else if (_MyItemInfo.IsAccPages && ((myFlag & E_ReplaceFlags.Attach) > 0))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Works from the last match back to the first so each replacement leaves earlier match
        /// positions valid. Matches that start inside link markup are kept as they are.
        /// </summary>
        private string ReplaceWord(string text, string replace, string with, RegexOptions regexOptions)
        {
            MatchCollection mc = Regex.Matches(text, replace, regexOptions);
            MatchCollection mcLinks = regFindLink.Matches(text);
            for (int i = mc.Count - 1; i >= 0; i--)
            {
                // iterate end to begining
                Match m = mc[i];
                if (!PartOfLinkText(m, mcLinks))
                    text = text.Substring(0, m.Index) + with + text.Substring(m.Index + m.Length);
            }
            return text;
        }

        /// <summary>
        /// A match counts as inside a link only if it starts strictly after the link's first
        /// character and before its end.
        /// </summary>
        private bool PartOfLinkText(Match myMatch, MatchCollection myLinks)
        {
            foreach (Match m in myLinks)
                if (myMatch.Index > m.Index && myMatch.Index < m.Index + m.Length)
                    return true;
            return false;
        }
    }
}
