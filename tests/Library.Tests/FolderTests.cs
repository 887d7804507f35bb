using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class FolderTests
	{
		static string[] ChildNames()
		{
			FolderInfo top = FolderInfo.GetTop();
			top.RefreshChildFolders();
			return top.HasChildren ? top.SortedChildFolders.Select(f => f.Name).ToArray() : new string[0];
		}

		[Fact]
		public void FolderTreeIsLoadedCreatedRenamedAndDeleted()
		{
			FolderInfo top = FolderInfo.GetTop();
			Assert.Equal(1, top.FolderID);
			Folder made = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Plant A", "Plant A procedures", "PlantA", null, null, "");
			Assert.True(made.FolderID > 1, made.ErrorMessage);
			Assert.Contains("Plant A", ChildNames());

			using (Folder f = Folder.Get(made.FolderID))
			{
				f.Name = "Plant B";
				f.Save();
			}
			Assert.Equal("Plant B", FolderInfo.Get(made.FolderID).Name);
			Folder.Delete(made.FolderID);
			Assert.False(Folder.Exists(made.FolderID));
			Assert.DoesNotContain("Plant B", ChildNames());
		}

		[Fact]
		public void FolderWithTooLongShortNameIsNotSaved()
		{
			Folder bad = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Plant C", "", "A short name far over twenty", null, null, "");
			Assert.True(bad.IsNew);
			Assert.Contains("ShortName", bad.ErrorMessage);
			Assert.DoesNotContain("Plant C", ChildNames());
		}
	}
}
