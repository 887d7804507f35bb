/*
 * Lets a user step through a Word document one paragraph at a time and paste each one into a step
 * editor. The chosen file is opened in a visible Word instance. Previous and Next each select a
 * paragraph, show its cleaned text, style and list level, and copy the text to the clipboard. The
 * two insert buttons then send keystrokes to MyStepRTB that paste that clipboard text. The path is
 * kept in user settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LBWordLibrary;
using DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;
using System.IO;
using Jaldalin.Base.Library;

namespace Jaldalin.Controls.Library
{
	public partial class frmImportWordContents : Form
	{
		private StepRTB _MyStepRTB = null;
		public StepRTB MyStepRTB
		{
			get { return _MyStepRTB; }
			set { _MyStepRTB = value; }
		}

		/// <summary>
		/// True while code fills the path box, so txbWordFile_TextChanged keeps Open disabled; only
		/// typing by the user enables it.
		/// </summary>
		private bool _initializing = false;
		private LBApplicationClass _WordApp = null;
		public frmImportWordContents()
		{
			_initializing = true;
			InitializeComponent();
			txbWordFile.Text = Properties.Settings.Default.ImportWordFilePath;
			disableButtons();
			_initializing = false;
			// Open starts enabled only if a saved path was restored.
			btnOpen.Enabled = (txbWordFile.Text.Length > 0);
		}

		private void disableButtons()
		{
			btnOpen.Enabled = false;
			btnNext.Enabled = false;
			btnPage.Enabled = false;
			btnPrev.Enabled = false;
		}

		private void ofd_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this._initializing = true;
			this.txbWordFile.Text = this.ofd.FileName;
			this._initializing = false;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// Quits any running Word instance first, ignoring failures, so that only one instance
			// is held; choosing OK then opens the file at once.
			if (_WordApp != null)
			{
				try
				{
					_WordApp.Quit();
				}
				catch
				{
				}
				_WordApp = null;
				disableButtons();
			}
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				btnOpen_Click(sender, e);
			}
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			if (!File.Exists(txbWordFile.Text))
			{
				MessageBox.Show(String.Format("{0}", txbWordFile.Text), "File Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				disableButtons();
			}
			else
			{
				try
				{
					if (_WordApp != null) _WordApp.Quit();
				}
				catch { }
				_WordApp = new LBWordLibrary.LBApplicationClass();
				_WordApp.Documents.Open(txbWordFile.Text);
				_WordApp.Visible = true;
				btnNext.Enabled = true;
				btnPage.Enabled = true;
				btnPrev.Enabled = true;
				// The path is saved only after a successful open.
				Properties.Settings.Default.ImportWordFilePath = this.txbWordFile.Text;
				Properties.Settings.Default.Save();
			}
		}

		private void btnPage_Click(object sender, EventArgs e)
		{
			_WordApp.Selection.MoveDown(LBWordLibrary.LBWdUnits.LBwdScreen, 1, 0);
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			_WordApp.Selection.MoveUp(LBWordLibrary.LBWdUnits.LBwdParagraph, 1, 0);
			_WordApp.Selection.MoveUp(LBWordLibrary.LBWdUnits.LBwdParagraph, 1, LBWordLibrary.LBWdMovementType.LBwdExtend); 
			// Failures while reading the selection are swallowed, which can leave the boxes and
			// clipboard partly unchanged.
			try
			{
				int pos = -1;
				// A paragraph that ends in a tab followed by "(" or "___" has that tail cut off,
				// so "Open valve\t___\r" gives "Open valve"; the pos > 0 test keeps a text whose
				// only tab is at its start whole.
				if (_WordApp.Selection.Text.EndsWith("\t(\r") || _WordApp.Selection.Text.EndsWith("\t___\r"))
					pos = _WordApp.Selection.Text.LastIndexOf("\t");
				if (pos > 0) txbWrdText.Text = _WordApp.Selection.Text.Substring(0, pos); 
				else txbWrdText.Text = _WordApp.Selection.Text;

                txbWrdText.Text = txbWrdText.Text.Replace('\u00A0', ' '); //replace non breaking space with space
                txbWrdText.Text = txbWrdText.Text.Replace('\u000B', ' '); //replace manual line break with space
				txvStyle.Text = _WordApp.Selection.Style.NameLocal;
				txbLevel.Text = _WordApp.Selection.Style.ListLevelNumber.ToString();
				Clipboard.SetText(txbWrdText.Text);
			}
			catch { }
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			// Moves to the next paragraph, then extends the selection down over it, so the text
			// read below is that paragraph with its closing \r.
			_WordApp.Selection.MoveDown(LBWordLibrary.LBWdUnits.LBwdParagraph, 1, 0);
			_WordApp.Selection.MoveDown(LBWordLibrary.LBWdUnits.LBwdParagraph, 1, LBWordLibrary.LBWdMovementType.LBwdExtend);
			try
			{
				int pos = -1;
				if (_WordApp.Selection.Text.EndsWith("\t(\r") || _WordApp.Selection.Text.EndsWith("\t___\r"))
					pos = _WordApp.Selection.Text.LastIndexOf("\t");
				if (pos > 0) txbWrdText.Text = _WordApp.Selection.Text.Substring(0, pos);
				else txbWrdText.Text = _WordApp.Selection.Text;
                
				txbWrdText.Text = txbWrdText.Text.Replace('\u00A0', ' '); //replace non breaking space with space
				txbWrdText.Text = txbWrdText.Text.Replace('\u000B', ' '); //replace manual line break with space

                // Replace tabs with spaces
                txbWrdText.Text = txbWrdText.Text.Replace("\t", "     ");
				txvStyle.Text = _WordApp.Selection.Style.NameLocal;
				txbLevel.Text = _WordApp.Selection.Style.ListLevelNumber.ToString();
				Clipboard.SetText(txbWrdText.Text);
			}
			catch { }
		}

		private void txbWordFile_TextChanged(object sender, EventArgs e)
		{
			btnOpen.Enabled = !_initializing;
		}

		private void frmImportWordContents_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Close open Word Document
			try
			{
				if (_WordApp != null) _WordApp.Quit();
			}
			catch { }
		}

		private void btnNextIns_Click(object sender, EventArgs e)
		{
			if (MyStepRTB != null)
			{
				// Sections first send Ctrl+Down and then the bold keys; other items get only the
				// italic keys before the paste.
				if (MyStepRTB.MyItemInfo.IsSection)
				{
					MyStepRTB.RtbSendKeys("^{DOWN}");
					MyStepRTB.RtbSendKeys("^+b");     // Bold it
				}
				else
					MyStepRTB.RtbSendKeys("^+i");     // Italic it
				MyStepRTB.RtbSendKeys("^v");      // Paste clipboard
				// DoEvents lets the sent keys be handled before focus comes back to this form.
				Application.DoEvents();
			}
			this.Focus();
		}

		private void btnNextRpl_Click(object sender, EventArgs e)
		{
			if (MyStepRTB != null)
			{
				// Ctrl+Down, select all and then paste, so the clipboard text takes the place of
				// everything in the editor.
				MyStepRTB.RtbSendKeys("^{DOWN}");
				MyStepRTB.RtbSendKeys("^a");      // Select All
				MyStepRTB.RtbSendKeys("^v");      // Paste clipboard
				Application.DoEvents();
			}
			this.Focus();
		}
	}
}
