/*
 * Ordered list of templates; the order decides which one counts as the final page.
 */
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library
{
	public class PageCountTemplates : List<PageCountTemplate>
	{
	}
}
