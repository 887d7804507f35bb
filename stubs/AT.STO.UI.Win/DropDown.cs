// Stand-in for AT.STO.UI.Win (the drop-down control library), which no registry serves.
// Written from its callers in Jaldalin.Controls.Library: DropDownTree implements IDropDownAware and raises its
// events with DropDownValueChangedEventArgs; DisplayTransition fills the tree with
// DropDownNode items (a tree node; nothing reads the id the callers pass it).
using System;
using System.Windows.Forms;

namespace AT.STO.UI.Win
{
    public delegate void DropDownValueChangedEventHandler(object sender, DropDownValueChangedEventArgs e);

    public class DropDownValueChangedEventArgs : EventArgs
    {
        public DropDownValueChangedEventArgs(object value)
        {
            _Value = value;
        }
        private readonly object _Value;
        public object Value
        {
            get { return _Value; }
        }
    }

    /// <summary>
    /// A control that can be shown as the content of a drop-down: it reports a change of its
    /// value, and the end of editing (the chosen value, or null when cancelled).
    /// </summary>
    public interface IDropDownAware
    {
        event DropDownValueChangedEventHandler FinishEditing;
        event DropDownValueChangedEventHandler ValueChanged;
        object Value { get; set; }
    }

    public class DropDownNode : TreeNode
    {
        public DropDownNode(int id, string text) : base(text)
        {
        }
    }
}
