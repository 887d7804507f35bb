/*
 * Drives a search panel. It builds checkable trees of document versions and a lazily loaded tree
 * of referenced-object databases, then turns the user's tab, checkbox and tree choices into
 * delimited criteria strings. The search button reads those criteria, runs one of four list
 * queries, stores the returned list, picks a result display style and calls DisplayResults, which
 * rebinds the list box, sorted or not, and enables the result buttons. Selecting a result opens
 * its item in the tab control passed to SetupAnnotationSearch, so that method must run before
 * results are clicked. The _LoadingList and _ProcessingSelectedValueChanged flags stop rebinding
 * and nested selection changes from opening items.
 */
using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using System.Collections.Generic;
using Csla;
using System.ComponentModel;
using Jaldalin.Base.Library;
using System.Drawing;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace Jaldalin.Controls.Library
{
    public partial class DisplaySearch : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Adds one checkable child under par for each document version of the folder, all with the
        /// given checked state. On the transition tab a node is enabled only when the transition
        /// version combo's Tag text contains the version's ID, and it is disabled when that Tag is
        /// null. On other tabs every node is enabled. Each node's enabled state is also recorded in
        /// dicExpandedDocVersionNodes.
        /// </summary>
        private void AddDocVersionNodes(Node par, FolderInfo fi, bool isChecked)
        {
            Node n;
            foreach (DocVersionInfo dvi in fi.FolderDocVersions)
            {
                n = new Node();
                n.Text = dvi.ToString();
                n.Tag = dvi;
                n.Selectable = true;
                AddCheckBox(true, n);
                n.Checked = isChecked;
                if (tabSearchTypes.SelectedTab == tabTranSearch)
                {
                    // On the transition tab each new node is registered once as unselected.
                    if (!dicSelectedDocVersionNodes.ContainsKey(n))
                        dicSelectedDocVersionNodes.Add(n, false);
                    if (cbxTranVersion.Tag == null)
                        n.Enabled = false;
                    else
                        n.Enabled = cbxTranVersion.Tag.ToString().Contains(dvi.VersionID.ToString());

                }
                else
                    n.Enabled = true;
                par.Nodes.Add(n);
                dicExpandedDocVersionNodes.Add(n, n.Enabled);
            }

        }
        /// <summary>
        /// Returns the first node among nodes whose text equals text exactly, selects its first
        /// cell and expands it if it has children. Siblings before the match are collapsed and
        /// those after it are left as they are. With no match every node is collapsed and null is
        /// returned.
        /// </summary>
        private Node LookInTree(NodeCollection nodes, string text)
        {
            Node rval = null;
            foreach (Node n in nodes)
            {
                if (n.Text.Equals(text))
                {
                    rval = n;
                    n.SelectedCell = n.Cells[0];
                    if (n.Nodes.Count > 0)
                        n.Expand();
                    break;
                }

               n.Collapse();
            }
            return rval;
        }

        /// <summary>
        /// Checks the tree node for the current document version by walking its folder path down
        /// from the tree's first root. The stack is filled bottom-up, so it pops top-down. The
        /// topmost folder, the one with no parent, is not pushed; the first root node's text is
        /// pushed last instead. Example: version V in folder F, under A, under top folder R pushes
        /// V, F, A and then the root text, and the walk pops root text, A, F, V. Returns true only
        /// when every level is found and V's node is checked.
        /// </summary>
        private bool advTreeProcSetsPreSelect()
        {
            bool keepgoing = true;

            Stack<string> si = new Stack<string>();
            si.Push(Mydocversion.Name);
            si.Push(Mydocversion.MyFolder.Name);
            FolderInfo pi = Mydocversion.MyFolder.MyParent;
            while (pi != null)
            {

                if (pi.MyParent != null)
                    si.Push(pi.Name);
                pi = pi.MyParent;
            }

            si.Push(advTreeProcSets.Nodes[0].Text);

            NodeCollection nc = advTreeProcSets.Nodes;
            while (keepgoing)
            {
                Node n = LookInTree(nc, si.Pop());
                // Stops when a level is missing or the stack is empty; after the last pop n is the
                // version node.
                keepgoing = n != null && si.Count > 0;
                if (keepgoing)
                    nc = n.Nodes;
                //Last Thing on the stack  and we've found the thing
                if (!keepgoing && n != null)
                {
                    n.Checked = true;
                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Builds one top-level node per database in the lookup header. A database that has
        /// children gets a placeholder child so it shows an expand toggle, and its real children
        /// are loaded on first expand by cmboTreeROs_BeforeExpand. Does nothing when no lookup is
        /// loaded.
        /// </summary>
        private void LoadROComboTree()
        {
            if (_MyROFSTLookup == null)
                return;

            cmboTreeROs.Nodes.Clear();
            cmboTreeROs.AdvTree.BeforeExpand += new AdvTreeNodeCancelEventHandler(cmboTreeROs_BeforeExpand);
            cmboTreeROs.AdvTree.AfterExpand += new AdvTreeNodeEventHandler(AdvTree_AfterExpandorCollapse);
            cmboTreeROs.AdvTree.AfterCollapse += new AdvTreeNodeEventHandler(AdvTree_AfterExpandorCollapse);
            for (int i = 0; i < _MyROFSTLookup.myHdr.myDbs.Length; i++)
            {
                Node tn = new Node();
                tn.Text = _MyROFSTLookup.myHdr.myDbs[i].dbiTitle;
                tn.Tag = _MyROFSTLookup.myHdr.myDbs[i];
                cmboTreeROs.Nodes.Add(tn);
                AddDummyGroup(_MyROFSTLookup.myHdr.myDbs[i], tn);
            }
        }

        /// <summary>
        /// Resizes the drop-down tree to fit its visible nodes. The height runs from the first
        /// root's top to the lowest visible node's bottom, plus a 5 pixel margin and any horizontal
        /// scroll bar height, capped at 525 pixels. Example: a first top of 0, a lowest bottom of
        /// 300 and a 17 pixel scroll bar give 305 - 0 + 17 = 322.
        /// </summary>
        private void AdvTree_AfterExpandorCollapse(object sender, AdvTreeNodeEventArgs e)
        {
            Node bn = BottomTreeNode(cmboTreeROs.AdvTree.Nodes);
            Node tn = cmboTreeROs.AdvTree.Nodes[cmboTreeROs.AdvTree.Nodes.Count - 1];
            int fbgage = cmboTreeROs.AdvTree.Nodes[0].Bounds.Top; //Forest begging age (could size change?)
            int fedge = bn.Bounds.Bottom + 5;

            //Adjust height of ROs tree if there is a Horizontal Scroll Bar
            int hScrollBarHeight = cmboTreeROs.AdvTree.HScrollBar != null ? cmboTreeROs.AdvTree.HScrollBar.Height : 0;
            int height = fedge - fbgage + hScrollBarHeight;
            cmboTreeROs.AdvTree.Size = new Size(cmboTreeROs.AdvTree.Size.Width, Math.Min(525, height));
            //Adjust page scroll down
            if (cmboTreeROs.AdvTree.VScrollBar != null && fedge < cmboTreeROs.AdvTree.Size.Height)
            {
                int y = fedge - cmboTreeROs.AdvTree.Size.Height + 2 * hScrollBarHeight;
                Node loser = FindTreeNodeAt(cmboTreeROs.AdvTree.Nodes, y);
                if (loser != null) loser.EnsureVisible();
            }
        }

        /// <summary>
        /// Returns the node whose vertical bounds contain y, checking siblings in order. At the
        /// first node that starts below y, it descends into the previous sibling's children if that
        /// sibling is expanded; otherwise it returns that node. Returns null when every node lies
        /// above y.
        /// </summary>
        private Node FindTreeNodeAt(NodeCollection nodes, int y)
        {
            foreach (Node node in nodes)
            {
                if (node.Bounds.Top <= y && node.Bounds.Bottom >= y) return node;
                //Some nodes not immediateley visible
                if (node.Bounds.Top > y)
                {
                    //is there a previous sibling that is expanded, then go back and find correct node at that level. 
                    if (node.PrevNode != null && node.PrevNode.Expanded) return FindTreeNodeAt(node.PrevNode.Nodes, y);
                    //otherwise you are at the bottom of the tree and you need to go up as far as possible.
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the last child of each expanded node to reach the lowest visible node. nodes
        /// must not be empty. An expanded node with no children is itself the lowest visible node.
        /// </summary>
        private Node BottomTreeNode(NodeCollection nodes)
        {
            Node bn = nodes[nodes.Count - 1];
            if (bn.Expanded && bn.Nodes.Count > 0) return BottomTreeNode(bn.Nodes);
            return bn;
        }
        /// <summary>
        /// A placeholder child with a fixed marker text lets a node show its expand toggle before
        /// its children are built. LoadChildren recognizes this marker and removes it.
        /// </summary>
        private void AddDummyGroup(ROFSTLookup.rodbi rodbi, Node tn)
        {
            if (rodbi.children != null && rodbi.children.Length > 0)
            {
                Node odd = new Node();
                odd.Text = "OBVOLOR_DUMMY_FOR_TREE";
                tn.Nodes.Add(odd);
            }
        }
        private void cmboTreeROs_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
            LoadChildren(e.Node);
        }
        /// <summary>
        /// Builds a node's children on demand. If the node already has children and the first is
        /// not the placeholder, they were loaded earlier and nothing is done. Otherwise the
        /// placeholder is removed and the children are taken from the node's database or child tag.
        /// Each child is inserted at a sorted position, and type-0 children with no children are
        /// skipped.
        /// </summary>
        private void LoadChildren(Node tn)
        {
            object scrap = tn.Tag;
            if (tn.HasChildNodes)
                if (tn.Nodes[0].Text != "OBVOLOR_DUMMY_FOR_TREE")
                    return;
                else
                    if (tn.Nodes[0].Text == "OBVOLOR_DUMMY_FOR_TREE")
                        tn.Nodes[0].Remove();

            ROFSTLookup.rochild[] chld = null;
            // The tag type decides where the children come from; any other tag writes a console
            // message and leaves the node without children.
            if (tn.Tag is ROFSTLookup.rodbi)
                chld = ((ROFSTLookup.rodbi)tn.Tag).children;
            else if (tn.Tag is ROFSTLookup.rochild)
                chld = ((ROFSTLookup.rochild)tn.Tag).children;
            else
            {
                Console.WriteLine("error - no type");
                return;
            }
            if (chld != null && chld.Length > 0)
            {
                // The progress bar is advanced once per child and cleared after the loop.
                ProgressBar_Initialize(chld.Length, tn.Text);
                for (int i = 0; i < chld.Length; i++)
                {
                    ProgressBar_SetValue(i);
                    Node tnc = null;
                    if ((chld[i].type == 0) && chld[i].children == null)
                    {//genuinly empty folder 
                    }
                    else
                        if (chld[i].value == null)
                        {//folder
                            tnc = new Node();
                            tnc.Text = chld[i].title;
                            tnc.Tag = chld[i];
                            int indic = FindIndex(tn.Nodes, tnc.Text);
                            tn.Nodes.Insert(indic, tnc);
                            Node odd = new Node();
                            odd.Text = "OBVOLOR_DUMMY_FOR_TREE";
                            tnc.Nodes.Add(odd);

                        }
                        else
                        {//most likeley leaf  -  NOP a leaf can have children (folder and value)                    
                            tnc = new Node();
                            tnc.Text = chld[i].title;
                            tnc.Tag = chld[i];
                            int indic = FindIndex(tn.Nodes, tnc.Text);
                            tn.Nodes.Insert(indic, tnc);
                        }
                }
            }
            ProgressBar_Clear();
        }

        /// <summary>
        /// Returns the insertion index that keeps nodes ordered: the position of the first node for
        /// which GreaterValue(node text, value) is true, or the node count when none is. Example:
        /// with nodes "A" and "C", and GreaterValue("C","B") true, "B" goes at index 1.
        /// </summary>
        private int FindIndex(NodeCollection nodes, string value)
        {
            int indic = 0;
            foreach (Node n in nodes)
            {
                if (GreaterValue(n.Text, value))
                    return indic;
                indic++;
            }
            return indic;
        }
        private bool GreaterValue(string value1, string value2)
        {
            return DisplayRO.GreaterValue(value1, value2);
        }
        /// <summary>
        /// Enables the unlinked-values checkbox only when the selected node is a child with no
        /// children. With no selection, or a database root selected, it is disabled. A disabled
        /// checkbox is then unchecked, so ROSearchList and btnSearch_Click never read a stale
        /// check.
        /// </summary>
        private void cmboTreeROs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmboTreeROs.SelectedIndex == -1
                || cmboTreeROs.SelectedNode.Tag is ROFSTLookup.rodbi)
                cbxFndUnLnkROVals.Enabled = false;
            else if (cmboTreeROs.SelectedNode.Tag is ROFSTLookup.rochild)
            {
                ROFSTLookup.rochild par = (ROFSTLookup.rochild)cmboTreeROs.SelectedNode.Tag;
                cbxFndUnLnkROVals.Enabled = par.children == null;
            }

            if (!cbxFndUnLnkROVals.Enabled)
                cbxFndUnLnkROVals.Checked = false;

        }

        /// <summary>
        /// Highlights the group in yellow while it is enabled and restores the saved color when it
        /// is disabled.
        /// </summary>
        private void gpFindROs_EnabledChanged(object sender, EventArgs e)
        {
            if (gpFindROs.Enabled)
                gpFindROs.Style.BackColor = Color.Yellow;
            else
                gpFindROs.Style.BackColor = saveGpFindROsColor;
        }

        /// <summary>
        /// Fills the annotation type combo with an "All Annotations" entry whose ID is empty,
        /// followed by one entry per annotation type carrying its type ID as text. Because of that
        /// first entry, AnnotationSearchType returns "" when all types are wanted. Also stores the
        /// annotation details and tab control that lbSrchResults_SelectedValueChanged uses to open
        /// results, and hooks the hover tooltip.
        /// </summary>
        public void SetupAnnotationSearch(AnnotationDetails annotationDetails, DisplayTabControl tc)
        {
            _AnnotationDetails = annotationDetails;

            List<AnnotationTypeSearch> searchTypes = new List<AnnotationTypeSearch>();
            searchTypes.Add(new AnnotationTypeSearch("All Annotations", ""));

            AnnotationTypeInfoList annotationTypes = AnnotationTypeInfoList.Get();
            foreach (AnnotationTypeInfo info in annotationTypes)
                searchTypes.Add(new AnnotationTypeSearch(info.Name, info.TypeID.ToString()));


            cbxAnnoTypes.DisplayMember = "Name";
            cbxAnnoTypes.DataSource = searchTypes;

            lbSrchResults.MouseMove += new System.Windows.Forms.MouseEventHandler(lbSrchResults_MouseMove);

            _TabControl = tc;
        }
        private void cbxTextSearchAnnotation_Leave(object sender, EventArgs e)
        {
            InsertAnnotationSearchCriteria();
        }

        /// <summary>
        /// Adds non-empty annotation search text to the top of the combo's history unless it is
        /// already listed, so repeated searches don't create duplicate entries.
        /// </summary>
        private void InsertAnnotationSearchCriteria()
        {
            if (!cbxTextSearchAnnotation.Text.Equals(string.Empty))
            {
                string searchText = cbxTextSearchAnnotation.Text;
                if (!cbxTextSearchAnnotation.Items.Contains(searchText))
                    cbxTextSearchAnnotation.Items.Insert(0, searchText);
            }
        }
        private void gpSrchAnnoText_EnabledChanged(object sender, EventArgs e)
        {
            if (gpSrchAnnoText.Enabled)
            {
                gpSrchAnnoText.Style.BackColor = Color.Yellow;
                // Focus moves to the text box as soon as the annotation text group becomes
                // enabled.
                cbxTextSearchAnnotation.Focus();
            }
            else
                gpSrchAnnoText.Style.BackColor = saveGpSrchAnnoTextColor;
        }

        /// <summary>
        /// The progress helpers do nothing when no progress bar is assigned. Clear resets the text
        /// to empty and the maximum and value to zero.
        /// </summary>
        private void ProgressBar_Initialize(int max, string desc)
        {
            if (_ProgressBar == null)
                return;
            _ProgressBar.Maximum = max;
            _ProgressBar.Text = desc;
            _ProgressBar.TextVisible = true;
        }
        private void ProgressBar_SetValue(int curval)
        {
            if (_ProgressBar == null)
                return;
            _ProgressBar.Value = curval;
        }
        private void ProgressBar_Clear()
        {
            if (_ProgressBar == null)
                return;
            _ProgressBar.Text = "";
            _ProgressBar.Maximum = 0;
            _ProgressBar.Value = 0;
        }

        /// <summary>
        /// Rebinds the result list using the current display member. When cbSorted is checked, the
        /// list is bound through a sorted view in ascending order of that property; otherwise it is
        /// bound directly. The group title shows the result count, and the print, clear, copy, save
        /// and style controls are enabled only when the list has items. _LoadingList is set for the
        /// whole method so selection events raised by rebinding don't open items.
        /// </summary>
        private void DisplayResults()
        {
            _LoadingList = true;
            lbSrchResults.DisplayMember = _DisplayMember;
            if (_SearchResults != null)
            {
                if (cbSorted.Checked)
                {
                    SortedBindingList<ItemInfo> tempList = new SortedBindingList<ItemInfo>(_SearchResults);
                    tempList.ApplySort(_DisplayMember, ListSortDirection.Ascending);
                    lbSrchResults.DataSource = tempList;
                }
                else
                    lbSrchResults.DataSource = _SearchResults;

                grpPanSearchResults.Text = string.Format("Search Results Found: {0}", _SearchResults.Count);
                grpPanSearchResults.Style.BackColor = Color.LightGreen;
            }
            else
            {
                grpPanSearchResults.Text = "Search Results";
                grpPanSearchResults.Style.BackColor = saveGrpPanSearchResults;
            }

            if (lbSrchResults.Items.Count > 0)
            {
                btnPrnSrchRslts.Enabled = true;
                btnClearSearchResults.Enabled = true;
                btnCopySearchResults.Enabled = true;
                btnSaveSearchResults.Enabled = true;
                cmbResultsStyle.Enabled = true;
            }
            else
            {
                btnPrnSrchRslts.Enabled = false;
                btnClearSearchResults.Enabled = false;
                btnCopySearchResults.Enabled = false;
                btnSaveSearchResults.Enabled = false;
                cmbResultsStyle.Enabled = false;
            }
            // Clearing both the selection and the hover index makes the next mouse move set a
            // fresh tooltip.
            lbSrchResults.SelectedIndex = -1;
            LastResultsMouseOverIndex = -1;
            _LoadingList = false;
        }
        /// <summary>
        /// Sets the tooltip only when the hovered row changes. In "Step Path" style an item that is
        /// not raw RTF shows its display text; every other case shows its path.
        /// </summary>
        private void lbSrchResults_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int index = lbSrchResults.IndexFromPoint(e.Location);

            if (index != -1 && index != LastResultsMouseOverIndex)
            {
                ItemInfo thisInfo = lbSrchResults.Items[index] as ItemInfo;
                if (cmbResultsStyle.Text == "Step Path" && !thisInfo.IsRtfRaw)
                    toolTip1.SetToolTip(lbSrchResults, thisInfo.DisplayText);
                else
                    toolTip1.SetToolTip(lbSrchResults, thisInfo.Path);
                LastResultsMouseOverIndex = index;
            }
        }
        /// <summary>
        /// Opens the selected result. The reentrancy flag stops changes made inside this handler,
        /// such as clearing the selection, from running it again. While the result list is
        /// refreshing, any selection is cleared instead of opened.
        /// </summary>
        private void lbSrchResults_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_LoadingList)
                return;

            if (_ProcessingSelectedValueChanged)
                return;

            _ProcessingSelectedValueChanged = true;
            if (_SearchResults.RefreshingList && lbSrchResults.SelectedIndex != -1)
                lbSrchResults.SelectedIndex = -1;
            else
            {
                _ItemInfo = lbSrchResults.SelectedValue as ItemInfo;

                // On the annotation tab the result's annotation is loaded by ID, its item is
                // opened when the annotation is found, and the annotation is located in the
                // details panel.
                if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[1] && _ItemInfo != null)
                {
                    _AnnotationDetails.CurrentAnnotation = AnnotationInfo.Get(_ItemInfo.SearchAnnotationID);
                    if (_AnnotationDetails.CurrentAnnotation != null)
                        _TabControl.OpenItem(_AnnotationDetails.CurrentAnnotation.MyItem);
                    _AnnotationDetails.FindCurrentAnnotation();
                }
                else
                {
                    if (_ItemInfo != null)
                    {
                        _OpenDocFromSearch = true;
                        DisplayTabItem dti = _TabControl.OpenItem(_ItemInfo);
                        if (dti != null)
                        {
                            // Each open panel receives a search string: the stored RO search value
                            // if one was set, otherwise the text box contents.
                            if (dti.MyDSOTabPanel != null)
                                dti.MyDSOTabPanel.SearchString = (_strSrchText == null || _strSrchText == "") ? cbxTextSearchText.Text : _strSrchText;
                            if (dti.MyStepTabPanel != null)
                                dti.MyStepTabPanel.SearchString = (_strSrchText == null || _strSrchText == "") ? cbxTextSearchText.Text : _strSrchText;
                            _OpenDocFromSearch = false;
                        }
                    }
                }
            }
            _ProcessingSelectedValueChanged = false;
        }

        /// <summary>
        /// Maps the chosen style to the ItemInfo property used as both display and sort member.
        /// Unrecognized text falls back to "SearchPath", and the list is then redisplayed.
        /// </summary>
        private void cmbResultsStyle_SelectedValueChanged(object sender, EventArgs e)
        {
            switch (cmbResultsStyle.Text)
            {
                case "Document Path":
                    _DisplayMember = "SearchDVPath";
                    break;
                case "Step Path":
                    _DisplayMember = "ShortSearchPath";
                    break;
                case "Annotation Text":
                    _DisplayMember = "SearchAnnotationText";
                    break;
                case "Document Text":
                    _DisplayMember = "DisplayText";
                    break;
                default:
                    _DisplayMember = "SearchPath";
                    break;
            }
            DisplayResults();
        }

        private void cbSorted_CheckedChanged(object sender, EventArgs e)
        {
            Cursor oldcursor = this.Cursor;
            // Pending messages are processed before the wait cursor is shown, and the old cursor
            // is restored after the redisplay.
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            DisplayResults();
            this.Cursor = oldcursor;
        }

        /// <summary>
        /// Joins the checked version IDs by putting a comma before each and then dropping the first
        /// character. Example: IDs 3 and 7 give ",3,7" and then "3,7". Returns an empty string when
        /// none are checked.
        /// </summary>
        private string DVISearchList
        {
            get
            {
                if (lstCheckedDocVersions.Count > 0)
                {
                    string list = "";
                    foreach (DocVersionInfo info in lstCheckedDocVersions)
                    {
                        list += string.Format(",{0}", info.VersionID.ToString());
                    }
                    return list.Substring(1);
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Encodes the checked step types as a comma list. Type 0 becomes 10000 and any other type
        /// i becomes 20000 + i. Example: types 0 and 5 give "10000,20005". Returns an empty string
        /// when none are checked.
        /// </summary>
        private string TypeSearchList
        {
            get
            {
                if (lstCheckedStepTypes.Count > 0)
                {
                    string list = "";
                    int type;
                    foreach (int i in lstCheckedStepTypes)
                    {
                        type = i;
                        if (type == 0)
                            type = 10000;
                        else
                            type += 20000;
                        list += string.Format(",{0}", type);
                    }
                    return list.Substring(1);
                }
                else
                    return "";
            }
        }

        private string TextSearchString
        {
            get
            {
                // Returns the converted text box contents only on the first tab, so searches on
                // other tabs pass empty text.
                if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[0])
                {
                    return ConvertSpecialChars(cbxTextSearchText.Text);
                }
                return "";
            }
        }

        private string AnnotationSearchType
        {
            get
            {
                if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[1])
                {
                    // With no ValueMember set, SelectedValue is the bound entry itself, and the
                    // "All Annotations" entry yields an empty ID.
                    return ((AnnotationTypeSearch)cbxAnnoTypes.SelectedValue).ID;
                }
                return "";
            }
        }

        /// <summary>
        /// Builds the RO criteria, but only on the third tab. With the unlinked-values box checked,
        /// it returns the selected child's value and also stores it in _strSrchText for opened
        /// panels. A selected database root gives the database ID, a colon and the root's ID as
        /// four uppercase hex digits; for example, 10 becomes "000A". A selected child gives the
        /// database ID, a colon and the IDs collected by GetROsToSearch. In every other case it
        /// returns "".
        /// </summary>
        private string ROSearchList
        {
            get
            {
                if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[2])
                {
                    ROFSTLookup.rochild[] chld = null;
                    if (cmboTreeROs.SelectedNode != null)
                    {
                        //This code catches the "Find Unlinked ROs" checkbox
                        if (cbxFndUnLnkROVals.Enabled && cbxFndUnLnkROVals.Checked)
                        {
                            ROFSTLookup.rochild value = (ROFSTLookup.rochild)cmboTreeROs.SelectedNode.Tag;
                            _strSrchText = string.Format("{0}", value.value);
                            return _strSrchText;
                        }

                        //This code catches the Tree when the 'root' db node is selected
                        if (cmboTreeROs.SelectedNode.Tag is ROFSTLookup.rodbi)
                        {
                            ROFSTLookup.rodbi value = (ROFSTLookup.rodbi)cmboTreeROs.SelectedNode.Tag;
                            return _MyRODbID + ":" + string.Format("{0}", value.dbiID.ToString("X4"));
                        }

                        //This code catches the Tree when a node is selected
                        if (cmboTreeROs.SelectedNode.Tag is ROFSTLookup.rochild)
                        {
                            chld = ((ROFSTLookup.rochild)cmboTreeROs.SelectedNode.Tag).children;
                            return _MyRODbID + ":" + GetROsToSearch(chld);
                        }
                    }
                }
                return "";
            }
        }

        private string ConvertSpecialChars(string str)
        {
            string newStr = str;
            newStr = newStr.Replace("\u00A0", "\\u160?");
            newStr = newStr.Replace("\n", "");

            FormatData dcFDat = _MyDocVersion != null ?
                _MyDocVersion.ActiveFormat.PlantFormat.FormatData : FormatInfo.PROMSBaseFormat.FormatData;

            if (dcFDat != null && dcFDat.SymbolList != null)
            {
                SymbolList symList = dcFDat.SymbolList;
                if (symList != null)
                {
                    foreach (Symbol sym in symList)
                    {
                        string repChar;
                        repChar = string.Format(sym.Unicode < 256 ? "\\'{0:X2}" : "\\u{0}?", sym.Unicode);
                        newStr = newStr.Replace(((char)sym.Unicode.Value).ToString(), repChar);
                    }
                }
            }
            return newStr;
        }

        /// <summary>
        /// With no child array, returns the selected node's own ID, with "0000" appended when that
        /// ID is 12 characters long. Otherwise it walks the children depth-first, recursing into
        /// children that have children of their own and appending each leaf ID followed by a comma,
        /// so the result ends with a comma.
        /// </summary>
        private string GetROsToSearch(ROFSTLookup.rochild[] chld)
        {
            string newStr = "";

            if (chld == null)
            {
                ROFSTLookup.rochild child = (ROFSTLookup.rochild)cmboTreeROs.SelectedNode.Tag;
                newStr += string.Format("{0}", child.roid);
                if (newStr.Length == 12) //This only happens when the selected node is not a leaf
                    newStr += "0000"; //This is all leafs.
            }
            else
            {
                foreach (ROFSTLookup.rochild c in chld)
                {
                    if (c.children != null)
                        newStr += GetROsToSearch(c.children);
                    else
                        newStr += string.Format("{0},", c.roid);
                }
            }
            return newStr;
        }

        /// <summary>
        /// Runs the search for the selected tab and shows the results. The text mode is 2 when
        /// boolean search is checked, 1 for case-sensitive, and 0 otherwise. index selects the
        /// result display style applied after a successful query.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            DateTime sstart = DateTime.Now;
            Cursor oldcursor = this.Cursor;
            int index = -1;
            try
            {
                try
                {
                    lbSrchResults.DataSource = null;
                    lbSrchResults.Items.Clear();
                    toolTip1.SetToolTip(lbSrchResults, null);
                    this.Cursor = Cursors.WaitCursor;

                    SearchResults = null;
                    bool stepsOnly = false;
                    // This flag is false only when the converted search text is exactly \?.
                    bool docHasssJPMap = !TextSearchString.Equals(@"\?");

                    string typesSelected = null;
                    // Step type names are joined with ", " for the report filter line, which reads
                    // "All Step Types" when none are checked.
                    foreach (string name in lstCheckedStepTypesStr)
                        typesSelected = typesSelected == null ? name : typesSelected + ", " + name;
                    TypesSelected = "Filtered By:  " + (typesSelected != null ? typesSelected : "All Step Types");

                    // Catch the DoubleByte indicator (#) and remove it
                    string dblByte = "";
                    if (Mydocversion != null)
                        dblByte = Mydocversion.DocVersionConfig.Unit_ProcedureNumber;
                    // When the procedure number text ends with #, every # in it is removed.
                    if (dblByte.EndsWith("#"))
                        dblByte = dblByte.Replace("#", "");

                    if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[0])
                    {
                        // A step element search needs at least one type. With none checked, the
                        // types pane is expanded and focused, its title turns crimson, and no
                        // query runs.
                        if (cbxSrchTypeUsage.Checked)
                        {
                            if (lstCheckedStepTypes.Count == 0)
                            {
                                MessageBox.Show("Please select one or more types then press the Search button",
                                    "No Types Selected");
                                xpStepTypes.Expanded = true;
                                advTreeStepTypes.Focus();
                                xpStepTypes.TitleStyle.BackColor1.Color = Color.Crimson;
                            }
                            else
                            {
                        ReportTitle = "Step Element Report";

                                TypesSelected = "Filtered By:  " + typesSelected;

                                SearchString = null;
                                SearchResults = ItemInfoList.GetListFromTextSearch(
                                    DVISearchList, TypeSearchList, "", 
                                    cbxBooleanTxtSrch.Checked ? 
                                        2 : 
                                        (cbxCaseSensitive.Checked ? 1 : 0),
                                    ItemSearchIncludeLinks.ssIncludeAllLinks, 
                                    stepsOnly, docHasssJPMap, dblByte);
                                index = 1;
                            }
                        }
                        else
                        {
                        ReportTitle = string.Format("Search for '{0}'", TextSearchString);
                            SearchString = TextSearchString;
                        SearchResults =
                            ItemInfoList.GetListFromTextSearch(DVISearchList, TypeSearchList,
                                                              TextSearchString,
                                                              cbxBooleanTxtSrch.Checked ? 2 : (cbxCaseSensitive.Checked ? 1 : 0),
                                                              cbxIncROTextSrch.Checked ? ItemSearchIncludeLinks.ssIncludeAllLinks : ItemSearchIncludeLinks.ssExcludeLinks,
                                                              stepsOnly, docHasssJPMap, dblByte);
                        index = 3;
                    }
                    }

                    else if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[1])
                    {
                        SearchString = null;
                        if (cbxTextSearchAnnotation.Text == null || cbxTextSearchAnnotation.Text == "")
                        {
                            ReportTitle = string.Format("Find {0}{1}", cbxAnnoTypes.Text, cbxAnnoTypes.SelectedIndex > 0 ? " Annotations" : "");
                        }
                        else
                            ReportTitle = string.Format("Search {0}{1} For '{2}'"
                            , cbxAnnoTypes.Text, cbxAnnoTypes.SelectedIndex > 0 ? " Annotations" : "", cbxTextSearchAnnotation.Text);

                        SearchResults =
                            ItemInfoList.GetListFromAnnotationSearch(DVISearchList, TypeSearchList,
                                                                    AnnotationSearchType, cbxTextSearchAnnotation.Text,
                                                                    cbxCaseSensitiveAnnoText.Checked, dblByte);
                        index = 2;
                    }
                    else if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[2])
                    {
                        SearchString = null;
                        ReportTitle = string.Format("Search For Referenced Object:\n{0}", cmboTreeROs.Text);
                        if (cbxFndUnLnkROVals.Enabled && cbxFndUnLnkROVals.Checked)
                        {
                            SearchResults = ItemInfoList.GetListFromTextSearch(
                            DVISearchList, TypeSearchList,
                            ROSearchList,
                            cbxBooleanTxtSrch.Checked ? 2 : (cbxCaseSensitive.Checked ? 1 : 0),
                            ItemSearchIncludeLinks.ssExcludeLinks, stepsOnly, docHasssJPMap, dblByte);
                            index = 3;
                        }
                        else
                        {
                            SearchResults =
                                ItemInfoList.GetListFromROSearch(DVISearchList, TypeSearchList,
                                                                ROSearchList, dblByte);
                            index = 3;
                        }
                    }
                    else if (tabSearchTypes.SelectedTab == tabSearchTypes.Tabs[3])
                    {
                        ReportTitle = string.Format("Search For Transitions: Transition Type: {0}, Transition Category: {1}"
                            , cbxTranFormat.SelectedItem, cbxTranCategory.SelectedItem);

                        string allDvi = string.Empty;
                        // With no checked versions, the transition version combo's Tag text is
                        // used as the version list; otherwise the checked IDs are joined with
                        // commas.
                        if (lstCheckedDocVersions.Count == 0)
                            allDvi = cbxTranVersion.Tag.ToString();
                        else
                        {
                            string delim = string.Empty;
                            foreach (DocVersionInfo info in lstCheckedDocVersions)
                            {
                                allDvi += delim + info.VersionID.ToString();
                                delim = ",";
                            }
                        }

                        // The category "All" is sent as an empty string.
                        SearchResults = ItemInfoList.GetListFromTransitionSearch(
                            allDvi, cbxTranFormat.SelectedIndex - 1,  // first item is blank. Subtract 1
                            cbxTranCategory.SelectedItem.ToString() == "All" ? "" : cbxTranCategory.SelectedItem.ToString(), TypeSearchList);
                        index = 3;
                    }

                    if (SearchResults != null)
                    {
                        AddMessageForEmptyAnnotations();

                        // When the style combo holds only three entries, style 3 becomes 2, the
                        // last valid index.
                        if (index == 3)
                            if (cmbResultsStyle.Items.Count == 3) // won't work if you could change the number of items
                                index--;
                        cmbResultsStyle.SelectedIndex = index;
                        DisplayResults();
                        if (SearchResults != null && SearchResults.Count == 0)
                        {
                            MessageBox.Show("No Matches Found.", "Search");
                        }
                    }
                }
                catch (Exception x)
                {
                    // Shows the message of the innermost exception. A full-text syntax error
                    // during a boolean search is replaced by a hint about quoting words. Because
                    // errors are caught here, the cursor reset and the completion event still run.
                    while (x.InnerException != null)
                        x = x.InnerException;
                    string msg = x.Message;
                    if (cbxBooleanTxtSrch.Checked && x.Message.Contains("Syntax error") && x.Message.Contains("full-text search"))
                        msg = "Place \"\" around words that you are searching for, so that parser can better understand what you are trying to find";
                    MessageBox.Show(msg, "Search Error: " + x.GetType().Name);
                }
            }
            finally
            {
                this.Cursor = oldcursor;
            }
            // The completion event carries the time elapsed since the click, whether or not the
            // search succeeded or found anything.
            OnSearchComplete(new DisplaySearchEventArgs(TimeSpan.FromTicks(DateTime.Now.Ticks - sstart.Ticks)));
        }
    }
}
