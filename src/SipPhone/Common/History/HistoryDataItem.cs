using System;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;

namespace SipPhone.Common.History
{
    /// <summary>
    /// The kind of a history entry. CtShowAll and CtAll select every kind in a filter.
    /// </summary>
    public enum CallTypeE
    {
        CtNotSpecified,
        CtCallMissed,
        CtCallNotAnswered,
        CtCallRecieved,
        CtCallDialed,
        CtRecording,
        CtVoicemailNew,
        CtVoicemailUnheard,
        CtVoicemailOld,
        CtAll,
        CtShowAll
    }

    /// <summary>
    /// The history rows a store has read: the whole current history, or the one item read by its id.
    /// </summary>
    public enum EHistoryTableType
    {
        httCurrentHistory,
        httOneItemTable
    }

    /// <summary>
    /// One entry of the history: a call, a recording or a voicemail message, with the remote party's address.
    /// </summary>
    public class HistoryDataItem : ItemCommon
    {
        public Contact Contact;
        public string Address = "";
        public string Domain = "";
        public bool AddressInt;
        public string DisplayName = "";
        public string ContactID = "";
        public string Custom1 = "";
        public TimeSpan Duration;
        public TimeSpan RecDuration;
        public bool RecIsVideo;
        public string RecFilename = "";
        public CallTypeE CallType = CallTypeE.CtNotSpecified;
        public DateTime DateAdded = DateTime.Now;
        public string Details = "";

        public void CopyTo(HistoryDataItem target)
        {
            target.Id = Id;
            target.FirstName = FirstName;
            target.Contact = Contact;
            target.Address = Address;
            target.Domain = Domain;
            target.AddressInt = AddressInt;
            target.DisplayName = DisplayName;
            target.ContactID = ContactID;
            target.Custom1 = Custom1;
            target.Duration = Duration;
            target.RecDuration = RecDuration;
            target.RecIsVideo = RecIsVideo;
            target.RecFilename = RecFilename;
            target.CallType = CallType;
            target.DateAdded = DateAdded;
            target.Details = Details;
        }
    }
}
