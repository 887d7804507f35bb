using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Pick one value from each exclusive group, then OR in any later bits. PSCenter is zero, so it
    /// only holds when no horizontal bit is set, and HasFlag(PSCenter) is always true.
    /// </summary>
    [System.Flags]
    public enum E_Justify : uint
    {
        // Choose only 1 from the following section
        /// <summary>
        /// The Paragraph or row is centered in the margins
        /// </summary>
        PSCenter = 0x0,
        /// <summary>
        /// The Text is positioned at the left edge of the Paragraph or row
        /// </summary>
        PSLeft = 0x1,
        /// <summary>
        /// The Text is positioned at the right edge of the Paragraph or row
        /// </summary>
        PSRight = 0x2,

        // Choose only 1 from the following section
        PSBottom = 0x4,

        /// <summary>
        /// PSBottom and PSTop are the vertical pair, and only one of them should be set.
        /// </summary>
        PSTop = 0x8,

        /// <summary>
        /// Bits from here up are independent modifiers that combine with the positional choices
        /// above.
        /// </summary>
        PSTrue = 0x10,
    
        /// <summary>
        /// The row will be moved all the way to bottom of the page, but not if it's the first row on the page
        /// </summary>
        PSNotFirst = 0x20,
        /// <summary>
        /// The row to which this justify flag is applied should be the first row after all normally
        /// justified rows, and only if there are no normally justified rows following this row
        /// </summary>
        PSOnlyFirst = 0x40,
        /// <summary>
        /// Rows following this row should relate to the row that is placed immediately after the
        /// last bottom moved row
        /// </summary>
        PSRelRow = 0x80,
        /// <summary>
        /// Bottom of page text shouldn't be allowed to straddle the half-line boundary
        /// </summary>
        PSNoHalfLine = 0x100,
        /// <summary>
        /// This row is never the last row of the step
        /// </summary>
        PSNotLast = 0x200,
        /// <summary>
        /// This row is only printed in an rtf document
        /// </summary>
        PSRtfOnly = 0x400,
        /// <summary>
        ///    This row is only printed in a gdi document
        /// </summary>
        PSRtfNot = 0x800,
        /// <summary>
        /// This row is not printed in an rtf document
        /// </summary>
        PSGDIOnly = 0x1000,
        /// <summary>
        /// This row is not printed in a gdi document
        /// </summary>
        PSGDINot = 0x2000,
        /// <summary>
        /// Adjust bottom last row to include bottom next row
        /// </summary>
        PSAdjBngRow = 0x4000,
        CenterOverflow = 0x8000,
        RightOverflow = 0x10000
    }
}
