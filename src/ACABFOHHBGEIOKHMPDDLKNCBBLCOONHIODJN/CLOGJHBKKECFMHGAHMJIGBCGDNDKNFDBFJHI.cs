using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Downloads the avatar of a contact's login; 404 when it has none.</summary>
    public class CLOGJHBKKECFMHGAHMJIGBCGDNDKNFDBFJHI : WebApiDataBaseString<CLOGJHBKKECFMHGAHMJIGBCGDNDKNFDBFJHI>
    {
        private string id;
        private Bitmap image;

        public CLOGJHBKKECFMHGAHMJIGBCGDNDKNFDBFJHI(string login, string userName, string password, string id, int width, int height)
            : base(login, userName, password, "avatar.ashx", new Dictionary<string, object> { { "id", id }, { "w", width }, { "h", height } })
        {
            this.id = id;
        }

        public Bitmap KEGJJKMCMCHKIEANNFOACMPJPNHNBLEDHNLO()
        {
            return image;
        }

        public string APPMAEHNMLJMBPIOCMKFCMHFGKLBHHOFMPND()
        {
            return id;
        }

        protected override int readResult(Stream answer)
        {
            return readBitmap(answer, out image);
        }
    }
}
