/*
 * Three levels numbered 0 to 2; the two ss names reuse Nothing and Everything.
 */
namespace WELDAZA.CSLA.Library
{
    public enum ItemSearchIncludeLinks
    {
        Nothing,
        Value,
        Everything,
        ssExcludeLinks = Nothing,
        ssIncludeAllLinks = Everything
    }
}
