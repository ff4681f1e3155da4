/*
 * Stores chat messages through the SQLite3Chat instance by overriding StoredItemEngine's write,
 * delete and read steps, and resolves a contact for an address. FindContact first reuses the
 * contact of a held message with the same address and address kind, and only then asks
 * contactFinder, which may create one under newId when create is set.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SipPhone.Common.Contacts;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;

namespace SipPhone.Common.Chat
{
    /// <summary>
    /// The chat messages of the user, stored through SQLite3Chat. A contact is found by the messages exchanged with
    /// its address, then through ContactFinder.
    /// </summary>
    public class ChatEngine<P, R, S, T> : StoredItemEngine<P, R, S, T, ChatMessage>
        where P : GenericDisplay<ChatMessage>, new()
        where R : GenericDisplay<ChatMessage>, new()
        where S : GenericDisplay<ChatMessage>, new()
        where T : GenericListDisplay<S, ChatMessage>, new()
    {
        public ChatEngine()
        {
        }

        public ChatEngine(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
            : base(listParent, editsParent, editsPlaceholder)
        {
        }

        protected override void DBUpdateItem(ChatMessage item)
        {
            // The store replaces any row with the same id, so this one call both adds and updates.
            SQLite3Chat.getInstance().updateChatItem(item);
        }

        protected override void DBDeleteItem(ChatMessage item)
        {
            SQLite3Chat.getInstance().deleteChatItem(item);
        }

        protected override List<ChatMessage> DBReadItems()
        {
            // The store returns them ordered by DateAdded, oldest first.
            return SQLite3Chat.getInstance().getMessages();
        }

        protected override Contact FindContact(string address, bool isInt, bool create, string newId)
        {
            // AddressInt must match too, so the same text as an internal number and as a SIP
            // address are different contacts.
            ChatMessage message = FindItem(m => m.Contact != null && m.AddressInt == isInt && m.Address == address);
            if (message != null)
            {
                return message.Contact;
            }
            if (contactFinder == null)
            {
                // With no finder and no matching message, no contact is known.
                return null;
            }
            return isInt ? contactFinder.getContactByInt(address, create, newId) : contactFinder.getContactBySip(address, create, newId);
        }
    }
}
