/*
 * The callback receives the sender as its single and only parameter.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void VersionInfoEvent(object sender);
}
