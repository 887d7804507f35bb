/*
 * The handler signature takes the sender and an ItemInfoListCCEventArgs payload.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ItemInfoListCCEvent(object sender, ItemInfoListCCEventArgs args);
}
