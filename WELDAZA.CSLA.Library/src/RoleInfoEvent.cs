/*
 * The notification delegate takes one argument, the object that raised it.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void RoleInfoEvent(object sender);
}
