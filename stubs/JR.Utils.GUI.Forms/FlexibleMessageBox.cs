// Stand-in for JR.Utils.GUI.Forms.FlexibleMessageBox, which no registry serves.
// Written from its caller (WELDAZA.CSLA.Library ItemInfo): a message box for text that can be long, such as a
// list of transitions. The text sits in a read-only box that scrolls, so the window stays on
// the screen whatever the length; the buttons answer as MessageBox's do.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JR.Utils.GUI.Forms
{
    public static class FlexibleMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.Font = SystemFonts.MessageBoxFont;

                TextBox body = new TextBox();
                body.Multiline = true;
                body.ReadOnly = true;
                body.ScrollBars = ScrollBars.Both;
                body.WordWrap = true;
                body.BorderStyle = BorderStyle.None;
                body.BackColor = SystemColors.Window;
                body.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                body.Dock = DockStyle.Fill;

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
                buttonPanel.FlowDirection = FlowDirection.RightToLeft;
                buttonPanel.Dock = DockStyle.Bottom;
                buttonPanel.AutoSize = true;
                buttonPanel.Padding = new Padding(6);
                DialogResult[] results = ButtonResults(buttons);
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    Button button = new Button();
                    button.Text = results[i].ToString();
                    button.DialogResult = results[i];
                    buttonPanel.Controls.Add(button);
                    if (i == 0) form.AcceptButton = button;
                    if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
                        form.CancelButton = button;
                }

                Icon systemIcon = IconFor(icon);
                if (systemIcon != null)
                {
                    PictureBox picture = new PictureBox();
                    picture.Image = systemIcon.ToBitmap();
                    picture.SizeMode = PictureBoxSizeMode.CenterImage;
                    picture.Dock = DockStyle.Left;
                    picture.Width = systemIcon.Width + 24;
                    form.Controls.Add(body);
                    form.Controls.Add(picture);
                }
                else
                    form.Controls.Add(body);
                form.Controls.Add(buttonPanel);

                // As wide and tall as the text needs, up to most of the screen; the box scrolls beyond.
                Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                Size textSize = TextRenderer.MeasureText(body.Text, form.Font);
                form.ClientSize = new Size(
                    Math.Min(Math.Max(textSize.Width + 80, 320), screen.Width * 7 / 10),
                    Math.Min(Math.Max(textSize.Height + 80, 140), screen.Height * 7 / 10));
                return form.ShowDialog();
            }
        }

        private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new DialogResult[] { DialogResult.OK };
            }
        }

        private static Icon IconFor(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
