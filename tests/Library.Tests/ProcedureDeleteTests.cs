using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class ProcedureDeleteTests
	{
		[Fact]
		public void DeletedMiddleProcedureLeavesTheSetsProcedures()
		{
			DocVersionInfo set = Make.ProcedureSet("Unit 6");
			ProcedureInfo first = Make.Procedure(set, null, "OP-21", "Fill");
			ProcedureInfo second = Make.Procedure(set, first, "OP-22", "Heat");
			Make.Procedure(set, second, "OP-23", "Drain");
			Assert.Equal(3, DocVersionInfo.Get(set.VersionID).Procedures.Count);
			Item.DeleteItemAndChildren(second);
			Assert.Equal(new[] { "OP-21", "OP-23" }, DocVersionInfo.Get(set.VersionID).Procedures.Select(p => p.DisplayNumber));
		}
	}
}
