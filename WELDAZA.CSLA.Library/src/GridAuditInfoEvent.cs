/*
 * The callback signature carries the raising object as its only parameter.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void GridAuditInfoEvent(object sender);
}
