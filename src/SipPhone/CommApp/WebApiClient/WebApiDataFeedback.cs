/*
 * Posts the user's text to feedback.ashx. The answer text is read but ignored, so ResCode stays
 * the HTTP status.
 */
using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Sends the user's feedback text.</summary>
    public class WebApiDataFeedback : WebApiDataBaseString<WebApiDataFeedback>
    {
        public WebApiDataFeedback(string login, string userName, string password, string text)
            : base(login, userName, password, "feedback.ashx", new Dictionary<string, string> { { "text", text } })
        {
        }
    }
}
