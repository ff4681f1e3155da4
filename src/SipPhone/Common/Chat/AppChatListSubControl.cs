using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppShared;
using DorveNex.Helpers;
using SipPhone.App;
using SipPhone.Common.Contacts;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;
using SipPhone.VippieII.Chat;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.WebApi;

namespace SipPhone.Common.Chat
{
    /// <summary>
    /// The chat list of the main window: its list display, the list with one row for each conversation, and the
    /// conversation pane.
    /// </summary>
    public static class AppChatListSubControl
    {
        /// <summary>
        /// The chat engine shown as a list of conversations (see MessageItemDisplayBase.ConversationOf): of the
        /// messages it holds, the list shows the newest of each conversation, newest conversation first, filtered
        /// by a template message (a status, the contact's typed name). The conversation pane shows them all.
        /// </summary>
        public class ChatListDisplay<P, R, S, T> : ChatEngine<P, R, S, T>, IItemDisplayEngine<ChatMessage>
            where P : MessageItemDisplayBase, new()
            where R : MessageItemDisplayBase, new()
            where S : MessageItemDisplayBase, new()
            where T : GenericListDisplay<S, ChatMessage>, new()
        {
            public ContactStatusManager statusManager;

            public ChatListDisplay(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
                : base(listParent, editsParent, editsPlaceholder)
            {
            }

            public void SetGlobalAccess(IGlobalAccess globalAccess)
            {
                AppGA = globalAccess;
            }

            public void SetPlaceholder(IPlaceholder placeholder)
            {
                editsPlaceholder = placeholder;
            }

            /// <summary>
            /// Stores the message as the base does; it takes its conversation's row when it is the newest, and the
            /// pane that shows the conversation shows it.
            /// </summary>
            public override void itemAddOrUpdate(ChatMessage newItem, bool visible)
            {
                base.itemAddOrUpdate(newItem, visible);
                RefreshFilter();
                SortItems();
                updateChatMessagesList(newItem);
                doCountChanged();
            }

            /// <summary>
            /// Shows the conversation of the message again in the pane that shows it.
            /// </summary>
            public void updateChatMessagesList(ChatMessage message)
            {
                string conversation = MessageItemDisplayBase.ConversationOf(message);
                foreach (MessageItemDisplayBase pane in new MessageItemDisplayBase[] { itemEditDetails, itemViewDetails })
                {
                    if (pane.item != null && MessageItemDisplayBase.ConversationOf(pane.item) == conversation)
                        pane.setItem(pane.item);
                }
            }

            /// <summary>
            /// Reads the stored messages as the base does and finds the contacts of their addresses, an unknown one
            /// for an address of no contact, as for a message that comes in. A file still stored as uploading or
            /// downloading that the window no longer transfers is first marked failed.
            /// </summary>
            public override void readFromDataBase()
            {
                IVippieIIGlobalAccess window = AppGA as IVippieIIGlobalAccess;
                if (window != null)
                {
                    foreach (ChatMessage message in SQLite3Chat.getInstance().getMessages())
                    {
                        if (message.Status == "Uploading")
                            window.checkFileUploading(message.Id);
                        else if (message.Status == "Downloading")
                            window.checkFileDownloading(message.Id);
                    }
                }
                base.readFromDataBase();
                if (contactFinder != null)
                {
                    foreach (ChatMessage message in ItemsWhere(m => m.Contact == null))
                    {
                        message.Contact = ContactItemDisplayBase.FindByAddress(contactFinder, message.Address, message.AddressInt, true, "unknown" + message.Address);
                    }
                }
                RefreshFilter();
                SortItems();
                updateViews();
                doCountChanged();
            }

            /// <summary>
            /// Only the newest message of a conversation is shown; a template status, when set, must be the
            /// message's, and the template contact's display name, when set, must be found in the conversation's
            /// name or address.
            /// </summary>
            protected override bool CalcItemVisiblityByFilter(ChatMessage filter, ChatMessage item)
            {
                string conversation = MessageItemDisplayBase.ConversationOf(item);
                if (FindItem(m => m != item && MessageItemDisplayBase.ConversationOf(m) == conversation && m.DateAdded > item.DateAdded) != null)
                    return false;
                if (filter == null)
                    return true;
                if (!String.IsNullOrEmpty(filter.Status) && filter.Status != item.Status)
                    return false;
                return filter.Contact == null || ContactItemDisplayBase.MatchesText(MessageItemDisplayBase.NameOf(item), filter.Contact.DisplayName) ||
                    ContactItemDisplayBase.MatchesText(item.Address, filter.Contact.DisplayName);
            }

            /// <summary>
            /// Showing a conversation reads it: its new messages become read.
            /// </summary>
            public override void showItemEdit(ChatMessage item)
            {
                if (item != null)
                {
                    string conversation = MessageItemDisplayBase.ConversationOf(item);
                    foreach (ChatMessage message in ItemsWhere(m => m.Incoming && m.Status == "New" && MessageItemDisplayBase.ConversationOf(m) == conversation))
                    {
                        message.Status = "Read";
                    }
                }
                base.showItemEdit(item);
            }

            /// <summary>
            /// Deletes the conversation with the contact: its messages, stored and shown.
            /// </summary>
            public void DeleteContactItems(string contactId)
            {
                foreach (ChatMessage message in ItemsWhere(m => m.ContactID == contactId))
                {
                    ActionDelete(message);
                }
                RefreshFilter();
                doCountChanged();
            }

            /// <summary>
            /// Gives the contact its messages and those of its addresses (an unknown caller's that became the
            /// contact, say), which join its conversation.
            /// </summary>
            public void AssignItemsToContact(Contact contact)
            {
                UpdateItems(m => m.ContactID == contact.Id || ContactItemDisplayBase.IsAddressOf(contactFinder, contact, m.Address, m.AddressInt), m =>
                {
                    m.Contact = contact;
                    m.ContactID = contact.Id;
                });
                RefreshFilter();
            }

            /// <summary>
            /// Gives the contact's messages the contact's display name.
            /// </summary>
            public void UpdateContactDisplayName(Contact contact)
            {
                UpdateItems(m => m.ContactID == contact.Id, m => m.DisplayName = ContactItemDisplayBase.NameOf(contact));
            }

            /// <summary>
            /// Shows, in the rows and panes of the conversation with the address, whether the other side types.
            /// </summary>
            public void typingStateChanged(string address, bool isTyping)
            {
                foreach (MessageItemDisplayBase pane in Panes(m => m.Address == address))
                {
                    pane.IsTyping = isTyping;
                }
            }

            /// <summary>
            /// Shows the contact's new presence in its conversation's row and panes.
            /// </summary>
            public void OnContactStatusChanged(object sender, ContactStatusEventArgs args)
            {
                ContactItemDisplayBase.KeepStatus(args.ContactStatus);
                ContactItemDisplayBase.OnControlThread(itemListView, () =>
                {
                    foreach (MessageItemDisplayBase pane in Panes(m => ContactItemDisplayBase.LoginOf(m.Contact) == args.ContactID))
                    {
                        pane.updateThisView();
                    }
                });
            }

            private void UpdateItems(Func<ChatMessage, bool> match, Action<ChatMessage> change)
            {
                foreach (ChatMessage message in ItemsWhere(match))
                {
                    change(message);
                    DBUpdateItem(message);
                    itemService.updateView(message.Id);
                }
            }

            private List<MessageItemDisplayBase> Panes(Func<ChatMessage, bool> match)
            {
                return itemListView.views.Values.Concat(new MessageItemDisplayBase[] { itemEditDetails, itemViewDetails })
                    .Where(pane => pane.item != null && match(pane.item)).ToList();
            }

            private List<ChatMessage> ItemsWhere(Func<ChatMessage, bool> match)
            {
                itemsMut.WaitOne();
                try
                {
                    return items.Values.Where(match).ToList();
                }
                finally
                {
                    itemsMut.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// The chat list: conversations newest first.
        /// </summary>
        public class ChatItemsDisplay : NewestFirstListDisplay<ChatTopButtons, ChatMessage>
        {
            protected override DateTime DateOf(ChatMessage item)
            {
                return item.DateAdded;
            }
        }

        /// <summary>
        /// A row of the chat list: the other side's name (bold while its last message is unread), the last
        /// message, or that the other side types, and the time. A click opens the conversation, a double-click
        /// opens it in a window of its own; the row can be dragged to the chat bin.
        /// </summary>
        public class ChatTopButtons : MessageItemDisplayBase
        {
            private readonly Label lblName = new Label();
            private readonly Label lblText = new Label();
            private readonly Label lblTime = new Label();
            private readonly Font unreadFont;

            public ChatTopButtons()
            {
                unreadFont = new Font(Font, FontStyle.Bold);
                Size = new Size(260, 40);
                lblTime.Dock = DockStyle.Right;
                lblTime.AutoSize = true;
                lblName.Dock = DockStyle.Top;
                lblText.Dock = DockStyle.Fill;
                Controls.AddRange(new Control[] { lblText, lblName, lblTime });
                foreach (Control part in Controls.Cast<Control>().Concat(new Control[] { this }).ToList())
                {
                    part.Click += (s, e) => ((IItemDisplayEngine<ChatMessage>)engine).showItemEdit(item);
                    part.DoubleClick += (s, e) => openWindow();
                    ContactItemDisplayBase.DragOnMove(part, () => new AppDragData(EnumAppDragData.eaddMessage, item.ContactID, NameOf(item), item.Address));
                }
            }

            /// <summary>The conversation opens in a window of its own.</summary>
            internal void openWindow()
            {
                IVippieIIGlobalAccess window = ((IItemDisplayEngine<ChatMessage>)engine).AppGA as IVippieIIGlobalAccess;
                if (window != null && item != null && item.Contact != null)
                    window.vgaShowChatForm(item.Contact);
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = ContactItemDisplayBase.WithStatus(NameOf(item), ContactItemDisplayBase.LoginOf(item.Contact));
                lblName.Font = item.Incoming && item.Status == "New" ? unreadFont : Font;
                lblText.Text = IsTyping ? "typing..." : TextOf(item);
                lblTime.Text = item.DateAdded.ToShortTimeString();
            }
        }

        /// <summary>
        /// The conversation pane: every stored message of the conversation, oldest first, whether the other
        /// side types, and a box whose text the main window sends to the conversation's contact. Attach sends a
        /// file, a click on a received file downloads and opens it, and Forward on a message sends it on to the
        /// contacts picked.
        /// </summary>
        public class ViewModes : MessageItemDisplayBase
        {
            private readonly Label lblName = ContactItemDisplayBase.TitleLabel();
            private readonly ListBox lstConversation = new ListBox();
            private readonly Label lblTyping = new Label();
            private readonly TextBox txtMessage = new TextBox();
            private readonly Button btnSend = new Button();
            private readonly Button btnAttach = new Button();
            private List<ChatMessage> shown = new List<ChatMessage>();

            public ViewModes()
            {
                lblTyping.Dock = DockStyle.Bottom;
                lstConversation.Dock = DockStyle.Fill;
                lstConversation.IntegralHeight = false;
                lstConversation.HorizontalScrollbar = true;
                // The message under the pointer is the one a click opens and Forward sends on.
                lstConversation.MouseDown += (s, e) => lstConversation.SelectedIndex = lstConversation.IndexFromPoint(e.Location);
                lstConversation.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) openFile(SelectedMessage()); };
                lstConversation.ContextMenuStrip = new ContextMenuStrip();
                lstConversation.ContextMenuStrip.Items.Add("Forward", null, (s, e) => forward(SelectedMessage()));
                Panel pnlSend = new Panel { Dock = DockStyle.Bottom, Height = 26 };
                txtMessage.Dock = DockStyle.Fill;
                txtMessage.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; send(); } };
                btnSend.Text = "Send";
                btnSend.Dock = DockStyle.Right;
                btnSend.Click += (s, e) => send();
                btnAttach.Text = "Attach";
                btnAttach.Dock = DockStyle.Right;
                btnAttach.Click += btnAttach_Click;
                pnlSend.Controls.AddRange(new Control[] { txtMessage, btnSend, btnAttach });
                Controls.AddRange(new Control[] { lstConversation, lblTyping, pnlSend, lblName });
            }

            private void send()
            {
                IVippieIIGlobalAccess window = ((IItemDisplayEngine<ChatMessage>)engine).AppGA as IVippieIIGlobalAccess;
                if (window == null || item == null || item.Contact == null || txtMessage.Text.Length == 0)
                    return;
                window.sendMessage(item.Contact, txtMessage.Text);
                txtMessage.Clear();
            }

            private void btnAttach_Click(object sender, EventArgs e)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        sendFile(dialog.FileName);
                }
            }

