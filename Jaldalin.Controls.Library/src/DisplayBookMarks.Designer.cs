namespace Jaldalin.Controls.Library
{
    partial class DisplayBookMarks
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupPanelBookMarks = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lbxBookMarks = new System.Windows.Forms.ListBox();
            this.btnClrBookMrks = new DevComponents.DotNetBar.ButtonX();
            this.btnRmvCurBookMrk = new DevComponents.DotNetBar.ButtonX();
            this.btnSetBookMrk = new DevComponents.DotNetBar.ButtonX();
            this.superTooltipBookMark = new DevComponents.DotNetBar.SuperTooltip();
            this.groupPanelBookMarks.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanelBookMarks
            // 
            this.groupPanelBookMarks.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelBookMarks.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelBookMarks.Controls.Add(this.lbxBookMarks);
            this.groupPanelBookMarks.Controls.Add(this.btnClrBookMrks);
            this.groupPanelBookMarks.Controls.Add(this.btnRmvCurBookMrk);
            this.groupPanelBookMarks.Controls.Add(this.btnSetBookMrk);
            this.groupPanelBookMarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanelBookMarks.Location = new System.Drawing.Point(0, 0);
            this.groupPanelBookMarks.Name = "groupPanelBookMarks";
            this.groupPanelBookMarks.Size = new System.Drawing.Size(292, 607);
            this.groupPanelBookMarks.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelBookMarks.Style.BackColorGradientAngle = 90;
            this.groupPanelBookMarks.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelBookMarks.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBookMarks.Style.BorderBottomWidth = 1;
            this.groupPanelBookMarks.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelBookMarks.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBookMarks.Style.BorderLeftWidth = 1;
            this.groupPanelBookMarks.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBookMarks.Style.BorderRightWidth = 1;
            this.groupPanelBookMarks.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelBookMarks.Style.BorderTopWidth = 1;
            this.groupPanelBookMarks.Style.Class = "";
            this.groupPanelBookMarks.Style.CornerDiameter = 4;
            this.groupPanelBookMarks.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelBookMarks.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelBookMarks.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelBookMarks.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelBookMarks.StyleMouseDown.Class = "";
            this.groupPanelBookMarks.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelBookMarks.StyleMouseOver.Class = "";
            this.groupPanelBookMarks.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelBookMarks.TabIndex = 0;
            this.groupPanelBookMarks.Text = "Bookmarks";
            // 
            // lbxBookMarks
            // 
            this.lbxBookMarks.BackColor = System.Drawing.Color.Cornsilk;
            this.lbxBookMarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxBookMarks.FormattingEnabled = true;
            this.lbxBookMarks.HorizontalScrollbar = true;
            this.lbxBookMarks.ItemHeight = 16;
            this.lbxBookMarks.Location = new System.Drawing.Point(0, 87);
            this.lbxBookMarks.Name = "lbxBookMarks";
            this.lbxBookMarks.Size = new System.Drawing.Size(286, 484);
            this.superTooltipBookMark.SetSuperTooltip(this.lbxBookMarks, new DevComponents.DotNetBar.SuperTooltipInfo("List of Bookmarks", "", "Selecting bookmark will make that item the active item in the editor.  Also, once selected, the bookmark can be removed.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lbxBookMarks.TabIndex = 7;
            this.lbxBookMarks.Click += new System.EventHandler(this.lbxBookMarks_Click);
            // 
            // btnClrBookMrks
            // 
            this.btnClrBookMrks.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClrBookMrks.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnClrBookMrks.Location = new System.Drawing.Point(0, 58);
            this.btnClrBookMrks.Name = "btnClrBookMrks";
            this.btnClrBookMrks.Size = new System.Drawing.Size(286, 29);
            this.superTooltipBookMark.SetSuperTooltip(this.btnClrBookMrks, new DevComponents.DotNetBar.SuperTooltipInfo("Clear ALL Bookmarks", "", "Removes all bookmarks in the list.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnClrBookMrks.TabIndex = 6;
            this.btnClrBookMrks.Text = "Clear ALL Bookmarks";
            this.btnClrBookMrks.ThemeAware = true;
            this.btnClrBookMrks.Click += new System.EventHandler(this.btnClrBookMrks_Click);
            // 
            // btnRmvCurBookMrk
            // 
            this.btnRmvCurBookMrk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRmvCurBookMrk.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRmvCurBookMrk.Location = new System.Drawing.Point(0, 29);
            this.btnRmvCurBookMrk.Name = "btnRmvCurBookMrk";
            this.btnRmvCurBookMrk.Size = new System.Drawing.Size(286, 29);
            this.superTooltipBookMark.SetSuperTooltip(this.btnRmvCurBookMrk, new DevComponents.DotNetBar.SuperTooltipInfo("Remove Bookmark", "", "Removes the selected bookmark from the list.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnRmvCurBookMrk.TabIndex = 5;
            this.btnRmvCurBookMrk.Text = "Remove Bookmark";
            this.btnRmvCurBookMrk.ThemeAware = true;
            this.btnRmvCurBookMrk.Click += new System.EventHandler(this.btnRmvCurBookMrk_Click);
            // 
            // btnSetBookMrk
            // 
            this.btnSetBookMrk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSetBookMrk.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSetBookMrk.Location = new System.Drawing.Point(0, 0);
            this.btnSetBookMrk.Name = "btnSetBookMrk";
            this.btnSetBookMrk.Size = new System.Drawing.Size(286, 29);
            this.superTooltipBookMark.SetSuperTooltip(this.btnSetBookMrk, new DevComponents.DotNetBar.SuperTooltipInfo("Set Bookmark", "", "Include currently selected item in the Bookmark list.  This list is retained after exiting program.  Selecting an item from the list makes it the current edit item.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.btnSetBookMrk.TabIndex = 4;
            this.btnSetBookMrk.Text = "Set Bookmark";
            this.btnSetBookMrk.ThemeAware = true;
            this.btnSetBookMrk.Click += new System.EventHandler(this.btnSetBookMrk_Click);
            // 
            // superTooltipBookMark
            // 
            this.superTooltipBookMark.LicenseKey = "YOUR-LICENSE-KEY";
            // 
            // DisplayBookMarks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanelBookMarks);
            this.Name = "DisplayBookMarks";
            this.Size = new System.Drawing.Size(292, 607);
            this.groupPanelBookMarks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelBookMarks;
        private System.Windows.Forms.ListBox lbxBookMarks;
        private DevComponents.DotNetBar.ButtonX btnClrBookMrks;
        private DevComponents.DotNetBar.ButtonX btnRmvCurBookMrk;
        private DevComponents.DotNetBar.ButtonX btnSetBookMrk;
        private DevComponents.DotNetBar.SuperTooltip superTooltipBookMark;
    }
}
