/*
 * Keeps one PageCount per named counter, creating each counter on first use and passing template
 * requests and the final drawing pass on to it.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace Jaldalin.Print.Library
{
	public class PageCounts : Dictionary<string, PageCount>
	{
		public bool CanIncrement
		{
			// Write-only; arms or disarms every counter at once, so each armed counter can count
			// one more page.
			set
			{
				foreach (PageCount pc in this.Values)
				{
					pc.CanIncrement = value;
				}
			}
		}
		public PdfTemplate AddToTemplateList(string key, PdfWriter pdfWriter, string text, System.Drawing.Font myFont, int alignment, System.Drawing.Color color)
		{
			if (!ContainsKey(key))
			{
				Add(key, new PageCount());
				// A counter whose key starts with "TOC" begins disarmed, so its first template
				// adds no page.
				if (key.StartsWith("TOC"))
					this[key].CanIncrement = false;
			}
			return this[key].AddToTemplateList(pdfWriter, text, myFont, alignment, color);
		}
		/// <summary>
		/// Final Page Message can be added for each key
		/// </summary>
		public PdfTemplate AddToTemplateList(string key, PdfWriter pdfWriter, string text, string finalPageMessage,  System.Drawing.Font myFont, int alignment, System.Drawing.Color color)
		{
			if (!ContainsKey(key))
				Add(key, new PageCount());
			// Each call overwrites the message for this key; DrawTemplates uses the last one set.
			this[key].FinalPageMessage = finalPageMessage;
			return this[key].AddToTemplateList(pdfWriter, text, myFont, alignment, color);
		}

		public void DrawTemplates()
		{
			foreach (PageCount pc in this.Values)
			{
				pc.DrawTemplates();
			}
		}
	}
}
