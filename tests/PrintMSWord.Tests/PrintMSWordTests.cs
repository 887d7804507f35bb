using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Jaldalin.Print.Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;
using PdfDocument = iTextSharp.text.Document;

namespace PrintMSWord.Tests
{
	[CollectionDefinition("PrintMSWord")]
	public class PrintMSWordCollection : ICollectionFixture<MainDatabase> { }

	[Collection("PrintMSWord")]
	public class PrintMSWordTests
	{
		/// <summary>
		/// A format whose Word sections (doc style 1) have a page list with the procedure number
		/// and the page of pages, and whose step sections (doc style 0) hold plain steps.
		/// </summary>
		private const string FormatXml = @"<PlantFormat><FormatData Name='base' PurchaseOptions='0'><Font Family='Arial' Size='10' Style='None'/>
<SectData><StepSectionData><StepSectionLayoutData PMode='2'/><StepSectionPrintData/></StepSectionData></SectData>
<StepData><Step Index='0' Type='Base'><Font Family='Arial' Size='10'/></Step>
<Step Index='1' Type='High' ParentType='Base'><Font Family='Arial' Size='10'/></Step></StepData></FormatData>
<PageStyles><PageStyle Name='Word'><Item Token='{PROCNUM}' Row='30' Col='72' Justify='PSLeft'><Font Family='Arial' Size='10'/></Item>
<Item Token='Page {PAGE} of {OF}' Row='770' Col='306'><Font Family='Arial' Size='10'/></Item></PageStyle></PageStyles>
<DocStyles><DocStyle Index='0' Name='Procedure Steps' PageStyle='0' IsStepSection='true'><Layout TopMargin='72' TopRow='72' LeftMargin='72' PageLength='620' PageWidth='468'/></DocStyle>
<DocStyle Index='1' Name='Attachment' PageStyle='0' IsStepSection='false'><Layout TopMargin='72' TopRow='72' LeftMargin='72' PageLength='620' PageWidth='468'/></DocStyle>
<DocStyle Index='2' Name='Appendix' PageStyle='0' IsStepSection='false' NumberingSequence='Numbered'><Layout TopMargin='72' TopRow='72' LeftMargin='72' PageLength='620' PageWidth='468'/></DocStyle></DocStyles></PlantFormat>";

		private static void WriteOlderPdf(string file, int pages)
		{
			using (FileStream fs = new FileStream(file, FileMode.Create))
			{
				PdfDocument doc = new PdfDocument(iTextSharp.text.PageSize.Letter);
				PdfWriter.GetInstance(doc, fs);
				doc.Open();
				for (int i = 1; i <= pages; i++)
				{
					doc.NewPage();
					doc.Add(new iTextSharp.text.Paragraph("Older system page " + i));
				}
				doc.Close();
			}
		}

		/// <summary>
		/// A procedure set holding the procedure with one Word section of 80 lines (two pages),
		/// the first with an RO token.
		/// </summary>
		private static ProcedureInfo MakeProcedure(string number, out DocVersionInfo set)
		{
			using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			using (SqlCommand cm = cn.CreateCommand())
			{
				cm.CommandText = "UPDATE Formats SET Data=@Data WHERE FormatID=1";
				cm.Parameters.AddWithValue("@Data", FormatXml);
				cm.ExecuteNonQuery();
			}
			DocVersion dv = DocVersion.MakeDocVersion(Folder.Get(1), "Working Draft", "Working Draft", null, null, null);
			set = DocVersionInfo.Get(dv.VersionID);
			Procedure proc = Procedure.MakeProcedure(set, null, number, "Attachments", 0);
			Section sect = Section.MakeSection(ProcedureInfo.Get(proc.ItemID), null, "A", "Valve List", 10001);
			StringBuilder text = new StringBuilder("Set the pump to <SP-PUMP> before starting.\r\n");
			for (int i = 1; i < 80; i++) text.Append("Valve line " + i + "\r\n");
			Document doc = Document.MakeDocument(null, Encoding.ASCII.GetBytes(text.ToString()), text.ToString(), "<Config><Printing Length='2'/></Config>", "DOC");
			Entry.MakeEntry(sect.MyContent, doc, DateTime.Now, "tests");
			return ProcedureInfo.Get(proc.ItemID);
		}

