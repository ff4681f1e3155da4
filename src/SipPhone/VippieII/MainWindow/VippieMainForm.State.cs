using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using LoginData;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.Contacts.ContactList;
using SipPhone.Common.History;
using SipPhone.Common.UI;
using SipPhone.VippieII.Chat;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Contacts;
using ContactsDisplay = SipPhone.Common.Contacts.ContactList.GroupsSubControl.ContactsListDisplay<SipPhone.Common.Contacts.ContactList.GroupsSubControl.ViewModes, SipPhone.Common.Contacts.ContactList.GroupsSubControl.EditModes, SipPhone.Common.Contacts.ContactList.GroupsSubControl.TopButtons, SipPhone.Common.UI.GenericListDisplay<SipPhone.Common.Contacts.ContactList.GroupsSubControl.TopButtons, SipPhone.Common.Contacts.Contact>>;
using SelectContactsDisplay = SipPhone.Common.Contacts.ContactList.GroupsSubControl.ContactsListDisplay<SipPhone.Common.Contacts.ContactList.GroupsSubControl.ViewModes, SipPhone.Common.Contacts.ContactList.GroupsSubControl.ViewModes, SipPhone.Common.Contacts.ContactList.GroupsSubControl.SelectTopButtons, SipPhone.Common.UI.GenericListDisplay<SipPhone.Common.Contacts.ContactList.GroupsSubControl.SelectTopButtons, SipPhone.Common.Contacts.Contact>>;
using HistoryDisplay = SipPhone.Common.History.AppHistoryListSubControl.HistoryListDisplay<SipPhone.Common.History.AppHistoryListSubControl.ViewModes, SipPhone.Common.History.HistoryItemDisplayBase, SipPhone.Common.History.AppHistoryListSubControl.HistoryTopButtons, SipPhone.Common.History.AppHistoryListSubControl.HistoryItemsDisplay>;
using VoicemailDisplay = SipPhone.Common.History.AppHistoryListSubControl.VoicemailListDisplay<SipPhone.Common.History.AppHistoryListSubControl.VoicemailViewModes, SipPhone.Common.History.HistoryItemDisplayBase, SipPhone.Common.History.AppHistoryListSubControl.HistoryTopButtons, SipPhone.Common.History.AppHistoryListSubControl.HistoryItemsDisplay>;
using ChatDisplay = SipPhone.Common.Chat.AppChatListSubControl.ChatListDisplay<SipPhone.Common.Chat.AppChatListSubControl.ViewModes, SipPhone.Common.Chat.MessageItemDisplayBase, SipPhone.Common.Chat.AppChatListSubControl.ChatTopButtons, SipPhone.Common.Chat.AppChatListSubControl.ChatItemsDisplay>;

namespace SipPhone.VippieII.MainWindow
{
    internal delegate void VoidDelegate();

    /// <summary>
    /// The window's state: the objects it works with, the pages and menu entry it shows, its size, focus and
    /// sign-in state.
    /// </summary>
    partial class VippieMainForm
    {
        // The application core.
        private AppCenter appCenter;

        // Sign-in: the splash and login forms.
        private LoginForm _loginView;
        private SplashForm splashForm;
        private string _loginUsername;
        private string _loginPassword;
        private bool _rememberPassword;
        private bool _autoLogin;
        private int appInstanceId;

        // The lists the engines show.
        private ContactsDisplay contactsDisplay;
        private SelectContactsDisplay selContactsDisplay;
        private HistoryDisplay historyDisplay;
        private VoicemailDisplay voicemailDisplay;
        private ChatDisplay chatDisplay;
        private GroupsSubControl.SelectContactSubControl selectContacts;
        private GroupsSubControl.AddContactSubControl frmAddContact;
        private ContactStatusManager statusManager;

        // The call view, shown on the right while calls are active.
        private GUI_MainCallView mainCallView;

        // The call tables the window keeps of AppCenter's calls.
        private Dictionary<string, AppCallInfo> localVoicemailCiTable = new Dictionary<string, AppCallInfo>();
        private Dictionary<string, ExecutionLock> callWatchdogLocks = new Dictionary<string, ExecutionLock>();

        // The window's own status lines and the sign-in fields: this layout shows them on the login form and in the
        // title bar, so here they hold their texts only.
        private readonly LabelControl lblAppInfo = new LabelControl();
        private readonly LabelControl btnAppMenu = new LabelControl();
        private readonly LabelControl lblStatus = new LabelControl();
        private readonly TextEdit txtUserName = new TextEdit();
        private readonly TextEdit txtPassword = new TextEdit();
        private readonly TextEdit txtAccountField1 = new TextEdit();
        private readonly TextEdit txtAccountField2 = new TextEdit();

        // Helpers the window hands work to.
        private MainFormHelper mainFormHelper;
        private DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel;
        private PopUpFormsManager popUpFormsManager;
        private SipPhone.CommApp.Settings.SettingsDlg settingsDialog;
        private FormCountries formCountries;
        private readonly AppOptions appOptions = new AppOptions();

        // The profile shown on the profile page, the contacts last read from the web API, the balance.
        private SipPhone.CommApp.WebApiClient.CTpresonalData accountSettings = new SipPhone.CommApp.WebApiClient.CTpresonalData();
        private List<SipPhone.CommApp.WebApiClient.CTcontact> webApiContacts;
        private int contactSyncCounter;
        private double accountBalance;

        // The chat message being forwarded to picked contacts.
        private ChatMessage currentSelectMessage;

        // The calls watchdog and its running flag; the caption blink; connection and badge state.
        private Timer watchdogTimer;
        private bool callsCheckRunning;
        private Timer captionBlinkTimer = new Timer();
        private int captionBlinkCount;
        private int captionBlinkLimit = 6;
        private bool lastNoInternet;
        private int lastInterface;
        private int lastBadgeCount = -1;

        // The tray icon.
        private NotifyIcon trayIcon;

        // Which page and menu entry the window shows.
        private EnumAppViewPage activeViewPage;
        private int currentMenuSub;
        // The page shown before the tutorial started, shown again when it ends.
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum menuBeforeTutorial;
        private int subMenuBeforeTutorial;
        // The tutorial is showing; the right panel was asked for.
        private bool tutorialVisible;
        private bool rightPanelRequested;

        // The window's own size, focus and modal state.
        private ClientLayout.LayoutState dragState = new ClientLayout.LayoutState();
        private ClientLayout.LayoutSizes layoutSizes = new ClientLayout.LayoutSizes();
        private FormWindowState trackedWindowState;
        private bool isFormActive;
        private bool isModalActive;
        private int modalFlashCount;
        private bool isClosing;
        private bool isMainFormVisible;
        private DateTime lastFormVisibleStamp = DateTime.Now;

        // The TURN server the web API hands out.
        private string _offnetTurnServer;

        // The chat files on their way up or down.
        private List<string> _downloadingMessageIds = new List<string>();
        private List<string> _uploadingMessageIds = new List<string>();
    }
}
