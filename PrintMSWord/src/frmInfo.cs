using System;
using System.Windows.Forms;

namespace PrintMSWord
{
    /// <summary>
    /// The output window of frmAnalyze: lines of information, a status line, and a copy of the
    /// whole output to the clipboard.
    /// </summary>
    public partial class frmInfo : Form
    {
        /// <summary>
        /// Setting the status also pumps messages, so the label repaints during long walks.
        /// </summary>
        public string MyStatus
        {
            get { return tsslStatus.Text; }
            set
            {
                tsslStatus.Text = value;
                Application.DoEvents();
            }
        }
        private Form _MyParent;
        public frmInfo(Form myParent)
        {
            _MyParent = myParent;
            InitializeComponent();
        }
        /// <summary>
        /// Adds a line and shows the window beside its parent, scrolled to the line.
        /// </summary>
        public void AddInfo(string info)
        {
            if (!Visible)
            {
                if (_MyParent != null)
                {
                    StartPosition = FormStartPosition.Manual;
                    Location = new System.Drawing.Point(_MyParent.Right, _MyParent.Top);
                }
                Show(_MyParent);
            }
            tbInfo.AppendText(info + "\r\n");
        }
        /// <summary>
        /// Adds a line without showing the window: a long walk is read through CopyOutput.
        /// </summary>
        public void AddInfoPartial(string format, params object[] objs)
        {
            tbInfo.AppendText(string.Format(format, objs) + "\r\n");
        }
        public void Clear()
        {
            tbInfo.Clear();
        }
        /// <summary>
        /// Puts all the output on the clipboard.
        /// </summary>
        public void CopyOutput()
        {
            if (tbInfo.Text != "")
                Clipboard.SetText(tbInfo.Text);
        }
    }
}
