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
using LoginForm = SipPhone.VippieII.MainWindow.LoginForm;
using SplashForm = SipPhone.VippieII.MainWindow.SplashForm;

namespace SipPhone.VippieII.MainWindow
{
    internal delegate void VoidDelegate();

    /// <summary>
    /// The window's state. Its parts name the same objects differently; each object is kept in one
    /// field here and every other name of it is a property over that field.
    /// </summary>
    partial class VippieMainForm
    {
        // The application core.
        private AppCenter appCe;
        private AppCenter _sipApp { get { return appCe; } }
        private AppCenter sipApp { get { return appCe; } }
        private AppCenter sipEngine { get { return appCe; } }
        private AppCenter appController { get { return appCe; } }
        private AppCenter destinationDialpad { get { return appCe; } }
        private AppCenter historyTabCommands { get { return appCe; } }
        private AppCenter LNOKALJHPGJKNEKHAEJBHMALPJHDFIBJGEDB { get { return appCe; } }

        // Sign-in: the conditions shared with the splash and login forms (part of the window's state), and those forms.
        private LoginViewState loginState { get { return appState; } }
        private LoginViewState _loginConditions { get { return loginState; } }
        private LoginViewState DIOJKJKLABGOIMGHJMGCIPBNKGELILEHHFHO { get { return loginState; } }
        private LoginForm _loginView;
        private LoginForm FMABLJAFKPJGPAGENFEEDLLJELCIKFGMMGNI { get { return _loginView; } set { _loginView = value; } }
        private LoginForm A1RegionControl { get { return _loginView; } }
        private SplashForm JNMLBFJPDCOPNDJHBPDGICHNOIGFNNHDDALA;
        private string _loginUsername;
        private string _loginPassword;
        private string HCIKCDMADLHEGPMKEPCOIIDDDJMFGPJLFJID { get { return _loginUsername; } }
        private string FDMJKLGDKFKMNLBHMENHNAPIDKLLPJGMNHNA { get { return _loginPassword; } }
        private bool _rememberPassword;
        private bool _autoLogin;
        private int instanceID;
        private int appInstanceId { get { return instanceID; } }
        private int _loginSessionId { get { return instanceID; } }

        // The lists the engines show.
        private ContactsDisplay contactsDisplay;
        private ContactsDisplay myContactsEngine { get { return contactsDisplay; } }
        private ContactsDisplay contactsEngine { get { return contactsDisplay; } }
        private ContactsDisplay _contacts { get { return contactsDisplay; } }
        private ContactsDisplay npcContacts { get { return contactsDisplay; } }
        private ContactsDisplay PNFCLBIMENFNPBMCIGKCHGBPEPBPBNOKMFMM { get { return contactsDisplay; } }
        private ContactsDisplay ContactStore { get { return contactsDisplay; } }
        private ContactsDisplay OEHKECJGNJPMGCPLPKNDJMHFBACPNHNMNADK { get { return contactsDisplay; } }
        private SelectContactsDisplay selContactsDisplay;
        private SelectContactsDisplay myContactsSelectEngine { get { return selContactsDisplay; } }
        private SelectContactsDisplay callsEngine { get { return selContactsDisplay; } }
        private SelectContactsDisplay FCCOMNAACJLGEPJCBGJJMJOECEFFDHCODAKK { get { return selContactsDisplay; } }
        private HistoryDisplay historyDisplay;
        private HistoryDisplay myHistoryEngine { get { return historyDisplay; } }
        private HistoryDisplay historyEngine { get { return historyDisplay; } }
        private HistoryDisplay POKMDMDCGAEBKDBGNOAHJFKOJDBHHIENBIGD { get { return historyDisplay; } }
        private VoicemailDisplay voicemailDisplay;
        private VoicemailDisplay myVoicemailEngine { get { return voicemailDisplay; } }
        private VoicemailDisplay EMHFNGMHDLNPMBKCLCHCMFGLKLGGPNEJEMBF { get { return voicemailDisplay; } }
        private ChatDisplay chatDisplay;
        private ChatDisplay myChatEngine { get { return chatDisplay; } }
        private ChatDisplay chatEngine { get { return chatDisplay; } }
        private ChatDisplay theChatPage { get { return chatDisplay; } }
        private ChatDisplay ACKKHGICBJMHJJJPANGHDNJGKBFKILHPBPAM { get { return chatDisplay; } }
        private ChatDisplay messagesEngine { get { return chatDisplay; } }
        private GroupsSubControl.SelectContactSubControl selectContacts;
        private GroupsSubControl.AddContactSubControl frmAddContact;
        private GroupsSubControl.AddContactSubControl pnlAddContact { get { return frmAddContact; } }
        private ContactStatusManager statusManager;
        private ContactStatusManager presenceEngine { get { return statusManager; } }
        private ContactStatusManager JBGEIGANJOOEPOFGDEDBKBBPEEBCOMMDCOFG { get { return statusManager; } }

