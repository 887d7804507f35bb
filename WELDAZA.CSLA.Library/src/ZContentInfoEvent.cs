/*
 * The handler signature passes only the raising object and no arguments.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ZContentInfoEvent(object sender);
}
