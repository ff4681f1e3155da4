using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Sends the user's feedback text.</summary>
    public class EADJNLMFBPIMHNFAJNIIBPHCGALMJNIBOKIF : WebApiDataBaseString<EADJNLMFBPIMHNFAJNIIBPHCGALMJNIBOKIF>
    {
        public EADJNLMFBPIMHNFAJNIIBPHCGALMJNIBOKIF(string login, string userName, string password, string text)
            : base(login, userName, password, "feedback.ashx", new Dictionary<string, string> { { "text", text } })
        {
        }
    }
}
