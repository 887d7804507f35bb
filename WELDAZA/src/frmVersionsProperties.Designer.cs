namespace WELDAZA
{
    partial class frmVersionsProperties
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnGeneral = new DevComponents.DotNetBar.ButtonX();
            this.btnApplicability = new DevComponents.DotNetBar.ButtonX();
            this.btnEnhanced = new DevComponents.DotNetBar.ButtonX();
            this.tcVersions = new DevComponents.DotNetBar.TabControl();
            this.tcpGeneral = new DevComponents.DotNetBar.TabControlPanel();
            this.tiGeneral = new DevComponents.DotNetBar.TabItem(this.components);
            this.tcpApplicability = new DevComponents.DotNetBar.TabControlPanel();
            this.tiApplicability = new DevComponents.DotNetBar.TabItem(this.components);
            this.tcpEnhanced = new DevComponents.DotNetBar.TabControlPanel();
            this.tiEnhanced = new DevComponents.DotNetBar.TabItem(this.components);
            this.lblName = new System.Windows.Forms.Label();
            this.ppRTxtName = new System.Windows.Forms.TextBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.ppCmbxFormat = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ppBtnDefaultFmt = new DevComponents.DotNetBar.ButtonX();
            this.ppLblFormatDefault = new System.Windows.Forms.Label();
            this.ppCbShwDefSettings = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblPDFLoc = new System.Windows.Forms.Label();
            this.ppTxtBxPDFLoc = new System.Windows.Forms.TextBox();
            this.ppBtnPDFLoc = new DevComponents.DotNetBar.ButtonX();
            this.lblChangeBar = new System.Windows.Forms.Label();
            this.ppCmbxChangeBarType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ppBtnDefCbTxt1 = new DevComponents.DotNetBar.ButtonX();
            this.ppLblChgBarUserMsgOneDefault = new System.Windows.Forms.Label();
            this.ppBtnDefCbTxt2 = new DevComponents.DotNetBar.ButtonX();
            this.ppLblChgBarUserMsgTwoDefault = new System.Windows.Forms.Label();
            this.ppChbxDisAutoDuplex = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.ppBtnDeftDisAutoDuplx = new DevComponents.DotNetBar.ButtonX();
            this.ppLblAutoDuplexDefault = new System.Windows.Forms.Label();
            this.lblRoDb = new System.Windows.Forms.Label();
            this.cmbRoDb = new System.Windows.Forms.ComboBox();
            this.tbRoDb = new System.Windows.Forms.TextBox();
            this.ppBtnRoDbBrowse = new DevComponents.DotNetBar.ButtonX();
            this.btnRoDbProperties = new DevComponents.DotNetBar.ButtonX();
            this.ppBtnUpRoVals = new DevComponents.DotNetBar.ButtonX();
            this.btnPhoneList = new DevComponents.DotNetBar.ButtonX();
            this.lbApplicabilities = new System.Windows.Forms.ListBox();
            this.bsApples = new System.Windows.Forms.BindingSource(this.components);
            this.bsMiniApple = new System.Windows.Forms.BindingSource(this.components);
            this.btnNewApple = new DevComponents.DotNetBar.ButtonX();
            this.btnDelApple = new DevComponents.DotNetBar.ButtonX();
            this.lblAppleName = new System.Windows.Forms.Label();
            this.tbAppleName = new System.Windows.Forms.TextBox();
            this.lblAppleNumber = new System.Windows.Forms.Label();
            this.tbAppleNumber = new System.Windows.Forms.TextBox();
            this.lblAppleText = new System.Windows.Forms.Label();
            this.tbAppleText = new System.Windows.Forms.TextBox();
            this.lbEnhanced = new System.Windows.Forms.ListBox();
            this.bsEnhanced = new System.Windows.Forms.BindingSource(this.components);
            this.bsMiniEnhanced = new System.Windows.Forms.BindingSource(this.components);
            this.btnNewEnh = new DevComponents.DotNetBar.ButtonX();
            this.btnUnlinkDocVersion = new DevComponents.DotNetBar.ButtonX();
            this.lblEnhName = new System.Windows.Forms.Label();
            this.tbEnhName = new System.Windows.Forms.TextBox();
            this.lblEnhType = new System.Windows.Forms.Label();
            this.tbEnhType = new System.Windows.Forms.TextBox();
            this.cbxEnhVersions = new System.Windows.Forms.ComboBox();
            this.ppBtnOK = new System.Windows.Forms.Button();
            this.ppBtnCancel = new System.Windows.Forms.Button();
            this.PDFLocationBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.tcVersions)).BeginInit();
            this.SuspendLayout();
            // 
            // panButtons
            // 
            this.panButtons.Controls.Add(this.btnEnhanced);
            this.panButtons.Controls.Add(this.btnApplicability);
            this.panButtons.Controls.Add(this.btnGeneral);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(110, 330);
            // 
            // btnGeneral
            // 
            this.btnGeneral.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnGeneral.Name = "btnGeneral";
            this.btnGeneral.Size = new System.Drawing.Size(110, 28);
            this.btnGeneral.Text = "General";
            this.btnGeneral.Click += new System.EventHandler(this.btnGeneral_Click);
            // 
            // btnApplicability
            // 
            this.btnApplicability.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnApplicability.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnApplicability.Name = "btnApplicability";
            this.btnApplicability.Size = new System.Drawing.Size(110, 28);
            this.btnApplicability.Text = "Applicability";
            this.btnApplicability.Click += new System.EventHandler(this.btnApplicability_Click);
            // 
            // btnEnhanced
            // 
            this.btnEnhanced.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnEnhanced.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnEnhanced.Name = "btnEnhanced";
            this.btnEnhanced.Size = new System.Drawing.Size(110, 28);
            this.btnEnhanced.Text = "Enhanced";
            this.btnEnhanced.Click += new System.EventHandler(this.btnEnhanced_Click);
            // 
            // tcVersions
            // 
            this.tcVersions.Controls.Add(this.tcpGeneral);
            this.tcVersions.Controls.Add(this.tcpApplicability);
            this.tcVersions.Controls.Add(this.tcpEnhanced);
            this.tcVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcVersions.Name = "tcVersions";
            this.tcVersions.SelectedTabIndex = 0;
            this.tcVersions.TabsVisible = false;
            this.tcVersions.Tabs.Add(this.tiGeneral);
            this.tcVersions.Tabs.Add(this.tiApplicability);
            this.tcVersions.Tabs.Add(this.tiEnhanced);
            // 
            // tcpGeneral
            // 
            this.tcpGeneral.Controls.Add(this.lblName);
            this.tcpGeneral.Controls.Add(this.ppRTxtName);
            this.tcpGeneral.Controls.Add(this.lblFormat);
            this.tcpGeneral.Controls.Add(this.ppCmbxFormat);
            this.tcpGeneral.Controls.Add(this.ppBtnDefaultFmt);
            this.tcpGeneral.Controls.Add(this.ppLblFormatDefault);
            this.tcpGeneral.Controls.Add(this.ppCbShwDefSettings);
            this.tcpGeneral.Controls.Add(this.lblPDFLoc);
            this.tcpGeneral.Controls.Add(this.ppTxtBxPDFLoc);
            this.tcpGeneral.Controls.Add(this.ppBtnPDFLoc);
            this.tcpGeneral.Controls.Add(this.lblChangeBar);
            this.tcpGeneral.Controls.Add(this.ppCmbxChangeBarType);
            this.tcpGeneral.Controls.Add(this.ppBtnDefCbTxt1);
            this.tcpGeneral.Controls.Add(this.ppLblChgBarUserMsgOneDefault);
            this.tcpGeneral.Controls.Add(this.ppBtnDefCbTxt2);
            this.tcpGeneral.Controls.Add(this.ppLblChgBarUserMsgTwoDefault);
            this.tcpGeneral.Controls.Add(this.ppChbxDisAutoDuplex);
            this.tcpGeneral.Controls.Add(this.ppBtnDeftDisAutoDuplx);
            this.tcpGeneral.Controls.Add(this.ppLblAutoDuplexDefault);
            this.tcpGeneral.Controls.Add(this.lblRoDb);
            this.tcpGeneral.Controls.Add(this.cmbRoDb);
            this.tcpGeneral.Controls.Add(this.tbRoDb);
            this.tcpGeneral.Controls.Add(this.ppBtnRoDbBrowse);
            this.tcpGeneral.Controls.Add(this.btnRoDbProperties);
            this.tcpGeneral.Controls.Add(this.ppBtnUpRoVals);
            this.tcpGeneral.Controls.Add(this.btnPhoneList);
            this.tcpGeneral.Name = "tcpGeneral";
            this.tcpGeneral.TabItem = this.tiGeneral;
            // 
            // tiGeneral
            // 
            this.tiGeneral.AttachedControl = this.tcpGeneral;
            this.tiGeneral.Name = "tiGeneral";
            this.tiGeneral.Text = "General";
            // 
            // tcpApplicability
            // 
            this.tcpApplicability.Controls.Add(this.lbApplicabilities);
            this.tcpApplicability.Controls.Add(this.btnNewApple);
            this.tcpApplicability.Controls.Add(this.btnDelApple);
            this.tcpApplicability.Controls.Add(this.lblAppleName);
            this.tcpApplicability.Controls.Add(this.tbAppleName);
            this.tcpApplicability.Controls.Add(this.lblAppleNumber);
            this.tcpApplicability.Controls.Add(this.tbAppleNumber);
            this.tcpApplicability.Controls.Add(this.lblAppleText);
            this.tcpApplicability.Controls.Add(this.tbAppleText);
            this.tcpApplicability.Name = "tcpApplicability";
            this.tcpApplicability.TabItem = this.tiApplicability;
            // 
            // tiApplicability
            // 
            this.tiApplicability.AttachedControl = this.tcpApplicability;
            this.tiApplicability.Name = "tiApplicability";
            this.tiApplicability.Text = "Applicability";
            // 
            // tcpEnhanced
            // 
            this.tcpEnhanced.Controls.Add(this.lbEnhanced);
            this.tcpEnhanced.Controls.Add(this.btnNewEnh);
            this.tcpEnhanced.Controls.Add(this.btnUnlinkDocVersion);
            this.tcpEnhanced.Controls.Add(this.lblEnhName);
            this.tcpEnhanced.Controls.Add(this.tbEnhName);
            this.tcpEnhanced.Controls.Add(this.lblEnhType);
            this.tcpEnhanced.Controls.Add(this.tbEnhType);
            this.tcpEnhanced.Controls.Add(this.cbxEnhVersions);
            this.tcpEnhanced.Name = "tcpEnhanced";
            this.tcpEnhanced.TabItem = this.tiEnhanced;
            // 
            // tiEnhanced
            // 
            this.tiEnhanced.AttachedControl = this.tcpEnhanced;
            this.tiEnhanced.Name = "tiEnhanced";
            this.tiEnhanced.Text = "Enhanced";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(10, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(90, 20);
            this.lblName.Text = "Name:";
            // 
            // ppRTxtName
            // 
            this.ppRTxtName.Location = new System.Drawing.Point(105, 10);
            this.ppRTxtName.Name = "ppRTxtName";
            this.ppRTxtName.Size = new System.Drawing.Size(300, 20);
            this.ppRTxtName.Leave += new System.EventHandler(this.ppRTxtName_Leave);
            // 
            // lblFormat
            // 
            this.lblFormat.Location = new System.Drawing.Point(10, 40);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(90, 20);
            this.lblFormat.Text = "Format:";
            // 
            // ppCmbxFormat
            // 
            this.ppCmbxFormat.Location = new System.Drawing.Point(105, 38);
            this.ppCmbxFormat.Name = "ppCmbxFormat";
            this.ppCmbxFormat.Size = new System.Drawing.Size(270, 20);
            this.ppCmbxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ppCmbxFormat.DropDown += new System.EventHandler(this.ppCmbxFormat_DropDown);
            this.ppCmbxFormat.DropDownClosed += new System.EventHandler(this.ppCmbxFormat_DropDownClosed);
            this.ppCmbxFormat.SelectedIndexChanged += new System.EventHandler(this.ppCmbxFormat_SelectedIndexChanged);
            // 
            // ppBtnDefaultFmt
            // 
            this.ppBtnDefaultFmt.Location = new System.Drawing.Point(380, 38);
            this.ppBtnDefaultFmt.Name = "ppBtnDefaultFmt";
            this.ppBtnDefaultFmt.Size = new System.Drawing.Size(25, 20);
            this.ppBtnDefaultFmt.Text = "D";
            this.ppBtnDefaultFmt.Visible = false;
            this.ppBtnDefaultFmt.Click += new System.EventHandler(this.ppBtnDefaultFmt_Click);
            // 
            // ppLblFormatDefault
            // 
            this.ppLblFormatDefault.Location = new System.Drawing.Point(410, 40);
            this.ppLblFormatDefault.Name = "ppLblFormatDefault";
            this.ppLblFormatDefault.Size = new System.Drawing.Size(150, 20);
            this.ppLblFormatDefault.Visible = false;
            // 
            // ppCbShwDefSettings
            // 
            this.ppCbShwDefSettings.Location = new System.Drawing.Point(410, 10);
            this.ppCbShwDefSettings.Name = "ppCbShwDefSettings";
            this.ppCbShwDefSettings.Size = new System.Drawing.Size(150, 20);
            this.ppCbShwDefSettings.Text = "Show Default Settings";
            this.ppCbShwDefSettings.CheckedChanged += new System.EventHandler(this.ppCbShwDefSettings_CheckedChanged);
            // 
            // lblPDFLoc
            // 
            this.lblPDFLoc.Location = new System.Drawing.Point(10, 68);
            this.lblPDFLoc.Name = "lblPDFLoc";
            this.lblPDFLoc.Size = new System.Drawing.Size(90, 20);
            this.lblPDFLoc.Text = "PDF Location:";
            // 
            // ppTxtBxPDFLoc
            // 
            this.ppTxtBxPDFLoc.Location = new System.Drawing.Point(105, 66);
            this.ppTxtBxPDFLoc.Name = "ppTxtBxPDFLoc";
            this.ppTxtBxPDFLoc.Size = new System.Drawing.Size(270, 20);
            // 
            // ppBtnPDFLoc
            // 
            this.ppBtnPDFLoc.Location = new System.Drawing.Point(380, 66);
            this.ppBtnPDFLoc.Name = "ppBtnPDFLoc";
            this.ppBtnPDFLoc.Size = new System.Drawing.Size(25, 20);
            this.ppBtnPDFLoc.Text = "...";
            this.ppBtnPDFLoc.Click += new System.EventHandler(this.ppBtnPDFLoc_Click);
            // 
            // lblChangeBar
            // 
            this.lblChangeBar.Location = new System.Drawing.Point(10, 96);
            this.lblChangeBar.Name = "lblChangeBar";
            this.lblChangeBar.Size = new System.Drawing.Size(90, 20);
            this.lblChangeBar.Text = "Change Bars:";
            // 
            // ppCmbxChangeBarType
            // 
            this.ppCmbxChangeBarType.Location = new System.Drawing.Point(105, 94);
            this.ppCmbxChangeBarType.Name = "ppCmbxChangeBarType";
            this.ppCmbxChangeBarType.Size = new System.Drawing.Size(270, 20);
            this.ppCmbxChangeBarType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // ppBtnDefCbTxt1
            // 
            this.ppBtnDefCbTxt1.Location = new System.Drawing.Point(380, 122);
            this.ppBtnDefCbTxt1.Name = "ppBtnDefCbTxt1";
            this.ppBtnDefCbTxt1.Size = new System.Drawing.Size(25, 20);
            this.ppBtnDefCbTxt1.Text = "D";
            this.ppBtnDefCbTxt1.Visible = false;
            this.ppBtnDefCbTxt1.Click += new System.EventHandler(this.ppBtnDefCbTxt1_Click);
            // 
            // ppLblChgBarUserMsgOneDefault
            // 
            this.ppLblChgBarUserMsgOneDefault.Location = new System.Drawing.Point(410, 124);
            this.ppLblChgBarUserMsgOneDefault.Name = "ppLblChgBarUserMsgOneDefault";
            this.ppLblChgBarUserMsgOneDefault.Size = new System.Drawing.Size(150, 20);
            this.ppLblChgBarUserMsgOneDefault.Visible = false;
            // 
            // ppBtnDefCbTxt2
            // 
            this.ppBtnDefCbTxt2.Location = new System.Drawing.Point(380, 148);
            this.ppBtnDefCbTxt2.Name = "ppBtnDefCbTxt2";
            this.ppBtnDefCbTxt2.Size = new System.Drawing.Size(25, 20);
            this.ppBtnDefCbTxt2.Text = "D";
            this.ppBtnDefCbTxt2.Visible = false;
            this.ppBtnDefCbTxt2.Click += new System.EventHandler(this.ppBtnDefCbTxt2_Click);
            // 
            // ppLblChgBarUserMsgTwoDefault
            // 
            this.ppLblChgBarUserMsgTwoDefault.Location = new System.Drawing.Point(410, 150);
            this.ppLblChgBarUserMsgTwoDefault.Name = "ppLblChgBarUserMsgTwoDefault";
            this.ppLblChgBarUserMsgTwoDefault.Size = new System.Drawing.Size(150, 20);
            this.ppLblChgBarUserMsgTwoDefault.Visible = false;
            // 
            // ppChbxDisAutoDuplex
            // 
            this.ppChbxDisAutoDuplex.Location = new System.Drawing.Point(105, 176);
            this.ppChbxDisAutoDuplex.Name = "ppChbxDisAutoDuplex";
            this.ppChbxDisAutoDuplex.Size = new System.Drawing.Size(270, 20);
            this.ppChbxDisAutoDuplex.Text = "Disable Automatic Duplexing";
            this.ppChbxDisAutoDuplex.CheckedChanged += new System.EventHandler(this.ppChbxDisAutoDuplex_CheckedChanged);
            // 
            // ppBtnDeftDisAutoDuplx
            // 
            this.ppBtnDeftDisAutoDuplx.Location = new System.Drawing.Point(380, 176);
            this.ppBtnDeftDisAutoDuplx.Name = "ppBtnDeftDisAutoDuplx";
            this.ppBtnDeftDisAutoDuplx.Size = new System.Drawing.Size(25, 20);
            this.ppBtnDeftDisAutoDuplx.Text = "D";
            this.ppBtnDeftDisAutoDuplx.Visible = false;
            this.ppBtnDeftDisAutoDuplx.Click += new System.EventHandler(this.ppBtnDeftDisAutoDuplx_Click);
            // 
            // ppLblAutoDuplexDefault
            // 
            this.ppLblAutoDuplexDefault.Location = new System.Drawing.Point(410, 178);
            this.ppLblAutoDuplexDefault.Name = "ppLblAutoDuplexDefault";
            this.ppLblAutoDuplexDefault.Size = new System.Drawing.Size(150, 20);
            this.ppLblAutoDuplexDefault.Visible = false;
            // 
            // lblRoDb
            // 
            this.lblRoDb.Location = new System.Drawing.Point(10, 206);
            this.lblRoDb.Name = "lblRoDb";
            this.lblRoDb.Size = new System.Drawing.Size(90, 20);
            this.lblRoDb.Text = "RO Database:";
            // 
            // cmbRoDb
            // 
            this.cmbRoDb.Location = new System.Drawing.Point(105, 204);
            this.cmbRoDb.Name = "cmbRoDb";
            this.cmbRoDb.Size = new System.Drawing.Size(270, 20);
            this.cmbRoDb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRoDb.SelectedIndexChanged += new System.EventHandler(this.cmbRoDb_SelectedIndexChanged);
            // 
            // tbRoDb
            // 
            this.tbRoDb.Location = new System.Drawing.Point(105, 204);
            this.tbRoDb.Name = "tbRoDb";
            this.tbRoDb.Size = new System.Drawing.Size(270, 20);
            this.tbRoDb.ReadOnly = true;
            this.tbRoDb.Visible = false;
            // 
            // ppBtnRoDbBrowse
            // 
            this.ppBtnRoDbBrowse.Location = new System.Drawing.Point(380, 204);
            this.ppBtnRoDbBrowse.Name = "ppBtnRoDbBrowse";
            this.ppBtnRoDbBrowse.Size = new System.Drawing.Size(25, 20);
            this.ppBtnRoDbBrowse.Text = "...";
            this.ppBtnRoDbBrowse.Click += new System.EventHandler(this.ppBtnRoDbBrowse_Click);
            // 
            // btnRoDbProperties
            // 
            this.btnRoDbProperties.Location = new System.Drawing.Point(380, 204);
            this.btnRoDbProperties.Name = "btnRoDbProperties";
            this.btnRoDbProperties.Size = new System.Drawing.Size(25, 20);
            this.btnRoDbProperties.Text = "P";
            this.btnRoDbProperties.Visible = false;
            this.btnRoDbProperties.Click += new System.EventHandler(this.ppBtnRoDbBrowse_Click);
            // 
            // ppBtnUpRoVals
            // 
            this.ppBtnUpRoVals.Location = new System.Drawing.Point(105, 232);
            this.ppBtnUpRoVals.Name = "ppBtnUpRoVals";
            this.ppBtnUpRoVals.Size = new System.Drawing.Size(150, 23);
            this.ppBtnUpRoVals.Text = "Update RO Values";
            this.ppBtnUpRoVals.Click += new System.EventHandler(this.ppBtnUpRoVals_Click);
            // 
            // btnPhoneList
            // 
            this.btnPhoneList.Location = new System.Drawing.Point(265, 232);
            this.btnPhoneList.Name = "btnPhoneList";
            this.btnPhoneList.Size = new System.Drawing.Size(110, 23);
            this.btnPhoneList.Text = "Phone List";
            this.btnPhoneList.Click += new System.EventHandler(this.btnPhoneList_Click);
            // 
            // lbApplicabilities
            // 
            this.lbApplicabilities.Location = new System.Drawing.Point(10, 10);
            this.lbApplicabilities.Name = "lbApplicabilities";
            this.lbApplicabilities.Size = new System.Drawing.Size(180, 220);
            this.lbApplicabilities.DataSource = this.bsApples;
            this.lbApplicabilities.DisplayMember = "Name";
            this.lbApplicabilities.SelectedIndexChanged += new System.EventHandler(this.lbApplicabilities_SelectedIndexChanged);
            // 
            // btnNewApple
            // 
            this.btnNewApple.Location = new System.Drawing.Point(10, 236);
            this.btnNewApple.Name = "btnNewApple";
            this.btnNewApple.Size = new System.Drawing.Size(85, 23);
            this.btnNewApple.Text = "New";
            this.btnNewApple.Click += new System.EventHandler(this.btnNewApple_Click);
            // 
            // btnDelApple
            // 
            this.btnDelApple.Location = new System.Drawing.Point(105, 236);
            this.btnDelApple.Name = "btnDelApple";
            this.btnDelApple.Size = new System.Drawing.Size(85, 23);
            this.btnDelApple.Text = "Delete";
            this.btnDelApple.Enabled = false;
            this.btnDelApple.Click += new System.EventHandler(this.btnDelApple_Click);
            // 
            // lblAppleName
            // 
            this.lblAppleName.Location = new System.Drawing.Point(200, 12);
            this.lblAppleName.Name = "lblAppleName";
            this.lblAppleName.Size = new System.Drawing.Size(60, 20);
            this.lblAppleName.Text = "Name:";
            // 
            // tbAppleName
            // 
            this.tbAppleName.Location = new System.Drawing.Point(265, 10);
            this.tbAppleName.Name = "tbAppleName";
            this.tbAppleName.Size = new System.Drawing.Size(200, 20);
            this.tbAppleName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsMiniApple, "Name", true));
            // 
            // lblAppleNumber
            // 
            this.lblAppleNumber.Location = new System.Drawing.Point(200, 40);
            this.lblAppleNumber.Name = "lblAppleNumber";
            this.lblAppleNumber.Size = new System.Drawing.Size(60, 20);
            this.lblAppleNumber.Text = "Number:";
            // 
            // tbAppleNumber
            // 
            this.tbAppleNumber.Location = new System.Drawing.Point(265, 38);
            this.tbAppleNumber.Name = "tbAppleNumber";
            this.tbAppleNumber.Size = new System.Drawing.Size(200, 20);
            this.tbAppleNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsMiniApple, "Number", true));
            // 
            // lblAppleText
            // 
            this.lblAppleText.Location = new System.Drawing.Point(200, 68);
            this.lblAppleText.Name = "lblAppleText";
            this.lblAppleText.Size = new System.Drawing.Size(60, 20);
            this.lblAppleText.Text = "Text:";
            // 
            // tbAppleText
            // 
            this.tbAppleText.Location = new System.Drawing.Point(265, 66);
            this.tbAppleText.Name = "tbAppleText";
            this.tbAppleText.Size = new System.Drawing.Size(200, 20);
            this.tbAppleText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsMiniApple, "Text", true));
            // 
            // lbEnhanced
            // 
            this.lbEnhanced.Location = new System.Drawing.Point(10, 10);
            this.lbEnhanced.Name = "lbEnhanced";
            this.lbEnhanced.Size = new System.Drawing.Size(180, 220);
            this.lbEnhanced.DataSource = this.bsEnhanced;
            this.lbEnhanced.DisplayMember = "Name";
            this.lbEnhanced.SelectedIndexChanged += new System.EventHandler(this.lbEnhanced_SelectedIndexChanged);
            // 
            // btnNewEnh
            // 
            this.btnNewEnh.Location = new System.Drawing.Point(10, 236);
            this.btnNewEnh.Name = "btnNewEnh";
            this.btnNewEnh.Size = new System.Drawing.Size(85, 23);
            this.btnNewEnh.Text = "New";
            this.btnNewEnh.Click += new System.EventHandler(this.btnNewEnh_Click);
            // 
            // btnUnlinkDocVersion
            // 
            this.btnUnlinkDocVersion.Location = new System.Drawing.Point(105, 236);
            this.btnUnlinkDocVersion.Name = "btnUnlinkDocVersion";
            this.btnUnlinkDocVersion.Size = new System.Drawing.Size(85, 23);
            this.btnUnlinkDocVersion.Text = "Unlink";
            this.btnUnlinkDocVersion.Click += new System.EventHandler(this.btnUnlinkDocVersion_Click);
            // 
            // lblEnhName
            // 
            this.lblEnhName.Location = new System.Drawing.Point(200, 12);
            this.lblEnhName.Name = "lblEnhName";
            this.lblEnhName.Size = new System.Drawing.Size(60, 20);
            this.lblEnhName.Text = "Name:";
            // 
            // tbEnhName
            // 
            this.tbEnhName.Location = new System.Drawing.Point(265, 10);
            this.tbEnhName.Name = "tbEnhName";
            this.tbEnhName.Size = new System.Drawing.Size(200, 20);
            this.tbEnhName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsMiniEnhanced, "Name", true));
            // 
            // lblEnhType
            // 
            this.lblEnhType.Location = new System.Drawing.Point(200, 40);
            this.lblEnhType.Name = "lblEnhType";
            this.lblEnhType.Size = new System.Drawing.Size(60, 20);
            this.lblEnhType.Text = "Type:";
            // 
            // tbEnhType
            // 
            this.tbEnhType.Location = new System.Drawing.Point(265, 38);
            this.tbEnhType.Name = "tbEnhType";
            this.tbEnhType.Size = new System.Drawing.Size(200, 20);
            this.tbEnhType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsMiniEnhanced, "Type", true));
            // 
            // cbxEnhVersions
            // 
            this.cbxEnhVersions.Location = new System.Drawing.Point(200, 66);
            this.cbxEnhVersions.Name = "cbxEnhVersions";
            this.cbxEnhVersions.Size = new System.Drawing.Size(265, 20);
            this.cbxEnhVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxEnhVersions.Enabled = false;
            // 
            // ppBtnOK
            // 
            this.ppBtnOK.Location = new System.Drawing.Point(470, 300);
            this.ppBtnOK.Name = "ppBtnOK";
            this.ppBtnOK.Size = new System.Drawing.Size(56, 25);
            this.ppBtnOK.Text = "OK";
            this.ppBtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ppBtnOK.Click += new System.EventHandler(this.ppBtnOK_Click);
            // 
            // ppBtnCancel
            // 
            this.ppBtnCancel.Location = new System.Drawing.Point(530, 300);
            this.ppBtnCancel.Name = "ppBtnCancel";
            this.ppBtnCancel.Size = new System.Drawing.Size(56, 25);
            this.ppBtnCancel.Text = "Cancel";
            this.ppBtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ppBtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // frmVersionsProperties
            // 
            this.AcceptButton = this.ppBtnOK;
            this.CancelButton = this.ppBtnCancel;
            this.ClientSize = new System.Drawing.Size(700, 330);
            this.Controls.Add(this.ppBtnOK);
            this.Controls.Add(this.ppBtnCancel);
            this.Controls.Add(this.tcVersions);
            this.Controls.Add(this.panButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVersionsProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Working Draft Properties";
            this.Load += new System.EventHandler(this.frmVersionsProperties_Load);
            this.Shown += new System.EventHandler(this.frmVersionsProperties_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.tcVersions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panButtons;
        private DevComponents.DotNetBar.ButtonX btnGeneral;
        private DevComponents.DotNetBar.ButtonX btnApplicability;
        private DevComponents.DotNetBar.ButtonX btnEnhanced;
        private DevComponents.DotNetBar.TabControl tcVersions;
        private DevComponents.DotNetBar.TabControlPanel tcpGeneral;
        private DevComponents.DotNetBar.TabItem tiGeneral;
        private DevComponents.DotNetBar.TabControlPanel tcpApplicability;
        private DevComponents.DotNetBar.TabItem tiApplicability;
        private DevComponents.DotNetBar.TabControlPanel tcpEnhanced;
        private DevComponents.DotNetBar.TabItem tiEnhanced;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox ppRTxtName;
        private System.Windows.Forms.Label lblFormat;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ppCmbxFormat;
        private DevComponents.DotNetBar.ButtonX ppBtnDefaultFmt;
        private System.Windows.Forms.Label ppLblFormatDefault;
        private DevComponents.DotNetBar.Controls.CheckBoxX ppCbShwDefSettings;
        private System.Windows.Forms.Label lblPDFLoc;
        private System.Windows.Forms.TextBox ppTxtBxPDFLoc;
        private DevComponents.DotNetBar.ButtonX ppBtnPDFLoc;
        private System.Windows.Forms.Label lblChangeBar;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ppCmbxChangeBarType;
        private DevComponents.DotNetBar.ButtonX ppBtnDefCbTxt1;
        private System.Windows.Forms.Label ppLblChgBarUserMsgOneDefault;
        private DevComponents.DotNetBar.ButtonX ppBtnDefCbTxt2;
        private System.Windows.Forms.Label ppLblChgBarUserMsgTwoDefault;
        private DevComponents.DotNetBar.Controls.CheckBoxX ppChbxDisAutoDuplex;
        private DevComponents.DotNetBar.ButtonX ppBtnDeftDisAutoDuplx;
        private System.Windows.Forms.Label ppLblAutoDuplexDefault;
        private System.Windows.Forms.Label lblRoDb;
        private System.Windows.Forms.ComboBox cmbRoDb;
        private System.Windows.Forms.TextBox tbRoDb;
        private DevComponents.DotNetBar.ButtonX ppBtnRoDbBrowse;
        private DevComponents.DotNetBar.ButtonX btnRoDbProperties;
        private DevComponents.DotNetBar.ButtonX ppBtnUpRoVals;
        private DevComponents.DotNetBar.ButtonX btnPhoneList;
        private System.Windows.Forms.ListBox lbApplicabilities;
        private System.Windows.Forms.BindingSource bsApples;
        private System.Windows.Forms.BindingSource bsMiniApple;
        private DevComponents.DotNetBar.ButtonX btnNewApple;
        private DevComponents.DotNetBar.ButtonX btnDelApple;
        private System.Windows.Forms.Label lblAppleName;
        private System.Windows.Forms.TextBox tbAppleName;
        private System.Windows.Forms.Label lblAppleNumber;
        private System.Windows.Forms.TextBox tbAppleNumber;
        private System.Windows.Forms.Label lblAppleText;
        private System.Windows.Forms.TextBox tbAppleText;
        private System.Windows.Forms.ListBox lbEnhanced;
        private System.Windows.Forms.BindingSource bsEnhanced;
        private System.Windows.Forms.BindingSource bsMiniEnhanced;
        private DevComponents.DotNetBar.ButtonX btnNewEnh;
        private DevComponents.DotNetBar.ButtonX btnUnlinkDocVersion;
        private System.Windows.Forms.Label lblEnhName;
        private System.Windows.Forms.TextBox tbEnhName;
        private System.Windows.Forms.Label lblEnhType;
        private System.Windows.Forms.TextBox tbEnhType;
        private System.Windows.Forms.ComboBox cbxEnhVersions;
        private System.Windows.Forms.Button ppBtnOK;
        private System.Windows.Forms.Button ppBtnCancel;
        private System.Windows.Forms.FolderBrowserDialog PDFLocationBrowserDialog;
    }
}
