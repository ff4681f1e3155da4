using System.Runtime.CompilerServices;
using SipEngine;
using SipPhone.App.Enums;
using SipPhone.Common.History;

namespace SipPhone.App.DataTypes
{
    /// <summary>
    /// What is known about one call. The connection flags are worked out from the call's engine data by
    /// calculateFromConn; the rest (mute, volumes, conference, video permission, ending) are set by the application
    /// and kept from one event of the call to the next.
    /// </summary>
    public class AppCallState
    {
        private readonly AppCallInfo call;

        public bool IsLocalHold;
        public bool IsRemoteHold;
        public bool IsInConference;
        public bool WasInConference;
        public bool FirstInConference;
        /// <summary>
        /// Whether an end of the call came from the other side; a hang-up of our own clears it first.
        /// </summary>
        public bool IsRemoteEnded = true;
        public bool IsVideoAllowed;
        public bool IsAutoAnswered;
        public bool IsConfirmed;
        public bool IsConnecting;
        public bool IsIncoming;
        public bool IsMute;
        public bool IsEnded;
        public bool IsEndingNow;
        public bool IsActiveVideo;
        public bool IsActiveAudio;
        public bool HasLocalVideo;
        public bool HasRemoteVideo;
        public bool IsRinging;
        public int Volume = 100;
        public int MicVolume = 100;
        /// <summary>
        /// The call's entry in the history; one item for the whole call, shared by every copy of its state.
        /// </summary>
        public HistoryDataItem historyEntry = new HistoryDataItem();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppCallState(AppCallInfo newCall)
        {
            call = newCall;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(ref AppCallState target)
        {
            target.IsLocalHold = IsLocalHold;
            target.IsRemoteHold = IsRemoteHold;
            target.IsInConference = IsInConference;
            target.WasInConference = WasInConference;
            target.FirstInConference = FirstInConference;
            target.IsRemoteEnded = IsRemoteEnded;
            target.IsVideoAllowed = IsVideoAllowed;
            target.IsAutoAnswered = IsAutoAnswered;
            target.IsConfirmed = IsConfirmed;
            target.IsConnecting = IsConnecting;
            target.IsIncoming = IsIncoming;
            target.IsMute = IsMute;
            target.IsEnded = IsEnded;
            target.IsEndingNow = IsEndingNow;
            target.IsActiveVideo = IsActiveVideo;
            target.IsActiveAudio = IsActiveAudio;
            target.HasLocalVideo = HasLocalVideo;
            target.HasRemoteVideo = HasRemoteVideo;
            target.IsRinging = IsRinging;
            target.Volume = Volume;
            target.MicVolume = MicVolume;
            target.historyEntry = historyEntry;
        }

        /// <summary>
        /// Works out the connection flags from the call's state and media: direction from the role (1 is the
        /// called side), hold from the media status, audio and video from the active media streams.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void calculateFromConn()
        {
            IsIncoming = call.role == 1;
            IsConnecting = call.state == pjsip_inv_state.PJSIP_INV_STATE_CONNECTING;
            IsConfirmed = call.state == pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED;
            IsEnded = call.state == pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
            IsRinging = IsIncoming && (call.state == pjsip_inv_state.PJSIP_INV_STATE_INCOMING || call.state == pjsip_inv_state.PJSIP_INV_STATE_EARLY);
            IsLocalHold = !IsEnded && call.media_status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD;
            IsRemoteHold = !IsEnded && call.media_status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_REMOTE_HOLD;

            IsActiveAudio = false;
            HasLocalVideo = false;
            HasRemoteVideo = false;
            for (int i = 0; i < call.media_cnt && i < call.media.Count; i++)
            {
                PjsuaMedia media = call.media[i];
                if (IsEnded || media.status != (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE)
                {
                    continue;
                }
                if (media.type == (int)pjmedia_type.PJMEDIA_TYPE_AUDIO)
                {
                    IsActiveAudio = true;
                }
                else if (media.type == (int)pjmedia_type.PJMEDIA_TYPE_VIDEO)
                {
                    HasLocalVideo |= (media.dir & (int)pjmedia_dir.PJMEDIA_DIR_ENCODING) != 0;
                    HasRemoteVideo |= (media.dir & (int)pjmedia_dir.PJMEDIA_DIR_DECODING) != 0;
                }
            }
            // A video window stays active only while the call still carries video.
            IsActiveVideo = IsActiveVideo && !IsEnded && (HasLocalVideo || HasRemoteVideo);
        }
    }

    /// <summary>
    /// The actions the application still has to take for one call. getActions adds the actions that the call's
    /// newest state asks for to those not yet done; each is cleared by the step that carries it out.
    /// </summary>
    public class AppCallChange
    {
        private readonly AppCallInfo call;

        public bool reject;
        public bool addToConference;
        public bool holdOthersIfRequired;
        public bool doHold;
        public bool answerRinging;
        public bool connectAudio;
        public bool disconnectAudio;
        public bool connectVideo;
        public bool disconnectVideo;
        public bool showPad;
        public bool hidePad;
        public bool askCanVideo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppCallChange(AppCallInfo newCall)
        {
            call = newCall;
        }

        /// <summary>
        /// Decides the actions for this call's newest event, comparing it with the entry kept for the call
        /// (prevCall, the same object for a call's first event). Returns whether there is anything to act on or
        /// show: a new call, a changed state or media, or an action still to take.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getActions(ref AppCallInfo prevCall)
        {
            AppCallChange pending = prevCall.needAction;
            AppCallState state = call.currState;
            bool isNew = call.IsNew && ReferenceEquals(prevCall, call);
            pjsip_inv_state prevState = isNew ? pjsip_inv_state.PJSIP_INV_STATE_NULL : prevCall.state;
            bool stateChanged = prevState != call.state;
            bool mediaChanged = !isNew && (prevCall.media_status != call.media_status || prevCall.media_dir != call.media_dir);

            if (!ReferenceEquals(pending, this))
            {
                reject |= pending.reject;
                addToConference |= pending.addToConference;
                holdOthersIfRequired |= pending.holdOthersIfRequired;
                doHold |= pending.doHold;
                answerRinging |= pending.answerRinging;
                connectAudio |= pending.connectAudio;
                disconnectAudio |= pending.disconnectAudio;
                connectVideo |= pending.connectVideo;
                disconnectVideo |= pending.disconnectVideo;
                showPad |= pending.showPad;
                hidePad |= pending.hidePad;
                askCanVideo |= pending.askCanVideo;
            }

            if (isNew)
            {
                showPad = true;
                answerRinging = state.IsRinging;
            }
            if (state.IsEnded)
            {
                // Nothing is answered, connected or held on a call that has ended.
                answerRinging = false;
                connectAudio = false;
                connectVideo = false;
                doHold = false;
                holdOthersIfRequired = false;
                askCanVideo = false;
                if (stateChanged)
                {
                    hidePad = true;
                    disconnectAudio = prevCall.currState.IsActiveAudio;
                }
                disconnectVideo |= prevCall.currState.IsActiveVideo;
                return true;
            }
            if (state.IsConfirmed && (stateChanged || (mediaChanged && state.IsActiveAudio && !state.IsLocalHold && !state.IsRemoteHold)))
            {
                // Answered, or taken off hold: the audio goes to the bridge and the other calls are held.
                connectAudio = true;
                holdOthersIfRequired |= !addToConference && stateChanged;
            }
            if (mediaChanged && (state.IsLocalHold || state.IsRemoteHold))
            {
                doHold = true;
            }
            if (state.IsConfirmed && !state.IsActiveVideo)
            {
                connectVideo |= state.IsVideoAllowed && (state.HasLocalVideo || state.HasRemoteVideo);
                askCanVideo = !state.IsVideoAllowed && state.HasRemoteVideo;
            }
            if (state.IsActiveVideo && (!state.IsVideoAllowed || !(state.HasLocalVideo || state.HasRemoteVideo)))
            {
                disconnectVideo = true;
            }

            return isNew || stateChanged || mediaChanged || prevCall.last_status != call.last_status || reject || addToConference
                || holdOthersIfRequired || doHold || answerRinging || connectAudio || disconnectAudio || connectVideo
                || disconnectVideo || showPad || hidePad || askCanVideo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearActions()
        {
            reject = false;
            addToConference = false;
            holdOthersIfRequired = false;
            doHold = false;
            answerRinging = false;
            connectAudio = false;
            disconnectAudio = false;
            connectVideo = false;
            disconnectVideo = false;
            showPad = false;
            hidePad = false;
            askCanVideo = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(ref AppCallChange target)
        {
            target.reject = reject;
            target.addToConference = addToConference;
            target.holdOthersIfRequired = holdOthersIfRequired;
            target.doHold = doHold;
            target.answerRinging = answerRinging;
            target.connectAudio = connectAudio;
            target.disconnectAudio = disconnectAudio;
            target.connectVideo = connectVideo;
            target.disconnectVideo = disconnectVideo;
            target.showPad = showPad;
            target.hidePad = hidePad;
            target.askCanVideo = askCanVideo;
        }
    }
}
