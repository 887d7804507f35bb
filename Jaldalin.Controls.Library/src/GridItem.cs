using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// A table step in the step editor: its grid (Content.MyGrid.Data, the XML of ObvolorFlexGrid)
	/// shown and edited in an ObvolorFlexGrid, saved back with the cells' text as the content's
	/// text (what searches read) when it has changed.
	/// </summary>
	public class GridItem : EditItem
	{
		private Label lblTab;
		private ObvolorFlexGrid _MyFlexGrid;
		public ObvolorFlexGrid MyFlexGrid { get { return _MyFlexGrid; } }
		private string _OrigXml;
		// The box a cell is edited in, as a step's text is (so the RO panel inserts into it); hidden
		// and read-only while no cell is edited.
		private StepRTB _CellEditor;
		private int _EditRow = -1, _EditCol = -1;
		private bool _EditJustStarted;
		public override StepRTB MyStepRTB { get { return _CellEditor; } }
		public GridItem()
		{
			InitializeComponent();
		}
		public GridItem(ItemInfo itemInfo, StepPanel myStepPanel, EditItem myParentEditItem, ChildRelation myChildRelation, bool expand, EditItem nextEditItem)
		{
			InitializeComponent();
			MyItemInfo = itemInfo;
			LoadGrid();
			RefreshTab();
			SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, nextEditItem, false);
			IdentifyMe(false);
			itemInfo.MyContent.Changed += new ContentInfoEvent(MyContent_Changed);
		}
		private void InitializeComponent()
		{
			this.lblTab = new Label();
			this._MyFlexGrid = new ObvolorFlexGrid();
			this._CellEditor = new StepRTB();
			this.SuspendLayout();
			this.lblTab.AutoSize = false;
			this.lblTab.Location = new Point(0, 2);
			this.lblTab.Size = new Size(60, 20);
			this._MyFlexGrid.Location = new Point(60, 2);
			this._MyFlexGrid.ScrollBars = ScrollBars.None;
			this._MyFlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
			this._MyFlexGrid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			this._MyFlexGrid.Enter += new EventHandler(_MyFlexGrid_Enter);
			this._MyFlexGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(_MyFlexGrid_AfterEdit);
			this._MyFlexGrid.SelChange += new EventHandler(_MyFlexGrid_SelChange);
			this._MyFlexGrid.RtfCellEditing = true;
			this._MyFlexGrid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(_MyFlexGrid_StartEdit);
			this._MyFlexGrid.KeyPress += new KeyPressEventHandler(_MyFlexGrid_KeyPress);
			this._CellEditor.Visible = false;
			this._CellEditor.ReadOnly = true;
			this._CellEditor.BorderStyle = BorderStyle.None;
			this._CellEditor.ScrollBars = RichTextBoxScrollBars.None;
			this._CellEditor.WordWrap = false;
			this._CellEditor.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e) { if (e.KeyCode == Keys.Tab) e.IsInputKey = true; };
			this._CellEditor.KeyDown += new KeyEventHandler(_CellEditor_KeyDown);
			this._CellEditor.DoSaveContents += new StepRTBEvent(_CellEditor_DoSaveContents);
			this._MyFlexGrid.Controls.Add(this._CellEditor);
			this.Controls.Add(this.lblTab);
			this.Controls.Add(this._MyFlexGrid);
			this.Size = new Size(400, 30);
			this.ResumeLayout(false);
		}
		private static string GridXml(ObvolorFlexGrid grid)
		{
			using (StringWriter sw = new StringWriter())
			{
				grid.WriteXml(sw);
				return sw.ToString();
			}
		}
		/// <summary>The grid from the content's Grid; a table kept only as text gets a grid of its lines and columns.</summary>
		private void LoadGrid()
		{
			GridInfo gi = MyItemInfo.MyContent.MyGrid;
			if (gi != null && !string.IsNullOrEmpty(gi.Data))
				using (StringReader sr = new StringReader(gi.Data))
					_MyFlexGrid.ReadXml(sr);
			else
			{
				_MyFlexGrid.ParseTableFromText(DisplayText.StaticStripRtfCommands(MyItemInfo.MyContent.Text ?? ""), GridLinePattern.Single);
				_MyFlexGrid.AutoSizeCols();
			}
			_OrigXml = GridXml(_MyFlexGrid);
			SizeToGrid();
		}
		/// <summary>Sizes the grid to its rows and columns (it does not scroll) and the item to the grid.</summary>
		public void SizeToGrid()
		{
			int w = 3, h = 3;
			for (int c = 0; c < _MyFlexGrid.Cols.Count; c++) w += _MyFlexGrid.Cols[c].WidthDisplay;
			for (int r = 0; r < _MyFlexGrid.Rows.Count; r++) h += _MyFlexGrid.Rows[r].HeightDisplay;
			_MyFlexGrid.Size = new Size(w, h);
			if (Height != h + 6)
			{
				Height = h + 6;
				if (MyStepPanel != null) MyStepPanel.Reflow();
			}
			_MyFlexGrid.Invalidate(true);
		}
		void _MyFlexGrid_Enter(object sender, EventArgs e)
		{
			if (MyStepPanel == null || MyStepPanel.DisplayItemChanging) return;
			MyStepPanel.SelectedEditItem = this;
		}
		void _MyFlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			_MyFlexGrid.AutoSizeRows();
			SizeToGrid();
		}
		#region Cell editing
		/// <summary>The cell's text in the stored form of step text (RTF commands, links, without the RTF header).</summary>
		private static string CellStoredText(object value)
		{
			string s = value == null ? "" : value.ToString();
			return s.StartsWith(@"{\rtf") ? DisplayText.StaticStripRtfCommands(s) : s;
		}
		// The grid starts an edit (a key, F2, a click on the current cell): the cell is edited in the cell box.
		void _MyFlexGrid_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			e.Cancel = true;
			C1.Win.C1FlexGrid.CellRange range = _MyFlexGrid.GetMergedRange(e.Row, e.Col);
			if (range.r1 != _EditRow || range.c1 != _EditCol) StartCellEdit(e.Row, e.Col);
			_CellEditor.Focus();
		}
		// The key that started the edit replaces the cell's text.
		void _MyFlexGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!_EditJustStarted || char.IsControl(e.KeyChar)) return;
			_EditJustStarted = false;
			_CellEditor.SelectAll();
			_CellEditor.SelectedText = e.KeyChar.ToString();
			e.Handled = true;
		}
		void _MyFlexGrid_SelChange(object sender, EventArgs e)
		{
			if (_EditRow >= 0 && !_MyFlexGrid.GetMergedRange(_MyFlexGrid.Row, _MyFlexGrid.Col).Contains(_EditRow, _EditCol)) EndCellEdit(true);
			_MyFlexGrid.Invalidate(true);
		}
		/// <summary>Shows the cell's text, with its links, in the cell box over the cell.</summary>
		public void StartCellEdit(int row, int col)
		{
			EndCellEdit(true);
			C1.Win.C1FlexGrid.CellRange range = _MyFlexGrid.GetMergedRange(row, col);
			if (_CellEditor.MyItemInfo == null) _CellEditor.MyItemInfo = MyItemInfo;
			string stored = CellStoredText(_MyFlexGrid[range.r1, range.c1]);
			_CellEditor.OrigDisplayText.OriginalText = stored;
			_CellEditor.ResetLinks();
			_CellEditor.SetupRichText(stored, _CellEditor.OrigDisplayText.TextFont);
			int x = 0, y = 0, w = 0, h = 0;
			for (int c = 0; c <= range.c2; c++) if (c < range.c1) x += _MyFlexGrid.Cols[c].WidthDisplay; else w += _MyFlexGrid.Cols[c].WidthDisplay;
			for (int r = 0; r <= range.r2; r++) if (r < range.r1) y += _MyFlexGrid.Rows[r].HeightDisplay; else h += _MyFlexGrid.Rows[r].HeightDisplay;
			_CellEditor.Bounds = new Rectangle(x + 2, y + 2, Math.Max(4, w - 4), Math.Max(4, h - 4));
			_EditRow = range.r1; _EditCol = range.c1;
			_CellEditor.ReadOnly = false;
			_CellEditor.Visible = true;
			_CellEditor.BringToFront();
			_CellEditor.Select(_CellEditor.TextLength, 0);
			_CellEditor.ClearUndoRedo();
			_EditJustStarted = true;
		}
		/// <summary>Puts the cell box's text (with its links) into the cell being edited.</summary>
		private void CommitCell()
		{
			string db = _CellEditor.GetDbText().TrimEnd('\r', '\n');
			if (db == CellStoredText(_MyFlexGrid[_EditRow, _EditCol])) return;
			_MyFlexGrid[_EditRow, _EditCol] = db.Contains("\\") ? ObvolorFlexGrid.RtfCell(db, _CellEditor.Font) : db;
		}
		/// <summary>Ends the cell's edit, keeping the text typed or not.</summary>
		public void EndCellEdit(bool keep)
		{
			if (_EditRow < 0) return;
			if (keep) CommitCell();
			_EditRow = _EditCol = -1;
			_EditJustStarted = false;
			bool focused = _CellEditor.Focused;
			_CellEditor.Visible = false;
			_CellEditor.ReadOnly = true;
			if (focused) _MyFlexGrid.Focus();
			_MyFlexGrid.AutoSizeRows();
			SizeToGrid();
		}
		void _CellEditor_KeyDown(object sender, KeyEventArgs e)
		{
			_EditJustStarted = false;
			if (e.KeyCode == Keys.Escape || (e.KeyCode == Keys.Enter && !e.Shift))
			{
				EndCellEdit(e.KeyCode == Keys.Enter);
				e.Handled = e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Tab)
			{
				// Tab moves across to the next cell (Shift+Tab back), as the grid's KeyActionTab has it
				C1.Win.C1FlexGrid.CellRange range = _MyFlexGrid.GetMergedRange(_EditRow, _EditCol);
				int cols = _MyFlexGrid.Cols.Count, n = _MyFlexGrid.Rows.Count * cols;
				int k = e.Shift ? range.r1 * cols + range.c1 - 1 : range.r1 * cols + range.c2 + 1;
				EndCellEdit(true);
				if (k >= 0 && k < n) _MyFlexGrid.Select(k / cols, k % cols);
				e.Handled = e.SuppressKeyPress = true;
			}
		}
		// The RO panel put an RO into the cell box: the cell is saved (with the RO's usage), and the box takes the link's id.
		void _CellEditor_DoSaveContents(object sender, EventArgs args)
		{
			if (_EditRow < 0) return;
			CommitCell();
			SaveGrid();
			_CellEditor.OrigDisplayText.OriginalText = CellStoredText(_MyFlexGrid[_EditRow, _EditCol]);
			_CellEditor.ResetLinks();
		}
		#endregion
		#region Table commands
		private int CurRow { get { return Math.Max(0, _MyFlexGrid.Row); } }
		private int CurCol { get { return Math.Max(0, _MyFlexGrid.Col); } }
		public void InsertRowBefore() { EndCellEdit(true); _MyFlexGrid.InsertRow(CurRow); SizeToGrid(); }
		public void InsertRowAfter() { EndCellEdit(true); _MyFlexGrid.InsertRow(_MyFlexGrid.Selection.r2 + 1); SizeToGrid(); }
		public void InsertColumnBefore() { EndCellEdit(true); _MyFlexGrid.InsertCol(CurCol); SizeToGrid(); }
		public void InsertColumnAfter() { EndCellEdit(true); _MyFlexGrid.InsertCol(_MyFlexGrid.Selection.c2 + 1); SizeToGrid(); }
		public void RemoveSelectedRows()
		{
			EndCellEdit(true);
			C1.Win.C1FlexGrid.CellRange sel = _MyFlexGrid.Selection;
			for (int r = sel.r2; r >= sel.r1 && _MyFlexGrid.Rows.Count > 1; r--) _MyFlexGrid.RemoveRow(r);
			SizeToGrid();
		}
		public void RemoveSelectedColumns()
		{
			EndCellEdit(true);
			C1.Win.C1FlexGrid.CellRange sel = _MyFlexGrid.Selection;
			for (int c = sel.c2; c >= sel.c1 && _MyFlexGrid.Cols.Count > 1; c--) _MyFlexGrid.RemoveCol(c);
			SizeToGrid();
		}
		public void MergeCells() { EndCellEdit(true); _MyFlexGrid.MergeCells(_MyFlexGrid.Selection); }
		public void SplitCells() { EndCellEdit(true); _MyFlexGrid.SplitCells(_MyFlexGrid.Selection); }
		/// <summary>Shows the lines of the selected cells in the border picker.</summary>
		public void InitializeBorder(BorderSelectionPanel panel)
		{
			panel.InitializeBorder(_MyFlexGrid, _MyFlexGrid.Selection);
		}
		/// <summary>Gives the selected cells the sides the border picker shows.</summary>
		public void SetBorders(BorderSelectionPanel panel)
		{
			EndCellEdit(true);
			_MyFlexGrid.SetBorders(_MyFlexGrid.Selection, panel.TopBorder, panel.InsideHorizontalBorder, panel.BottomBorder, panel.LeftBorder, panel.InsideVerticalBorder, panel.RightBorder);
		}
		/// <summary>
		/// Makes a table of rows x cols empty cells (single lines) as the last table of a step, and
		/// shows it in the step editor under the step's item.
		/// </summary>
		public static ItemInfo InsertTable(EditItem stepItem, int rows, int cols)
		{
			ItemInfo step = stepItem.MyItemInfo;
			ItemInfo lastTable = step.Tables == null || step.Tables.Count == 0 ? null : step.Tables[step.Tables.Count - 1];
			int type = 20000 + (step.ActiveFormat.PlantFormat.FormatData.StepDataList["Table"].Index ?? 5);
			int itemID = Item.MakeNewItem(step, lastTable, null, "", type, E_FromType.Table);
			string xml;
			using (ObvolorFlexGrid grid = new ObvolorFlexGrid())
			{
				grid.Rows.Fixed = 0; grid.Cols.Fixed = 0;
				grid.Rows.Count = rows; grid.Cols.Count = cols;
				grid.Cols.DefaultSize = 100;
				grid.Rows.DefaultSize = 20;
				xml = GridXml(grid);
			}
			ItemInfo table = ItemInfo.Get(itemID);
			using (Content content = Content.Get(table.MyContent.ContentID))
				Grid.MakeGrid(content, xml, "", DateTime.Now, ObvolorSettings.UserID);
			step.MyContent.RefreshContentParts();
			table = ItemInfo.Get(itemID);
			table.MyContent.RefreshContentParts();
			if (stepItem.MyStepPanel != null)
			{
				EditItem next = null;
				foreach (EditItem ei in stepItem.MyAfterEditItems)
					if (!ei.MyItemInfo.IsTable) { next = ei; break; }
				EditItem shown = stepItem.AddChildAfter(table, next);
				stepItem.MyStepPanel.SelectedEditItem = shown;
				shown.ItemSelect();
			}
			return table;
		}
		#endregion
		/// <summary>Ends a cell's edit and saves the grid.</summary>
		public override void SaveContents()
		{
			EndCellEdit(true);
			SaveGrid();
		}
		// An RO link in a cell: its usage id (or <NewID> when new), ROID and RO database id.
		private static readonly Regex RoCellLink = new Regex(@"#Link:ReferencedObject:(<NewID>|[0-9]+) ([0-9a-zA-Z]+) ([0-9]+)");
		private bool _Saving;
		/// <summary>
		/// Saves the grid (and its cells' text as the content's text) when it has changed since loaded
		/// or saved. An RO put into a cell gets its usage in the content's RO usages, whose id the
		/// link then holds, and the usage of a link gone from the cells is removed, as for step text.
		/// </summary>
		private void SaveGrid()
		{
			if (MyItemInfo == null) return;
			string xml = GridXml(_MyFlexGrid);
			if (xml == _OrigXml) return;
			int contentID = MyItemInfo.MyContent.ContentID;
			List<ContentRoUsage> added = new List<ContentRoUsage>();
			List<string> kept = new List<string>();
			_Saving = true;
			try
			{
				using (Content content = Content.Get(contentID))
				{
					for (int r = 0; r < _MyFlexGrid.Rows.Count; r++)
						for (int c = 0; c < _MyFlexGrid.Cols.Count; c++)
							foreach (Match m in RoCellLink.Matches(_MyFlexGrid[r, c] as string ?? ""))
								if (m.Groups[1].Value != "<NewID>") kept.Add(m.Groups[1].Value);
								else using (RODb rodb = RODb.GetJustRoDb(int.Parse(m.Groups[3].Value)))
									added.Add(content.ContentRoUsages.Add(m.Groups[2].Value, rodb));
					bool removed = false;
					foreach (Match m in RoCellLink.Matches(_OrigXml ?? ""))
						if (m.Groups[1].Value != "<NewID>" && !kept.Contains(m.Groups[1].Value))
							foreach (ContentRoUsage rou in content.ContentRoUsages)
								if (rou.ROUsageID.ToString() == m.Groups[1].Value) { content.ContentRoUsages.Remove(rou); removed = true; break; }
					if (added.Count > 0 || removed) content.Save();
				}
				if (added.Count > 0)
				{
					int k = 0;
					for (int r = 0; r < _MyFlexGrid.Rows.Count; r++)
						for (int c = 0; c < _MyFlexGrid.Cols.Count; c++)
						{
							string s = _MyFlexGrid[r, c] as string;
							if (s != null && s.Contains("<NewID>"))
								_MyFlexGrid[r, c] = RoCellLink.Replace(s, delegate(Match m)
								{
									return m.Groups[1].Value != "<NewID>" || k >= added.Count ? m.Value : "#Link:ReferencedObject:" + added[k++].ROUsageID + " " + m.Groups[2].Value + " " + m.Groups[3].Value;
								});
						}
					xml = GridXml(_MyFlexGrid);
				}
				using (Grid grid = Grid.Get(contentID))
				{
					if (grid == null)
						using (Content content = Content.Get(contentID))
							Grid.MakeGrid(content, xml, "", DateTime.Now, ObvolorSettings.UserID);
					else
					{
						grid.Data = xml;
						grid.DTS = DateTime.Now;
						grid.UserID = ObvolorSettings.UserID;
						grid.Save();
					}
				}
				_OrigXml = xml;
				using (Content content = Content.Get(contentID))
				{
					content.Text = _MyFlexGrid.GetSearchableText();
					content.DTS = DateTime.Now;
					content.UserID = ObvolorSettings.UserID;
					content.Save();
				}
			}
			finally { _Saving = false; }
		}
		public override void SaveCurrentAndContents() { SaveContents(); }
		public override void RefreshContent()
		{
			if (_MyFlexGrid.ContainsFocus || _Saving || _EditRow >= 0) return;
			LoadGrid();
			RefreshTab();
		}
		public override void RefreshTab()
		{
			Tab tab = MyItemInfo == null ? null : MyItemInfo.MyTab;
			lblTab.Text = tab == null ? "" : tab.CleanText;
		}
		public override void RefreshOrdinal() { RefreshTab(); }
		public override void SetupHeader(ItemInfo itemInfo) { }
		public override void IdentifyMe(bool highlight)
		{
			BackColor = MyStepPanel == null ? Color.White : (highlight ? Color.Gray : (MyItemInfo != null && MyItemInfo.ItemAnnotationCount > 0 ? MyStepPanel.AnnotationColor : MyStepPanel.PanelColor));
		}
		public override void SetActive() { BackColor = MyStepPanel.ActiveColor; }
		public override void ItemSelect() { _MyFlexGrid.Focus(); ScrollToCenter(); }
		public override void ItemShow() { ScrollToCenter(); }
		public override void SetFocus() { _MyFlexGrid.Focus(); }
		public override void SetText() { RefreshContent(); }
		public override void ToggleEditView(E_ViewMode vwMode) { SaveContents(); _MyFlexGrid.Enabled = vwMode == E_ViewMode.Edit; }
		public override void RefreshDisplay(bool activeMode) { RefreshContent(); }
		public override void SetToolTip(string tip) { }
		public override void HandleResize() { SizeToGrid(); }
		public override void MatchExpanded() { }
		public override void ShowExpanded() { }
		public override void SetExpandAndExpander(ItemInfo itemInfo) { }
		public override void AdjustTableWidthAndLocation() { }
		public override int TableWidth { get { return _MyFlexGrid.Width; } }
		public override int ItemLeft { get { return Left + lblTab.Left; } set { Left = value - lblTab.Left; } }
		public override Point ItemLocation { get { return new Point(Left + lblTab.Left, Top); } set { Location = new Point(value.X - lblTab.Left, value.Y); } }
		public override int ItemWidth { get { return Width - lblTab.Left; } set { Width = value + lblTab.Left; } }
		public override int ContentWidth { get { return _MyFlexGrid.Width; } set { } }
		public override int BorderWidth { get { return 0; } }
		public override Point ContentLocation { get { return new Point(Left + _MyFlexGrid.Left, Top); } set { Location = new Point(value.X - _MyFlexGrid.Left, value.Y); } }
		public override int ContentLeft { get { return Left + _MyFlexGrid.Left; } }
		public override string TabFormat { get { return MyItemInfo == null || MyItemInfo.MyTab == null ? null : MyItemInfo.MyTab.Text; } set { } }
		public override bool Expanded { get { return true; } set { } }
		public override bool CanExpand { get { return false; } set { } }
		public override int TabLeft { get { return lblTab.Left; } set { lblTab.Left = value; } }
		public override Font TabFont { get { return lblTab.Font; } set { lblTab.Font = value; } }
		public override string TabText { get { return lblTab.Text; } }
		public override Point TabLocation { get { return lblTab.Location; } }
		public override Font ContentFont { get { return _MyFlexGrid.Font; } set { _MyFlexGrid.Font = value; } }
		public override float ContentTop { get { return _MyFlexGrid.Top; } }
		public override bool Empty { get { return _MyFlexGrid.GetSearchableText().Trim() == ""; } set { if (value) _MyFlexGrid.Clear(); } }
		public override string SelectedTextForFind { get { return ObvolorFlexGrid.CellText(_MyFlexGrid[CurRow, CurCol]); } }
		public override bool SpellCheckNext() { return true; }
		public override void PositionToEnd() { _MyFlexGrid.Select(_MyFlexGrid.Rows.Count - 1, _MyFlexGrid.Cols.Count - 1); }
		public override void PositionToStart() { _MyFlexGrid.Select(0, 0); }
		/// <summary>Selects the next (or previous) cell after the current one whose text holds str.</summary>
		public override bool FindText(string str, bool caseSensitive, bool matchWholeWord, bool reverse)
		{
			int cols = _MyFlexGrid.Cols.Count, n = _MyFlexGrid.Rows.Count * cols;
			int at = CurRow * cols + CurCol;
			for (int i = 1; i <= n; i++)
			{
				int k = reverse ? at - i : at + i;
				if (k < 0 || k >= n) break;
				string text = ObvolorFlexGrid.CellText(_MyFlexGrid[k / cols, k % cols]);
				if (text.IndexOf(str, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0)
				{
					_MyFlexGrid.Select(k / cols, k % cols);
					return true;
				}
			}
			return false;
		}
		public override DialogResult ReplaceText(string rpltxt, string fndstr, bool caseSensitive, bool matchWholeWord, bool reverse, bool prompt, IWin32Window fndrpldlg)
		{
			if (!FindText(fndstr, caseSensitive, matchWholeWord, reverse)) return DialogResult.No;
			DialogResult dr = prompt ? MessageBox.Show(fndrpldlg, "Replace this occurrence?", "Replace", MessageBoxButtons.YesNoCancel) : DialogResult.Yes;
			if (dr == DialogResult.Yes)
				_MyFlexGrid[CurRow, CurCol] = System.Text.RegularExpressions.Regex.Replace(ObvolorFlexGrid.CellText(_MyFlexGrid[CurRow, CurCol]),
					System.Text.RegularExpressions.Regex.Escape(fndstr), rpltxt.Replace("$", "$$"), caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return dr;
		}
		protected override void Dispose(bool disposing)
		{
			_BeingDisposed = true;
			if (MyItemInfo != null) MyItemInfo.MyContent.Changed -= new ContentInfoEvent(MyContent_Changed);
			DisposeOfChildren(MyAfterEditItems);
			DisposeOfChildren(MyBeforeEditItems);
			DisposeOfChildren(MyRNOEditItems);
			RemoveItem();
			base.Dispose(disposing);
		}
	}
}
