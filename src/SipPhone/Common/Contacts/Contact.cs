using System;
using System.Collections;
using System.Collections.Generic;
using SipPhone.Common.DataTypes;

namespace SipPhone.Common.Contacts
{
    /// <summary>
    /// The kind of a contact's phone. Several names stand for one kind, as the parts of the program name them:
    /// a home number (Phone1), a mobile number and a SIP address.
    /// </summary>
    public enum EnumPhoneType
    {
        Phone1 = 0,
        eptHome = Phone1,
        etHome = Phone1,
        Mobile = 1,
        SipAddress = 2,
        Sip = SipAddress,
        eptSip = SipAddress,
        etSip = SipAddress
    }

    /// <summary>
    /// How contact lists are ordered: by display name, or favourites (higher rank) first and then by display name.
    /// </summary>
    public enum EnumContactSortStyle
    {
        ecssDisplayName,
        ecssRankDisplayName
    }

    /// <summary>
    /// Which of a contact's entries a call goes to: a profile or a phone, by its index (rank), and whether the
    /// number is dialled as an internal one.
    /// </summary>
    public class CallChannel
    {
        public bool UseProfile;
        public bool UsePhone;
        public bool UseInt;
        public int ChanellIndex;
    }

    /// <summary>
    /// What a contact's phones and profiles share: the contact they belong to and their rank (place) in its list.
    /// </summary>
    public class ContactItem
    {
        public string ContactID = "";
        public int Rank;
    }

    public class ContactItemPhone : ContactItem
    {
        public string Name = "";
        public EnumPhoneType PhoneType;
        public string Number = "";
        public bool CanSMS;
        public bool CanVideo;
        public double Pricing;

        public ContactItemPhone()
        {
        }

        public ContactItemPhone(string contactId, string name, int rank, EnumPhoneType phoneType, string number, bool canSMS, bool canVideo, double pricing)
        {
            ContactID = contactId;
            Name = name;
            Rank = rank;
            PhoneType = phoneType;
            Number = number;
            CanSMS = canSMS;
            CanVideo = canVideo;
            Pricing = pricing;
        }
    }

    /// <summary>
    /// A contact's account with the provider: its login and the personal data the provider keeps for it.
    /// </summary>
    public class ContactItemProfile : ContactItem
    {
        public string Label = "";
        public int Type;
        public string Value = "";
        public string Login = "";
        public string FirstName = "";
        public string LastName = "";
        public string Email = "";
        public string City = "";
        public string Country = "";
        public string CountryCode = "";
        /// <summary>The profile calls and messages go to first.</summary>
        public bool Primary;
    }

    /// <summary>
    /// A contact's phones or profiles, kept in rank order.
    /// </summary>
    public class ContactItemList<T> : IEnumerable<T> where T : ContactItem
    {
        private readonly List<T> items = new List<T>();

        public ContactItemList()
        {
        }

        /// <summary>
        /// A list holding the items in the order given, as a contact read back from a file has them.
        /// </summary>
        public ContactItemList(IEnumerable<T> items)
        {
            this.items.AddRange(items);
        }

        /// <summary>
        /// Adds the item after every item whose rank is not higher.
        /// </summary>
        public void itemAdd(T item)
        {
            int i = items.FindIndex(x => x.Rank > item.Rank);
            items.Insert(i < 0 ? items.Count : i, item);
        }

        public void itemAddEnd(T item)
        {
            items.Add(item);
        }

        public T itemAt(int index)
        {
            return items[index];
        }

        public int Count()
        {
            return items.Count;
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// The first entry, or null when there is none.
        /// </summary>
        public T Primary
        {
            get { return items.Count > 0 ? items[0] : null; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Contact : ItemCommon, IComparable<Contact>
    {
        /// <summary>
        /// The order every contact list is sorted in.
        /// </summary>
        public static EnumContactSortStyle CurrentSortStyle = EnumContactSortStyle.ecssDisplayName;

        public string LastName = "";
        public string DisplayName = "";
        public string Username = "";
        /// <summary>
        /// Above zero for a favourite.
        /// </summary>
        public int Rank;
        public string Custom1 = "";
        /// <summary>
        /// A contact made up for an address that no stored contact has.
        /// </summary>
        public bool Unknown;
        public bool Deleted;
        public bool Synchronized;
        public int CurrentProfile = -1;
        public DateTime DateEdited = DateTime.Now;
        public ContactItemList<ContactItemPhone> Phones = new ContactItemList<ContactItemPhone>();
        public ContactItemList<ContactItemProfile> Profiles = new ContactItemList<ContactItemProfile>();
        public CallChannel CallChannel = new CallChannel();

        public Contact()
        {
        }

        public Contact(string id)
        {
            Id = id;
        }

        /// <summary>
        /// A copy holding the same phones and profiles and its own call channel.
        /// </summary>
        public Contact(Contact source)
        {
            Id = source.Id;
            FirstName = source.FirstName;
            LastName = source.LastName;
            DisplayName = source.DisplayName;
            Username = source.Username;
            Rank = source.Rank;
            Custom1 = source.Custom1;
            Unknown = source.Unknown;
            Deleted = source.Deleted;
            Synchronized = source.Synchronized;
            CurrentProfile = source.CurrentProfile;
            DateEdited = source.DateEdited;
            foreach (ContactItemPhone phone in source.Phones)
            {
                Phones.itemAddEnd(phone);
            }
            foreach (ContactItemProfile profile in source.Profiles)
            {
                Profiles.itemAddEnd(profile);
            }
            CallChannel = new CallChannel { UseProfile = source.CallChannel.UseProfile, UsePhone = source.CallChannel.UsePhone, UseInt = source.CallChannel.UseInt, ChanellIndex = source.CallChannel.ChanellIndex };
        }

        /// <summary>
        /// Orders contacts as CurrentSortStyle says, display names compared without regard to case.
        /// </summary>
        public int CompareTo(Contact other)
        {
            if (CurrentSortStyle == EnumContactSortStyle.ecssRankDisplayName && Rank != other.Rank)
            {
                return other.Rank.CompareTo(Rank);
            }
            return string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// A group of contacts.
    /// </summary>
    public class Group : ItemCommon
    {
    }
}
