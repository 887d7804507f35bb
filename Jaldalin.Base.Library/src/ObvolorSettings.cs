/*
 * Holds process-wide settings from two sources: the application config file and /NAME=value or
 * /NAME switches on the process command line. The operating-mode flags are read lazily: the first
 * get of DebugMode, DemoMode, ProductionMode, OriginalPageBreak or ComparePROMStoPROMSPDF runs
 * LoadOperatingMode. Database, server and item IDs are parsed from the DB switch again on every
 * call, while TemporaryFolder, ReleaseMode and EULAfile compute their values on first use and
 * cache them.
 */
using System.Configuration;
using System;
using System.IO;
using System.Reflection;


namespace Jaldalin.Base.Library
{
    public static class ObvolorSettings
    {
        /// <summary>
        /// Set only by LoadOperatingMode; the setters of the lazily loaded flags leave it false, so
        /// a value assigned before the first read is replaced when the load finds a mode or
        /// page-break setting.
        /// </summary>
        private static bool WasLoaded = false;
        static private bool _DoUpdateRO = true;
        static public bool DoUpdateRO
        {
            get { return _DoUpdateRO; }
            set { _DoUpdateRO = value; }
        }

        static private bool _DebugPagination = false;
        static public bool DebugPagination
        {
            get { return _DebugPagination; }
            set { _DebugPagination = value; }
        }

        static private bool _DebugText = false;
        static public bool DebugText
        {
            get { return _DebugText; }
            set { _DebugText = value; }
        }

        static private bool _DebugMode = false;
        static public bool DebugMode
        {
            get { if (!WasLoaded) LoadOperatingMode(); return _DebugMode; }
            set { _DebugMode = value; }
        }

        static private bool _DemoMode = false;
        static public bool DemoMode
        {
            get { if (!WasLoaded) LoadOperatingMode(); return _DemoMode; }
            set { _DemoMode = value; }
        }

        /// <summary>
        /// Defaults to true, so production mode applies when neither the config file nor /MODE
        /// gives a mode.
        /// </summary>
        static private bool _ProductionMode = true;
        static public bool ProductionMode
        {
            get { if (!WasLoaded) LoadOperatingMode(); return _ProductionMode; }
            set { _ProductionMode = value; }
        }

        static private bool _OriginalPageBreak = false;
        static public bool OriginalPageBreak
        {
            get { if (!WasLoaded) LoadOperatingMode(); return _OriginalPageBreak; }
            set { _OriginalPageBreak = value; }
        }

        static private bool _ComparePROMStoPROMSPDF = false;
        static public bool ComparePROMStoPROMSPDF
        {
            get { if (!WasLoaded) LoadOperatingMode(); return _ComparePROMStoPROMSPDF; }
            set { _ComparePROMStoPROMSPDF = value; }
        }

        static public string GetDB()
        {
            // The DB switch may pack server, database and item IDs as server:database:ids; the
            // database is the second part, or the whole value when it has no colon.
            string thestring = GetCommand("DB", null);
            if (thestring == null) return null;
            if (thestring.Contains(":"))
            {
                string[] parms = thestring.Split(":".ToCharArray());
                if (parms.Length > 1) return parms[1];
            }
            return thestring;
        }
        static public string GetServer()
        {
            string thestring = GetCommand("DB", null);
            if (thestring != null && thestring.Contains(":"))
            {
                string[] parms = thestring.Split(":".ToCharArray());
                // A "._" in the server part becomes ".\", e.g. /DB=._INST:Plant gives server
                // .\INST; without a colon the /Server switch is used.
                return parms[0].Replace("._", ".\\");
            }
            else
                return GetCommand("Server", null);
        }
        static public string GetItemIDs()
        {
            string thestring = GetCommand("DB", null);
            if (thestring != null && thestring.Contains(":"))
            {
                string[] parms = thestring.Split(":".ToCharArray());
                // Item IDs come from a third DB part if present, otherwise from /ItemIDs,
                // defaulting to an empty string.
                if (parms.Length > 2) return parms[2];
            }
            return GetCommand("ItemIDs", "");
        }

        static public string GetCommand(string commandName, string def)
        {
            // start with command line processing here
            string[] cmdLineArgs = Environment.CommandLine.Split(" ".ToCharArray());
            // The command line is split on every space, so a quoted value containing spaces is cut
            // at the first space.
            foreach (string arg in cmdLineArgs)
            {
                // Matching ignores case and the first match wins; the value keeps its case and
                // skips the slash, name and equals sign, e.g. /db=X:Y for DB gives X:Y.
                if (arg.ToUpper().StartsWith("/" + commandName.ToUpper() + "="))
                {
                    return arg.Substring(commandName.Length + 2);
                }
            }
            return def;
        }
        
