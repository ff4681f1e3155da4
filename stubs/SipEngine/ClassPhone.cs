// Stand-in for the SipEngine native SIP stack binding (ClassPhone, the engine the program drives). It behaves like a
// small SIP network on this machine: an account registers at once (the registration callback reports 200), an
// outgoing call rings and is answered by the far end, and a call or message to a registered account's own number
// arrives here as an incoming one, as a registrar would route it. Hold, conference, DTMF, transfer, recording and the
// WAV players change the calls and files as their names say. The presence agent answers for the subscriber's accounts
// and for its contacts, as the provider's web API lists them. Every callback comes from one network thread, in order.
// The network keeps a voicemail box for each account: a call to it that ends unanswered leaves a silent message as
// long as the call rang, announced through newVoicemail when it is left and whenever the account registers, its WAV
// file put where the program looks for it (Recordings\<id>.wav in the user's data folder).
// It has no sound device, camera, video windows or USB alert device, and no billing or real-time text service
// stands behind it: those members do nothing or report that nothing is there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Logger;

namespace SipEngine
{
    public class ClassPhone : IDisposable
    {
        // Invite session states and their texts, numbered as the call-state callback reports them.
        private const int StateCalling = 1;
        private const int StateIncoming = 2;
        private const int StateEarly = 3;
        private const int StateConnecting = 4;
        private const int StateConfirmed = 5;
        private const int StateDisconnected = 6;
        private static readonly string[] StateTexts = { "NULL", "CALLING", "INCOMING", "EARLY", "CONNECTING", "CONFIRMED", "DISCONNCTD" };

        private const int Success = 0;
        private const int Failure = -1;
        // Time the network takes for one step: a registration, a ringing far end, a message delivery.
        private const int StepMs = 250;
        // Recordings are written as 8 kHz 16-bit mono PCM.
        private const int SampleRate = 8000;

        public static DAppInstanceID appInstanceIDdelegate;
        public static DTypingState typingStateDelegate;

        public DRegStateDelegate regStateDelegate;
        public DCallStateDelegate callStateDelegate;
        public DConnectVideoDelegate connectVideoDelegate;
        public DStopVideoDelegate stopVideoDelegate;
        public DLocalCameraPreviewConfigChangedDelegate localCameraPreviewConfigChangedDelegate;
        public DLocalCameraPreviewInActiveCallChangedDelegate localCameraPreviewInActiveCallChangedDelegate;
        public DcallExistsDelegate callExistsDelegate;
        public DcallExistsDelegate callIsInConference;
        public DonRxStateDelegate onRxStateDelegate;
        public DChatMessegeFinished chatMessageFinished;
        public DNewChatMessage newChatMessage;
        public DNewChatMessage2 newChatMessage2;
        public DNewVoicemail newVoicemail;
        public DNewAccoountBalance newAccountBalance;
        public DNewContactEvent newContactEventAdd;
        public DNewContactEvent newContactEventDel;
        public DChatConfigChanged chatConfigChangedDelegate;
        public DAlertNotification alertNotification;
        public DWavPlayEnded WavPlayEnded;
        public DAviAnswerEnded aviAnswerEnded;
        public DCloseApplication closeApplication;
        public DmwiDelegate mwiDelegate;
        public DAlertDeviceListChangedDelegate alertDelegate;
        public DOnDTMFCallbackDelegate onDTMFCallbackDelegate;

        public bool suspendRing;
        public EnumAppPredefConf AppPredefConf;
        public string CurrentStatus = "";
        public DateTime CurrentStatusTime;
        public DateTime CurrentALC;

        private class Call
        {
            public int Id;
            public int AccId;
            public int Role;
            public string CallId;
            public string LocalInfo;
            public string RemoteInfo;
            public int State;
            public int LastStatus;
            public string LastStatusText = "";
            public int MediaStatus;
            public int MediaDir;
            public bool AddToConference;
            public bool Reported;
            public DateTime Started = DateTime.Now;
            // The other leg when the call goes to an account of this machine.
            public Call Peer;
        }

        private class Recording
        {
            public string FileName;
            public long Bytes;
            public DateTime Started;
            public bool Running;
        }

        // A voicemail message in the box of an account (user@domain); Type is 0 new, 1 unheard, 2 old, as newVoicemail
        // reports it.
        private class Voicemail
        {
            public string Id;
            public string Box;
            public string CallerNumber;
            public string CallerName;
            public int Type;
            public DateTime Start;
            public int Seconds;
        }

        private class ScheduledEvent
        {
            public DateTime Due;
            public Action Run;
        }

        private readonly object sync = new object();
        private readonly List<ScheduledEvent> events = new List<ScheduledEvent>();
        private readonly Thread network;
        private bool disposed;

