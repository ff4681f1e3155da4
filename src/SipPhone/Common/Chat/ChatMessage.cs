using System;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;

namespace SipPhone.Common.Chat
{
    /// <summary>
    /// One chat message, sent or received. Status follows a message through its life: Pending, Trying, Sent or
    /// Error for a sent one, New and then Read for a received one, "n/a" before any of these. MessID is the id the
    /// message carries between the two phones, AttID and AttType ("type:extension") describe an attachment.
    /// </summary>
    public class ChatMessage : ItemCommon
    {
        public string MessageText = "";
        public bool Incoming;
        public string Address = "";
        public bool AddressInt;
        public string DisplayName = "";
        public string LocalContact = "";
        public string Status = "n/a";
        public Contact Contact;
        public string ContactID = "";
        public DateTime DateAdded = DateTime.Now;
        public DateTime DateEdited = DateTime.Now;
        public string MessID = "";
        public string AttID = "";
        public string AttType = "";
        /// <summary>The attachment's file on this computer, and the picture attachment's thumbnail.</summary>
        public string PathFull = "";
        public string PathThumb = "";

        public ChatMessage()
        {
        }

        /// <summary>A copy of the message, the same message under the same id.</summary>
        public ChatMessage(ChatMessage source)
        {
            Id = source.Id;
            FirstName = source.FirstName;
            MessageText = source.MessageText;
            Incoming = source.Incoming;
            Address = source.Address;
            AddressInt = source.AddressInt;
            DisplayName = source.DisplayName;
            LocalContact = source.LocalContact;
            Status = source.Status;
            Contact = source.Contact;
            ContactID = source.ContactID;
            DateAdded = source.DateAdded;
            DateEdited = source.DateEdited;
            MessID = source.MessID;
            AttID = source.AttID;
            AttType = source.AttType;
            PathFull = source.PathFull;
            PathThumb = source.PathThumb;
        }
    }
}
