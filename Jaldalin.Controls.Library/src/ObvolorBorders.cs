using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The line drawn on one side of a table cell. Unknown and Mixed are used only while the border
	/// picker combines the lines of a selected range.
	/// </summary>
	public enum GridLinePattern : int
	{
		None = 0, Single = 1, Double = 2, Thick = 3, Dotted = 4, Dashed = 5, Bold = 6, Mixed = 98, Unknown = 99
	}
	/// <summary>
	/// The lines of one direction: HorizontalLines[r, c] is the line above row r in column c (the
	/// last row's bottom line is [Rows, c]); VerticalLines[r, c] is the line left of column c in row r.
	/// </summary>
	public class GridLinePatternArray
	{
		private GridLinePattern[,] _Lines;
		public GridLinePatternArray(int rows, int cols, GridLinePattern linePattern)
		{
			_Lines = new GridLinePattern[rows, cols];
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					_Lines[r, c] = linePattern;
		}
		/// <summary>The lines a row a part (';'), each a GridLinePattern number (',').</summary>
		public override string ToString()
		{
			string[] rows = new string[Rows];
			for (int r = 0; r < Rows; r++)
			{
				string[] cols = new string[Columns];
				for (int c = 0; c < Columns; c++) cols[c] = ((int)_Lines[r, c]).ToString();
				rows[r] = string.Join(",", cols);
			}
			return string.Join(";", rows);
		}
		public static GridLinePatternArray Parse(string text)
		{
			string[] rows = text.Split(';');
			GridLinePatternArray lines = new GridLinePatternArray(rows.Length, rows[0].Split(',').Length, GridLinePattern.None);
			for (int r = 0; r < rows.Length; r++)
			{
				string[] cols = rows[r].Split(',');
				for (int c = 0; c < cols.Length && c < lines.Columns; c++)
				{
					int value;
					if (int.TryParse(cols[c], out value)) lines._Lines[r, c] = (GridLinePattern)value;
				}
			}
			return lines;
		}
		/// <summary>A copy with a row (by 1: a copy of the row at index, put before it) or column inserted, or (by -1) the one at index taken out.</summary>
		internal GridLinePatternArray With(bool row, int index, int by)
		{
			GridLinePatternArray lines = new GridLinePatternArray(Rows + (row ? by : 0), Columns + (row ? 0 : by), GridLinePattern.None);
			for (int r = 0; r < lines.Rows; r++)
				for (int c = 0; c < lines.Columns; c++)
				{
					int i = row ? r : c;
					int from = Math.Min(i < index ? i : (by > 0 ? Math.Max(index, i - 1) : i + 1), (row ? Rows : Columns) - 1);
					lines._Lines[r, c] = this[row ? from : r, row ? c : from];
				}
			return lines;
		}
		public int Rows { get { return _Lines.GetLength(0); } }
		public int Columns { get { return _Lines.GetLength(1); } }
		public GridLinePattern this[int r, int c]
		{
			get { return r < Rows && c < Columns ? _Lines[r, c] : GridLinePattern.None; }
			set { if (r < Rows && c < Columns) _Lines[r, c] = value; }
		}
	}
	/// <summary>
	/// The borders of the cells of a table (ObvolorFlexGrid.MyBorders), read by the border picker.
	/// </summary>
	public class ObvolorBorders
	{
		private GridLinePatternArray _HorizontalLines;
		public GridLinePatternArray HorizontalLines { get { return _HorizontalLines; } }
		private GridLinePatternArray _VerticalLines;
		public GridLinePatternArray VerticalLines { get { return _VerticalLines; } }
		public ObvolorBorders(int rows, int cols, GridLinePattern linePattern)
		{
			_HorizontalLines = new GridLinePatternArray(rows + 1, cols, linePattern);
			_VerticalLines = new GridLinePatternArray(rows, cols + 1, linePattern);
		}
		public ObvolorBorders(GridLinePatternArray horizontalLines, GridLinePatternArray verticalLines)
		{
			_HorizontalLines = horizontalLines;
			_VerticalLines = verticalLines;
		}
		/// <summary>The borders with a row inserted at r (by 1), taking the lines of the row it goes above, or the row r taken out (by -1).</summary>
		public ObvolorBorders WithRow(int r, int by)
		{
			return new ObvolorBorders(_HorizontalLines.With(true, r, by), _VerticalLines.With(true, r, by));
		}
		public ObvolorBorders WithCol(int c, int by)
		{
			return new ObvolorBorders(_HorizontalLines.With(false, c, by), _VerticalLines.With(false, c, by));
		}
		private static GridLinePattern Combine(GridLinePattern oldPattern, GridLinePattern newPattern)
		{
			if (oldPattern == GridLinePattern.Unknown || oldPattern == newPattern) return newPattern;
			return GridLinePattern.Mixed;
		}
		private static GridLinePattern RangeOf(GridLinePatternArray lines, int r1, int c1, int r2, int c2)
		{
			GridLinePattern result = GridLinePattern.Unknown;
			for (int r = r1; r <= r2; r++)
				for (int c = c1; c <= c2; c++)
					result = Combine(result, lines[r, c]);
			return result == GridLinePattern.Unknown ? GridLinePattern.None : result;
		}
		public GridLinePattern RangeTopBorder(int r1, int c1, int r2, int c2) { return RangeOf(HorizontalLines, r1, c1, r1, c2); }
		public GridLinePattern RangeBottomBorder(int r1, int c1, int r2, int c2) { return RangeOf(HorizontalLines, r2 + 1, c1, r2 + 1, c2); }
		public GridLinePattern RangeHorizontalBorder(int r1, int c1, int r2, int c2) { return r2 > r1 ? RangeOf(HorizontalLines, r1 + 1, c1, r2, c2) : GridLinePattern.None; }
		public GridLinePattern RangeLeftBorder(int r1, int c1, int r2, int c2) { return RangeOf(VerticalLines, r1, c1, r2, c1); }
		public GridLinePattern RangeRightBorder(int r1, int c1, int r2, int c2) { return RangeOf(VerticalLines, r1, c2 + 1, r2, c2 + 1); }
		public GridLinePattern RangeVerticalBorder(int r1, int c1, int r2, int c2) { return c2 > c1 ? RangeOf(VerticalLines, r1, c1 + 1, r2, c2) : GridLinePattern.None; }
		public static int LineWidth(GridLinePattern linePattern)
		{
			switch (linePattern)
			{
				case GridLinePattern.None: return 0;
				case GridLinePattern.Double: case GridLinePattern.Thick: case GridLinePattern.Bold: return 3;
				default: return 1;
			}
		}
		public static Pen LinePen(GridLinePattern linePattern, Color lineColor)
		{
			Pen pen = new Pen(lineColor, linePattern == GridLinePattern.Thick || linePattern == GridLinePattern.Bold ? 3 : 1);
			if (linePattern == GridLinePattern.Dotted) pen.DashStyle = DashStyle.Dot;
			if (linePattern == GridLinePattern.Dashed) pen.DashStyle = DashStyle.Dash;
			return pen;
		}
	}
}
