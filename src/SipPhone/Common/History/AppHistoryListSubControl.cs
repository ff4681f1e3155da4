using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppShared;
using SipPhone.App;
using SipPhone.Common.Contacts;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Properties;

namespace SipPhone.Common.History
{
    /// <summary>
    /// The recents lists of the main window: the call list and the voicemail and recordings list, their rows
    /// (newest first) and their detail panes.
    /// </summary>
    public static class AppHistoryListSubControl
    {
        /// <summary>
        /// The call list: the history engine over the entries that are calls (missed, not answered, received,
        /// dialed), filtered by call type (CtAll and CtShowAll show every call) and by the typed name or number.
        /// </summary>
        public class HistoryListDisplay<P, R, S, T> : HistoryEngine<P, R, S, T>, IContactFinder, IItemDisplayEngine<HistoryDataItem>
            where P : HistoryItemDisplayBase, new()
            where R : HistoryItemDisplayBase, new()
            where S : HistoryItemDisplayBase, new()
            where T : GenericListDisplay<S, HistoryDataItem>, new()
        {
            public HistoryListDisplay(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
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
            /// Whether entries of the call type belong in this list; the others the engine reads stay hidden.
            /// </summary>
            protected virtual bool IsListed(CallTypeE callType)
            {
                return callType == CallTypeE.CtCallMissed || callType == CallTypeE.CtCallNotAnswered || callType == CallTypeE.CtCallRecieved || callType == CallTypeE.CtCallDialed;
            }

            protected override bool CalcItemVisiblityByFilter(HistoryDataItem filter, HistoryDataItem item)
            {
                if (item == null || !IsListed(item.CallType))
                    return false;
                if (filter == null)
                    return true;
                if (filter.Contact != null && !ContactItemDisplayBase.MatchesText(NameOf(item), filter.Contact.DisplayName) &&
                    !ContactItemDisplayBase.MatchesText(item.Address, filter.Contact.DisplayName))
                    return false;
                return filter.CallType == CallTypeE.CtAll || base.CalcItemVisiblityByFilter(filter, item);
            }

            public Contact getContactByInt(string number, bool create, string newId = null)
            {
                return FindContact(number, true, create, newId);
            }

            public Contact getContactBySip(string address, bool create, string newId)
            {
                return FindContact(address, false, create, newId);
            }

            /// <summary>
            /// Deletes the contact's entries of this list from the list and the history table.
            /// </summary>
            public void DeleteContactItems(string contactId)
            {
                foreach (HistoryDataItem item in ListedWhere(i => i.ContactID == contactId))
                {
                    ActionDelete(item);
                }
            }

            /// <summary>
            /// Gives the contact its entries and those of its addresses (an unknown caller's that became the
            /// contact, say).
            /// </summary>
            public void AssignItemsToContact(Contact contact)
            {
                UpdateItems(i => i.ContactID == contact.Id || ContactItemDisplayBase.IsAddressOf(contactFinder, contact, i.Address, i.AddressInt), i =>
                {
                    i.Contact = contact;
                    i.ContactID = contact.Id;
                });
            }

            /// <summary>
            /// Gives the contact's entries the contact's display name.
            /// </summary>
            public void UpdateContactDisplayName(Contact contact)
            {
                UpdateItems(i => i.ContactID == contact.Id, i => i.DisplayName = ContactItemDisplayBase.NameOf(contact));
            }

            /// <summary>
            /// Shows the contact's new presence in the rows of its entries.
            /// </summary>
            public void OnContactStatusChanged(object sender, ContactStatusEventArgs args)
            {
                ContactItemDisplayBase.KeepStatus(args.ContactStatus);
                ContactItemDisplayBase.OnControlThread(itemListView, () =>
                {
                    foreach (HistoryDataItem item in ListedWhere(i => ContactItemDisplayBase.LoginOf(i.Contact) == args.ContactID))
                    {
                        itemService.updateView(item.Id);
                    }
                });
            }

            /// <summary>
            /// The contact of this list's entries with the address, else the one ContactFinder finds, or makes up
            /// when asked to.
            /// </summary>
            private Contact FindContact(string address, bool isInt, bool create, string newId)
            {
                HistoryDataItem entry = ListedWhere(i => i.Contact != null && i.AddressInt == isInt && i.Address == address).FirstOrDefault();
                return entry != null ? entry.Contact : ContactItemDisplayBase.FindByAddress(contactFinder, address, isInt, create, newId);
            }

            private void UpdateItems(Func<HistoryDataItem, bool> match, Action<HistoryDataItem> change)
            {
                foreach (HistoryDataItem item in ListedWhere(match))
                {
                    change(item);
                    SQLite3History.getInstance().updateHistoryItem(item, false);
                    itemService.updateView(item.Id);
                }
            }

            private List<HistoryDataItem> ListedWhere(Func<HistoryDataItem, bool> match)
            {
                itemsMut.WaitOne();
                try
                {
                    return items.Values.Where(i => IsListed(i.CallType) && match(i)).ToList();
                }
                finally
                {
                    itemsMut.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// The voicemail and recordings list: the same list over the recordings and voicemails.
        /// </summary>
        public class VoicemailListDisplay<P, R, S, T> : HistoryListDisplay<P, R, S, T>
            where P : HistoryItemDisplayBase, new()
            where R : HistoryItemDisplayBase, new()
            where S : HistoryItemDisplayBase, new()
            where T : GenericListDisplay<S, HistoryDataItem>, new()
        {
            public VoicemailListDisplay(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
                : base(listParent, editsParent, editsPlaceholder)
            {
            }

            protected override bool IsListed(CallTypeE callType)
            {
                return IsRecorded(callType);
            }

            /// <summary>
            /// A voicemail deleted from the list is deleted from the voicemail box too.
            /// </summary>
            public override void ActionDelete(HistoryDataItem item)
            {
                base.ActionDelete(item);
                if (item.CallType != CallTypeE.CtRecording)
                    AppCenter.Instance.SendDeleteVoicemail(item.Id);
            }
        }

        /// <summary>
        /// The recents list: entries newest first.
        /// </summary>
        public class HistoryItemsDisplay : NewestFirstListDisplay<HistoryTopButtons, HistoryDataItem>
        {
            protected override DateTime DateOf(HistoryDataItem item)
            {
                return item.DateAdded;
            }
        }

        /// <summary>
        /// A row of a recents list: the other side's name (red for a missed call), the kind of entry, its time and
        /// length. A click shows the entry, a double click calls back; the row can be dragged to the bin.
        /// </summary>
        public class HistoryTopButtons : HistoryItemDisplayBase
        {
            private readonly Label lblName = new Label();
            private readonly Label lblInfo = new Label();

            public HistoryTopButtons()
            {
                Size = new Size(260, 40);
                lblName.Dock = DockStyle.Top;
                lblName.Font = new Font(Font, FontStyle.Bold);
                lblInfo.Dock = DockStyle.Fill;
                Controls.AddRange(new Control[] { lblInfo, lblName });
                foreach (Control part in new Control[] { this, lblName, lblInfo })
                {
                    part.Click += (s, e) => ((IItemDisplayEngine<HistoryDataItem>)engine).showItemEdit(item);
                    part.DoubleClick += (s, e) => CallBack(engine, item);
                    ContactItemDisplayBase.DragOnMove(part, () => new AppDragData(EnumAppDragData.eaddCall, item.ContactID, NameOf(item), item.Address));
                }
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = ContactItemDisplayBase.WithStatus(NameOf(item), ContactItemDisplayBase.LoginOf(item.Contact));
                lblName.ForeColor = item.CallType == CallTypeE.CtCallMissed ? Color.Red : ForeColor;
                lblInfo.Text = InfoText(item);
            }
        }

        /// <summary>
        /// The entry's pane: the other side, the kind of entry, its time and length, and a button that calls back.
        /// </summary>
        public class ViewModes : HistoryItemDisplayBase
        {
            private readonly Label lblName = ContactItemDisplayBase.TitleLabel();
            private readonly Label lblDetails = new Label();
            protected readonly Panel buttons = new Panel();

            public ViewModes()
            {
                lblDetails.Dock = DockStyle.Top;
                lblDetails.Height = 60;
                Button btnCall = new Button { Text = "Call back", Dock = DockStyle.Left, AutoSize = true };
                btnCall.Click += (s, e) => CallBack(engine, item);
                buttons.Dock = DockStyle.Top;
                buttons.Height = 30;
                buttons.Controls.Add(btnCall);
                Controls.AddRange(new Control[] { buttons, lblDetails, lblName });
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = NameOf(item);
                lblDetails.Text = item.Address + Environment.NewLine + InfoText(item);
            }
        }

        /// <summary>
        /// The pane of a voicemail or recording: the entry's pane with a button that plays its file and stops it;
        /// playing a voicemail marks it heard.
        /// </summary>
        public class VoicemailViewModes : ViewModes
        {
            private readonly Button btnPlay = new Button { Text = "Play", Dock = DockStyle.Left };

            public VoicemailViewModes()
            {
                btnPlay.Click += btnPlay_Click;
                buttons.Controls.Add(btnPlay);
            }

            public override void updateThisView()
            {
                base.updateThisView();
                if (item != null)
                    btnPlay.Text = AppCenter.Instance.WavFilePlaying(item.Id, PlayStopped) ? "Stop" : "Play";
            }

            private void btnPlay_Click(object sender, EventArgs e)
            {
                HistoryDataItem entry = item;
                if (entry == null)
                    return;
                if (AppCenter.Instance.WavFilePlaying(entry.Id, PlayStopped))
                {
                    AppCenter.Instance.WAVFileStop(entry.Id);
                    return;
                }
                AppCenter.Instance.WAVfilePlay(entry.Id, () => ContactItemDisplayBase.OnControlThread(btnPlay, () => btnPlay.Text = "Stop"), PlayStopped, entry.RecFilename);
                if (entry.CallType == CallTypeE.CtVoicemailNew || entry.CallType == CallTypeE.CtVoicemailUnheard)
                {
                    entry.CallType = CallTypeE.CtVoicemailOld;
                    engine.itemAddOrUpdate(entry);
                }
            }

            private void PlayStopped()
            {
                ContactItemDisplayBase.OnControlThread(btnPlay, () => btnPlay.Text = "Play");
            }
        }

        /// <summary>
        /// The name a recents list shows for the entry's other side.
        /// </summary>
        public static string NameOf(HistoryDataItem item)
        {
            return ContactItemDisplayBase.NameOf(item.Contact, item.DisplayName, item.Address);
        }

        /// <summary>
        /// The kind of entry, when it was made (today and yesterday by those words) and, for a call that was
        /// talked, how long.
        /// </summary>
        public static string InfoText(HistoryDataItem item)
        {
            string kind;
            switch (item.CallType)
            {
                case CallTypeE.CtCallMissed: kind = "Missed call"; break;
                case CallTypeE.CtCallNotAnswered: kind = "Not answered"; break;
                case CallTypeE.CtCallRecieved: kind = "Received call"; break;
                case CallTypeE.CtCallDialed: kind = "Dialed call"; break;
                case CallTypeE.CtRecording: kind = "Recording"; break;
                case CallTypeE.CtVoicemailNew: kind = "New voicemail"; break;
                default: kind = "Voicemail"; break;
            }
            DateTime date = item.DateAdded;
            string day = date.Date == DateTime.Today ? Resources.TodayText() : date.Date == DateTime.Today.AddDays(-1) ? Resources.YesterdayText() : date.ToShortDateString();
            TimeSpan length = item.CallType == CallTypeE.CtRecording ? item.RecDuration : item.Duration;
            return kind + "  " + day + " " + date.ToShortTimeString() + (length > TimeSpan.Zero ? "  " + length.ToString(@"h\:mm\:ss") : "");
        }

        /// <summary>
        /// Whether the entry is a recording or a voicemail, which have a file to play.
        /// </summary>
        public static bool IsRecorded(CallTypeE callType)
        {
            return callType == CallTypeE.CtRecording || callType == CallTypeE.CtVoicemailNew || callType == CallTypeE.CtVoicemailUnheard || callType == CallTypeE.CtVoicemailOld;
        }

        /// <summary>
        /// Calls the entry's contact, or the entry's address when it has no contact.
        /// </summary>
        private static void CallBack(IItemEngine<HistoryDataItem> engine, HistoryDataItem item)
        {
            IVippieIIGlobalAccess window = ((IItemDisplayEngine<HistoryDataItem>)engine).AppGA as IVippieIIGlobalAccess;
            if (window == null || item == null)
                return;
            Contact contact = item.Contact ?? ContactItemDisplayBase.FindByAddress((IContactFinder)engine, item.Address, item.AddressInt, true, "unknown" + item.Address);
            if (contact != null)
                window.vgaCallContactAudio(contact, false);
        }
    }
}
