using SipPhone.CommApp.WebApiClient;

namespace ACABFOHHBGEIOKHMPDDLKNCBBLCOONHIODJN
{
    /// <summary>Reads the user's personal data.</summary>
    public class KIMIHKPPHFPAEIDHPHDJKOLACNDEKDEAMIOB : WebApiDataBaseString<KIMIHKPPHFPAEIDHPHDJKOLACNDEKDEAMIOB>
    {
        private CTpresonalData personalData;

        public KIMIHKPPHFPAEIDHPHDJKOLACNDEKDEAMIOB(string login, string userName, string password) : base(login, userName, password, "profile.ashx", null)
        {
        }

        public CTpresonalData JFKJJNEKBCOGBLGKIKPHBNDGIKOIANNNFJAH()
        {
            return personalData;
        }

        protected override int processResult(string json)
        {
            return parse(json, out personalData);
        }
    }
}
