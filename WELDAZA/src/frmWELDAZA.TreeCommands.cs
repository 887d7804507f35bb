/*
 * Handles the tree view's command events and the form's status, history and applicability events.
 * Most tree commands follow the same path: save the edit in `tc`, ask `MySessionInfo` whether the
 * item can be checked out, show the refusal reasons if not, otherwise check it out, show a modal
 * dialog and check it in again. Approval and print commands set `DocVersionConfig.SelectedSlave`
 * to the node's unit index while the dialog runs and put it back to 0 afterwards. The bottom
 * progress bar is shared by the tree's processing events and by the startup RO image compression,
 * and `SkipRefresh` mirrors the tree's processing status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Ionic.Zlib;
using log4net;
using log4net.Repository;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using Jaldalin.Print.Library;

namespace WELDAZA
{
    public partial class frmWELDAZA : Office2007RibbonForm
    {
        #region TV Processing

        /// <summary>
        /// Saves pending edits, then lets the user edit the procedure's `ProcedureConfig` in a
        /// dialog. On OK the config text is written back through an editable `Item` and saved. It
        /// returns quietly when the node is not a procedure or its config is not a
        /// `ProcedureConfig`.
        /// </summary>
        private void tv_SelectDateToStartChangeBars(object sender, obvolorTreeEventArgs args)
        {// set start date for current change bar search
            ProcedureInfo pi = ((VETreeNode)args.Node).VEObject as ProcedureInfo;
            if (pi == null) return;

            // Pending edits for this procedure are saved before its content is fetched and saved
            // again below.
            tc.SaveCurrentEditItem(pi);

            ProcedureConfig pc = pi.MyConfig as ProcedureConfig;
            if (pc == null) return;
            dlgSetChangeBarStartDate MyDialog = new dlgSetChangeBarStartDate(pc);
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                // The dialog changed `pc` in place, so `pc.ToString()` is the new config text. The
                // `using` block disposes the fetched `Item` once it has been saved under the
                // current user ID.
                using (Item scratch = Item.Get(pi.ItemID))     // create scratch Item and reload it
                {
                    scratch.MyContent.Config = pc.ToString();
                    scratch.UserID = ObvolorSettings.UserID;
                    scratch.Save();
                }
            }
        }

        /// <summary>
        /// Wraps `_SkipRefresh`. It is set from `tv_Processing` and holds true while the tree
        /// reports it is busy.
        /// </summary>
        public bool SkipRefresh
        {
            get { return _SkipRefresh; }
            set { _SkipRefresh = value; }
        }

        /// <summary>
        /// Copies the tree's status into `SkipRefresh` and the bottom bar. A true status gives the
        /// paused colour and false gives the normal one, and the message becomes the bar text.
        /// `DoEvents` lets the bar repaint while the tree keeps working on the UI thread.
        /// </summary>
        private void tv_Processing(object sender, obvolorTreeStatusEventArgs args)
        {
            SkipRefresh = args.MyStatus;
            if (args.MyStatus)
                bottomProgBar.ColorTable = eProgressBarItemColor.Paused;
            else
                bottomProgBar.ColorTable = eProgressBarItemColor.Normal;
            bottomProgBar.Text = args.MyMessage;
            bottomProgBar.TextVisible = true;
            Application.DoEvents();
        }

        private void tv_ProcessingComplete(object sender, obvolorTreeTimeEventArgs args)
        {
            // Shows the elapsed time in front of the message. For example, 2.5 seconds and "Done"
            // give "2.5 seconds - Done".
            bottomProgBar.Text = string.Format("{0} seconds - {1}", args.MyTimeSpan.TotalSeconds, args.MyMessage);
            Application.DoEvents();
        }

        private void bottomProgBar_ValueChanged(object sender, EventArgs e)
        {
            // Once the value falls below 10, any paused colour left by `tv_Processing` is reset.
            // For example, a new run starting at 0 gets the normal colour back.
            if (bottomProgBar.Value < 10 && bottomProgBar.ColorTable != eProgressBarItemColor.Normal)
                bottomProgBar.ColorTable = eProgressBarItemColor.Normal;
        }
        private string tv_GetChangeId(object sender, obvolorTreeItemInfoEventArgs args)
        {
            // `ChgId` is read after `HandleChangeId` has run, so the returned value reflects the
            // handling just done for this item.
            tc.HandleChangeId(args.MyItemInfo, null); // call with null display tab item parameter to create new tabs in edit or toggle to read-only mode
            return tc.ChgId;
        }

        private ItemInfo tv_ClipboardStatus(object sender, obvolorTreeEventArgs args)
        {
            // Returns the item last stored by `tv_NodeCopy`, or null when nothing has been copied.
            return tc.MyCopyStep == null ? null : tc.MyCopyStep;
        }

        private void tv_NodeCopy(object sender, obvolorTreeEventArgs args)
        {
            VETreeNode vnode = args.Node as VETreeNode;
            // Because of `as`, a node whose object is not an `ItemInfo` clears `MyCopyStep` to
            // null.
            ItemInfo ii = vnode.VEObject as ItemInfo;
            tc.MyCopyStep = ii;
        }

        /// <summary>
        /// Opens the transition report dialog for a folder node or a procedure node. Nodes of any
        /// other type do nothing.
        /// </summary>
        private void tv_PrintTransitionReport(object sender, obvolorTreeEventArgs args)
        {
            FolderInfo fi = null;
            ProcedureInfo pi = null;
            if (((VETreeNode)args.Node).VEObject is FolderInfo)
                fi = (((VETreeNode)args.Node).VEObject as FolderInfo);
            if (((VETreeNode)args.Node).VEObject is ProcedureInfo)
                pi = (((VETreeNode)args.Node).VEObject as ProcedureInfo);
            if (fi != null)
            {
                dlgTransitionReport f = new dlgTransitionReport(fi);
                f.ShowDialog(this);
            }
            if (pi != null)
            {
                // The wait cursor is shown before the procedure's report dialog is built, and
                // `DoEvents` lets the cursor change appear. The default cursor comes back after
                // the dialog closes.
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                dlgTransitionReport f = new dlgTransitionReport(pi);
                f.ShowDialog(this);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Dispatches on the node's object type. A folder can be exported or imported, where
        /// `args.Index` 0 means export. A working draft (`DocVersionInfo`) can only import
        /// procedures, and a procedure can only be exported. Each branch checks out the item with
        /// its own `CheckOutType` for as long as the dialog is open.
        /// </summary>
        private void tv_ExportImportProcedureSets(object sender, obvolorTreeEventArgs args)
        {
            FolderInfo fi = null; DocVersionInfo dvi = null; ProcedureInfo pi = null;
            if (((VETreeNode)args.Node).VEObject is FolderInfo)
                fi = (((VETreeNode)args.Node).VEObject as FolderInfo);
            if (((VETreeNode)args.Node).VEObject is DocVersionInfo)
                dvi = (((VETreeNode)args.Node).VEObject as DocVersionInfo);
            if (((VETreeNode)args.Node).VEObject is ProcedureInfo)
                pi = (((VETreeNode)args.Node).VEObject as ProcedureInfo);
            string sMsg; bool b; int iCheckOutItemID;
            // The same dialog deals with procedures or procedure sets
            if (fi != null)
            {
                // Check that no procedures are checked out prior to exporting or importing
                sMsg = string.Empty; // a place to accumulate reasons
                // A folder is checked with `CheckOutType.Session`. `sMsg` collects the reasons
                // when the check-out is refused.
                b = MySessionInfo.CanCheckOutItem(fi.FolderID, CheckOutType.Session, ref sMsg);
                if (!b)
                {
                    if (args.Index == 0)
                        MessageBox.Show(this, sMsg, "Export Procedure Set Unavailable");
                    else
                        MessageBox.Show(this, sMsg, "Import Procedure Set Unavailable");
                }
                else
                {
                    iCheckOutItemID = MySessionInfo.CheckOutItem(fi.FolderID, CheckOutType.Session);
                    // Index 0 gives "Export" and any other value gives "Import". Only Index 1 adds
                    // the new folder node afterwards.
                    dlgExportImport fDialog = new dlgExportImport(args.Index == 0 ? "Export" : "Import", fi, this);
                    fDialog.ShowDialog(this);
                    MySessionInfo.CheckInItem(iCheckOutItemID);
                    // optionally refresh folder display
                    if (args.Index == 1 && fDialog.MyNewFolder != null)
                        tv.AddNewNode(fDialog.MyNewFolder);
                }
            }
            if (dvi != null)
            {
                // Check that no procedures are checked out prior to importing
                sMsg = string.Empty; // a place to accumulate reasons
                b = MySessionInfo.CanCheckOutItem(dvi.VersionID, CheckOutType.DocVersion, ref sMsg);
                if (!b)
                {
                    MessageBox.Show(this, sMsg, "Import Procedure Unavailable");
                }
                else
                {
                    dvi.RefreshDocVersionAssociations(); // ensure local info is accurate
                    // With zero RO associations the user is warned and the method returns before
                    // any check-out, so nothing needs checking in.
                    if (dvi.DocVersionAssociationCount == 0)
                    {
                        MessageBox.Show("Prior to Importing Procedures you must set the Referenced Object Database",
                            "No RO Database set", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iCheckOutItemID = MySessionInfo.CheckOutItem(dvi.VersionID, CheckOutType.DocVersion);
                    dlgExportImport fDialog = new dlgExportImport("Import", dvi, this);
                    // Both outputs are cleared before the dialog runs, so a non-null value
                    // afterwards comes only from this import.
                    fDialog.MyNewProcedure = null;
                    fDialog.ExternalTransitionItem = null;
                    fDialog.ShowDialog(this);
                    MySessionInfo.CheckInItem(iCheckOutItemID);
                    // optionally refresh folder display
                    if (fDialog.MyNewProcedure != null)
                    {
                        ((VETreeNode)args.Node).ChildrenLoaded = false; // the draft's procedures are shown again, without one that was overwritten
                        tv.SelectedNode = args.Node; // closing the overwritten one's tab selected the next tab's node
                        tv.AddNewNode(fDialog.MyNewProcedure);
                    }
                    // If the import reported an external transition item, it is opened in the
                    // editor after the check-in.
                    if (fDialog.ExternalTransitionItem != null)
                        tc.OpenItem(fDialog.ExternalTransitionItem);
                }
            }
            if (pi != null)
            {
                // Check that the procedure is not checked out prior to exporting
                sMsg = string.Empty; // a place to accumulate reasons
                // Export of a single procedure is guarded by a `Procedure` check-out on its
                // `ItemID`.
                b = MySessionInfo.CanCheckOutItem(pi.ItemID, CheckOutType.Procedure, ref sMsg);
                if (!b)
                {
                    MessageBox.Show(this, sMsg, "Export Procedure Unavailable");
                }
                else
                {
                    iCheckOutItemID = MySessionInfo.CheckOutItem(pi.ItemID, CheckOutType.Procedure);
                    dlgExportImport fDialog = new dlgExportImport("Export", pi, this);
                    fDialog.ShowDialog(this);
                    MySessionInfo.CheckInItem(iCheckOutItemID);
                }
            }
        }
        #endregion

        #region Startup
        /// <summary>
        /// Attaches the compression handler only for the duration of `ZipImages` so progress
        /// reaches the bar, then detaches it. Removing it with a new delegate works because
        /// delegates with the same target and method compare equal.
        /// </summary>
        private void MakeDatabaseChanges()
        {
            ROImageInfo.CompressAllExistingImages += new ROImageInfoCompressionEvent(ROImageInfo_CompressAllExistingImages);
            ROImageInfo.ZipImages();
            ROImageInfo.CompressAllExistingImages -= new ROImageInfoCompressionEvent(ROImageInfo_CompressAllExistingImages);
        }

        void ROImageInfo_CompressAllExistingImages(object sender, ROImageInfoCompressionEventArgs args)
        {
            // `Copy` sets the bar maximum to the total and `Progress` moves the bar to the current
            // count and shows the file name. For example, Total 40 then Current 1 to 40 fills the
            // bar. `Complete` sets the final text, and other event types change nothing.
            switch (args.Type)
            {
                case ROImageCompressionEventType.Complete:
                    ProgBarText = ("Compressing Complete");
                    break;
                case ROImageCompressionEventType.Copy:
                    ProgBarMax = args.Total;
                    ProgBarText = ("Compressing RO Images");
                    break;
                case ROImageCompressionEventType.Progress:
                    ProgBarValue = args.Current;
                    ProgBarText = args.FileName;
                    break;

            }
        }
        #endregion
        /// <summary>
        /// Set ErrorLogFileName Property if it might change during execution of the program
        /// </summary>
        public static string ErrorLogFileName
        {
            // Holds the full path set by `ChangeLogFileName` after the log file is redirected.
            get { return frmWELDAZA._ErrorLogFileName; }
            set { frmWELDAZA._ErrorLogFileName = value; }
        }
        /// <summary>
        /// Change the Error log file name
        /// </summary>
        /// <param name="AppenderName">The appender name in the config file</param>
        /// <param name="NewFilename">The new filename (placed in the WELDAZA folder of the user's documents)</param>
        /// <returns>true if successful, false otherwise</returns>
        private static bool ChangeLogFileName(string AppenderName, string NewFilename)
        {
            // Walks the log4net appenders and takes the first one whose name compares equal to
            // `AppenderName` and which is a `FileAppender`. It redirects that appender's file and
            // returns true. If no appender matches it returns false and changes nothing.
            ILoggerRepository rep = LogManager.GetRepository();
            for (int i = 0; i < rep.GetAppenders().Length; i++)
            {
                // search for the Appender both by name and a FileAppender type, where File name can be changed
                log4net.Appender.IAppender app = rep.GetAppenders()[i];
                if (app.Name.CompareTo(AppenderName) == 0 && app is log4net.Appender.FileAppender)
                {
                    log4net.Appender.FileAppender fapp = (log4net.Appender.FileAppender)app;
                    // `SpecialFolder.Personal` is the user's documents folder.
                    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    // The log file goes in Documents\WELDAZA. A "prefix" command value is joined
                    // with "_", and TrimStart then drops a leading underscore. So prefix "ABC"
                    // with "Error.log" gives "ABC_Error.log", and an empty prefix gives just
                    // "Error.log".
                    fapp.File = path + @"\WELDAZA\" + (ObvolorSettings.GetCommand("prefix", "") + "_").TrimStart("_".ToCharArray()) + NewFilename;
                    ErrorLogFileName = fapp.File;
                    // log4net applies the new `File` value only when `ActivateOptions` runs, so
                    // without this call logging would stay on the old file.
                    fapp.ActivateOptions();
                    return true;
                }
           }
            return false;
        }

        #region Display Applicability
        /// <summary>
        /// Handles the ApplicabilityViewModeChanged event of the displayApplicability control.
        /// </summary>
        private void displayApplicability_ApplicabilityViewModeChanged(object sender, System.EventArgs args)
        {
            // With no tab selected there is no step panel to update.
            if (tc.SelectedDisplayTabItem == null)
                return;

            StepPanel stepPanel = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel;
            if (stepPanel != null)
            {
                // The step panel and the history display get the same view mode so the two stay in
                // step.
                stepPanel.ApplDisplayMode = displayApplicability.ViewMode;
                displayHistory.ApplDisplayMode = stepPanel.ApplDisplayMode;

                // A mode above 0 enables the PDF, CAS and review PDF buttons and shows Print. A
                // mode of 0 or less disables and hides them.
                if (stepPanel.ApplDisplayMode > 0) {
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnPdfCreate.Enabled =
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnCASCreate.Enabled = true;
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnReviewCreatePDF.Enabled = true;
                    btnPrint.Visible = true;
                }
                else {
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnPdfCreate.Enabled =
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnCASCreate.Enabled = false;
                    stepPanel.MyStepTabPanel.MyStepTabRibbon.btnReviewCreatePDF.Enabled = false;
                    btnPrint.Visible = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies the watermark when `MyWatermark` is not empty, writes the PDF bytes into the
        /// temporary folder under the given file name and opens the file with the shell.
        /// `FileMode.Create` replaces an existing file of that name.
        /// </summary>
        private void tv_ViewPDF(object sender, obvolorTreeViewPdfArgs args)
        {
            byte[] buffer;
            if (args.MyWatermark != string.Empty )
                buffer = PromsPrinter.WatermarkPDF(args.MyBuffer, args.MyWatermark);
            else
                buffer = args.MyBuffer;

            // For example, a temporary folder "C:\Temp" and the name "Proc1.pdf" give
            // "C:\Temp\Proc1.pdf".
            string fileName = ObvolorSettings.TemporaryFolder + @"\" + args.MyFilename;
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create);
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
                ShellFile.Open(fileName);
            }
            catch (Exception)
            {
                // Any failure in writing or opening lands here, for example when the file is still
                // open in a viewer. The user then sees the path and is asked to close it and
                // retry.
                StringBuilder sb = new StringBuilder();
                string message = "Could not create";
                sb.AppendLine(message);
                sb.AppendLine();
                sb.AppendLine(fileName + ".");
                sb.AppendLine();
                sb.AppendLine("If it is open, close and retry.");
                DialogResult dr = MessageBox.Show(sb.ToString(),
                    "Error on CreatePdf", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void displayHistory_AnnotationRestored(AnnotationInfo restoredAnnotationInfo, ItemInfo currentItem)
        {
            // The annotation grid is reloaded for the current item so the restored annotation is
            // shown.
            ctrlAnnotationDetails.UpdateAnnotationGrid(currentItem);
        }

        /// <summary>
        /// Builds the all-inconsistencies PDF for a working draft node under the name
        /// `AllInconsistencies.pdf` in the temporary folder. Other node types return at once.
        /// </summary>
        private void tv_ReportAllProceduresInconsistencies(object sender, obvolorTreeEventArgs args)
        {
            // get the selected procedure set
            DocVersionInfo ss = ((VETreeNode)args.Node).VEObject as DocVersionInfo;
            if (ss == null) return;

            Cursor = Cursors.WaitCursor;
            ItemInfoList list = ItemInfoList.GetAllInconsistencies(ss.VersionID);
            PDFConsistencyCheckReport myReport =
                new PDFConsistencyCheckReport(ObvolorSettings.TemporaryFolder + @"\AllInconsistencies.pdf", list);
            myReport.BuildAllReport(ss);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Approves a chosen subset of the draft's procedures. This follows the same steps as
        /// approving all of them, except that the dialog is built with the `true` flag.
        /// </summary>
        private void tv_ApproveSomeProcedures(object sender, obvolorTreeEventArgs args)
        {
            DocVersionInfo dvi = ((VETreeNode)args.Node).VEObject as DocVersionInfo;
            if (dvi == null) return;
            // Saves the current edit before the draft is checked out as a whole.
            tc.SaveCurrentEditItem();
            string sMessage = string.Empty;
            if (!MySessionInfo.CanCheckOutItem(dvi.VersionID, CheckOutType.DocVersion,ref sMessage))
            {
                MessageBox.Show(this, sMessage,
                    "Working Draft Has Items Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int iCheckOutItemID = MySessionInfo.CheckOutItem(dvi.VersionID, CheckOutType.DocVersion);

            // The selected unit applies only while the dialog is open and is set back to 0 before
            // the check-in.
            dvi.DocVersionConfig.SelectedSlave = args.UnitIndex;
            dlgApproveProcedure dlg = new dlgApproveProcedure(dvi, true, this);  // note true argument Approve Some
            dlg.MySessionInfo = MySessionInfo;
            dlg.ShowDialog(this);
            displayHistory.RefreshList();             // update annotation list for change
            dvi.DocVersionConfig.SelectedSlave = 0;
            MySessionInfo.CheckInItem(iCheckOutItemID);
        }

        /// <summary>
        /// Approves every procedure in the draft under a `DocVersion` check-out. The unit index is
        /// set for the dialog and reset to 0 afterwards.
        /// </summary>
        private void tv_ApproveAllProcedures(object sender, obvolorTreeEventArgs args)
        {
            DocVersionInfo dvi = ((VETreeNode)args.Node).VEObject as DocVersionInfo;
            if (dvi == null) return;
            tc.SaveCurrentEditItem();
            string sMessage = string.Empty;
            if (!MySessionInfo.CanCheckOutItem(dvi.VersionID, CheckOutType.DocVersion,ref sMessage))
            {
                MessageBox.Show(this, sMessage,
                    "Working Draft Has Items Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int iCheckOutItemID = MySessionInfo.CheckOutItem(dvi.VersionID, CheckOutType.DocVersion);
            dvi.DocVersionConfig.SelectedSlave = args.UnitIndex;
            dlgApproveProcedure dlg = new dlgApproveProcedure(dvi, this);
            dlg.MySessionInfo = MySessionInfo;
            dlg.ShowDialog(this);
            displayHistory.RefreshList();             // update annotation list for change
            dvi.DocVersionConfig.SelectedSlave = 0;
            MySessionInfo.CheckInItem(iCheckOutItemID);
        }

        private void tv_RefreshCheckedOutProcedures(object sender, obvolorTreeEventArgs args)
        {
            // The owner list is reset and fetched again, so the colours reflect current
            // check-outs.
            OwnerInfoList.Reset();
            OwnerInfoList oiReturn = OwnerInfoList.Get();
            Dictionary<int, int> dicUnits = new Dictionary<int, int>();
            Dictionary<int, int> dicSteps = new Dictionary<int, int>();
            // Only entries from other sessions count. Owner type 0 is keyed by item ID into
            // `dicUnits` and type 1 into `dicSteps`, and other types are ignored. `Dictionary.Add`
            // throws if one type lists the same `OwnerItemID` twice.
            foreach (OwnerInfo oi in oiReturn)
            {
                if (oi.SessionID != MySessionInfo.SessionID && oi.OwnerType == 0)
                    dicUnits.Add(oi.OwnerItemID, oi.OwnerID);
                else if (oi.SessionID != MySessionInfo.SessionID && oi.OwnerType == 1)
                    dicSteps.Add(oi.OwnerItemID, oi.OwnerID);
            }

            // Recolours only when the draft node is expanded. A procedure turns red when another
            // session owns its item ID and black otherwise.
            if (args.Node.IsExpanded)
            {
                foreach (TreeNode tn in args.Node.Nodes)
                {
                    ProcedureInfo pi = (tn as VETreeNode).VEObject as ProcedureInfo;
                    if (pi != null && dicUnits.ContainsKey(pi.ItemID))
                        tn.ForeColor = Color.Red;
                    else
                        tn.ForeColor = Color.Black;
                    // Collapsed procedures are expanded for the moment so their section nodes
                    // exist, then collapsed again. The user's view is left unchanged.
                    bool blnWasExpanded = tn.IsExpanded;
                    if (!blnWasExpanded)
                        tn.Expand();
                    foreach (TreeNode child in tn.Nodes)
                    {
                        SectionInfo si = (child as VETreeNode).VEObject as SectionInfo;
                        if (si != null && si.MyContent.MyEntry != null)
                        {
                            // A section turns red when its entry's `DocID` is a key in `dicSteps`,
                            // and black otherwise. Sections with no entry keep their colour.
                            if (dicSteps.ContainsKey(si.MyContent.MyEntry.DocID))
                                child.ForeColor = Color.Red;
                            else
                                child.ForeColor = Color.Black;
                        }
                    }
                    if (!blnWasExpanded)
                        tn.Collapse();
                }
            }
        }

        private void tv_ProcedureCheckedOutTo(object sender, obvolorTreeEventArgs args)
        {
            // The node's object is taken as a procedure first, and only if that fails as a
            // section. The dialog gets whichever one is set, with the other left null.
            ProcedureInfo pi = null; SectionInfo si = null;
            pi = ((VETreeNode)args.Node).VEObject as ProcedureInfo;
            if (pi == null)
                si = ((VETreeNode)args.Node).VEObject as SectionInfo;
            UserInfo user = UserInfo.GetByUserID(MySessionInfo.UserID);
            dlgCheckedOutProcedure dlg = new dlgCheckedOutProcedure(pi, si, user);
            dlg.ShowDialog(this);
            // The parent node is passed in so its children are recoloured after the dialog. That
            // happens only when the parent is expanded.
            tv_RefreshCheckedOutProcedures(sender, new obvolorTreeEventArgs(args.Node.Parent, null, 0));
        }

        /// <summary>
        /// Approves one procedure under a `Procedure` check-out. The unit index is set for the
        /// dialog and reset to 0 after it closes.
        /// </summary>
        private void tv_ApproveProcedure(object sender, obvolorTreeEventArgs args)
        {
            ProcedureInfo pi = ((VETreeNode)args.Node).VEObject as ProcedureInfo;
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = args.UnitIndex;
            if (pi == null) return;
            tc.SaveCurrentEditItem(pi);
            string sMessage = string.Empty;
            if (!MySessionInfo.CanCheckOutItem(pi.ItemID, CheckOutType.Procedure, ref sMessage))
            {
                MessageBox.Show(this, sMessage,
                    "Procedure Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int iCheckOutItemID = MySessionInfo.CheckOutItem(pi.ItemID, CheckOutType.Procedure);
            dlgApproveProcedure dlg = new dlgApproveProcedure(pi, this);
            dlg.MySessionInfo = MySessionInfo;
            dlg.ShowDialog(this);
            displayHistory.RefreshList(); // show annotation for change
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
            MySessionInfo.CheckInItem(iCheckOutItemID);
        }

        /// <summary>
        /// Opens the print dialog for the whole draft. The unit reaches the dialog only through its
        /// `SelectedSlave`, and no check-out is taken.
        /// </summary>
        private void tv_PrintAllProcedures(object sender, obvolorTreeEventArgs args)
        {
            DocVersionInfo dvi = ((VETreeNode)args.Node).VEObject as DocVersionInfo;
            if (dvi == null) return;
            tc.SaveCurrentEditItem();
            DlgPrintProcedure dlg = new DlgPrintProcedure(dvi);
            dlg.MySessionInfo = MySessionInfo;
            dlg.SelectedSlave = args.UnitIndex;
            dlg.ShowDialog(this);

        }

        /// <summary>
        /// Prints one procedure. The unit index is set both on the draft config and on the dialog,
        /// and the config value is reset to 0 afterwards.
        /// </summary>
        private void tv_PrintProcedure(object sender, obvolorTreeEventArgs args)
        {
            ProcedureInfo pi = ((VETreeNode)args.Node).VEObject as ProcedureInfo;
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = args.UnitIndex;
            if (pi == null) return;
            tc.SaveCurrentEditItem(pi);
            DlgPrintProcedure dlg = new DlgPrintProcedure(pi);
            dlg.MySessionInfo = MySessionInfo;
            dlg.SelectedSlave = args.UnitIndex;
            dlg.ShowDialog(this);
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
        }
              /// <summary>
              /// Creates the continuous action summary PDF without waiting for user input in a
              /// dialog. `dr` is always Yes, so the PDF is opened after creation. The `CASTMP_`
              /// prefix is used, and `SetupForProcedure` must run before `CreatePDF`.
              /// </summary>
              private void tv_CreateContinuousActionSummary(object sender, obvolorTreeEventArgs args)
        {
            // open the report right away
            DialogResult dr = DialogResult.Yes;
            // get the selected procedure
            ProcedureInfo pi = ((VETreeNode)args.Node).VEObject as ProcedureInfo;
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = args.UnitIndex;
            if (pi == null) return;
            tc.SaveCurrentEditItem(pi);
            DlgPrintProcedure dlg = new DlgPrintProcedure(pi, true); // true is to show user we are writing the summary
            dlg.MySessionInfo = MySessionInfo;
            dlg.SelectedSlave = args.UnitIndex;
            dlg.Automatic = true;
            dlg.CreateContinuousActionSummary = true;
            dlg.OpenAfterCreate = dr == DialogResult.Yes;
            dlg.Prefix = "CASTMP_";
            dlg.SetupForProcedure();
            dlg.CreatePDF();
            pi.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
        }
        private void RefreshDisplayHistory(object sender)
        {
            // Reloads the history display's change list.
            displayHistory.RefreshChangeList();
        }
        private void displayHistory_HistorySelectionChanged(object sender, DisplayHistoryEventArgs args)
        {
            // Loads the item chosen in the history by its ID and opens it in the editor.
            tc.OpenItem(ItemInfo.Get(args.ItemID));
        }
        private void displayHistory_SummaryPrintRequest(object sender, DisplayHistoryReportEventArgs args)
        {
            // build the report
            PDFChronologyReport myReport = new PDFChronologyReport(args.ReportTitle, args.ProcedureInfo, args.AuditList, args.AnnotationList);
            myReport.BuildSummary();
        }
        private void displayHistory_ChronologyPrintRequest(object sender, DisplayHistoryReportEventArgs args)
        {
            PDFChronologyReport myReport = new PDFChronologyReport(args.ReportTitle, args.ProcedureInfo, args.AuditList, args.AnnotationList);
            myReport.BuildChronology();
        }

        /// <summary>
        /// Opens the procedure's specific-information form under a `Procedure` check-out and
        /// returns the form's result. It returns `DialogResult.None` when the check-out is refused.
        /// </summary>
        private DialogResult tv_NodePSI(object sender, obvolorTreeEventArgs args)
        {
            VETreeNode node = (VETreeNode)args.Node;
            IVEDrillDownReadOnly ivedd = node.VEObject;
            ProcedureInfo pi = ivedd as ProcedureInfo;
            string sMessage = string.Empty;
            if (!MySessionInfo.CanCheckOutItem(pi.ItemID, CheckOutType.Procedure, ref sMessage ))
            {
                MessageBox.Show(this, sMessage,
                    "Item Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return DialogResult.None;
            } 
            int iCheckOutItemID = MySessionInfo.CheckOutItem(pi.ItemID, CheckOutType.Procedure);
            frmPSI frm = new frmPSI(ivedd as ProcedureInfo);
            DialogResult dr = frm.ShowDialog(this);
            MySessionInfo.CheckInItem(iCheckOutItemID);
            return dr;
        }

        private DialogResult tv_NodeSI(object sender, obvolorTreeEventArgs args)
        {
            VETreeNode node = (VETreeNode)args.Node;
            IVEDrillDownReadOnly ivedd = node.VEObject;
            // `isFolder` is false for any object that is not a `FolderInfo`, and the draft fields
            // are used in that case.
            bool isFolder = true;
            FolderInfo fi = ivedd as FolderInfo;
            DocVersionInfo dvi = ivedd as DocVersionInfo;
            if (fi == null) isFolder = false;
            string sMessage = string.Empty;
            if (!MySessionInfo.CanCheckOutItem(isFolder ? fi.FolderID : dvi.VersionID,
                isFolder ? CheckOutType.Folder : CheckOutType.DocVersion, ref sMessage ))
            {
                MessageBox.Show(this, sMessage,
                    "Item Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult.None;
            }
            string s = isFolder ? fi.Config : dvi.Config;
            FormatInfo f = isFolder ? fi.ActiveFormat: dvi.ActiveFormat;
            // Without an active format the user is told to define one, and `Cancel` is returned
            // before any check-out is taken.
            if (f == null)
            {
                MessageBox.Show("You must define a format at this level before access of Specific Information");
                return DialogResult.Cancel;
            }
            int iCheckOutItemID = MySessionInfo.CheckOutItem(isFolder ? fi.FolderID : dvi.VersionID,
                isFolder ? CheckOutType.Folder : CheckOutType.DocVersion);
            // The form gets the format's SI data together with the current config text of the
            // folder or draft.
            frmSI frm = new frmSI(f.PlantFormat.FormatData.SI, s, isFolder, fi, dvi);
            DialogResult dr = frm.ShowDialog(this);
            MySessionInfo.CheckInItem(iCheckOutItemID);
            return dr;
        }

        private void tv_NodeInsert(object sender, obvolorTreeEventArgs args)
        {
            // Only starts `tmrTreeView`; no other work is done in this handler.
            tmrTreeView.Enabled = true;
        }

        /// <summary>
        /// Hides the caret when the tab control is active. It does nothing more during shutdown.
        /// Otherwise it sets the RO update button on the selected step tab from whether a newer RO
        /// FST is available.
        /// </summary>
        private void frmWELDAZA_Activated(object sender, EventArgs e)
        {
            if (ActiveControl == tc)
                tc.HideCaret();
            if (tc.ShuttingDown)
                return; // cancel tc work of updating titles etc.
            if (SelectedStepTabPanel != null && SelectedStepTabPanel.MyStepTabRibbon != null)
                SelectedStepTabPanel.MyStepTabRibbon.SetUpdRoValBtn(
                    SelectedStepTabPanel.MyStepTabRibbon.NewerRoFst());
        }
    }
}
