using System.Diagnostics;

namespace Jaldalin.MSWord
{
    /// <summary>
    /// Word documents as the program uses them; here only the clean-up of Word processes left behind.
    /// </summary>
    public static class WordDoc
    {
        /// <summary>
        /// Ends every running Word process (WINWORD).
        /// </summary>
        public static void KillWordApps()
        {
            foreach (Process p in Process.GetProcessesByName("WINWORD"))
            {
                try { p.Kill(); }
                catch (System.ComponentModel.Win32Exception) { }
                catch (System.InvalidOperationException) { }
            }
        }
    }
}