		[Fact]
		public void Procedure_IsPrintedOverTheOlderPagesWithItsWordSectionConverted()
		{
			DocVersionInfo set;
			ProcedureInfo procInfo = MakeProcedure("P-200", out set);
			string folder = Path.Combine(Path.GetTempPath(), "printmsword-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			WriteOlderPdf(Path.Combine(folder, "P-200.pdf"), 2);
			Proms2010Print print = new Proms2010Print();
			print.PROMS16_Folder = folder;
			print.Procedures = new Proms2010Procedures();
			print.Procedures.Add(new Proms2010Procedure(procInfo));

			byte[] pdf = PrintProcedure(procInfo, print);
			Assert.Equal(2, new PdfReader(pdf).NumberOfPages);
			string page1 = PdfRead.Text(pdf, 1).Replace("\n", "");
			Assert.Contains("Older system page 1", page1);
			Assert.Contains("Set the pump to RO Not Found before starting.", page1);
			Assert.Contains("P-200", page1);
			Assert.Contains("Page 1 of 2", page1);
			string page2 = PdfRead.Text(pdf, 2).Replace("\n", "");
			Assert.Contains("Older system page 2", page2);
			Assert.Contains("Page 2 of 2", page2);
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Prints the procedure to a new folder with the given print settings and returns the PDF.
		/// </summary>
		private static byte[] PrintProcedure(ProcedureInfo procInfo, Proms2010Print print)
		{
			string output = Path.Combine(Path.GetTempPath(), "printmsword-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(output);
			PromsPrinter printer = new PromsPrinter(procInfo, "4", "12/1/2026", "DRAFT");
			// The printer ends by opening the PDF in the default viewer, which this machine lacks.
			try { printer.Print(output, print, null, null); }
			catch (Win32Exception) { }
			byte[] pdf = File.ReadAllBytes(Path.Combine(output, procInfo.DisplayNumber + ".pdf"));
			Directory.Delete(output, true);
			return pdf;
		}

		[Fact]
		public void Procedure_MissingFromThePrintSettings_IsPrintedFromItsConvertedPages()
		{
			DocVersionInfo set;
			ProcedureInfo procInfo = MakeProcedure("P-400", out set);
			string folder = Path.Combine(Path.GetTempPath(), "printmsword-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			WriteOlderPdf(Path.Combine(folder, "P-400.pdf"), 2);
			Proms2010Print print = new Proms2010Print();
			print.PROMS16_Folder = folder;

			byte[] pdf = PrintProcedure(procInfo, print);
			Assert.Equal(2, new PdfReader(pdf).NumberOfPages);
			string page1 = PdfRead.Text(pdf, 1).Replace("\n", "");
			Assert.Contains("Set the pump to RO Not Found before starting.", page1);
			Assert.DoesNotContain("Older system", page1);
			Assert.Contains("Page 2 of 2", PdfRead.Text(pdf, 2).Replace("\n", ""));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Procedure_WithAStepSectionBeforeItsWordSection_IsPrinted()
		{
			DocVersionInfo set;
			ProcedureInfo procInfo = MakeProcedure("P-500", out set);
			SectionInfo steps = SectionInfo.Get(Section.MakeSection(procInfo, null, "1", "Procedure Steps", 10000).ItemID);
			Item.MakeNewItem(steps, null, null, "Open valve V-101", 20001, E_FromType.Step);
			procInfo = ProcedureInfo.Get(procInfo.ItemID);
			Proms2010Print print = new Proms2010Print();
			print.PROMS16_Folder = Path.GetTempPath();
			print.Procedures = new Proms2010Procedures();
			print.Procedures.Add(new Proms2010Procedure(procInfo));
			// The step section is written to C:\temp\test.pdf, which Mono writes as C:/temp/test.pdf
			// and iText reads under its literal name.
			Directory.CreateDirectory("C:/temp");
			System.Diagnostics.Process.Start("ln", "-sf C:/temp/test.pdf 'C:\\temp\\test.pdf'").WaitForExit();

			byte[] pdf = PrintProcedure(procInfo, print);
			Assert.Equal(2, new PdfReader(pdf).NumberOfPages);
			string page1 = PdfRead.Text(pdf, 1).Replace("\n", "");
			Assert.Contains("Set the pump to RO Not Found before starting.", page1);
			Assert.Contains("Page 1 of 2", page1);
		}

		[Fact]
		public void Procedure_WithAWordSectionThatRestartsItsNumbering_LeavesItsPagesOutOfTheOtherSectionsTotal()
		{
			DocVersionInfo set;
			ProcedureInfo procInfo = MakeProcedure("P-600", out set);
			Section appendix = Section.MakeSection(procInfo, null, "B", "Appendix", 10002);
			string text = "Appendix line\r\n";
			Entry.MakeEntry(appendix.MyContent, Document.MakeDocument(null, Encoding.ASCII.GetBytes(text), text, "<Config><Printing Length='1'/></Config>", "DOC"), DateTime.Now, "tests");
			procInfo = ProcedureInfo.Get(procInfo.ItemID);
			Proms2010Print print = new Proms2010Print();
			print.PROMS16_Folder = Path.GetTempPath();
			print.Procedures = new Proms2010Procedures();
			print.Procedures.Add(new Proms2010Procedure(procInfo));

			byte[] pdf = PrintProcedure(procInfo, print);
			Assert.Equal(3, new PdfReader(pdf).NumberOfPages);
			Assert.Contains("Page 1 of 1", PdfRead.Text(pdf, 1).Replace("\n", ""));
			Assert.Contains("Page 1 of 2", PdfRead.Text(pdf, 2).Replace("\n", ""));
			Assert.Contains("Page 2 of 2", PdfRead.Text(pdf, 3).Replace("\n", ""));
		}

		[Fact]
		public void Procedure_WithTwoStepSections_PrintsEachSectionsOwnSteps()
		{
			DocVersionInfo set;
			ProcedureInfo procInfo = MakeProcedure("P-700", out set);
			SectionInfo steps = SectionInfo.Get(Section.MakeSection(procInfo, null, "1", "Procedure Steps", 10000).ItemID);
			Item.MakeNewItem(steps, null, null, "Open valve V-101", 20001, E_FromType.Step);
			SectionInfo more = SectionInfo.Get(Section.MakeSection(ProcedureInfo.Get(procInfo.ItemID), steps, "2", "More Steps", 10000).ItemID);
			Item.MakeNewItem(more, null, null, "Close valve V-202", 20001, E_FromType.Step);
			procInfo = ProcedureInfo.Get(procInfo.ItemID);
			Proms2010Print print = new Proms2010Print();
			print.PROMS16_Folder = Path.GetTempPath();
			Directory.CreateDirectory("C:/temp");
			System.Diagnostics.Process.Start("ln", "-sf C:/temp/test.pdf 'C:\\temp\\test.pdf'").WaitForExit();

			byte[] pdf = PrintProcedure(procInfo, print);
			Assert.Contains("Open valve V-101", PdfRead.Text(pdf, 1));
			Assert.Contains("Close valve V-202", PdfRead.Text(pdf, 2));
		}

		[Fact]
		public void Analyze_ReportsTheLengthOfEachWordSection()
		{
			DocVersionInfo set;
			MakeProcedure("P-300", out set);
			using (frmAnalyze form = new frmAnalyze())
			{
				form.Show();
				ListBox versions = (ListBox)form.Controls.Find("lbDocVersion", true)[0];
				foreach (DocVersionInfo dvi in versions.Items)
					if (dvi.VersionID == set.VersionID) versions.SelectedItem = dvi;
				MenuStrip menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
				ToolStripMenuItem sections = (ToolStripMenuItem)menu.Items["wordSectionsToolStripMenuItem"];
				sections.DropDownItems["determineLengthToolStripMenuItem"].PerformClick();

				string info = form.MyInfo.Controls.OfType<TextBox>().First().Text;
				Match length = Regex.Match(info, @"P-300:\r\n\t(\d+\.\d+) pages - A - Valve List");
				Assert.True(length.Success, info);
				Assert.InRange(double.Parse(length.Groups[1].Value, CultureInfo.InvariantCulture), 1.0, 2.0);
				form.Close();
			}
		}
	}
}
