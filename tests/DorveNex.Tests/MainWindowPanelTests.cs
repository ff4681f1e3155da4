/*
 * Tests single controls of the main window and two helpers without starting the program. Controls
 * live on the test thread, clicks are raised through the protected OnClick by reflection, and
 * WaitFor pumps messages so timers and layout run. The chat confirmation and number cleaner tests
 * check string parsing only. Find, Click and WaitFor are internal and reused by the profile and
 * sign-in tests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SipPhone.Common.Delegates;
using SipPhone.VippieII.Chat;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using Vippie.MainWindow.Dialpad;
using Vippie.MainWindow.Panels;
using Xunit;

namespace DorveNex.Tests
{
    public class MainWindowPanelTests
    {
        [Fact]
        public void MenuRaisesTheChosenSectionAndBlinksABadgeUntilStopped()
        {
            using (var form = new Form())
            {
                var menu = new MainMenuMenu();
                form.Controls.Add(menu);
                // Showing the form creates the handles, and the timer and layout messages reach
                // these controls when WaitFor pumps.
                form.Show();
                var chosen = new List<MainMenuEventArgs>();
                menu.MainMenuEvent += (s, e) => chosen.Add(e);

                // itemSub2 of the Recents group reports SubSelection 2, while a group's itemMain
                // reports 1.
                Click(Find(Find(menu, "subRecents"), "itemSub2"));
                Click(Find(Find(menu, "subContacts"), "itemMain"));
                Assert.Equal(MainMenuSelectionEnum.mmsRecents, chosen[0].Selection);
                Assert.Equal(2, chosen[0].SubSelection);
                Assert.Equal(MainMenuSelectionEnum.mmsContacts, chosen[1].Selection);
                Assert.Equal(1, chosen[1].SubSelection);

                Control badge = Find(Find(menu, "subRecents"), "indicator2");
                menu.StartIndicator(MainMenuSelectionEnum.mmsRecents, 2);
                Assert.True(WaitFor(() => badge.Visible));
                var colours = new HashSet<System.Drawing.Color>();
                // The set grows as the badge's back colour changes, and two distinct colours seen
                // show that it blinks.
                Assert.True(WaitFor(() => { colours.Add(badge.BackColor); return colours.Count == 2; }));
                Assert.False(Find(Find(menu, "subRecents"), "indicator1").Visible);

                menu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 2);
                Assert.True(WaitFor(() => !badge.Visible));
            }
        }

        [Fact]
        public void DialpadSendsEachKeyAndThenTheTypedNumber()
        {
            // The dialpad is never put on a form or shown; the clicks below still reach its event.
            using (var dialpad = new DialpadControl())
            {
                var pressed = new List<DialpadEventArgs>();
                dialpad.KeyPressed += (s, e) => pressed.Add(e);
                Click(Find(dialpad, "btnKey4"));
                Click(Find(dialpad, "btnKey8"));
                Click(Find(dialpad, "btnKey#"));
                // The audio key carries the digits typed so far: 4, 8 and # give 48#.
                Click(Find(dialpad, "btnAudio"));

                Assert.Equal(enumDialpadButton.eDBnum4, (enumDialpadButton)pressed[0].DpButton);
                Assert.Equal("4", pressed[0].StrNumber);
                Assert.Equal(enumDialpadButton.eDBhas, (enumDialpadButton)pressed[2].DpButton);
                Assert.Equal(enumDialpadButton.eDBaudio, (enumDialpadButton)pressed[3].DpButton);
                Assert.Equal("48#", pressed[3].StrNumber);

                // After the reset the typed number is empty, so the chat key reports "".
                dialpad.resetDialpad();
                Click(Find(dialpad, "btnChat"));
                Assert.Equal("", pressed[4].StrNumber);
            }
        }

        [Fact]
        public void SettingsSectionsOpenAfterThePageIsResetAgain()
        {
            using (var form = new Form())
            {
                var settings = new SettingsPanel();
                form.Controls.Add(settings);
                form.Show();
                // The window resets the page again when it leaves it, with every section closed.
                settings.resetMenus();
                // The sections list is reached by position, as the first child of the page's first
                // child.
                Control sections = settings.Controls[0].Controls[0];
                // The last child in the collection is taken as the first section.
                Control first = sections.Controls[sections.Controls.Count - 1];
                Click(first.Controls[0]);
                // 140: the first section's full height as the page lays it out.
                Assert.True(WaitFor(() => first.Height == 140));
            }
        }

        [Fact]
        public void ChatConfirmationReadsReceiptsIdsAndAttachments()
        {
            ChatConfirmation receipt = ChatConfirmation.Parse("~[CONF:4c09ab]");
            Assert.Equal(EChatFunction.ecfCONF, receipt.Function);
            Assert.Equal("4c09ab", receipt.MessageId);

            ChatConfirmation id = ChatConfirmation.Parse("~[ID:12ab34]~[ATT RID:'f-77' type:'0' ext:'jpg']");
            Assert.Equal(EChatFunction.ecfID, id.Function);
            Assert.Equal("12ab34", id.MessageId);
            // The ID parse leaves the rest of the text, here the attachment tag, in Text, and
            // parsing it again yields the attachment fields.
            ChatConfirmation attachment = ChatConfirmation.Parse(id.Text);
            Assert.Equal(EChatFunction.ecfATT, attachment.Function);
            Assert.Equal("f-77", attachment.AttachmentId);
            Assert.Equal("0", attachment.AttachmentType);
            Assert.Equal("jpg", attachment.AttachmentExtension);

            // A tag that does not come right after the ~ gives no function, and Text keeps the
            // whole input.
            Assert.Equal(EChatFunction.ecfNONE, ChatConfirmation.Parse("~hi [CONF:1]").Function);
            Assert.Equal("~hi [CONF:1]", ChatConfirmation.Parse("~hi [CONF:1]").Text);
            // A bracketed tag with an unknown name gives ecfUNS rather than ecfNONE.
            Assert.Equal(EChatFunction.ecfUNS, ChatConfirmation.Parse("~[VOTE:3]yes").Function);
        }

        [Fact]
        public void NumberCleanerKeepsOnlyWhatCanBeDialled()
        {
            // Spaces, plus, brackets and hyphens are dropped, leaving 481234567.
            Assert.Equal("481234567", NumberUtils.cleanNumber(" +48 (12) 345-67 "));
            // A leading 011 is removed, so "011 48-12" becomes 4812.
            Assert.Equal("4812", NumberUtils.cleanNumber("011 48-12"));
            Assert.Equal("*21#", NumberUtils.cleanNumber("*21#"));
            // An input with @ keeps its text and loses only the trailing space.
            Assert.Equal("jan@example.com", NumberUtils.cleanNumber("jan@example.com "));
            Assert.Equal("", NumberUtils.cleanNumber(null));
        }

        internal static Control Find(Control parent, string name)
        {
            // Searches all descendants and takes the first match, asserting only that at least one
            // exists.
            Control[] found = parent.Controls.Find(name, true);
            Assert.NotEmpty(found);
            return found[0];
        }

        internal static void Click(Control control)
        {
            // Invoking the protected OnClick raises Click on any control type, including panels
            // and labels, which have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Pumps messages with DoEvents every 10 ms for up to 5 seconds, then checks the condition
        /// once more. The result is false only if the condition still fails at the end.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
