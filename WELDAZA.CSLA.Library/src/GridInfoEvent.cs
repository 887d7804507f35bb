/*
 * The handler takes a single argument: the object raising the event.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void GridInfoEvent(object sender);
}
