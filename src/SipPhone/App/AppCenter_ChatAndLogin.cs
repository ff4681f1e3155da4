/*
 * Sends chat (SMS) and INFO messages through the SIP engine. It turns incoming messages and
 * delivery results into ChatMessage objects that are pushed to every registered chat view, and it
 * wires the engine's callbacks before handling login, account registration and placing or ending
 * calls. myChatMessageToken and tempSmsList tie an outgoing message to the engine's later delivery
 * callback, which uses the token to find the message and set its status. iniAppCenter must run
 * first, because every other method calls sipEngine, which it creates. When real-time chat is
 * enabled, incoming text is appended one character at a time to rtReceivedText instead of arriving
 * as separate messages.
 */
#define TRACE


using SipPhone.Common.Logger;
using SipPhone.Common.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SipEngine;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;
using SipPhone.App.Interfaces;
using System.Management;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;

namespace SipPhone.App
{
    #region Delegates

    

    #endregion

    #region App Center Class

    /// <summary>
    /// Class for wrapping the event processing and configuration saving-loading.
    /// </summary>
    public partial class AppCenter : IDisposable
    {
        #region Constructor
        #endregion Constructor

        #region Public functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sendSMS(ChatMessage newMessage, int acc_id = 0)
        {
            // The token is raised before the message is stored, so the key matches the
            // myChatMessageToken that the overload below hands to the engine. For example, a token
            // of 4 becomes 5, the message is stored under 5, and a later finished callback with
            // myToken 5 finds it.
            myChatMessageToken++;
            tempSmsList.Add(myChatMessageToken, newMessage);
            newMessage.Status = "Trying";
            // A destination index of -1 makes the overload below work out the index from the
            // address and account.
            sendSMS(newMessage.MessageText, newMessage.Address, -1, acc_id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sendSMS(string message, string toWhom, int destIndex = -1, int acc_id = 0)
        {
            // An address that contains "@" is sent as a full address with index -1, which skips
            // the getDestIndex lookup.
            if (toWhom.IndexOf("@") >= 0)
            {
                sipEngine.sendSMS(message, toWhom, -1, myChatMessageToken, acc_id);
                return;
            }
            int d = destIndex;
            // -1 means the caller chose no destination, so the index is looked up from the account
            // and the target.
            if (destIndex == -1)
            {
                d = getDestIndex(acc_id, toWhom);
            }
            sipEngine.sendSMS(message, toWhom, d, myChatMessageToken, acc_id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sendINFO(string message, int acc_id = 0, int destIndex = -1, string toWhom = "")
        {
            // With no target given, the message goes to whatever getUsername returns for the
            // account.
            if (string.IsNullOrEmpty(toWhom))
            {
                toWhom = getUsername(acc_id);
            }
            // The token is raised but no entry is added to tempSmsList, so
            // ChatMessegeFinishedDelegate finds nothing for this token and returns early.
            myChatMessageToken++;
            if (toWhom.IndexOf("@") >= 0)
            {
                sipEngine.sendINFO(message, toWhom, -1, myChatMessageToken, acc_id);
                return;
            }
            int d = destIndex;
            if (destIndex == -1)
            {
                d = getDestIndex(acc_id, toWhom);
            }
            sipEngine.sendINFO(message, toWhom, d, myChatMessageToken, acc_id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppInstanceDelegate(Action<int> newDelegate)
        {
            // Wraps the Action's Invoke in the engine's own delegate type and assigns it to a
            // field on the ClassPhone type rather than on sipEngine.
            ClassPhone.appInstanceIDdelegate = new DAppInstanceID(newDelegate.Invoke);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setTypingStateDelegate(Action<string, bool> newDelegate)
        {
            ClassPhone.typingStateDelegate = new DTypingState(newDelegate.Invoke);
        }
        #endregion Public functions

        #region Private functions
        #endregion Private functions

        #region Chat Messaging With Real Time Enabled

        /// <summary>
        /// Only shows an outgoing message in the views and sends nothing. The status becomes
        /// "Pending" only when it is empty or "n/a"; any other status is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChatMessageShowSending(ChatMessage newMessage)
        {
            myChatMessageToken++;
            if (string.IsNullOrEmpty(newMessage.Status) || newMessage.Status == "n/a")
            {
                newMessage.Status = "Pending";
            }
            NewChatMessageNotify(ref newMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ChatMessageShowSending(string message, string toWhom, Contact newCont, int acc_id)
        {
            ChatMessage chatMessage = new ChatMessage();
            chatMessage.MessageText = message;
            chatMessage.Incoming = false;
            ContactExtractor contactExtractor = new ContactExtractor(toWhom);
            Contact contact;
            if (newCont != null)
            {
                contact = newCont;
            }
            else
            {
                // With no contact supplied, the contact is resolved from the parsed address.
                contact = getMessageInitiationContact(contactExtractor);
            }
            // The local side is shown by the account's display name, falling back to its userName.
            // acc_id must be a valid index into accountConfigs.
            if (!string.IsNullOrEmpty(accountConfigs[acc_id].displayName))
            {
                chatMessage.LocalContact = accountConfigs[acc_id].displayName;
            }
            else
            {
                chatMessage.LocalContact = accountConfigs[acc_id].userName;
            }
            chatMessage.Contact = contact;
            chatMessage.Address = contactExtractor.Ident;
            chatMessage.AddressInt = contactExtractor.IsInt;
            chatMessage.DisplayName = contact.DisplayName;
            chatMessage.ContactID = contact.Id;
            chatMessage.Status = "Pending";
            myChatMessageToken++;
            // The Id is read before the views are notified, and that value is what the method
            // returns.
            string result = chatMessage.Id;
            NewChatMessageNotify(ref chatMessage);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChatMessegeFinishedDelegate(string messageId, int myToken, string resultText)
        {
            CommonLogger.Debug("AppCente.Chat, ChatMessegeFinishedDelegate(String messageId, int myToken, String resultText): called", null);
            // Unknown tokens are ignored. These include INFO tokens and any tokens whose entries
            // Reinitialize cleared.
            if (tempSmsList == null || tempSmsList.Count == 0 || !tempSmsList.ContainsKey(myToken))
            {
                return;
            }
            ChatMessage chatMessage;
            try
            {
                chatMessage = tempSmsList[myToken];
                // Removing the entry makes a repeated callback for the same token a no-op, because
                // the ContainsKey check above fails the second time.
                tempSmsList.Remove(myToken);
            }
            catch (Exception exception)
            {
                CommonLogger.Debug("AppCente.Chat, ChatMessegeFinishedDelegate(String messageId, int myToken, String resultText): error processing myToken", exception);
                return;
            }
            // An empty resultText means delivery succeeded; any text at all marks the message as
            // an error.
            if (string.IsNullOrEmpty(resultText))
            {
                chatMessage.Status = "Sent";
            }
            else
            {
                chatMessage.Status = "Error";
            }
            // The status is set on the stored object either way, but the views are re-notified
            // only when real-time chat is off.
            if (!ChatRealTimeEnabled)
            {
                NewChatMessageNotify(ref chatMessage);
            }
            CommonLogger.Debug("AppCente.Chat, ChatMessegeFinishedDelegate(String messageId, int myToken, String resultText): finished", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewChatMessageDelegate(string messageId, string fromWhomFull, string message, string to, string timeInfo)
        {
            CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate(String messageId, String fromWhomFull, String message, String to, String timeInfo): called", null);
            // An empty message is dropped, and it also clears waitWithRTP.
            if (string.IsNullOrEmpty(message))
            {
                waitWithRTP = false;
                CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate(String messageId, String fromWhomFull, String message, String to, String timeInfo): message is empty, exiting", null);
                return;
            }
            ContactExtractor contactExtractor = new ContactExtractor(fromWhomFull);
            // In real-time mode only the parsed Ident is passed on, so the to and timeInfo values
            // are not used for that message.
            if (ChatRealTimeEnabled)
            {
                CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate(String messageId, String fromWhomFull, String message, String to, String timeInfo): rtp chat enabled, calling NewChatMessageRtDelegate ", null);
                NewChatMessageRtDelegate(messageId, contactExtractor.Ident, message);
                CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate(String messageId, String fromWhomFull, String message, String to, String timeInfo): exiting", null);
                return;
            }
            Contact messageInitiationContact = getMessageInitiationContact(contactExtractor);
            ChatMessage newCMI = new ChatMessage();
            newCMI.MessageText = message;
            newCMI.Incoming = true;
            newCMI.Status = "New";
            DateTime lastTime;
            // timeInfo is parsed with DateTime.TryParse under the current culture. If parsing
            // fails, DateAdded and DateEdited keep whatever ChatMessage gave them. Rebuilding the
            // value from Ticks gives a DateTime whose Kind is Unspecified.
            if (!string.IsNullOrEmpty(timeInfo) && DateTime.TryParse(timeInfo, out lastTime))
            {
                newCMI.DateAdded = new DateTime(lastTime.Ticks);
                newCMI.DateEdited = new DateTime(lastTime.Ticks);
            }
            newCMI.LocalContact = to;
            newCMI.Contact = messageInitiationContact;
            newCMI.Address = contactExtractor.Ident;
            newCMI.AddressInt = contactExtractor.IsInt;
            // The sender's username becomes the display name, or "Unknown" when it has none.
            // ContactID is left empty even when a contact was resolved.
            if (contactExtractor.HaveUsername)
            {
                newCMI.DisplayName = contactExtractor.Username;
            }
            else
            {
                newCMI.DisplayName = "Unknown";
            }
            newCMI.ContactID = "";
            NewChatMessageNotify(ref newCMI);
            CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate(String messageId, String fromWhomFull, String message, String to, String timeInfo): finished", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewChatMessageDelegate2(string messageId, int call_id, string message, string to)
        {
            CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate2(String messageId, int call_id, String message, String to): called", null);
            // The call's remote_info, the other party, is passed as the sender address. A call_id
            // that matches no entry drops the message without notice.
            foreach (KeyValuePair<string, AppCallInfo> callInfo in callInfoTable)
            {
                if (call_id == callInfo.Value.id)
                {
                    // An empty timeInfo is passed, so the message keeps its default timestamps.
                    NewChatMessageDelegate(messageId, callInfo.Value.remote_info, message, to, "");
                    CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate2(String messageId, int call_id, String message, String to): messagge processed, exiting", null);
                    return;
                }
            }
            CommonLogger.Debug("AppCente.Chat, NewChatMessageDelegate2(String messageId, int call_id, String message, String to): finished", null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NewChatMessageRtDelegate(string messageId, string fromWhom, string message)
        {
            try
            {
                // The lock serializes real-time deliveries so rtPeer and rtReceivedText are
                // updated by one caller at a time.
                lock (NewChatRtLock)
                {
                    rtPeer = fromWhom;
                    // CRLF is collapsed to LF first, so a line break is one character and a single
                    // backspace removes it whole.
                    message = message.Replace("\r\n", "\n");
                    for (int i = 0; i < message.Length; i++)
                    {
                        string c = message[i].ToString();
                        switch (c)
                        {
                            // A lone carriage return is dropped and not counted as a received
                            // character.
                            case "\r":
                                break;
                            // A backspace deletes the last accumulated character, and it is
                            // counted even when the text is already empty. For example, "ab"
                            // followed by "\bc" leaves "ac" and adds 2 to the counter.
                            case "\b":
                                if (rtReceivedText.Length > 0)
                                {
                                    rtReceivedText = rtReceivedText.Remove(rtReceivedText.Length - 1);
                                }
                                countRtCharacterReceived();
                                break;
                            case "\t":
                            case "\n":
                            case "\v":
                            case "\r\n":
                                rtReceivedText += c;
                                countRtCharacterReceived();
                                break;
                            default:
                                rtReceivedText += c;
                                countRtCharacterReceived();
                                break;
                        }
                    }
                    // Each delivery produces a new message holding the whole accumulated text, not
                    // just the new characters, with line breaks turned back into CRLF. For
                    // example, "he" then "llo" shows "he" and then "hello".
                    ChatMessage newMess = new ChatMessage();
                    newMess.MessageText = rtReceivedText.Replace("\n", "\r\n");
                    newMess.Incoming = true;
                    newMess.Status = "New";
                    NewChatMessageNotify(ref newMess);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so characters applied before the failure stay
                // in rtReceivedText.
                CommonLogger.Error("AppCente.Chat, NewChatMessageRtDelegate(String messageId, String fromWhom, String message): failed", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void countRtCharacterReceived()
        {
            // Every entry whose id equals RTChatCallId has its counter raised, not only the
            // first one.
            foreach (KeyValuePair<string, AppCallInfo> callInfo in CiTable)
            {
                if (callInfo.Value.id == RTChatCallId)
                {
                    callInfo.Value.ChatCharactersReceived++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewChatMessageNotify(ref ChatMessage newCMI)
        {
            // With a null or empty view list, the message goes nowhere.
            if (chatMessageViews == null || chatMessageViews.Count <= 0)
            {
                return;
            }
            foreach (IViewChatMessage connector in chatMessageViews)
            {
                // A view whose form belongs to another thread is called through Control.Invoke.
                // That call is synchronous, so the caller waits until the view has handled the
                // message.
                if (connector.TheChatForm.InvokeRequired)
                {
                    connector.TheChatForm.Invoke(new Action<ChatMessage>(connector.NewChatMessage), new object[] { newCMI });
                    continue;
                }
                connector.NewChatMessage(newCMI);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChatConfigChangedTHREAD()
        {
            CommonLogger.Debug("AppCente.Chat, ChatConfigChangedTHREAD(): called", null);
            // Only null is checked here; an empty list simply runs the loop zero times.
            if (chatMessageViews == null)
            {
                CommonLogger.Debug("AppCente.Chat, ChatConfigChangedTHREAD(): no connector, exiting", null);
                return;
            }
            foreach (IViewChatMessage connector in chatMessageViews)
            {
                if (connector.TheChatForm.InvokeRequired)
                {

                    // The connector is passed as the lambda's argument, and ConfigChanged runs on
                    // the form's thread.
                    connector.TheChatForm.Invoke(new Action<IViewChatMessage>((conn) => { conn.ConfigChanged(); }), new object[] { connector });
                }
                else
                {
                    connector.ConfigChanged();
                }
            }
            CommonLogger.Debug("AppCente.Chat, ChatConfigChangedTHREAD(): finished", null);
        }

        public AppConfObj AppConf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return appConfObj;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void iniAppCenter(int app_inst_id)
        {
            // Creates a new engine for the given instance id and points each engine callback at
            // the matching AppCenter handler. This is how engine events reach the chat, call and
            // account code in this class.
            sipEngine = new ClassPhone(app_inst_id);
            sipEngine.regStateDelegate = new DRegStateDelegate(regStateNotify);
            sipEngine.callStateDelegate = new DCallStateDelegate(CallStateDelegateQueue);
            sipEngine.connectVideoDelegate = new DConnectVideoDelegate(ConnectVideoDelegate);
            sipEngine.stopVideoDelegate = new DStopVideoDelegate(StopVideoDelegate);
            sipEngine.localCameraPreviewConfigChangedDelegate = new DLocalCameraPreviewConfigChangedDelegate(LocalCameraPreviewConfigChanged);
            sipEngine.localCameraPreviewInActiveCallChangedDelegate = new DLocalCameraPreviewInActiveCallChangedDelegate(LocalCameraPreviewInActiveCallChanged);

            sipEngine.callExistsDelegate = new DcallExistsDelegate(callExistsDelegate);
            sipEngine.callIsInConference = new DcallExistsDelegate(callIsInConference);
            sipEngine.onRxStateDelegate = new DonRxStateDelegate(onRxStateDelegate);
            sipEngine.chatMessageFinished = new DChatMessegeFinished(ChatMessegeFinishedDelegate);
            sipEngine.newChatMessage = new DNewChatMessage(NewChatMessageDelegate);
            sipEngine.newChatMessage2 = new DNewChatMessage2(NewChatMessageDelegate2);
            sipEngine.newVoicemail = new DNewVoicemail(updateHistoryVoicemail);
            sipEngine.newAccountBalance = new DNewAccoountBalance(NewAccountBalanceDelegate);
            sipEngine.newContactEventAdd = new DNewContactEvent(NewContactEventAddDelegate);
            sipEngine.newContactEventDel = new DNewContactEvent(NewContactEventDelDelegate);
            sipEngine.chatConfigChangedDelegate = new DChatConfigChanged(ChatConfigChangedTHREAD);
            sipEngine.alertNotification = new DAlertNotification(AlertNotification);
            sipEngine.WavPlayEnded = new DWavPlayEnded(WavPlayEndedD);
            sipEngine.aviAnswerEnded = new DAviAnswerEnded(AviAnswerEndedTHREAD);
            sipEngine.closeApplication = new DCloseApplication(CloseAppDelegateTHREAD);
            sipEngine.mwiDelegate = new DmwiDelegate(MWIDelegateTHREAD);
            sipEngine.alertDelegate = new DAlertDeviceListChangedDelegate(AlertDelegateTHREAD);
            sipEngine.onDTMFCallbackDelegate = new DOnDTMFCallbackDelegate(OnDTMFDelegateTHREAD);
            // The log configuration is loaded after all callbacks are wired.
            loadAndApplyLogConfig();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reinitialize()
        {
            // Builds a fresh engine and resets the per-run state: a new AppState and a new
            // AppAccInfo per slot, and empty call, conference and pending-message tables.
            // myChatMessageToken is not reset, so it keeps counting.
            iniAppCenter(getAppInstanceId());
            mobjAppState = new AppState();
            for (int i = 0; i < (int)MaxAccountsE.MAX_CONF_AP_PER_TIME; i++)
            {
                appAccInfo[i] = new AppAccInfo();
            }
            callInfoTable.Clear();
            conf_call_ids.Clear();
            tempSmsList.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoLogin()
        {
            DoLogin(ref m_AppUserAccount_Onnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoLogin(ref PjsuaAccConfig account)
        {
            // Audio devices are reloaded and the account data and config are applied before the
            // stack is started.
            DoReloadAudioDevices();
            putUserData(ref account);
            setAccConfig(ref account);
            // If the stack fails to start, every existing account slot is marked
            // PJSIP_SC_UNAUTHORIZED and reported, and no account is added.
            if (sipEngine.InitStack() != PJ_SUCCESS)
            {
                for (int i = 0; i < (int)MaxAccountsE.MAX_CONF_AP_PER_TIME; i++)
                {
                    if (appAccInfo[i] != null)
                    {
                        appAccInfo[i].status = pjsip_status_code.PJSIP_SC_UNAUTHORIZED;
                        appStateNotify(i);
                    }
                }
                return;
            }
            AddAccount(ref account);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAccount(ref PjsuaAccConfig account)
        {
            // The id the engine returns indexes both accountConfigs and appAccInfo, so it must
            // fall within both arrays.
            int aId = sipEngine.AddAccount(account);
            accountConfigs[aId] = account;
            // The account is reported as PJSIP_SC_TRYING right after it is added to the engine.
            appAccInfo[aId].status = pjsip_status_code.PJSIP_SC_TRYING;
            appStateNotify(aId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTmId(ref AppCallInfo newACI)
        {
            // Reads the engine's tmId for the call's id into the given AppCallInfo.
            newACI.tmId = sipEngine.GetTmId(newACI.id);
        }

        public pjsip_status_code LoginStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reflects only account slot 0, not any other account.
                return appAccInfo[0].status;
            }
        }

        public bool IsLoggedIn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True as soon as any slot reports PJSIP_SC_OK. A null array or all-null slots
                // yield false.
                for (int i = 0; i < (int)MaxAccountsE.MAX_CONF_AP_PER_TIME; i++)
                {
                    if (appAccInfo != null && appAccInfo[i] != null && appAccInfo[i].status == pjsip_status_code.PJSIP_SC_OK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCallOnHold(string call_id)
        {
            // An unknown call_id throws KeyNotFoundException, which is caught here, so it reads as
            // not on hold, as does any other exception.
            try
            {
                return callInfoTable[call_id].currState.IsLocalHold || callInfoTable[call_id].currState.IsRemoteHold;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndAllCalls()
        {
            if (callInfoTable.Count > 0)
            {
                // The keys are copied first because EndCall may change callInfoTable, and
                // changing a dictionary inside its own foreach would throw.
                List<string> list = new List<string>();
                foreach (KeyValuePair<string, AppCallInfo> value in callInfoTable)
                {
                    list.Add(value.Key);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // Passes null as the second argument of EndCall for every call.
                    EndCall(list[i], null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PhoneDeinitialize()
        {
            if (sipEngine != null)
            {
                // The field is set to null so a second call does nothing, but sipEngine is
                // null afterwards.
                sipEngine.Dispose();
                sipEngine = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool checkCallExists(string address)
        {
            if (callInfoTable == null)
            {
                return false;
            }
            // Reduces a URI to its user part when a colon comes before the "@". For example,
            // "sip:1001@host" becomes "1001"; an address without that shape is compared unchanged.
            int num = address.IndexOf(":");
            int num2 = address.IndexOf("@");
            if (num >= 0 && num2 > 0 && num2 > num)
            {
                address = address.Substring(num + 1, num2 - num - 1);
            }
            string text = "";
            foreach (KeyValuePair<string, AppCallInfo> item in callInfoTable)
            {
                string call_key = item.Value.remote_info;
                int num3 = call_key.IndexOf(":");
                int num4 = call_key.IndexOf("@");
                if (num3 >= 0 && num4 > 0 && num4 > num3)
                {
                    call_key = call_key.Substring(num3 + 1, num4 - num3 - 1);
                }
                // Matching is by substring in either direction, so "1001" also matches "11001". A
                // match counts as an existing call only when the engine also confirms it.
                if ((call_key.Contains(address) || address.Contains(call_key)) && sipEngine.VerifyCallExistence(address))
                {
                    return true;
                }
                // A match the engine does not confirm is remembered as stale. Only the last such
                // key is removed after the loop, and the method then returns false.
                if (call_key.Contains(address) || address.Contains(call_key))
                {
                    text = item.Key;
                }
            }
            if (!string.IsNullOrEmpty(text))
            {
                callInfoTable.Remove(text);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addNewCallInitEntry(string newAddress, Contact newContact)
        {
            ContactExtractor contactExtractor = new ContactExtractor(newAddress);
            // An existing entry for the same Ident is replaced, so the newest contact wins.
            if (mdict_CallContactTable.ContainsKey(contactExtractor.Ident))
            {
                mdict_CallContactTable.Remove(contactExtractor.Ident);
            }
            mdict_CallContactTable.Add(contactExtractor.Ident, newContact);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MakeCall(string callNumber, bool withVideo, int acc_id = 0, bool addToConference = false, int destInd = -1, bool suspendRing = false)
        {
            // Calls made while no account is logged in are ignored without notice.
            if (!IsLoggedIn)
            {
                return;
            }
            callNumber = SipPhone.Common.Utils.Converter.SafeTrim(callNumber);
            if (string.IsNullOrEmpty(callNumber))
            {
                return;
            }
            bool isCall = false;
            // In monitor mode the duplicate-call check is skipped and a call is always placed.
            if (!m_is_monitor_mode)
            {
                isCall = checkCallExists(callNumber);
            }
            if (!isCall)
            {
                // The address is recorded as the last call address before the engine is asked to
                // dial.
                AppConf.SetLastCallAddress(callNumber);
                sipEngine.suspendRing = suspendRing;
                if (callNumber.IndexOf("@") >= 0)
                {
                    // The final flag is true only for account 1 while account monitor mode is on.
                    sipEngine.MakeCall(callNumber, withVideo, addToConference, -1, acc_id, acc_id == 1 && is_account_monitor_mode);
                    return;
                }
                int d = destInd;
                if (destInd == -1)
                {
                    d = getDestIndex(acc_id, callNumber);
                }
                sipEngine.MakeCall(callNumber, withVideo, addToConference, d, acc_id, acc_id == 1 && is_account_monitor_mode);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDoNotDisturb(bool flag)
        {
            sipEngine.SetDoNotDisturb(flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndConfCall()
        {
            // Ends each call id listed in conf_call_ids, passing null as the second argument of
            // EndCall.
            foreach (string call_key in conf_call_ids)
            {
                EndCall(call_key, null);
            }
        }

        #endregion Chat Messaging With Real Time Enabled
    }

    #endregion App Center Class
}
