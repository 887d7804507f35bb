/*
 * The callback passes the raising object as its single argument.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void PermissionInfoEvent(object sender);
}
