using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AppShared;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.App.Interfaces;
using SipPhone.Common.Delegates;
using SipPhone.Common.History;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.MainWindow;
using SipPhone.VippieII.Menus;
using Xunit;
using Window = DorveNex.Tests.MainWindowSignInTests.WindowSignIn;

namespace DorveNex.Tests
{
    /// <summary>
    /// The voicemail box of the SIP engine stand-in as the main window's Recordings page shows it, signed in as alice
    /// in a process of its own.
    /// </summary>
    [Collection("User stores")]
    public class VoicemailTests : WindowProcessTest
    {
        private string Run(string job)
        {
            // Only the data folder is quoted, since a temp path can contain spaces; the job and
            // the URL are passed as bare words.
            return MainWindowSignInTests.RunOwnProcess("voicemail " + job + " " + server.Url + " \"" + dataFolder + "\"");
        }

        [Fact]
        public void ACallToTheOwnNumberThatIsDeclinedLeavesAMessageOnTheRecordingsPage()
        {
            // The row's control texts are reversed and joined with ": ", so the caller name comes
            // first, and the duration must fall between 0:00:01 and 0:00:09.
            Assert.Matches(@"^alice: New voicemail  Today \S.*  0:00:0[1-9]$", Run("leave"));
        }

        [Fact]
        public void AMessageDroppedOnTheBinLeavesTheListAndTheBox()
        {
            Assert.Equal("after the drop: none, its pane closed, the window as wide as before; signed in again: the second message, VoicemailUnheard", Run("delete"));
        }

        [Fact]
        public void AStateOfAVoicemailCallNamingTheNumberAloneIsHandledAsTheVoicemailCall()
        {
            Assert.Equal("handled, processing cleared", Run("state"));
        }

