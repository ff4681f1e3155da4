using System.Collections.Generic;
using System.Data;
using System.Linq;
using SipPhone.Common.Contacts;

namespace SipPhone.Common.Chat
{
    /// <summary>
    /// The chat messages of one user, in the chat table of the user's database.
    /// </summary>
    public class SQLite3Chat : SQLite3Store<SQLite3Chat>
    {
        public override void initializeTables()
        {
            Execute("create table if not exists chat (Id TEXT PRIMARY KEY, FirstName TEXT, MessageText TEXT, Incoming INTEGER, Address TEXT, AddressInt INTEGER, " +
                "DisplayName TEXT, LocalContact TEXT, Status TEXT, ContactID TEXT, DateAdded INTEGER, DateEdited INTEGER, MessID TEXT, AttID TEXT, AttType TEXT, PathFull TEXT, PathThumb TEXT);");
        }

        /// <summary>
        /// Writes the message, replacing the stored one with the same id.
        /// </summary>
        public void updateChatItem(ChatMessage message)
        {
            Save("chat", new Dictionary<string, object>
            {
                { "Id", message.Id }, { "FirstName", message.FirstName }, { "MessageText", message.MessageText }, { "Incoming", message.Incoming },
                { "Address", message.Address }, { "AddressInt", message.AddressInt }, { "DisplayName", message.DisplayName },
                { "LocalContact", message.LocalContact }, { "Status", message.Status }, { "ContactID", message.ContactID },
                { "DateAdded", message.DateAdded }, { "DateEdited", message.DateEdited }, { "MessID", message.MessID },
                { "AttID", message.AttID }, { "AttType", message.AttType }, { "PathFull", message.PathFull }, { "PathThumb", message.PathThumb }
            });
        }

        /// <summary>
        /// The stored message with this id, or null.
        /// </summary>
        public ChatMessage getMessageWithID(string id)
        {
            return Read("select * from chat where Id = @id;", Parameter("@id", id));
        }

        /// <summary>
        /// The number of received messages with this status added after the given time.
        /// </summary>
        public int countIncomingSince(string status, System.DateTime since)
        {
            return Query("select Id from chat where Incoming = 1 and Status = @status and DateAdded > @since;", new Dictionary<string, object>
            {
                { "@status", status }, { "@since", since }
            }).Rows.Count;
        }

        /// <summary>
        /// The sent message a delivery receipt with this message id confirms, or null.
        /// </summary>
        public ChatMessage getMessageForConfirmation(string messId)
        {
            return Read("select * from chat where MessID = @messId and Incoming = 0 order by DateAdded desc limit 1;", Parameter("@messId", messId));
        }

        /// <summary>
        /// Gives every message of the contact (by its id, or by an address among its phone numbers and profiles)
        /// that has the old status the new one.
        /// </summary>
        public void changeStatusForMessage(Contact contact, string oldStatus, string newStatus)
        {
            List<string> addresses = contact.Phones.Select(p => p.Number).Concat(contact.Profiles.SelectMany(p => new[] { p.Value, p.Login })).ToList();
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "@contactId", contact.Id }, { "@old", oldStatus }, { "@new", newStatus } };
            List<string> names = new List<string>();
            for (int i = 0; i < addresses.Count; i++)
            {
                names.Add("@a" + i);
                parameters.Add(names[i], addresses[i]);
            }
            string byAddress = names.Count == 0 ? "" : " or Address in (" + string.Join(", ", names) + ")";
            Execute("update chat set Status = @new where Status = @old and (ContactID = @contactId" + byAddress + ");", parameters);
        }

        /// <summary>
        /// Every stored message, oldest first.
        /// </summary>
        public List<ChatMessage> getMessages()
        {
            return Query("select * from chat order by DateAdded;").Rows.Cast<DataRow>().Select(Message).ToList();
        }

        public void deleteChatItem(ChatMessage message)
        {
            Execute("delete from chat where Id = @id;", Parameter("@id", message.Id));
        }

        private ChatMessage Read(string sql, Dictionary<string, object> parameters)
        {
            DataTable table = Query(sql, parameters);
            return table.Rows.Count == 0 ? null : Message(table.Rows[0]);
        }

        private static ChatMessage Message(DataRow row)
        {
            return new ChatMessage
            {
                Id = Text(row, "Id"),
                FirstName = Text(row, "FirstName"),
                MessageText = Text(row, "MessageText"),
                Incoming = Flag(row, "Incoming"),
                Address = Text(row, "Address"),
                AddressInt = Flag(row, "AddressInt"),
                DisplayName = Text(row, "DisplayName"),
                LocalContact = Text(row, "LocalContact"),
                Status = Text(row, "Status"),
                ContactID = Text(row, "ContactID"),
                DateAdded = Time(row, "DateAdded"),
                DateEdited = Time(row, "DateEdited"),
                MessID = Text(row, "MessID"),
                AttID = Text(row, "AttID"),
                AttType = Text(row, "AttType"),
                PathFull = Text(row, "PathFull"),
                PathThumb = Text(row, "PathThumb")
            };
        }
    }
}
