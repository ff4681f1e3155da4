using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.IO;
#pragma warning disable 1591

// SipPhone.App namespace contains data structures as well as most of the important functions
// that are going to be called from the GUI (WinForms) of the app (SipPhone.GUI namespace)
namespace SipPhone.App
{
    /// <summary>
    /// This is the main communication center that controls the another module SipEngine 
    /// It contains data tables (dictionaries) of used items like: Call Info, Used threads, 
    /// Registrations, etc., It also Implements all the delegates (slots) 
    /// that serve asynchronous response calls from the SipEngine.
    /// Finally this class handles most of the application's non-Sip functionalities like: 
	/// storing and loading the application configuration data to XML, external events processing (input filtering)
    /// and sending (queuing) them to the GUI, etc.
    /// This class is used by SysTray and other GUI components to access the funtionality offered
    /// by the program.
    /// SipPhone.App.Datatypes namespace is used by this class to store and pass data.
    /// SipPhone.GUI namespace also uses this same datatypes to exchange data with the App module (this namespace)
    /// </summary>
    public partial class AppCenter : IDisposable
    {
        // This function ends call by ID, if cannot find the ID, tries to end the current call, else ends everything.
        // Current call means a call that is currently ringing or currently being dialed, in that case we don't have id, we only have the
        // call object - AppCallInfo
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EndCall(string call_id, DataTypes.AppCallInfo currCallInfo = null)
        {
            // The lookup falls back to currCallInfo when the id is unknown, and if both miss only
            // the ringing is stopped, so nothing is ended by id.
            DataTypes.AppCallInfo tempAci = null;

            // TryGetValue already leaves tempAci null on a miss; the explicit reset keeps the
            // fallback below independent of that. A call with no id yet is not looked up.
            if (call_id == null || !CiTable.TryGetValue(call_id, out tempAci))
                tempAci = null;

            if (tempAci == null)
                tempAci = currCallInfo;

            if (tempAci != null)
            {
                // Both branches queue the same disconnected snapshot and end the call; a
                // conference member is first taken out of the conference with ConfRemCall so the
                // remaining members keep talking.
                if (tempAci.currState.IsInConference == false)
                {
                    // Clearing IsRemoteEnded before the copy marks this disconnect as local in the
                    // snapshot the GUI receives.
                    tempAci.currState.IsRemoteEnded = false;
                    // A copy is queued instead of tempAci itself, so overwriting state and status
                    // here never changes the live entry held in CiTable.
                    DataTypes.AppCallInfo temp = new DataTypes.AppCallInfo();
                    tempAci.CopyTo(ref temp);
                    // This should disconnect the call completely with specified id, here are marked everything related to just specified call
                    temp.state = Enums.pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
                    // Status 200 with "Call ended" lets the GUI show a normal local hang-up rather
                    // than an error reason.
                    temp.last_status = 200;
                    temp.last_status_text = "Call ended";
                    // The disconnected state is queued before the engine is told to end the call,
                    // so the GUI sees this entry first.
                    CallStateDelegateQueued(temp);
                    sipEngine.EndCall(tempAci.id);
                }
                else
                {
                    ConfRemCall(call_id);
                    tempAci.currState.IsRemoteEnded = false;
                    DataTypes.AppCallInfo temp = new DataTypes.AppCallInfo();
                    tempAci.CopyTo(ref temp);
                    // This should disconnect the call completely with specified id, here are marked everything related to just specified call
                    temp.state = Enums.pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
                    temp.last_status = 200;
                    temp.last_status_text = "Call ended";
                    CallStateDelegateQueued(temp);
                    sipEngine.EndCall(tempAci.id);
                }
                // When this flag is set, the Red and H263P codec priorities are changed again each
                // time a call ends.
                if (isTMeeting == true)
                {
                    AppConf.ChangeRedCodecPriority(true);
                    AppConf.ChangeH263PCodecPriority(true);
                }
            }
            else
            {
                // Suppose that if the program wants to end a call that is not currently registered in our table - dictionary CiTable
                // We are currently ringing, so we are trying to end the current call - There can be only one ringing call at one moment, and the ringing call at the same time to be a current call
                // So this is only for an active ringing call and it should stop it
                sipEngine.RingStop();
            }
        }

        // This can mute a call (place it on hold) SIP Hold
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CallHold(string call_id)
        {
            DataTypes.AppCallInfo aci;
            if (CiTable.TryGetValue(call_id, out aci) == true)
                sipEngine.Hold(aci.id);
        }

