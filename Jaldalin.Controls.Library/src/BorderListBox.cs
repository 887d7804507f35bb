/*
 * Shows an owner-drawn list box of six grid line patterns, where each row has the pattern name
 * followed by a sample line. Both constructors fill the list and select Single. SetupFontAndSize
 * can later change the font, row height and control size. The DrawItem handler draws each row and
 * starts every sample line at the same x, after the widest measured label. GridLBItem wraps one
 * pattern and returns its name as text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Jaldalin.Controls.Library
{
    public class BorderListBox : System.Windows.Forms.ListBox
    {
        /// <summary>
        /// Requires a selection: a SelectedIndex of -1 makes the Items indexer throw.
        /// </summary>
        public GridLinePattern SelectedLinePattern { get { return (this.Items[this.SelectedIndex] as GridLBItem).LinePattern; } }

        #region Constructor / Des
        /// <summary>
        /// No args constructor
        /// </summary>
        public BorderListBox(): base()
        {
            InitializeComponent();
            SetupOptions();
        }

        /// <summary>
        /// Constructor to create border line list box.  Displays a
        /// list of line types.
        /// </summary>
        public BorderListBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            SetupOptions();
        }

        private void SetupOptions()
        {
            // OwnerDrawFixed makes the list raise DrawItem for each row and gives every row the
            // same ItemHeight.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DrawItem += new DrawItemEventHandler(BorderListBox_DrawItem);
            this.Items.Add(new GridLBItem(GridLinePattern.None));
            this.Items.Add(new GridLBItem(GridLinePattern.Single));
            this.Items.Add(new GridLBItem(GridLinePattern.Double));
            this.Items.Add(new GridLBItem(GridLinePattern.Thick));
            this.Items.Add(new GridLBItem(GridLinePattern.Dashed));
            this.Items.Add(new GridLBItem(GridLinePattern.Dotted));
            // Index 1 is Single because of the order the items are added above.
            this.SelectedIndex = 1;
        }

        public void SetupFontAndSize(int fontSize)
        {
            this.Font = new Font(this.Font.FontFamily, fontSize, this.Font.Style);
            using (Graphics gr = this.CreateGraphics())
            {
                // Measuring text with both tall and descending letters gives a row height that
                // fits any label, and Ceiling rounds it up so text is not clipped.
                SizeF val = gr.MeasureString("Almg", this.Font);
                this.ItemHeight = (int)Math.Ceiling(val.Height);
            }
            // For example, six items at height 16 give 6*16+4 = 100, so the control becomes 100 by
            // 100.
            int h = this.Items.Count * this.ItemHeight + 4;
            this.Size = new Size(h, h);
        }
        #endregion

        #region Max Label Width / variable
        private int _MaxLabelWidth=0;
        /// <summary>
        /// Used to calculate the maximum label width taken up by the "None", "Double", etc label strings. This will
        /// be used to shift line to start after the labels
        /// </summary>
        /// <param name="gr">The graphic object used to measure the label strings</param>
        /// <returns></returns>
        private int MaxLabelWidth(Graphics gr)
        {
            // Zero means not yet measured, so the loop runs until a nonzero width is stored and
            // that width is reused afterwards. The "XX" prefix leaves a gap between label and
            // line.
            if (_MaxLabelWidth == 0)
                for (int i = 0; i < this.Items.Count; i++)
                    _MaxLabelWidth = Math.Max(_MaxLabelWidth, (int)gr.MeasureString("XX" + this.Items[i].ToString(), this.Font).Width);
            return _MaxLabelWidth;
        }
        #endregion

        #region BorderListBox_DrawItem method
        /// <summary>
        /// Sets up draw event for the BorderListBox, drawing each GridLBItem as specified..
        /// </summary>
        private void BorderListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // This is the vertical middle of the row, e.g. Top 16 and Bottom 32 give 24.
            int h = (e.Bounds.Top + e.Bounds.Bottom) / 2;
            GridLBItem item = this.Items[e.Index] as GridLBItem;
            Brush strBr = new SolidBrush(e.ForeColor);
            e.Graphics.DrawString(item.LinePattern.ToString(), this.Font, strBr, e.Bounds);
            Pen pen = ObvolorBorders.LinePen(item.LinePattern, e.ForeColor);
            int lblWidth = MaxLabelWidth(e.Graphics);
            int cellPad = 4;
            switch (item.LinePattern)
            {
                // Double is drawn as two lines, one pixel below and one pixel above the middle.
                case GridLinePattern.Double:
                    e.Graphics.DrawLine(pen, e.Bounds.Left + lblWidth, h + 1, e.Bounds.Right - cellPad, h + 1);
                    e.Graphics.DrawLine(pen, e.Bounds.Left + lblWidth, h - 1, e.Bounds.Right - cellPad, h - 1);
                    break;
                // None draws only its label.
                case GridLinePattern.None:
                    break;
                default:
                    // The line runs from just past the widest label to 4 pixels short of the row's
                    // right edge.
                    e.Graphics.DrawLine(pen, e.Bounds.Left + lblWidth, h, e.Bounds.Right - cellPad, h);
                    break;
            }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }

    public class GridLBItem
    {
        #region LinetPattern VAR/Property
        private GridLinePattern _LinePattern;
        public GridLinePattern LinePattern { get { return this._LinePattern; } set { this._LinePattern = value; } }
        #endregion

        #region Constructor
        public GridLBItem(GridLinePattern linePattern)
        {
            this.LinePattern = linePattern;
        }
        #endregion

        /// <summary>
        /// MaxLabelWidth measures this text, and it matches the label the row draws.
        /// </summary>
        public override string ToString()
        {
            return LinePattern.ToString();
        }

    }

}
