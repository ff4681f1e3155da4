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
        /// <summary>
        /// With arguments, runs one of the test programs that need a process of their own (see MainWindowSignInTests)
        /// and prints its result; without, does nothing, which is all an application domain needs to take this
        /// program as its entry.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Console.WriteLine(args[0] == "sign-in" ? MainWindowSignInTests.WindowSignIn.SignIn(args[1], args[2], args[3], args[4])
                    : args[0] == "voicemail" ? VoicemailTests.WindowVoicemail.Run(args[1], args[2], args[3])
                    : args[0] == "profile" ? MainWindowSignInTests.SaveAndRemoveProfile(args[1], args[2])
                    : args[0] == "chat" ? MainWindowChatTests.Job(args)
                    : ContactsWindowTests.Jobs.Run(args[1], args[2], args[3]));
                // The window's own threads (splash, login form, web requests) would keep the process alive.
                Environment.Exit(0);
            }
        }

        /// <summary>A new domain whose entry assembly is this test program.</summary>
        public static AppDomain Create(string name)
        {
            string exe = typeof(AppConfigDomain).Assembly.Location;
            AppDomain domain = AppDomain.CreateDomain(name, null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
            domain.ExecuteAssembly(exe);
            return domain;
        }

        public static string Get(Func<string> read)
        {
            AppDomain domain = Create("AppConfig");
            try
            {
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
