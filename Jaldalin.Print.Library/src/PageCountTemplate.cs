/*
 * Holds one page-count placeholder: its text with {PAGE} already filled in, its font, alignment,
 * colour and a PDF template. The template is created at 1×1 on the writer's direct content, so it
 * can be placed on a page at once and drawn into later by PageCount.DrawTemplates.
 */
using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library
{
	public class PageCountTemplate
	{
		private string _Text;
		private System.Drawing.Font _MyFont;
		private int _Alignment;
		private System.Drawing.Color _MyColor;
		private PdfTemplate _MyTemplate;
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}

		public System.Drawing.Font MyFont
		{
			get { return _MyFont; }
			set { _MyFont = value; }
		}

		public int Alignment
		{
			get { return _Alignment; }
			set { _Alignment = value; }
		}

		public System.Drawing.Color MyColor
		{
			get { return _MyColor; }
			set { _MyColor = value; }
		}
		public PdfTemplate MyTemplate
		{
			get { return _MyTemplate; }
			set { _MyTemplate = value; }
		}

		public PageCountTemplate(PdfWriter pdfWriter, string text, System.Drawing.Font myFont, int alignment, System.Drawing.Color color)
		{
			_MyTemplate = pdfWriter.DirectContent.CreateTemplate(1, 1);
			_Text = text;
			_MyFont = myFont;
			_MyColor = color;
			_Alignment = alignment;
		}
	}
}
