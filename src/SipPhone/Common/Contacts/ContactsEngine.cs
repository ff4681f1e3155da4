/*
 * Keeps contacts in the SQLite3Contacts singleton by overriding the base engine's three storage
 * hooks: write, delete and read all. It also resolves an address to a contact. FindContact takes
 * the first contact HasAddress accepts, and only when asked makes an Unknown contact in memory.
 * FindByPhone scans every contact while holding the engine's item mutex.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;

namespace SipPhone.Common.Contacts
{
    /// <summary>
    /// The contacts of the user, stored through SQLite3Contacts. A contact is found by a phone number, or by a SIP
    /// address among its SIP phones, profiles and user name; one not found is made up (Unknown) when asked for.
    /// </summary>
    public class ContactsEngine<P, R, S, T> : StoredItemEngine<P, R, S, T, Contact>
        where P : GenericDisplay<Contact>, new()
        where R : GenericDisplay<Contact>, new()
        where S : GenericDisplay<Contact>, new()
        where T : GenericListDisplay<S, Contact>, new()
    {
        public ContactsEngine()
        {
        }

        public ContactsEngine(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
            : base(listParent, editsParent, editsPlaceholder)
        {
        }

        /// <summary>
        /// Writing replaces the stored contact, so the same call serves both adding and editing.
        /// </summary>
        protected override void DBUpdateItem(Contact item)
        {
            SQLite3Contacts.getInstance().updateContactItem(item);
        }

        protected override void DBDeleteItem(Contact item)
        {
            SQLite3Contacts.getInstance().deleteContact(item);
        }

        protected override List<Contact> DBReadItems()
        {
            return SQLite3Contacts.getInstance().getContacts();
        }

        /// <summary>
        /// Returns null when nothing matches and create is false. The made-up contact is returned
        /// but not stored here. For example, address "1001" with an empty newId gets the id
        /// "unknown1001".
        /// </summary>
        protected override Contact FindContact(string address, bool isInt, bool create, string newId)
        {
            Contact found = FindItem(contact => HasAddress(contact, address, isInt));
            if (found != null || !create)
            {
                return found;
            }
            Contact unknown = new Contact(string.IsNullOrEmpty(newId) ? "unknown" + address : newId);
            unknown.Unknown = true;
            unknown.Username = address;
            unknown.DisplayName = address;
            // Uses the constructor argument order that getContacts reads back: name "Home" or
            // "Sip", rank 0, type Phone1 or SipAddress, the address as number, CanSMS true,
            // CanVideo only on the SIP path, pricing 0.
            unknown.Phones.itemAdd(new ContactItemPhone(unknown.Id, isInt ? "Home" : "Sip", 0, isInt ? EnumPhoneType.Phone1 : EnumPhoneType.SipAddress, address, true, !isInt, 0));
            return unknown;
        }

        /// <summary>Every contact that has this number among its phones.</summary>
        public List<Contact> FindByPhone(string number)
        {
            List<Contact> found = new List<Contact>();
            // Holds the item mutex for the whole scan so that Items does not change under the
            // loop. Each wait must be matched by the release below.
            ItemsMutWait();
            foreach (Contact contact in Items.Values)
            {
                foreach (ContactItemPhone phone in contact.Phones)
                {
                    if (phone.Number == number)
                    {
                        found.Add(contact);
                        // Stops at the first matching phone, so a contact holding the number twice
                        // is listed once.
                        break;
                    }
                }
            }
            ItemsMutRelease();
            return found;
        }

        private static bool HasAddress(Contact contact, string address, bool isInt)
        {
            foreach (ContactItemPhone phone in contact.Phones)
            {
                // On the number path (isInt) only non-SIP phones match; on the SIP path only
                // SipAddress phones match. For example, "alice" stored as a SipAddress phone
                // matches when isInt is false but not when it is true.
                if (phone.Number == address && (phone.PhoneType == EnumPhoneType.SipAddress) != isInt)
                {
                    return true;
                }
            }
            // A number is never looked for among profiles or the user name.
            if (isInt)
            {
                return false;
            }
            foreach (ContactItemProfile profile in contact.Profiles)
            {
                if (profile.Login == address || profile.Value == address)
                {
                    return true;
                }
            }
            return contact.Username == address;
        }
    }
}