        // This can mute a call SIP UnHold
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CallUnHold(string call_id)
        {
            DataTypes.AppCallInfo aci;
            if (CiTable.TryGetValue(call_id, out aci) == true)
                sipEngine.UnHold(aci.id);
        }

        // This answers an incoming call, typically involved in ringing and waiting for ansewer - with Call Info object
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void answerCall(DataTypes.AppCallInfo aci, bool withVideo)
        {
            // A null call info is treated as the ringing call that has no table entry yet, so the
            // ring is stopped instead of answering.
            if (aci != null)
            {
                // IsVideoAllowed is stored before answering so later video decisions for this call
                // follow the answer choice.
                aci.currState.IsVideoAllowed = withVideo;
                sipEngine.AnswerCall(aci.id, withVideo, aci.currState.IsAutoAnswered);
            }
            else
                sipEngine.RingStop();
        }

        // This answers an incoming call, typically involved in ringing and waiting for ansewer - with Call ID
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void answerCall(string call_id, bool withVideo)
        {
            DataTypes.AppCallInfo aci;
            // A null id is checked first because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key.
            if (call_id != null && CiTable.TryGetValue(call_id, out aci) == true)
                answerCall(aci, withVideo);
            else
                sipEngine.RingStop();
        }

        /// <summary>
        /// Each time a remote UA issues a new INVITE to understand how to receive media, the local UA can respond with the
        /// SDP of the calls already present and which are on hold (the previously put on hold m-lines).
        /// In this case addCondition_AnswerCallWhenAllAreOnHold method will perfom the processing of incoming INVITE requests,
        /// while the GUI checks for the condition to be met (to have at least 1 active call and to see all other calls on hold)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void answerCallConditionally(string call_id, bool withVideo)
        {
            // With this flag set, the answer is deferred: all other calls are held, and a
            // condition is registered that answers once all are on hold.
            if (holdOthersBeforeAnswer == true)
            {
                Console.WriteLine("Ading conditional request for answerCall");
                // Holding must be requested before the condition is added, so the condition waits
                // on holds that are already under way.
                HoldAllButOne(call_id);
                addCondition_AnswerCallWhenAllAreOnHold(call_id, withVideo);
            }
            else 
                answerCall(call_id, withVideo);
        }

        // This does a SIP-Refer - Call to another number from the contact list or arbitrary number
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void forwardCall(string call_id, string callNumber, int acc_id = 0, int destIndex = -1)
        {
            // Nothing is forwarded without a table, an engine or a target number; an unknown call
            // id also does nothing.
            if (CiTable == null || sipEngine == null || string.IsNullOrEmpty(callNumber))
                return;
            DataTypes.AppCallInfo aci;
            if (CiTable.TryGetValue(call_id, out aci))
            {
                // A target containing "@" is a full address and is passed with destination index
                // -1, so no destination lookup is done.
                if (callNumber.IndexOf("@") >= 0)
                {
                    // Combined forms allowed here, i.e. account_xxx@host/user
                    sipEngine.ForwardCall(aci.id, callNumber, acc_id, -1);// Forward in different account.
                }
                else
                {
                    int finalDestIndex = destIndex;
                    // A destIndex of -1 means the caller has none, so it is looked up from the
                    // account and number.
                    if (destIndex == -1)
                        finalDestIndex = getDestIndex(acc_id, callNumber);
                    sipEngine.ForwardCall(aci.id, callNumber, acc_id, finalDestIndex);
                }
            }
        }
        /// <summary>
        /// Sends one key tone on a call; the char is cast to sbyte, so only single-byte characters
        /// such as 0-9, * and # keep their value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void sendDTMF(string call_id, char symbol)
        {
            if (CiTable == null || sipEngine == null)
                return;
            DataTypes.AppCallInfo aci;
            if (CiTable.TryGetValue(call_id, out aci))
                sipEngine.SendDTMF((sbyte)symbol, aci.id);
        }

        #region START VIDEO

        // This is called via gui in form Call when Start Video button is pressed
        // to accept/start a video in the media stream for each call
        // In this request we will send the need for video to the remote side first making it with a new Re-INVITE
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void requestStartVideo(string call_id)
        {
            DataTypes.AppCallInfo aci = null;

            // IsVideoAllowed is set only for a call found in the table, and before the engine
            // starts video, so the call state already permits video when the engine reports back.
            if (CiTable.TryGetValue(call_id, out aci) == true)
            {
                aci.currState.IsVideoAllowed = true;
                sipEngine.StartVideoTransmition(aci.id);
            }
        }
        #endregion

