using System;
using System.Collections.Generic;

using SipPhone.Common.Logger;

namespace SipPhone.Common.Contacts
{
    /// <summary>A contact's presence: reachable, reachable through a push notice, or offline.</summary>
    public enum EnumContactState
    {
        ecsOnline,
        ecsPush,
        escOffline
    }

    /// <summary>The last known presence of one contact: state, status line and avatar change time.</summary>
    public class ContactStatus
    {
        public string ContactID = "";
        public EnumContactState State = EnumContactState.escOffline;
        public DateTime AvatarLC;
        public string StatusLine = "";
        public DateTime StatusLineTime;
        public string AvatarPath = "";
    }

    public class ContactStatusEventArgs : EventArgs
    {
        public ContactStatusEventArgs(ContactStatus status)
        {
            ContactStatus = status;
        }

        public string ContactID { get { return ContactStatus.ContactID; } }

        public ContactStatus ContactStatus { get; private set; }
    }

    /// <summary>
    /// Keeps each contact's presence as the presence notices report it, tells the listeners of
    /// every change and asks for a contact's avatar when its change time is newer than the one
    /// known.
    /// </summary>
    public class ContactStatusManager
    {
        private readonly Dictionary<string, ContactStatus> statuses = new Dictionary<string, ContactStatus>();

        public event EventHandler<ContactStatusEventArgs> ContactStatusChanged;

        /// <summary>Fetches a contact's avatar: the contact id and the avatar's change time.</summary>
        public Action<string, DateTime> getAvatarD;

        /// <summary>
        /// The contact's avatar is now the file at this path ("" when it has none), as of the given time; the
        /// lists are told so they show it.
        /// </summary>
        public void updateAvatar(string contactId, string avatarPath, DateTime changeTime)
        {
            ContactStatus status;
            lock (statuses)
            {
                ContactStatus old;
                statuses.TryGetValue(contactId, out old);
                status = old == null ? new ContactStatus { ContactID = contactId } : new ContactStatus { ContactID = contactId, State = old.State, AvatarLC = old.AvatarLC, StatusLine = old.StatusLine, StatusLineTime = old.StatusLineTime };
                status.AvatarPath = avatarPath;
                if (changeTime > status.AvatarLC)
                    status.AvatarLC = changeTime;
                statuses[contactId] = status;
            }
            if (ContactStatusChanged != null)
                ContactStatusChanged(this, new ContactStatusEventArgs(status));
        }

        public void updateCurrentStatus(string contactId, EnumContactState state, DateTime avatarLC, string statusLine, DateTime statusLineTime)
        {
            ContactStatus status;
            bool avatarChanged;
            lock (statuses)
            {
                if (!statuses.TryGetValue(contactId, out status))
                {
                    status = new ContactStatus { ContactID = contactId };
                    statuses.Add(contactId, status);
                }
                avatarChanged = avatarLC > status.AvatarLC;
                bool changed = avatarChanged || status.State != state || status.StatusLine != statusLine || status.StatusLineTime != statusLineTime;
                if (!changed)
                    return;
                status = new ContactStatus { ContactID = contactId, State = state, AvatarLC = avatarLC, StatusLine = statusLine, StatusLineTime = statusLineTime, AvatarPath = status.AvatarPath };
                statuses[contactId] = status;
            }
            CommonLogger.Debug("ContactStatusManager, updateCurrentStatus: " + contactId + " " + state.ToString());
            if (avatarChanged && getAvatarD != null)
                getAvatarD(contactId, avatarLC);
            if (ContactStatusChanged != null)
                ContactStatusChanged(this, new ContactStatusEventArgs(status));
        }
    }
}
