/*
 * Posts an attachment id to download.ashx and streams the answer body into a file in the user's
 * application data folder. The message and the open flag travel with the request so the result
 * handler can show or open the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SipPhone.Common.Chat;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Downloads a message's attachment into the program's Downloads folder.</summary>
    public class WebApiDataDownload : WebApiDataBaseString<WebApiDataDownload>
    {
        private ChatMessage message;
        private string path;
        private bool open;

        public WebApiDataDownload(string login, string userName, string password, ChatMessage message, string attachmentId, string filePassword, bool open, int width, int height)
            : base(login, userName, password, "download.ashx", new Dictionary<string, string> { { "id", attachmentId } })
        {
            this.message = message;
            this.open = open;
            // The folder path is application data, then the product name, then Downloads, and the
            // attachment id is the file name. Two downloads of the same id therefore write the
            // same file.
            this.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName, "Downloads", attachmentId);
        }

        public ChatMessage getChatMessage()
        {
            return message;
        }

        public string DownloadedFileFullPath()
        {
            return path;
        }

        /// <summary>Whether the file is to be opened once it is downloaded.</summary>
        public bool AttachOpen()
        {
            return open;
        }

        public void AttachOpenSet(bool open)
        {
            this.open = open;
        }

        /// <summary>
        /// This runs only after a successful status, so ResCode still holds that status and is
        /// returned unchanged. The folder is created first because File.Create fails when it is
        /// missing, and File.Create overwrites an existing file. A write failure reaches process,
        /// which sets ResCode to 0.
        /// </summary>
        protected override int readResult(Stream answer)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = File.Create(path))
            {
                answer.CopyTo(file);
            }
            return ResCode;
        }
    }
}
