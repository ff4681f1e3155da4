/*
 * Uploads the file at a chat message's full path to upload.ashx. The base asks getFilePath what to
 * send and passes the one-line answer to processResult, which keeps the answer trimmed in ResLine.
 */
using System.IO;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Chat;

namespace SipPhone.VippieII.WebApi
{
    /// <summary>Uploads a message's attachment file; ResLine is the id the service gives the file.</summary>
    public class WebApiDataUpload : WebApiDataBaseSendFile<WebApiDataUpload>
    {
        public ChatMessage Message;
        public string FileName;
        public string ResLine;

        public WebApiDataUpload(string login, string userName, string password, ChatMessage message, string filePassword, string fileOwner)
            : base(login, userName, password, "upload.ashx")
        {
            this.Message = message;
            // The path is taken once, when the request is built, so later changes to the message's
            // path do not affect what is sent.
            this.FileName = message.PathFull;
        }

        protected override string getFilePath()
        {
            return FileName;
        }

        protected override int processResult(string line)
        {
            ResLine = line.Trim();
            // A blank answer returns 0 because it carries no file id. Otherwise the base's ResCode
            // stands.
            return string.IsNullOrEmpty(ResLine) ? 0 : ResCode;
        }
    }
}
