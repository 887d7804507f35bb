namespace WELDAZA.CSLA.Library
{
    public enum ItemSearchIncludeLinks
    {
        Nothing,
        Value,
        Everything
    }
}
