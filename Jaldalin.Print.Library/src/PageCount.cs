/*
 * Keeps a running page total for one counter and collects PDF templates whose page-number text
 * cannot be finished until printing ends. Each AddToTemplateList call counts at most one page per
 * arming of CanIncrement, writes the current total into {PAGE}, and returns an empty template for
 * the caller to place on the page. DrawTemplates then fills every template, putting the total into
 * {OF} and {TOCPAGE} and the final-page message into {FINALPAGE} of the last one, so it must run
 * after the last increment.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jaldalin.Svg.Library;

namespace Jaldalin.Print.Library
{
	public class PageCount
	{
		private int _Total;
		private string _FinalPageMessage;
		private PageCountTemplates _MyTemplates = null;

		public bool CanIncrement
		{
			get { return _CanIncrement; }
			set { _CanIncrement = value; }
		}
		/// <summary>
		/// Starts armed; Increment disarms it, so no further page is counted until a caller sets it
		/// true again.
		/// </summary>
		private bool _CanIncrement = true;

		/// <summary>
		/// Counts at most one page per arming: two calls with no re-arming between them leave the
		/// total where the first call put it.
		/// </summary>
		private int Increment()
		{
			if (CanIncrement)
				_Total++;
			CanIncrement = false;
			return _Total;
		}

		public int Total
		{
			get { return _Total; }
			set { _Total = value; }
		}
		public string FinalPageMessage
		{
			get { return _FinalPageMessage; }
			set { _FinalPageMessage = value; }
		}

		internal PageCountTemplates MyTemplates
		{
			get
			{
				if (_MyTemplates == null)
					_MyTemplates = new PageCountTemplates();
				return _MyTemplates;
			}
			set { _MyTemplates = value; }
		}

		public void DrawTemplates()
		{
			int pageNumber = 0;
			foreach (PageCountTemplate template in MyTemplates)
			{
				pageNumber++;
				string final = template.Text.Replace("{OF}", this._Total.ToString());
				if(template.Text.Contains("{TOCPAGE}"))
				{
					// Works on the text after {OF} is replaced, so a template may hold both
					// {TOCPAGE} and {OF}.
					final = final.Replace("{TOCPAGE}", this._Total.ToString());
				}
				if (final.Contains("{FINALPAGE}"))
				{
					// Only the last template in the list (e.g. the 5th of 5) gets the message; in
					// all the others the placeholder is blanked.
					final = final.Replace("{FINALPAGE}", pageNumber == MyTemplates.Count ? FinalPageMessage : "");
				}
				string font = template.MyFont.Name;
				// Style bits are 1 for bold and 2 for italic, so bold italic gives 3.
				int style = (template.MyFont.Bold ? 1 : 0) + (template.MyFont.Italic ? 2 : 0);
				Font pdfFont = Jaldalin.Svg.Library.Svg.GetFont(font, template.MyFont.Size, style, template.MyColor);
				ColumnText ct = new ColumnText((PdfContentByte)template.MyTemplate);

				float width = pdfFont.BaseFont.GetWidthPoint(final, template.MyFont.Size);
				float descent = pdfFont.BaseFont.GetDescentPoint("g", template.MyFont.Size);

				float leading = ct.Leading;
				ct.Alignment = template.Alignment;

				Chunk myChunk = new Chunk(final, pdfFont);
				float chunkWidth = myChunk.GetWidthPoint();
				float left = 0;
				// Left alignment spans 0 to 1.01 × width from the placement point, and the switch
				// moves the span so that point becomes the centre or the right edge: for a 100-pt
				// chunk, center gives −50..51 and right gives −101..0.
				float right = chunkWidth * 1.01f;

				switch (template.Alignment)
				{
					case Element.ALIGN_CENTER:
						left = -.5f * chunkWidth;
						right = .51f * chunkWidth;
						break;
					case Element.ALIGN_RIGHT:
						left = -1.01f * chunkWidth;
						right = 0;
						break;
				}
				// The template was created as a 1×1 placeholder; its box is now sized to the text
				// and reaches down to twice the descent of "g" so descenders are kept.
				template.MyTemplate.BoundingBox = new iTextSharp.text.Rectangle(left, 2 * descent, right, ct.Leading);
				ct.SetSimpleColumn(left, 0, right, ct.Leading);
				ct.SetText(new Phrase(myChunk));
				ct.Go();

			}
		}

		public PdfTemplate AddToTemplateList(PdfWriter pdfWriter, string text, System.Drawing.Font myFont, int alignment, System.Drawing.Color color)
		{
			// The increment comes before the substitution, so the first page of a fresh, armed
			// counter reads 1.
			Increment();
			PageCountTemplate newTemplate = new PageCountTemplate(pdfWriter, text.Replace("{PAGE}", Total.ToString()), myFont, alignment, color);
			MyTemplates.Add(newTemplate);
			return newTemplate.MyTemplate;
		}
	}
}
