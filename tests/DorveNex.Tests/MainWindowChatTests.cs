/*
 * Runs chat scenarios of the signed-in main window, each in a process of its own. The test methods
 * build a command line and compare the last line that process printed, and Job is where that
 * process runs the scenario. Job signs in, sends "hi" to the own number and waits for both lines.
 * It then branches on the job name into a file transfer, forwarding through the contact picker, or
 * a chat window. All window work goes through Invoke because the window runs on a thread of its
 * own, and WaitFor polls the chat store or the controls until a result shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LoginData;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts.ContactList;
using SipPhone.VippieII.Chat;
using SipPhone.VippieII.MainWindow;
using Xunit;
using static DorveNex.Tests.MainWindowSignInTests.WindowSignIn;

namespace DorveNex.Tests
{
    /// <summary>
    /// The chat jobs of the signed-in window, each in a process of its own (see MainWindowSignInTests): files sent to
    /// the own number, a message forwarded to several contacts, a conversation in a window of its own.
    /// </summary>
    [Collection("User stores")]
    public class MainWindowChatTests : WindowProcessTest
    {
        private string Run(string job)
        {
            // Job depends on this order: the job word, web API address, user, password, then the
            // data folder, which is quoted so a path with spaces stays one argument.
            return MainWindowSignInTests.RunOwnProcess("chat " + job + " " + server.Url + " alice alice-pass \"" + dataFolder + "\"");
        }

        [Fact]
        public void AFileSentToTheOwnNumberArrivesAsAFileMessageThatDownloadsTheSameBytes()
        {
            Assert.Equal("sent notes.txt to 100100, received a .txt file, downloaded the same bytes", Run("file"));
        }

        [Fact]
        public void AForwardedMessageReachesEveryContactPickedAndCancelSendsNothing()
        {
            Assert.Equal("after cancel: hidden, sent to nobody; after OK: Bob Green, Carol White", Run("forward"));
        }

        [Fact]
        public void AChatWindowShowsTheMessagesAppCenterDeliversForItsContact()
        {
            Assert.Equal("1 window, shows again 2 times", Run("window"));
        }

        /// <summary>Signs in as the arguments say, opens the conversation with the own number and runs one chat job.</summary>
        public static string Job(string[] args)
        {
            // args[0] is the word chat, so the address is args[2], the user and password are
            // args[3] and args[4], and the data folder is args[5].
            VippieMainForm form = Open(args[2], args[5]);
            LogIn(form, args[3], args[4], null);
            AppChatListSubControl.ViewModes pane = SendToOwnNumber(form, "hi");
            // Waiting for two lines makes sure the "hi" went out and came back before any job
            // begins.
            Lines(form, pane, 2);
            if (args[1] == "file")
            {
                string path = Path.Combine(args[5], "notes.txt");
                File.WriteAllText(path, "milk, bread");
                form.Invoke(new Action(() => pane.sendFile(path)));
                // Sending to the own number gives an incoming and an outgoing copy, and a
                // non-empty AttID marks each one as a file message.
                ChatMessage received = WaitFor(form, () => SQLite3Chat.getInstance().getMessages().FirstOrDefault(m => m.Incoming && m.AttID != ""));
                ChatMessage sent = WaitFor(form, () => SQLite3Chat.getInstance().getMessages().FirstOrDefault(m => !m.Incoming && m.AttID != ""));
                form.Invoke(new Action(() => pane.openFile(received)));
                // Waits for the received message's status to become Read before the downloaded
                // bytes are compared.
                WaitFor(form, () => received.Status == "Read" ? received : null);
                return "sent " + MessageItemDisplayBase.TextOf(sent) + " to " + sent.Address + ", received a " + Path.GetExtension(received.AttID) + " file, downloaded " +
                    (File.ReadAllBytes(received.PathFull).SequenceEqual(File.ReadAllBytes(path)) ? "the same bytes" : "other bytes");
            }
            if (args[1] == "forward")
            {
                GroupsSubControl.SelectContactSubControl picker = Forward(form, pane);
                WaitFor(form, () => Controls(picker).OfType<GroupsSubControl.SelectTopButtons>().Count() == 2 ? picker : null);
                // The string is built left to right, so SentTo reads the store only after Cancel
                // was pressed.
                string result = "after cancel: " + Pick(form, picker, "Cancel") + ", sent to " + SentTo(form) + "; after OK: ";
                // A fresh picker is opened for the OK round, since Forward returns whichever
                // picker is visible.
                Pick(form, Forward(form, pane), "OK");
                // A comma means at least two names; picker is returned only as the non-null value
                // WaitFor needs.
                WaitFor(form, () => SentTo(form).Contains(",") ? picker : null);
                return result + SentTo(form);
            }
            ChatMessage hi = WaitFor(form, () => SQLite3Chat.getInstance().getMessages().FirstOrDefault(m => m.Incoming));
            AppChatListSubControl.ChatTopButtons row = WaitFor(form, () => Controls(form).OfType<AppChatListSubControl.ChatTopButtons>().FirstOrDefault(r => r.item != null && r.item.ContactID == hi.ContactID));
            // Calling openWindow twice checks that the second call does not open another window,
            // because the test expects one.
            form.Invoke(new Action(() => { row.openWindow(); row.openWindow(); }));
            // Single throws if no chat window or more than one is open.
            FormChat chat = (FormChat)form.Invoke(new Func<FormChat>(() => Application.OpenForms.OfType<FormChat>().Single()));
            SendToOwnNumber(form, "again");
            Control conversation = chat.Controls.Find("txtConversation", true).Single();
            // Counts the conversation lines equal to "again" after trimming; the job waits until
            // there are 2.
            Func<int> shown = () => (int)form.Invoke(new Func<int>(() => conversation.Text.Split('\n').Count(l => l.Trim() == "again")));
            WaitFor(form, () => shown() == 2 ? chat : null);
            return Application.OpenForms.OfType<FormChat>().Count() + " window, shows again " + shown() + " times";
        }

        /// <summary>Forward on the pane's own message opens the contact picker.</summary>
        private static GroupsSubControl.SelectContactSubControl Forward(VippieMainForm form, AppChatListSubControl.ViewModes pane)
        {
            return (GroupsSubControl.SelectContactSubControl)form.Invoke(new Func<Control>(() =>
            {
                ListBox conversation = Controls(pane).OfType<ListBox>().First();
                // FindIndex gives -1 when no line holds "Me: hi", which leaves nothing selected
                // before the menu's first item is clicked.
                conversation.SelectedIndex = conversation.Items.Cast<string>().ToList().FindIndex(l => l.Contains("Me: hi"));
                conversation.ContextMenuStrip.Items[0].PerformClick();
                // Single throws unless exactly one picker is visible.
                return Controls(form).OfType<GroupsSubControl.SelectContactSubControl>().Single(p => p.Visible);
            }));
        }

        /// <summary>Ticks every contact in the picker and presses the button; tells whether the picker is still shown.</summary>
        private static string Pick(VippieMainForm form, GroupsSubControl.SelectContactSubControl picker, string button)
        {
            return (string)form.Invoke(new Func<string>(() =>
            {
                foreach (GroupsSubControl.SelectTopButtons row in Controls(picker).OfType<GroupsSubControl.SelectTopButtons>())
                    row.Checked = true;
                Controls(picker).OfType<Button>().Single(b => b.Text == button).PerformClick();
                return picker.Visible ? "shown" : "hidden";
            }));
        }

        /// <summary>The conversations other than the own number's that got a message "hi".</summary>
        private static string SentTo(VippieMainForm form)
        {
            // Only outgoing "hi" messages to addresses other than 100100 count, sorted by name so
            // the result does not depend on the order they were sent.
            string[] names = (string[])form.Invoke(new Func<string[]>(() => SQLite3Chat.getInstance().getMessages()
                .Where(m => !m.Incoming && m.Address != "100100" && MessageItemDisplayBase.TextOf(m) == "hi").Select(m => m.DisplayName).OrderBy(n => n).ToArray()));
            return names.Length == 0 ? "nobody" : string.Join(", ", names);
        }

        /// <summary>
        /// Polls the finder on the window thread every 100 ms for up to 20 seconds. It returns the
        /// first non-null result, or null when time runs out.
        /// </summary>
        private static T WaitFor<T>(Control form, Func<T> find) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            T found = null;
            while (found == null && DateTime.Now < end)
            {
                Thread.Sleep(100);
                found = (T)form.Invoke(find);
            }
            return found;
        }
    }
}
