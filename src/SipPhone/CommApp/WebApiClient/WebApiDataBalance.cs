/*
 * Posts an empty data object to balance.ashx and deserializes the JSON answer into a CTbalance for
 * the result handlers.
 */
namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>Reads the account balance.</summary>
    public class WebApiDataBalance : WebApiDataBaseString<WebApiDataBalance>
    {
        private CTbalance balance;

        public WebApiDataBalance(string login, string userName, string password) : base(login, userName, password, "balance.ashx", null)
        {
        }

        public CTbalance getBalance()
        {
            return balance;
        }

        /// <summary>
        /// ResCode ends as 200 when the answer parses and 0 when it does not. balance stays null
        /// after an HTTP error or a parse failure.
        /// </summary>
        protected override int processResult(string json)
        {
            return parse(json, out balance);
        }
    }
}
