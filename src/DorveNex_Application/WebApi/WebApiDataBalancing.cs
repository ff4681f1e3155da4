/*
 * Requests a server list from the web API and keeps it for GetServers. The URL is the shared base
 * address plus a fixed page name, and the request body is built from an empty dictionary. The
 * credentials are base64 of "user:password", taken from the static WebApiDataBase fields and not
 * from the constructor arguments. processResult parses the reply into BServers and reports 200 or
 * 0.
 */
using System;
using Newtonsoft.Json;
using SipPhone.Common.Logger;
using SipPhone.CommApp.WebApiClient;
namespace DorveNex_Application.WebApi
{
    internal class WebApiDataBalancing : WebApiDataBaseString<WebApiDataBalancing>
	{
        protected string userName;
        protected string password;
        private BServers servers;
		public WebApiDataBalancing(string login, string userName, string password)
		{
            this.Login =login;
			this.userName = userName;
			this.password = password;
		}

		/// <summary>
		/// Returns null until a processResult call succeeds. After a failed parse it returns the
		/// last list that parsed.
		/// </summary>
		public BServers GetServers()
		{
			return this.servers;
		}

		protected override string getUrl()
		{
			return WebApiDataBase.serwerAddr + "balancing.ashx";
		}

		protected override string getCreditentials()
		{
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(string.Format("{0}:{1}", WebApiDataBase.user, WebApiDataBase.password)));
		}

		protected override string getData()
		{
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			return this.CreateGeneric(dictionary);
		}

        protected override int processResult(string json)
		{
			try
			{
				this.servers = JsonConvert.DeserializeObject<BServers>(json);
				// Any parse exception is logged and gives 0, and servers keeps its earlier value.
				return 200;
			}
			catch (Exception arg)
			{
				CommonLogger.Warn("WebApiDataBalancing, ProcessRequest: error: ", arg);
				return 0;
			}
		}
	}
}
