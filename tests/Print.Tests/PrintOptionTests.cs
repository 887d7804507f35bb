using System.IO;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	/// <summary>
	/// What the print dialog hands the printer reaches the PDF.
	/// </summary>
	[Collection("Print")]
	public class PrintOptionTests
	{
		private static string Folder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "printoptiontests");
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void AProcedureChangedAfterItWasRead_PrintsItsCurrentSteps()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("S-1", "Made in this run");
			// Read (as the open editor reads it) before its step is made.
			Assert.Null(section.Steps);
			Item.MakeNewItem(section, null, null, "Vent the tank", 20001, E_FromType.Step);

			// As the print dialog hands it on.
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, Folder(), false, true,
				new ChangeBarDefinition(), "S-1.pdf", false, false, "", false, false);
			string pdf = printer.Print(Folder(), false, false);
			Assert.Contains("Vent the tank", PdfRead.Text(File.ReadAllBytes(pdf), 1));
		}
	}
}
