namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Where a new item goes beside an existing one.
	/// </summary>
	public enum EAddpingPart
	{
		Child, Before, After
	}
}
