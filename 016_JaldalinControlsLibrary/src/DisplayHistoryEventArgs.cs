namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// Names one item whose history should be shown; its ID is not validated.
	/// </summary>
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
