/*
 * Drives the shared AppCenter singleton end to end and checks it through the events a window-like
 * view records. The fixture points XDG_CONFIG_HOME at a fresh temporary folder, initializes
 * AppCenter, gives it its contact, history and chat engines, and creates TestView on its own STA
 * thread running a message loop. The tests sign in once and reuse that login, then place calls,
 * send messages and feed in chat text. They wait for the lines TestView appends as each event
 * arrives. The login, calls and recorded lines are shared across tests, so each test either waits
 * for its calls to end or skips lines left by earlier tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;
using SipPhone.App.Interfaces;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.History;
using SipPhone.Common.UI;
using Xunit;

namespace DorveNex.Tests
{
    /// <summary>
    /// AppCenter on the SIP engine stand-in, with the item engines and a view as the main window hands them over.
    /// The user data lives in a temporary folder.
    /// </summary>
    public class AppCenterFixture : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each fixture gets its own folder
        /// name.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "DorveNexApp" + Guid.NewGuid().ToString("N"));
        public readonly AppCenterTests.TestView View;

        public AppCenterFixture()
        {
            // This is set ahead of every AppCenter call, so the temporary folder is in place
            // before anything is initialized.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            AppCenter.Initialize();
            AppCenter app = AppCenter.Instance;
            // The engines are set straight on the instance before the view exists, so
            // TestView.UpdateHistory and the tests' history lookups all use this historyEngine.
            app.contactsEngine = new ContactsEngine<ContactItemDisplayBase, ContactItemDisplayBase, ContactItemDisplayBase, GenericListDisplay<ContactItemDisplayBase, Contact>>();
            app.historyEngine = new HistoryEngine<HistoryItemDisplayBase, HistoryItemDisplayBase, HistoryItemDisplayBase, GenericListDisplay<HistoryItemDisplayBase, HistoryDataItem>>();
            app.chatEngine = new ChatEngine<GenericDisplay<ChatMessage>, GenericDisplay<ChatMessage>, GenericDisplay<ChatMessage>, GenericListDisplay<GenericDisplay<ChatMessage>, ChatMessage>>();

            // The window's thread: the view lives there and AppCenter hands it the events there.
            AppCenterTests.TestView view = null;
            // The constructor must not return before the view exists, because View is read right
            // after and every later Invoke needs the view's handle.
            ManualResetEvent ready = new ManualResetEvent(false);
            // The view is created on this thread, so its handle and the Invoke calls made to it
            // belong here; Application.Run then pumps this thread's messages until Dispose ends
            // the loop.
            Thread window = new Thread(() => { view = new AppCenterTests.TestView(app); ready.Set(); Application.Run(); });
            // Windows Forms needs a single-threaded apartment for its window thread.
            window.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if the message loop is never
            // ended.
            window.IsBackground = true;
            window.Start();
            ready.WaitOne();
            View = view;
        }

        public void Dispose()
        {
            // ExitThread ends the message loop of the thread it runs on, so it is marshalled onto
            // the window's thread through the view.
            View.Invoke(new Action(Application.ExitThread));
            // Only an IOException is swallowed, so a file still held open leaves the folder behind
            // instead of failing the run; other errors still propagate.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [Collection("User stores")]
    public partial class AppCenterTests : IClassFixture<AppCenterFixture>
    {
        /// <summary>
        /// This is the same singleton the fixture set up, so the login state, calls and engines
        /// carry over from one test to the next.
        /// </summary>
        private readonly AppCenter app = AppCenter.Instance;
        private readonly TestView view;

        public AppCenterTests(AppCenterFixture fixture)
        {
            view = fixture.View;
        }

        /// <summary>
        /// Logs the user 1001 in as the window does after the web API's sign-in: on-net account registering, off-net not.
        /// </summary>
        private int Login()
        {
            // Both accounts are allocated before any setter runs. The result of LoginWebAPI is
            // returned, and the callers treat 0 as success.
            app.AllocateTempAccount();
            app.AllocateTempOffnetAccount();
            app.setRealm("*");
            app.setScheme("digest");
            app.setUsername("1001");
            app.setUsernameOffnet("1001");
            app.setDisplayName("Ann");
            app.setDomain("127.0.0.1");
            app.setDomainOffnet("127.0.0.1");
            app.setDomainPort("0");
            app.setAuthorization("1001");
            app.setData("secret");
            app.setUserID("ann1001");
            app.setDoRegistration(true);
            app.setDoRegistrationOffnet(false);
            app.setSipTransport(SipPhone.Common.Enumerations.EnumTransportType.TLS);
            // User data goes in a per-user subfolder named after the user ID set just above.
            app.setDataFolder(Path.Combine(app.mainDataFolder, "ann1001"));
            return app.LoginWebAPI("7");
        }

        private void EnsureLoggedIn()
        {
            // The tests can run in any order, so each one signs in only if no earlier test has
            // done it.
            if (!app.IsLoggedIn)
            {
                Assert.Equal(0, Login());
                view.WaitFor(() => app.IsLoggedIn);
            }
        }

        [Fact]
        public void ALoginRegistersTheAccountAndReportsItOnline()
        {
            Assert.Equal(0, Login());
            // Account 0 is the on-net account; the test waits for the status update reporting it
            // registered with a 200 OK.
            IAppAccInfo online = view.WaitFor(() => view.Statuses.FirstOrDefault(s => s.Id == 0 && s.Status == pjsip_status_code.PJSIP_SC_OK));
            Assert.True(online.OnlineStatus);
            Assert.Equal("1001", online.Name);
            Assert.True(app.IsLoggedIn);
            Assert.Equal("1001", app.getUsername(0));
        }

        [Fact]
        public void ACallToAnotherNumberIsConfirmedAndEndedLeavesADialedCallInHistory()
        {
            EnsureLoggedIn();
            app.MakeCall("2002", false);
            // A Changes line reads "callId name STATE", so "7 2002 CONFIRMED" gives the call ID
            // "7" after the split on spaces.
            string callId = view.WaitFor(() => view.Changes.FirstOrDefault(c => c.EndsWith("2002 CONFIRMED")));
            callId = callId.Split(' ')[0];

            app.EndCall(callId);
            view.WaitFor(() => view.Ended.Contains(callId));
            // The history entry arrives later through UpdateHistory on the window thread, so the
            // lookup is polled until it stops returning null.
            HistoryDataItem item = view.WaitFor(() => app.historyEngine.itemFindById(callId));
            Assert.Equal(CallTypeE.CtCallDialed, item.CallType);
            Assert.Equal("2002", item.Address);
            // Once the one-call table is filled for this call, its first row is expected to be
            // this call.
            SQLite3History.getInstance().oneCallTable_update(callId);
            Assert.Equal(CallTypeE.CtCallDialed, SQLite3History.getInstance().getHistoryItemAtInd(0, EHistoryTableType.httOneItemTable).CallType);
            Assert.False(app.CallExists(callId));
        }

        [Fact]
        public void ADialedCallWithNoIdYetIsEndedByItsCallInfo()
        {
            EnsureLoggedIn();
            app.MakeCall("2004", false);
            // This matches a line in any state, not only CONFIRMED, because the call may be ended
            // before it connects.
            string callId = view.WaitFor(() => view.Changes.FirstOrDefault(c => c.Contains(" 2004 "))).Split(' ')[0];

            app.EndCall(null, app.GetCallInfo(callId));
            view.WaitFor(() => !app.CallExists(callId));
        }

        [Fact]
        public void AConferenceMemberLeavesAndTheLastOneIsTakenOutWithIt()
        {
            EnsureLoggedIn();
            app.MakeCall("2005", false);
            app.MakeCall("2006", false);
            string first = view.WaitFor(() => view.Changes.FirstOrDefault(c => c.EndsWith("2005 CONFIRMED"))).Split(' ')[0];
            string second = view.WaitFor(() => view.Changes.FirstOrDefault(c => c.EndsWith("2006 CONFIRMED"))).Split(' ')[0];
            app.ConfAddCall(first, true);
            app.ConfAddCall(second, true);
            Assert.True(app.GetCallInfo(first).currState.IsInConference && app.GetCallInfo(second).currState.IsInConference);

            // A call that has gone takes none of the members out of the conference.
            app.ConfRemCall("gone");
            app.ConfRemCall(first);
            Assert.False(app.GetCallInfo(first).currState.IsInConference);
            Assert.False(app.GetCallInfo(second).currState.IsInConference);
            app.EndAllCalls();
            // Waiting for an empty call table means the next test starts with no calls left over.
            view.WaitFor(() => app.CiTable.Count == 0);
        }

        [Fact]
        public void AMessageWithinACallComesFromTheOtherParty()
        {
            EnsureLoggedIn();
            app.MakeCall("2007", false);
            string callId = view.WaitFor(() => view.Changes.FirstOrDefault(c => c.EndsWith("2007 CONFIRMED"))).Split(' ')[0];

            // The sender given is the user's own number, yet the recorded address must be 2007: a
            // message within a call is shown as coming from the call's remote party.
            app.NewChatMessageDelegate2("m3", app.GetCallInfo(callId).id, "in the call", "1001");
            view.WaitFor(() => view.Senders.FirstOrDefault(m => m == "2007 in the call"));
            app.EndAllCalls();
            view.WaitFor(() => app.CiTable.Count == 0);
        }

        [Fact]
        public void ACallToTheOwnNumberArrivesAsIncomingAndAnsweringConnectsIt()
        {
            EnsureLoggedIn();
            app.MakeCall("1001", false);
            // A call to the user's own number shows up twice, once dialled and once received; only
            // the received one ends in "incoming".
            string incoming = view.WaitFor(() => view.NewCalls.FirstOrDefault(c => c.EndsWith("incoming")));
            incoming = incoming.Split(' ')[0];
            Assert.False(app.GetCallInfo(incoming).currState.IsConfirmed);

            app.answerCall(incoming, false);
            // The exact match ties CONFIRMED to the answered incoming call rather than the
            // outgoing one.
            view.WaitFor(() => view.Changes.FirstOrDefault(c => c == incoming + " 1001 CONFIRMED"));
            Assert.True(app.GetCallInfo(incoming).currState.IsIncoming);

            app.EndAllCalls();
            view.WaitFor(() => app.CiTable.Count == 0);
        }

        [Fact]
        public void AnIncomingCallEndedUnansweredIsMissedAndLastsNothing()
        {
            EnsureLoggedIn();
            // Lines recorded by earlier tests are skipped, so an old incoming call cannot be
            // picked up here.
            int before = view.NewCalls.Count;
            app.MakeCall("1001", false);
            string incoming = view.WaitFor(() => view.NewCalls.Skip(before).FirstOrDefault(c => c.EndsWith("incoming"))).Split(' ')[0];
            app.EndAllCalls();
            view.WaitFor(() => app.CiTable.Count == 0);
            HistoryDataItem item = view.WaitFor(() => app.historyEngine.itemFindById(incoming));
            Assert.Equal(CallTypeE.CtCallMissed, item.CallType);
            Assert.Equal(TimeSpan.Zero, item.Duration);
        }

        [Fact]
        public void AMessageSentIsSentAndOneToTheOwnNumberComesBackAsNew()
        {
            EnsureLoggedIn();
            ChatMessage toOther = new ChatMessage { MessageText = "hello", Address = "2002", Status = "Pending" };
            app.sendSMS(toOther);
            // A Messages line reads "id direction status text", so this waits for the outgoing
            // message to reach the Sent status.
            view.WaitFor(() => view.Messages.FirstOrDefault(m => m == toOther.Id + " out Sent hello"));

            app.sendSMS(new ChatMessage { MessageText = "note to self", Address = "1001", Status = "Pending" });
            view.WaitFor(() => view.Messages.FirstOrDefault(m => m.EndsWith(" in New note to self")));
        }

        [Fact]
        public void RealTimeTextIsFormattedWithAndWithoutAPeerName()
        {
            // The private handler is called through reflection with a message ID, a peer and the
            // text.
            MethodInfo received = typeof(AppCenter).GetMethod("NewChatMessageRtDelegate", BindingFlags.Instance | BindingFlags.NonPublic);
            app.ChatRtClear(true);
            received.Invoke(app, new object[] { "m1", "", "" });
            app.ChatRtSendMessage('i', "hi");
            app.ChatRtClear(false);
            // Only the text sent before the clear is left: it is still formatted.
            Assert.Equal("<Me> hi", app.ChatRtFormatToString());

            received.Invoke(app, new object[] { "m2", "2002", "abc" });
            app.ChatRtSendMessage('k', "ok");
            // The peer's text comes first under its name, then a blank line, then the user's own
            // text.
            Assert.Equal("<2002>abc\r\n\r\n<Me> ok", app.ChatRtFormatToString());
            app.ChatRtClear(true);
            Assert.Equal("", app.ChatRtFormatToString());
        }

        /// <summary>
        /// A view as the main window is one: the call, chat, account and history events arrive on its thread, and history
        /// entries go to AppCenter's history engine. Each event is kept as a line of text.
        /// </summary>
        public class TestView : Form, IViewCallState, IViewChatMessage, IViewAppStatus, IViewHistory
        {
            private readonly AppCenter app;
            public readonly List<string> NewCalls = new List<string>();
            public readonly List<string> Changes = new List<string>();
            public readonly List<string> Ended = new List<string>();
            public readonly List<string> Messages = new List<string>();
            public readonly List<string> Senders = new List<string>();
            public readonly List<IAppAccInfo> Statuses = new List<IAppAccInfo>();

            public TestView(AppCenter app)
            {
                this.app = app;
                // The form is never shown, so its handle is created here to make Invoke and
                // marshalled events work.
                CreateHandle();
                app.addCallStateListener(this);
                app.addConnectChatMessageListener(this);
                app.addAppStatusListener(this);
                app.setConnectHistory(this);
            }

            /// <summary>
            /// This polls every 10 ms for up to 10 seconds until the result differs from
            /// default(T): null for references and false for a bool. If time runs out,
            /// Assert.NotEqual fails the test.
            /// </summary>
            public T WaitFor<T>(Func<T> found)
            {
                DateTime end = DateTime.Now.AddSeconds(10);
                T result = Found(found);
                while (EqualityComparer<T>.Default.Equals(result, default(T)) && DateTime.Now < end)
                {
                    Thread.Sleep(10);
                    result = Found(found);
                }
                Assert.NotEqual(default(T), result);
                return result;
            }

            private T Found<T>(Func<T> found)
            {
                // This shares the lock with Add, so a check never reads a list while the window
                // thread is appending to it.
                lock (this)
                {
                    return found();
                }
            }

            private void Add<T>(List<T> events, T item)
            {
                lock (this)
                {
                    events.Add(item);
                }
            }

            public bool ForceNoInvoke { get { return false; } }
            public Form TheStatusForm { get { return this; } }
            public Control TheChatForm { get { return this; } }

            /// <summary>
            /// A new incoming call is marked "incoming" in place of its state; any other call shows
            /// its state with the prefix stripped, so PJSIP_INV_STATE_CALLING becomes CALLING.
            /// </summary>
            private static string Call(AppCallInfo aci)
            {
                return aci.call_id + " " + aci.name + " " + (aci.currState.IsIncoming ? "incoming" : aci.state.ToString().Replace("PJSIP_INV_STATE_", ""));
            }

            public void CallStateNewCall(AppCallInfo newACI) { Add(NewCalls, Call(newACI)); }
            /// <summary>
            /// Changes always records the state, even for incoming calls, which lets an answered
            /// incoming call be matched as CONFIRMED.
            /// </summary>
            public void CallStateChanged(AppCallInfo newACI) { Add(Changes, newACI.call_id + " " + newACI.name + " " + newACI.state.ToString().Replace("PJSIP_INV_STATE_", "")); }
            public void CallStateEndCall(AppCallInfo newACI) { Add(Ended, newACI.call_id); }
            public void CallStateFinalizeLogCall(AppCallInfo newACI) { }
            public void CallsViewUpdate() { }
            /// <summary>
            /// Each message is recorded twice: by ID, direction and status for delivery checks, and
            /// by address for sender checks.
            /// </summary>
            public void NewChatMessage(ChatMessage m) { Add(Messages, m.Id + (m.Incoming ? " in " : " out ") + m.Status + " " + m.MessageText); Add(Senders, m.Address + " " + m.MessageText); }
            public void ConfigChanged() { }
            public void AppStatusChanged(IAppAccInfo ai) { Add(Statuses, ai); }
            /// <summary>
            /// Entries are passed on to AppCenter's engine, which is where the tests' itemFindById
            /// looks for them.
            /// </summary>
            public void UpdateHistory(HistoryDataItem item) { app.historyEngine.itemAddOrUpdate(item); }
        }
    }
}
