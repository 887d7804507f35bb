using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class ProcedureTests
	{
		[Fact]
		public void ProcedureSectionAndStepsLoadAsOneTree()
		{
			DocVersionInfo set = Make.ProcedureSet("Unit 1");
			ProcedureInfo made = Make.Procedure(set, null, "OP-1", "Open the valve", "Start the pump");
			ItemInfo second = made.Sections[0].Steps[1];
			second.InsertSiblingBefore("Check the pressure");

			ProcedureInfo tree = ProcedureInfo.GetItemAndChildren(made.ItemID);
			Assert.Equal("OP-1", tree.DisplayNumber);
			Assert.Equal("Procedure Steps", tree.Sections[0].DisplayText);
			Assert.Equal(new[] { "Open the valve", "Check the pressure", "Start the pump" }, tree.Sections[0].Steps.Select(s => s.DisplayText));
			DocVersionInfo.ResetProcedures(set.VersionID);
			Assert.Equal(made.ItemID, DocVersionInfo.Get(set.VersionID).Procedures[0].ItemID);
		}

		[Fact]
		public void ProcedureMovesToTheFrontOfItsSet()
		{
			DocVersionInfo set = Make.ProcedureSet("Unit 4");
			ProcedureInfo first = Make.Procedure(set, null, "OP-13", "Fill");
			ProcedureInfo second = Make.Procedure(set, first, "OP-14", "Drain");
			second.MoveProcedure(set, 0);
			Assert.Equal(new[] { "OP-14", "OP-13" }, DocVersionInfo.Get(set.VersionID).Procedures.Select(p => p.DisplayNumber));
		}

		[Fact]
		public void ProcedureConfigFollowsItsContentWhenTheContentIsSaved()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Unit 5"), null, "OP-16", "Vent");
			Assert.Equal("", proc.ProcedureConfig.Print_Rev);
			for (int rev = 1; rev <= 2; rev++)
				using (Content content = Content.Get(proc.MyContent.ContentID))
				{
					content.Config = "<Config><Print Rev=\"" + rev + "\" /></Config>";
					content.Save();
					Assert.Equal(rev.ToString(), proc.ProcedureConfig.Print_Rev);
				}
		}

		[Fact]
		public void ProcedurePastedIntoAnotherSetIsACopy()
		{
			ProcedureInfo source = Make.Procedure(Make.ProcedureSet("Unit 2"), null, "OP-2", "Trip the reactor");
			DocVersionInfo target = Make.ProcedureSet("Unit 3");
			ItemInfo pasted = target.PasteChild(source.ItemID);
			Assert.NotEqual(source.ItemID, pasted.ItemID);
			ProcedureInfo copy = ProcedureInfo.GetItemAndChildren(pasted.ItemID);
			Assert.Equal("OP-2", copy.DisplayNumber);
			Assert.Equal("Trip the reactor", copy.Sections[0].Steps[0].DisplayText);
			Assert.Equal(target.VersionID, copy.MyDocVersion.VersionID);
		}
	}
}
