using System;
using System.IO;

namespace DorveNex.Tests
{
    /// <summary>
    /// Runs code in an application domain whose entry assembly is this test program, so that settings are read from
    /// its .config file (a copy of the program's App.config) as they are when the program itself runs.
    /// </summary>
    public static class AppConfigDomain
    {
        public static void Main()
        {
        }

        public static string Get(Func<string> read)
        {
            string exe = typeof(AppConfigDomain).Assembly.Location;
            AppDomain domain = AppDomain.CreateDomain("AppConfig", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
            try
            {
                domain.ExecuteAssembly(exe);
                domain.SetData("read", read);
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("result", ((Func<string>)AppDomain.CurrentDomain.GetData("read"))()));
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
