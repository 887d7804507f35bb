using WELDAZA.CSLA.Library;
using log4net;


namespace Jaldalin.Print.Library
{
    /// <summary>
    /// A structure to save results of VEStepPage.Generate or ItemPage.Generate to be used later
    /// by VePrint to build step aids, and make sure procedure steps line up
    /// </summary>
    public class PageBookmark
    {
        private ItemInfo _MyItemInfo;
        private string _Title;
        private iTextSharp.text.pdf.PdfDestination _PdfDestination;
        /// <summary>
        /// The itemInfo that was ActiveItem in ActivityPageGenerator when this bookmark was created
        /// </summary>
        public ItemInfo MyItemInfo { get { return _MyItemInfo; } set { _MyItemInfo = value; } }
        /// <summary>
        /// The Title in the outline
        /// </summary>
        public string Title { get { return _Title; } set { _Title = value; } }
        /// <summary>
        /// The itextSharp PdfDestination or local destination that can be used to 
        /// add a new local destination
        /// </summary>
        public iTextSharp.text.pdf.PdfDestination PdfDestination { get { return _PdfDestination; } set { _PdfDestination = value; } }
        /// <summary>
        /// Create a Page Bookmark of all information that will be or is needed. 
        /// This can then be used to create step aids.
        /// </summary>
        public PageBookmark(WELDAZA.CSLA.Library.ItemInfo itemInfo, string title, iTextSharp.text.pdf.PdfDestination pdfDestination)
        {
            // Values are stored unchecked, and a null itemInfo makes IsTopLevel and Level throw.
            _MyItemInfo = itemInfo;
            _Title = title;
            _PdfDestination = pdfDestination;
        }
        /// <summary>
        /// True when the item has no parent item or its parent is the procedure
        /// </summary>
        internal bool IsTopLevel
        {
            get
            {
                // A parent that is not an ItemInfo becomes null here and counts as top level.
                ItemInfo ii = MyItemInfo.ActiveParent as ItemInfo;
                if (ii == null || ii.IsProcedure) return true;
                return false;
            }
        }
        /// <summary>
        /// Level relative to Procedure where procedure is zero
        /// </summary>
        internal int Level
        {
            get
            {
                int l = 0;
                // Counts the ancestors between the item and its procedure, without the procedure
                // itself. A step under a section under the procedure gives 1, and an item directly
                // under the procedure gives 0, so Level is 0 exactly when IsTopLevel is true.
                for (ItemInfo p = MyItemInfo.ActiveParent as ItemInfo; p != null && !p.IsProcedure; p = p.ActiveParent as ItemInfo)
                {
                    l++;
                }
                return l;
            }
        }
    }
}
