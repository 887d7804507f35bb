// Stand-in for DevComponents DotNetBar: the bar, menu and ribbon items. Each item is shown as a
// Windows Forms tool-strip item (a menu entry, a label, a progress bar) that a user can click, and
// its sub-items as the entries of its drop-down.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>The sub-items of an item, or the items of a bar; the owner is told of each change.</summary>
    public class SubItemsCollection
    {
        private readonly List<BaseItem> _List = new List<BaseItem>();
        private readonly Action _Changed;
        internal SubItemsCollection(Action changed) { _Changed = changed; }
        /// <summary>The item whose sub-items these are, if any: each item added learns it as its parent.</summary>
        internal BaseItem Owner;
        public int Count { get { return _List.Count; } }
        public BaseItem this[int index] { get { return _List[index]; } }
        public void Add(BaseItem item) { item.Parent = Owner; _List.Add(item); _Changed(); }
        public void AddRange(BaseItem[] items) { foreach (BaseItem item in items) item.Parent = Owner; _List.AddRange(items); _Changed(); }
        public void Clear() { _List.Clear(); _Changed(); }
        internal List<BaseItem> Items { get { return _List; } }

        /// <summary>Puts the tool-strip items of these items into a menu or a strip.</summary>
        internal void FillStrip(ToolStripItemCollection target)
        {
            target.Clear();
            foreach (BaseItem item in _List)
                item.AddStripItems(target);
        }
    }

    public class BaseItem
    {
        private string _Text;
        private bool _Visible = true;
        private ToolStripItem _StripItem;
        private readonly SubItemsCollection _SubItems;

        public BaseItem() { _SubItems = new SubItemsCollection(RefreshStripItem); _SubItems.Owner = this; }

        /// <summary>The item this one is a sub-item of, if any.</summary>
        internal BaseItem Parent;

        public string Name { get; set; }
        public object Tag { get; set; }
        public string Text { get { return _Text; } set { _Text = value; RefreshStripItem(); } }
        public bool Visible { get { return _Visible; } set { _Visible = value; RefreshStripItem(); } }
        public SubItemsCollection SubItems { get { return _SubItems; } }
        public event EventHandler Click;

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }

        /// <summary>The tool-strip item that shows this item, made on first use.</summary>
        internal ToolStripItem StripItem
        {
            get
            {
                if (_StripItem == null)
                {
                    _StripItem = CreateStripItem();
                    _StripItem.Click += delegate (object sender, EventArgs e) { OnClick(e); };
                    RefreshStripItem();
                }
                return _StripItem;
            }
        }

        /// <summary>Adds this item, its values and sub-items read afresh, to a menu or strip.</summary>
        internal virtual void AddStripItems(ToolStripItemCollection target)
        {
            ToolStripItem stripItem = StripItem;
            Refresh(stripItem);
            target.Add(stripItem);
        }

        protected virtual ToolStripItem CreateStripItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.DropDownOpening += delegate (object sender, EventArgs e) { OnPopupOpen(); };
            return menuItem;
        }

        internal virtual void OnPopupOpen()
        {
        }

        /// <summary>Copies the item's values onto its tool-strip item, once that exists (a container's change goes to its parent).</summary>
        protected void RefreshStripItem()
        {
            if (_StripItem != null) Refresh(_StripItem);
            // A container has no strip item of its own: its items show in its parent's menu, which is filled again.
            else if (this is ItemContainer && Parent != null) Parent.RefreshStripItem();
        }

        protected virtual void Refresh(ToolStripItem stripItem)
        {
            stripItem.Text = _Text;
            stripItem.Name = Name;
            stripItem.Visible = _Visible;
            ToolStripMenuItem menuItem = stripItem as ToolStripMenuItem;
            if (menuItem != null) _SubItems.FillStrip(menuItem.DropDownItems);
        }
    }

    public class PopupOpenEventArgs : EventArgs
    {
    }

    public class DotNetBarManager
    {
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);
    }

    public class ButtonItem : BaseItem
    {
        private Image _Image;
        private bool _FontBold;
        private string _Tooltip;

        public Image Image { get { return _Image; } set { _Image = value; RefreshStripItem(); } }
        public bool FontBold { get { return _FontBold; } set { _FontBold = value; RefreshStripItem(); } }
        public string Tooltip { get { return _Tooltip; } set { _Tooltip = value; RefreshStripItem(); } }
        public eButtonStyle ButtonStyle { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public bool Stretch { get; set; }

        /// <summary>Raised before the item's sub-items are shown.</summary>
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

        internal override void OnPopupOpen()
        {
            if (PopupOpen != null) PopupOpen(this, new PopupOpenEventArgs());
        }

        protected override void Refresh(ToolStripItem stripItem)
        {
            base.Refresh(stripItem);
            stripItem.Image = _Image;
            stripItem.ToolTipText = _Tooltip;
            if (_FontBold) stripItem.Font = new Font(stripItem.Font, FontStyle.Bold);
        }
    }

    public class ColorPickerDropDown : ButtonItem
    {
        public bool GlobalItem { get; set; }
    }

    public class Office2007StartButton : ButtonItem
    {
        public event MouseEventHandler MouseDown;

        protected override ToolStripItem CreateStripItem()
        {
            ToolStripItem stripItem = base.CreateStripItem();
            stripItem.MouseDown += delegate (object sender, MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); };
            return stripItem;
        }
    }

    public class LabelItem : BaseItem
    {
        protected override ToolStripItem CreateStripItem() { return new ToolStripLabel(); }
    }

    public class ProgressBarItem : BaseItem
    {
        private int _Maximum = 100;
        private int _Value;
        private bool _TextVisible;

        public int Maximum { get { return _Maximum; } set { _Maximum = value; RefreshStripItem(); } }
        public int Value
        {
            get { return _Value; }
            set
            {
                if (_Value == value) return;
                _Value = value;
                RefreshStripItem();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }
        public bool TextVisible { get { return _TextVisible; } set { _TextVisible = value; RefreshStripItem(); } }
        public eProgressBarItemColor ColorTable { get; set; }
        public event EventHandler ValueChanged;

        protected override ToolStripItem CreateStripItem() { return new ProgressStripItem(); }

        protected override void Refresh(ToolStripItem stripItem)
        {
            base.Refresh(stripItem);
            ProgressStripItem bar = (ProgressStripItem)stripItem;
            bar.Maximum = _Maximum;
            bar.Value = _Value;
            bar.TextVisible = TextVisible;
            bar.Invalidate();
        }

        /// <summary>A tool-strip progress bar that can also show its text.</summary>
        private class ProgressStripItem : ToolStripItem
        {
            internal int Maximum;
            internal int Value;
            internal bool TextVisible;

            public ProgressStripItem() { AutoSize = false; Size = new Size(200, 18); }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle r = new Rectangle(1, 2, Width - 3, Height - 5);
                e.Graphics.FillRectangle(SystemBrushes.Window, r);
                if (Maximum > 0)
                {
                    int filled = (int)((long)r.Width * Math.Max(0, Math.Min(Value, Maximum)) / Maximum);
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, r.X, r.Y, filled, r.Height);
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                if (TextVisible && !string.IsNullOrEmpty(Text))
                    TextRenderer.DrawText(e.Graphics, Text, Font, r, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }

    /// <summary>A group of items; its items are shown in the place of the container.</summary>
    public class ItemContainer : BaseItem
    {
        internal override void AddStripItems(ToolStripItemCollection target)
        {
            if (!Visible) return;
            foreach (BaseItem item in SubItems.Items)
                item.AddStripItems(target);
        }
    }

    public class GalleryContainer : ItemContainer
    {
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private readonly ElementStyle _TitleStyle = new ElementStyle();
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public ElementStyle TitleStyle { get { return _TitleStyle; } }
        public bool EnableGalleryPopup { get; set; }
        public Size MinimumSize { get; set; }
    }

    public class GalleryGroup
    {
    }

    public class QatCustomizeItem : BaseItem
    {
    }
}
