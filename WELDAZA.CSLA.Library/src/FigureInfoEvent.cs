/*
 * The notification delegate receives just the sender object and nothing else.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void FigureInfoEvent(object sender);
}
