namespace Jaldalin.Controls.Library
{
    partial class DisplayTransition
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayTransition));
            this.groupPanelBtns = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbPageNum = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnTranCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnTranSave = new DevComponents.DotNetBar.ButtonX();
            this.groupPanelTranFmt = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.listBoxTranFmt = new System.Windows.Forms.ListBox();
            this.groupPanelTransitionSets = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.obvolorTreeComboSets = new Jaldalin.Controls.Library.obvolorTreeCombo();
            this.groupPanelTransitionProcs = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbTranProcs = new System.Windows.Forms.ComboBox();
            this.groupPanelTransitionSect = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbTranSects = new System.Windows.Forms.ComboBox();
            this.groupPanelTranstionSteps = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.tvTran = new Jaldalin.Controls.Library.obvolorTreeView3();
            this.pnlTranStepBtns = new System.Windows.Forms.Panel();
            this.cbIncStepNum = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblxTranRangeTip = new DevComponents.DotNetBar.LabelX();
            this.btnTranRangeClear = new DevComponents.DotNetBar.ButtonX();
            this.btnUp1 = new DevComponents.DotNetBar.ButtonX();
            this.superToolTipDispTran = new DevComponents.DotNetBar.SuperTooltip();
            this.groupPanelBtns.SuspendLayout();
            this.groupPanelTranFmt.SuspendLayout();
            this.groupPanelTransitionSets.SuspendLayout();
            this.groupPanelTransitionProcs.SuspendLayout();
            this.groupPanelTransitionSect.SuspendLayout();
            this.groupPanelTranstionSteps.SuspendLayout();
            this.pnlTranStepBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanelBtns
            // 
            this.groupPanelBtns.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelBtns.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelBtns.Controls.Add(this.cbPageNum);
            this.groupPanelBtns.Controls.Add(this.btnTranCancel);
            this.groupPanelBtns.Controls.Add(this.btnTranSave);
            this.groupPanelBtns.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanelBtns.Location = new System.Drawing.Point(0, 0);
            this.groupPanelBtns.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelBtns.Name = "groupPanelBtns";
            this.groupPanelBtns.Size = new System.Drawing.Size(501, 71);
            this.groupPanelBtns.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelBtns.Style.BackColorGradientAngle = 90;
            this.groupPanelBtns.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelBtns.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBtns.Style.BorderBottomWidth = 1;
            this.groupPanelBtns.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelBtns.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBtns.Style.BorderLeftWidth = 1;
            this.groupPanelBtns.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBtns.Style.BorderRightWidth = 1;
            this.groupPanelBtns.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBtns.Style.BorderTopWidth = 1;
            this.groupPanelBtns.Style.CornerDiameter = 4;
            this.groupPanelBtns.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelBtns.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelBtns.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelBtns.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelBtns.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelBtns.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelBtns.TabIndex = 25;
            // 
            // cbPageNum
            // 
            this.cbPageNum.BackColor = System.Drawing.Color.Transparent;
            this.cbPageNum.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbPageNum.Location = new System.Drawing.Point(0, 43);
            this.cbPageNum.Name = "cbPageNum";
            this.cbPageNum.Size = new System.Drawing.Size(168, 18);
            this.cbPageNum.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbPageNum.TabIndex = 26;
            this.cbPageNum.Text = "Include Page Number";
            this.cbPageNum.CheckedChanged += new System.EventHandler(this.cbPageNum_CheckedChanged);
            // 
            // btnTranCancel
            // 
            this.btnTranCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTranCancel.AutoSize = true;
            this.btnTranCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTranCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnTranCancel.Location = new System.Drawing.Point(407, 0);
            this.btnTranCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTranCancel.Name = "btnTranCancel";
            this.btnTranCancel.Size = new System.Drawing.Size(88, 36);
            this.superToolTipDispTran.SetSuperTooltip(this.btnTranCancel, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "This restores transition selections to the default if a transition would be inserted, or the original transition if one had been selected.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnTranCancel.TabIndex = 25;
            this.btnTranCancel.Text = "Cancel";
            this.btnTranCancel.Click += new System.EventHandler(this.btnTranCancel_Click);
            // 
            // btnTranSave
            // 
            this.btnTranSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTranSave.AutoSize = true;
            this.btnTranSave.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTranSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnTranSave.Location = new System.Drawing.Point(0, 0);
            this.btnTranSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnTranSave.Name = "btnTranSave";
            this.btnTranSave.Size = new System.Drawing.Size(103, 36);
            this.superToolTipDispTran.SetSuperTooltip(this.btnTranSave, new DevComponents.DotNetBar.SuperTooltipInfo("Save Transition", "", "- This will place the selected Transition at the cursor position.\r\n- This will replace a Transition with the selected Transition.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnTranSave.TabIndex = 24;
            this.btnTranSave.Text = "Save Transition";
            this.btnTranSave.Click += new System.EventHandler(this.btnTranSave_Click);
            // 
            // groupPanelTranFmt
            // 
            this.groupPanelTranFmt.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTranFmt.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelTranFmt.Controls.Add(this.listBoxTranFmt);
            this.groupPanelTranFmt.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanelTranFmt.Location = new System.Drawing.Point(0, 71);
            this.groupPanelTranFmt.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelTranFmt.Name = "groupPanelTranFmt";
            this.groupPanelTranFmt.Size = new System.Drawing.Size(501, 174);
            this.groupPanelTranFmt.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTranFmt.Style.BackColorGradientAngle = 90;
            this.groupPanelTranFmt.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTranFmt.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranFmt.Style.BorderBottomWidth = 1;
            this.groupPanelTranFmt.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTranFmt.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranFmt.Style.BorderLeftWidth = 1;
            this.groupPanelTranFmt.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranFmt.Style.BorderRightWidth = 1;
            this.groupPanelTranFmt.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranFmt.Style.BorderTopWidth = 1;
            this.groupPanelTranFmt.Style.CornerDiameter = 4;
            this.groupPanelTranFmt.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTranFmt.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTranFmt.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTranFmt.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelTranFmt.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTranFmt.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTranFmt.TabIndex = 27;
            this.groupPanelTranFmt.Text = "Select Format";
            // 
            // listBoxTranFmt
            // 
            this.listBoxTranFmt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxTranFmt.FormattingEnabled = true;
            this.listBoxTranFmt.HorizontalScrollbar = true;
            this.listBoxTranFmt.ItemHeight = 16;
            this.listBoxTranFmt.Location = new System.Drawing.Point(0, 0);
            this.listBoxTranFmt.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxTranFmt.Name = "listBoxTranFmt";
            this.listBoxTranFmt.Size = new System.Drawing.Size(495, 148);
            this.superToolTipDispTran.SetSuperTooltip(this.listBoxTranFmt, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "This is where transition types are selected.  This also defines how the transition will look in the text.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.listBoxTranFmt.TabIndex = 13;
            this.listBoxTranFmt.SelectedIndexChanged += new System.EventHandler(this.listBoxTranFmt_Click);
            // 
            // groupPanelTransitionSets
            // 
            this.groupPanelTransitionSets.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTransitionSets.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelTransitionSets.Controls.Add(this.obvolorTreeComboSets);
            this.groupPanelTransitionSets.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanelTransitionSets.Location = new System.Drawing.Point(0, 245);
            this.groupPanelTransitionSets.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelTransitionSets.Name = "groupPanelTransitionSets";
            this.groupPanelTransitionSets.Size = new System.Drawing.Size(501, 59);
            this.groupPanelTransitionSets.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTransitionSets.Style.BackColorGradientAngle = 90;
            this.groupPanelTransitionSets.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTransitionSets.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSets.Style.BorderBottomWidth = 1;
            this.groupPanelTransitionSets.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTransitionSets.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSets.Style.BorderLeftWidth = 1;
            this.groupPanelTransitionSets.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSets.Style.BorderRightWidth = 1;
            this.groupPanelTransitionSets.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSets.Style.BorderTopWidth = 1;
            this.groupPanelTransitionSets.Style.CornerDiameter = 4;
            this.groupPanelTransitionSets.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTransitionSets.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTransitionSets.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTransitionSets.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelTransitionSets.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionSets.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionSets.TabIndex = 31;
            this.groupPanelTransitionSets.Text = "Select Procedure Set";
            // 
            // obvolorTreeComboSets
            // 
            this.obvolorTreeComboSets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obvolorTreeComboSets.Location = new System.Drawing.Point(0, 0);
            this.obvolorTreeComboSets.Margin = new System.Windows.Forms.Padding(5);
            this.obvolorTreeComboSets.Name = "obvolorTreeComboSets";
            this.obvolorTreeComboSets.Size = new System.Drawing.Size(495, 24);
            this.superToolTipDispTran.SetSuperTooltip(this.obvolorTreeComboSets, new DevComponents.DotNetBar.SuperTooltipInfo("", "", resources.GetString("obvolorTreeComboSets.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.obvolorTreeComboSets.TabIndex = 33;
            this.obvolorTreeComboSets.Value = null;
            this.obvolorTreeComboSets.FinishEditing += new AT.STO.UI.Win.DropDownValueChangedEventHandler(this.DropDown_FinishEditing);
            // 
            // groupPanelTransitionProcs
            // 
            this.groupPanelTransitionProcs.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTransitionProcs.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelTransitionProcs.Controls.Add(this.cbTranProcs);
            this.groupPanelTransitionProcs.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanelTransitionProcs.Location = new System.Drawing.Point(0, 304);
            this.groupPanelTransitionProcs.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelTransitionProcs.Name = "groupPanelTransitionProcs";
            this.groupPanelTransitionProcs.Size = new System.Drawing.Size(501, 57);
            this.groupPanelTransitionProcs.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTransitionProcs.Style.BackColorGradientAngle = 90;
            this.groupPanelTransitionProcs.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTransitionProcs.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionProcs.Style.BorderBottomWidth = 1;
            this.groupPanelTransitionProcs.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTransitionProcs.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionProcs.Style.BorderLeftWidth = 1;
            this.groupPanelTransitionProcs.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionProcs.Style.BorderRightWidth = 1;
            this.groupPanelTransitionProcs.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionProcs.Style.BorderTopWidth = 1;
            this.groupPanelTransitionProcs.Style.CornerDiameter = 4;
            this.groupPanelTransitionProcs.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTransitionProcs.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTransitionProcs.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTransitionProcs.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelTransitionProcs.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionProcs.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionProcs.TabIndex = 32;
            this.groupPanelTransitionProcs.Text = "Select Procedure";
            // 
            // cbTranProcs
            // 
            this.cbTranProcs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbTranProcs.FormattingEnabled = true;
            this.cbTranProcs.Location = new System.Drawing.Point(0, 0);
            this.cbTranProcs.Margin = new System.Windows.Forms.Padding(4);
            this.cbTranProcs.Name = "cbTranProcs";
            this.cbTranProcs.Size = new System.Drawing.Size(495, 24);
            this.superToolTipDispTran.SetSuperTooltip(this.cbTranProcs, new DevComponents.DotNetBar.SuperTooltipInfo("", "", resources.GetString("cbTranProcs.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbTranProcs.TabIndex = 14;
            this.cbTranProcs.SelectedIndexChanged += new System.EventHandler(this.cbTranProcs_SelectedIndexChanged);
            // 
            // groupPanelTransitionSect
            // 
            this.groupPanelTransitionSect.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTransitionSect.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelTransitionSect.Controls.Add(this.cbTranSects);
            this.groupPanelTransitionSect.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanelTransitionSect.Location = new System.Drawing.Point(0, 361);
            this.groupPanelTransitionSect.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelTransitionSect.Name = "groupPanelTransitionSect";
            this.groupPanelTransitionSect.Size = new System.Drawing.Size(501, 60);
            this.groupPanelTransitionSect.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTransitionSect.Style.BackColorGradientAngle = 90;
            this.groupPanelTransitionSect.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTransitionSect.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSect.Style.BorderBottomWidth = 1;
            this.groupPanelTransitionSect.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTransitionSect.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSect.Style.BorderLeftWidth = 1;
            this.groupPanelTransitionSect.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSect.Style.BorderRightWidth = 1;
            this.groupPanelTransitionSect.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTransitionSect.Style.BorderTopWidth = 1;
            this.groupPanelTransitionSect.Style.CornerDiameter = 4;
            this.groupPanelTransitionSect.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTransitionSect.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTransitionSect.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTransitionSect.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelTransitionSect.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionSect.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTransitionSect.TabIndex = 33;
            this.groupPanelTransitionSect.Text = "Select Section";
            // 
            // cbTranSects
            // 
            this.cbTranSects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbTranSects.FormattingEnabled = true;
            this.cbTranSects.Location = new System.Drawing.Point(0, 0);
            this.cbTranSects.Margin = new System.Windows.Forms.Padding(4);
            this.cbTranSects.Name = "cbTranSects";
            this.cbTranSects.Size = new System.Drawing.Size(495, 24);
            this.superToolTipDispTran.SetSuperTooltip(this.cbTranSects, new DevComponents.DotNetBar.SuperTooltipInfo("", "", resources.GetString("cbTranSects.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cbTranSects.TabIndex = 20;
            this.cbTranSects.SelectedIndexChanged += new System.EventHandler(this.cbTranSects_SelectedIndexChanged);
            this.cbTranSects.Click += new System.EventHandler(this.cbTranSects_SelectedIndexChanged);
            // 
            // groupPanelTranstionSteps
            // 
            this.groupPanelTranstionSteps.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelTranstionSteps.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelTranstionSteps.Controls.Add(this.tvTran);
            this.groupPanelTranstionSteps.Controls.Add(this.pnlTranStepBtns);
            this.groupPanelTranstionSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanelTranstionSteps.Location = new System.Drawing.Point(0, 421);
            this.groupPanelTranstionSteps.Margin = new System.Windows.Forms.Padding(4);
            this.groupPanelTranstionSteps.Name = "groupPanelTranstionSteps";
            this.groupPanelTranstionSteps.Size = new System.Drawing.Size(501, 411);
            this.groupPanelTranstionSteps.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelTranstionSteps.Style.BackColorGradientAngle = 90;
            this.groupPanelTranstionSteps.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelTranstionSteps.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranstionSteps.Style.BorderBottomWidth = 1;
            this.groupPanelTranstionSteps.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelTranstionSteps.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranstionSteps.Style.BorderLeftWidth = 1;
            this.groupPanelTranstionSteps.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranstionSteps.Style.BorderRightWidth = 1;
            this.groupPanelTranstionSteps.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelTranstionSteps.Style.BorderTopWidth = 1;
            this.groupPanelTranstionSteps.Style.CornerDiameter = 4;
            this.groupPanelTranstionSteps.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelTranstionSteps.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelTranstionSteps.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelTranstionSteps.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelTranstionSteps.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTranstionSteps.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelTranstionSteps.TabIndex = 34;
            this.groupPanelTranstionSteps.Text = "Select Step";
            // 
            // tvTran
            // 
            this.tvTran.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTran.HideSelection = false;
            this.tvTran.Location = new System.Drawing.Point(0, 57);
            this.tvTran.Margin = new System.Windows.Forms.Padding(4);
            this.tvTran.Name = "tvTran";
            this.tvTran.Size = new System.Drawing.Size(495, 331);
            this.superToolTipDispTran.SetSuperTooltip(this.tvTran, new DevComponents.DotNetBar.SuperTooltipInfo("", "", resources.GetString("tvTran.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.tvTran.TabIndex = 31;
            this.tvTran.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTran_AfterSelect);
            // 
            // pnlTranStepBtns
            // 
            this.pnlTranStepBtns.Controls.Add(this.cbIncStepNum);
            this.pnlTranStepBtns.Controls.Add(this.lblxTranRangeTip);
            this.pnlTranStepBtns.Controls.Add(this.btnTranRangeClear);
            this.pnlTranStepBtns.Controls.Add(this.btnUp1);
            this.pnlTranStepBtns.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTranStepBtns.Location = new System.Drawing.Point(0, 0);
            this.pnlTranStepBtns.Margin = new System.Windows.Forms.Padding(4);
            this.pnlTranStepBtns.Name = "pnlTranStepBtns";
            this.pnlTranStepBtns.Size = new System.Drawing.Size(495, 57);
            this.pnlTranStepBtns.TabIndex = 30;
            // 
            // cbIncStepNum
            // 
            this.cbIncStepNum.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbIncStepNum.Location = new System.Drawing.Point(10, 15);
            this.cbIncStepNum.Name = "cbIncStepNum";
            this.cbIncStepNum.Size = new System.Drawing.Size(168, 23);
            this.cbIncStepNum.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbIncStepNum.TabIndex = 0;
            this.cbIncStepNum.Text = "Include Step Number";
            this.cbIncStepNum.CheckedChanged += new System.EventHandler(this.cbIncStepNum_CheckedChanged);
            // 
            // lblxTranRangeTip
            // 
            this.lblxTranRangeTip.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblxTranRangeTip.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblxTranRangeTip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblxTranRangeTip.Location = new System.Drawing.Point(355, 0);
            this.lblxTranRangeTip.Margin = new System.Windows.Forms.Padding(4);
            this.lblxTranRangeTip.Name = "lblxTranRangeTip";
            this.lblxTranRangeTip.Size = new System.Drawing.Size(140, 57);
            this.superToolTipDispTran.SetSuperTooltip(this.lblxTranRangeTip, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "For range transitions, shows which selection, first or second, that the next selection will be.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lblxTranRangeTip.TabIndex = 33;
            this.lblxTranRangeTip.Text = "Select First \r\nTransition\r\nfor Range";
            // 
            // btnTranRangeClear
            // 
            this.btnTranRangeClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTranRangeClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTranRangeClear.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnTranRangeClear.Location = new System.Drawing.Point(0, 0);
            this.btnTranRangeClear.Margin = new System.Windows.Forms.Padding(4);
            this.btnTranRangeClear.Name = "btnTranRangeClear";
            this.btnTranRangeClear.Size = new System.Drawing.Size(77, 57);
            this.superToolTipDispTran.SetSuperTooltip(this.btnTranRangeClear, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "This clears the Range selection in the tree view", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnTranRangeClear.TabIndex = 31;
            this.btnTranRangeClear.Text = "Clear Range Selection";
            this.btnTranRangeClear.Click += new System.EventHandler(this.btnTranRangeClear_Click);
            // 
            // btnUp1
            // 
            this.btnUp1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUp1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUp1.Image = global::Jaldalin.Controls.Library.Properties.Resources.GoToParentFolderHS;
            this.btnUp1.Location = new System.Drawing.Point(280, 0);
            this.btnUp1.Margin = new System.Windows.Forms.Padding(4);
            this.btnUp1.Name = "btnUp1";
            this.btnUp1.Size = new System.Drawing.Size(57, 57);
            this.superToolTipDispTran.SetSuperTooltip(this.btnUp1, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "This will display the tree for selecting the transition one level higher than currently shown. If already showing High Level Steps, this button has no effect.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnUp1.TabIndex = 30;
            this.btnUp1.Visible = false;
            // 
            // superToolTipDispTran
            // 
            this.superToolTipDispTran.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // DisplayTransition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanelTranstionSteps);
            this.Controls.Add(this.groupPanelTransitionSect);
            this.Controls.Add(this.groupPanelTransitionProcs);
            this.Controls.Add(this.groupPanelTransitionSets);
            this.Controls.Add(this.groupPanelTranFmt);
            this.Controls.Add(this.groupPanelBtns);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "DisplayTransition";
            this.Size = new System.Drawing.Size(501, 832);
            this.groupPanelBtns.ResumeLayout(false);
            this.groupPanelBtns.PerformLayout();
            this.groupPanelTranFmt.ResumeLayout(false);
            this.groupPanelTransitionSets.ResumeLayout(false);
            this.groupPanelTransitionProcs.ResumeLayout(false);
            this.groupPanelTransitionSect.ResumeLayout(false);
            this.groupPanelTranstionSteps.ResumeLayout(false);
            this.pnlTranStepBtns.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelBtns;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTranFmt;
        private System.Windows.Forms.ListBox listBoxTranFmt;
        private DevComponents.DotNetBar.ButtonX btnTranCancel;
        private DevComponents.DotNetBar.ButtonX btnTranSave;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTransitionSets;
        private obvolorTreeCombo obvolorTreeComboSets;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTransitionProcs;
        private System.Windows.Forms.ComboBox cbTranProcs;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTransitionSect;
        private System.Windows.Forms.ComboBox cbTranSects;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelTranstionSteps;
        private System.Windows.Forms.Panel pnlTranStepBtns;
        private DevComponents.DotNetBar.ButtonX btnTranRangeClear;
        private DevComponents.DotNetBar.ButtonX btnUp1;
        private DevComponents.DotNetBar.LabelX lblxTranRangeTip;
        private obvolorTreeView3 tvTran;
        private DevComponents.DotNetBar.SuperTooltip superToolTipDispTran;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbIncStepNum;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbPageNum;
    }
}
