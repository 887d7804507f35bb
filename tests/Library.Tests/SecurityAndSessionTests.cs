using System;
using System.Linq;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[Collection("Main database")]
	public class SecurityAndSessionTests
	{
		[Fact]
		public void WriterJoinsAGroupAssignedToAProcedureSet()
		{
			DocVersionInfo set = Make.ProcedureSet("Security");
			User user = User.MakeUser("JWRITER", "Jo", "", "Writer", "", "", "", "", "jwriter", "Jo Writer", "", DateTime.Now, "Admin");
			Group writers = Group.MakeGroup("Writers", 0, "");
			Membership.MakeMembership(user, writers, null, "");
			Assignment.MakeAssignment(writers, Role.GetByName("Writer"), Folder.Get(set.FolderID), null);

			UserInfo info = UserInfo.GetByUserID("JWRITER");
			Assert.Equal(writers.GID, MembershipInfoList.GetByUID(info.UID).Cast<MembershipInfo>().Single().GID);
			Assert.Single(AssignmentInfoList.GetByFolderID(set.FolderID));
			Assert.True(info.IsWriter(set));
			Assert.False(info.IsAdministrator());
			Assert.False(info.IsWriter(Make.ProcedureSet("Security other")));
		}

		[Fact]
		public void RoleAssignmentMadeWithGroupAndFolderKeepsThemWhenSavedAgain()
		{
			DocVersionInfo set = Make.ProcedureSet("Role assignment");
			Group reviewers = Group.MakeGroup("Reviewers", 0, "");
			Role role = Role.GetByName("Reviewer");
			RoleAssignment assignment = role.RoleAssignments.Add(reviewers, Folder.Get(set.FolderID));
			role = role.Save();
			assignment.EndDate = DateTime.Today.AddYears(1).ToShortDateString();
			role.Save();
			AssignmentInfo saved = AssignmentInfoList.GetByFolderID(set.FolderID).Cast<AssignmentInfo>().Single();
			Assert.Equal(reviewers.GID, saved.GID);
			Assert.Equal(set.FolderID, saved.FolderID);
		}

		[Fact]
		public void ProcedureCheckedOutInOneSessionIsRefusedToAnotherUntilCheckedIn()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Sessions"), null, "OP-7", "Vent");
			SessionInfo mine = SessionInfo.BeginSession("PC1", 101), theirs = SessionInfo.BeginSession("PC2", 202);
			string message = null;
			int owner = mine.CheckOutItem(proc.ItemID, CheckOutType.Procedure);
			Assert.Contains(owner, mine.PingSession());
			Assert.False(theirs.CanCheckOutItem(proc.ItemID, CheckOutType.Procedure, ref message));
			Assert.Contains("OP-7 is already checked out", message);
			// a step saved since the session began is reported by the next ping
			Assert.True(new DisplayText(proc.Sections[0].Steps[0], E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false).Save("Vent slowly"));
			mine.PingSession();
			Assert.Equal(new[] { proc.Sections[0].Steps[0].ContentID }, mine.ChangedContents.Keys);
			mine.CheckInItem(owner);
			Assert.Empty(mine.PingSession());
			Assert.True(theirs.CanCheckOutItem(proc.ItemID, CheckOutType.Procedure, ref message));
			mine.EndSession();
			theirs.EndSession();
		}
	}
}
