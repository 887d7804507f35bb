/*
 * Turns an item tree into export XML by recursing from an item to its content, and from content to
 * its transitions, RO usages, entry with its document, grid, image and parts. There are two
 * parallel paths. The overloads taking an XmlElement build an in-memory DOM under a
 * caller-supplied XmlDocument, and when cbxExportAudits is checked they add an audits child
 * holding each live audit record. The overloads without an XmlElement stream the same elements and
 * attributes through the shared MyWriter and write no audits. Both paths advance the procedure,
 * section and step progress bars and labels as items pass, and both read the
 * _ConvertROsAndTransitionsToText flag that the DocReplace setter keeps in step with whether a
 * replacement dictionary is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Xml;
using Csla;
using Jaldalin.Print.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class dlgExportImport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point of the DOM path. It creates the root element, adds the RO database and RO
        /// file attributes when the item is a procedure, appends the root as the document element,
        /// then hands it to the recursive overload to fill in.
        /// </summary>
        public void ExportItem(XmlDocument xd, ItemInfo ii, string nodename)
        {
            // The element takes the caller's nodename; the recursive overload fills this element
            // in place, rather than nesting a copy, only when that name is "procedure".
            XmlElement xn = xd.CreateElement(nodename);
            // A draft with no RO database (no association) writes no RO attributes.
            if (ii.IsProcedure && ii.MyDocVersion.DocVersionAssociationCount > 0)
            {
                // Only the first DocVersionAssociation is read.
                xn.Attributes.SetNamedItem(AddAttribute(xn.OwnerDocument, "rodbid", ii.MyDocVersion.DocVersionAssociations[0].MyROFst.MyRODb.RODbID.ToString()));
                // rofolderpath comes from the same RO database as rodbid. SetNamedItem replaces
                // any attribute with the same name, so each attribute name appears once on the
                // element.
                xn.Attributes.SetNamedItem(AddAttribute(xn.OwnerDocument, "rofolderpath", ii.MyDocVersion.DocVersionAssociations[0].MyROFst.MyRODb.FolderPath));
                xn.Attributes.SetNamedItem(AddAttribute(xn.OwnerDocument, "rofstid", ii.MyDocVersion.DocVersionAssociations[0].MyROFst.ROFstID.ToString()));
                // The timestamp format gives month/day/year with a 24-hour clock and milliseconds,
                // so 2:05:09.007 PM prints its time as "14:05:09.007". The "/" and ":" in a custom
                // format are the current culture's separators, so the output can vary with locale;
                // every dts attribute in this file uses the same format.
                xn.Attributes.SetNamedItem(AddAttribute(xn.OwnerDocument, "rofstdts", ii.MyDocVersion.DocVersionAssociations[0].MyROFst.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            }
            // An XmlDocument holds only one document element, so xd must not already have one; a
            // second AppendChild of an element throws InvalidOperationException.
            xd.AppendChild(xn);
            // Passing the same nodename lets the recursive overload see the "procedure" name and
            // write into this root instead of adding a child under it.
            ExportItem(xn, ii, nodename);
        }
        /// <summary>
        /// Recursive DOM overload: picks or creates the element for ii, advances the progress
        /// display according to the item's kind, writes the identity attributes, then adds children
        /// in a fixed order: audits, content, annotations.
        /// </summary>
        private void ExportItem(XmlElement xn, ItemInfo ii, string nodename)
        {
            XmlElement xn2 = null;
            // A parent named "procedure" is filled in place, so the root made by the public
            // overload receives the item attributes directly; any other parent gets a new nodename
            // child.
            if (xn.Name == "procedure")
                xn2 = xn;
            else
            {
                xn2 = xn.OwnerDocument.CreateElement(nodename);
                xn.AppendChild(xn2);
            }
            // Start of a procedure: step the procedure bar, then reset the section and step bars
            // for this procedure's sections.
            if (ii.IsProcedure)
            {
                pbExportProcedure.PerformStep();
                // The label is built from the bar after stepping, e.g. "3 of 12 Procedures" for
                // Value 3 and Maximum 12.
                lblExportProcedure.Text = string.Format("{0} of {1} Procedures", pbExportProcedure.Value.ToString(), pbExportProcedure.Maximum.ToString());
                // Elapsed time is measured from MyStart, which is expected to hold the export's
                // start time; the TimeSpan prints as hours:minutes:seconds with a fraction, e.g.
                // "00:01:23.4560000".
                TimeSpan totalElapsedTime4 = DateTime.Now.Subtract(MyStart);
                lblExportTime.Text = "Elapsed Time: " + totalElapsedTime4.ToString();
                // DoEvents pumps the message queue so the bars and labels repaint during this long
                // synchronous export; it also lets any other queued UI input run partway through
                // the export.
                Application.DoEvents();
                // Zeroing Value and then Maximum empties both bars before the new counts are set.
                pbExportSection.Value = 0;
                pbExportSection.Maximum = pbExportSection.Value;
                pbExportStep.Value = 0;
                pbExportStep.Maximum = pbExportStep.Value;
                // The section count becomes the bar's maximum, and each section directly under
                // this procedure steps the bar once below.
                if (ii.Sections != null)
                    pbExportSection.Maximum = ii.Sections.Count;
                else
                {
                    // With no sections, both bars get a maximum of one and are stepped once, so
                    // they show full and the labels read just "Sections" and "Steps" instead of
                    // counts.
                    pbExportSection.Maximum = 1;
                    pbExportSection.PerformStep();
                    pbExportStep.Maximum = 1;
                    pbExportStep.PerformStep();
                    lblExportSection.Text = "Sections";
                    lblExportStep.Text = "Steps";
                    Application.DoEvents();
                }
            }

            // Only sections whose active parent is a procedure advance the section bar; sections
            // under any other parent are exported without touching the bars.
            if (ii.IsSection && ii.ActiveParent.IsProcedure)
            {
                pbExportSection.PerformStep();
                lblExportSection.Text = string.Format("{0} of {1} Sections", pbExportSection.Value.ToString(), pbExportSection.Maximum.ToString());
                Application.DoEvents();
                pbExportStep.Value = 0;
                pbExportStep.Maximum = pbExportStep.Value;
                // A section with steps sets the step bar's maximum to its step count. A section
                // with no Steps fills the bar in a single step and sets the label to "Word Section
                // Data".
                if (ii.Steps != null)
                    pbExportStep.Maximum = ii.Steps.Count;
                else
                {
                    pbExportStep.Maximum = 1;
                    pbExportStep.PerformStep();
                    lblExportStep.Text = "Word Section Data";
                    Application.DoEvents();
                }
            }
            // Only steps directly under such a section advance the step bar; a section with 3
            // steps shows "1 of 3 Steps", then "2 of 3", then "3 of 3". Steps with any other
            // parent leave the bar unchanged.
            if (ii.IsStep && ii.ActiveParent.IsSection && ii.ActiveParent.ActiveParent.IsProcedure)
            {
                pbExportStep.PerformStep();
                lblExportStep.Text = string.Format("{0} of {1} Steps", pbExportStep.Value.ToString(), pbExportStep.Maximum.ToString());
                Application.DoEvents();
            }

            // The identity attributes are written before any child element is added, as ToString
            // forms of the IDs.
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "itemid", ii.ItemID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "previousid", ii.PreviousID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", ii.ContentID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", ii.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            
            // Audits are added before content, so when they are enabled the item element's first
            // child is its audits element.
            ExportItemAudits(xn2, ii);

            ExportContent(xn2, ii.MyContent, "content");
            // Annotations come last, one annotation element each; the count check avoids reading
            // ItemAnnotations when there are none.
            if (ii.ItemAnnotationCount > 0)
            {
                foreach (AnnotationInfo ai in ii.ItemAnnotations)
                    ExportAnnotation(xn2, ai, "annotation");
            }

        }
        /// <summary>
        /// Adds item audits for this ItemID only when cbxExportAudits is checked. Records with a
        /// nonzero DeleteStatus are skipped, so every written deletestatus is "0". If the list has
        /// records but all of them are skipped, an empty audits element is still appended.
        /// </summary>
        private void ExportItemAudits(XmlElement xn, ItemInfo ii)
        {
            if (cbxExportAudits.Checked)
            {
                // The audit list is fetched once for each exported item while the box is checked.
                ItemAuditInfoList iali = ItemAuditInfoList.Get(ii.ItemID);
                if (iali.Count > 0)
                {
                    XmlElement xa = xn.OwnerDocument.CreateElement("audits");
                    foreach (ItemAuditInfo iai in iali)
                    {
                        if (iai.DeleteStatus == 0)
                        {
                            XmlElement xn2 = xn.OwnerDocument.CreateElement("audit");
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "auditid", iai.AuditID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", iai.ContentID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "deletestatus", iai.DeleteStatus.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", iai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "itemid", iai.ItemID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "previousid", iai.PreviousID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", iai.UserID));
                            xa.AppendChild(xn2);
                        }
                    }
                    xn.AppendChild(xa);
                }
            }
        }

        /// <summary>
        /// Setting a non-null dictionary turns on link stripping for content text and grid data,
        /// and setting null turns it off again. This file reads only the flag, never the
        /// dictionary's contents.
        /// </summary>
        public Dictionary<int, byte[]> DocReplace
        {
            get { return _DocReplace; }
            set
            {
                _DocReplace = value;
                _ConvertROsAndTransitionsToText = value != null;
            }
        }
        /// <summary>
        /// Streaming counterpart of the recursive DOM overload: it writes the same item attributes,
        /// content and annotations through MyWriter, with no audits and no elapsed-time label.
        /// Unlike the DOM path, it steps the section and step bars for every section and step,
        /// whatever the parent.
        /// </summary>
        private void ExportItem(ItemInfo ii, string nodename)
        {
            if (ii.IsProcedure)
            {
                pbExportProcedure.PerformStep();
                lblExportProcedure.Text = string.Format("{0} of {1} Procedures", pbExportProcedure.Value.ToString(), pbExportProcedure.Maximum.ToString());
                Application.DoEvents();
                // Only Value is reset here; both branches below then overwrite the section bar's
                // Maximum.
                pbExportSection.Value = 0;
                pbExportStep.Value = 0;
                if (ii.Sections != null)
                    pbExportSection.Maximum = ii.Sections.Count;
                else
                {
                    pbExportSection.Maximum = 1;
                    pbExportSection.PerformStep();
                    pbExportStep.Maximum = 1;
                    pbExportStep.PerformStep();
                    lblExportSection.Text = "Sections";
                    lblExportStep.Text = "Steps";
                    Application.DoEvents();
                }
            }
            if (ii.IsSection)
            {
                pbExportSection.PerformStep();
                lblExportSection.Text = string.Format("{0} of {1} Sections", pbExportSection.Value.ToString(), pbExportSection.Maximum.ToString());
                Application.DoEvents();
                pbExportStep.Value = 0;
                if (ii.Steps != null)
                    pbExportStep.Maximum = ii.Steps.Count;
                else
                {
                    pbExportStep.Maximum = 1;
                    pbExportStep.PerformStep();
                    lblExportStep.Text = "Word Section Data";
                    Application.DoEvents();
                }
            }
            if (ii.IsStep)
            {
                pbExportStep.PerformStep();
                lblExportStep.Text = string.Format("{0} of {1} Steps", pbExportStep.Value.ToString(), pbExportStep.Maximum.ToString());
                Application.DoEvents();
            }

            // The element is opened before its attributes and closed only after every child,
            // because XmlWriter accepts attributes only before any child content. Each Export call
            // below must leave its own elements closed.
            MyWriter.WriteStartElement(nodename);

            MyWriter.WriteAttributeString("itemid", ii.ItemID.ToString());
            MyWriter.WriteAttributeString("previousid", ii.PreviousID.ToString());
            MyWriter.WriteAttributeString("contentid", ii.ContentID.ToString());
            MyWriter.WriteAttributeString("dts", ii.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));

            ExportContent(ii.MyContent, "content");
            if (ii.ItemAnnotationCount > 0)
            {
                foreach (AnnotationInfo ai in ii.ItemAnnotations)
                    ExportAnnotation(ai, "annotation");
            }

            // Closing here keeps the next sibling item from nesting inside this one.
            MyWriter.WriteEndElement();
        }
        /// <summary>
        /// Builds the content element: attributes, then optional audits, then transitions, RO
        /// usages, entry, grid, image and parts as children. Each group is added only when its
        /// count is positive.
        /// </summary>
        private void ExportContent(XmlElement xn, ContentInfo ci, string nodename)
        {
            XmlElement xn2 = xn.OwnerDocument.CreateElement(nodename);

            // With the conversion flag on, StripLinks is applied to the text; otherwise the stored
            // text is written unchanged.
            string txt = _ConvertROsAndTransitionsToText ? ItemInfo.StripLinks(ci.Text) : ci.Text;

            // A null format gives an empty formatfilename, while formatid is still written from
            // FormatID.
            string formatFilename = (ci.MyFormat != null) ? ci.MyFormat.Name : "";

            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", ci.ContentID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "number", ci.Number));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "text", txt));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "type", ci.Type.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "formatid", ci.FormatID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", ci.Config));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", ci.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", ci.UserID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "formatfilename", formatFilename));
            // Audits are attached before xn2 joins the tree and before its other children, so they
            // come first under the content element.
            ExportContentAudits(xn2, ci);
            
            xn.AppendChild(xn2);
            if (ci.ContentTransitionCount > 0)
            {
                foreach (TransitionInfo ti in ci.ContentTransitions)
                    ExportTransition(xn2, ti, "transition");
            }
            if (ci.ContentRoUsageCount > 0)
            {
                foreach (RoUsageInfo rui in ci.ContentRoUsages)
                    ExportROUsage(xn2, rui, "rousage");
            }
            // Entry, grid and image are single objects, each written once when its count is
            // positive.
            if (ci.ContentEntryCount > 0)
                ExportEntry(xn2, ci.MyEntry, "entry");
            if (ci.ContentGridCount > 0)
                ExportGrid(xn2, ci.MyGrid, "grid");
            if (ci.ContentImageCount > 0)
                ExportImage(xn2, ci.MyImage, "image");
            if (ci.ContentPartCount > 0)
            {
                // Each part's element is named after its E_FromType member, lowercased.
                foreach (PartInfo part in ci.ContentParts)
                    ExportPart(xn2, part, ((E_FromType)part.FromType).ToString().ToLower());
            }
        }
        /// <summary>
        /// Content audits follow the same pattern as item audits, keyed by ContentID. Audit text is
        /// written as stored and is not passed through StripLinks, even when conversion is on.
        /// </summary>
        private void ExportContentAudits(XmlElement xn, ContentInfo ci)
        {
            if (cbxExportAudits.Checked)
            {
                ContentAuditInfoList cali = ContentAuditInfoList.Get(ci.ContentID);
                if (cali.Count > 0)
                {
                    XmlElement xa = xn.OwnerDocument.CreateElement("audits");
                    foreach (ContentAuditInfo cai in cali)
                    {
                        if (cai.DeleteStatus == 0)
                        {
                            XmlElement xn2 = xn.OwnerDocument.CreateElement("audit");
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "auditid", cai.AuditID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", cai.ContentID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "number", cai.Number));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "text", cai.Text));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "type", cai.Type.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "formatid", cai.FormatID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", cai.Config));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", cai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", cai.UserID));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "deletestatus", cai.DeleteStatus.ToString()));
                            // actiondts takes ActionWhen in the same timestamp format used for
                            // dts.
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "actiondts", cai.ActionWhen.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xa.AppendChild(xn2);
                        }
                    }
                    xn.AppendChild(xa);
                }
            }
        }
        /// <summary>
        /// Streaming form of the content export, with the same attributes and child order but no
        /// audits. Every nested Export call must finish inside this open element.
        /// </summary>
        private void ExportContent(ContentInfo ci, string nodename)
        {
            string txt = _ConvertROsAndTransitionsToText ? ItemInfo.StripLinks(ci.Text) : ci.Text;

            string formatFilename = (ci.MyFormat != null) ? ci.MyFormat.Name : "";

            MyWriter.WriteStartElement(nodename);

            MyWriter.WriteAttributeString("contentid", ci.ContentID.ToString());
            MyWriter.WriteAttributeString("number", ci.Number);
            MyWriter.WriteAttributeString("text", txt);
            MyWriter.WriteAttributeString("type", ci.Type.ToString());
            MyWriter.WriteAttributeString("formatid", ci.FormatID.ToString());
            MyWriter.WriteAttributeString("config", ci.Config);
            MyWriter.WriteAttributeString("dts", ci.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ci.UserID.ToString());
            MyWriter.WriteAttributeString("formatfilename", formatFilename);

            if (ci.ContentTransitionCount > 0)
            {
                foreach (TransitionInfo ti in ci.ContentTransitions)
                    ExportTransition(ti, "transition");
            }

            if (ci.ContentRoUsageCount > 0)
            {
                foreach (RoUsageInfo rui in ci.ContentRoUsages)
                    ExportROUsage(rui, "rousage");
            }

            if (ci.ContentEntryCount > 0)
                ExportEntry(ci.MyEntry, "entry");
            if (ci.ContentGridCount > 0)
                ExportGrid(ci.MyGrid, "grid");
            if (ci.ContentImageCount > 0)
                ExportImage(ci.MyImage, "image");
            if (ci.ContentPartCount > 0)
            {
                foreach (PartInfo part in ci.ContentParts)
                    ExportPart(part, ((E_FromType)part.FromType).ToString().ToLower());
            }

            // Closed only after parts, so every nested item stays inside this content element.
            MyWriter.WriteEndElement();
        }
        /// <summary>
        /// Writes the grid element with its data, config and timestamp. String.Replace is an
        /// ordinal, case-sensitive match, so only the exact text "&lt;IsRoTable&gt;True" is
        /// flipped; for example, "&lt;IsRoTable&gt;true" is left as it is.
        /// </summary>
        private void ExportGrid(XmlElement xn, GridInfo gi, string nodename)
        {
            string data = gi.Data;
            if (_ConvertROsAndTransitionsToText)
            {
                data = data.Replace("<IsRoTable>True", "<IsRoTable>False");  // don't strip RO tables
                data = ItemInfo.StripLinks(data);                            // but strip links anyway
            }

            XmlElement xn2 = xn.OwnerDocument.CreateElement(nodename);
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", gi.ContentID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "data", data));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", gi.Config));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", gi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", gi.UserID.ToString()));
            // Audits are attached before the grid element is added under content.
            ExportGridAudits(xn2, gi);
            xn.AppendChild(xn2);
        }
        /// <summary>
        /// Grid audits are keyed by ContentID. Their data is written as stored, without the
        /// RO-table flip or StripLinks, and each one also carries contentauditid.
        /// </summary>
        private void ExportGridAudits(XmlElement xn, GridInfo gi)
        {
            if (cbxExportAudits.Checked)
            {
                GridAuditInfoList gali = GridAuditInfoList.Get(gi.ContentID);
                if (gali.Count > 0)
                {
                    XmlElement xa = xn.OwnerDocument.CreateElement("audits");
                    foreach (GridAuditInfo gai in gali)
                    {
                        if (gai.DeleteStatus == 0)
                        {
                            XmlElement xn2 = xn.OwnerDocument.CreateElement("audit");
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "auditid", gai.AuditID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", gai.ContentID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "data", gai.Data));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", gai.Config));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", gai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", gai.UserID));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "deletestatus", gai.DeleteStatus.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentauditid", gai.ContentAuditID.ToString()));
                            xa.AppendChild(xn2);
                        }
                    }
                    xn.AppendChild(xa);
                }
            }
        }
        /// <summary>
        /// Streaming grid writer with the same conversion. A grid has no child elements here, so
        /// its element closes right after the attributes.
        /// </summary>
        private void ExportGrid(GridInfo gi, string nodename)
        {
            string data = gi.Data;
            if (_ConvertROsAndTransitionsToText)
            {
                data = data.Replace("<IsRoTable>True", "<IsRoTable>False");  // don't strip RO tables
                data = ItemInfo.StripLinks(data);                            // but strip links anyway
            }

            MyWriter.WriteStartElement(nodename);

            MyWriter.WriteAttributeString("contentid", gi.ContentID.ToString());
            MyWriter.WriteAttributeString("data", data);
            MyWriter.WriteAttributeString("config", gi.Config);
            MyWriter.WriteAttributeString("dts", gi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", gi.UserID.ToString());

            MyWriter.WriteEndElement();
        }
        /// <summary>
        /// Writes the entry element, its audits, then a document element as its child; the document
        /// nests under xn2 whether or not xn2 is already attached.
        /// </summary>
        private void ExportEntry(XmlElement xn, EntryInfo ei, string nodename)
        {
            XmlElement xn2 = xn.OwnerDocument.CreateElement(nodename);
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", ei.ContentID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "docid", ei.DocID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", ei.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", ei.UserID.ToString()));
            ExportEntryAudits(xn2, ei);
            xn.AppendChild(xn2);
            ExportDocument(xn2, ei.MyDocument, "document");
        }
        private void ExportEntryAudits(XmlElement xn, EntryInfo ei)
        {
            if (cbxExportAudits.Checked)
            {
                // Entry audits are looked up by ContentID, not by DocID.
                EntryAuditInfoList eali = EntryAuditInfoList.Get(ei.ContentID);
                if (eali.Count > 0)
                {
                    XmlElement xa = xn.OwnerDocument.CreateElement("audits");
                    foreach (EntryAuditInfo eai in eali)
                    {
                        if (eai.DeleteStatus == 0)
                        {
                            XmlElement xn2 = xn.OwnerDocument.CreateElement("audit");
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "auditid", eai.AuditID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", eai.ContentID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "docid", eai.DocID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", eai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", eai.UserID));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "deletestatus", eai.DeleteStatus.ToString()));
                            xa.AppendChild(xn2);
                        }
                    }
                    xn.AppendChild(xa);
                }
            }
        }
        /// <summary>
        /// ExportDocument runs while the entry element is still open, so the document nests under
        /// the entry in the stream.
        /// </summary>
        private void ExportEntry(EntryInfo ei, string nodename)
        {
            MyWriter.WriteStartElement(nodename);

            MyWriter.WriteAttributeString("contentid", ei.ContentID.ToString());
            MyWriter.WriteAttributeString("docid", ei.DocID.ToString());
            MyWriter.WriteAttributeString("dts", ei.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ei.UserID.ToString());

            ExportDocument(ei.MyDocument, "document");

            MyWriter.WriteEndElement();
        }
        /// <summary>
        /// Image bytes are Base64-encoded into the data attribute, producing 4 characters for every
        /// 3 bytes with padding, so 10 bytes become 16 characters. A null Data makes
        /// Convert.ToBase64String throw ArgumentNullException.
        /// </summary>
        private void ExportImage(XmlElement xn, ImageInfo ii, string nodename)
        {
            XmlElement xn2 = xn.OwnerDocument.CreateElement(nodename);
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", ii.ContentID.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "imagetype", ii.ImageType.ToString()));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "filename", ii.FileName));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "data", Convert.ToBase64String(ii.Data)));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", ii.Config));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", ii.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", ii.UserID.ToString()));
            ExportImageAudits(xn2, ii);
            xn.AppendChild(xn2);
        }
        /// <summary>
        /// Each live image audit carries its own full Base64 copy of the image data, so an image
        /// with several audits adds that data once per audit.
        /// </summary>
        private void ExportImageAudits(XmlElement xn, ImageInfo ii)
        {
            if (cbxExportAudits.Checked)
            {
                ImageAuditInfoList iali = ImageAuditInfoList.Get(ii.ContentID);
                if (iali.Count > 0)
                {
                    XmlElement xa = xn.OwnerDocument.CreateElement("audits");
                    foreach (ImageAuditInfo iai in iali)
                    {
                        if (iai.DeleteStatus == 0)
                        {
                            XmlElement xn2 = xn.OwnerDocument.CreateElement("audit");
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "auditid", iai.AuditID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "contentid", iai.ContentID.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "imagetype", iai.ImageType.ToString()));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "filename", iai.FileName));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "data", Convert.ToBase64String(iai.Data)));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "config", iai.Config));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "dts", iai.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "userid", iai.UserID));
                            xn2.Attributes.SetNamedItem(AddAttribute(xn2.OwnerDocument, "deletestatus", iai.DeleteStatus.ToString()));
                            xa.AppendChild(xn2);
                        }
                    }
                    xn.AppendChild(xa);
                }
            }
        }
        /// <summary>
        /// Streaming image writer with the same Base64 encoding and no audits; the element has no
        /// children, so it closes right after the attributes.
        /// </summary>
        private void ExportImage(ImageInfo ii, string nodename)
        {
            MyWriter.WriteStartElement(nodename);

            MyWriter.WriteAttributeString("contentid", ii.ContentID.ToString());
            MyWriter.WriteAttributeString("imagetype", ii.ImageType.ToString());
            MyWriter.WriteAttributeString("filename", ii.FileName);
            MyWriter.WriteAttributeString("data", Convert.ToBase64String(ii.Data));
            MyWriter.WriteAttributeString("config", ii.Config);
            MyWriter.WriteAttributeString("dts", ii.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            MyWriter.WriteAttributeString("userid", ii.UserID.ToString());

            MyWriter.WriteEndElement();
        }
    }
}
