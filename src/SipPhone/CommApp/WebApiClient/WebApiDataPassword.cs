using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Changes the user's password; the service refuses it when the old password is wrong.</summary>
    public class WebApiDataPassword : WebApiDataBaseString<WebApiDataPassword>
    {
        private string newPassword;

        public WebApiDataPassword(string login, string userName, string password, string oldPassword, string newPassword)
            : base(login, userName, password, "password.ashx", new Dictionary<string, string> { { "old", oldPassword }, { "new", newPassword } })
        {
            this.newPassword = newPassword;
        }

        public string getNewPassword()
        {
            return newPassword;
        }
    }
}
