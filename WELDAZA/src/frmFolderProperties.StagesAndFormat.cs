/*
 * Partial form code that keeps the revision stage and annotation type editors in step with their
 * list boxes and manages the document format dropdown. Selecting a stage copies its name and type
 * into the editor. A radio change enables Apply and Undo. Apply writes the edits back to the
 * selected item, rebinds the list and reselects that item. The _ValidateTextBox flag, set by mouse
 * handlers, decides whether the name box runs its blank and duplicate checks. The _Initializing
 * flag tells the format handlers whether a selection change only refreshes visibility or also
 * clicks the default format button.
 */
using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Csla;
using System.IO;
using Ionic.Zip;
using System.Security.Cryptography;
using Jaldalin.Base.Library;
using DirectoryInfo = System.IO.DirectoryInfo;
using FileInfo = System.IO.FileInfo;
using Word = LBWordLibrary;
using log4net;
using Jaldalin.Controls.Library;
using System.Data.SqlClient;

namespace WELDAZA
{
    /// <summary>
    /// Winforms to edit the properties of a folder or the project.
    /// </summary>
    public partial class frmFolderProperties : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Loads the selected stage into the editor and records its index in _LastStageInfoIndex.
        /// </summary>
        private void LoadLocalStageInfo()
        {
            btnRevisoinStageUndo.Enabled = false;
            btnRevisionStageApply.Enabled = false;

            _LastStageInfoIndex = lbRevisionStages.SelectedIndex;

            LocalStageInfo localStageInfo = lbRevisionStages.SelectedValue as LocalStageInfo;
            // The stage type, as the name, is offered only for a stage.
            gpApprvStageTypes.Enabled = localStageInfo != null;
            if (localStageInfo == null)
            {
                tbRevisionStage.Text = "";
                tbRevisionStage.Enabled = false;
                btnRevisoinStageUndo.Enabled = false;
                btnRevisionStageApply.Enabled = false;
                btnRevisionStageNew.Enabled = true;
                btnRevisionStageRemove.Enabled = false;
            }
            else
            {
                tbRevisionStage.Enabled = true;
                tbRevisionStage.Text = localStageInfo.Name;

                // Setting either radio fires its CheckedChanged handler, which enables Undo and
                // Apply, so the two lines after this disable them again to show the freshly loaded
                // stage as unchanged.
                if (localStageInfo.IsApproved > 0)
                    rbApprovalStage.Checked = true;
                else
                    rbWorkflowStage.Checked = true;

                btnRevisoinStageUndo.Enabled = false;
                btnRevisionStageApply.Enabled = false;
                btnRevisionStageRemove.Enabled = true;

                if (lbRevisionStages.SelectedIndex >= 0)
                {
                    tbRevisionStage.Focus();
                    tbRevisionStage.SelectAll();
                }
            }
        }

        private void tiRevisionStages_Click(object sender, EventArgs e)
        {
            // Index -1 clears the selection, so no stage is selected.
            lbRevisionStages.SelectedIndex = -1;
            lbRevisionStages.Invalidate();
        }


        /// <summary>
        /// Either stage type radio changing marks the stage as edited by enabling Undo and Apply;
        /// nothing is saved until Apply.
        /// </summary>
        private void rbWorkflowStage_CheckedChanged(object sender, EventArgs e)
        {
            btnRevisoinStageUndo.Enabled = true;
            btnRevisionStageApply.Enabled = true;
        }

        private void rbApproveStage_CheckedChanged(object sender, EventArgs e)
        {
            btnRevisoinStageUndo.Enabled = true;
            btnRevisionStageApply.Enabled = true;
        }


