namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// How a part joins an item to its parent content (Parts.FromType); a subsection part is 2.
	/// </summary>
	public enum E_FromType : int
	{
		Procedure = 1, Section = 2, Step = 3, Caution = 4, Note = 5, RNO = 6, Table = 7, SupInfo = 8
	}
}
