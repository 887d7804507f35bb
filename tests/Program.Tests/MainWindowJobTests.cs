using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The main window's jobs, done as a user does them on a main window that is shown.</summary>
    [Collection("Main database")]
    public class MainWindowJobTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>Shows a main window and runs the job on it; the forms that the job opens (but those of the types left to it) are closed, as a user answers them, and counted.</summary>
        static int WithMainWindow(Action<frmWELDAZA> job, params Type[] left)
        {
            int answered = 0;
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (!(f is frmWELDAZA) && Array.IndexOf(left, f.GetType()) < 0) { f.Close(); answered++; }
            };
            answer.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    job(main);
                    if (!main.IsDisposed && main.Visible) main.Close();
                }
            }
            finally { answer.Stop(); }
            return answered;
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        [Fact]
        public void ApplicationMenuShowsItsItemsAndExitCloses()
        {
            WithMainWindow(main =>
            {
                ToolStripMenuItem start = (ToolStripMenuItem)Field<MenuStrip>(main, "ribbonControl1").Items[0];
                List<string> texts = new List<string>();
                foreach (ToolStripItem item in start.DropDownItems) texts.Add(item.Text);
                Assert.Equal(new string[] { "&New", "&Open", "P&repare", "&Print", "Recent Documents" }, texts.GetRange(0, 5));
                Assert.Equal("E&xit WELDAZA", texts[texts.Count - 1]);
                start.DropDownItems[texts.Count - 1].PerformClick();
                Assert.False(main.Visible);
            });
        }

        [Fact]
        public void SelectedStepReachesThePanels()
        {
            DocVersionInfo set = Make.ProcedureSet("Job select");
            ProcedureInfo proc = Make.Procedure(set, null, "JS-1", "Open the vent");
            ItemInfo step = proc.Sections[0].Steps[0];
            WithMainWindow(main =>
            {
                main.OpenItem(step);
                Application.DoEvents();
                Assert.Equal("ItemID = " + step.ItemID, Field<DevComponents.DotNetBar.LabelItem>(main, "lblItemID").Text);
                Assert.Equal(step.ItemID, Field<AnnotationDetails>(main, "ctrlAnnotationDetails").CurrentItem.ItemID);
                Assert.Equal(step.ItemID, Field<DisplayHistory>(main, "displayHistory").MyItemInfo.ItemID);
                Assert.Equal(step.ItemID, Field<DisplayTags>(main, "displayTags").MyEditItem.MyItemInfo.ItemID);
                // The bookmarks tab, shown as the step's ribbon asks, marks the selected step.
                Call(main, "tc_PanelTabDisplay", main, new StepPanelTabDisplayEventArgs("Bookmarks"));
                Assert.Contains(Field<MostRecentItemList>(Field<DisplayBookMarks>(main, "displayBookMarks"), "_MyBookMarks"), m => m.ItemID == step.ItemID);
                // Administration, Edit Item Properties shows the step's edit item in a grid, which its Cancel closes.
                Call(main, "btnEditItem_Click", main, EventArgs.Empty);
                frmPropGrid grid = GetOpenForms().OfType<frmPropGrid>().Single();
                Field<Button>(grid, "btnCancel").PerformClick();
                Assert.False(grid.Visible);
            }, typeof(frmPropGrid));
        }

        [Fact]
        public void FindNextToAnotherStepKeepsTheKeysInTheFindWindow()
        {
            DocVersionInfo set = Make.ProcedureSet("Job find");
            ProcedureInfo proc = Make.Procedure(set, null, "JF-1", "Open the drain", "Close the vent");
            WithMainWindow(main =>
            {
                main.OpenItem(proc.Sections[0].Steps[0]);
                Application.DoEvents();
                Call(main, "tc_PanelTabDisplay", main, new StepPanelTabDisplayEventArgs("FndRpl"));
                FindReplace dlg = main.dlgFindReplace;
                Field<TextBox>(dlg, "txtFind").Text = "vent";
                Application.DoEvents();
                Assert.True(dlg.ContainsFocus);
                Assert.True(dlg.FindNext());
                Application.DoEvents();
                Assert.Equal(proc.Sections[0].Steps[1].ItemID, dlg.MyEditItem.MyItemInfo.ItemID);
                // The next Enter goes to the find window again.
                Assert.True(dlg.ContainsFocus);
                dlg.Dispose();
            }, typeof(FindReplace));
        }

        [Fact]
        public void OpenedProcedureIsCheckedOutWithTheUsersRoleAndCheckedInOnClose()
        {
            DocVersionInfo set = Make.ProcedureSet("Job checkout");
            ProcedureInfo proc = Make.Procedure(set, null, "JC-1", "Close the vent");
            WithMainWindow(main =>
            {
                main.OpenItem(proc);
                Application.DoEvents();
                // The user of a new session is added in the default group, the administrators.
                Assert.Equal(main.MySessionInfo.UserID + " - Administrator", Field<DevComponents.DotNetBar.LabelItem>(main, "lblUser").Text);
                Assert.Contains(OwnerInfoList.GetBySessionID(main.MySessionInfo.SessionID), o => o.OwnerItemID == proc.ItemID && o.OwnerType == (int)CheckOutType.Procedure);
                using (SessionInfo other = SessionInfo.BeginSession("other", 1))
                {
                    string message = "";
                    Assert.False(other.CanCheckOutItem(proc.ItemID, CheckOutType.Procedure, ref message));
                    DisplayTabControl tc = Field<DisplayTabControl>(main, "tc");
                    tc.CloseTabItem(tc.SelectedDisplayTabItem);
                    Assert.True(other.CanCheckOutItem(proc.ItemID, CheckOutType.Procedure, ref message));
                    other.EndSession();
                }
            });
        }

        [Fact]
        public void SectionAddedToAnOpenProcedureShowsInItsTab()
        {
            DocVersionInfo set = Make.ProcedureSet("Job stale");
            ProcedureInfo proc = Make.Procedure(set, null, "JT-1", "Drain the tank");
            WithMainWindow(main =>
            {
                main.OpenItem(proc);
                // As the tree's New Section makes it after the last one and opens it.
                int sectID;
                using (Section sect = Section.MakeSection(proc, proc.Sections[0], "2", "Restoration", 10000)) sectID = sect.ItemID;
                main.OpenItem(ItemInfo.Get(sectID));
                StepPanel sp = Field<DisplayTabControl>(main, "tc").SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel;
                Assert.True(sp._LookupEditItems.ContainsKey(sectID));
                Assert.Equal(sectID, sp.SelectedEditItem.MyItemInfo.ItemID);
            });
        }

        [Fact]
        public void ROTabOfASetWithoutROsOnlyShowsItsMessage()
        {
            DocVersionInfo set = Make.ProcedureSet("Job RO");
            ProcedureInfo proc = Make.Procedure(set, null, "JR-1", "Read the gauge");
            int answered = WithMainWindow(main =>
            {
                main.OpenItem(proc);
                Call(main, "infotabRO_Click", main, EventArgs.Empty);
            });
            Assert.Equal(1, answered);
        }

        [Fact]
        public void ManageSecurityAddsAUserInTheDefaultGroupAndRefusesAUsedUserID()
        {
            // "Add User" on the users list, a user id typed and OK; the refused dialog is cancelled.
            bool busy = false;
            Timer user = new Timer();
            user.Interval = 300;
            user.Tick += delegate
            {
                if (busy) return;
                busy = true;
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmManageUser)
                    {
                        Field<TextBox>(f, "txtUserID").Text = "JOBUSER";
                        Field<Button>(f, "btnOK").PerformClick();
                        if (f.Visible) f.Close();
                    }
                busy = false;
            };
            user.Start();
            WithMainWindow(main =>
            {
                using (dlgManageSecurity dlg = new dlgManageSecurity())
                {
                    dlg.Show(main);
                    Application.DoEvents();
                    Call(dlg, "addUserToolStripMenuItem_Click", dlg, EventArgs.Empty);
                    Call(dlg, "addUserToolStripMenuItem_Click", dlg, EventArgs.Empty);
                }
            }, typeof(dlgManageSecurity), typeof(frmManageUser));
            user.Stop();
            int count = 0;
            foreach (UserInfo ui in UserInfoList.Get()) if (ui.UserID == "JOBUSER") count++;
            Assert.Equal(1, count);
            Assert.Contains(UserInfo.GetByUserID("JOBUSER").UserMemberships, m => m.GID == 1);
        }

        [Fact]
        public void ManageSecurityRemovesAnAdministratorWhileAnotherStays()
        {
            // A group of administrators with one member, whose members are read (as the session
            // reads its user's); a second member then joins it, as a user's default group does.
            Group admins = Group.MakeGroup("Administrators", 0, "");
            User first = User.MakeUser("ADMINONE", "", "", "", "", "", "", "", "", "", "", DateTime.Now, "test");
            User second = User.MakeUser("ADMINTWO", "", "", "", "", "", "", "", "", "", "", DateTime.Now, "test");
            Membership.MakeMembership(first, admins, null, "");
            GroupInfo read = GroupInfo.Get(admins.GID);
            read.RefreshGroupMemberships();
            Assert.Single(read.GroupMemberships);
            Membership.MakeMembership(second, admins, null, "");
            // The second is picked in the group's members and Remove Member is answered Yes.
            Type messageBox = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
            Timer yes = new Timer();
            yes.Interval = 200;
            yes.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f.GetType() == messageBox)
                    {
                        Button b = f.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == "Yes");
                        if (b != null) b.PerformClick(); else f.Close();
                    }
            };
            yes.Start();
            WithMainWindow(main =>
            {
                using (dlgManageSecurity dlg = new dlgManageSecurity())
                {
                    dlg.Show(main);
                    Application.DoEvents();
                    ListBox groups = Field<ListBox>(dlg, "lstGroups"), members = Field<ListBox>(dlg, "lstMembers");
                    groups.SelectedIndex = Field<GroupInfoList>(dlg, "myGroupInfoList").ToList().FindIndex(g => g.GID == admins.GID);
                    members.SelectedIndex = members.Items.IndexOf("ADMINTWO");
                    Call(dlg, "removeMemberToolStripMenuItem_Click", dlg, EventArgs.Empty);
                }
            }, typeof(dlgManageSecurity), messageBox);
            yes.Stop();
            Assert.False(string.IsNullOrEmpty(MembershipInfoList.GetByGID(admins.GID).First(m => m.MyUser.UserID == "ADMINTWO").EndDate));
        }

        [Fact]
        public void UpdateFormatsLoadsTheShippedFormatFolder()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.File.Exists(System.IO.Path.Combine(root, "WELDAZA.slnx"))) root = System.IO.Path.GetDirectoryName(root);
            string shipped = System.IO.Path.Combine(root, "WELDAZA.CSLA.Library/formats");
            using (Format fmt = Format.Get(1)) { fmt.Data = fmt.Data.Replace("PurchaseOptions=\"0\"", "PurchaseOptions=\"0\" Changed=\"1\""); fmt.Save(); }
            WithMainWindow(main => Call(main, "UpdateFormats", shipped));
            Assert.Equal(System.IO.File.ReadAllText(System.IO.Path.Combine(shipped, "fmtall/Base.xml")), FormatInfo.Get(1).Data);
        }
    }
}
