/*
 * The callback signature passes only the sender, with no event-argument payload.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void EntryInfoEvent(object sender);
}
