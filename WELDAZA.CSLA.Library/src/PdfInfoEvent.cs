/*
 * The handler shape takes only the sender and no event data.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void PdfInfoEvent(object sender);
}
