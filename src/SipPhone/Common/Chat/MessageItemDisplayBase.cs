using System.IO;
using SipPhone.Common.Contacts;
using SipPhone.Common.UI;
using SipPhone.VippieII.Chat;

namespace SipPhone.Common.Chat
{
    /// <summary>
    /// A pane that shows one chat message: the rows of the chat list, one for each conversation with its last
    /// message, and the conversation's panes derive from it. It also shows whether the other side is typing.
    /// </summary>
    public class MessageItemDisplayBase : GenericDisplay<ChatMessage>
    {
        private bool isTyping;

        public bool IsTyping
        {
            get { return isTyping; }
            set
            {
                isTyping = value;
                updateThisView();
            }
        }

        /// <summary>
        /// The conversation the message belongs to: its contact's id, or its address while no contact is known.
        /// </summary>
        public static string ConversationOf(ChatMessage message)
        {
            return string.IsNullOrEmpty(message.ContactID) ? message.Address : message.ContactID;
        }

        /// <summary>
        /// The name a chat list shows for the message's other side.
        /// </summary>
        public static string NameOf(ChatMessage message)
        {
            return ContactItemDisplayBase.NameOf(message.Contact, message.DisplayName, message.Address);
        }

        /// <summary>
        /// What a message shows: a file message the name of its file (the id the service gave it while it is not
        /// downloaded), any other message its text after the marker.
        /// </summary>
        public static string TextOf(ChatMessage message)
        {
            if (!string.IsNullOrEmpty(message.PathFull))
                return Path.GetFileName(message.PathFull);
            return !string.IsNullOrEmpty(message.AttID) ? message.AttID : ChatConfirmation.Parse(message.MessageText).Text;
        }
    }
}
