using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;

namespace WELDAZA
{
    public partial class frmFolderProperties : DevComponents.DotNetBar.Office2007Form
    {
        private FolderConfig _FolderConfig;
        private bool _Initializing = false;
        // Below -1 until the starting format index is recorded.
        private int _InitialIndex = -2;
        private bool _IsWeldazaNode = false;
        private bool _ValidateTextBox = true;
        private int _LastAnnotationTypeInfoIndex = -1;
        private int _LastStageInfoIndex = -1;
        private LocalAnnotationTypeInfoList myLocalAnnotationTypeInfoList;
        private LocalStageInfoList myLocalStageInfoList;
        // The values this folder inherits from its parents, the enum ones as enum names.
        private string _DefaultChgBarLoc;
        private string _DefaultChgBarText;
        private string _DefaultChgBarType;
        private string _DefaultChgBarUsrMsg1;
        private string _DefaultChgBarUsrMsg2;
        private bool _DefaultDisableDuplex;
        private string _DefaultFormatColumns;
        private string _DefaultFormatName;
        private string _DefaultROGraficFileExtension;
        private string _DefaultWatermark;

        public frmFolderProperties(FolderConfig folderConfig)
        {
            _FolderConfig = folderConfig;
            // The top folder has no parent to inherit from.
            _IsWeldazaNode = _FolderConfig.MyFolder.ParentID == _FolderConfig.MyFolder.FolderID;
            InitializeComponent();
        }

        private void frmFolderProperties_Load(object sender, EventArgs e)
        {
            _Initializing = true;
            FolderInfo parent = _IsWeldazaNode ? null : _FolderConfig.MyFolder.MyFolderInfo.MyParent;
            FolderConfig def = parent == null ? new FolderConfig("<Config/>") : parent.FolderConfig;
            _DefaultFormatName = parent == null || parent.ActiveFormat == null ? null : parent.ActiveFormat.FullName;
            _DefaultWatermark = def.Print_Watermark.ToString();
            _DefaultChgBarType = def.Print_ChangeBar.ToString();
            _DefaultChgBarLoc = def.Print_ChangeBarLoc.ToString();
            _DefaultChgBarText = def.Print_ChangeBarText.ToString();
            _DefaultChgBarUsrMsg1 = def.Print_UserCBMess1;
            _DefaultChgBarUsrMsg2 = def.Print_UserCBMess2;
            _DefaultDisableDuplex = def.Print_DisableDuplex;
            _DefaultFormatColumns = def.Format_Columns.ToString();
            _DefaultROGraficFileExtension = def.Graphics_defaultext;

            ppCmbxFormat.DataSource = FormatInfoList.Get();
            ppCmbxFormat.DisplayMember = "FullName";
            ppCmbxFormat.ValueMember = "FullName";
            ppCmbxGrphFileExt.DataSource = ImageCodecInfo.GetImageEncoders();
            SetupEnumCombo<PrintWatermark>(ppCmbxWatermark);
            SetupEnumCombo<PrintChangeBar>(ppCmbxChangeBarType);
            SetupEnumCombo<PrintChangeBarLoc>(ppCmbxChgBarPos);
            SetupEnumCombo<PrintChangeBarText>(ppCmbxChgBarTxtType);
            SetupEnumCombo<FormatColumns>(ppCmbxStpEditorCols);
            folderConfigBindingSource.DataSource = _FolderConfig;
            SetupDefault(_DefaultFormatName, ppLblFormatDefault, ppCmbxFormat);
            SetupDefault(_DefaultWatermark, ppLblWatermarkDefault, ppCmbxWatermark);
            SetupDefault(_DefaultChgBarType, ppLblChangeBarTypeDefault, ppCmbxChangeBarType);
            SetupDefault(_DefaultChgBarLoc, ppLblChgBarPosDefault, ppCmbxChgBarPos);
            SetupDefault(_DefaultChgBarText, ppLblChgBarTxtTypeDefault, ppCmbxChgBarTxtType);
            SetupDefault(_DefaultFormatColumns, ppLblStpEditorColsDefault, ppCmbxStpEditorCols);
            SetupDefault(_DefaultROGraficFileExtension, ppLblGrphFileExtDefault, ppCmbxGrphFileExt);
            ppLblChgBarUserMsgOneDefault.Text = _DefaultChgBarUsrMsg1;
            ppLblChgBarUserMsgTwoDefault.Text = _DefaultChgBarUsrMsg2;
            ppLblAutoDuplexDefault.Text = _DefaultDisableDuplex ? "Disabled" : "Enabled";
            tbSqlTimeout.Text = _FolderConfig.GetValue("Default", "SqlTimeout");

            myLocalAnnotationTypeInfoList = new LocalAnnotationTypeInfoList(AnnotationTypeInfoList.Get());
            RefreshAnnotationTypeList();
            myLocalStageInfoList = new LocalStageInfoList(StageInfoList.Get());
            RefreshRevisionStagesList();
            ProcessButtonClick(tiGeneral, btnGeneral);
            _Initializing = false;
            defaultSettingsVisiblity();
        }

