using System.IO;
using iTextSharp.text.pdf;
using Jaldalin.Base.Library;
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
	

		private static string Print(ItemInfo item, string file, bool insertBlankPages, bool saveLinks)
		{
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(item.MyProcedure.ItemID), "0", "None", false, false, Folder(), false, true,
				new ChangeBarDefinition(), file, insertBlankPages, false, "", saveLinks, false);
			return printer.Print(Folder(), false, false);
		}

		[Fact]
		public void PdfLinks_ATransitionLinksToItsTargetsPage()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("L-1", "Links");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Go to the last step", 20001, E_FromType.Step));
			ItemInfo step = first;
			for (int i = 0; i < 40; i++)
				step = ItemInfo.Get(Item.MakeNewItem(null, step, null, "Check step " + i + " with text long enough to wrap onto a second line of its column", 20001, E_FromType.Step));
			using (Content content = first.MyContent.Get())
			using (Item to = Item.Get(step.ItemID))
				Transition.MakeTransition(content, to, to, 0, 0, null, System.DateTime.Now, "test").Dispose();
			first.MyContent.RefreshContentTransitions();

			PdfReader reader = new PdfReader(Print(section, "L-1.pdf", false, true));
			Assert.True(reader.NumberOfPages > 1);
			PdfArray annots = reader.GetPageN(1).GetAsArray(PdfName.Annots);
			PdfDictionary action = annots.GetAsDict(0).GetAsDict(PdfName.A);
			// A go-to the destination on the last page.
			PdfArray target = (PdfArray)PdfReader.GetPdfObject(action.Get(PdfName.D));
			Assert.Equal(reader.GetPageOrigRef(reader.NumberOfPages).Number, ((PrIndirectReference)target[0]).Number);
		}

		[Fact]
		public void PdfLinks_AnROOpensTheROEditorAtIt()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("L-2", "RO links");
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Raise pressure to 100 psig", 20001, E_FromType.Step));
			RODb roDb = RODb.MakeRODb("Print RO", "/tmp/roprint", "", "");
			using (Content content = step.MyContent.Get())
			{
				content.ContentRoUsages.Add("004500000001", roDb);
				content.Save();
			}
			step.MyContent.RefreshContentRoUsages();

			PdfReader reader = new PdfReader(Print(section, "L-2.pdf", false, true));
			PdfDictionary action = reader.GetPageN(1).GetAsArray(PdfName.Annots).GetAsDict(0).GetAsDict(PdfName.A);
			// As the RO editor is started: its RO folder, then the RO.
			Assert.Equal(PdfName.Launch, action.GetAsName(PdfName.S));
			PdfDictionary win = action.GetAsDict(PdfName.Win);
			Assert.Equal(ExeInfo.GetROEditorPath(), win.GetAsString(PdfName.F).ToUnicodeString());
			Assert.Equal("\"/tmp/roprint\" 004500000001", win.GetAsString(PdfName.P).ToUnicodeString());
		}

		[Fact]
		public void PdfLinks_PrintingAll_ATransitionToAnotherProcedureLinksToItsPdf()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("L-3", "From");
			ItemInfo step = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Go to the other procedure", 20001, E_FromType.Step));
			Procedure other = Procedure.MakeProcedure(section.MyDocVersion, section.MyProcedure, "L-4", "To", 0);
			SectionInfo otherSection = SectionInfo.Get(Section.MakeSection(ProcedureInfo.Get(other.ItemID), null, "1", "Procedure Steps", 10000).ItemID);
			ItemInfo target = ItemInfo.Get(Item.MakeNewItem(otherSection, null, null, "Stop the pump", 20001, E_FromType.Step));
			using (Content content = step.MyContent.Get())
			using (Item to = Item.Get(target.ItemID))
				Transition.MakeTransition(content, to, to, 0, 0, null, System.DateTime.Now, "test").Dispose();
			step.MyContent.RefreshContentTransitions();

			// As Print All Procedures hands each procedure on.
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, Folder(), false, true,
				new ChangeBarDefinition(), "L-3.pdf", false, true, "", true, false);
			PdfReader reader = new PdfReader(printer.Print(Folder(), false, false));
			PdfDictionary action = reader.GetPageN(1).GetAsArray(PdfName.Annots).GetAsDict(0).GetAsDict(PdfName.A);
			Assert.Equal(PdfName.Gotor, action.GetAsName(PdfName.S));
			Assert.Equal("L-4.pdf", action.GetAsString(PdfName.F).ToUnicodeString());
			Assert.Equal("ItemID" + target.ItemID, action.GetAsString(PdfName.D).ToUnicodeString());
		}

		[Fact]
		public void BlankPagesForDuplex_ASectionEndingOnAFrontIsFollowedByABlankBack()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("B-1", "Duplex");
			Item.MakeNewItem(section, null, null, "First section's step", 20001, E_FromType.Step);
			SectionInfo second = SectionInfo.Get(Item.MakeNewItem(null, section, "2", "Second", 10000, E_FromType.Section));
			Item.MakeNewItem(second, null, null, "Second section's step", 20001, E_FromType.Step);

			byte[] pdf = File.ReadAllBytes(Print(section, "B-1.pdf", true, false));
			Assert.Equal(3, new PdfReader(pdf).NumberOfPages);
			Assert.DoesNotContain("step", PdfRead.Text(pdf, 2));
			Assert.Contains("Second section's step", PdfRead.Text(pdf, 3).Replace("\n", ""));
		}

		[Fact]
		public void DebugFiles_HoldTheTextAndThePageBreaks_AStepMarkedForABreakStartsAPage()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("D-1", "Debug");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Fill the tank", 20001, E_FromType.Step));
			ItemInfo second = ItemInfo.Get(Item.MakeNewItem(null, first, null, "Drain the tank", 20001, E_FromType.Step));
			using (Content content = second.MyContent.Get())
			{
				content.Config = "<Config><Step NewManualPagebreak=\"True\" /></Config>";
				content.Save();
			}
			// As the print dialog opens them.
			string text = Path.Combine(Folder(), "DebugText.txt"), pagination = Path.Combine(Folder(), "DebugPagination.txt");
			DebugText.Open(text);
			DebugPagination.Open(pagination);
			byte[] pdf = File.ReadAllBytes(Print(section, "D-1.pdf", false, false));
			DebugText.Close();
			DebugPagination.Close();

			Assert.Contains("Drain the tank", PdfRead.Text(pdf, 2).Replace("\n", ""));
			Assert.Contains("Fill the tank", File.ReadAllText(text));
			Assert.Contains("Page 2: page break before " + second.ShortPath, File.ReadAllText(pagination));
		}
	

		[Fact]
		public void ContinuousActionSummary_ListsTheStepsMarkedForIt_AndOpensInWord()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("C-1", "Summary");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Start the pump", 20001, E_FromType.Step));
			ItemInfo second = ItemInfo.Get(Item.MakeNewItem(null, first, null, "Monitor the level", 20001, E_FromType.Step));
			using (Content content = second.MyContent.Get())
			{
				content.Config = "<Config><Step ContActSum=\"True\" /></Config>";
				content.Save();
			}
			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, Folder(), false, true,
				new ChangeBarDefinition(), "C-1.pdf", false, true, "CASTMP_", false, false);
			printer.Print(Folder(), false, true);
			string summary = File.ReadAllText(printer.MyContActSummary.FileName);
			Assert.Contains("Monitor the level", summary);
			Assert.DoesNotContain("Start the pump", summary);
			printer.MyContActSummary.Visible();
		}
	

		[Fact]
		public void Placekeeper_ListsTheStepMarkedForItOnTheStep_BesideThePdf()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("K-1", "Placekeeper");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Start the pump", 20001, E_FromType.Step));
			ItemInfo second = ItemInfo.Get(Item.MakeNewItem(null, first, null, "Monitor the level", 20001, E_FromType.Step));
			// As the Tags panel marks it.
			((StepConfig)second.MyConfig).Step_Placekeeper = "Y";
			Assert.Contains("Placekeeper=\"Y\"", Content.Get(second.MyContent.ContentID).Config);

			PromsPrinter printer = new PromsPrinter(ProcedureInfo.GetItemAndChildren(section.MyProcedure.ItemID), "0", "None", false, false, Folder(), false, true,
				new ChangeBarDefinition(), "K-1.pdf", false, false, "", false, false);
			printer.Print(Folder(), true, false);
			Assert.Equal(Path.Combine(Folder(), "K-1_Placekeeper.rtf"), printer.MyPlacekeeper.FileName);
			string placekeeper = File.ReadAllText(printer.MyPlacekeeper.FileName);
			Assert.Contains("Monitor the level", placekeeper);
			Assert.DoesNotContain("Start the pump", placekeeper);
			printer.MyPlacekeeper.Visible();
		}

		[Fact]
		public void Foldout_PrintsFacingTheStepAssignedIt_WithBlankPagesAsked()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("F-1", "Foldouts");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Start the pump", 20001, E_FromType.Step));
			ItemInfo second = ItemInfo.Get(Item.MakeNewItem(null, first, null, "Watch the pressure", 20001, E_FromType.Step));
			SectionInfo foldout = SectionInfo.Get(Item.MakeNewItem(null, section, "F", "FOLDOUT Pressure chart", 10000, E_FromType.Section));
			Item.MakeNewItem(foldout, null, null, "Pressure limits", 20001, E_FromType.Step);
			// As the Foldout Maintenance tab saves the assignment.
			using (Content content = second.MyContent.Get())
			{
				content.Config = "<Config><Step FloatingFoldout=\"" + foldout.ItemID + "\" /></Config>";
				content.Save();
			}

			byte[] pdf = File.ReadAllBytes(Print(section, "F-1.pdf", true, false));
			Assert.Equal(3, new PdfReader(pdf).NumberOfPages);
			Assert.Contains("Start the pump", PdfRead.Text(pdf, 1).Replace("\n", ""));
			Assert.Contains("Pressure limits", PdfRead.Text(pdf, 2).Replace("\n", ""));
			Assert.Contains("Watch the pressure", PdfRead.Text(pdf, 3).Replace("\n", ""));
		}

		[Fact]
		public void Foldout_AStepRunningOntoAnotherPageFacesItsFoldoutThereToo()
		{
			SectionInfo section = ProcedurePrintTests.NewStepSection("F-2", "Foldouts");
			ItemInfo first = ItemInfo.Get(Item.MakeNewItem(section, null, null, "Watch the pressure", 20001, E_FromType.Step));
			ItemInfo sub = ItemInfo.Get(Item.MakeNewItem(first, null, null, "Check valve 0 with text long enough to wrap onto a second line of its column", 20001, E_FromType.Step));
			for (int i = 1; i < 20; i++)
				sub = ItemInfo.Get(Item.MakeNewItem(null, sub, null, "Check valve " + i + " with text long enough to wrap onto a second line of its column", 20001, E_FromType.Step));
			SectionInfo foldout = SectionInfo.Get(Item.MakeNewItem(null, section, "F", "FOLDOUT Pressure chart", 10000, E_FromType.Section));
			Item.MakeNewItem(foldout, null, null, "Pressure limits", 20001, E_FromType.Step);
			using (Content content = first.MyContent.Get())
			{
				content.Config = "<Config><Step FloatingFoldout=\"" + foldout.ItemID + "\" /></Config>";
				content.Save();
			}

			byte[] pdf = File.ReadAllBytes(Print(section, "F-2.pdf", false, false));
			Assert.Equal(4, new PdfReader(pdf).NumberOfPages);
			Assert.Contains("Pressure limits", PdfRead.Text(pdf, 1).Replace("\n", ""));
			Assert.Contains("Watch the pressure", PdfRead.Text(pdf, 2).Replace("\n", ""));
			Assert.Contains("Pressure limits", PdfRead.Text(pdf, 3).Replace("\n", ""));
			Assert.Contains("Check valve 19", PdfRead.Text(pdf, 4).Replace("\n", ""));
		}
	}
}