        // Where the designer's panels are reached under other names.
        private XtraTabControl MainTabControl { get { return tabControlSections; } }
        private XtraTabControl tabControlMain { get { return tabControlSections; } }
        private PanelControl flowLayoutPanel { get { return pnlContacts; } }
        private PanelControl rightedPanel { get { return pnlRight; } }
        private PanelControl LKOFOIJNMDEONNHPOILJGKKFMEENFJNPLOBD { get { return pnlRight; } }
        private PanelControl pnlCall { get { return pnlRight; } }
        private PanelControl HOEBGBJDLFLFNEHPFMOOHFKAHINMCKHBFKJH { get { return pnlLeft; } }
        private SplitterControl HHPLFEHABBAJCLPACOOHGFOLMFDMAPMAAGAK { get { return splitterMain; } }
        private PanelControl historyListPanel { get { return pnlHistory; } }
        private PanelControl voicemailPanel { get { return pnlVoicemail; } }
        private PanelControl chatListPanel { get { return pnlMessages; } }
        private PanelControl connectButtonNotify { get { return pnlAddcontactBck; } }
        private PanelControl lvContacts { get { return pnlContacts; } }
        private Vippie.MainWindow.Common.PanelTilesFromImageHor lblFilterName { get { return txtFilterContactsBck; } }
        private LabelControl pnlContactFilterStatus { get { return lblMenuContactsFavorites; } }
        private TextEdit tbFilterName { get { return txtFilterContacts; } }
        private Vippie.MainWindow.Contacts.ContactsEmptyPanel lblNoContacts { get { return pnlContactsEmpty; } }
        private LabelControl lblAppTitle { get { return lblFormCaption; } }
        private LabelControl session_label_ { get { return lblFormCaption; } }
        private LabelControl btnAction1 { get { return lblMenuContactsBin; } }
        private LabelControl btnAction2 { get { return lblMenuContactsFavorites; } }
        private LabelControl btnAction3 { get { return lblMenuChatBin; } }
        private LabelControl btnAction4 { get { return lblMenuRecentsBin; } }
        private LabelControl btnAction5 { get { return lblMenuRecordingsBin; } }
        private ToolStripMenuItem logoutItem { get { return toolStripMenuSignOut; } }
        private Vippie.MainWindow.Panels.TopMenuUserPanel accountForm { get { return pnlTopMenuUser; } }
        private Vippie.MainWindow.Panels.SettingsPanel barManager { get { return pnlSettings; } }
        private Vippie.MainWindow.Panels.HelpPanel formHelpSystem { get { return pnlHelp; } }
        private Vippie.MainWindow.Panels.HelpPanel pnlHTMLHelp { get { return pnlHelp; } }
        private PersonalDataPanel _FormPersonalData { get { return pnlPersonalData; } }
        private PersonalDataPanel userProfileControl { get { return pnlPersonalData; } }
        private Vippie.MainWindow.Dialpad.DialpadControl pnlDialPad { get { return dialpadMain; } }
        private Vippie.MainWindow.Panels.NoInternetPanel noInternetPanel { get { return pnlNoInternet; } }
        private Vippie.MainWindow.Calls.ReturnToCallPanel OKBLGPDEHIOBGDIOHAAIPMHHJHICAJKNGEJO { get { return pnlReturnToCall; } }
        private Vippie.MainWindow.Panels.TutorialPanel ANGKLFMDNJKLLJMPALCPGCJEGPBIACOOFFPN { get { return pnlTutorial; } }
        private SipPhone.VippieII.Menus.MainMenuMenu BGCMEFLGMFEKEECNGFNNPINKGDFLINKCEIOI { get { return pnlMainMenu; } }
        private Vippie.MainWindow.Common.FormBorderPanel MBBJDDILONMGEHFNEFDPEHMDBPDPBEOLPNOB { get { return formTitleBar; } }
        private LabelControl ILNBMHIMBFHMNJCHKDCLMEPFAODKJINEAHHJ { get { return btnFormHideRight; } }
        private LabelControl GDNCBINEKBILLCEKKEFCPLLDBCMMODIMADAE { get { return btnFormMaximize; } }
        private LabelControl CKJGPCJCBAGBBCICLOPHHOLDOLCBCHNAENAD { get { return btnFormRestore; } }
        private LabelControl JBHAAFFAEADKAHNBEOKNFMMFCPHAFEHFKMGJ { get { return btnFormMinimize; } }
        private LabelControl MNCMEBHLFPBMNPMHEGAANMCIGEMMDEOJAGND { get { return btnFormClose; } }
        private LabelControl KJAHMOCPGDLBIHLGJFCFCAFPFJJCMPNFCJFO { get { return lblFormCaption; } }
        private LabelControl IFIMPIEJKJEGGNMIHJMBINBFLODJCKBLHKEO { get { return btnFormIcon; } }
        private LabelControl lblFavorites { get { return lblMenuContactsFavorites; } }
        private TextEdit txtFilterRecents { get { return txtFilterHistory; } }
        private ContextMenuStrip KMOLEAGNPNOAMDMJJCHDJENIEPJDLFHBMIGP { get { return contextMenuStripNotify; } }

