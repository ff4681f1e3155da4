using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Reads the account balance.</summary>
    public class OOFNMHGPJHDPBPDCJCBKGGDJMHHHNDGNEKIJ : WebApiDataBaseString<OOFNMHGPJHDPBPDCJCBKGGDJMHHHNDGNEKIJ>
    {
        private CTbalance balance;

        public OOFNMHGPJHDPBPDCJCBKGGDJMHHHNDGNEKIJ(string login, string userName, string password) : base(login, userName, password, "balance.ashx", null)
        {
        }

        public CTbalance CDGBLDHPAFIBMKPJMAEPCPMMFAHIJPELCBFP()
        {
            return balance;
        }

        protected override int processResult(string json)
        {
            return parse(json, out balance);
        }
    }
}
