/*
 * The callback signature passes only the sender, with no event data.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ROImageInfoEvent(object sender);
}
