using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class StepTextTests
	{
		/// <summary>Saves the step's text followed by an RO and a transition to the target, as the step editor inserts them.</summary>
		static void SaveWithLinks(ItemInfo step, ItemInfo target, RODb roDb, string roid)
		{
			DisplayText dt = new DisplayText(step, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
			Assert.Contains(step.MyContent.Text, dt.StartText);
			Assert.True(dt.Save(dt.OriginalText + @" to \v <START]\v0 100 psig\v #Link:ReferencedObject:<NewID> " + roid + " " + roDb.RODbID
				+ @"[END>\v0  per \v <START]\v0 Step ?\v #Link:Transition:1 <NewID> " + target.ItemID + @"[END>\v0 "));
		}

		[Fact]
		public void StepTextIsSavedWithAnROAndATransition()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Step text"), "OP-3", "Raise pressure", "Hold pressure");
			ItemInfo first = proc.Sections[0].Steps[0], second = proc.Sections[0].Steps[1];
			RODb roDb = RODb.MakeRODb("Plant values", "/tmp/ro", "", "");
			SaveWithLinks(first, second, roDb, "000100000001");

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
