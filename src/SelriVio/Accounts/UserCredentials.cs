/*
 * Holds a user and password pair. ToString shows only the user, or "NoUser" when it is null or
 * empty.
 */
namespace SelriVio.Accounts
{
	internal class UserCredentials
	{
        public string User;
        public string Password;
        public UserCredentials(string user, string password)
		{
            this.User = user;
			this.Password = password;
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(this.User))
			{
				return "NoUser";
			}
			return this.User;
		}
	}
}
