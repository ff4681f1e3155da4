/*
 * Builds the main phone window and runs its login and logout cycle, and tracks internet state for
 * the window. The constructor starts splash and login windows on their own STA threads while the
 * form builds its parts. MainFormReinitialize creates AppCenter, wires listeners and sets up each
 * section. MainFormDeinitialize tears that down on logout, resets AppCenter and starts a fresh
 * login thread. Network address changes go through CheckConnection, which writes the result into
 * appState under lock(this). UpdateInternetState reads it back on the UI thread and shows or hides
 * the no-internet banner only when the state changes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using SipPhone.App;
using SipPhone.App.Interfaces;
using SipPhone.App.DataTypes;
using SipPhone.Common.DataTypes;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using SipPhone.CommApp.WebApiClient;
using SipPhone.VippieII.Properties;

using SipPhone.VippieII.MainState;
using SipPhone.VippieII.Chat;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm : RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, IViewHistory, IGlobalAccess, IViewChatMessage, IMainFormView
    {
        /// <summary>
        /// Call records keyed by string; MainFormDeinitialize clears it on logout, so no entry
        /// outlives a session.
        /// </summary>
        private Dictionary<string, AppCallInfo> ciTable = new Dictionary<string, AppCallInfo>();
        private Dictionary<string, AppCallInfo> callInfoCache = new Dictionary<string, AppCallInfo>();
        private Dictionary<string, CallPanelInfo> callPanels = new Dictionary<string, CallPanelInfo>();
        private int selectedIndex = -1;
        private bool firstRun = true;
        private Dictionary<string, CRnumber> ratesCache = new Dictionary<string, CRnumber>();
        private List<FormChat> chatForms = new List<FormChat>();
        private List<string> recentIds = new List<string>();
        private List<string> ignoredIds = new List<string>();
        /// <summary>
        /// Flags shared by the login, logout and connection code: AppCenterReady, MainFormReady,
        /// IsLoggingOut, IsLoggedIn, NoInternet and ActiveInterface. NoInternet and ActiveInterface
        /// are written and read under lock(this), since network events arrive on other threads.
        /// </summary>
        private MainFormState appState = new MainFormState();
        private Dictionary<int, List<BOneServer>> serversByType = new Dictionary<int, List<BOneServer>>();
        private MainMenuSelectionEnum currentMenuSelection = MainMenuSelectionEnum.mmsContacts;
        /// <summary>
        /// Set by the field initializer, so it holds the moment this form object was created,
        /// before the constructor body runs.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        private int defaultLimit = 8;

        #region Constructor

        /// <summary>
        /// NoInlining stops the JIT from inlining the method, so it keeps its own frame in stack
        /// traces; every method here carries the same attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VippieMainForm()
        {
            CommonLogger.Debug("MainForm, VippieMainForm(): Starting");
            // The splash runs on its own thread so it can show while the rest of the constructor
            // works; Windows Forms windows need an STA thread, hence SetApartmentState before
            // Start.
            Thread splash = new Thread(ShowSplashScreen);
            splash.SetApartmentState(ApartmentState.STA);
            CommonLogger.Debug("MainForm, VippieMainForm(): ShowSplashScreen Thread created");
            splash.Start();
            CommonLogger.Debug("MainForm, VippieMainForm(): ShowSplashScreen Thread started");

            mainFormHelper = new MainFormHelper();
            lookAndFeel = UserLookAndFeel.Default;

            // The login form gets its own STA thread too, so it may already be on screen while
            // InitializeComponent and the later setup steps still run.
            Thread asyncLoginForm = new Thread(ShowLoginForm);
            asyncLoginForm.SetApartmentState(ApartmentState.STA);
            CommonLogger.Debug("MainForm, VippieMainForm(): ShowLoginForm Thread created");
            asyncLoginForm.Start();
            CommonLogger.Debug("MainForm, VippieMainForm(): InitializeComponent starting");
            InitializeComponent();
            // Localization has to follow InitializeComponent, because it writes into the labels
            // and buttons that InitializeComponent creates.
            LocalizeComponents();
            CommonLogger.Debug("MainForm, VippieMainForm(): WebApiInitialize starting");
            WebApiInitialize();
            CommonLogger.Debug("MainForm, VippieMainForm(): InitializePowerListener starting");
            InitializePowerListener();
            CommonLogger.Debug("MainForm, VippieMainForm(): createNotifyIcon starting");
            createTrayIcon();
            Random random = new Random();
            // Next(Int32.MaxValue) returns a value from 0 to 2147483646, so the id is never
            // negative; a new Random per form means each construction draws its own id.
            appInstanceId = random.Next(Int32.MaxValue);
            CommonLogger.Info("MainForm, VippieMainForm(): instanceID: " + appInstanceId.ToString());
            CommonLogger.Debug("MainForm, VippieMainForm(): MainFormReinitialize starting");
            // MainFormReinitialize creates AppCenter, so anything that calls appCenter, such as
            // the network listener below, must come after this line.
            MainFormReinitialize();
            // The network listener checks the connection through AppCenter, so it starts once AppCenter is set.
            InitializeNetworkListener();
            CommonLogger.Debug("MainForm, VippieMainForm(): Finished");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void LocalizeComponents()
        {
            // These are static fields, so the localized words for today and yesterday are shared
            // by every user of DateTranslator, not held by this form alone.
            DateTranslator.TODAY_STRING = Resources.TodayText();
            DateTranslator.YESTERDAY_STRING = Resources.YesterdayText();

            // Each text replaces the placeholder with the configured short name; for a resource
            // text "About $APPLICATION_NAME_SHORT" and a short name of "Phone", the label reads
            // "About Phone".
            lblFormCaption.Text = Resources.AppTitleText().Replace("$APPLICATION_NAME_SHORT", SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
            btnAppMenu.Text = Resources.AppMenuText().Replace("$APPLICATION_NAME_SHORT", SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
            lblAppInfo.Text = Resources.AppInfoText().Replace("$APPLICATION_NAME_SHORT", SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
            Text = SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_LONG;
            Icon = AppIcons.GetAppIcon();

            lblMenuContactsBin.ToolTip = Resources.CommonTooltipText();
            lblMenuContactsFavorites.ToolTip = Resources.SecondTooltipText();
            lblMenuChatBin.ToolTip = Resources.CommonTooltipText();
            lblMenuRecentsBin.ToolTip = Resources.CommonTooltipText();
            lblMenuRecordingsBin.ToolTip = Resources.CommonTooltipText();

            lblStatus.Text = "              " + Resources.StatusText();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainFormReinitialize()
        {
            // When called off the UI thread, Invoke runs the method again on the UI thread and
            // blocks until it finishes; the return then keeps the setup from running a second time
            // on the calling thread.
            if (InvokeRequired)
            {
                CommonLogger.Debug("MainForm, MainFormReinitialize(): self invoking");
                Invoke(new Action(MainFormReinitialize));
                return;
            }

            CommonLogger.Debug("MainForm, MainFormReinitialize(): starting");
            tabControlSections.ShowTabHeader = DefaultBoolean.False;
            pnlReturnToCall.Height = 0;

            pnlNoInternet.HideMessage();

            CommonLogger.Debug("MainForm, MainFormReinitialize(): AppCenter.Initialize() starting");
            // Initialize must come before Instance is read. Reading Handle creates the window
            // handle if it does not exist yet, so AppCenter always gets a valid window handle.
            AppCenter.Initialize();
            appCenter = AppCenter.Instance;
            appCenter.SetMainWindowPtr(Handle);
            // AppCenterReady becomes true only after the instance is stored and given the window
            // handle.
            appState.AppCenterReady = true;

            CommonLogger.Debug("MainForm, MainFormReinitialize(): ConnectListenersToAppCenter() starting");
            // Listeners are connected before any section is set up, so each Initialize step below
            // already runs with AppCenter wired to this form.
            ConnectListenersToAppCenter();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): MainViewAndSizeInitialization() starting");
            MainViewAndSizeInitialization();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializeDialpad() starting");
            InitializeDialpad();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): initializeMainCallView() starting");
            initializeMainCallView();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializeContacts() starting");
            InitializeContacts();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializeSelectContacts() starting");
            InitializeSelectContacts();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializeHistory() starting");
            InitializeHistory();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializeChat() starting");
            InitializeChat();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): initializeSearch() starting");
            initializeSearch();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): initializeSettings() starting");
            initializeSettings();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): initializePersonalData() starting");
            initializePersonalData();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): initializeHelp() starting");
            initializeHelp();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): InitializePresenceModule() starting");
            InitializePresenceModule();
            CommonLogger.Debug("MainForm, MainFormReinitialize(): selectMenuPage(object, MainMenuEventArgs) starting");
            // Every section is set up before this point, so the contacts page it opens is ready to
            // show.
            selectMenuPage(this, new MainMenuEventArgs(MainMenuSelectionEnum.mmsContacts, 1));

            // Set last, so MainFormReady is true only if every step above returned without
            // throwing.
            appState.MainFormReady = true;
            CommonLogger.Debug("MainForm, MainFormReinitialize(): finished");
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainFormDeinitialize()
        {
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): starting");
            // IsLoggingOut stays true for the whole teardown and is cleared just before the new
            // login thread starts.
            appState.IsLoggingOut = true;
            if (appState.IsLoggedIn)
            {
                CommonLogger.Debug("MainForm, MainFormDeinitialize(): appCe.setUserOffline() starting");
                // Only a logged-in user is set offline. Clearing IsLoggedIn right after means a
                // second pass through this method skips that call.
                appCenter.setUserOffline(0);
                appState.IsLoggedIn = false;
            }

            CommonLogger.Debug("MainForm, MainFormDeinitialize(): LogoutAndDestroyPhone() starting");
            LogoutAndDestroyPhone();

            btnAppMenu.Enabled = false;
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): showTutor(-1) starting");
            showTutor(-1);
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): StopWatchdogTimer() starting");
            StopWatchdogTimer();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): selectMenuPage(...) starting");
            selectMenuPage(this, new MainMenuEventArgs(MainMenuSelectionEnum.mmsContacts, 0));
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): hideAllOnPanelRight() starting");
            hideAllOnPanelRight(false);
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): pnlActiveCall.ClearAllViews() starting");
            mainCallView.ClearAllViews();

            // The loop runs over a copy, so it keeps working if closing a chat form changes
            // chatForms during the loop.
            List<FormChat> chatFormsCopy = new List<FormChat>();
            foreach (FormChat ch in chatForms)
                chatFormsCopy.Add(ch);

            foreach (FormChat chatForm in chatFormsCopy)
            {
                CommonLogger.Debug("MainForm, MainFormDeinitialize(): CloseChatForm(FormChat, bool) starting");
                CloseChatForm(chatForm, false);
            }
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): showMainForm(bool) starting");
            showMainForm(false);

            CommonLogger.Debug("MainForm, MainFormDeinitialize(): myContactsEngine.RemoveAll() starting");
            // Each display is emptied so the next user who logs in sees none of the previous
            // account's contacts, chats, history or voicemail.
            contactsDisplay.RemoveAll();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): myContactsSelectEngine.RemoveAll() starting");
            selContactsDisplay.RemoveAll();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): myChatEngine.RemoveAll() starting");
            chatDisplay.RemoveAll();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): myHistoryEngine.RemoveAll() starting");
            historyDisplay.RemoveAll();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): myVoicemailEngine.RemoveAll() starting");
            voicemailDisplay.RemoveAll();

            CommonLogger.Debug("MainForm, MainFormDeinitialize(): pnlAddContact.resetData() starting");
            // frmAddContact and popUpFormsManager can be null here, unlike the other panels and
            // engines, which are used without a check.
            if (frmAddContact != null)
                frmAddContact.cleanup();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): pnlReturnToCall.resetData() starting");
            pnlReturnToCall.resetData();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): popUpFormsManager.resetData() starting");
            // The manager is reset only when it exists; a null manager is skipped.
            if (popUpFormsManager != null)
                popUpFormsManager.resetData();
            
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): clearing ciTable and forms txts");
            ciTable.Clear();
            // Username, password and both account fields are blanked, so the next login starts
            // with empty fields.
            txtUserName.Text = "";
            txtPassword.Text = "";
            txtAccountField1.Text = "";
            txtAccountField2.Text = "";

            CommonLogger.Debug("MainForm, MainFormDeinitialize(): appCe.Reinitialize() starting");
            // AppCenter is reset before the login thread starts, so the next login uses a fresh
            // AppCenter state.
            appCenter.Reinitialize();

            CommonLogger.Debug("MainForm, MainFormDeinitialize(): ShowLoginForm thread starting");
            // The flag is cleared before the new login window can appear, so a login started from
            // it does not see a teardown still running.
            appState.IsLoggingOut = false;
            // Same STA login thread as in the constructor; the form object is reused for the next
            // session rather than rebuilt.
            Thread asyncLoginForm = new Thread(ShowLoginForm);
            asyncLoginForm.SetApartmentState(ApartmentState.STA);
            asyncLoginForm.Start();
            CommonLogger.Debug("MainForm, MainFormDeinitialize(): finished");
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializeNetworkListener()
        {
            // NetworkChange raises this event on a thread other than the UI thread, which is why
            // the chain below marshals before touching controls.
            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            // Every address change triggers a full check: AppCenter is queried, appState is
            // updated and the banner is refreshed.
            CheckConnection();
        }
        #endregion

        #region PowerListener
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializePowerListener()
        {
            // Subscribes OnPowerModeChanged to system power mode changes such as suspend and
            // resume. SystemEvents is static, so the subscription lasts until it is removed.
            Microsoft.Win32.SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }
        #endregion

        #region Connection

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateInternetState()
        {
            // Called from CheckConnection on network threads; the Invoke moves the work to the UI
            // thread, because the banner is a control.
            if (InvokeRequired)
            {
                CommonLogger.Debug("MainForm, UpdateInternetState: self invoking");
                Invoke(new Action(UpdateInternetState));
                return;
            }
            CommonLogger.Debug("MainForm, UpdateInternetState: starting");
            // The same lock CheckConnection writes under, so the NoInternet and ActiveInterface
            // read here form one consistent pair.
            lock (this)
            {
                CommonLogger.Debug("MainForm, UpdateInternetState: entered lock section");
                // The banner changes only on a transition. If the last value was false and
                // NoInternet is now true, ShowMessage runs once; further calls with true leave the
                // banner alone until the state flips back.
                if (lastNoInternet != appState.NoInternet)
                {
                    if (appState.NoInternet)
                    {
                        pnlNoInternet.ShowMessage();
                    }
                    else
                    {
                        pnlNoInternet.HideMessage();
                    }
                }

                // These remembered values are what the next call compares against; they are
                // updated on every call, whether or not the banner changed.
                lastNoInternet = appState.NoInternet;
                lastInterface = appState.ActiveInterface;
            }
            CommonLogger.Debug("MainForm, UpdateInternetState: finishing");
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckConnection(bool lockProtected = false)
        {
            CommonLogger.Debug("MainForm, CheckConnection: starting with: " + lockProtected.ToString());
            // The check runs outside the lock, so a slow network query never holds lock(this)
            // while the UI thread waits for it in UpdateInternetState.
            SipPhone.Common.DataTypes.ConnectionCheckData connection = appCenter.checkInterface(0);
            CommonLogger.Debug("MainForm, CheckConnection: appCe.checkInterface() finished");

            // A failed check counts the same as no connection: NoInternet becomes true and the
            // active interface is reset to 0. Both are written under the lock UpdateInternetState
            // reads them under, so checks on other threads do not mix their results.
            lock (this)
            {
                // A connection counts only when the check succeeded and reported a connection; a
                // failed check is treated the same as no connection.
                if (!connection.Success || !connection.HasConnection)
                {
                    CommonLogger.Debug("MainForm, CheckConnection: no connection section: data.Success:" + connection.Success + " data.HasConnection:" + connection.HasConnection);
                    appState.NoInternet = true;
                    appState.ActiveInterface = 0;
                }
                else
                {
                    CommonLogger.Debug("MainForm, CheckConnection: connection section: data.Interface:" + connection.Interface);
                    appState.NoInternet = false;
                    // ActiveInterface takes the value AppCenter reports; it stays at 0 only while
                    // there is no connection.
                    appState.ActiveInterface = connection.Interface;
                }
            }

            CommonLogger.Debug("MainForm, CheckConnection: calling UpdateNoInternet()");
            // Called after the lock is released. UpdateInternetState may block on Invoke while the
            // UI thread takes lock(this), so calling it while still holding the lock could leave
            // both threads waiting on each other.
            UpdateInternetState();
            CommonLogger.Debug("MainForm, CheckConnection: finishing ");
        }
        #endregion
    }
}
