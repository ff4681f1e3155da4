/*
 * Checks that the personal data panel's ValidateInput rejects a malformed email address and a
 * birth date that is too early or in the future, and accepts a well-formed one or fields left
 * empty. The panel is wired to a stub window whose only working member records each confirmation
 * text, so the test counts the warnings shown alongside each result. The assertions run in order
 * on one panel, so each confirmation count includes the warnings from the steps before it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ProfileApi;
using SipPhone.Common.Contacts;
using SipPhone.VippieII;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Contacts;
using Xunit;

namespace DorveNex.Tests
{
    public class PersonalDataPanelTests
    {
        /// <summary>
        /// Stub of the global window access in which every member returns null or false or does
        /// nothing, except vgaShowGlobalConfirmation, which appends its text to Confirmations.
        /// </summary>
        private class WindowAccess : IVippieIIGlobalAccess
        {
            public readonly List<string> Confirmations = new List<string>();
            public FormVisibilityConnector ForeWindowData { get { return null; } }
            public bool IsActive { get; set; }
            public bool SuspendActive { get; set; }
            public FormCountries FrmCountries { get { return null; } }
            public bool checkFileDownloading(string id) { return false; }
            public bool checkFileUploading(string id) { return false; }
            public void vgaFormActivate() { }
            public void vgaFormRestore() { }
            public void vgaShowInvite() { }
            public void vgaUpdatePopupsVisibility() { }
            public bool vgaCheckContactExists(string sipId) { return false; }
            public bool vgaCallContactAudio(Contact contact, bool isConference) { return false; }
            public void vgaShowGlobalConfirmation(string text, string caption, EventHandler ok, EventHandler cancel = null) { Confirmations.Add(text); }
            public void vgaHideGlobalConfirmation() { }
            public void sendMessage(Contact recipient, string messageText) { }
            public void vgaForwardMessage(SipPhone.Common.Chat.ChatMessage message) { }
            public void vgaShowChatForm(Contact contact) { }
        }

        [Fact]
        public void ProfileIsSavedOnlyWithAValidEmailAndBirthDate()
        {
            using (var panel = new PersonalDataPanel())
            {
                var window = new WindowAccess();
                panel.SetGlobalAccess(window);
                // Sets the panel's private profile field through reflection to a new, empty
                // ContactClass before any validation runs.
                typeof(PersonalDataPanel).GetField("profile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, new ContactClass());
                var email = (TextEdit)MainWindowPanelTests.Find(panel, "emailEdit");
                var birthDate = (DateEdit)MainWindowPanelTests.Find(panel, "dateEditDOB");

                // An address whose domain has no dot is rejected, and exactly one confirmation is
                // shown for it.
                email.Text = "jan@example";
                Assert.False(panel.ValidateInput());
                Assert.Single(window.Confirmations);

                email.Text = "jan.kowalski@example.com";
                // Each out-of-range date (31 December 1899, then two days from now) is rejected
                // and adds one confirmation, bringing the total to 3.
                birthDate.DateTime = new DateTime(1899, 12, 31);
                Assert.False(panel.ValidateInput());
                birthDate.DateTime = DateTime.Now.AddDays(2);
                Assert.False(panel.ValidateInput());
                Assert.Equal(3, window.Confirmations.Count);

                birthDate.DateTime = new DateTime(1990, 5, 17);
                Assert.True(panel.ValidateInput());
                // An empty email and a null birth date are both accepted, and the unchanged count
                // of 3 shows no warning was added for them.
                email.Text = "";
                birthDate.EditValue = null;
                Assert.True(panel.ValidateInput());
                Assert.Equal(3, window.Confirmations.Count);
            }
        }
    }
}
