using System;
using System.Drawing;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// An item of the step editor whose content is text (procedure and section titles, steps,
	/// cautions, notes, RNOs): its tab (number) on the left and its text in a StepRTB, which saves
	/// the text back through DisplayText when it has changed.
	/// </summary>
	public class RTBItem : EditItem
	{
		private Label lblTab;
		private StepRTB _MyStepRTB;
		public override StepRTB MyStepRTB { get { return _MyStepRTB; } }
		public RTBItem()
		{
			InitializeComponent();
		}
		public RTBItem(ItemInfo itemInfo, StepPanel myStepPanel, EditItem myParentEditItem, ChildRelation myChildRelation, bool expand, EditItem nextEditItem)
		{
			InitializeComponent();
			_MyStepRTB.VwMode = myStepPanel == null ? E_ViewMode.Edit : myStepPanel.VwMode;
			// Mono's box drops the formats of text loaded before its window is made, so it is made first.
			IntPtr window = _MyStepRTB.Handle;
			_MyStepRTB.MyItemInfo = itemInfo;
			SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, nextEditItem, false);
			RefreshTab();
			IdentifyMe(false);
			// A change saved elsewhere (a section's title in its properties) is shown at once, so a later edit here saves.
			itemInfo.MyContent.Changed += new ContentInfoEvent(MyContent_ChangedElsewhere);
		}
		private void InitializeComponent()
		{
			this.lblTab = new Label();
			this._MyStepRTB = new StepRTB();
			this.SuspendLayout();
			this.lblTab.AutoSize = false;
			this.lblTab.Location = new Point(0, 2);
			this.lblTab.Size = new Size(60, 20);
			this._MyStepRTB.BorderStyle = BorderStyle.None;
			this._MyStepRTB.Location = new Point(60, 2);
			this._MyStepRTB.ScrollBars = RichTextBoxScrollBars.None;
			this._MyStepRTB.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			this._MyStepRTB.Enter += new EventHandler(_MyStepRTB_Enter);
			this._MyStepRTB.ContentsResized += new ContentsResizedEventHandler(_MyStepRTB_ContentsResized);
			this._MyStepRTB.TextChanged += new EventHandler(_MyStepRTB_LayoutChanged);
			this._MyStepRTB.SizeChanged += new EventHandler(_MyStepRTB_SizeChanged);
			this._MyStepRTB.KeyDown += new KeyEventHandler(_MyStepRTB_KeyDown);
			this._MyStepRTB.MouseDown += new MouseEventHandler(_MyStepRTB_MouseDown);
			this._MyStepRTB.DoSaveContents += new StepRTBEvent(_MyStepRTB_DoSaveContents);
			this.Controls.Add(this.lblTab);
			this.Controls.Add(this._MyStepRTB);
			this.Size = new Size(400, 26);
			this.ResumeLayout(false);
		}
		void _MyStepRTB_Enter(object sender, EventArgs e)
		{
			if (MyStepPanel == null || MyStepPanel.DisplayItemChanging) return;
			MyStepPanel.SelectedEditItem = this;
		}
		void _MyStepRTB_ContentsResized(object sender, ContentsResizedEventArgs e)
		{
			int h = Math.Max(20, e.NewRectangle.Height + 4);
			if (_MyStepRTB.Height == h) return;
			_MyStepRTB.Height = h;
			Height = h + 4;
			if (MyStepPanel != null) MyStepPanel.Reflow();
		}
		// Mono's box raises no ContentsResized: its text's height is taken from where its last line lies, when the text
		// or the width changes; after a width change, once that resize is over (Mono's window keeps the size it had when
		// its size is set again within its resize).
		void _MyStepRTB_LayoutChanged(object sender, EventArgs e)
		{
			if (IsDisposed) return;
			int h = _MyStepRTB.GetPositionFromCharIndex(_MyStepRTB.TextLength).Y - _MyStepRTB.GetPositionFromCharIndex(0).Y + _MyStepRTB.Font.Height;
			_MyStepRTB_ContentsResized(sender, new ContentsResizedEventArgs(new Rectangle(0, 0, _MyStepRTB.Width, h)));
		}
		void _MyStepRTB_SizeChanged(object sender, EventArgs e)
		{
			if (IsHandleCreated) BeginInvoke(new EventHandler(_MyStepRTB_LayoutChanged), sender, e);
		}
		void _MyStepRTB_KeyDown(object sender, KeyEventArgs e)
		{
			if (MyStepPanel == null) return;
			if (e.KeyCode == Keys.Up && _MyStepRTB.GetLineFromCharIndex(_MyStepRTB.SelectionStart) == 0)
				MyStepPanel.CursorMovement(this, Point.Empty, E_ArrowKeys.Up);
			else if (e.KeyCode == Keys.Down && _MyStepRTB.GetLineFromCharIndex(_MyStepRTB.SelectionStart) == _MyStepRTB.GetLineFromCharIndex(_MyStepRTB.TextLength))
				MyStepPanel.CursorMovement(this, Point.Empty, E_ArrowKeys.Down);
		}
		// Mono's box takes no focus on a right click: the step is selected so that its menu (the ribbon's) acts on it, not on the step selected before.
		void _MyStepRTB_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && !_MyStepRTB.Focused) _MyStepRTB.Focus();
		}
		void _MyStepRTB_DoSaveContents(object sender, EventArgs args)
		{
			SaveContents();
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			_MyStepRTB.Width = Math.Max(20, Width - _MyStepRTB.Left - 4);
		}
		/// <summary>Saves the text when it has changed since it was loaded (or last saved).</summary>
		public override void SaveContents()
		{
			if (_MyStepRTB.OrigDisplayText == null || _MyStepRTB.ReadOnly || _MyStepRTB.Rtf == _MyStepRTB.OrigRTF) return;
			_Saving = true;
			bool saved = _MyStepRTB.OrigDisplayText.Save(_MyStepRTB.GetDbText());
			_Saving = false;
			if (saved)
			{
				_MyStepRTB.OrigRTF = _MyStepRTB.Rtf;
				_MyStepRTB.ResetLinks();
				MyItemInfo.MyContent.RefreshContentDetails();
			}
		}
		public override void SaveCurrentAndContents() { SaveContents(); }
		// The text is shown again when its content is saved elsewhere, not when this item saves it.
		private bool _Saving;
		private void MyContent_ChangedElsewhere(object sender) { if (!_Saving) MyContent_Changed(sender); }
		public override void RefreshContent()
		{
			_MyStepRTB.MyItemInfo = MyItemInfo;
			RefreshTab();
		}
		// The step type shown: when the Tags panel changes it, the text is shown again in its new type's font.
		private int _ShownType = -1;
		public override void RefreshTab()
		{
			if (MyItemInfo != null && _ShownType != MyItemInfo.MyContent.Type)
			{
				if (_ShownType >= 0) _MyStepRTB.MyItemInfo = MyItemInfo;
				_ShownType = MyItemInfo.MyContent.Type ?? 0;
			}
			Tab tab = MyItemInfo == null ? null : MyItemInfo.MyTab;
			lblTab.Text = tab == null ? "" : tab.CleanText;
		}
		public override void RefreshOrdinal() { RefreshTab(); }
		public override void SetupHeader(ItemInfo itemInfo) { }
		public override void IdentifyMe(bool highlight)
		{
			Color c = MyStepPanel == null ? Color.White : (highlight ? Color.Gray : (MyItemInfo != null && MyItemInfo.ItemAnnotationCount > 0 ? MyStepPanel.AnnotationColor : MyStepPanel.PanelColor));
			BackColor = c;
			_MyStepRTB.BackColor = c;
		}
		public override void SetActive()
		{
			BackColor = _MyStepRTB.BackColor = MyStepPanel.ActiveColor;
		}
		public override void ItemSelect() { _MyStepRTB.Focus(); ScrollToCenter(); }
		public override void ItemShow() { ScrollToCenter(); }
		public override void SetFocus() { _MyStepRTB.Focus(); }
		public override void SetText() { RefreshContent(); }
		public override void ToggleEditView(E_ViewMode vwMode) { SaveContents(); _MyStepRTB.VwMode = vwMode; }
		public override void RefreshDisplay(bool activeMode) { RefreshContent(); }
		public override void SetToolTip(string tip) { }
		public override void HandleResize() { OnResize(EventArgs.Empty); }
		public override void MatchExpanded() { }
		public override void ShowExpanded() { }
		public override void SetExpandAndExpander(ItemInfo itemInfo) { }
		public override void AdjustTableWidthAndLocation() { }
		public override int TableWidth { get { return ContentWidth; } }
		public override int ItemLeft { get { return Left + lblTab.Left; } set { Left = value - lblTab.Left; } }
		public override Point ItemLocation { get { return new Point(Left + lblTab.Left, Top); } set { Location = new Point(value.X - lblTab.Left, value.Y); } }
		public override int ItemWidth { get { return Width - lblTab.Left; } set { Width = value + lblTab.Left; } }
		public override int ContentWidth { get { return _MyStepRTB.Width; } set { Width = value + _MyStepRTB.Left + 4; } }
		public override int BorderWidth { get { return _MyStepRTB.Width - _MyStepRTB.ClientRectangle.Width; } }
		public override Point ContentLocation { get { return new Point(Left + _MyStepRTB.Left, Top); } set { Location = new Point(value.X - _MyStepRTB.Left, value.Y); } }
		public override int ContentLeft { get { return Left + _MyStepRTB.Left; } }
		public override string TabFormat { get { return MyItemInfo == null ? null : MyItemInfo.MyTab == null ? null : MyItemInfo.MyTab.Text; } set { } }
		private bool _Expanded = true;
		public override bool Expanded { get { return _Expanded; } set { _Expanded = value; } }
		public override bool CanExpand { get { return MyItemInfo != null && MyItemInfo.HasChildren; } set { } }
		public override int TabLeft { get { return lblTab.Left; } set { lblTab.Left = value; } }
		public override Font TabFont { get { return lblTab.Font; } set { lblTab.Font = value; } }
		public override string TabText { get { return lblTab.Text; } }
		public override Point TabLocation { get { return lblTab.Location; } }
		public override Font ContentFont { get { return _MyStepRTB.Font; } set { _MyStepRTB.Font = value; } }
		public override float ContentTop { get { return _MyStepRTB.Top; } }
		public override bool Empty { get { return _MyStepRTB.Text == ""; } set { if (value) _MyStepRTB.Clear(); } }
		public override string SelectedTextForFind { get { return _MyStepRTB.SelectedText; } }
		/// <summary>
		/// Checks the words shown (not link markup): each unknown one is selected and offered with
		/// its suggestions, to change (saved; in edit mode only), ignore, or cancel the whole check (false).
		/// </summary>
		public override bool SpellCheckNext()
		{
			int pos = 0;
			for (System.Text.RegularExpressions.Match m = ObvolorSpellCheck.NextUnknownWord(_MyStepRTB.Text, pos); m != null; m = ObvolorSpellCheck.NextUnknownWord(_MyStepRTB.Text, pos))
			{
				if (MyStepPanel != null) MyStepPanel.SelectedEditItem = this;
				_MyStepRTB.Select(m.Index, m.Length);
				_MyStepRTB.HideSelection = false;
				string change;
				DialogResult dr = ObvolorSpellCheck.Ask(this, m.Value, !_MyStepRTB.ReadOnly, out change);
				_MyStepRTB.HideSelection = true;
				if (dr == DialogResult.Cancel) return false;
				pos = m.Index + m.Length;
				if (dr != DialogResult.Yes) continue;
				_MyStepRTB.SelectedText = change;
				SaveContents();
				pos = m.Index + change.Length;
			}
			return true;
		}
		public override void PositionToEnd() { _MyStepRTB.Select(_MyStepRTB.TextLength, 0); }
		public override void PositionToStart() { _MyStepRTB.Select(0, 0); }
		public override bool FindText(string str, bool caseSensitive, bool matchWholeWord, bool reverse)
		{
			RichTextBoxFinds finds = (caseSensitive ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None)
				| (matchWholeWord ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None) | (reverse ? RichTextBoxFinds.Reverse : RichTextBoxFinds.None);
			int start = reverse ? 0 : _MyStepRTB.SelectionStart + _MyStepRTB.SelectionLength;
			int end = reverse ? _MyStepRTB.SelectionStart : _MyStepRTB.TextLength;
			int found = end >= start ? _MyStepRTB.Find(str, start, end, finds) : -1;
			// Mono's Find does not select what it finds.
			if (found >= 0) _MyStepRTB.Select(found, str.Length);
			return found >= 0;
		}
		/// <summary>
		/// Replaces the selected occurrence, or else finds the next one (asking first when prompt is
		/// set): Yes when replaced, OK when there is none left in this item.
		/// </summary>
		public override DialogResult ReplaceText(string rpltxt, string fndstr, bool caseSensitive, bool matchWholeWord, bool reverse, bool prompt, IWin32Window fndrpldlg)
		{
			bool selected = string.Compare(_MyStepRTB.SelectedText, fndstr, !caseSensitive) == 0;
			if (!selected && !FindText(fndstr, caseSensitive, matchWholeWord, reverse)) return DialogResult.OK;
			DialogResult dr = prompt ? MessageBox.Show(fndrpldlg, "Replace this occurrence?", "Replace", MessageBoxButtons.YesNoCancel) : DialogResult.Yes;
			if (dr == DialogResult.Yes) _MyStepRTB.SelectedText = rpltxt;
			return dr;
		}
		protected override void Dispose(bool disposing)
		{
			_BeingDisposed = true;
			if (MyItemInfo != null) MyItemInfo.MyContent.Changed -= new ContentInfoEvent(MyContent_ChangedElsewhere);
			DisposeOfChildren(MyAfterEditItems);
			DisposeOfChildren(MyBeforeEditItems);
			DisposeOfChildren(MyRNOEditItems);
			RemoveItem();
			base.Dispose(disposing);
		}
	}
}
