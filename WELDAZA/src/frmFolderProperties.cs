/*
 * Handles user interaction on a folder property dialog. A column of navigation buttons picks the
 * tab page, and each setting has a combo, checkbox or text box paired with a reset-to-default
 * button and a default label. The handlers share two pieces of state. The _Initializing flag
 * suppresses the combo handlers while code changes their values, and the _FolderConfig object
 * receives the default values written by the reset buttons. Enum settings go through
 * ProcessCmbxSelectionEnumChanged, where picking the default value clicks the reset button and
 * clears the combo, so an empty combo stands for the default. The annotation type and revision
 * stage tabs edit local lists bound to list boxes, saving pending text edits into the previously
 * loaded entry whenever the selection changes or a new entry is added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;   //Office 2007 Form
using DevComponents.DotNetBar.Controls;
using Microsoft.Win32;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using System.ComponentModel;

namespace WELDAZA
{
    #region Delegates
    // Delegate declaration.
    public delegate void PrntWMSettingETC(string clr);
    public delegate void EditFmtChg(string sFormat);
    public delegate void ChgBarSettingTxt(string txt);
    public delegate void ChgBarSettingPos(string row);
    public delegate void ChgBarSettingTxt1(string txt);
    public delegate void ChgBarSettingTxt2(string txt);
    public delegate void ChgTextSize(int textsize);
    #endregion
    public partial class frmFolderProperties : Office2007Form
    {
        /// <summary>
        /// On leaving the name box, a blank name only shows a warning and returns, leaving the text
        /// as typed. A changed name is checked with CheckUniqueName, and a duplicate shows a
        /// warning and puts back _FolderConfig.Name. A name equal to the current one skips the
        /// check. The text is not written to _FolderConfig here.
        /// </summary>
        private void ppRTxtName_Leave(object sender, EventArgs e)
        {
            if (ppRTxtName.Text == null || ppRTxtName.Text == "")
            {
                MessageBox.Show("Cannot have a blank Name.");
                return;
            }
            else if (ppRTxtName.Text != _FolderConfig.Name)
            {
                bool test = _FolderConfig.CheckUniqueName(ppRTxtName.Text);
                if (!test)
                {
                    MessageBox.Show(string.Format("The Name '{0}' that was entered is not a unique folder name",ppRTxtName.Text));
                    ppRTxtName.Text = _FolderConfig.Name;
                    return;
                }
            }
        }

        #region Methods to support buttons on the left of the Property form
        private void btnRefObjs_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiRefObj, btnRefObjs);
        }
        #endregion

        private void ppCmbxGrphFileExt_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            // This is a string setting, so the default is compared as text. Choosing the default
            // entry clicks ppBtnDefaultGrphFileExt, which stores the default and clears the combo.
            ProcessCmbxSelectedValueChange(ppCmbxGrphFileExt,_DefaultROGraficFileExtension, ppBtnDefaultGrphFileExt,ppLblGrphFileExtDefault);
        }

        private void ppBtnDefaultGrfExt_Click(object sender, EventArgs e)
        {
            // Writes only when the stored extension differs from the default. Either way the
            // combo is cleared, so the folder shows the inherited value.
            if(!_DefaultROGraficFileExtension.Equals(_FolderConfig.Graphics_defaultext))
                _FolderConfig.Graphics_defaultext = _DefaultROGraficFileExtension;
            // Setting SelectedIndex to -1 raises SelectedValueChanged. The combo's handler then
            // finds nothing selected and hides the reset button and its label.
            ppCmbxGrphFileExt.SelectedIndex = -1;
        }

        private void ppTxbxRoFoldLoc_TextChanged(object sender, EventArgs e)
        {
        }

        #region Output Settings

        private void btnOutputSettings_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiOutputSettings, btnOutputSettings);
        }

        private void ppCmbxWatermark_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            PrintWatermark _val;
            // _DefaultWatermark holds an enum member name. Enum.Parse turns it into a
            // PrintWatermark so it can be compared with the combo's selected value, and it throws
            // if the text names no member.
            _val = (PrintWatermark)Enum.Parse(typeof(PrintWatermark), _DefaultWatermark);
            ProcessCmbxSelectionEnumChanged(ppCmbxWatermark, _val, ppBtnDefWatermark,ppLblWatermarkDefault);
        }

        private void ppBtnDefWatermark_Click(object sender, EventArgs e)
        {
            PrintWatermark _wm;
            _wm = (PrintWatermark)Enum.Parse(typeof(PrintWatermark), _DefaultWatermark);
            // This follows the same reset pattern as the graphics extension. The parsed default is
            // stored only when the folder's value differs, then the combo is cleared so nothing is
            // selected.
            if (_wm !=_FolderConfig.Print_Watermark)
                _FolderConfig.Print_Watermark = _wm;

            ppCmbxWatermark.SelectedIndex = -1;
        }

        private void ppChbxDisAutoDuplex_CheckedChanged(object sender, EventArgs e)
        {
            if(_Initializing)
                return;
 
            // The value is written straight into _FolderConfig on every change the user makes. The
            // _Initializing guard above keeps changes made by code while the flag is set from
            // being written.
            _FolderConfig.Print_DisableDuplex = ppChbxDisAutoDuplex.Checked;

            // The folder named "WELDAZA" never shows a reset-to-default button for duplex. Other
            // folders show it only while the checkbox differs from the default.
            ppBtnDeftDisAutoDuplx.Visible = !_FolderConfig.Name.Equals("WELDAZA") && !_DefaultDisableDuplex.Equals(ppChbxDisAutoDuplex.Checked);
            ppLblAutoDuplexDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDeftDisAutoDuplx.Visible;
        }
        #endregion
        #region StatusMessage

        private void btnStMsg_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiStMsg, btnStMsg);
        }
        #endregion
        #region Methods to handle Edit Format
        private void btnFormatSettings_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiFmtSettings, btnFormatSettings);
            // Records the format combo's index only while _InitialIndex is below -1. SelectedIndex
            // is never below -1, so the first click stores a value and later clicks leave it
            // alone.
            if (_InitialIndex < -1)
                _InitialIndex = ppCmbxFormat.SelectedIndex;
        }

        private void ppBtnDefaultFmt_Click(object sender, EventArgs e)
        {
            // Only clears the format combo's selection; nothing is written to _FolderConfig here.
            ppCmbxFormat.SelectedIndex = -1;
        }
        #endregion
        #region Methods to handle change bar settings

        /// <summary>
        /// Enables the user-specified change bar group in two cases: the combo holds
        /// WithUserSpecified, or the combo is empty and pcb, the default passed in by the caller,
        /// is WithUserSpecified. For example, an empty combo with a default of WithUserSpecified
        /// still enables the group.
        /// </summary>
        private void setEnabledUserSpecifiedChgBarCombos(PrintChangeBar pcb)
        {
            bool setEnabled = (ppCmbxChangeBarType.SelectedValue != null
                 && ppCmbxChangeBarType.SelectedValue.Equals(PrintChangeBar.WithUserSpecified));
            if (!setEnabled)
                setEnabled = (ppCmbxChangeBarType.SelectedValue == null && pcb == PrintChangeBar.WithUserSpecified);

            ppGpbxUserSpecCB.Enabled = setEnabled;
        }

        private void ppCmbxChangeBarType_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            PrintChangeBar _val ;
            _val = (PrintChangeBar)Enum.Parse(typeof(PrintChangeBar), _DefaultChgBarType);
            ProcessCmbxSelectionEnumChanged(ppCmbxChangeBarType, _val, ppBtnDefaultChgBar, ppLblChangeBarTypeDefault);
            
            // This is passed the parsed default rather than the selection, so the enable rule can
            // treat an empty combo as holding the default value.
            setEnabledUserSpecifiedChgBarCombos(_val);

        }

        private void ppBtnDefaultChgBar_Click(object sender, EventArgs e)
        {
            PrintChangeBar _cb;
            _cb = (PrintChangeBar)Enum.Parse(typeof(PrintChangeBar), _DefaultChgBarType);
            if(_cb !=_FolderConfig.Print_ChangeBar)
                _FolderConfig.Print_ChangeBar = _cb;

            ppCmbxChangeBarType.SelectedIndex = -1;
        }

        private void ppCmbxChgBarPos_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            PrintChangeBarLoc _val = (PrintChangeBarLoc)Enum.Parse(typeof(PrintChangeBarLoc), _DefaultChgBarLoc);
            ProcessCmbxSelectionEnumChanged(ppCmbxChgBarPos, _val, ppBtnDefaultCbPos, ppLblChgBarPosDefault);
        }

        private void ppBtnDefaultCbPos_Click(object sender, EventArgs e)
        {
            PrintChangeBarLoc _cbl = (PrintChangeBarLoc)Enum.Parse(typeof(PrintChangeBarLoc), _DefaultChgBarLoc);
            if(_cbl !=_FolderConfig.Print_ChangeBarLoc)
                _FolderConfig.Print_ChangeBarLoc = _cbl;

            ppCmbxChgBarPos.SelectedIndex = -1;
        }
        private void ppCmbxChgBarTxtType_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            PrintChangeBarText _val;
            _val = (PrintChangeBarText)Enum.Parse(typeof(PrintChangeBarText), _DefaultChgBarText);
            ProcessCmbxSelectionEnumChanged(ppCmbxChgBarTxtType, _val, ppBtnDefCbTxtTyp,ppLblChgBarTxtTypeDefault);
            // Runs after the selection is settled, which may include being cleared by the reset
            // click. The user text group's enabled state is then recomputed from the final combo
            // state.
            setEnabledUserSpecifiedChgBarText();
        }

        private void ppBtnDefCbTxtTyp_Click(object sender, EventArgs e)
        {
            PrintChangeBarText _cbt;
            _cbt = (PrintChangeBarText)Enum.Parse(typeof(PrintChangeBarText), _DefaultChgBarText);
            if( _cbt !=_FolderConfig.Print_ChangeBarText)
                _FolderConfig.Print_ChangeBarText = _cbt;

            ppCmbxChgBarTxtType.SelectedIndex = -1;
        }
        private void setEnabledUserSpecifiedChgBarText()
        {
            string ctext = PrintChangeBarText.UserDef.ToString();
            // Uses the same rule as the change bar type group, but compares the default by member
            // name. The group is enabled when UserDef is selected, or when nothing is selected and
            // _DefaultChgBarText is the text "UserDef".
            ppGpbxUserSpecTxt.Enabled = (ppCmbxChgBarTxtType.SelectedValue != null
                 && ppCmbxChgBarTxtType.SelectedValue.Equals(PrintChangeBarText.UserDef)) ||
                       (ppCmbxChgBarTxtType.SelectedIndex == -1 &&
                              _DefaultChgBarText.Equals(ctext));
        }
    #endregion
        #region Methods to handle showing default button and text is text is changed
        private void ppTxbxChangeBarUserMsgOne_TextChanged(object sender, EventArgs e)
        {
            // The reset button appears whenever the text differs from the default message,
            // including an emptied box when the default is not empty. The default label also needs
            // the show-defaults box to be checked.
            ppBtnDefCbTxt1.Visible = ppTxbxChangeBarUserMsgOne.Text != null && !ppTxbxChangeBarUserMsgOne.Text.Equals(_DefaultChgBarUsrMsg1);
            ppLblChgBarUserMsgOneDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt1.Visible;
        }

        private void ppTxbxChangeBarUserMsgTwo_TextChanged(object sender, EventArgs e)
        {
            ppBtnDefCbTxt2.Visible = ppTxbxChgBarUserMsgTwo.Text != null && !ppTxbxChgBarUserMsgTwo.Text.Equals(_DefaultChgBarUsrMsg2);
            ppLblChgBarUserMsgTwoDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt2.Visible;
        }
        #endregion
        #region EditSettings
        private void btnEdSettings_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiEditSettings, btnEdSettings);
        }
        private void ppCmbxStpEditorCols_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_Initializing)
                return;

            FormatColumns _val = (FormatColumns)Enum.Parse(typeof(FormatColumns), _DefaultFormatColumns);
            ProcessCmbxSelectionEnumChanged(ppCmbxStpEditorCols, _val, ppBtnDefEdCols, ppLblStpEditorColsDefault);
        }
        private void ppBtnDefEdCols_Click(object sender, EventArgs e)
        {
            FormatColumns _cols = (FormatColumns)Enum.Parse(typeof(FormatColumns), _DefaultFormatColumns);
            if(_cols !=_FolderConfig.Format_Columns)
                _FolderConfig.Format_Columns = _cols;

            ppCmbxStpEditorCols.SelectedIndex = -1;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Produces the text that cGetColor reads back. A named color gives its name, and any other
        /// color gives its bracketed components. For example, FromArgb(255, 10, 20, 30) becomes
        /// "[A=255,R=10,G=20,B=30]".
        /// </summary>
        private string strMakeColorName(Color c)
        {
            string strcolor = "";
            if (c.IsNamedColor)
                strcolor = c.Name;
            else
                strcolor = String.Format("[A={0},R={1},G={2},B={3}]", c.A, c.R, c.G, c.B);
            return strcolor;
        }

        /// <summary>
        /// Null or empty text gives White. Bracketed text loses its first and last characters, is
        /// split on commas, and each part is trimmed of leading spaces. Four parts are read as
        /// "A=", "R=", "G=", "B=" pairs by dropping their first two characters, so
        /// "[A=255,R=10,G=20,B=30]" gives alpha 255 and RGB 10, 20, 30. Exactly three parts are
        /// read as bare numbers, so "[10, 20, 30]" gives an opaque color. Any other text goes to
        /// Color.FromName, and non-numeric parts make int.Parse throw.
        /// </summary>
        private static Color cGetColor(string strColor)
        {
            Color selColor;
            if (strColor == null || strColor.Equals(""))
            {
                selColor = Color.White;
            }
            else
            {
                if (strColor[0] == '[')
                {
                    string[] strcompcolor = strColor.Substring(1, strColor.Length - 2).Split(",".ToCharArray());
                    int i = 0;
                    foreach (string s in strcompcolor)
                    {
                        // An index counter is used because a foreach variable cannot be assigned.
                        // After the loop, i holds the part count that picks the parse below.
                        strcompcolor[i] = strcompcolor[i].TrimStart(' ');
                        i++;
                    }
                    if (i == 3)
                        selColor = Color.FromArgb(int.Parse(strcompcolor[0]), int.Parse(strcompcolor[1]),
                                                  int.Parse(strcompcolor[2]));
                    else
                        selColor = Color.FromArgb(int.Parse(strcompcolor[0].Substring(2)),
                                                  int.Parse(strcompcolor[1].Substring(2)),
                                                  int.Parse(strcompcolor[2].Substring(2)),
                                                  int.Parse(strcompcolor[3].Substring(2)));
                }
                else
                    selColor = Color.FromName(strColor);
            }
            return selColor;
        }

        /// <summary>
        /// Only a non-empty default is shown. The same text goes to the default label and to the
        /// combo's watermark text, which the combo displays while nothing is selected.
        /// </summary>
        private static void SetupDefault(string defaultText, Label lbl, ComboBoxEx cmbo)
        {
            if(defaultText != null && !defaultText.Equals(""))
            {
                string txt = string.Format("{0}",defaultText);
                lbl.Text = txt;
                cmbo.WatermarkText = txt;
            }
        }
        /// <summary>
        /// Every default label follows the same rule: it is shown only when the "show defaults" box
        /// is checked and its reset button is visible. The graphics extension label is the
        /// exception and is also shown on the WELDAZA node.
        /// </summary>
        private void defaultSettingsVisiblity()
        {
            ppLblDefSettingsInfo.Visible = ppCbShwDefSettings.Checked;
            ppLblChgBarUserMsgOneDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt1.Visible;
            ppLblChgBarUserMsgTwoDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt2.Visible;
            ppLblAutoDuplexDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDeftDisAutoDuplx.Visible;
            ppLblStpEditorColsDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefEdCols.Visible;
            ppLblGrphFileExtDefault.Visible = ((ppCbShwDefSettings.Checked || _IsWeldazaNode) && ppBtnDefaultGrphFileExt.Visible);
            ppLblWatermarkDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefWatermark.Visible;
            ppLblChgBarTxtTypeDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxtTyp.Visible;
            ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            ppLblChangeBarTypeDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultChgBar.Visible;
            ppLblChgBarPosDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultCbPos.Visible;
        }

        /// <summary>
        /// Serves the string-valued graphics extension combo. When the chosen entry equals the
        /// default string, the reset button is shown, focused and clicked, which stores the default
        /// and clears the combo. Afterwards the button stays visible only while something is
        /// selected. Its label shows when defaults are shown or on the WELDAZA node. Unlike the
        /// enum version, this does not set _Initializing, so the clear in the reset click re-enters
        /// the combo's change handler, which then finds no selection.
        /// </summary>
        private void ProcessCmbxSelectedValueChange(ComboBoxEx cmbx, string defstr, ButtonX button, Label deflabel)
        {
            if (cmbx.SelectedIndex != -1 && defstr != null
                && defstr.Equals(cmbx.SelectedValue))
            {
                button.Visible = true;
                button.Focus();
                button.PerformClick();
            }

            button.Visible = (cmbx.SelectedValue != null);
            deflabel.Visible = (ppCbShwDefSettings.Checked || _IsWeldazaNode) && button.Visible;
        }

        /// <summary>
        /// Serves the enum combos. Selecting the default value clicks the reset button, which
        /// stores the default and clears the combo. _Initializing is held true around this, so each
        /// SelectedIndex = -1 assignment makes the SelectedValueChanged handlers return early
        /// instead of running this method again. For example, picking the default watermark leaves
        /// the combo empty with its button and label hidden.
        /// </summary>
        private void ProcessCmbxSelectionEnumChanged(ComboBoxEx cmbx, object enumval,ButtonX button,Label deflabel)
        {
            // The index test comes first, so SelectedValue is not dereferenced when nothing is
            // selected.
            if ( cmbx.SelectedIndex != -1 && cmbx.SelectedValue.Equals(enumval))
            {
                _Initializing = true;
                button.Visible = true;
                button.Focus();
                button.PerformClick();
                cmbx.SelectedIndex = -1;
                _Initializing = false;
            }
            // The WELDAZA node never shows the enum reset buttons, because it has no parent to
            // inherit from.
            button.Visible = !_IsWeldazaNode && cmbx.SelectedValue != null && cmbx.SelectedIndex >= 0;
            deflabel.Visible = ppCbShwDefSettings.Checked && button.Visible;
        }

        private void ProcessButtonClick(TabItem tab, ButtonX button)
        {
            // Every navigation button is unchecked before the chosen one is checked, so only one
            // appears checked while its tab is shown.
            ClearAllCheckedButtons();
            tcFolder.SelectedTab = tab;
            button.Checked = true;

        }
        private void ClearAllCheckedButtons()
        {
            btnGeneral.Checked = false;
            btnEdSettings.Checked = false;
            btnFormatSettings.Checked = false;
            btnOutputSettings.Checked = false;
            btnRefObjs.Checked = false;
            btnStMsg.Checked = false;
            btnAnnoTypes.Checked = false;
            btnRevisionStages.Checked = false;
        }

        #endregion

        #region Tab control event handlers
        private void tabpage_Enter(object sender, EventArgs e)
        {
            // Label visibility is recomputed each time a tab page is entered, so labels match
            // reset buttons that were shown or hidden elsewhere.
            defaultSettingsVisiblity();
        }
        #endregion

        private void ppBtnDefCbTxt1_Click(object sender, EventArgs e)
        {
            // The default message is written only when the folder's stored message differs, and
            // only then are the button and label hidden. The text box keeps its current text.
            if(_DefaultChgBarUsrMsg1 != _FolderConfig.Print_UserCBMess1)
            {
                _FolderConfig.Print_UserCBMess1 = _DefaultChgBarUsrMsg1;
                ppLblChgBarUserMsgOneDefault.Visible = false;
                ppBtnDefCbTxt1.Visible = false;
            }
        }

        private void ppBtnDefCbTxt2_Click(object sender, EventArgs e)
        {
            if (_DefaultChgBarUsrMsg2 != _FolderConfig.Print_UserCBMess2)
            {
                _FolderConfig.Print_UserCBMess2 = _DefaultChgBarUsrMsg2;
                ppLblChgBarUserMsgTwoDefault.Visible = false;
                ppBtnDefCbTxt2.Visible = false;
            }
        }

        private void ppBtnDeftDisAutoDuplx_Click(object sender, EventArgs e)
        {
            ppChbxDisAutoDuplex.Checked = _DefaultDisableDuplex;
            // The value is also written explicitly, because setting Checked to the value it
            // already has raises no CheckedChanged.
            _FolderConfig.Print_DisableDuplex = ppChbxDisAutoDuplex.Checked;
            ppBtnDeftDisAutoDuplx.Visible = false;
            ppLblAutoDuplexDefault.Visible = false;
        }

        private void frmFolderProperties_Shown(object sender, EventArgs e)
        {
            // Focus starts in the name box, so leaving it runs the blank-name and uniqueness
            // checks in ppRTxtName_Leave.
            ppRTxtName.Focus();
        }

        private void btnAnnoTypes_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiAnnoTypes, btnAnnoTypes);
        }

        private void btnApprvStages_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiRevisionStages, btnRevisionStages);
        }

        #region Annotation Types
        private void lbAnnotationTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // btnAnnoTypeUndo.Enabled acts as the pending-edit flag, set by the text boxes'
            // TextChanged handlers. When it is set, the edited name and print location are saved
            // into the entry at _LastAnnotationTypeInfoIndex, the one loaded before this selection
            // change. An empty location is stored as 0.
            if (btnAnnoTypeUndo.Enabled)
            {
                // Undo and Apply are cleared before the rebind, so any selection change raised
                // during the rebind skips this save block and only reloads.
                btnAnnoTypeUndo.Enabled = false;
                btnAnnoTypeApply.Enabled = false;
                myLocalAnnotationTypeInfoList[_LastAnnotationTypeInfoIndex].Name = tbxAnnotationDescription.Text;
                myLocalAnnotationTypeInfoList[_LastAnnotationTypeInfoIndex].PrntLoc = int.Parse(txbPrntLoc.Text == "" ? "0" : txbPrntLoc.Text);
                RefreshAnnotationTypeList();
            }
            LoadLocalAnnotationTypeInfo();
        }

        private void LoadLocalAnnotationTypeInfo()
        {
            btnAnnoTypeUndo.Enabled = false;
            btnAnnoTypeApply.Enabled = false;
            // The index is recorded here, so the next save writes back to this entry even after
            // the list box selection has moved on.
            _LastAnnotationTypeInfoIndex = lbAnnotationTypes.SelectedIndex;
            LocalAnnotationTypeInfo lati = lbAnnotationTypes.SelectedValue as LocalAnnotationTypeInfo;
            // With nothing selected, the name box is cleared and disabled and the print location
            // fields are hidden, leaving only New enabled.
            if (lati == null)
            {
                tbxAnnotationDescription.Text = "";
                tbxAnnotationDescription.Enabled = false;
                btnAnnoTypeUndo.Enabled = false;
                btnAnnoTypeApply.Enabled = false;
                btnAnnoTypeNew.Enabled = true;
                btnAnnoTypeRemove.Enabled = false;
                txbxRemoveMsg.Visible = false;
                lblAnnoTypeCntMessage.Visible = false;
                txbPrntLoc.Visible = false;
                lblPrintTxt.Visible = false;
            }
            else
            {
                tbxAnnotationDescription.Enabled = true;
                tbxAnnotationDescription.Text = lati.Name;
                // These are set after the name text is assigned, so the freshly loaded name does
                // not count as an edit through the TextChanged handler that enables both.
                btnAnnoTypeUndo.Enabled = false;
                btnAnnoTypeApply.Enabled = false;
                txbPrntLoc.Visible = true;
                lblPrintTxt.Visible = true;
                // A print location of 0 is shown as an empty box, and an empty box is saved back
                // as 0, so the two mean the same.
                txbPrntLoc.Text = lati.PrntLoc != 0 ? lati.PrntLoc.ToString() : "";
                // Removal is allowed only for types that no annotation uses. Otherwise the use
                // count is shown, for example "Comment is used in 3 places".
                if (lati.AnnotationTypeAnnotationCount == 0)
                {
                    btnAnnoTypeRemove.Enabled = true;
                    txbxRemoveMsg.Visible = false;
                    lblAnnoTypeCntMessage.Visible = false;
                }
                else
                {
                    string msg = string.Format("{0} is used in {1} places", lati.Name, lati.AnnotationTypeAnnotationCount);
                    btnAnnoTypeRemove.Enabled = false;
                    lblAnnoTypeCntMessage.Text = msg;
                    txbxRemoveMsg.Visible = true;
                    lblAnnoTypeCntMessage.Visible = true;
                }
                if (lbAnnotationTypes.SelectedIndex >= 0)
                {
                    tbxAnnotationDescription.Focus();
                    tbxAnnotationDescription.SelectAll();
                }
            }
        }

        private void tbxAnnotationDescription_TextChanged(object sender, EventArgs e)
        {
            btnAnnoTypeUndo.Enabled = true;
            btnAnnoTypeApply.Enabled = true;
        }

        private void tbxAnnotationPrntLoc_TextChanged(object sender, EventArgs e)
        {
            btnAnnoTypeUndo.Enabled = true;
            btnAnnoTypeApply.Enabled = true;
        }

        private void tiAnnoTypes_Click(object sender, EventArgs e)
        {
            // Clicking the tab clears the selection, so the editing fields drop to their empty
            // state through the selection change handler.
            lbAnnotationTypes.SelectedIndex = -1;
            lbAnnotationTypes.Invalidate();
        }

        private void RefreshAnnotationTypeList()
        {
            // The list does not notify the ListBox when it changes. Setting DataSource to null and
            // then back forces the control to rebind and show added, removed or renamed entries.
            // The rebind selects the binding's position, which a removal leaves past a shrunk list
            // until the binding is refreshed from the list.
            lbAnnotationTypes.DataSource = null;
            ((CurrencyManager)lbAnnotationTypes.BindingContext[myLocalAnnotationTypeInfoList]).Refresh();
            lbAnnotationTypes.DataSource = myLocalAnnotationTypeInfoList;
            lbAnnotationTypes.DisplayMember = "Name";
        }

        private void btnAnnoTypeNew_Click(object sender, EventArgs e)
        {
            // Pending edits to the current entry are saved first, as in the selection handler. The
            // new type gets its TypeID appended, so TypeID 12 gives "New Annotation Type 12". It
            // is then added, selected, and its index recorded.
            if (btnAnnoTypeUndo.Enabled)
            {
                btnAnnoTypeUndo.Enabled = false;
                btnAnnoTypeApply.Enabled = false;
                myLocalAnnotationTypeInfoList[_LastAnnotationTypeInfoIndex].Name = tbxAnnotationDescription.Text;
                myLocalAnnotationTypeInfoList[_LastAnnotationTypeInfoIndex].PrntLoc = int.Parse(txbPrntLoc.Text == "" ? "0" : txbPrntLoc.Text);
                RefreshAnnotationTypeList();
            }
            LocalAnnotationTypeInfo lati = new LocalAnnotationTypeInfo("New Annotation Type");
            lati.Name = string.Format("{0} {1}", lati.Name, lati.TypeID);
            myLocalAnnotationTypeInfoList.Add(lati);
            btnAnnoTypeUndo.Enabled = false;
            btnAnnoTypeApply.Enabled = false;
            RefreshAnnotationTypeList();
            btnAnnoTypeRemove.Enabled = true;
            lbAnnotationTypes.SelectedIndex = lbAnnotationTypes.Items.Count - 1;
            _LastAnnotationTypeInfoIndex = lbAnnotationTypes.SelectedIndex;
        }

        private void btnAnnoTypeUndo_Click(object sender, EventArgs e)
        {
            // Reverts the last edit in both boxes and clears the pending-edit flag, so a following
            // selection change does not save the boxes' contents.
            tbxAnnotationDescription.Undo();
            txbPrntLoc.Undo();
            btnAnnoTypeUndo.Enabled = false;
            btnAnnoTypeApply.Enabled = false;
        }

        private void btnAnnoTypeRemove_Click(object sender, EventArgs e)
        {
            LocalAnnotationTypeInfo lati = lbAnnotationTypes.SelectedValue as LocalAnnotationTypeInfo;
            myLocalAnnotationTypeInfoList.Remove(lati);
            // The selected index is read after the item is removed from the list but before the
            // rebind, so it is still the old position. If the removed item was last, the previous
            // item is selected. Otherwise the item that moved into that position is selected.
            // Either is loaded, also none once the list is empty (the name box then clears and
            // is disabled).
            int index = lbAnnotationTypes.SelectedIndex;
            // Remove is turned off here. LoadLocalAnnotationTypeInfo turns it back on only when
            // the newly selected type has no annotations.
            btnAnnoTypeRemove.Enabled = false;
            btnAnnoTypeUndo.Enabled = false;
            btnAnnoTypeApply.Enabled = false;
            RefreshAnnotationTypeList();
            if (index > lbAnnotationTypes.Items.Count - 1)
                lbAnnotationTypes.SelectedIndex = index - 1;
            else
                lbAnnotationTypes.SelectedIndex = index;
            LoadLocalAnnotationTypeInfo();
        }

        private void txbAnnotationPrntLoc_Validating(object sender, CancelEventArgs e)
        {
            // Validation is skipped while _ValidateTextBox is false. An empty box counts as 0, and
            // any other text must parse as an int, or the move is cancelled with a message. For
            // example, "12a" is rejected, while "" and "-3" pass.
            if (!_ValidateTextBox)
                return;

            string prntLoc = txbPrntLoc.Text;
            if (prntLoc == "")
                prntLoc = "0";
            int loc;
            if (!int.TryParse(prntLoc, out loc))
            {
                MessageBox.Show("Invalid Print Location, must be an integer.", "Print Text Location");
                e.Cancel = true;
            }
        }

        private void tbxAnnotationDescription_Validating(object sender, CancelEventArgs e)
        {
            if (!_ValidateTextBox)
                return;

            string name = tbxAnnotationDescription.Text;
            LocalAnnotationTypeInfo selected = lbAnnotationTypes.SelectedValue as LocalAnnotationTypeInfo;
            // Names that are blank or only whitespace are rejected. Otherwise every entry is
            // compared by exact, case-sensitive name, and a match on another TypeID rejects the
            // edit, so "Note" beside an existing "Note" fails while "note" passes. The entry being
            // edited is excluded by its TypeID, so keeping its own name is allowed.
            if (name.Trim().Length == 0)
            {
                MessageBox.Show("An Annotation Type Name Cannot Be Blank", "Annotation Type");
                e.Cancel = true;
            }
            else
            {
                foreach (LocalAnnotationTypeInfo lati in myLocalAnnotationTypeInfoList)
                {
                    if (lati.Name == name && lati.TypeID != selected.TypeID)
                    {
                        MessageBox.Show("An Annotation Type of this Name already exists.", "Annotation Type");
                        e.Cancel = true;
                    }
                }
            }
        }

        private void btnAnnoTypeRemove_MouseEnter(object sender, EventArgs e)
        {
            // Validation is off while the pointer is over Remove. Clicking Remove can then take
            // focus from a box holding invalid or duplicate text without the Validating handlers
            // cancelling the move. Leaving the button turns validation back on.
            _ValidateTextBox = false;
        }

        private void btnAnnoTypeRemove_MouseLeave(object sender, EventArgs e)
        {
            _ValidateTextBox = true;
        }
        #endregion

        #region Revision Stages
        private void tbRevisionStage_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the stage name sets the pending-edit flag, as with annotation types.
            btnRevisoinStageUndo.Enabled = true;
            btnRevisionStageApply.Enabled = true;
        }

        private void btnRevisionStageNew_Click(object sender, EventArgs e)
        {
            // Mirrors the new-annotation-type handler for stages. The pending name and approval
            // state go to the entry at _LastStageInfoIndex, with the approval radio button stored
            // as 1 and otherwise 0. The new stage gets its ID appended, so ID 4 gives "New Stage
            // 4".
            if (btnRevisoinStageUndo.Enabled)
            {
                btnRevisoinStageUndo.Enabled = false;
                btnRevisionStageApply.Enabled = false;
                myLocalStageInfoList[_LastStageInfoIndex].Name = tbRevisionStage.Text;
                myLocalStageInfoList[_LastStageInfoIndex].IsApproved = rbApprovalStage.Checked ? 1 : 0;
                RefreshRevisionStagesList();
            }
            LocalStageInfo lsi = new LocalStageInfo("New Stage", 0);
            lsi.Name = string.Format("{0} {1}", lsi.Name, lsi.ID);
            myLocalStageInfoList.Add(lsi);
            btnRevisoinStageUndo.Enabled = false;
            btnRevisionStageApply.Enabled = false;
            RefreshRevisionStagesList();
            btnRevisionStageRemove.Enabled = true;
            lbRevisionStages.SelectedIndex = lbRevisionStages.Items.Count - 1;
        }

        private void RefreshRevisionStagesList()
        {
            // Uses the same null-then-rebind refresh as RefreshAnnotationTypeList, for the stage
            // list.
            lbRevisionStages.DataSource = null;
            ((CurrencyManager)lbRevisionStages.BindingContext[myLocalStageInfoList]).Refresh();
            lbRevisionStages.DataSource = myLocalStageInfoList;
            lbRevisionStages.DisplayMember = "Name";
        }

        private void btnRevisionStageRemove_Click(object sender, EventArgs e)
        {
            LocalStageInfo lsi = lbRevisionStages.SelectedValue as LocalStageInfo;
            myLocalStageInfoList.Remove(lsi);
            // Follows the same removal sequence as annotation types. The index is read after the
            // list removal but before the rebind, and the previous position is chosen only when
            // the old one is now past the end.
            int index = lbRevisionStages.SelectedIndex;
            btnRevisionStageRemove.Enabled = false;
            btnRevisoinStageUndo.Enabled = false;
            btnRevisionStageApply.Enabled = false;
            RefreshRevisionStagesList();
            if (index > lbRevisionStages.Items.Count - 1)
                lbRevisionStages.SelectedIndex = index - 1;
            else
                lbRevisionStages.SelectedIndex = index;
            LoadLocalStageInfo();
        }

        private void btnRevisionStageUndo_Click(object sender, EventArgs e)
        {
            tbRevisionStage.Undo();
            btnRevisoinStageUndo.Enabled = false;
            btnRevisionStageApply.Enabled = false;
            LocalStageInfo lsi = lbRevisionStages.SelectedValue as LocalStageInfo;
            // The name is reverted through TextBox.Undo, while the radio buttons are reset from
            // the stored IsApproved, where any value above 0 means an approval stage.
            rbApprovalStage.Checked = lsi.IsApproved > 0;
            rbWorkflowStage.Checked = lsi.IsApproved == 0;
        }

        private void lbRevisionStages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves pending stage edits into the entry at _LastStageInfoIndex before loading the
            // new selection. The flags are cleared ahead of the rebind, as in the annotation list.
            if (btnRevisoinStageUndo.Enabled)
            {
                btnRevisoinStageUndo.Enabled = false;
                btnRevisionStageApply.Enabled = false;
                myLocalStageInfoList[_LastStageInfoIndex].Name = tbRevisionStage.Text;
                myLocalStageInfoList[_LastStageInfoIndex].IsApproved = rbApprovalStage.Checked ? 1 : 0;
                RefreshRevisionStagesList();
            }
            LoadLocalStageInfo();
        }
        #endregion
    }
}
