namespace Jaldalin.Controls.Library
{
    partial class DisplaySearch
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplaySearch));
            this.tabSearchTypes = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.gpSrchText = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxTextSearchText = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbxBooleanTxtSrch = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbxIncROTextSrch = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbxCaseSensitive = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.rbtnSrchTxt = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbxSrchTypeUsage = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tabStepTypeSearch = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.pnlTranCategory = new System.Windows.Forms.Panel();
            this.cbxTranCategory = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblTranCategory = new System.Windows.Forms.Label();
            this.pnlTranFormat = new System.Windows.Forms.Panel();
            this.cbxTranFormat = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblTranFormat = new System.Windows.Forms.Label();
            this.pnlTranVersion = new System.Windows.Forms.Panel();
            this.cbxTranVersion = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblTranVersion = new System.Windows.Forms.Label();
            this.tabTranSearch = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.gpFindROs = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbxFndUnLnkROVals = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cmboTreeROs = new DevComponents.DotNetBar.Controls.ComboTree();
            this.tabROSearch = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.gpSrchAnnoText = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cbxBooleanAnoTxtSrch = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbxCaseSensitiveAnnoText = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbxTextSearchAnnotation = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxAnnoTypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tabAnnotationSearch = new DevComponents.DotNetBar.TabItem(this.components);
            this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
            this.btnCMIFindText = new DevComponents.DotNetBar.ButtonItem();
            this.btnCMEdit = new DevComponents.DotNetBar.ButtonItem();
            this.cmFndTxtCut = new DevComponents.DotNetBar.ButtonItem();
            this.cmFndTxtCopy = new DevComponents.DotNetBar.ButtonItem();
            this.cmFndTxtPaste = new DevComponents.DotNetBar.ButtonItem();
            this.btnCMInsert = new DevComponents.DotNetBar.ButtonItem();
            this.cmFndTxtInsHardSp = new DevComponents.DotNetBar.ButtonItem();
            this.cmFndTxtInsSymbol = new DevComponents.DotNetBar.ButtonItem();
            this.galSymbols = new DevComponents.DotNetBar.GalleryContainer();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.btnBooleanItems = new DevComponents.DotNetBar.ButtonItem();
            this.btnAND = new DevComponents.DotNetBar.ButtonItem();
            this.btnOR = new DevComponents.DotNetBar.ButtonItem();
            this.btnNOT = new DevComponents.DotNetBar.ButtonItem();
            this.advTreeProcSets = new DevComponents.AdvTree.AdvTree();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.advTreeStepTypes = new DevComponents.AdvTree.AdvTree();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.node2 = new DevComponents.AdvTree.Node();
            this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
            this.grpPanSearchResults = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lbSrchResults = new System.Windows.Forms.ListBox();
            this.panSearchButtons = new DevComponents.DotNetBar.PanelEx();
            this.btnClearSearchResults = new DevComponents.DotNetBar.ButtonX();
            this.btnCopySearchResults = new DevComponents.DotNetBar.ButtonX();
            this.btnSaveSearchResults = new DevComponents.DotNetBar.ButtonX();
            this.btnLoadSearchResults = new DevComponents.DotNetBar.ButtonX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.cmbResultsStyle = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.cbSorted = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnSearch = new DevComponents.DotNetBar.ButtonX();
            this.btnPrnSrchRslts = new DevComponents.DotNetBar.ButtonX();
            this.sfdSearchResults = new System.Windows.Forms.SaveFileDialog();
            this.ofdSearchResults = new System.Windows.Forms.OpenFileDialog();
            this.xpSetToSearch = new DevComponents.DotNetBar.ExpandablePanel();
            this.xpStepTypes = new DevComponents.DotNetBar.ExpandablePanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.tabSearchTypes)).BeginInit();
            this.tabSearchTypes.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.gpSrchText.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.pnlTranCategory.SuspendLayout();
            this.pnlTranFormat.SuspendLayout();
            this.pnlTranVersion.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.gpFindROs.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.gpSrchAnnoText.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProcSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeStepTypes)).BeginInit();
            this.grpPanSearchResults.SuspendLayout();
            this.panSearchButtons.SuspendLayout();
            this.xpSetToSearch.SuspendLayout();
            this.xpStepTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSearchTypes
            // 
            this.tabSearchTypes.CanReorderTabs = false;
            this.tabSearchTypes.CloseButtonOnTabsAlwaysDisplayed = false;
            this.tabSearchTypes.CloseButtonPosition = DevComponents.DotNetBar.eTabCloseButtonPosition.Right;
            this.tabSearchTypes.Controls.Add(this.tabControlPanel4);
            this.tabSearchTypes.Controls.Add(this.tabControlPanel5);
            this.tabSearchTypes.Controls.Add(this.tabControlPanel2);
            this.tabSearchTypes.Controls.Add(this.tabControlPanel3);
            this.tabSearchTypes.Controls.Add(this.contextMenuBar1);
            this.tabSearchTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabSearchTypes.Location = new System.Drawing.Point(0, 0);
            this.tabSearchTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabSearchTypes.Name = "tabSearchTypes";
            this.tabSearchTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabSearchTypes.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold);
            this.tabSearchTypes.SelectedTabIndex = 0;
            this.tabSearchTypes.ShowFocusRectangle = false;
            this.tabSearchTypes.Size = new System.Drawing.Size(369, 138);
            this.tabSearchTypes.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabSearchTypes.TabIndex = 0;
            this.tabSearchTypes.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabSearchTypes.Tabs.Add(this.tabStepTypeSearch);
            this.tabSearchTypes.Tabs.Add(this.tabAnnotationSearch);
            this.tabSearchTypes.Tabs.Add(this.tabROSearch);
            this.tabSearchTypes.Tabs.Add(this.tabTranSearch);
            this.tabSearchTypes.Text = "tabControl1";
            this.tabSearchTypes.ThemeAware = true;
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.tabControlPanel4.Controls.Add(this.gpSrchText);
            this.tabControlPanel4.Controls.Add(this.rbtnSrchTxt);
            this.tabControlPanel4.Controls.Add(this.cbxSrchTypeUsage);
            this.tabControlPanel4.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 24);
            this.tabControlPanel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(369, 114);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = 90;
            this.superTooltip1.SetSuperTooltip(this.tabControlPanel4, new DevComponents.DotNetBar.SuperTooltipInfo("Text Search", "", "Enter the text you want to search, or select from the drop down list.\r\n\r\nLeave bla" +
                        "nk to search for the usage of the selected types in \"Filter By Types\".", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(175, 140)));
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.tabStepTypeSearch;
            // 
            // gpSrchText
            // 
            this.gpSrchText.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpSrchText.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpSrchText.Controls.Add(this.panel1);
            this.gpSrchText.Controls.Add(this.panel3);
            this.gpSrchText.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpSrchText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpSrchText.Location = new System.Drawing.Point(30, 1);
            this.gpSrchText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpSrchText.Name = "gpSrchText";
            this.gpSrchText.Size = new System.Drawing.Size(338, 90);
            this.gpSrchText.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpSrchText.Style.BackColorGradientAngle = 90;
            this.gpSrchText.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpSrchText.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchText.Style.BorderBottomWidth = 1;
            this.gpSrchText.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpSrchText.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchText.Style.BorderLeftWidth = 1;
            this.gpSrchText.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchText.Style.BorderRightWidth = 1;
            this.gpSrchText.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchText.Style.BorderTopWidth = 1;
            this.gpSrchText.Style.CornerDiameter = 4;
            this.gpSrchText.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpSrchText.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpSrchText.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpSrchText.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpSrchText.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSrchText.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSrchText.TabIndex = 5;
            this.gpSrchText.EnabledChanged += new System.EventHandler(this.gpSrchText_EnabledChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.cbxTextSearchText);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(332, 28);
            this.panel1.TabIndex = 5;
            // 
            // cbxTextSearchText
            // 
            this.contextMenuBar1.SetContextMenuEx(this.cbxTextSearchText, this.btnCMIFindText);
            this.cbxTextSearchText.DisplayMember = "Text";
            this.cbxTextSearchText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxTextSearchText.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxTextSearchText.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxTextSearchText.FormattingEnabled = true;
            this.cbxTextSearchText.ItemHeight = 16;
            this.cbxTextSearchText.Location = new System.Drawing.Point(39, 0);
            this.cbxTextSearchText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxTextSearchText.Name = "cbxTextSearchText";
            this.cbxTextSearchText.Size = new System.Drawing.Size(293, 22);
            this.superTooltip1.SetSuperTooltip(this.cbxTextSearchText, new DevComponents.DotNetBar.SuperTooltipInfo("Search for Text", "", resources.GetString("cbxTextSearchText.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbxTextSearchText.TabIndex = 2;
            this.cbxTextSearchText.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxTextSearchText.WatermarkText = "Enter Search Text Here";
            this.cbxTextSearchText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProcessEnterKey);
            this.cbxTextSearchText.Leave += new System.EventHandler(this.cbxTextSearchText_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.label1.Size = new System.Drawing.Size(39, 23);
            this.superTooltip1.SetSuperTooltip(this.label1, new DevComponents.DotNetBar.SuperTooltipInfo("Search For Text", "", resources.GetString("label1.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.label1.TabIndex = 4;
            this.label1.Text = "Find:";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.cbxBooleanTxtSrch);
            this.panel3.Controls.Add(this.cbxIncROTextSrch);
            this.panel3.Controls.Add(this.cbxCaseSensitive);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 30);
            this.panel3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(332, 54);
            this.panel3.TabIndex = 6;
            // 
            // cbxBooleanTxtSrch
            // 
            this.cbxBooleanTxtSrch.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxBooleanTxtSrch.Location = new System.Drawing.Point(169, 25);
            this.cbxBooleanTxtSrch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbxBooleanTxtSrch.Name = "cbxBooleanTxtSrch";
            this.cbxBooleanTxtSrch.Size = new System.Drawing.Size(148, 18);
            this.superTooltip1.SetSuperTooltip(this.cbxBooleanTxtSrch, new DevComponents.DotNetBar.SuperTooltipInfo("Boolean Search", "", resources.GetString("cbxBooleanTxtSrch.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbxBooleanTxtSrch.TabIndex = 6;
            this.cbxBooleanTxtSrch.Text = "Boolean Search";
            this.cbxBooleanTxtSrch.Visible = false;
            this.cbxBooleanTxtSrch.CheckedChanged += new System.EventHandler(this.cbxBooleanTxtSrch_CheckedChanged);
            // 
            // cbxIncROTextSrch
            // 
            this.cbxIncROTextSrch.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxIncROTextSrch.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxIncROTextSrch.Location = new System.Drawing.Point(12, 32);
            this.cbxIncROTextSrch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbxIncROTextSrch.Name = "cbxIncROTextSrch";
            this.cbxIncROTextSrch.Size = new System.Drawing.Size(229, 18);
            this.superTooltip1.SetSuperTooltip(this.cbxIncROTextSrch, new DevComponents.DotNetBar.SuperTooltipInfo("Search RO and Transition Text", "", "When this box is checked, Search will include matches found in RO and Transition " +
                        "text as well as regular text.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbxIncROTextSrch.TabIndex = 5;
            this.cbxIncROTextSrch.Text = "Search RO and Transition Text";
            // 
            // cbxCaseSensitive
            // 
            this.cbxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
            this.cbxCaseSensitive.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxCaseSensitive.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxCaseSensitive.Location = new System.Drawing.Point(12, 7);
            this.cbxCaseSensitive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxCaseSensitive.Name = "cbxCaseSensitive";
            this.cbxCaseSensitive.Size = new System.Drawing.Size(139, 18);
            this.superTooltip1.SetSuperTooltip(this.cbxCaseSensitive, new DevComponents.DotNetBar.SuperTooltipInfo("Case Sensitive", "", "When this box is checked, Search will find only exact matches of the search text " +
                        "you had entered.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(180, 100)));
            this.cbxCaseSensitive.TabIndex = 3;
            this.cbxCaseSensitive.Text = "Case Sensitive";
            // 
            // rbtnSrchTxt
            // 
            this.rbtnSrchTxt.BackColor = System.Drawing.Color.Transparent;
            this.rbtnSrchTxt.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbtnSrchTxt.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbtnSrchTxt.Checked = true;
            this.rbtnSrchTxt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rbtnSrchTxt.CheckValue = "Y";
            this.rbtnSrchTxt.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbtnSrchTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnSrchTxt.Location = new System.Drawing.Point(1, 1);
            this.rbtnSrchTxt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rbtnSrchTxt.Name = "rbtnSrchTxt";
            this.rbtnSrchTxt.Size = new System.Drawing.Size(29, 90);
            this.rbtnSrchTxt.TabIndex = 6;
            this.rbtnSrchTxt.CheckedChanged += new System.EventHandler(this.rbtnSrchTxt_CheckedChanged);
            // 
            // cbxSrchTypeUsage
            // 
            this.cbxSrchTypeUsage.BackColor = System.Drawing.Color.Transparent;
            this.cbxSrchTypeUsage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxSrchTypeUsage.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.cbxSrchTypeUsage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cbxSrchTypeUsage.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxSrchTypeUsage.Location = new System.Drawing.Point(1, 91);
            this.cbxSrchTypeUsage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxSrchTypeUsage.Name = "cbxSrchTypeUsage";
            this.cbxSrchTypeUsage.Size = new System.Drawing.Size(367, 22);
            this.superTooltip1.SetSuperTooltip(this.cbxSrchTypeUsage, new DevComponents.DotNetBar.SuperTooltipInfo("Find Selected Step Elements", "", "This option will have Search show you where the selected Step Elements are used.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbxSrchTypeUsage.TabIndex = 4;
            this.cbxSrchTypeUsage.Text = "   Find Selected Step Elements";
            this.cbxSrchTypeUsage.CheckedChanged += new System.EventHandler(this.cbxSrchTypeUsage_CheckedChanged);
            // 
            // tabStepTypeSearch
            // 
            this.tabStepTypeSearch.AttachedControl = this.tabControlPanel4;
            this.tabStepTypeSearch.Name = "tabStepTypeSearch";
            this.superTooltip1.SetSuperTooltip(this.tabStepTypeSearch, new DevComponents.DotNetBar.SuperTooltipInfo("Search for Text", "", "Allows you to search for entered text in selected procedure sets and within selec" +
                        "ted procedure text types.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(170, 110)));
            this.tabStepTypeSearch.Text = "Text";
            this.tabStepTypeSearch.Click += new System.EventHandler(this.tabStepTypeSearch_Click);
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.pnlTranCategory);
            this.tabControlPanel5.Controls.Add(this.pnlTranFormat);
            this.tabControlPanel5.Controls.Add(this.pnlTranVersion);
            this.tabControlPanel5.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 24);
            this.tabControlPanel5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(369, 114);
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.GradientAngle = 90;
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.tabTranSearch;
            // 
            // pnlTranCategory
            // 
            this.pnlTranCategory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTranCategory.Controls.Add(this.cbxTranCategory);
            this.pnlTranCategory.Controls.Add(this.lblTranCategory);
            this.pnlTranCategory.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranCategory.Location = new System.Drawing.Point(1, 61);
            this.pnlTranCategory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlTranCategory.Name = "pnlTranCategory";
            this.pnlTranCategory.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTranCategory.Size = new System.Drawing.Size(367, 30);
            this.pnlTranCategory.TabIndex = 2;
            // 
            // cbxTranCategory
            // 
            this.cbxTranCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxTranCategory.Location = new System.Drawing.Point(110, 1);
            this.cbxTranCategory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxTranCategory.Name = "cbxTranCategory";
            this.cbxTranCategory.Size = new System.Drawing.Size(254, 24);
            this.cbxTranCategory.TabIndex = 1;
            this.cbxTranCategory.WatermarkText = "Select Cateogry of Transitions";
            // 
            // lblTranCategory
            // 
            this.lblTranCategory.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTranCategory.Location = new System.Drawing.Point(1, 1);
            this.lblTranCategory.Name = "lblTranCategory";
            this.lblTranCategory.Size = new System.Drawing.Size(109, 26);
            this.lblTranCategory.TabIndex = 0;
            this.lblTranCategory.Text = "Select Category";
            this.lblTranCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTranFormat
            // 
            this.pnlTranFormat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTranFormat.Controls.Add(this.cbxTranFormat);
            this.pnlTranFormat.Controls.Add(this.lblTranFormat);
            this.pnlTranFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranFormat.Location = new System.Drawing.Point(1, 31);
            this.pnlTranFormat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlTranFormat.Name = "pnlTranFormat";
            this.pnlTranFormat.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTranFormat.Size = new System.Drawing.Size(367, 30);
            this.pnlTranFormat.TabIndex = 1;
            // 
            // cbxTranFormat
            // 
            this.cbxTranFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxTranFormat.Location = new System.Drawing.Point(101, 1);
            this.cbxTranFormat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxTranFormat.Name = "cbxTranFormat";
            this.cbxTranFormat.Size = new System.Drawing.Size(263, 24);
            this.cbxTranFormat.TabIndex = 1;
            this.cbxTranFormat.WatermarkText = "Select Style of Transitions";
            // 
            // lblTranFormat
            // 
            this.lblTranFormat.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTranFormat.Location = new System.Drawing.Point(1, 1);
            this.lblTranFormat.Name = "lblTranFormat";
            this.lblTranFormat.Size = new System.Drawing.Size(100, 26);
            this.lblTranFormat.TabIndex = 0;
            this.lblTranFormat.Text = "Select Type";
            this.lblTranFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTranVersion
            // 
            this.pnlTranVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTranVersion.Controls.Add(this.cbxTranVersion);
            this.pnlTranVersion.Controls.Add(this.lblTranVersion);
            this.pnlTranVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranVersion.Location = new System.Drawing.Point(1, 1);
            this.pnlTranVersion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlTranVersion.Name = "pnlTranVersion";
            this.pnlTranVersion.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTranVersion.Size = new System.Drawing.Size(367, 30);
            this.pnlTranVersion.TabIndex = 0;
            // 
            // cbxTranVersion
            // 
            this.cbxTranVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxTranVersion.Location = new System.Drawing.Point(101, 1);
            this.cbxTranVersion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxTranVersion.Name = "cbxTranVersion";
            this.cbxTranVersion.Size = new System.Drawing.Size(263, 24);
            this.cbxTranVersion.TabIndex = 1;
            this.cbxTranVersion.WatermarkText = "Select Format for Transitions";
            // 
            // lblTranVersion
            // 
            this.lblTranVersion.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTranVersion.Location = new System.Drawing.Point(1, 1);
            this.lblTranVersion.Name = "lblTranVersion";
            this.lblTranVersion.Size = new System.Drawing.Size(100, 26);
            this.lblTranVersion.TabIndex = 0;
            this.lblTranVersion.Text = "Formats";
            this.lblTranVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabTranSearch
            // 
            this.tabTranSearch.AttachedControl = this.tabControlPanel5;
            this.tabTranSearch.Name = "tabTranSearch";
            this.tabTranSearch.Text = "Transitions";
            this.tabTranSearch.Click += new System.EventHandler(this.tabTranSearch_Click);
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.gpFindROs);
            this.tabControlPanel2.Controls.Add(this.cmboTreeROs);
            this.tabControlPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 24);
            this.tabControlPanel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(369, 114);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tabROSearch;
            // 
            // gpFindROs
            // 
            this.gpFindROs.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpFindROs.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpFindROs.Controls.Add(this.cbxFndUnLnkROVals);
            this.gpFindROs.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpFindROs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpFindROs.Location = new System.Drawing.Point(1, 26);
            this.gpFindROs.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpFindROs.Name = "gpFindROs";
            this.gpFindROs.Size = new System.Drawing.Size(367, 87);
            this.gpFindROs.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpFindROs.Style.BackColorGradientAngle = 90;
            this.gpFindROs.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpFindROs.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindROs.Style.BorderBottomWidth = 1;
            this.gpFindROs.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFindROs.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindROs.Style.BorderLeftWidth = 1;
            this.gpFindROs.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindROs.Style.BorderRightWidth = 1;
            this.gpFindROs.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindROs.Style.BorderTopWidth = 1;
            this.gpFindROs.Style.CornerDiameter = 4;
            this.gpFindROs.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFindROs.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFindROs.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpFindROs.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFindROs.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindROs.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindROs.TabIndex = 3;
            this.gpFindROs.EnabledChanged += new System.EventHandler(this.gpFindROs_EnabledChanged);
            // 
            // cbxFndUnLnkROVals
            // 
            this.cbxFndUnLnkROVals.BackColor = System.Drawing.Color.Transparent;
            this.cbxFndUnLnkROVals.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxFndUnLnkROVals.Enabled = false;
            this.cbxFndUnLnkROVals.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxFndUnLnkROVals.Location = new System.Drawing.Point(0, 4);
            this.cbxFndUnLnkROVals.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxFndUnLnkROVals.Name = "cbxFndUnLnkROVals";
            this.cbxFndUnLnkROVals.Size = new System.Drawing.Size(235, 23);
            this.superTooltip1.SetSuperTooltip(this.cbxFndUnLnkROVals, new DevComponents.DotNetBar.SuperTooltipInfo("Find Linked Values", "", "Finding unlinked values does the search for a specific RO.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbxFndUnLnkROVals.TabIndex = 2;
            this.cbxFndUnLnkROVals.Text = "Find Unlinked Values of Selected RO";
            // 
            // cmboTreeROs
            // 
            this.cmboTreeROs.BackColor = System.Drawing.SystemColors.Window;
            this.cmboTreeROs.BackgroundStyle.Class = "TextBoxBorder";
            this.cmboTreeROs.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cmboTreeROs.ButtonDropDown.Visible = true;
            this.cmboTreeROs.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmboTreeROs.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmboTreeROs.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.cmboTreeROs.Location = new System.Drawing.Point(1, 1);
            this.cmboTreeROs.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmboTreeROs.Name = "cmboTreeROs";
            this.cmboTreeROs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmboTreeROs.Size = new System.Drawing.Size(367, 25);
            this.superTooltip1.SetSuperTooltip(this.cmboTreeROs, new DevComponents.DotNetBar.SuperTooltipInfo("Select the RO to Search", "", "Select the Referenced Object to search for.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cmboTreeROs.TabIndex = 1;
            this.cmboTreeROs.ThemeAware = true;
            this.cmboTreeROs.WatermarkText = "Select an RO to seach";
            this.cmboTreeROs.SelectedIndexChanged += new System.EventHandler(this.cmboTreeROs_SelectedIndexChanged);
            // 
            // tabROSearch
            // 
            this.tabROSearch.AttachedControl = this.tabControlPanel2;
            this.tabROSearch.Name = "tabROSearch";
            this.tabROSearch.Text = "Referenced Objects";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.gpSrchAnnoText);
            this.tabControlPanel3.Controls.Add(this.cbxAnnoTypes);
            this.tabControlPanel3.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 24);
            this.tabControlPanel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(369, 114);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 5;
            this.tabControlPanel3.TabItem = this.tabAnnotationSearch;
            // 
            // gpSrchAnnoText
            // 
            this.gpSrchAnnoText.AutoSize = true;
            this.gpSrchAnnoText.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpSrchAnnoText.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpSrchAnnoText.Controls.Add(this.panel4);
            this.gpSrchAnnoText.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpSrchAnnoText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpSrchAnnoText.Enabled = false;
            this.gpSrchAnnoText.Location = new System.Drawing.Point(1, 23);
            this.gpSrchAnnoText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpSrchAnnoText.Name = "gpSrchAnnoText";
            this.gpSrchAnnoText.Size = new System.Drawing.Size(367, 90);
            this.gpSrchAnnoText.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpSrchAnnoText.Style.BackColorGradientAngle = 90;
            this.gpSrchAnnoText.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpSrchAnnoText.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchAnnoText.Style.BorderBottomWidth = 1;
            this.gpSrchAnnoText.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpSrchAnnoText.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchAnnoText.Style.BorderLeftWidth = 1;
            this.gpSrchAnnoText.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchAnnoText.Style.BorderRightWidth = 1;
            this.gpSrchAnnoText.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSrchAnnoText.Style.BorderTopWidth = 1;
            this.gpSrchAnnoText.Style.CornerDiameter = 4;
            this.gpSrchAnnoText.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpSrchAnnoText.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpSrchAnnoText.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpSrchAnnoText.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpSrchAnnoText.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSrchAnnoText.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSrchAnnoText.TabIndex = 6;
            this.gpSrchAnnoText.EnabledChanged += new System.EventHandler(this.gpSrchAnnoText_EnabledChanged);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.cbxBooleanAnoTxtSrch);
            this.panel4.Controls.Add(this.cbxCaseSensitiveAnnoText);
            this.panel4.Controls.Add(this.cbxTextSearchAnnotation);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(361, 76);
            this.panel4.TabIndex = 9;
            // 
            // cbxBooleanAnoTxtSrch
            // 
            this.cbxBooleanAnoTxtSrch.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxBooleanAnoTxtSrch.Location = new System.Drawing.Point(16, 50);
            this.cbxBooleanAnoTxtSrch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbxBooleanAnoTxtSrch.Name = "cbxBooleanAnoTxtSrch";
            this.cbxBooleanAnoTxtSrch.Size = new System.Drawing.Size(148, 21);
            this.cbxBooleanAnoTxtSrch.TabIndex = 8;
            this.cbxBooleanAnoTxtSrch.Text = "Boolean Search";
            this.cbxBooleanAnoTxtSrch.Visible = false;
            this.cbxBooleanAnoTxtSrch.CheckedChanged += new System.EventHandler(this.cbxBooleanAnoTxtSrch_CheckedChanged);
            // 
            // cbxCaseSensitiveAnnoText
            // 
            this.cbxCaseSensitiveAnnoText.AutoSize = true;
            this.cbxCaseSensitiveAnnoText.BackColor = System.Drawing.Color.Transparent;
            this.cbxCaseSensitiveAnnoText.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbxCaseSensitiveAnnoText.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxCaseSensitiveAnnoText.Location = new System.Drawing.Point(16, 31);
            this.cbxCaseSensitiveAnnoText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxCaseSensitiveAnnoText.Name = "cbxCaseSensitiveAnnoText";
            this.cbxCaseSensitiveAnnoText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxCaseSensitiveAnnoText.Size = new System.Drawing.Size(109, 17);
            this.superTooltip1.SetSuperTooltip(this.cbxCaseSensitiveAnnoText, new DevComponents.DotNetBar.SuperTooltipInfo("Case Sensitive", "", "When this box is checked, Search will find only exact mactches of the search text" +
                        " you had entered.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(180, 100)));
            this.cbxCaseSensitiveAnnoText.TabIndex = 5;
            this.cbxCaseSensitiveAnnoText.Text = "Case Sensitive";
            // 
            // cbxTextSearchAnnotation
            // 
            this.contextMenuBar1.SetContextMenuEx(this.cbxTextSearchAnnotation, this.btnCMIFindText);
            this.cbxTextSearchAnnotation.DisplayMember = "Text";
            this.cbxTextSearchAnnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxTextSearchAnnotation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxTextSearchAnnotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxTextSearchAnnotation.FormattingEnabled = true;
            this.cbxTextSearchAnnotation.ItemHeight = 16;
            this.cbxTextSearchAnnotation.Location = new System.Drawing.Point(39, 0);
            this.cbxTextSearchAnnotation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxTextSearchAnnotation.Name = "cbxTextSearchAnnotation";
            this.cbxTextSearchAnnotation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxTextSearchAnnotation.Size = new System.Drawing.Size(322, 22);
            this.superTooltip1.SetSuperTooltip(this.cbxTextSearchAnnotation, new DevComponents.DotNetBar.SuperTooltipInfo("Search For Annotaion Text", "", "Enter Annotation text to search for or select from the dropdown list.\r\n\r\nLeave Bla" +
                        "nk to search for occurences of the selected annotation.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(180, 140)));
            this.cbxTextSearchAnnotation.TabIndex = 6;
            this.cbxTextSearchAnnotation.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxTextSearchAnnotation.WatermarkText = "Enter Search Text Here";
            this.cbxTextSearchAnnotation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProcessEnterKey);
            this.cbxTextSearchAnnotation.Leave += new System.EventHandler(this.cbxTextSearchAnnotation_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.label2.Size = new System.Drawing.Size(39, 23);
            this.label2.TabIndex = 7;
            this.label2.Text = "Find:";
            // 
            // cbxAnnoTypes
            // 
            this.cbxAnnoTypes.DisplayMember = "Text";
            this.cbxAnnoTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbxAnnoTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxAnnoTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAnnoTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxAnnoTypes.FormattingEnabled = true;
            this.cbxAnnoTypes.ItemHeight = 16;
            this.cbxAnnoTypes.Location = new System.Drawing.Point(1, 1);
            this.cbxAnnoTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxAnnoTypes.Name = "cbxAnnoTypes";
            this.cbxAnnoTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxAnnoTypes.Size = new System.Drawing.Size(367, 22);
            this.superTooltip1.SetSuperTooltip(this.cbxAnnoTypes, new DevComponents.DotNetBar.SuperTooltipInfo("Select Annotation Type", "", "Select the type of annotation to search for.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(192, 61)));
            this.cbxAnnoTypes.TabIndex = 0;
            this.cbxAnnoTypes.WatermarkText = "Select AnnotationType to Search";
            // 
            // tabAnnotationSearch
            // 
            this.tabAnnotationSearch.AttachedControl = this.tabControlPanel3;
            this.tabAnnotationSearch.Name = "tabAnnotationSearch";
            this.tabAnnotationSearch.Text = "Annotations";
            this.tabAnnotationSearch.Click += new System.EventHandler(this.tabAnnotationSearch_Click);
            // 
            // contextMenuBar1
            // 
            this.contextMenuBar1.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.contextMenuBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuBar1.IsMaximized = false;
            this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCMIFindText});
            this.contextMenuBar1.Location = new System.Drawing.Point(300, -4);
            this.contextMenuBar1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.contextMenuBar1.Name = "contextMenuBar1";
            this.contextMenuBar1.Size = new System.Drawing.Size(75, 29);
            this.contextMenuBar1.Stretch = true;
            this.contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.contextMenuBar1.TabIndex = 6;
            this.contextMenuBar1.TabStop = false;
            this.contextMenuBar1.Text = "contextMenuBar1";
            // 
            // btnCMIFindText
            // 
            this.btnCMIFindText.AutoExpandOnClick = true;
            this.btnCMIFindText.Name = "btnCMIFindText";
            this.btnCMIFindText.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCMEdit,
            this.btnCMInsert});
            this.btnCMIFindText.Text = "cmFindText";
            this.btnCMIFindText.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.btnCMIFindText_PopupOpen);
            // 
            // btnCMEdit
            // 
            this.btnCMEdit.Name = "btnCMEdit";
            this.btnCMEdit.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cmFndTxtCut,
            this.cmFndTxtCopy,
            this.cmFndTxtPaste});
            this.btnCMEdit.Text = "Edit";
            // 
            // cmFndTxtCut
            // 
            this.cmFndTxtCut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cmFndTxtCut.Image = global::Jaldalin.Controls.Library.Properties.Resources.Cut_Image;
            this.cmFndTxtCut.Name = "cmFndTxtCut";
            this.cmFndTxtCut.Stretch = true;
            this.cmFndTxtCut.Text = "Cut";
            this.cmFndTxtCut.Click += new System.EventHandler(this.cmFndTxtCut_Click);
            // 
            // cmFndTxtCopy
            // 
            this.cmFndTxtCopy.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cmFndTxtCopy.Image = global::Jaldalin.Controls.Library.Properties.Resources.Copy_Image;
            this.cmFndTxtCopy.Name = "cmFndTxtCopy";
            this.cmFndTxtCopy.Text = "Copy";
            this.cmFndTxtCopy.Click += new System.EventHandler(this.cmFndTxtCopy_Click);
            // 
            // cmFndTxtPaste
            // 
            this.cmFndTxtPaste.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cmFndTxtPaste.Image = global::Jaldalin.Controls.Library.Properties.Resources.PasteSmall_Image;
            this.cmFndTxtPaste.Name = "cmFndTxtPaste";
            this.cmFndTxtPaste.Text = "Paste";
            this.cmFndTxtPaste.Click += new System.EventHandler(this.cmFndTxtPaste_Click);
            // 
            // btnCMInsert
            // 
            this.btnCMInsert.Name = "btnCMInsert";
            this.btnCMInsert.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cmFndTxtInsHardSp,
            this.cmFndTxtInsSymbol,
            this.buttonItem1,
            this.btnBooleanItems});
            this.btnCMInsert.Text = "Insert";
            // 
            // cmFndTxtInsHardSp
            // 
            this.cmFndTxtInsHardSp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cmFndTxtInsHardSp.Image = global::Jaldalin.Controls.Library.Properties.Resources.HardSpace_Image;
            this.cmFndTxtInsHardSp.Name = "cmFndTxtInsHardSp";
            this.cmFndTxtInsHardSp.Text = "Hard Space";
            this.cmFndTxtInsHardSp.Click += new System.EventHandler(this.cmFndTxtInsHardSp_Click);
            // 
            // cmFndTxtInsSymbol
            // 
            this.cmFndTxtInsSymbol.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.cmFndTxtInsSymbol.Image = global::Jaldalin.Controls.Library.Properties.Resources.Symbol_Image;
            this.cmFndTxtInsSymbol.Name = "cmFndTxtInsSymbol";
            this.cmFndTxtInsSymbol.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.galSymbols});
            this.cmFndTxtInsSymbol.Text = "Symbol";
            // 
            // galSymbols
            // 
            this.galSymbols.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.galSymbols.EnableGalleryPopup = false;
            this.galSymbols.MinimumSize = new System.Drawing.Size(150, 200);
            this.galSymbols.Name = "galSymbols";
            this.galSymbols.Text = "galleryContainer1";
            this.galSymbols.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem2,
            this.buttonItem3,
            this.buttonItem4});
            this.buttonItem1.Text = "Wild Cards";
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "* - Anything";
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "? - One Character";
            this.buttonItem3.Click += new System.EventHandler(this.buttonItem3_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "?* - One or More";
            this.buttonItem4.Click += new System.EventHandler(this.buttonItem4_Click);
            // 
            // btnBooleanItems
            // 
            this.btnBooleanItems.Name = "btnBooleanItems";
            this.btnBooleanItems.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAND,
            this.btnOR,
            this.btnNOT});
            this.btnBooleanItems.Text = "Boolean";
            this.btnBooleanItems.Visible = false;
            // 
            // btnAND
            // 
            this.btnAND.Name = "btnAND";
            this.btnAND.Text = "AND";
            this.btnAND.Click += new System.EventHandler(this.btnAND_Click);
            // 
            // btnOR
            // 
            this.btnOR.Name = "btnOR";
            this.btnOR.Text = "OR";
            this.btnOR.Click += new System.EventHandler(this.btnOR_Click);
            // 
            // btnNOT
            // 
            this.btnNOT.Name = "btnNOT";
            this.btnNOT.Text = "NOT";
            this.btnNOT.Click += new System.EventHandler(this.btnNOT_Click);
            // 
            // advTreeProcSets
            // 
            this.advTreeProcSets.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeProcSets.AllowDrop = true;
            this.advTreeProcSets.BackColor = System.Drawing.SystemColors.Window;
            this.advTreeProcSets.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeProcSets.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTreeProcSets.CellStyleSelected = this.elementStyle1;
            this.advTreeProcSets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeProcSets.DragDropEnabled = false;
            this.advTreeProcSets.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.advTreeProcSets.Location = new System.Drawing.Point(0, 26);
            this.advTreeProcSets.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.advTreeProcSets.MultiSelect = true;
            this.advTreeProcSets.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.AnyNode;
            this.advTreeProcSets.Name = "advTreeProcSets";
            this.advTreeProcSets.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.advTreeProcSets.NodesConnector = this.nodeConnector1;
            this.advTreeProcSets.NodeStyle = this.elementStyle1;
            this.advTreeProcSets.NodeStyleSelected = this.elementStyle1;
            this.advTreeProcSets.PathSeparator = ";";
            this.advTreeProcSets.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.advTreeProcSets.Size = new System.Drawing.Size(369, 168);
            this.advTreeProcSets.Styles.Add(this.elementStyle1);
            this.advTreeProcSets.TabIndex = 0;
            this.advTreeProcSets.Text = "advTree1";
            this.advTreeProcSets.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.advTreeProcSets_AfterCheck);
            this.advTreeProcSets.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTreeProcSets_AfterNodeSelect);
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // node1
            // 
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // advTreeStepTypes
            // 
            this.advTreeStepTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeStepTypes.AllowDrop = true;
            this.advTreeStepTypes.BackColor = System.Drawing.SystemColors.Window;
            this.advTreeStepTypes.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeStepTypes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTreeStepTypes.CellStyleSelected = this.elementStyle2;
            this.advTreeStepTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeStepTypes.DragDropEnabled = false;
            this.advTreeStepTypes.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.advTreeStepTypes.Location = new System.Drawing.Point(0, 26);
            this.advTreeStepTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.advTreeStepTypes.MultiSelect = true;
            this.advTreeStepTypes.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.AnyNode;
            this.advTreeStepTypes.Name = "advTreeStepTypes";
            this.advTreeStepTypes.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node2});
            this.advTreeStepTypes.NodesConnector = this.nodeConnector2;
            this.advTreeStepTypes.NodeStyle = this.elementStyle2;
            this.advTreeStepTypes.NodeStyleSelected = this.elementStyle2;
            this.advTreeStepTypes.PathSeparator = ";";
            this.advTreeStepTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.advTreeStepTypes.SelectionPerCell = true;
            this.advTreeStepTypes.Size = new System.Drawing.Size(369, 154);
            this.advTreeStepTypes.Styles.Add(this.elementStyle2);
            this.advTreeStepTypes.TabIndex = 0;
            this.advTreeStepTypes.Text = "advTree1";
            this.advTreeStepTypes.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.advTreeStepTypes_AfterCheck);
            // 
            // elementStyle2
            // 
            this.elementStyle2.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // node2
            // 
            this.node2.Expanded = true;
            this.node2.Name = "node2";
            this.node2.Text = "....select a procedure set for types to appear...";
            // 
            // nodeConnector2
            // 
            this.nodeConnector2.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // grpPanSearchResults
            // 
            this.grpPanSearchResults.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpPanSearchResults.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpPanSearchResults.Controls.Add(this.lbSrchResults);
            this.grpPanSearchResults.DisabledBackColor = System.Drawing.Color.Empty;
            this.grpPanSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPanSearchResults.Location = new System.Drawing.Point(0, 585);
            this.grpPanSearchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpPanSearchResults.Name = "grpPanSearchResults";
            this.grpPanSearchResults.Size = new System.Drawing.Size(369, 247);
            this.grpPanSearchResults.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpPanSearchResults.Style.BackColorGradientAngle = 90;
            this.grpPanSearchResults.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpPanSearchResults.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpPanSearchResults.Style.BorderBottomWidth = 1;
            this.grpPanSearchResults.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpPanSearchResults.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpPanSearchResults.Style.BorderLeftWidth = 1;
            this.grpPanSearchResults.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpPanSearchResults.Style.BorderRightWidth = 1;
            this.grpPanSearchResults.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpPanSearchResults.Style.BorderTopWidth = 1;
            this.grpPanSearchResults.Style.CornerDiameter = 4;
            this.grpPanSearchResults.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpPanSearchResults.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpPanSearchResults.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpPanSearchResults.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpPanSearchResults.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpPanSearchResults.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpPanSearchResults.TabIndex = 3;
            this.grpPanSearchResults.Text = "Search Results";
            // 
            // lbSrchResults
            // 
            this.lbSrchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSrchResults.FormattingEnabled = true;
            this.lbSrchResults.HorizontalScrollbar = true;
            this.lbSrchResults.ItemHeight = 16;
            this.lbSrchResults.Location = new System.Drawing.Point(0, 0);
            this.lbSrchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lbSrchResults.Name = "lbSrchResults";
            this.lbSrchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbSrchResults.Size = new System.Drawing.Size(363, 224);
            this.lbSrchResults.TabIndex = 0;
            this.lbSrchResults.SelectedIndexChanged += new System.EventHandler(this.lbSrchResults_SelectedValueChanged);
            this.lbSrchResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbSrchResults_MouseMove);
            // 
            // panSearchButtons
            // 
            this.panSearchButtons.CanvasColor = System.Drawing.SystemColors.Control;
            this.panSearchButtons.Controls.Add(this.btnClearSearchResults);
            this.panSearchButtons.Controls.Add(this.btnCopySearchResults);
            this.panSearchButtons.Controls.Add(this.btnSaveSearchResults);
            this.panSearchButtons.Controls.Add(this.btnLoadSearchResults);
            this.panSearchButtons.Controls.Add(this.labelX1);
            this.panSearchButtons.Controls.Add(this.cmbResultsStyle);
            this.panSearchButtons.Controls.Add(this.cbSorted);
            this.panSearchButtons.Controls.Add(this.btnSearch);
            this.panSearchButtons.Controls.Add(this.btnPrnSrchRslts);
            this.panSearchButtons.DisabledBackColor = System.Drawing.Color.Empty;
            this.panSearchButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSearchButtons.Location = new System.Drawing.Point(0, 512);
            this.panSearchButtons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panSearchButtons.Name = "panSearchButtons";
            this.panSearchButtons.Size = new System.Drawing.Size(369, 73);
            this.panSearchButtons.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panSearchButtons.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panSearchButtons.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panSearchButtons.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panSearchButtons.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panSearchButtons.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panSearchButtons.Style.GradientAngle = 90;
            this.panSearchButtons.TabIndex = 6;
            this.panSearchButtons.Text = "";
            this.panSearchButtons.ThemeAware = true;
            this.panSearchButtons.Resize += new System.EventHandler(this.panSearchButtons_Resize);
            // 
            // btnClearSearchResults
            // 
            this.btnClearSearchResults.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClearSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSearchResults.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClearSearchResults.Enabled = false;
            this.btnClearSearchResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearSearchResults.Location = new System.Drawing.Point(316, 4);
            this.btnClearSearchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClearSearchResults.Name = "btnClearSearchResults";
            this.btnClearSearchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClearSearchResults.Size = new System.Drawing.Size(49, 28);
            this.superTooltip1.SetSuperTooltip(this.btnClearSearchResults, new DevComponents.DotNetBar.SuperTooltipInfo("Clear Search Results", "", "Clear Search Results just clears out the Search Results list.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnClearSearchResults.TabIndex = 11;
            this.btnClearSearchResults.Text = "Clear";
            this.btnClearSearchResults.ThemeAware = true;
            this.btnClearSearchResults.Click += new System.EventHandler(this.btnClearSearchResults_Click);
            // 
            // btnCopySearchResults
            // 
            this.btnCopySearchResults.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCopySearchResults.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCopySearchResults.Enabled = false;
            this.btnCopySearchResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopySearchResults.Location = new System.Drawing.Point(140, 36);
            this.btnCopySearchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCopySearchResults.Name = "btnCopySearchResults";
            this.btnCopySearchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCopySearchResults.Size = new System.Drawing.Size(57, 28);
            this.superTooltip1.SetSuperTooltip(this.btnCopySearchResults, new DevComponents.DotNetBar.SuperTooltipInfo("Copy Search Results", "", "This button copies the Search Results listed below into the copy/paste buffer. Th" +
                        "e copied data can then be pasted into another tool, such as a spreadsheet.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnCopySearchResults.TabIndex = 10;
            this.btnCopySearchResults.Text = "Copy";
            this.btnCopySearchResults.ThemeAware = true;
            this.btnCopySearchResults.Click += new System.EventHandler(this.btnCopySearchResults_Click);
            // 
            // btnSaveSearchResults
            // 
            this.btnSaveSearchResults.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSaveSearchResults.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSaveSearchResults.Enabled = false;
            this.btnSaveSearchResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveSearchResults.Location = new System.Drawing.Point(291, 36);
            this.btnSaveSearchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSaveSearchResults.Name = "btnSaveSearchResults";
            this.btnSaveSearchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSaveSearchResults.Size = new System.Drawing.Size(57, 28);
            this.superTooltip1.SetSuperTooltip(this.btnSaveSearchResults, new DevComponents.DotNetBar.SuperTooltipInfo("Save Search Results", "", "This button saves the Search Results listed below into a named file in xml, csv" +
                        ", tab or basic format.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnSaveSearchResults.TabIndex = 10;
            this.btnSaveSearchResults.Text = "Save";
            this.btnSaveSearchResults.ThemeAware = true;
            this.btnSaveSearchResults.Click += new System.EventHandler(this.btnSaveSearchResults_Click);
            // 
            // btnLoadSearchResults
            // 
            this.btnLoadSearchResults.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLoadSearchResults.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLoadSearchResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoadSearchResults.Location = new System.Drawing.Point(355, 36);
            this.btnLoadSearchResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLoadSearchResults.Name = "btnLoadSearchResults";
            this.btnLoadSearchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnLoadSearchResults.Size = new System.Drawing.Size(57, 28);
            this.superTooltip1.SetSuperTooltip(this.btnLoadSearchResults, new DevComponents.DotNetBar.SuperTooltipInfo("Save Search Results", "", "This button loads saved Search Results from a named file in xml, csv, tab or bas" +
                        "ic format.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnLoadSearchResults.TabIndex = 10;
            this.btnLoadSearchResults.Text = "Load";
            this.btnLoadSearchResults.ThemeAware = true;
            this.btnLoadSearchResults.Click += new System.EventHandler(this.btnLoadSearchResults_Click);
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX1.Location = new System.Drawing.Point(4, 6);
            this.labelX1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelX1.Name = "labelX1";
            this.labelX1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelX1.Size = new System.Drawing.Size(82, 17);
            this.superTooltip1.SetSuperTooltip(this.labelX1, new DevComponents.DotNetBar.SuperTooltipInfo("Results Style", "", "The Search Results list can be formatted in one of four styles: Document Path, " +
                        "Step Path, Annotation Text and Document Text.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.labelX1.TabIndex = 9;
            this.labelX1.Text = "Results Style:";
            // 
            // cmbResultsStyle
            // 
            this.cmbResultsStyle.DisplayMember = "Text";
            this.cmbResultsStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbResultsStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbResultsStyle.FormattingEnabled = true;
            this.cmbResultsStyle.ItemHeight = 16;
            this.cmbResultsStyle.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2,
            this.comboItem3,
            this.comboItem4});
            this.cmbResultsStyle.Location = new System.Drawing.Point(93, 6);
            this.cmbResultsStyle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbResultsStyle.Name = "cmbResultsStyle";
            this.cmbResultsStyle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbResultsStyle.Size = new System.Drawing.Size(145, 22);
            this.superTooltip1.SetSuperTooltip(this.cmbResultsStyle, new DevComponents.DotNetBar.SuperTooltipInfo("Results Style", "", "The Search Results list can be formatted in one of four styles: Document Path, " +
                        "Step Path, Annotation Text and Document Text.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cmbResultsStyle.TabIndex = 8;
            this.cmbResultsStyle.SelectedValueChanged += new System.EventHandler(this.cmbResultsStyle_SelectedValueChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Document Path";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "Step Path";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "Annotation Text";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "Document Text";
            // 
            // cbSorted
            // 
            this.cbSorted.AutoSize = true;
            this.cbSorted.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbSorted.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSorted.Location = new System.Drawing.Point(203, 41);
            this.cbSorted.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbSorted.Name = "cbSorted";
            this.cbSorted.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbSorted.Size = new System.Drawing.Size(46, 17);
            this.superTooltip1.SetSuperTooltip(this.cbSorted, new DevComponents.DotNetBar.SuperTooltipInfo("Sort Results", "", "Sorts results that are output into the Search Results list shown below.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbSorted.TabIndex = 7;
            this.cbSorted.Text = "Sort";
            this.cbSorted.CheckedChanged += new System.EventHandler(this.cbSorted_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
            this.btnSearch.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(5, 36);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSearch.Size = new System.Drawing.Size(67, 28);
            this.superTooltip1.SetSuperTooltip(this.btnSearch, new DevComponents.DotNetBar.SuperTooltipInfo("Search Button", "", "This will perform the search and place the results below.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "Search";
            this.btnSearch.ThemeAware = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnPrnSrchRslts
            // 
            this.btnPrnSrchRslts.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPrnSrchRslts.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPrnSrchRslts.Enabled = false;
            this.btnPrnSrchRslts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrnSrchRslts.Location = new System.Drawing.Point(77, 36);
            this.btnPrnSrchRslts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnPrnSrchRslts.Name = "btnPrnSrchRslts";
            this.btnPrnSrchRslts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrnSrchRslts.Size = new System.Drawing.Size(57, 28);
            this.superTooltip1.SetSuperTooltip(this.btnPrnSrchRslts, new DevComponents.DotNetBar.SuperTooltipInfo("Print Search Results", "", "This button generates a PDF of a standard formatted report regardless of what Re" +
                        "sults Style is selected.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnPrnSrchRslts.TabIndex = 5;
            this.btnPrnSrchRslts.Text = "Print";
            this.btnPrnSrchRslts.ThemeAware = true;
            this.btnPrnSrchRslts.Click += new System.EventHandler(this.btnPrnSrchRslts_Click);
            // 
            // sfdSearchResults
            // 
            this.sfdSearchResults.Filter = "XML File (*.xml)|*.xml|Comma Separated Values (*.csv)|*.csv|Tab Separated Values (" +
                "*.tsv)|*.tsv|Basic Style Format (*.bsf)|*.bsf";
            this.sfdSearchResults.InitialDirectory = "Personal";
            // 
            // ofdSearchResults
            // 
            this.ofdSearchResults.Filter = "XML File (*.xml)|*.xml|Comma Separated Values (*.csv)|*.csv|Tab Separated Values (" +
                "*.tsv)|*.tsv|Basic Style Format (*.bsf)|*.bsf";
            this.ofdSearchResults.InitialDirectory = "Personal";
            // 
            // xpSetToSearch
            // 
            this.xpSetToSearch.CanvasColor = System.Drawing.SystemColors.Control;
            this.xpSetToSearch.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.xpSetToSearch.Controls.Add(this.advTreeProcSets);
            this.xpSetToSearch.DisabledBackColor = System.Drawing.Color.Empty;
            this.xpSetToSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpSetToSearch.ExpandOnTitleClick = true;
            this.xpSetToSearch.Location = new System.Drawing.Point(0, 138);
            this.xpSetToSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.xpSetToSearch.Name = "xpSetToSearch";
            this.xpSetToSearch.Size = new System.Drawing.Size(369, 194);
            this.xpSetToSearch.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.xpSetToSearch.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.xpSetToSearch.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.xpSetToSearch.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.xpSetToSearch.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.xpSetToSearch.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.xpSetToSearch.Style.GradientAngle = 90;
            this.superTooltip1.SetSuperTooltip(this.xpSetToSearch, new DevComponents.DotNetBar.SuperTooltipInfo("Select Procedure Sets to Search", "", "This allows you to select specific procedure sets in which to search.\r\n\r\nThe defau" +
                        "lt is the current procedure set only.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(228, 105)));
            this.xpSetToSearch.TabIndex = 7;
            this.xpSetToSearch.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.xpSetToSearch.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.xpSetToSearch.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.xpSetToSearch.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.xpSetToSearch.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.xpSetToSearch.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.xpSetToSearch.TitleStyle.GradientAngle = 90;
            this.xpSetToSearch.TitleText = "Select Procedure Sets";
            this.xpSetToSearch.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.xpSetToSearch_ExpandedChanged);
            // 
            // xpStepTypes
            // 
            this.xpStepTypes.CanvasColor = System.Drawing.SystemColors.Control;
            this.xpStepTypes.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.xpStepTypes.Controls.Add(this.advTreeStepTypes);
            this.xpStepTypes.DisabledBackColor = System.Drawing.Color.Empty;
            this.xpStepTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpStepTypes.ExpandOnTitleClick = true;
            this.xpStepTypes.Location = new System.Drawing.Point(0, 332);
            this.xpStepTypes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.xpStepTypes.Name = "xpStepTypes";
            this.xpStepTypes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.xpStepTypes.Size = new System.Drawing.Size(369, 180);
            this.xpStepTypes.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.xpStepTypes.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.xpStepTypes.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.xpStepTypes.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.xpStepTypes.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.xpStepTypes.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.xpStepTypes.Style.GradientAngle = 90;
            this.superTooltip1.SetSuperTooltip(this.xpStepTypes, new DevComponents.DotNetBar.SuperTooltipInfo("Filter Search by Selected Step Elements", "", "This allows you to search in only the selected step elements.\r\n\r\nIf the Find Sele" +
                        "cted Step Elements option is selected, search will show you  where the selecte" +
                        "d Step Elements are use.\r\n", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, true, new System.Drawing.Size(240, 155)));
            this.xpStepTypes.TabIndex = 8;
            this.xpStepTypes.ThemeAware = true;
            this.xpStepTypes.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.xpStepTypes.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.xpStepTypes.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.xpStepTypes.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.xpStepTypes.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.xpStepTypes.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.xpStepTypes.TitleStyle.GradientAngle = 90;
            this.xpStepTypes.TitleText = "Search By Step Element";
            this.xpStepTypes.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.xpStepTypes_ExpandedChanged);
            // 
            // superTooltip1
            // 
            this.superTooltip1.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
            this.superTooltip1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            // 
            // DisplaySearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpPanSearchResults);
            this.Controls.Add(this.panSearchButtons);
            this.Controls.Add(this.xpStepTypes);
            this.Controls.Add(this.xpSetToSearch);
            this.Controls.Add(this.tabSearchTypes);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "DisplaySearch";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(369, 832);
            ((System.ComponentModel.ISupportInitialize)(this.tabSearchTypes)).EndInit();
            this.tabSearchTypes.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.gpSrchText.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.pnlTranCategory.ResumeLayout(false);
            this.pnlTranFormat.ResumeLayout(false);
            this.pnlTranVersion.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.gpFindROs.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.gpSrchAnnoText.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProcSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeStepTypes)).EndInit();
            this.grpPanSearchResults.ResumeLayout(false);
            this.panSearchButtons.ResumeLayout(false);
            this.panSearchButtons.PerformLayout();
            this.xpSetToSearch.ResumeLayout(false);
            this.xpStepTypes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
