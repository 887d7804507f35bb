/*
 * Implements a modal dialog for managing folders, groups, users and group memberships, plus which
 * group is the default. On load it reads folder 1, fills the folder tree and the group and user
 * lists, then builds one radio button per group for choosing the default group. Each ListBox keeps
 * its items in the same order as the cached info list behind it, so a selected index is used
 * directly as an index into that list. Right-click menus on the lists and the tree call handlers
 * that change the stored data. Each of those handlers then calls SetupSecurity to reload the
 * caches and lists from fresh data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// Summary description for dlgManageSecurity.
    /// </summary>
    public class dlgManageSecurity : System.Windows.Forms.Form
    {
        /// <summary>
        /// Group and user caches filled by SetupSecurity; their order matches lstGroups and
        /// lstUsers item for item.
        /// </summary>
        private GroupInfoList myGroupInfoList;
        private UserInfoList myUserInfoList;
        /// <summary>
        /// Active memberships shown in lstMembers, in the same order as its items, so
        /// removeMemberToolStripMenuItem_Click can map the selected row back to its record.
        /// </summary>
        private List<MembershipInfo> myMembershipInfoList;
        /// <summary>
        /// Folder 1, whose FolderConfig.Security_Group holds the GID of the default group.
        /// </summary>
        private Folder myFolder;

        private System.Windows.Forms.TabControl tcSecurity;
        private System.Windows.Forms.TabPage tpDefault;
        private System.Windows.Forms.TabPage tpGroupUsers;
        private System.Windows.Forms.ListBox lstGroups;
        private System.Windows.Forms.Label lblMembers;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ContextMenuStrip cmGroups;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ContextMenuStrip cmUsers;
        private System.Windows.Forms.ToolStripMenuItem addUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteUserToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmMembers;
        private System.Windows.Forms.ToolStripMenuItem removeMemberToolStripMenuItem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TreeView tvFolders;
        private System.Windows.Forms.ContextMenuStrip cmFolders;
        private System.Windows.Forms.ToolStripMenuItem createSetAdministratorGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createWriterGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createROEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createReviewerGroupToolStripMenuItem;
        private System.Windows.Forms.Panel pnlGroups;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolStripMenuItem deleteGroupToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMembers;
        private ListBox lstMembers;
        private ToolStripMenuItem addMemberToolStripMenuItemUser;
        private ToolStripMenuItem addMemberToolStripMenuItemGroup;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Logging
        /// <summary>
        /// The Logger for this class
        /// </summary>
        private static readonly log4net.ILog _MyLog =
         log4net.LogManager.GetLogger(
         System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        public dlgManageSecurity()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The folder must be read first because SetupGroups reads its Security_Group.
        /// SetupSecurity must run before SetupGroups because it fills myGroupInfoList, which
        /// SetupGroups iterates.
        /// </summary>
        private void dlgManageSecurity_Load(object sender, EventArgs e)
        {
            myFolder = Folder.Get(1);

            SetupSecurity();

            SetupGroups();
            
        }

        /// <summary>
        /// Builds one radio button per group on the Default Group tab, with the GroupInfo in its
        /// Tag. If no default is set yet (Security_Group is 0), the group with GID 1 becomes the
        /// default and is saved at once.
        /// </summary>
        private void SetupGroups()
        {
            pnlGroups.Controls.Clear();
            RadioButton rb;
            foreach(GroupInfo gi in myGroupInfoList)
            {
                rb = new RadioButton();
                rb.Text = gi.GroupName;
                rb.Parent = pnlGroups;
                // Docking is laid out in reverse z-order. Bringing each new button to the front
                // docks it last, so it sits below the earlier ones and the buttons keep the list
                // order from top to bottom.
                rb.Dock = DockStyle.Top;
                rb.Tag = gi;
                // The handler is attached before Checked is set below, so checking the default
                // button also runs rb_CheckedChanged, which fills label8 and saves the folder
                // again.
                rb.CheckedChanged += new EventHandler(rb_CheckedChanged);
                pnlGroups.Controls.Add(rb);
                rb.BringToFront();
                if (myFolder.FolderConfig.Security_Group == 0 && gi.GID == 1)
                {
                    myFolder.FolderConfig.Security_Group = gi.GID;
                    rb.Checked = true;
                    myFolder.Save();
                }
                else if (myFolder.FolderConfig.Security_Group == gi.GID)
                    rb.Checked = true;
            }
        }

        /// <summary>
        /// Makes the group on the toggled button the default, saves folder 1, and shows the role
        /// and folder of the group's first assignment in label8. A group with no assignments has no
        /// first assignment to show.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            GroupInfo gi = rb.Tag as GroupInfo;
            label8.Text = gi.GroupAssignments[0].MyRole.Title + " for " + gi.GroupAssignments[0].MyFolder.Name;
            myFolder.FolderConfig.Security_Group = gi.GID;
            myFolder.Save();
        }

        /// <summary>
        /// Load data into Security Tab
        /// </summary>

        private void SetupSecurity()
        {
            if (tvFolders.Nodes.Count == 0)
            {
                FolderInfo sub = FolderInfo.Get(1);
                LoadChildFolders(sub, null);
            }
            lstMembers.Items.Clear();
            lstUsers.Items.Clear();
            lstGroups.Items.Clear();

            GroupInfoList.Reset();
            UserInfoList.Reset();

            myGroupInfoList = GroupInfoList.Get();
            myUserInfoList = UserInfoList.Get();

            foreach (GroupInfo group in myGroupInfoList)
                lstGroups.Items.Add(group.GroupName);
            // Each SelectedIndex assignment raises lstGroups_SelectedIndexChanged. After the -1
            // assignments below, no group or user is selected and the member list has been
            // cleared, so callers that want a selection must set it again afterwards.
            lstGroups.SelectedIndex = 0;

            foreach (UserInfo user in myUserInfoList)
                lstUsers.Items.Add(user.UserID);
            lstGroups.SelectedIndex = -1;
            lstUsers.SelectedIndex = -1;
        }

        /// <summary>
        /// Adds fi as a root node when tn is null, otherwise as a child of tn, then recurses into
        /// the sorted child folders. Each node's Tag holds its FolderInfo, which
        /// createGroupMenuItem reads.
        /// </summary>
        private void LoadChildFolders(FolderInfo fi, TreeNode tn)
        {
            if (tn == null)
            {
                tn = tvFolders.Nodes.Add(fi.Name);
                tn.Tag = fi;
            }
            else
            {
                tn = tn.Nodes.Add(fi.Name);
                tn.Tag = fi;
            }
            if (fi.ChildFolderCount > 0)
            {
                foreach (FolderInfo nfi in fi.SortedChildFolders)
                    LoadChildFolders(nfi, tn);
            }
        }

        /// <summary>
        /// When Group selected, display list of users
        /// </summary>
        private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblMembers.Text = "Selected Group Users";
            // Starts a fresh parallel list so the old rows of lstMembers cannot be matched to
            // stale records.
            myMembershipInfoList = new List<MembershipInfo>();
            lstMembers.Items.Clear();

            if (lstGroups.SelectedIndex > -1)
            {
                GroupInfo childGroupInfo = myGroupInfoList[lstGroups.SelectedIndex];

                if (childGroupInfo.GroupMembershipCount > 0)
                {
                    foreach (MembershipInfo memberInfo in childGroupInfo.GroupMemberships)
                    {
                        // A membership counts as active when EndDate is null or empty. Removal
                        // sets an end date instead of deleting the record, so ended memberships
                        // are skipped here.
                        if (Object.ReferenceEquals(memberInfo.EndDate, null) || memberInfo.EndDate == String.Empty)
                        {
                            myMembershipInfoList.Add(memberInfo);
                            lstMembers.Items.Add(memberInfo.MyUser.UserID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the Add Member items on the group and user menus. Both menus are shown only
        /// when a group and a user are selected, so both indexes are used directly.
        /// </summary>
        private void addMemberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int grpindex = lstGroups.SelectedIndex;
            int useindex = lstUsers.SelectedIndex;
            GroupInfo gi = myGroupInfoList[grpindex];
            UserInfo ui = myUserInfoList[useindex];

            Membership.MakeMembership(User.Get(ui.UID), Group.Get(gi.GID),null,"");

            // SetupSecurity clears both selections, so the saved indexes are restored. Each
            // selection handler rewrites lblMembers and lstMembers, so the list set last decides
            // what the member pane shows. From the group menu (Name ends with Group) the pane
            // shows the group's members; otherwise it shows the user's groups.
            SetupSecurity();
            if ((sender as ToolStripMenuItem).Name.EndsWith("Group"))
            {
                lstUsers.SelectedIndex = useindex;
                lstGroups.SelectedIndex = grpindex;
            }
            else
            {
                lstGroups.SelectedIndex = grpindex;
                lstUsers.SelectedIndex = useindex;
            }
        }

        private void removeMemberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MembershipInfo mi;
            // The selected row of lstMembers maps to the same index in myMembershipInfoList.
            mi = myMembershipInfoList[lstMembers.SelectedIndex];
            string lMessage;
            lMessage =  "Are you sure you want to remove this Group Member?";
            DialogResult ret = MessageBox.Show(this, lMessage, "Confirm Group Member Removal",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (ret == DialogResult.Yes)
            {
                int grpindex = lstGroups.SelectedIndex;
                int useindex = lstUsers.SelectedIndex;

                // The Administrators group must keep at least one active member. Example: if the
                // count below is 1, the removal is refused and nothing is saved.
                if (mi.MyGroup.GroupName == "Administrators")
                {
                    int cnt=0;
                    // The cached group may hold its members as read before this dialog added some.
                    mi.MyGroup.RefreshGroupMemberships();
                    foreach (MembershipInfo gi in mi.MyGroup.GroupMemberships)
                        if (Object.ReferenceEquals(gi.EndDate, null) || gi.EndDate == String.Empty)
                            cnt++;
                    if (cnt == 1)
                    {
                        MessageBox.Show("You must have at least 1 user assigned to the Adminstrators group", "One Administrator Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The membership is ended, not deleted, by stamping today's short date string as
                // its EndDate. This is why every active-member check above and below tests for an
                // empty EndDate.
                Membership m = Membership.Get(mi.UGID);
                m.EndDate = DateTime.Now.ToShortDateString();
                m.Save();
                SetupSecurity();
                // The groups list is restored before the users list, so when a user was selected
                // the pane ends up showing that user's groups.
                lstGroups.SelectedIndex = grpindex;
                lstUsers.SelectedIndex = useindex;
            }
        }

        /// <summary>
        /// Makes a user object with a placeholder UserID and opens frmManageUser in add mode. On OK
        /// the user is saved and given a membership in the current default group (Security_Group).
        /// Otherwise Delete is called on the object made for the dialog.
        /// </summary>
        private void addUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            User u = User.MakeUser("[Enter New UserID]", "", "", "", "", "", "", "", "", "", "", DateTime.Now, "");
            frmManageUser ru = new frmManageUser("add");
            ru.MyUser = u;
            DialogResult r = ru.ShowDialog(this);
            if (r == DialogResult.OK)
            {
                u = ru.MyUser;
                u.Save();
                Membership m = Membership.MakeMembership(u, Group.Get(myFolder.FolderConfig.Security_Group),"","");
                SetupSecurity();
            }
            else
                u.Delete();
        }

        private void editUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstUsers.SelectedIndex == -1)
                MessageBox.Show("You must select a user to edit", "No User Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                UserInfo ui = myUserInfoList[lstUsers.SelectedIndex];
                // The using block disposes the editable User once the dialog has closed and any
                // changes are saved.
                using (User u = User.Get(ui.UID))
                {
                    frmManageUser ru = new frmManageUser("edit");
                    ru.MyUser = u;
                    DialogResult r = ru.ShowDialog(this);
                    if (r == DialogResult.OK)
                    {
                        ru.MyUser.Save();
                        SetupSecurity();
                    }
                }
            }
        }

        private void deleteUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstUsers.SelectedIndex == -1)
                MessageBox.Show("You must select a user to delete", "No User Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                UserInfo ui = myUserInfoList[lstUsers.SelectedIndex];
                // Make sure the UserID is not "in session"
                SessionInfoList sil = SessionInfoList.Get();
                foreach (SessionInfo si in sil)
                {
                    if (si.UserID == ui.UserID && !(si.DTSEnd.HasValue)) // if the DTSEnd has a value that means it's logged out
                    {
                        MessageBox.Show("The user selected has an active session.  You may not delete the user at this time.", "User Active Session", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Counts only active memberships. Deletion goes ahead, after confirmation, only
                // when the count is 0.
                int mcount = 0;
                if (ui.UserMembershipCount > 0)
                {
                    foreach (MembershipInfo mi in ui.UserMemberships)
                    {
                        if (Object.ReferenceEquals(mi.EndDate, null) || mi.EndDate == String.Empty)
                            mcount++;
                    }
                }
                if (mcount > 0)
                    MessageBox.Show("You must remove user from all groups that user is a member of in order to delete user", "User Has Memberships", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (MessageBox.Show("Are you sure you want to delete this user?", "Confirm Deleting User",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    User.Delete(ui.UID);
                    SetupSecurity();
                }
            }
        }

        /// <summary>
        /// Shared Click handler for all four folder menu items. The menu text picks the role, and
        /// the folder comes from the tree's selected node. If no node is selected, or the work
        /// throws, the exception is logged as a warning and nothing else happens.
        /// </summary>
        private void createGroupMenuItem(object sender, EventArgs e)
        {
            try
            {
                ToolStripDropDownItem tsddi = sender as ToolStripDropDownItem;
                TreeNode selgroupFolderNode = tvFolders.SelectedNode;
                FolderInfo selgroupFolder = selgroupFolderNode.Tag as FolderInfo;
                AddNewGroup(tsddi.Text, selgroupFolder);
                SetupSecurity();
            }
            catch(Exception lEx)
            {
                _MyLog.Warn("createGroupMenuItem", lEx);
            }
        }

        /// <summary>
        /// Turns the menu text into a role name and creates a group named "&lt;role&gt;s -
        /// &lt;folder&gt;" with that role assigned on that folder. Example: "Create a Writer Group"
        /// becomes " a Writer Group", then "Writer Group", then "Writer ", and Trim gives "Writer".
        /// For a folder named X the group is named "Writers - X".
        /// </summary>
        private void AddNewGroup(string txt, FolderInfo fi)
        {
            txt = txt.Replace("Create", "").Replace(" a ", "").Replace("Group", "").Trim();
            RoleInfoList ril = RoleInfoList.Get();
            foreach (RoleInfo ri in ril)
            {
                if (ri.Name == txt)
                {
                    string newGroupName = String.Format("{0}s - {1}", ri.Name, fi.Name);
                    bool addGroup = true;
                    // A group whose name already exists in the cached list is not created again.
                    foreach (GroupInfo gi1 in myGroupInfoList)
                    {
                        if (newGroupName == gi1.GroupName)
                        {
                            addGroup = false;
                            break;
                        }
                    }
                    if (addGroup)
                    {
                        Group g1 = Group.MakeGroup(newGroupName, null, null);
                        Assignment a = Assignment.MakeAssignment(g1, Role.Get(ri.RID), Folder.Get(fi.FolderID), null);
                    }
                }
            }
            // Reloads the group cache and rebuilds the default-group radio buttons so the new
            // group appears there too.
            GroupInfoList.Reset();
            myGroupInfoList = GroupInfoList.Get();
            SetupGroups();
        }

        /// <summary>
        /// Mirror of lstGroups_SelectedIndexChanged. It lists the active groups of the selected
        /// user and rebuilds the parallel membership list.
        /// </summary>
        private void lstUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblMembers.Text = "Selected User Groups";
            myMembershipInfoList = new List<MembershipInfo>();
            lstMembers.Items.Clear();

            if (lstUsers.SelectedIndex > -1)
            {
                UserInfo childUserInfo = myUserInfoList[lstUsers.SelectedIndex];

                if (childUserInfo.UserMembershipCount > 0)
                {
                    foreach (MembershipInfo memberInfo in childUserInfo.UserMemberships)
                    {
                        if (Object.ReferenceEquals(memberInfo.EndDate, null) || memberInfo.EndDate == String.Empty)
                        {
                            myMembershipInfoList.Add(memberInfo);
                            lstMembers.Items.Add(memberInfo.MyGroup.GroupName);
                        }
                    }
                }
            }
        }

        private void tvFolders_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right-click does not select a tree node on its own. Selecting the clicked node
            // here makes the folder context menu act on the node under the pointer.
            tvFolders.SelectedNode = e.Node;
        }

        private void deleteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lstGroups.SelectedIndex < 0)
            {
                MessageBox.Show("You must select a group to delete", "No Group Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            GroupInfo gi = myGroupInfoList[lstGroups.SelectedIndex];
            // The group currently chosen as the default on the Default Group tab cannot be
            // deleted.
            if (myFolder.FolderConfig.Security_Group == gi.GID)
            {
                MessageBox.Show("Cannot Delete Default Group", "Attempt to Delete Default", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool countZero = true;
            if (gi.GroupMembershipCount > 0)
            {
                // Stops at the first active membership. Ended memberships do not block deletion.
                foreach (MembershipInfo mi in gi.GroupMemberships)
                {
                    if (Object.ReferenceEquals(mi.EndDate, null) || mi.EndDate == String.Empty)
                    {
                        countZero = false;
                        break;
                    }
                }
            }

            if (!countZero)
                MessageBox.Show("There are still users who are members of this group.  You need to delete all members in "
                    + "order to delete this group.", "Group Has Members", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (MessageBox.Show("Are you sure you want to delete this group?", "Confirm Deleting Group",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Group.Delete(gi.GID);
                GroupInfoList.Reset();
                myGroupInfoList = GroupInfoList.Get();
                // The radio buttons are rebuilt so the deleted group's button disappears from the
                // Default Group tab.
                SetupGroups();
                SetupSecurity();
            }
        }

        /// <summary>
        /// Clears the selection first, so a click on empty space leaves no group selected. A
        /// right-click on an item selects it and shows the group menu. Add Member appears only when
        /// a user is also selected and that user has no active membership in this group.
        /// </summary>
        private void lstGroups_MouseUp(object sender, MouseEventArgs e)
        {
            lstGroups.SelectedIndex = -1;
            if (e.Button == MouseButtons.Right)
            {
                int i = lstGroups.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstGroups.SelectedIndex = i;
                    if (lstUsers.SelectedIndex >= 0)
                    {
                        GroupInfo cgi = myGroupInfoList[i];
                        addMemberToolStripMenuItemGroup.Visible = true;
                        if (cgi.GroupMembershipCount > 0)
                        {
                            UserInfo cui = myUserInfoList[lstUsers.SelectedIndex];
                            foreach (MembershipInfo mi in cgi.GroupMemberships)
                            {
                                if (mi.MyUser.UserID == cui.UserID && (Object.ReferenceEquals(mi.EndDate, null) || mi.EndDate == String.Empty))
                                {
                                    addMemberToolStripMenuItemGroup.Visible = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        addMemberToolStripMenuItemGroup.Visible = false;

                    cmGroups.Show(lstGroups, e.Location);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                int i = lstGroups.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstGroups.SelectedIndex = i;
                }
            }
        }

        private void lstUsers_MouseUp(object sender, MouseEventArgs e)
        {
            // Same pattern as lstGroups_MouseUp. A right-click on an item offers edit and delete,
            // plus Add Member when a group is selected and the user is not already an active
            // member of it. A right-click on empty space leaves only Add User visible.
            lstUsers.SelectedIndex = -1;
            if (e.Button == MouseButtons.Right)
            {
                int i = lstUsers.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstUsers.SelectedIndex = i;
                    editUserToolStripMenuItem.Visible = deleteUserToolStripMenuItem.Visible = true;
                    if (lstGroups.SelectedIndex >= 0)
                    {
                        UserInfo cui = myUserInfoList[i];
                        addMemberToolStripMenuItemUser.Visible = true;
                        if (cui.UserMembershipCount > 0)
                        {
                            GroupInfo cgi = myGroupInfoList[lstGroups.SelectedIndex];
                            foreach (MembershipInfo mi in cui.UserMemberships) // see if this user is already part of this group
                            {
                                // Matches the group by name rather than by GID, and only active
                                // memberships count.
                                if (mi.MyGroup.GroupName == cgi.GroupName && (Object.ReferenceEquals(mi.EndDate, null) || mi.EndDate == String.Empty))
                                {
                                    addMemberToolStripMenuItemUser.Visible = false;
                                    break;
                                }
                            }
                        }

                    }
                    else
                        addMemberToolStripMenuItemUser.Visible = false;

                    cmUsers.Show(lstUsers, e.Location);

                }
                else
                {
                    addUserToolStripMenuItem.Visible = true;
                    editUserToolStripMenuItem.Visible = deleteUserToolStripMenuItem.Visible = addMemberToolStripMenuItemUser.Visible = false;
                    cmUsers.Show(lstUsers, e.Location);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                int i = lstUsers.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstUsers.SelectedIndex = i;
                }
            }
        }

        private void lstMembers_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing first means a right-click on empty space leaves nothing selected, so Remove
            // Member is hidden there and only offered when a row is under the pointer.
            lstMembers.SelectedIndex = -1;
            if (e.Button == MouseButtons.Right)
            {
                int i = lstMembers.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstMembers.SelectedIndex = i;
                    addMemberToolStripMenuItemUser.Visible = false;
                    removeMemberToolStripMenuItem.Visible = true;
                    cmMembers.Show(lstMembers, e.Location);
                }
                else
                {
                    addMemberToolStripMenuItemUser.Visible = true;
                    removeMemberToolStripMenuItem.Visible = false;
                    cmMembers.Show(lstMembers, e.Location);
                }

            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int i = lstMembers.IndexFromPoint(e.Location);
                if (i >= 0)
                {
                    lstMembers.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the four context menus, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Both Add Member items share one handler, which tells
        /// them apart by the end of their Name. All four folder items share createGroupMenuItem,
        /// which parses their Text into a role name, so changing an item's Name or Text changes
        /// behavior.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tcSecurity = new System.Windows.Forms.TabControl();
            this.tpGroupUsers = new System.Windows.Forms.TabPage();
            this.pnlMembers = new System.Windows.Forms.Panel();
            this.lstMembers = new System.Windows.Forms.ListBox();
            this.lblMembers = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.cmFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createSetAdministratorGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createWriterGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createROEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createReviewerGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lstGroups = new System.Windows.Forms.ListBox();
            this.tpDefault = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlGroups = new System.Windows.Forms.Panel();
            this.cmMembers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMemberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmUsers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMemberToolStripMenuItemUser = new System.Windows.Forms.ToolStripMenuItem();
            this.cmGroups = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMemberToolStripMenuItemGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tcSecurity.SuspendLayout();
            this.tpGroupUsers.SuspendLayout();
            this.pnlMembers.SuspendLayout();
            this.cmFolders.SuspendLayout();
            this.tpDefault.SuspendLayout();
            this.cmMembers.SuspendLayout();
            this.cmUsers.SuspendLayout();
            this.cmGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcSecurity
            // 
            this.tcSecurity.Controls.Add(this.tpGroupUsers);
            this.tcSecurity.Controls.Add(this.tpDefault);
            this.tcSecurity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcSecurity.Location = new System.Drawing.Point(0, 0);
            this.tcSecurity.Name = "tcSecurity";
            this.tcSecurity.SelectedIndex = 0;
            this.tcSecurity.Size = new System.Drawing.Size(784, 564);
            this.tcSecurity.TabIndex = 0;
            // 
            // tpGroupUsers
            // 
            this.tpGroupUsers.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tpGroupUsers.Controls.Add(this.pnlMembers);
            this.tpGroupUsers.Controls.Add(this.label6);
            this.tpGroupUsers.Controls.Add(this.tvFolders);
            this.tpGroupUsers.Controls.Add(this.lstUsers);
            this.tpGroupUsers.Controls.Add(this.label5);
            this.tpGroupUsers.Controls.Add(this.label3);
            this.tpGroupUsers.Controls.Add(this.lstGroups);
            this.tpGroupUsers.Location = new System.Drawing.Point(4, 22);
            this.tpGroupUsers.Name = "tpGroupUsers";
            this.tpGroupUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tpGroupUsers.Size = new System.Drawing.Size(776, 538);
            this.tpGroupUsers.TabIndex = 2;
            this.tpGroupUsers.Text = "Folders, Groups and Users";
            // 
            // pnlMembers
            // 
            this.pnlMembers.Controls.Add(this.lstMembers);
            this.pnlMembers.Controls.Add(this.lblMembers);
            this.pnlMembers.Location = new System.Drawing.Point(384, 304);
            this.pnlMembers.Name = "pnlMembers";
            this.pnlMembers.Size = new System.Drawing.Size(386, 232);
            this.pnlMembers.TabIndex = 12;
            // 
            // lstMembers
            // 
            this.lstMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMembers.FormattingEnabled = true;
            this.lstMembers.Location = new System.Drawing.Point(0, 19);
            this.lstMembers.Name = "lstMembers";
            this.lstMembers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstMembers.Size = new System.Drawing.Size(386, 212);
            this.lstMembers.TabIndex = 10;
            this.lstMembers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstMembers_MouseUp);
            // 
            // lblMembers
            // 
            this.lblMembers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMembers.Location = new System.Drawing.Point(0, 0);
            this.lblMembers.Name = "lblMembers";
            this.lblMembers.Size = new System.Drawing.Size(386, 19);
            this.lblMembers.TabIndex = 2;
            this.lblMembers.Text = "Members";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Folders";
            // 
            // tvFolders
            // 
            this.tvFolders.ContextMenuStrip = this.cmFolders;
            this.tvFolders.HideSelection = false;
            this.tvFolders.Location = new System.Drawing.Point(8, 21);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.Size = new System.Drawing.Size(370, 511);
            this.tvFolders.TabIndex = 6;
            this.tvFolders.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvFolders_NodeMouseClick);
            // 
            // cmFolders
            // 
            this.cmFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createSetAdministratorGroupToolStripMenuItem,
            this.createWriterGroupToolStripMenuItem,
            this.createROEToolStripMenuItem,
            this.createReviewerGroupToolStripMenuItem});
            this.cmFolders.Name = "cmFolders";
            this.cmFolders.Size = new System.Drawing.Size(249, 92);
            // 
            // createSetAdministratorGroupToolStripMenuItem
            // 
            this.createSetAdministratorGroupToolStripMenuItem.Name = "createSetAdministratorGroupToolStripMenuItem";
            this.createSetAdministratorGroupToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.createSetAdministratorGroupToolStripMenuItem.Text = "Create a Set Administrator Group";
            this.createSetAdministratorGroupToolStripMenuItem.Click += new System.EventHandler(this.createGroupMenuItem);
            // 
            // createWriterGroupToolStripMenuItem
            // 
            this.createWriterGroupToolStripMenuItem.Name = "createWriterGroupToolStripMenuItem";
            this.createWriterGroupToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.createWriterGroupToolStripMenuItem.Text = "Create a Writer Group";
            this.createWriterGroupToolStripMenuItem.Click += new System.EventHandler(this.createGroupMenuItem);
            // 
            // createROEToolStripMenuItem
            // 
            this.createROEToolStripMenuItem.Name = "createROEToolStripMenuItem";
            this.createROEToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.createROEToolStripMenuItem.Text = "Create a RO Editor Group";
            this.createROEToolStripMenuItem.Click += new System.EventHandler(this.createGroupMenuItem);
            // 
            // createReviewerGroupToolStripMenuItem
            // 
            this.createReviewerGroupToolStripMenuItem.Name = "createReviewerGroupToolStripMenuItem";
            this.createReviewerGroupToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.createReviewerGroupToolStripMenuItem.Text = "Create a Reviewer Group";
            this.createReviewerGroupToolStripMenuItem.Click += new System.EventHandler(this.createGroupMenuItem);
            // 
            // lstUsers
            // 
            this.lstUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstUsers.FormattingEnabled = true;
            this.lstUsers.Location = new System.Drawing.Point(630, 21);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstUsers.Size = new System.Drawing.Size(140, 277);
            this.lstUsers.TabIndex = 5;
            this.lstUsers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstUsers_MouseUp);
            this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstUsers_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(630, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Users";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(381, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Groups";
            // 
            // lstGroups
            // 
            this.lstGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstGroups.FormattingEnabled = true;
            this.lstGroups.Location = new System.Drawing.Point(384, 21);
            this.lstGroups.Name = "lstGroups";
            this.lstGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstGroups.Size = new System.Drawing.Size(240, 277);
            this.lstGroups.TabIndex = 0;
            this.lstGroups.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstGroups_MouseUp);
            this.lstGroups.SelectedIndexChanged += new System.EventHandler(this.lstGroups_SelectedIndexChanged);
            // 
            // tpDefault
            // 
            this.tpDefault.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tpDefault.Controls.Add(this.label8);
            this.tpDefault.Controls.Add(this.pnlGroups);
            this.tpDefault.Location = new System.Drawing.Point(4, 22);
            this.tpDefault.Name = "tpDefault";
            this.tpDefault.Padding = new System.Windows.Forms.Padding(3);
            this.tpDefault.Size = new System.Drawing.Size(776, 538);
            this.tpDefault.TabIndex = 0;
            this.tpDefault.Text = "Default Group";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(308, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(460, 172);
            this.label8.TabIndex = 5;
            this.label8.Text = "label8";
            // 
            // pnlGroups
            // 
            this.pnlGroups.AutoScroll = true;
            this.pnlGroups.Location = new System.Drawing.Point(3, 6);
            this.pnlGroups.Name = "pnlGroups";
            this.pnlGroups.Size = new System.Drawing.Size(299, 526);
            this.pnlGroups.TabIndex = 4;
            // 
            // cmMembers
            // 
            this.cmMembers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeMemberToolStripMenuItem});
            this.cmMembers.Name = "cmGroupMembers";
            this.cmMembers.Size = new System.Drawing.Size(166, 26);
            // 
            // removeMemberToolStripMenuItem
            // 
            this.removeMemberToolStripMenuItem.Name = "removeMemberToolStripMenuItem";
            this.removeMemberToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.removeMemberToolStripMenuItem.Text = "Remove Member";
            this.removeMemberToolStripMenuItem.Click += new System.EventHandler(this.removeMemberToolStripMenuItem_Click);
            // 
            // cmUsers
            // 
            this.cmUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addUserToolStripMenuItem,
            this.editUserToolStripMenuItem,
            this.deleteUserToolStripMenuItem,
            this.addMemberToolStripMenuItemUser});
            this.cmUsers.Name = "cmUsers";
            this.cmUsers.Size = new System.Drawing.Size(153, 114);
            // 
            // addUserToolStripMenuItem
            // 
            this.addUserToolStripMenuItem.Name = "addUserToolStripMenuItem";
            this.addUserToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addUserToolStripMenuItem.Text = "Add User";
            this.addUserToolStripMenuItem.Click += new System.EventHandler(this.addUserToolStripMenuItem_Click);
            // 
            // editUserToolStripMenuItem
            // 
            this.editUserToolStripMenuItem.Name = "editUserToolStripMenuItem";
            this.editUserToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.editUserToolStripMenuItem.Text = "Edit User";
            this.editUserToolStripMenuItem.Click += new System.EventHandler(this.editUserToolStripMenuItem_Click);
            // 
            // deleteUserToolStripMenuItem
            // 
            this.deleteUserToolStripMenuItem.Name = "deleteUserToolStripMenuItem";
            this.deleteUserToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteUserToolStripMenuItem.Text = "Delete User";
            this.deleteUserToolStripMenuItem.Click += new System.EventHandler(this.deleteUserToolStripMenuItem_Click);
            // 
            // addMemberToolStripMenuItemUser
            // 
            this.addMemberToolStripMenuItemUser.Name = "addMemberToolStripMenuItemUser";
            this.addMemberToolStripMenuItemUser.Size = new System.Drawing.Size(152, 22);
            this.addMemberToolStripMenuItemUser.Text = "Add Member";
            this.addMemberToolStripMenuItemUser.Click += new System.EventHandler(this.addMemberToolStripMenuItem_Click);
            // 
            // cmGroups
            // 
            this.cmGroups.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteGroupToolStripMenuItem,
            this.addMemberToolStripMenuItemGroup});
            this.cmGroups.Name = "cmGroups";
            this.cmGroups.Size = new System.Drawing.Size(145, 48);
            // 
            // deleteGroupToolStripMenuItem
            // 
            this.deleteGroupToolStripMenuItem.Name = "deleteGroupToolStripMenuItem";
            this.deleteGroupToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.deleteGroupToolStripMenuItem.Text = "Delete Group";
            this.deleteGroupToolStripMenuItem.Click += new System.EventHandler(this.deleteGroupToolStripMenuItem_Click);
            // 
            // addMemberToolStripMenuItemGroup
            // 
            this.addMemberToolStripMenuItemGroup.Name = "addMemberToolStripMenuItemGroup";
            this.addMemberToolStripMenuItemGroup.Size = new System.Drawing.Size(144, 22);
            this.addMemberToolStripMenuItemGroup.Text = "Add Member";
            this.addMemberToolStripMenuItemGroup.Click += new System.EventHandler(this.addMemberToolStripMenuItem_Click);
            // 
            // dlgManageSecurity
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this.tcSecurity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgManageSecurity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Security";
            this.Load += new System.EventHandler(this.dlgManageSecurity_Load);
            this.tcSecurity.ResumeLayout(false);
            this.tpGroupUsers.ResumeLayout(false);
            this.tpGroupUsers.PerformLayout();
            this.pnlMembers.ResumeLayout(false);
            this.cmFolders.ResumeLayout(false);
            this.tpDefault.ResumeLayout(false);
            this.cmMembers.ResumeLayout(false);
            this.cmUsers.ResumeLayout(false);
            this.cmGroups.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }

}
