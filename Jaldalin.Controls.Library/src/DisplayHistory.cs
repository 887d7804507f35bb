/*
 * Shows the change history of the procedure and of the item being edited, and restores earlier
 * versions from it. Setting MyEditItem sets MyItemInfo, which in turn sets MyProcedureInfo.
 * UpdateHistory fills the tvAudits tree with the current item's annotation, content and
 * deleted-item audits. WalkProcedure fills lbChanges with procedure-wide audits newer than
 * MyRevDate and caches the lists that the report buttons pass on. The RefreshRequired flag is set
 * whenever the rev date or unit changes or a restore runs, and it decides whether WalkProcedure
 * must run again; the setters and the list's VisibleChanged handler only walk while lbChanges is
 * visible. Selecting a tree node previews the audit according to the type of its Tag, and Restore
 * dispatches on that same Tag type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;
using System.Text.RegularExpressions;
using System.IO;

namespace Jaldalin.Controls.Library
{
  public partial class DisplayHistory : UserControl
  {
    /// <summary>
    /// Both report events carry a PDF path under the temporary folder, the procedure, and the audit
    /// lists cached by the last WalkProcedure; producing the report is left to subscribers.
    /// </summary>
    public event DisplayHistoryReportEvent ChronologyPrintRequest;
    public event DisplayHistoryReportEvent SummaryPrintRequest;
    /// <summary>
    /// Each On helper raises its event only when a handler is attached, so with no subscribers the
    /// request is dropped.
    /// </summary>
    private void OnChronologyPrintRequest(DisplayHistoryReportEventArgs args) { if (ChronologyPrintRequest != null) ChronologyPrintRequest(this, args); }
    private void OnSummaryPrintRequest(DisplayHistoryReportEventArgs args) { if (SummaryPrintRequest != null) SummaryPrintRequest(this, args); }

    /// <summary>
    /// Raised with the audit's ItemID when a change in lbChanges is picked, so a subscriber can act
    /// on that item.
    /// </summary>
    public event DisplayHistoryEvent HistorySelectionChanged;
    private void OnHistorySelectionChanged(DisplayHistoryEventArgs args) { if (HistorySelectionChanged != null) HistorySelectionChanged(this, args); }

    /// <summary>
    /// Raised after an item restore with the re-fetched ItemInfo; AnnotationRestored likewise
    /// carries the restored annotation and the item it belongs to.
    /// </summary>
    public event ItemRestoredHandler ItemRestored;
    private void OnItemRestored(ItemInfo restoredItemInfo) { if (ItemRestored != null) ItemRestored(restoredItemInfo); }
    public event AnnotationRestoredHandler AnnotationRestored;
    private void OnAnnotationRestored(AnnotationInfo restoredAnnotationInfo, ItemInfo currentItem) { if (AnnotationRestored != null) AnnotationRestored(restoredAnnotationInfo, currentItem); }

    /// <summary>
    /// Chronology and summary content audits and the annotation audits from the last WalkProcedure,
    /// kept so the report buttons can hand them out without querying again.
    /// </summary>
    ContentAuditInfoList _ChronologyAuditList, _SummaryAuditList;
    AnnotationAuditInfoList _AnnotationList;
    public ProcedureInfo MyProcedureInfo
    {
      get { return _MyProcedureInfo; }
      set
      {
        // Setting a procedure with the same ItemID is a no-op, so moving between items of one
        // procedure does not reset MyRevDate to DTS or force a new walk.
        if (value != null && _MyProcedureInfo != null && value.ItemID == _MyProcedureInfo.ItemID) return;
        _MyProcedureInfo = value;
        // Clearing to null leaves the rev date and the refresh flag as they were.
        if (value == null) return; 

        // default MyRevDate to last change for this procedure pkg, but we can override after 
        // MyEditItem is set from the parent form
        SetRevDate(MyProcedureInfo.DTS);

        // we need to refresh the revchanges when the proc info is set (summary and chronology)
        if (_MyProcedureInfo != null && RefreshRequired && lbChanges.Visible) WalkProcedure();
      }
    }
    /// <summary>
    /// Every rev date change made through here marks the change list stale; assigning MyRevDate
    /// directly does not set RefreshRequired.
    /// </summary>
    private void SetRevDate(DateTime dts)
    {
      MyRevDate = dts;
      RefreshRequired = true;
    }
    ProcedureInfo _MyProcedureInfo = null;
    public ItemInfo MyItemInfo
    {
      get { return _MyItemInfo; }
      set
      {
        // Reselecting an item with the same ItemID returns early, so the tree is not rebuilt for
        // it.
        if (value != null && _MyItemInfo != null && value.ItemID == _MyItemInfo.ItemID) return;
        _MyItemInfo = value;
        if (_MyItemInfo != null)
        {
          // The procedure setter may already walk the procedure and clear RefreshRequired, in
          // which case the check below skips a second walk. A null item hides the whole control.
          MyProcedureInfo = _MyItemInfo.MyProcedure;
          this.Visible = true;
          UpdateHistory();
          if (lbChanges.Visible && RefreshRequired) WalkProcedure();
        }
        else this.Visible = false;
      }
    }
    public EditItem MyEditItem
    {
      get { return _MyEditItem; }
      set
      {
        // The item is taken from the EditItem, so setting MyEditItem drives MyItemInfo and,
        // through it, MyProcedureInfo.
        _MyEditItem = value;
        if (value != null)
          MyItemInfo = value.MyItemInfo;
        else
          MyItemInfo = null;
      }
    }

    /// <summary>
    /// Rebuilds both tabs on demand: the change list only when it is stale, the item tree every
    /// time. With no edit item the control hides itself and nothing is rebuilt.
    /// </summary>
    public void RefreshList()
    {
      if (MyEditItem == null)
        this.Visible = false;

      if (this.Visible)
      {
        // Get the list of changes if required (since last refresh)
        if (RefreshRequired) WalkProcedure();
        // Update the other tab with the selected item history
        UpdateHistory();
      }
    }
    public DisplayHistory()
    {
      InitializeComponent();
      // FormatFont is cleared after InitializeComponent, overriding the designer's 8.25-point
      // font. RefreshRequired starts true so that the first visible walk fills the list.
      myRTB.FormatFont = null;
      RefreshRequired = true;
    }

    /// <summary>
    /// A value above 0 is a unit number that is written into the config's SelectedSlave; 0 or less
    /// takes the base path below. -1 is the initial value of the field.
    /// </summary>
    public int ApplDisplayMode
    {
      get { return _ApplDisplayMode; }
      set
      {
        // Without a procedure the value is not stored, so the mode stays as it was, for example
        // -1, and lbChanges_VisibleChanged will try again later.
        if (MyProcedureInfo == null)
          return;
        _ApplDisplayMode = value;
        RefreshRequired = true;
        // For a unit, the rev date is that unit's Print_RevDate, read after selecting the unit in
        // the config, or the procedure DTS when the unit has no date.
        if (_ApplDisplayMode > 0)
        {
          MyProcedureInfo.MyProcedure.MyContent.RefreshContentDetails();
          ProcedureConfig config = MyProcedureInfo.MyConfig as ProcedureConfig;
          config.SelectedSlave = value; // Need to save Print_RevDate into unit config
          if (config.Print_RevDate == null || config.Print_RevDate == string.Empty)
            SetRevDate(MyProcedureInfo.DTS); // no change bar so default it!
          else
            SetRevDate(DateTime.Parse(config.Print_RevDate));
        }
        else
        {
          // In base view with several units, the rev date becomes the earliest unit Print_RevDate
          // that is later than the procedure DTS. Example with DTS 10 and unit dates 30 and 20: 30
          // replaces MaxValue, then 20 replaces 30, giving 20. A unit with no date pins the result
          // to DTS, because no date later than DTS can then be smaller. If every date is at or
          // before DTS, MaxValue is kept.
          if (MyProcedureInfo.MyDocVersion.DocVersionConfig.Unit_Count > 1)
          {
            DateTime FirstChangeAfterBase = DateTime.MaxValue;
            for (int i = 1; i <= MyProcedureInfo.MyDocVersion.DocVersionConfig.Unit_Count; i++)
            {
              ProcedureConfig config = MyProcedureInfo.MyConfig as ProcedureConfig;
              // Each pass switches the config's SelectedSlave, so after the loop it is left at the
              // last unit.
              config.SelectedSlave = i;
              // Need to save Print_RevDate into unit config
              if (config.Print_RevDate != null && config.Print_RevDate != string.Empty)
              {
                // Save the earliest Print_RevDate that is after the changes exist for the base procedure
                if (DateTime.Parse(config.Print_RevDate) < FirstChangeAfterBase && DateTime.Parse(config.Print_RevDate) > MyProcedureInfo.DTS)
                  FirstChangeAfterBase = DateTime.Parse(config.Print_RevDate);
              }
              else
                FirstChangeAfterBase = MyProcedureInfo.DTS; // there's a change but it's never been printed, use base - happens when you go from base to applic right away
            }
            SetRevDate(FirstChangeAfterBase);
          }
          else
          {
            // For a single unit in base view, a Print_RevDate that cannot be parsed falls back to
            // the procedure's ChangeBarDate rather than to DTS.
            ProcedureConfig config = MyProcedureInfo.MyConfig as ProcedureConfig;
            if (config.Print_RevDate == null || config.Print_RevDate == string.Empty)
              SetRevDate(MyProcedureInfo.DTS); // no change bar so default it!
            else
            {
              DateTime printRev;
              if (DateTime.TryParse(config.Print_RevDate, out printRev))
                SetRevDate(printRev);
              else
              {
                SetRevDate(MyProcedureInfo.ChangeBarDate);
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Changes shown in lbChanges must be later than this date. The setter only stores the value;
    /// SetRevDate also flags the list for rebuilding.
    /// </summary>
    public DateTime MyRevDate      // requires reinit of ContentAuditInfoList
    {
      get { return _MyRevDate; }
      set
      {
        _MyRevDate = value;
      }
    }
    /// <summary>
    /// Stays -1 until a mode is chosen; lbChanges_VisibleChanged turns it into 0 (base view) once a
    /// procedure is set.
    /// </summary>
    private int _ApplDisplayMode = -1;
    /// <summary>
    /// True when lbChanges no longer matches the procedure, rev date or unit; only a completed
    /// WalkProcedure clears it.
    /// </summary>
    private bool RefreshRequired = false;

    private void lbChanges_VisibleChanged(object sender, EventArgs e)
    {
      // The first time the list is shown, the mode is set to 0. This also computes MyRevDate from
      // the unit configs before the walk below runs.
      if (ApplDisplayMode == -1)
      {
        ApplDisplayMode = 0;
      }
      if (lbChanges.Visible && RefreshRequired)
        WalkProcedure();
    }

    private void lbChanges_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lbChanges.SelectedIndex > -1)
      {
        ContentAuditInfo cai = lbChanges.SelectedItem as ContentAuditInfo;
        if (cai != null)
        {
          // Selecting a content audit of a deleted item only shows a warning and raises no event.
          if (cai.DeleteStatus > 0)
            MessageBox.Show("This item has been deleted.","Deleted Item",MessageBoxButtons.OK,MessageBoxIcon.Warning);
          else
          {
            // Any exception thrown by a HistorySelectionChanged handler is reported with the same
            // deleted-item warning.
            try
            {
              OnHistorySelectionChanged(new DisplayHistoryEventArgs(cai.ItemID));
            }
            catch (Exception)
            {
              MessageBox.Show("This item has been deleted.","Deleted Item",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
          }
        }
        else
        {
          // Anything in the list that is not a content audit is taken to be an annotation audit.
          AnnotationAuditInfo annAudit = lbChanges.SelectedItem as AnnotationAuditInfo;
          OnHistorySelectionChanged(new DisplayHistoryEventArgs(annAudit.ItemID));
        }
      }
    }
    /// <summary>
    /// Rebuilds the Change Details tree for MyItemInfo and clears the preview and the Restore
    /// button, since the old selection is gone. Top-level group nodes are created lazily, so a
    /// group appears only when it gets a child. Each leaf's Tag holds its audit object, which
    /// DisplayTagRTF and btnRestore_Click read.
    /// </summary>
    private void UpdateHistory()
    {
      this.Cursor = Cursors.WaitCursor;

      btnRestore.Enabled = false;
      myRTB.Clear();
      myVFG.Clear();
      myPicBox.Image = null;
      tvAudits.Nodes.Clear();
      if (MyItemInfo == null) // No selected item
      {
        this.Cursor = Cursors.Default;
        return;
      }

      // just in case?
      MyItemInfo.RefreshItemAnnotations();

      TreeNode tn = null;
      // Start by looking for the annotation changes
      AnnotationAuditInfoList annotationAudits = AnnotationAuditInfoList.GetByItemID(MyItemInfo.ItemID);
      // Each deleted annotation of the item goes under a new node named for its annotation type,
      // so two deleted audits of one type produce two type nodes.
      foreach (AnnotationAuditInfo annAudit in annotationAudits)
      {
        if (annAudit.DeleteStatus > 0)
        {
          if (tn == null)
            tn = tvAudits.Nodes.Add("Deleted Annotations");
          AnnotationTypeInfo annType = AnnotationTypeInfo.Get(annAudit.TypeID);
          TreeNode typeNode = tn.Nodes.Add(annType.Name);
          TreeNode annNode = typeNode.Nodes.Add(annAudit.ListString());
          annNode.Tag = annAudit;
        }
      }

      // Now look for other changes to annotations
      TreeNode an = null;
      // For each live annotation, audits with the same DTS as the annotation are skipped and the
      // others are listed under one node per annotation.
      if (MyItemInfo.ItemAnnotationCount > 0)
      {
        foreach (AnnotationInfo annInfo in MyItemInfo.ItemAnnotations)
        {
          TreeNode annNode = null;
          annotationAudits = AnnotationAuditInfoList.GetByAnnotationID(annInfo.AnnotationID);
          foreach (AnnotationAuditInfo annAudit in annotationAudits)
          {
            if (annAudit.DTS != annInfo.DTS)
            {
              if (an == null)
                an = tvAudits.Nodes.Add("Annotation History");
              if (annNode == null)
                annNode = an.Nodes.Add(string.Format("{0} - {1}", annInfo.MyAnnotationType.Name, annInfo.SearchText));
              TreeNode auditNode = annNode.Nodes.Add(annAudit.ToString());
              auditNode.Tag = annAudit;
            }
          }
        }
      }

      // Now lets find the text/picture changes
      TreeNode tnChanges = null;
      if (MyItemInfo == null)
        return;
      // Content audits are fetched relative to the procedure's DTS, and contentInfo supplies the
      // live DTS so that the current version can be skipped.
      ContentAuditInfoList contentAudits = ContentAuditInfoList.Get(MyItemInfo.ContentID, MyItemInfo.MyProcedure.DTS);
      ContentInfo contentInfo = ContentInfo.Get(MyItemInfo.ContentID);
      foreach (ContentAuditInfo contentAudit in contentAudits)
      {
        if (contentAudit.DeleteStatus == 0)
        {
          // For Type 20008 the grid audits of the content are listed in place of the content
          // audit. The break then ends the whole loop over contentAudits, so no later content
          // audit is listed.
          if (contentAudit.Type == 20008)
          {
            GridAuditInfoList gridAudits = GridAuditInfoList.Get(contentAudit.ContentID);
            foreach (GridAuditInfo gridAudit in gridAudits)
            {
              if (gridAudit.DeleteStatus == 0)
              {
                if (tnChanges == null) tnChanges = tvAudits.Nodes.Add("Content Changes");
                TreeNode contentNode = tnChanges.Nodes.Add(gridAudit.ToString());
                contentNode.Tag = gridAudit;
              }
            }
            break; // added to prevent multiple restores when content changed from Grid to Grapic
          }
          // Types 20036 to 20039 do the same with image audits, again ending the loop after the
          // first such audit.
          if ((contentAudit.Type == 20036) ||
            (contentAudit.Type == 20037) ||
            (contentAudit.Type == 20038) ||
            (contentAudit.Type == 20039))
          {
            ImageAuditInfoList imageAudits = ImageAuditInfoList.Get(contentAudit.ContentID);
            foreach (ImageAuditInfo imageAudit in imageAudits)
            {
              if (imageAudit.DeleteStatus == 0)
              {
                if (tnChanges == null) tnChanges = tvAudits.Nodes.Add("Content Changes");
                TreeNode imageNode = tnChanges.Nodes.Add(imageAudit.ToString());
                imageNode.Tag = imageAudit;
              }
            }
            break;
          }
          // Other audits are listed unless their DTS equals the live content's DTS.
          if (contentAudit.DTS != contentInfo.DTS)
          {
            if (tnChanges == null) tnChanges = tvAudits.Nodes.Add("Content Changes");
            TreeNode contentNode = tnChanges.Nodes.Add(contentAudit.ListString());
            contentNode.Tag = contentAudit;
          }
        }
      }

      TreeNode deletedItems = null;
      // Every audit returned for the item is listed as a deleted item; no DeleteStatus filter is
      // applied here.
      ItemAuditInfoList itemAudits = ItemAuditInfoList.Get(MyItemInfo.ItemID);
      foreach (ItemAuditInfo itemAudit in itemAudits)
      {
        if (deletedItems == null)
          deletedItems = tvAudits.Nodes.Add("Deleted Items");
        TreeNode itemNode = deletedItems.Nodes.Add(itemAudit.ToString());
        itemNode.Tag = itemAudit;
      }

      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Rebuilds lbChanges for the whole procedure and caches the lists for the reports. When
    /// ApplDisplayMode is above 0 the unit-specific lists for that unit are queried; otherwise the
    /// plain lists are used, and all are bounded by ChangeBarDate. A ParentForm is needed for the
    /// cursor calls. RefreshRequired is cleared only after a procedure has actually been walked.
    /// </summary>
    void WalkProcedure()
    {
      this.ParentForm.Cursor = Cursors.WaitCursor;
      // Processes pending messages so the wait cursor is shown before the queries block the UI
      // thread.
      Application.DoEvents();
      lbChanges.Items.Clear();

      if (MyProcedureInfo == null)
      {
        this.ParentForm.Cursor = Cursors.Default;
        // With no procedure the list is empty, so this disables both report buttons.
        btnViewChronologyReport.Enabled = btnViewSummaryReport.Enabled = lbChanges.Items.Count > 0;
        return;
      }
      ContentAuditInfoList contentAuditInfoListChronology, contentAuditInfoListSummary;
      AnnotationAuditInfoList annAuditListChronology;
      if (ApplDisplayMode > 0)
      {
        contentAuditInfoListChronology = ContentAuditInfoList.GetChronologyByUnit(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, false, ApplDisplayMode, MyProcedureInfo.ChangeBarDate);
        contentAuditInfoListSummary = ContentAuditInfoList.GetSummaryByUnit(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, false, ApplDisplayMode, MyProcedureInfo.ChangeBarDate);
        annAuditListChronology = AnnotationAuditInfoList.GetChronologyByUnit(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, ApplDisplayMode, MyProcedureInfo.ChangeBarDate);
      }
      else // do it the old way
      {
        contentAuditInfoListChronology = ContentAuditInfoList.GetChronology(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, false, MyProcedureInfo.ChangeBarDate);
        contentAuditInfoListSummary = ContentAuditInfoList.GetSummary(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, false, MyProcedureInfo.ChangeBarDate);
        annAuditListChronology = AnnotationAuditInfoList.GetChronology(MyProcedureInfo.ItemID, MyProcedureInfo.ItemID, MyProcedureInfo.ChangeBarDate);
      }
      _ChronologyAuditList = contentAuditInfoListChronology;
      _SummaryAuditList = contentAuditInfoListSummary;
      _AnnotationList = annAuditListChronology;
      foreach (ContentAuditInfo caiChron in contentAuditInfoListChronology)
      {
        // Rules/Logic for these checks, they have to be after the revision date,
        // either on the date the item was changed or on the date an activity
        // was assigned to the item.
        if (caiChron.DTS > MyRevDate || caiChron.ActionWhen > MyRevDate)
        {
          string path = FixPath(caiChron.Path);

          lbChanges.Items.Add(caiChron);
        }
      }
      // Annotation audits are added after all content audits, so they appear at the end of the
      // list, and they are filtered on DTS only.
      foreach (AnnotationAuditInfo annAudit in annAuditListChronology)
      {
        string path = string.Empty;
        foreach (ContentAuditInfo caiChron in contentAuditInfoListChronology)
        {
          if (caiChron.ContentID == annAudit.IContentID)
          {
            path = FixPath(caiChron.Path);
            break;
          }
        }
        if (path == string.Empty)
        {
          ItemInfo I = annAudit.MyItemInfo;
          if (I != null) path = FixPath(I.SearchPath);
        }

        if (annAudit.DTS > MyRevDate)
          lbChanges.Items.Add(annAudit);
      }
      this.ParentForm.Cursor = Cursors.Default;
      // Reports are offered only when at least one change passed the rev date filter.
      btnViewChronologyReport.Enabled = btnViewSummaryReport.Enabled = lbChanges.Items.Count > 0;
      RefreshRequired = false;
    }

    /// <summary>
    /// Turns a stored path into display text. The regex removes everything up to and including the
    /// first \x07 that has at least two characters before it. A path that is empty after that step
    /// makes itempath[0] throw.
    /// </summary>
    private static string FixPath(string path)
    {
      string itempath = Regex.Replace(path, "^..+?\x07", ""); // remove leading [(pdf#)?|1520281567(itemid)]\x07
      // In C#, "\x0011" is the single character U+0011. Every occurrence is replaced the same way,
      // chosen by whether the path now starts with that character.
      itempath = itempath.Replace("\x0011", itempath[0] == 17 ? "" : " - "); // null rev becomes "", other than null rev becomes " - "
      itempath = itempath.Replace("\\u8209?", "-"); // and non breaking hyphen is shown as hyphen
      itempath = itempath.Replace("\\u9586?", @"\"); // and box drawing backslash is shown as backslash
      return itempath;
    }

    /// <summary>
    /// RefreshList runs first so the cached lists match the current rev date and unit. The doc
    /// version's SelectedSlave is set to the display mode before the request. With PDFNumber "P1",
    /// the file is TemporaryFolder\P1 Chronology of Changes.pdf.
    /// </summary>
    private void btnViewChronologyReport_Click(object sender, EventArgs e)
    {
      RefreshList();
      MyItemInfo.MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = ApplDisplayMode;
      OnChronologyPrintRequest(new DisplayHistoryReportEventArgs(ObvolorSettings.TemporaryFolder + "\\" + MyItemInfo.MyProcedure.PDFNumber + " Chronology of Changes.pdf", MyItemInfo.MyProcedure, _ChronologyAuditList, _AnnotationList));
    }

    /// <summary>
    /// Works like the chronology report but passes the summary list; both reports pass the same
    /// annotation list.
    /// </summary>
    private void btnViewSummaryReport_Click(object sender, EventArgs e)
    {
      RefreshList();
      MyItemInfo.MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = ApplDisplayMode;
      OnSummaryPrintRequest(new DisplayHistoryReportEventArgs(ObvolorSettings.TemporaryFolder + "\\" + MyItemInfo.MyProcedure.PDFNumber + " Summary of Changes.pdf", MyItemInfo.MyProcedure, _SummaryAuditList, _AnnotationList));
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      RefreshList();
    }

    /// <summary>
    /// Saves the editor's pending contents first, then restores whatever audit the selected node's
    /// Tag holds, but only after Yes in a confirmation dialog; No and Cancel do nothing. Each
    /// completed restore marks the change list stale and rebuilds the tree.
    /// </summary>
    private void btnRestore_Click(object sender, EventArgs e)
    {
      MyEditItem.SaveContents();
      TreeNode tn = tvAudits.SelectedNode;
      if (tn.Tag is ContentAuditInfo)
      {
        ContentAuditInfo contentAudit = (ContentAuditInfo)tn.Tag;
        // Types 21000 through 21009 whose ActionWhat is ORIGINAL, in any letter case, are refused.
        if (contentAudit.Type > 20999 && contentAudit.Type < 21010
          && contentAudit.ActionWhat.ToUpper() == "ORIGINAL")
        {
          MessageBox.Show(this, "Cannot restore original empty or new equation.", "Warning on restore", MessageBoxButtons.OK);
        }
        else
        {
          if (MessageBox.Show(this, "Do you want to restore this content change?", "Confirm Content Change Restore", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            // The RO table update handler is attached only for the duration of the restore and
            // uses the RO FST of the first doc version association. With no associations, null is
            // passed.
            ROFstInfo myFst = null;
            if (MyItemInfo.MyDocVersion.DocVersionAssociations != null)
              myFst = MyItemInfo.MyDocVersion.DocVersionAssociations[0].MyROFst;
            if (myFst != null) myFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
            ContentInfo contentInfo = ContentInfo.RestoreContent(contentAudit, myFst);
            if (myFst != null) myFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
            RefreshRequired = true;
            UpdateHistory();
            myRTB.Clear();
            myVFG.Clear();
            // The current item's tabs, transition text and RO text are refreshed after its content
            // changes.
            MyEditItem.SetAllTabs();
            MyItemInfo.UpdateTransitionText();
            MyItemInfo.UpdateROText();
          }
        }
      }
      if (tn.Tag is ItemAuditInfo)
      {
        ItemAuditInfo itemAudit = (ItemAuditInfo)tn.Tag;

        if (MessageBox.Show(this, string.Format("Do you want to restore this {0}?", itemAudit.ItemType), string.Format("Confirm {0} Restore", itemAudit.ItemType), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          ItemInfo restoredItemInfo = null;
          // Level 2 audits are restored with RestoreItem and placed next to the editor's next item
          // for the restored part's FromType; other levels go through RestoreSibling.
          if (itemAudit.Level == 2) // Is a step
          {
            ROFstInfo myFst = null;
            if (MyItemInfo.MyDocVersion.DocVersionAssociations != null)
              myFst = MyItemInfo.MyDocVersion.DocVersionAssociations[0].MyROFst;
            if (myFst != null) myFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
            restoredItemInfo = MyItemInfo.RestoreItem(itemAudit, myFst);
            if (myFst != null) myFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
            // nextItem is looked up first. The restored info is then re-read as StepInfo,
            // SectionInfo or ProcedureInfo so the editor receives the matching subtype.
            EditItem nextItem = MyEditItem.GetNextItem((E_FromType)restoredItemInfo.ItemParts[0].FromType, restoredItemInfo);
            if (restoredItemInfo.IsStep)
              restoredItemInfo = StepInfo.Get(restoredItemInfo.ItemID);
            else if (restoredItemInfo.IsSection)
              restoredItemInfo = SectionInfo.Get(restoredItemInfo.ItemID);
            else if (restoredItemInfo.IsProcedure)
              restoredItemInfo = ProcedureInfo.Get(restoredItemInfo.ItemID);

            // When a neighbouring item exists, its MyChildRelation picks the insert call, and None
            // inserts nothing.
            if (nextItem != null)
            {
              switch (nextItem.MyChildRelation)
              {
                case ChildRelation.None:
                  break;
                case ChildRelation.After:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
                case ChildRelation.Before:
                  MyEditItem.AddChildBefore(restoredItemInfo, nextItem);
                  break;
                case ChildRelation.RNO:
                  MyEditItem.AddChildRNO(restoredItemInfo, nextItem);
                  break;
              }
            }
            else
            {
              // Without a neighbour, the FromType of the first ItemPart decides: Caution and Note
              // go before, RNO and SupInfo use their own calls, and every other type goes after,
              // each with a null next item.
              switch ((E_FromType)restoredItemInfo.ItemParts[0].FromType)
              {
                case E_FromType.Caution:
                  MyEditItem.AddChildBefore(restoredItemInfo, nextItem);
                  break;
                case E_FromType.Note:
                  MyEditItem.AddChildBefore(restoredItemInfo, nextItem);
                  break;
                case E_FromType.Procedure:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
                case E_FromType.RNO:
                  MyEditItem.AddChildRNO(restoredItemInfo, nextItem);
                  break;
                case E_FromType.Section:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
                case E_FromType.Step:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
                case E_FromType.Table:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
                case E_FromType.SupInfo:
                  MyEditItem.AddChildSupInfo(restoredItemInfo, nextItem);
                  break;
                default:
                  MyEditItem.AddChildAfter(restoredItemInfo, nextItem);
                  break;
              }
            }
          }
          else
          {
            ROFstInfo myFst = null;
            if (MyItemInfo.MyDocVersion.DocVersionAssociations != null)
              myFst = MyItemInfo.MyDocVersion.DocVersionAssociations[0].MyROFst;
            if (myFst != null) myFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
            restoredItemInfo = MyItemInfo.RestoreSibling(itemAudit, myFst);
            if (myFst != null) myFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);

            if (restoredItemInfo.IsStep)
              restoredItemInfo = StepInfo.Get(restoredItemInfo.ItemID);
            else if (restoredItemInfo.IsSection)
              restoredItemInfo = SectionInfo.Get(restoredItemInfo.ItemID);
            else if (restoredItemInfo.IsProcedure)
              restoredItemInfo = ProcedureInfo.Get(restoredItemInfo.ItemID);

            // A Level 0 audit is inserted relative to the current editor item, and any other level
            // relative to the item after it. MyEditItem's own relation picks the call, which is
            // made on ActiveParent.
            EditItem nextItem = (itemAudit.Level == 0) ? MyEditItem : MyEditItem.MyNextEditItem;
            switch (MyEditItem.MyChildRelation)
            {
              case ChildRelation.None:
                break;
              case ChildRelation.After:
                MyEditItem.ActiveParent.AddChildAfter(restoredItemInfo, nextItem);
                break;
              case ChildRelation.Before:
                MyEditItem.ActiveParent.AddChildBefore(restoredItemInfo, nextItem);
                break;
              case ChildRelation.RNO:
                MyEditItem.ActiveParent.AddChildRNO(restoredItemInfo, nextItem);
                break;
              case ChildRelation.SupInfo:
                MyEditItem.ActiveParent.AddChildSupInfo(restoredItemInfo, nextItem);
                break;
            }
            restoredItemInfo.UpdateTransitionText();
            restoredItemInfo.UpdateROText();
          }
          // The shown items beside the restored one read their places again, as after an insert.
          EditItem restoredItem;
          // This happens only when the restored item is already in the step panel's lookup;
          // otherwise sibling places are left as they are.
          if (MyEditItem.MyStepPanel._LookupEditItems.TryGetValue(restoredItemInfo.ItemID, out restoredItem)) EditItem.RefreshPlaces(restoredItem.MySiblings);
          // Tabs are refreshed starting from the previous item when there is one, otherwise from
          // the current item.
          if (MyEditItem.MyPreviousEditItem != null)
            MyEditItem.MyPreviousEditItem.SetAllTabs();
          else
            MyEditItem.SetAllTabs();
          // Subscribers receive the re-fetched subtype, not the raw result of the restore call.
          OnItemRestored(restoredItemInfo);
          RefreshRequired = true;
          UpdateHistory();
          myRTB.Clear();
          myVFG.Clear();
        }
      }
      if (tn.Tag is AnnotationAuditInfo)
      {
        AnnotationAuditInfo annotationAudit = (AnnotationAuditInfo)tn.Tag;
        if (MessageBox.Show(this, "Do you want to restore this annotation?", "Confirm Annotation Restore", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          // Annotation restores do not use the RO FST; subscribers receive the restored annotation
          // and its item.
          AnnotationInfo restoredAnno = AnnotationInfo.RestoreAnnotation(annotationAudit);
          OnAnnotationRestored(restoredAnno, restoredAnno.MyItem);
          RefreshRequired = true;
          UpdateHistory();
          myRTB.Clear();
          myVFG.Clear();
        }
      }
      if (tn.Tag is GridAuditInfo)
      {
        GridAuditInfo gridAudit = (GridAuditInfo)tn.Tag;
        if (MessageBox.Show(this, "Do you want to restore this table?", "Confirm Table Restore", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          // A grid is restored through its parent content audit, looked up by ContentAuditID, with
          // the same RO handler wiring as a content restore.
          ContentAuditInfo contentAudit = ContentAuditInfo.Get(gridAudit.ContentAuditID);
          ROFstInfo myFst = null;
          if (MyItemInfo.MyDocVersion.DocVersionAssociations != null)
            myFst = MyItemInfo.MyDocVersion.DocVersionAssociations[0].MyROFst;
          if (myFst != null) myFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
          ContentInfo contentInfo = ContentInfo.RestoreContent(contentAudit, myFst);
          if (myFst != null) myFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(myRoFst_ROTableUpdate);
          RefreshRequired = true;
          UpdateHistory();
          myRTB.Clear();
          myVFG.Clear();
        }
      }
      if (tn.Tag is ImageAuditInfo)
      {
        ImageAuditInfo imageAudit = (ImageAuditInfo)tn.Tag;
        if (MessageBox.Show(this, "Do you want to restore this image?", "Confirm Image Restore", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          // Images are restored without the RO handler, and the picture box is emptied as well.
          ContentInfo contentInfo = ContentInfo.RestoreImage(imageAudit);
          RefreshRequired = true;
          UpdateHistory();
          myRTB.Clear();
          myVFG.Clear();
          myPicBox.Image = null;
        }
      }
    }
    /// <summary>
    /// Passes RO table updates raised during a restore to the flex grid's static handler and
    /// returns its list.
    /// </summary>
    List<string> myRoFst_ROTableUpdate(object sender, ROFstInfoROTableUpdateEventArgs args)
    {
      return ObvolorFlexGrid.ROTableUpdate(sender, args);
    }
    /// <summary>
    /// Static, so one user is shared by every DisplayHistory; DisplayTagRTF passes it to
    /// UserInfo.CanEdit to decide whether Restore is enabled.
    /// </summary>
    public static UserInfo MyUserInfo
    {
      get { return _MyUserInfo; }
      set { _MyUserInfo = value; }
    }
    static UserInfo _MyUserInfo = null;
    ItemInfo _MyItemInfo;
    EditItem _MyEditItem;
    DateTime _MyRevDate;     // requires reinit of ContentAuditInfoList

    /// <summary>
    /// Shows the selected audit in the lower pane and enables Restore when the user can edit the
    /// procedure's doc version. Grid data goes to myVFG, images to myPicBox, and text and
    /// annotation RTF to myRTB. A node with no Tag, such as a group node, disables Restore and
    /// clears the views.
    /// </summary>
    private void DisplayTagRTF(TreeNode tn)
    {
      if (tn.Tag != null)
      {
        if (tn.Tag is GridAuditInfo)
        {
          btnRestore.Enabled = UserInfo.CanEdit(MyUserInfo, MyProcedureInfo.MyDocVersion);
          GridAuditInfo grdAudit = (GridAuditInfo)tn.Tag;
          myPicBox.Visible = false;
          myVFG.Visible = true;
          myVFG.BringToFront();
          // The grid sits at (4,4) inside panel1, so these calls repaint the 4-pixel strips along
          // its top and left edges. panel1 is hidden while the XML loads and shown again
          // afterwards.
          panel1.Invalidate(new Rectangle(0, 0, myVFG.Width + 4, 4));
          panel1.Invalidate(new Rectangle(0, 0, 4, myVFG.Height + 4));
          myRTB.Visible = false;
          panel1.Visible = false;
          using (System.IO.StringReader sr = new System.IO.StringReader(grdAudit.Data))
              myVFG.ReadXml(sr); // Dispose is automatically called at end of using (or if exception thrown)
          panel1.Visible = true;
        }
        else if (tn.Tag is ImageAuditInfo)
        {
          btnRestore.Enabled = UserInfo.CanEdit(MyUserInfo, MyProcedureInfo.MyDocVersion);
          ImageAuditInfo imgAudit = (ImageAuditInfo)tn.Tag;
          myVFG.Visible = false;
          myRTB.Visible = false;
          myPicBox.Visible = true;
          myPicBox.BringToFront();
          panel1.Invalidate(new Rectangle(0, 0, myPicBox.Width + 4, 4));
          panel1.Invalidate(new Rectangle(0, 0, 4, myPicBox.Height + 4));
          panel1.Visible = false;
          ImageInfo ii = ImageInfo.Get(imgAudit.ContentID);
          ImageConfig ic = new ImageConfig(ii);
          byte[] ba = imgAudit.Data;
          // When Image_DataSize is positive, the audit bytes are decompressed to that size;
          // otherwise they are used as stored.
          if (ic.Image_DataSize > 0)
            ba = ROImageInfo.Decompress(ba, ic.Image_DataSize);
          MemoryStream ms = new MemoryStream(ba);
          myPicBox.Image = System.Drawing.Image.FromStream(ms);
          // The picture box is at least as wide as panel1 and at least 200 pixels high, and larger
          // when the image is.
          myPicBox.Width = Math.Max(myPicBox.Image.Width, panel1.Width);
          myPicBox.Height = Math.Max(myPicBox.Image.Height, 200);
          panel1.Visible = true;
        }
        else
        {
          if (tn.Tag is ContentAuditInfo)
          {
            btnRestore.Enabled = UserInfo.CanEdit(MyUserInfo, MyProcedureInfo.MyDocVersion);
            myVFG.Clear();
            ContentAuditInfo contentAudit = (ContentAuditInfo)tn.Tag;
            GridAuditInfoList gridAudits = GridAuditInfoList.Get(contentAudit.ContentID);
            // If the content has grid audits, the one with the same DTS is loaded and the method
            // returns; if none matches, only the cleared grid remains. Text is shown only when the
            // content has no grid audits, using the step's font or else the format's default font.
            if (gridAudits.Count > 0)
            {
              foreach (GridAuditInfo grdAudit in gridAudits)
              {
                if (grdAudit.DTS == contentAudit.DTS)
                {
                  myVFG.Visible = true;
                  myVFG.BringToFront();
                  myRTB.Visible = false;
                  using (System.IO.StringReader sr = new System.IO.StringReader(grdAudit.Data))
                    myVFG.ReadXml(sr); // Dispose is automatically called at end of using (or if exception thrown)
                  return;
                }
              }
            }
            else
            {
              myRTB.Visible = true;
              myRTB.BringToFront();
              myVFG.Visible = false;
              myRTB.SetupRichText(contentAudit.Text, MyItemInfo.FormatStepData == null ? MyItemInfo.ActiveFormat.PlantFormat.FormatData.Font : MyItemInfo.FormatStepData.Font);
            }
          }
          if (tn.Tag is ItemAuditInfo)
          {
            btnRestore.Enabled = UserInfo.CanEdit(MyUserInfo, MyProcedureInfo.MyDocVersion);
            ItemAuditInfo itemAudit = (ItemAuditInfo)tn.Tag;
            // Every content audit with the same DeleteStatus as the item audit is loaded in turn,
            // so the last match is the one left on screen.
            ContentAuditInfoList contentAuditInfos = ContentAuditInfoList.Get(itemAudit.ContentID);
            foreach (ContentAuditInfo contentAuditInfo in contentAuditInfos)
            {
              ContentAuditInfo contentAudit = contentAuditInfo;
              if (contentAudit.DeleteStatus == itemAudit.DeleteStatus)
                myRTB.SetupRichText(contentAudit.Text, MyItemInfo.FormatStepData == null ? MyItemInfo.ActiveFormat.PlantFormat.FormatData.Font : MyItemInfo.FormatStepData.Font);
            }
          }
          if (tn.Tag is AnnotationAuditInfo)
          {
            btnRestore.Enabled = UserInfo.CanEdit(MyUserInfo, MyProcedureInfo.MyDocVersion);
            AnnotationAuditInfo annAudit = (AnnotationAuditInfo)tn.Tag;
            // The font is set to 12-point Arial before the annotation's RTF is loaded.
            myRTB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            myRTB.Rtf = annAudit.RtfText;
          }
        }
      }
      else
      {
        btnRestore.Enabled = false;
        myRTB.Clear();
        myVFG.Clear();
      }
    }
    private void tvAudits_AfterSelect(object sender, TreeViewEventArgs e)
    {
      DisplayTagRTF(e.Node);
    }

    private void DisplayHistory_Resize(object sender, EventArgs e)
    {
      // The tree gets three quarters of the height below Restore, with integer division first: 508
      // minus 23 is 485, 485 / 4 is 121, and 121 × 3 is 363.
      tvAudits.Height = (tcpDetail.Height - btnRestore.Height) / 4 * 3;
    }

    /// <summary>
    /// Turning the timer off and on restarts its 100 ms interval, so a burst of calls produces a
    /// single tick.
    /// </summary>
    public void RefreshChangeList()
    {
      myTimer.Enabled = false;
      myTimer.Enabled = true;
    }

    private void myTimer_Tick(object sender, EventArgs e)
    {
      // The tick disables the timer, so it fires once. It then switches to Change Details if the
      // list tab is showing, rebuilds the tree, and marks the change list stale for the next walk.
      myTimer.Enabled = false;
      if (lbChanges.Visible)
        tabControl1.SelectedTab = tabItem2;      
      UpdateHistory();
      RefreshRequired = true;
    }

  }
}
