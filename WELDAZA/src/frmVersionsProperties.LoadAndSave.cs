using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class frmVersionsProperties : DevComponents.DotNetBar.Office2007Form
    {
        private DocVersionConfig _DocVersionConfig;
        private ProgressBarItem _ProgressBar = null;
        private bool _Initializing = false;
        // Below -1 until the starting format index is recorded.
        private int _InitialIndex = -2;
        private string _DefaultFormatName = null;
        private string _DefaultChgBarUsrMsg1;
        private string _DefaultChgBarUsrMsg2;
        private bool _DefaultDisableDuplex;
        private List<MiniConfig> _Apples;
        private List<MiniConfig> _DeletedApples;
        private List<EnhancedMiniConfig> _Enhanced;
        private bool _EnhNeedToUnlink = false;
        private bool doingNew = false;
        private StreamWriter swROUpdate;
        private List<DocVersionInfo> NewEnhVersions = new List<DocVersionInfo>();

        /// <summary>
        /// The RO.FST of the draft's first RO association; null while it has none.
        /// </summary>
        private ROFstInfo SelectedROFst
        {
            get
            {
                DocVersion dv = _DocVersionConfig.MyDocVersion;
                return dv.DocVersionAssociationCount > 0 ? ROFstInfo.Get(dv.DocVersionAssociations[0].ROFstID) : null;
            }
        }

        public frmVersionsProperties(DocVersionConfig docVersionConfig)
        {
            _DocVersionConfig = docVersionConfig;
            InitializeComponent();
        }

        private void frmVersionsProperties_Load(object sender, EventArgs e)
        {
            _Initializing = true;
            DocVersion dv = _DocVersionConfig.MyDocVersion;
            FolderConfig fc = dv.MyFolder.FolderConfig;
            _DefaultFormatName = dv.MyFolder.MyFolderInfo.ActiveFormat == null ? null : dv.MyFolder.MyFolderInfo.ActiveFormat.FullName;
            _DefaultChgBarUsrMsg1 = fc.Print_UserCBMess1;
            _DefaultChgBarUsrMsg2 = fc.Print_UserCBMess2;
            _DefaultDisableDuplex = fc.Print_DisableDuplex;
            ppLblFormatDefault.Text = _DefaultFormatName;
            ppLblChgBarUserMsgOneDefault.Text = _DefaultChgBarUsrMsg1;
            ppLblChgBarUserMsgTwoDefault.Text = _DefaultChgBarUsrMsg2;
            ppLblAutoDuplexDefault.Text = _DefaultDisableDuplex ? "Disabled" : "Enabled";

            ppRTxtName.Text = dv.Name;
            ppCmbxFormat.DisplayMember = "FullName";
            ppCmbxFormat.ValueMember = "FullName";
            ppCmbxFormat.DataSource = FormatInfoList.Get();
            if (dv.MyFormat == null) ppCmbxFormat.SelectedIndex = -1;
            else ppCmbxFormat.SelectedValue = dv.MyFormat.FullName;
            ppTxtBxPDFLoc.Text = _DocVersionConfig.Print_PDFLocation;
            ppCmbxChangeBarType.DisplayMember = "Description";
            ppCmbxChangeBarType.ValueMember = "EValue";
            ppCmbxChangeBarType.DataSource = EnumDetail<PrintChangeBar>.Details();
            ppCmbxChangeBarType.SelectedValue = _DocVersionConfig.Print_ChangeBar;
            ppChbxDisAutoDuplex.Checked = _DocVersionConfig.Print_DisableDuplex;
            ppBtnDefCbTxt1.Visible = _DocVersionConfig.Print_UserCBMess1 != _DefaultChgBarUsrMsg1;
            ppBtnDefCbTxt2.Visible = _DocVersionConfig.Print_UserCBMess2 != _DefaultChgBarUsrMsg2;
            ppBtnDeftDisAutoDuplx.Visible = _DocVersionConfig.Print_DisableDuplex != _DefaultDisableDuplex;

            // The RO database: shown when associated, else picked from the list.
            if (SelectedROFst != null)
            {
                cmbRoDb.Visible = ppBtnRoDbBrowse.Visible = false;
                btnRoDbProperties.Visible = tbRoDb.Visible = true;
                tbRoDb.Text = string.Format("{0} ({1})", SelectedROFst.MyRODb.ROName, SelectedROFst.MyRODb.FolderPath);
                ppBtnUpRoVals.Enabled = (!dv.ROfstLastCompleted || dv.NewerRoFst);
            }
            else
            {
                foreach (RODbInfo rodbi in RODbInfoList.Get())
                    cmbRoDb.Items.Add(rodbi.ROName + " (" + rodbi.FolderPath + ")");
                ppBtnUpRoVals.Enabled = false;
            }

            // Applicabilities are the draft's units (slaves), numbered from 1.
            _Apples = new List<MiniConfig>();
            for (int i = 1; i <= _DocVersionConfig.MaxSlaveIndex; i++)
            {
                _DocVersionConfig.SelectedSlave = i;
                if (_DocVersionConfig.Unit_OwnName == string.Empty) continue; // deleted (a unit's name falls back to the Unit group's)
                MiniConfig apple = new MiniConfig();
                apple.Index = i;
                apple.Name = _DocVersionConfig.Unit_Name;
                apple.Number = _DocVersionConfig.Unit_Number;
                apple.Text = _DocVersionConfig.Unit_Text;
                _Apples.Add(apple);
            }
            _DocVersionConfig.SelectedSlave = 0;
            bsApples.DataSource = _Apples;

            _Enhanced = new List<EnhancedMiniConfig>();
            foreach (DVEnhancedDocument dve in _DocVersionConfig.MyEnhancedDocuments)
            {
                EnhancedMiniConfig cfg = new EnhancedMiniConfig();
                DocVersionInfo edvi = DocVersionInfo.Get(dve.VersionID);
                cfg.Name = edvi == null ? dve.Name : edvi.Name;
                cfg.Type = dve.Type.ToString();
                cfg.VersionID = dve.VersionID;
                _Enhanced.Add(cfg);
            }
            bsEnhanced.DataSource = _Enhanced;
            btnUnlinkDocVersion.Enabled = _Enhanced.Count > 0;
            ProcessButtonClick(tiGeneral, btnGeneral);
            _Initializing = false;
        }

        /// <summary>
        /// Only one left-side button is checked at a time.
        /// </summary>
        private void ProcessButtonClick(TabItem tab, ButtonX button)
        {
            btnGeneral.Checked = btnApplicability.Checked = btnEnhanced.Checked = false;
            tcVersions.SelectedTab = tab;
            button.Checked = true;
        }
        private void btnGeneral_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiGeneral, btnGeneral);
        }
        private void ppBtnDefaultFmt_Click(object sender, EventArgs e)
        {
            ppCmbxFormat.SelectedIndex = -1;
        }
        private void ppCbShwDefSettings_CheckedChanged(object sender, EventArgs e)
        {
            ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            ppLblChgBarUserMsgOneDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt1.Visible;
            ppLblChgBarUserMsgTwoDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefCbTxt2.Visible;
            ppLblAutoDuplexDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDeftDisAutoDuplx.Visible;
        }
        private void ppChbxDisAutoDuplex_CheckedChanged(object sender, EventArgs e)
        {
            if (_Initializing) return;
            ppBtnDeftDisAutoDuplx.Visible = ppChbxDisAutoDuplex.Checked != _DefaultDisableDuplex;
            ppLblAutoDuplexDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDeftDisAutoDuplx.Visible;
        }

        private void ppBtnOK_Click(object sender, EventArgs e)
        {
            DocVersion dv = _DocVersionConfig.MyDocVersion;
            dv.Name = ppRTxtName.Text;
            dv.MyFormat = ppCmbxFormat.SelectedIndex == -1 ? null : ((FormatInfo)ppCmbxFormat.SelectedItem).Get();
            _DocVersionConfig.Print_PDFLocation = ppTxtBxPDFLoc.Text;
            if (ppCmbxChangeBarType.SelectedValue != null)
                _DocVersionConfig.Print_ChangeBar = (PrintChangeBar)ppCmbxChangeBarType.SelectedValue;
            _DocVersionConfig.Print_DisableDuplex = ppChbxDisAutoDuplex.Checked;
            foreach (MiniConfig apple in _Apples)
            {
                // A new applicability (index 0) becomes the next unit.
                if (apple.Index == 0) apple.Index = _DocVersionConfig.MaxSlaveIndex + 1;
                _DocVersionConfig.SelectedSlave = apple.Index;
                _DocVersionConfig.Unit_Name = apple.Name;
                _DocVersionConfig.Unit_Number = apple.Number;
                _DocVersionConfig.Unit_Text = apple.Text;
            }
            // A deleted unit keeps its number with no name, which the list leaves out.
            if (_DeletedApples != null)
                foreach (MiniConfig apple in _DeletedApples)
                    if (apple.Index > 0)
                    {
                        _DocVersionConfig.SelectedSlave = apple.Index;
                        _DocVersionConfig.Unit_Name = string.Empty;
                    }
            _DocVersionConfig.SelectedSlave = 0;
            // Unlink: the draft's links are dropped, and the linked sets' links back to it.
            if (_EnhNeedToUnlink)
            {
                foreach (DVEnhancedDocument dve in _DocVersionConfig.MyEnhancedDocuments)
                    using (DocVersion edv = DocVersion.Get(dve.VersionID))
                    {
                        if (edv == null) continue;
                        edv.DocVersionConfig.RemoveEnhancedDocuments(dv.VersionID);
                        edv.Save();
                    }
                _DocVersionConfig.MyEnhancedDocuments.Clear();
                _DocVersionConfig.SaveEnhancedDocuments();
            }
            // New: the set picked is linked as an enhanced document of the new type, and points back to this draft (type 0).
            if (doingNew && cbxEnhVersions.SelectedIndex > -1)
            {
                EnhancedMiniConfig cfg = _Enhanced[_Enhanced.Count - 1];
                DocVersionInfo edvi = NewEnhVersions[cbxEnhVersions.SelectedIndex];
                _DocVersionConfig.AddEnhancedDocument(int.Parse(cfg.Type), edvi.VersionID, cfg.Name);
                using (DocVersion edv = DocVersion.Get(edvi.VersionID))
                {
                    edv.DocVersionConfig.AddEnhancedDocument(0, dv.VersionID, dv.Name);
                    edv.Save();
                }
            }
            dv.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