        private void tbRevisionStage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flag is false while the pointer is over the Remove button or a stage type radio,
            // so moving focus there skips both checks.
            if (_ValidateTextBox)
            {
                string displayName = tbRevisionStage.Text;
                LocalStageInfo seletedStageInfo = lbRevisionStages.SelectedValue as LocalStageInfo;
                // Only all-whitespace names are rejected; the untrimmed text is what gets compared
                // and stored.
                if (displayName.Trim().Length == 0)
                {
                    MessageBox.Show("The Revision Stage Name Cannot Be Blank", "Revision Stage");
                    e.Cancel = true;
                }
                else
                {
                    // The comparison is exact and case-sensitive, and the selected stage may keep
                    // its own name: if "Draft" belongs to ID 3 and stage 5 is selected, typing
                    // "Draft" cancels, while "draft" passes.
                    foreach (LocalStageInfo localRevisionStage in myLocalStageInfoList)
                    {
                        if (localRevisionStage.Name == displayName)
                        {
                            if (localRevisionStage.ID != seletedStageInfo.ID)
                            {
                                MessageBox.Show("A Revision Stage of this Name already exists.", "Revision Stage");
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These mouse handlers switch name validation off while the pointer is over a control and
        /// back on when it leaves.
        /// </summary>
        private void btnRevisionStageRemove_MouseEnter(object sender, EventArgs e)
        {
            _ValidateTextBox = false;
        }

        private void btnRevisionStageRemove_MouseLeave(object sender, EventArgs e)
        {
            _ValidateTextBox = true;
        }

        private void rbReviseStage_MouseEnter(object sender, EventArgs e)
        {
            _ValidateTextBox = false;
        }

        private void rbReviseStage_MouseLeave(object sender, EventArgs e)
        {
            _ValidateTextBox = true;
        }

        private void rbApproveStage_MouseEnter(object sender, EventArgs e)
        {
            _ValidateTextBox = false;
        }

        private void rbApproveStage_MouseLeave(object sender, EventArgs e)
        {
            _ValidateTextBox = true;
        }

        private void btnRevisionStageApply_Click(object sender, EventArgs e)
        {
            btnRevisoinStageUndo.Enabled = false;
            btnRevisionStageApply.Enabled = false;

            LocalStageInfo localStageInfo = lbRevisionStages.SelectedValue as LocalStageInfo;
            if (localStageInfo == null)
                return;
            localStageInfo.Name = tbRevisionStage.Text;
            // Stored as 1 or 0; LoadLocalStageInfo treats any value above 0 as an approval stage.
            localStageInfo.IsApproved = rbApprovalStage.Checked ? 1 : 0;
            RefreshRevisionStagesList();
            // The rebind can leave no stage selected, which the name box's check needs; as Remove
            // does, the list selects again after it, here the applied stage.
            lbRevisionStages.SelectedItem = localStageInfo;
        }

        private void btnAnnoTypeApply_Click(object sender, EventArgs e)
        {
            btnAnnoTypeUndo.Enabled = false;
            btnAnnoTypeApply.Enabled = false;

            LocalAnnotationTypeInfo localAnnotationTypeInfo = lbAnnotationTypes.SelectedValue as LocalAnnotationTypeInfo;
            localAnnotationTypeInfo.Name = tbxAnnotationDescription.Text;
            // The print location box and its label become visible once a type has been applied.
            txbPrntLoc.Visible = true;
            lblPrintTxt.Visible = true;

            int prntLoc;
            // An empty box stores 0, a number is stored as typed, and any other text keeps the
            // previous value: "12" gives 12, while "abc" leaves PrntLoc unchanged.
            localAnnotationTypeInfo.PrntLoc = txbPrntLoc.Text == "" ? 0 : (int.TryParse(txbPrntLoc.Text, out prntLoc) ? prntLoc : localAnnotationTypeInfo.PrntLoc);
            RefreshAnnotationTypeList();
            // As for stages: the applied type stays selected for the name box's check.
            lbAnnotationTypes.SelectedItem = localAnnotationTypeInfo;
        }

        /// <summary>
        /// Selects the default format when the dropdown format list opens with nothing selected.
        /// </summary>
        private void ppCmbxFormat_DropDown(object sender, EventArgs e)
        {
            // With the flag set, the SelectedIndexChanged raised by the next assignment only
            // updates visibility and does not click the default format button.
            _Initializing = true;

            if (ppCmbxFormat.SelectedIndex == -1)
                ppCmbxFormat.SelectedValue = _DefaultFormatName;

            _Initializing = false;
        }

        /// <summary>
        /// Applies the default format when it is still selected as the dropdown format list closes.
        /// </summary>
        private void ppCmbxFormat_DropDownClosed(object sender, EventArgs e)
        {
            // The SelectedValue is cast to string here, so the values bound to this list are
            // expected to be strings.
            if ((string)ppCmbxFormat.SelectedValue == _DefaultFormatName)
            {
                this.ppBtnDefaultFmt.PerformClick();
                // Focus moves to the settings button after the default format has been applied.
                btnFormatSettings.Focus();
            }
        }

        /// <summary>
        /// Manage the visible state of the default formatting text/button.
        /// </summary>
        private void ppCmbxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During initialization only the visibility of the default button and label is
            // refreshed.
            if (_Initializing)
            {
                ppBtnDefaultFmt.Visible = ppCmbxFormat.SelectedValue != null && ppCmbxFormat.SelectedIndex != -1;
                ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            }
            else
            {
                // A value below -1 marks that no index has been recorded yet, so only the first
                // change after that is captured.
                if (_InitialIndex < -1)
                    _InitialIndex = ppCmbxFormat.SelectedIndex;

                if (ppCmbxFormat.SelectedIndex != -1)
                {
                    // Choosing the default format by hand runs the default button's click handler
                    // at once.
                    if (_DefaultFormatName != null && _DefaultFormatName.Equals(ppCmbxFormat.SelectedValue))
                    {
                        ppBtnDefaultFmt.Focus();
                        this.ppBtnDefaultFmt.PerformClick();
                    }
                }
                // The button shows only while a format is selected, and the label also needs the
                // show-defaults check box ticked.
                ppBtnDefaultFmt.Visible = ppCmbxFormat.SelectedValue != null && ppCmbxFormat.SelectedIndex != -1;
                ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
