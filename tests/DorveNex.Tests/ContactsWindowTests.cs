using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.Contacts.ContactList;
using SipPhone.VippieII.MainWindow;
using Xunit;
using Controls = DorveNex.Tests.MainWindowSignInTests.WindowSignIn;

namespace DorveNex.Tests
{
    /// <summary>
    /// The contacts jobs of the signed-in window, each in a process of its own (see MainWindowSignInTests): alice,
    /// against the web API stand-in, where her contact Bob Green is the user bob (SIP number 100200) and her contact
    /// Carol White has the number 48600100200.
    /// </summary>
    [Collection("User stores")]
    public class ContactsWindowTests : WindowProcessTest
    {
        private string Run(string job)
        {
            return MainWindowSignInTests.RunOwnProcess("contacts " + job + " " + server.Url + " \"" + dataFolder + "\"");
        }

        [Fact]
        public void TheContactPanesMessageOpensATaggedConversationUnderTheContactsName()
        {
            Assert.Equal("Bob Green  (offline), tagged", Run("message"));
        }

        [Fact]
        public void ANumberEditedInTheContactsPaneReachesTheWebApi()
        {
            Assert.Contains("48600100299", Run("number"));
        }

        [Fact]
        public void AContactSyncedAgainKeepsItsProfileCurrentAndPrimary()
        {
            Assert.Equal("100200: current, primary", Run("sync"));
        }

        [Fact]
        public void AContactsPaneOpenedBesideTheLargeTutorialLeavesTheWindowFreeToWiden()
        {
            Assert.Equal("free to widen to 10000", Run("tutorial"));
        }

        [Fact]
        public void AContactWithoutACallChannelIsCalledOnItsProfile()
        {
            Assert.Equal("placed, 100200 called, its profile kept", Run("call"));
        }

        [Fact]
        public void TheAddPageSearchesTheServiceAndFillsItselfFromThePickedUser()
        {
            Assert.Equal("Enter a name, number or e-mail to search for. | Bob Green | 100200", Run("search"));
        }

