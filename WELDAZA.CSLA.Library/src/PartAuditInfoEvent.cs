/*
 * The delegate carries just one parameter: the object raising the event.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void PartAuditInfoEvent(object sender);
}
