using System.Collections.Generic;
using System.Drawing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;
using Color = System.Drawing.Color;

namespace Jaldalin.Svg.Library.Tests
{
	public class SvgTests
	{
		/// <summary>
		/// A page template: text with a page counter, a line, a circle and an image in a group,
		/// and a use of a part kept in the defs. Units are points on a letter page.
		/// </summary>
		private static Svg ReadTemplate()
		{
			string file = Path.Combine(Path.GetTempPath(), "svgtests-template.svg");
			File.WriteAllText(file, @"<?xml version=""1.0"" encoding=""utf-8""?>
<svg width=""612"" height=""792"" xmlns:xlink=""http://www.w3.org/1999/xlink"">
  <defs><g id=""box"" fill=""#0000FF""><rect x=""0"" y=""0"" width=""20"" height=""10"" /></g></defs>
  <g id=""page"" font-family=""Arial"" font-size=""12PT"" stroke=""#000000"" stroke-width=""2"">
    <text x=""72"" y=""72"">Page {PAGE}</text>
    <line x1=""72"" y1=""100"" x2=""300"" y2=""100"" />
    <circle cx=""200"" cy=""200"" r=""30"" fill=""#00FF00"" />
    <image x=""300"" y=""300"" width=""40"" height=""40"" xlink:href=""" + PdfText.ImageFile(Color.Red, 10) + @""" />
  </g>
  <use x=""400"" y=""500"" xlink:href=""#box"" />
</svg>");
			return SvgSerializer<Svg>.ReadFile(file);
		}

		[Fact]
		public void Template_ReadFromXml_IsDrawnOnEachPdfPage()
		{
			Svg svg = ReadTemplate();
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			SvgPageHelper helper = new SvgPageHelper(svg);
			writer.PageEvent = helper;
			svg.ProcessText += (sender, args) => args.MyText.Replace("{PAGE}", (helper.CurrentPageNumber + 1).ToString());
			doc.Open();
			doc.Add(new Paragraph("Step one"));
			doc.NewPage();
			doc.Add(new Paragraph("Step two"));
			doc.Close();

			PdfReader reader = new PdfReader(ms.ToArray());
			Assert.Equal(2, reader.NumberOfPages);
			Assert.Contains("Page 1\n", PdfText.Read(reader, 1));
			Assert.Contains("Page 2\n", PdfText.Read(reader, 2));
			Assert.Contains("Step two", PdfText.Read(reader, 2));
			// y counts down from the top in the template and up from the bottom in the PDF.
			Assert.Contains(new float[] { 300, 692 }, PdfText.Operands(reader, 1, "l"));
			Assert.Contains(new float[] { 230, 592 }, PdfText.Operands(reader, 1, "m"));
			Assert.Contains(new float[] { 400, 282, 20, 10 }, PdfText.Operands(reader, 1, "re"));
			Assert.Contains(new float[] { 40, 0, 0, 40, 300, 452 }, PdfText.Operands(reader, 1, "cm"));
		}

		[Fact]
		public void Line_WidthIsScaledByTheViewBoxInPdf()
		{
			string file = Path.Combine(Path.GetTempPath(), "svgtests-line.svg");
			File.WriteAllText(file, @"<svg width=""612"" height=""792"" viewBox=""0 0 1224 1584"">
  <line x1=""144"" y1=""200"" x2=""600"" y2=""200"" stroke=""#000000"" stroke-width=""4"" /></svg>");
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			doc.Open();
			SvgSerializer<Svg>.ReadFile(file).Draw(writer.DirectContent);
			doc.Close();
			PdfReader reader = new PdfReader(ms.ToArray());
			Assert.Contains(new float[] { 300, 692 }, PdfText.Operands(reader, 1, "l"));
			Assert.Contains(new float[] { 2 }, PdfText.Operands(reader, 1, "w"));
		}

		[Fact]
		public void Template_IsDrawnToGraphics()
		{
			Svg svg = ReadTemplate();
			svg.ProcessText += (sender, args) => args.MyText.Replace("{PAGE}", "1");
			using (Bitmap bmp = new Bitmap(612, 792))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					svg.Draw(g);
				}
				Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(150, 100).ToArgb());
				Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(200, 200).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(320, 320).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(410, 505).ToArgb());
				Assert.True(DarkPixels(bmp, new System.Drawing.Rectangle(72, 58, 60, 16)) > 20);
				Assert.Equal(0, DarkPixels(bmp, new System.Drawing.Rectangle(72, 20, 60, 30)));
			}
		}
		internal static int DarkPixels(Bitmap bmp, System.Drawing.Rectangle area)
		{
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) count++;
			return count;
		}

		[Fact]
		public void Watermark_IsLaidOnEachPageWhenAllowed()
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			SvgPageHelper helper = new SvgPageHelper();
			helper.Watermark = "DRAFT";
			helper.AllowedWatermarks.Add("DRAFT");
			writer.PageEvent = helper;
			doc.Open();
			doc.Add(new Paragraph("Step one"));
			doc.Close();

			PdfReader reader = new PdfReader(ms.ToArray());
			Assert.True(PdfText.ImageCount(reader, 1) > 0);
		}

		[Fact]
		public void Font_IsFoundByFamilyAndStyle()
		{
			// RTF sizes are in half points; Arial stands for the machine's substitute off Windows.
			iTextSharp.text.Font bold = JaldalinPdf.GetFont("Arial", 21, iTextSharp.text.Font.BOLD);
			Assert.Equal(10.5f, bold.Size);
			Assert.Contains("Bold", bold.BaseFont.PostscriptFontName);
			iTextSharp.text.Font italic = JaldalinPdf.GetFont(new System.Drawing.Font("Liberation Serif", 10, FontStyle.Italic));
			Assert.Contains("Italic", italic.BaseFont.PostscriptFontName);
		}
	}
}