        private readonly PjsuaAccConfig[] accounts = new PjsuaAccConfig[8];
        private readonly bool[] registered = new bool[8];
        private int defaultAccount;
        private readonly Dictionary<int, Call> calls = new Dictionary<int, Call>();
        private int nextCallId;
        private readonly HashSet<int> transferred = new HashSet<int>();
        private readonly HashSet<int> conference = new HashSet<int>();
        private bool doNotDisturb;
        private int webcamId = -1;
        private readonly Dictionary<int, Recording> recordings = new Dictionary<int, Recording>();
        private int nextRecordingId;
        private Recording noCallRecording;
        private readonly HashSet<int> players = new HashSet<int>();
        private int nextPlayerId;
        private readonly Dictionary<int, int> publishedStates = new Dictionary<int, int>();
        private readonly HashSet<int> subscribers = new HashSet<int>();
        // The messages of every account's voicemail box; they outlive the engine object, as the network does.
        private static readonly List<Voicemail> voicemail = new List<Voicemail>();
        private static string dataFolder;

        public ClassPhone(int appInstId)
        {
            network = new Thread(RunNetwork);
            network.IsBackground = true;
            network.Name = "SIP_ENGINE_NETWORK";
            network.Start();
        }

        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                events.Clear();
                Monitor.PulseAll(sync);
            }
        }

        // The engine keeps no files of its own in the program's folders but the voicemail it fetches into the user's
        // data folder; its log goes to the program's log.
        public static void setAppFolder(string folder) { }
        public static void setDataFolder(string folder) { dataFolder = folder; }
        public static void setMainDataFolder(string folder) { }
        public static void setLogDataFolder(string folder) { }

        public void InternalLog(int level, string text)
        {
            CommonLogger.Debug("SipEngine(" + level + "): " + text);
        }

        #region The network

        private void RunNetwork()
        {
            while (true)
            {
                Action next;
                lock (sync)
                {
                    while (!disposed && (events.Count == 0 || events[0].Due > DateTime.UtcNow))
                    {
                        Monitor.Wait(sync, events.Count == 0 ? Timeout.Infinite : Math.Max(1, (int)(events[0].Due - DateTime.UtcNow).TotalMilliseconds));
                    }
                    if (disposed)
                    {
                        return;
                    }
                    next = events[0].Run;
                    events.RemoveAt(0);
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    CommonLogger.Warn("SipEngine: a callback failed", e);
                }
            }
        }

        // Runs the action on the network thread after the delay; events due at the same time keep their order.
        private void Schedule(int delayMs, Action run)
        {
            lock (sync)
            {
                ScheduledEvent e = new ScheduledEvent { Due = DateTime.UtcNow.AddMilliseconds(delayMs), Run = run };
                int i = events.Count;
                while (i > 0 && events[i - 1].Due > e.Due)
                {
                    i--;
                }
                events.Insert(i, e);
                Monitor.PulseAll(sync);
            }
        }

        // Takes the lock for a change the network makes by itself, such as a far end answering.
        private void Later(int delayMs, Action change)
        {
            Schedule(delayMs, () => { lock (sync) { change(); } });
        }

        #endregion

        #region Accounts

        public int InitStack()
        {
            return Success;
        }

        public int AddAccount(PjsuaAccConfig account)
        {
            lock (sync)
            {
                int id = Array.IndexOf(accounts, null);
                if (id < 0)
                {
                    return Failure;
                }
                accounts[id] = account;
                Register(id, account.doRegistation);
                return id;
            }
        }

        public void RemoveAccount(int accId)
        {
            lock (sync)
            {
                if (accId >= 0 && accId < accounts.Length)
                {
                    accounts[accId] = null;
                    registered[accId] = false;
                }
            }
        }

        public void RefreshAccount(int accId, bool state)
        {
            lock (sync)
            {
                if (Account(accId) != null)
                {
                    Register(accId, state);
                }
            }
        }

        public void SetAccountAsDefault(int accId)
        {
            lock (sync)
            {
                if (Account(accId) != null)
                {
                    defaultAccount = accId;
                }
            }
        }

        // The registrar accepts every account of this machine; an unregistration is answered 200 too, with no
        // expiry left.
        private void Register(int accId, bool register)
        {
            PjsuaAccConfig account = accounts[accId];
            registered[accId] = register;
            PjsuaAccInfo info = new PjsuaAccInfo
            {
                id = accId,
                is_default = accId == defaultAccount,
                acc_uri = AccountUri(account),
                has_registration = register,
                expires = register ? account.expires : 0,
                status = e_pjsip_status_code.PJSIP_SC_OK(),
                status_text = "OK",
                online_status = register,
                online_status_text = register ? "Online" : "Offline"
            };
            int instance;
            bool hasInstance = int.TryParse(account.app_instance, out instance);
            Schedule(StepMs, () =>
            {
                if (regStateDelegate != null) regStateDelegate(info);
                // The registrar tells every client of the account which program instance now holds it.
                if (register && hasInstance && appInstanceIDdelegate != null) appInstanceIDdelegate(instance);
            });
            if (register)
            {
                lock (voicemail)
                {
                    voicemail.FindAll(m => m.Box == BoxOf(account)).ForEach(AnnounceVoicemail);
                }
            }
        }

        private PjsuaAccConfig Account(int accId)
        {
            return accId >= 0 && accId < accounts.Length ? accounts[accId] : null;
        }

        private static string AccountUri(PjsuaAccConfig account)
        {
            string uri = "<sip:" + account.userName + "@" + account.domain + ">";
            return string.IsNullOrEmpty(account.displayName) ? uri : "\"" + account.displayName + "\" " + uri;
        }

        private static string AccountName(PjsuaAccConfig account)
        {
            return string.IsNullOrEmpty(account.displayName) ? account.userName : account.displayName;
        }

        // The user part of an address, as the registrar compares it: no scheme, host, parameters or "+", and no
        // leading "int" that marks a number dialled as internal.
        private static string UserPart(string address)
        {
            string user = address ?? "";
            int sip = user.IndexOf("sip:", StringComparison.OrdinalIgnoreCase);
            if (sip >= 0)
            {
                user = user.Substring(sip + 4);
            }
            int end = user.IndexOfAny(new[] { '@', ';', '>' });
            if (end >= 0)
            {
                user = user.Substring(0, end);
            }
            user = user.Trim(' ', '<', '"').ToLowerInvariant();
            if (user.StartsWith("int"))
            {
                user = user.Substring(3);
            }
            return user.TrimStart('+');
        }

        // The registered account whose own number the address names, or -1.
        private int RegisteredAccount(string address)
        {
            string user = UserPart(address);
            for (int i = 0; i < accounts.Length; i++)
            {
                if (registered[i] && accounts[i] != null && user.Length > 0 && UserPart(accounts[i].userName) == user)
                {
                    return i;
                }
            }
            return -1;
        }

        private static string RemoteUri(string number, PjsuaAccConfig account, int destIdx)
        {
            if (number.IndexOf("@") >= 0)
            {
                return number.StartsWith("<") ? number : "<" + (number.StartsWith("sip:") ? "" : "sip:") + number + ">";
            }
            string host = destIdx >= 0 && destIdx < account.dest_srv.Count ? account.dest_srv[destIdx].server : account.domain;
            return "<sip:" + number + "@" + host + ">";
        }

        #endregion

        #region Calls

        public int MakeCall(string number, bool video, bool addToConf, int destIdx, int accId, bool monitor)
        {
            lock (sync)
            {
                PjsuaAccConfig account = Account(accId);
                if (account == null || string.IsNullOrEmpty(number))
                {
                    return Failure;
                }
                return Dial(accId, RemoteUri(number, account, destIdx), addToConf).Id;
            }
        }

        private Call Dial(int accId, string remoteUri, bool addToConf)
        {
            Call call = NewCall(accId, 0, AccountUri(accounts[accId]), remoteUri);
            call.AddToConference = addToConf;
            SetState(call, StateCalling, e_pjsip_status_code.PJSIP_SC_TRYING(), "Trying");
            int callee = RegisteredAccount(remoteUri);
            if (callee >= 0)
            {
                Later(StepMs, () => Arrive(call, callee));
            }
            else
            {
                Later(StepMs, () => FarEndRings(call));
            }
            return call;
        }

        private Call NewCall(int accId, int role, string localInfo, string remoteInfo)
        {
            Call call = new Call
            {
                Id = nextCallId++,
                AccId = accId,
                Role = role,
                CallId = Guid.NewGuid().ToString("N") + "@" + (accounts[accId].domain ?? "localhost"),
                LocalInfo = localInfo,
                RemoteInfo = remoteInfo
            };
            calls[call.Id] = call;
            return call;
        }

        // The INVITE reaches an account of this machine: a second leg rings here, unless do-not-disturb turns it away.
        private void Arrive(Call caller, int calleeAcc)
        {
            if (caller.State != StateCalling || accounts[calleeAcc] == null)
            {
                return;
            }
            if (doNotDisturb)
            {
                Disconnect(caller, e_pjsip_status_code.PJSIP_SC_BUSY_HERE(), "Busy Here");
                return;
            }
            Call callee = NewCall(calleeAcc, 1, AccountUri(accounts[calleeAcc]), caller.LocalInfo);
            callee.Peer = caller;
            caller.Peer = callee;
            SetState(callee, StateIncoming, 0, "");
        }

        private void FarEndRings(Call call)
        {
            if (call.State == StateCalling)
            {
                SetState(call, StateEarly, e_pjsip_status_code.PJSIP_SC_RINGING(), "Ringing");
                Later(2 * StepMs, () => { if (call.State == StateEarly) Confirm(call); });
            }
        }

        private void Confirm(Call call)
        {
            SetState(call, StateConnecting, e_pjsip_status_code.PJSIP_SC_OK(), "OK");
            call.MediaStatus = (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE;
            call.MediaDir = (int)pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING;
            SetState(call, StateConfirmed, e_pjsip_status_code.PJSIP_SC_OK(), "OK");
        }

        private void Disconnect(Call call, int status, string statusText)
        {
            if (call == null || call.State == StateDisconnected)
            {
                return;
            }
            calls.Remove(call.Id);
            conference.Remove(call.Id);
            call.MediaStatus = (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
            call.MediaDir = (int)pjmedia_dir.PJMEDIA_DIR_NONE;
            SetState(call, StateDisconnected, status, statusText);
        }

        private void SetState(Call call, int state, int status, string statusText)
        {
            call.State = state;
            call.LastStatus = status;
            call.LastStatusText = statusText;
            Report(call, true);
        }

        // Hands a picture of the call, as it is now, to the call-state callback.
        private void Report(Call call, bool stateChanged)
        {
            bool active = call.MediaStatus != (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
            PjsuaCallInfo info = new PjsuaCallInfo
            {
                id = call.Id,
                role = call.Role,
                acc_id = call.AccId,
                local_info = call.LocalInfo,
                local_contact = call.LocalInfo,
                remote_info = call.RemoteInfo,
                remote_contact = call.RemoteInfo,
                call_id = call.CallId,
                state = call.State,
                state_text = StateTexts[call.State],
                last_status = call.LastStatus,
                last_status_text = call.LastStatusText,
                media_status = call.MediaStatus,
                media_dir = call.MediaDir,
                conf_slot = active ? call.Id + 1 : -1,
                media_cnt = active ? 1 : 0,
                rem_aud_cnt = active ? 1 : 0,
                rem_offerer = call.Role == 1,
                isNew = !call.Reported,
                reqIncoming = !call.Reported && call.Role == 1,
                reqCallState = stateChanged,
                reqMediaState = !stateChanged,
                audioCodecActive = active ? "PCMU" : "NONE",
                addToConference = call.AddToConference && call.State != StateDisconnected
            };
            if (active)
            {
                info.media.Add(new PjsuaMedia { index = 0, type = (int)pjmedia_type.PJMEDIA_TYPE_AUDIO, dir = call.MediaDir, status = call.MediaStatus, conf_slot = call.Id + 1 });
            }
            call.Reported = true;
            // The request to join the conference goes out with the answer, once.
            if (call.State == StateConfirmed)
            {
                call.AddToConference = false;
            }
            Schedule(0, () => { if (callStateDelegate != null) callStateDelegate(info); });
        }

        private Call Live(int id)
        {
            Call call;
            return calls.TryGetValue(id, out call) ? call : null;
        }

        private static bool Ringing(Call call)
        {
            return call.State == StateIncoming || call.State == StateEarly;
        }

        public int AnswerRinging(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null)
                {
                    return Failure;
                }
                if (call.State == StateIncoming)
                {
                    SetState(call, StateEarly, e_pjsip_status_code.PJSIP_SC_RINGING(), "Ringing");
                    if (call.Peer != null && call.Peer.State == StateCalling)
                    {
                        SetState(call.Peer, StateEarly, e_pjsip_status_code.PJSIP_SC_RINGING(), "Ringing");
                    }
                }
                return Success;
            }
        }

        public int AnswerCall(int callId, bool video, bool autoAns)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null || call.Role != 1 || !Ringing(call))
                {
                    return Failure;
                }
                Confirm(call);
                if (call.Peer != null && call.Peer.State != StateDisconnected)
                {
                    Confirm(call.Peer);
                }
                return Success;
            }
        }

        // Connects the call's audio to the conference bridge, which it has only once the call is answered.
        public int ConnectCall(int callId, int slot, bool incoming)
        {
            lock (sync)
            {
                Call call = Live(callId);
                return call != null && call.State == StateConfirmed ? Success : Failure;
            }
        }

        public void EndCall(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null)
                {
                    return;
                }
                int status = e_pjsip_status_code.PJSIP_SC_OK();
                string text = "Normal call clearing";
                if (call.State != StateConfirmed && call.State != StateConnecting)
                {
                    status = call.Role == 1 ? e_pjsip_status_code.PJSIP_SC_DECLINE() : e_pjsip_status_code.PJSIP_SC_REQUEST_TERMINATED();
                    text = call.Role == 1 ? "Decline" : "Request Terminated";
                }
                Disconnect(call, status, text);
                Disconnect(call.Peer, status, text);
                // Declined or given up: the caller is taken to the callee's voicemail box.
                Call callee = call.Role == 1 ? call : call.Peer;
                if (status != e_pjsip_status_code.PJSIP_SC_OK() && callee != null && accounts[callee.AccId] != null)
                {
                    LeaveVoicemail(callee);
                }
            }
        }

        public void Hold(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null || call.State != StateConfirmed || call.MediaStatus == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD)
                {
                    return;
                }
                SetMedia(call, pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD, pjmedia_dir.PJMEDIA_DIR_ENCODING);
                if (call.Peer != null && call.Peer.MediaStatus == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE)
                {
                    SetMedia(call.Peer, pjsua_call_media_status.PJSUA_CALL_MEDIA_REMOTE_HOLD, pjmedia_dir.PJMEDIA_DIR_DECODING);
                }
            }
        }

        public void UnHold(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null || call.MediaStatus != (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD)
                {
                    return;
                }
                Resume(call);
            }
        }

        private void Resume(Call call)
        {
            SetMedia(call, pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE, pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING);
            if (call.Peer != null && call.Peer.MediaStatus == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_REMOTE_HOLD)
            {
                SetMedia(call.Peer, pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE, pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING);
            }
        }

        private void SetMedia(Call call, pjsua_call_media_status status, pjmedia_dir dir)
        {
            call.MediaStatus = (int)status;
            call.MediaDir = (int)dir;
            Report(call, false);
        }

        // A redirect (302): the ringing call ends here and the caller's side dials the new target.
        public void ForwardCall(int callId, string number, int accId, int destIdx)
        {
            lock (sync)
            {
                Call call = Live(callId);
                PjsuaAccConfig account = Account(accId);
                if (call == null || account == null || !Ringing(call))
                {
                    return;
                }
                Call caller = call.Peer;
                Disconnect(call, e_pjsip_status_code.PJSIP_SC_MOVED_TEMPORARILY(), "Moved Temporarily");
                if (caller != null)
                {
                    Disconnect(caller, e_pjsip_status_code.PJSIP_SC_MOVED_TEMPORARILY(), "Moved Temporarily");
                    if (accounts[caller.AccId] != null) Dial(caller.AccId, RemoteUri(number, account, destIdx), false);
                }
            }
        }

        // A blind transfer (REFER): this call ends, and the party on the other side dials the target.
        public void TransferCall(string number, int callId, int destIdx, int accId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                PjsuaAccConfig account = Account(accId);
                if (call == null || account == null || call.State != StateConfirmed)
                {
                    return;
                }
                transferred.Add(callId);
                Call other = call.Peer;
                Disconnect(call, e_pjsip_status_code.PJSIP_SC_OK(), "Call transferred");
                if (other != null)
                {
                    Disconnect(other, e_pjsip_status_code.PJSIP_SC_OK(), "Call transferred");
                    if (accounts[other.AccId] != null) Dial(other.AccId, RemoteUri(number, account, destIdx), false);
                }
            }
        }

        // An attended transfer: both calls end here, and their other parties are joined to each other.
        public void TransferCallReplaces(int callId, int destCallId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                Call dest = Live(destCallId);
                if (call == null || dest == null)
                {
                    return;
                }
                transferred.Add(callId);
                Call first = call.Peer;
                Call second = dest.Peer;
                Disconnect(call, e_pjsip_status_code.PJSIP_SC_OK(), "Call transferred");
                Disconnect(dest, e_pjsip_status_code.PJSIP_SC_OK(), "Call transferred");
                if (first != null && second != null && first.State == StateConfirmed && second.State == StateConfirmed)
                {
                    first.Peer = second;
                    second.Peer = first;
                    first.RemoteInfo = second.LocalInfo;
                    second.RemoteInfo = first.LocalInfo;
                    Report(first, false);
                    Report(second, false);
                }
            }
        }

        public bool WasCallTransferred(int callId)
        {
            lock (sync)
            {
                return transferred.Contains(callId);
            }
        }

        public bool VerifyCallExistence(string address)
        {
            lock (sync)
            {
                string user = UserPart(address);
                foreach (Call call in calls.Values)
                {
                    if (UserPart(call.RemoteInfo) == user)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // The meeting id of a call: no meeting service stands behind this network, so every call has none ("0").
        public string GetTmId(int callId)
        {
            return "0";
        }

        // There is no ringer to stop.
        public void RingStop()
        {
        }

        public void SetDoNotDisturb(bool flag)
        {
            lock (sync)
            {
                doNotDisturb = flag;
            }
        }

        // A digit sent on a call to an account of this machine reaches the other leg.
        public void SendDTMF(sbyte digit, int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call != null && call.State == StateConfirmed && call.Peer != null && call.Peer.State == StateConfirmed)
                {
                    int peerId = call.Peer.Id;
                    Schedule(0, () => { if (onDTMFCallbackDelegate != null) onDTMFCallbackDelegate(peerId, digit); });
                }
            }
        }

        // Every digit goes to the other leg as an event, whichever way the program asks for it to be sent.
        public void SetDtmfType(int newType)
        {
        }

        // A call joins the conference bridge when it and every member are answered; a held call is resumed, so its
        // audio goes into the mix.
        public bool ConnectToConf(List<int> memberIds, int callId, bool video)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null || call.State != StateConfirmed || memberIds.Exists(id => Live(id) == null))
                {
                    return false;
                }
                conference.Add(callId);
                conference.UnionWith(memberIds);
                if (call.MediaStatus == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD)
                {
                    Resume(call);
                }
                else
                {
                    Report(call, false);
                }
                return true;
            }
        }

        public bool DisconnectFromConf(List<int> memberIds, int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call == null || !conference.Remove(callId))
                {
                    return false;
                }
                Report(call, false);
                return true;
            }
        }

        #endregion

        #region Sound, video and devices (none on this machine)

        public int SetNewCallVolLevel(int callId, int level)
        {
            lock (sync)
            {
                return Live(callId) != null ? Success : Failure;
            }
        }

        public int SetNewCallMicLevel(int callId, int level)
        {
            lock (sync)
            {
                return Live(callId) != null ? Success : Failure;
            }
        }

        public void SetMicLevel(float level)
        {
        }

        public void DisconnectAudio(int callId)
        {
        }

        public string GetActiveAudioCodec(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                return call != null && call.MediaStatus != (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE ? "PCMU" : "NONE";
            }
        }

        public string GetActiveVideoCodec(int callId)
        {
            return "NONE";
        }

        public void PlayResource(int resourceIndex)
        {
        }

        public void PlayResourceLevel(int level)
        {
        }

        public void StartVideoTransmition(int callId)
        {
        }

        public int StopVideo(int callId, string call_id, bool ended)
        {
            return Success;
        }

        // No video window can be made: there is no video.
        public int InitVideoWindow(int callId, bool incoming)
        {
            return Failure;
        }

        public void PauseOrResumeLocalVideoTransmit(bool paused, bool incoming)
        {
        }

        public bool IsVideoBusy()
        {
            return false;
        }

        // No video is held, so it is released at once and the program is told it may close.
        public void CloseWhenVideoReleased()
        {
            Schedule(0, () => { if (closeApplication != null) closeApplication(); });
        }

        public string getVidQuality()
        {
            return "";
        }

        public int getVidFPS()
        {
            return 0;
        }

        public int getVidBandwidthInKbps()
        {
            return 0;
        }

        // The handles of the video windows of the calls: there is no video, so there are none.
        public List<IntPtr> GetVidWinList()
        {
            return new List<IntPtr>();
        }

        public void StartVideoPreview()
        {
        }

        public void StartVideoPreview(int newWebcamID, bool inCall)
        {
            webcamId = newWebcamID;
        }

        public void StopVideoPreview()
        {
        }

        public int GetWebcamID()
        {
            return webcamId;
        }

        public void AlertDeviceOnRing()
        {
        }

        public void AlertDeviceOnRingStop()
        {
        }

        public void TestAlertDevice()
        {
        }

        public void ChangeSelectedAlertDevice(string description)
        {
        }

        #endregion

        #region Recording and players

        // Starts a recording of the call into the file, or resumes the recording recId. With no sound device the
        // recording is silence, written as a WAV file that grows by the time it runs.
        public int RecordStart(int callId, int recId, string file, bool video, bool preview)
        {
            lock (sync)
            {
                Recording recording;
                if (recId >= 0 && recordings.TryGetValue(recId, out recording))
                {
                    StartRecording(recording);
                    return recId;
                }
                recordings[nextRecordingId] = NewRecording(file);
                return nextRecordingId++;
            }
        }

        public void RecordStop(int callId, int recId, bool video, bool disconnect)
        {
            lock (sync)
            {
                Recording recording;
                if (recordings.TryGetValue(recId, out recording))
                {
                    StopRecording(recording);
                }
            }
        }

        public void RecordDestroy(int recId)
        {
            lock (sync)
            {
                Recording recording;
                if (recordings.TryGetValue(recId, out recording))
                {
                    StopRecording(recording);
                    recordings.Remove(recId);
                }
            }
        }

        public void RecordStartNoCall(string file, bool video)
        {
            lock (sync)
            {
                if (noCallRecording != null)
                {
                    StopRecording(noCallRecording);
                }
                noCallRecording = NewRecording(file);
            }
        }

        public void RecordStopNoCall()
        {
            lock (sync)
            {
                if (noCallRecording != null)
                {
                    StopRecording(noCallRecording);
                    noCallRecording = null;
                }
            }
        }

        private static Recording NewRecording(string file)
        {
            Recording recording = new Recording { FileName = file };
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            WriteWav(recording);
            StartRecording(recording);
            return recording;
        }

        private static void StartRecording(Recording recording)
        {
            recording.Started = DateTime.UtcNow;
            recording.Running = true;
        }

        private static void StopRecording(Recording recording)
        {
            if (recording.Running)
            {
                recording.Running = false;
                recording.Bytes += (long)((DateTime.UtcNow - recording.Started).TotalSeconds * SampleRate) * 2;
                WriteWav(recording);
            }
        }

        private static void WriteWav(Recording recording)
        {
            using (FileStream stream = new FileStream(recording.FileName, FileMode.OpenOrCreate, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write((int)(36 + recording.Bytes));
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write((int)recording.Bytes);
                stream.SetLength(44 + recording.Bytes);
            }
        }

        // The playing time of a WAV file, or a negative time when the file is not one.
        private static TimeSpan WavLength(string file)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file), Encoding.ASCII))
                {
                    if (new string(reader.ReadChars(4)) != "RIFF")
                    {
                        return TimeSpan.FromTicks(-1);
                    }
                    reader.ReadInt32();
                    if (new string(reader.ReadChars(4)) != "WAVE")
                    {
                        return TimeSpan.FromTicks(-1);
                    }
                    int byteRate = 0;
                    while (true)
                    {
                        string chunk = new string(reader.ReadChars(4));
                        int size = reader.ReadInt32();
                        if (chunk == "data")
                        {
                            return byteRate > 0 ? TimeSpan.FromSeconds((double)size / byteRate) : TimeSpan.FromTicks(-1);
                        }
                        byte[] body = reader.ReadBytes(size + (size & 1));
                        if (chunk == "fmt " && body.Length >= 12)
                        {
                            byteRate = BitConverter.ToInt32(body, 8);
                        }
                    }
                }
            }
            catch (IOException)
            {
                return TimeSpan.FromTicks(-1);
            }
            catch (UnauthorizedAccessException)
            {
                return TimeSpan.FromTicks(-1);
            }
        }

        // Plays the file to the call's sound device and reports the end through WavPlayEnded when its playing time
        // is over; -1 when the file is not a WAV file.
        public int WAVfilePlay(string file)
        {
            TimeSpan length = WavLength(file);
            if (length < TimeSpan.Zero)
            {
                return Failure;
            }
            lock (sync)
            {
                int playerId = nextPlayerId++;
                players.Add(playerId);
                Schedule((int)length.TotalMilliseconds, () => PlayEnded(playerId));
                return playerId;
            }
        }

        public void WAVfileStop(int playerId)
        {
            Schedule(0, () => PlayEnded(playerId));
        }

        private void PlayEnded(int playerId)
        {
            lock (sync)
            {
                if (!players.Remove(playerId))
                {
                    return;
                }
            }
            if (WavPlayEnded != null) WavPlayEnded(playerId);
        }

        // The welcome video an incoming call is answered with needs a video device, which there is not.
        public void AviAnswerAddFile(string file)
        {
        }

        public void AviAnswerSetActive(bool active)
        {
        }

        public void DestroyAviPlayerDev()
        {
        }

        #endregion

        #region Messages and presence

        // A MESSAGE is accepted by the network when the sending account is registered; one to a registered account
        // of this machine arrives here as a new message.
        public void sendSMS(string message, string to, int destIdx, int token, int accId)
        {
            Send(message, to, token, accId, true);
        }

        // An INFO is answered like a MESSAGE but carries nothing that is shown as a message.
        public void sendINFO(string message, string to, int destIdx, int token, int accId)
        {
            Send(message, to, token, accId, false);
        }

        private void Send(string message, string to, int token, int accId, bool deliver)
        {
            lock (sync)
            {
                PjsuaAccConfig account = Account(accId);
                string messageId = Guid.NewGuid().ToString("N");
                string result = account != null && registered[accId] ? "" : "Account not registered";
                Schedule(StepMs, () => { if (chatMessageFinished != null) chatMessageFinished(messageId, token, result); });
                int receiver = RegisteredAccount(to);
                if (deliver && result.Length == 0 && receiver >= 0)
                {
                    string from = AccountUri(account);
                    string local = AccountName(accounts[receiver]);
                    string time = DateTime.Now.ToString();
                    Schedule(StepMs, () => { if (newChatMessage != null) newChatMessage(Guid.NewGuid().ToString("N"), from, message, local, time); });
                }
            }
        }

        // A SIP message inside a call reaches the other leg of a call to an account of this machine.
        public void sendSipIM(string message, int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call != null && call.Peer != null && call.Peer.State != StateDisconnected)
                {
                    int peerId = call.Peer.Id;
                    string local = AccountName(accounts[call.Peer.AccId]);
                    Schedule(0, () => { if (newChatMessage2 != null) newChatMessage2(Guid.NewGuid().ToString("N"), peerId, message, local); });
                }
            }
        }

        // T.140 text travels in an RTP stream, which calls here do not carry.
        public void sendMessageT140(int callId, string text)
        {
        }

        public void sendAlert(int callId)
        {
            lock (sync)
            {
                Call call = Live(callId);
                if (call != null && call.Peer != null && call.Peer.State != StateDisconnected)
                {
                    Schedule(0, () => { if (alertNotification != null) alertNotification(); });
                }
            }
        }

        // Real-time text is offered on neither transport.
        public bool IsRtSipChatSupported()
        {
            return false;
        }

        public bool IsRtRtpChatSupported()
        {
            return false;
        }

        // With no real-time text there is no chat call to send it on.
        public void SetActiveChatCallId(int callId)
        {
        }

        // The presence agent answers a subscription for the subscriber's own accounts and for its contacts: an
        // account registered on this network is online, or shows what it last published; any other is offline.
        public void sendSubscribe(int accId)
        {
            PjsuaAccConfig account;
            lock (sync)
            {
                account = Account(accId);
                if (account == null)
                {
                    return;
                }
                subscribers.Add(accId);
                for (int i = 0; i < accounts.Length; i++)
                {
                    if (registered[i])
                    {
                        Notify(accounts[i].userName, accounts[i].domain);
                    }
                }
            }
            // Whom the subscriber watches the provider keeps: its web API is asked off the caller's thread.
            Thread watch = new Thread(() =>
            {
                List<string> logins = ContactLogins(account);
                lock (sync)
                {
                    logins.ForEach(login => Notify(login, account.domain));
                }
            });
            watch.IsBackground = true;
            watch.Start();
        }

        // The logins of the subscriber's contacts, as the provider's web API lists them to the account.
        private static List<string> ContactLogins(PjsuaAccConfig account)
        {
            try
            {
                using (WebClient web = new WebClient())
                {
                    web.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account.userName + ":" + account.cred_info[0].data));
                    web.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                    string answer = web.UploadString(WebApiDataBase.serwerAddr + "contacts.ashx", JsonConvert.SerializeObject(new { l = account.userName, d = new { id = 0 } }));
                    return JsonConvert.DeserializeObject<List<CTcontact>>(answer).SelectMany(c => c.items).Select(i => i.login).Where(l => !string.IsNullOrEmpty(l)).ToList();
                }
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("ClassPhone, ContactLogins: the contacts could not be read", ex);
                return new List<string>();
            }
        }

        // Publishes the account's state (0 online, 3 offline) with CurrentStatus, CurrentStatusTime and CurrentALC.
        public void sendPublish(int state, int accId)
        {
            lock (sync)
            {
                if (Account(accId) == null)
                {
                    return;
                }
                publishedStates[accId] = state;
                Notify(accounts[accId].userName, accounts[accId].domain);
            }
        }

        // A registered account of this phone is open unless it published offline, and carries its avatar time and
        // note; any other account is closed.
        private void Notify(string user, string domain)
        {
            if (subscribers.Count == 0)
            {
                return;
            }
            int accId = RegisteredAccount(user);
            int published;
            bool online = accId >= 0 && !(publishedStates.TryGetValue(accId, out published) && published == 3);
            string document = "<presence entity=\"sip:" + user + "@" + domain + "\"><tuple id=\"" + user + "\"><status><basic>"
                + (online ? "open" : "closed") + "</basic></status>";
            if (accId >= 0)
            {
                document += "<alc>" + CurrentALC.ToString("yyyy-MM-ddTHH:mm:ssZ") + "</alc><note><text>" + SecurityElement.Escape(CurrentStatus ?? "")
                    + "</text><timestamp>" + CurrentStatusTime.ToString("yyyy-MM-ddTHH:mm:ssZ") + "</timestamp></note>";
            }
            document += "</tuple></presence>";
            Schedule(StepMs, () => { if (onRxStateDelegate != null) onRxStateDelegate(document); });
        }

        // The balance is kept by the provider's billing, which this network does not reach.
        public void sendUpdateAccountBalance()
        {
        }

        #endregion

        #region Voicemail

        private static string BoxOf(PjsuaAccConfig account)
        {
            return account.userName + "@" + account.domain;
        }

        // The unanswered call's caller leaves a message as long as the call rang, in whole seconds.
        private void LeaveVoicemail(Call callee)
        {
            string caller = callee.RemoteInfo;
            int quote = caller.IndexOf('"', 1);
            Voicemail message = new Voicemail
            {
                Id = Guid.NewGuid().ToString("N"),
                Box = BoxOf(accounts[callee.AccId]),
                CallerNumber = UserPart(caller),
                CallerName = caller.StartsWith("\"") && quote > 0 ? caller.Substring(1, quote - 1) : "",
                Start = callee.Started,
                Seconds = (int)Math.Ceiling((DateTime.Now - callee.Started).TotalSeconds)
            };
            lock (voicemail)
            {
                voicemail.Add(message);
            }
            AnnounceVoicemail(message);
        }

        // The message's recording comes down into the user's data folder, then the message is reported.
        private void AnnounceVoicemail(Voicemail message)
        {
            if (dataFolder != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(VoicemailFile(message.Id)));
                WriteWav(new Recording { FileName = VoicemailFile(message.Id), Bytes = (long)message.Seconds * SampleRate * 2 });
            }
            string[] fields = { message.Id, message.CallerNumber, message.CallerName, message.Type.ToString(), message.Start.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), message.Seconds.ToString() };
            Schedule(StepMs, () => { if (newVoicemail != null) newVoicemail(fields[0], fields[1], fields[2], fields[3], fields[4], fields[5]); });
        }

        private static string VoicemailFile(string messageId)
        {
            return Path.Combine(Path.Combine(dataFolder, "Recordings"), messageId + ".wav");
        }

        // The message leaves its box, and its recording goes with it.
        public void sendVoicemailDelete(string messageId)
        {
            lock (voicemail)
            {
                voicemail.RemoveAll(m => m.Id == messageId);
            }
            if (dataFolder != null)
            {
                File.Delete(VoicemailFile(messageId));
            }
        }

        public void sendVoicemailSetAsUnheard(string messageId)
        {
            lock (voicemail)
            {
                voicemail.ForEach(m => { if (m.Id == messageId) m.Type = 1; });
            }
        }

        #endregion
    }
}
