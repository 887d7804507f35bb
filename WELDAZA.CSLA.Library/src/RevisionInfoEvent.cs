/*
 * The delegate receives just the sender and no event-argument payload.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void RevisionInfoEvent(object sender);
}
