using System;
using System.IO;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using DBUpdater;
using NLog;

namespace MailClient
{
    static class Program
    {
        /// <summary>
        /// The mail client's start: loggers, the database brought to the schema version, the login
        /// (launcher arguments as FrmSelectKeyCertif takes them), then the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Mono 6.8's HttpWebRequest resumes a WCF call through the UI thread's WindowsFormsSynchronizationContext
            // while that thread waits for the call: the call then hangs until the binding's sendTimeout. Nothing here uses it.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GlobalVariable.VarLog = LogManager.GetLogger(GlobalVariable.VarStrLoggerNameForGlobalProgram);
            GlobalVariable.VarMesLogs = LogManager.GetLogger("LoggerMesLogs");

            Updater.Instance.onFailed += (message, exc) => GlobalFunction.MessageBoxShow(null, message, 300, "", exc == null ? "" : exc.Message);
            if (!Updater.Instance.UpdateDB(Path.Combine(Application.StartupPath, "Scripts", "DBUpdate.xml"), GlobalVariable.StrConnect))
                return;

            using (var login = new FrmSelectKeyCertif(args))
                if (login.ShowDialog() != DialogResult.OK)
                    return;
            Application.Run(new FrmMain());
        }
    }
}
