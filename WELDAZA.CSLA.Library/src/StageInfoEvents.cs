/*
 * Two delegates: one passes the sender, and the other takes no arguments at all.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void StageInfoEvent(object sender);
    public delegate void StageInfoListEvent();
}
