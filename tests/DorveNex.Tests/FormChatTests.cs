/*
 * Checks FormChat end to end, using this class's EnsureLoggedIn, app and view. Text typed into the
 * form is sent when Send is clicked, view records the outgoing message, and AppCenter hands
 * messages to ChatRelay, which forwards them to the form. PumpUntil runs the message loop on the
 * test thread, which created the form, until the conversation shows the text.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SipPhone.App.Interfaces;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.VippieII.Chat;
using Xunit;

namespace DorveNex.Tests
{
    public partial class AppCenterTests
    {
        [Fact]
        public void FormChatSendsWhatIsTypedAndShowsTheMessageAppCenterDelivers()
        {
            EnsureLoggedIn();
            var contact = new Contact { DisplayName = "Ann" };
            contact.Profiles.itemAdd(new ContactItemProfile { Login = "1001" });
            using (var chat = new FormChat(contact, null))
            {
                // As the main window does: every message AppCenter hands it goes on to the open chat windows.
                var relay = new ChatRelay(chat);
                // The relay is removed in finally, so later tests do not deliver messages to this
                // form once it is disposed.
                app.addConnectChatMessageListener(relay);
                try
                {
                    chat.Show();
                    Control conversation = Find(chat, "txtConversation");
                    Find(chat, "txtMessage").Text = "lunch at noon?";
                    ((Button)Find(chat, "btnSend")).PerformClick();

                    // Sending clears the input box.
                    Assert.Equal("", Find(chat, "txtMessage").Text);
                    view.WaitFor(() => view.Messages.FirstOrDefault(m => m.EndsWith(" out Sent lunch at noon?")));
                    // The text is expected on exactly two lines of the conversation. The
                    // conversation text is passed as the failure message, so a failed run shows
                    // what was there.
                    Assert.True(PumpUntil(() => conversation.Text.Split('\n').Count(l => l.Trim() == "lunch at noon?") == 2), conversation.Text);
                    // A message from another address is not taken by this chat window, which
                    // returns false.
                    Assert.False(chat.notifyNewMessage(new ChatMessage { MessageText = "elsewhere", Address = "2002", Incoming = true }));
                }
                finally
                {
                    app.removeConnectChatMessageListener(relay);
                }
            }
        }

        /// <summary>
        /// Returns done() once more at the end, so a condition that turns true right at the
        /// deadline still counts.
        /// </summary>
        private static bool PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        private static Control Find(Control parent, string name)
        {
            // Searches nested controls too, and Single throws unless exactly one control has that
            // name.
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Plays the part of the main window's listener and forwards each message to the one form.
        /// </summary>
        private class ChatRelay : IViewChatMessage
        {
            private readonly FormChat chat;
            public ChatRelay(FormChat chat) { this.chat = chat; }
            public Control TheChatForm { get { return chat; } }
            public void NewChatMessage(ChatMessage message) { chat.notifyNewMessage(message); }
            public void ConfigChanged() { }
        }
    }
}
