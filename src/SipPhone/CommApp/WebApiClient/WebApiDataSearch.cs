using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Searches the service's users: by phone number ("pn"), e-mail ("em") or free text ("q").</summary>
    public class WebApiDataSearch : WebApiDataBaseString<WebApiDataSearch>
    {
        private List<CTcontact> contacts;

        public WebApiDataSearch(string login, string userName, string password, string type, string text)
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
