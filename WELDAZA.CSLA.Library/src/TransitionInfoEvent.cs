/*
 * Declares a handler signature that passes only the sender, with no event arguments.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void TransitionInfoEvent(object sender);
}
