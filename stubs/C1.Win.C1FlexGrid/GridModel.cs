// Stand-in for the C1FlexGrid grid library (C1.Win.C1FlexGrid), which no registry serves.
// Written from its callers: WELDAZA dlgApproveProcedure (a grid bound to a list, edited in place),
// Jaldalin.Controls.Library ObvolorFlexGrid and BorderSelectionPanel (a grid of text cells with merged ranges, read from
// and written to XML), WELDAZA frmVersionsProperties and dlgExportImport and Jaldalin.Print.Library PDFChronologyReport
// (which read that XML). This file holds the grid's model: rows, columns, cell ranges, cell
// styles, the grid enums and the event arguments. C1FlexGrid.cs holds the control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>None: no cells merge. Custom: the ranges in MergedRanges show as one cell.</summary>
    public enum AllowMergingEnum { None, Custom }
    /// <summary>None: sizes are fixed. Both: the user can drag row heights and column widths.</summary>
    public enum AllowResizingEnum { None, Both }
    /// <summary>Normal: the grid draws its cells. OwnerDraw: OwnerDrawCell is raised for each cell first.</summary>
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { None, Solid }
    /// <summary>Always: the selection is shown always. WithFocus: only while the grid has the focus.</summary>
    public enum HighLightEnum { Always, WithFocus }
    /// <summary>None: the Tab key leaves the grid. MoveAcross: it moves to the next cell of the row, then the next row.</summary>
    public enum KeyActionEnum { None, MoveAcross }
    /// <summary>Default: a range of cells can be selected. Cell: one cell at a time.</summary>
    public enum SelectionModeEnum { Default, Cell }
    public enum TextAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom }

    /// <summary>A block of cells from (r1, c1) to (r2, c2), both corners included.</summary>
    public struct CellRange
    {
        public int r1, c1, r2, c2;
        public CellRange(int row1, int col1, int row2, int col2)
        {
            r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2);
            c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2);
        }
        public bool IsSingleCell { get { return r1 == r2 && c1 == c2; } }
        public bool Contains(int row, int col) { return row >= r1 && row <= r2 && col >= c1 && col <= c2; }
        public override string ToString() { return string.Format("{0},{1},{2},{3}", r1, c1, r2, c2); }
    }

    public class CellRangeCollection : List<CellRange>
    {
    }

    /// <summary>How a cell looks: colours, font, alignment, wrapping. Unset values come from the grid.</summary>
    public class CellStyle
    {
        internal CellStyle(string name) { _Name = name; TextAlign = TextAlignEnum.LeftCenter; }
        private readonly string _Name;
        public string Name { get { return _Name; } }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public TextAlignEnum TextAlign { get; set; }
        public bool WordWrap { get; set; }
    }

    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _Styles = new Dictionary<string, CellStyle>();
        internal CellStyleCollection()
        {
            Normal = Add("Normal");
            Fixed = Add("Fixed");
            Fixed.BackColor = SystemColors.Control;
        }
        public CellStyle Normal { get; private set; }
        public CellStyle Fixed { get; private set; }
        public CellStyle this[string name]
        {
            get { CellStyle style; return _Styles.TryGetValue(name, out style) ? style : null; }
        }
        /// <summary>The style of that name, made if it is not there yet.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style = this[name];
            if (style == null) _Styles[name] = style = new CellStyle(name);
            return style;
        }
        internal IEnumerable<CellStyle> All { get { return _Styles.Values; } }
    }

    public class Row
    {
        internal Row(RowCollection owner) { _Owner = owner; }
        private readonly RowCollection _Owner;
        internal object[] Data = new object[0];
        internal CellStyle[] Styles = new CellStyle[0];
        internal int _Height = -1;
        public int HeightDisplay { get { return _Height < 0 ? _Owner.DefaultSize : _Height; } }
        /// <summary>The row's own height, or -1 for the default one.</summary>
        public int Height { get { return _Height; } set { _Height = value; _Owner.Grid.SyncSizes(); } }
        internal void InsertColumn(int index)
        {
            EnsureColumns(index);
            var data = new List<object>(Data); data.Insert(index, null); Data = data.ToArray();
            var styles = new List<CellStyle>(Styles); styles.Insert(index, null); Styles = styles.ToArray();
        }
        internal void RemoveColumn(int index)
        {
            if (index < Data.Length) { var data = new List<object>(Data); data.RemoveAt(index); Data = data.ToArray(); }
            if (index < Styles.Length) { var styles = new List<CellStyle>(Styles); styles.RemoveAt(index); Styles = styles.ToArray(); }
        }
        internal void EnsureColumns(int count)
        {
            if (Data.Length < count) Array.Resize(ref Data, count);
            if (Styles.Length < count) Array.Resize(ref Styles, count);
        }
    }

    public class Column
    {
        internal Column(ColumnCollection owner) { _Owner = owner; AllowEditing = true; Visible = true; }
        private readonly ColumnCollection _Owner;
        internal int _Width = -1;
        public int WidthDisplay { get { return _Width < 0 ? _Owner.DefaultSize : _Width; } }
        /// <summary>The column's name; in a bound grid, the property of the list's items that it shows.</summary>
        public string Name { get; set; }
        public string Caption { get; set; }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public bool AllowEditing { get; set; }
        public bool Visible { get; set; }
    }

    public abstract class RowColCollection<T> where T : class
    {
        internal readonly List<T> Items = new List<T>();
        internal C1FlexGrid Grid;
        private int _Fixed;
        private int _DefaultSize;
        internal RowColCollection(C1FlexGrid grid, int fixedCount, int defaultSize)
        {
            Grid = grid; _Fixed = fixedCount; _DefaultSize = defaultSize;
        }
        protected abstract T NewItem();
        public T this[int index] { get { return Items[index]; } }
        public virtual int Count
        {
            get { return Items.Count; }
            set
            {
                value = Math.Max(0, value);
                while (Items.Count < value) Items.Add(NewItem());
                if (Items.Count > value) Items.RemoveRange(value, Items.Count - value);
                if (_Fixed > value) _Fixed = value;
                Grid.SyncShape();
            }
        }
        /// <summary>Puts a new empty row (column) at index; the merged ranges move with the cells.</summary>
        public T Insert(int index)
        {
            T item = NewItem();
            Items.Insert(index, item);
            Changed(index, 1);
            Grid.ShiftMergedRanges(this is RowCollection, index, 1);
            Grid.SyncShape();
            return item;
        }
        /// <summary>Takes out the row (column) at index with its cells; the merged ranges move with the cells.</summary>
        public void Remove(int index)
        {
            Items.RemoveAt(index);
            Changed(index, -1);
            if (_Fixed > Items.Count) _Fixed = Items.Count;
            Grid.ShiftMergedRanges(this is RowCollection, index, -1);
            Grid.SyncShape();
        }
        internal virtual void Changed(int index, int by) { }
        /// <summary>How many of the first rows (columns) are headers: not scrolled, not edited.</summary>
        public int Fixed
        {
            get { return _Fixed; }
            set { _Fixed = Math.Max(0, value); if (Count < _Fixed) Count = _Fixed; else Grid.SyncShape(); }
        }
        public int DefaultSize
        {
            get { return _DefaultSize; }
            set { _DefaultSize = Math.Max(1, value); Grid.SyncSizes(); }
        }
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid, 1, 17) { }
        protected override Row NewItem() { return new Row(this); }
        /// <summary>In a bound grid the list sets the count of rows below the fixed ones.</summary>
        public override int Count
        {
            get { return base.Count; }
            set { if (!Grid.IsBound || Grid.Binding) base.Count = value; }
        }
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid, 1, 60) { }
        protected override Column NewItem() { return new Column(this); }
        internal override void Changed(int index, int by)
        {
            foreach (Row row in Grid.Rows.Items)
                if (by > 0) row.InsertColumn(index); else row.RemoveColumn(index);
        }
    }

    public class HitTestInfo
    {
        internal HitTestInfo(int row, int column) { _Row = row; _Column = column; }
        private readonly int _Row, _Column;
        /// <summary>The row under the point, or -1.</summary>
        public int Row { get { return _Row; } }
        /// <summary>The column under the point, or -1.</summary>
        public int Column { get { return _Column; } }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
        /// <summary>Set by a handler of StartEdit to keep the cell from being edited.</summary>
        public bool Cancel { get; set; }
    }

    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public class ValidateEditEventArgs : RowColEventArgs
    {
        public ValidateEditEventArgs(int row, int col, string editorText) : base(row, col) { EditorText = editorText; }
        /// <summary>The text in the editor, not yet stored in the cell.</summary>
        public string EditorText { get; private set; }
    }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    /// <summary>Raised before a cell is drawn while DrawMode is OwnerDraw. A handler may change the text or style the grid draws, or draw the cell itself and set Handled.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        internal OwnerDrawCellEventArgs(Graphics graphics, int row, int col, Rectangle bounds, string text, CellStyle style)
        {
            Graphics = graphics; Row = row; Col = col; Bounds = bounds; Text = text; Style = style;
        }
        public Graphics Graphics { get; private set; }
        public int Row { get; private set; }
        public int Col { get; private set; }
        public Rectangle Bounds { get; private set; }
        public string Text { get; set; }
        public CellStyle Style { get; set; }
        public bool Handled { get; set; }
    }
}
