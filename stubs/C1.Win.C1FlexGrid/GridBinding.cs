// Stand-in for the C1FlexGrid grid control (C1.Win.C1FlexGrid); see GridModel.cs. This part binds
// the grid to a list (DataSource) and reads and writes ColumnInfo, the designer's description of
// the columns.
//
// ColumnInfo: "<count>,<fixed>,<unused>,<unused>,<unused>,<default width>,Columns:" followed by
// one entry per described column, separated by tabs:
//   <index>{Name:"RevNumber";Caption:"Rev";DataType:System.String;Format:"d";Width:80;Visible:False;AllowEditing:False;}
// Every key is optional; a column not described keeps its defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        private object _DataSource;
        private IList _List;
        private IBindingList _BindingList;
        private PropertyDescriptorCollection _Properties;
        internal bool Binding;

        internal bool IsBound { get { return _List != null; } }

        private bool _AutoGenerateColumns = true;
        /// <summary>When true, binding makes one column for each property of the list's items.</summary>
        public bool AutoGenerateColumns
        {
            get { return _AutoGenerateColumns; }
            set { _AutoGenerateColumns = value; }
        }

        /// <summary>A list (or a BindingSource, DataTable ...) whose items are the grid's rows below the fixed ones.</summary>
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_BindingList != null) _BindingList.ListChanged -= List_ListChanged;
                _DataSource = value;
                _List = value == null ? null : ListBindingHelper.GetList(value) as IList;
                _BindingList = _List as IBindingList;
                if (_BindingList != null) _BindingList.ListChanged += List_ListChanged;
                ReadProperties();
                RebindRows();
            }
        }

        private CurrencyManager Currency
        {
            get
            {
                if (_DataSource == null || BindingContext == null) return null;
                return BindingContext[_DataSource] as CurrencyManager;
            }
        }

        private void ReadProperties()
        {
            _Properties = _DataSource == null ? null : ListBindingHelper.GetListItemProperties(_DataSource);
            if (!_AutoGenerateColumns || _Properties == null) return;
            List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in _Properties)
                if (property.IsBrowsable) shown.Add(property);
            _Cols.Count = _Cols.Fixed + shown.Count;
            for (int i = 0; i < shown.Count; i++)
            {
                Column column = _Cols[_Cols.Fixed + i];
                column.Name = shown[i].Name;
                column.Caption = shown[i].DisplayName;
                column.DataType = shown[i].PropertyType;
            }
        }

        private void RebindRows()
        {
            Binding = true;
            try { _Rows.Count = _Rows.Fixed + (_List == null ? 0 : _List.Count); }
            finally { Binding = false; }
            _View.Invalidate();
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    if (e.NewIndex >= 0 && e.NewIndex + _Rows.Fixed < _View.RowCount) _View.InvalidateRow(e.NewIndex + _Rows.Fixed);
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                    ReadProperties();
                    _View.Invalidate();
                    break;
                default:
                    if (e.ListChangedType == ListChangedType.Reset) ReadProperties();
                    RebindRows();
                    break;
            }
        }

        /// <summary>The item property a cell shows: the one named by its column, for rows below the fixed ones.</summary>
        private PropertyDescriptor BoundProperty(int row, int col)
        {
            if (_List == null || _Properties == null || row < _Rows.Fixed || row - _Rows.Fixed >= _List.Count) return null;
            string name = _Cols[col].Name;
            return string.IsNullOrEmpty(name) ? null : _Properties.Find(name, true);
        }

        /// <summary>The columns' count, fixed count, default width and each column's settings (see the top of this file).</summary>
        public string ColumnInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},0,0,0,{2},Columns:", _Cols.Count, _Cols.Fixed, _Cols.DefaultSize);
                for (int c = 0; c < _Cols.Count; c++)
                {
                    Column column = _Cols[c];
                    StringBuilder entry = new StringBuilder();
                    if (column.Name != null) entry.AppendFormat("Name:\"{0}\";", column.Name);
                    if (column.Caption != null) entry.AppendFormat("Caption:\"{0}\";", column.Caption);
                    if (column.DataType != null) entry.AppendFormat("DataType:{0};", column.DataType.FullName);
                    if (column.Format != null) entry.AppendFormat("Format:\"{0}\";", column.Format);
                    if (column._Width >= 0) entry.AppendFormat(CultureInfo.InvariantCulture, "Width:{0};", column._Width);
                    if (!column.Visible) entry.Append("Visible:False;");
                    if (!column.AllowEditing) entry.Append("AllowEditing:False;");
                    if (entry.Length > 0) sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{{{1}}}\t", c, entry);
                }
                return sb.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                int split = value.IndexOf("Columns:", StringComparison.Ordinal);
                string[] head = (split < 0 ? value : value.Substring(0, split)).Split(',');
                int number;
                if (head.Length > 0 && int.TryParse(head[0].Trim(), out number)) _Cols.Count = number;
                if (head.Length > 1 && int.TryParse(head[1].Trim(), out number)) _Cols.Fixed = number;
                if (head.Length > 5 && int.TryParse(head[5].Trim(), out number) && number > 0) _Cols.DefaultSize = number;
                if (split < 0) return;
                foreach (string item in value.Substring(split + "Columns:".Length).Split('\t'))
                {
                    int open = item.IndexOf('{');
                    int close = item.LastIndexOf('}');
                    if (open < 0 || close < open || !int.TryParse(item.Substring(0, open).Trim(), out number)) continue;
                    if (number >= _Cols.Count) _Cols.Count = number + 1;
                    Column column = _Cols[number];
                    foreach (KeyValuePair<string, string> setting in Settings(item.Substring(open + 1, close - open - 1)))
                        ApplyColumnSetting(column, setting.Key, setting.Value);
                }
                SyncSizes();
            }
        }

        private static void ApplyColumnSetting(Column column, string key, string value)
        {
            switch (key)
            {
                case "Name": column.Name = value; break;
                case "Caption": column.Caption = value; break;
                case "Format": column.Format = value; break;
                case "DataType": column.DataType = FindType(value); break;
                case "Width": int width; if (int.TryParse(value, out width)) column._Width = width; break;
                case "Visible": column.Visible = !string.Equals(value, "False", StringComparison.OrdinalIgnoreCase); break;
                case "AllowEditing": column.AllowEditing = !string.Equals(value, "False", StringComparison.OrdinalIgnoreCase); break;
            }
        }

        internal static Type FindType(string name)
        {
            Type type = Type.GetType(name);
            if (type != null) return type;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = assembly.GetType(name)) != null) return type;
            return null;
        }

        /// <summary>Splits "Key:value;Key:\"quoted; value\";" into its pairs.</summary>
        private static IEnumerable<KeyValuePair<string, string>> Settings(string body)
        {
            int i = 0;
            while (i < body.Length)
            {
                int colon = body.IndexOf(':', i);
                if (colon < 0) yield break;
                string key = body.Substring(i, colon - i).Trim();
                i = colon + 1;
                string value;
                if (i < body.Length && body[i] == '"')
                {
                    int end = body.IndexOf('"', i + 1);
                    if (end < 0) end = body.Length;
                    value = body.Substring(i + 1, end - i - 1);
                    i = end + 1;
                    int semi = body.IndexOf(';', Math.Min(i, body.Length));
                    i = semi < 0 ? body.Length : semi + 1;
                }
                else
                {
                    int semi = body.IndexOf(';', i);
                    if (semi < 0) semi = body.Length;
                    value = body.Substring(i, semi - i).Trim();
                    i = semi + 1;
                }
                yield return new KeyValuePair<string, string>(key, value);
            }
        }
    }
}
