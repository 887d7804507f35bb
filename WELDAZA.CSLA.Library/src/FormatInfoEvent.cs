/*
 * The delegate passes only the sender, with no further event data.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void FormatInfoEvent(object sender);
}