        public static class WindowVoicemail
        {
            public static string Run(string job, string webApiUrl, string dataFolder)
            {
                VippieMainForm form = Window.Open(webApiUrl, dataFolder);
                Window.LogIn(form, "alice", "alice-pass", null);
                // The "state" job returns before Recordings is opened or any message is left.
                if (job == "state")
                    return VoicemailCallStates(form);
                // Reads the width on the UI thread so it can be compared after the drop.
                Func<int> width = () => (int)form.Invoke(new Func<int>(() => form.Width));
                int widthBefore = width();
                ShowRecordings(form);
                HistoryDataItem first = LeaveMessage(form);
                if (job == "leave")
                    return string.Join(" | ", Rows(form).Select(r => string.Join(": ", Window.Controls(r).Select(c => c.Text).Reverse())));

                // The row's pane is open when the row is dragged to the Recordings page's bin with the data it gives a drag.
                form.Invoke(new Action(() => MainWindowPanelTests.Click(Rows(form)[0])));
                // Calls the private drop handler directly with a null sender, passing drag data of
                // kind eaddCall built from the first message's contact id, display name and
                // address.
                form.Invoke(new Action(() => typeof(VippieMainForm).GetMethod("lblMenuRecordingsBin_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null,
                    new DragEventArgs(new DataObject(new AppDragData(EnumAppDragData.eaddCall, first.ContactID, first.DisplayName, first.Address)), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) })));
                Control pane = (Control)typeof(VippieMainForm).GetField("pnlRight", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                string result = "after the drop: " + (Rows(form).Length == 0 ? "none" : "still listed") + ((bool)form.Invoke(new Func<bool>(() => pane.Visible)) ? ", its pane open" : ", its pane closed") +
                    (width() == widthBefore ? ", the window as wide as before" : ", the window's width changed by " + (width() - widthBefore));

                // A second message is left before signing out; after signing in again the expected
                // text lists only this one, so the dropped first message must not come back.
                HistoryDataItem second = LeaveMessage(form);
                // The private _loginView is captured before DoLogout and handed to the second
                // LogIn.
                object login = typeof(VippieMainForm).GetField("_loginView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                form.DoLogout();
                Window.LogIn(form, "alice", "alice-pass", login);
                ShowRecordings(form);
                // Waits a fixed two seconds, with no polling, before reading the rows.
                Thread.Sleep(2000);
                // Substring(2) drops the first two characters of the call type's enum name; the
                // expected text VoicemailUnheard is what remains.
                return result + "; signed in again: " + string.Join(", ", Rows(form).Select(r => r.item.Id == second.Id ? "the second message, " + r.item.CallType.ToString().Substring(2) : "another message"));
            }

            /// <summary>
            /// A call to the voicemail box as the engine reports it to the window: the new call under the box's number,
            /// a later state of the same call under the own number alone.
            /// </summary>
            private static string VoicemailCallStates(VippieMainForm form)
            {
                IViewCallState view = form;
                // The box's number is the configured voicemail prefix followed by alice's own
                // number 100100; both events share call id "90".
                string box = SipPhone.VippieII.Properties.ConfigurationSettings.Default.VOICEMAIL_PREFIX + "100100";
                form.Invoke(new Action(() => view.CallStateNewCall(new AppCallInfo { call_id = "90", name = box, IsNew = true })));
                // The flag is set just before the second event so the result shows whether
                // handling that event clears it.
                AppCenter.Instance.threadedProcessing = true;
                form.Invoke(new Action(() => view.CallStateChanged(new AppCallInfo { call_id = "90", name = "100100" })));
                return "handled, " + (AppCenter.Instance.threadedProcessing ? "still processing" : "processing cleared");
            }

            /// <summary>Opens Recents → Recordings as its menu entry does.</summary>
            private static void ShowRecordings(VippieMainForm form)
            {
                // Selects the Recents page with sub-index 2 through the private menu handler, with
                // a null sender.
                MethodInfo select = typeof(VippieMainForm).GetMethod("selectMenuPage", BindingFlags.Instance | BindingFlags.NonPublic);
                form.Invoke(new Action(() => select.Invoke(form, new object[] { null, new MainMenuEventArgs(MainMenuSelectionEnum.mmsRecents, 2) })));
            }

            /// <summary>Calls the own number from the keypad, declines the call as its pop-up's End does, and waits for the message.</summary>
            private static HistoryDataItem LeaveMessage(VippieMainForm form)
            {
                // Counts the rows beforehand, so the wait below ends once a new row appears.
                int listed = Rows(form).Length;
                form.Invoke(new Action(() => form.dialpadMain_Clicked(null, new DialpadEventArgs((int)enumDialpadButton.eDBaudio, "100100"))));
                AppCallInfo incoming = null;
                // One 20-second deadline covers both waits: the incoming call and the new row.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (DateTime.Now < end && incoming == null)
                {
                    Thread.Sleep(100);
                    incoming = (AppCallInfo)form.Invoke(new Func<AppCallInfo>(() => AppCenter.Instance.CiTable.Values.FirstOrDefault(c => c.currState.IsIncoming)));
                }
                // If no incoming call appeared in time, incoming is still null and this line
                // throws NullReferenceException, ending the run.
                AppCenter.Instance.EndCall(incoming.call_id, null);
                while (DateTime.Now < end && Rows(form).Length == listed)
                    Thread.Sleep(100);
                // Returns the newest row by DateAdded. If no rows exist at all, Last throws
                // InvalidOperationException.
                return Rows(form).Select(r => r.item).OrderBy(i => i.DateAdded).Last();
            }

            /// <summary>The rows the Recordings page shows.</summary>
            private static HistoryItemDisplayBase[] Rows(VippieMainForm form)
            {
                // Only visible HistoryTopButtons rows that carry an item are counted, and they are
                // collected on the UI thread.
                Control page = (Control)typeof(VippieMainForm).GetField("pnlVoicemail", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                return (HistoryItemDisplayBase[])form.Invoke(new Func<HistoryItemDisplayBase[]>(() =>
                    Window.Controls(page).OfType<AppHistoryListSubControl.HistoryTopButtons>().Where(r => r.Visible && r.item != null).ToArray()));
            }
        }
    }
}