        // The call view, shown on the right while calls are active.
        private GUI_MainCallView tempMainViewCall;
        private GUI_MainCallView NGIPMJOOGCMFMABAGHOMHDHBGGKNLDPNCFGK { get { return tempMainViewCall; } }
        private GUI_MainCallView mainViewPages { get { return tempMainViewCall; } }
        private GUI_MainCallView pnlActiveCall { get { return tempMainViewCall; } }
        private GUI_MainCallView frmCall { get { return tempMainViewCall; } }

        // The call tables the window keeps of AppCenter's calls.
        private Dictionary<string, AppCallInfo> localCiTable { get { return ciTable; } }
        private Dictionary<string, AppCallInfo> OEFIMHPNJIHCBNLNGPDHLLONDGIEJNMHJJNA { get { return ciTable; } }
        private Dictionary<string, AppCallInfo> localVoicemailCiTable = new Dictionary<string, AppCallInfo>();
        private Dictionary<string, ExecutionLock> BOHKEJOCBCCJIKGNPKEICMAKKNLOGCONHBPM = new Dictionary<string, ExecutionLock>();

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
        private DevExpress.LookAndFeel.UserLookAndFeel ONGJEBAJAAHCCOEFCMFAHHALDJBBMDIJGIJE { get { return lookAndFeel; } }
        private PopUpFormsManager popUpFormsManager;
        private SipPhone.CommApp.Settings.SettingsDlg KOBBBOCNFHCLLMNBFLIGDJEGONPMCJPEFBIE;
        private FormCountries formCountries;
        private readonly AppOptions appOptions = new AppOptions();
        private VippieMainForm viewHandler { get { return this; } }
        private VippieMainForm chatNotifier { get { return this; } }
        private VippieMainForm callsManager { get { return this; } }
        private VippieMainForm contactsFilterSelector { get { return this; } }
        private Dictionary<string, AppCallInfo> CallsAttached { get { return ciTable; } }
        private PopUpFormsManager _callForms { get { return popUpFormsManager; } }
        private PopUpFormsManager _notifications { get { return popUpFormsManager; } }
        private SipPhone.VippieII.MainState.MainFormState currentWS { get { return appState; } }
        private List<FormChat> GFODNADAMGDCDMKDPCKHMILCPFJGHAGLAIHC { get { return chatForms; } }

        // The profile shown on the profile page, the contacts last read from the web API, the balance.
        private SipPhone.CommApp.WebApiClient.CTpresonalData accountSettings = new SipPhone.CommApp.WebApiClient.CTpresonalData();
        private SipPhone.CommApp.WebApiClient.CTpresonalData EDILBNHBIEPAEEOAJEMHBEAABDGLJPAMHDHG { get { return accountSettings; } }
        private List<SipPhone.CommApp.WebApiClient.CTcontact> JMHEEECNEFAPBHIIEHOBEPBAPPOKAHLJNAHD;
        private int contactSyncCounter;
        private int PJODEBEJLIBJLNGMFHLDIOMDHJCHMKECABFG { get { return contactSyncCounter; } set { contactSyncCounter = value; } }
        private double accountBalance;

        // The chat message being forwarded to picked contacts.
        private ChatMessage currentSelectMessage;

        // The calls watchdog and its running flag; the caption blink; connection and badge state.
        private Timer DOEHHHGLCLBGLKBHMKKKABCJDDOCHLDDFBOE;
        private bool HECKIMAGBLHPAKOMAOKMFADLGACFKLBLFDMC;
        private Timer session_Timer = new Timer();
        private int fbackCnt;
        private int fbackMyLoopToWork = 6;
        private bool lastNoInternet;
        private int lastInterface;
        private int lastContactCount = -1;

