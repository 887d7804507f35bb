using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library
{
	partial class AnnotationDetails
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.rtxbComment = new System.Windows.Forms.RichTextBox();
            this.btnSaveAnnotation = new DevComponents.DotNetBar.ButtonX();
            this.btnCancelAnnoation = new DevComponents.DotNetBar.ButtonX();
            this.cbGridAnnoType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnRemoveAnnotation = new DevComponents.DotNetBar.ButtonX();
            this.btnAddAnnotation = new DevComponents.DotNetBar.ButtonX();
            this.pannelAnnoEdit = new DevComponents.DotNetBar.PanelEx();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.panelAnnoEditBtns = new DevComponents.DotNetBar.PanelEx();
            this.expandableSplitter4 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.pannelAnnoGrid = new DevComponents.DotNetBar.PanelEx();
            this.dgAnnotations = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.myAnnotationTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dTSDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.searchTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemAnnotationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pannelAnnoEdit.SuspendLayout();
            this.panelAnnoEditBtns.SuspendLayout();
            this.pannelAnnoGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAnnotations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemAnnotationsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // superTooltip1
            // 
            this.superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rtxbComment.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.rtxbComment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rtxbComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxbComment.Location = new System.Drawing.Point(65, 27);
            this.rtxbComment.Margin = new Padding(2);
            this.rtxbComment.Name = "rtxbComment";
            this.rtxbComment.Size = new System.Drawing.Size(368, 238);
            this.superTooltip1.SetSuperTooltip(this.rtxbComment, new DevComponents.DotNetBar.SuperTooltipInfo("Annotation", "", "Enter the annotation information here.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.rtxbComment.TabIndex = 1;
            this.rtxbComment.Text = "";
            this.rtxbComment.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtxbComment.TextChanged += new System.EventHandler(this.rtxbComment_TextChanged);
            // 
            // btnSaveAnnotation
            // 
            this.btnSaveAnnotation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSaveAnnotation.Enabled = false;
            this.btnSaveAnnotation.FocusOnLeftMouseButtonDown = true;
            this.btnSaveAnnotation.Location = new System.Drawing.Point(368, 3);
            this.btnSaveAnnotation.Margin = new Padding(2);
            this.btnSaveAnnotation.Name = "btnSaveAnnotation";
            this.btnSaveAnnotation.Size = new System.Drawing.Size(53, 20);
            this.superTooltip1.SetSuperTooltip(this.btnSaveAnnotation, new DevComponents.DotNetBar.SuperTooltipInfo("Save Changes", "", "This will save the new annotation or changes made to an existing annotation.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.btnSaveAnnotation.TabIndex = 9;
            this.btnSaveAnnotation.Text = "Save";
            this.btnSaveAnnotation.Click += new System.EventHandler(this.btnSaveAnnotation_Click);
            // 
            // btnCancelAnnoation
            // 
            this.btnCancelAnnoation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancelAnnoation.Enabled = false;
            this.btnCancelAnnoation.FocusOnLeftMouseButtonDown = true;
            this.btnCancelAnnoation.Location = new System.Drawing.Point(301, 3);
            this.btnCancelAnnoation.Margin = new Padding(2);
            this.btnCancelAnnoation.Name = "btnCancelAnnoation";
            this.btnCancelAnnoation.Size = new System.Drawing.Size(52, 20);
            this.superTooltip1.SetSuperTooltip(this.btnCancelAnnoation, new DevComponents.DotNetBar.SuperTooltipInfo("Cancel", "", "This will cancel the changes made to the annotation text and type selection", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow, true, true, new System.Drawing.Size(145, 100)));
            this.btnCancelAnnoation.TabIndex = 8;
            this.btnCancelAnnoation.Text = "Cancel";
            this.btnCancelAnnoation.Click += new System.EventHandler(this.btnCancelAnnoation_Click);
            // 
            // cbGridAnnoType
            // 
            this.cbGridAnnoType.DisplayMember = "Text";
            this.cbGridAnnoType.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbGridAnnoType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGridAnnoType.FlatStyle = FlatStyle.Standard;
            this.cbGridAnnoType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbGridAnnoType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbGridAnnoType.Location = new System.Drawing.Point(100, 3);
            this.cbGridAnnoType.Margin = new Padding(2);
            this.cbGridAnnoType.Name = "cbGridAnnoType";
            this.cbGridAnnoType.PreventEnterBeep = true;
            this.cbGridAnnoType.Size = new System.Drawing.Size(184, 20);
            this.superTooltip1.SetSuperTooltip(this.cbGridAnnoType, new DevComponents.DotNetBar.SuperTooltipInfo("Select Annotation Type", "", "This drop down list contains the possible annotation types.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.cbGridAnnoType.TabIndex = 7;
            this.cbGridAnnoType.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonTextMarkup;
            this.cbGridAnnoType.WatermarkText = "Select Annotation Type";
            this.cbGridAnnoType.SelectedValueChanged += new System.EventHandler(this.cbGridAnnoType_SelectedValueChanged);
            // 
            // btnRemoveAnnotation
            // 
            this.btnRemoveAnnotation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemoveAnnotation.FocusOnLeftMouseButtonDown = true;
            this.btnRemoveAnnotation.Location = new System.Drawing.Point(4, 28);
            this.btnRemoveAnnotation.Margin = new Padding(2);
            this.btnRemoveAnnotation.Name = "btnRemoveAnnotation";
            this.btnRemoveAnnotation.Size = new System.Drawing.Size(53, 20);
            this.superTooltip1.SetSuperTooltip(this.btnRemoveAnnotation, new DevComponents.DotNetBar.SuperTooltipInfo("Remove Annotation", "", "This will remove the currently selected annotation.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.btnRemoveAnnotation.TabIndex = 4;
            this.btnRemoveAnnotation.Text = "Remove";
            this.btnRemoveAnnotation.Click += new System.EventHandler(this.btnRemoveAnnotation_Click);
            // 
            // btnAddAnnotation
            // 
            this.btnAddAnnotation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddAnnotation.FocusOnLeftMouseButtonDown = true;
            this.btnAddAnnotation.Location = new System.Drawing.Point(4, 3);
            this.btnAddAnnotation.Margin = new Padding(2);
            this.btnAddAnnotation.Name = "btnAddAnnotation";
            this.btnAddAnnotation.Size = new System.Drawing.Size(53, 20);
            this.superTooltip1.SetSuperTooltip(this.btnAddAnnotation, new DevComponents.DotNetBar.SuperTooltipInfo("Add New Annotation", "", "This button will create a new annotation.", null, null, DevComponents.DotNetBar.eTooltipColor.Yellow));
            this.btnAddAnnotation.TabIndex = 3;
            this.btnAddAnnotation.Text = "Add";
            this.btnAddAnnotation.Click += new System.EventHandler(this.btnAddAnnotation_Click);
            // 
            // pannelAnnoEdit
            // 
            this.pannelAnnoEdit.CanvasColor = System.Drawing.SystemColors.Control;
            this.pannelAnnoEdit.Controls.Add(this.rtxbComment);
            this.pannelAnnoEdit.Controls.Add(this.btnSaveAnnotation);
            this.pannelAnnoEdit.Controls.Add(this.btnCancelAnnoation);
            this.pannelAnnoEdit.Controls.Add(this.labelX1);
            this.pannelAnnoEdit.Controls.Add(this.cbGridAnnoType);
            this.pannelAnnoEdit.Controls.Add(this.panelAnnoEditBtns);
            this.pannelAnnoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pannelAnnoEdit.Location = new System.Drawing.Point(411, 0);
            this.pannelAnnoEdit.Margin = new Padding(2);
            this.pannelAnnoEdit.Name = "pannelAnnoEdit";
            this.pannelAnnoEdit.Size = new System.Drawing.Size(432, 264);
            this.pannelAnnoEdit.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pannelAnnoEdit.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pannelAnnoEdit.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pannelAnnoEdit.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pannelAnnoEdit.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pannelAnnoEdit.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pannelAnnoEdit.Style.GradientAngle = 90;
            this.pannelAnnoEdit.TabIndex = 16;
            this.pannelAnnoEdit.Text = "panelEx2";
            this.pannelAnnoEdit.ThemeAware = true;
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rectangular;
            this.labelX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX1.Location = new System.Drawing.Point(70, 6);
            this.labelX1.Margin = new Padding(2);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(29, 14);
            this.labelX1.TabIndex = 10;
            this.labelX1.Text = "Type:";
            // 
            // panelAnnoEditBtns
            // 
            this.panelAnnoEditBtns.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelAnnoEditBtns.Controls.Add(this.btnRemoveAnnotation);
            this.panelAnnoEditBtns.Controls.Add(this.btnAddAnnotation);
            this.panelAnnoEditBtns.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelAnnoEditBtns.Location = new System.Drawing.Point(0, 0);
            this.panelAnnoEditBtns.Margin = new Padding(2);
            this.panelAnnoEditBtns.Name = "panelAnnoEditBtns";
            this.panelAnnoEditBtns.Size = new System.Drawing.Size(65, 264);
            this.panelAnnoEditBtns.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelAnnoEditBtns.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelAnnoEditBtns.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelAnnoEditBtns.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelAnnoEditBtns.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelAnnoEditBtns.Style.GradientAngle = 90;
            this.panelAnnoEditBtns.TabIndex = 11;
            this.panelAnnoEditBtns.ThemeAware = true;
            // 
            // expandableSplitter4
            // 
            this.expandableSplitter4.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter4.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter4.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter4.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter4.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter4.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter4.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter4.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter4.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter4.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter4.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter4.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter4.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter4.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter4.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter4.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter4.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter4.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter4.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter4.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter4.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter4.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter4.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter4.Location = new System.Drawing.Point(409, 0);
            this.expandableSplitter4.Margin = new Padding(2);
            this.expandableSplitter4.Name = "expandableSplitter4";
            this.expandableSplitter4.Size = new System.Drawing.Size(2, 264);
            this.expandableSplitter4.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter4.TabIndex = 15;
            this.expandableSplitter4.TabStop = false;
            // 
            // pannelAnnoGrid
            // 
            this.pannelAnnoGrid.CanvasColor = System.Drawing.SystemColors.Control;
            this.pannelAnnoGrid.Controls.Add(this.dgAnnotations);
            this.pannelAnnoGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.pannelAnnoGrid.Location = new System.Drawing.Point(0, 0);
            this.pannelAnnoGrid.Margin = new Padding(2);
            this.pannelAnnoGrid.Name = "pannelAnnoGrid";
            this.pannelAnnoGrid.Size = new System.Drawing.Size(409, 264);
            this.pannelAnnoGrid.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pannelAnnoGrid.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pannelAnnoGrid.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pannelAnnoGrid.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pannelAnnoGrid.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pannelAnnoGrid.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pannelAnnoGrid.Style.GradientAngle = 90;
            this.pannelAnnoGrid.TabIndex = 14;
            this.pannelAnnoGrid.Text = "panelEx2";
            this.pannelAnnoGrid.ThemeAware = true;
            // 
            // dgAnnotations
            // 
            this.dgAnnotations.AutoGenerateColumns = false;
            this.dgAnnotations.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgAnnotations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgAnnotations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.myAnnotationTypeDataGridViewTextBoxColumn,
            this.dTSDataGridViewTextBoxColumn,
            this.userIDDataGridViewTextBoxColumn,
            this.searchTextDataGridViewTextBoxColumn});
            this.dgAnnotations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgAnnotations.DataSource = this.itemAnnotationsBindingSource;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dgAnnotations.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgAnnotations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgAnnotations.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgAnnotations.HighlightSelectedColumnHeaders = false;
            this.dgAnnotations.Location = new System.Drawing.Point(0, 0);
            this.dgAnnotations.Margin = new Padding(2);
            this.dgAnnotations.MultiSelect = false;
            this.dgAnnotations.Name = "dgAnnotations";
            this.dgAnnotations.RowHeadersVisible = false;
            this.dgAnnotations.RowTemplate.Height = 24;
            this.dgAnnotations.RowTemplate.ReadOnly = true;
            this.dgAnnotations.RowTemplate.Resizable = DataGridViewTriState.True;
            this.dgAnnotations.SelectAllSignVisible = false;
            this.dgAnnotations.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgAnnotations.Size = new System.Drawing.Size(409, 264);
            this.dgAnnotations.TabIndex = 1;
            this.dgAnnotations.CellClick += new DataGridViewCellEventHandler(this.dgAnnotations_CellClick);
            // 
            // myAnnotationTypeDataGridViewTextBoxColumn
            // 
            this.myAnnotationTypeDataGridViewTextBoxColumn.DataPropertyName = "MyAnnotationType";
            this.myAnnotationTypeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.myAnnotationTypeDataGridViewTextBoxColumn.Name = "myAnnotationTypeDataGridViewTextBoxColumn";
            this.myAnnotationTypeDataGridViewTextBoxColumn.Width = 56;
            // 
            // dTSDataGridViewTextBoxColumn
            // 
            this.dTSDataGridViewTextBoxColumn.DataPropertyName = "DTS";
            this.dTSDataGridViewTextBoxColumn.HeaderText = "Date";
            this.dTSDataGridViewTextBoxColumn.Name = "dTSDataGridViewTextBoxColumn";
            this.dTSDataGridViewTextBoxColumn.Width = 55;
            // 
            // userIDDataGridViewTextBoxColumn
            // 
            this.userIDDataGridViewTextBoxColumn.DataPropertyName = "UserID";
            this.userIDDataGridViewTextBoxColumn.HeaderText = "User";
            this.userIDDataGridViewTextBoxColumn.Name = "userIDDataGridViewTextBoxColumn";
            this.userIDDataGridViewTextBoxColumn.Width = 54;
            // 
            // searchTextDataGridViewTextBoxColumn
            // 
            this.searchTextDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.searchTextDataGridViewTextBoxColumn.DataPropertyName = "SearchText";
            this.searchTextDataGridViewTextBoxColumn.HeaderText = "Description";
            this.searchTextDataGridViewTextBoxColumn.Name = "searchTextDataGridViewTextBoxColumn";
            // 
            // itemAnnotationsBindingSource
            // 
            this.itemAnnotationsBindingSource.DataSource = typeof(WELDAZA.CSLA.Library.AnnotationInfo);
            // 
            // AnnotationDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pannelAnnoEdit);
            this.Controls.Add(this.expandableSplitter4);
            this.Controls.Add(this.pannelAnnoGrid);
            this.Margin = new Padding(2);
            this.Name = "AnnotationDetails";
            this.Size = new System.Drawing.Size(843, 264);
            this.pannelAnnoEdit.ResumeLayout(false);
            this.pannelAnnoEdit.PerformLayout();
            this.panelAnnoEditBtns.ResumeLayout(false);
            this.pannelAnnoGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgAnnotations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemAnnotationsBindingSource)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private DevComponents.DotNetBar.PanelEx pannelAnnoEdit;
        private RichTextBox rtxbComment;
        private DevComponents.DotNetBar.ButtonX btnSaveAnnotation;
        private DevComponents.DotNetBar.ButtonX btnCancelAnnoation;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbGridAnnoType;
        private DevComponents.DotNetBar.PanelEx panelAnnoEditBtns;
        private DevComponents.DotNetBar.ButtonX btnRemoveAnnotation;
        private DevComponents.DotNetBar.ButtonX btnAddAnnotation;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter4;
        private DevComponents.DotNetBar.PanelEx pannelAnnoGrid;
        private BindingSource itemAnnotationsBindingSource;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgAnnotations;
        private DataGridViewTextBoxColumn myAnnotationTypeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dTSDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn userIDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn searchTextDataGridViewTextBoxColumn;
    }
}
