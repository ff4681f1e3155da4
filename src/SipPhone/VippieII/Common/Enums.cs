namespace SipPhone.VippieII.Common
{
    /// <summary>The page shown in the right panel of the main window.</summary>
    public enum EnumAppViewPage
    {
        eavpNone,
        eavpAddContact,
        eavpCall,
        eavpChatEdit,
        eavpChatView,
        eavpContactsEdit,
        eavpContactsView,
        eavpHistoryEdit,
        eavpHistoryView,
        eavpVoicemailEdit,
        eavpVoicemailView
    }

    /// <summary>State of one sign-in condition: not checked yet, met, or failed.</summary>
    public enum LoginCnditionsStates
    {
        lcsNot,
        lcsOK,
        lcsError
    }

    /// <summary>The folders of the user's data: received files and their thumbnails.</summary>
    public enum FolderType
    {
        ftFile,
        ftThumb
    }

    /// <summary>The kind of window in the foreground.</summary>
    public enum EnumFormType
    {
        eftNone,
        eftMain,
        eftCall
    }

    /// <summary>The buttons of the dialpad: call, message and video buttons and the twelve keys.</summary>
    public enum enumDialpadButton
    {
        eDBaudio,
        eDBchat,
        eDBvideo,
        eDBnum0,
        eDBnum1,
        eDBnum2,
        eDBnum3,
        eDBnum4,
        eDBnum5,
        eDBnum6,
        eDBnum7,
        eDBnum8,
        eDBnum9,
        eDBast,
        eDBhas
    }
}
