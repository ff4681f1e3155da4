using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;

namespace SipPhone.Common.Contacts
{
    /// <summary>
    /// A pane that shows one contact: the rows of the contact lists and their view and edit panes derive from it.
    /// Its static helpers name a contact, and keep and show its presence, for every list that shows contacts.
    /// </summary>
    public class ContactItemDisplayBase : GenericDisplay<Contact>
    {
        private bool isChecked;
        private static readonly Dictionary<string, ContactStatus> statuses = new Dictionary<string, ContactStatus>();

        /// <summary>
        /// Set while the contact is picked in a list where contacts are picked.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                updateThisView();
            }
        }

        /// <summary>
        /// The name a list shows for the contact: its display name, else its first and last name, else its first
        /// address, else its user name.
        /// </summary>
        public static string NameOf(Contact contact)
        {
            if (contact == null)
                return "";
            if (!String.IsNullOrEmpty(contact.DisplayName))
                return contact.DisplayName;
            string name = (contact.FirstName + " " + contact.LastName).Trim();
            if (name.Length > 0)
                return name;
            string address = AddressOf(contact);
            return address.Length > 0 ? address : contact.Username;
        }

        /// <summary>
        /// The name a list shows for an entry with another party (a call, a message): its contact's name when it
        /// has one, else the display name the entry was stored with, else its address.
        /// </summary>
        public static string NameOf(Contact contact, string displayName, string address)
        {
            string name = contact != null ? NameOf(contact) : displayName;
            return String.IsNullOrEmpty(name) ? address : name;
        }

        /// <summary>
        /// The contact's first number, else the login of its first profile, else an empty string.
        /// </summary>
        public static string AddressOf(Contact contact)
        {
            ContactItemPhone phone = contact.Phones.FirstOrDefault();
            ContactItemProfile profile = contact.Profiles.FirstOrDefault();
            return phone != null ? phone.Number : profile != null ? profile.Login : "";
        }

        /// <summary>
        /// The login of the contact's first profile, by which presence notices and avatars name the contact; null
        /// when there is no contact or it has no profile.
        /// </summary>
        public static string LoginOf(Contact contact)
        {
            ContactItemProfile profile = contact != null ? contact.Profiles.FirstOrDefault() : null;
            return profile != null ? profile.Login : null;
        }

        /// <summary>
        /// Shows the contact's avatar in the picture box, from the file its presence last named; nothing while it
        /// has none.
        /// </summary>
        public static void ShowAvatar(PictureBox picture, Contact contact)
        {
            string login = LoginOf(contact);
            ContactStatus status = null;
            lock (statuses)
            {
                if (login != null)
                    statuses.TryGetValue(login, out status);
            }
            Image old = picture.Image;
            // Read into memory, so the file stays free for the next avatar that replaces it.
            picture.Image = status != null && File.Exists(status.AvatarPath) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(status.AvatarPath))) : null;
            if (old != null)
                old.Dispose();
        }

        /// <summary>
        /// Keeps the contact's presence, as a presence notice tells it, for the rows that show the contact.
        /// </summary>
        public static void KeepStatus(ContactStatus status)
        {
            lock (statuses)
            {
                statuses[status.ContactID] = status;
            }
        }

        /// <summary>
        /// The name with the contact's presence after it, as the rows show it: the state and the status line;
        /// the name alone while no presence of the contact is known.
        /// </summary>
        public static string WithStatus(string name, string contactId)
        {
            ContactStatus status;
            lock (statuses)
            {
                if (contactId == null || !statuses.TryGetValue(contactId, out status))
                    return name;
            }
            string state = status.State == EnumContactState.ecsOnline ? "online" : status.State == EnumContactState.ecsPush ? "reachable" : "offline";
            return name + "  (" + (String.IsNullOrEmpty(status.StatusLine) ? state : state + ": " + status.StatusLine) + ")";
        }

        /// <summary>
        /// The label at the top of a pane that names what the pane shows.
        /// </summary>
        public static Label TitleLabel()
        {
            Label title = new Label { Dock = DockStyle.Top, Height = 30 };
            title.Font = new Font(title.Font.FontFamily, 14f, FontStyle.Bold);
            return title;
        }

        /// <summary>
        /// The contact the finder gives the address to (a number when isInt is set, else a SIP address), made up
        /// when create is set; null without a finder.
        /// </summary>
        public static Contact FindByAddress(IContactFinder finder, string address, bool isInt, bool create, string newId)
        {
            return finder == null ? null : isInt ? finder.getContactByInt(address, create, newId) : finder.getContactBySip(address, create, newId);
        }

        /// <summary>
        /// Whether the finder gives the address to the contact.
        /// </summary>
        public static bool IsAddressOf(IContactFinder finder, Contact contact, string address, bool isInt)
        {
            Contact owner = FindByAddress(finder, address, isInt, false, "");
            return owner != null && owner.Id == contact.Id;
        }

        /// <summary>
        /// True when the text is empty or found in the name, whatever the case.
        /// </summary>
        public static bool MatchesText(string name, string text)
        {
            return String.IsNullOrEmpty(text) || (name ?? "").IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Runs the action on the thread that made the control, at once when that is this thread.
        /// </summary>
        public static void OnControlThread(Control control, Action action)
        {
            if (control.IsHandleCreated && control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// Lets the control be dragged: once the mouse moves with the left button held past the drag size, the data
        /// made then is dragged, to be dropped on a bin or a list.
        /// </summary>
        public static void DragOnMove(Control control, Func<object> dragData)
        {
            Point start = Point.Empty;
            control.MouseDown += (sender, e) => start = e.Location;
            control.MouseMove += (sender, e) =>
            {
                Size drag = SystemInformation.DragSize;
                if (e.Button == MouseButtons.Left && (Math.Abs(e.X - start.X) > drag.Width || Math.Abs(e.Y - start.Y) > drag.Height))
                {
                    object data = dragData();
                    if (data != null)
                        control.DoDragDrop(data, DragDropEffects.Copy);
                }
            };
        }
    }
}
