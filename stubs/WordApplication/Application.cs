// Stand-in for the word processor's application object, the class that the ProgID
// "Word.Application" names. The word processor is a host this machine lacks. LBWordLibrary binds
// to it late (Type.InvokeMember); under Mono, where COM is absent, LBComObject creates it through
// Microsoft.VisualBasic.Interaction.CreateObject, which finds this class by its ProgId among the
// assemblies of the application folder. Only the members the wrappers invoke are here. Arguments
// that the wrappers pass as enum values are taken as object, because Mono's binder does not turn
// an enum into an int; optional arguments take Missing.Value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace WordApplication
{
    [ProgId("Word.Application"), ComVisible(true)]
    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public bool Visible { get; set; }

        public Documents Documents { get; private set; }

        public string Version
        {
            get { return "16.0"; }
        }

        /// <summary>
        /// The document opened last that is still open.
        /// </summary>
        public Document ActiveDocument
        {
            get
            {
                if (Documents.Items.Count == 0) throw new InvalidOperationException("No document is open");
                return Documents.Items[Documents.Items.Count - 1];
            }
        }

        public Selection Selection
        {
            get { return ActiveDocument.Selection; }
        }

        /// <summary>
        /// Closes every document, saving them only when asked to.
        /// </summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            while (Documents.Items.Count > 0)
                Documents.Items[0].Close(SaveChanges);
        }

        /// <summary>
        /// True for a bool true or the "save changes" value (-1); a missing value means no.
        /// </summary>
        internal static bool IsTrue(object value)
        {
            if (value == null) return false;
            if (value is bool) return (bool)value;
            return Convert.ToInt32(value) != 0;
        }
    }

    public class Documents
    {
        internal readonly List<Document> Items = new List<Document>();
        private readonly Application _App;

        internal Documents(Application app)
        {
            _App = app;
        }

        public Document Open(object FileName, object ConfirmConversions, object ReadOnly, object AddToRecentFiles)
        {
            Document doc = new Document(_App, Path.GetFullPath(FileName.ToString()));
            Items.Add(doc);
            return doc;
        }

        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null,
            object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null,
            object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null,
            object Format = null, object Encoding = null, object Visible = null, object OpenAndRepair = null,
            object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null)
        {
            return Open(FileName, ConfirmConversions, ReadOnly, AddToRecentFiles);
        }
    }

    /// <summary>
    /// A document's window; only its zoom is kept.
    /// </summary>
    public class Window
    {
        private readonly Pane _Pane = new Pane();

        public Pane ActivePane
        {
            get { return _Pane; }
        }
    }

    public class Pane
    {
        private readonly View _View = new View();

        public View View
        {
            get { return _View; }
        }
    }

    public class View
    {
        private readonly Zoom _Zoom = new Zoom();

        public Zoom Zoom
        {
            get { return _Zoom; }
        }
    }

    public class Zoom
    {
        private int _Percentage = 100;

        public int Percentage
        {
            get { return _Percentage; }
            set { _Percentage = value; }
        }
    }
}
