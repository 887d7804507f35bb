using System;
using System.Windows.Forms;
using log4net;
using Jaldalin.Base.Library;

namespace WELDAZA
{
    static class Program
    {
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The log4net section of app.config holds the FileAppender "LogFileAppender" that
            // frmWELDAZA.ChangeLogFileName redirects to the week's error log.
            log4net.Config.XmlConfigurator.Configure();
            TmpFile.RemoveAllTmps();
            try
            {
                Application.Run(new frmWELDAZA());
            }
            catch (Exception ex)
            {
                _MyLog.Error("Start-up", ex);
                MessageBox.Show(ex.Message, "WELDAZA could not start", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
