using SipPhone.Common.Contacts;
using SipPhone.Common.UI;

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
    }
}
