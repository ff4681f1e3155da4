using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Contacts;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Deletes a contact from the service; the local contact goes with the request to its result handler.</summary>
    public class CAMKCFNJAEJEBKKKJENKJJOFGHLLALGOMDAH : WebApiDataBaseString<CAMKCFNJAEJEBKKKJENKJJOFGHLLALGOMDAH>
    {
        private Contact contact;

        public CAMKCFNJAEJEBKKKJENKJJOFGHLLALGOMDAH(string login, string userName, string password, CTcontactDelete delete, Contact contact)
            : base(login, userName, password, "contact_delete.ashx", delete)
        {
            this.contact = contact;
        }

        public Contact FDKACHBFGPMMNDDEGKNDCFBLLKGIJLAGEILE()
        {
            return contact;
        }
    }
}
