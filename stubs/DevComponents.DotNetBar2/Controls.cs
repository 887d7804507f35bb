// Stand-in for DevComponents DotNetBar: the buttons, labels, panels and editors, each on the nearest
// Windows Forms control. The style values that the designer code sets are kept; the Windows Forms
// control draws itself in the system colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A button; with sub-items it opens them as a menu (a split button only from its arrow).</summary>
    public class ButtonX : Button
    {
        private const int ArrowWidth = 16;
        private readonly SubItemsCollection _SubItems;
        private readonly List<eShortcut> _Shortcuts = new List<eShortcut>();
        private eImagePosition _ImagePosition;
        private Form _ShortcutForm;

        public ButtonX() { _SubItems = new SubItemsCollection(Invalidate); }

        private bool _Checked;
        /// <summary>A checked button is drawn pressed in.</summary>
        public bool Checked { get { return _Checked; } set { _Checked = value; Invalidate(); } }
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool ThemeAware { get; set; }
        public bool FocusOnLeftMouseButtonDown { get; set; }
        public bool SplitButton { get; set; }
        public SubItemsCollection SubItems { get { return _SubItems; } }
        /// <summary>Keys that click the button wherever the focus is in its form.</summary>
        public List<eShortcut> Shortcuts { get { return _Shortcuts; } }

        public eImagePosition ImagePosition
        {
            get { return _ImagePosition; }
            set { _ImagePosition = value; TextImageRelation = TextImageRelation.TextBeforeImage; }
        }

        protected override void OnClick(EventArgs e)
        {
            bool onArrow = PointToClient(Cursor.Position).X >= Width - ArrowWidth;
            if (_SubItems.Count > 0 && (!SplitButton || onArrow))
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                _SubItems.FillStrip(menu.Items);
                menu.Show(this, 0, Height);
                return;
            }
            base.OnClick(e);
        }

        /// <summary>Clicks the button from code, also while its form or tab is not shown.</summary>
        public new void PerformClick()
        {
            if (Enabled) OnClick(EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Checked)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            // A button too low for the Windows Forms margins still shows its text.
            if (Height < Font.Height + 10 && Text.Length > 0 && Image == null)
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            if (_SubItems.Count == 0) return;
            int x = Width - ArrowWidth + 4, y = Height / 2 - 2;
            e.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            HookShortcuts();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            HookShortcuts();
        }

        /// <summary>Watches the keys of the button's form (the button may be put on it late, inside a user control).</summary>
        private void HookShortcuts()
        {
            Form form = FindForm();
            if (_Shortcuts.Count == 0 || form == null || form == _ShortcutForm) return;
            _ShortcutForm = form;
            form.KeyPreview = true;
            form.KeyDown += delegate (object sender, KeyEventArgs ke)
            {
                if (Enabled && Visible && FindForm() == form && _Shortcuts.Contains((eShortcut)ke.KeyData))
                {
                    ke.Handled = true;
                    PerformClick();
                }
            };
        }
    }

    public class LabelX : Label
    {
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private StringAlignment _TextAlignment;
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }

        public StringAlignment TextAlignment
        {
            get { return _TextAlignment; }
            set
            {
                _TextAlignment = value;
                TextAlign = value == StringAlignment.Near ? ContentAlignment.MiddleLeft
                    : value == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleRight;
            }
        }
    }

    public class PanelEx : Panel
    {
        private readonly PanelStyle _Style = new PanelStyle();
        public PanelStyle Style { get { return _Style; } }
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public bool ThemeAware { get; set; }
    }

    public class PanelDockContainer : Panel
    {
    }

    public class NavigationPanePanel : PanelDockContainer
    {
    }

    public class ExpandedChangeEventArgs : EventArgs
    {
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>
    /// A panel with a title bar. A click on the title's button (or anywhere on the title, with
    /// ExpandOnTitleClick) folds the panel to its title and unfolds it again.
    /// </summary>
    public class ExpandablePanel : Panel
    {
        private const int TitleHeight = 26;
        private readonly PanelStyle _Style = new PanelStyle();
        private readonly PanelStyle _TitleStyle = new PanelStyle();
        private string _TitleText;
        private bool _Expanded = true;
        private int _ExpandedSize;

        public ExpandablePanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            _TitleStyle.BackColor1.Changed += delegate { Invalidate(TitleBounds); };
        }

        public PanelStyle Style { get { return _Style; } }
        public PanelStyle TitleStyle { get { return _TitleStyle; } }
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public bool ExpandOnTitleClick { get; set; }
        public bool ThemeAware { get; set; }
        public string TitleText { get { return _TitleText; } set { _TitleText = value; Invalidate(TitleBounds); } }
        public event ExpandChangeEventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (_Expanded == value) return;
                _Expanded = value;
                if (!value)
                {
                    _ExpandedSize = Sideways ? Width : Height;
                    if (Sideways) Width = TitleHeight; else Height = TitleHeight;
                }
                else if (_ExpandedSize > 0)
                {
                    if (Sideways) Width = _ExpandedSize; else Height = _ExpandedSize;
                }
                Invalidate();
                if (ExpandedChanged != null) ExpandedChanged(this, new ExpandedChangeEventArgs());
            }
        }

        private Rectangle TitleBounds { get { return new Rectangle(0, 0, Width, TitleHeight); } }

        /// <summary>A panel docked left or right folds sideways.</summary>
        private bool Sideways { get { return Dock == DockStyle.Left || Dock == DockStyle.Right; } }

        /// <summary>A folded panel keeps its title's size; a size given meanwhile is the one it unfolds to.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!_Expanded && Sideways && width != TitleHeight) { _ExpandedSize = width; width = TitleHeight; }
            else if (!_Expanded && !Sideways && height != TitleHeight) { _ExpandedSize = height; height = TitleHeight; }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>The child controls lie below the title.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                return new Rectangle(r.X, r.Y + TitleHeight, r.Width, Math.Max(0, r.Height - TitleHeight));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A title whose colour the designer left to the scheme takes the bars' colour of the scheme in force.
            Color back = _TitleStyle.BackColor1.Color.IsEmpty ? RibbonPredefinedColorSchemes.BarColor : _TitleStyle.BackColor1.Color;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, TitleBounds);
            Rectangle text = new Rectangle(4, 0, Width - TitleHeight - 4, TitleHeight);
            TextRenderer.DrawText(e.Graphics, _TitleText, Font, text, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            int x = Width - TitleHeight / 2 - 4, y = TitleHeight / 2;
            Point[] arrow = _Expanded
                ? new Point[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 2) }
                : new Point[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 2) };
            e.Graphics.FillPolygon(SystemBrushes.ControlText, arrow);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < TitleHeight && (ExpandOnTitleClick || e.X >= Width - TitleHeight))
                Expanded = !Expanded;
        }
    }

    public class ExpandableSplitter : Splitter
    {
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A titled group of controls. The designer places the children inside the frame, below the title,
    /// so those not docked are moved by the group box's inner offset once the group is created.
    /// </summary>
    public class GroupPanel : GroupBox
    {
        private readonly HashSet<Control> _Placed = new HashSet<Control>();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PlaceInsideFrame();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (IsHandleCreated) PlaceInsideFrame();
        }

        private void PlaceInsideFrame()
        {
            Point offset = DisplayRectangle.Location;
            foreach (Control child in Controls)
                if (child.Dock == DockStyle.None && _Placed.Add(child)) child.Location += new Size(offset);
        }

        private readonly ElementStyle _Style = new ElementStyle();
        private readonly ElementStyle _StyleMouseDown = new ElementStyle();
        private readonly ElementStyle _StyleMouseOver = new ElementStyle();
        public ElementStyle Style { get { return _Style; } }
        public ElementStyle StyleMouseDown { get { return _StyleMouseDown; } }
        public ElementStyle StyleMouseOver { get { return _StyleMouseOver; } }
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
    }

    /// <summary>A check box, or with the RadioButton style a radio button among its siblings of that style.</summary>
    public class CheckBoxX : CheckBox
    {
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private eCheckBoxStyle _CheckBoxStyle;
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public eDotNetBarStyle Style { get; set; }
        public object CheckValue { get; set; }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return _CheckBoxStyle; }
            set { _CheckBoxStyle = value; AutoCheck = value != eCheckBoxStyle.RadioButton; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (_CheckBoxStyle == eCheckBoxStyle.RadioButton) Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && _CheckBoxStyle == eCheckBoxStyle.RadioButton && Parent != null)
                foreach (Control sibling in Parent.Controls)
                {
                    CheckBoxX other = sibling as CheckBoxX;
                    if (other != null && other != this && other.CheckBoxStyle == eCheckBoxStyle.RadioButton) other.Checked = false;
                }
            base.OnCheckedChanged(e);
        }
    }

    public class TextBoxX : TextBox
    {
        private readonly ElementStyle _Border = new ElementStyle();
        public ElementStyle Border { get { return _Border; } }
        public bool PreventEnterBeep { get; set; }
        public bool WatermarkEnabled { get; set; }
        public string WatermarkText { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && !Multiline && e.KeyChar == '\r') e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A combo box; owner drawn, it draws its items' text itself, and its watermark while nothing is chosen.</summary>
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
        public bool PreventEnterBeep { get; set; }
        public string WatermarkText { get; set; }
        public Font WatermarkFont { get; set; }
        public eWatermarkBehavior WatermarkBehavior { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool watermark = e.Index < 0 && !string.IsNullOrEmpty(WatermarkText);
            string text = e.Index >= 0 ? GetItemText(Items[e.Index]) : watermark ? WatermarkText : Text;
            Color color = watermark ? SystemColors.GrayText
                : (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
            TextRenderer.DrawText(e.Graphics, text, watermark && WatermarkFont != null ? WatermarkFont : Font, e.Bounds, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && e.KeyChar == '\r') e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A progress bar that, with TextVisible, writes its Text over the bar.</summary>
    public class ProgressBarX : ProgressBar
    {
        private const int WM_PAINT = 0x000F;
        private readonly ElementStyle _BackgroundStyle = new ElementStyle();
        private bool _TextVisible;
        public ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public bool TextVisible { get { return _TextVisible; } set { _TextVisible = value; Invalidate(); } }

        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != WM_PAINT || !_TextVisible || string.IsNullOrEmpty(Text)) return;
            using (Graphics g = CreateGraphics())
                TextRenderer.DrawText(g, Text, Font, ClientRectangle, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
        public bool SelectAllSignVisible { get; set; }
    }
}

namespace DevComponents.Editors
{
    /// <summary>An entry of a ComboBoxEx; the box shows its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; }
        public override string ToString() { return Text; }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    public class MonthCalendarAdv : MonthCalendar
    {
        private readonly DevComponents.DotNetBar.ElementStyle _BackgroundStyle = new DevComponents.DotNetBar.ElementStyle();
        private readonly DevComponents.DotNetBar.ElementStyle _CommandsBackgroundStyle = new DevComponents.DotNetBar.ElementStyle();
        private readonly DevComponents.DotNetBar.ElementStyle _NavigationBackgroundStyle = new DevComponents.DotNetBar.ElementStyle();
        public DevComponents.DotNetBar.ElementStyle BackgroundStyle { get { return _BackgroundStyle; } }
        public DevComponents.DotNetBar.ElementStyle CommandsBackgroundStyle { get { return _CommandsBackgroundStyle; } }
        public DevComponents.DotNetBar.ElementStyle NavigationBackgroundStyle { get { return _NavigationBackgroundStyle; } }
        public bool ContainerControlProcessDialogKey { get; set; }
        /// <summary>The month shown when the designer was last saved; the calendar opens on today.</summary>
        public DateTime DisplayMonth { get; set; }
    }
}
