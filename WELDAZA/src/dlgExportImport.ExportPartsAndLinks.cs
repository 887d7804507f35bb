/*
 * Writes documents, referenced-object usages, parts, transitions and annotations as XML attributes
 * for export, and on import re-creates transitions from exported XML. Most exporters come in two
 * forms. One builds an XmlElement under a parent node and, when the audit checkbox is checked, may
 * add an "audits" child. The other streams attributes through the shared MyWriter, so it must run
 * while the caller's enclosing element is open. Import looks up old IDs in the Old2NewItem and
 * Old2NewContent maps. Transitions whose targets are not mapped yet are copied into
 * PendingTransitions, and AddTransitions() replays them later.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Printing;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using System.ComponentModel;
using DevComponents.DotNetBar;
using Jaldalin.Print.Library;
using System.Drawing.Imaging;
using Jaldalin.Base.Library;


namespace WELDAZA
{
    public partial class dlgExportImport : Form
    {
        // Export Document
        void ExportDocument(XmlElement xn, DocumentInfo di, string nodename)
        {
            // The stored content and title are the defaults. When conversion to text is switched
            // on and DocReplace holds bytes for this DocID, those bytes are exported instead and
            // libtitle becomes null.
            byte[] content = di.DocContent;
            string title = di.LibTitle;
            // The null test comes first so that ContainsKey is never called on a missing
            // dictionary. All three conditions must hold for the replacement to apply.
            if (DocReplace != null && DocReplace.ContainsKey(di.DocID) && _ConvertROsAndTransitionsToText)
            {
                content = DocReplace[di.DocID];
                title = null;
            }
            // The caller chooses the element name, so the same attribute layout serves every kind
            // of document node.
            XmlElement xe = xn.OwnerDocument.CreateElement(nodename); // documentversion, foldercontent or library
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "docid", di.DocID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "libtitle", title));
            // Binary content cannot go into an attribute as raw bytes, so it is Base64 encoded.
            // The importer must decode it before use.
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "doccontent", Convert.ToBase64String(content)));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "docascii", di.DocAscii));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", di.Config));
            // The timestamp keeps milliseconds. In .NET custom formats, "/" and ":" stand for the
            // current culture's date and time separators, so the text depends on the culture at
            // export time.
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", di.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", di.UserID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "fileextension", di.FileExtension));
            // Any audit rows are nested inside this document's element, before the element is
            // attached to its parent.
            ExportDocumentAudits(xe, di);
            xn.AppendChild(xe);
        }

        /// <summary>
        /// Adds audit history for one document, only when the Export Audits checkbox is ticked.
        /// </summary>
        void ExportDocumentAudits(XmlElement xn, DocumentInfo di)
        {
            if (cbxExportAudits.Checked)
            {
                // Fetches every audit row recorded for this DocID. Filtering happens in the loop
                // below.
                DocumentAuditInfoList dail = DocumentAuditInfoList.Get(di.DocID);
                // The check is on the raw count. If every row is marked deleted, an empty "audits"
                // element is still added.
                if (dail.Count > 0)
                {
                    XmlElement audits = xn.OwnerDocument.CreateElement("audits");
                    foreach (DocumentAuditInfo dai in dail)
                    {
                        // Rows with a nonzero DeleteStatus are skipped, so only live audit records
                        // are exported.
                        if (dai.DeleteStatus != 0) continue; // skip deleted
                        XmlElement xe = xn.OwnerDocument.CreateElement("audit");
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "auditid", dai.AuditID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "docid", dai.DocID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "libtitle", dai.LibTitle));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "doccontent", Convert.ToBase64String(dai.DocContent)));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "docascii", dai.DocAscii));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", dai.Config));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", dai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", dai.UserID));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "fileextension", dai.FileExtension));
                        // Because of the skip above, this attribute is always "0" in the output.
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "deletestatus", dai.DeleteStatus.ToString()));
                        audits.AppendChild(xe);
                    }
                    xn.AppendChild(audits);
                }
            }
        }

        /// <summary>
        /// Streaming counterpart of the element-based ExportDocument, with the same DocReplace
        /// substitution. It writes no audits element.
        /// </summary>
        void ExportDocument(DocumentInfo di, string nodename)
        {
            byte[] content = di.DocContent;
            string title = di.LibTitle;
            if (DocReplace != null && DocReplace.ContainsKey(di.DocID) && _ConvertROsAndTransitionsToText)
            {
                content = DocReplace[di.DocID];
                title = null;
            }
            // Each WriteStartElement is paired with the WriteEndElement below. Dropping either
            // would leave the writer's nesting unbalanced for everything written after it.
            MyWriter.WriteStartElement(nodename); // documentversion, foldercontent or library
            MyWriter.WriteAttributeString("docid", di.DocID.ToString());
            MyWriter.WriteAttributeString("libtitle", title);
            MyWriter.WriteAttributeString("doccontent", Convert.ToBase64String(content));
            MyWriter.WriteAttributeString("docascii", di.DocAscii);
            MyWriter.WriteAttributeString("config", di.Config);
            MyWriter.WriteAttributeString("dts", di.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", di.UserID.ToString());
            MyWriter.WriteAttributeString("fileextension", di.FileExtension);
            MyWriter.WriteEndElement();
        }
        // Export RoUsage
        void ExportROUsage(XmlElement xn, RoUsageInfo ri, string nodename)
        {
            // Same pattern as ExportDocument: the caller supplies the node name, and the element
            // is attached to xn only after its audit step.
            XmlElement xe = xn.OwnerDocument.CreateElement(nodename); // rousagenode or library
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "rousageid", ri.ROUsageID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "contentid", ri.ContentID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "roid", ri.ROID));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", ri.Config));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", ri.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", ri.UserID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "rodbid", ri.RODbID.ToString()));
            // Called before the append so that any audit children end up inside this element.
            ExportROUsageAudits(xe, ri);
            xn.AppendChild(xe);
        }

        void ExportROUsageAudits(XmlElement xe, RoUsageInfo ri)
        {
            if (cbxExportAudits.Checked)
            {
            }
        }

        /// <summary>
        /// Streaming form of ExportROUsage. The writer must already be inside the enclosing
        /// element.
        /// </summary>
        void ExportROUsage(RoUsageInfo ri, string nodename)
        {
            MyWriter.WriteStartElement(nodename); // rousage or library
            MyWriter.WriteAttributeString("rousageid", ri.ROUsageID.ToString());
            MyWriter.WriteAttributeString("contentid", ri.ContentID.ToString());
            MyWriter.WriteAttributeString("roid", ri.ROID);
            MyWriter.WriteAttributeString("config", ri.Config);
            MyWriter.WriteAttributeString("dts", ri.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ri.UserID.ToString());
            MyWriter.WriteAttributeString("rodbid", ri.RODbID.ToString());
            MyWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a part element and then each item the part owns as a child of that element. The
        /// tree nests part, then items, then whatever ExportItem writes for those items.
        /// </summary>
        void ExportPart(XmlElement xn, PartInfo pi, string nodename)
        {
            XmlElement xe = xn.OwnerDocument.CreateElement(nodename); // component or section
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "contentid", pi.ContentID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "fromtype", pi.FromType.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "itemid", pi.ItemID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", pi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", pi.UserID.ToString()));
            // Part audits come before the item children, so "audits" is the first child when
            // present.
            ExportPartAudits(xe, pi);
            xn.AppendChild(xe);
            // Each item's node name is the part's PartType enum name, lower-cased.
            foreach (ItemInfo item in pi.MyItems)
                ExportItem(xe, item, pi.PartType.ToString().ToLower());
        }

        /// <summary>
        /// Adds audit history for a part when audits are enabled, skipping deleted rows as the
        /// document audits do.
        /// </summary>
        void ExportPartAudits(XmlElement xn, PartInfo pi)
        {
            if (cbxExportAudits.Checked)
            {
                // The lookup is keyed on ContentID alone, so audit rows for every part type under
                // this content come back together.
                PartAuditInfoList pail = PartAuditInfoList.Get(pi.ContentID); //Section or Component (gets both)
                if (pail.Count > 0)
                {
                    XmlElement audits = xn.OwnerDocument.CreateElement("audits");
                    foreach (PartAuditInfo pai in pail)
                    {
                        // Deleted audit rows are left out.
                        if (pai.DeleteStatus != 0) continue; // skip deleted
                        XmlElement xe = xn.OwnerDocument.CreateElement("audit");
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "auditid", pai.AuditID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "contentid", pai.ContentID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "fromtype", pai.FromType.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "itemid", pai.ItemID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", pai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", pai.UserID));
                        // Always "0" because deleted rows were skipped above.
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "deletestatus", pai.DeleteStatus.ToString()));
                        audits.AppendChild(xe);
                    }
                    xn.AppendChild(audits);
                }
            }
        }

        /// <summary>
        /// Streaming form of ExportPart. Items are written before WriteEndElement, so they nest
        /// inside the part element.
        /// </summary>
        void ExportPart(PartInfo pi, string nodename)
        {
            MyWriter.WriteStartElement(nodename); // component or section
            MyWriter.WriteAttributeString("contentid", pi.ContentID.ToString());
            MyWriter.WriteAttributeString("fromtype", pi.FromType.ToString());
            MyWriter.WriteAttributeString("itemid", pi.ItemID.ToString());
            MyWriter.WriteAttributeString("dts", pi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", pi.UserID.ToString());
            // Each ExportItem call runs while this part element is still open on MyWriter.
            foreach (ItemInfo item in pi.MyItems)
                ExportItem(item, pi.PartType.ToString().ToLower());
            MyWriter.WriteEndElement();
        }

        // Export Transition
        void ExportTransition(XmlElement xn, TransitionInfo ti, string nodename)
        {
            // The element-based transition export always uses the given node name and never adds a
            // folder attribute. That handling exists only in the streaming form below.
            XmlElement xe = xn.OwnerDocument.CreateElement(nodename); // transition
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "transitionid", ti.TransitionID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "fromid", ti.FromID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "toid", ti.ToID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "rangeid", ti.RangeID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "isrange", ti.IsRange.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "trantype", ti.TranType.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", ti.Config));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", ti.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", ti.UserID.ToString()));
            // Any audit output is nested inside the transition element before it is attached.
            ExportTransitionAudits(xe, ti);
            xn.AppendChild(xe);
        }

        void ExportTransitionAudits(XmlElement xe, TransitionInfo ti)
        {
            if (cbxExportAudits.Checked)
            {
            }
        }

        /// <summary>
        /// Streaming transition export. It marks a transition whose target lies outside the current
        /// folder so that import can tell it apart.
        /// </summary>
        void ExportTransition(TransitionInfo ti, string nodename)
        {
            // An empty string means no folder attribute. The branches below set it only for
            // external targets.
            string fldrname = string.Empty;
            // When the target lives in a document version of a different folder, that folder's
            // name is written as a "folder" attribute and the node name gets the "external"
            // prefix; so does a target in no procedure set. A target in this folder stays a transition.
            if (ti.MyItemToID.MyDocVersion != null && ti.MyItemToID.MyDocVersion.MyFolder.Name != MyFolder.Name)
            {
                // For example, "transition" becomes "externaltransition", which AddTransitions's
                // "transition" queries do not match.
                nodename = "external" + nodename;
                fldrname = ti.MyItemToID.MyDocVersion.MyFolder.Name;
            }
            else if (ti.MyItemToID.MyDocVersion == null)
            {
                nodename = "external" + nodename;
                // A target with no document version gets the literal folder name "UNKNOWN".
                fldrname = "UNKNOWN";
            }
            MyWriter.WriteStartElement(nodename); // transition
            // The folder attribute is written only for external transitions, and it comes before
            // the other attributes.
            if (fldrname != string.Empty)
                MyWriter.WriteAttributeString("folder", fldrname);
            MyWriter.WriteAttributeString("transitionid", ti.TransitionID.ToString());
            MyWriter.WriteAttributeString("fromid", ti.FromID.ToString());
            MyWriter.WriteAttributeString("toid", ti.ToID.ToString());
            MyWriter.WriteAttributeString("rangeid", ti.RangeID.ToString());
            MyWriter.WriteAttributeString("isrange", ti.IsRange.ToString());
            MyWriter.WriteAttributeString("trantype", ti.TranType.ToString());
            MyWriter.WriteAttributeString("config", ti.Config);
            MyWriter.WriteAttributeString("dts", ti.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ti.UserID.ToString());
            MyWriter.WriteEndElement();
        }

        // Export Annotation
        void ExportAnnotation(XmlElement xn, AnnotationInfo ai, string nodename)
        {
            // Unlike the streaming form, this variant also writes "typename", resolved through
            // MyAnnotationType.
            XmlElement xe = xn.OwnerDocument.CreateElement(nodename); // annotation or annotationtext
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "annotationid", ai.AnnotationID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "itemid", ai.ItemID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "typeid", ai.TypeID.ToString()));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "typename", ai.MyAnnotationType.Name));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "rtftext", ai.RtfText));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "searchtext", ai.SearchText));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", ai.Config));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", ai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", ai.UserID.ToString()));
            // Audit rows for this annotation are nested inside its element.
            ExportAnnotationAudits(xe, ai);
            xn.AppendChild(xe);
        }

        // Export Annotation
        void ExportAnnotationAudits(XmlElement xn, AnnotationInfo ai)
        {
            // Exports audit history for one annotation when audits are enabled.
            if (cbxExportAudits.Checked)
            {
                // Audit rows are fetched by AnnotationID rather than by item.
                AnnotationAuditInfoList aail = AnnotationAuditInfoList.GetByAnnotationID(ai.AnnotationID);
                if (aail.Count > 0)
                {
                    XmlElement audits = xn.OwnerDocument.CreateElement("audits");
                    foreach (AnnotationAuditInfo aai in aail)
                    {
                        // Deleted audit rows are not exported, so "deletestatus" below is always
                        // "0".
                        if (aai.DeleteStatus != 0) continue; // skip deleted
                        XmlElement xe = xn.OwnerDocument.CreateElement("audit");
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "auditid", aai.AuditID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "annotationid", aai.AnnotationID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "itemid", aai.ItemID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "typeid", aai.TypeID.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "rtftext", aai.RtfText));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "searchtext", aai.SearchText));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "config", aai.Config));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "deletestatus", aai.DeleteStatus.ToString()));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "dts", aai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "userid", aai.UserID));
                        // Besides the row's own dts, the audit records when the action happened,
                        // written in the same millisecond format.
                        xe.Attributes.SetNamedItem(AddAttribute(xe.OwnerDocument, "actiondts", aai.ActionWhen.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                        audits.AppendChild(xe);
                    }
                    xn.AppendChild(audits);
                }
            }
        }

        // Export Annotation
        void ExportAnnotation(AnnotationInfo ai, string nodename)
        {
            // Streaming annotation export. It writes no typename and no audits.
            MyWriter.WriteStartElement(nodename); // annotation or annotationtext
            MyWriter.WriteAttributeString("annotationid", ai.AnnotationID.ToString());
            MyWriter.WriteAttributeString("itemid", ai.ItemID.ToString());
            MyWriter.WriteAttributeString("typeid", ai.TypeID.ToString());
            MyWriter.WriteAttributeString("rtftext", ai.RtfText);
            MyWriter.WriteAttributeString("searchtext", ai.SearchText);
            MyWriter.WriteAttributeString("config", ai.Config);
            MyWriter.WriteAttributeString("dts", ai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ai.UserID.ToString());
            MyWriter.WriteEndElement();
        }

        /// <summary>
        /// Re-creates the transitions exported as direct children of xn, all starting from the
        /// given content. It rewrites the link tokens in the content's text and grid data to the
        /// new IDs. A transition that cannot be resolved yet is deferred to PendingTransitions.
        /// </summary>
        void AddTransitions(Content content, XmlNode xn)
        {
            // "./transition" matches only direct children named transition, so
            // "externaltransition" nodes are not picked up here.
            XmlNodeList xnl = xn.SelectNodes("./transition");
            int oldToId, oldTransitionId, tranType, isRange, oldRangeId, newRangeId;
            string sConfig, user;
            DateTime CRTS;
            string origLine, finalLine;
            Transition transition;
            foreach (XmlNode node in xnl)
            {
                // int.Parse throws FormatException if the attribute text is not an integer. A
                // missing attribute makes GetNamedItem return null, and reading InnerText then
                // throws.
                oldToId = int.Parse(node.Attributes.GetNamedItem("toid").InnerText);
                oldRangeId = int.Parse(node.Attributes.GetNamedItem("rangeid").InnerText);
                // Both the target and the range item must already have new IDs. Otherwise the
                // transition is parked for a later pass.
                if (Old2NewItem.ContainsKey(oldToId) && Old2NewItem.ContainsKey(oldRangeId))
                {
                    oldTransitionId = int.Parse(node.Attributes.GetNamedItem("transitionid").InnerText);
                    isRange = int.Parse(node.Attributes.GetNamedItem("isrange").InnerText);
                    tranType = int.Parse(node.Attributes.GetNamedItem("trantype").InnerText);
                    sConfig = node.Attributes.GetNamedItem("config").InnerText;
                    user = node.Attributes.GetNamedItem("userid").InnerText;
                    CRTS = DateTime.Parse(node.Attributes.GetNamedItem("dts").InnerText);
                    // Rebuilds the token exactly as it appears in the imported text. For example,
                    // type 7, transition 50 and target 120 give "#Link:Transition:7 50 120".
                    if (isRange == 0)
                        origLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                    else
                        origLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, oldRangeId);
                    // From here on oldToId holds the new item ID, and later lines depend on that.
                    oldToId = Old2NewItem[oldToId];
                    newRangeId = Old2NewItem[oldRangeId];
                    // Creates the transition in the database from this content to the mapped
                    // target and range items, keeping the exported config, timestamp and user.
                    transition = Transition.MakeTransition(content, Item.Get(oldToId), Item.Get(newRangeId), isRange, tranType, sConfig, CRTS, user);
                    // oldTransitionId now holds the new database ID. In the example, if item 120
                    // maps to 900 and the new transition is 3001, finalLine becomes
                    // "#Link:Transition:7 3001 900".
                    oldTransitionId = transition.TransitionID;
                    if (isRange == 0)
                        finalLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                    else // #Link:TransitionRange:7 1303237 1303289 1303410
                        finalLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, newRangeId);
                    // An exact-string replace of every occurrence. If the text does not contain
                    // origLine character for character, the text is left as it was.
                    content.Text = content.Text.Replace(origLine, finalLine);
                    // Grid content keeps its own copy of the link text, so it is rewritten too
                    // when a grid with data exists.
                    if (content.MyGrid != null && content.MyGrid.Data != "")
                        content.MyGrid.Data = content.MyGrid.Data.Replace(origLine, finalLine);
                    // Runs after the tokens are rewritten, using the saved transition read back by
                    // its new ID.
                    content.FixTransitionText(TransitionInfo.Get(transition.TransitionID));
                    // The grid is saved before the content, matching the order of the edits above.
                    if (content.MyGrid != null && content.MyGrid.Data != "")
                        content.MyGrid.Save();
                    content.Save();
                }
                else
                {
                    // The node belongs to the imported document, so ImportNode makes a deep copy
                    // owned by PendingTransitions before it can be appended there.
                    PendingTransitions.DocumentElement.AppendChild(PendingTransitions.ImportNode(node, true));
                }
            }
        }

        /// <summary>
        /// Replays the transitions parked in PendingTransitions, once more of their targets have
        /// been mapped.
        /// </summary>
        void AddTransitions()
        {
            AddTransitions(PendingTransitions);
        }

        /// <summary>
        /// Processes every transition element anywhere in xd, resolving both source and target
        /// through the old-to-new maps.
        /// </summary>
        void AddTransitions(XmlDocument xd)
        {
            // "//transition" searches the whole document, so nesting depth does not matter.
            // Elements named "externaltransition" are not matched.
            XmlNodeList xnl = xd.SelectNodes("//transition");
            // Shows the number of transitions found before any are processed.
            lblImportStatus.Text = string.Format("Updating {0} Tranistions", xnl.Count.ToString());
            int oldFromId, oldToId, oldRangeId, oldTransitionId, tranType, isRange;
            string sConfig, user;
            DateTime CRTS;
            string origLine, finalLine;
            Content fromContent;
            Transition transition;
            foreach (XmlNode node in xnl)
            {
                oldFromId = int.Parse(node.Attributes.GetNamedItem("fromid").InnerText);
                oldToId = int.Parse(node.Attributes.GetNamedItem("toid").InnerText);
                oldRangeId = int.Parse(node.Attributes.GetNamedItem("rangeid").InnerText);
                tranType = int.Parse(node.Attributes.GetNamedItem("trantype").InnerText);
                // A transition whose source content has no new ID is left untouched, and its node
                // text is not set to "done".
                if (Old2NewContent.ContainsKey(oldFromId))
                {
                    // When both target and range are mapped, the transition is rebuilt against the
                    // new items. Otherwise the branch below tries the exported IDs directly.
                    if (Old2NewItem.ContainsKey(oldToId) && Old2NewItem.ContainsKey(oldRangeId))
                    {
                        oldTransitionId = int.Parse(node.Attributes.GetNamedItem("transitionid").InnerText);
                        isRange = int.Parse(node.Attributes.GetNamedItem("isrange").InnerText);
                        sConfig = node.Attributes.GetNamedItem("config").InnerText;
                        user = node.Attributes.GetNamedItem("userid").InnerText;
                        CRTS = DateTime.Parse(node.Attributes.GetNamedItem("dts").InnerText);
                        if (isRange == 0)
                            origLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                        else
                            origLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, oldRangeId);
                        // The three IDs are replaced with their new values. The origLine built
                        // above still holds the old ones for the search.
                        oldFromId = Old2NewContent[oldFromId];
                        oldToId = Old2NewItem[oldToId];
                        oldRangeId = Old2NewItem[oldRangeId];
                        fromContent = Content.Get(oldFromId);
                        transition = Transition.MakeTransition(fromContent, Item.Get(oldToId), Item.Get(oldRangeId), isRange, tranType, sConfig, CRTS, user);
                        oldTransitionId = transition.TransitionID;
                        if (isRange == 0)
                            finalLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                        else
                            finalLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, oldRangeId);
                        fromContent.Text = fromContent.Text.Replace(origLine, finalLine);
                        if (fromContent.MyGrid != null && fromContent.MyGrid.Data != "")
                            fromContent.MyGrid.Data = fromContent.MyGrid.Data.Replace(origLine, finalLine);
                        // hyper becomes true only when the target has an active section whose
                        // config has SubSection_Edit set to "N". Without an active section it
                        // stays false.
                        bool hyper = false;
                        if (TransitionInfo.Get(transition.TransitionID).MyItemToID.ActiveSection != null)
                        {
                            SectionConfig sc = TransitionInfo.Get(transition.TransitionID).MyItemToID.ActiveSection.MyConfig as SectionConfig;
                            hyper = sc.SubSection_Edit == "N";
                        }
                        // The hyper flag chosen above is passed to FixTransitionText.
                        fromContent.FixTransitionText(TransitionInfo.Get(transition.TransitionID), hyper);
                        if (fromContent.MyGrid != null && fromContent.MyGrid.Data != "")
                            fromContent.MyGrid.Save();
                        fromContent.Save();
                        // Setting the node's text marks this transition as processed.
                        node.InnerText = "done";
                    }
                    else
                    {
                        // The target or range has no new ID here, so the exported item IDs are
                        // passed to Item.Get unchanged.
                        bool hyper = false;
                        oldTransitionId = int.Parse(node.Attributes.GetNamedItem("transitionid").InnerText);
                        isRange = int.Parse(node.Attributes.GetNamedItem("isrange").InnerText);
                        sConfig = node.Attributes.GetNamedItem("config").InnerText;
                        user = node.Attributes.GetNamedItem("userid").InnerText;
                        CRTS = DateTime.Parse(node.Attributes.GetNamedItem("dts").InnerText);
                        if (isRange == 0)
                            origLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                        else
                            origLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, oldRangeId);
                        oldFromId = Old2NewContent[oldFromId];
                        fromContent = Content.Get(oldFromId);

                        // The resulting TransitionID decides the path below: a negative ID skips
                        // the token rewrite.
                        transition = Transition.MakeTransition(fromContent, Item.Get(oldToId), Item.Get(oldRangeId), isRange, tranType, sConfig, CRTS, user);

                        // With a negative ID, the text is fixed with hyper set to true and only
                        // the content is saved. The link token and the grid data are left
                        // unchanged.
                        if(transition.TransitionID < 0)
                        {
                            hyper = true;
                            fromContent.FixTransitionText(TransitionInfo.Get(transition.TransitionID), hyper);
                            fromContent.Save();
                            node.InnerText = "done";
                        }
                        else
                        {
                            // A non-negative ID takes the normal path: the tokens are rewritten to
                            // the new transition ID, while the target and range keep their
                            // exported IDs.
                            oldTransitionId = transition.TransitionID;
                            if (isRange == 0)
                                finalLine = string.Format("#Link:Transition:{0} {1} {2}", tranType, oldTransitionId, oldToId);
                            else
                                finalLine = string.Format("#Link:TransitionRange:{0} {1} {2} {3}", tranType, oldTransitionId, oldToId, oldRangeId);
                            fromContent.Text = fromContent.Text.Replace(origLine, finalLine);
                            if (fromContent.MyGrid != null && fromContent.MyGrid.Data != "")
                                fromContent.MyGrid.Data = fromContent.MyGrid.Data.Replace(origLine, finalLine);
                            if (TransitionInfo.Get(transition.TransitionID).MyItemToID.ActiveSection != null)
                            {
                                SectionConfig sc = TransitionInfo.Get(transition.TransitionID).MyItemToID.ActiveSection.MyConfig as SectionConfig;
                                hyper = sc.SubSection_Edit == "N";
                            }
                            // In this branch the value passed to FixTransitionText is always true,
                            // whatever the section config gave.
                            hyper = true;
                            fromContent.FixTransitionText(TransitionInfo.Get(transition.TransitionID), hyper);
                            if (fromContent.MyGrid != null && fromContent.MyGrid.Data != "")
                                fromContent.MyGrid.Save();
                            fromContent.Save();
                            node.InnerText = "done";
                            // Records that at least one transition took the text-conversion path.
                            // Because hyper is true here, the flag is set whenever this branch
                            // runs.
                            _DidConvertTransitionsToText |= hyper;
                        }
                    }
                }
            }
        }

    }
}
