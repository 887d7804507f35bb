/*
 * Wraps Word's COM automation objects in thin late-bound classes. Each wrapper holds one COM
 * object and forwards property reads, writes and method calls by name through Type.InvokeMember,
 * passing raw COM objects in place of wrapper arguments. The application wrapper adds PDF
 * creation. It first picks a free output file name. It then uses the active document's
 * fixed-format export when the Word version, and for version 12 a registry check, allows it;
 * otherwise it prints through an installed PDF printer driver that is set up through a per-user
 * registry key. Processes started to open the resulting files are kept in a static list so
 * ClosePDFs can kill them, and registry checks report through a log4net logger.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LBWordLibrary
{

    /// <summary>
    /// Base for every wrapper: it holds one COM object and calls its members by name at run time,
    /// so no compiled type for the object is needed.
    /// </summary>
    public abstract class LBComObject
    {

        object _Item;
        /// <summary>
        /// The runtime type of _Item, which every InvokeMember call in DoInvokeMember binds
        /// against.
        /// </summary>
        Type _MyType;

        internal object Item
        {
            get { return _Item; }
            // Setting a non-null value also records its runtime type; setting null clears the
            // object but leaves the previous type in MyType.
            set
            {
                _Item = value;
                if (value != null) _MyType = _Item.GetType();
            }
        }

        public Type MyType
        {
            get { return _MyType; }
            set { _MyType = value; }
        }

        protected LBComObject()
        {
        }

        /// <summary>
        /// If the ProgID is not registered, GetTypeFromProgID returns null and
        /// Activator.CreateInstance throws ArgumentNullException; otherwise a new COM object is
        /// created and wrapped.
        /// </summary>
        protected LBComObject(string ProgID)
        {
            Type t;
            // Where COM is absent (Mono), the class whose ProgId fits is created instead.
            try { t = Type.GetTypeFromProgID(ProgID); }
            catch (NotImplementedException) { Item = Microsoft.VisualBasic.Interaction.CreateObject(ProgID); return; }
            Item = Activator.CreateInstance(t);
        }

        /// <summary>
        /// Wraps an object already obtained from another COM call, such as a property value.
        /// </summary>
        protected LBComObject(object item)
        {
            Item = item;
        }

        /// <summary>
        /// All property and method calls funnel through here. Any failure, including an error
        /// raised inside the COM call, is rethrown as a plain Exception whose message names the
        /// runtime type and member, with the original kept as InnerException. A null parameters
        /// array means no arguments.
        /// </summary>
        private object DoInvokeMember(string name, object[] parameters, BindingFlags bf, Binder b)
        {
            try
            {
                return _MyType.InvokeMember(name, bf, b, _Item, parameters);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("LBComObject.DoInvokeMember {0}.{1}", _MyType.Name, name), e);
            }
        }

        /// <summary>
        /// Values go through unchanged, without the wrapper unwrapping that InvokeMethod does.
        /// </summary>
        protected void SetProperty(string propertyName, params object[] parameters)
        { DoInvokeMember(propertyName, parameters, BindingFlags.SetProperty, null); }

        protected object GetProperty(string propertyName)
        { return DoInvokeMember(propertyName, null, BindingFlags.GetProperty, null); }

        /// <summary>
        /// For parameterised property reads, where the arguments select which value is returned.
        /// </summary>
        protected object GetProperty(string propertyName, params object[] parameters)
        {
            return DoInvokeMember(propertyName, parameters, BindingFlags.GetProperty, null);
        }

        /// <summary>
        /// The unwrapping writes into the caller's array, so an array passed explicitly has its
        /// wrapper entries replaced by raw COM objects after the call.
        /// </summary>
        protected object InvokeMethod(string methodName, params object[] parameters)
        {
            // if a LBComObject is passed to a method don't pass the class, pass the item
            if (parameters != null) FixParameters(parameters);
            return DoInvokeMember(methodName, parameters, BindingFlags.InvokeMethod, null);

        }

        /// <summary>
        /// Only top-level elements are checked; a wrapper nested inside another array is passed
        /// unchanged.
        /// </summary>
        private void FixParameters(object[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
                if (parameters[i] is LBComObject)
                    parameters[i] = (parameters[i] as LBComObject).Item;
        }

        /// <summary>
        /// Passing null binds to the params array itself, so the member is invoked with no
        /// arguments and FixParameters is skipped.
        /// </summary>
        protected object InvokeMethod(string methodName)
        { return InvokeMethod(methodName, null); }

    }  // end LBComObject class

    /// <summary>
    /// Base for collection wrappers. TItem needs a public parameterless constructor so Add can
    /// build the wrapper first and attach the COM object afterwards.
    /// </summary>
    public class LBComObjectList<TList, TItem> : LBComObject
        where TList : LBComObjectList<TList, TItem>
        where TItem : LBComObject, new()
    {

        /// <summary>
        /// Calls the collection's Add with no arguments and wraps the returned object; setting Item
        /// there also fills MyType, so later calls on the new item can bind.
        /// </summary>
        public TItem Add()
        {
            TItem item = new TItem();
            item.Item = InvokeMethod("Add");
            return item;
        }

    }  // end ComObjectList class

    /// <summary>
    /// Wraps the application object. Besides plain forwarding, it chooses and runs a PDF creation
    /// path and tracks processes started to open the results.
    /// </summary>
    public class LBApplicationClass : LBComObject
    {

        /// <summary>
        /// The string constructor creates a new application object from its ProgID; the object
        /// constructor wraps one the caller already holds.
        /// </summary>
        public LBApplicationClass() : base("Word.Application") { }
        public LBApplicationClass(object item) : base(item) { }

        public bool Visible
        {
            // Any result that is not a boxed bool, including null, reads as false.
            get { return (GetProperty("Visible") as bool?) ?? false; }
            set { SetProperty("Visible", value); }
        }

        public LBDocuments Documents
        {
            // Each read fetches the current COM object again and returns a new wrapper; the
            // Documents, Selection, ActiveDocument and ActiveWindow wrappers are not cached.
            get { return new LBDocuments(GetProperty("Documents")); }
        }

        public LBSelection Selection
        {
            get { return new LBSelection(GetProperty("Selection")); }
        }

        public LBDocumentClass ActiveDocument
        {
            get { return new LBDocumentClass(GetProperty("ActiveDocument")); }
        }

        public LBWindow ActiveWindow
        {
            get { return new LBWindow(GetProperty("ActiveWindow")); }
        }

        public string Version
        {
            // Text such as "12.0"; CreatePDF parses its integer part to choose an export path.
            get { return GetProperty("Version").ToString(); }
        }

        public string ActivePrinter
        {
            get { return GetProperty("ActivePrinter").ToString(); }
            set { SetProperty("ActivePrinter", value); }
        }

        public int BackgroundPrintingStatus
        {
            // Polled by CreatePDF2003BG's wait loop; a non-int result reads as 0, which ends that
            // loop.
            get { return (GetProperty("BackgroundPrintingStatus") as int?) ?? 0; }
        }

        public LBWdWindowState WindowState
        {
            // The boxed result is unboxed straight to the enum, so it must come back as the enum's
            // underlying type.
            get { return (LBWdWindowState)GetProperty("WindowState"); }
            set { SetProperty("WindowState", value); }
        }

        public int BackgroundSavingStatus
        {
            get { return (GetProperty("BackgroundSavingStatus") as int?) ?? 0; }
        }

        public void Quit()
        {
            // Missing.Value in each of the three positions (SaveChanges, OriginalFormat,
            // RouteDocument) leaves them at the server's defaults.
            InvokeMethod("Quit",
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value);
        }

        public void Quit(Object SaveChanges, Object OriginalFormat, Object RouteDocument)
        {
            InvokeMethod("Quit",
                SaveChanges,
                OriginalFormat,
                RouteDocument);
        }

        public void PrintOut()
        {
            // All nineteen PrintOut arguments are Missing.Value, so every option takes its
            // default.
            InvokeMethod("PrintOut",
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value);
        }

        public void PrintOut(Object Background, Object Append, Object Range,
            Object OutputFileName, Object From, Object To, Object Item, Object Copies,
            Object Pages, Object PageType, Object PrintToFile, Object Collate, Object FileName,
            Object ActivePrinterMacGX, Object ManualDuplexPrint, Object PrintZoomColumn,
            Object PrintZoomRow, Object PrintZoomPaperWidth, Object PrintZoomPaperHeight)
        {
            // Arguments go positionally in the order of PrintOut's parameter list; pass
            // Missing.Value for any that should keep its default.
            InvokeMethod("PrintOut",
                Background,
                Append,
                Range,
                OutputFileName,
                From,
                To,
                Item,
                Copies,
                Pages,
                PageType,
                PrintToFile,
                Collate,
                FileName,
                ActivePrinterMacGX,
                ManualDuplexPrint,
                PrintZoomColumn,
                PrintZoomRow,
                PrintZoomPaperWidth,
                PrintZoomPaperHeight);
        }

        public void Activate()
        {
            InvokeMethod("Activate");
        }

        public void PrintOut(bool Background)
        {
            // Only Background is set. CreatePDF2003FG passes false, and CreatePDF2003BG passes
            // true and then polls BackgroundPrintingStatus.
            InvokeMethod("PrintOut", Background,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value);
        }

        public void Quit(bool save)
        {
            // save fills only the first Quit argument, SaveChanges.
            InvokeMethod("Quit", save,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value);
        }

        public bool JaldalinPDFInstalled
        {
            // True only when an installed printer has exactly the name the CreatePDF2003 methods
            // switch to; the comparison is case-sensitive.
            get
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                    if (printer == "JaldalinPDF Writer") return true;
                return false;
            }
        }

        /// <summary>
        /// Static logger shared by all instances and by the static registry helpers.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Null means not yet checked. After the first read it holds the result for the rest of the
        /// process, including a false stored after an exception.
        /// </summary>
        private static bool? _WordPDFExporterInstalled = null;
        public static bool WordPDFExporterInstalled
        {
            // Only the presence of one fixed component key is checked, through the helper's
            // CheckRegKey64Valid. A missing key logs a warning, and any exception is logged and
            // counts as not installed.
            get
            {
                if (_WordPDFExporterInstalled == null)
                {
                    try
                    {
                        string keyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer\\UserData\\S-1-5-18\\Components\\0E5C161912A2A6C4C93C76678926C56C";
                        bool ok = Read64bitRegistryFrom32bitApp.RegistryWOW6432.CheckRegKey64Valid(
                                            Read64bitRegistryFrom32bitApp.RegHive.HKEY_LOCAL_MACHINE,
                                            keyName);
                        _WordPDFExporterInstalled = ok;
                        if (!ok) _MyLog.WarnFormat("MSWord2007 PDF Export Registry Key Missing");
                        return (_WordPDFExporterInstalled.Value);
                    }
                    catch (Exception e)
                    {
                        _MyLog.WarnFormat("MSWord2007 PDF Export Registry Key Failure {0} - {1}", e.GetType().Name, e.Message);
                        _WordPDFExporterInstalled = false;
                        return _WordPDFExporterInstalled.Value;
                    }
                }
                else
                    return _WordPDFExporterInstalled.Value;
            }
        }

        /// <summary>
        /// Broader check. It starts at the Components key, stepping up to parent keys until one
        /// opens, then searches that whole subtree for a string value containing the DLL name.
        /// Exceptions and the elapsed seconds are both written through AddKeyFound.
        /// </summary>
        private static bool FindEXP_PDF()
        {
            bool result = false;
            DateTime s = DateTime.Now;
            try
            {
                RegistryKey rkey = null;
                string keyname = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Components";

                // Example: if ...\Components cannot be opened, the next try is ...\S-1-5-18, then
                // ...\UserData. The name is trimmed once more after a successful open, which has
                // no effect because the loop then stops.
                while (rkey == null && keyname != "")
                {
                    rkey = Registry.LocalMachine.OpenSubKey(keyname, RegistryKeyPermissionCheck.ReadSubTree);
                    keyname = keyname.Substring(0, keyname.LastIndexOf("\\"));
                }
                if (FindKeys(rkey, "EXP_PDF.DLL")) result = true;
            }
            catch (Exception x)
            {
                AddKeyFound(string.Format("{0} - {1}", x.GetType().Name, x.Message));
            }
            finally
            {
                DateTime e = DateTime.Now;
                // The duration comes from the two DateTime.Now readings and is logged whether or
                // not the search succeeded.
                TimeSpan t = TimeSpan.FromTicks(e.Ticks - s.Ticks);
                AddKeyFound(string.Format("{0} Seconds", t.TotalSeconds));
            }
            return result;
        }

        /// <summary>
        /// Depth-first: every subkey is searched recursively before the key's own values, and the
        /// first hit stops the walk. Each opened subkey is disposed once its subtree is done, even
        /// on an early return or an exception.
        /// </summary>
        private static bool FindKeys(RegistryKey key, string find)
        {
            string[] keys = key.GetSubKeyNames();
            foreach (string keyName in keys)
            {
                RegistryKey nkey = key.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree);
                try
                {
                    if (FindKeys(nkey, find)) return true;
                }
                finally
                {
                    if (nkey != null) ((IDisposable)nkey).Dispose();
                }
            }
            if (FindNames(key, find)) return true;
            return false;
        }

        private static bool FindNames(RegistryKey key, string find)
        {
            // Checks every value of one key, stopping at the first match.
            string[] names = key.GetValueNames();
            foreach (string name in names)
                if (FindNames(key, name, find)) return true;
            return false;
        }

        private static bool FindNames(RegistryKey key, string name, string find)
        {
            // Only values of kind String are inspected, so expandable strings, multi-strings and
            // binary data never match. Contains is a case-sensitive ordinal test, and the key,
            // value name and text of a match are logged.
            RegistryValueKind kind = key.GetValueKind(name);
            if (kind == RegistryValueKind.String)
            {
                string st = (string)key.GetValue(name);
                if (st.Contains(find))
                {
                    AddKeyFound(string.Format("'{0}'\r\n Value {1} = '{2}'", key, name, st));
                    return true;
                }
            }
            return false;
        }

        private static void AddKeyFound(string str)
        {
            // All search output goes to the log at warning level.
            _MyLog.WarnFormat("RegistryKeySearch: {0}", str);
        }

        private bool CanCreatePDFFile(string pdfFileName)
        {
            // Returns true when the name can be used: the file is absent, or it existed and has
            // just been deleted. An existing file at this name is therefore removed before
            // anything is written.
            FileInfo pdf = new FileInfo(pdfFileName);
            if (!pdf.Exists) return (true);
            try
            {
                pdf.Delete();
                return true;
            }
            catch (IOException e)
            {
                // Only a sharing or lock violation, matched by its error code whatever the language
                // of the message, means the file is held open, so the caller should try another
                // name. Any other IO failure is wrapped and rethrown.
                if (e.HResult == unchecked((int)0x80070020) || e.HResult == unchecked((int)0x80070021))
                    return false;
                throw new Exception(string.Format("Cannot Delete PDF file {0}", pdfFileName), e);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Cannot Delete PDF file {0}", pdfFileName), e);
            }
        }

        private string AvailableFileName(string pdfFileName)
        {
            // Tries the name as given, then numbered variants. Example: if "out.pdf" is locked,
            // the next tries are "out_001.PDF" and "out_002.PDF", up to "out_999.PDF", and after
            // that it throws. An existing but unlocked file at any candidate is deleted and that
            // candidate is used.
            if (CanCreatePDFFile(pdfFileName)) return pdfFileName;
            string fixedName = pdfFileName.Replace(".pdf", "");
            for (int i = 1; i < 1000; i++)
            {
                string tryName = string.Format("{0}_{1:000}.PDF", fixedName, i);
                if (CanCreatePDFFile(tryName)) return tryName;
            }
            throw new Exception("Cannot find a name to use");
        }

        public string CreatePDF(string pdfFileName, bool openPDF)
        { return CreatePDF(pdfFileName, openPDF, 0); }

        public string CreatePDF(string pdfFileName, bool openPDF, int DebugStatus)
        {
            // The returned name can differ from the one asked for, because AvailableFileName may
            // pick a numbered variant, so callers should use the return value.
            pdfFileName = CreatePDF(pdfFileName, DebugStatus);
            if (openPDF) OpenPDF(pdfFileName);
            return pdfFileName;
        }

        private static void OpenPDF(string pdfFileName)
        { _AcrobatProcesses.Add(Jaldalin.Base.Library.ShellFile.Open(pdfFileName)); }

        /// <summary>
        /// Static, so it is shared by all application wrappers in the process.
        /// </summary>
        private static List<Process> _AcrobatProcesses = new List<Process>();

        public static void ClosePDFs()
        {
            // Kills each tracked process that has not already exited; the entries stay in the
            // list.
            foreach (Process ap in _AcrobatProcesses)
                if (!ap.HasExited) KillAndWait(ap);
        }

        private static void KillAndWait(Process proc)
        {
            Console.WriteLine("{0:s.ffff} Killing Adobe", DateTime.Now);
            DateTime start = DateTime.Now;
            // After Kill, Windows Forms messages are pumped for about 100 ms. The current time,
            // the process exit time and the milliseconds from the kill to the exit are then
            // written to the console.
            proc.Kill();
            DateTime stop = DateTime.Now.AddMilliseconds(100);
            while (DateTime.Now < stop) Application.DoEvents();
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.ffff} {1:yyyy-MM-dd HH:mm:ss.ffff} {2}", DateTime.Now, proc.ExitTime,
                TimeSpan.FromTicks(proc.ExitTime.Ticks - start.Ticks).TotalMilliseconds);
        }

        public string CreatePDF(string pdfFileName, int DebugStatus)
        {
            // The file name is resolved before a path is chosen, so every path gets a usable name.
            // The order of choice is the built-in export, then the printer driver in background
            // mode; with neither available, the method throws.
            pdfFileName = AvailableFileName(pdfFileName);
            // Only the integer part of Version is compared, so "12.0" and "14.0" both go through.
            // Versions above 12 always use the built-in exporter. Version 12 uses it only when the
            // exporter's registry component is present, and otherwise falls back to the printer
            // driver. The version text always has a dot decimal, so it is read with the invariant
            // culture, whatever the current culture.
            if ((int)Convert.ToSingle(Version, CultureInfo.InvariantCulture) > 12) return CreatePDF2007(pdfFileName, DebugStatus);
            if ((int)Convert.ToSingle(Version, CultureInfo.InvariantCulture) == 12 && WordPDFExporterInstalled) return CreatePDF2007(pdfFileName, DebugStatus);
            // Reached for versions below 12, or for version 12 without the exporter component.
            if (JaldalinPDFInstalled)
            {
                _MyLog.WarnFormat("Using JaldalinPDFWriter - MSWord Version = '{0}'", Version);
                return CreatePDF2003BG(pdfFileName);
            }
            throw new Exception("No PDF Writer support installed for MS Word sections");
        }

        /// <summary>
        /// Foreground variant: it prints with Background false and does not poll the print status
        /// afterwards.
        /// </summary>
        public string CreatePDF2003FG(string pdfFileName, bool openPDF)
        { pdfFileName = CreatePDF2003FG(pdfFileName); if (openPDF) OpenPDF(pdfFileName); return pdfFileName; }
        public string CreatePDF2003FG(string pdfFileName)
        {
            pdfFileName = AvailableFileName(pdfFileName);

            if (!JaldalinPDFInstalled)
                throw new Exception("JaldalinPDF Writer is not installed properly");

            try
            {
                // The current printer is saved so it can be put back. The output name and a flag
                // are written under a per-user key named after the printer before printing starts,
                // and the key is deleted afterwards; any failure in this block is wrapped with the
                // method name.
                string defaultPrinterName = this.ActivePrinter;
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey("Software\\JaldalinPDF Writer");
                regKey.SetValue("OutputFile", pdfFileName, RegistryValueKind.String);
                regKey.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                regKey.Close();

                // The printer is switched only after the key has been written, and switched back
                // before the key is deleted.
                this.ActivePrinter = "JaldalinPDF Writer";
                this.PrintOut(false);
                this.ActivePrinter = defaultPrinterName;
                Registry.CurrentUser.DeleteSubKeyTree("Software\\JaldalinPDF Writer");
                return pdfFileName;
            }
            catch (Exception e)
            { throw new Exception("Error creating PDF - LBApplicationClass.CreatePDF2003FG", e); }
        }

        public string CreatePDF2003BG(string pdfFileName, bool openPDF)
        { pdfFileName = CreatePDF2003BG(pdfFileName); if (openPDF) OpenPDF(pdfFileName); return pdfFileName; }
        /// <summary>
        /// Background variant. The print starts in the background and messages are pumped until the
        /// status is no longer 1, so the printer setting and the registry key stay in place while
        /// the job runs.
        /// </summary>
        public string CreatePDF2003BG(string pdfFileName)
        {
            pdfFileName = AvailableFileName(pdfFileName);

            if (!JaldalinPDFInstalled)
                throw new Exception("JaldalinPDF Writer is not installed properly");

            try
            {
                string defaultPrinterName = this.ActivePrinter;
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey("Software\\JaldalinPDF Writer");
                regKey.SetValue("OutputFile", pdfFileName, RegistryValueKind.String);
                regKey.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                regKey.Close();

                this.ActivePrinter = "JaldalinPDF Writer";
                this.PrintOut(true);
                // As a do-while, DoEvents runs at least once before the first status check.
                do
                    Application.DoEvents();
                while (BackgroundPrintingStatus == 1); // 1 background printing in progress

                this.ActivePrinter = defaultPrinterName;
                Registry.CurrentUser.DeleteSubKeyTree("Software\\JaldalinPDF Writer");
                return pdfFileName;
            }
            catch (Exception e)
            { throw new Exception("Error creating PDF - LBApplicationClass.CreatePDF2003BG", e); }
        }

        public string CreatePDF2007(string pdfFileName, bool openPDF)
        { return CreatePDF2007(pdfFileName, openPDF, 0); }
        public string CreatePDF2007(string pdfFileName, bool openPDF, int DebugStatus)
        { pdfFileName = CreatePDF2007(pdfFileName, DebugStatus); if (openPDF) OpenPDF(pdfFileName); return pdfFileName; }

        /// <summary>
        /// Exports the active document, whichever that is at call time, and passes DebugStatus
        /// through to ExportAsFixedFormat. Any failure is wrapped with the method name.
        /// </summary>
        public string CreatePDF2007(string pdfFileName, int DebugStatus)
        {
            pdfFileName = AvailableFileName(pdfFileName);

            try
            {
                this.ActiveDocument.ExportAsFixedFormat(pdfFileName, LBWdExportFormat.wdExportFormatPDF, DebugStatus);

                return pdfFileName;
            }
            catch (Exception e)
            { throw new Exception("Error creating PDF - LBApplicationClass.CreatePDF2007", e); }
        }

    } // *************** END LBApplicationClass

    /// <summary>
    /// Wraps a documents collection; Add comes from the list base class.
    /// </summary>
    public class LBDocuments : LBComObjectList<LBDocuments, LBDocumentClass>
    {

        /// <summary>
        /// Uses the base parameterless constructor and then sets Item, which also sets MyType.
        /// </summary>
        public LBDocuments(object item) { Item = item; }

        public LBDocumentClass Open(Object FileName)
        {
            // Only FileName is given; every other Open argument is Missing.Value, so each takes
            // its default.
            return new LBDocumentClass(InvokeMethod("Open",
                FileName,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value));
        }

        public LBDocumentClass Open(object FileName,
            object ConfirmConversions,
            object ReadOnly,
            object AddToRecentFiles,
            object PasswordDocument,
            object PasswordTemplate,
            object Revert,
            object WritePasswordDocument,
            object WritePasswordTemplate,
            object Format,
            object Encoding,
            object Visible,
            object OpenAndRepair,
            object DocumentDirection,
            object NoEncodingDialog,
            object XMLTransform)
        {
            // Positional pass-through of all sixteen Open arguments; any wrapper among them is
            // unwrapped by InvokeMethod.
            return new LBDocumentClass(InvokeMethod("Open",
                FileName,
                ConfirmConversions,
                ReadOnly,
                AddToRecentFiles,
                PasswordDocument,
                PasswordTemplate,
                Revert,
                WritePasswordDocument,
                WritePasswordTemplate,
                Format,
                Encoding,
                Visible,
                OpenAndRepair,
                DocumentDirection,
                NoEncodingDialog,
                XMLTransform));
        }

        public LBDocumentClass Open(string fileName, bool addToRecentFiles)
        {
            // Fills the FileName, ConfirmConversions, ReadOnly and AddToRecentFiles positions.
            // Trailing arguments are not sent at all.
            object[] par = { fileName , Missing.Value, Missing.Value, addToRecentFiles }; 
            // par is an object[], an exact match for the private params overload, so it is used as
            // the argument list rather than as a single FileName object.
            return Open(par);
        }

        private LBDocumentClass Open(params object[] myParams)
        { return new LBDocumentClass(InvokeMethod("Open", myParams)); }


    } // end Document class

} // end of namespace
