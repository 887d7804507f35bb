using System.IO;
using iTextSharp.text.pdf;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	[Collection("Print")]
	public class TablePrintTests
	{
		[Fact]
		public void TableStep_IsPrintedWithItsCellsMergedCellAndBorders()
		{
			DocVersion dv = DocVersion.MakeDocVersion(Folder.Get(1), "Tables", "Tables", null, null, null);
			Procedure proc = Procedure.MakeProcedure(DocVersionInfo.Get(dv.VersionID), null, "P-300", "Pump Table", 0);
			SectionInfo section = SectionInfo.Get(Section.MakeSection(ProcedureInfo.Get(proc.ItemID), null, "1", "Procedure Steps", 10000).ItemID);
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Check the pumps", 20001, E_FromType.Step));
			// The step's table part (of a type every format of these tests has: another test gives the format no Table step).
			ItemInfo table = ItemInfo.Get(Item.MakeNewItem(step, null, null, "", 20001, E_FromType.Table));
			string xml;
			using (ObvolorFlexGrid grid = new ObvolorFlexGrid())
			{
				grid.ParseTableFromText("Pump\tFlow\nP-1\t10 gpm\nAll pumps\t", GridLinePattern.Single);
				grid[1, 1] = @"{\rtf1\ansi \v <START]\v0 10 gpm\v #Link:ReferencedObject:1 000100000001 1[END>\v0 }";
				grid.MergedRanges.Add(new C1.Win.C1FlexGrid.CellRange(2, 0, 2, 1));
				grid.MyBorders.HorizontalLines[1, 0] = grid.MyBorders.HorizontalLines[1, 1] = GridLinePattern.Thick;
				using (StringWriter sw = new StringWriter())
				{
					grid.WriteXml(sw);
					xml = sw.ToString();
				}
			}
			using (Content content = table.MyContent.Get())
				Grid.MakeGrid(content, xml, "", System.DateTime.Now, "test");

			string folder = Path.Combine(Path.GetTempPath(), "printtests");
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.Get(proc.ItemID), "3", "Draft", false, false, folder, false, true,
				new ChangeBarDefinition(), "P-300.pdf", false, true, "", false, false);
			byte[] bytes = File.ReadAllBytes(printer.Print(folder, true, false));
			string text = PdfRead.Text(bytes, 1).Replace("\n", "");
			Assert.Contains("Check the pumps", text);
			Assert.Contains("Pump", text);
			Assert.Contains("10 gpm", text);
			Assert.Contains("All pumps", text);
			Assert.DoesNotContain("#Link", text);
			// The thick line under the first row, thin ones elsewhere.
			string content1 = System.Text.Encoding.ASCII.GetString(new PdfReader(bytes).GetPageContent(1));
			Assert.Contains("1.5 w", content1);
			Assert.Contains("0.5 w", content1);
		}
	}
}
