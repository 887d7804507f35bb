using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	/// <summary>
	/// The database starts before any test of the assembly reads the program's settings: under
	/// Mono a settings file that was read once is not read again when its port is set.
	/// </summary>
	[CollectionDefinition("Print")]
	public class PrintCollection : ICollectionFixture<MainDatabase> { }

	[Collection("Print")]
	public class ProcedurePrintTests
	{
		/// <summary>
		/// A format with one step-section style: its page list (procedure number at the top, page
		/// of pages at the bottom), two columns, and a boxed caution.
		/// </summary>
		private const string FormatXml = @"<PlantFormat><FormatData Name='base' PurchaseOptions='0'><Font Family='Arial' Size='10' Style='None'/>
<SectData><StepSectionData><StepSectionLayoutData PMode='2'/><StepSectionPrintData/></StepSectionData></SectData>
<BoxData><Box Index='0' Start='-30' End='480' BXULC='┌' BXHorz='─' BXURC='┐' BXVert='│' BXLLC='└' BXLRC='┘'/></BoxData>
<StepData><Step Index='0' Type='Base'><Font Family='Arial' Size='10'/></Step>
<Step Index='1' Type='High' ParentType='Base'><Font Family='Arial' Size='10' Style='Bold'/></Step>
<Step Index='2' Type='Caution' ParentType='Base'><Font Family='Arial' Size='10'/><StepLayoutData STBoxindex='0'/></Step></StepData></FormatData>
<PageStyles><PageStyle Name='Steps'><Item Token='{PROCNUM}' Row='40' Col='72' Justify='PSLeft'><Font Family='Arial' Size='10'/></Item>
<Item Token='Page {PAGE} of {OF}' Row='760' Col='306'><Font Family='Arial' Size='10'/></Item></PageStyle></PageStyles>
<DocStyles><DocStyle Index='0' Name='Procedure Steps' PageStyle='0' IsStepSection='true'>
<Layout TopMargin='72' TopRow='72' LeftMargin='72' PageLength='620' PageWidth='468'/></DocStyle></DocStyles></PlantFormat>";

		/// <summary>
		/// A new procedure set with one procedure and its step section, in the format above.
		/// </summary>
		internal static SectionInfo NewStepSection(string procNumber, string procTitle)
		{
			using (SqlConnection cn = Database.WELDAZA_SqlConnection)
			using (SqlCommand cm = cn.CreateCommand())
			{
				cm.CommandText = "UPDATE Formats SET Data=@Data WHERE FormatID=1";
				cm.Parameters.AddWithValue("@Data", FormatXml);
				cm.ExecuteNonQuery();
			}
			DocVersion dv = DocVersion.MakeDocVersion(Folder.Get(1), "Working Draft", "Working Draft", null, null, null);
			Procedure proc = Procedure.MakeProcedure(DocVersionInfo.Get(dv.VersionID), null, procNumber, procTitle, 0);
			return SectionInfo.Get(Section.MakeSection(ProcedureInfo.Get(proc.ItemID), null, "1", "Procedure Steps", 10000).ItemID);
		}

		[Fact]
		public void Procedure_IsPrintedWithPageListStepsRnosFigureBookmarksAndPlacekeeper()
		{
			SectionInfo section = NewStepSection("P-100", "Valve Lineup");
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Open valve \\b V-101\\b0", 20001, E_FromType.Step));
			Item.MakeNewItem(step, null, null, "Hot surfaces nearby", 20002, E_FromType.Caution);
			Item.MakeNewItem(step, null, null, "Close valve V-102", 20001, E_FromType.RNO);
			using (Content content = step.MyContent.Get())
			{
				content.Config = "<Config><Step Placekeeper=\"Y\" /></Config>";
				content.Save();
			}
			// A figure after the first step.
			step = ItemInfo.Get(Item.MakeNewItem(null, step, null, "", 20001, E_FromType.Step));
			using (MemoryStream png = new MemoryStream())
			{
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(120, 60))
				{
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp)) g.Clear(System.Drawing.Color.Red);
					bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
				}
				using (Content content = step.MyContent.Get())
				using (Image image = Image.New(content, 1, "figure.png", png.ToArray(), null, System.DateTime.Now, "test"))
					image.Save();
			}
			for (int i = 0; i < 30; i++)
				step = ItemInfo.Get(Item.MakeNewItem(null, step, null, "Check step " + i + " with text long enough to wrap onto a second line of its column", 20001, E_FromType.Step));

			string folder = Path.Combine(Path.GetTempPath(), "printtests");
			PromsPrinter printer = new PromsPrinter(section.MyProcedure, "3", "Draft", false, false, folder, false, true,
				new ChangeBarDefinition(), "P-100.pdf", false, true, "", false, false);
			string pdf = printer.Print(folder, true, false);

			byte[] bytes = File.ReadAllBytes(pdf);
			PdfReader reader = new PdfReader(bytes);
			int pages = reader.NumberOfPages;
			Assert.True(pages > 1);
			string page1 = PdfRead.Text(bytes, 1).Replace("\n", "");
			Assert.Contains("P-100", page1);
			Assert.Contains("Page 1 of " + pages, page1);
			Assert.Contains("Hot surfaces nearby", page1);
			Assert.Contains("Open valve V-101", page1);
			Assert.Contains("Close valve V-102", page1);
			PdfDictionary xobjects = (PdfDictionary)PdfReader.GetPdfObject(((PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(1).Get(PdfName.Resources))).Get(PdfName.Xobject));
			Assert.Contains(xobjects.Keys, key => PdfName.Image.Equals(((PdfDictionary)PdfReader.GetPdfObject(xobjects.Get((PdfName)key))).Get(PdfName.Subtype)));
			// The caution's box.
			Assert.Contains(" re\n", System.Text.Encoding.ASCII.GetString(reader.GetPageContent(1)));
			Assert.Contains("Page " + pages + " of " + pages, PdfRead.Text(bytes, pages).Replace("\n", ""));
			IList<System.util.INullValueDictionary<string, object>> bookmarks = SimpleBookmark.GetBookmark(reader);
			Assert.Equal("1 Procedure Steps", bookmarks[0]["Title"]);
			Assert.Equal("1. Open valve V-101", ((IList<System.util.INullValueDictionary<string, object>>)bookmarks[0]["Kids"])[0]["Title"]);
			// The placekeeper lists the step chosen for it, and only that one.
			string placekeeper = File.ReadAllText(printer.MyPlacekeeper.FileName);
			Assert.Contains("Open valve", placekeeper);
			Assert.DoesNotContain("Check step", placekeeper);
		}

		private static string Report(ProcedureInfo proc, bool summary)
		{
			ProcedureInfo tree = ProcedureInfo.GetItemAndChildren(proc.ItemID);
			string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".pdf");
			PDFChronologyReport report = new PDFChronologyReport(file, tree, summary ? ContentAuditInfoList.GetSummary(proc.ItemID, proc.ItemID, false, tree.ChangeBarDate)
				: ContentAuditInfoList.GetChronology(proc.ItemID, proc.ItemID, false, tree.ChangeBarDate), AnnotationAuditInfoList.GetChronology(proc.ItemID, proc.ItemID, tree.ChangeBarDate));
			if (summary) report.BuildSummary(false);
			else try { report.BuildChronology(); } catch (System.ComponentModel.Win32Exception) { } // no PDF viewer here
			return PdfRead.Text(File.ReadAllBytes(file), 1).Replace("\n", "");
		}

		[Fact]
		public void ChronologyReport_PrintsAStepsAnnotationOnce()
		{
			SectionInfo section = NewStepSection("P-300", "Chronology");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Vent the tank", 20001, E_FromType.Step));
			Item.MakeNewItem(null, first, null, "Drain the tank", 20001, E_FromType.Step);
			using (Item item = Item.Get(first.ItemID))
				Annotation.MakeAnnotation(item, AnnotationType.Get(1), null, "Check the vent", null).Dispose();
			// The first step changes again after the second, so it is the last one reported.
			using (Content content = first.MyContent.Get())
			{
				content.Text = "Vent the tank slowly";
				content.Save();
			}
			string text = Report(section.MyProcedure, false);
			Assert.Contains("Vent the tank slowly", text);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "Check the vent"));
		}

		[Fact]
		public void SummaryReport_KeepsTheRowsOfAGridWithoutGridAudits()
		{
			SectionInfo section = NewStepSection("P-400", "Summary");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Open the drain", 20001, E_FromType.Step));
			Item.MakeNewItem(first, null, null, "Pump;Flow;", (int)PresentationObjectType.Grid, E_FromType.Table);
			Item.MakeNewItem(null, first, null, "Close the drain", 20001, E_FromType.Step);
			string text = Report(section.MyProcedure, true);
			Assert.Contains("Open the drain", text);
			Assert.Contains("Close the drain", text);
		}

		[Fact]
		public void TransitionReport_ListsEachTransitionOfTheProcedure()
		{
			SectionInfo section = NewStepSection("P-200", "Transitions");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Go to step 2", 20001, E_FromType.Step));
			ItemInfo second = ItemInfo.Get(Item.MakeNewItem(null, first, null, "Stop the pump", 20001, E_FromType.Step));
			using (Content content = first.MyContent.Get())
			using (Item to = Item.Get(second.ItemID))
				Transition.MakeTransition(content, to, to, 0, 0, null, System.DateTime.Now, "test").Dispose();

			string file = Path.Combine(Path.GetTempPath(), "printtests", "TransitionReport.pdf");
			PDFTransitionReport report = new PDFTransitionReport(section.MyProcedure, file);
			Assert.Equal(1, report.TransitionInfoCount);
			report.BuildTransitionReport();
			string text = PdfRead.Text(File.ReadAllBytes(file), 1).Replace("\n", "");
			Assert.Contains("P-200 Transitions", text);
			Assert.Contains(first.Path, text);
			Assert.Contains(second.Path, text);
		}
	}
}
