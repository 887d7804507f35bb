// Stand-in for the C1FlexGrid grid control (C1.Win.C1FlexGrid); see GridModel.cs. This part writes
// the grid to XML and reads it back: the form in which the program stores a table (Grid.Data) and
// which its readers query by path (C1FlexGrid/Control/IsRoTable, C1FlexGrid/ColumnInfo/Count,
// C1FlexGrid/Cells/Cell/Data):
//   <C1FlexGrid>
//     <Control><Font>..</Font><AllowMerging>..</AllowMerging><ExtendLastCol>..</ExtendLastCol>
//              (and every simple read-write property that a class derived from the grid adds)</Control>
//     <ColumnInfo><Count/><Fixed/><DefaultSize/><Column Index=".."><Width/><Name/><Caption/><DataType/><Format/><Visible/><AllowEditing/></Column></ColumnInfo>
//     <RowInfo><Count/><Fixed/><DefaultSize/><Row Index=".."><Height/></Row></RowInfo>
//     <Styles><Style Name="..">BackColor:..;ForeColor:..;Font:..;TextAlign:..;WordWrap:..;</Style></Styles>
//     <MergedRanges><Range>r1,c1,r2,c2</Range></MergedRanges>
//     <Cells><Cell Row=".." Col=".." Style=".." DataType=".."><Data>..</Data></Cell></Cells>
//   </C1FlexGrid>
// Values are written in the invariant culture; a cell's DataType is written when it is no string.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        public void WriteXml(TextWriter writer)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(writer, settings))
            {
                w.WriteStartElement("C1FlexGrid");
                w.WriteStartElement("Control");
                foreach (PropertyInfo property in SavedProperties())
                {
                    object value = property.GetValue(this, null);
                    if (value != null) w.WriteElementString(property.Name, ToText(value));
                }
                w.WriteEndElement();

                w.WriteStartElement("ColumnInfo");
                WriteCounts(w, _Cols.Count, _Cols.Fixed, _Cols.DefaultSize);
                for (int c = 0; c < _Cols.Count; c++)
                {
                    Column column = _Cols[c];
                    w.WriteStartElement("Column");
                    w.WriteAttributeString("Index", ToText(c));
                    w.WriteElementString("Width", ToText(column._Width));
                    if (column.Name != null) w.WriteElementString("Name", column.Name);
                    if (column.Caption != null) w.WriteElementString("Caption", column.Caption);
                    if (column.DataType != null) w.WriteElementString("DataType", column.DataType.FullName);
                    if (column.Format != null) w.WriteElementString("Format", column.Format);
                    if (!column.Visible) w.WriteElementString("Visible", "False");
                    if (!column.AllowEditing) w.WriteElementString("AllowEditing", "False");
                    w.WriteEndElement();
                }
                w.WriteEndElement();

                w.WriteStartElement("RowInfo");
                WriteCounts(w, _Rows.Count, _Rows.Fixed, _Rows.DefaultSize);
                for (int r = 0; r < _Rows.Count; r++)
                {
                    if (_Rows[r]._Height < 0) continue;
                    w.WriteStartElement("Row");
                    w.WriteAttributeString("Index", ToText(r));
                    w.WriteElementString("Height", ToText(_Rows[r]._Height));
                    w.WriteEndElement();
                }
                w.WriteEndElement();

                w.WriteStartElement("Styles");
                foreach (CellStyle style in _Styles.All)
                {
                    w.WriteStartElement("Style");
                    w.WriteAttributeString("Name", style.Name);
                    w.WriteString(StyleDefinition(style));
                    w.WriteEndElement();
                }
                w.WriteEndElement();

                w.WriteStartElement("MergedRanges");
                foreach (CellRange range in _MergedRanges) w.WriteElementString("Range", range.ToString());
                w.WriteEndElement();

                w.WriteStartElement("Cells");
                for (int r = 0; r < _Rows.Count; r++)
                    for (int c = 0; c < _Cols.Count; c++)
                    {
                        Row row = _Rows[r];
                        row.EnsureColumns(_Cols.Count);
                        object data = BoundProperty(r, c) != null ? GetCellValue(r, c) : row.Data[c];
                        CellStyle style = row.Styles[c];
                        if (data == null && style == null) continue;
                        w.WriteStartElement("Cell");
                        w.WriteAttributeString("Row", ToText(r));
                        w.WriteAttributeString("Col", ToText(c));
                        if (style != null) w.WriteAttributeString("Style", style.Name);
                        if (data != null && !(data is string)) w.WriteAttributeString("DataType", data.GetType().FullName);
                        if (data != null) w.WriteElementString("Data", ToText(data));
                        w.WriteEndElement();
                    }
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        /// <summary>Replaces the grid's layout, styles, merged ranges and cells by those of the XML that WriteXml wrote.</summary>
        public void ReadXml(TextReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(reader);
            XmlElement root = doc.DocumentElement;

            XmlNode control = root.SelectSingleNode("Control");
            if (control != null)
                foreach (PropertyInfo property in SavedProperties())
                {
                    XmlNode node = control.SelectSingleNode(property.Name);
                    if (node == null) continue;
                    try { property.SetValue(this, FromText(node.InnerText, property.PropertyType), null); }
                    catch (Exception) { } // a value this grid can't take keeps the one it has
                }

            _MergedRanges.Clear();
            ReadCounts(root.SelectSingleNode("ColumnInfo"), _Cols);
            foreach (Column column in _Cols.Items) { column._Width = -1; column.Name = column.Caption = column.Format = null; column.DataType = null; column.Visible = column.AllowEditing = true; }
            foreach (XmlElement node in root.SelectNodes("ColumnInfo/Column"))
            {
                int c = int.Parse(node.GetAttribute("Index"), CultureInfo.InvariantCulture);
                if (c >= _Cols.Count) continue;
                Column column = _Cols[c];
                column._Width = IntOf(node, "Width", -1);
                column.Name = TextOf(node, "Name");
                column.Caption = TextOf(node, "Caption");
                column.Format = TextOf(node, "Format");
                string type = TextOf(node, "DataType");
                column.DataType = type == null ? null : FindType(type);
                column.Visible = TextOf(node, "Visible") != "False";
                column.AllowEditing = TextOf(node, "AllowEditing") != "False";
            }

            if (!IsBound) ReadCounts(root.SelectSingleNode("RowInfo"), _Rows);
            foreach (Row row in _Rows.Items) { row._Height = -1; row.Data = new object[_Cols.Count]; row.Styles = new CellStyle[_Cols.Count]; }
            foreach (XmlElement node in root.SelectNodes("RowInfo/Row"))
            {
                int r = int.Parse(node.GetAttribute("Index"), CultureInfo.InvariantCulture);
                if (r < _Rows.Count) _Rows[r]._Height = IntOf(node, "Height", -1);
            }

            foreach (XmlElement node in root.SelectNodes("Styles/Style"))
                ReadStyleDefinition(_Styles.Add(node.GetAttribute("Name")), node.InnerText);

            foreach (XmlNode node in root.SelectNodes("MergedRanges/Range"))
            {
                string[] parts = node.InnerText.Split(',');
                if (parts.Length == 4)
                    _MergedRanges.Add(new CellRange(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3])));
            }

            foreach (XmlElement node in root.SelectNodes("Cells/Cell"))
            {
                int r = int.Parse(node.GetAttribute("Row"), CultureInfo.InvariantCulture);
                int c = int.Parse(node.GetAttribute("Col"), CultureInfo.InvariantCulture);
                if (r >= _Rows.Count || c >= _Cols.Count) continue;
                Row row = _Rows[r];
                if (node.HasAttribute("Style")) row.Styles[c] = _Styles[node.GetAttribute("Style")];
                XmlNode data = node.SelectSingleNode("Data");
                if (data == null) continue;
                Type type = node.HasAttribute("DataType") ? FindType(node.GetAttribute("DataType")) : null;
                object value = data.InnerText;
                if (type != null)
                    try { value = FromText(data.InnerText, type); }
                    catch (Exception) { } // kept as text
                if (BoundProperty(r, c) != null) SetCellValue(r, c, value);
                else row.Data[c] = value;
            }
            SyncShape();
        }

        /// <summary>The properties kept under Control: the grid's look, and the simple read-write properties of derived classes.</summary>
        private IEnumerable<PropertyInfo> SavedProperties()
        {
            yield return typeof(System.Windows.Forms.Control).GetProperty("Font");
            yield return typeof(C1FlexGrid).GetProperty("AllowMerging");
            yield return typeof(C1FlexGrid).GetProperty("ExtendLastCol");
            for (Type type = GetType(); type != typeof(C1FlexGrid) && type != null; type = type.BaseType)
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0) continue;
                    if (property.GetSetMethod() == null) continue;
                    Type t = property.PropertyType;
                    if (!(t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Color) || t == typeof(Font))) continue;
                    BrowsableAttribute browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute));
                    if (browsable != null && !browsable.Browsable) continue;
                    yield return property;
                }
        }

        private static void WriteCounts(XmlWriter w, int count, int fixedCount, int defaultSize)
        {
            w.WriteElementString("Count", ToText(count));
            w.WriteElementString("Fixed", ToText(fixedCount));
            w.WriteElementString("DefaultSize", ToText(defaultSize));
        }

        private static void ReadCounts<T>(XmlNode node, RowColCollection<T> collection) where T : class
        {
            if (node == null) return;
            collection.Count = IntOf(node, "Count", collection.Count);
            collection.Fixed = IntOf(node, "Fixed", collection.Fixed);
            collection.DefaultSize = IntOf(node, "DefaultSize", collection.DefaultSize);
        }

        private static string StyleDefinition(CellStyle style)
        {
            StringBuilder sb = new StringBuilder();
            if (!style.BackColor.IsEmpty) sb.Append("BackColor:").Append(ToText(style.BackColor)).Append(';');
            if (!style.ForeColor.IsEmpty) sb.Append("ForeColor:").Append(ToText(style.ForeColor)).Append(';');
            if (style.Font != null) sb.Append("Font:").Append(ToText(style.Font)).Append(';');
            sb.Append("TextAlign:").Append(style.TextAlign).Append(';');
            if (style.WordWrap) sb.Append("WordWrap:True;");
            return sb.ToString();
        }

        private static void ReadStyleDefinition(CellStyle style, string definition)
        {
            foreach (string part in definition.Split(';'))
            {
                int colon = part.IndexOf(':');
                if (colon < 0) continue;
                string key = part.Substring(0, colon).Trim();
                string value = part.Substring(colon + 1).Trim();
                try
                {
                    switch (key)
                    {
                        case "BackColor": style.BackColor = (Color)FromText(value, typeof(Color)); break;
                        case "ForeColor": style.ForeColor = (Color)FromText(value, typeof(Color)); break;
                        case "Font": style.Font = (Font)FromText(value, typeof(Font)); break;
                        case "TextAlign": style.TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), value); break;
                        case "WordWrap": style.WordWrap = value == "True"; break;
                    }
                }
                catch (Exception) { } // a setting that can't be read is left unset
            }
        }

        private static string TextOf(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText;
        }

        private static int IntOf(XmlNode node, string name, int otherwise)
        {
            int value;
            string text = TextOf(node, name);
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : otherwise;
        }

        private static string ToText(object value)
        {
            if (value is string) return (string)value;
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string)) return text;
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
