using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class LinkTests
	{
		[Fact]
		public void TransitionsAreFoundFromBothEndsAndReported()
		{
			DocVersionInfo set = Make.ProcedureSet("Transitions");
			ProcedureInfo from = Make.Procedure(set, null, "OP-4", "Go to the other procedure");
			ProcedureInfo to = Make.Procedure(set, from, "OP-5", "Cool down");
			ItemInfo target = to.Sections[0].Steps[0];
			Make.SaveWithLinks(from.Sections[0].Steps[0], target, 2, RODb.MakeRODb("Transitions RO", "/tmp/ro2", "", ""), "000200000001");

			int id = TransitionInfoList.GetAllForProcedure(from, true).Single().TransitionID;
			Assert.Equal(id, TransitionInfoList.GetAllForProcedure(to, false).Single().TransitionID);
			Assert.Equal(id, TransitionInfoList.GetAffected(target.ItemID).Single().TransitionID);
			Assert.Equal(id, TransitionInfoList.GetExternalTransitions(to.ItemID).Single().TransitionID);
			Assert.Empty(TransitionInfoList.GetExternalTransitions(from.ItemID).Cast<TransitionInfo>());
			Assert.Equal(1, ProcedureTransitionsCountCommand.Execute(to.ItemID));
			Assert.Contains(TransitionInfoList.GetTransitionReportData(set.VersionID, from.ItemID).Cast<TransitionInfo>(), t => t.TransitionID == id);
		}

		[Fact]
		public void TransitionKeepsItsTargetWhenSavedAgain()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Transition resave"), null, "OP-12", "Open the vent", "Close the vent");
			int target = proc.Sections[0].Steps[1].ItemID;
			Content content = Content.Get(proc.Sections[0].Steps[0].MyContent.ContentID);
			ContentTransition ct = content.ContentTransitions.Add(Item.Get(target), Item.Get(target));
			ct.TranType = 1;
			content = content.Save();
			ct.TranType = 2;
			content.Save();
			Assert.Equal(target, TransitionInfo.Get(ct.TransitionID).ToID);
		}

		[Fact]
		public void ROUsagesAreFoundByProcedureAndROID()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("RO usages"), null, "OP-6", "Set flow", "Check flow");
			RODb roDb = RODb.MakeRODb("Usage RO", "/tmp/ro3", "", "");
			Make.SaveWithLinks(proc.Sections[0].Steps[0], proc.Sections[0].Steps[1], 1, roDb, "000300000001");

			Assert.Equal("000300000001", RoUsageInfoList.GetAllForProcedure(proc).Single().ROID);
			Assert.Equal(proc.Sections[0].Steps[0].MyContent.ContentID, RoUsageInfoList.GetROUSagesByROIDs("000300000001").Single().ContentID);
			Assert.Single(RoUsageInfoList.GetByRODbID(roDb.RODbID));
			Assert.Empty(RoUsageInfoList.GetROUSagesByROIDs("000300000002"));
			// a changed RO: its usages are listed and their steps get a verification annotation
			Assert.Single(RoUsageInfoList.GetAffected(roDb.RODbID, "000300000001", "Flow setpoint", "Changed", ""));
			Assert.Contains(AnnotationInfoList.GetByItemID(proc.Sections[0].Steps[0].ItemID).Cast<AnnotationInfo>(),
				a => a.MyAnnotationType.Name == "Verification Required" && a.SearchText.Contains("Flow setpoint"));
		}
	}
}
