/*
 * The handler signature takes the sender and an ItemInfoInsertEventArgs payload.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void ItemInfoInsertEvent(object sender, ItemInfoInsertEventArgs args);
}
