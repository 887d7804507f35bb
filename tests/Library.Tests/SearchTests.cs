using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	/// <summary>The search panel's options, through ItemInfoList and the search procedures.</summary>
	[Collection("Main database")]
	public class SearchTests
	{
		static string[] Text(DocVersionInfo set, string search, int caseSensitive = 0, ItemSearchIncludeLinks links = ItemSearchIncludeLinks.Everything, bool specialChars = true, string unitPrefix = "")
		{
			return ItemInfoList.GetListFromTextSearch(set.VersionID.ToString(), "", search, caseSensitive, links, false, specialChars, unitPrefix)
				.Cast<ItemInfo>().Select(i => i.MyContent.Text).ToArray();
		}

		[Fact]
		public void WildCardsAreOneCharacterOrAnythingWithOrWithoutCase()
		{
			DocVersionInfo set = Make.ProcedureSet("Wild cards");
			ProcedureInfo proc = Make.Procedure(set, null, "WC-1", "Open the valve", "Open the vlve", "Open the vaalve (slowly)");
			Assert.Equal(new[] { "Open the valve" }, Text(set, "v?lve"));
			Assert.Equal(new[] { "Open the valve", "Open the vlve", "Open the vaalve (slowly)" }, Text(set, "v*lve"));
			Assert.Equal(new[] { "Open the valve", "Open the vaalve (slowly)" }, Text(set, "v?*lve"));
			Assert.Equal(new[] { "Open the vaalve (slowly)" }, Text(set, "(s*)"));
			Assert.Empty(Text(set, "V?LVE", 1));
			Assert.Equal(new[] { "Open the valve" }, Text(set, "V?LVE", 0));
			using (Item step = Item.Get(proc.Sections[0].Steps[1].ItemID))
				Annotation.MakeAnnotation(step, AnnotationType.MakeAnnotationType("Wild card note", ""), "", "check the vlve", "");
			Assert.Single(ItemInfoList.GetListFromAnnotationSearch(set.VersionID.ToString(), "", "", "v*LVE", false, ""));
			Assert.Empty(ItemInfoList.GetListFromAnnotationSearch(set.VersionID.ToString(), "", "", "v?lve", false, ""));
		}

		[Fact]
		public void LinksMatchOnlyAsFarAsTheyAreIncluded()
		{
			DocVersionInfo set = Make.ProcedureSet("Link search");
			ProcedureInfo proc = Make.Procedure(set, null, "LS-1", "Raise pressure to 100 psig", "Raise pressure", "Check the pump");
			Make.SaveWithLinks(proc.Sections[0].Steps[1], proc.Sections[0].Steps[2], 1, RODb.MakeRODb("Search RO", "/tmp/ro20", "", ""), "000500000001");
			// the value typed, not the RO: what "Find Unlinked RO Values" asks for
			Assert.Single(Text(set, "100 psig", links: ItemSearchIncludeLinks.Nothing));
			Assert.Equal(2, Text(set, "pressure to 100 psig", links: ItemSearchIncludeLinks.Value).Length);
			Assert.Equal(2, Text(set, "100 psig", links: ItemSearchIncludeLinks.Everything).Length);
			Assert.Empty(Text(set, "ReferencedObject", links: ItemSearchIncludeLinks.Nothing));
			Assert.Empty(Text(set, "ReferencedObject", links: ItemSearchIncludeLinks.Value));
			Assert.Single(Text(set, "ReferencedObject", links: ItemSearchIncludeLinks.Everything));
		}

		[Fact]
		public void ROSearchTakesThePanelsROIDsAndTransitionSearchItsCategory()
		{
			DocVersionInfo set = Make.ProcedureSet("RO search");
			ProcedureInfo proc = Make.Procedure(set, null, "RS-1", "Set flow", "Check flow");
			RODb roDb = RODb.MakeRODb("Search RO 2", "/tmp/ro21", "", "");
			ItemInfo step = proc.Sections[0].Steps[0];
			Make.SaveWithLinks(step, proc.Sections[0].Steps[1], 1, roDb, "000600000001");
			string dv = set.VersionID.ToString();
			// a group's list of ROIDs, and a leaf's ROID with its return value
			Assert.Equal(new[] { step.ItemID }, ItemInfoList.GetListFromROSearch(dv, "", roDb.RODbID + ":000600000002,000600000001,", "").Cast<ItemInfo>().Select(i => i.ItemID));
			Assert.Single(ItemInfoList.GetListFromROSearch(dv, "", roDb.RODbID + ":0006000000010000", ""));
			Assert.Empty(ItemInfoList.GetListFromROSearch(dv, "", roDb.RODbID + ":000600000002,", ""));
			Assert.Equal(new[] { step.ItemID }, ItemInfoList.GetListFromTransitionSearch(dv, -1, "Internal", "").Cast<ItemInfo>().Select(i => i.ItemID));
			Assert.Empty(ItemInfoList.GetListFromTransitionSearch(dv, -1, "External", ""));
		}

		[Fact]
		public void SpecialCharactersMatchTheirStoredCodes()
		{
			DocVersionInfo set = Make.ProcedureSet("Symbols");
			Make.Procedure(set, null, "SC-1", @"Pressure \u8805? 100 psig", @"Hold at 50\'b0F");
			Assert.Equal(new[] { @"Pressure \u8805? 100 psig" }, Text(set, @"\u8805? 100"));
			Assert.Empty(Text(set, @"\u880?"));
			Assert.Equal(new[] { @"Hold at 50\'b0F" }, Text(set, @"50\'B0F", 1));
			Assert.Empty(Text(set, @"\u8805?", specialChars: false));
			Assert.Single(Text(set, "at 50F", specialChars: false));
		}

		[Fact]
		public void UnitPrefixIsMatchedWithTheProcedureNumber()
		{
			DocVersionInfo set = Make.ProcedureSet("Unit prefix");
			ProcedureInfo proc = Make.Procedure(set, null, "UP-1", "Startup");
			Assert.Equal(new[] { proc.ItemID }, ItemInfoList.GetListFromTextSearch(set.VersionID.ToString(), "", "2-UP-1", 0, ItemSearchIncludeLinks.Everything, false, true, "2-").Cast<ItemInfo>().Select(i => i.ItemID));
			Assert.Empty(Text(set, "2-UP-1"));
		}

		[Fact]
		public void FoundItemsComeOnceInProcedureOrder()
		{
			DocVersionInfo set = Make.ProcedureSet("Search order");
			ProcedureInfo proc = Make.Procedure(set, null, "SO-1", "Fill the tank", "Drain the tank");
			ItemInfo fill = proc.Sections[0].Steps[0], drain = proc.Sections[0].Steps[1];
			Item.MakeNewItem(fill, null, null, "Vent the tank", 20001, E_FromType.Step);
			Assert.Equal(new[] { "Fill the tank", "Vent the tank", "Drain the tank" }, Text(set, "tank"));
			AnnotationType note = AnnotationType.MakeAnnotationType("Order note", "");
			foreach (ItemInfo info in new[] { drain, drain, fill })
				using (Item step = Item.Get(info.ItemID))
					Annotation.MakeAnnotation(step, note, "", "tank level", "");
			Assert.Equal(new[] { fill.ItemID, drain.ItemID }, ItemInfoList.GetListFromAnnotationSearch(set.VersionID.ToString(), "", note.TypeID.ToString(), "tank", false, "")
				.Cast<ItemInfo>().Select(i => i.ItemID));
		}
	}
}
