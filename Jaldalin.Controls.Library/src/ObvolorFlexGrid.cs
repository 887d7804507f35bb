using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The grid of a table step. Its XML (WriteXml/ReadXml) is what a Grid keeps in Data; the
	/// properties below are saved in the XML's Control element with the grid.
	/// </summary>
	public class ObvolorFlexGrid : C1.Win.C1FlexGrid.C1FlexGrid
	{
		public ObvolorFlexGrid()
		{
			AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Custom;
			DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(ObvolorFlexGrid_OwnerDrawCell);
			StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(ObvolorFlexGrid_StartEdit);
		}
		public ObvolorFlexGrid(IContainer container) : this()
		{
			container.Add(this);
		}
		private float _DPI = 96F;
		public float DPI { get { return _DPI; } set { _DPI = value; } }
		private bool _IsRoTable = false;
		public bool IsRoTable { get { return _IsRoTable; } set { _IsRoTable = value; } }
		private int _RODbId = 0;
		public int RODbId { get { return _RODbId; } set { _RODbId = value; } }
		private string _ROID = null;
		public string ROID { get { return _ROID; } set { _ROID = value; } }
		private Color _StyleBackColor = Color.White;
		public Color StyleBackColor { get { return _StyleBackColor; } set { _StyleBackColor = value; Styles.Normal.BackColor = value; } }
		private ObvolorBorders _MyBorders;
		/// <summary>The cells' borders, made again (Single lines) when the grid's shape changes.</summary>
		public ObvolorBorders MyBorders
		{
			get
			{
				if (_MyBorders == null || _MyBorders.VerticalLines.Rows != Rows.Count || _MyBorders.HorizontalLines.Columns != Cols.Count)
					_MyBorders = new ObvolorBorders(Rows.Count, Cols.Count, GridLinePattern.Single);
				return _MyBorders;
			}
		}
		/// <summary>
		/// The borders as text, kept in the grid's XML: the horizontal lines a row a line (';'), then
		/// '|', then the vertical ones, each line a GridLinePattern number.
		/// </summary>
		public string BorderLines
		{
			get { return MyBorders.HorizontalLines.ToString() + "|" + MyBorders.VerticalLines.ToString(); }
			set
			{
				string[] parts = (value ?? "").Split('|');
				if (parts.Length != 2) return;
				GridLinePatternArray h = GridLinePatternArray.Parse(parts[0]), v = GridLinePatternArray.Parse(parts[1]);
				if (h.Rows == v.Rows + 1 && v.Columns == h.Columns + 1) _MyBorders = new ObvolorBorders(h, v);
			}
		}
		#region Rows, columns and merged cells
		/// <summary>Puts an empty row at r; its lines above and below are those of the row it was put above.</summary>
		public void InsertRow(int r)
		{
			ObvolorBorders old = MyBorders;
			Rows.Insert(r);
			_MyBorders = old.WithRow(r, 1);
		}
		public void RemoveRow(int r)
		{
			ObvolorBorders old = MyBorders;
			Rows.Remove(r);
			_MyBorders = old.WithRow(r, -1);
		}
		public void InsertCol(int c)
		{
			ObvolorBorders old = MyBorders;
			Cols.Insert(c);
			_MyBorders = old.WithCol(c, 1);
		}
		public void RemoveCol(int c)
		{
			ObvolorBorders old = MyBorders;
			Cols.Remove(c);
			_MyBorders = old.WithCol(c, -1);
		}
		/// <summary>The cells of the range become one, holding the text of its first cell; ranges merged inside it go.</summary>
		public void MergeCells(C1.Win.C1FlexGrid.CellRange sel)
		{
			if (sel.IsSingleCell) return;
			SplitCells(sel);
			MergedRanges.Add(sel);
			Invalidate(true);
		}
		/// <summary>The merged ranges that touch the range are split into their cells.</summary>
		public void SplitCells(C1.Win.C1FlexGrid.CellRange sel)
		{
			for (int i = MergedRanges.Count - 1; i >= 0; i--)
			{
				C1.Win.C1FlexGrid.CellRange m = MergedRanges[i];
				if (m.r1 <= sel.r2 && m.r2 >= sel.r1 && m.c1 <= sel.c2 && m.c2 >= sel.c1) MergedRanges.RemoveAt(i);
			}
			Invalidate(true);
		}
		/// <summary>Sets the lines of the selected cells to the sides the border picker shows (a Mixed side stays as it is).</summary>
		public void SetBorders(C1.Win.C1FlexGrid.CellRange range, GridLinePattern top, GridLinePattern insideHorizontal, GridLinePattern bottom, GridLinePattern left, GridLinePattern insideVertical, GridLinePattern right)
		{
			ObvolorBorders b = MyBorders;
			for (int c = range.c1; c <= range.c2; c++)
			{
				SetLine(b.HorizontalLines, range.r1, c, top);
				SetLine(b.HorizontalLines, range.r2 + 1, c, bottom);
				for (int r = range.r1 + 1; r <= range.r2; r++) SetLine(b.HorizontalLines, r, c, insideHorizontal);
			}
			for (int r = range.r1; r <= range.r2; r++)
			{
				SetLine(b.VerticalLines, r, range.c1, left);
				SetLine(b.VerticalLines, r, range.c2 + 1, right);
				for (int c = range.c1 + 1; c <= range.c2; c++) SetLine(b.VerticalLines, r, c, insideVertical);
			}
			Invalidate(true);
		}
		private static void SetLine(GridLinePatternArray lines, int r, int c, GridLinePattern pattern)
		{
			if (pattern != GridLinePattern.Mixed && pattern != GridLinePattern.Unknown) lines[r, c] = pattern;
		}
		#endregion
		#region Drawing and editing
		/// <summary>The text a cell shows: RTF cells without their commands (a link shows its value).</summary>
		public static string CellText(object value)
		{
			string s = value == null ? "" : value.ToString();
			if (!s.StartsWith(@"{\rtf")) return s;
			s = Regex.Replace(s, @"\\v #Link:.*?\[END>", "");
			s = DisplayText.StaticStripRtfCommands(s).Replace("<START]", "");
			s = Regex.Replace(s, @"\\u([0-9]+)\??", delegate(Match m) { return ((char)int.Parse(m.Groups[1].Value)).ToString(); });
			// the hidden marks and the formatting that stripping keeps
			return Regex.Replace(s, @"\\(?:v|b|i|ulnone|ul|up|dn)[0-9]* ?", "");
		}
		private bool _RtfCellEditing = false;
		/// <summary>Whether the grid's owner edits cells as RTF in a box of its own; else a cell is edited as plain text.</summary>
		[Browsable(false)]
		public bool RtfCellEditing { get { return _RtfCellEditing; } set { _RtfCellEditing = value; } }
		private void ObvolorFlexGrid_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (_RtfCellEditing) return;
			object value = this[e.Row, e.Col];
			if (value is string && ((string)value).StartsWith(@"{\rtf")) this[e.Row, e.Col] = CellText(value);
		}
		/// <summary>Draws a cell (or merged range) with its text and its borders; a side without a line shows light gray.</summary>
		private void ObvolorFlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange range = GetMergedRange(e.Row, e.Col);
			C1.Win.C1FlexGrid.CellRange sel = Selection;
			bool selected = ContainsFocus && sel.Contains(range.r1, range.c1) && !(sel.IsSingleCell && range.IsSingleCell);
			Rectangle b = e.Bounds;
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : (e.Style.BackColor.IsEmpty ? StyleBackColor : e.Style.BackColor)))
				g.FillRectangle(back, b);
			TextRenderer.DrawText(g, CellText(this[range.r1, range.c1]), e.Style.Font ?? Font, new Rectangle(b.X + 3, b.Y + 2, Math.Max(0, b.Width - 6), Math.Max(0, b.Height - 4)),
				selected ? SystemColors.HighlightText : Color.Black, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
			if (ContainsFocus && !selected && range.Contains(Row, Col))
				ControlPaint.DrawFocusRectangle(g, new Rectangle(b.X + 2, b.Y + 2, b.Width - 4, b.Height - 4));
			ObvolorBorders borders = MyBorders;
			int x = b.Left;
			for (int c = range.c1; c <= range.c2; c++)
			{
				int w = c == range.c2 ? b.Right - x : Cols[c].WidthDisplay;
				DrawLine(g, borders.HorizontalLines[range.r1, c], x, b.Top, x + w - 1, b.Top);
				if (range.r2 == Rows.Count - 1) DrawLine(g, borders.HorizontalLines[range.r2 + 1, c], x, b.Bottom - 1, x + w - 1, b.Bottom - 1);
				x += w;
			}
			int y = b.Top;
			for (int r = range.r1; r <= range.r2; r++)
			{
				int h = r == range.r2 ? b.Bottom - y : Rows[r].HeightDisplay;
				DrawLine(g, borders.VerticalLines[r, range.c1], b.Left, y, b.Left, y + h - 1);
				if (range.c2 == Cols.Count - 1) DrawLine(g, borders.VerticalLines[r, range.c2 + 1], b.Right - 1, y, b.Right - 1, y + h - 1);
				y += h;
			}
			e.Handled = true;
		}
		private static void DrawLine(Graphics g, GridLinePattern pattern, int x1, int y1, int x2, int y2)
		{
			using (Pen pen = ObvolorBorders.LinePen(pattern == GridLinePattern.Double ? GridLinePattern.Thick : pattern, pattern == GridLinePattern.None ? Color.LightGray : Color.Black))
				g.DrawLine(pen, x1, y1, x2, y2);
		}
		#endregion
		/// <summary>
		/// Fills the grid from an RO table's text: one row a line, its cells split at tabs or, where a
		/// line has none, at runs of two or more spaces. Every line gets the given border.
		/// </summary>
		public void ParseTableFromText(string text, GridLinePattern linePattern)
		{
			List<string[]> lines = new List<string[]>();
			int cols = 1;
			foreach (string line in (text ?? "").Replace("\r", "").Split('\n'))
			{
				string[] cells = line.Contains("\t") ? line.Split('\t') : Regex.Split(line.Trim(), " {2,}");
				lines.Add(cells);
				cols = Math.Max(cols, cells.Length);
			}
			while (lines.Count > 1 && string.Join("", lines[lines.Count - 1]).Trim() == "") lines.RemoveAt(lines.Count - 1);
			Rows.Fixed = 0; Cols.Fixed = 0;
			Rows.Count = lines.Count; Cols.Count = cols;
			Clear();
			for (int r = 0; r < lines.Count; r++)
				for (int c = 0; c < lines[r].Length; c++)
					this[r, c] = lines[r][c].Trim();
			_MyBorders = new ObvolorBorders(Rows.Count, Cols.Count, linePattern);
		}
		/// <summary>Each cell that holds plain text is made to hold it as RTF, as the step editor keeps it.</summary>
		public void MakeRTFcells()
		{
			for (int r = 0; r < Rows.Count; r++)
				for (int c = 0; c < Cols.Count; c++)
				{
					string s = this[r, c] as string;
					if (s != null && !s.StartsWith(@"{\rtf"))
						this[r, c] = RtfCell(ToRtfText(s), Font);
				}
		}
		/// <summary>A cell's RTF: stored-form text (RTF commands without the header) in a font.</summary>
		public static string RtfCell(string storedText, Font font)
		{
			return @"{\rtf1\ansi\deff0{\fonttbl{\f0 " + font.Name + @";}}\f0\fs" + (int)(font.SizeInPoints * 2) + " " + storedText + "}";
		}
		private static string ToRtfText(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.AppendFormat("\\u{0}?", (int)c);
				else sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>Sets each row's height to fit the text its cells show (RTF without its commands), wrapped at the columns' widths.</summary>
		public new void AutoSizeRows()
		{
			Font font = Styles.Normal.Font ?? Font;
			using (Graphics g = CreateGraphics())
				for (int r = 0; r < Rows.Count; r++)
				{
					int height = font.Height;
					for (int c = 0; c < Cols.Count; c++)
						if (GetMergedRange(r, c).IsSingleCell)
							height = Math.Max(height, TextRenderer.MeasureText(g, CellText(this[r, c]), font,
								new Size(Math.Max(1, Cols[c].WidthDisplay - 6), int.MaxValue), TextFormatFlags.WordBreak).Height);
					Rows[r].Height = height + 4;
				}
		}
		/// <summary>The cells' text, without RTF, a row a line and cells split by tabs: what searches read.</summary>
		public string GetSearchableText()
		{
			StringBuilder sb = new StringBuilder();
			for (int r = 0; r < Rows.Count; r++)
			{
				for (int c = 0; c < Cols.Count; c++)
				{
					if (c > 0) sb.Append('\t');
					string s = this[r, c] == null ? "" : this[r, c].ToString();
					sb.Append(s.StartsWith(@"{\rtf") ? DisplayText.StaticStripRtfCommands(s) : s);
				}
				sb.Append("\r\n");
			}
			return sb.ToString();
		}
		/// <summary>
		/// The answer to ROFstInfo.ROTableUpdate: the old table read from its XML, refilled with the
		/// RO's new text (keeping its ROID, RODbId and font); the searchable text first, the XML second.
		/// </summary>
		public static List<string> ROTableUpdate(object sender, ROFstInfoROTableUpdateEventArgs args)
		{
			string newGridXml = null;
			string newSearchText = null;
			using (ObvolorFlexGrid g = new ObvolorFlexGrid())
			{
				using (StringReader sr = new StringReader(args.OldGridXml))
					g.ReadXml(sr);
				string roid = g.ROID;
				int rodbid = g.RODbId;
				g.Clear();
				g.ParseTableFromText(args.ROText, GridLinePattern.Single);
				g.AutoSizeCols();
				g.AutoSizeRows();
				g.MakeRTFcells();
				g.RODbId = rodbid;
				g.ROID = roid;
				g.IsRoTable = true;
				using (StringWriter sw = new StringWriter())
				{
					g.WriteXml(sw);
					newGridXml = sw.ToString();
				}
				newSearchText = g.GetSearchableText();
			}
			List<string> ret = new List<string>();
			ret.Add(newSearchText);
			ret.Add(newGridXml);
			return ret;
		}
	}
}
