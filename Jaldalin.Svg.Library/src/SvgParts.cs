using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// The parts of a group in document order. SvgGroup.SvgParts names the XML element of each
	/// part type.
	/// </summary>
	public class SvgParts : List<SvgPart>
	{
		internal void AddLookup(Dictionary<string, SvgPart> lookUp)
		{
			foreach (SvgPart part in this)
				part.AddLookup(lookUp);
		}
		public void Draw(Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			foreach (SvgPart part in this)
				part.Draw(graphics, scale, mySvg, myParent);
		}
		public void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			foreach (SvgPart part in this)
				part.Draw(cb, scale, mySvg, myParent);
		}
		public void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			foreach (SvgPart part in this)
				part.Draw(tmp, scale, mySvg, myParent);
		}
	}
}