            /// <summary>
            /// Sends the file to the address the conversation's contact is reached at, as a typed message goes: the
            /// window uploads it and then sends the message that names it, tagged with the message's id.
            /// </summary>
            internal void sendFile(string path)
            {
                IVippieIIWebApi webApi = ((IItemDisplayEngine<ChatMessage>)engine).AppGA as IVippieIIWebApi;
                if (webApi == null || item == null || item.Contact == null)
                    return;
                AddressSeperator aseps = new AddressSeperator(item.Contact, AddressSeperator.SeperatorMode.schatmode);
                ChatMessage file = new ChatMessage
                {
                    Incoming = false, Address = aseps.getAddress(), AddressInt = aseps.getAddressInt(), Contact = item.Contact, ContactID = item.ContactID,
                    DisplayName = item.DisplayName, LocalContact = AppCenter.Instance.getDisplayName(0), PathFull = path, Status = "Uploading",
                    MessID = Guid.NewGuid().ToString("N").Substring(3, 6),
                };
                webApi.sendFileWebApi(AppCenter.Instance.getUsername(0), "", file, null, null);
            }

            /// <summary>A received file is downloaded into the user's folder and opened.</summary>
            internal void openFile(ChatMessage message)
            {
                IVippieIIWebApi webApi = ((IItemDisplayEngine<ChatMessage>)engine).AppGA as IVippieIIWebApi;
                if (webApi != null && message != null && message.Incoming && !string.IsNullOrEmpty(message.AttID))
                    webApi.downloadFileWebApi("", message, true);
            }

