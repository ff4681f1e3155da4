using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;
using SipPhone.App.Interfaces;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.History;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Chat;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII.MainWindow
{
    /// <summary>
    /// The window's start-up, the sign-in steps around the web API chain, the handlers the designer wires, and
    /// the small views of chat, calls and pages.
    /// </summary>
    partial class VippieMainForm
    {
        #region Start-up

        /// <summary>Registers the window with AppCenter for every kind of event it shows.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConnectListenersToAppCenter()
        {
            appCenter.addAppStatusListener(this);
            appCenter.addCallStateListener(this);
            appCenter.addConnectChatMessageListener(this);
            appCenter.addConnectVideoListener(this);
            appCenter.setConnectHistory(this);
            appCenter.setPresenceListener(this);
            appCenter.setOtherNotificationsListener(this);
            appCenter.setCloseAppNotifyListener(this);
            appCenter.setAccountBalanceListener(this);
            appCenter.setContactListener(this);
        }

        /// <summary>Lays the window out as it first shows: only the left panel, the caption to fit, the frame's width kept.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainViewAndSizeInitialization()
        {
            popUpFormsManager = new PopUpFormsManager(this);
            trackedWindowState = WindowState;
            // The window, and the login form over it, open in the middle of the screen.
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            layoutSizes.WindowCenter = new Point(screen.Left + screen.Width / 2, screen.Top + screen.Height / 2);
            layoutSizes.BorderWidth = Width - ClientSize.Width;
            ShowHideRightPanel(false, false);
            updateCaptionLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeDialpad()
        {
            dialpadMain.Presenter = this;
            dialpadMain.resetDialpad();
        }

        /// <summary>After the computer wakes up, the connection is checked again and a signed-in phone reconnects.</summary>
        private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode != Microsoft.Win32.PowerModes.Resume)
                return;
            CheckConnection();
            if (appState.IsLoggedIn && !appState.IsLoggingOut)
                Reconnect();
        }

        #endregion

        #region Sign-in

        /// <summary>The login form is showing: the connection is checked, so the window knows whether it has one.</summary>
        private void OnLoginFormShown()
        {
            CheckConnection();
        }

        /// <summary>The user and password are accepted: the web API chain starts with the hello.</summary>
        private void ProceedAfterAuthorize()
        {
            appState.IsLoggingIn = true;
            WebApiHello();
        }

        /// <summary>The answer to the sign-in authorize of the chain: the accounts are set, then the phone signs in.</summary>
        private void resAutorize(SipPhone.CommApp.WebApiClient.WebAuthorize response)
        {
            OnLoginAuthorizeResponse(response);
            if (appState.LoginState == LoginCnditionsStates.lcsOK)
                StartLoginThread();
        }

        /// <summary>The signed-in window is shown once the login form has closed; signed out, it hides.</summary>
        private void SetLoggedInView(bool loggedIn)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetLoggedInView), loggedIn);
                return;
            }
            appState.IsLoggedIn = loggedIn;
            if (loggedIn)
            {
                // The login form, on its own thread, sees the sign-in and closes before the window shows, so the
                // two threads never set the focus at once.
                var login = _loginView;
                if (login != null && login.IsHandleCreated && !login.IsDisposed)
                {
                    login.getDataFromMainForm();
                    for (int i = 0; i < 40 && !login.IsDisposed; i++)
                        Thread.Sleep(50);
                }
                showMainForm(true);
                Activate();
            }
            else
            {
                showMainForm(false);
            }
        }

        private void UpdateLoginControls(bool loggedIn)
        {
            btnAppMenu.Enabled = loggedIn;
            toolStripMenuSignOut.Enabled = loggedIn;
            pnlTopMenuUser.ShowEditButton = loggedIn;
        }

        /// <summary>The user's name, status line, avatar and balance as they now are, on the strip at the top.</summary>
        private void UpdateTopMenuItems()
        {
            pnlTopMenuUser.UpdateAccountStatus();
            pnlTopMenuUser.Comment = appCenter.AppConf.UserStatusLine;
            pnlTopMenuUser.setTempAvatar(null);
            pnlTopMenuUser.setAccountBalance(accountBalance);
            getBalance();
        }

        /// <summary>The registration was lost: the on-net account registers again.</summary>
        private void Reconnect()
        {
            appCenter.AccountReInitialize(appCenter.getUserID(0));
        }

        private void UpdateAppStatusInfoQueued(IAppAccInfo accountInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<IAppAccInfo>(UpdateAppStatusInfoQueued), accountInfo);
                return;
            }
            AppStatusAction(accountInfo);
        }

        private void removeAccounts()
        {
            appCenter.RemoveAllAccounts();
        }

        /// <summary>The user gave up a sign-in in progress: the accounts it registered are removed.</summary>
        private void OnLoginCancelled()
        {
            appState.IsLoggingIn = false;
            appState.IsLoginPending = false;
            if (!appState.IsLoggedIn)
                appCenter.RemoveAllAccounts();
        }

        private void sendAccountBalance_isDirty_Threaded(bool wait)
        {
            Thread thread = new Thread(delegate() { appCenter.sendUpdateAccountBalance(); });
            thread.IsBackground = true;
            thread.Start();
            if (wait)
                thread.Join();
        }

        #endregion

        #region Window

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IntPtr GetForegroundWindowHandle()
        {
            Form active = Form.ActiveForm;
            return active != null && active.IsHandleCreated ? active.Handle : IntPtr.Zero;
        }

        private void RestoreFromTray()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(RestoreFromTray));
                return;
            }
            Show();
            ShowInTaskbar = true;
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>Back from the tray or the call bar: the window shows, with the call page while calls are going on.</summary>
        private void vgaRestoreFromTray()
        {
            RestoreFromTray();
            if (ciTable.Count > 0 && !mainCallView.Visible)
                showCallPanel();
        }

        private void UpdatePopupsVisibility()
        {
            popUpFormsManager.repositionRestart();
        }

        private void MainForm_Shown(bool focused)
        {
            popUpFormsManager.repositionRestart();
            if (focused)
                updateChatCounters();
        }

        private void prepareExit(bool forUpdate)
        {
            isClosing = true;
            AppState.RestartPending = forUpdate;
            appState.IsExiting = true;
        }

        private void closeForUpdate()
        {
            prepareExit(true);
            closeApplication();
        }

        private void btnFormHideRight_Click(object sender, EventArgs e)
        {
            hideAllOnPanelRight(false);
        }

        private void btnFormIcon_Click(object sender, EventArgs e)
        {
            contextMenuStripNotify.Show(btnFormIcon, new Point(0, btnFormIcon.Height));
        }

        private void VippieMainForm_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
                trackedWindowState = WindowState;
            updateCaptionLayout();
        }

        /// <summary>While a modal window is open, a click on the main window shakes it a few times.</summary>
        private void timerMove_Tick(object sender, EventArgs e)
        {
            modalFlashCount++;
            Left += modalFlashCount % 2 == 0 ? 4 : -4;
            if (modalFlashCount >= 8)
            {
                timerMove.Stop();
                modalFlashCount = 0;
            }
        }

        private void toolStripMenuSignOut_Click(object sender, EventArgs e)
        {
            DoLogout();
        }

        /// <summary>The cursor a favourite star is dragged with.</summary>
        private Cursor StarOnCursor
        {
            get { return Cursors.Hand; }
        }

        /// <summary>The phone's own status: its accounts, shown in a small dialog.</summary>
        private Form phoneStatusFormMainForm = new Form { Text = "Status", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Size = new Size(320, 200) };

        private void populatePhoneStatusNumbers()
        {
            EntryList entries = new EntryList();
            for (int i = 0; i < 2; i++)
            {
                string user = appCenter.getUsername(i);
                if (!string.IsNullOrEmpty(user))
                    entries.Items.Add(new Entry { Id = i, Name = user, Address = appCenter.getDisplayName(i), Info = i == 0 ? appCenter.LoginStatus.ToString() : "" });
            }
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            foreach (Entry entry in entries.Items)
                list.Items.Add(entry.Name + " (" + entry.Address + ") " + entry.Info);
            phoneStatusFormMainForm.Controls.Clear();
            phoneStatusFormMainForm.Controls.Add(list);
        }

        #endregion

        #region Designer-wired handlers of the panels

        private void pnlSettings_SettingsClicked(object sender, EventArgs e)
        {
            UpdateSettingsData();
            settingsDialog.ShowDialog(this);
        }

        private void pnlPersonalData_PhotoClicked(object sender, EventArgs e)
        {
            pnlPersonalData.SetEditMode(true);
        }

        private void pnlPersonalData_BalanceClicked(object sender, EventArgs e)
        {
            getBalance();
        }

        private void pnlPersonalData_NumberClicked(object sender, EventArgs e)
        {
            Clipboard.SetText(appCenter.getUsername(0));
        }

        private void pnlPersonalData_BuyCreditClicked(object sender, EventArgs e)
        {
            pnlPersonalData.OpenTopUpPage();
        }

        /// <summary>A picture chosen on the profile page shows on the strip at the top; an empty path shows the saved one.</summary>
        private void pnlPersonalData_AvatarChanged(object sender, LabelEditEventArgs e)
        {
            AppHelpers.AppHelper chosen = new AppHelpers.AppHelper();
            chosen.SetAvatarPath(e.Label);
            pnlTopMenuUser.setTempAvatar(chosen.GetThumb());
        }

        private void pnlPersonalData_NameEdited(object sender, LabelEditEventArgs e)
        {
            pnlTopMenuUser_NameEditing(sender, e);
            pnlTopMenuUser.UpdateAccountStatus();
        }

        /// <summary>The user's name was edited: it becomes the name the account shows to others.</summary>
        private void pnlTopMenuUser_NameEditing(object sender, LabelEditEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Label))
                return;
            appCenter.setDisplayName(e.Label);
            appCenter.SaveUserData(0);
        }

        private void pnlTopMenuUser_AvatarClicked(object sender, EventArgs e)
        {
            selectMenuPage(this, new MainMenuEventArgs(MainMenuSelectionEnum.mmsMore, 1));
            pnlPersonalData.SetEditMode(true);
        }

        private void pnlTopMenuUser_StatusClicked(object sender, EventArgs e)
        {
            pnlTopMenuUser.IndicateEditState(true);
        }

        private void pnlTopMenuUser_BalanceClicked(object sender, EventArgs e)
        {
            getBalance();
        }

        private void pnlTopMenuUser_ProfileClicked(object sender, EventArgs e)
        {
            selectMenuPage(this, new MainMenuEventArgs(MainMenuSelectionEnum.mmsMore, 1));
        }

        #endregion

        #region Pages and lists

        /// <summary>The contacts sub-page chosen on the menu (1 all, 2 this program's users, 3 favourites).</summary>
        private int GetSelectedFilter()
        {
            return currentMenuSelection == MainMenuSelectionEnum.mmsContacts ? currentMenuSub : 0;
        }

        /// <summary>Opens the conversation with the contact on the chat page; an address given is the one written to.</summary>
        public void vgaShowSendMessage(Contact contact, string address)
        {
            if (contact == null)
                return;
            selectMenuPage(this, new MainMenuEventArgs(MainMenuSelectionEnum.mmsChat, 0));
            ChatMessage conversation = new ChatMessage();
            conversation.Contact = contact;
            conversation.ContactID = contact.Id;
            conversation.DisplayName = contact.DisplayName;
            ContactItemPhone phone = contact.Phones.Primary ?? contact.Phones.FirstOrDefault();
            conversation.Address = !string.IsNullOrEmpty(address) ? address : (phone != null ? phone.Number : contact.Username);
            conversation.AddressInt = phone != null && phone.PhoneType != EnumPhoneType.Sip;
            hideAllOnPanelRight(true);
            chatDisplay.showItemEdit(conversation);
            activeViewPage = EnumAppViewPage.eavpChatEdit;
        }

        /// <summary>Takes the contact picker off the window and forgets the message it was to forward.</summary>
        public void vgaHideSelectContactList()
        {
            if (selectContacts != null)
            {
                selectContacts.Visible = false;
                selectContacts.Parent = null;
            }
            currentSelectMessage = null;
        }

        public void vgaShowAddContactDialog(bool show)
        {
            if (show)
                showAddContact();
            else if (activeViewPage == EnumAppViewPage.eavpAddContact)
                hideAllOnPanelRight(false);
        }

        /// <summary>Shows the contact picker, to pick whom a new conversation goes to, or takes it away.</summary>
        public void vgaShowNewChatDialog(bool show)
        {
            if (!show)
            {
                vgaHideSelectContactList();
                return;
            }
            hideAllOnPanelRight(true);
            selectContacts.Dock = DockStyle.Fill;
            selectContacts.Parent = pnlRight;
            selectContacts.Visible = true;
        }

        /// <summary>The message is kept for the picker's OK, which sends it to each contact picked.</summary>
        public void vgaForwardMessage(ChatMessage message)
        {
            currentSelectMessage = message;
            vgaShowNewChatDialog(true);
        }

        /// <summary>
        /// Opens the conversation with the contact in a window of its own, which the window then tells of messages,
        /// typing and presence; a conversation already in a window brings that window forward.
        /// </summary>
        public void vgaShowChatForm(Contact contact)
        {
            FormChat form = chatForms.Find(f => f.getContact().Id == contact.Id);
            if (form == null)
            {
                form = new FormChat(contact, SQLite3Chat.getInstance().getMessages());
                form.CloseChatForm = CloseChatForm;
                statusManager.ContactStatusChanged += form.onContactStatusChanged;
                chatForms.Add(form);
            }
            form.Show();
            form.Activate();
        }

        public void vgaSetAddContactName(string name)
        {
            if (frmAddContact == null)
                return;
            // A name of several words is a first name and a last name.
            int space = name.IndexOf(' ');
            Contact contact = new Contact();
            contact.FirstName = space < 0 ? name : name.Substring(0, space);
            contact.LastName = space < 0 ? "" : name.Substring(space + 1);
            frmAddContact.initialize(contact);
        }

        public void vgaRefresh()
        {
            Refresh();
        }

        private void UnselectAllContacts()
        {
            selContactsDisplay.selectItem(null);
            foreach (KeyValuePair<string, SipPhone.Common.Contacts.ContactList.GroupsSubControl.SelectTopButtons> view in selContactsDisplay.itemListView.views)
                view.Value.Checked = false;
        }

        /// <summary>A contact was dropped on the contacts bin: it is deleted on the server, then here.</summary>
        private void vgaDeleteContact(string contactId)
        {
            Contact contact = contactsDisplay.itemFindById(contactId);
            if (contact != null)
                deleteContactWebApi(contact);
        }

        /// <summary>
        /// The contact's conversation was dropped on the chat bin: a pane showing it closes, then it is deleted.
        /// The recents and recordings bins below do the same with their lists.
        /// </summary>
        private void vgaDeleteChatWithContact(string contactId)
        {
            if ((activeViewPage == EnumAppViewPage.eavpChatEdit || activeViewPage == EnumAppViewPage.eavpChatView) &&
                chatDisplay.SelectedItem != null && chatDisplay.SelectedItem.ContactID == contactId)
            {
                ShowHideRightPanel(false, false);
                chatDisplay.selectItem(null);
                chatDisplay.showEdit(false, null);
            }
            chatDisplay.DeleteContactItems(contactId);
        }

        private void vgaDeleteHistoryWithContact(string contactId)
        {
            if ((activeViewPage == EnumAppViewPage.eavpHistoryEdit || activeViewPage == EnumAppViewPage.eavpHistoryView) &&
                historyDisplay.SelectedItem != null && historyDisplay.SelectedItem.ContactID == contactId)
            {
                ShowHideRightPanel(false, false);
                historyDisplay.selectItem(null);
                historyDisplay.showEdit(false, null);
            }
            historyDisplay.DeleteContactItems(contactId);
        }

        private void vgaDeleteVoicemailsWithContact(string contactId)
        {
            if ((activeViewPage == EnumAppViewPage.eavpVoicemailEdit || activeViewPage == EnumAppViewPage.eavpVoicemailView) &&
                voicemailDisplay.SelectedItem != null && voicemailDisplay.SelectedItem.ContactID == contactId)
            {
                ShowHideRightPanel(false, false);
                voicemailDisplay.selectItem(null);
                voicemailDisplay.showEdit(false, null);
            }
            voicemailDisplay.DeleteContactItems(contactId);
        }

        /// <summary>The selected contact is called.</summary>
        private void executeDefaultAction()
        {
            if (contactsDisplay.SelectedItem != null)
                vgaCallContactAudio(contactsDisplay.SelectedItem, false);
        }

        /// <summary>A message is written to the selected contact.</summary>
        private void executeAlternateAction()
        {
            if (contactsDisplay.SelectedItem != null)
                vgaShowSendMessage(contactsDisplay.SelectedItem, "");
        }

        private void selectContacts_MakeCallClick(object sender, EventArgs e)
        {
            List<Contact> picked = selContactsDisplay.getSelectedList();
            for (int i = 0; i < picked.Count; i++)
                vgaCallContactAudio(picked[i], i > 0);
            vgaHideSelectContactList();
        }

        /// <summary>A contact was picked: the message being forwarded goes to the picked contacts.</summary>
        private void selectContacts_ContactSelected(object sender, EventArgs e)
        {
            if (currentSelectMessage != null)
                btnSelectOK_Click(sender, e);
        }

        private void historyEngine_ItemSelected(HistoryDataItem item)
        {
            if (item != null)
                activeViewPage = EnumAppViewPage.eavpHistoryEdit;
            if (item != null && item.CallType == CallTypeE.CtCallMissed)
                pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 1);
        }

        private void voicemailEngine_ItemSelected(HistoryDataItem item)
        {
            if (item != null)
                activeViewPage = EnumAppViewPage.eavpVoicemailEdit;
            if (item != null && item.CallType == CallTypeE.CtVoicemailNew)
                pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 2);
        }

        private void chatEngine_ItemSelected(ChatMessage item)
        {
            if (item != null)
                activeViewPage = EnumAppViewPage.eavpChatEdit;
            chatEngineItemSelectedCallback(item);
            updateChatCounters();
        }

        private void chatEngine_ItemsCountChanged()
        {
            updateChatCounters();
        }

        /// <summary>The chat mark on the menu and the icon badge follow the messages not yet read.</summary>
        private void updateChatCounters()
        {
            int unread = UnreadChatCounter.Count(DateTime.MinValue);
            if (unread > 0 && currentMenuSelection != MainMenuSelectionEnum.mmsChat)
                pnlMainMenu.StartIndicator(MainMenuSelectionEnum.mmsChat, 0);
            else
                pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsChat, 0);
            UpdateIconBadge(false);
        }

        private void playMessageSound(bool repeat)
        {
            System.Media.SystemSounds.Asterisk.Play();
        }

        /// <summary>A new message pops up from the tray icon.</summary>
        private void showNotification(ChatMessage message)
        {
            if (trayIcon != null)
                trayIcon.ShowBalloonTip(3000, message.DisplayName, message.MessageText, ToolTipIcon.Info);
        }

        /// <summary>Where a file of this kind and extension is kept: a new name in the user's folder for it.</summary>
        private string getFileName(FolderType folder, string extension)
        {
            string directory = Path.Combine(appCenter.dataFolder, folder == FolderType.ftThumb ? "Thumbs" : "Files");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>Shows the call page on the right (true), or leaves it (false).</summary>
        private void lnkNavCall_clicked(bool show)
        {
            if (show)
            {
                if (activeViewPage != EnumAppViewPage.eavpCall)
                    hideAllOnPanelRight(true);
            }
            else
            {
                hideAllOnPanelRight(false);
            }
        }

        /// <summary>A voicemail call plays the message that came down for it, and stops when it ends.</summary>
        private void playDownloadedWAV(AppCallInfo voicemailCall)
        {
            if (voicemailCall.currState.IsEnded)
            {
                appCenter.WAVFileStop(voicemailCall.call_id);
                return;
            }
            string file = appCenter.getRecordingFileName(voicemailCall.call_id, false);
            if (voicemailCall.currState.IsConfirmed && File.Exists(file) && !appCenter.WavFilePlaying(voicemailCall.call_id, null))
                appCenter.WAVfilePlay(voicemailCall.call_id, null, null, file);
        }

        /// <summary>The calls watchdog found a call the engine no longer has: it ends as if the engine ended it.</summary>
        private void HandleCallState(AppCallInfo call)
        {
            appCenter.CallStateDelegateQueued(call);
        }

        #endregion
    }
}
