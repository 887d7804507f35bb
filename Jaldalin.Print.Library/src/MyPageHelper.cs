/*
 * Draws a running header and footer on each page that iTextSharp writes. The footer puts a
 * centered "Page N of" label, the by-line at the left margin and today's date at the right margin
 * on one baseline. The total page count is drawn later into a shared template. OnOpenDocument must
 * create the template and font before OnEndPage draws with them, and OnCloseDocument fills in the
 * count at the end. A second page event passes page numbers to a transition report, and a small
 * node type nests paragraphs with their children and cautions or notes.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jaldalin.Controls.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// This class' responsibility is to handle any event that is
    /// triggered by the PdfWriter. The methods are all named OnXxxx()
    /// </summary>
    public class MyPageHelper : PdfPageEventHelper
    {
        #region Protected Members
        private PdfPTable _HeaderTable = null;
        /// <summary>
        /// A single placeholder is placed on every page but written only once at close, so all
        /// pages show the same total.
        /// </summary>
        protected PdfTemplate total;
        protected BaseFont helv;
        #endregion

        private Int32 ptSize = 10;

        private string _ByLine = "PROMS";

        public PdfPTable HeaderTable
        {
            get { return _HeaderTable; }
            set { _HeaderTable = value; }
        }

        public MyPageHelper(string byLine)
        { _ByLine = byLine; }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            total = writer.DirectContent.CreateTemplate(100, 100);
            total.BoundingBox = new Rectangle(-20, -20, 100, 100);
            helv = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.EMBEDDED);

        }
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            cb.SaveState();
            // Only header rows 0 and 1 are written (the end index 2 is exclusive), with the left
            // edge at x = 36 and the top 44 points above the top margin.
            if (HeaderTable != null)
                // The header is placed right underneath document.Top so that all prints
                // position their header at the same height.
                HeaderTable.WriteSelectedRows(0, 2, 36, document.Top + 44, writer.DirectContent);

            string text = "Page " + (writer.PageNumber) + " of ";

            // The baseline sits 19 points below the bottom margin, the same offset the by-line and
            // date use.
            float len =
                document.Bottom - 19;
            cb.BeginText();
            cb.SetFontAndSize(helv, ptSize);
            // The label is centered as if the total had two digits. With margins at 36 and 576 the
            // center is 306, and if the label plus "XX" is 60 points wide, the label starts at
            // 276.
            float x_fixed = document.Left + (document.Right - document.Left) / 2f
                       - helv.GetWidthPoint(text + "XX", ptSize) / 2;
            cb.SetTextMatrix(x_fixed, len);
            cb.ShowText(text);
            cb.EndText();
            // The total template is placed directly after the label's measured width, on the same
            // baseline.
            cb.AddTemplate(total, x_fixed + helv.GetWidthPoint(text, ptSize), len);

            cb.RestoreState();
            AddJaldalinFooter(writer, document);
            AddDateFooter(writer, document);
        }
        private void AddJaldalinFooter(PdfWriter writer, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            cb.SaveState();

            string jaldalin = _ByLine;

            float fy = document.Bottom - 19;
            float volianlen = helv.GetWidthPoint(jaldalin, ptSize);
            cb.BeginText();
            cb.SetFontAndSize(helv, ptSize);
            float fx = document.Left;
            cb.SetTextMatrix(fx, fy);
            cb.ShowText(jaldalin);
            cb.EndText();

            cb.RestoreState();
        }
        private void AddDateFooter(PdfWriter writer, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            cb.SaveState();

            string jaldalin = DateTime.Today.ToShortDateString();

            float fy = document.Bottom - 19;
            float dlen = helv.GetWidthPoint(jaldalin, ptSize);


            // Right-aligns the date: its start is the right margin minus its measured width, so
            // the culture's short date format can change its width.
            float fx = document.Right - helv.GetWidthPoint(jaldalin, ptSize);
            cb.BeginText();
            cb.SetFontAndSize(helv, ptSize);
            cb.SetTextMatrix(fx, fy);
            cb.ShowText(jaldalin);
            cb.EndText();

            cb.RestoreState();
        }
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            total.BeginText();
            total.SetFontAndSize(helv, ptSize);
            total.SetTextMatrix(0, 0);
            // The writer's page number is one past the last written page by the time of close, so
            // one is subtracted to get the count.
            total.ShowText((writer.PageNumber - 1).ToString());
            total.EndText();

            base.OnCloseDocument(writer, document);
        }
   }

    /// <summary>
    /// This class allows mapping of PDF OnEndPage Methods for specific 
    /// PDF Transition Report results.
    /// </summary>
    public class MyPageEvent : PdfPageEventHelper
    {
        #region Local Private Members
        private PDFTransitionReport _rpt=null;
        #endregion

        #region Initializatin
        public MyPageEvent(PDFTransitionReport rpt)
        { _rpt = rpt; }

        #endregion
        #region Event Overrides
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);
            // The base handler runs first; the value stored is one more than the page just ended.
            _rpt.CurrentPageNumber = writer.PageNumber + 1; // this is for getting real page Number from doc for headers
        }
        #endregion PdfPageEvents
    }

    /// <summary>
    /// A tree node wrapping one paragraph, with separate lists for child paragraphs and for
    /// cautions and notes. Both lists start empty, so they can be added to without null checks.
    /// </summary>
    public class pkParagraph
    {
        private obvolorParagraph _MyParagraph;
        private pkParagraphs _MyChildren;
        private pkParagraphs _MyCautionsAndNotes;
        
        public obvolorParagraph MyParagraph { get { return _MyParagraph; } }
        public pkParagraphs MyChildren { get { return _MyChildren; } }
        public pkParagraphs MyCautionsAndNotes { get { return _MyCautionsAndNotes; } }

        public pkParagraph(obvolorParagraph myParagraph)
        {
            _MyParagraph = myParagraph;
            _MyChildren = new pkParagraphs();
            _MyCautionsAndNotes = new pkParagraphs();
        }
        /// <summary>
        /// Returns the new node so callers can nest further paragraphs under it. Nothing prevents
        /// adding the same paragraph twice.
        /// </summary>
        public pkParagraph AddChild(obvolorParagraph myParagraph)
        {
            pkParagraph myChild = new pkParagraph(myParagraph);
            _MyChildren.Add(myChild);
            return myChild;
        }
        public pkParagraph AddCautionsAndNotes(obvolorParagraph myParagraph)
        {
            pkParagraph myChild = new pkParagraph(myParagraph);
            _MyCautionsAndNotes.Add(myChild);
            return myChild;
        }
    }
    /// <summary>
    /// A plain list of nodes with no behavior of its own.
    /// </summary>
    public class pkParagraphs : List<pkParagraph>
    {
    }
}