        private static void SetupEnumCombo<T>(ComboBox cmbx)
        {
            cmbx.DisplayMember = "Description";
            cmbx.ValueMember = "EValue";
            cmbx.DataSource = EnumDetail<T>.Details();
        }

        private void btnGeneral_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiGeneral, btnGeneral);
        }

        private void ppBtnOK_Click(object sender, EventArgs e)
        {
            folderConfigBindingSource.EndEdit();
            int timeout;
            if (int.TryParse(tbSqlTimeout.Text, out timeout) || tbSqlTimeout.Text == "")
                _FolderConfig.SetValue("Default", "SqlTimeout", tbSqlTimeout.Text);
            _FolderConfig.MyFolder.Save();
            SaveAnnotationTypes();
            SaveStages();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Writes the local annotation types back: removed ones are deleted, new ones (negative IDs) made, changed ones saved.
        /// </summary>
        private void SaveAnnotationTypes()
        {
            foreach (AnnotationTypeInfo ati in AnnotationTypeInfoList.Get())
                if (!myLocalAnnotationTypeInfoList.Exists(delegate (LocalAnnotationTypeInfo l) { return l.TypeID == ati.TypeID; }))
                    AnnotationType.Delete(ati.TypeID);
            foreach (LocalAnnotationTypeInfo lati in myLocalAnnotationTypeInfoList)
            {
                if (lati.TypeID < 0)
                    AnnotationType.MakeAnnotationType(lati.Name, AnnotationTypeXml(null, lati.PrntLoc)).Dispose();
                else
                {
                    using (AnnotationType at = AnnotationType.Get(lati.TypeID))
                    {
                        string config = AnnotationTypeXml(at.Config, lati.PrntLoc);
                        if (at.Name == lati.Name && at.Config == config) continue;
                        at.Name = lati.Name;
                        at.Config = config;
                        at.Save();
                    }
                }
            }
            AnnotationTypeInfoList.Reset();
        }
        private static string AnnotationTypeXml(string config, int prntLoc)
        {
            XMLProperties xp = new XMLProperties(string.IsNullOrEmpty(config) ? "<Config/>" : config);
            if (prntLoc != 0 || xp["PrintableText", "XLocation"] != string.Empty)
                xp["PrintableText", "XLocation"] = prntLoc.ToString();
            return xp.ToString();
        }
        private void SaveStages()
        {
            foreach (StageInfo si in StageInfoList.Get())
                if (!myLocalStageInfoList.Exists(delegate (LocalStageInfo l) { return l.ID == si.StageID; }))
                    Stage.Delete(si.StageID);
            foreach (LocalStageInfo lsi in myLocalStageInfoList)
            {
                if (lsi.ID < 0)
                    Stage.MakeStage(lsi.Name, null, lsi.IsApproved, DateTime.Now, ObvolorSettings.UserID).Dispose();
                else
                {
                    using (Stage st = Stage.Get(lsi.ID))
                    {
                        if (st.Name == lsi.Name && st.IsApproved == lsi.IsApproved) continue;
                        st.Name = lsi.Name;
                        st.IsApproved = lsi.IsApproved;
                        st.Save();
                    }
                }
            }
            StageInfoList.Reset();
        }

        private void ppBtnCancel_Click(object sender, EventArgs e)
        {
            folderConfigBindingSource.CancelEdit();
            DialogResult = DialogResult.Cancel;
            Close();
        }
        // While the mouse is over Cancel, leaving a text box does not validate it, so a bad entry cannot keep the dialog open.
        private void ppBtnCancel_MouseEnter(object sender, EventArgs e)
        {
            _ValidateTextBox = false;
        }
        private void ppBtnCancel_MouseLeave(object sender, EventArgs e)
        {
            _ValidateTextBox = true;
        }
    }
}