        #region STOP VIDEO
        // Same as START
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void requestStopVideo(string call_id)
        {
            DataTypes.AppCallInfo aci = null;

            // IsVideoAllowed is cleared before stopping, so a later state update does not restart
            // video for this call.
            if (CiTable.TryGetValue(call_id, out aci) == true)
            {
                aci.currState.IsVideoAllowed = false;
                sipEngine.StopVideo(aci.id, aci.call_id, false);
            }
        }
        #endregion

        #region VOICEMAIL MANAGEMENT
        // Sends a Voicemail delete request with the Voicemail ID
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendDeleteVoicemail(string mess_id)
        {
            // The id is passed to the engine unchecked.
            sipEngine.sendVoicemailDelete(mess_id);
        }
        #endregion

        #region PAUSE LOCAL VIDEO

        // This can Pause local video - just stopping the transmission side
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PauseOrResumeLocalVideo(string call_id, bool paused)
        {
            if (sipEngine == null)
                return;
            DataTypes.AppCallInfo aci;
            // An empty or unknown id still pauses or resumes transmission, with the incoming flag
            // taken as false.
            if (!string.IsNullOrEmpty(call_id) && CiTable.TryGetValue(call_id, out aci))
                sipEngine.PauseOrResumeLocalVideoTransmit(paused, aci.currState.IsIncoming);
            else
                sipEngine.PauseOrResumeLocalVideoTransmit(paused, false);
        }
        #endregion

        #region CONFERENCE BITS
        /// <summary>
        /// Marks the call as on hold, so video is no longer allowed for it
        /// </summary>
        /// <param name="call_id"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void NoticeHold(string call_id)
        {
            // Only the flag is changed; the engine is not called and no hold is sent.
            DataTypes.AppCallInfo aci;
            if (CiTable.TryGetValue(call_id, out aci) == true)
                aci.currState.IsVideoAllowed = false;
        }
        #endregion

        #region CONFERENCE BITS
        /// <summary>
        /// This is called on startup of the dialog for merging conference
        /// and also called by new call created event while merging conference so that new 
        /// calls are also held prior to adding them in the current conference
        /// This functionality is called more than once only when the new coming call is accepted while the merging conference dialog is active.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HoldActiveCalls()
        {
            // Only confirmed calls that neither side has held are put on hold, so repeated calls
            // to this method do not hold a call twice.
            foreach (KeyValuePair<string, DataTypes.AppCallInfo> kvp in CiTable)
            {
                DataTypes.AppCallInfo aci = kvp.Value;
                if (aci.currState.IsConfirmed == true &&
                    aci.currState.IsLocalHold == false &&
                    aci.currState.IsRemoteHold == false)
                    CallHold(aci.call_id);
            }
        }
        #endregion

        #region VIDEO BUSY
        // Delegate for asking them we can accept video or not
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsVideoBusy()
        {
        	// When video is busy, the engine is asked to close once video is released, so every
        	// true result also queues that close.
        	bool result = sipEngine.IsVideoBusy();
            if (result)
            	sipEngine.CloseWhenVideoReleased();
            return result;            	
        }
        #endregion

        #region STATUS BUTTON

        // Section of getting System Status -- first Video Quality and fps

        // Delegate for Video Quality
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetVideoQuality()
        {
            return sipEngine.getVidQuality();
        }

        // Same for frames per second
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetVideoFPS()
        {
            return sipEngine.getVidFPS();
        }

        // Same for Bandwidth
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetVideoBandwidth()
        {
            // The engine value is formatted as a string with a " Kbps" suffix, for example 512
            // becomes "512 Kbps".
            return sipEngine.getVidBandwidthInKbps().ToString() + " Kbps";
        }

        #endregion