            /// <summary>The message, as the pane shows it, is handed to the window's contact picker to be sent on.</summary>
            internal void forward(ChatMessage message)
            {
                IVippieIIGlobalAccess window = ((IItemDisplayEngine<ChatMessage>)engine).AppGA as IVippieIIGlobalAccess;
                if (window != null && message != null)
                    window.vgaForwardMessage(new ChatMessage(message) { MessageText = ChatConfirmation.Parse(message.MessageText).Text });
            }

            internal ChatMessage SelectedMessage()
            {
                int index = lstConversation.SelectedIndex;
                return index >= 0 && index < shown.Count ? shown[index] : null;
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                string conversation = ConversationOf(item);
                lblName.Text = ContactItemDisplayBase.WithStatus(NameOf(item), ContactItemDisplayBase.LoginOf(item.Contact));
                lblTyping.Text = IsTyping ? NameOf(item) + " is typing..." : "";
                shown = SQLite3Chat.getInstance().getMessages().Where(m => ConversationOf(m) == conversation).ToList();
                lstConversation.Items.Clear();
                lstConversation.Items.AddRange(shown.Select(m => m.DateAdded.ToString("g") + "  " + (m.Incoming ? NameOf(item) : "Me") + ": " + TextOf(m) + (m.Incoming ? "" : "  (" + m.Status + ")")).ToArray());
                lstConversation.TopIndex = Math.Max(0, shown.Count - 1);
            }
        }
    }
}
