/*
 * Handles the search panel's criteria controls: a recent-text history, the procedure sets and step
 * elements that are checked, the transition type lists, insertion of symbols, wildcards and
 * Boolean operators into the focused search box, and reloading saved results from XML. Checking
 * sets in advTreeProcSets updates lstCheckedDocVersions. RefreshStepTypes reads that list and
 * fills the step-element tree only when all checked sets share one active format; otherwise it
 * resets the tree with a message. Checked step elements are kept in two parallel lists, indexes in
 * lstCheckedStepTypes and display texts in lstCheckedStepTypesStr, which the panel-title builder
 * reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WELDAZA.CSLA.Library;
using DevComponents.AdvTree;
using EDWordLib;
using DevComponents.DotNetBar;

namespace Jaldalin.Controls.Library
{
  public partial class DisplaySearch : UserControl
  {
    /// <summary>
    /// Display message in search results for procedures that were found
    /// because of lower level annotation matches
    /// </summary>
    private void AddMessageForEmptyAnnotations()
    {
      // Becomes true once any result has annotation text, so comboItem3 is offered only then.
      // Results without annotation text get a placeholder built from their display text instead.
      bool IncludeSourceOption = false;
      foreach (var item in SearchResults)
      {
        if (item.ItemAnnotationCount > 0)
        {
          // When a result has several annotations, only the first one's search text is used.
          if (item.SearchAnnotationText == null)
            item.SearchAnnotationText = AnnotationInfo.Get(item.ItemAnnotations[0].AnnotationID).SearchText;
        }
        if (item.SearchAnnotationText == null)
          item.SearchAnnotationText = "None - [" + item.DisplayText + "]";
        else
          IncludeSourceOption = true;
      }
      // The style list is rebuilt on every call, so comboItem3 appears or disappears with the
      // current results while the other items keep their order.
      cmbResultsStyle.Items.Clear();
      cmbResultsStyle.Items.Add(comboItem1);
      cmbResultsStyle.Items.Add(comboItem2);
      if (IncludeSourceOption) cmbResultsStyle.Items.Add(comboItem3);
      cmbResultsStyle.Items.Add(comboItem4);
    }
    private void cbxTextSearchText_Leave(object sender, EventArgs e)
    {
      InsertSearchCriteria();
    }

    private void InsertSearchCriteria()
    {
      if (!cbxTextSearchText.Text.Equals(string.Empty))
      {
        string str = cbxTextSearchText.Text;
        // Removing an existing copy first keeps each string once. For example, history [b, a] with
        // text "a" becomes [a, b].
        if (cbxTextSearchText.Items.Contains(str))
          cbxTextSearchText.Items.Remove(str);
        cbxTextSearchText.Items.Insert(0, str);
        // Assigns the text again so the box still shows the entry after its item list was edited.
        cbxTextSearchText.Text = str;
        // Each call adds only one item, so removing index 10 caps the history at ten entries. An
        // eleventh entry pushes out the oldest.
        if (cbxTextSearchText.Items.Count > 10)
          cbxTextSearchText.Items.RemoveAt(10);
      }
    }

    private void cbxSrchTypeUsage_CheckedChanged(object sender, EventArgs e)
    {
      // Usage search disables the text group and opens the step-element panel. If no element is
      // checked yet, the panel title turns crimson as a prompt.
      gpSrchText.Enabled = !cbxSrchTypeUsage.Checked;
      if (!cbxSrchTypeUsage.Checked)
        xpStepTypes.TitleStyle.BackColor1.Color = saveXpStepTypeTitleColor;
      else
      {
        xpStepTypes.Expanded = true;
        if (lstCheckedStepTypes.Count == 0)
          xpStepTypes.TitleStyle.BackColor1.Color = Color.Crimson;
        advTreeStepTypes.Focus();
      }
    }

    private void rbtnSrchTxt_CheckedChanged(object sender, EventArgs e)
    {
      if (rbtnSrchTxt.Checked) cbxTextSearchText.Focus();
    }

    private void gpSrchText_EnabledChanged(object sender, EventArgs e)
    {

      // Orange marks Boolean mode and yellow plain mode, the same colors
      // cbxBooleanTxtSrch_CheckedChanged sets. When disabled, the saved color is restored.
      if (gpSrchText.Enabled)
        gpSrchText.Style.BackColor = cbxBooleanTxtSrch.Checked ? Color.Orange : Color.Yellow;
      else
        gpSrchText.Style.BackColor = saveGpSrchTextColor;
    }

    private void tabStepTypeSearch_Click(object sender, EventArgs e)
    {
      if (rbtnSrchTxt.Checked)
      {
        cbxTextSearchText.Focus();
        // Calling the Boolean handler directly re-applies this tab's color and menu-item
        // visibility, because the annotation tab's handler toggles the same menu items.
        cbxBooleanTxtSrch_CheckedChanged(sender, e);

      }
    }

    private void ProcessEnterKey(object sender, KeyPressEventArgs e)
    {
      // Enter (character code 13) runs the search and then records the text in the history of the
      // box that raised the key. Any sender other than cbxTextSearchText is treated as the
      // annotation box. Setting Handled stops further processing of the key.
      if (e.KeyChar == 13)
      {
        e.Handled = true; btnSearch_Click(sender, e);
        if (sender == cbxTextSearchText)
          InsertSearchCriteria();
        else
          InsertAnnotationSearchCriteria();
      }
    }
    private void advTreeProcSets_AfterCheck(object sender, AdvTreeCellEventArgs e)
    {
      // Reads the tree's SelectedNode rather than the event's cell, so it acts on whichever node
      // is selected. The check state is recorded per node in dicSelectedDocVersionNodes.
      Node nd = advTreeProcSets.SelectedNode;
      dicSelectedDocVersionNodes[nd] = nd.Checked;
      if (nd.Checked)
      {
        nd.Style = NodeStyles.Apple;
        if (nd.Tag is DocVersionInfo)
        {
          // Guarding by VersionID keeps one entry per set, even when a set is checked both
          // directly and through its folder.
          if (!lstCheckedDocVersions.Exists(d => d.VersionID == ((DocVersionInfo)nd.Tag).VersionID)) lstCheckedDocVersions.Add((DocVersionInfo)nd.Tag);
          RefreshStepTypes();
          // Once exactly one set is checked, it becomes Mydocversion and the step tree is filled
          // from it. RefreshStepTypes has already filled or reset the tree for the list as a
          // whole.
          if (lstCheckedDocVersions.Count == 1)
          {
            Mydocversion = (DocVersionInfo)nd.Tag;
            StartAdvTreeStepTypesFillIn();
          }
        }
        else if (nd.Tag is FolderInfo)
        {
          // Checking a folder adds every set beneath it, recursively, and refreshes step types
          // without changing Mydocversion.
          AddAllVersions(nd.Tag as FolderInfo);
        }
      }
      else
      {
        nd.Style = null;
        if (nd.Tag is DocVersionInfo)
        {
          // RemoveAll drops every entry with this VersionID.
          lstCheckedDocVersions.RemoveAll(d => d.VersionID == ((DocVersionInfo)nd.Tag).VersionID);
          RefreshStepTypes();
          // If one set remains, it becomes current, and the tree is refilled only when it differs
          // from Mydocversion. With none left, Mydocversion is cleared. With two or more left, the
          // tree that RefreshStepTypes filled is reset again below, and the checked step lists are
          // cleared.
          if (lstCheckedDocVersions.Count == 1)
          {
            if (Mydocversion != lstCheckedDocVersions[0])
            {
              Mydocversion = lstCheckedDocVersions[0];
              StartAdvTreeStepTypesFillIn();
            }
          }
          else
          {
            if (lstCheckedDocVersions.Count == 0)
              Mydocversion = null;
            ResetStepTypes();
          }

        }
        else if (nd.Tag is FolderInfo)
        {
          RemoveAllVersions(nd.Tag as FolderInfo);
        }

      }
      // The symbol gallery depends on the format of _MyDocVersion, so it is rebuilt after every
      // check change.
      SetupContextMenu();
      buildSetToSearchPanelTitle();
    }

    private void RemoveAllVersions(FolderInfo child)
    {
      RemoveAllChildVersions(child);
      RefreshStepTypes();
    }

    private void ResetStepTypes()
    {
      ResetStepTypes("....select a procedure set for types to appear...");
    }

    /// <summary>
    /// Clears the tree and both checked lists, then adds one placeholder node showing the message.
    /// buildStepTypePannelTitle reads Nodes[0] when nothing is checked, and this placeholder
    /// guarantees that node exists.
    /// </summary>
    private void ResetStepTypes(string str)
    {
      advTreeStepTypes.Nodes.Clear();
      lstCheckedStepTypes.Clear();
      lstCheckedStepTypesStr.Clear();
      Node nd = new Node();
      nd.Text = str;
      advTreeStepTypes.Nodes.Add(nd);
      buildStepTypePannelTitle();
    }
    private void AddAllVersions(FolderInfo child)
    {
      AddAllChildVersions(child);
      RefreshStepTypes();
    }

    private void RefreshStepTypes()
    {
      // With no checked sets, the tree shows the select-a-set placeholder.
      if (lstCheckedDocVersions.Count == 0)
      {
        ResetStepTypes();
        return;
      }
      // The tree is filled only when every checked set has the same active format name. For
      // example, sets using formats "A" and "B" show the multiple-formats message instead.
      string strType = lstCheckedDocVersions[0].ActiveFormat.Name;
      foreach (DocVersionInfo dvi in lstCheckedDocVersions)
      {
        if (strType != dvi.ActiveFormat.Name)
        {
          ResetStepTypes("... folders selected include mutliple formats");
          return;
        }
      }
      // The first checked set becomes current by assigning the field directly, not through
      // Mydocversion.
      _MyDocVersion = lstCheckedDocVersions[0];
      StartAdvTreeStepTypesFillIn();
    }

    private void RemoveAllChildVersions(FolderInfo myFolderInfo)
    {
      // Removes the folder's own sets, then recurses through ChildFolders. Sets in nested folders
      // are removed even if they were checked individually.
      if (myFolderInfo.FolderDocVersionCount > 0)
      {
        foreach (DocVersionInfo child in myFolderInfo.FolderDocVersions)
          lstCheckedDocVersions.RemoveAll(d => d.VersionID == child.VersionID);
      }
      if (myFolderInfo.ChildFolders != null)
      {
        foreach (FolderInfo child in myFolderInfo.ChildFolders)
          RemoveAllChildVersions(child);
      }
    }
    /// <summary>
    /// Walks the folder and all nested folders. Each set is kept in the list only once (by its VersionID).
    /// </summary>
    private void AddAllChildVersions(FolderInfo myFolderInfo)
    {
      if (myFolderInfo.FolderDocVersionCount > 0)
      {
        foreach (DocVersionInfo child in myFolderInfo.FolderDocVersions)
          if (!lstCheckedDocVersions.Exists(d => d.VersionID == child.VersionID)) lstCheckedDocVersions.Add(child);
      }
      if (myFolderInfo.ChildFolders != null)
      {
        foreach (FolderInfo child in myFolderInfo.ChildFolders)
          AddAllChildVersions(child);
      }
    }


    private void tabTranSearch_Click(object sender, EventArgs e)
    {
      // The Tag holds the version IDs of the sets searched (the checked ones, else the current one),
      // comma separated; the transition types and categories come from the first one's format.
      cbxTranVersion.Tag = lstCheckedDocVersions.Count > 0 ? DVISearchList : _MyDocVersion == null ? null : _MyDocVersion.VersionID.ToString();
      if (cbxTranVersion.Tag != null) cbxTranFormatFillIn(cbxTranVersion.Tag.ToString());
    }

    private void cbxTranFormatFillIn(string vid)
    {
      // Only the first ID of a comma-separated list is parsed. For example, "12,40" yields 12.
      vid = (vid.IndexOf(",") < 0) ? vid : vid.Substring(0, cbxTranVersion.Tag.ToString().IndexOf(","));
      DocVersionInfo dvi = DocVersionInfo.Get(int.Parse(vid));
      // The Formats box shows the format the types below are read from.
      cbxTranVersion.Items.Clear();
      // Add returns the new item's index, so the single format name is also selected.
      cbxTranVersion.SelectedIndex = cbxTranVersion.Items.Add(dvi.ActiveFormat.Name);

      // Entries 0 to MaxIndex-1 are added with every "?." removed from their menu and format text.
      // Because "All" sits at index 0, combo index i+1 maps to list entry i.
      TransTypeList ttl = dvi.ActiveFormat.PlantFormat.FormatData.TransData.TransTypeList;
      cbxTranFormat.Items.Clear();
      cbxTranFormat.Items.Add("All");
      for (int i = 0; i < ttl.MaxIndex; i++)
        cbxTranFormat.Items.Add(
           new TransItem(
              ttl[i].TransMenu.Replace("?.", ""),
                 ttl[i].TransFormat.Replace("?.", "")));
      cbxTranFormat.SelectedIndex = 0;
      cbxTranCategory.Items.Clear();
      cbxTranCategory.Items.Add("All");
      cbxTranCategory.Items.Add("Internal");
      cbxTranCategory.Items.Add("External");
      cbxTranCategory.Items.Add("Outside");
      cbxTranCategory.SelectedIndex = 0;
    }

    private void xpSetToSearch_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
    {
      buildSetToSearchPanelTitle();
    }

    private void buildSetToSearchPanelTitle()
    {
      // Zero checked sets means every set is searched. Either way, searching stays enabled.
      if (lstCheckedDocVersions.Count == 0)
      {
        xpSetToSearch.TitleText = string.Format("All Procedure Sets Selected");
        xpSetToSearch.TitleStyle.BackColor1.Color = Color.PapayaWhip;
        btnSearch.Enabled = true;
        tabSearchTypes.Enabled = true;
      }
      else
      {
        xpSetToSearch.TitleText = string.Format("{0} Procedure Sets Selected", lstCheckedDocVersions.Count);
        xpSetToSearch.TitleStyle.BackColor1.Color = Color.PapayaWhip;
        btnSearch.Enabled = true;
        tabSearchTypes.Enabled = true;
      }

    }

    private void advTreeProcSets_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
    {
      Node SelectedNode = advTreeProcSets.SelectedNode;
      // Selecting a checked set loads its step types only while the step tree holds a single node,
      // such as the placeholder, so an already filled tree is left alone.
      if (advTreeStepTypes.Nodes.Count == 1 && SelectedNode.Checked)
      {
        if (SelectedNode.Tag is DocVersionInfo)
        {
          Mydocversion = (DocVersionInfo)SelectedNode.Tag;
          StartAdvTreeStepTypesFillIn();
        }
      }
    }

    private void advTreeStepTypes_AfterCheck(object sender, AdvTreeCellEventArgs e)
    {
      xpStepTypes.TitleStyle.BackColor1.Color = saveXpStepTypeTitleColor;

      Node SelectedNode = advTreeStepTypes.SelectedNode;
      // A node without a StepData tag stands for accessory sections. It is recorded as index 0
      // with a fixed label.
      StepData sd = (StepData)SelectedNode.Tag;

      if (SelectedNode.Checked)
      {
        SelectedNode.Style = NodeStyles.Apple;
        if (sd == null)
        {
          if (!lstCheckedStepTypesStr.Contains("Accessory Sections"))
          {
            lstCheckedStepTypes.Add(0);
            lstCheckedStepTypesStr.Add("Accessory Sections");
          }
        }
        else
        {
          // Duplicates are detected by display text, not by index. The index and text lists are
          // appended together so they stay parallel.
          if (!lstCheckedStepTypesStr.Contains(advTreeStepTypes.SelectedNode.Text))
          {
            lstCheckedStepTypes.Add(sd.Index.Value);
            lstCheckedStepTypesStr.Add(advTreeStepTypes.SelectedNode.Text);
          }
        }
      }
      else
      {
        SelectedNode.Style = null;
        if (sd == null)
        {
          lstCheckedStepTypesStr.Remove("Accessory Sections");
          // List.Remove drops only the first matching value from each list.
          lstCheckedStepTypes.Remove(0);
        }
        else
        {
          lstCheckedStepTypes.Remove(sd.Index.Value);
          lstCheckedStepTypesStr.Remove(advTreeStepTypes.SelectedNode.Text);
        }
      }
      buildStepTypePannelTitle();
    }

    private void xpStepTypes_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
    {
      buildStepTypePannelTitle();
    }

    private void buildStepTypePannelTitle()
    {
      if (lstCheckedStepTypes.Count == 0)
      {
        // With nothing checked and the panel expanded, focus and cell selection go to Nodes[0].
        // That node exists because ResetStepTypes or the tree fill created it.
        if (xpStepTypes.Expanded)
        {
          xpStepTypes.TitleText = "Select Step Elements To Search";
          advTreeStepTypes.Focus();
          advTreeStepTypes.Nodes[0].SelectedCell = advTreeStepTypes.Nodes[0].Cells[0];
        }
        else
          xpStepTypes.TitleText = "Click Here To Search By Step Element";
        xpStepTypes.TitleStyle.BackColor1.Color = saveXpStepTypeTitleColor;
      }
      else
      {
        // Pluralises the count: 1 gives "1 Step Element Selected", 3 gives "3 Step Elements
        // Selected".
        xpStepTypes.TitleText = string.Format("{0} Step Element{1} Selected", lstCheckedStepTypes.Count,
            lstCheckedStepTypes.Count > 1 ? "s" : "");
        xpStepTypes.TitleStyle.BackColor1.Color = Color.PapayaWhip;
      }
    }
    private void btnSym_Click(object sender, EventArgs e)
    {
      ButtonItem btn = (ButtonItem)sender;
      // The annotation box is checked before the text box. If neither has focus, nothing is
      // inserted. Assigning SelectedText replaces the selection or inserts at the caret.
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = btn.Text;
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = btn.Text;
    }

    private void cmFndTxtInsHardSp_Click(object sender, EventArgs e)
    {
      // Inserts a non-breaking space (U+00A0) into the focused box.
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = "\u00A0";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = "\u00A0";
    }


    public void SetupContextMenu()
    {
      galSymbols.SubItems.Clear();
      // Without a current set, symbols come from the base format.
      FormatData fd = _MyDocVersion != null ? _MyDocVersion.ActiveFormat.PlantFormat.FormatData :
                      FormatInfo.PROMSBaseFormat.FormatData;
      // A missing symbol list returns silently, while an empty one shows a message.
      if (fd == null || fd.SymbolList == null)
        return;
      SymbolList sl = fd.SymbolList;
      if (sl == null || sl.Count <= 0)
      {
        MessageBox.Show("No symbols are available, check with administrator");
        return;
      }

      foreach (Symbol sym in sl)
      {
        ButtonItem btn = new ButtonItem();
        // The button shows the symbol's character built from its Unicode code, and Tag keeps the
        // code as text. btnSym_Click inserts the button's Text.
        btn.Text = string.Format("{0}", (char)sym.Unicode);
        btn.Name = "btnCM" + sym.Unicode;
        btn.Tooltip = sym.Desc;
        btn.Tag = string.Format("{0}", sym.Unicode);
        btn.FontBold = true;
        btn.Click += new EventHandler(btnSym_Click);
        galSymbols.SubItems.Add(btn);
      }
    }

    private void cmFndTxtCut_Click(object sender, EventArgs e)
    {
      Clipboard.Clear();
      // Takes the selection from the annotation box if it has focus, otherwise from the text box.
      // The clipboard is replaced first, and the selection is then removed only from the focused
      // box.
      DataObject dataObj = new DataObject(DataFormats.Text,
         cbxTextSearchAnnotation.Focused ? cbxTextSearchAnnotation.SelectedText : cbxTextSearchText.SelectedText);
      Clipboard.SetDataObject(dataObj);
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = "";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = "";
    }

    private void cmFndTxtCopy_Click(object sender, EventArgs e)
    {
      DataObject dataObj = new DataObject(DataFormats.Text,
         cbxTextSearchAnnotation.Focused ? cbxTextSearchAnnotation.SelectedText : cbxTextSearchText.SelectedText);
      // The clipboard is written only while one of the two boxes has focus.
      if (cbxTextSearchText.Focused || cbxTextSearchAnnotation.Focused)
      {
        Clipboard.Clear();
        Clipboard.SetDataObject(dataObj);
      }
    }

    private void cmFndTxtPaste_Click(object sender, System.EventArgs e)
    {
      IDataObject dataObj = Clipboard.GetDataObject();
      // Pastes only when the clipboard holds data in text format.
      if (dataObj.GetDataPresent(DataFormats.Text))
        if (cbxTextSearchAnnotation.Focused)
          cbxTextSearchAnnotation.SelectedText = Clipboard.GetText();
        else if (cbxTextSearchText.Focused)
          cbxTextSearchText.SelectedText = Clipboard.GetText();
    }
    private void btnCMIFindText_PopupOpen(object sender, PopupOpenEventArgs e)
    {
      // Opening the menu moves focus to the active tab's box, so the menu's focus-based insertions
      // land there.
      if (tabAnnotationSearch.IsSelected)
      {
        if (!cbxTextSearchAnnotation.Focused)
          cbxTextSearchAnnotation.Focus();
      }
      else if (tabStepTypeSearch.IsSelected)
      {
        if (!cbxTextSearchText.Focused)
          cbxTextSearchText.Focus();
      }
    }

    private void buttonItem2_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = "*";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = "*";
    }

    private void buttonItem3_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = "?";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = "?";
    }

    private void buttonItem4_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = "?*";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = "?*";
    }

    private void cbxBooleanTxtSrch_CheckedChanged(object sender, EventArgs e)
    {
      // Boolean mode swaps the visibility of sub-items 2 and 3 under the menu's second item. It
      // also disables the case-sensitive and RO text options; plain mode reverses all of this.
      if (cbxBooleanTxtSrch.Checked)
      {
        gpSrchText.Style.BackColor = Color.Orange;
        btnCMIFindText.SubItems[1].SubItems[2].Visible = false;
        btnCMIFindText.SubItems[1].SubItems[3].Visible = true;
        cbxCaseSensitive.Enabled = false;
        cbxIncROTextSrch.Enabled = false;
      }
      else
      {
        gpSrchText.Style.BackColor = Color.Yellow;
        btnCMIFindText.SubItems[1].SubItems[2].Visible = true;
        btnCMIFindText.SubItems[1].SubItems[3].Visible = false;
        cbxCaseSensitive.Enabled = true;
        cbxIncROTextSrch.Enabled = true;
      }
    }

    private void cbxBooleanAnoTxtSrch_CheckedChanged(object sender, EventArgs e)
    {
      // Performs the same menu swap as the text-search handler but leaves the case option enabled.
      if (cbxBooleanAnoTxtSrch.Checked)
      {
        gpSrchAnnoText.Style.BackColor = Color.Orange;
        btnCMIFindText.SubItems[1].SubItems[2].Visible = false;
        btnCMIFindText.SubItems[1].SubItems[3].Visible = true;
      }
      else
      {
        gpSrchAnnoText.Style.BackColor = Color.Yellow;
        btnCMIFindText.SubItems[1].SubItems[2].Visible = true;
        btnCMIFindText.SubItems[1].SubItems[3].Visible = false;
      }
    }
    private void btnAND_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = " AND ";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = " AND ";
    }
    private void btnOR_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = " OR ";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = " OR ";
    }
    private void btnNOT_Click(object sender, EventArgs e)
    {
      if (cbxTextSearchAnnotation.Focused)
        cbxTextSearchAnnotation.SelectedText = " NOT ";
      else if (cbxTextSearchText.Focused)
        cbxTextSearchText.SelectedText = " NOT ";
    }
    private void tabAnnotationSearch_Click(object sender, EventArgs e)
    {
      cbxAnnoTypes.Focus();
      // Re-applies the annotation tab's color and menu-item visibility, since the text tab's
      // handler may have changed the shared items.
      cbxBooleanAnoTxtSrch_CheckedChanged(sender, e);
    }
    private void btnClearSearchResults_Click(object sender, EventArgs e)
    {
      // Unbinding the list, then dropping the results, lets DisplayResults redraw an empty list.
      lbSrchResults.DataSource = null;
      _SearchResults = null;
      DisplayResults();
    }
    private void btnLoadSearchResults_Click(object sender, EventArgs e)
    {
      if (ofdSearchResults.ShowDialog(this) == DialogResult.OK)
      {
        lbSrchResults.DataSource = null;
        lbSrchResults.Items.Clear();
        toolTip1.SetToolTip(lbSrchResults, null);
        this.Cursor = Cursors.WaitCursor;
        // SearchResults is replaced with the list for content ID 0, and the file's items are
        // appended to it below.
        SearchResults = ItemInfoList.GetByContentID(0);
        int i = ofdSearchResults.FilterIndex;
        // FilterIndex is 1-based and follows the file type chosen in the dialog. Only the first
        // filter reads XML.
        switch (i)
        {
          case 1: //xml file
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document resolves no external references while loading.
            doc.XmlResolver = null;
            doc.Load(ofdSearchResults.FileName);
            // The criteria index selects which tab's controls are restored: 0 for step-type text
            // search, 1 for annotation search.
            int idx = int.Parse(doc.SelectSingleNode("search/criteria/@index").InnerText);
            switch (idx)
            {
              case 0: //Text search from Step Type
                cbxTextSearchText.Text = doc.SelectSingleNode("search/criteria/@text").InnerText;
                cbxCaseSensitive.Checked = bool.Parse(doc.SelectSingleNode("search/criteria/@case").InnerText);
                cbxIncROTextSrch.Checked = bool.Parse(doc.SelectSingleNode("search/criteria/@ro").InnerText);
                tabSearchTypes.SelectedTab = tabStepTypeSearch;
                cmbResultsStyle.Text = doc.SelectSingleNode("search/results/@style").InnerText;
                XmlNodeList xnl = doc.SelectNodes("search/results/item");
                foreach (XmlNode xn in xnl)
                {
                  // Each item's id attribute is looked up and appended in file order. int.Parse
                  // throws on a non-numeric id.
                  int id = int.Parse(xn.Attributes.GetNamedItem("id").InnerText);
                  ItemInfo ii = ItemInfo.Get(id);
                  SearchResults.AddItemInfo(ii);
                }
                break;
              case 1: //Annotation search
                cbxAnnoTypes.Text = doc.SelectSingleNode("search/criteria/@type").InnerText;
                cbxTextSearchAnnotation.Text = doc.SelectSingleNode("search/criteria/@text").InnerText;
                cbxCaseSensitiveAnnoText.Checked = bool.Parse(doc.SelectSingleNode("search/criteria/@case").InnerText);
                tabSearchTypes.SelectedTab = tabAnnotationSearch;
                cmbResultsStyle.Text = doc.SelectSingleNode("search/results/@style").InnerText;
                XmlNodeList xnl1 = doc.SelectNodes("search/results/item");
                foreach (XmlNode xn in xnl1)
                {
                  int id = int.Parse(xn.Attributes.GetNamedItem("id").InnerText);
                  ItemInfo ii = ItemInfo.Get(id);
                  SearchResults.AddItemInfo(ii);
                }
                break;
              case 2:
                break;
            }
            break;
          case 2:
            break;
          case 3:
            break;
          case 4:
            break;
        }
        // Shows the loaded results, then restores the default cursor.
        DisplayResults();
        this.Cursor = Cursors.Default;
      }
    }
  }
}
