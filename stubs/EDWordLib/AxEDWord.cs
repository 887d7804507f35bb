// Stand-in for the EDWord ActiveX control (EDWordLib, and its Windows Forms wrapper AxEDWordLib),
// which no registry serves. Written from its caller, Jaldalin.Controls.Library DSOTabPanel, which hosts it to show and
// edit a Word section. The real control embeds the word processor; this one opens the document
// file through the word processor's application object (the Word stand-in of stubs/, reached the
// way LBWordLibrary reaches it: by the ProgID "Word.Application", late bound), shows the
// document's text in a text box that can be edited, and saves the text back into the document
// and the document to its file. The commands and hot keys that the caller disables are kept as
// settings; above the box stands the word processor's Save command, which, as the real control
// does, raises BeforeDocumentSaved for the host to save (or saves when no host listens), and
// Ctrl+S does so only while the save hot key is enabled.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace EDWordLib
{
    public enum WdUIType { FindInFiles, New, Open, RecentFile, SaveAs, VersionSave, WorkgroupTemplates }

    public enum CommandType { secNew, secOpen, secSaveAs }

    public enum WdGoToItem { wdGoToLine }

    public enum WdGoToDirection { wdGoToFirst }
}

namespace AxEDWordLib
{
    using EDWordLib;

    public class AxEDWord : UserControl, ISupportInitialize
    {
        private readonly RichTextBox _Text = new RichTextBox();
        private readonly ToolStrip _Commands = new ToolStrip();
        private object _Application;
        private object _Document;
        private bool _TextChanged;
        private bool _Showing;
        private bool _SaveHotKeyDisabled;
        private bool _PrintHotKeyDisabled;
        private readonly System.Collections.Generic.HashSet<string> _DisabledCommands = new System.Collections.Generic.HashSet<string>();

        public event EventHandler BeforeDocumentSaved;

        public AxEDWord()
        {
            _Text.Dock = DockStyle.Fill;
            _Text.DetectUrls = false;
            _Text.AcceptsTab = true;
            _Text.TextChanged += delegate { if (!_Showing) _TextChanged = true; };
            _Text.KeyDown += Text_KeyDown;
            Controls.Add(_Text);
            _Commands.GripStyle = ToolStripGripStyle.Hidden;
            _Commands.Items.Add("Save", null, delegate { SaveCommand(); });
            Controls.Add(_Commands);
        }

        /// <summary>The user's save: the host is told first and saves; with no host listening the document is saved here.</summary>
        private void SaveCommand()
        {
            if (_Document == null) return;
            if (BeforeDocumentSaved != null) BeforeDocumentSaved(this, EventArgs.Empty);
            else Save();
        }

        public void BeginInit() { }
        public void EndInit() { }

        public string LicenseName { get; set; }
        public string LicenseCode { get; set; }

        /// <summary>Opens the document file (closing the one shown before) and shows its text.</summary>
        public void Open(string fileName)
        {
            CloseDoc();
            if (_Application == null) _Application = CreateApplication();
            object documents = Invoke(_Application, "Documents", BindingFlags.GetProperty);
            _Document = Invoke(documents, "Open", BindingFlags.InvokeMethod, fileName, false, false, false);
            ShowText();
        }

        /// <summary>The word processor's document object that is shown, for late-bound use.</summary>
        public object ActiveDocument()
        {
            if (_Document == null) throw new InvalidOperationException("No document is open");
            return _Document;
        }

        /// <summary>Writes the text edited in the box into the document and saves the document to its file.</summary>
        public bool Save()
        {
            if (_Document == null) return false;
            if (_TextChanged)
            {
                object range = ContentRange();
                if (range != null)
                {
                    // a document ends with its last paragraph mark
                    string text = _Text.Text.Replace("\n", "\r");
                    Invoke(range, "Text", BindingFlags.SetProperty, text.EndsWith("\r") ? text : text + "\r");
                }
            }
            Invoke(_Document, "Save", BindingFlags.InvokeMethod);
            _TextChanged = false;
            return true;
        }

