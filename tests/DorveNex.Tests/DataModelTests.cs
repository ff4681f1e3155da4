/*
 * Tests that check call state reports from the SIP engine, the account-key comparer, and that
 * contacts, history items, chat messages and users come back from the SQLite stores as they were
 * written. The call test drives a real ClassPhone, collects its state callbacks in a locked list
 * and polls that list with WaitFor. Each store test points the instance from getInstance at a file
 * in its own temporary folder, creates the tables through Open, writes, and reads back. StoreTests
 * is in the "User stores" collection, so xUnit never runs it alongside ListDisplayTests, which
 * switches the same store instances to its own file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SipEngine;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;
using SipPhone.Common.History;
using Xunit;

namespace DorveNex.Tests
{
    public class CallInfoTests
    {
        [Fact]
        public void CallInfoFromTheEngineReportsAConfirmedCallAndThenAHeldOne()
        {
            // The engine's callback and WaitFor both lock this list, so reports can be added while
            // the test is searching it.
            var reports = new List<PjsuaCallInfo>();
            using (var phone = new ClassPhone(1))
            {
                phone.callStateDelegate = info => { lock (reports) reports.Add(info); };
                int acc = phone.AddAccount(new PjsuaAccConfig { userName = "1001", domain = "sip.test" });
                int call = phone.MakeCall("2002", false, false, -1, acc, false);
                // Blocks until a report in the CONFIRMED invite state arrives, or throws
                // TimeoutException after 10 seconds.
                PjsuaCallInfo confirmed = WaitFor(reports, r => r.state == (int)pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED);
                phone.Hold(call);
                // The confirmed snapshot is kept, so the call can be checked both before and after
                // the hold.
                PjsuaCallInfo held = WaitFor(reports, r => r.media_status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_LOCAL_HOLD);

                AppCallInfo aci = new AppCallInfo();
                // The Is* flags are read only after calculateFromConn has recomputed them from the
                // newly copied report.
                AppCallInfo.copyAppCallInfo(confirmed, ref aci);
                aci.currState.calculateFromConn();
                Assert.Equal("CONFIRMED", aci.state_text);
                Assert.Equal("2002", aci.name);
                Assert.True(aci.currState.IsConfirmed);
                Assert.True(aci.currState.IsActiveAudio);
                // The call was dialed from here and is still up, so it is neither incoming nor
                // ended, and it is not yet on hold.
                Assert.False(aci.currState.IsIncoming || aci.currState.IsLocalHold || aci.currState.IsEnded);

                // The same AppCallInfo is reused, and the held report overwrites it. A hold
                // changes only the media status, so the invite state text stays CONFIRMED.
                AppCallInfo.copyAppCallInfo(held, ref aci);
                aci.currState.calculateFromConn();
                Assert.Equal("CONFIRMED", aci.state_text);
                Assert.True(aci.currState.IsConfirmed);
                Assert.True(aci.currState.IsLocalHold);
                Assert.False(aci.currState.IsRemoteHold);
            }
        }

        [Fact]
        public void TheCallersDisplayNameIsReadWhereverItsQuotesStand()
        {
            AppCallInfo aci = new AppCallInfo();
            // With no quotes in the remote info, the display name is empty.
            AppCallInfo.copyAppCallInfo(new PjsuaCallInfo { remote_info = "x" }, ref aci);
            Assert.Equal("", aci.remote_display_name);
            // Text before the quotes is skipped, and only the quoted part is taken as the display
            // name.
            AppCallInfo.copyAppCallInfo(new PjsuaCallInfo { remote_info = "Bob \"B\" <sip:2002@host>" }, ref aci);
            Assert.Equal("B", aci.remote_display_name);
        }

        [Fact]
        public void AccountIdsThatDifferInCaseAreOneKey()
        {
            // AppAccInfo acts as the dictionary's key comparer, so "Alice@Host" and "ALICE@host"
            // select the same entry.
            var accounts = new Dictionary<string, int>(new AppAccInfo());
            accounts["Alice@Host"] = 1;
            Assert.True(accounts.ContainsKey("ALICE@host"));
        }

        /// <summary>
        /// Polls every 20 ms for up to 10 seconds and returns the first matching report in arrival
        /// order. The lock is released during each sleep, so the callback can keep adding reports.
        /// </summary>
        private static PjsuaCallInfo WaitFor(List<PjsuaCallInfo> reports, Predicate<PjsuaCallInfo> match)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                lock (reports)
                {
                    PjsuaCallInfo found = reports.Find(match);
                    if (found != null) return found;
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("no such call report");
        }
    }

    [Collection("User stores")]
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder, and
        /// Dispose deletes it afterwards.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DorveNexTests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Points the store at a file, initializes it and then creates its tables, in that order
        /// for every store test. The self-referencing constraint lets the concrete store type come
        /// back to the caller.
        /// </summary>
        private T Open<T>(T store, string file) where T : SipPhone.Common.SQLite3Store<T>, new()
        {
            store.setFile(Path.Combine(folder, file));
            store.Initialize();
            store.initializeTables();
            return store;
        }

        public void Dispose()
        {
            // An IOException, for example from a database file that is still open, leaves the
            // folder in place instead of failing the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void AContactWithTwoPhonesComesBackWhole()
        {
            SQLite3Contacts store = Open(SQLite3Contacts.getInstance(), "UserData.db");
            var contact = new Contact("17") { FirstName = "Ann", LastName = "Lee", DisplayName = "Ann Lee", Rank = 1, Synchronized = true };
            contact.Phones.itemAdd(new ContactItemPhone("17", "+48600700800", 1, EnumPhoneType.Mobile, "+48600700800", true, false, 0.05));
            contact.Phones.itemAdd(new ContactItemPhone("17", "Sip", 0, EnumPhoneType.Sip, "ann", true, true, 0));
            contact.Profiles.itemAddEnd(new ContactItemProfile { ContactID = "17", Login = "ann", Value = "ann", Email = "ann@example.test", CountryCode = "PL" });
            store.updateContactItem(contact);

            // Assert.Single also checks that the store holds exactly this one contact.
            Contact back = Assert.Single(store.getContacts());
            Assert.Equal(new[] { "17", "Ann", "Lee", "Ann Lee" }, new[] { back.Id, back.FirstName, back.LastName, back.DisplayName });
            Assert.Equal(1, back.Rank);
            Assert.True(back.Synchronized);
            Assert.Equal(2, back.Phones.Count());
            // The Sip entry was added second but is expected at index 0 when read back, with the
            // mobile number at index 1.
            Assert.Equal(EnumPhoneType.Sip, back.Phones.itemAt(0).PhoneType);
            Assert.True(back.Phones.itemAt(0).CanVideo);
            Assert.Equal("+48600700800", back.Phones.itemAt(1).Number);
            // The pricing of 0.05 must come back exactly equal, not just close.
            Assert.Equal(0.05, back.Phones.itemAt(1).Pricing);
            Assert.Equal("ann@example.test", back.Profiles.Primary.Email);

            // After deletion, getContacts returns nothing, so removing the contact leaves no rows
            // behind.
            store.deleteContact(contact);
            Assert.Empty(store.getContacts());
        }

        [Fact]
        public void AHistoryItemComesBackWhole()
        {
            SQLite3History store = Open(SQLite3History.getInstance(), "UserData.db");
            var item = new HistoryDataItem
            {
                Id = "call-1", Address = "2002", Domain = "sip.test", AddressInt = true, DisplayName = "Bob", ContactID = "unknown2002",
                Custom1 = "True", Duration = TimeSpan.FromSeconds(95), RecDuration = TimeSpan.FromSeconds(30), RecIsVideo = false,
                RecFilename = "call-1.wav", CallType = CallTypeE.CtCallDialed, DateAdded = new DateTime(2024, 5, 6, 7, 8, 9, 123)
            };
            store.updateHistoryItem(item, true);

            // Runs after the write, and before the count and indexed reads.
            store.updateHistoryTable();
            Assert.Equal(1, store.getHistoryCount());
            HistoryDataItem back = store.getHistoryItemAtInd(0, EHistoryTableType.httCurrentHistory);
            // DateAdded carries 123 ms, so this also checks that sub-second precision survives the
            // store. The durations are 95 s and 30 s.
            Assert.Equal(new object[] { item.Id, item.Address, item.Domain, item.AddressInt, item.DisplayName, item.ContactID, item.Custom1, item.Duration, item.RecDuration, item.RecFilename, item.CallType, item.DateAdded },
                new object[] { back.Id, back.Address, back.Domain, back.AddressInt, back.DisplayName, back.ContactID, back.Custom1, back.Duration, back.RecDuration, back.RecFilename, back.CallType, back.DateAdded });
            // Index 1 is past the only stored row, and the store returns null for it instead of
            // throwing.
            Assert.Null(store.getHistoryItemAtInd(1, EHistoryTableType.httCurrentHistory));
        }

        [Fact]
        public void AChatMessageComesBackWholeAndItsStatusChangeIsStored()
        {
            SQLite3Chat store = Open(SQLite3Chat.getInstance(), "UserData.db");
            var message = new ChatMessage
            {
                MessageText = "hello", Incoming = true, Address = "2002", AddressInt = true, DisplayName = "Bob", LocalContact = "Ann",
                Status = "New", ContactID = "", MessID = "m-1", AttID = "", AttType = "", DateAdded = new DateTime(2024, 1, 2, 3, 4, 5)
            };
            store.updateChatItem(message);

            // The initializer never sets Id, so the lookup uses whatever Id the message holds
            // after updateChatItem.
            ChatMessage back = store.getMessageWithID(message.Id);
            Assert.Equal(new object[] { message.MessageText, message.Incoming, message.Address, message.AddressInt, message.DisplayName, message.LocalContact, message.Status, message.MessID, message.DateAdded },
                new object[] { back.MessageText, back.Incoming, back.Address, back.AddressInt, back.DisplayName, back.LocalContact, back.Status, back.MessID, back.DateAdded });

            // The message carries no contact id: it belongs to the contact whose phone has its address.
            var bob = new Contact("unknown2002");
            bob.Phones.itemAdd(new ContactItemPhone(bob.Id, "Home", 0, EnumPhoneType.Phone1, "2002", true, false, 0));
            // The message is matched through the contact's phone number 2002, which equals the
            // message address, and its status moves from New to Read.
            store.changeStatusForMessage(bob, "New", "Read");
            Assert.Equal("Read", store.getMessageWithID(message.Id).Status);
            // A contact with no phones matches no message, so the status stays Read.
            store.changeStatusForMessage(new Contact("someone else"), "Read", "New");
            Assert.Equal("Read", store.getMessageWithID(message.Id).Status);
        }

        [Fact]
        public void TheUsersStoreListsAndDeletesAUser()
        {
            // Users are kept in a separate file, users.db, not in UserData.db.
            SQLite3Users store = Open(SQLite3Users.getInstance(), "users.db");
            foreach (string name in new[] { "1001", "1002" })
            {
                store.writeUserDbData(new UserDef { UserID = name + "@sip.test", UserName = name, Server = new List<ServerDef> { new ServerDef("sip.test", "5060", true) } });
            }

            // Reloads the list that getDbUsersListCount and getDbUserNameAtInd read. It is called
            // again after the delete, before counting again.
            store.getDbUsersList();
            Assert.Equal(2, store.getDbUsersListCount());
            Assert.Equal("1001@sip.test", store.getDbUserNameAtInd(0));

            store.deleteUserFromList("1001@sip.test");
            store.getDbUsersList();
            Assert.Equal(1, store.getDbUsersListCount());
            Assert.Equal("1002@sip.test", store.getDbUserNameAtInd(0));
            // Loads UserData for the remaining user, whose port string comes back as written.
            store.readUserDbData("1002@sip.test");
            Assert.Equal("5060", store.UserData.Server[0].Port);
        }
    }
}
