/*
 * Keeps the messages of one contact in a list and, after every change, redraws the whole
 * conversation from that list, newest last. Messages, typing notices and presence can arrive on
 * other threads, so each is first moved onto the window's thread. A sent message goes to
 * AppCenter.sendSMS and then through notifyNewMessage, so it is shown the same way as a received
 * one. Closing always passes through CloseChatForm when it is set, and the ownerTold flag makes
 * sure the owner is told only once.
 */
namespace SipPhone.VippieII.Chat
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ChatHistory;
    using DorveNex.Helpers;
    using History;
    using SipPhone.App;
    using SipPhone.Common.Chat;
    using SipPhone.Common.Contacts;
    using SipPhone.Common.Logger;
    using SipPhone.VippieII.Common;
    using CC = SipPhone.VippieII.Properties.ConfigurationSettings;

    /// <summary>
    /// One contact's conversation in a window of its own. The main window hands it every chat message
    /// (notifyNewMessage), typing notices and presence changes; the window keeps those of its contact and shows the
    /// latest of them as a list of day headings and messages, with a bar that shows older ones. What the user types
    /// is sent through AppCenter.
    /// </summary>
    internal class FormChat : Form
    {
        /// <summary>
        /// The number of newest messages shown at first, and the number added by each click on the
        /// show-more bar.
        /// </summary>
        private const int PAGE_SIZE = 20;

        private readonly Contact contact;
        private readonly List<ChatMessage> messages = new List<ChatMessage>();
        /// <summary>
        /// How many of the newest messages showConversation shows; it only grows. With 45 messages,
        /// 20 are shown at first, then 40, and after the second click 60 covers all 45 and the bar
        /// hides.
        /// </summary>
        private int shownCount = PAGE_SIZE;
        /// <summary>
        /// Stays empty until the first presence change reaches this contact, so the status line is
        /// blank until then.
        /// </summary>
        private string presenceText = "";
        /// <summary>
        /// Set by typingStateChanged and cleared by an incoming message; while it is true,
        /// showStatus shows it in place of the presence.
        /// </summary>
        private bool isTyping;
        /// <summary>
        /// Set once CloseChatForm has been called or queued, so the next FormClosing is let through
        /// instead of being cancelled again.
        /// </summary>
        private bool ownerTold;

        private PanelShowMore pnlShowMore;
        private RichTextBox txtConversation;
        private Label lblStatus;
        private TextBox txtMessage;
        private Button btnSend;
        private Button btnAttach;

        /// <summary>The main window's CloseChatForm: takes the window off its list and closes it, and with true shows
        /// the conversation in the main window again.</summary>
        public Action<FormChat, bool> CloseChatForm { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormChat(Contact contact, IEnumerable<ChatMessage> history)
        {
            this.contact = contact;
            InitializeComponent();
            Text = contact.DisplayName;
            if (history != null)
            {
                // The stored history is filtered by the same rule as live messages, so lines of
                // other contacts are dropped.
                messages.AddRange(history.Where(isOfContact));
            }
            showConversation();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ClientSize = new Size(360, 420);
            MinimumSize = new Size(260, 260);
            StartPosition = FormStartPosition.CenterScreen;

            pnlShowMore = new PanelShowMore { Name = "pnlShowMore", Dock = DockStyle.Top, Visible = false };
            pnlShowMore.ShowMoreClick += pnlShowMore_ShowMoreClick;

            txtConversation = new RichTextBox { Name = "txtConversation", Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.White, BorderStyle = BorderStyle.None };

            lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 18, ForeColor = CC.Default.CHAT_TIME_COLOR };

            Panel pnlSend = new Panel { Dock = DockStyle.Bottom, Height = 60 };
            txtMessage = new TextBox { Name = "txtMessage", Multiline = true, Dock = DockStyle.Fill };
            txtMessage.KeyDown += txtMessage_KeyDown;
            btnSend = new Button { Name = "btnSend", Text = "Send", Dock = DockStyle.Right, Width = 70 };
            btnSend.Click += (s, e) => sendMessage();
            btnAttach = new Button { Name = "btnAttach", Text = "Attach", Dock = DockStyle.Right, Width = 70 };
            btnAttach.Click += btnAttach_Click;
            pnlSend.Controls.Add(txtMessage);
            pnlSend.Controls.Add(btnSend);
            pnlSend.Controls.Add(btnAttach);

            Controls.Add(txtConversation);
            Controls.Add(pnlShowMore);
            Controls.Add(lblStatus);
            Controls.Add(pnlSend);
            FormClosing += FormChat_FormClosing;
            ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Contact getContact()
        {
            return contact;
        }

        /// <summary>
        /// Shows the message when it belongs to this window's contact: a new one is added, one already shown
        /// (the same id) is replaced, as when a sent message changes its status. True when the message was shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool notifyNewMessage(ChatMessage message)
        {
            if (InvokeRequired)
            {
                // Invoke waits for the result because the caller needs the bool; the status and
                // typing handlers return nothing and use BeginInvoke.
                return (bool)Invoke(new Func<ChatMessage, bool>(notifyNewMessage), new object[] { message });
            }
            if (message == null || !isOfContact(message))
            {
                return false;
            }
            CommonLogger.Debug("FormChat, notifyNewMessage(ChatMessage): showing message " + message.Id);
            // A message whose Id is already listed replaces the old one. Order on screen still
            // comes from DateAdded when the conversation is drawn.
            int index = messages.FindIndex(m => m.Id == message.Id);
            if (index >= 0)
            {
                messages[index] = message;
            }
            else
            {
                messages.Add(message);
            }
            if (message.Incoming)
            {
                // A message from the contact ends the typing notice, so the status line goes back
                // to the presence.
                isTyping = false;
            }
            showConversation();
            return true;
        }

        /// <summary>Shows the contact's presence under the conversation.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onContactStatusChanged(object sender, ContactStatusEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ContactStatusEventArgs>(onContactStatusChanged), new object[] { sender, e });
                return;
            }
            if (e.ContactID != contact.Id)
            {
                return;
            }
            // Only ecsOnline and ecsPush get their own words; every other state shows as Offline.
            switch (e.ContactStatus.State)
            {
                case EnumContactState.ecsOnline:
                    presenceText = "Online";
                    break;
                case EnumContactState.ecsPush:
                    presenceText = "Reachable";
                    break;
                default:
                    presenceText = "Offline";
                    break;
            }
            if (!string.IsNullOrEmpty(e.ContactStatus.StatusLine))
            {
                presenceText += " - " + e.ContactStatus.StatusLine;
            }
            showStatus();
        }

        /// <summary>Shows that the contact is typing, while the notices from its address say so.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void typingStateChanged(string address, bool isTyping)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, bool>(typingStateChanged), new object[] { address, isTyping });
                return;
            }
            if (!isContactAddress(address))
            {
                return;
            }
            this.isTyping = isTyping;
            showStatus();
        }

        /// <summary>A message is the contact's by its contact id, or by its address among the contact's.</summary>
        private bool isOfContact(ChatMessage message)
        {
            // Any one of the three checks is enough. A message with another contact id, no
            // contact, and an address that is not one of this contact's is not shown.
            return message.ContactID == contact.Id || (message.Contact != null && message.Contact.Id == contact.Id) || isContactAddress(message.Address);
        }

        private bool isContactAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }
            // Exact string comparison against the contact's phone numbers and its profiles' Login
            // or Value.
            return contact.Phones.Any(p => p.Number == address) || contact.Profiles.Any(p => p.Login == address || p.Value == address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sendMessage()
        {
            string text = txtMessage.Text.Trim();
            AddressSeperator aseps = new AddressSeperator(contact, AddressSeperator.SeperatorMode.schatmode);
            // Nothing is sent when the trimmed text is empty or the contact has no chat address;
            // the typed text then stays in the box.
            if (text.Length == 0 || string.IsNullOrEmpty(aseps.getAddress()))
            {
                return;
            }
            ChatMessage chmsg = new ChatMessage();
            chmsg.Incoming = false;
            chmsg.Address = aseps.getAddress();
            chmsg.AddressInt = aseps.getAddressInt();
            chmsg.Contact = contact;
            chmsg.ContactID = contact.Id;
            chmsg.DisplayName = contact.DisplayName;
            chmsg.LocalContact = AppCenter.Instance.getDisplayName(0);
            chmsg.MessageText = text;
            txtMessage.Clear();
            CommonLogger.Debug("FormChat, sendMessage(): appCe.sendSMS(chmsg) calling");
            AppCenter.Instance.sendSMS(chmsg, 0);
            // Showing the sent message through notifyNewMessage means a later update with the same
            // Id replaces it rather than adding a second line.
            notifyNewMessage(chmsg);
        }

        /// <summary>
        /// Lays the latest messages out as history items, a day heading before each new day, and writes them into
        /// the conversation in the chat colours.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void showConversation()
        {
            List<ChatMessage> ordered = messages.OrderBy(m => m.DateAdded).ToList();
            // Keeps the last shownCount messages by date. With 25 messages and shownCount 20, the
            // first 5 are skipped; with 12, Math.Max gives 0, all are shown and the bar hides.
            List<ChatMessage> shown = ordered.Skip(Math.Max(0, ordered.Count - shownCount)).ToList();
            pnlShowMore.Visible = shown.Count < ordered.Count;

            List<ChatHistoryItem> items = new List<ChatHistoryItem>();
            // MinValue matches no message date, so the first message always gets a day heading.
            DateTime lastDay = DateTime.MinValue;
            foreach (ChatMessage message in shown)
            {
                if (message.DateAdded.Date != lastDay)
                {
                    lastDay = message.DateAdded.Date;
                    items.Add(new ChatHistoryItem(lastDay));
                }
                items.Add(new ChatHistoryItem(message));
            }

            // The text is rebuilt from the beginning each time, so every new message redraws all
            // the shown lines.
            txtConversation.Clear();
            foreach (ChatHistoryItem item in items)
            {
                if (item.GetItemType() == ChatHistoryItemType.Date)
                {
                    appendLine(dayText(item.GetDate()), CC.Default.CHAT_DATE_COLOR, HorizontalAlignment.Center);
                }
                else
                {
                    ChatMessage message = item.GetMessage();
                    string name = message.Incoming ? message.DisplayName : message.LocalContact;
                    // Only outgoing lines carry the message status, after the time.
                    string status = message.Incoming ? "" : "  " + message.Status;
                    appendLine(name + "  " + message.DateAdded.ToString("HH:mm") + status, message.Incoming ? CC.Default.CHAT_NAME_INC_COLOR : CC.Default.CHAT_NAME_OUT_COLOR, HorizontalAlignment.Left);
                    appendLine(MessageItemDisplayBase.TextOf(message), CC.Default.CHAT_TEXT_COLOR, HorizontalAlignment.Left);
                }
            }
            // Moves the caret to the end and scrolls, so the newest message is in view.
            txtConversation.SelectionStart = txtConversation.TextLength;
            txtConversation.ScrollToCaret();
        }

        private void appendLine(string text, Color color, HorizontalAlignment alignment)
        {
            // Putting the selection at the end makes the colour and alignment apply only to the
            // text appended next.
            txtConversation.SelectionStart = txtConversation.TextLength;
            txtConversation.SelectionColor = color;
            txtConversation.SelectionAlignment = alignment;
            txtConversation.AppendText(text + Environment.NewLine);
        }

        private static string dayText(DateTime day)
        {
            // Compared with today's date at the moment of drawing, so a heading changes from Today
            // to Yesterday only at the next redraw.
            if (day == DateTime.Today)
            {
                return DateTranslator.TODAY_STRING;
            }
            if (day == DateTime.Today.AddDays(-1))
            {
                return DateTranslator.YESTERDAY_STRING;
            }
            return day.ToShortDateString();
        }

        private void showStatus()
        {
            lblStatus.Text = isTyping ? contact.DisplayName + " is typing..." : presenceText;
        }

        private void pnlShowMore_ShowMoreClick(object sender, EventArgs e)
        {
            shownCount += PAGE_SIZE;
            showConversation();
        }

        private void txtMessage_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends, Shift+Enter starts a new line.
            if (e.KeyCode == Keys.Enter && !e.Shift)
            {
                // Keeps the Enter key from also adding a line break to the message box.
                e.SuppressKeyPress = true;
                sendMessage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAttach_Click(object sender, EventArgs e)
        {
            // Set before the owner is called, so the FormClosing caused by the owner's close is
            // not cancelled. With true, the conversation is shown in the main window again.
            ownerTold = true;
            if (CloseChatForm != null)
            {
                CloseChatForm(this, true);
            }
            else
            {
                Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormChat_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closed by the user: the main window is told first, and it closes the window itself.
            if (!ownerTold && CloseChatForm != null)
            {
                ownerTold = true;
                // The first close is cancelled, and BeginInvoke runs CloseChatForm only after this
                // handler returns. The owner's own close then passes because ownerTold is true.
                // With no owner set, the close goes ahead.
                e.Cancel = true;
                BeginInvoke(new Action<FormChat, bool>(CloseChatForm), new object[] { this, false });
            }
        }
    }
}
