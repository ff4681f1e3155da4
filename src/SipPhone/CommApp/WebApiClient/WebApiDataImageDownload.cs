/*
 * Posts an attachment id to download.ashx, decodes the answer as a picture, and saves it as a JPEG
 * at the caller's path.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SipPhone.Common.Chat;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Downloads a message's picture attachment and saves it, shrunk to the given size, as a JPEG file.</summary>
    public class WebApiDataImageDownload : WebApiDataBaseString<WebApiDataImageDownload>
    {
        private ChatMessage message;
        private string path;
        private int width;
        private int height;

        public WebApiDataImageDownload(string login, string userName, string password, ChatMessage message, string attachmentId, string path, bool open, int width, int height)
            : base(login, userName, password, "download.ashx", new Dictionary<string, string> { { "id", attachmentId } })
        {
            this.message = message;
            this.path = path;
            this.width = width;
            this.height = height;
        }

        public ChatMessage getMessage()
        {
            return message;
        }

        public string getPath()
        {
            return path;
        }

        /// <summary>
        /// ResCode is 200 when the body is an image and 0 when it is not, in which case no file is
        /// written. A save failure escapes to process, which sets ResCode to 0.
        /// </summary>
        protected override int readResult(Stream answer)
        {
            Bitmap image;
            int code = readBitmap(answer, out image);
            if (image != null)
            {
                using (image)
                using (Bitmap thumbnail = new Bitmap(image, width > 0 ? width : image.Width, height > 0 ? height : image.Height))
                {
                    thumbnail.Save(path, ImageFormat.Jpeg);
                }
            }
            return code;
        }
    }
}
