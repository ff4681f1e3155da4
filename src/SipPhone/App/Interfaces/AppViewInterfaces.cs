using System;
using System.Windows.Forms;
using SipPhone.App.DataTypes;
using SipPhone.Common.Chat;
using SipPhone.Common.History;

namespace SipPhone.App.Interfaces
{
    // The views AppCenter hands its events to. Each gives the form or control whose thread the event is handed
    // over on (AppCenter invokes on it when the event comes from another thread) and the handlers it runs.

    /// <summary>
    /// Chat messages, sent and received, as their status changes.
    /// </summary>
    public interface IViewChatMessage
    {
        Control TheChatForm { get; }
        void NewChatMessage(ChatMessage newMessage);
        void ConfigChanged();
    }

    /// <summary>
    /// History entries: a call when it ends, a voicemail message when its state arrives.
    /// </summary>
    public interface IViewHistory
    {
        Form TheStatusForm { get; }
        void UpdateHistory(HistoryDataItem item);
    }

    /// <summary>
    /// Presence documents received for the subscribed contacts.
    /// </summary>
    public interface IViewPresence
    {
        Form ThePresenceForm { get; }
        void GetOnNewPresenceLine(string presenceText);
    }

    /// <summary>
    /// Which video a view shows: none given (every kind), the local camera preview, the video of calls, any, or both.
    /// </summary>
    public enum EnumVidInterfaceType
    {
        vitNone,
        vitPreview,
        vitCall,
        vitAny,
        vitBoth
    }

    /// <summary>
    /// Video windows of calls and of the local camera preview.
    /// </summary>
    public interface IViewConnectVideo
    {
        EnumVidInterfaceType InterfaceType { get; }
        Control TheVideoForm { get; }
        void ConnectVideo(ConnectVideoData data);
        void DisconnectVideo(DisconnectVideoData data);
        void LocalCameraPreviewConfigChanged(IntPtr handle);
        void LocalCameraPreviewInActiveCallChanged(IntPtr handle);
    }

    /// <summary>
    /// Calls: a new one, a changed one, one that ends, the final log of one AppCenter no longer holds, and a refresh of
    /// every call. ForceNoInvoke runs the handlers on the calling thread.
    /// </summary>
    public interface IViewCallState
    {
        bool ForceNoInvoke { get; }
        Form TheStatusForm { get; }
        void CallStateNewCall(AppCallInfo newACI);
        void CallStateEndCall(AppCallInfo newACI);
        void CallStateFinalizeLogCall(AppCallInfo newACI);
        void CallStateChanged(AppCallInfo newACI);
        void CallsViewUpdate();
    }

    /// <summary>
    /// The engine's other events: alerts, message waiting, the alert device list, DTMF received, the end of a welcome
    /// video, and the destination of a number in an account's dial plan.
    /// </summary>
    public interface IViewOtherNotifications
    {
        Form TheNotifyForm { get; }
        void Alert();
        void BeforeInitStack();
        void MWINotify(string line, string fromField);
        void OnAlertDeviceListChange(string msg);
        void OnForwardDTMF(int pSessionId, int pInbandDtmfByte);
        void AviAnswerEnded(bool reinvite);
        void WelcomeVideoListChanged();
        void LongProcessInfoStart(int pupil, string text, Control c);
        void LongProcessInfoEnd(int pupil);
        int GetDestIndex(int dialplanNo, string prefix);
    }

    /// <summary>
    /// The engine asks the program to close.
    /// </summary>
    public interface IViewCloseAppNotify
    {
        Form TheStatusForm { get; }
        void AppCloseNotify();
    }

    /// <summary>
    /// The account balance the provider reports.
    /// </summary>
    public interface IViewAccountBalance
    {
        Form TheAccountBalanceForm { get; }
        void AccountBalanceChanged(string line);
    }

    /// <summary>
    /// An account's registration and online state.
    /// </summary>
    public interface IViewAppStatus
    {
        Form TheStatusForm { get; }
        void AppStatusChanged(IAppAccInfo ai);
    }

    /// <summary>
    /// Contacts the provider adds or removes.
    /// </summary>
    public interface IViewContact
    {
        Form TheContactForm { get; }
        void ContactChangedAdd(string line);
        void ContactChangedDel(string line);
    }

    /// <summary>
    /// What the views ask of AppCenter while they handle its call events: clearing the flag that holds a call event
    /// while a view is still at work on it, handing an event back to be handled again, refreshing the balance.
    /// </summary>
    public interface IAppController
    {
        bool threadedProcessing { get; set; }
        void CallStateDelegateQueued(object newAciObj);
        void sendUpdateAccountBalance();
    }
}
