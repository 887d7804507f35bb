using System;
using System.IO;
using iTextSharp.text.pdf;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Jaldalin.Print.Library.Tests
{
	/// <summary>
	/// With PDF Links, a transition to a procedure (the transition format "Procedure") links to its first page.
	/// </summary>
	[Collection("Print")]
	public class ProcedureLinkTests
	{
		[Fact]
		public void PdfLinks_ATransitionToTheProcedureLinksToItsFirstPage()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("L-5", "Procedure link");
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Start the pump", 20001, E_FromType.Step));
			for (int i = 0; i < 40; i++)
				step = ItemInfo.Get(Item.MakeNewItem(null, step, null, "Check step " + i + " with text long enough to wrap onto a second line of its column", 20001, E_FromType.Step));
			using (Content content = step.MyContent.Get())
			using (Item to = Item.Get(section.MyProcedure.ItemID))
				Transition.MakeTransition(content, to, to, 0, 0, null, DateTime.Now, "test").Dispose();
			step.MyContent.RefreshContentTransitions();

			string folder = Path.Combine(Path.GetTempPath(), "procedurelinktests");
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, folder, false, true,
				new ChangeBarDefinition(), "L-5.pdf", false, false, "", true, false);
			PdfReader reader = new PdfReader(printer.Print(folder, false, false));
			Assert.True(reader.NumberOfPages > 1);
			// The last step's link goes to the first page.
			PdfDictionary action = reader.GetPageN(reader.NumberOfPages).GetAsArray(PdfName.Annots).GetAsDict(0).GetAsDict(PdfName.A);
			PdfArray target = (PdfArray)PdfReader.GetPdfObject(action.Get(PdfName.D));
			Assert.Equal(reader.GetPageOrigRef(1).Number, ((PrIndirectReference)target[0]).Number);
		}
	}
}
