/*
 * The callback receives just the sender and no event-argument payload.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ImageInfoEvent(object sender);
}
