// Stand-in for DevComponents DotNetBar: the combo box whose drop-down is a tree. A read-only text box
// and a drop-down button; the drop-down holds the tree (an AdvTree); a node that a user clicks
// becomes the selection, and SelectedIndexChanged is raised.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>The settings of the drop-down button.</summary>
    public class DropDownButtonSettings
    {
        private readonly Button _Button;
        internal DropDownButtonSettings(Button button) { _Button = button; }
        public bool Visible { get { return _Button.Visible; } set { _Button.Visible = value; } }
    }

    public class ComboTree : Control
    {
        private readonly AdvTree.AdvTree _Tree = new AdvTree.AdvTree();
        private readonly TextBox _Box = new TextBox();
        private readonly Button _Button = new Button();
        private readonly ToolStripDropDown _DropDown = new ToolStripDropDown();
        private readonly ToolStripControlHost _Host;
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private readonly DropDownButtonSettings _ButtonDropDown;
        private Node _SelectedNode;

        public ComboTree()
        {
            _Box.ReadOnly = true;
            _Box.Dock = DockStyle.Fill;
            _Box.BackColor = SystemColors.Window;
            _Button.Dock = DockStyle.Right;
            _Button.Width = 20;
            _Button.Text = "\u25BE";
            _Button.Click += delegate { ShowDropDown(); };
            _Box.Click += delegate { ShowDropDown(); };
            Controls.Add(_Box);
            Controls.Add(_Button);
            _ButtonDropDown = new DropDownButtonSettings(_Button);

            _Tree.Size = new Size(200, 200);
            _Host = new ToolStripControlHost(_Tree);
            _Host.AutoSize = false;
            _Host.Margin = Padding.Empty;
            _Host.Padding = Padding.Empty;
            _Host.Size = _Tree.Size;
            _Tree.SizeChanged += delegate { _Host.Size = _Tree.Size; };
            _DropDown.Padding = Padding.Empty;
            _DropDown.Items.Add(_Host);
            _Tree.NodeMouseClick += delegate (object sender, TreeNodeMouseClickEventArgs e)
            {
                if (e.Button == MouseButtons.Left && e.X >= e.Node.Bounds.Left) Choose(e.Node as Node);
            };
            _Tree.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) Choose(_Tree.SelectedNode);
            };
        }

        /// <summary>The tree of the drop-down.</summary>
        public AdvTree.AdvTree AdvTree { get { return _Tree; } }
        public NodeCollection Nodes { get { return _Tree.Nodes; } }
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public DropDownButtonSettings ButtonDropDown { get { return _ButtonDropDown; } }
        public string LicenseKey { get; set; }
        public string WatermarkText { get; set; }
        public bool ThemeAware { get; set; }
        public event EventHandler SelectedIndexChanged;

        /// <summary>The chosen node, or null once it has left the tree.</summary>
        public Node SelectedNode
        {
            get { return _SelectedNode != null && _SelectedNode.TreeView == _Tree ? _SelectedNode : null; }
        }

        /// <summary>-1 with no choice, else the chosen node's place among its siblings.</summary>
        public int SelectedIndex { get { return SelectedNode == null ? -1 : SelectedNode.Index; } }

        public override string Text { get { return _Box.Text; } set { _Box.Text = value; } }

        /// <summary>The drop-down's tree shows its nodes in the combo box's font.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _DropDown.Font = _Tree.Font = Font;
        }

        private void ShowDropDown()
        {
            _Tree.Width = Math.Max(_Tree.Width, Width);
            _DropDown.Show(this, 0, Height);
            _Tree.Focus();
        }

        private void Choose(Node node)
        {
            if (node == null) return;
            _DropDown.Close();
            _SelectedNode = node;
            _Box.Text = node.Text;
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }
    }
}
