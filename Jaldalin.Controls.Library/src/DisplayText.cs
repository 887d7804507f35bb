/*
 * Turns an item's stored text or number into RTF for a rich-text editor, and turns edited RTF back
 * into stored text while keeping the item's transition and referenced-object records in step. The
 * item-based constructor reads the stored value, builds a set of formatting switches from the
 * edit/view mode and the active format, and passes them to CreateRtf, which leaves the result in
 * StartText. Save reloads an editable Item and refuses to write if the stored value no longer
 * equals OriginalText. It then strips the editor RTF, and when links are present it parses the old
 * and new text into element lists, adds or removes link records, saves, and replaces temporary ID
 * placeholders with the IDs the save assigned. _MyItem and the element list are shared state: the
 * list is rebuilt on every parse, and _MyItem is live only inside Save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    /// <summary>
    /// Holds one edit session for a single field of one item: StartText is what the editor shows,
    /// and OriginalText is what Save checks against the stored value.
    /// </summary>
    public class DisplayText
    {
        #region Private Data Members

        E_FieldToEdit _FieldToEdit;     // what are we editing: step text, text or number.
        /// <summary>
        /// Read-only view of the item. Only the item-based constructor sets it, and Save,
        /// StripRtfCommands, FixTransition and the formatting steps all read it, so they need that
        /// constructor.
        /// </summary>
        ItemInfo _MyItemInfo;
        /// <summary>
        /// Assigned at the start of Save's using block and set back to null before it ends, so
        /// EditText works only while Save runs.
        /// </summary>
        Item _MyItem;                   // only set this in save
        /// <summary>
        /// Cleared and refilled by every RtfToDisplayTextElements call. Save parses twice, so after
        /// the second parse the list holds the new text's elements.
        /// </summary>
        List<displayTextElement> _DisplayTextElementList;
        Dictionary<int, string> _dicRtfFontTable;
        VE_Font _textFont;
        /// <summary>
        /// The RTF produced by a constructor, ready to load into the editor.
        /// </summary>
        public string StartText;
        /// <summary>
        /// The raw stored value taken at construction and replaced by the final stored text after
        /// each successful Save. The next Save compares it with the current stored value to detect
        /// changes made in another session.
        /// </summary>
        public string OriginalText;
        /// <summary>
        /// The item's active format. Its flags control word replacement, number formatting, table
        /// borders, RO capitalization and how transition text is resolved.
        /// </summary>
        FormatInfo _MyFormat;

        #endregion

        #region Public Properties

        /// <summary>
        /// StepText, Text or Number.
        /// </summary>
        public E_FieldToEdit FieldToEdit
        {
            get { return _FieldToEdit; }
            set { _FieldToEdit = value; }
        }

        /// <summary>
        /// Reads the field selected by FieldToEdit from the read-only item. StepText and Text both
        /// map to the content's Text, Number maps to Number, and any other value gives an empty
        /// string.
        /// </summary>
        private string InfoText
        {
            get {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        return _MyItemInfo.MyContent.Text;
                    case E_FieldToEdit.Number:
                        return _MyItemInfo.MyContent.Number;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same field mapping as InfoText, but on the editable _MyItem. Every write also stamps the
        /// current user name and time on the content. Setting it while FieldToEdit is another value
        /// changes nothing.
        /// </summary>
        private string EditText
        {
            get {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        return _MyItem.MyContent.Text;
                    case E_FieldToEdit.Number:
                        return _MyItem.MyContent.Number;
                    default:
                        return string.Empty;
                }
            }
            set {
                switch (FieldToEdit)
                {
                    case E_FieldToEdit.StepText:
                    case E_FieldToEdit.Text:
                        _MyItem.MyContent.Text = value;
                        _MyItem.MyContent.UserID = Environment.UserName;
                        _MyItem.MyContent.DTS = DateTime.Now;
                        break;
                    case E_FieldToEdit.Number:
                        _MyItem.MyContent.Number = value;
                        _MyItem.MyContent.UserID = Environment.UserName;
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
        /// Builds the rtf used to display the item's text (or number) in the editor.
        /// </summary>
        public DisplayText(ItemInfo itemInfo, E_EditPrintMode epMode, E_ViewMode vwMode,
            bool noEdit, E_FieldToEdit fieldToEdit, bool colorLinks)
        {
            // Must be set before InfoText is read, because InfoText chooses its field from it.
            _FieldToEdit = fieldToEdit;
            _MyItemInfo = itemInfo;
            // Keeps the unformatted stored value, not the RTF, because Save compares against the
            // raw stored text.
            OriginalText = InfoText;
            TextFont = itemInfo.GetItemFont();
            string newText = InfoText;
            _MyFormat = itemInfo.ActiveFormat;

            // A table or figure is outlined only in edit mode, structure view or no-edit mode,
            // only for the Text or StepText fields, and never for a section or procedure item.
            bool tableShouldBeOutlined = (epMode == E_EditPrintMode.Edit || vwMode == E_ViewMode.Structure || noEdit) &&
                                        (FieldToEdit==E_FieldToEdit.StepText || FieldToEdit==E_FieldToEdit.Text) &&
                                        (!itemInfo.IsSection && !itemInfo.IsProcedure) &&
                                         (itemInfo.IsTable || itemInfo.IsFigure);
            bool wordsShouldBeReplaced = ((epMode == E_EditPrintMode.Edit || vwMode == E_ViewMode.Structure) || noEdit);
            if (_MyFormat == null) Console.WriteLine(_MyItemInfo.MyItemInfoUnique);
            // Exponent formatting runs in the same modes as word replacement, and only when the
            // format's FortranFormatNumbers flag is false.
            bool numbersShouldBeFormated = (! _MyFormat.PlantFormat.FormatData.SectData.StepSectionData.FortranFormatNumbers) &&
                                         ((epMode == E_EditPrintMode.Edit || vwMode == E_ViewMode.Structure) || noEdit);
            // The content type modulo 10000 indexes the format's step data list; for example, type
            // 20005 gives index 5.
            int typeVal = itemInfo.MyContent.Type.Value % 10000;
            // A table gets a border unless its step type name contains "Borderless". This is only
            // evaluated when the table is being outlined.
            bool tableHasBorder = tableShouldBeOutlined ? itemInfo.ActiveFormat.PlantFormat.FormatData.StepDataList[typeVal].Type.IndexOf("Borderless") < 0 : false;
            // Equal to wordsShouldBeReplaced, because that flag already includes noEdit.
            bool ROsShouldBeAdjusted = wordsShouldBeReplaced || noEdit;
            newText = CreateRtf(colorLinks, newText, tableShouldBeOutlined, wordsShouldBeReplaced, numbersShouldBeFormated, tableHasBorder, ROsShouldBeAdjusted);
            StartText = newText;
        }

        /// <summary>
        /// Builds RTF from arbitrary text with only link colouring possible. _MyItemInfo stays null
        /// here, so Save and the item-based formatting steps cannot be used on an object built this
        /// way.
        /// </summary>
        public DisplayText(string text, VE_Font vFont, bool colorLinks)
        {
            TextFont = vFont;
            StartText = CreateRtf(colorLinks, text, false, false, false, false, false);
        }

        private string CreateRtf(bool colorLinks, string text, bool tableShouldBeOutlined, bool wordsShouldBeReplaced, bool numbersShouldBeFormated, bool tableHasBorder, bool ROsShouldBeAdjusted)
        {
            if (wordsShouldBeReplaced) text = DoReplaceWords(text);
            if (ROsShouldBeAdjusted) text = DoROAdjustments(text);
            if (colorLinks) text = DoColorLinks(text);
            if (numbersShouldBeFormated) text = DoFortranFormat(text);
            if (tableShouldBeOutlined)
            {
                OutlineRTFTable outTable = new OutlineRTFTable(text, tableHasBorder);
                outTable.OutlineTable();
                text = outTable.Lines.ToString();
            }
            // Turning the RTF non-breaking space into a unicode escape lets the loop below give it
            // the same font switch as other unicode characters.
            text = text.Replace(@"\~", @"\u160?");
            // Stored text separates lines with CR/LF; the editor needs RTF paragraph marks
            // instead.
            text = text.Replace("\r\n", @"\par ");
            text = text.Replace(@"\line", @"\par");

            int offset = 0;
            int len;

            int index = NextUnicode(text, offset);

            while (index != -1)
            {
                // len is the distance to skip before searching again: 3 past an escape left
                // unchanged, or 5 past the start of one that now has "\f1 " inserted in front of
                // it.
                len = 3;
                if (text[index + 2] != 'l')
                {
                    // After this insert the escape begins at index+4, so the search for its end
                    // starts at index+5, inside the escape.
                    text = text.Insert(index, @"\f1 ");

                    // An escape ends at the next backslash, space or '?'. When it ends with '?',
                    // that character is kept inside the font-1 run by stepping past it before
                    // inserting "\f0 ".
                    int endIdx = text.IndexOfAny("\\ ?".ToCharArray(), index + 5);
                    if (endIdx == -1)
                        text = text.Insert(text.Length - 1, @"\f0 ");
                    else
                    {
                        if (text[endIdx] == '?') endIdx++;
                        text = text.Insert(endIdx, @"\f0 ");
                    }

                    len = 5;
                }
                index = NextUnicode(text, index + len);
            }
            return text;
        }
    
        /// <summary>
        /// Colours link display text. It appends \cf1 after "&lt;START]", any control words not
        /// starting with v, and "\v0" when a space or backslash follows, so colour 1 starts at the
        /// visible text. Each "cf1" then gets a "\cf0" inserted at the next "\v", where the hidden
        /// link part begins.
        /// </summary>
        private static string DoColorLinks(string text)
        {
            text = Regex.Replace(text, @"(<START\](\\[^v \\]+)*\\v0)((?= |\\))", "$1\\cf1");
            int index = text.IndexOf("cf1");
            while (index != -1)
            {
                int nextIndex = text.IndexOf(@"\v", index);
                text = text.Insert(nextIndex, @"\cf0");
                // The search resumes at the inserted "\cf0", so that "cf0" is never mistaken for
                // "cf1".
                index = text.IndexOf("cf1", nextIndex);
            }
            return text;
        }

        private int NextUnicode(string text, int offset)
        {
            Match p = Regex.Match(text.Substring(offset), @"\\u[0-9a-fA-F]");
            if (p.Success)
                return p.Index + offset;
            else
                return -1;
        }

        /// <summary>
        /// Reformats the visible text of each referenced-object link. Group 3 is the display text
        /// between "\v0 " and the hidden "\v", and group 6 is the link kind after "#Link:". Only
        /// ReferencedObject links are changed; transitions match but are skipped.
        /// </summary>
        private string DoROAdjustments(string text)
        {
            string textStr = StaticStripRtfCommands(text);
            string pattern = String.Format(@"<START\](\\[^v \\]+)*\\v0(\\[^v \\]+)* (.*?)(\\[^v \\]+)*\\v(\\[^v \\]+)* #Link:(ReferencedObject|Transition[^:]*?):.*?\[END>");
            MatchCollection m = Regex.Matches(text, pattern);
            // Matches are processed from last to first, so replacing one link's text does not
            // shift the stored indexes of the matches still to come.
            for (int i = m.Count - 1; i >= 0; i--)
            {
                Match m2 = m[i];
                if (m2 == null) continue;
                if (m2.Groups.Count <= 6) continue; // Unexpected match group list
                if (m2.Groups[6].ToString() != "ReferencedObject") continue;

                Group g = m2.Groups[3];
                // Context is passed as plain text with RTF stripped, so the capitalization rules
                // in DoROFormatFlags see only the words on each side of the link.
                string beforeRO = StaticStripRtfCommands(text.Substring(0, g.Index));
                string afterRO = StaticStripRtfCommands(text.Substring(g.Index + g.Length));
                string newText = DoROFormatFlags(g.ToString(), beforeRO, afterRO);
                if (g.ToString() != newText)
                    text = text.Substring(0, g.Index) + newText + text.Substring(g.Index + g.Length);
            }
            return text;
        }

        private string DoFortranFormat(string text)
        {
            // Text without ".E" cannot match the pattern, so it is returned unchanged without
            // running the regex.
            if (text.IndexOf(".E") < 0) return text;
            string pattern = @"(\d*).E([+-]*\d+)";
            string txt = text;
            foreach (Match match in Regex.Matches(text, pattern))
            {
                string m = match.Groups[1].Value;
                string n = match.Groups[2].Value;
                string replaceStr = String.Format(@"{0}x10\up3 {1}\up0 ", m, n);
                // String.Replace changes every copy of the matched text at once, so a later match
                // with the same text finds nothing left to replace.
                txt = txt.Replace(match.Value, replaceStr);
            }
            return txt;
        }

        /// <summary>
        /// Writes the editor content back to the item. It returns false when the stored value has
        /// changed since this session began, or when any exception is thrown (that exception is
        /// logged). It returns true otherwise.
        /// </summary>
        public bool Save(RichTextBox rtb)
        {
            try
            {
                string saveText;
                bool hasLinks;
                // Loads a fresh editable copy into _MyItem for this save only; the using block
                // disposes it at the end.
                using (Item itm = _MyItem = _MyItemInfo.Get())
                {
                    // EditText now reads the freshly loaded value, so any difference from
                    // OriginalText means the value was changed outside this session.
                    if (OriginalText != EditText)
                    {
                        Console.WriteLine("Save Failed because text changed outside of this edit session.");
                        return false;
                    }
                    saveText = RtfToDbText(rtb.Rtf);
                    // The old text is checked as well, so that deleting every link still goes
                    // through the path that removes the matching link records.
                    hasLinks = saveText.IndexOf("<START]") > -1 || (OriginalText != null && OriginalText != "" && OriginalText.IndexOf("<START]") > -1);
                    if (hasLinks)
                    {
                        // parses to create DisplayTextElementList from Original Text
                        RtfToDisplayTextElements(OriginalText);

                        // Get OrigLinks from DisplayTextElementList
                        List<displayLinkElement> origList = GetLinkList(DisplayTextElementList);

                        // Parses to create New DisplayTextElement from new text
                        RtfToDisplayTextElements(saveText);

                        // Add or remove Transition/RefObjects changed in text.
                        ProcessRoTranChanges(_MyItem, origList);

                        // Reparse the new Element list to get the "new" text of the Db
                        EditText = DteToString();
                        // New records created by ProcessRoTranChanges have negative temporary IDs.
                        // They are collected before saving, keyed by that temporary ID, so that
                        // after the save the "<CTID=…>" placeholders can be matched to the same
                        // objects, which then report their assigned IDs.
                        Dictionary<int, ContentTransition> ctReplacements = BuildCtReplacements(_MyItem.MyContent.ContentTransitions);

                        Dictionary<int, ContentRoUsage> roUsgReplacements = BuildRoUsgReplacements(_MyItem.MyContent.ContentRoUsages);
                        _MyItem.DTS = DateTime.Now;
                        _MyItem.UserID = System.Environment.UserName;
                        // This first save stores the new link records so they receive real IDs;
                        // the placeholders in EditText are only replaced after it.
                        _MyItem.Save(); // Need to Save here to add Context Transition && RefObjs

                        if (ctReplacements.Count > 0)
                        {
                            // Replace the placeholders with the ContentTransitionIDs assigned by the save
                            EditText = FixCtReplacements(EditText, ctReplacements);
                            // With real transition IDs in place, each new transition's display
                            // text is regenerated from its stored transition data.
                            foreach (ContentTransition ct in ctReplacements.Values)
                            {
                                using (TransitionInfo tran = TransitionInfo.Get(ct.TransitionID))
                                {
                                    _MyItem.MyContent.FixTransitionText(tran);
                                }
                            }
                            _MyItem.Save(); // Save again because the ContextTransitionIDs New
                        }
                        if (roUsgReplacements.Count > 0)
                        {
                            // Replace the placeholders with the ROUsageIDs assigned by the save
                            EditText = FixRoUsgReplacements(EditText, roUsgReplacements);
                            _MyItem.Save(); // Save again because the ROUsageIDs are New
                        }
                        // saveText becomes the final stored text, so OriginalText below matches
                        // exactly what was written.
                        saveText = EditText; 
                    }
                    else
                    {
                        // With no links, the stripped text is stored directly and no link records
                        // change.
                        EditText = saveText;
                        // Broken validation rules are only logged; the save still goes ahead.
                        foreach (Csla.Validation.BrokenRule br in _MyItem.MyContent.BrokenRulesCollection)
                        {
                            Console.WriteLine("{0} - {1}", br.Property, br.Description);
                        }
                        _MyItem.DTS = DateTime.Now;
                        _MyItem.UserID = System.Environment.UserName;
                        _MyItem.Save();
                    }
                    _MyItem = null;
                    // Resetting OriginalText makes the next Save's concurrency check compare
                    // against this save's result.
                    OriginalText = saveText;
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
        /// Rebuilds the stored text from the element list. Text and symbol elements add their text,
        /// and link elements add their full raw segment, including any placeholder substitutions
        /// made by ProcessRoTranChanges.
        /// </summary>
        private string DteToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (displayTextElement vte in DisplayTextElementList)
            {
                if (vte.Type == E_TextElementType.Text || vte.Type == E_TextElementType.Symbol)
                    sb.Append(vte.Text);
                else
                {
                    displayLinkElement dle = vte as displayLinkElement;
                    if (vte != null)
                        sb.Append(dle.TextAndLink);
                }
            }
            string tmp = sb.ToString();
            return tmp;
        }

        /// <summary>
        /// Replaces each "&lt;CROUSGID=key&gt;" placeholder with the usage's saved ID. For example,
        /// key -1 on a usage saved as 57 turns "&lt;CROUSGID=-1&gt;" into "57".
        /// </summary>
        private string FixRoUsgReplacements(string p, Dictionary<int, ContentRoUsage> roUsgReplacements)
        {
            foreach (int key in roUsgReplacements.Keys)
            {
                p = p.Replace(string.Format("<CROUSGID={0}>", key), roUsgReplacements[key].ROUsageID.ToString());
            }
            return p;
        }

        /// <summary>
        /// Collects usages whose ID is still negative, meaning they have not been saved yet.
        /// Dictionary.Add throws if two usages share the same temporary ID.
        /// </summary>
        private Dictionary<int, ContentRoUsage> BuildRoUsgReplacements(ContentRoUsages contentRoUsages)
        {
            Dictionary<int, ContentRoUsage> dict = new Dictionary<int, ContentRoUsage>();
            foreach (ContentRoUsage ctr in contentRoUsages)
            {
                if (ctr.ROUsageID < 0)
                    dict.Add(ctr.ROUsageID, ctr);
            }
            return dict;
        }

        /// <summary>
        /// Same substitution as FixRoUsgReplacements, for "&lt;CTID=key&gt;" transition
        /// placeholders.
        /// </summary>
        private string FixCtReplacements(string p, Dictionary<int, ContentTransition> ctReplacements)
        {
            foreach (int key in ctReplacements.Keys)
            {
                p = p.Replace(string.Format("<CTID={0}>", key), ctReplacements[key].TransitionID.ToString());
            }
            return p;
        }

        /// <summary>
        /// Collects transitions still carrying a negative temporary ID, keyed by that ID. A
        /// repeated ID makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<int, ContentTransition> BuildCtReplacements(ContentTransitions contentTransitions)
        {
            Dictionary<int, ContentTransition> dict = new Dictionary<int, ContentTransition>();
            foreach (ContentTransition ctr in contentTransitions)
            {
                if (ctr.TransitionID < 0)
                    dict.Add(ctr.TransitionID, ctr);
            }
            return dict;
        }

        /// <summary>
        /// Compares the original link snapshot with the freshly parsed list, matching on type plus
        /// the exact Link string. A link whose Link string changed therefore counts as one deletion
        /// and one addition.
        /// </summary>
        private void ProcessRoTranChanges(Item itm, List<displayLinkElement> origList)
        {
            // Deletion Processing
            foreach (displayLinkElement c in origList)
            {
                displayLinkElement dle1 = c;
                bool match = false;
                foreach (displayTextElement v in DisplayTextElementList)
                {
                    displayTextElement dte = v;
                    if (dte.Type == dle1.Type)
                    {
                        // The cast holds because the types are equal and every entry in origList
                        // has a link type.
                        displayLinkElement dle2 = (displayLinkElement)dte;
                        if (dle1.Link == dle2.Link)
                        {
                            match = true;
                            break;
                        }
                    }
                }
                if (!match) // no match must have deleted.
                {
                    // Delete a transition or refobj from the item
                    int iD = -1;
                    if (dle1.Type != E_TextElementType.ReferencedObject)
                    {

                        // A transition link has the form "Transition…:type ID toID [rangeID]". The
                        // token between the first and second spaces is the transition ID. For
                        // example, "Transition:1 42 300" gives 42.
                        int sIndex = dle1.Link.IndexOf(" ") + 1;
                        string tranID = dle1.Link.Substring(sIndex, dle1.Link.IndexOf(" ", sIndex) - sIndex);
                        iD = Convert.ToInt32(tranID);
                        foreach (ContentTransition ctr in itm.MyContent.ContentTransitions)
                        {
                            ContentTransition ct = ctr;
                            if (ct.TransitionID == iD)
                            {
                                // The break right after Remove ends the enumeration, so the
                                // collection is never iterated again after it has been changed.
                                itm.MyContent.ContentTransitions.Remove(ct);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Delete a Referenced Object Usage from the item.
                        int startIndex = dle1.Link.IndexOf(" ");
                        // "ReferencedObject:" is 17 characters long, so the usage ID runs from
                        // position 17 up to the first space.
                        string roUsageID = dle1.Link.Substring(17, startIndex - 17);
                        iD = Convert.ToInt32(roUsageID);
                        foreach (ContentRoUsage rou in itm.MyContent.ContentRoUsages)
                        {
                            if (rou.ROUsageID == iD)
                            {
                                itm.MyContent.ContentRoUsages.Remove(rou);
                                break;
                            }
                        }
                    }
                }
            }

            // Addition of new Tran's or RefObjects
            foreach (displayTextElement v in DisplayTextElementList)
            {
                displayTextElement dte = v;
                bool match = false;
                if (dte.Type == E_TextElementType.ReferencedObject || dte.Type == E_TextElementType.Transition ||
                    dte.Type == E_TextElementType.TransitionRange)
                {
                    foreach (displayLinkElement c in origList)
                    {
                        displayLinkElement dle1 = c;
                        if (dte.Type == dle1.Type)
                        {
                            displayLinkElement dle2 = (displayLinkElement)dte;
                            if (dle1.Link == dle2.Link)
                            {
                                match = true;
                                break;
                            }
                        }
                    }
                    if (!match)
                    {
                        if (dte.Type == E_TextElementType.ReferencedObject)
                        {
                            displayLinkElement dle = (displayLinkElement)dte;

                            // pattern is ^([A-Za-z]*):(.*)
                            Match m1 = Regex.Match(dle.Link, @"([A-Za-z]*):(.*)");
                            string roStr = m1.Groups[2].Value;
                            // After the colon, the RO link holds the ID placeholder, then the RO
                            // identifier (index 1), then the RO database ID (index 2).
                            string[] roAry = roStr.Split(" ".ToCharArray());
                            ContentRoUsage crou = null;
                            using (RODb rodb = RODb.GetJustRoDb(Convert.ToInt32(roAry[2])))
                            {
                                // Add to end of the usage list
                                crou = itm.MyContent.ContentRoUsages.Add(roAry[1], rodb);
                            }
                            // replace placeholder with new id m.ReferenceID for this match
                            dle.Link = dle.Link.Replace("<NewID>", string.Format("<CROUSGID={0}>", crou.ROUsageID));
                            // The raw segment gets the same substitution, because DteToString
                            // builds the stored text from TextAndLink, not from Link.
                            dle.TextAndLink = dle.TextAndLink.Replace("<NewID>", string.Format("<CROUSGID={0}>", crou.ROUsageID));
                        }
                        else if (dte.Type == E_TextElementType.TransitionRange || dte.Type == E_TextElementType.Transition)
                        {
                            displayLinkElement dle = (displayLinkElement)dte;
                            // pattern is ^([A-Za-z]*):(.*)
                            Match m1 = Regex.Match(dle.Link, @"([A-Za-z]*):(.*)");
                            string trStr = m1.Groups[2].Value;
                            string[] trAry = trStr.Split(" ".ToCharArray());
                            // Index 0 is the transition type, index 2 the target item, and for a
                            // range, index 3 the range's end item. A plain transition uses its
                            // target for both ends.
                            int tranType = Convert.ToInt32(trAry[0]);
                            int toID = Convert.ToInt32(trAry[2]);
                            Item toItem = Item.Get(toID);
                            Item itemR = null;
                            if (dte.Type == E_TextElementType.TransitionRange) // must be TransitionRange
                                itemR = Item.Get(Convert.ToInt32(trAry[3]));
                            else
                                itemR = toItem;
                            // Add to end of the Transition list even if that is incorrect order in list.
                            ContentTransition ctr = itm.MyContent.ContentTransitions.Add(toItem, itemR);
                            ctr.TranType = tranType;
                            // replace placeholder with new id m.ReferenceID for this match
                            dle.Link = dle.Link.Replace("<NewID>", string.Format("<CTID={0}>", ctr.TransitionID));
                            dle.TextAndLink = dle.TextAndLink.Replace("<NewID>", string.Format("<CTID={0}>", ctr.TransitionID));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies Type, Link and Text into new objects, so the snapshot survives when the shared
        /// element list is cleared and reparsed from the new text.
        /// </summary>
        private List<displayLinkElement> GetLinkList(List<displayTextElement> locDisplayTextElementList)
        {
            List<displayLinkElement> origList = new List<displayLinkElement>();
            foreach (displayTextElement f in locDisplayTextElementList)
            {
                if (f.Type == E_TextElementType.ReferencedObject || f.Type == E_TextElementType.TransitionRange ||
                    f.Type == E_TextElementType.Transition)
                {
                    displayLinkElement dle1 = (displayLinkElement)f;
                    displayLinkElement n = new displayLinkElement();
                    n.Type = dle1.Type;
                    n.Link = dle1.Link;
                    n.Text = dle1.Text;
                    origList.Add(n);
                }
            }
            return origList;
        }

        /// <summary>
        /// Splits stored text into Text, Symbol and link elements. FindTokenChar finds the next
        /// escape or hidden-text marker, any plain text before it becomes a Text element, and the
        /// matching handler returns the index where scanning resumes.
        /// </summary>
        private void RtfToDisplayTextElements(string text)
        {
            if (DisplayTextElementList == null) DisplayTextElementList = new List<displayTextElement>();
            else DisplayTextElementList.Clear();

            if (text == null || text == "") return;
            string txt = text;
            int startIdx = 0;
            int rtfIdx = -1;
            while((rtfIdx = FindTokenChar(txt, startIdx)) > -1) {
                if(rtfIdx > startIdx) DoTextElement(txt, startIdx, rtfIdx);
                // Links begin with the hidden-text marker "\v"; every other token is a unicode or
                // hex escape symbol.
                if (txt[rtfIdx + 1] == 'v') // Links: either Tran of RO
                    rtfIdx = DoLink(txt, rtfIdx);
                else // Symbols: 
                    rtfIdx = DoSymbol(txt, startIdx, rtfIdx);
                startIdx = rtfIdx;
                if (startIdx >= txt.Length) break;
            }
            // The loop normally stops with rtfIdx at -1, which DoTextElement takes to mean "to the
            // end of the text". When the break above fires, startIdx is already past the end and
            // no element is added.
            if (startIdx < text.Length)
                DoTextElement(txt, startIdx, rtfIdx);
        }

        /// <summary>
        /// Converts editor RTF to stored text: the non-breaking space becomes a unicode escape,
        /// formatting is stripped, and the "\'05" escape becomes the character with code 5.
        /// </summary>
        private string RtfToDbText(string text)
        {
            string textStr1 = text.Replace(@"\~", @"\u160?");
            string retStr = StripRtfCommands(textStr1);	// remove unnecessary rtf commands (fonts and stuff)
            if (retStr.IndexOf(@"\'05") > -1)
                retStr = retStr.Replace(@"\'05", "\u0005");
            return retStr;
        }

        public static string StaticReplaceRTFClause(Match m)
        {
            try
            {
                string matchStr = m.Groups[1].Value;
                // Index 1 is the character after the backslash. The match includes its trailing
                // space, so kept words keep their space.
                switch (matchStr[1])
                {
                    case '\'':
                        return matchStr;
                    case 'u':
                        if (Regex.IsMatch(matchStr, @"^\\u[0-9]+$")) return matchStr;
                        if (Regex.IsMatch(matchStr, @"^\\ulnone ?$")) return matchStr;
                        if (Regex.IsMatch(matchStr, @"^\\ul.*$")) return matchStr;
                        if (Regex.IsMatch(matchStr, @"^\\up[0-9] ?$")) return matchStr;
                        break;
                    case '}':
                        return matchStr;
                    case '{':
                        return matchStr;
                    case 'i':
                        return matchStr;
                    case 'b':
                        return matchStr;
                    case 'v':
                        if (Regex.IsMatch(matchStr, @"^\\v0? ?$")) return matchStr;
                        break;
                    case 'l':
                        if (Regex.IsMatch(matchStr, @"^\\line ?$")) return matchStr;
                        break;
                    case 'p':
                        if (Regex.IsMatch(matchStr, @"^\\par ?$")) return "\r\n";
                        break;
                    case 'd':
                        if (Regex.IsMatch(matchStr, @"^\\dn[0-9] ?$")) return matchStr;
                        break;				
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("StaticReplaceRTFClause {0} - {1}", e.GetType().Name, e.Message);
            }
            return "";
        }
        /// <summary>
        /// Reduces full editor RTF to the subset kept in storage. Escaped braces are hidden as
        /// "(![" and "(!]" so the group-removal regexes leave them alone, and they are restored at
        /// the end. Unlike the static version, its command pattern excludes "'", so hex escapes are
        /// never passed to the evaluator, and it also removes the item's styles.
        /// </summary>
        public string StripRtfCommands(string rtf)
        {
            string retStr = rtf.Replace(@"\{", "(![");
            retStr = retStr.Replace(@"\}", "(!]");
            // A \par followed by a line break, with no backslash after it, becomes "\par ", so the
            // paragraph mark survives the removal of every CR/LF on the next line.
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\\par\r\n(?!\\)", @"\par "); // Get rid of extra returns
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"[\r\n]", "", System.Text.RegularExpressions.RegexOptions.Singleline);  //Just get rid of \r\n on line breaks
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"^\{(.*)\}$", @"$1", System.Text.RegularExpressions.RegexOptions.Singleline);  // Removes { } on each side of rt
            // Get rid of embedded { } stuff - Remove NamedStyles and Images 
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\{[^{]*?\}", "", System.Text.RegularExpressions.RegexOptions.Singleline);
            // Each pass removes innermost groups, so the two passes remove groups nested up to two
            // levels. For example, "{\fonttbl{\f0 Arial;}}" loses "{\f0 Arial;}" on the first pass
            // and "{\fonttbl}" on the second.
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\{[^{]*?\}", "", System.Text.RegularExpressions.RegexOptions.Singleline);
            // put a space after command if its not there so can handle each rtf command
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^' \\?\r\n\t]+)(?=\\)", "$1 ");
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^' \\?\r\n\t]+ )", new System.Text.RegularExpressions.MatchEvaluator(StaticReplaceRTFClause)); // forward match to group 1 and back match to groupnum
            // Removes the separating space again when a kept control word is followed by another
            // command.
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^' \\?\r\n\t]+) (?=\\)", "$1");
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^' \\?\r\n\t]+) (?=\r\n)", "$1");
            // The trailing CR/LF usually comes from the final \par of the editor RTF.
            if (retStr.Length > 1 && retStr.Substring(retStr.Length - 2, 2) == "\r\n")
                retStr = retStr.Remove(retStr.Length - 2, 2);
            if (retStr.Length == 0) return ""; // empty string, nothing more to do
            if (retStr.Length > 1 && retStr.Substring(retStr.Length - 2, 2) == @"\v")   // Remove unused \v
                retStr = retStr.Remove(retStr.Length - 2, 2);
            retStr = _MyItemInfo.RemoveRtfStyles(retStr);
            retStr = retStr.Replace("(![", @"\{");
            retStr = retStr.Replace("(!]", @"\}");
            return retStr.TrimEnd(' ');
        }

        /// <summary>
        /// Instance-free version of StripRtfCommands that DoROAdjustments uses for context. It also
        /// converts \~ and "\'05", passes hex escapes through the evaluator, and leaves styles
        /// untouched.
        /// </summary>
        public static string StaticStripRtfCommands(string rtf)
        {
            string retStr = rtf.Replace(@"\{", "(![");
            retStr = retStr.Replace(@"\}", "(!]");
            retStr = retStr.Replace(@"\~", @"\u160?");
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\\par\r\n(?!\\)", @"\par "); // Get rid of extra returns 
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"[\r\n]", "", System.Text.RegularExpressions.RegexOptions.Singleline);  //Just get rid of \r\n on line breaks
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"^\{(.*)\}$", @"$1", System.Text.RegularExpressions.RegexOptions.Singleline);  // Removes { } on each side of rt
            // Get rid of embedded { } stuff - Remove NamedStyles and Images 
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\{[^{]*?\}", "", System.Text.RegularExpressions.RegexOptions.Singleline);
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"\{[^{]*?\}", "", System.Text.RegularExpressions.RegexOptions.Singleline);
            // put a space after command if its not there so can handle each rtf command
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^' \\?\r\n\t]+)(?=\\)", "$1 ");
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^ \\?\r\n\t]+ )", new System.Text.RegularExpressions.MatchEvaluator(StaticReplaceRTFClause)); // forward match to group 1 and back match to groupnum
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^ \\?\r\n\t]+) (?=\\)", "$1");
            retStr = System.Text.RegularExpressions.Regex.Replace(retStr, @"(\\[^ \\?\r\n\t]+) (?=\r\n)", "$1");
            if (retStr.Length > 1 && retStr.Substring(retStr.Length - 2, 2) == "\r\n")
                retStr = retStr.Remove(retStr.Length - 2, 2);
            if (retStr.Length == 0) return ""; // empty string, nothing more to do
            if (retStr.Length > 1 && retStr.Substring(retStr.Length - 2, 2) == @"\v")   // Remove last \v
                retStr = retStr.Remove(retStr.Length - 2, 2);
            retStr = retStr.Replace("(![", @"\{");
            retStr = retStr.Replace("(!]", @"\}");
            if (retStr.IndexOf(@"\'05") > -1)
                retStr = retStr.Replace(@"\'05", "\u0005");
            return retStr.TrimEnd(' ');
        }

        private int FindTokenChar(string txt, int startIndex)
        {
            bool foundChar = false;
            while (!foundChar)
            {
                int idx = txt.IndexOf('\\', startIndex);
                if (idx < 0) return idx;
                // Is this a foreign character?
                if (txt[idx+1] == 'u' && txt[idx+2] != 'l' || txt[idx+1] == '\'') return idx; // Foreign Char
                // Is this a Link
                if (txt[idx+1] == 'v') return idx;
                // Skip this instance of '\'
                startIndex = idx + 1;
            }
            return -1;
        }

        private int DoTextElement(string text, int startIndex, int index)
        {
            displayTextElement vte = new displayTextElement();
            vte.Type = E_TextElementType.Text;
            // An index of -1 means the element runs to the end of the text.
            int len = index == -1 ? text.Length-startIndex : index - startIndex;
            vte.Text = text.Substring(startIndex, len);
            DisplayTextElementList.Add(vte);
            return index + 1; // skip over "\\"
        }

        private int DoLink(string text, int startIndex)
        {
            int nextIndex = -1;
            int linkIdx = text.IndexOf("#Link:", startIndex);
            // The three characters after "#Link:" decide the parser: "Ref" is a referenced object,
            // anything else a transition.
            if (text.Substring(linkIdx + 6, 3) == "Ref")
                nextIndex = DoRO(text, startIndex); // find end of Link 
            else
                nextIndex = DoTran(text, startIndex); // find end of Link 
            return nextIndex;
        }

        private int DoRO(string text, int index)
        {
            displayLinkElement vte = new displayLinkElement();
            vte.Type = E_TextElementType.ReferencedObject;
            return DoLinkElements(text, index, vte);
        }

        /// <summary>
        /// Recomputes a transition's display text from the current format. Links still holding
        /// "&lt;NewID&gt;" keep their text. Token 1 of the link is the transition ID; when no
        /// record has that ID, the text passed in is returned unchanged.
        /// </summary>
        private string FixTransition(string link, string text)
        {
            if (link.IndexOf(@"<NewID>") > -1) return text; // new transition, text is already correct
            int toID = Convert.ToInt32(link.Split(" ".ToCharArray())[1]);
            if (_MyItemInfo.MyContent.ContentTransitionCount <= 0)
            {
                _MyItemInfo.MyContent.RefreshContentTransitions(); // need to rebuild transitions
                // After a refresh that still finds no transitions, a fixed marker text is returned
                // instead of the display text.
                if (_MyItemInfo.MyContent.ContentTransitionCount <= 0) return @"*Resolved Transition Text*"; // no transitions
            }
            foreach (TransitionInfo ct in _MyItemInfo.MyContent.ContentTransitions)
            {
                if (ct.TransitionID == toID)
                {
                    string resTranText = ct.ResolvePathTo(_MyFormat, _MyItemInfo, ct.TranType, ct.MyItemToID, ct.MyItemRangeID);
                    return resTranText; // Find new result based on Format.
                }
            }
            return text;
        }

        private int DoTran(string text, int index)
        {
            displayLinkElement vte = new displayLinkElement();
            int linkIdx = text.IndexOf(@"#Link", index);
            // "#Link:" plus "Transition" is 16 characters, so position 16 is the character right
            // after "Transition". An 'R' there means "TransitionRange".
            vte.Type = text[linkIdx + 16] == 'R' ? E_TextElementType.TransitionRange : E_TextElementType.Transition;	 // Transition or Transition Range
            return DoLinkElements(text, index, vte);
        }

        /// <summary>
        /// Formats referenced-object text for its position. Hidden link segments are first removed
        /// from the context strings. Optional underlining is then applied, and the first enabled
        /// capitalization rule that applies wins. If none does, high-level items may get only their
        /// first letter capitalized; for example, "5 psig" becomes "5 Psig".
        /// </summary>
        private string DoROFormatFlags(string roText, string beforeRO, string afterRO)
        {
            string rtnstr = roText;
            // remove referenced object tags
            beforeRO = Regex.Replace(beforeRO, @"(\\[^v \\]+)*\\v(\\[^v \\]+)* .*?\\v0(\\[^v \\]+)*( |$)", @"");
            afterRO = Regex.Replace(afterRO, @"(\\[^v \\]+)*\\v(\\[^v \\]+)* .*?\\v0(\\[^v \\]+)*( |$)", @"");
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UnderlineRo)
            {
                rtnstr = @"\ul " + rtnstr + @"\ulnone ";
            }
            if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpcaseAllRoUnits)
                return UpperCaseUnits(rtnstr);
            else if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapHighRo && _MyItemInfo.IsHigh)
                return UpperCaseUnits(rtnstr);
            else if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapRoIfLastLower && Regex.IsMatch(afterRO, @".*[a-z].*") && Char.IsUpper(LastAlpha(beforeRO)))
            {
                return UpperCaseUnits(rtnstr);
            }
            else if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoAftrDash && Regex.IsMatch(beforeRO, @".*\\u8209\?( |\\u160\?)$"))
            {
                return UpperCaseUnits(rtnstr);
            }
            else if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.UpRoIfPrevUpper && Char.IsUpper(LastAlpha(beforeRO)))
            {
                return UpperCaseUnits(rtnstr);
            }
            else
            {
                if (_MyItemInfo.ActiveFormat.PlantFormat.FormatData.ROData.CapFirstLetterInHighRO && _MyItemInfo.IsHigh)
                {
                    int i = 0;
                    string startStr = "";
                    while (i < rtnstr.Length && !Char.IsLetter(rtnstr[i])) startStr += rtnstr[i++];
                    if (i < rtnstr.Length)
                    {
                        startStr += Char.ToUpper(rtnstr[i]);
                        if (i + 1 < rtnstr.Length) startStr += rtnstr.Substring(i + 1);
                    }
                    rtnstr = startStr;
                }
                return rtnstr;
            }
        }

        /// <summary>
        /// Upper-cases everything, then restores lowercase "x10" so exponent notation from
        /// DoFortranFormat stays readable. For example, "5x10 psig" becomes "5x10 PSIG".
        /// </summary>
        private string UpperCaseUnits(string rtnstr)
        {
            return rtnstr.ToUpper().Replace("X10", "x10");
        }

        private char LastAlpha(string beforeRO)
        {
            // The greedy ".*" pushes the captured letter to the last letter in the string. With no
            // letters, '\0' is returned, which Char.IsUpper reports as false.
            Match m = Regex.Match(beforeRO, @".*([a-zA-Z])[^a-zA-Z]*");
            if (m.Success)
                return m.Groups[1].ToString()[0];
            else
                return '\0';
        }

        private int DoLinkElements(string text, int index, displayLinkElement vte)
        {
            int linkIdx = text.IndexOf(@"#Link", index);		// find #Link 
            // Get Display Text
            int dIndex = text.IndexOf(@"\v0 ", index);
            int bIndex = text.IndexOf(@"\v ", dIndex);			// finds end of display text
            // don't include the up flag
            int uIndex = text.IndexOf(@"\v\up0 ", dIndex);
            if (uIndex > 0 && (bIndex < 0 || bIndex > uIndex))
                bIndex = uIndex;

            // Adding 4 skips the "\v0 " marker itself.
            vte.Text = text.Substring(dIndex + 4, bIndex - dIndex - 4);		// finds start of Link Text
            int normalLinkIdx = text.IndexOf(@"\v0 ", linkIdx);
            if (normalLinkIdx == -1)
                normalLinkIdx = text.IndexOf(@"\v0", linkIdx);		// finds end of Link 
            int figOrTableIdx = text.IndexOf(@"[END>", linkIdx);
            int eIndex = normalLinkIdx < figOrTableIdx ? normalLinkIdx : figOrTableIdx;
            vte.Link = text.Substring(linkIdx + 6, eIndex - linkIdx - 6);

            string fixTranText = null;
            if (vte.Type != E_TextElementType.ReferencedObject)
            {
                fixTranText = FixTransition(vte.Link, vte.Text);
                vte.Text = fixTranText; // for when text is invalid assume transition changed and use regenerated text
            }

            // The segment is closed by the first "\v0" after "[END>". When the link data already
            // stopped at "[END>", the search starts just inside that marker.
            int nIndex = eIndex == figOrTableIdx ? eIndex + 3 : text.IndexOf(@"[END>", eIndex + 3);
            int zIndex = text.IndexOf(@"\v0", nIndex); // find end of celltext object	
            int newTextStart = 0;
            int offset = 4;
            // The closing "\v0" is normally followed by a space that belongs to the segment. When
            // it ends the text, or another command follows directly, there is no space, so only 3
            // characters are counted.
            if (zIndex + 3 == text.Length)			// end of string
                offset = 3;
            else if (text[zIndex + 3] == '\\')		// last space has been removed
                offset = 3;

            vte.TextAndLink = text.Substring(index, zIndex - index + offset);		// finds end of Link
            newTextStart = zIndex + offset;		// finds beginning of new text (should be blank)
            if (vte.Type != E_TextElementType.ReferencedObject)
            {
                // A raw segment holding the "(Resolved Transition Text)" placeholder gets the
                // regenerated text substituted into it.
                if (vte.TextAndLink.Contains(@"(Resolved Transition Text)"))
                    vte.TextAndLink = vte.TextAndLink.Replace(@"(Resolved Transition Text)", fixTranText);
                else if (vte.Text != fixTranText)
                    vte.Text = fixTranText;
            }
            DisplayTextElementList.Add(vte);						// add DisplayTextElement to List
            return newTextStart;		// returns index of the new text (hopefully blank!)
        }

        private int DoSymbol(string text, int startIndex, int index)
        {
            displayTextElement vte = new displayTextElement();
            vte.Type = E_TextElementType.Symbol;
            int endIdx = -1;
            if (text[index + 1] == '\'') endIdx = index + 3;
            else endIdx = text.IndexOf("?", index);
            vte.Text = text.Substring(index, endIdx - index + 1);
            DisplayTextElementList.Add(vte);
            return endIdx + 1;
        }

        #region Replace Words Stuff

        /// <summary>
        /// Applies the format's replace-word rules to step content only. When there is at least one
        /// rule, content types below 20000 are returned unchanged. For each rule, the first
        /// location flag that fits the item enables it. Rules with both ASCII flags match without
        /// regard to case, rules with exactly one ASCII flag are skipped, and rules with neither
        /// match case exactly.
        /// </summary>
        private string DoReplaceWords(string Text)
        {
            ReplaceStrList replaceWords = _MyFormat.PlantFormat.FormatData.SectData.ReplaceStrList;
            foreach (ReplaceStr rw in replaceWords)
            {
                if (_MyItemInfo.MyContent.Type < 20000) // Only replace words in steps
                    return Text;
                bool action = false;
                // Determine if this replacement applies. 
                if (_MyItemInfo.IsHigh && (rw.Flag & E_ReplaceFlags.IsHigh) > 0)
                    action = true;
                else if ((_MyItemInfo.IsTable || _MyItemInfo.IsFigure) && (rw.Flag & E_ReplaceFlags.IsTableOrFigure) > 0)
                    action = true;
                else if (_MyItemInfo.IsInRNO && (rw.Flag & E_ReplaceFlags.IsInRNO) > 0)
                    action = true;
                else if (_MyItemInfo.IsCaution && (rw.Flag & E_ReplaceFlags.IsCaution) > 0)
                    action = true;
                else if (_MyItemInfo.IsNote && (rw.Flag & E_ReplaceFlags.IsNote) > 0)
                    action = true;
                else if (_MyItemInfo.IsInFirstLevelSubStep && (rw.Flag & E_ReplaceFlags.IsInFirstLevelSubStep) > 0)
                    action = true;
                else if (_MyItemInfo.IsAccPages && (rw.Flag & E_ReplaceFlags.OutsideAccPages) > 0)
                    action = true;
                // If replacement applies, dispatch to appropriate replacement algorithm
                if (action)
                {
                    ReplaceStr replaceWord = rw;
                    if ((replaceWord.Flag & (E_ReplaceFlags.IsAsciiSearchString | E_ReplaceFlags.IsAsciiReplaceString)) == (E_ReplaceFlags.IsAsciiSearchString | E_ReplaceFlags.IsAsciiReplaceString))
                    {
                        // Only brackets, parentheses and backslashes in the search word are
                        // escaped before it is used as a pattern.
                        string pattern = Regex.Replace(replaceWord.ReplaceWord, @"[[\]\\()]", @"\$0");
                        // A match must be bounded by non-word characters or the ends of the text.
                        // The bracketed lookarounds are character classes, so a match is also
                        // rejected when the character just before or after it is a backslash, 'u',
                        // '1', '6', '0' or '?'.
                        string finalPattern = @"(?<=\W|^)(?<![\\u160?])" + pattern + @"(?![\\u160?])(?=\W|$)";
                        try
                        {
                            Text = Regex.Replace(Text, finalPattern, replaceWord.ReplaceWith, RegexOptions.IgnoreCase);
                        }
                        catch (Exception e)
                        {
                            // A rule whose pattern fails is logged with its format name and
                            // skipped; the text is left unchanged.
                            Console.WriteLine("{0},'{1}',{2},'{3}'", _MyItemInfo.ActiveFormat.Name, pattern, e.GetType().Name, e.Message);
                        }
                    }
                    else if ((replaceWord.Flag & E_ReplaceFlags.IsAsciiReplaceString) > 0) continue;
                    else if ((replaceWord.Flag & E_ReplaceFlags.IsAsciiSearchString) > 0) continue;
                    else
                    {
                        string pattern = Regex.Replace(replaceWord.ReplaceWord, @"[[\]\\()]", @"\$0");
                        string finalPattern = @"(?<=\W|^)(?<![\\u160?])" + pattern + @"(?![\\u160?])(?=\W|$)";
                        try
                        {
                            Text = Regex.Replace(Text, finalPattern, replaceWord.ReplaceWith);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("{0},'{1}',{2},'{3}'", _MyItemInfo.ActiveFormat.Name, pattern, e.GetType().Name, e.Message);
                        }
                    }
                }
            }
            // Any literal "\xA0" left by the replacements is turned into the unicode escape used
            // for non-breaking spaces.
            Text = Text.Replace(@"\xA0", @"\u160?");
            return Text;
        }
        #endregion
    }

}
