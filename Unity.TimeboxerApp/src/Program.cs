using System;
using System.IO;
using System.Windows.Forms;
using UniError;
using Unity.TimeboxerApp.Deployment;
using Unity.TimeboxerApp.GUI;

namespace Unity.TimeboxerApp
{
    static class Program
    {
        /// <summary>
        /// The beta check comes first; past the beta's end the program shows why and closes. Then the
        /// error handler with its message catalogue, then the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!BetaProgrammeManager.CheckExpiryDate())
            {
                return;
            }
            UniErrorHandler errorHandler = UniErrorHandler.GetInstance();
            errorHandler.LoadMessages(Path.Combine(Application.StartupPath, "UniErrorMessages.xml"));
            errorHandler.RegisterThread();
            Application.Run(new MDIMain());
        }
    }
}
