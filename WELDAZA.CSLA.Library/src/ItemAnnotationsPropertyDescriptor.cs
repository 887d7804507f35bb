using System.Windows.Forms;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Property descriptor for an entry of ItemAnnotations.
    /// </summary>
    public class ItemAnnotationsPropertyDescriptor : obvolorListPropertyDescriptor
	{
		/// <summary>
		/// Entry at this descriptor's index, cast from the object the base descriptor stores.
		/// </summary>
		private ItemAnnotation Item
        {
			get{
        		return (ItemAnnotation) _Item;
            }
        }

		public ItemAnnotationsPropertyDescriptor(ItemAnnotations collection, int index) : base(collection, index)
        {
		}
	}
}
