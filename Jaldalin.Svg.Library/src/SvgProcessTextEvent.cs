namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Lets the printing code replace the text of an SvgText (page numbers, revision) before it
	/// is drawn; the returned string is drawn.
	/// </summary>
	public delegate string SvgProcessTextEvent(object sender, SvgProcessTextArgs args);
}
