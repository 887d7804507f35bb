namespace Jaldalin.Svg.Library.Processed
{
	/// <summary>
	/// Documents the namespace Jaldalin.Svg.Library.Processed, which the print library imports
	/// (obvolorTab.cs); it holds no other type.
	/// </summary>
	[System.Runtime.CompilerServices.CompilerGenerated]
	public static class NamespaceDoc
	{
	}
}
