/*
 * The notification signature passes only the sender object to handlers.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ItemInfoEvent(object sender);
}
