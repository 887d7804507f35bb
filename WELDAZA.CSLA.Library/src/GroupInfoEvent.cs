/*
 * The notification signature passes only the sender and no arguments object.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void GroupInfoEvent(object sender);
}
