/*
 * Builds five panels (sign-in, progress, error, account creation, update) that fill the form, and
 * keeps exactly one visible through switchView, which also writes the shown view into the shared
 * login conditions. The buttons hand the typed values to the callback properties and change the
 * view themselves. A 250 ms timer, started when the window is shown, re-reads the conditions
 * through getDataFromMainForm. That timer closes the window after sign-in or shows the update
 * panel. The public methods called from other threads marshal onto the form's thread before
 * touching controls.
 */
namespace SipPhone.VippieII.MainWindow
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DorveNex_Application.Controls;
    using LoginData;
    using SipPhone.Common.Logger;
    using SipPhone.LanmeniaII.UI;
    using SipPhone.VippieII.Properties;

    /// <summary>
    /// The sign-in window. It runs on its own thread: what it asks of the main window goes through the callback
    /// properties the window sets, and what the window tells it (failure, the end of the sign-in animation, new
    /// login conditions) comes back through methods that pass themselves to this form's thread. It closes itself
    /// once the conditions say the user is logged in.
    /// </summary>
    internal class LoginForm : Form
    {
        /// <summary>
        /// Shared with the main window; null until setLoginConditions, so every reader checks it
        /// first.
        /// </summary>
        private LoginViewState conditions;
        /// <summary>
        /// Kept here as well as in the conditions, so a conditions object that arrives later can be
        /// given the view already showing.
        /// </summary>
        private ELoginViews currentView = ELoginViews.elvLogin;
        /// <summary>
        /// Set before the window closes itself after sign-in, so FormClosing does not report it as
        /// a user cancel.
        /// </summary>
        private bool signedIn;

        private Panel pnlLogin;
        private Panel pnlProgress;
        private Panel pnlError;
        private Panel pnlRegister;
        private Panel pnlUpdate;
        private TextBox txtUser;
        private TextBox txtPassword;
        private CheckBox chkRemember;
        private CheckBox chkAutoLogin;
        private Button btnLogin;
        private LinkLabel lnkRegister;
        private PanelProgress progress;
        private Button btnCancel;
        private Label lblError;
        private TextBox txtRegUser;
        private TextBox txtRegPassword;
        private TextBox txtRegEmail;
        private Label lblRegister;
        private Button btnRegister;
        private Button btnRegisterBack;
        private Button btnUpdate;
        /// <summary>
        /// A Windows Forms timer, so its ticks run on this form's thread and need no marshalling.
        /// </summary>
        private Timer conditionsTimer;

        /// <summary>Raised once the window is shown, so the sign-in checks can start.</summary>
        public Action FormShownCallback { get; set; }

        /// <summary>Raised when the user closes the window without having signed in.</summary>
        public Action CloseCallback { get; set; }

        /// <summary>Signs in with the user name, password, remember-password and automatic sign-in choices.</summary>
        public Action<string, string, bool, bool> LoginCallback { get; set; }

        /// <summary>Raised when the user asks for the update this version needs.</summary>
        public Action UpdateCallback { get; set; }

        /// <summary>Creates an account with the user name, password and e-mail address.</summary>
        public Action<string, string, string> RegisterCallback { get; set; }

        /// <summary>Tells where the window's centre is after the user moved it.</summary>
        public Action<object, int, int> MovedCallback { get; set; }

        /// <summary>Raised when the user cancels a sign-in in progress.</summary>
        public Action CancelLoginCallback { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoginForm(Form mainForm, int x, int y)
        {
            // Must run first: the panels switchView toggles and the Width and Height used below
            // only exist after it.
            InitializeComponent();
            // The window opens centred on the point the main window keeps as its own centre.
            StartPosition = FormStartPosition.Manual;
            // Only the top is clamped at 0. For a window 300 by 290 centred on (500, 100), the top
            // would be 100 - 145 = -45, so the location becomes (350, 0).
            Location = new Point(x - Width / 2, Math.Max(0, y - Height / 2));
            switchView(ELoginViews.elvLogin);
        }

        /// <summary>
        /// Every panel starts hidden; the constructor's switchView picks the first one shown, and
        /// the timer waits for Shown.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = ConfigurationSettings.Default.APPLICATION_NAME_LONG;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new Size(300, 260);
            BackColor = Color.White;

            pnlLogin = NewPanel();
            txtUser = NewTextBox(pnlLogin, "txtUser", "User name", 20);
            txtPassword = NewTextBox(pnlLogin, "txtPassword", "Password", 70);
            txtPassword.UseSystemPasswordChar = true;
            chkRemember = new CheckBox { Name = "chkRemember", Text = "Remember password", Location = new Point(20, 115), AutoSize = true };
            chkAutoLogin = new CheckBox { Name = "chkAutoLogin", Text = "Sign in automatically", Location = new Point(20, 140), AutoSize = true };
            btnLogin = new Button { Name = "btnLogin", Text = "Sign in", Location = new Point(20, 175), Size = new Size(260, 30) };
            btnLogin.Click += btnLogin_Click;
            lnkRegister = new LinkLabel { Text = "Create an account", Location = new Point(20, 220), AutoSize = true };
            lnkRegister.LinkClicked += (s, e) => switchView(ELoginViews.elvRegister);
            pnlLogin.Controls.AddRange(new Control[] { chkRemember, chkAutoLogin, btnLogin, lnkRegister });
            AcceptButton = btnLogin;

            pnlProgress = NewPanel();
            progress = new PanelProgress { Location = new Point(95, 40) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(20, 175), Size = new Size(260, 30) };
            btnCancel.Click += btnCancel_Click;
            pnlProgress.Controls.AddRange(new Control[] { progress, btnCancel });

            pnlError = NewPanel();
            lblError = new Label { Name = "lblError", Location = new Point(20, 40), Size = new Size(260, 100), TextAlign = ContentAlignment.MiddleCenter };
            Button btnErrorBack = new Button { Text = "Try again", Location = new Point(20, 175), Size = new Size(260, 30) };
            btnErrorBack.Click += (s, e) => switchView(ELoginViews.elvLogin);
            pnlError.Controls.AddRange(new Control[] { lblError, btnErrorBack });

            pnlRegister = NewPanel();
            txtRegUser = NewTextBox(pnlRegister, "txtRegUser", "User name", 0);
            txtRegPassword = NewTextBox(pnlRegister, "txtRegPassword", "Password", 45);
            txtRegPassword.UseSystemPasswordChar = true;
            txtRegEmail = NewTextBox(pnlRegister, "txtRegEmail", "E-mail", 90);
            lblRegister = new Label { Location = new Point(20, 135), Size = new Size(260, 35) };
            btnRegister = new Button { Text = "Create", Location = new Point(20, 175), Size = new Size(125, 30) };
            btnRegister.Click += btnRegister_Click;
            btnRegisterBack = new Button { Text = "Back", Location = new Point(155, 175), Size = new Size(125, 30) };
            btnRegisterBack.Click += (s, e) => switchView(ELoginViews.elvLogin);
            pnlRegister.Controls.AddRange(new Control[] { lblRegister, btnRegister, btnRegisterBack });

            pnlUpdate = NewPanel();
            Label lblUpdate = new Label { Text = "This version can no longer sign in. Please install the update.", Location = new Point(20, 40), Size = new Size(260, 100), TextAlign = ContentAlignment.MiddleCenter };
            btnUpdate = new Button { Text = "Update", Location = new Point(20, 175), Size = new Size(260, 30) };
            btnUpdate.Click += btnUpdate_Click;
            pnlUpdate.Controls.AddRange(new Control[] { lblUpdate, btnUpdate });

            conditionsTimer = new Timer { Interval = 250 };
            conditionsTimer.Tick += (s, e) => getDataFromMainForm();

            Shown += LoginForm_Shown;
            ResizeEnd += LoginForm_ResizeEnd;
            FormClosing += LoginForm_FormClosing;
            ResumeLayout(false);
        }

        private Panel NewPanel()
        {
            Panel panel = new Panel { Dock = DockStyle.Fill, Visible = false };
            Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// The caption sits at top and the box 18 px below it; only the box is returned, since
        /// callers read its text.
        /// </summary>
        private TextBox NewTextBox(Panel panel, string name, string caption, int top)
        {
            Label label = new Label { Text = caption, Location = new Point(20, top), AutoSize = true };
            TextBox textBox = new TextBox { Name = name, Location = new Point(20, top + 18), Size = new Size(260, 20) };
            panel.Controls.Add(label);
            panel.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>Takes the login conditions the main window fills, and shows what they already say.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setLoginConditions(LoginViewState loginConditions)
        {
            conditions = loginConditions;
            if (conditions != null)
            {
                // Lets the main window see which panel is showing even if switchView ran before
                // the conditions existed.
                conditions.View = currentView;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void switchView(ELoginViews view)
        {
            CommonLogger.Debug("LoginForm, switchView(ELoginViews): " + view.ToString());
            currentView = view;
            if (conditions != null)
            {
                conditions.View = view;
            }
            // Each of the five views shows one panel; any other value hides them all.
            pnlLogin.Visible = view == ELoginViews.elvLogin;
            pnlProgress.Visible = view == ELoginViews.elvLoggingIn;
            pnlError.Visible = view == ELoginViews.elvLoginFailed;
            pnlRegister.Visible = view == ELoginViews.elvRegister;
            pnlUpdate.Visible = view == ELoginViews.elvUpdate;
            // Enter on the account panel creates the account; on every other panel it goes to
            // btnLogin, whose handler ignores it outside the sign-in view.
            AcceptButton = view == ELoginViews.elvRegister ? btnRegister : btnLogin;
        }

        /// <summary>
        /// Reads the login conditions again: a version the service no longer accepts shows the update notice, and
        /// a finished sign-in closes the window. Called by the main window when it changed them, and on a timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getDataFromMainForm()
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without blocking the caller, unlike the Invoke used
                // by the other cross-thread methods.
                BeginInvoke(new Action(getDataFromMainForm));
                return;
            }
            // A call queued before the window closed can still run after it was disposed.
            if (conditions == null || IsDisposed)
            {
                return;
            }
            // Sign-in is checked before the update flag, so a finished sign-in always closes the
            // window.
            if (conditions.IsLoggedIn)
            {
                CommonLogger.Debug("LoginForm, getDataFromMainForm(): logged in, closing");
                signedIn = true;
                conditionsTimer.Stop();
                progress.StopAnimation();
                Close();
                return;
            }
            // The view check makes the switch happen once, not on every 250 ms tick while the flag
            // stays set.
            if (conditions.updateErrorRequestDone && currentView != ELoginViews.elvUpdate)
            {
                CommonLogger.Debug("LoginForm, getDataFromMainForm(): update needed");
                progress.StopAnimation();
                switchView(ELoginViews.elvUpdate);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopLoginAnimation()
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the form has handled the call.
                Invoke(new Action(StopLoginAnimation));
                return;
            }
            progress.StopAnimation();
            // Only the progress panel falls back to sign-in; an error or account panel stays as it
            // is.
            if (currentView == ELoginViews.elvLoggingIn)
            {
                switchView(ELoginViews.elvLogin);
            }
        }

        /// <summary>Shows the failed sign-in with the answer's code.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowLoginError(int code)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(ShowLoginError), new object[] { code });
                return;
            }
            CommonLogger.Debug("LoginForm, ShowLoginError(int): " + code);
            progress.StopAnimation();
            // A code of 403 shows the failed-sign-in text with "(403)" on the next line.
            lblError.Text = Resources.GetLoginFailedText() + Environment.NewLine + "(" + code + ")";
            switchView(ELoginViews.elvLoginFailed);
        }

        /// <summary>The account was created: the sign-in fields get its user name.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void showRegisterSuccess()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(showRegisterSuccess));
                return;
            }
            // The new user name carries over; the password field is left empty for the user to
            // type.
            txtUser.Text = txtRegUser.Text;
            txtPassword.Text = "";
            lblRegister.Text = "";
            switchView(ELoginViews.elvLogin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void showRegisterError(int code)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(showRegisterError), new object[] { code });
                return;
            }
            lblRegister.Text = "The account could not be created (" + code + ").";
            // Enabled again so the user can correct the fields and try once more.
            btnRegister.Enabled = true;
            switchView(ELoginViews.elvRegister);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The user name is trimmed for this check and for the callback; the password is taken
            // exactly as typed.
            if (currentView != ELoginViews.elvLogin || txtUser.Text.Trim().Length == 0 || txtPassword.Text.Length == 0)
            {
                return;
            }
            CommonLogger.Debug("LoginForm, btnLogin_Click(): signing in");
            // The view changes before the callback. If the callback reports a failure at once
            // through ShowLoginError, the error panel then stays instead of being covered by the
            // progress panel.
            switchView(ELoginViews.elvLoggingIn);
            progress.StartAnimation();
            if (LoginCallback != null)
            {
                LoginCallback(txtUser.Text.Trim(), txtPassword.Text, chkRemember.Checked, chkAutoLogin.Checked);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The form goes back to the sign-in panel before the main window is told to cancel.
            StopLoginAnimation();
            if (CancelLoginCallback != null)
            {
                CancelLoginCallback();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRegister_Click(object sender, EventArgs e)
        {
            // The e-mail address may be left empty; only the user name and password are required.
            if (txtRegUser.Text.Trim().Length == 0 || txtRegPassword.Text.Length == 0)
            {
                return;
            }
            lblRegister.Text = "";
            if (RegisterCallback != null)
            {
                RegisterCallback(txtRegUser.Text.Trim(), txtRegPassword.Text, txtRegEmail.Text.Trim());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (UpdateCallback != null)
            {
                UpdateCallback();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginForm_Shown(object sender, EventArgs e)
        {
            // Polling starts before the main window is told the form is showing, so no change it
            // makes is missed.
            conditionsTimer.Start();
            if (FormShownCallback != null)
            {
                FormShownCallback();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginForm_ResizeEnd(object sender, EventArgs e)
        {
            if (MovedCallback != null)
            {
                // The reported point is the window's centre: Left 350 and Width 300 give x = 500.
                // ResizeEnd is also raised when a move ends.
                MovedCallback(this, Left + Width / 2, Top + Height / 2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            conditionsTimer.Stop();
            // Only a close by the user before sign-in is reported; the close after sign-in and
            // closes the application starts are not.
            if (!signedIn && e.CloseReason == CloseReason.UserClosing && CloseCallback != null)
            {
                CloseCallback();
            }
        }
    }
}
