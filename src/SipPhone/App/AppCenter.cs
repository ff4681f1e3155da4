/*
 * Real-time text chat in AppCenter: it keeps the sent and received text buffers, picks a transport
 * and forwards typed characters through sipEngine to the call held in RTChatCallId.
 * ChatRtSendMessage records the caller's accumulated text and either queues characters into
 * pendingSipIMText, which sendSipIM flushes as a SIP message on each RTTimer tick or on stop, or
 * sends each character at once as T.140 over RTP. SetActiveChatCallId decides which call owns the
 * chat, and every send is silently skipped while no call owns it. ChatRtClear and
 * ChatRtFormatToString fold the buffers into a transcript string. SMS helpers build outgoing
 * ChatMessage objects, and getMessageInitiationContact resolves or fabricates the contact for a
 * message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System.Net.Sockets;

using SipPhone.Common;
using SipPhone.Common.CondReq;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.History;
using SipPhone.Common.Interfaces;
using SipPhone.Common.DataTypes;

using SipPhone.App.DataTypes;
using SipPhone.App.Interfaces;
using SipPhone.App.Enums;

using Newtonsoft.Json;

using SipEngine;

using Timer = System.Windows.Forms.Timer;

namespace SipPhone.App
{
    // Handles the data and and services lower layer objects export to
    // the application, and gives a reaction to data change in lower
    // layer engines.
    public partial class AppCenter : IDisposable
    {
        /// <summary>
        /// Views added by addConnectChatMessageListener; the Contains check there keeps each view
        /// in the list at most once.
        /// </summary>
        private List<IViewChatMessage> chatMessageViews;	

        #region Conference Call Variables
        protected Dictionary<int, ChatMessage> tempSmsList = new Dictionary<int,ChatMessage>();

        // SIP Real-time Chat
        int RTChatCallId = -1;
        /// <summary>
        /// Created by RTStartTimer and set back to null by RTStopTimer, so a non-null value means
        /// the 500 ms flush of queued SIP chat text is running.
        /// </summary>
        private Timer RTTimer = null;
        /// <summary>
        /// Created once by BOMStartTimer; each 5000 ms tick calls sendT140BOM.
        /// </summary>
        private Timer BOMTimer = null;
        private bool RTIsPrimary = false;

        /// <summary>
        /// Used for every send and capability check in this region; ChatRealTimeEnabled is the one
        /// member here that checks it for null before use.
        /// </summary>
        ClassPhone sipEngine = null;
        private AppConfObj appConfObj;
        /// <summary>
        /// Fixed-size array indexed by account id; the SMS helpers read displayName and userName
        /// from slot acc_id.
        /// </summary>
        PjsuaAccConfig[] accountConfigs = new PjsuaAccConfig[(int)Enums.MaxAccountsE.MAX_CONF_AP_PER_TIME];
        private PjsuaAccConfig m_AppUserAccount_Onnet = null;
        private PjsipCredInfo m_CredentialsOnnet;
        /// <summary>
        /// AAC restricted account
        /// </summary>
        private PjsuaAccConfig m_AppUserAccount_Offnet = null;
        private PjsipCredInfo m_CredentialsOffnet;

        private string prflNm = "";

        private List<WavPlayerData> wavPlayers;

        private static AppCenter instance = null;
        private RecordingDataItem recorder;
        #endregion

        #region Authentication Variables
        private SQLite3Users usersDb;
        #endregion

        #region Contacts Variables
        private SQLite3Contacts contactsDb;
        #endregion

        #region History Variables
        private SQLite3History historyDb;
        #endregion

        #region Chat Variables
        private SQLite3Chat chatDb;
        #endregion

        #region UserAppData Variables
        internal SQLite3UserAppData userAppDataDb;
        #endregion

 //       General variables
        private IAppController controller;
        public string dataFolder;
        public string mainDataFolder;
        public string logDataFolder;
        public string appFolder;

        public IItemEngine<Group> groupsEngine;
        public IItemEngine<HistoryDataItem> historyEngine;
        public IItemEngine<HistoryDataItem> voicemailEngine;
        public IItemEngine<ChatMessage> chatEngine;

 //       App internal variables

        bool allowSIPRTTForCSN = false;
        private IViewHistory m_viewCtHistory;

        private IViewPresence m_viewCtPresence;

        private List<IViewConnectVideo> connectVideoViews = new List<IViewConnectVideo>();

        /// <summary>
        /// Keyed by string, with each value carrying the engine call id; SendAlert,
        /// ChatRtSendMessage and sendSMS walk all entries.
        /// </summary>
        private Dictionary<string, AppCallInfo> callInfoTable = new Dictionary<string, AppCallInfo>();

        private List<string> dtmfStrList = new List<string>();
        private Dictionary<string, Contact> contactsByInt = new Dictionary<string,Contact>();

        private Dictionary<string, Contact> contactsBySip = new Dictionary<string,Contact>();

        private List<IViewCallState> callStateViews = new List<IViewCallState>();

        public UserDef userData;

        public List<string> dbUsersList;

        public System.Data.DataTable appDataTable;
        private bool activeServerNow;

        private Thread processingThread = null;
        public bool threadedProcessing = false;
        // TCP connection
        private Thread TCPThread = null;
        private StreamWriter TCPRequestWriter = null;
        private StreamReader TCPResponseReader = null;
        private TcpListener TCPListener = null;

        private IViewOtherNotifications m_viewOtherNotifications = null;

        // Close The Application Form
        private IViewCloseAppNotify m_viewCloseAppNotify = null;

        private bool chatFullClear;
        private bool deleteAfterDeliver;

        // Call Conditions
        private Queue<CallConditionDef> _callCondQueue = new Queue<CallConditionDef>();
        private List<CallConditionDef> _callCondList = new List<CallConditionDef>();
        private Thread _callCondTestThread = null;

        // Balance signature
        private IViewAccountBalance _viewAccountBalance = null;

        protected AppAccInfo[] appAccInfo;

        private List<IViewAppStatus> appStatusViews = new List<IViewAppStatus>();
        public IItemEngine<Contact> contactsEngine;
        private IViewContact _viewContact;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(int uAction, int uParam, ref int lpvParam, int fuWinIni);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(int uAction, int uParam, ref bool lpvParam, int fuWinIni);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr OpenDesktop(string lpszDesktop, int dwFlags, bool fInherit, uint dwDesiredAccess);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseDesktop(IntPtr hDesktop);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool EnumDesktopWindows(IntPtr hDesktop, EnumDesktopWindowsProc lpfn, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();

#region RTT
        /// <summary>
        /// Adds a notify on RichEditBox text changed for real time chat.
        /// </summary>
        public void addConnectChatMessageListener(IViewChatMessage newChatMessage)
        {
            if (!chatMessageViews.Contains(newChatMessage))
            {
                chatMessageViews.Add(newChatMessage);
            }
        }

        /// <summary>
        /// Removes a notify on RichEditBox text changed for real time chat.
        /// </summary>
        public void removeConnectChatMessageListener(IViewChatMessage newChatMessage)
        {
            if (chatMessageViews.Contains(newChatMessage))
            {
                chatMessageViews.Remove((newChatMessage));
            }
        }

        /// <summary>
        /// Clears the current chat buffers, moving them to storage
        /// unless a full clear is requested.
        /// </summary>
        public void ChatRtClear(bool chatFullClear)
        {
            // With stored "ab" and current "c", a non-full clear leaves stored "abc" and current
            // empty; a full clear empties both.
            if (chatFullClear)
            {
                rtStoredReceivedText = "";
                rtStoredSentText = "";
            }
            else
            {
                rtStoredReceivedText += rtReceivedText;
                rtStoredSentText += rtSentText;
            }
            rtReceivedText = "";
            rtSentText = "";
        }

        /// <summary>
        /// Formats the chat buffers as a string and clears the stored text.
        /// </summary>
        /// <returns></returns>
        public string ChatRtFormatToString()
        {
            String RTTMessageText = "";  // Building the string
						
            // Nothing to format when all four buffers, received and sent, stored and current, are empty
            if (string.IsNullOrEmpty(rtStoredReceivedText)
                && string.IsNullOrEmpty(rtReceivedText)
                && string.IsNullOrEmpty(rtStoredSentText)
                && string.IsNullOrEmpty(rtSentText))
            {
                return "";
            }

            // The peer section is written only when rtPeer is set, and only received text has "\n"
            // turned into "\r\n"; sent text is copied unchanged.
            if (!string.IsNullOrEmpty(rtPeer))
            {
                RTTMessageText =
                    "<" + rtPeer + ">"
                    + rtStoredReceivedText.Replace("\n", "\r\n")
                    + rtReceivedText.Replace("\n", "\r\n")
                    + "\r\n\r\n";
            }

            // Example: peer "Bob", received "hi\n", sent "yo" gives "<Bob>hi\r\n\r\n\r\n<Me> yo".
            RTTMessageText += "<Me> " + rtStoredSentText
                + rtSentText;

            // Only the stored buffers are emptied here; rtReceivedText and rtSentText remain and
            // will appear again in the next formatted string.
            rtStoredReceivedText = "";
            rtStoredSentText = "";

            // When rtPeer is empty and both sent buffers are empty the text is exactly "<Me> ",
            // which counts as nothing, even if received text existed.
            if (String.Compare(RTTMessageText, "<Me> ") == 0)
                return "";

            return RTTMessageText;
        }
        /// <summary>
        /// Sends one string as T.140 to the call that owns the chat; with RTChatCallId negative the
        /// text is dropped.
        /// </summary>
        protected void sendT140IM(String ch)
        {
            int call_id = RTChatCallId;
            if (call_id < 0)
                return;

            sipEngine.sendMessageT140(call_id, ch);
        }

        /// <summary>
        /// Skipped when the engine has no RTP chat; otherwise the three bytes are decoded as UTF-8
        /// and sent as one string, so it is also dropped without an active chat call.
        /// </summary>
        public void sendT140BOM()
        {
            if (!sipEngine.IsRtRtpChatSupported())
                return;
            byte[] bom = new byte[] { 239, 187, 191 };
            sendT140IM(Encoding.UTF8.GetString(bom, 0, bom.Length));
        }
        public bool IsRtRtpChatSupported()
        {
            return sipEngine.IsRtRtpChatSupported();
        }
        /// <summary>
        /// Only the first call creates the timer; later calls do nothing until RTStopTimer resets
        /// the field. The Windows Forms timer raises Tick on the thread that runs the message loop.
        /// </summary>
        public void RTStartTimer()
        {
            if (RTTimer == null)
            {
                RTTimer = new Timer();
                RTTimer.Tick += new EventHandler(RTTimer_Elapsed);
                RTTimer.Interval = 500;
                RTTimer.Enabled = true;
                RTTimer.Start();
            }
        }
        public void BOMStartTimer()
        {
            if (BOMTimer == null)
            {
                BOMTimer = new Timer();
                BOMTimer.Tick += new EventHandler(BOMTimer_Elapsed);
                BOMTimer.Interval = 5000;
                BOMTimer.Enabled = true;
                BOMTimer.Start();
            }
        }
        /// <summary>
        /// The final sendSipIM("") flushes anything still queued before the timer is discarded, so
        /// stopping does not lose pending text.
        /// </summary>
        public void RTStopTimer()
        {
            if (RTTimer != null)
            {
                RTTimer.Stop();
                RTTimer.Enabled = false;
                sendSipIM("");
                RTTimer = null;
            }
        }
        /// <summary>
        /// An empty argument makes sendSipIM send only what addSipIM has queued since the last
        /// flush.
        /// </summary>
        private void RTTimer_Elapsed(object sender, EventArgs e)
        {
            sendSipIM("");
        }

        /// <summary>
        /// Repeats the T.140 send from sendT140BOM on every BOMTimer tick.
        /// </summary>
        private void BOMTimer_Elapsed(object sender, EventArgs e)
        {
            sendT140BOM();
        }
        /// <summary>
        /// A negative id clears the active chat. A non-negative id is ignored while another chat is
        /// active, so the first call to take the chat keeps it until it is cleared. Clearing also
        /// sets the waitWithRTP flag back to true.
        /// </summary>
        public void SetActiveChatCallId(int call_id)
        {
            // Example: with RTChatCallId 3, SetActiveChatCallId(5) returns here unchanged; after
            // SetActiveChatCallId(-1) clears it, a call with 5 is accepted.
            if (RTChatCallId != -1 && call_id >= 0)
                return;

            sipEngine.SetActiveChatCallId(call_id);
            RTChatCallId = call_id;
            if (call_id < 0)
            {
                waitWithRTP = true;
            }
        }
        public bool IsRTTActive()
        {
            return RTChatCallId >= 0;
        }

        /// <summary>
        /// Alerts go to every call in callInfoTable, not only the call that owns the chat.
        /// </summary>
        public void SendAlert()
        {
            foreach (KeyValuePair<string, AppCallInfo> ci in callInfoTable)
            {
                sipEngine.sendAlert(ci.Value.id);
            }
        }

        public void ChatRtSendMessage(char ch, string accumulated)
        {
            string chs;
            // Enter arrives as '\r': it is sent as "\r\n" and "\n" is added to the accumulated
            // text, so "abc" plus Enter stores "abc\n" in rtSentText.
            if (ch == '\r')
            {
                chs = "\r\n";
                accumulated += "\n";    // Tweak
            }
            else
                chs = ch.ToString();

            // RTT chat statistics
            if (allowSIPRTTForCSN && RTChatCallId >= 0)
            {
                // Per-call character statistics are counted only when allowSIPRTTForCSN is set and
                // a chat call is active, matching the call by its engine id.
                foreach (KeyValuePair<string, AppCallInfo> ci in callInfoTable)
                {
                    if (ci.Value.id == RTChatCallId)
                    {
                        ci.Value.ChatCharactersSent++;
                    }
                }
            }

            // rtSentText is replaced, not appended, so the caller must pass the whole text typed
            // so far.
            rtSentText = accumulated;

            // Each mode prefers its own transport and falls back to the other. The SIP path only
            // queues text, so it leaves only when RTTimer ticks or sendSipIM runs; the rtcRTP
            // fallback starts that timer itself, the rtcSIP branch does not. Any other mode sends
            // nothing but still updates rtSentText.
            switch (appConfObj.ChatRtMode)
            {
                case ChatRealTimeModeE.rtcSIP:
                    if (sipEngine.IsRtSipChatSupported())
                    {
                        addSipIM(chs);
                    }
                    else if (sipEngine.IsRtRtpChatSupported())
                    {
                        sendT140IM(chs);
                    }
                    break;

                case ChatRealTimeModeE.rtcRTP:
                    if (sipEngine.IsRtRtpChatSupported())
                    {
                        sendT140IM(chs);
                    }
                    else if (sipEngine.IsRtSipChatSupported())
                    {
                        Instance.RTStartTimer();
                        addSipIM(chs);
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts are buffer lengths, stored plus current: stored "hi" and current "abc" give 5.
        /// When no chat transport is active the counts on newACI are left untouched.
        /// </summary>
        public void UpdateChatData(ref AppCallInfo newACI)
        {
            newACI.SelectedChatType = GetActiveChat();
            if (newACI.SelectedChatType != ChatRealTimeModeE.rtcDisabled)
            {
                newACI.ChatCharactersReceived = (rtStoredReceivedText.Length + rtReceivedText.Length);

                newACI.ChatCharactersSent = (rtStoredSentText.Length + rtSentText.Length);
            }
        }

        /// <summary>
        /// Uses the same preference and fallback rules as ChatRtSendMessage, so the reported type
        /// matches the transport actually used; neither transport, or another mode, gives
        /// rtcDisabled.
        /// </summary>
        public ChatRealTimeModeE GetActiveChat()
        {
            switch (appConfObj.ChatRtMode)
            {
                case ChatRealTimeModeE.rtcSIP:
                    if (sipEngine.IsRtSipChatSupported())
                        return ChatRealTimeModeE.rtcSIP;
                    else if (sipEngine.IsRtRtpChatSupported())
                        return ChatRealTimeModeE.rtcRTP;
                    break;

                case ChatRealTimeModeE.rtcRTP:
                    if (sipEngine.IsRtRtpChatSupported())
                        return ChatRealTimeModeE.rtcRTP;
                    else if (sipEngine.IsRtSipChatSupported())
                        return ChatRealTimeModeE.rtcSIP;
                    break;
            }

            return ChatRealTimeModeE.rtcDisabled;
        }

        public bool ChatRealTimeEnabled
        {
            get
            {
                // sipEngine can be null before the engine is set up. Report real-time chat as
                // unavailable rather than failing.
                if (sipEngine == null)
                    return false;

                return sipEngine.IsRtSipChatSupported() 
                    || sipEngine.IsRtRtpChatSupported();
            }
        }

        /// <summary>
        /// Only queues text; nothing reaches the network until sendSipIM flushes it.
        /// </summary>
        public void addSipIM(string message)
        {
            pendingSipIMText += message;
        }

        /// <summary>
        /// Appends, then sends the whole pending buffer to the chat call. The buffer is emptied
        /// even when no call owns the chat, so text queued then is discarded.
        /// </summary>
        public void sendSipIM(string message)
        {
            pendingSipIMText += message;
            int call_id = RTChatCallId;
            if (!string.IsNullOrEmpty(pendingSipIMText) && call_id >= 0)
            {
                sendSipIM(pendingSipIMText, call_id);
            }
            pendingSipIMText = "";
        }

        /// <summary>
        /// Builds an outgoing message addressed by SIP (AddressInt false) with status "Pending" and
        /// hands it to the sendSMS overload that takes a ChatMessage.
        /// </summary>
        public void SendSMSOutOfCall(string message, string toWhom, int acc_id = 0)
        {
            ChatMessage msg = new ChatMessage();
            msg.MessageText = message;
            msg.Incoming = false;
            msg.Address = toWhom;
            msg.AddressInt = false;
            msg.DisplayName = toWhom;

            // acc_id indexes accountConfigs directly, so it must be below MAX_CONF_AP_PER_TIME and
            // refer to a filled slot. The display name is preferred and the user name is the
            // fallback.
            if (!string.IsNullOrEmpty(accountConfigs[acc_id].displayName))
                msg.LocalContact = accountConfigs[acc_id].displayName;
            else
                msg.LocalContact = accountConfigs[acc_id].userName;
            msg.Status = "Pending";

            sendSMS(msg, acc_id);
        }

        /// <summary>
        /// The target is the entry visited last while walking callInfoTable; with no calls the
        /// method returns without sending.
        /// </summary>
        public void sendSMS(string message, int acc_id = 0)
        {
            string activeCall = "";
            foreach (KeyValuePair<string, AppCallInfo> ci in callInfoTable)
            {
                activeCall = ci.Key;
            }

            if (string.IsNullOrEmpty(activeCall))
                return;

            // The call's name serves as both address and display name.
            string toWhom = callInfoTable[activeCall].name;

            ChatMessage msg = new ChatMessage();
            msg.MessageText = message;
            msg.Incoming = false;
            msg.Address = toWhom;
            msg.AddressInt = false;
            msg.DisplayName = toWhom;
            if (!string.IsNullOrEmpty(accountConfigs[acc_id].displayName))
                msg.LocalContact = accountConfigs[acc_id].displayName;
            else
                msg.LocalContact = accountConfigs[acc_id].userName;
            msg.Status = "Pending";

            sendSMS(msg, acc_id);
        }

        /// <summary>
        /// Lookup order: the chat engine's finder, then the contacts engine's finder, then
        /// contactsEngine.itemFindById, each by number or SIP identity according to ce.IsInt.
        /// </summary>
        public Contact getMessageInitiationContact(ContactExtractor ce)
        {
            Contact ret = null;
            if (chatEngine != null && chatEngine is IContactFinder)
            {
                IContactFinder finder = chatEngine as IContactFinder;
                if (ce.IsInt)
                {
                    ret = finder.getContactByInt(ce.Ident, false, "");
                }
                else
                {
                    ret = finder.getContactBySip(ce.Ident, false, "");
                }
            }
            if (ret == null && contactsEngine != null && contactsEngine is IContactFinder)
            {
                IContactFinder finder = contactsEngine as IContactFinder;
                if (ce.IsInt)
                {
                    ret = finder.getContactByInt(ce.Ident, false, "");
                }
                else
                {
                    ret = finder.getContactBySip(ce.Ident, false, "");
                }
            }
            if (ret == null)
            {
                ret = contactsEngine.itemFindById(ce.Ident);
            }
            if (ret == null)
            {
                // No match yields a placeholder contact marked Unknown: ident "1234" with IsInt
                // true gets Id "unknown1234" and one phone labelled "Home"; a SIP ident gets a
                // "Sip" phone.
                ret = new Contact();
                ret.Unknown = true;
                ret.Username = ce.Username;
                ret.Id = "unknown" + ce.Ident;
                ret.DisplayName = ret.Username;
                ContactItemPhone cip = new ContactItemPhone(ret.Id,
                    (ce.IsInt ? "Home" : "Sip"), 0,
                    (ce.IsInt ? EnumPhoneType.eptHome : EnumPhoneType.eptSip),
                        ce.Ident, true, !ce.IsInt, 0);
                ret.Phones.itemAdd(cip);
            }
            return ret;
        }

        /// <summary>
        /// Sends through the engine, then builds a local "Sent" copy; it is passed to
        /// NewChatMessageNotify only when real-time chat is unavailable.
        /// </summary>
        public void sendSipIM(string message, int callID)
        {
            sipEngine.sendSipIM(message, callID);
            ChatMessage msg = new ChatMessage();
            msg.Status = "Sent";
            msg.MessageText = message;
            msg.Incoming = false;
            msg.LocalContact = "Me";
            if (!ChatRealTimeEnabled)
            {
                NewChatMessageNotify(ref msg);
            }
        }
#endregion RTT
    }

}
