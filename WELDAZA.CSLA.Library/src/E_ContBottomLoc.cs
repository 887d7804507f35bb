namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Enumerated list of where a continued statement should be located on a step
    /// </summary>
    public enum E_ContBottomLoc : uint
    {
        /// <summary>
        /// Zero is the default value, so an unset location means end of text.
        /// </summary>
        EndOfText = 0,
        BtwnTextAndBottom = 1,// below basic text- but overlapping space of bottom
        BottomOfPage = 2, // At bottom of page- may overlap body or overlap White space
        BelowBottom1 = 3,// If below bottom of page- move to end of text
        BottomWithFooter = 4, // At bottom of page- includes White space to margin (not header/footer)
        EndOfText2 = 5,
        BtwnTextAndBottom2 = 6 // below basic text- but overlapping space of bottom
    }
}
