/*
 * The notification signature passes only the sender to each handler.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void PartInfoEvent(object sender);
}
