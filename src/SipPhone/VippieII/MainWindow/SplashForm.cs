namespace SipPhone.VippieII.MainWindow
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DorveNex_Application.Controls;
    using LoginData;
    using SipPhone.Common.Logger;
    using SipPhone.VippieII.Properties;

    /// <summary>
    /// The splash screen shown on its own thread while the main window starts. It closes itself once the login
    /// conditions say the sign-in window is showing or the user is logged in.
    /// </summary>
    internal class SplashForm : Form
    {
        private LoginViewState conditions;
        private readonly PanelProgress progress = new PanelProgress();
        private readonly Timer conditionsTimer = new Timer();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 200);
            BackColor = Color.White;
            Label lblTitle = new Label { Text = ConfigurationSettings.Default.APPLICATION_NAME_LONG, Dock = DockStyle.Top, Height = 50, TextAlign = ContentAlignment.MiddleCenter };
            progress.Location = new Point(95, 70);
            Controls.Add(progress);
            Controls.Add(lblTitle);
            conditionsTimer.Interval = 250;
            conditionsTimer.Tick += conditionsTimer_Tick;
            Shown += (s, e) => { progress.StartAnimation(); conditionsTimer.Start(); };
            FormClosed += (s, e) => { conditionsTimer.Stop(); progress.StopAnimation(); };
        }

        /// <summary>Takes the login conditions the main window fills.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setLoginConditions(LoginViewState loginConditions)
        {
            conditions = loginConditions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void conditionsTimer_Tick(object sender, EventArgs e)
        {
            if (conditions != null && (conditions.IsLoginFormShown || conditions.IsLoggedIn))
            {
                CommonLogger.Debug("SplashForm, conditionsTimer_Tick(): sign-in window showing, closing");
                Close();
            }
        }
    }
}
