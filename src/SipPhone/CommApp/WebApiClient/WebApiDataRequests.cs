using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Newtonsoft.Json.Linq;
using RegistrationApi;
using SipPhone.VippieII.WebApi;

namespace SipPhone.CommApp.WebApiClient
{
    public static class WebApiRequest
    {
        /// <summary>The answer to a sign-in: the code and the SIP account it gives.</summary>
        public interface AuthorizeResponse
        {
            int ResCode { get; }

            CTauthorize GetAuthorize();
        }
    }

    /// <summary>The first request: whether the service answers, and the lowest program version it accepts.</summary>
    public class WebHello : WebApiDataBaseString<WebHello>
    {
        private HData hdata;

        public WebHello(string login) : base(login, null, null, "hello.ashx", null)
        {
        }

        public HData getHdata()
        {
            return hdata;
        }

        /// <summary>True when this program's version is at least mv, the lowest the service accepts.</summary>
        public bool verCheck(string mv)
        {
            Version minimum, current;
            if (string.IsNullOrEmpty(mv))
            {
                return true;
            }
            return Version.TryParse(mv, out minimum)
                && Version.TryParse(SipPhone.VippieII.Properties.ConfigurationSettings.Default.DISPLAY_VERSION, out current)
                && current >= minimum;
        }

        protected override string getCreditentials()
        {
            return basicCreditentials(WebApiDataBase.user, WebApiDataBase.password);
        }

        protected override int processResult(string json)
        {
            return parse(json, out hdata);
        }
    }

    /// <summary>Signs in with the user's login and password; the answer is the SIP account to register.</summary>
    public class WebAuthorize : WebApiDataBaseString<WebAuthorize>, WebApiRequest.AuthorizeResponse
    {
        private CTauthorize authorize;

        public WebAuthorize(string login, string userName, string password) : base(login, userName, password, "authorize.ashx", null)
        {
        }

        public CTauthorize GetAuthorize()
        {
            return authorize;
        }

        protected override int processResult(string json)
        {
            return parse(json, out authorize);
        }
    }

    /// <summary>Reads the contacts of a group; the group is given as JSON, {"id":0} for all contacts.</summary>
    public class WebGetGroupContact : WebApiDataBaseString<WebGetGroupContact>, GroupContactResponse
    {
        private List<CTcontact> contacts;

        public WebGetGroupContact(string login, string userName, string password, string group) : base(login, userName, password, "contacts.ashx", new JRaw(group))
        {
        }

        public List<CTcontact> getContacts()
        {
            return contacts;
        }

        protected override int processResult(string json)
        {
            return parse(json, out contacts);
        }
    }

    /// <summary>Asks which of the user's contacts changed their avatar after the given time.</summary>
    public class WebGetAvatars : WebApiDataBaseString<WebGetAvatars>, AvatarChangesResponse
    {
        private List<ATcheck> changed;

        public WebGetAvatars(string login, string userName, string password, DateTime changedAfter)
            : base(login, userName, password, "avatars.ashx", new Dictionary<string, object> { { "date", changedAfter.ToUniversalTime() } })
        {
        }

        public List<ATcheck> getChangedAvatars()
        {
            return changed;
        }

        protected override int processResult(string json)
        {
            return parse(json, out changed);
        }
    }

    /// <summary>Adds a contact; the answer is the contact as the service stored it, with its id.</summary>
    public class WebApiDataContactAdd : WebApiDataBaseString<WebApiDataContactAdd>, ContactAddResponse
    {
        private CTcontact added;

        public WebApiDataContactAdd(string login, string userName, string password, CTcontactAdd contact) : base(login, userName, password, "contact_add.ashx", contact)
        {
        }

        public CTcontact getAddedContact()
        {
            return added;
        }

        protected override int processResult(string json)
        {
            return parse(json, out added);
        }
    }

    /// <summary>Replaces a contact's names and items; the answer is the contact as the service stored it.</summary>
    public class WebApiDataContactUpdate : WebApiDataBaseString<WebApiDataContactUpdate>
    {
        private CTcontact contact;

        public WebApiDataContactUpdate(string login, string userName, string password, CTcontactChange change) : base(login, userName, password, "contact_update.ashx", change)
        {
        }

        public CTcontact getContact()
        {
            return contact;
        }

        protected override int processResult(string json)
        {
            return parse(json, out contact);
        }
    }

    /// <summary>Reads the user's voicemail settings.</summary>
    public class WebApiDataVoicemail : WebApiDataBaseString<WebApiDataVoicemail>, WebApiDataGetVoicemail
    {
        public WebApiDataVoicemail(string login, string userName, string password) : base(login, userName, password, "voicemail.ashx", null)
        {
        }
    }

    /// <summary>Creates a new account; sent with the program's credentials, 201 when it was created.</summary>
    public class WebApiDataRegister : WebApiDataBaseString<WebApiDataRegister>, RegisterUserResponse
    {
        public WebApiDataRegister(string login, string userName, string password, string email)
            : base(login, userName, password, "register.ashx", new Dictionary<string, string> { { "login", userName }, { "password", password }, { "email", email } })
        {
        }

        protected override string getCreditentials()
        {
            return basicCreditentials(WebApiDataBase.user, WebApiDataBase.password);
        }
    }

    /// <summary>Removes the user's account from the service.</summary>
    public class WebApiDataRemove : WebApiDataBaseString<WebApiDataRemove>
    {
        public WebApiDataRemove(string login, string userName, string password) : base(login, userName, password, "remove.ashx", null)
        {
        }
    }
}
