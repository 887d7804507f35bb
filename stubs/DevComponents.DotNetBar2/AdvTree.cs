// Stand-in for DevComponents AdvTree: the tree with nodes, cells and their events, on the Windows
// Forms tree view. Check boxes show once a node of the tree asks for one; a user cannot check a
// node without one, nor select or check a disabled node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public class AdvTreeCellEventArgs : EventArgs
    {
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node) { Node = node; }
        public Node Node { get; private set; }
    }

    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    /// <summary>A cell of a node; the stand-in's nodes have their one cell, the node's text.</summary>
    public class Cell
    {
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    /// <summary>The child nodes of a tree or of a node.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly TreeNodeCollection _Nodes;
        private readonly Func<TreeView> _Tree;
        internal NodeCollection(TreeNodeCollection nodes, Func<TreeView> tree) { _Nodes = nodes; _Tree = tree; }
        public int Count { get { return _Nodes.Count; } }
        public Node this[int index] { get { return (Node)_Nodes[index]; } }
        public void Add(Node node) { _Nodes.Add(node); ShowCheckBoxes(node); }
        public void Insert(int index, Node node) { _Nodes.Insert(index, node); ShowCheckBoxes(node); }
        public void AddRange(Node[] nodes) { foreach (Node node in nodes) Add(node); }
        public void Clear() { _Nodes.Clear(); }
        public IEnumerator<Node> GetEnumerator() { foreach (TreeNode node in _Nodes) yield return (Node)node; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private void ShowCheckBoxes(Node node)
        {
            TreeView tree = _Tree();
            if (tree != null && !tree.CheckBoxes && node.WantsCheckBox()) tree.CheckBoxes = true;
        }
    }

    public class Node : TreeNode
    {
        private readonly Cell[] _Cells = new Cell[] { new Cell() };
        private bool _Enabled = true;
        private bool _CheckBoxVisible;
        private ElementStyle _Style;
        private Cell _SelectedCell;

        public Node() { Selectable = true; }

        public new NodeCollection Nodes { get { return new NodeCollection(base.Nodes, delegate { return TreeView; }); } }
        public new Node PrevNode { get { return base.PrevNode as Node; } }
        public bool HasChildNodes { get { return base.Nodes.Count > 0; } }
        public Cell[] Cells { get { return _Cells; } }
        public bool Selectable { get; set; }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        /// <summary>A disabled node is greyed, and a user can neither select nor check it.</summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; ForeColor = value ? (_Style != null ? _Style.TextColor : Color.Empty) : SystemColors.GrayText; }
        }

        /// <summary>Shows a check box on the node (the tree view then shows them on every node).</summary>
        public bool CheckBoxVisible
        {
            get { return _CheckBoxVisible; }
            set { _CheckBoxVisible = value; if (value && TreeView != null) TreeView.CheckBoxes = true; }
        }

        /// <summary>The style that marks the node; its back and text colours are shown.</summary>
        public ElementStyle Style
        {
            get { return _Style; }
            set
            {
                _Style = value;
                BackColor = value != null ? value.BackColor : Color.Empty;
                ForeColor = !_Enabled ? SystemColors.GrayText : value != null ? value.TextColor : Color.Empty;
            }
        }

        /// <summary>Choosing a cell selects its node.</summary>
        public Cell SelectedCell
        {
            get { return _SelectedCell; }
            set { _SelectedCell = value; if (value != null && TreeView != null) TreeView.SelectedNode = this; }
        }

        internal bool WantsCheckBox()
        {
            if (_CheckBoxVisible) return true;
            foreach (TreeNode child in base.Nodes)
                if (child is Node && ((Node)child).WantsCheckBox()) return true;
            return false;
        }
    }

    public class AdvTree : TreeView, ISupportInitialize
    {
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private readonly List<ElementStyle> _Styles = new List<ElementStyle>();

        public new NodeCollection Nodes { get { return new NodeCollection(base.Nodes, delegate { return this; }); } }
        public new Node SelectedNode { get { return base.SelectedNode as Node; } set { base.SelectedNode = value; } }
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public List<ElementStyle> Styles { get { return _Styles; } }
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public ElementStyle CellStyleSelected { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public bool MultiSelect { get; set; }
        public eMultiSelectRule MultiSelectRule { get; set; }
        public bool SelectionPerCell { get; set; }
        public bool DragDropEnabled { get; set; }
        public string LicenseKey { get; set; }
        /// <summary>The tree view scrolls itself, so it has no separate scroll bar controls.</summary>
        public HScrollBar HScrollBar { get { return null; } }
        public VScrollBar VScrollBar { get { return null; } }

        public new event AdvTreeCellEventHandler AfterCheck;
        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public new event AdvTreeNodeEventHandler AfterExpand;
        public new event AdvTreeNodeEventHandler AfterCollapse;
        public new event AdvTreeNodeCancelEventHandler BeforeExpand;

        /// <summary>A node that a user checks is selected first, as a click on it would.</summary>
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            Node node = e.Node as Node;
            if (e.Action != TreeViewAction.Unknown && node != null && (!node.CheckBoxVisible || !node.Enabled)) e.Cancel = true;
            base.OnBeforeCheck(e);
            if (!e.Cancel && e.Action != TreeViewAction.Unknown && base.SelectedNode != e.Node) base.SelectedNode = e.Node;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (AfterCheck != null) AfterCheck(this, new AdvTreeCellEventArgs());
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            Node node = e.Node as Node;
            if (e.Action != TreeViewAction.Unknown && node != null && (!node.Selectable || !node.Enabled)) e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (AfterNodeSelect != null) AfterNodeSelect(this, new AdvTreeNodeEventArgs());
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (BeforeExpand == null) return;
            AdvTreeNodeCancelEventArgs args = new AdvTreeNodeCancelEventArgs(e.Node as Node);
            BeforeExpand(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            RaiseLaidOut(AfterExpand);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            RaiseLaidOut(AfterCollapse);
        }

        /// <summary>
        /// Mono's tree view places the nodes that an expand shows (or a collapse hides) only after its
        /// OnAfterExpand/OnAfterCollapse, and the AdvTree's handlers read the nodes' Bounds: the
        /// event is raised once the nodes are placed.
        /// </summary>
        private void RaiseLaidOut(AdvTreeNodeEventHandler handler)
        {
            if (handler == null) return;
            if (IsHandleCreated) BeginInvoke(handler, this, new AdvTreeNodeEventArgs());
            else handler(this, new AdvTreeNodeEventArgs());
        }

        void ISupportInitialize.BeginInit() { BeginUpdate(); }
        void ISupportInitialize.EndInit() { EndUpdate(); }
    }
}