        /// <summary>True when the text was edited here, or the document holds changes not yet saved.</summary>
        public bool IsDirty()
        {
            if (_Document == null) return false;
            if (_TextChanged) return true;
            if (_Document.GetType().GetProperty("Saved") == null) return false;
            return !(bool)Invoke(_Document, "Saved", BindingFlags.GetProperty);
        }

        /// <summary>Closes the document without saving it.</summary>
        public void CloseDoc()
        {
            if (_Document != null)
            {
                try { Invoke(_Document, "Close", BindingFlags.InvokeMethod, false); }
                catch (Exception) { } // already closed by its application
                _Document = null;
            }
            _Showing = true;
            _Text.Clear();
            _Showing = false;
            _TextChanged = false;
        }

        public void GotoItem(WdGoToItem what, WdGoToDirection which)
        {
            // The only move asked for is to the first line.
            _Text.SelectionStart = 0;
            _Text.SelectionLength = 0;
            _Text.ScrollToCaret();
        }

        public void DisableFileCommand(WdUIType command, bool disable) { SetDisabled("File." + command, disable); }
        public void DisableStandardCommand(CommandType command, bool disable) { SetDisabled("Standard." + command, disable); }
        public void DisableSaveHotKey(bool disable) { _SaveHotKeyDisabled = disable; }
        public void DisablePrintHotKey(bool disable) { _PrintHotKeyDisabled = disable; }

        private void SetDisabled(string command, bool disable)
        {
            if (disable) _DisabledCommands.Add(command);
            else _DisabledCommands.Remove(command);
        }

        private void Text_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.S)
            {
                e.SuppressKeyPress = true;
                if (!_SaveHotKeyDisabled) SaveCommand();
            }
            else if (e.Control && e.KeyCode == Keys.P)
                e.SuppressKeyPress = true; // this viewer does not print; the program prints sections itself
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _Text.Focus();
        }

        private void ShowText()
        {
            object range = ContentRange();
            object text = range == null ? null : Invoke(range, "Text", BindingFlags.GetProperty);
            _Showing = true;
            // the document's last paragraph mark is not shown: Save puts it back
            string shown = text == null ? "" : text.ToString().Replace("\r\n", "\r");
            if (shown.EndsWith("\r")) shown = shown.Substring(0, shown.Length - 1);
            _Text.Text = shown.Replace('\r', '\n');
            _Showing = false;
            _TextChanged = false;
        }

        /// <summary>The range of the whole document: its Content, or Range() where it has no Content.</summary>
        private object ContentRange()
        {
            Type type = _Document.GetType();
            if (type.GetProperty("Content") != null) return Invoke(_Document, "Content", BindingFlags.GetProperty);
            if (type.GetMethod("Range") != null) return Invoke(_Document, "Range", BindingFlags.InvokeMethod, null, null);
            return null;
        }

        /// <summary>The application object of the ProgID, as LBWordLibrary creates it: by COM where there is COM, else the class of that ProgId.</summary>
        private static object CreateApplication()
        {
            Type type;
            try { type = Type.GetTypeFromProgID("Word.Application"); }
            catch (NotImplementedException) { return Microsoft.VisualBasic.Interaction.CreateObject("Word.Application"); }
            if (type == null) throw new InvalidOperationException("Word.Application is not registered");
            return Activator.CreateInstance(type);
        }

        private static object Invoke(object target, string name, BindingFlags flags, params object[] args)
        {
            try
            {
                if ((flags & BindingFlags.InvokeMethod) != 0) flags |= BindingFlags.OptionalParamBinding;
                return target.GetType().InvokeMember(name, flags | BindingFlags.Public | BindingFlags.Instance, null, target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseDoc();
            base.Dispose(disposing);
        }
    }
}
