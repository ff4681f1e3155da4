using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SipPhone.App;
using SipPhone.CommApp.WebApiClient;
using SipPhone.VippieII;
using SipPhone.VippieII.MainWindow;
using Xunit;

namespace DorveNex.Tests
{
    /// <summary>
    /// The profile page of the signed-in window: a saved change is what the page shows when opened again, and removing
    /// the account drops it at the service and on this machine.
    /// </summary>
    public partial class MainWindowSignInTests
    {
        [Fact]
        public void ASavedProfileIsShownAgainAndRemovingTheAccountDropsTheUser()
        {
            Assert.Equal("city: Krakow; avatar on the strip; users: 0; sign-in: 401", RunOwnProcess("profile " + server.Url + " \"" + dataFolder + "\""));
        }

        /// <summary>
        /// Signs in as alice, saves a city and a picture on the profile page, opens the page again from another (the
        /// strip keeps the saved picture), then removes the account.
        /// </summary>
        public static string SaveAndRemoveProfile(string webApiUrl, string dataFolder)
        {
            VippieMainForm form = WindowSignIn.Open(webApiUrl, dataFolder);
            WindowSignIn.LogIn(form, "alice", "alice-pass", null);
            Control page = null;
            bool avatarShown = false;
            Func<string> reopen = () =>
            {
                MainWindowPanelTests.Click(MainWindowPanelTests.Find(MainWindowPanelTests.Find(form, "subContacts"), "itemMain"));
                avatarShown = StripShowsPicture(form);
                MainWindowPanelTests.Click(MainWindowPanelTests.Find(MainWindowPanelTests.Find(form, "subMore"), "itemSub1"));
                page = MainWindowPanelTests.Find(form, "pnlPersonalData");
                return MainWindowPanelTests.Find(page, "cityEdit").Text;
            };
            form.Invoke(new Action(() =>
            {
                reopen();
                MainWindowPanelTests.Click(MainWindowPanelTests.Find(page, "btnEditProfile"));
                MainWindowPanelTests.Find(page, "cityEdit").Text = "Krakow";
                ChoosePicture(page, dataFolder);
                MainWindowPanelTests.Click(MainWindowPanelTests.Find(page, "saveButton"));
            }));
            string city = "";
            DateTime end = DateTime.Now.AddSeconds(15);
            while (DateTime.Now < end && city != "Krakow")
            {
                Thread.Sleep(200);
                city = (string)form.Invoke(reopen);
            }

            form.Invoke(new Action(() => MainWindowPanelTests.Click(MainWindowPanelTests.Find(page, "btnRemoveAccount"))));
            end = DateTime.Now.AddSeconds(15);
            while (DateTime.Now < end && AppCenter.Instance.getDbUsersList().Count > 0)
                Thread.Sleep(100);
            WebAuthorize signIn = WebApiTests.Send(new WebAuthorize("device", "alice", "alice-pass"));
            return "city: " + city + (avatarShown ? "; avatar on the strip" : "; no avatar on the strip") + "; users: " + AppCenter.Instance.getDbUsersList().Count + "; sign-in: " + signIn.ResCode;
        }

        /// <summary>Chooses a new picture on the open profile page as its file dialog does.</summary>
        internal static void ChoosePicture(Control page, string dataFolder)
        {
            string picture = Path.Combine(dataFolder, "face.png");
            new Bitmap(8, 8).Save(picture);
            ((OpenFileDialog)typeof(PersonalDataPanel).GetField("openFileAvatar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).FileName = picture;
            typeof(PersonalDataPanel).GetMethod("openFileAvatar_FileOk", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, null });
        }

        /// <summary>Whether the strip at the top of the window shows a picture; called on the window's thread.</summary>
        internal static bool StripShowsPicture(VippieMainForm form)
        {
            return ((PictureBox)MainWindowPanelTests.Find(MainWindowPanelTests.Find(form, "pnlTopMenuUser"), "picAvatar")).Image != null;
        }
    }
}
