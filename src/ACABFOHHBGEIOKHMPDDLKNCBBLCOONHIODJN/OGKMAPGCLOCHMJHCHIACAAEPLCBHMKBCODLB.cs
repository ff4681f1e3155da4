using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Searches the service's users: by phone number ("pn"), e-mail ("em") or free text ("q").</summary>
    public class OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB : WebApiDataBaseString<OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB>
    {
        private List<CTcontact> contacts;

        public OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB(string login, string userName, string password, string type, string text)
            : base(login, userName, password, "search.ashx", new Dictionary<string, string> { { type, text } })
        {
        }

        /// <summary>The users found, each as a contact whose items carry its login.</summary>
        public List<CTcontact> getContacts()
        {
            return contacts;
        }

        protected override int processResult(string json)
        {
            return parse(json, out contacts);
        }
    }
}
