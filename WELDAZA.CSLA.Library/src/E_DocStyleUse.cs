namespace WELDAZA.CSLA.Library
{
    /// <summary>
    ///  Enumerated list of display styles of a high level statement
    /// </summary>
    public enum E_DocStyleUse : uint
    {	
        /// <summary>
        /// Zero is the default, so an unset value applies the style on every page.
        /// </summary>
        UseOnAllPages =	0,
        UseOnFirstPage = 1,
        UseOnAllButFirstPage = 2	
    }
}
