/*
 * Covers login and startup, data folders, call and voicemail history, presence and video for the
 * phone's central object. Login marks account slot 0 as trying, prepares databases and settings,
 * configures the on-net and off-net accounts and starts the SIP stack, adding both accounts only
 * if the stack starts. Call-state and voicemail updates fill a HistoryDataItem and hand it to the
 * history view on that view's form thread. Presence lines and video events take the same route to
 * their views. Video events reach only the registered views whose InterfaceType matches the event.
 * Camera preview start, stop and change each run on a new named thread so the caller does not
 * wait.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using SipEngine;
using SipPhone.App.Enums;
using SipPhone.App.Interfaces;
using SipPhone.App.DataTypes;
using SipPhone.Common.Logger;
using SipPhone.Common.Enumerations;

using SipPhone.Common.Chat;
using SipPhone.Common.DataTypes;
using SipPhone.Common.History;
using SipPhone.Common.Contacts;
using SipPhone.Common.Interfaces;

namespace SipPhone.App
{
    public partial class AppCenter : IDisposable
    {
        #region Application Login and Shutdown

        /// <summary>
        /// Returns the InitStack result, which is compared with PJ_SUCCESS. On failure slot 0
        /// becomes unauthorized and no accounts are added. On success, any existing accounts are
        /// removed first, so a repeated login does not leave older accounts next to the new pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int LoginWebAPI(string app_instance)
        {
            int loginAcc = 0;

            // The status is set before any setup runs, so readers of appAccInfo[0] see a login in
            // progress; in this method it is overwritten only on failure.
            appAccInfo[loginAcc].status = pjsip_status_code.PJSIP_SC_TRYING;

            // Setup Database Processes:
            InitializeDBs();

            appConfObj.ReadAppData();

            // Both accounts register as this program instance, which the registrar reports back to every
            // client of the account.
            setAppInstance(app_instance);
            setAppInstanceOffnet(app_instance);

            // Both accounts are passed by ref, so setAccConfig works on the fields themselves
            // before AddAccount reads them.
            setAccConfig(ref m_AppUserAccount_Onnet);
            setAccConfig(ref m_AppUserAccount_Offnet);

            // The InitStack result decides both the status and whether accounts are registered,
            // but WriteUserCommentToPhone runs in either case.
            int ret = sipEngine.InitStack();
            WriteUserCommentToPhone();

            if (ret != PJ_SUCCESS)
            {
                appAccInfo[loginAcc].status = pjsip_status_code.PJSIP_SC_UNAUTHORIZED;
            }
            else
            {
                RemoveAllAccounts();
                AddAccount(ref m_AppUserAccount_Onnet);
                AddAccount(ref m_AppUserAccount_Offnet);
                // Uses the literal slot 0, the same index as loginAcc.
                SaveUserData(0);
                testData();
            }
            return ret;
        }
        /// <summary>
        /// Passes the folder to ClassPhone first and then keeps a copy on this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppFolder(string newAppFolder)
        {
            ClassPhone.setAppFolder(newAppFolder);
            this.appFolder = newAppFolder;
        }
        /// <summary>
        /// Stores the path and then tries to create it; CreateDirectory does nothing if the folder
        /// already exists. Any exception is swallowed, so ClassPhone still receives the path even
        /// when it could not be created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDataFolder(string newDataFolder)
        {
            this.dataFolder = newDataFolder;
            try
            {
                Directory.CreateDirectory(newDataFolder);
            }
            catch
            { }
            ClassPhone.setDataFolder(newDataFolder);
        }
        /// <summary>
        /// Same store, create and forward pattern as setDataFolder, for the main data folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setMainDataFolder(string newMainDataFolder)
        {
            this.mainDataFolder = newMainDataFolder;
            try
            {
                Directory.CreateDirectory(newMainDataFolder);
            }
            catch
            { }
            ClassPhone.setMainDataFolder(newMainDataFolder);
        }
        /// <summary>
        /// Same store, create and forward pattern as setDataFolder, for the log folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setLogDataFolder(string newLogDataFolder)
        {
            this.logDataFolder = newLogDataFolder;
            try
            {
                Directory.CreateDirectory(newLogDataFolder);
            }
            catch
            { }
            ClassPhone.setLogDataFolder(newLogDataFolder);
        }
        /// <summary>
        /// The setter calls UseVideoMessage on every assignment, even when the value is unchanged.
        /// When true, updateHistoryCallState types recorded calls that are not missed as
        /// CtRecording.
        /// </summary>
        public bool IsTMeeting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isTMeeting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isTMeeting = value;
                UseVideoMessage();
            }
        }



        /// <summary>
        /// Dispose class instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            PhoneDeinitialize();
        }
        #endregion

        #region Conference - History Assignments - Listener

        /// <summary>
        /// Both history update methods dereference this view without a null check, so it must be
        /// set before any call or voicemail update reaches them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setConnectHistory(IViewHistory newHistory)
        {
            m_viewCtHistory = newHistory;
        }
        /// <summary>
        /// Called on each call-state change and rewrites the call's history entry each time. The
        /// type is chosen in steps: recording, a provisional missed or not-answered value, then
        /// received or dialed once the call connects. Only the update for an ended call reaches the
        /// view. Example: an incoming call is first marked CtCallMissed; a later confirmed,
        /// non-auto-answered update changes it to CtCallRecieved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateHistoryCallState(ref AppCallInfo newACI)
        {
            HistoryDataItem currHI;

            if (historyEngine == null)
                return;

            // update our data into current history item 
            currHI = newACI.currState.historyEntry;
            // Parses the remote party into Ident, Domain and IsInt, which fill the address fields
            // below.
            ContactExtractor ce = new ContactExtractor(newACI.remote_info);

            currHI.Contact = newACI.contact;
            currHI.Id = newACI.call_id;
            // Address and Domain can be set before you know the contact of maybe you dont have one
            currHI.Address = ce.Ident;
            currHI.Domain = ce.Domain;
            currHI.AddressInt = ce.IsInt;

            // Read from the contact just assigned, so newACI.contact must be non-null here.
            currHI.DisplayName = currHI.Contact.DisplayName;
            currHI.ContactID = currHI.Contact.Id;
            // True for a call that was never in a conference, or for the first call in one. It is
            // stored in Custom1 as the text "True" or "False".
            bool bFirstCIC = (!newACI.currState.WasInConference) || (newACI.currState.WasInConference && newACI.currState.FirstInConference);
            currHI.Custom1 = bFirstCIC.ToString();
            // Year > 1000 is the test that Connect_time was set; the default DateTime has year 1,
            // so a call that never connected gets zero. Example: connected at 10:00:00 and updated
            // at 10:02:30 gives 2:30. The value is recomputed on each update, so the one at end of
            // call is what the view receives.
            currHI.Duration = newACI.Connect_time.Year > 1000 ? DateTime.Now - newACI.Connect_time : TimeSpan.Zero;

            if (newACI.rec != null)
            {
                // Copies the recorder's duration by its tick count.
                currHI.RecDuration = new TimeSpan(newACI.rec.Duration.Ticks);
                currHI.RecIsVideo = newACI.rec.IsVideo;
                currHI.RecFilename = newACI.rec.FileName;
                // In T-meeting mode a recorded call that is not missed becomes CtRecording. The
                // connect step below can still replace this with received or dialed.
                if (isTMeeting && currHI.CallType != CallTypeE.CtCallMissed)
                {
                    currHI.CallType = CallTypeE.CtRecording;
                }
            }

            // Provisional type until the call connects: incoming becomes missed, outgoing becomes
            // not answered.
            if (currHI.CallType == CallTypeE.CtNotSpecified)
            {
                if (newACI.currState.IsIncoming)
                {
                    currHI.CallType = CallTypeE.CtCallMissed;
                }
                else
                {
                    currHI.CallType = CallTypeE.CtCallNotAnswered;
                }
            }

            // A connecting or confirmed call replaces the provisional type. An auto-answered call
            // keeps its earlier type, so an auto-answered incoming call stays CtCallMissed.
            if (newACI.currState.IsConnecting || newACI.currState.IsConfirmed)
            {
                if (!newACI.currState.IsAutoAnswered)
                {
                    if (newACI.currState.IsIncoming)
                    {
                        currHI.CallType = CallTypeE.CtCallRecieved;
                    }
                    else
                    {
                        currHI.CallType = CallTypeE.CtCallDialed;
                    }
                }
            }

            // Calls that have not ended stop here; their entry is updated, but the view and the
            // missed-call flag are not touched.
            if (!newACI.currState.IsEnded)
                return;

            // The recorder field is cleared once the recording is marked for destruction.
            // CtRecording is applied again here because the connect step above may have replaced
            // it.
            if (newACI.rec != null && newACI.rec.Destroy)
            {
                recorder = null;
                if (isTMeeting && currHI.CallType != CallTypeE.CtCallMissed)
                {
                    currHI.CallType = CallTypeE.CtRecording;
                }
            }

            // Do not log official voicemail system ...
            if ((currHI.CallType == CallTypeE.CtCallMissed) &&
                newACI.currState.IsAutoAnswered &&
                newACI.needAction.reject)
            {

                return;
            }


            // __ __ __ __ __ __ __ __ __ __ __
            // send changes to the listener ...

            if (currHI.CallType == CallTypeE.CtCallMissed)
            {
                // Raises the missed-call flag in the app settings before the view is updated.
                appConfObj.SetHistoryMissedCall(true);
            }
            // UpdateHistory must run on the form's thread. Invoke is synchronous, so this thread
            // waits until the form has handled the item.
            if (m_viewCtHistory.TheStatusForm.InvokeRequired)
            {
                m_viewCtHistory.TheStatusForm.Invoke(
                   ((Action<HistoryDataItem>)
                    (m_viewCtHistory.UpdateHistory)),
                    currHI);
            }
            else
            {
                m_viewCtHistory.UpdateHistory(currHI);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string joinPartsIntoUri(string displayName, string ident, string server)
        {
            string sipUri = "";

            // displaying name
            if (!String.IsNullOrEmpty(displayName))
                sipUri = "\"" + displayName + "\" ";

            // indentifier
            if (!String.IsNullOrEmpty(ident))
                sipUri += "<sip:" + ident;
            else
                sipUri += @"<";

            // server
            if (String.IsNullOrEmpty(server))
            {
                if (userData.Server.Count > 0)
                    sipUri += "@" + userData.Server[0].Server + ">";
                else
                    sipUri += ">";
            }
            else
                sipUri += "@" + server + ">";

            return sipUri;
        }


        // searches the voicemail list, then the contacts, otherwise creates an unknown contact
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Contact getVoicemailInitiationContact(ContactExtractor ce)
        {
            Contact vmiContact = null;
            // search into History
            if (vmiContact == null)
            {
                if ((voicemailEngine != null) && voicemailEngine is IContactFinder)
                {
                    IContactFinder cfinder;
                    cfinder = voicemailEngine as IContactFinder;
                    if (ce.IsInt)
                        vmiContact = cfinder.getContactByInt(ce.Ident, false, "");
                    else
                        vmiContact = cfinder.getContactBySip(ce.Ident, false, "");
                }
            }

            // search into ContactList
            if (vmiContact == null)
            {
                if ((contactsEngine != null) && contactsEngine is IContactFinder)
                {
                    IContactFinder cfinder;
                    cfinder = contactsEngine as IContactFinder;
                    if (ce.IsInt)
                        vmiContact = cfinder.getContactByInt(ce.Ident, false, "");
                    else
                        vmiContact = cfinder.getContactBySip(ce.Ident, false, "");
                }
            }

            // create a new one
            if (vmiContact == null)
            {
                // The fallback contact is marked Unknown, has Id "unknown" plus the ident, and
                // uses the username as its display name.
                vmiContact = new Contact();
                vmiContact.Unknown = true;
                vmiContact.Username = ce.Username;
                vmiContact.Id = "unknown" + ce.Ident;
                vmiContact.DisplayName = vmiContact.Username;
                // The phone entry's label and type both follow IsInt: Home and etHome for a
                // number, Sip and etSip otherwise.
                ContactItemPhone cip = new ContactItemPhone(vmiContact.Id,
                    (ce.IsInt ? "Home" : "Sip"),
                    0,
                    (ce.IsInt ? EnumPhoneType.etHome : EnumPhoneType.etSip),
                    ce.Ident, true, !ce.IsInt, 0);

                vmiContact.Phones.itemAdd(cip);
            }
            return vmiContact;
        }


        // used to create/update a HistoryDataItem when a voicemail message state is received
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateHistoryVoicemail(String id, String caller_ani, String display_name, String message_type, String message_start, String duration)
        {
            CommonLogger.Debug("AppCente.History, updateHistoryVoicemail(String id, String caller_ani, String display_name, String message_type, String message_start, String duration): called", null);

            VoicemailData.MessageInfo oneCallStruct = new VoicemailData.MessageInfo(id, caller_ani, display_name, message_type, message_start, duration);


            // Runs before the read of entry 0 of the one-item table below, which is where this
            // message's stored item is taken from.
            SQLite3History.getInstance().oneCallTable_update(id);

            HistoryDataItem currHI;


            // Retrieve auto-generated new history object.
            currHI = SQLite3History.getInstance().getHistoryItemAtInd(0,EHistoryTableType.httOneItemTable);

            // Occasionally, the caller_ani is sent blank, in which case update it with the voicemail item ANI
            if (String.IsNullOrEmpty(caller_ani) && currHI != null && !String.IsNullOrEmpty(currHI.Address))
                caller_ani = currHI.Address;

            // The URI is built and then parsed again, so Ident, Domain and IsInt come from
            // ContactExtractor just as they do for calls. The empty server falls back to the
            // configured server.
            String uri = joinPartsIntoUri(display_name, caller_ani, "");
            ContactExtractor ce = new ContactExtractor(uri);
            var contact = getVoicemailInitiationContact(ce);


            // Only a new item takes its address, start, duration and id from the message. A stored
            // item keeps its own values and gets only the contact and type refreshed.
            if (currHI == null)
            {
                // Create History Object in case it does not exist.
                currHI = new HistoryDataItem();
                currHI.Address = ce.Ident;
                currHI.Domain = ce.Domain;
                currHI.AddressInt = ce.IsInt;
                currHI.DateAdded = oneCallStruct.MessageStart;
                currHI.Duration = oneCallStruct.MessageDuration;
                currHI.Id = id;
            }

            currHI.Contact = contact;
            currHI.DisplayName = contact.DisplayName;
            currHI.ContactID = contact.Id;

            // Codes "0", "1" and "2" map to new, unheard and old; anything else is CtNotSpecified.
            // A new message also makes the engine mark it unheard, using the item's Id, which
            // equals the id argument only when the item was created here.
            switch (message_type)
            {
                case "0":
                    currHI.CallType = CallTypeE.CtVoicemailNew;
                    sipEngine.sendVoicemailSetAsUnheard(currHI.Id);
                    break;
                case "1":
                    currHI.CallType = CallTypeE.CtVoicemailUnheard;
                    break;
                case "2":
                    currHI.CallType = CallTypeE.CtVoicemailOld;
                    break;
                default:
                    currHI.CallType = CallTypeE.CtNotSpecified;
                    break;
            }

            // __ __ __ __ __ __ __ __ __ __ __
            // send changes to the listener ...

            if (m_viewCtHistory.TheStatusForm.InvokeRequired)
            {
                m_viewCtHistory.TheStatusForm.Invoke(
                   ((Action<HistoryDataItem>)
                    (m_viewCtHistory.UpdateHistory)),
                    currHI);
            }
            else
            {
                m_viewCtHistory.UpdateHistory(currHI);
            }
            // __ __ __ __ __ __ __ __ __ __ __
            CommonLogger.Debug("AppCente.History, updateHistoryVoicemail(String id, String caller_ani, String display_name, String message_type, String message_start, String duration): finished", null);
        }


        // used to create/update a new HistoryDataItem Item
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateHistorySMS(ref ChatMessage newCMI)
        {
            if (historyEngine == null)
                return;

            HistoryDataItem currHI;

            // --
            currHI = new HistoryDataItem();
            currHI.Details = "This is an SMS event, HistoryDataItem type must be more generic or you need more entries in historyengine";

            historyEngine.itemAddOrUpdate(currHI);
        }


        // used to create/update a new HistoryDataItem Item when a login event occurs
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateHistoryLogin()
        {
            if (historyEngine == null)
                return;

            HistoryDataItem currHI;

            // --
            currHI = new HistoryDataItem();
            currHI.Details = "Login event has been triggerd, HistoryDataItem type must be more generic or you need more entries in historyengine";

            historyEngine.itemAddOrUpdate(currHI);
        }


        /// <summary>
        /// Asks the history engine to update its database; it does nothing when no engine exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshCallHistory()
        {
            if (historyEngine == null)
                return;

            historyEngine.UpdateDataBase();
        }

        #endregion

        #region Presence Listener
        /// <summary>
        /// The stored view is read by onRxStateDelegate for each incoming presence line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setPresenceListener(IViewPresence newPresence)
        {
            m_viewCtPresence = newPresence;
        }
        /// <summary>
        /// Null or empty lines are dropped. With no view or no presence form, the method only logs.
        /// Errors from the cross-thread Invoke are logged as warnings and swallowed, but the direct
        /// call on the form thread is not wrapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onRxStateDelegate(string msgBuf)
        {
            CommonLogger.Debug("AppCente.Presence, onRxStateDelegate(String msgBuf): called", null);

            if (String.IsNullOrEmpty(msgBuf))
                return;

            if (m_viewCtPresence != null)
            {
                // A local copy keeps the same view between the null checks and the call, even if
                // setPresenceListener replaces the field meanwhile.
                IViewPresence connectPresenceLocal = m_viewCtPresence;
                if (connectPresenceLocal.ThePresenceForm != null)
                {
                    if (connectPresenceLocal.ThePresenceForm.InvokeRequired)
                    {
                        try
                        {
                            connectPresenceLocal.ThePresenceForm.Invoke(
                                ((Action<String>)
                              (connectPresenceLocal.GetOnNewPresenceLine)),
                                msgBuf);
                        }
                        catch (Exception ex)
                        {
                            CommonLogger.Warn("AppCente.Presence, onRxStateDelegate(String msgBuf): invoking presenceForm error", ex);
                      }
                    }
                    else
                    {
                        connectPresenceLocal.GetOnNewPresenceLine(msgBuf);
                    }
                }
            }

            CommonLogger.Debug("AppCente.Presence, onRxStateDelegate(String msgBuf): finished", null);
        }
        /// <summary>
        /// Passes the account id straight to the engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sendSubscribe(int acc_id)
        {
            sipEngine.sendSubscribe(acc_id);
        }
        #endregion
        #region ConnectVideo Listener

        /// <summary>
        /// Duplicates are ignored, so each view is notified at most once per event by the fan-out
        /// loops below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addConnectVideoListener(IViewConnectVideo newConnectVideo)
        {
            if (!connectVideoViews.Contains(newConnectVideo))
                connectVideoViews.Add(newConnectVideo);
        }
        /// <summary>
        /// Removing a view that is not registered does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void removeConnectVideoListener(IViewConnectVideo newConnectVideo)
        {
            if (connectVideoViews.Contains(newConnectVideo))
                connectVideoViews.Remove(newConnectVideo);
        }
        /// <summary>
        /// The engine call runs on its own named thread, and the caller does not wait for it. This
        /// does nothing when there is no engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartLocalCameraPreview()
        {
            if (sipEngine != null)
            {
                Thread thr = new Thread(sipEngine.StartVideoPreview);
                thr.Name = "START_LOCAL_CAMERA_PREVIEW";
                thr.Start();
            }
        }
        /// <summary>
        /// Same detached-thread pattern as StartLocalCameraPreview, for stopping the preview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopLocalCameraPreview()
        {
            if (sipEngine != null)
            {
                Thread thr = new Thread(sipEngine.StopVideoPreview);
                thr.Name = "STOP_LOCAL_CAMERA_PREVIEW";
                thr.Start();
            }
        }
        /// <summary>
        /// Does nothing when the requested camera is already the engine's current one; otherwise
        /// the change runs on a new thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeLocalCameraPreview(int newWebcamID)
        {
            if (newWebcamID == sipEngine.GetWebcamID())
            {
                return;
            }
            ChangeLocalCameraPreviewCallThread(newWebcamID);
        }
        /// <summary>
        /// Reapplies the current camera id without the equality check, so the preview is restarted
        /// even when the camera is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeLocalCameraPreview()
        {
            ChangeLocalCameraPreviewCallThread(sipEngine.GetWebcamID());
        }
        /// <summary>
        /// The id is boxed for Thread.Start(object) and unboxed by ChangeLocalCameraPreviewTHREAD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeLocalCameraPreviewCallThread(int newWebcamID)
        {
            ParameterizedThreadStart thrd = ChangeLocalCameraPreviewTHREAD;

            Thread thr = new Thread(thrd);
            thr.Name = "CHANGE_LOCAL_CAMERA_PREVIEW";
            thr.Start(newWebcamID);
        }
        /// <summary>
        /// Ignores a missing engine or an argument that is not a boxed int. When logged in it stops
        /// the preview, saves the id and starts the preview with the new camera, in that order.
        /// Otherwise it only saves the id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ChangeLocalCameraPreviewTHREAD(Object arg)
        {
            if (sipEngine == null)
                return;

            if (arg == null || !(arg is int))
                return;

            int newWebcamID = (int)arg;
            if (IsLoggedIn)
            {
                sipEngine.StopVideoPreview();
                appConfObj.SetWebcamID(newWebcamID);
                sipEngine.StartVideoPreview(newWebcamID, false);
            }
            else
                appConfObj.SetWebcamID(newWebcamID);

        }

        /// <summary>
        /// Forwards to LocalCameraPreviewConfigChanged, with the signature of a handle callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalCameraPreviewConfigChangedDelegate(IntPtr prevHandle)
        {
            LocalCameraPreviewConfigChanged(prevHandle);
        }

        /// <summary>
        /// Notifies views whose InterfaceType is vitNone or vitPreview and that have a video form,
        /// on that form's thread. vitCall views are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalCameraPreviewConfigChanged(IntPtr prevHandle)
        {
            CommonLogger.Debug("AppCente.ConnectVideo, LocalCameraPreviewConfigChanged(System.IntPtr prevHandle): called", null);

            EnumVidInterfaceType ivType;

            foreach (IViewConnectVideo viofm in connectVideoViews)
            {
                ivType = viofm.InterfaceType;
                if (ivType == EnumVidInterfaceType.vitNone ||
                    ivType == EnumVidInterfaceType.vitPreview)
                {
                    if (viofm.TheVideoForm != null)
                    {
                        if (viofm.TheVideoForm.InvokeRequired)
                        {
                            viofm.TheVideoForm.Invoke(
                             ((Action<IntPtr>)
                              (viofm.LocalCameraPreviewConfigChanged)),
                              prevHandle);
                        }
                        else
                        {
                            viofm.LocalCameraPreviewConfigChanged(prevHandle);
                        }
                    }
                }
            }

            CommonLogger.Debug("AppCente.ConnectVideo, LocalCameraPreviewConfigChanged(System.IntPtr prevHandle): finished", null);
        }


        /// <summary>
        /// Forwards to LocalCameraPreviewInActiveCallChanged, with the signature of a handle
        /// callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalCameraPreviewInActiveCallChangedDelegate(IntPtr prevHandle)
        {
            LocalCameraPreviewInActiveCallChanged(prevHandle);
        }

        /// <summary>
        /// Same fan-out as LocalCameraPreviewConfigChanged, but it calls each view's in-active-call
        /// handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalCameraPreviewInActiveCallChanged(IntPtr prevHandle)
        {
            CommonLogger.Debug("AppCente.ConnectVideo, LocalCameraPreviewInActiveCallChanged(System.IntPtr prevHandle): called", null);

            EnumVidInterfaceType ivType;


            foreach (IViewConnectVideo viofm in connectVideoViews)
            {
                ivType = viofm.InterfaceType;
                if (ivType == EnumVidInterfaceType.vitNone ||
                    ivType == EnumVidInterfaceType.vitPreview)
                {
                    if (viofm.TheVideoForm != null)
                    {
                        if (viofm.TheVideoForm.InvokeRequired)
                        {
                            viofm.TheVideoForm.Invoke(
                             ((Action<IntPtr>)
                              (viofm.LocalCameraPreviewInActiveCallChanged)),
                              prevHandle);
                        }
                        else
                        {
                            viofm.LocalCameraPreviewInActiveCallChanged(prevHandle);
                        }
                    }
                }
            }

            CommonLogger.Debug("AppCente.ConnectVideo, LocalCameraPreviewInActiveCallChanged(System.IntPtr prevHandle): finished", null);
        }

        /// <summary>
        /// vidList must be non-null, since its Count is logged first. Events for a call id not in
        /// callInfoTable are dropped. Otherwise the call info and handles are packed into a
        /// ConnectVideoData and the views are notified at once on this thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectVideoDelegate(String call_id, IntPtr vidHandle, IntPtr prevHandle, List<IntPtr> vidList)
        {
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): called", null);
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): vidListCount: " + vidList.Count.ToString(), null);
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): vidHandle: " + vidHandle.ToString() + ", prevHandle: " + prevHandle.ToString() + ", vidList: ", null);
            foreach (IntPtr integer in vidList)
                CommonLogger.Debug(integer.ToString(), null);

            if (!callInfoTable.ContainsKey(call_id))
            {
                return;
            }

            AppCallInfo currACI = callInfoTable[call_id];
            ConnectVideoData connVD = new ConnectVideoData();
            connVD.callInfo = currACI;
            connVD.vidPtr = vidHandle;
            connVD.prevPtr = prevHandle;
            connVD.vidList = vidList;
            ConnectVideoNotify(connVD);
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): finished", null);
        }


        /// <summary>
        /// Packs the same ConnectVideoData as ConnectVideoDelegate, but enqueues it as a vidConnect
        /// request on callStateQueue and then drains the queue. The video connect is therefore
        /// handled in queue order with the pending call-state requests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectVideoDelegateEnqueue(String call_id, IntPtr vidHandle, IntPtr prevHandle, List<IntPtr> vidList)
        {
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): called", null);
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): vidListCount: " + vidList.Count.ToString(), null);
            CommonLogger.Debug("AppCente.ConnectVideo, ConnectVideoDelegate(...): vidHandle: " + vidHandle.ToString() + ", prevHandle: " + prevHandle.ToString() + ", vidList: ", null);
            foreach (IntPtr integer in vidList)
                CommonLogger.Debug(integer.ToString(), null);

            if (!callInfoTable.ContainsKey(call_id))
            {
                return;
            }

            AppCallInfo currACI = callInfoTable[call_id];
            ConnectVideoData connVD = new ConnectVideoData();
            connVD.callInfo = currACI;
            connVD.vidPtr = vidHandle;
            connVD.prevPtr = prevHandle;
            connVD.vidList = vidList;

            callStateQueue.Enqueue(new CallStateQueueDef(CallStateQueueReq.vidConnect, connVD));
            dequeueCallStates(true);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkVideoConnection(ref AppCallInfo newACI)
        {
        }
        /// <summary>
        /// Returns the engine's list of video window handles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IntPtr> GetVidWinList()
        {
           return sipEngine.GetVidWinList();
        }
        /// <summary>
        /// Notifies views whose InterfaceType is vitNone or vitCall and that have a video form, on
        /// that form's thread. checkVideoConnection runs after every matching view has been
        /// notified.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConnectVideoNotify(ConnectVideoData cvd)
        {
            EnumVidInterfaceType ivType;

            foreach (IViewConnectVideo viofm in connectVideoViews)
            {
                ivType = viofm.InterfaceType;
                if (ivType == EnumVidInterfaceType.vitNone ||
                    ivType == EnumVidInterfaceType.vitCall)
                {
                    if (viofm.TheVideoForm != null)
                    {
                        if (viofm.TheVideoForm.InvokeRequired)
                        {
                            viofm.TheVideoForm.Invoke(
                              ((Action<ConnectVideoData>)
                              (viofm.ConnectVideo)),
                              cvd);
                        }
                        else
                        {
                            viofm.ConnectVideo(cvd);
                        }
                    }
                }
            }

            checkVideoConnection(ref cvd.callInfo);
        }

        /// <summary>
        /// Clears the active-video flag on the call state passed by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisconnectingVideo(ref AppCallInfo newACI)
        {
            newACI.currState.IsActiveVideo = false;
        }
        #endregion
    }
}
