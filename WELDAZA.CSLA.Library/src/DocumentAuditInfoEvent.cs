namespace WELDAZA.CSLA.Library
{
    public delegate void DocumentAuditInfoEvent(object sender);
}