        static public float GetCommandFloat(string commandName, float def)
        {
            // start with command line processing here
            string[] cmdLineArgs = Environment.CommandLine.Split(" ".ToCharArray());
            foreach (string arg in cmdLineArgs)
            {
                if (arg.ToUpper().StartsWith("/" + commandName.ToUpper() + "="))
                {
                    float result = def;
                    // Only the first matching switch is tried; a value that float.TryParse rejects
                    // under the current culture returns def.
                    if (float.TryParse(arg.Substring(commandName.Length + 2), out result)) return result;
                    return def;
                }
            }
            return def;
        }

        static public bool GetCommandFlag(string commandName )
        {
            // start with command line processing here
            string[] cmdLineArgs = Environment.CommandLine.Split(" ".ToCharArray());
            foreach (string arg in cmdLineArgs)
            {
                // The flag form must match /NAME exactly, ignoring case; /NAME=value does not
                // count.
                if (arg.ToUpper().Equals("/" + commandName.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        static private void LoadOperatingMode()
        {
            string mode = ConfigurationManager.AppSettings["OperatingMode"];
            // A /MODE switch overrides the OperatingMode app setting.
            mode = GetCommand("MODE", mode);

            if (mode != null && mode != "")
            {
                // Comparison ignores case and at most one of the three flags ends up true; an
                // unrecognised mode turns all three off, and ComparePROMStoPROMSPDF follows debug
                // mode.
                _DebugMode = mode.ToUpper() == "DEBUG";
                _DemoMode = mode.ToUpper() == "DEMO";
                _ProductionMode = mode.ToUpper() == "PRODUCTION";
                _ComparePROMStoPROMSPDF = _DebugMode;
            }
            string pageBreak = ConfigurationManager.AppSettings["OriginalPageBreak"];
            if (pageBreak != null && pageBreak != "")
            {
                // OriginalPageBreak comes only from the config file, true when it reads TRUE in
                // any case.
                _OriginalPageBreak = pageBreak.ToUpper() == "TRUE";
            }
			WasLoaded = true;
        }
		
        static private string _TemporaryFolder = null;
        static public string TemporaryFolder
        {
            get
            {
                if (_TemporaryFolder == null)
                {
                    // The field must be assigned before the Directory.Exists calls. They read this
                    // property, which returns the field once it is non-null instead of re-entering
                    // this block. The result is LocalApplicationData\Temp\WELDAZA, with both
                    // levels created.
                    _TemporaryFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp");
                    if (!Directory.Exists(TemporaryFolder)) Directory.CreateDirectory(TemporaryFolder);
                    _TemporaryFolder = Path.Combine(_TemporaryFolder, "WELDAZA");
                    if (!Directory.Exists(TemporaryFolder)) Directory.CreateDirectory(TemporaryFolder);
                }
                return _TemporaryFolder;
            }
        }

        /// <summary>
        /// Captured in upper case when the class is first used; a set replaces it.
        /// </summary>
        static private string _UserID = Environment.UserName.ToUpper();
        static public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        static private bool _StepTypeToolTip = false;
        static public bool StepTypeToolType { get { return _StepTypeToolTip; } set { _StepTypeToolTip = value; } }
        static private string _ReleaseMode = null;
        static public string ReleaseMode
        {
            get
            {
                if (_ReleaseMode == null)
                {
                    string releaseMode = "RELEASE";
                    // The entry assembly's AssemblyConfiguration text, upper-cased, decides the
                    // release mode; RELEASE is used when the attribute is absent.
                    object[] myAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
                    if (myAttributes.Length > 0)
                        releaseMode = ((AssemblyConfigurationAttribute)myAttributes[0]).Configuration.ToUpper();
                    _ReleaseMode = releaseMode;
                }
                return _ReleaseMode;
            }
        }
        static private string _EULAfile = null;
        static public string EULAfile
        {
            get
            {
                // Computed once from ReleaseMode and cached for later reads.
                if (_EULAfile == null)
                {
                    // Any configuration other than DEMO or BRAVOTIX gets EULA.txt.
                    switch (ReleaseMode)
                    {
                        case "DEMO":
                            _EULAfile = "DemoEULA.txt";
                            break;
                        case "BRAVOTIX":
                            _EULAfile = "BravotixEULA.txt";
                            break;
                        default:
                            _EULAfile = "EULA.txt";
                            break;
                    }
                }
                return _EULAfile;
            }
        }
    }
}
