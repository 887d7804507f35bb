/*
 * Tree view used as the content of a drop-down: selecting a node raises ValueChanged. A
 * double-click on a node or Return raises FinishEditing with that node, and Escape raises
 * FinishEditing with null. Value reads SelectedNode.
 */
using System;
using System.Windows.Forms;
using AT.STO.UI.Win;

namespace Jaldalin.Controls.Library
{
    internal class DropDownTree : TreeView, IDropDownAware
    {
        public event DropDownValueChangedEventHandler FinishEditing;
        public event DropDownValueChangedEventHandler ValueChanged;

        public DropDownTree()
        {
            this.Dock = DockStyle.Top;
        }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (ValueChanged != null)
                ValueChanged(this, new DropDownValueChangedEventArgs(e.Node));
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Hit-tests the cursor, so a double-click on empty space raises nothing.
            TreeNode node = HitTest(PointToClient(Cursor.Position)).Node;
            if (FinishEditing != null && node != null)
                FinishEditing(this, new DropDownValueChangedEventArgs(node));
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (FinishEditing != null)
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        FinishEditing(this, new DropDownValueChangedEventArgs(Value));
                        break;
                    case Keys.Escape:
                        FinishEditing(this, new DropDownValueChangedEventArgs(null));
                        break;
                }
            }
        }
        public object Value
        {
            get { return SelectedNode; }
            set
            {
                // Values that are not a DropDownNode, null included, are ignored, so Value cannot
                // clear the selection.
                if (value is DropDownNode)
                    SelectedNode = value as DropDownNode;
            }
        }
    }
}
