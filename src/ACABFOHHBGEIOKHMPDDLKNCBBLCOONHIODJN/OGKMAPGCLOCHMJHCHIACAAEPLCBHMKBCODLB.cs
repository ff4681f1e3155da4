using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Searches the service's users: by phone number ("pn"), e-mail ("em") or free text ("q").</summary>
    public class OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB : WebApiDataBaseString<OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB>
    {
        public OGKMAPGCLOCHMJHCHIACAAEPLCBHMKBCODLB(string login, string userName, string password, string type, string text)
            : base(login, userName, password, "search.ashx", new Dictionary<string, string> { { type, text } })
        {
        }
    }
}
