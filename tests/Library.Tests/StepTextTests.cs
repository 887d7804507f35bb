using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class StepTextTests
	{
		[Fact]
		public void StepTextIsSavedWithAnROAndATransition()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Step text"), null, "OP-3", "Raise pressure", "Hold pressure");
			ItemInfo first = proc.Sections[0].Steps[0], second = proc.Sections[0].Steps[1];
			RODb roDb = RODb.MakeRODb("Plant values", "/tmp/ro", "", "");
			DisplayText dt = Make.SaveWithLinks(first, second, 1, roDb, "000100000001");
			Assert.Contains("Raise pressure", dt.StartText);

			ContentInfo saved = ContentInfo.Get(first.MyContent.ContentID);
			saved.RefreshContentRoUsages();
			saved.RefreshContentTransitions();
			RoUsageInfo usage = saved.ContentRoUsages.Single();
			Assert.Equal("000100000001", usage.ROID);
			TransitionInfo tran = saved.ContentTransitions.Single();
			Assert.Equal(second.ItemID, tran.ToID);
			Assert.Contains("#Link:ReferencedObject:" + usage.ROUsageID + " 000100000001 " + roDb.RODbID, saved.Text);
			Assert.Contains("#Link:Transition:1 " + tran.TransitionID + " " + second.ItemID, saved.Text);
			Assert.Contains("Step 2", saved.Text);
		}
	}
}