        #region mute, unmute
        /// <summary>
        /// Returns true when every call in the table is muted; with an empty table the count 0
        /// equals 0, so it also returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllCallsMuted()
        {
            if (sipEngine == null)
                return false;
            // Counting and comparing with Count means one unmuted call makes the result false.
            int allmutedc = 0;
            foreach (KeyValuePair<string, DataTypes.AppCallInfo> kvp in CiTable)
            {
                DataTypes.AppCallInfo aci = kvp.Value;
                if (aci.currState.IsMute == true)
                    allmutedc++;
            }
            return allmutedc == CiTable.Count;
        }
        /// <summary>
        /// Returns true when no call is muted; an empty table or a missing engine also gives true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool NoneCallMuted()
        {
            if (sipEngine == null)
                return true;
            int noneMutedC = 0;
            foreach (KeyValuePair<string, DataTypes.AppCallInfo> kvp in CiTable)
            {
                DataTypes.AppCallInfo aci = kvp.Value;
                if (aci.currState.IsMute == false)
                    noneMutedC++;
            }
            return noneMutedC == CiTable.Count;
        }
        // Mute or unmute a single call by setting its volume
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setMuteCaller(string call_id, bool muted)
        {
            // Muting is done through the call volume: 0 when muted, 100 otherwise. A Count below
            // zero never happens, so only the key check filters calls.
            if (sipEngine == null || CiTable.Count < 0 || !CiTable.ContainsKey(call_id))
                return;
            bool callActive = sipEngine.SetNewCallVolLevel(CiTable[call_id].id, muted ? 0 : 100) == PJ_SUCCESS;
            // A return value of 0 from the engine is taken as success; only then is IsMute
            // changed, so the flag never disagrees with a failed volume change.
            if (callActive)
            {
                DataTypes.AppCallInfo aci = CiTable[call_id];
                aci.currState.IsMute = muted;
                // In a T meeting, the state change is stored without notifying the GUI.
                if (!IsTMeeting)
                    callStateNotify(ref aci);
            }
        }
        /// <summary>
        /// Mutes or unmutes every call, skipping those already in the wanted state, so the engine
        /// is called only for calls that change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setMuteCaller(bool muted)
        {
            if (sipEngine == null)
                return;
            foreach (KeyValuePair<string, DataTypes.AppCallInfo> kvp in CiTable)
            {
                DataTypes.AppCallInfo aci = kvp.Value;
                if (aci.currState.IsMute != muted)
                {
                    bool callActive = sipEngine.SetNewCallVolLevel(aci.id, muted ? 0 : 100) == PJ_SUCCESS;
                    if (callActive)
                    {
                        aci.currState.IsMute = muted;
                        if (!IsTMeeting)
                            callStateNotify(ref aci);
                    }
                }
            }
        }
        #endregion

        #region Information gathering about codecs
        // This is just information getting routine (nothing set here)
        // Added this to the pre-processing function, for gathering some important information after call establishing
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GatherCodecsInformations(DataTypes.AppCallInfo newACI)
        {
            // An audio codec is read only if some audio stream is active in both directions;
            // otherwise the previous value stays.
            if (IsActiveAudio(newACI))
                newACI.SelectedAudioCodec = sipEngine.GetActiveAudioCodec(newACI.id);
            // The selected video codec is shown only while video is active
            newACI.SelectedVideoCodec = newACI.currState.IsActiveVideo ? sipEngine.GetActiveVideoCodec(newACI.id) : "NONE";
        }

        /// <summary>
        /// True only when a stream among the first media_cnt entries is audio and both sends and
        /// receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsActiveAudio(DataTypes.AppCallInfo aci)
        {
            for (int SLIndex = 0; SLIndex < aci.media_cnt; ++SLIndex)
                if (aci.media[SLIndex].type == (int)SipEngine.pjmedia_type.PJMEDIA_TYPE_AUDIO && aci.media[SLIndex].dir == (int)SipEngine.pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING)
                    return true;
            return false;
        }
        #endregion

