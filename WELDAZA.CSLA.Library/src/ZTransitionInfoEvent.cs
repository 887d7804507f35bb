/*
 * The notification delegate receives only the sender and no event data.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ZTransitionInfoEvent(object sender);
}
