namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Where x lies on a text, as the SVG text-anchor values: its start, middle or end.
	/// </summary>
	public enum SvgJustify
	{
		start,
		middle,
		end
	}
}
