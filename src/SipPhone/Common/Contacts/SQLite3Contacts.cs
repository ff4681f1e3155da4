/*
 * Keeps one user's contacts in four SQLite tables. Phones and profiles are tied to their contact
 * only by a ContactID column. Writing is delete-then-insert under dbLock, so a contact's stored
 * rows always come from a single write. Reading takes three passes ordered by rowid. The first
 * builds the contacts and an id map, and the next two hang phones and profiles on them through
 * that map. CallChannel has no table of its own: it is flattened into four columns of the contacts
 * row.
 */
using System.Collections.Generic;
using System.Data;

namespace SipPhone.Common.Contacts
{
    /// <summary>
    /// The contacts of one user in the user's database: the contacts table, their phones and profiles in tables
    /// of their own, and the contact groups.
    /// </summary>
    public class SQLite3Contacts : SQLite3Store<SQLite3Contacts>
    {
        /// <summary>
        /// Every statement uses "if not exists", so running this again keeps stored data. For the
        /// same reason, columns added here do not reach a table that already exists.
        /// </summary>
        public override void initializeTables()
        {
            Execute("create table if not exists contacts (Id TEXT PRIMARY KEY, FirstName TEXT, LastName TEXT, DisplayName TEXT, Username TEXT, Rank INTEGER, " +
                "Custom1 TEXT, Unknown INTEGER, Deleted INTEGER, Synchronized INTEGER, CurrentProfile INTEGER, DateEdited INTEGER, " +
                "UseProfile INTEGER, UsePhone INTEGER, UseInt INTEGER, ChanellIndex INTEGER);");
            // Phones and profiles have no key. Their order comes from rowid, and getContacts
            // rebuilds it from that.
            Execute("create table if not exists contactPhones (ContactID TEXT, Rank INTEGER, Name TEXT, PhoneType INTEGER, Number TEXT, " +
                "CanSMS INTEGER, CanVideo INTEGER, Pricing REAL);");
            Execute("create table if not exists contactProfiles (ContactID TEXT, Rank INTEGER, Label TEXT, Type INTEGER, Value TEXT, Login TEXT, " +
                "FirstName TEXT, LastName TEXT, Email TEXT, City TEXT, Country TEXT, CountryCode TEXT);");
            Execute("create table if not exists contactGroups (Ind INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);");
        }

        /// <summary>
        /// Writes the contact with its phones and profiles, replacing what is stored under its id.
        /// </summary>
        public void updateContactItem(Contact contact)
        {
            // C# locks are re-entrant, so taking dbLock again inside deleteContact on the same
            // thread does not block.
            lock (dbLock)
            {
                // Deleting first clears the old phones and profiles, so none linger after they are
                // removed from the contact. The reinserted row gets a rowid past the remaining
                // rows, so an edited contact is read back after the others.
                deleteContact(contact);
                // Each dictionary key must be a column name of the table. The CallChannel fields
                // are stored as separate columns, and getContacts rebuilds them in the same way.
                Save("contacts", new Dictionary<string, object>
                {
                    { "Id", contact.Id }, { "FirstName", contact.FirstName }, { "LastName", contact.LastName }, { "DisplayName", contact.DisplayName },
                    { "Username", contact.Username }, { "Rank", contact.Rank }, { "Custom1", contact.Custom1 }, { "Unknown", contact.Unknown },
                    { "Deleted", contact.Deleted }, { "Synchronized", contact.Synchronized }, { "CurrentProfile", contact.CurrentProfile },
                    { "DateEdited", contact.DateEdited }, { "UseProfile", contact.CallChannel.UseProfile }, { "UsePhone", contact.CallChannel.UsePhone },
                    { "UseInt", contact.CallChannel.UseInt }, { "ChanellIndex", contact.CallChannel.ChanellIndex }
                });
                // Phones are inserted in the contact's own order. Reading them by rowid with
                // itemAddEnd gives the same order back.
                foreach (ContactItemPhone phone in contact.Phones)
                {
                    Save("contactPhones", new Dictionary<string, object>
                    {
                        { "ContactID", contact.Id }, { "Rank", phone.Rank }, { "Name", phone.Name }, { "PhoneType", phone.PhoneType },
                        { "Number", phone.Number }, { "CanSMS", phone.CanSMS }, { "CanVideo", phone.CanVideo }, { "Pricing", phone.Pricing }
                    });
                }
                foreach (ContactItemProfile profile in contact.Profiles)
                {
                    Save("contactProfiles", new Dictionary<string, object>
                    {
                        { "ContactID", contact.Id }, { "Rank", profile.Rank }, { "Label", profile.Label }, { "Type", profile.Type },
                        { "Value", profile.Value }, { "Login", profile.Login }, { "FirstName", profile.FirstName }, { "LastName", profile.LastName },
                        { "Email", profile.Email }, { "City", profile.City }, { "Country", profile.Country }, { "CountryCode", profile.CountryCode }
                    });
                }
            }
        }

