using System.Drawing;
using System.IO;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using VG;
using Xunit;
using Color = System.Drawing.Color;

namespace Jaldalin.Svg.Library.Tests
{
	public class VGTests
	{
		/// <summary>
		/// One element of each kind, in twips (a twentieth of a point) on a page without margins.
		/// </summary>
		private static void DrawPlot(IVGOutput output)
		{
			Page pg = new Page(true, 0, 0);
			new VG_Line(0, 2000, 4000, 2000, 40, pg).Draw(output);
			new VG_Rect(4000, 4000, 2000, 1000, 20, pg).Draw(output);
			new VG_Ellipse(1000, 4000, 2000, 1000, 20, pg).Draw(output);
			new VG_Arc(1000, 6000, 2000, 2000, 0, 90, 20, pg).Draw(output);
			new VG_Text(4000, 6000, 12, "Plot", "Arial", "", "", "", pg).Draw(output);
			new VG_Image(6000, 1000, 2, PdfText.ImageFile(Color.Red, 50), pg).Draw(output);
		}

		/// <summary>What the drawing puts on a letter page of a new PDF, read back.</summary>
		private static PdfReader DrawnToPdf(System.Action<IVGOutput> draw)
		{
			MemoryStream ms = new MemoryStream();
			Document doc = new Document(PageSize.Letter);
			PdfWriter writer = PdfWriter.GetInstance(doc, ms);
			doc.Open();
			draw(new VGOut_ITextSharp(writer.DirectContent));
			doc.Close();
			return new PdfReader(ms.ToArray());
		}

		[Fact]
		public void Plot_IsDrawnToGraphics()
		{
			using (Bitmap bmp = new Bitmap(400, 400))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					DrawPlot(new VGOut_Graphics(g));
				}
				Assert.True(SvgTests.DarkPixels(bmp, new System.Drawing.Rectangle(100, 99, 1, 3)) > 0);
				Assert.True(SvgTests.DarkPixels(bmp, new System.Drawing.Rectangle(250, 199, 1, 3)) > 0);
				Assert.True(SvgTests.DarkPixels(bmp, new System.Drawing.Rectangle(49, 223, 3, 5)) > 0);
				Assert.True(SvgTests.DarkPixels(bmp, new System.Drawing.Rectangle(148, 348, 3, 5)) > 0);
				Assert.True(SvgTests.DarkPixels(bmp, new System.Drawing.Rectangle(200, 288, 40, 14)) > 10);
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(310, 60).ToArgb());
			}
		}

		[Fact]
		public void Plot_IsDrawnToPdf()
		{
			PdfReader reader = DrawnToPdf(DrawPlot);
			Assert.Equal(1, reader.NumberOfPages);
			Assert.Contains(new float[] { 200, 692 }, PdfText.Operands(reader, 1, "l"));
			Assert.Contains(new float[] { 200, 592, 100, -50 }, PdfText.Operands(reader, 1, "re"));
			// The ellipse and the arc start at angle 0, the right end of their boxes' middles.
			Assert.Contains(new float[] { 150, 567 }, PdfText.Operands(reader, 1, "m"));
			Assert.Contains(new float[] { 150, 442 }, PdfText.Operands(reader, 1, "m"));
			Assert.Equal("Plot\n", PdfText.Read(reader, 1));
			Assert.Contains(new float[] { 24, 0, 0, 24, 300, 718 }, PdfText.Operands(reader, 1, "cm"));
		}

		[Fact]
		public void Plot_OnLandscapePage_IsTurnedAQuarterAsItsLines()
		{
			// A landscape page takes (x, y) to (y, 10000 - x), as the line's ends show.
			Page pg = new Page(false, 10000, 0);
			PdfReader reader = DrawnToPdf(delegate (IVGOutput output)
			{
				new VG_Rect(1000, 6000, 2000, 1000, 20, pg).Draw(output);
				new VG_Ellipse(1000, 2000, 2000, 1000, 20, pg).Draw(output);
				new VG_Arc(1000, 6000, 2000, 1000, 0, 90, 20, pg).Draw(output);
				new VG_Image(6000, 1000, 1, PdfText.ImageFile(Color.Red, 100), pg).Draw(output);
			});
			// The rectangle's box spans x 6000 to 7000 and y 7000 to 9000 twips.
			Assert.Contains(new float[] { 300, 442, 50, -100 }, PdfText.Operands(reader, 1, "re"));
			// The ellipse starts at its box's right middle, (3000, 8000); the arc runs from the
			// turned (3000, 6500) to the turned (2000, 7000).
			Assert.Contains(new float[] { 150, 392 }, PdfText.Operands(reader, 1, "m"));
			Assert.Contains(new float[] { 325, 442 }, PdfText.Operands(reader, 1, "m"));
			Assert.Contains(PdfText.Operands(reader, 1, "c"), c => c[4] == 350 && c[5] == 392);
			// The image's 480 twips hang from x 1000 and y 3520.
			Assert.Contains(new float[] { 24, 0, 0, 24, 50, 592 }, PdfText.Operands(reader, 1, "cm"));
		}

		[Fact]
		public void Ellipse_ReadFromXml_IsCentredOnItsCentre()
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(@"<ellipse cx=""2000"" cy=""4500"" rx=""1000"" ry=""500"" stroke-width=""20"" />");
			PdfReader reader = DrawnToPdf(new VG_Ellipse(xml.DocumentElement, new Page(true, 0, 0)).Draw);
			// It fills the box from (1000, 4000) to (3000, 5000) and starts at its right middle.
			Assert.Contains(new float[] { 150, 567 }, PdfText.Operands(reader, 1, "m"));
		}

		[Fact]
		public void Line_ReadFromXmlWithoutStrokeWidth_IsDrawn()
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(@"<line x1=""0"" y1=""2000"" x2=""4000"" y2=""2000"" />");
			PdfReader reader = DrawnToPdf(new VG_Line(xml.DocumentElement, new Page(true, 0, 0)).Draw);
			Assert.Contains(new float[] { 200, 692 }, PdfText.Operands(reader, 1, "l"));
		}
	}
}
