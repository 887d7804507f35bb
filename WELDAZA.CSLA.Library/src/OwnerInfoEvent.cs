/*
 * The callback receives the sender alone, with no event-argument object.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void OwnerInfoEvent(object sender);
}
