/*
 * Posts an empty data object to profile.ashx and deserializes the JSON answer into a
 * CTpresonalData for the result handlers.
 */
namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Reads the user's personal data.</summary>
    public class WebApiDataPersonalData : WebApiDataBaseString<WebApiDataPersonalData>
    {
        private CTpresonalData personalData;

        public WebApiDataPersonalData(string login, string userName, string password) : base(login, userName, password, "profile.ashx", null)
        {
        }

        public CTpresonalData getPersonalData()
        {
            return personalData;
        }

        /// <summary>
        /// This runs only after a successful status. ResCode becomes 200 when the answer parses,
        /// otherwise 0, and personalData stays null on any failure.
        /// </summary>
        protected override int processResult(string json)
        {
            return parse(json, out personalData);
        }
    }
}
