using SipPhone.Common.Contacts;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Deletes a contact from the service; the local contact goes with the request to its result handler.</summary>
    public class WebApiDataContactDelete : WebApiDataBaseString<WebApiDataContactDelete>
    {
        private Contact contact;

        public WebApiDataContactDelete(string login, string userName, string password, CTcontactDelete delete, Contact contact)
            : base(login, userName, password, "contact_delete.ashx", delete)
        {
            this.contact = contact;
        }

        public Contact getLocalContact()
        {
            return contact;
        }
    }
}
