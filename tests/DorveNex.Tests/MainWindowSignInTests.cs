using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LoginData;
using SipPhone.App;
using SipPhone.Common.Chat;
using SipPhone.Common.Delegates;
using SipPhone.CommApp.WebApiClient;
using SipPhone.LanmeniaII.UI;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.MainWindow;
using Xunit;

namespace DorveNex.Tests
{
    /// <summary>
    /// The main window signing in through its own login path, against the web API stand-in and the SIP engine
    /// stand-in. Each sign-in runs in a process of its own, so the window and AppCenter start afresh as when the
    /// program starts.
    /// </summary>
    [Collection("User stores")]
    public partial class MainWindowSignInTests : WindowProcessTest
    {
        /// <summary>
        /// Signs in as alice with this password in a process of its own, so the window and AppCenter start afresh; the
        /// command line gives a relay, its realm and credentials after its host and port.
        /// </summary>
        private string SignIn(string password)
        {
            return RunOwnProcess("sign-in " + server.Url + " alice " + password + " \"" + dataFolder + "\" --T_SER:relay.example --T_PORT:3478 --T_REALM:relays --T_USER:ruth --T_PASS:ruth-pass");
        }

        /// <summary>Runs this test program with the arguments (see AppConfigDomain.Main) and gives what it printed last.</summary>
        public static string RunOwnProcess(string args)
        {
            string exe = new Uri(typeof(MainWindowSignInTests).Assembly.CodeBase).LocalPath;
            bool mono = Type.GetType("Mono.Runtime") != null;
            using (Process process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string errors = "", output = "";
                process.ErrorDataReceived += (sender, e) => errors += e.Data + "\n";
                process.OutputDataReceived += (sender, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) output = e.Data.Trim(); };
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();
                bool finished = process.WaitForExit(120000);
                if (!finished)
                    process.Kill();
                Assert.True(finished, "the window did not finish");
                process.WaitForExit();
                // The result is the last line the program printed; without one, what it wrote as errors tells why.
                return output.Length > 0 ? output : errors;
            }
        }

        [Fact]
        public void TheWindowSignsInChatsFromTheKeypadAndSignsOut()
        {
            Assert.Equal("signed in, shown, SIP 100100, authorized, relays: relay.example:3478 relays ruth, chat: 100100: hi | Me: hi  (Sent), picture saved: on the strip; signed out: login form, hidden; bob: no picture on the strip", SignIn("alice-pass"));
        }

        [Fact]
        public void AWrongPasswordLeavesTheWindowSignedOutOnTheFailureView()
        {
            Assert.Equal("elvLoginFailed, not signed in, hidden", SignIn("wrong"));
        }

        /// <summary>The program's window, made and signed in within the domain it is created in.</summary>
        public static class WindowSignIn
        {
            public static string SignIn(string webApiUrl, string user, string password, string dataFolder)
            {
                VippieMainForm form = Open(webApiUrl, dataFolder);
                LoginViewState state = LogIn(form, user, password, null);
                bool visible = (bool)form.Invoke(new Func<bool>(() => form.Visible));
                if (state.View == ELoginViews.elvLoginFailed)
                    return "elvLoginFailed, " + (AppCenter.Instance.IsLoggedIn ? "signed in" : "not signed in") + ", " + (visible ? "shown" : "hidden");
                string result = (AppCenter.Instance.IsLoggedIn ? "signed in" : "not signed in") + ", " + (visible ? "shown" : "hidden") + ", SIP " + AppCenter.Instance.getUsername(0);
                result += (state.IsAuthorized ? ", authorized" : ", not authorized") + ", relays: " + Relays();
                result += ", chat: " + ChatToOwnNumber(form);
                result += ", picture saved: " + (SavePicture(form, dataFolder) ? "on the strip" : "not on the strip");

                // Signing out hides the window and brings a new login form, which stays open.
                form.DoLogout();
                DateTime end = DateTime.Now.AddSeconds(30);
                LoginForm next = null;
                while (DateTime.Now < end && (next == null || !next.IsHandleCreated))
                {
                    Thread.Sleep(100);
                    next = (LoginForm)LoginView.GetValue(form);
                }
                Thread.Sleep(2000);
                bool loginShown = next != null && next == LoginView.GetValue(form) && !next.IsDisposed && (bool)next.Invoke(new Func<bool>(() => next.Visible));
                visible = (bool)form.Invoke(new Func<bool>(() => form.Visible));
                result += "; signed out: " + (loginShown ? "login form" : "no login form") + ", " + (visible ? "shown" : "hidden");

                // The next account, which has no picture, shows none on the strip once its sign-in has run.
                LogIn(form, "bob", "bob-pass", next);
                Func<bool> picture = () => (bool)form.Invoke(new Func<bool>(() => StripShowsPicture(form)));
                end = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < end && picture())
                    Thread.Sleep(100);
                return result + "; bob: " + (picture() ? "a picture on the strip" : "no picture on the strip");
            }

