using System;
using System.Threading;
using System.Windows.Forms;
using SipPhone.VippieII.MainWindow;

namespace DorveNex
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main window, which opens the splash and login forms and stays hidden until the user is signed
        /// in. One copy runs at a time unless --MULTI is given.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            bool firstInstance;
            using (Mutex single = new Mutex(true, SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT + ".Instance", out firstInstance))
            {
                if (!firstInstance && !VippieMainForm.HasMultiInstanceArgument())
                    return;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                VippieMainForm mainForm = new VippieMainForm();
                Application.ThreadException += mainForm.HandleUnhandledException;
                // The window shows itself once the user is signed in; the program ends when it closes.
                mainForm.FormClosed += delegate { Application.ExitThread(); };
                Application.Run();
            }
        }
    }
}
