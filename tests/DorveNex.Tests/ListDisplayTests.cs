/*
 * Each test builds a contacts, history or chat list display over stores in a temporary folder,
 * reads it from the database, and then checks the visible rows through Shown. The constructor
 * points the contacts and history stores at the same UserData.db and creates their tables; the
 * chat test sets up the chat store the same way on its own. Dispose resets
 * Contact.CurrentSortStyle, a static that one test changes, then disposes the form and deletes the
 * folder. Being in the "User stores" collection keeps StoreTests from switching the shared store
 * instances to another file while a test here runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.Contacts.ContactList;
using SipPhone.Common.Enumerations;
using SipPhone.Common.History;
using SipPhone.Common.Interfaces;
using SipPhone.Common.UI;
using Xunit;

namespace DorveNex.Tests
{
    /// <summary>
    /// The main window's lists, built and filtered as the window does it, over the user's stores in a temporary
    /// folder. The test is the window: it gives the lists their place and global access.
    /// </summary>
    [Collection("User stores")]
    public class ListDisplayTests : IDisposable, IPlaceholder, IGlobalAccess
    {
        /// <summary>
        /// A GUID in "N" format gives each test instance its own folder name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DorveNexLists" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form();
        /// <summary>
        /// Docked right on the form and passed to every display as its second panel.
        /// </summary>
        private readonly Panel rightedPanel = new Panel { Dock = DockStyle.Right };

        public ListDisplayTests()
        {
            SQLite3Contacts.getInstance().setFile(Path.Combine(folder, "UserData.db"));
            SQLite3History.getInstance().setFile(Path.Combine(folder, "UserData.db"));
            SQLite3Contacts.getInstance().Initialize();
            SQLite3Contacts.getInstance().initializeTables();
            SQLite3History.getInstance().Initialize();
            SQLite3History.getInstance().initializeTables();
            form.Controls.Add(rightedPanel);
        }

        public void Dispose()
        {
            // One test switches the static sort to rank order, and this puts back display-name
            // order for the tests that run after it.
            Contact.CurrentSortStyle = EnumContactSortStyle.ecssDisplayName;
            form.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The placeholder calls have nothing to do here, so both are empty.
        /// </summary>
        void IPlaceholder.emptyPlaceholder(Control parent) { }

        void IPlaceholder.restorePlaceholder(Control parent) { }

        /// <summary>
        /// Each display gets a fresh panel that fills the form.
        /// </summary>
        private Panel ListPanel()
        {
            Panel panel = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Builds a contacts display the way the window does, with the test as its global access
        /// and placeholder, and without a groups engine.
        /// </summary>
        private GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.EditModes, GroupsSubControl.TopButtons, GenericListDisplay<GroupsSubControl.TopButtons, Contact>> Contacts()
        {
            var contacts = new GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.EditModes, GroupsSubControl.TopButtons, GenericListDisplay<GroupsSubControl.TopButtons, Contact>>(ListPanel(), rightedPanel, this);
            contacts.SetGlobalAccess(this);
            contacts.SetPlaceholder(this);
            contacts.MyGroupsEngine = null;
            contacts.itemListView.BackColor = Color.Transparent;
            return contacts;
        }

        /// <summary>
        /// Lists the value taken from each visible row, in the order of the list's controls, so
        /// both filtering and sort order can be checked.
        /// </summary>
        private static string[] Shown<S, U>(GenericListDisplay<S, U> list, Func<U, string> name) where S : GenericDisplay<U>, new() where U : SipPhone.Common.DataTypes.ItemCommon
        {
            return list.Controls.Cast<S>().Where(row => row.Visible).Select(row => name(row.item)).ToArray();
        }

        [Fact]
        public void TheContactsListShowsTheTypedNameAndTheFavouritesFavouritesFirst()
        {
            // The contacts have rank 1, no rank and rank 2, which the favourites ordering below
            // depends on.
            foreach (var c in new[] { new Contact("1") { DisplayName = "Ann Lee", Rank = 1 }, new Contact("2") { DisplayName = "Anna Smith" }, new Contact("3") { DisplayName = "Bob Brown", Rank = 2 } })
            {
                SQLite3Contacts.getInstance().updateContactItem(c);
            }
            var contacts = Contacts();
            form.Show();
            contacts.readFromDataBase();
            Func<string[]> shown = () => Shown(contacts.itemListView, c => c.DisplayName);
            // By default the rows are in display-name order.
            Assert.Equal(new[] { "Ann Lee", "Anna Smith", "Bob Brown" }, shown());

            // The filter ignores case: "ANN" matches the first two names but not the third.
            contacts.ApplyFilter(new Contact { DisplayName = "ANN" });
            Assert.Equal(new[] { "Ann Lee", "Anna Smith" }, shown());

            // The favourites page: the typed filter, the rank order, then the favourites view, which lists every
            // contact, so that one can be starred there.
            contacts.ApplyFilter(new Contact { DisplayName = "" });
            Contact.CurrentSortStyle = EnumContactSortStyle.ecssRankDisplayName;
            contacts.SortItems();
            contacts.ListViewType = EnumEngineListViewType.elvtFav;
            // Under rank order, rank 2 comes first, then rank 1, then the unranked contact.
            Assert.Equal(new[] { "Bob Brown", "Ann Lee", "Anna Smith" }, shown());

            contacts.ApplyFilter(new Contact { DisplayName = "lee" });
            // The typed filter still applies in the favourites view.
            Assert.Equal(new[] { "Ann Lee" }, shown());
            contacts.ListViewType = EnumEngineListViewType.elvtBase;
            // Going back to the base view keeps the filter, so the same single row stays shown.
            Assert.Equal(new[] { "Ann Lee" }, shown());
        }

        /// <summary>Bob, a user of the service known by his login 100200, and Carol, who has a number.</summary>
        private GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.EditModes, GroupsSubControl.TopButtons, GenericListDisplay<GroupsSubControl.TopButtons, Contact>> BobAndCarol()
        {
            Contact bob = new Contact("1") { DisplayName = "Bob Green" };
            // This contact has only a login and no phone, so matching it has to go through the
            // login.
            bob.Profiles.itemAdd(new ContactItemProfile { Login = "100200" });
            Contact carol = new Contact("2") { DisplayName = "Carol White" };
            carol.Phones.itemAdd(new ContactItemPhone { Number = "48500600700" });
            SQLite3Contacts.getInstance().updateContactItem(bob);
            SQLite3Contacts.getInstance().updateContactItem(carol);
            var contacts = Contacts();
            form.Show();
            contacts.readFromDataBase();
            return contacts;
        }

        [Fact]
        public void TheContactsFilterFindsTheNumberARowShows()
        {
            var contacts = BobAndCarol();
            // "1002" is part of the login 100200, so only the contact with that login is shown.
            contacts.ApplyFilter(new Contact { DisplayName = "1002" });
            Assert.Equal(new[] { "Bob Green" }, Shown(contacts.itemListView, c => c.DisplayName));
            // "0600" is found inside the number 48500600700, so only the contact with that number
            // is shown.
            contacts.ApplyFilter(new Contact { DisplayName = "0600" });
            Assert.Equal(new[] { "Carol White" }, Shown(contacts.itemListView, c => c.DisplayName));
        }

        [Fact]
        public void APresenceNoticeReachesTheRowOfTheContactWithThatLogin()
        {
            var contacts = BobAndCarol();
            ContactStatusManager presence = new ContactStatusManager();
            presence.ContactStatusChanged += contacts.OnContactStatusChanged;
            // The status is keyed by login, so it reaches the row of the contact whose profile
            // login is 100200.
            presence.updateCurrentStatus("100200", EnumContactState.ecsOnline, DateTime.MinValue, "at work", DateTime.Now);
            // Rows are found in views by contact Id, and each row's label texts are collected.
            Func<string, string[]> names = id => contacts.itemListView.views[id].Controls.OfType<Label>().Select(l => l.Text).ToArray();
            // The online state and its note are added after the display name. The other contact's
            // label stays as just its name.
            Assert.Contains("Bob Green  (online: at work)", names("1"));
            Assert.Contains("Carol White", names("2"));
        }

        [Fact]
        public void TheListsItemsStayOpenToOtherThreadsAfterARefusedInsertAndASecondSaveForHistory()
        {
            var contacts = Contacts();
            var ann = new Contact("1") { DisplayName = "Ann Lee" };
            contacts.itemInsert(ann, true);
            // Inserting the same contact a second time throws an exception derived from
            // ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => contacts.itemInsert(ann, true));
            // Wait returns false if a lookup from another thread does not finish within 5 seconds,
            // so a lookup left blocked by the refused insert fails the test.
            Assert.True(System.Threading.Tasks.Task.Run(() => contacts.itemFindById("1")).Wait(5000));

            contacts.RemoveAllButSaveForHistory();
            contacts.itemInsert(ann, true);
            // Two clears in a row, with an insert in between, leave the list empty, and a lookup
            // from another thread still finishes.
            contacts.RemoveAllButSaveForHistory();
            Assert.Equal(0, contacts.getCount());
            Assert.True(System.Threading.Tasks.Task.Run(() => contacts.itemFindById("1")).Wait(5000));
        }

        [Fact]
        public void TheCallListUnderTheMissedFilterShowsOnlyMissedCallsNewestFirst()
        {
            // Five entries one minute apart, starting an hour ago, with missed calls at minutes 0
            // and 4.
            DateTime start = DateTime.Now.AddHours(-1);
            var entries = new[]
            {
                new HistoryDataItem { Address = "100", CallType = CallTypeE.CtCallMissed, DateAdded = start },
                new HistoryDataItem { Address = "200", CallType = CallTypeE.CtCallDialed, DateAdded = start.AddMinutes(1) },
                new HistoryDataItem { Address = "300", CallType = CallTypeE.CtCallRecieved, DateAdded = start.AddMinutes(2) },
                new HistoryDataItem { Address = "400", CallType = CallTypeE.CtVoicemailNew, DateAdded = start.AddMinutes(3) },
                new HistoryDataItem { Address = "500", CallType = CallTypeE.CtCallMissed, DateAdded = start.AddMinutes(4) },
            };
            foreach (HistoryDataItem entry in entries)
            {
                SQLite3History.getInstance().updateHistoryItem(entry, true);
            }
            var history = new AppHistoryListSubControl.HistoryListDisplay<AppHistoryListSubControl.ViewModes, HistoryItemDisplayBase, AppHistoryListSubControl.HistoryTopButtons, AppHistoryListSubControl.HistoryItemsDisplay>(ListPanel(), rightedPanel, this);
            // The call-type filter is set before the first read.
            history.ApplyFilterByCallType(CallTypeE.CtAll);
            history.ContactFinder = Contacts();
            history.SetGlobalAccess(this);
            history.SetPlaceholder(this);
            form.Show();
            history.readFromDataBase();
            Func<string[]> shown = () => Shown(history.itemListView, entry => entry.Address);
            // Newest first. The voicemail entry 400 is not among the rows shown under CtAll.
            Assert.Equal(new[] { "500", "300", "200", "100" }, shown());

            history.ApplyFilterByCallType(CallTypeE.CtCallMissed);
            // The missed filter keeps only 500 and 100, still newest first.
            Assert.Equal(new[] { "500", "100" }, shown());

            // A missed call that comes in takes its place at the top.
            history.itemAddOrUpdate(new HistoryDataItem { Address = "600", CallType = CallTypeE.CtCallMissed });
            // The dialed call is added but hidden by the missed filter, and the new missed call
            // 600, given no DateAdded, is expected above 500.
            history.itemAddOrUpdate(new HistoryDataItem { Address = "700", CallType = CallTypeE.CtCallDialed });
            Assert.Equal(new[] { "600", "500", "100" }, shown());
            Assert.True(history.IsMissedCallPresent());
        }

        [Fact]
        public void AConversationWithAnUnknownNumberReadAtSignInHasTheContactItsWindowIsOpenedFor()
        {
            // The constructor does not set up the chat store, so it is pointed at the same file
            // and its tables are created here.
            SQLite3Chat.getInstance().setFile(Path.Combine(folder, "UserData.db"));
            SQLite3Chat.getInstance().Initialize();
            SQLite3Chat.getInstance().initializeTables();
            // No contact is stored for this message, only its ContactID and address.
            SQLite3Chat.getInstance().updateChatItem(new ChatMessage { MessageText = "hi", Incoming = true, Address = "2002", AddressInt = true, ContactID = "unknown2002", Status = "New" });
            var chat = new AppChatListSubControl.ChatListDisplay<AppChatListSubControl.ViewModes, MessageItemDisplayBase, AppChatListSubControl.ChatTopButtons, AppChatListSubControl.ChatItemsDisplay>(ListPanel(), rightedPanel, this);
            chat.ContactFinder = Contacts();
            chat.SetGlobalAccess(this);
            form.Show();
            chat.readFromDataBase();
            // The row's contact carries the message's ContactID and has one phone whose number is
            // the message address.
            Assert.Equal(new[] { "unknown2002 2002" }, Shown(chat.itemListView, m => m.Contact.Id + " " + m.Contact.Phones.Single().Number));
        }
    }
}
