using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;
using Document = iTextSharp.text.Document;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	[Collection("Print")]
	public class PrintTests
	{
		private const string StepRtf = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fnil\fcharset0 Arial Unicode MS;}}" +
			@"\viewkind4\uc1\pard\sl-240\slmult0\fs20 Check \b pressure\b0  is \ul above\ulnone  H\sub 2\nosupersub O at 10\super 3\nosupersub  \f1\u916?\f0 T}";

		private static byte[] OnePage(Action<PdfContentByte> draw)
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			doc.Open();
			draw(writer.DirectContent);
			doc.Close();
			return ms.ToArray();
		}

		[Fact]
		public void StepRtf_BecomesPdfParagraphWithItsFormatting()
		{
			Paragraph par = obvolorPrintObject.RtfToParagraph(StepRtf);
			Chunk bold = null, under = null, sub = null, super = null, symbol = null;
			foreach (Chunk chk in par.Chunks)
			{
				if (chk.Content == "pressure") bold = chk;
				if (chk.Content == "above") under = chk;
				if (chk.Content == "2") sub = chk;
				if (chk.Content == "3") super = chk;
				if (chk.Content.Contains("Δ")) symbol = chk;
			}
			Assert.Contains("Bold", bold.Font.BaseFont.PostscriptFontName);
			Assert.True(under.Attributes.ContainsKey(Chunk.UNDERLINE));
			Assert.True((float)sub.Attributes[Chunk.SUBSUPSCRIPT] < 0);
			Assert.True((float)super.Attributes[Chunk.SUBSUPSCRIPT] > 0);
			Assert.NotNull(symbol);

			float bottom = 0;
			byte[] pdf = OnePage(cb => bottom = Rtf2Pdf.TextAt(cb, par, 72, 720, 468, 100, "", 36));
			string text = PdfRead.Text(pdf, 1).Replace("\n", "");
			Assert.Contains("Check pressure is above H2O at 103 ΔT", text);
			// One 12-point line below the top.
			Assert.InRange(bottom, 700, 712);
		}

		[Fact]
		public void StepRtf_TooLongForTheSpaceLeft_IsNotPlaced()
		{
			Paragraph par = obvolorPrintObject.RtfToParagraph(StepRtf);
			float bottom = -1;
			byte[] pdf = OnePage(cb => { bottom = Rtf2Pdf.TextAt(cb, par, 72, 60, 468, 100, "", 56); cb.Rectangle(0, 0, 1, 1); cb.Stroke(); });
			Assert.Equal(0, bottom);
			Assert.DoesNotContain("pressure", PdfRead.Text(pdf, 1));
		}

		[Fact]
		public void HangingIndent_LinesUpAfterTheMarker()
		{
			string rtf = StepRtf.Replace(@"\fs20 Check", "\\fs20 1.\x0005Check");
			Paragraph par = obvolorPrintObject.RtfToParagraph(rtf, true);
			Assert.True(par.IndentationLeft > 0);
			Assert.Equal(-par.IndentationLeft, par.FirstLineIndent);
			Assert.Equal(obvolorPrintObject.CalculateHangingIndent(rtf), par.IndentationLeft);
		}

		[Fact]
		public void PageCounts_FillTotalsWhenTheDocumentEnds()
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			doc.Open();
			PageCounts counts = new PageCounts();
			System.Drawing.Font font = new System.Drawing.Font("Arial", 10);
			for (int page = 1; page <= 3; page++)
			{
				counts.CanIncrement = true;
				PdfTemplate tpl = counts.AddToTemplateList("Steps", writer, "Page {PAGE} of {OF}", font, Element.ALIGN_LEFT, System.Drawing.Color.Black);
				writer.DirectContent.AddTemplate(tpl, 72, 36);
				doc.NewPage();
			}
			counts.DrawTemplates();
			doc.Close();
			byte[] pdf = ms.ToArray();
			Assert.Contains("Page 2 of 3", PdfRead.Text(pdf, 2));
			Assert.Contains("Page 3 of 3", PdfRead.Text(pdf, 3));
		}

		[Fact]
		public void PageCounts_FillTocPageAndTotalInOneText()
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			doc.Open();
			PageCounts counts = new PageCounts();
			writer.DirectContent.AddTemplate(counts.AddToTemplateList("Contents", writer, "Contents {TOCPAGE} of {OF}", new System.Drawing.Font("Arial", 10), Element.ALIGN_LEFT, System.Drawing.Color.Black), 72, 36);
			counts.DrawTemplates();
			doc.Close();
			Assert.Contains("Contents 1 of 1", PdfRead.Text(ms.ToArray(), 1));
		}

		[Fact]
		public void ReportFooter_ShowsPageOfTotalByLineAndDate()
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter, 36, 36, 36, 36);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			writer.PageEvent = new MyPageHelper("Report By");
			doc.Open();
			doc.Add(new Paragraph("first"));
			doc.NewPage();
			doc.Add(new Paragraph("second"));
			doc.Close();
			string text = PdfRead.Text(ms.ToArray(), 1).Replace("\n", "");
			Assert.Contains("Page 1 of 2", text);
			Assert.Contains("Report By", text);
			Assert.Contains(DateTime.Today.ToShortDateString(), text);
		}

		[Fact]
		public void WatermarkPdf_LaysTheWatermarkOnEveryPage()
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter.GetInstance(doc, ms);
			doc.Open();
			doc.Add(new Paragraph("one"));
			doc.NewPage();
			doc.Add(new Paragraph("two"));
			doc.Close();
			byte[] marked = PromsPrinter.WatermarkPDF(ms.ToArray(), "DRAFT");
			PdfReader reader = new PdfReader(marked);
			Assert.Equal(2, reader.NumberOfPages);
			for (int page = 1; page <= 2; page++)
			{
				PdfDictionary xobjects = (PdfDictionary)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(page).Get(PdfName.Resources))).Get(PdfName.Xobject));
				Assert.NotNull(xobjects);
				Assert.Contains(page == 1 ? "one" : "two", PdfRead.Text(marked, page));
			}
		}

		[Fact]
		public void StepTable_IsPlacedWithMergedCells()
		{
			string grid = @"<C1FlexGrid><Control/><ColumnInfo><Count>2</Count><Fixed>0</Fixed><DefaultSize>100</DefaultSize></ColumnInfo>
<RowInfo><Count>2</Count><Fixed>0</Fixed><DefaultSize>20</DefaultSize></RowInfo><Styles/><MergedRanges><Range>0,0,0,1</Range></MergedRanges>
<Cells><Cell Row=""0"" Col=""0""><Data>Valve Lineup</Data></Cell><Cell Row=""1"" Col=""0""><Data>V-101</Data></Cell><Cell Row=""1"" Col=""1""><Data>OPEN</Data></Cell></Cells></C1FlexGrid>";
			obvolorTable table = new obvolorTable(grid, new VE_Font("Arial", 10, E_Style.None, 12));
			Assert.Equal(150, table.Width);
			Assert.Equal(2, table.MyPdfPTable.Rows[0].GetCells()[0].Colspan);
			byte[] pdf = OnePage(cb => Rtf2Pdf.GridAt(cb, table, 72, 700, table.Width, table.Height, "", 36, false));
			string text = PdfRead.Text(pdf, 1);
			Assert.Contains("Valve Lineup", text);
			Assert.Contains("V-101", text);
			Assert.Contains("OPEN", text);
		}

		[Fact]
		public void TabOffset_OfATabWithoutText_IsZero()
		{
			obvolorTab tab = (obvolorTab)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(obvolorTab));
			tab.MyFont = new VE_Font("Arial", 10, E_Style.None, 12);
			Assert.Equal(0, tab.TabOffset);
		}
	}
}
