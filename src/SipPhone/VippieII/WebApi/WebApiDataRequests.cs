/*
 * Defines two service requests on WebApiDataBaseString. Each names its endpoint and query values
 * to the base constructor. The rates request also keeps the number it asked about and parses the
 * JSON answer into a CRnumber. The voicemail request adds nothing to the base.
 */
using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace SipPhone.VippieII.WebApi
{
    /// <summary>Reads the call and message rates of a number.</summary>
    public class WebApiDataGetCRnumber : WebApiDataBaseString<WebApiDataGetCRnumber>
    {
        /// <summary>
        /// Kept so that a callback can check which number an answer belongs to.
        /// DialpadControl.ShowCallCost uses it this way.
        /// </summary>
        private string number;
        private CRnumber result;

        public WebApiDataGetCRnumber(string login, string userName, string password, string number)
            : base(login, userName, password, "rates.ashx", new Dictionary<string, string> { { "number", number } })
        {
            this.number = number;
        }

        public string getNumber()
        {
            return number;
        }

        public CRnumber getResult()
        {
            return result;
        }

        /// <summary>
        /// The base calls this with the response text. The code parse returns becomes the result
        /// code, and parse fills result.
        /// </summary>
        protected override int processResult(string json)
        {
            return parse(json, out result);
        }
    }

    /// <summary>Saves one voicemail setting of the user.</summary>
    public class WebApiDataSetVoicemail : WebApiDataBaseString<WebApiDataSetVoicemail>
    {
        public WebApiDataSetVoicemail(string login, string userName, string password, int setting, string value)
            : base(login, userName, password, "voicemail_set.ashx", new Dictionary<string, object> { { "setting", setting }, { "value", value } })
        {
        }
    }
}
