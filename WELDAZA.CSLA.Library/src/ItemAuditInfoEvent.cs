/*
 * The delegate takes one parameter, the object that raised it.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ItemAuditInfoEvent(object sender);
}
