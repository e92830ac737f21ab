/*
 * Entry point: makes sure a crypto provider is selected, keeps the program to one running
 * instance, then starts the main form with a directory path read from app settings. Each failed
 * check shows a message and returns before any form runs.
 */
using System;
using System.Windows.Forms;
using DataClasses;

namespace GarlaTo
{
    static class Program
    {
        /// <summary>
        /// The static reference keeps the named mutex alive for the whole process, so a later
        /// launch finds it already taken.
        /// </summary>
        static public System.Threading.Mutex MutexRunViewED;

        [STAThread]
        static void Main(string[] args)
        {
            String VarStrErr = String.Empty;
            // Selects the provider only when none is set yet; a result that is still null ends the
            // program.
            if (GlobalVariable.ICryptCSP == null)
                GlobalVariable.ICryptCSP = GlobalFunction.Select_CSP(EnumerationCSP.TalvivioCSP, out VarStrErr, 1);
            if (GlobalVariable.ICryptCSP == null)
            {
                MessageBox.Show(VarStrErr + " a:w:51");
                Application.Exit();
                return;
            }

            bool VarCan = false;
            // VarCan is true only when this process created the mutex, so a second instance gets
            // false and exits.
            MutexRunViewED = new System.Threading.Mutex(true, "GarlaTo", out VarCan);
            if (!VarCan)
            {
                MessageBox.Show("Вже запущений один примірник програми");
                Application.Exit();
                return;    
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            VarStrErr = String.Empty;
            Application.Run(new FrmMainViewED(GlobalFunction.GetAppSettings("PathDirRepoz", ref VarStrErr)));
        }
    }
}
