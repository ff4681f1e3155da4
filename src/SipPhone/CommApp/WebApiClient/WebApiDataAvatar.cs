/*
 * Asks avatar.ashx for one login's avatar at the given width and height, and keeps the answer as a
 * Bitmap for the result handlers. The request body is {"l": login, "d": {"id", "w", "h"}}.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Downloads the avatar of a login; 404 when it has none.</summary>
    public class WebApiDataAvatar : WebApiDataBaseString<WebApiDataAvatar>
    {
        private string id;
        private Bitmap image;

        public WebApiDataAvatar(string login, string userName, string password, string id, int width, int height)
            : base(login, userName, password, "avatar.ashx", new Dictionary<string, object> { { "id", id }, { "w", width }, { "h", height } })
        {
            this.id = id;
        }

        public Bitmap getAvatarImage()
        {
            return image;
        }

        public string getId()
        {
            return id;
        }

        /// <summary>
        /// This runs only on a successful status. ResCode ends as 200 for an image and 0 otherwise.
        /// After an HTTP error status, image stays null.
        /// </summary>
        protected override int readResult(Stream answer)
        {
            return readBitmap(answer, out image);
        }
    }
}
