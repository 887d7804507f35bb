// Stand-in for the C1FlexGrid grid control (C1.Win.C1FlexGrid), which no registry serves; see
// GridModel.cs for its callers. The grid keeps its own rows, columns, cell data, cell styles and
// merged ranges, and shows them in a Windows Forms DataGridView in virtual mode that fills the
// control: the first Rows.Fixed rows and Cols.Fixed columns are its headers (frozen, not
// edited), merged ranges are painted as one cell, and the view's editing and selection raise the
// grid's events (StartEdit, SetupEditor, ChangeEdit, ValidateEdit, LeaveEdit, AfterEdit,
// ComboCloseUp, SelChange). Bound to a list (DataSource), the rows below the fixed ones are the
// list's items, each column shows the item property named by the column's Name, edits are
// written to the item, and the current row moves the list's position.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        private readonly GridView _View;
        private readonly RowCollection _Rows;
        private readonly ColumnCollection _Cols;
        private readonly CellStyleCollection _Styles = new CellStyleCollection();
        private readonly CellRangeCollection _MergedRanges = new CellRangeCollection();
        private bool _Syncing;
        private bool _Pushed;
        private Control _Editor;
        private int _MouseRow = -1, _MouseCol = -1;

        public C1FlexGrid()
        {
            _Rows = new RowCollection(this);
            _Cols = new ColumnCollection(this);
            _View = new GridView();
            _View.Dock = DockStyle.Fill;
            _View.VirtualMode = true;
            _View.AllowUserToAddRows = false;
            _View.AllowUserToDeleteRows = false;
            _View.AllowUserToResizeColumns = false;
            _View.AllowUserToResizeRows = false;
            _View.AllowUserToOrderColumns = false;
            _View.RowHeadersVisible = false;
            _View.ColumnHeadersVisible = false;
            _View.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _View.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _View.StandardTab = true;
            _View.BackgroundColor = SystemColors.Window;
            _View.CellValueNeeded += View_CellValueNeeded;
            _View.CellValuePushed += View_CellValuePushed;
            _View.CellBeginEdit += View_CellBeginEdit;
            _View.EditingControlShowing += View_EditingControlShowing;
            _View.CellValidating += View_CellValidating;
            _View.CellEndEdit += View_CellEndEdit;
            _View.DataError += delegate (object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            _View.CellFormatting += View_CellFormatting;
            _View.CellPainting += View_CellPainting;
            _View.CurrentCellChanged += View_CurrentCellChanged;
            _View.SelectionChanged += delegate { if (SelChange != null) SelChange(this, EventArgs.Empty); };
            _View.ColumnWidthChanged += View_ColumnWidthChanged;
            _View.RowHeightChanged += View_RowHeightChanged;
            _View.GotFocus += delegate { _View.Invalidate(); };
            _View.LostFocus += delegate { _View.Invalidate(); };
            _View.MouseMove += View_MouseMove;
            _View.MouseLeave += delegate (object sender, EventArgs e) { _MouseRow = _MouseCol = -1; OnMouseLeave(e); };
            _View.MouseDown += delegate (object sender, MouseEventArgs e) { OnMouseDown(e); };
            _View.MouseUp += delegate (object sender, MouseEventArgs e) { OnMouseUp(e); };
            _View.MouseClick += delegate (object sender, MouseEventArgs e) { OnMouseClick(e); OnClick(e); };
            _View.MouseDoubleClick += delegate (object sender, MouseEventArgs e) { OnMouseDoubleClick(e); OnDoubleClick(e); };
            _View.KeyDown += delegate (object sender, KeyEventArgs e) { OnKeyDown(e); };
            _View.KeyUp += delegate (object sender, KeyEventArgs e) { OnKeyUp(e); };
            _View.KeyPress += delegate (object sender, KeyPressEventArgs e) { OnKeyPress(e); };
            Controls.Add(_View);
            _Cols.Count = 10;
            _Rows.Count = 50;
        }

        #region events
        public event RowColEventHandler StartEdit;
        public event RowColEventHandler SetupEditor;
        public event EventHandler ChangeEdit;
        public event ValidateEditEventHandler ValidateEdit;
        public event RowColEventHandler LeaveEdit;
        public event RowColEventHandler AfterEdit;
        /// <summary>Raised when the drop-down of a cell's editor closes (the calendar of a date cell).</summary>
        public event RowColEventHandler ComboCloseUp;
        public event EventHandler SelChange;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        #endregion

        #region ISupportInitialize
        public void BeginInit() { }
        public void EndInit() { SyncShape(); }
        #endregion

        #region layout properties
        public RowCollection Rows { get { return _Rows; } }
        public ColumnCollection Cols { get { return _Cols; } }
        public CellStyleCollection Styles { get { return _Styles; } }

        private AllowMergingEnum _AllowMerging = AllowMergingEnum.None;
        public AllowMergingEnum AllowMerging
        {
            get { return _AllowMerging; }
            set { _AllowMerging = value; _View.Invalidate(); }
        }
        public AllowResizingEnum AllowResizing
        {
            get { return _View.AllowUserToResizeColumns ? AllowResizingEnum.Both : AllowResizingEnum.None; }
            set { _View.AllowUserToResizeColumns = _View.AllowUserToResizeRows = value == AllowResizingEnum.Both; }
        }
        private DrawModeEnum _DrawMode = DrawModeEnum.Normal;
        public DrawModeEnum DrawMode
        {
            get { return _DrawMode; }
            set { _DrawMode = value; _View.Invalidate(); }
        }
        public FocusRectEnum FocusRect { get; set; }
        private HighLightEnum _HighLight = HighLightEnum.Always;
        public HighLightEnum HighLight
        {
            get { return _HighLight; }
            set { _HighLight = value; _View.Invalidate(); }
        }
        public KeyActionEnum KeyActionTab
        {
            get { return _View.StandardTab ? KeyActionEnum.None : KeyActionEnum.MoveAcross; }
            set { _View.StandardTab = value == KeyActionEnum.None; }
        }
        private SelectionModeEnum _SelectionMode = SelectionModeEnum.Default;
        public SelectionModeEnum SelectionMode
        {
            get { return _SelectionMode; }
            set { _SelectionMode = value; _View.MultiSelect = value == SelectionModeEnum.Default; }
        }
        public ScrollBars ScrollBars
        {
            get { return _View.ScrollBars; }
            set { _View.ScrollBars = value; }
        }
        private bool _ExtendLastCol;
        /// <summary>The last column widens to fill the grid's width.</summary>
        public bool ExtendLastCol
        {
            get { return _ExtendLastCol; }
            set { _ExtendLastCol = value; SyncSizes(); }
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _View.BackgroundColor = BackColor;
            _View.DefaultCellStyle.BackColor = BackColor;
        }
        #endregion

        #region cells
        /// <summary>The value of a cell; in a bound grid, the bound property of the row's item.</summary>
        public object this[int row, int col]
        {
            get { return GetCellValue(row, col); }
            set { SetCellValue(row, col, value); }
        }

        public CellStyle GetCellStyle(int row, int col)
        {
            Row r = _Rows[row];
            r.EnsureColumns(_Cols.Count);
            return r.Styles[col];
        }

        /// <summary>The merged range that holds the cell, or the cell alone when it is in none (or merging is off).</summary>
        public CellRange GetMergedRange(int row, int col)
        {
            if (_AllowMerging != AllowMergingEnum.None)
                foreach (CellRange range in _MergedRanges)
                    if (range.Contains(row, col)) return range;
            return new CellRange(row, col, row, col);
        }

        /// <summary>The ranges of cells shown as one (while AllowMerging is Custom).</summary>
        public CellRangeCollection MergedRanges { get { return _MergedRanges; } }

        /// <summary>The smallest range that holds every selected cell (the current cell when none is selected).</summary>
        public CellRange Selection
        {
            get
            {
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = -1, c2 = -1;
                foreach (DataGridViewCell cell in _View.SelectedCells)
                {
                    r1 = Math.Min(r1, cell.RowIndex); r2 = Math.Max(r2, cell.RowIndex);
                    c1 = Math.Min(c1, cell.ColumnIndex); c2 = Math.Max(c2, cell.ColumnIndex);
                }
                if (r2 < 0) return new CellRange(Row, Col, Row, Col);
                return new CellRange(r1, c1, r2, c2);
            }
        }

        /// <summary>Moves the merged ranges when a row (rows true) or column is inserted (by 1) or removed (by -1) at index.</summary>
        internal void ShiftMergedRanges(bool rows, int index, int by)
        {
            for (int i = _MergedRanges.Count - 1; i >= 0; i--)
            {
                CellRange m = _MergedRanges[i];
                int lo = rows ? m.r1 : m.c1, hi = rows ? m.r2 : m.c2;
                if (by < 0 && lo == index && hi == index) { _MergedRanges.RemoveAt(i); continue; }
                if (lo > index || (by > 0 && lo == index)) lo += by;
                if (hi >= index) hi += by;
                m = rows ? new CellRange(lo, m.c1, hi, m.c2) : new CellRange(m.r1, lo, m.r2, hi);
                if (m.IsSingleCell) _MergedRanges.RemoveAt(i); else _MergedRanges[i] = m;
            }
        }

        /// <summary>Empties every cell, drops the cells' styles and the merged ranges; rows and columns stay.</summary>
        public void Clear()
        {
            foreach (Row row in _Rows.Items)
            {
                row.Data = new object[_Cols.Count];
                row.Styles = new CellStyle[_Cols.Count];
            }
            _MergedRanges.Clear();
            _View.Invalidate();
        }

        /// <summary>Widens or narrows each column to the widest text of its cells (merged cells aside).</summary>
        public void AutoSizeCols()
        {
            using (Graphics g = CreateGraphics())
                for (int c = 0; c < _Cols.Count; c++)
                {
                    int width = 0;
                    for (int r = 0; r < _Rows.Count; r++)
                    {
                        if (!GetMergedRange(r, c).IsSingleCell) continue;
                        width = Math.Max(width, TextRenderer.MeasureText(g, CellText(r, c), CellFont(r, c)).Width);
                    }
                    _Cols[c]._Width = Math.Max(width + 8, 16);
                }
            SyncSizes();
        }

        /// <summary>Sets each row's height to fit the text of its cells, wrapped at the columns' widths.</summary>
        public void AutoSizeRows()
        {
            using (Graphics g = CreateGraphics())
                for (int r = 0; r < _Rows.Count; r++)
                {
                    int height = (_Styles.Normal.Font ?? Font).Height;
                    for (int c = 0; c < _Cols.Count; c++)
                    {
                        if (!GetMergedRange(r, c).IsSingleCell) continue;
                        Font font = CellFont(r, c);
                        Size size = TextRenderer.MeasureText(g, CellText(r, c), font,
                            new Size(Math.Max(1, _Cols[c].WidthDisplay - 6), int.MaxValue), TextFormatFlags.WordBreak);
                        height = Math.Max(height, Math.Max(size.Height, font.Height));
                    }
                    _Rows[r]._Height = height + 4;
                }
            SyncSizes();
        }
        #endregion

        #region selection and mouse
        /// <summary>The grid focused hands the focus to its view, which takes the keys.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _View.Focus();
        }
        /// <summary>Row of the current cell, or -1.</summary>
        public int Row
        {
            get { return _View.CurrentCell == null ? -1 : _View.CurrentCell.RowIndex; }
            set { Select(value, Col < 0 ? _Cols.Fixed : Col); }
        }
        /// <summary>Column of the current cell, or -1.</summary>
        public int Col
        {
            get { return _View.CurrentCell == null ? -1 : _View.CurrentCell.ColumnIndex; }
            set { Select(Row < 0 ? _Rows.Fixed : Row, value); }
        }
        public void Select(int row, int col)
        {
            if (row < 0 || col < 0 || row >= _View.RowCount || col >= _View.ColumnCount) return;
            _View.CurrentCell = _View[col, row];
        }
        /// <summary>Row under the mouse, or -1.</summary>
        public int MouseRow { get { return _MouseRow; } }
        /// <summary>Column under the mouse, or -1.</summary>
        public int MouseCol { get { return _MouseCol; } }
        /// <summary>The cell under a point of the grid's client area.</summary>
        public HitTestInfo HitTest(int x, int y)
        {
            DataGridView.HitTestInfo info = _View.HitTest(x, y);
            return new HitTestInfo(info.RowIndex, info.ColumnIndex);
        }
        private void View_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = _View.HitTest(e.X, e.Y);
            _MouseRow = info.RowIndex;
            _MouseCol = info.ColumnIndex;
            OnMouseMove(e);
        }
        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            CurrencyManager currency = Currency;
            int position = Row - _Rows.Fixed;
            if (currency != null && position >= 0 && position < currency.Count && currency.Position != position)
                currency.Position = position;
        }
        #endregion

        #region values
        private object GetCellValue(int row, int col)
        {
            PropertyDescriptor property = BoundProperty(row, col);
            if (property != null) return property.GetValue(_List[row - _Rows.Fixed]);
            Row r = _Rows[row];
            r.EnsureColumns(_Cols.Count);
            object value = r.Data[col];
            // The last fixed row shows the columns' captions where it holds nothing else.
            if (value == null && row == _Rows.Fixed - 1 && col >= _Cols.Fixed)
                return _Cols[col].Caption ?? (IsBound ? _Cols[col].Name : null);
            return value;
        }

        private void SetCellValue(int row, int col, object value)
        {
            PropertyDescriptor property = BoundProperty(row, col);
            if (property != null)
                property.SetValue(_List[row - _Rows.Fixed], ConvertValue(value, property.PropertyType));
            else
            {
                Row r = _Rows[row];
                r.EnsureColumns(_Cols.Count);
                r.Data[col] = _Cols[col].DataType == null ? value : ConvertValue(value, _Cols[col].DataType);
            }
            InvalidateCell(row, col);
        }

        private Type TargetType(int row, int col)
        {
            PropertyDescriptor property = BoundProperty(row, col);
            return property != null ? property.PropertyType : _Cols[col].DataType;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (type == null || type == typeof(object)) return value;
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string && (string)value == "" && plain != typeof(string)))
                return type.IsValueType && plain == type ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string) return TypeDescriptor.GetConverter(plain).ConvertFromString(null, CultureInfo.CurrentCulture, (string)value);
            if (plain == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, plain, CultureInfo.CurrentCulture);
        }

        private string CellText(int row, int col)
        {
            object value = GetCellValue(row, col);
            if (value == null) return "";
            string format = _Cols[col].Format;
            if (!string.IsNullOrEmpty(format) && value is IFormattable) return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private bool IsFixed(int row, int col)
        {
            return row < _Rows.Fixed || col < _Cols.Fixed;
        }

        private bool CanEdit(int row, int col)
        {
            if (IsFixed(row, col) || !_Cols[col].AllowEditing) return false;
            PropertyDescriptor property = BoundProperty(row, col);
            return property == null ? !IsBound : !property.IsReadOnly;
        }
        #endregion

        #region styles
        /// <summary>The style a cell is drawn with: its own, else the Fixed or Normal style; unset parts come from Normal, then the grid.</summary>
        private CellStyle EffectiveStyle(int row, int col)
        {
            CellStyle own = GetCellStyle(row, col);
            CellStyle baseStyle = IsFixed(row, col) ? _Styles.Fixed : _Styles.Normal;
            CellStyle style = new CellStyle(own != null ? own.Name : baseStyle.Name);
            CellStyle first = own ?? baseStyle;
            style.BackColor = Pick(first.BackColor, baseStyle.BackColor, _Styles.Normal.BackColor, BackColor);
            style.ForeColor = Pick(first.ForeColor, baseStyle.ForeColor, _Styles.Normal.ForeColor, ForeColor);
            style.Font = first.Font ?? baseStyle.Font ?? _Styles.Normal.Font ?? Font;
            style.TextAlign = first.TextAlign;
            style.WordWrap = first.WordWrap;
            return style;
        }

        private static Color Pick(params Color[] colors)
        {
            foreach (Color color in colors) if (!color.IsEmpty) return color;
            return Color.Empty;
        }

        private Font CellFont(int row, int col)
        {
            return EffectiveStyle(row, col).Font;
        }

        private static DataGridViewContentAlignment Alignment(TextAlignEnum align)
        {
            switch (align)
            {
                case TextAlignEnum.LeftTop: return DataGridViewContentAlignment.TopLeft;
                case TextAlignEnum.LeftBottom: return DataGridViewContentAlignment.BottomLeft;
                case TextAlignEnum.CenterTop: return DataGridViewContentAlignment.TopCenter;
                case TextAlignEnum.CenterCenter: return DataGridViewContentAlignment.MiddleCenter;
                case TextAlignEnum.CenterBottom: return DataGridViewContentAlignment.BottomCenter;
                case TextAlignEnum.RightTop: return DataGridViewContentAlignment.TopRight;
                case TextAlignEnum.RightCenter: return DataGridViewContentAlignment.MiddleRight;
                case TextAlignEnum.RightBottom: return DataGridViewContentAlignment.BottomRight;
                default: return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        private static TextFormatFlags TextFlags(TextAlignEnum align, bool wrap)
        {
            TextFormatFlags flags = TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            DataGridViewContentAlignment a = Alignment(align);
            if ((a & (DataGridViewContentAlignment.TopCenter | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.BottomCenter)) != 0) flags |= TextFormatFlags.HorizontalCenter;
            if ((a & (DataGridViewContentAlignment.TopRight | DataGridViewContentAlignment.MiddleRight | DataGridViewContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Right;
            if ((a & (DataGridViewContentAlignment.MiddleLeft | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.MiddleRight)) != 0) flags |= TextFormatFlags.VerticalCenter;
            if ((a & (DataGridViewContentAlignment.BottomLeft | DataGridViewContentAlignment.BottomCenter | DataGridViewContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Bottom;
            return flags;
        }
        #endregion

        #region view
        private bool ShowSelection { get { return _HighLight == HighLightEnum.Always || _View.ContainsFocus; } }

        private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < _Rows.Count && e.ColumnIndex < _Cols.Count) e.Value = GetCellValue(e.RowIndex, e.ColumnIndex);
        }

        private void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            SetCellValue(e.RowIndex, e.ColumnIndex, e.Value);
            _Pushed = true;
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanEdit(e.RowIndex, e.ColumnIndex)) { e.Cancel = true; return; }
            RowColEventArgs args = new RowColEventArgs(e.RowIndex, e.ColumnIndex);
            if (StartEdit != null) StartEdit(this, args);
            e.Cancel = args.Cancel;
            _Pushed = false;
        }

        private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (_Editor != null) _Editor.TextChanged -= Editor_TextChanged;
            _Editor = e.Control;
            _Editor.TextChanged += Editor_TextChanged;
            if (SetupEditor != null) SetupEditor(this, new RowColEventArgs(Row, Col));
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (ChangeEdit != null && _View.IsCurrentCellInEditMode) ChangeEdit(this, EventArgs.Empty);
        }

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!_View.IsCurrentCellInEditMode) return;
            string text = Convert.ToString(e.FormattedValue, CultureInfo.CurrentCulture);
            try { ConvertValue(text, TargetType(e.RowIndex, e.ColumnIndex)); }
            catch (Exception) { e.Cancel = true; return; } // text that is no value of the cell's type keeps the editor open
            ValidateEditEventArgs args = new ValidateEditEventArgs(e.RowIndex, e.ColumnIndex, text);
            if (ValidateEdit != null) ValidateEdit(this, args);
            e.Cancel = args.Cancel;
        }

        private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_Editor != null) { _Editor.TextChanged -= Editor_TextChanged; _Editor = null; }
            RowColEventArgs args = new RowColEventArgs(e.RowIndex, e.ColumnIndex);
            if (LeaveEdit != null) LeaveEdit(this, args);
            if (_Pushed && AfterEdit != null) AfterEdit(this, args);
            _Pushed = false;
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _Rows.Count || e.ColumnIndex >= _Cols.Count) return;
            CellStyle style = EffectiveStyle(e.RowIndex, e.ColumnIndex);
            e.CellStyle.BackColor = style.BackColor;
            e.CellStyle.ForeColor = style.ForeColor;
            e.CellStyle.Font = style.Font;
            e.CellStyle.Alignment = Alignment(style.TextAlign);
            e.CellStyle.WrapMode = style.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
            if (IsFixed(e.RowIndex, e.ColumnIndex) || !ShowSelection)
            {
                e.CellStyle.SelectionBackColor = style.BackColor;
                e.CellStyle.SelectionForeColor = style.ForeColor;
            }
            if (e.Value != null)
            {
                e.Value = CellText(e.RowIndex, e.ColumnIndex);
                e.FormattingApplied = true;
            }
        }

        /// <summary>Draws merged ranges as one cell, and hands cells to OwnerDrawCell in OwnerDraw mode.</summary>
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            int row = e.RowIndex, col = e.ColumnIndex;
            if (row < 0 || col < 0 || row >= _Rows.Count || col >= _Cols.Count) return;
            CellRange range = GetMergedRange(row, col);
            Rectangle bounds = e.CellBounds;
            for (int c = range.c1; c < col; c++) if (_View.Columns[c].Visible) bounds.X -= _View.Columns[c].Width;
            for (int r = range.r1; r < row; r++) bounds.Y -= _View.Rows[r].Height;
            bounds.Width = 0; bounds.Height = 0;
            for (int c = range.c1; c <= range.c2; c++) if (_View.Columns[c].Visible) bounds.Width += _View.Columns[c].Width;
            for (int r = range.r1; r <= range.r2; r++) bounds.Height += _View.Rows[r].Height;
            CellStyle style = EffectiveStyle(range.r1, range.c1);
            string text = CellText(range.r1, range.c1);
            bool custom = false;
            if (_DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(e.Graphics, range.r1, range.c1, bounds, text, style);
                OwnerDrawCell(this, args);
                if (args.Handled) { e.Handled = true; return; }
                custom = args.Text != text || args.Style != style;
                text = args.Text; style = args.Style ?? style;
            }
            if (range.IsSingleCell && !custom) return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0 && ShowSelection && !IsFixed(row, col);
            Graphics g = e.Graphics;
            Region clip = g.Clip;
            g.SetClip(e.CellBounds);
            using (Brush back = new SolidBrush(selected ? _View.DefaultCellStyle.SelectionBackColor : style.BackColor))
                g.FillRectangle(back, bounds);
            Rectangle textBounds = new Rectangle(bounds.X + 2, bounds.Y + 1, Math.Max(0, bounds.Width - 5), Math.Max(0, bounds.Height - 3));
            TextRenderer.DrawText(g, text, style.Font, textBounds, selected ? _View.DefaultCellStyle.SelectionForeColor : style.ForeColor, TextFlags(style.TextAlign, style.WordWrap || !range.IsSingleCell));
            using (Pen line = new Pen(_View.GridColor))
            {
                g.DrawLine(line, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(line, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }
            g.Clip = clip;
            e.Handled = true;
        }

        private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!_Syncing && e.Column.Index < _Cols.Count && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                _Cols[e.Column.Index]._Width = e.Column.Width;
        }

        private void View_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            if (!_Syncing && e.Row.Index >= 0 && e.Row.Index < _Rows.Count) _Rows[e.Row.Index]._Height = e.Row.Height;
        }

        private void InvalidateCell(int row, int col)
        {
            CellRange range = GetMergedRange(row, col);
            if (range.IsSingleCell && row < _View.RowCount && col < _View.ColumnCount) _View.InvalidateCell(col, row);
            else _View.Invalidate();
        }

        /// <summary>Gives the view as many rows and columns as the grid has.</summary>
        internal void SyncShape()
        {
            if (_View == null || _Rows == null || _Cols == null) return;
            _Syncing = true;
            try
            {
                if (_View.IsCurrentCellInEditMode) _View.CancelEdit();
                while (_View.ColumnCount < _Cols.Count)
                    _View.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable, MinimumWidth = 2, CellTemplate = new GridCell() });
                int rows = _Cols.Count == 0 ? 0 : _Rows.Count;
                if (_View.RowCount > rows) _View.RowCount = rows;
                while (_View.ColumnCount > _Cols.Count) _View.Columns.RemoveAt(_View.ColumnCount - 1);
                if (_View.RowCount < rows) _View.RowCount = rows;
                foreach (Row row in _Rows.Items) row.EnsureColumns(_Cols.Count);
            }
            finally { _Syncing = false; }
            SyncSizes();
        }

        /// <summary>Gives the view the grid's row heights, column widths, visible and fixed columns and rows.</summary>
        internal void SyncSizes()
        {
            if (_View == null || _Rows == null || _Cols == null) return;
            _Syncing = true;
            try
            {
                int last = -1;
                for (int c = 0; c < _View.ColumnCount && c < _Cols.Count; c++)
                {
                    DataGridViewColumn view = _View.Columns[c];
                    Column column = _Cols[c];
                    view.Visible = column.Visible;
                    view.Frozen = c < _Cols.Fixed;
                    view.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    view.Width = Math.Max(2, column.WidthDisplay);
                    if (column.Visible) last = c;
                }
                if (_ExtendLastCol && last >= 0) _View.Columns[last].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _View.RowTemplate.MinimumHeight = 2;
                _View.RowTemplate.Height = Math.Max(2, _Rows.DefaultSize);
                for (int r = 0; r < _View.RowCount && r < _Rows.Count; r++)
                {
                    DataGridViewRow view = _View.Rows[r];
                    view.MinimumHeight = 2;
                    view.Height = Math.Max(2, _Rows[r].HeightDisplay);
                    view.Frozen = r < _Rows.Fixed;
                }
            }
            finally { _Syncing = false; }
            _View.Invalidate();
        }

        /// <summary>The DataGridView that shows the grid, drawn without flicker.</summary>
        private class GridView : DataGridView
        {
            public GridView() { DoubleBuffered = true; }
        }
        #endregion
    }
}