            /// <summary>
            /// Chooses a picture on the profile page and saves it with OK, waits until it is the account's saved picture,
            /// goes back to the contacts and tells whether the strip shows it.
            /// </summary>
            private static bool SavePicture(VippieMainForm form, string dataFolder)
            {
                form.Invoke(new Action(() =>
                {
                    MainWindowPanelTests.Click(MainWindowPanelTests.Find(MainWindowPanelTests.Find(form, "subMore"), "itemSub1"));
                    Control page = MainWindowPanelTests.Find(form, "pnlPersonalData");
                    MainWindowPanelTests.Click(MainWindowPanelTests.Find(page, "btnEditProfile"));
                    ChoosePicture(page, dataFolder);
                    MainWindowPanelTests.Click(MainWindowPanelTests.Find(page, "saveButton"));
                }));
                DateTime end = DateTime.Now.AddSeconds(15);
                while (DateTime.Now < end && AppCenter.Instance.getUserThumb() == null)
                    Thread.Sleep(100);
                return (bool)form.Invoke(new Func<bool>(() =>
                {
                    MainWindowPanelTests.Click(MainWindowPanelTests.Find(MainWindowPanelTests.Find(form, "subContacts"), "itemMain"));
                    return StripShowsPicture(form);
                }));
            }

            /// <summary>The relays of the signed-in account, each as host:port realm user.</summary>
            private static string Relays()
            {
                var account = (SipEngine.PjsuaAccConfig)typeof(AppCenter).GetField("m_AppUserAccount_Onnet", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppCenter.Instance);
                return string.Join(" | ", account.turn_srv.Take(account.turn_srv_cnt).Select(t => t.server + ":" + t.port + " " + t.realm + " " + t.user));
            }

            private static readonly FieldInfo LoginView = typeof(VippieMainForm).GetField("_loginView", BindingFlags.Instance | BindingFlags.NonPublic);

            /// <summary>The program's window, made on a thread of its own with the user's data in the folder.</summary>
            internal static VippieMainForm Open(string webApiUrl, string dataFolder)
            {
                // AppCenter keeps the user's data under the configuration folder it finds when the window makes it.
                string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dataFolder);
                VippieMainForm form = null;
                ManualResetEvent made = new ManualResetEvent(false);
                Thread windowThread = new Thread(() => { form = new VippieMainForm(); made.Set(); Application.Run(); });
                windowThread.SetApartmentState(ApartmentState.STA);
                windowThread.IsBackground = true;
                windowThread.Start();
                if (!made.WaitOne(TimeSpan.FromSeconds(40))) throw new InvalidOperationException("the window was not made");
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);

                // The window points the web API client at this machine's address from its settings; here the stand-in
                // listens on a port of the test's own.
                WebApiDataBase.serwerAddr = webApiUrl;
                return form;
            }

            /// <summary>
            /// Hands the user and password over as the login form does, once a login form other than the one given
            /// shows, and waits until the window is signed in and shown or the sign-in failed.
            /// </summary>
            internal static LoginViewState LogIn(VippieMainForm form, string user, string password, object formerLogin)
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                LoginForm login = null;
                while (DateTime.Now < end && (login == null || login == formerLogin || !login.IsHandleCreated))
                {
                    Thread.Sleep(100);
                    login = (LoginForm)LoginView.GetValue(form);
                }
                login.Invoke(new Action(() => login.LoginCallback(user, password, false, false)));

                LoginViewState state = (LoginViewState)typeof(VippieMainForm).GetField("appState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                while (DateTime.Now < end && !(AppCenter.Instance.IsLoggedIn && form.Visible) && state.View != ELoginViews.elvLoginFailed)
                    Thread.Sleep(100);
                return state;
            }

            /// <summary>
            /// The keypad's message button opens the conversation with the own number; what is typed in its pane
            /// goes out and comes back as an incoming message, and the pane shows both.
            /// </summary>
            private static string ChatToOwnNumber(VippieMainForm form)
            {
                return string.Join(" | ", Lines(form, SendToOwnNumber(form, "hi"), 2));
            }

            /// <summary>Opens the conversation with the own number from the keypad and sends the text from its pane.</summary>
            internal static AppChatListSubControl.ViewModes SendToOwnNumber(VippieMainForm form, string text)
            {
                AppChatListSubControl.ViewModes pane = null;
                form.Invoke(new Action(() =>
                {
                    form.dialpadMain_Clicked(null, new DialpadEventArgs((int)enumDialpadButton.eDBchat, "100100"));
                    pane = Controls(form).OfType<AppChatListSubControl.ViewModes>().First(c => c.Visible);
                    Controls(pane).OfType<TextBox>().First().Text = text;
                    Controls(pane).OfType<Button>().First().PerformClick();
                }));
                return pane;
            }

            /// <summary>The pane's lines without their times, sorted, once it shows at least this many.</summary>
            internal static string[] Lines(VippieMainForm form, Control pane, int count)
            {
                ListBox conversation = Controls(pane).OfType<ListBox>().First();
                DateTime end = DateTime.Now.AddSeconds(20);
                string[] lines = new string[0];
                while (DateTime.Now < end && lines.Length < count)
                {
                    Thread.Sleep(100);
                    lines = (string[])form.Invoke(new Func<string[]>(() => conversation.Items.Cast<string>().ToArray()));
                }
                return lines.Select(l => l.Substring(l.IndexOf("  ") + 2)).OrderBy(l => l).ToArray();
            }

            public static IEnumerable<Control> Controls(Control parent)
            {
                return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
            }
        }
    }
}
