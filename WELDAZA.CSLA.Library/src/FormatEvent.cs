/*
 * The handler signature takes the sender plus a FormatEventArgs instance.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void FormatEvent(object sender, FormatEventArgs args);
}
