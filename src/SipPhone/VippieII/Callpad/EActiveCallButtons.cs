namespace SipPhone.VippieII.Callpad
{
    /// <summary>The buttons of an active call.</summary>
    public enum EActiveCallButtons
    {
        eacbAnswer,
        eacbAnswerVideo,
        eacbHangUp,
        eacbHold,
        eacbCallContact,
        eacbTransfer
    }
}
