using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Changes the user's password; the service refuses it when the old password is wrong.</summary>
    public class EPMKOLHLGOAKLKGFMIJNEKNFFHHHAGDLFGMJ : WebApiDataBaseString<EPMKOLHLGOAKLKGFMIJNEKNFFHHHAGDLFGMJ>
    {
        private string newPassword;

        public EPMKOLHLGOAKLKGFMIJNEKNFFHHHAGDLFGMJ(string login, string userName, string password, string oldPassword, string newPassword)
            : base(login, userName, password, "password.ashx", new Dictionary<string, string> { { "old", oldPassword }, { "new", newPassword } })
        {
            this.newPassword = newPassword;
        }

        public string ENNGLDJJPKJJPLEBGFNAHKCDOKJEEFINKFCD()
        {
            return newPassword;
        }
    }
}
