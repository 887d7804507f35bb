/*
 * Declares callback signatures for displaying history and for restoring items or annotations, plus
 * an argument class holding only an item identifier.
 */
using WELDAZA.CSLA.Library;
namespace Jaldalin.Controls.Library
{
	public delegate void DisplayHistoryEvent(object sender, DisplayHistoryEventArgs args);
	public delegate void ItemRestoredHandler(ItemInfo restoredItemInfo);
	/// <summary>
	/// Handlers receive the restored annotation together with the item that is current.
	/// </summary>
	public delegate void AnnotationRestoredHandler(AnnotationInfo restoredAnnotationInfo, ItemInfo currentItem);
	public class DisplayHistoryEventArgs
	{
		private int _ItemID;

		public int ItemID
		{
			get { return _ItemID; }
			set { _ItemID = value; }
		}

		public DisplayHistoryEventArgs(int itemID)
		{
			_ItemID = itemID;
		}
	}
}