        /// <summary>
        /// Every stored contact with its phones and profiles, in the order they were written.
        /// </summary>
        public List<Contact> getContacts()
        {
            List<Contact> contacts = new List<Contact>();
            Dictionary<string, Contact> byId = new Dictionary<string, Contact>();
            // The first pass makes every contact, so the child passes can find their owner by id.
            foreach (DataRow row in Query("select * from contacts order by rowid;").Rows)
            {
                Contact contact = new Contact(Text(row, "Id"))
                {
                    FirstName = Text(row, "FirstName"),
                    LastName = Text(row, "LastName"),
                    DisplayName = Text(row, "DisplayName"),
                    Username = Text(row, "Username"),
                    Rank = (int)Number(row, "Rank"),
                    Custom1 = Text(row, "Custom1"),
                    Unknown = Flag(row, "Unknown"),
                    Deleted = Flag(row, "Deleted"),
                    Synchronized = Flag(row, "Synchronized"),
                    CurrentProfile = (int)Number(row, "CurrentProfile"),
                    DateEdited = Time(row, "DateEdited"),
                    CallChannel = new CallChannel { UseProfile = Flag(row, "UseProfile"), UsePhone = Flag(row, "UsePhone"), UseInt = Flag(row, "UseInt"), ChanellIndex = (int)Number(row, "ChanellIndex") }
                };
                contacts.Add(contact);
                // Id is the primary key, so each id appears once and the map entry is never
                // overwritten.
                byId[contact.Id] = contact;
            }
            foreach (DataRow row in Query("select * from contactPhones order by rowid;").Rows)
            {
                Contact contact;
                // A phone row whose contact is not in the contacts table is skipped.
                if (byId.TryGetValue(Text(row, "ContactID"), out contact))
                {
                    // The argument order is contact id, name, rank, type, number, CanSMS,
                    // CanVideo, pricing. FindContact builds phones in this same order.
                    contact.Phones.itemAddEnd(new ContactItemPhone(contact.Id, Text(row, "Name"), (int)Number(row, "Rank"), (EnumPhoneType)Number(row, "PhoneType"),
                        Text(row, "Number"), Flag(row, "CanSMS"), Flag(row, "CanVideo"), System.Convert.ToDouble(row["Pricing"])));
                }
            }
            foreach (DataRow row in Query("select * from contactProfiles order by rowid;").Rows)
            {
                Contact contact;
                // As with phones, a profile row whose contact is missing is skipped.
                if (byId.TryGetValue(Text(row, "ContactID"), out contact))
                {
                    contact.Profiles.itemAddEnd(new ContactItemProfile
                    {
                        ContactID = contact.Id,
                        Rank = (int)Number(row, "Rank"),
                        Label = Text(row, "Label"),
                        Type = (int)Number(row, "Type"),
                        Value = Text(row, "Value"),
                        Login = Text(row, "Login"),
                        FirstName = Text(row, "FirstName"),
                        LastName = Text(row, "LastName"),
                        Email = Text(row, "Email"),
                        City = Text(row, "City"),
                        Country = Text(row, "Country"),
                        CountryCode = Text(row, "CountryCode")
                    });
                }
            }
            return contacts;
        }

        /// <summary>
        /// Removes the contact with its phones and profiles.
        /// </summary>
        public void deleteContact(Contact contact)
        {
            lock (dbLock)
            {
                // One parameter dictionary serves all three statements. The children are removed
                // before the contact row.
                Dictionary<string, object> id = Parameter("@id", contact.Id);
                Execute("delete from contactPhones where ContactID = @id;", id);
                Execute("delete from contactProfiles where ContactID = @id;", id);
                Execute("delete from contacts where Id = @id;", id);
            }
        }

        /// <summary>
        /// Marks every contact as not yet confirmed by the server's contact list.
        /// </summary>
        public void markAllNotSynchronized()
        {
            // Resets the flag on every row at once. Contacts written later with Synchronized set
            // carry it again.
            Execute("update contacts set Synchronized = 0;");
        }

        /// <summary>
        /// The id of the group with this name, or -1 when there is none.
        /// </summary>
        public int getGroupIdForContact(string name)
        {
            DataTable table = Query("select Ind from contactGroups where Name = @name;", Parameter("@name", name));
            // Name is not unique in contactGroups, so when two groups share a name the first row
            // returned is used.
            return table.Rows.Count > 0 ? (int)Number(table.Rows[0], "Ind") : -1;
        }
    }
}