        #region microphone, volume, dtmf and resources
        // Mutes the microphone or restores the configured microphone level
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setMuteAll(bool muted)
        {
            // The microphone is changed only while at least one call exists; unmuting restores the
            // configured level instead of a fixed value.
            if (sipEngine == null || CiTable.Count < 1)
                return;
            sipEngine.SetMicLevel(muted ? 0f : AppConf.GetMicLevel());
        }
        /// <summary>
        /// The value is passed to the engine as is; its meaning is set by the engine.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setDtmfType(int newType)
        {
            if (sipEngine == null)
                return;
            sipEngine.SetDtmfType(newType);
        }
        // Change the volume of a single call
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setCallVol(string call_id, int newVol)
        {
            // As with muting, the stored volume and GUI notify change only when the engine returns
            // 0.
            if (sipEngine == null || CiTable.Count < 0 || !CiTable.ContainsKey(call_id))
                return;
            bool callActive = sipEngine.SetNewCallVolLevel(CiTable[call_id].id, newVol) == PJ_SUCCESS;
            if (callActive)
            {
                DataTypes.AppCallInfo aci = CiTable[call_id];
                aci.currState.Volume = newVol;
                if (!IsTMeeting)
                    callStateNotify(ref aci);
            }
        }
        // Change the volume of all calls
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setCallVol(int newVol)
        {
            // Sets every call's volume; unlike the single-call form, this never notifies the GUI.
            if (sipEngine == null)
                return;
            foreach (KeyValuePair<string, DataTypes.AppCallInfo> kvp in CiTable)
            {
                DataTypes.AppCallInfo aci = kvp.Value;
                bool callActive = sipEngine.SetNewCallVolLevel(aci.id, newVol) == PJ_SUCCESS;
                if (callActive)
                    aci.currState.Volume = newVol;
            }
        }
        // Change the microphone volume of a single call
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setCallMicVol(string call_id, int newVol)
        {
            // The stored mic volume changes only after the engine accepts the level with a return
            // of 0.
            if (sipEngine == null || CiTable.Count < 0 || !CiTable.ContainsKey(call_id))
                return;
            bool callActive = sipEngine.SetNewCallMicLevel(CiTable[call_id].id, newVol) == PJ_SUCCESS;
            if (callActive)
            {
                CiTable[call_id].currState.MicVolume = newVol;
                DataTypes.AppCallInfo aci = CiTable[call_id];
                if (!IsTMeeting)
                    callStateNotify(ref aci);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PlayResource(int res_ind)
        {
            sipEngine.PlayResource(res_ind);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PlayResourceLevel(int newLevel)
        {
            sipEngine.PlayResourceLevel(newLevel);
        }
        #endregion

        #region Informing core for special app options
        /// <summary>
        /// Sets or clears the JUST_ONE_AUTO_ANSWER bit of the engine options to follow the flag,
        /// leaving other bits as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SetAppPredefinedConferenceOption()
        {
            // Leaves without a change when the object checked here or its engine is missing.
            if (instance == null || instance.sipEngine == null) return;
            if (isTMeeting)
                sipEngine.AppPredefConf |= SipEngine.EnumAppPredefConf.JUST_ONE_AUTO_ANSWER;
            else
                sipEngine.AppPredefConf &= ~SipEngine.EnumAppPredefConf.JUST_ONE_AUTO_ANSWER;
        }
        #endregion

        #region USB Alert for Incoming calls and test alert device
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartUSBAlert()
        {
            sipEngine.AlertDeviceOnRing();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopUSBAlert()
        {
            sipEngine.AlertDeviceOnRingStop();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TestAlertDevice()
        {
            sipEngine.TestAlertDevice();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ChangeSelectedAlertDevice(string description)
        {
            sipEngine.ChangeSelectedAlertDevice(description);
        }
        #endregion

        #region WINDOWS STARTUP
        /// <summary>
        /// The shortcut is named after the product in the current user's Startup folder, for
        /// example Startup\ProductName.lnk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetShortcutFullname()
        {
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup),
                System.Windows.Forms.Application.ProductName) + ".lnk";
        }

        /// <summary>
        /// Creates the startup shortcut only when none exists yet and the target file exists;
        /// returns true only when a shortcut was saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CopyShortcutToAllUsersStartupFolder(string pShortcutName)
        {
            var result = false;

            var efi_file_existing = new FileInfo(pShortcutName);
            var efi_file_in_all_user_profiles = new FileInfo(GetShortcutFullname());

            if ((!efi_file_in_all_user_profiles.Exists) 
                && (efi_file_existing.Exists))
            {
                var link_shell = new IWshRuntimeLibrary.WshShell();
                var efi_shortcut = (IWshRuntimeLibrary.IWshShortcut) link_shell.CreateShortcut(efi_file_in_all_user_profiles.FullName.ToString());

                efi_shortcut.TargetPath = pShortcutName;
                efi_shortcut.Save();

                result = true;
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool doesShortcutExistInAllUsersStartupFolder()
        {
            return System.IO.File.Exists(GetShortcutFullname());
        }

        /// <summary>
        /// Returns false when no shortcut exists or it could not be deleted; a failed delete is
        /// shown to the user and not thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RemoveShortcutFromAllUsersStartupFolder()
        {                      
            var result = false;

            // This builds the same path as GetShortcutFullname, so both must keep the same name.
            var shortcutPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup),
                System.Windows.Forms.Application.ProductName) + ".lnk";

            if (System.IO.File.Exists(shortcutPath))
            {
                try
                {
                    System.IO.File.Delete(shortcutPath);
                    result = true;
                }
                catch (Exception efi__ex)
                {
                    System.Windows.Forms.MessageBox.Show(
                        String.Format(
                            "Unable to remove this application from the Startup list.  Administrative privledges are required to perform this operation.\n\nDetails: SecurityException: {0}", efi__ex.Message),
                        "Update Startup Mode",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            return result;
        }
        #endregion
        #region WELCOME VIDEO RECS
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getRecordingFileName(string call_id, bool isVideo)
        {
            var recordingsFolder = Path.Combine(dataFolder, "Recordings");

            if (!Directory.Exists(recordingsFolder))
                Directory.CreateDirectory(recordingsFolder);

            // Video calls, and all calls when the flag is set, are recorded as .mp4; others as
            // .wav. For example id "abc" audio gives Recordings\abc.wav.
            string ext = isVideo || isTMeeting ? ".mp4" : ".wav";

            return Path.Combine(recordingsFolder, call_id + ext);
        }
        /// <summary>
        /// Returns the welcome folder, creating it if needed; any failure gives an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetWelcomeRecFolder()
        {
            try
            {
                var welcomeFolder = Path.Combine(dataFolder, "Recordings", "Welcome");

                if (!Directory.Exists(welcomeFolder))
                    Directory.CreateDirectory(welcomeFolder);
                return welcomeFolder;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Maps file names without extension to full paths of the .avi files; any failure gives
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetWelcomeRecsDict()
        {
            try
            {
                var welRecs = Directory.EnumerateFiles(GetWelcomeRecFolder(), "*.avi");
                return welRecs.ToDictionary(x => Path.GetFileNameWithoutExtension(x));
            }
            catch (Exception)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetWelcomeRecDefNameTemplatePrefix(string name)
        {
            welcomeRecNamePrefix = name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetWelcomeRecDefName()
        {
            try
            {
                // A null result from the listing makes dict.Count throw, and the catch returns "".
                var dict = GetWelcomeRecsDict();               
                // Trying up to Count+1 numbers guarantees a free one: with 3 files, numbers 1 to 4
                // are tried, and at most 3 of them can be taken.
                for (int i = 1; i < dict.Count + 2 ; i++)
                {
                    var candidateName = welcomeRecNamePrefix + i.ToString();
                    if (!dict.ContainsKey(candidateName))
                        return candidateName;
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetWelcomeRecFileName(string recName)
        {
            try
            {
                // ChangeExtension forces .avi, so "greet" and "greet.avi" map to the same file.
                return Path.ChangeExtension(Path.Combine(GetWelcomeRecFolder(), recName), "avi");
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Renames a welcome file; a failed move is ignored, and the list is re-announced only
        /// after a move that succeeds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ChangeWelcomeRecName(string oldName, string newName)
        {
            try
            {
                System.IO.File.Move(GetWelcomeRecFileName(oldName), GetWelcomeRecFileName(newName));
                WelcomeVideoListChangedNotify();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The argument is a recording name, turned into a .avi path; failures are ignored without
        /// notice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteWelcomeRecName(string filename)
        {
            try
            {
                System.IO.File.Delete(GetWelcomeRecFileName(filename));
                WelcomeVideoListChangedNotify();
            }
            catch (Exception)
            {
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplyWelcomeRec(string recName)
        {
            // Welcome videos apply only when the flag is set and the engine is present.
            if (!isTMeeting)
                return;
            if (instance == null || instance.sipEngine == null)
                return;
            // An empty name removes the AVI player instead of adding a file.
            if (!string.IsNullOrEmpty(recName))
                sipEngine.AviAnswerAddFile(GetWelcomeRecFileName(recName));
            else
                sipEngine.DestroyAviPlayerDev();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WelcomeRecAutoAnswerSetActive(bool active)
        {
            // Passes the active state only when the flag is set and the engine is present;
            // otherwise the call does nothing.
            if (!isTMeeting)
                return;
            if (instance == null || instance.sipEngine == null)
                return;
            sipEngine.AviAnswerSetActive(active);
        }
        #endregion
    }
}
#pragma warning restore 1591