        // The tray icon.
        private NotifyIcon trayIcon;
        private NotifyIcon EMHHGLHGOKAPJJAMNMNLBENLALCJKKJMPBGO { get { return trayIcon; } set { trayIcon = value; } }

        // Which page and menu entry the window shows.
        private EnumAppViewPage activeViewPage;
        private EnumAppViewPage currentViewPage { get { return activeViewPage; } set { activeViewPage = value; } }
        private EnumAppViewPage BPDHCOCHJHGFAOGONCBFGAEIOEFEKBCPJNAH { get { return activeViewPage; } }
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum currentMenuMain { get { return currentMenuSelection; } set { currentMenuSelection = value; } }
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum mainMenuSelection { get { return currentMenuSelection; } }
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum NNFFJFPFFLILFMFMBFPHGJPEINKMNOPKFKPI { get { return currentMenuSelection; } }
        private int currentMenuSub;
        private int KHPNCHMABAIOBHJINAPEEMHJBEIHMMNMCCIC { get { return currentMenuSub; } }
        // The page shown before the tutorial started, shown again when it ends.
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum helpTemp;
        private int helpSubTemp;
        private SipPhone.VippieII.Menus.MainMenuSelectionEnum BLNJMKKAJPNHGCBCAKPKLNPGCKLAEDHOKALI { get { return helpTemp; } }
        private int EIKILBPLOIEGODKFHLIGHHGNELKKHGIPKMIO { get { return helpSubTemp; } }
        // The tutorial is showing; the right panel was asked for.
        private bool APLBPKKCFBHIFHHFCEOBCJEICDHICBOHENJL;
        private bool infoLocked { get { return APLBPKKCFBHIFHHFCEOBCJEICDHICBOHENJL; } }
        private bool videoTutorVisible { get { return APLBPKKCFBHIFHHFCEOBCJEICDHICBOHENJL; } }
        private bool CLCCEPHMBFIOEBPIHHCPHDLCPMLKPJCABNPO;

        // The window's own size, focus and modal state.
        private ClientLayout.LayoutState dragState = new ClientLayout.LayoutState();
        private ClientLayout.LayoutSizes layoutSizes = new ClientLayout.LayoutSizes();
        private ClientLayout.LayoutSizes DGNJGNBNKBFAPKBNFAAMHIJMJMAFIPCPEPCI { get { return layoutSizes; } }
        private FormWindowState EHFNEJJLABIGCCDCJGFCFKNFOMBMNDDBDNMK;
        private bool isFormActive;
        private bool isFocused { get { return isFormActive; } set { isFormActive = value; } }
        private bool isModalActive;
        private bool MGIPJODHBGDONNDBGPAMKKNMFCCOBLHOFMLC { get { return isModalActive; } }
        private int modalFlashCount;
        private int MPELBACJHDMJHOAHFCHGNHBFMAKEPHKDKLAK { get { return modalFlashCount; } set { modalFlashCount = value; } }
        private Timer modalFlashTimer { get { return timerMove; } }
        private Timer OFEFPMAFBOANHKFJJONFJONEJEGGLFGCCHGP { get { return timerMove; } }
        private bool isClosing;
        private bool isMainFormVisible;
        private DateTime lastFormVisibleStamp = DateTime.Now;
        private DateTime badgeContext { get { return lastFormVisibleStamp; } }

        // Servers, rates and the TURN server the web API hands out.
        private Dictionary<int, List<SipPhone.CommApp.WebApiClient.BOneServer>> bOneServers { get { return serversByType; } }
        private Dictionary<int, List<SipPhone.CommApp.WebApiClient.BOneServer>> ELFKAHLMPIJHILIFADLJFBJIAGIJMAFOPHJI { get { return serversByType; } }
        private Dictionary<string, SipPhone.CommApp.WebApiClient.CRnumber> ratesCache { get { return crNumbers; } }
        private string _offnetTurnServer;
        private string EDAKKJLFIIDABFIKEJHNOLJBPKLLJFJLHFDJ { get { return _offnetTurnServer; } set { _offnetTurnServer = value; } }

        // The chat files on their way up or down.
        private List<string> _downloadingMessageIds = new List<string>();
        private List<string> ODFJIELKFPJJDBNJCIPNONEFMHEJMAFGPHOF { get { return _downloadingMessageIds; } }
        private List<string> _uploadingMessageIds = new List<string>();
        private List<string> ABNDODFKNPBCNFJKKCLCPNGNOHLADCNIAHNM { get { return _uploadingMessageIds; } }
        private List<FormChat> _chatForms { get { return chatForms; } }
    }
}
