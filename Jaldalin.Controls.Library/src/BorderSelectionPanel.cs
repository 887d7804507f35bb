/*
 * Draws a small preview of a cell block's outer edges and its middle row and column lines, and
 * lets clicks near an edge or a middle line switch that line to the current SelectedBorder
 * pattern. Each border is held as its own GridLinePattern field. The public setters and MouseDown
 * change these fields through Redraw, which repaints the panel and raises BordersChanged. The
 * InitializeBorder overloads load the fields from a pattern, from ObvolorBorders or from an
 * ObvolorFlexGrid range, and only repaint, so loading never raises the event. Paint first draws
 * light blue guide lines, then the four edges clockwise, then the two middle lines; thick or
 * double neighbours shift each line's end points so that corners and crossings meet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jaldalin.Controls.Library
{
	#region BorderPanel
	/// <summary>
	/// Handler type for BordersChanged; the args carry no data, since Redraw always passes a fresh
	/// EventArgs.
	/// </summary>
	public delegate void BorderSelectionPanelEvent(object sender, EventArgs args);
	public class BorderSelectionPanel : System.Windows.Forms.Panel
	{
		#region Fields
		/// <summary>
		/// When false, the middle horizontal line is neither drawn as a guide, nor clickable, nor
		/// counted as a border.
		/// </summary>
		private bool _HasRows = true;
		private bool _HasColumns = true;
		/// <summary>
		/// Pattern that a click applies; changing it neither repaints nor raises an event.
		/// </summary>
		private GridLinePattern _SelectedBorder = GridLinePattern.Single;
		/// <summary>
		/// Every border starts as Single until an InitializeBorder overload or a setter replaces
		/// it.
		/// </summary>
		private GridLinePattern _TopBorder = GridLinePattern.Single;
		private GridLinePattern _BottomBorder = GridLinePattern.Single;
		private GridLinePattern _LeftBorder = GridLinePattern.Single;
		private GridLinePattern _RightBorder = GridLinePattern.Single;
		private GridLinePattern _InsideVerticalBorder = GridLinePattern.Single;
		private GridLinePattern _InsideHorizontalBorder = GridLinePattern.Single;
		#endregion
		#region Properties
		public bool HasRows
		{
			get
			{
				return _HasRows;
			}
			set
			{
				_HasRows = value;
				// Turning rows off also clears the inside horizontal border, so a later
				// InitializeBorder with hasRows false overrides the pattern it just assigned to
				// that line.
				if (!value)
					_InsideHorizontalBorder = GridLinePattern.None;
			}
		}
		public bool HasColumns
		{
			get
			{
				return _HasColumns;
			}
			set
			{
				_HasColumns = value;
				if (!value)
					_InsideVerticalBorder = GridLinePattern.None;
			}
		}
		internal GridLinePattern SelectedBorder
		{
			get
			{
				return _SelectedBorder;
			}
			set
			{
				_SelectedBorder = value;
			}
		}
		internal GridLinePattern TopBorder
		{
			get
			{
				return _TopBorder;
			}
			set
			{
				// Toggle: assigning the value the border already has clears it, so clicking the
				// top edge twice with Single selected goes Single, None, Single. Each assignment
				// raises BordersChanged.
				_TopBorder = _TopBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		internal GridLinePattern BottomBorder
		{
			get
			{
				return _BottomBorder;
			}
			set
			{
				_BottomBorder = _BottomBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		internal GridLinePattern LeftBorder
		{
			get
			{
				return _LeftBorder;
			}
			set
			{
				_LeftBorder = _LeftBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		internal GridLinePattern RightBorder
		{
			get
			{
				return _RightBorder;
			}
			set
			{
				_RightBorder = _RightBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		internal GridLinePattern InsideVerticalBorder
		{
			get
			{
				return _InsideVerticalBorder;
			}
			set
			{
				_InsideVerticalBorder = _InsideVerticalBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		internal GridLinePattern InsideHorizontalBorder
		{
			get
			{
				return _InsideHorizontalBorder;
			}
			set
			{
				_InsideHorizontalBorder = _InsideHorizontalBorder == value ? GridLinePattern.None : value;
				Redraw();
			}
		}
		/// <summary>
		/// Write-only; assigns the four edges directly without the toggle rule of the single-border
		/// setters.
		/// </summary>
		public GridLinePattern OutlineBorder
		{
			set
			{
				_RightBorder = _LeftBorder = _BottomBorder = _TopBorder = value;
				Redraw();
			}
		}
		/// <summary>
		/// Sets both middle lines directly, whatever HasRows and HasColumns are.
		/// </summary>
		public GridLinePattern InsideBorders
		{
			set
			{
				_InsideHorizontalBorder = _InsideVerticalBorder = value;
				Redraw();
			}
		}
		public GridLinePattern AllBorders
		{
			set
			{
				_RightBorder = _LeftBorder = _BottomBorder = _TopBorder = _InsideVerticalBorder = _InsideHorizontalBorder = value;
				Redraw();
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// Bit flags for DrawDoubleLines: Inside splits the first of the two strokes at its
		/// midpoint, Outside splits the second, and Both splits both.
		/// </summary>
		[Flags]
		enum GridSplitLine
		{
			None = 0,
			Inside = 1,
			Outside = 2,
			Both = Inside + Outside
		}
		public event BorderSelectionPanelEvent BordersChanged;
		/// <summary>
		/// Raises BordersChanged only when a handler is attached.
		/// </summary>
		private void OnBordersChanged(object sender, System.EventArgs args)
		{
			if (BordersChanged != null)
				BordersChanged(sender, args);
		}
		#endregion
		#region methods
		/// <summary>
		/// Called by every setter that changes borders, so each click or bulk assignment both
		/// repaints and notifies listeners once.
		/// </summary>
		private void Redraw()
		{
			Invalidate();
			OnBordersChanged(this, new System.EventArgs());
		}
		/// <summary>
		/// Loads a uniform pattern with both middle lines enabled. It uses Invalidate rather than
		/// Redraw, so no BordersChanged is raised.
		/// </summary>
		public void InitializeBorder(GridLinePattern linePattern)
		{
			_RightBorder = _LeftBorder = _BottomBorder = _TopBorder = _InsideVerticalBorder = _InsideHorizontalBorder = linePattern;
			HasRows = true;
			HasColumns = true;
			Invalidate();
		}
		public void InitializeBorder(GridLinePattern linePattern, bool hasRows, bool hasColumns)
		{
			_RightBorder = _LeftBorder = _BottomBorder = _TopBorder = _InsideVerticalBorder = _InsideHorizontalBorder = linePattern;
			HasRows = hasRows;
			HasColumns = hasColumns;
			Invalidate();
		}
		public void InitializeBorder(GridLinePattern linePattern, int rows, int columns)
		{
			_RightBorder = _LeftBorder = _BottomBorder = _TopBorder = _InsideVerticalBorder = _InsideHorizontalBorder = linePattern;
			// A count of zero or less disables the matching middle line, which also resets it to
			// None.
			HasRows = rows > 0;
			HasColumns = columns > 0;
			Invalidate();
		}
		/// <summary>
		/// Reads each border from ObvolorBorders for the block r1..r2 by c1..c2; a block one row
		/// high (r2 == r1) has no middle horizontal line.
		/// </summary>
		public void InitializeBorder(ObvolorBorders myBorders, int r1, int c1, int r2, int c2)
		{
			_TopBorder = myBorders.RangeTopBorder(r1, c1, r2, c2);
			_InsideHorizontalBorder = myBorders.RangeHorizontalBorder(r1, c1, r2, c2);
			_BottomBorder = myBorders.RangeBottomBorder(r1, c1, r2, c2);
			_LeftBorder = myBorders.RangeLeftBorder(r1, c1, r2, c2);
			_InsideVerticalBorder = myBorders.RangeVerticalBorder(r1, c1, r2, c2);
			_RightBorder = myBorders.RangeRightBorder(r1, c1, r2, c2);
			HasRows = r2 > r1;
			HasColumns = c2 > c1;
			Invalidate();
		}
		/// <summary>
		/// Works out each border by walking every cell of the range and merging the grid's line
		/// patterns. A side whose cells disagree ends up Mixed.
		/// </summary>
		public void InitializeBorder(ObvolorFlexGrid myFlexGrid, C1.Win.C1FlexGrid.CellRange myRange)
		{
			// Unknown marks "no cell seen yet", so CombinePattern can take the first value as it
			// is.
			_TopBorder = GridLinePattern.Unknown;
			_InsideHorizontalBorder = GridLinePattern.Unknown;
			_BottomBorder = GridLinePattern.Unknown;
			_LeftBorder = GridLinePattern.Unknown;
			_InsideVerticalBorder = GridLinePattern.Unknown;
			_RightBorder = GridLinePattern.Unknown;
			for (int r = myRange.r1; r <= myRange.r2; r++)
			{
				for (int c = myRange.c1; c <= myRange.c2; c++)
				{
					// Lines are read at the edges of the merged block that contains the cell, so a
					// merged cell contributes its own outer edges.
					C1.Win.C1FlexGrid.CellRange range = myFlexGrid.GetMergedRange(r, c);
					if (r == myRange.r1)
						_TopBorder = CombinePattern(_TopBorder, myFlexGrid.MyBorders.HorizontalLines[range.r1, range.c1]);
					if (c == myRange.c1)
						_LeftBorder = CombinePattern(_LeftBorder, myFlexGrid.MyBorders.VerticalLines[range.r1, range.c1]);
					if (r == myRange.r2)
						_BottomBorder = CombinePattern(_BottomBorder, myFlexGrid.MyBorders.HorizontalLines[range.r2 + 1, range.c2]);
					if (c == myRange.c2)
						_RightBorder = CombinePattern(_RightBorder, myFlexGrid.MyBorders.VerticalLines[range.r2, range.c2 + 1]);
					// Inside lines are read only once per merged block, at its top-left cell, and
					// only for edges that lie strictly inside the selected range.
					if (r == range.r1 && c == range.c1)
					{
						if (range.r1 > myRange.r1 && range.r1 < myRange.r2)
							_InsideHorizontalBorder = CombinePattern(_InsideHorizontalBorder, myFlexGrid.MyBorders.HorizontalLines[range.r1, range.c1]);
						if (range.r2 + 1 > myRange.r1 && range.r2 < myRange.r2)
							_InsideHorizontalBorder = CombinePattern(_InsideHorizontalBorder, myFlexGrid.MyBorders.HorizontalLines[range.r2 + 1, range.c2]);
						if (range.c1 > myRange.c1 && range.c1 < myRange.c2)
							_InsideVerticalBorder = CombinePattern(_InsideVerticalBorder, myFlexGrid.MyBorders.VerticalLines[range.r1, range.c1]);
						if (range.c2 + 1 > myRange.c1 && range.c2 < myRange.c2 )
							_InsideVerticalBorder = CombinePattern(_InsideVerticalBorder, myFlexGrid.MyBorders.VerticalLines[range.r2, range.c2 + 1]);
					}
					// Jumps to the merged block's last column; the loop's c++ then moves past it,
					// so a wide merge is visited once per row.
					c = range.c2;
				}
			}
			// A middle line that no block touched stays Unknown. For example, a single row gives
			// no inside horizontal line, so HasRows becomes false and the line becomes None.
			HasRows = _InsideHorizontalBorder != GridLinePattern.Unknown;
			if (!HasRows)
				_InsideHorizontalBorder = GridLinePattern.None;
			HasColumns = _InsideVerticalBorder != GridLinePattern.Unknown;
			if (!HasColumns)
				_InsideVerticalBorder = GridLinePattern.None;
			Invalidate();
		}

		/// <summary>
		/// Folds one more pattern into a running result: Unknown then Single gives Single, Single
		/// then Single stays Single, and Single then Double gives Mixed, which any later value
		/// leaves as Mixed.
		/// </summary>
		private GridLinePattern CombinePattern(GridLinePattern oldPattern, GridLinePattern newPattern)
		{
			if (oldPattern == GridLinePattern.Unknown)
				return newPattern;
			else if (oldPattern == newPattern)
				return oldPattern;
			else
				return GridLinePattern.Mixed;
		}
		#endregion
		#region Designer generated

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The panel wires its own Paint and MouseDown handlers; nothing else draws or edits the
		/// borders.
		/// </summary>
		public BorderSelectionPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Paint += new System.Windows.Forms.PaintEventHandler(this.BorderSelectionPanel_Paint);
			MouseDown += new MouseEventHandler(BorderSelectionPanel_MouseDown);
		}
		public BorderSelectionPanel(System.ComponentModel.IContainer container)
		{
			// Registers the panel with the designer container so that disposing the container also
			// disposes the panel.
			container.Add(this);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Paint += new System.Windows.Forms.PaintEventHandler(this.BorderSelectionPanel_Paint);
			MouseDown += new MouseEventHandler(BorderSelectionPanel_MouseDown);
		}
		#endregion

		#region EventHandlers

		/// <summary>
		/// Edge hits use a 20 pixel band: on a 100 pixel wide panel, X below 20 toggles left and X
		/// above 80 toggles right. Horizontal and vertical tests are separate, so a corner click
		/// toggles two edges and raises two events.
		/// </summary>
		private void BorderSelectionPanel_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.X < 20)
				LeftBorder = SelectedBorder;
			else if (e.X > Width - 20)
				RightBorder = SelectedBorder;
			if (e.Y < 20)
				TopBorder = SelectedBorder;
			else if (e.Y > Height - 20)
				BottomBorder = SelectedBorder;
			// Distance from the centre lines; with Width 100, a click at X 45 gives dx 5, which is
			// under 10, so it toggles the inside vertical border when columns are enabled.
			int dx = Math.Abs(e.X - Width / 2);
			int dy = Math.Abs(e.Y - Height / 2);
			if (HasRows && dy < 10)
				InsideHorizontalBorder = SelectedBorder;
			if (HasColumns && dx < 10)
				InsideVerticalBorder = SelectedBorder;
		}

		/// <summary>
		/// Redraw a picture of the new border
		/// </summary>
		private void BorderSelectionPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The border frame is inset 10 pixels: for a 100 by 80 panel, x1 = 10, y1 = 10, x2 =
			// 89 and y2 = 69, and the middle lines fall at x 49 and y 39.
			int borderOffset = 10;
			int x1 = borderOffset;
			int y1 = borderOffset;
			int x2 = Width - borderOffset - 1;
			int y2 = Height - borderOffset - 1;
			int w1 = Width - 1;
			int h1 = Height - 1;
			int w2 = Width - 2 * borderOffset - 1;
			int h2 = Height - 2 * borderOffset - 1;
			int offset = 4;
			// Arguments are positional: DrawBackground's w1 and h1 receive Width - 21 and Height -
			// 21, while its w2 and h2 receive Width - 1 and Height - 1.
			DrawBackground(e, x1, y1, x2, y2, w2, h2, w1, h1, offset, HasRows, HasColumns);
			DrawBorder(e, x1, y1, x2, y2);
		}

		private static void DrawBackground(System.Windows.Forms.PaintEventArgs e, int x1, int y1, int x2, int y2, int w1, int h1, int w2, int h2, int offset, bool hasRows, bool hasColumns)
		{
			// With w2 = Width - 1, a 100 by 80 panel fills a white rectangle from (4, 4) that is
			// 91 by 71 pixels.
			e.Graphics.FillRectangle(Brushes.White, offset, offset, w2 - 2 * offset, h2 - 2 * offset);
			//	lines all around
			e.Graphics.DrawLine(Pens.LightBlue, offset, y1, w2 - offset, y1);
			//	line between top and bottom
			if (hasRows)
				e.Graphics.DrawLine(Pens.LightBlue, x1 + offset, (y1 + y2) / 2, x2 - offset, (y1 + y2) / 2);
			// The outer guide lines run 4 pixels from the panel edge past the frame corners, so
			// they cross there; the middle guides stay 4 pixels inside the frame.
			e.Graphics.DrawLine(Pens.LightBlue, offset, y2, w2 - offset, y2);
			//	lines all around
			e.Graphics.DrawLine(Pens.LightBlue, x1, offset, x1, h2 - offset);
			//	line between left and right
			if (hasColumns)
				e.Graphics.DrawLine(Pens.LightBlue, (x1 + x2) / 2, y1 + offset, (x1 + x2) / 2, y2 - offset);
			e.Graphics.DrawLine(Pens.LightBlue, x2, offset, x2, h2 - offset);
		}

		private void DrawBorder(PaintEventArgs e, int x1, int y1, int x2, int y2)
		{
			// Edges are drawn clockwise from the top-left. Each call passes the two edges it
			// meets, first at its start point and then at its end point, so its ends can be
			// shortened or lengthened at 3 pixel wide corners.
			DrawLineDown(e.Graphics, LeftBorder, x1, y1, x1, y2, TopBorder, BottomBorder);
			DrawLineRight(e.Graphics, BottomBorder, x1, y2, x2, y2, LeftBorder, RightBorder);
			DrawLineUp(e.Graphics, RightBorder, x2, y2, x2, y1, BottomBorder, TopBorder);
			DrawLineLeft(e.Graphics, TopBorder, x2, y1, x1, y1, RightBorder, LeftBorder);

			// Middle lines are drawn last, at the integer midpoints, so they sit on top of the
			// frame.
			DrawLineVertical(e.Graphics, InsideVerticalBorder, (x1 + x2) / 2, y1, (x1 + x2) / 2, y2, TopBorder, BottomBorder);
			DrawLineHorizontal(e.Graphics, InsideHorizontalBorder, x1, (y1 + y2) / 2, x2, (y1 + y2) / 2, LeftBorder, RightBorder);
		}

		/// <summary>
		/// Left edge, drawn downward. Only lines that LineWidth reports as 3 wide get offsets; any
		/// other pattern is drawn as one plain line along the frame.
		/// </summary>
		private void DrawLineDown(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			// Example, assuming LineWidth is 3 for left, top and bottom on the 100 by 80 panel:
			// the first stroke runs at x 11 from y 11 to 68 and the second at x 9 from y 9 to 70,
			// so the inner stroke sits inside the corner and the outer one reaches past it.
			if (LineWidth(linePattern) == 3)
			{
				op1x = op2x = -1;
				startIn = startOut = LineWidth(startPattern) == 3 ? -1 : 0;
				endIn = endOut = LineWidth(endPattern) == 3 ? 1 : 0;
				op1y = -op2x;
				op2y = -op1x;
				startOut = -startIn;
				endOut = -endIn;
				if (linePattern == GridLinePattern.Thick)
					endIn++;
			}
			// A double inside horizontal line meets this edge at its midpoint, so the inner stroke
			// of a double edge is split there to leave room for it.
			GridSplitLine myType = this.InsideHorizontalBorder == GridLinePattern.Double ? GridSplitLine.Inside : GridSplitLine.None;
			// The locals are passed positionally: op1y, startOut, op2y and endOut become the first
			// stroke's start and end shifts, and op1x, startIn, op2x and endIn become the second
			// stroke's shifts.
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Bottom edge, drawn rightward; its start meets the left edge and its end meets the right
		/// edge. With all neighbours 3 wide, the strokes land at y 68 from x 11 to 88 and at y 70
		/// from x 9 to 90, matching the left edge's corner.
		/// </summary>
		private void DrawLineRight(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			if (LineWidth(linePattern) == 3)
			{
				endIn = startIn = 1;
				op1x = op2y = LineWidth(startPattern) == 3 ? -1 : 0;
				op2x = op1y = LineWidth(endPattern) == 3 ? 1 : 0;
				op1y = -op1x;
				op2y = -op2x;
				startOut = -startIn;
				endOut = -endIn;
				if (linePattern == GridLinePattern.Thick)
					op2x++;
			}
			// Split by a double inside vertical line, which meets this edge in the middle.
			GridSplitLine myType = this.InsideVerticalBorder == GridLinePattern.Double ? GridSplitLine.Inside : GridSplitLine.None;
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Right edge, drawn upward from the bottom corner; the shifts mirror DrawLineDown, giving
		/// strokes at x 88 and x 90.
		/// </summary>
		private void DrawLineUp(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			if (LineWidth(linePattern) == 3)
			{
				endIn = op1x = op2x = 1;
				startIn = LineWidth(startPattern) == 3 ? 1 : 0;
				endIn = LineWidth(endPattern) == 3 ? -1 : 0;
				if (linePattern == GridLinePattern.Thick)
					startIn++;
				op1y = -op2x;
				op2y = -op1x;
				startOut = -startIn;
				endOut = -endIn;
			}
			GridSplitLine myType = this.InsideHorizontalBorder == GridLinePattern.Double ? GridSplitLine.Inside : GridSplitLine.None;
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Top edge, drawn leftward from the top-right corner back to the top-left, closing the
		/// clockwise frame.
		/// </summary>
		private void DrawLineLeft(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			if (LineWidth(linePattern) == 3)
			{
				startIn = endIn = -1;
				op1x = LineWidth(startPattern) == 3 ? 1 : 0;
				op2x = LineWidth(endPattern) == 3 ? -1 : 0;
				if (linePattern == GridLinePattern.Thick)
					op1x++;
				op1y = -op1x;
				op2y = -op2x;
				startOut = -startIn;
				endOut = -endIn;
			}
			GridSplitLine myType = this.InsideVerticalBorder == GridLinePattern.Double ? GridSplitLine.Inside : GridSplitLine.None;
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Middle vertical line. Its two double strokes sit one pixel either side of the centre,
		/// and both are trimmed by the same amount at each end.
		/// </summary>
		private void DrawLineVertical(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			if (LineWidth(linePattern) == 3)
			{
				endIn = op1x = op2x = 1;
				startIn = LineWidth(startPattern) == 3 ? 1 : 0;
				endIn = LineWidth(endPattern) == 3 ? -1 : 0;
				if (linePattern == GridLinePattern.Thick)
					startIn++;
				op1y = -op2x;
				startOut = startIn;
				op2y = -op1x;
				endOut = endIn;
			}
			else
			{
				// Single-stroke patterns still stop 1 pixel short of a 3-wide top or bottom edge,
				// so they end at its inner stroke instead of crossing it.
				startIn = LineWidth(startPattern) == 3 ? 1 : 0;
				endIn = LineWidth(endPattern) == 3 ? -1 : 0;
			}
			// Both strokes are split where a double middle horizontal line crosses, leaving a gap
			// at the crossing point.
			GridSplitLine myType = this.InsideHorizontalBorder == GridLinePattern.Double ? GridSplitLine.Both : GridSplitLine.None;
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Middle horizontal line; with double edges on both sides, its strokes run at y 38 and 40
		/// from x 11 to 88 on the 100 by 80 panel.
		/// </summary>
		private void DrawLineHorizontal(System.Drawing.Graphics graphics, GridLinePattern linePattern, int x1, int y1, int x2, int y2, GridLinePattern startPattern, GridLinePattern endPattern)
		{
			if (linePattern == GridLinePattern.None)
				return;
			int startOut = 0;
			int startIn = 0;
			int endOut = 0;
			int endIn = 0;
			int op1x = 0;
			int op1y = 0;
			int op2x = 0;
			int op2y = 0;
			if (LineWidth(linePattern) == 3)
			{
				endIn = startIn = -1;
				op1x = LineWidth(startPattern) == 3 ? 1 : 0;
				op2x = LineWidth(endPattern) == 3 ? -1 : 0;
				if (linePattern == GridLinePattern.Thick)
					op1x++;
				op1y = op1x;
				startOut = -startIn;
				op2y = op2x;
				endOut = -endIn;
			}
			else
			{
				// As with the vertical line, a single stroke is shortened by 1 pixel at each
				// 3-wide side edge.
				op1x = LineWidth(startPattern) == 3 ? 1 : 0;
				op2x = LineWidth(endPattern) == 3 ? -1 : 0;
			}

			GridSplitLine myType = this.InsideVerticalBorder == GridLinePattern.Double ? GridSplitLine.Both : GridSplitLine.None;
			DrawTheLine(graphics, linePattern, myType, x1, y1, x2, y2, op1y, startOut, op2y, endOut, op1x, startIn, op2x, endIn);
		}

		/// <summary>
		/// Widths come only from ObvolorBorders, so the drawing and the rest of the library treat
		/// each pattern as the same width.
		/// </summary>
		private int LineWidth(GridLinePattern linePattern)
		{
			return ObvolorBorders.LineWidth(linePattern);

		}
		/// <summary>
		/// Draws one border segment with a black pen from ObvolorBorders.LinePen. Thick lines apply
		/// only the shift along the line's own axis, and Mixed and other patterns draw one stroke
		/// using the second set of shifts.
		/// </summary>
		private static void DrawTheLine(System.Drawing.Graphics graphics, GridLinePattern linePattern, GridSplitLine mySplit, int x1, int y1, int x2, int y2, int dxi1, int dyi1, int dxi2, int dyi2, int dxo1, int dyo1, int dxo2, int dyo2)
		{
			Pen pn = ObvolorBorders.LinePen( linePattern, Color.Black);
			switch (linePattern)
			{
				case GridLinePattern.None:
					break;
				case GridLinePattern.Double:
					DrawDoubleLines(graphics, pn, mySplit, x1, y1, x2, y2, dxi1, dyi1, dxi2, dyi2, dxo1, dyo1, dxo2, dyo2);
					break;
				case GridLinePattern.Thick:
					// The 3 pixel pen is centred on the frame coordinate, so a thick edge covers
					// the same pixels as both strokes of a double edge.
					pn.Width = 3;
					if (x1 == x2)
						graphics.DrawLine(pn, x1, y1 + dyo1, x2, y2 + dyo2);
					else
						graphics.DrawLine(pn, x1 + dxo1, y1, x2 + dxo2, y2);
					break;
				case GridLinePattern.Mixed:
				default:
					graphics.DrawLine(pn, x1 + dxo1, y1 + dyo1, x2 + dxo2, y2 + dyo2);
					break;
			}
		}
		/// <summary>
		/// Draws two strokes of a double line, one from each set of shifts. A stroke whose flag is
		/// set is cut into two pieces either side of its integer midpoint.
		/// </summary>
		private static void DrawDoubleLines(System.Drawing.Graphics graphics, Pen pn, GridSplitLine mySplit, int x1, int y1, int x2, int y2, int dxi1, int dyi1, int dxi2, int dyi2, int dxo1, int dyo1, int dxo2, int dyo2)
		{
			int yi, xi, dxy;
			if ((mySplit & GridSplitLine.Inside) > 0)
			{
				if (x1 == x2)
				{
					// Example: a stroke from y 11 to 68 gives yi = 39 and is drawn as 11 to 38 and
					// 40 to 68, leaving pixel 39 free for the crossing line at y 39.
					yi = (y1 + dyi1 + y2 + dyi2) / 2;
					dxy = y2 > y1 ? 1 : -1;
					graphics.DrawLine(pn, x1 + dxi1, y1 + dyi1, x2 + dxi2, yi - dxy);
					graphics.DrawLine(pn, x1 + dxi1, yi + dxy, x2 + dxi2, y2 + dyi2);
				}
				else
				{
					xi = (x1 + dxi1 + x2 + dxi2) / 2;
					// The gap moves with the drawing direction, so leftward and upward lines split
					// correctly too.
					dxy = x2 > x1 ? 1 : -1;
					graphics.DrawLine(pn, x1 + dxi1, y1 + dyi1, xi - dxy, y2 + dyi2);
					graphics.DrawLine(pn, xi + dxy, y1 + dyi1, x2 + dxi2, y2 + dyi2);
				}
			}
			else
				graphics.DrawLine(pn, x1 + dxi1, y1 + dyi1, x2 + dxi2, y2 + dyi2);

			// The second stroke is split independently, so GridSplitLine.Inside leaves it whole.
			if ((mySplit & GridSplitLine.Outside) > 0)
			{
				if (x1 == x2)
				{
					yi = (y1 + dyo1 + y2 + dyo2) / 2;
					dxy = y2 > y1 ? 1 : -1;
					graphics.DrawLine(pn, x1 + dxo1, y1 + dyo1, x2 + dxo2, yi - dxy);
					graphics.DrawLine(pn, x1 + dxo1, yi + dxy, x2 + dxo2, y2 + dyo2);
				}
				else
				{
					xi = (x1 + dxo1 + x2 + dxo2) / 2;
					dxy = x2 > x1 ? 1 : -1;
					graphics.DrawLine(pn, x1 + dxo1, y1 + dyo1, xi - dxy, y2 + dyo2);
					graphics.DrawLine(pn, xi + dxy, y1 + dyo1, x2 + dxo2, y2 + dyo2);
				}
			}
			else
				graphics.DrawLine(pn, x1 + dxo1, y1 + dyo1, x2 + dxo2, y2 + dyo2);
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the pens and brushes used come from
			// shared library sources and are not owned by the panel.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Designer generated
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
	#endregion
}