        /// <summary>The jobs, run in the process the window is made in.</summary>
        public static class Jobs
        {
            public static string Run(string job, string webApiUrl, string dataFolder)
            {
                VippieMainForm form = Controls.Open(webApiUrl, dataFolder);
                Controls.LogIn(form, "alice", "alice-pass", null);
                var contacts = (GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.EditModes, GroupsSubControl.TopButtons, SipPhone.Common.UI.GenericListDisplay<GroupsSubControl.TopButtons, Contact>>)Field(form, "contactsDisplay");
                Contact bob = null, carol = null;
                WaitFor(form, () => (bob = contacts.Items.Values.FirstOrDefault(c => c.DisplayName == "Bob Green")) != null
                    && (carol = contacts.Items.Values.FirstOrDefault(c => c.DisplayName == "Carol White")) != null);
                switch (job)
                {
                    case "message":
                        // A click on Bob's row shows his pane; its Message opens the conversation with him.
                        form.Invoke(new Action(() =>
                        {
                            contacts.showItemEdit(bob);
                            Button(form, "Message").PerformClick();
                            Control pane = Visible<AppChatListSubControl.ViewModes>(form);
                            Controls.Controls(pane).OfType<TextBox>().First(t => !t.ReadOnly).Text = "hi";
                            Button(pane, "Send").PerformClick();
                        }));
                        var chat = (AppChatListSubControl.ChatListDisplay<AppChatListSubControl.ViewModes, MessageItemDisplayBase, AppChatListSubControl.ChatTopButtons, AppChatListSubControl.ChatItemsDisplay>)Field(form, "chatDisplay");
                        ChatMessage sent = null;
                        WaitFor(form, () => (sent = chat.Items.Values.FirstOrDefault(m => !m.Incoming)) != null);
                        // The pane's title: the contact's name and the presence kept for the contact's login.
                        Label title = (Label)form.Invoke(new Func<Label>(() => Controls.Controls(Visible<AppChatListSubControl.ViewModes>(form)).OfType<Label>().First(l => l.Text.StartsWith(bob.DisplayName))));
                        WaitFor(form, () => title.Text.Contains("("));
                        string shown = (string)form.Invoke(new Func<string>(() => title.Text));
                        return shown + (sent.ContactID == bob.Id && !string.IsNullOrEmpty(sent.MessID) ? ", tagged" : ", not tagged: " + sent.MessageText);
                    case "number":
                        form.Invoke(new Action(() =>
                        {
                            contacts.showItemView(carol);
                            Controls.Controls(Visible<GroupsSubControl.EditModes>(form)).OfType<TextBox>().First(t => t.Text == "48600100200").Text = "48600100299";
                            Button(form, "Save").PerformClick();
                        }));
                        string stored = "";
                        WaitFor(form, () => (stored = ServerContacts(webApiUrl)).Contains("48600100299"));
                        return stored;
                    case "sync":
                        // The window reads the contacts from the web API again, as its delayed read does.
                        Contact synced = null;
                        // The sign-in's own read is let finish first: a read started inside it would see its contacts dropped by it.
                        WaitFor(form, () => !contacts.IsSortSuspended);
                        form.Invoke(new Action(() => typeof(VippieMainForm).GetMethod("ReadContactFromWebAPI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "0" })));
                        WaitFor(form, () => (synced = contacts.Items.Values.FirstOrDefault(c => c.DisplayName == "Bob Green")) != null && synced != bob);
                        ContactItemProfile profile = synced.Profiles.itemAt(0);
                        return profile.Login + ": " + (synced.CurrentProfile == 0 ? "current" : "current " + synced.CurrentProfile) + ", " + (profile.Primary ? "primary" : "not primary");
                    case "tutorial":
                        // The tutorial's large page shows beside the lists; then Bob's row is clicked.
                        return (string)form.Invoke(new Func<string>(() =>
                        {
                            form.showTutor(4);
                            contacts.showItemEdit(bob);
                            // The size limits are what the user's resizing meets; the window manager keeps to them.
                            return form.MaximumSize.Width > form.Width ? "free to widen to " + form.MaximumSize.Width : "held at " + form.MaximumSize.Width;
                        }));
                    case "call":
                        // A contact read without a call channel (as an imported file may give it) is called on its profile.
                        Contact imported = new Contact("imported") { DisplayName = "Bob Green", CallChannel = null };
                        imported.Profiles.itemAdd(new ContactItemProfile { Login = "100200" });
                        bool placed = (bool)form.Invoke(new Func<bool>(() => form.vgaCallContactAudio(imported, false)));
                        Func<bool> calling = () => SipPhone.App.AppCenter.Instance.CiTable.Values.Any(c => (c.remote_info ?? "").Contains("100200"));
                        WaitFor(form, calling);
                        bool called = (bool)form.Invoke(calling);
                        return (placed ? "placed" : "not placed") + (called ? ", 100200 called" : ", nothing called") + (imported.CallChannel.UseProfile ? ", its profile kept" : ", no channel kept");
                    default:
                        // The add-contact button opens the page; an empty search is refused, a name is looked up.
                        GroupsSubControl.AddContactSubControl page = null;
                        form.Invoke(new Action(() =>
                        {
                            form.vgaShowAddContactDialog(true);
                            page = (GroupsSubControl.AddContactSubControl)Field(form, "frmAddContact");
                            Button(page, "Search").PerformClick();
                        }));
                        string refused = (string)form.Invoke(new Func<string>(() => Controls.Controls(page).OfType<Label>().First(l => l.Text.Length > 0).Text));
                        ListBox found = Controls.Controls(page).OfType<ListBox>().First();
                        form.Invoke(new Action(() =>
                        {
                            Button search = Button(page, "Search");
                            search.Parent.Controls.OfType<TextBox>().First().Text = "bob";
                            search.PerformClick();
                        }));
                        WaitFor(form, () => found.Items.Count > 0);
                        return (string)form.Invoke(new Func<string>(() =>
                        {
                            found.SelectedIndex = 0;
                            // The page's own boxes: the number, the last name and the first name.
                            string[] fields = page.Controls.OfType<TextBox>().Select(t => t.Text).ToArray();
                            return refused + " | " + fields[2] + " " + fields[1] + " | " + fields[0];
                        }));
                }
            }

            /// <summary>Alice's contacts as the web API stand-in keeps them.</summary>
            private static string ServerContacts(string webApiUrl)
            {
                using (WebClient web = new WebClient())
                {
                    web.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("100100:sip-alice"));
                    return web.UploadString(webApiUrl + "contacts.ashx", "{\"l\":\"100100\",\"d\":{}}");
                }
            }

            private static object Field(VippieMainForm form, string name)
            {
                return typeof(VippieMainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            private static T Visible<T>(Control parent) where T : Control
            {
                return Controls.Controls(parent).OfType<T>().First(c => c.Visible);
            }

            private static Button Button(Control parent, string text)
            {
                return Controls.Controls(parent).OfType<Button>().First(b => b.Visible && b.Text == text);
            }

            private static void WaitFor(VippieMainForm form, Func<bool> condition)
            {
                DateTime end = DateTime.Now.AddSeconds(30);
                while (DateTime.Now < end && !(bool)form.Invoke(condition))
                    Thread.Sleep(100);
            }
        }
    }
}
