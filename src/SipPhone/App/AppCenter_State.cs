using System;
using System.Collections.Generic;
using AppHelpers;
using SipPhone.App.Interfaces;
using SipPhone.Common.Contacts;

namespace SipPhone.App
{
    // More of AppCenter's state: the engine's success code, the calls in the conference, the contacts calls are placed
    // for, the avatar store, a recording made without a call, the real-time text, the meeting mode, the profile's
    // contacts and groups and the monitor modes.
    public partial class AppCenter : IDisposable, IAppController
    {
        // The engine's return code for success.
        private const int PJ_SUCCESS = 0;

        // The calls in the conference
        private List<string> conf_call_ids = new List<string>();

        // The contact a call to an address is placed for, kept until the call is reported
        private Dictionary<string, Contact> mdict_CallContactTable = new Dictionary<string, Contact>();

        // The avatar store and the program's state
        private AppHelper m_AppStorage;
        private AppState mobjAppState;

        // A recording made without a call: its file, and whether it goes to the temporary file
        private string noCallRecordFileName = "";
        private bool recordToTempFile;

        // Real-time text: the text received and sent before the last clear (stored) and since (current), the peer,
        // the SIP text waiting for the timer, its flags and the lock received text is taken under; then the token of
        // the chat message sent last
        private string rtStoredReceivedText = "";
        private string rtReceivedText = "";
        private string rtStoredSentText = "";
        private string rtSentText = "";
        private string rtPeer = "";
        private string pendingSipIMText = "";
        private bool waitWithRTP = true;
        private bool chatSaveAfterCall;
        private readonly object NewChatRtLock = new object();
        private int myChatMessageToken;

        // The meeting mode, and whether an incoming call is answered only once the other calls are held
        private bool isTMeeting;
        private bool holdOthersBeforeAnswer;

        // Contacts and groups of the profile
        private Dictionary<string, Contact> contactsTable;
        private Dictionary<string, Contact> groupsTable;
        private List<string> idList;

        private bool m_is_monitor_mode;
        private bool is_account_monitor_mode;

        bool IAppController.threadedProcessing { get { return threadedProcessing; } set { threadedProcessing = value; } }
    }
}
