/*
 * The callback shape passes only the sender and nothing else.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void SessionInfoEvent(object sender);
}
