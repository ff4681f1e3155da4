/*
 * Handles web API results for contacts and the user's personal data, and runs the form's own
 * caption bar and window-state buttons. A contact-delete result removes the contact from the
 * SQLite store, both contact lists and the chat, history and voicemail displays. A contact sync
 * rebuilds a Contact from a CTcontact: items with a login become profiles, the others become
 * phones, one profile is chosen as current, and the result is pushed into every display.
 * webApiGetProfile queues a personal-data request whose handler, showResUserData, copies the reply
 * into accountSettings. The window buttons keep trackedWindowState in step with WindowState, and
 * updateCaptionLayout reads the tracked value; while isModalActive is set, each button only
 * restarts timerMove.
 */
using System;
using System.Windows.Forms;
using System.Management;
using DevExpress.XtraBars.Ribbon;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Properties;
namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm
    {
        /// <summary>
        /// Result handler for a contact delete. For chat, history and voicemail in turn, the right
        /// panel is closed and the selection and editor are cleared only when that display's edit
        /// or view page is active and its selected item belongs to the deleted contact. After that
        /// check, the contact's items are deleted and the list is reloaded whatever page is active.
        /// Any other status only logs.
        /// </summary>
        public void resDeleteContactWebApi(SipPhone.CommApp.WebApiClient.WebApiDataContactDelete progressData)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resDeleteContactWebApi(WebProgressData): called");

            // Only status 200 or 428 deletes the contact from the SQLite store and from the lists.
            if ((progressData.ResCode == 200 || progressData.ResCode == 428) && progressData.getLocalContact() != null)
            {
                // The contact is removed from the database before the in-memory lists, so the
                // displays reloaded below from the database no longer find it.
                SipPhone.Common.Contacts.SQLite3Contacts.getInstance().deleteContact(progressData.getLocalContact());
                contactsDisplay.itemRemove(progressData.getLocalContact());
                selContactsDisplay.itemRemove(progressData.getLocalContact());
                if (activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpChatEdit ||
                    activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpChatView)
                {

                    if (chatDisplay.SelectedItem != null &&
                        chatDisplay.SelectedItem.ContactID == progressData.getLocalContact().Id)
                    {
                        // The panel and editor are closed before DeleteContactItems, so the open
                        // item is dismissed before its data is removed.
                        ShowHideRightPanel(false, false);
                        chatDisplay.selectItem(null);
                        chatDisplay.showEdit(false, null);
                    }
                }
                // This runs even when chat is not the active page, so every list drops the
                // contact's entries, not just the visible one.
                chatDisplay.DeleteContactItems(progressData.getLocalContact().Id);
                chatDisplay.readFromDataBase();

                if (activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpHistoryEdit ||
                               activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpHistoryView)
                {
                    if (historyDisplay.SelectedItem != null &&
                        historyDisplay.SelectedItem.ContactID == progressData.getLocalContact().Id)
                    {
                        ShowHideRightPanel(false, false);
                        historyDisplay.selectItem(null);
                        historyDisplay.showEdit(false, null);
                    }

                }
                historyDisplay.DeleteContactItems(progressData.getLocalContact().Id);
                historyDisplay.readFromDataBase();

                if (activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpVoicemailEdit ||
                               activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpVoicemailView)
                {

                    if (voicemailDisplay.SelectedItem != null &&
                        voicemailDisplay.SelectedItem.ContactID == progressData.getLocalContact().Id)
                    {
                        ShowHideRightPanel(false, false);
                        voicemailDisplay.selectItem(null);
                        voicemailDisplay.showEdit(false, null);
                    }

                }
                voicemailDisplay.DeleteContactItems(progressData.getLocalContact().Id);
                voicemailDisplay.readFromDataBase();


            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resDeleteContactWebApi(WebProgressData): finished");
        }

        /// <summary>
        /// Maps a label to a phone type. A label containing APPLICATION_NAME_SHORT gives Sip. Any
        /// other label starts as Mobile and keeps that value unless Enum.Parse succeeds, because
        /// any parse failure is swallowed by the empty catch. A null label throws from Contains,
        /// which sits outside the try.
        /// </summary>
        public SipPhone.Common.Contacts.EnumPhoneType decodePhoneType(string label)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, decodePhoneType(String phoneType): called");
            SipPhone.Common.Contacts.EnumPhoneType phoneType;
            if (label.Contains(SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT))
            {
                phoneType = SipPhone.Common.Contacts.EnumPhoneType.Sip;
            }
            else
            {
                phoneType = SipPhone.Common.Contacts.EnumPhoneType.Mobile;
                try
                {
                    // Labels of two characters or fewer are not parsed and stay Mobile.
                    if (label.Length > 2)
                    {
                        // {"Mobile"}
                        // {"HOME:Mobile"}
                        // {"Mobile:WORK"}
                        int idx = label.IndexOf(":");
                        // With a colon, only the text after the first colon is parsed. For
                        // "HOME:Mobile", idx is 4 and "Mobile" is parsed. For "Mobile:WORK",
                        // "WORK" is parsed, and if the enum has no member of that name the result
                        // stays Mobile. Enum.Parse here matches case exactly.
                        if (idx >= 0 && idx < label.Length + 1)
                        {
                            phoneType = (SipPhone.Common.Contacts.EnumPhoneType)System.Enum.Parse(typeof(SipPhone.Common.Contacts.EnumPhoneType), label.Substring(idx + 1));
                        }
                        else
                        {
                            phoneType = (SipPhone.Common.Contacts.EnumPhoneType)System.Enum.Parse(typeof(SipPhone.Common.Contacts.EnumPhoneType), label);
                        }

                    }
                }
                catch
                {
                }
            }

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, decodePhoneType(String phoneType): finished");
            return phoneType;
        }
        /// <summary>
        /// Copies a web item field by field into a new profile. In the label, every occurrence of
        /// APPLICATION_NAME_SHORT is replaced with "Sip". A null label throws at Replace.
        /// </summary>
        public SipPhone.Common.Contacts.ContactItemProfile createProfileFromCTitem(SipPhone.CommApp.WebApiClient.CTitem item)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, createProfileFromCTitem(CTitem): called");
            SipPhone.Common.Contacts.ContactItemProfile properProfile = new SipPhone.Common.Contacts.ContactItemProfile();
            properProfile.City = item.city;
            properProfile.Country = item.country;
            properProfile.CountryCode = item.countryCode;
            properProfile.Email = item.email;
            properProfile.FirstName = item.firstName;
            properProfile.Label = item.label.Replace(SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT, "Sip");
            properProfile.LastName = item.lastName;
            properProfile.Login = item.login;
            properProfile.Type = item.type;
            properProfile.Value = item.value;

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, createProfileFromCTitem(CTitem): finished");
            return properProfile;
        }

        /// <summary>
        /// Builds the contact from the web record and registers it everywhere. A known id is copied
        /// from the existing contact with its phones and profiles emptied, so those lists end up
        /// holding only the items in this record. An unknown id gets a fresh contact.
        /// </summary>
        public SipPhone.Common.Contacts.Contact updateOneContactFromWebApi(SipPhone.CommApp.WebApiClient.CTcontact contact, bool flag)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): called");

            SipPhone.Common.Contacts.Contact existingContact = contactsDisplay.itemFindById(contact.id.ToString());
            SipPhone.Common.Contacts.Contact newContact;
            if (existingContact == null)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): creating new contact");
                newContact = new SipPhone.Common.Contacts.Contact(contact.id.ToString());
            }
            else
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): contact exists, clearing phones and profiles");
                newContact = new SipPhone.Common.Contacts.Contact(existingContact);
                newContact.Phones.Clear();
                newContact.Profiles.Clear();
                string oldDisplayName = newContact.DisplayName;
            }

            newContact.FirstName = contact.firstName;
            newContact.LastName = contact.lastName;
            // When both names are empty, the first item's value becomes the last name so the
            // display name is not blank. For example, no names and a first item valued "+4812345"
            // gives LastName "+4812345".
            if (String.IsNullOrEmpty(contact.firstName) && String.IsNullOrEmpty(contact.lastName) && contact.items.Count > 0)
            {
                newContact.LastName = contact.items[0].value;
            }
            newContact.Rank = contact.favorite;

            // The names are joined with a space only when both are present. "Ann" and "Lee" give
            // "Ann Lee", only "Lee" gives "Lee", and only "Ann" gives "Ann".
            string displayName = "";
            if (!String.IsNullOrEmpty(newContact.FirstName))
            {
                displayName += newContact.FirstName;
            }
            displayName += (!String.IsNullOrEmpty(displayName) && !String.IsNullOrEmpty(newContact.LastName)) ? " " : "";
            displayName += newContact.LastName;
            newContact.DisplayName = displayName;
            newContact.Custom1 = "";

            // Profiles and phones are ranked by separate counters in item order. For items with
            // logins "a", "", "b", the profiles get ranks 0 and 1 and the phone gets rank 0.
            int rankProfile = 0;
            int rankPhone = 0;
            for (int i = 0; i < contact.items.Count; i++)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): updating item i =" + i.ToString());
                // A non-empty login marks a profile, which is appended with itemAddEnd. Anything
                // else becomes a phone added with itemAdd.
                if (contact.items[i].login != null && contact.items[i].login != "")
                {
                    // profile
                    SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): item recognized as a profile");
                    SipPhone.Common.Contacts.ContactItemProfile newProfile = createProfileFromCTitem(contact.items[i]);
                    newProfile.ContactID = contact.id.ToString();
                    newProfile.Rank = rankProfile++;

                    newContact.Profiles.itemAddEnd(newProfile);
                }
                else
                {
                    // phone
                    SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): item recognized as a phone");
                    // Every phone from the web gets the same fixed values: SMS allowed, no video
                    // and pricing 0.05. The item value is used as both its name and its number.
                    SipPhone.Common.Contacts.ContactItemPhone phone = new SipPhone.Common.Contacts.ContactItemPhone();
                    phone.PhoneType = decodePhoneType(contact.items[i].label);
                    phone.ContactID = contact.id.ToString();
                    phone.CanSMS = true;
                    phone.CanVideo = false;
                    phone.Pricing = 0.05;
                    phone.Name = contact.items[i].value;
                    phone.Number = contact.items[i].value;
                    phone.Rank = rankPhone++;

                    newContact.Phones.itemAdd(phone);
                }
            }
            // FindCurrentContactProfile must run after the loop, because it sets CurrentProfile as
            // an index into the Profiles list just built.
            newContact.Deleted = false;
            newContact.Synchronized = true;
            FindCurrentContactProfile(newContact);
            newContact.DateEdited = DateTime.Now;

            // update contacts engines

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact): updating contacts engines");


            if (contactsDisplay.getContactByID(newContact.Id, false) == null)
            {
                contactsDisplay.itemAddOrUpdate(newContact);
            }
            else
            {
                contactsDisplay.itemAddOrUpdate(newContact);
            }
            // After the main list, the selection list and the three history-style displays are
            // updated, so their entries reattach to the contact and show the new display name.
            selContactsDisplay.itemAddOrUpdate(newContact);
            chatDisplay.AssignItemsToContact(newContact);
            chatDisplay.UpdateContactDisplayName(newContact);
            historyDisplay.AssignItemsToContact(newContact);
            historyDisplay.UpdateContactDisplayName(newContact);
            voicemailDisplay.AssignItemsToContact(newContact);
            voicemailDisplay.UpdateContactDisplayName(newContact);

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, updateOneContactFromWebApi(CTcontact):finished");
            return newContact;
        }
        /// <summary>
        /// Picks the contact's current profile and leaves at most one marked Primary. With no
        /// profiles, CurrentProfile becomes -1. Otherwise the first Primary profile becomes current
        /// and later Primary flags are cleared. For flags false, true, true, CurrentProfile becomes
        /// 1 and the profile at index 2 loses Primary.
        /// </summary>
        public void FindCurrentContactProfile(SipPhone.Common.Contacts.Contact contact)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, FindCurrentContactProfile(Contact): called");
            if (contact.Profiles.Count() == 0)
            {
                contact.CurrentProfile = -1;
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, FindCurrentContactProfile(Contact): no profiles, exiting");
                return;
            }

            int currentFound = -1;
            for (int i = 0; i < contact.Profiles.Count(); i++)
            {
                if (contact.Profiles.itemAt(i).Primary)
                {
                    if (currentFound < 0)
                    {
                        currentFound = i;
                        contact.CurrentProfile = i;
                    }
                    else
                    {
                        contact.Profiles.itemAt(i).Primary = false;
                    }
                }
            }
            // If no profile is primary, the first profile becomes both current and primary.
            if (currentFound < 0 && contact.Profiles.Count() > 0)
            {
                contact.CurrentProfile = 0;
                contact.Profiles.itemAt(0).Primary = true;
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, FindCurrentContactProfile(Contact): finished");
        }
        /// <summary>
        /// Queues a personal-data request on a new WebSynch. The user is given as
        /// appCenter.getUsername(0) in both name arguments, together with appCenter.getData(0).
        /// showResUserData is registered as the result handler, with this form as the second
        /// argument.
        /// </summary>
        public void webApiGetProfile()
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, webApiGetProfile(): called");
            SipPhone.CommApp.WebApiClient.WebSynch webSync = new SipPhone.CommApp.WebApiClient.WebSynch();
            SipPhone.CommApp.WebApiClient.WebApiDataPersonalData webGetPersProgress =
                new SipPhone.CommApp.WebApiClient.WebApiDataPersonalData(
                appCenter.getUsername(0),
                appCenter.getUsername(0),
                appCenter.getData(0));
            webGetPersProgress.setResultHandlers(showResUserData, this, null, null);
            webSync.addRequest(webGetPersProgress);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, webApiGetProfile(): finished");
        }

        /// <summary>
        /// Copies twelve personal-data fields into accountSettings. On a non-200 status or a
        /// missing payload, a new CTpresonalData is used instead. The settings are then overwritten
        /// with that object's initial values rather than kept.
        /// </summary>
        public void showResUserData(SipPhone.CommApp.WebApiClient.WebApiDataPersonalData progressData)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, showResUserData(WebProgressData): called");
            SipPhone.CommApp.WebApiClient.CTpresonalData personalData = null;
            if (progressData.ResCode != 200 || progressData.getPersonalData() == null)
            {
                // error, initialize with default
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, showResUserData(): error, initializing with default");
                personalData = new SipPhone.CommApp.WebApiClient.CTpresonalData();
            }
            else
            {
                personalData = progressData.getPersonalData();
            }
            if (personalData != null)
            {
                accountSettings.fn = personalData.fn;
                accountSettings.ln = personalData.ln;
                accountSettings.un = personalData.un;
                accountSettings.em = personalData.em;
                accountSettings.co = personalData.co;
                accountSettings.ci = personalData.ci;
                accountSettings.sx = personalData.sx;
                accountSettings.tz = personalData.tz;
                accountSettings.bd = personalData.bd;
                accountSettings.sp = personalData.sp;
                accountSettings.pn = personalData.pn;
                accountSettings.cc = personalData.cc;
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, showResUserData(WebProgressData): finished");
        }

        /// <summary>
        /// Creates the notification-area icon. Its tooltip is the product name, a mouse click goes
        /// to trayIcon_MouseClick, and contextMenuStripNotify is its menu. Visible is set last,
        /// after all handlers and the menu are attached.
        /// </summary>
        private void createTrayIcon()
        {
            trayIcon = new NotifyIcon();
            trayIcon.Icon = AppImages.LLAIONOOBDAGDHGJPABIBHDDPKJEBFNKGEHB();
            trayIcon.Text = Application.ProductName;
            trayIcon.MouseClick += new MouseEventHandler(trayIcon_MouseClick);
            trayIcon.ContextMenuStrip = contextMenuStripNotify;
            trayIcon.Visible = true;
        }

        /// <summary>
        /// Closes the form, rerunning the method on the UI thread when invoke is required.
        /// </summary>
        public void closeForm()
        {
            // Control.Invoke waits until closeForm has run on the UI thread, so a caller on
            // another thread returns only after Close has been called.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(closeForm));
            }
            else
            {
                this.Close();
            }
        }
        void exitMenuItem_Click(object sender, EventArgs e)
        {
            // While isModalActive is set, the click only resets modalFlashCount to 0 and starts
            // timerMove, and the exit is not carried out. The restore,
            // maximize, minimize and toggle handlers follow the same rule.
            if (isModalActive)
            {
                modalFlashCount = 0;
                timerMove.Start();
                return;
            }
            // IsExiting is set before closeForm, so it is already true when Close raises the
            // form's closing events.
            appState.IsExiting = true;
            closeForm();
        }
        void emptyEventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Layout follows trackedWindowState, not this.WindowState. A
        /// maximized window gets a 28 high bar with buttons at top 5, and otherwise the bar is 23
        /// high with buttons at top 0.
        /// </summary>
        void updateCaptionLayout()
        {
            // The bar height is chosen first because every other control below is placed relative
            // to btnFormHideRight.Top.
            if (trackedWindowState == FormWindowState.Maximized)
            {
                formTitleBar.Height = 28;
                btnFormHideRight.Top = 5;
            }
            else
            {
                formTitleBar.Height = 23;
                btnFormHideRight.Top = 0;
            }
            // The caption and all buttons share btnFormHideRight's top, and the icon sits one
            // pixel lower: 6 when maximized and 1 otherwise. Exactly one of Maximize and Restore
            // is visible, and the hide-right button shows only while the right panel is shown.
            btnFormMinimize.Top = btnFormHideRight.Top;
            btnFormClose.Top = btnFormHideRight.Top;
            btnFormMaximize.Top = btnFormHideRight.Top;
            lblFormCaption.Top = btnFormHideRight.Top;
            btnFormRestore.Top = btnFormMaximize.Top;
            btnFormHideRight.Visible = layoutSizes.RightPanelShown;
            btnFormIcon.Top = btnFormHideRight.Top + 1;
            btnFormMaximize.Visible = trackedWindowState != FormWindowState.Maximized;
            btnFormRestore.Visible = trackedWindowState == FormWindowState.Maximized;
        }


        /// <summary>
        /// Asks pnlRight for a child at point (10, 10) in its client coordinates.
        /// GetChildAtPointSkip.Disabled ignores disabled children, so only an enabled control at
        /// that point counts.
        /// </summary>
        protected bool hasChildAtTopLeft()
        {
            Control child = pnlRight.GetChildAtPoint(new Point(10, 10), GetChildAtPointSkip.Disabled);
            return (child != null) ? true : false;
        }
        /// <summary>
        /// Returns the window to normal size. trackedWindowState is set before WindowState, and the
        /// right panel is then shown only if pnlRight has an enabled child at its top-left point.
        /// </summary>
        public void restoreWindow()
        {
            if (isModalActive)
            {
                modalFlashCount = 0;
                timerMove.Start();
                return;
            }
            trackedWindowState = FormWindowState.Normal;
            this.WindowState = FormWindowState.Normal;
            ShowHideRightPanel(hasChildAtTopLeft(), false);
        }

        void restoreButton_Click(object sender, EventArgs e)
        {
            restoreWindow();
        }

        void maximizeButton_Click(object sender, EventArgs e)
        {
            if (isModalActive)
            {
                modalFlashCount = 0;
                timerMove.Start();
                return;
            }
            // When tutorialVisible is set, showTutor(0) runs before the window is maximized.
            if (tutorialVisible)
            {
                showTutor(0);
            }
            // Unlike the restore path, maximizing does not change the right panel.
            trackedWindowState = FormWindowState.Maximized;
            this.WindowState = FormWindowState.Maximized;
        }

        void minimizeButton_Click(object sender, EventArgs e)
        {
            if (isModalActive)
            {
                modalFlashCount = 0;
                timerMove.Start();
                return;
            }
            // Minimizing does nothing with the tutorial or the right panel.
            trackedWindowState = FormWindowState.Minimized;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Chooses by this.WindowState, not trackedWindowState, so only a maximized window is
        /// restored. A normal or minimized window takes the maximize branch. Each branch repeats
        /// the steps of restoreWindow or maximizeButton_Click.
        /// </summary>
        void maximizeRestoreToggle_Click(object sender, EventArgs e)
        {
            if (isModalActive)
            {
                modalFlashCount = 0;
                timerMove.Start();
                return;
            }
            if (this.WindowState == FormWindowState.Maximized)
            {
                trackedWindowState = FormWindowState.Normal;
                this.WindowState = FormWindowState.Normal;
                ShowHideRightPanel(hasChildAtTopLeft(), false);
            }
            else
            {
                if (tutorialVisible)
                {
                    showTutor(0);
                }
                trackedWindowState = FormWindowState.Maximized;
                this.WindowState = FormWindowState.Maximized;
            }
        }
    }
}
