// Stand-in for DevComponents DotNetBar: the tab control with its tab items and tab panels, on the
// Windows Forms tab control. A tab item names a panel (a tab page); the tabs show in the order of
// Tabs, hidden items drop out, and a user's click on a tab raises the item's Click. With
// CloseButtonVisible each tab shows a close button (an x), whose click raises TabItemClose.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class TabItem : Component
    {
        private string _Text;
        private bool _Visible = true;
        private Control _AttachedControl;
        internal TabControl Owner;
        internal string ToolTipText;

        public TabItem() { }
        public TabItem(IContainer container) { container.Add(this); }

        public string Name { get; set; }
        public string Text { get { return _Text; } set { _Text = value; RefreshPage(); } }
        public bool Visible { get { return _Visible; } set { _Visible = value; ArrangeOwner(); } }
        public Control AttachedControl { get { return _AttachedControl; } set { _AttachedControl = value; RefreshPage(); ArrangeOwner(); } }
        public bool IsSelected { get { return Owner != null && Owner.SelectedTab == this; } }
        public event EventHandler Click;

        /// <summary>Selects the tab and raises Click, as a user's click would.</summary>
        public void PerformClick()
        {
            if (Owner != null) Owner.SelectedTab = this;
            OnClick();
        }

        internal void OnClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        internal TabPage Page { get { return _AttachedControl as TabPage; } }

        internal void RefreshPage()
        {
            TabPage page = Page;
            if (page == null) return;
            page.Text = _Text;
            page.ToolTipText = ToolTipText;
        }

        private void ArrangeOwner()
        {
            if (Owner != null) Owner.ArrangeTabs();
        }
    }

    public class TabsCollection
    {
        private readonly List<TabItem> _List = new List<TabItem>();
        private readonly TabControl _Owner;
        internal TabsCollection(TabControl owner) { _Owner = owner; }
        internal int Count { get { return _List.Count; } }
        public TabItem this[int index] { get { return _List[index]; } }
        public void Add(TabItem item)
        {
            _List.Add(item);
            item.Owner = _Owner;
            _Owner.ArrangeTabs();
        }
        internal int IndexOf(TabItem item) { return _List.IndexOf(item); }
        internal List<TabItem> Items { get { return _List; } }
    }

    public class TabItemCloseEventArgs : EventArgs
    {
        public readonly TabItem TabItem;
        /// <summary>Set by a handler that keeps the tab open.</summary>
        public bool Cancel;
        public TabItemCloseEventArgs(TabItem tabItem) { TabItem = tabItem; }
    }
    public delegate void TabItemCloseEventHandler(object sender, TabItemCloseEventArgs e);

    /// <summary>The panel that a tab item shows, a tab page.</summary>
    public class TabControlPanel : TabPage
    {
        private readonly PanelStyle _Style = new PanelStyle();
        private TabItem _TabItem;
        public PanelStyle Style { get { return _Style; } }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public TabItem TabItem
        {
            get { return _TabItem; }
            set { _TabItem = value; if (value != null && value.AttachedControl == this) value.RefreshPage(); }
        }
    }

    public class TabControl : System.Windows.Forms.TabControl, ISupportInitialize
    {
        private readonly TabsCollection _Tabs;
        private bool _Initializing;
        private bool _TabsVisible = true;
        private TabItem _PendingTab;
        private TabItem _PressedTab;
        private int _PendingIndex = -1;
        private bool _CloseButtonVisible;

        public TabControl()
        {
            _Tabs = new TabsCollection(this);
            ShowToolTips = true;
        }

        public TabsCollection Tabs { get { return _Tabs; } }
        public Font SelectedTabFont { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CloseButtonOnTabsAlwaysDisplayed { get; set; }
        public eTabCloseButtonPosition CloseButtonPosition { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public bool ThemeAware { get; set; }
        /// <summary>A tab's close button was clicked: the tab is hidden unless a handler cancels.</summary>
        public event TabItemCloseEventHandler TabItemClose;

        /// <summary>Each tab shows a close button at its right (the tabs are drawn here, made wider for it).</summary>
        public bool CloseButtonVisible
        {
            get { return _CloseButtonVisible; }
            set
            {
                _CloseButtonVisible = value;
                DrawMode = value ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
                Padding = new Point(value ? 14 : 6, 3);
            }
        }

        /// <summary>False hides the row of tabs; the code then changes panels through SelectedTab.</summary>
        public bool TabsVisible
        {
            get { return _TabsVisible; }
            set
            {
                _TabsVisible = value;
                if (value) return;
                Appearance = TabAppearance.FlatButtons;
                ItemSize = new Size(0, 1);
                SizeMode = TabSizeMode.Fixed;
            }
        }

        public new TabItem SelectedTab
        {
            get { return ItemOf(base.SelectedTab); }
            set
            {
                if (value != null && value.Page != null && TabPages.Contains(value.Page))
                    base.SelectedTab = value.Page;
                else
                    _PendingTab = value;
            }
        }

        public int SelectedTabIndex
        {
            get { return _Tabs.IndexOf(SelectedTab); }
            set
            {
                if (value >= 0 && value < _Tabs.Count) SelectedTab = _Tabs[value];
                else _PendingIndex = value;
            }
        }

        private IEnumerable<TabPage> TabPagesOf()
        {
            foreach (TabPage page in TabPages) yield return page;
        }

        private TabItem ItemOf(TabPage page)
        {
            if (page == null) return null;
            foreach (TabItem item in _Tabs.Items)
                if (item.Page == page) return item;
            return null;
        }

        /// <summary>Shows the pages of the visible tab items, in the order of Tabs.</summary>
        internal void ArrangeTabs()
        {
            if (_Initializing) return;
            List<TabPage> wanted = new List<TabPage>();
            foreach (TabItem item in _Tabs.Items)
                if (item.Visible && item.Page != null && !wanted.Contains(item.Page)) wanted.Add(item.Page);
            foreach (TabPage page in TabPages)
                if (ItemOf(page) == null) wanted.Add(page);
            bool same = wanted.Count == TabPages.Count;
            for (int i = 0; same && i < wanted.Count; i++) same = TabPages[i] == wanted[i];
            if (!same)
            {
                TabPage selected = base.SelectedTab;
                SuspendLayout();
                // A hidden tab's page leaves the control: it keeps the form's binding context, so
                // that its combos still fill from their data sources.
                // Pages are taken out and put in one by one (not all cleared): the page that holds
                // the focus stays in the control.
                // Mono's tab control, when the selected page is taken out, keeps its index without
                // showing the page that moves into it: the next page that stays is selected first.
                if (selected != null && !wanted.Contains(selected))
                    for (int i = TabPages.IndexOf(selected) + 1; i < TabPages.Count; i++)
                        if (wanted.Contains(TabPages[i])) { base.SelectedTab = TabPages[i]; break; }
                foreach (TabPage page in new List<TabPage>(TabPagesOf()))
                    if (!wanted.Contains(page)) { page.BindingContext = BindingContext; TabPages.Remove(page); }
                for (int i = 0; i < wanted.Count; i++)
                    if (i >= TabPages.Count || TabPages[i] != wanted[i])
                    {
                        if (TabPages.Contains(wanted[i])) TabPages.Remove(wanted[i]);
                        TabPages.Insert(i, wanted[i]);
                    }
                if (selected != null && TabPages.Contains(selected)) base.SelectedTab = selected;
                ResumeLayout();
            }
            if (_PendingTab != null && _PendingTab.Page != null && TabPages.Contains(_PendingTab.Page))
            {
                base.SelectedTab = _PendingTab.Page;
                _PendingTab = null;
            }
            if (_PendingIndex >= 0 && _PendingIndex < _Tabs.Count)
            {
                int index = _PendingIndex;
                _PendingIndex = -1;
                SelectedTabIndex = index;
            }
        }

        /// <summary>Mono's tab control, entered (given the focus of a page taken away) while its pages are cleared, reads a page that is gone.</summary>
        protected override void OnEnter(EventArgs e)
        {
            if (SelectedIndex < TabCount) base.OnEnter(e);
        }

        /// <summary>A click on a tab (pressed and released on it) raises that tab item's Click.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _PressedTab = TabAt(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            TabItem item = TabAt(e.Location);
            TabItem pressed = _PressedTab;
            _PressedTab = null;
            // A half-shown tab scrolls the row when pressed, so it may be released over another: it was still clicked.
            if (item != pressed && pressed != null && pressed.IsSelected) pressed.OnClick();
            if (item == null || item != pressed) return;
            int index = TabPages.IndexOf(item.Page);
            if (_CloseButtonVisible && CloseButtonRect(GetTabRect(index)).Contains(e.Location))
            {
                TabItemCloseEventArgs args = new TabItemCloseEventArgs(item);
                if (TabItemClose != null) TabItemClose(this, args);
                if (!args.Cancel) item.Visible = false;
            }
            else item.OnClick();
        }

        private static Rectangle CloseButtonRect(Rectangle tab)
        {
            return new Rectangle(tab.Right - 14, tab.Y + (tab.Height - 8) / 2, 8, 8);
        }

        /// <summary>With close buttons, a tab is drawn as its text and an x at its right.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (!_CloseButtonVisible || e.Index < 0 || e.Index >= TabCount) return;
            Rectangle tab = e.Bounds;
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, e.Index == SelectedIndex && SelectedTabFont != null ? SelectedTabFont : Font,
                new Rectangle(tab.X, tab.Y, tab.Width - 12, tab.Height), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            Rectangle x = CloseButtonRect(tab);
            using (Pen pen = new Pen(ForeColor, 1.5f))
            {
                e.Graphics.DrawLine(pen, x.Left, x.Top, x.Right, x.Bottom);
                e.Graphics.DrawLine(pen, x.Left, x.Bottom, x.Right, x.Top);
            }
        }

        private TabItem TabAt(Point location)
        {
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(location)) return ItemOf(TabPages[i]);
            return null;
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new PanelsCollection(this);
        }

        /// <summary>Takes the tab pages; other controls put in by designer code (a hidden menu bar) are left out.</summary>
        private class PanelsCollection : System.Windows.Forms.TabControl.ControlCollection
        {
            public PanelsCollection(TabControl owner) : base(owner) { }
            public override void Add(Control value)
            {
                if (value is TabPage) base.Add(value);
            }
        }

        void ISupportInitialize.BeginInit() { _Initializing = true; }
        void ISupportInitialize.EndInit() { _Initializing = false; ArrangeTabs(); }
    }
}
