// Stand-in for the C1FlexGrid grid control (C1.Win.C1FlexGrid); see GridModel.cs. This part edits
// the cells that hold dates (a column whose DataType, or bound property, is DateTime) with a date
// picker whose calendar drops down; when the calendar closes, the grid raises ComboCloseUp, as the
// approval dialog's date column expects. Other cells are edited in a text box.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        internal bool IsDateCell(int row, int col)
        {
            if (row < 0 || col < 0 || row >= _Rows.Count || col >= _Cols.Count) return false;
            Type type = TargetType(row, col);
            return type != null && (Nullable.GetUnderlyingType(type) ?? type) == typeof(DateTime);
        }

        internal void OnComboCloseUp(int row, int col)
        {
            if (ComboCloseUp != null) ComboCloseUp(this, new RowColEventArgs(row, col));
        }

        /// <summary>The view's cell: a text cell that is edited with the date picker where it holds a date.</summary>
        private class GridCell : DataGridViewTextBoxCell
        {
            private static readonly bool RunningOnMono = Type.GetType("Mono.Runtime") != null;

            private C1FlexGrid Grid { get { return DataGridView == null ? null : (C1FlexGrid)DataGridView.Parent; } }

            public override Type EditType
            {
                get
                {
                    // a cell of a shared row has no index of its own: the one being edited is the current cell
                    int row = RowIndex >= 0 || DataGridView == null ? RowIndex : DataGridView.CurrentCellAddress.Y;
                    return Grid != null && Grid.IsDateCell(row, ColumnIndex) ? typeof(DateEditingControl) : base.EditType;
                }
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                DateEditingControl picker = DataGridView.EditingControl as DateEditingControl;
                // Mono's text cell puts its own text box in place of the editing control, so a date
                // cell there leaves it out; on .NET the text cell only sets up a text box it finds.
                if (picker == null || !RunningOnMono) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                if (picker == null) return;
                object value = Grid.GetCellValue(rowIndex, ColumnIndex);
                picker.Value = value is DateTime && (DateTime)value >= picker.MinDate && (DateTime)value <= picker.MaxDate ? (DateTime)value : DateTime.Today;
                picker.EditingControlValueChanged = false;
            }
        }

        private class DateEditingControl : DateTimePicker, IDataGridViewEditingControl
        {
            public DateEditingControl() { Format = DateTimePickerFormat.Short; }

            public DataGridView EditingControlDataGridView { get; set; }
            public int EditingControlRowIndex { get; set; }
            public bool EditingControlValueChanged { get; set; }
            public Cursor EditingPanelCursor { get { return base.Cursor; } }
            public bool RepositionEditingControlOnValueChange { get { return false; } }

            public object EditingControlFormattedValue
            {
                get { return Value.ToShortDateString(); }
                set
                {
                    DateTime date;
                    if (value is string && DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) Value = date;
                }
            }

            public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return EditingControlFormattedValue; }

            public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style)
            {
                Font = style.Font;
                CalendarForeColor = style.ForeColor;
            }

            public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
            {
                switch (key & Keys.KeyCode)
                {
                    case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                    case Keys.Home: case Keys.End: case Keys.PageDown: case Keys.PageUp:
                        return true;
                    default:
                        return !dataGridViewWantsInputKey;
                }
            }

            public void PrepareEditingControlForEdit(bool selectAll) { }

            protected override void OnValueChanged(EventArgs e)
            {
                base.OnValueChanged(e);
                EditingControlValueChanged = true;
                if (EditingControlDataGridView != null) EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }

            protected override void OnCloseUp(EventArgs e)
            {
                base.OnCloseUp(e);
                DataGridView view = EditingControlDataGridView;
                if (view == null || view.CurrentCell == null) return;
                ((C1FlexGrid)view.Parent).OnComboCloseUp(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex);
            }
        }
    }
}
