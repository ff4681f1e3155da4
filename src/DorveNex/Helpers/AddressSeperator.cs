using SipPhone.Common.Contacts;

namespace DorveNex.Helpers
{
    /// <summary>
    /// Picks the address a contact is reached at: the channel chosen on the contact, else its
    /// primary (or first) profile, else its primary (or first) phone. A profile's login and a SIP
    /// phone are reached directly; other phones go through the international path (AddressInt).
    /// </summary>
    internal class AddressSeperator
    {
        public enum SeperatorMode
        {
            schatmode
        }

        private readonly string address = "";
        private readonly bool addressInt;

        public AddressSeperator(Contact contact, SeperatorMode mode)
        {
            ContactItemProfile profile = null;
            ContactItemPhone phone = null;
            CallChannel channel = contact.CallChannel;
            if (channel != null && channel.UseProfile && channel.ChanellIndex >= 0 && channel.ChanellIndex < contact.Profiles.Count())
            {
                profile = contact.Profiles.itemAt(channel.ChanellIndex);
            }
            else if (channel != null && channel.UsePhone && channel.ChanellIndex >= 0 && channel.ChanellIndex < contact.Phones.Count())
            {
                phone = contact.Phones.itemAt(channel.ChanellIndex);
            }
            else
            {
                profile = contact.Profiles.Primary ?? (contact.Profiles.Count() > 0 ? contact.Profiles.itemAt(0) : null);
                if (profile == null)
                {
                    phone = contact.Phones.Primary ?? (contact.Phones.Count() > 0 ? contact.Phones.itemAt(0) : null);
                }
            }

            if (profile != null)
            {
                address = profile.Login;
            }
            else if (phone != null)
            {
                address = phone.Number;
                addressInt = phone.PhoneType != EnumPhoneType.Sip;
            }
        }

        public string getAddress()
        {
            return address;
        }

        public bool getAddressInt()
        {
            return addressInt;
        }
    }
}
