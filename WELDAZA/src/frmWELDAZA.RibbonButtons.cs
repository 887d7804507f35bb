/*
 * Handles the main form's ribbon and start-menu actions: opening helper windows, setting the step
 * editor font, printing, cycling the window size, refreshing the recent list, sending the error
 * log and rebuilding formats. A format update runs UpdateFormats, which finds a source folder and
 * hooks Format_FormatLoaded only while Format.UpdateFormats runs. That handler turns each status
 * string into progress-bar updates. User settings are saved after a valid format folder is chosen
 * and after the error-log dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Jaldalin.Controls.Library;
using VCL = Jaldalin.Controls.Library;
using DNB = DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;
using SC = System.Configuration;
using CSCL = System.Collections.Specialized;
using DevComponents.DotNetBar;

namespace WELDAZA
{
    public partial class frmWELDAZA : DevComponents.DotNetBar.Office2007RibbonForm
    {
        private void btnShortCuts_Click(object sender, EventArgs e)
        {
            ShortcutLists mylist = new ShortcutLists();
            mylist.Show();
        }
        private void cmbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast gives null when the selected value is not a FontFamily, so StepRTB can
            // receive null.
            StepRTB.MyFontFamily = cmbFont.SelectedValue as FontFamily;
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Dereferences _CurrentItem, so a current item must be set before printing.
            DlgPrintProcedure ppp = new DlgPrintProcedure(_CurrentItem.MyProcedure);
            ppp.MySessionInfo = this.MySessionInfo;
            ppp.ShowDialog(this);
        }

        // Toggles between Maximize and Normal Windows State
        // Cycle through 1024X768 and 1280X800
        private void lblResolution_Click(object sender, EventArgs e)
        {
            // Trace: a maximized form first returns to Normal; a normal form that is not 1280 wide
            // becomes 1280x800; one that is 1280 wide becomes 1024x768.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else if (this.Size.Width != 1280)
            {
                this.Size = new System.Drawing.Size(1280, 800);
            }
            else
                this.Size = new System.Drawing.Size(1024, 768);
        }

        private void frmWELDAZA_Resize(object sender, EventArgs e)
        {
            // Runs on every resize, including those set by lblResolution_Click, so the label
            // always shows the current size.
            lblResolution.Text = string.Format("Resolution {0} x {1}", this.Size.Width, this.Size.Height);
        }

        private void office2007StartButton1_MouseDown(object sender, MouseEventArgs e)
        {
            // The list is refreshed before SetupMRU so the menu is built from current entries.
            _MyMRIList.Refresh();
            SetupMRU();
        }

        private void btnEditItem_Click(object sender, EventArgs e)
        {
            // Both a selected tab and an edit item within its panel are required before the
            // property grid opens.
            if (tc.SelectedDisplayTabItem != null && tc.SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem != null)
            {
                frmPropGrid newfrm = new frmPropGrid(tc.SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem, "EditItem");
                newfrm.Show();
            }
            else
                MessageBox.Show("Select Item First", "Item not selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnUpdateFormat_Click(object sender, EventArgs e)
        {
            UpdateFormats(null);
        }
        /// <summary>
        /// A null mypath prompts for a folder; a given path is used as is, without checking for the
        /// fmtall and genmacall subfolders.
        /// </summary>
        private void UpdateFormats(string mypath)
        {
            // Ask user for folder to include FmtAll and GenMacAll to allow working from any directory
            string selPath = Properties.Settings.Default.FormatPath ?? @"";
            DirectoryInfo di = null;
            if (mypath == null)
            {
                // Repeats until the chosen folder exists and holds both subfolders; Cancel returns
                // with no update and leaves the saved path unchanged.
                do
                {
                    fbd.Description = "Select folder containing FmtAll and GenMacAll folders to update formats";
                    fbd.SelectedPath = selPath;
                    DialogResult dres = fbd.ShowDialog();
                    if (dres == DialogResult.Cancel)
                    {
                        this.bottomProgBar.Text = "Format Update Cancelled";
                        return;
                    }
                    di = new DirectoryInfo(fbd.SelectedPath);
                    selPath = di.FullName;
                }
                while ((selPath ?? @"") == "" || !(di.Exists && Directory.Exists(di.FullName + @"\fmtall") && Directory.Exists(di.FullName + @"\genmacall")));
                // The path is saved only after a folder passes the check, so the next prompt
                // starts there.
                Properties.Settings.Default.FormatPath = fbd.SelectedPath;
                Properties.Settings.Default.Save();
                mypath = di.FullName;
            }
            string fmtpath = mypath + @"\fmtall";
            string gmpath = mypath + @"\genmacall";
            // The handler is attached only for this one update and removed afterwards; a new
            // delegate for the same method and target compares equal, so the removal works.
            Format.FormatLoaded += new FormatEvent(Format_FormatLoaded);
            Format.UpdateFormats(fmtpath, gmpath);
            Format.FormatLoaded -= new FormatEvent(Format_FormatLoaded);
            _MyLog.WarnFormat("Formats in {0} updated to {1}", WELDAZA.CSLA.Library.Database.SelectedDatabase, fmtpath);
        }

        private void Format_FormatLoaded(object sender, FormatEventArgs args)
        {
            if (args.Status.EndsWith("Formats to Load"))
            {
                bottomProgBar.Value = 0;
                // For a status such as "12 Formats to Load", the first space-separated token, 12,
                // becomes the bar maximum; int.Parse throws if that token is not a number.
                bottomProgBar.Maximum = int.Parse(args.Status.Split(" ".ToCharArray())[0]);
            }
            else if (args.Status.StartsWith("Error"))
            {
                MessageBox.Show(args.Status, @"Error Loading Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!args.Status.Contains("SubFormat"))
                bottomProgBar.Value += 1;
            bottomProgBar.Text = args.Status;
            bottomProgBar.TextVisible = true;
            // Lets the bar repaint while the update runs on the UI thread.
            Application.DoEvents();
            Console.WriteLine(args.Status);
        }

        private void btnSendErrorLog_Click(object sender, EventArgs e)
        {
            frmSendErrorLog fsendlog = new frmSendErrorLog(WELDAZA.Properties.Settings.Default.OutlookEmail
                                                         , WELDAZA.Properties.Settings.Default["SMTPServer"].ToString()
                                                         , WELDAZA.Properties.Settings.Default["SMTPUser"].ToString()
                                                         , ErrorLogFileName);

            // Edited email and SMTP values are saved only when the dialog returns OK.
            if (fsendlog.ShowDialog(this) == DialogResult.OK)
            {
                WELDAZA.Properties.Settings.Default.OutlookEmail = fsendlog.OutlookEmail;
                WELDAZA.Properties.Settings.Default.SMTPServer = fsendlog.SMTPServer;
                WELDAZA.Properties.Settings.Default.SMTPUser = fsendlog.SMTPUser;
                WELDAZA.Properties.Settings.Default.Save();

                MessageBox.Show("PROMS Error Log successfully sent to Jaldalin support");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
