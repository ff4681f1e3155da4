using System;
using System.Windows.Forms;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;

namespace SipPhone.VippieII.WebApi
{
    /// <summary>The web service calls the main window offers to its panels.</summary>
    public interface IVippieIIWebApi
    {
        void getRatesNumber(string number, Action<WebApiDataGetCRnumber> outerDelegate, Control caller);

        /// <summary>Sends a new contact; false when it has no first name and is not sent.</summary>
        bool addContactWebApi(CTcontactAdd contact);

        void updateContactWebApi(Contact contact);

        /// <summary>Searches the service's users by the number, e-mail or text; the result goes to outerDelegate.</summary>
        void searchContacts(string p_textfromUI, Action<WebApiDataSearch> outerDelegate, Control c);

        /// <summary>Uploads the message's file, then sends the message that names it.</summary>
        void sendFileWebApi(string username, string password, ChatMessage message, Action<WebApiDataUpload> outerDelegate, Control outerControl);

        /// <summary>Downloads the message's file into the user's folder, and opens it when open is set.</summary>
        void downloadFileWebApi(string password, ChatMessage message, bool open);
    }
}
