/*
 * Builds, at run time, an editor for a procedure's PSI values from the PSI layout in its format:
 * labels, text fields edited in StepRTB boxes, and logical fields shown as check boxes. Controls
 * are placed at twice the format's coordinates, and the panel grows to the furthest control, up to
 * a cap beyond which it scrolls. Current values come from the "PSI" section of the procedure
 * config, keyed by field name. The two dictionaries link each field name to its control, so OK can
 * read the edits back, write any changed values, and save the procedure only when something
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Controls.Library;

namespace WELDAZA
{
    public partial class frmPSI : Form
    {

        #region Fields 
        /// <summary>
        /// Keyed by field name; Dictionary.Add throws if the format has two text fields with the
        /// same name.
        /// </summary>
        private Dictionary<string, StepRTB> _DicStepRtb;
        private Dictionary<string, CheckBox> _DicCheckBox;
        private ProcedureInfo _MyProcedureInfo;
        /// <summary>
        /// Receives whichever StepRTB last gained focus.
        /// </summary>
        private StepTabRibbon _MyStepTabRibbon;
        #endregion 

        #region Constructors 
        public frmPSI (ProcedureInfo pi)
        {
             InitializeComponent();
            _DicStepRtb = new Dictionary<string, StepRTB>();
            _DicCheckBox = new Dictionary<string, CheckBox>();
            InitializeSpecificControls(pi);
            _MyStepTabRibbon = new StepTabRibbon();
        }
        #endregion 

        #region Methods 

        private void InitializeSpecificControls(ProcedureInfo pi)
        {
            _MyProcedureInfo = pi;
            PSI myPsi = pi.ActiveFormat.PlantFormat.FormatData.ProcData.PSI;
            this.Text = myPsi.Caption;
            // Format coordinates are doubled throughout: x 40 becomes 80 pixels.
            this.Location = new Point(myPsi.x.Value*2, myPsi.y.Value*2);
            int panelWidth = 0;
            int panelHeight = 0;
             
             const int maxFormWidth = 900;
             const int maxFormHeight = 630;
             
             // Scrolling is turned back on only if a cap below is exceeded.
             panelPSI.AutoScroll = false;
          
            foreach (SILabel label in myPsi.LabelList)
            {
                    Label lbl = new Label();
                    lbl.Text = label.text;
                    lbl.Location = new Point(label.x.Value*2, label.y.Value*2);
                    lbl.AutoSize = true;
                    lbl.Visible = true;
                    panelPSI.Controls.Add(lbl);
                    // Tracks the right-most edge: a label at x 10 with width 50 reaches (10 + 50)
                    // * 2 = 120.
                    panelWidth = ((label.x.Value*2 + label.width.Value*2) > panelWidth) ? 
                        label.x.Value * 2 + label.width.Value * 2: panelWidth;
                    panelHeight = ((label.y.Value*2 + label.height.Value*2) > panelHeight) ?
                        label.y.Value * 2 + label.height.Value * 2 : panelHeight;
             }

             ProcedureConfig pc = pi.MyConfig as ProcedureConfig;

             foreach (SIField field in myPsi.FieldList)
             {
                 // Type names are matched case-insensitively; a field of any other type gets no
                 // control, and OK skips it too.
                 if (field.type.ToLower() == "text")
                 {
                     StepRTB srtb = new StepRTB();
                     srtb.Font = srtb.FormatFont = new Font ("Arial", 8f);
                     String fTable = srtb.FontTable;
                     _DicStepRtb.Add(field.name, srtb);
                     srtb.MyItemInfo = pi;
                     srtb.FieldToEdit = E_FieldToEdit.Heading;
                     srtb.BorderStyle = BorderStyle.FixedSingle;

                     srtb.Enter += new EventHandler(FieldStepRTB_Enter);

                     string str = pc.GetValue("PSI", field.name);
                     DisplayText dt = new DisplayText(str, new VE_Font("Arial", 10, E_Style.Regular, 12.0f), false);
                     StringBuilder rtf = new StringBuilder();
                     // The RTF is built by hand. \fs takes half-points, so a form font of 8.25
                     // points gives (int)16.5 = 16.
                     rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset2 Arial;}");
                     rtf.Append(@"{\f1\fnil\fcharset0 Arial Unicode MS;}}");
                     rtf.Append(@"{\colortbl ;\red255\green0\blue0;}");
                     int fontSizePoints = (int)(Font.SizeInPoints *2);
                     rtf.Append(@"\viewkind4\uc1\pard\sl-240\slmult0\fs"+fontSizePoints+" " + dt.StartText + "}");

                     srtb.Rtf = rtf.ToString();
                     srtb.Location = new Point(field.x.Value * 2, field.y.Value * 2);
                     srtb.Size = new Size(field.width.Value * 2, field.height.Value * 2);
                     srtb.MinimumSize = new Size(field.width.Value * 2, field.height.Value * 2);
                     srtb.Visible = true;
                    
                     panelPSI.Controls.Add(srtb);
                     panelWidth = ((field.x.Value + field.width.Value)*2 > panelWidth) ?
                         field.x.Value * 2 + field.width.Value * 2 : panelWidth;
                     panelHeight = ((field.y.Value + field.height.Value)*2  > panelHeight) ?
                         field.y.Value * 2 + field.height.Value * 2 : panelHeight;
                 }

                 if (field.type.ToLower() == "logical")
                 {
                     CheckBox cb = new CheckBox();
                     _DicCheckBox.Add(field.name, cb);
                     cb.Text = field.text;
                     cb.Location = new Point(field.x.Value * 2, field.y.Value * 2);
                     cb.Visible = true;
                     cb.Width = field.width.Value * 2;
                     string str = pc.GetValue("PSI", field.name);
                     // Checked only when the stored value starts with Y or y, so "yes" is checked,
                     // and null, empty or "N" are not.
                     cb.Checked = (str != null && str != "" && str.ToUpper()[0] == 'Y') ? true : false;
                     panelPSI.Controls.Add(cb);

                    panelWidth = ((field.x.Value + field.width.Value) * 2 > panelWidth) ?
                         field.x.Value * 2 + field.width.Value * 2 : panelWidth;
                    panelHeight = ((field.y.Value + field.height.Value) * 2 > panelHeight) ?
                        field.y.Value * 2 + field.height.Value * 2 : panelHeight;
               }
             }
            // An extent of 300 gives a 350-pixel panel; over 900, the panel is fixed at 900 and
            // scrolls.
            if (panelWidth> maxFormWidth)
            {
                panelWidth = maxFormWidth;
                panelPSI.Width = maxFormWidth;
                panelPSI.AutoScroll = true;
            }
            else
                panelPSI.Width = panelWidth + 50;
            if (panelHeight > maxFormHeight)
            {
                panelHeight = maxFormHeight;
                panelPSI.Height = maxFormHeight;
                panelPSI.AutoScroll = true;
            }
            else
                panelPSI.Height = panelHeight + 50;
            // Buttons move beside the panel unless ButtonsOnBottom is set to something other than
            // "NO". Otherwise they go below the panel.
            if ( myPsi.ButtonsOnBottom == null ||  myPsi.ButtonsOnBottom.ToUpper() == "NO")
            {
                // Uses the capped width, so the buttons sit 70 pixels beyond the panel's extent.
                this.btnOk.Location = new Point(panelWidth + 70, 30);
                this.btnCancel.Location = new Point(panelWidth + 70, 60);
            }
            else
            {
                // The existing Left is kept, so only the vertical position changes.
                this.btnOk.Location = new Point(this.btnOk.Left, panelPSI.Bottom + 20);
                this.btnCancel.Location = new Point(this.btnCancel.Left, panelPSI.Bottom + 20);
            }
         }
        private void FieldStepRTB_Enter(object sender, EventArgs e)
        {
            _MyStepTabRibbon.MyStepRTB = (StepRTB)sender;
        }
        #endregion

        #region Events 


        /// <summary>
        /// Each field's current text or check state is compared with the stored value, and only
        /// differences are written. The procedure is fetched, given the whole config string, and
        /// saved only if at least one value changed; the using block disposes it afterwards.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ProcedureConfig pc = _MyProcedureInfo.MyConfig as ProcedureConfig;
            PSI myPsi = _MyProcedureInfo.ActiveFormat.PlantFormat.FormatData.ProcData.PSI;
            bool changed = false;
            foreach (SIField field in myPsi.FieldList)
            {
                if (field.type.ToLower() == "text")
                {
                    StepRTB srtb = _DicStepRtb[field.name];
                    // Mono's box ends its RTF lines with LF alone; the stripping below takes CRLF.
                    string rtf = System.Text.RegularExpressions.Regex.Replace(srtb.Rtf, "\r?\n", "\r\n");
                    // Stored values are plain text, so the RTF markup is removed before comparing.
                    string str = DisplayText.StaticStripRtfCommands(rtf);
                    string oldStr = pc.GetValue("PSI", field.name);
                    if (oldStr != str)
                    {
                        changed = true;
                        pc.SetValue("PSI", field.name, str);
                    }
                }
                else if (field.type.ToLower() == "logical")
                {
                    CheckBox cb = _DicCheckBox[field.name];
                    // Check boxes store "Y" or "N", so a stored "yes" that is still checked
                    // differs from "Y" and is rewritten as "Y".
                    string str = (cb.Checked) ? "Y" : "N";
                    string oldStr = pc.GetValue("PSI", field.name);
                    if (oldStr != str)
                    {
                        changed = true;
                        pc.SetValue("PSI", field.name, str);
                    }
                }
            }
            if (changed)
            {
                using (Procedure proc = _MyProcedureInfo.Get())
                {
                    proc.MyContent.Config = pc.ToString();
                    proc.Save();
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Edits are dropped, because config values are written only in the OK handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion 
    }
}
