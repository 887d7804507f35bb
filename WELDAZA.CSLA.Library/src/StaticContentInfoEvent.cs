/*
 * The handler signature takes the sender and a StaticContentInfoEventArgs instance.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void StaticContentInfoEvent(object sender, StaticContentInfoEventArgs args);
}
