using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;

namespace SipPhone.Common.Contacts.ContactList
{
    /// <summary>
    /// The contact lists of the main window: the list display that both the contacts page and the contact picker
    /// use, their rows, the contact's view and edit panes, the picker and the add-contact page.
    /// </summary>
    public static partial class GroupsSubControl
    {
        /// <summary>
        /// The contacts engine shown as a list sorted as Contact.CurrentSortStyle says, filtered by a template
        /// contact: its display name, when set, must be found in the contact's name, one of its numbers or one of
        /// its profiles' logins, and a template holding a profile shows only the application's users (contacts with
        /// a profile). In the picker, rows are picked and handed back.
        /// </summary>
        public class ContactsListDisplay<P, R, S, T> : ContactsEngine<P, R, S, T>, IItemListener<Contact>, IItemDisplayEngine<Contact>
            where P : ContactItemDisplayBase, new()
            where R : ContactItemDisplayBase, new()
            where S : ContactItemDisplayBase, new()
            where T : GenericListDisplay<S, Contact>, new()
        {
            private bool multiSelectMode;

            public ContactStatusManager statusManager;

            /// <summary>Shows the list again as its filter and order now say, the favourites first when they are shown.</summary>
            public void fillFavoritesList()
            {
                SortItems();
                RefreshFilter();
                updateViews();
            }

            public ContactsListDisplay(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
                : base(listParent, editsParent, editsPlaceholder)
            {
                // Drawing every view again, as a new list view type asks, works the filter out again too.
                itemService.AddListener(this);
            }

            /// <summary>
            /// The groups engine the contacts are sorted into; null when groups are not used.
            /// </summary>
            public IItemEngine<Group> MyGroupsEngine { get; set; }

            public void SetGlobalAccess(IGlobalAccess globalAccess)
            {
                AppGA = globalAccess;
            }

            public void SetPlaceholder(IPlaceholder placeholder)
            {
                editsPlaceholder = placeholder;
            }

            /// <summary>
            /// With multi-select on, picking a row adds its contact to the picked ones or takes it back; with it
            /// off, the contact picked last is the only one.
            /// </summary>
            public void SetMultiSelectMode(bool multiSelect)
            {
                multiSelectMode = multiSelect;
            }

            Contact IItemListener<Contact>.ShownItem
            {
                get { return null; }
            }

            void IItemListener<Contact>.updateThisView()
            {
                RefreshFilter();
            }

            public override void selectItem(Contact item)
            {
                foreach (S row in itemListView.views.Values)
                {
                    if (item != null && row.item != null && row.item.Id == item.Id)
                        row.Checked = !multiSelectMode || !row.Checked;
                    else if (!multiSelectMode)
                        row.Checked = false;
                }
                base.selectItem(item);
            }

            /// <summary>
            /// The picked contacts, in list order; they are unpicked, so the picker starts empty the next time.
            /// </summary>
            public List<Contact> getSelectedList()
            {
                List<Contact> selected = new List<Contact>();
                foreach (S row in itemListView.views.Values.ToList())
                {
                    if (row.Checked)
                    {
                        selected.Add(row.item);
                        row.Checked = false;
                    }
                }
                return selected;
            }

            /// <summary>
            /// Stores the contact as the base does; the panes that show it take the new one.
            /// </summary>
            public override void itemAddOrUpdate(Contact newItem, bool visible)
            {
                base.itemAddOrUpdate(newItem, visible);
                foreach (ContactItemDisplayBase pane in new ContactItemDisplayBase[] { itemEditDetails, itemViewDetails })
                {
                    if (pane.item != null && pane.item.Id == newItem.Id)
                        pane.setItem(newItem);
                }
            }

            protected override bool CalcItemVisiblityByFilter(Contact filter, Contact item)
            {
                if (filter == null)
                    return true;
                if (!ContactItemDisplayBase.MatchesText(ContactItemDisplayBase.NameOf(item), filter.DisplayName) &&
                    !item.Phones.Any(p => ContactItemDisplayBase.MatchesText(p.Number, filter.DisplayName)) &&
                    !item.Profiles.Any(p => ContactItemDisplayBase.MatchesText(p.Login, filter.DisplayName)))
                    return false;
                return filter.Profiles.Count() == 0 || item.Profiles.Count() > 0;
            }

            /// <summary>
            /// The contact with this id; when there is none and create is set, an unknown contact with the id.
            /// </summary>
            public Contact getContactByID(string id, bool create)
            {
                Contact contact = itemFindById(id);
                if (contact == null && create)
                {
                    contact = new Contact(id);
                    contact.Unknown = true;
                }
                return contact;
            }

            /// <summary>
            /// The id of the contact with this SIP address, or an empty string.
            /// </summary>
            public string getIDbySipID(string sipId)
            {
                Contact contact = getContactBySip(sipId, false, "");
                return contact == null ? "" : contact.Id;
            }

            /// <summary>
            /// Points the contact's call channel at its phone, else its profile, with this address, so that calls
            /// to the contact go there, through the number path when isInt is set.
            /// </summary>
            public void SetCallChannel(Contact contact, string address, bool isInt)
            {
                if (contact == null)
                    return;
                List<ContactItemPhone> phones = contact.Phones.ToList();
                List<ContactItemProfile> profiles = contact.Profiles.ToList();
                int phone = phones.FindIndex(p => p.Number == address);
                int profile = profiles.FindIndex(p => p.Login == address || p.Value == address);
                if (phone >= 0)
                    contact.CallChannel = new CallChannel { UsePhone = true, UseInt = isInt, ChanellIndex = phone };
                else if (profile >= 0)
                    contact.CallChannel = new CallChannel { UseProfile = true, UseInt = isInt, ChanellIndex = profile };
            }

            /// <summary>
            /// Shows the new presence in the row and panes of each contact with that login.
            /// </summary>
            public void OnContactStatusChanged(object sender, ContactStatusEventArgs args)
            {
                ContactItemDisplayBase.KeepStatus(args.ContactStatus);
                ContactItemDisplayBase.OnControlThread(itemListView, () =>
                {
                    foreach (S row in itemListView.views.Values.Where(r => r.item != null && ContactItemDisplayBase.LoginOf(r.item) == args.ContactID).ToList())
                        itemService.updateView(row.item.Id);
                });
            }
        }
    }
}
