using System;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// Lists the keyboard shortcuts of the program's open windows: the menu items' shortcut keys and access keys.
    /// </summary>
    public partial class ShortcutLists : Form
    {
        public ShortcutLists()
        {
            InitializeComponent();
            foreach (Form frm in Application.OpenForms)
                if (frm.MainMenuStrip != null)
                    AddItems(frm.MainMenuStrip.Items, "");
        }
        private void AddItems(ToolStripItemCollection items, string path)
        {
            foreach (ToolStripItem tsi in items)
            {
                string text = (tsi.Text ?? "").Replace("&", "");
                ToolStripMenuItem mi = tsi as ToolStripMenuItem;
                if (mi == null) continue;
                if (mi.ShortcutKeys != Keys.None)
                    lvShortcuts.Items.Add(new ListViewItem(new string[] { path + text, KeysText(mi.ShortcutKeys) }));
                int amp = (tsi.Text ?? "").IndexOf('&');
                if (amp >= 0 && amp + 1 < tsi.Text.Length)
                    lvShortcuts.Items.Add(new ListViewItem(new string[] { path + text, "Alt+" + char.ToUpper(tsi.Text[amp + 1]) }));
                AddItems(mi.DropDownItems, path + text + " > ");
            }
        }
        private static string KeysText(Keys keys)
        {
            return new KeysConverter().ConvertToString(keys);
        }
        private void InitializeComponent()
        {
            this.lvShortcuts = new System.Windows.Forms.ListView();
            this.chCommand = new System.Windows.Forms.ColumnHeader();
            this.chKeys = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            this.chCommand.Text = "Command";
            this.chCommand.Width = 300;
            this.chKeys.Text = "Keys";
            this.chKeys.Width = 120;
            this.lvShortcuts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chCommand, this.chKeys });
            this.lvShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvShortcuts.Name = "lvShortcuts";
            this.lvShortcuts.View = System.Windows.Forms.View.Details;
            this.ClientSize = new System.Drawing.Size(440, 400);
            this.Controls.Add(this.lvShortcuts);
            this.Name = "ShortcutLists";
            this.Text = "Keyboard Shortcuts";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.ListView lvShortcuts;
        private System.Windows.Forms.ColumnHeader chCommand;
        private System.Windows.Forms.ColumnHeader chKeys;
    }
}
