// Stand-in for DevComponents DotNetBar: the bars that carry items (the ribbon, a status bar, the
// context-menu bar), each on a Windows Forms tool strip or context menu.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A bar of items, shown as a tool strip.</summary>
    public class Bar : ToolStrip
    {
        private readonly SubItemsCollection _Items;
        public Bar() { _Items = new SubItemsCollection(delegate { _Items.FillStrip(base.Items); }); }
        public new SubItemsCollection Items { get { return _Items; } }
    }

    /// <summary>The ribbon, shown as a menu strip whose items open their sub-items.</summary>
    public class RibbonControl : MenuStrip
    {
        private readonly SubItemsCollection _Items;
        private bool _Expanded = true;
        public RibbonControl() { _Items = new SubItemsCollection(delegate { _Items.FillStrip(base.Items); }); }
        public new SubItemsCollection Items { get { return _Items; } }
        /// <summary>A double click on the ribbon folds or unfolds it.</summary>
        public bool Expanded { get { return _Expanded; } }
        public event EventHandler ExpandedChanged;

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            _Expanded = !_Expanded;
            if (ExpandedChanged != null) ExpandedChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Holds the items that pop up as context menus of other controls. It is not shown itself; each
    /// control given to SetContextMenuEx gets a context menu filled from the item's sub-items when it opens.
    /// </summary>
    public class ContextMenuBar : Control, ISupportInitialize
    {
        private readonly SubItemsCollection _Items;

        public ContextMenuBar()
        {
            _Items = new SubItemsCollection(delegate { });
            Visible = false;
        }

        public SubItemsCollection Items { get { return _Items; } }
        public eDockSide DockSide { get; set; }
        public bool IsMaximized { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public void SetContextMenuEx(Control control, BaseItem item)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Opening += delegate (object sender, CancelEventArgs e)
            {
                item.OnPopupOpen();
                item.SubItems.FillStrip(menu.Items);
                e.Cancel = menu.Items.Count == 0;
            };
            control.ContextMenuStrip = menu;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
