namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// A step's parts in search order: cautions and notes come before the step itself, its RNOs and
	/// tables after it. Searching on skips every kind up to and including the one named.
	/// </summary>
	public enum SkipPartType
	{
		Caution = 1, Note = 2, This = 3, RNO = 4, Table = 5, Procedures = 6, Sections = 7, Steps = 8
	}
}
