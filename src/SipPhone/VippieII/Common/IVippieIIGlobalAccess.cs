using System;

using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.VippieII.Contacts;

namespace SipPhone.VippieII.Common
{
    /// <summary>
    /// What the main window offers to its panels: the foreground window, calls to contacts, file
    /// transfer checks, the country list and the confirmation overlay.
    /// </summary>
    public interface IVippieIIGlobalAccess
    {
        FormVisibilityConnector ForeWindowData { get; }

        bool IsActive { get; set; }

        bool SuspendActive { get; set; }

        FormCountries FrmCountries { get; }

        bool checkFileDownloading(string ChatMessageID);

        bool checkFileUploading(string ChatMessageID);

        void vgaFormActivate();

        void vgaFormRestore();

        void vgaShowInvite();

        void vgaUpdatePopupsVisibility();

        bool vgaCheckContactExists(string sipId);

        bool vgaCallContactAudio(Contact contact, bool isConference);

        /// <summary>Sends the text to the contact as a chat message.</summary>
        void sendMessage(Contact recipient, string messageText);

        /// <summary>Opens the contact picker, whose OK sends the message to each contact picked.</summary>
        void vgaForwardMessage(ChatMessage message);

        /// <summary>Opens the conversation with the contact in a window of its own, or brings its window forward.</summary>
        void vgaShowChatForm(Contact contact);

        /// <summary>Shows the text over the window with an OK and, when cancel is given, a cancel button.</summary>
        void vgaShowGlobalConfirmation(string text, string caption, EventHandler ok, EventHandler cancel = null);

        void vgaHideGlobalConfirmation();
    }
}
