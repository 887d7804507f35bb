/*
 * Builds a dialog at run time from an SI definition: labels, rich-text boxes for "text" fields and
 * check boxes for "logical" fields, all placed at twice the definition's coordinates inside a
 * panel that scrolls when it grows too large. Each control's starting value is read from the "SI"
 * section of the config string, which is parsed as a folder config or a doc-version config
 * depending on doFolder. Both dictionaries key controls by field name, so btnOk_Click can find the
 * control that InitializeSpecificControls built for each field. On Ok, changed values are written
 * back and the fetched Folder or DocVersion is saved; Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using Jaldalin.Print.Library;


namespace WELDAZA
{
    public partial class frmSI : Form
    {
        StepTabRibbon _MyStepTabRibbon;
        Dictionary<string, StepRTB> _DicStepRtb;
        Dictionary<string, CheckBox> _DicCheckBox;
        SI SIDialogDef = null;
        bool DoFolder = true;
        string OrigConfig = null;
        FolderInfo MyFolderInfo = null;
        DocVersionInfo MyDocVersionInfo = null;
        /// <summary>
        /// Only one of fi and dvi is kept, chosen by doFolder; the other stays null, so every later
        /// branch must test DoFolder the same way. The dictionaries are created before
        /// InitializeSpecificControls because that method fills them.
        /// </summary>
        public frmSI(SI siDialogDef, string config, bool doFolder, FolderInfo fi, DocVersionInfo dvi)
        {
            DoFolder = doFolder;
            SIDialogDef = siDialogDef;
            OrigConfig = config;
            if (DoFolder) MyFolderInfo = fi;
            else MyDocVersionInfo = dvi;
            InitializeComponent();
            _DicStepRtb = new Dictionary<string, StepRTB>();
            _DicCheckBox = new Dictionary<string, CheckBox>();
            InitializeSpecificControls();
            _MyStepTabRibbon = new StepTabRibbon();
        }
        private void InitializeSpecificControls()
        {
            // place caption on dialog
            this.Text = SIDialogDef.Caption;
            // Every definition coordinate and size is doubled; for example, x=50 gives 100 pixels.
            Location = new Point(SIDialogDef.x.Value*2, SIDialogDef.y.Value*2);

            // Fields may overflow the dialog, so the panel size is limited and
            // scrolling is turned on when needed.
            int w = 0;
            int h = 0;
            int MaxWidth = 900;
            int MaxHeight = 630;
            panelSI.AutoScroll = false;

            foreach (SILabel siLabel in SIDialogDef.LabelList)
            {
                Label l = new Label();
                l.Text = siLabel.text;
                l.Location = new System.Drawing.Point(siLabel.x.Value * 2 , siLabel.y.Value * 2 );
                l.AutoSize = true;
                l.Visible = true;
                panelSI.Controls.Add(l);

                // w and h track the furthest right and bottom edge of any label or field, in
                // doubled units; a label at x=10 with width 40 pushes w to at least 100.
                w = siLabel.x.Value * 2 + siLabel.width.Value * 2 > w ? siLabel.x.Value * 2 + siLabel.width.Value * 2 : w;
                h = siLabel.y.Value * 2 + siLabel.height.Value * 2 > h ? siLabel.y.Value * 2 + siLabel.height.Value * 2 : h;
            }

            // Exactly one of these two config objects is non-null, matching DoFolder.
            FolderConfig folderConfig = (DoFolder) ? new FolderConfig(OrigConfig) : null;
            DocVersionConfig docversionConfig = (DoFolder) ? null : new DocVersionConfig(OrigConfig);
            foreach (SIField siField in SIDialogDef.FieldList)
            {
                // Type names are compared without regard to case. A field of any other type gets
                // no control and is also skipped on Ok.
                if (siField.type.ToLower() == "text")
                {
                    StepRTB s = new StepRTB();
                    s.Font = s.FormatFont = new System.Drawing.Font("Arial", 8.0F);
                    string FontTable= s.FontTable;
                    // A duplicate field name makes Add throw, so field names must be unique within
                    // one definition.
                    _DicStepRtb.Add(siField.name, s);
                    s.MyItemInfo = null;
                    s.FieldToEdit = E_FieldToEdit.FormatBuffer;
                    s.BorderStyle = BorderStyle.FixedSingle;
                    s.Enter += new EventHandler(FieldStepRTB_Enter);
                    s.ContextMenuStrip = contextMenuStrip1;
                    string text = (DoFolder) ? folderConfig.GetValue("SI", siField.name) : docversionConfig.GetValue("SI", siField.name); 
                    DisplayText dt = new DisplayText(text, new VE_Font("Arial", 10, E_Style.Regular, 12.0F), false);
                    StringBuilder rtfForRtb = new StringBuilder();
                    // RTF header with two font entries and one red color entry. \fs takes
                    // half-points, so a 9-point form font writes \fs18; the cast drops any
                    // fraction.
                    rtfForRtb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset2 Arial;}");
                    rtfForRtb.Append(@"{\f1\fnil\fcharset0 Arial Unicode MS;}}{\colortbl ;\red255\green0\blue0;}");
                    rtfForRtb.Append(@"\viewkind4\uc1\pard\sl-240\slmult0\fs" + (int)(this.Font.SizeInPoints * 2) + " " + dt.StartText + "}");
                    s.Rtf = rtfForRtb.ToString();
                    s.Location = new Point(siField.x.Value * 2 , siField.y.Value * 2 );
                    s.Size = new Size(siField.width.Value * 2 , siField.height.Value * 2);
                    s.Visible = true;
                    panelSI.Controls.Add(s);
                    w = siField.x.Value * 2 + siField.width.Value * 2 > w ? siField.x.Value * 2 + siField.width.Value * 2 : w;
                    h = siField.y.Value * 2 + siField.height.Value * 2 > h ? siField.y.Value * 2 + siField.height.Value * 2 : h;
                }
                if (siField.type.ToLower() == "logical")
                {
                    CheckBox c = new CheckBox();
                    _DicCheckBox.Add(siField.name, c);
                    c.Text = siField.text;
                    c.Location = new Point(siField.x.Value * 2 , siField.y.Value * 2 );
                    c.Visible = true;
                    c.Width = siField.width.Value * 2;
                    string text = (DoFolder) ? folderConfig.GetValue("SI", siField.name) : docversionConfig.GetValue("SI", siField.name);
                    // Checked only when the stored text starts with Y or y; null, empty or any
                    // other value leaves the box unchecked.
                    c.Checked = (text != null && text != "" && (text.ToUpper()[0] == 'Y')) ? true : false;
                    panelSI.Controls.Add(c);
                    w = siField.x.Value * 2 + siField.width.Value * 2 > w ? siField.x.Value * 2 + siField.width.Value * 2 : w;
                    h = siField.y.Value * 2 + siField.height.Value * 2 > h ? siField.y.Value * 2 + siField.height.Value * 2 : h;
                }
            }

            // An oversized panel is clamped and made scrollable. w is clamped too, so side buttons
            // land at a fixed offset: w=1000 becomes 900, and the buttons go to x=970. A smaller
            // panel gets 50 pixels of margin.
            if (w > MaxWidth)
            {
                w = MaxWidth;
                panelSI.Width = MaxWidth; 
                panelSI.AutoScroll = true;
            }
            else
            {
                panelSI.Width = w + 50;
            }

            if (h > MaxHeight)
            {
                h = MaxHeight;
                panelSI.Height = MaxHeight; 
                panelSI.AutoScroll = true;
            }
            else
            {
                panelSI.Height = h + 50;
            }
            
            // A null ButtonsOnBottom or "NO" in any case stacks the buttons to the right of the
            // panel. Any other value keeps their designer x and places them 20 pixels below the
            // panel.
            if (SIDialogDef.ButtonsOnBottom == null || SIDialogDef.ButtonsOnBottom.ToUpper() == "NO")
            {
                btnOk.Location = new System.Drawing.Point(w + 70, 30);
                btnCancel.Location = new System.Drawing.Point(w + 70, 60);
            }
            else
            {
                btnOk.Location = new System.Drawing.Point(btnOk.Left, panelSI.Bottom + 20);
                btnCancel.Location = new System.Drawing.Point(btnCancel.Left, panelSI.Bottom + 20);
            }
        }

        private void FieldStepRTB_Enter(object sender, EventArgs e)
        {
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The original config string is parsed again, so each field is compared with its value
            // when the dialog opened, and changes go into this fresh object.
            FolderConfig folderConfig = (DoFolder) ? new FolderConfig(OrigConfig) : null;
            DocVersionConfig docversionConfig = (DoFolder) ? null : new DocVersionConfig(OrigConfig);
            bool somethingChanged = false;
            foreach (SIField siField in SIDialogDef.FieldList)
            {
                if (siField.type.ToLower() == "text")
                {
                    StepRTB stepRTB = _DicStepRtb[siField.name];

                    // Mono's box ends its RTF lines with LF alone; the stripping below takes CRLF.
                    string rtf = System.Text.RegularExpressions.Regex.Replace(stepRTB.Rtf, "\r?\n", "\r\n");
                    // Only the plain text left after stripping RTF is compared and stored.
                    string newText = DisplayText.StaticStripRtfCommands(rtf);
                    string text = (DoFolder) ? folderConfig.GetValue("SI", siField.name) : docversionConfig.GetValue("SI", siField.name); 
                    if (text != newText)
                    {
                        somethingChanged = true;
                        if (DoFolder) folderConfig.SetValue("SI", siField.name, newText);
                        else docversionConfig.SetValue("SI", siField.name, newText);
                    }
                }
                else if (siField.type.ToLower() == "logical")
                {
                    CheckBox cb = _DicCheckBox[siField.name];
                    // Check boxes are stored as "Y" or "N". A stored "yes" therefore counts as
                    // changed even when the box is still checked.
                    string newText = (cb.Checked) ? "Y" : "N";
                    string text = (DoFolder) ? folderConfig.GetValue("SI", siField.name) : docversionConfig.GetValue("SI", siField.name); 
                    if (newText != text)
                    {
                        somethingChanged = true;
                        if (DoFolder) folderConfig.SetValue("SI", siField.name, newText);
                        else docversionConfig.SetValue("SI", siField.name, newText);
                    }
                }
            }
            // Nothing is fetched or saved when every field matches. Otherwise the whole serialized
            // config replaces the record's Config, and the using block disposes the fetched object
            // after Save.
            if (somethingChanged)
            {
                if (DoFolder)
                {
                    using (Folder f = MyFolderInfo.Get())
                    {
                        f.Config = folderConfig.ToString();
                        f.Save();
                    }
                }
                else
                {
                    using (DocVersion dv = MyDocVersionInfo.Get())
                    {
                        dv.Config = docversionConfig.ToString();
                        dv.Save();
                    }
                }
            }
            // OK is returned whether or not anything was saved.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void fwdCMCbCut_Click(object sender, EventArgs e)
        {
            // Sends Ctrl+X as a keystroke, so it acts on whichever control has focus when the key
            // is processed. Copy and paste below work the same way.
            System.Windows.Forms.SendKeys.Send("^x");
        }

        private void fwdCMCbCopy_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("^c");
        }

        private void fwdCMCbPaste_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("^v");
        }
    }
}
