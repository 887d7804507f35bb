/*
 * The handler signature takes the sender and a VETreeNodeEventArgs instance.
 */
namespace WELDAZA.CSLA.Library
{
    public delegate void VETreeNodeEvent(object sender, VETreeNodeEventArgs args);
}
