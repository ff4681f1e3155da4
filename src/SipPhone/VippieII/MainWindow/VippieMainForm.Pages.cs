/*
 * Builds and rebuilds the main form's list displays for contacts, contact selection, history,
 * voicemail and chat. Each rebuild detaches the previous instance from its panels and handlers
 * before creating a new one, and hands the new one to appCenter where appCenter has a slot for it.
 * The contacts, history, voicemail and chat displays share pnlRight as their edit area. History,
 * voicemail and chat take contactsDisplay as their ContactFinder, so InitializeContacts should run
 * before them, and rebuilding contacts later leaves them holding the old instance. The rest lazily
 * creates the countries form, wires the settings, personal-data and help panels, and shows the
 * add-contact page or hides the page recorded in activeViewPage.
 */
using System;
using SipPhone.Common.Logger;
using SipPhone.Common.UI;
using SipPhone.Common.History;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Contacts;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Contacts;
using System.Management;
using SipPhone.Common.Chat;
using SipPhone.Common;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using System.Drawing;
using SipPhone.App.Interfaces;
using SipPhone.Common.Contacts.ContactList;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
        /// <summary>
        /// Creates the main contacts display with its list in pnlContacts and its edits in
        /// pnlRight. It connects the item count and the edit pane's default and alternate action
        /// buttons to this form, and switches group handling off both on the display and in
        /// appCenter.
        /// </summary>
        protected void InitializeContacts()
        {
            CommonLogger.Debug("MainForm, InitializeContacts(): started");
            // On a repeat call the old display is detached from its panels and from the count
            // before a new one takes them. On the first call the field is null and this is skipped.
            if (contactsDisplay != null)
            {
                // The old display's count handler is removed so only the display built below
                // reports counts to pnlContacts_CountChange.
                contactsDisplay.ItemsCountChanged -= pnlContacts_CountChange;
                contactsDisplay.EditsParent = null;
                contactsDisplay.ListParent = null;
            }
            contactsDisplay = new GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.EditModes, GroupsSubControl.TopButtons, GenericListDisplay<GroupsSubControl.TopButtons, Contact>>(pnlContacts, pnlRight, this);
            // appCenter keeps its own reference, so it is updated each time the display
            // is rebuilt.
            appCenter.contactsEngine = contactsDisplay;
            contactsDisplay.SetGlobalAccess(this);
            contactsDisplay.SetPlaceholder(this);
            // MyGroupsEngine and appCenter.groupsEngine are both cleared, so no groups engine is
            // attached to the new display.
            contactsDisplay.MyGroupsEngine = null;
            appCenter.groupsEngine = null;
            contactsDisplay.itemListView.BackColor = Color.Transparent;
            pnlAddcontactBck.BringToFront();
            // Handlers are attached only after the display is fully configured and registered in
            // appCenter.
            contactsDisplay.ItemsCountChanged += new EventHandler<EventArgsCountChanged>(pnlContacts_CountChange);
            contactsDisplay.itemEditDetails.DefaultActionClick += defaultAction_Click;
            contactsDisplay.itemEditDetails.AlternateActionClick += alternateAction_Click;
            CommonLogger.Debug("MainForm, InitializeContacts(): finished");
        }

        /// <summary>
        /// Builds a new 250 by 300 selection control on each call, wiring its call, select and
        /// cancel events to this form. It pairs the control with a multi-select contacts display
        /// that, unlike the main displays, is not handed to appCenter.
        /// </summary>
        protected void InitializeSelectContacts()
        {
            CommonLogger.Debug("MainForm, InitializeSelectContacts(): started");
            selectContacts = new GroupsSubControl.SelectContactSubControl();
            selectContacts.Size = new Size(250, 300);
            selectContacts.MakeCallClick += new EventHandler(selectContacts_MakeCallClick);
            selectContacts.ContactSelected += new EventHandler(selectContacts_ContactSelected);
            selectContacts.CancelClick += new EventHandler(btnSelectCancel_Click);
            if (selContactsDisplay != null)
            {
                selContactsDisplay.EditsParent = null;
                selContactsDisplay.ListParent = null;
            }
            // TopPanelControl() supplies both the list parent and the edits parent, so the list
            // and its edits share one panel. The view-mode type also fills the edit-mode slot.
            selContactsDisplay = new GroupsSubControl.ContactsListDisplay<GroupsSubControl.ViewModes, GroupsSubControl.ViewModes, GroupsSubControl.SelectTopButtons, GenericListDisplay<GroupsSubControl.SelectTopButtons, Contact>>(selectContacts.TopPanelControl(), selectContacts.TopPanelControl(), this);
            selContactsDisplay.SetMultiSelectMode(true);
            selContactsDisplay.SetGlobalAccess(this);
            selContactsDisplay.SetPlaceholder(this);
            selContactsDisplay.MyGroupsEngine = null;
            CommonLogger.Debug("MainForm, InitializeSelectContacts(): finished");
        }

        /// <summary>
        /// Rebuilds the history display and then the voicemail display. Each has its list in its
        /// own panel, its edits in pnlRight, and a selection callback to this form.
        /// </summary>
        private void InitializeHistory()
        {
            CommonLogger.Debug("MainForm, InitializeHistory(): started");
            if (historyDisplay != null)
            {
                historyDisplay.EditsParent = null;
                historyDisplay.ListParent = null;
                // A freshly made delegate still unhooks the old handler, because delegate equality
                // compares target and method. This removes the subscription made below on the
                // previous call.
                historyDisplay.itemSelectedCallback -= new ItemSelectedCallback<HistoryDataItem>(historyEngine_ItemSelected);
            }
            // The chained assignment gives appCenter and the field the same new instance,
            // so the two cannot drift apart.
            appCenter.historyEngine = historyDisplay = new AppHistoryListSubControl.HistoryListDisplay<AppHistoryListSubControl.ViewModes, HistoryItemDisplayBase, AppHistoryListSubControl.HistoryTopButtons, AppHistoryListSubControl.HistoryItemsDisplay>(pnlHistory, pnlRight, this);
            // Each new history display starts with the CtAll call-type filter.
            historyDisplay.ApplyFilterByCallType(CallTypeE.CtAll);
            // ContactFinder takes whatever contactsDisplay holds at this moment, so the contacts
            // display should already be built.
            historyDisplay.ContactFinder = contactsDisplay;
            historyDisplay.SetGlobalAccess(this);
            historyDisplay.SetPlaceholder(this);
            historyDisplay.itemSelectedCallback += new ItemSelectedCallback<HistoryDataItem>(historyEngine_ItemSelected);
            if (voicemailDisplay != null)
            {
                voicemailDisplay.EditsParent = null;
                voicemailDisplay.ListParent = null;
                voicemailDisplay.itemSelectedCallback -= new ItemSelectedCallback<HistoryDataItem>(this.voicemailEngine_ItemSelected);
            }
            // Same pattern as history, but no call-type filter is applied to voicemail.
            appCenter.voicemailEngine = voicemailDisplay = new AppHistoryListSubControl.VoicemailListDisplay<AppHistoryListSubControl.VoicemailViewModes, HistoryItemDisplayBase, AppHistoryListSubControl.HistoryTopButtons, AppHistoryListSubControl.HistoryItemsDisplay>(pnlVoicemail, pnlRight, this);
            voicemailDisplay.ContactFinder = contactsDisplay;
            voicemailDisplay.SetGlobalAccess(this);
            voicemailDisplay.SetPlaceholder(this);
            voicemailDisplay.itemSelectedCallback += new ItemSelectedCallback<HistoryDataItem>(this.voicemailEngine_ItemSelected);
            CommonLogger.Debug("MainForm, InitializeHistory(): finished");
        }

        /// <summary>
        /// Rebuilds the chat display with its list in pnlMessages and its edits in pnlRight. Its
        /// item count goes to chatEngine_ItemsCountChanged through a setter rather than an event.
        /// </summary>
        private void InitializeChat()
        {
            CommonLogger.Debug("MainForm, InitializeChat(): started");
            if (chatDisplay != null)
            {
                chatDisplay.EditsParent = null;
                chatDisplay.ListParent = null;
                // The count listener is assigned rather than subscribed, so setting it to null
                // disconnects the old display.
                chatDisplay.setCountChangedListener(null);
                chatDisplay.itemSelectedCallback -= new ItemSelectedCallback<ChatMessage>(chatEngine_ItemSelected);
            }
            appCenter.chatEngine = chatDisplay = new AppChatListSubControl.ChatListDisplay<AppChatListSubControl.ViewModes, MessageItemDisplayBase, AppChatListSubControl.ChatTopButtons, AppChatListSubControl.ChatItemsDisplay>(pnlMessages, pnlRight, this);
            chatDisplay.ContactFinder = contactsDisplay;
            chatDisplay.SetGlobalAccess(this);
            chatDisplay.SetPlaceholder(this);
            chatDisplay.setCountChangedListener(new countChangedUpdate(chatEngine_ItemsCountChanged));
            chatDisplay.itemSelectedCallback += new ItemSelectedCallback<ChatMessage>(chatEngine_ItemSelected);
            CommonLogger.Debug("MainForm, InitializeChat(): finished");
        }

        // Search
        public FormCountries FrmCountries
        {
            // The form is created on the first read, and the same instance is returned on every
            // later read.
            get
            {
                if (formCountries == null)
                {
                    initializeSearch();
                }

                return formCountries;
            }
        }

        /// <summary>
        /// Creates and initializes a new FormCountries with this form passed in. FrmCountries calls
        /// it when formCountries is still null.
        /// </summary>
        private void initializeSearch()
        {
            CommonLogger.Debug("MainForm, initializeSearch(): started");
            formCountries = new FormCountries();
            formCountries.initialize(this);
            CommonLogger.Debug("MainForm, initializeSearch(): finished");
        }
        // Search

        private void initializeSettings()
        {
            CommonLogger.Debug("MainForm, initializeSettings(): started");
            pnlSettings.setPresenter(this);
            pnlSettings.setGlobalAccess(this);
            CommonLogger.Debug("MainForm, initializeSettings(): finished");
        }

        private void initializePersonalData()
        {
            CommonLogger.Debug("MainForm, initializePersonalData(): started");
            pnlPersonalData.SetGlobalAccess(this);
            pnlPersonalData.SetPlaceholder(this);
            CommonLogger.Debug("MainForm, initializePersonalData(): finished");
        }

        private void initializeHelp()
        {
            CommonLogger.Debug("MainForm, initializeHelp(): started");
            // The main form acts as both the presenter and the model of the help panel.
            pnlHelp.Presenter = this;
            pnlHelp.Model = this;
            CommonLogger.Debug("MainForm, initializeHelp(): finished");
        }

        #region Add Contact Page
        /// <summary>
        /// The button path passes no contact, so showAddContact receives its null default.
        /// </summary>
        void addContactButton_Click(object sender, EventArgs e)
        {
            showAddContact();
        }

        /// <summary>
        /// Shows the add-contact page in pnlRight, reusing one AddContactSubControl built on first
        /// use. If another page is active, that page is hidden first and the return-to-call control
        /// is updated. If add-contact is already active, that step is skipped and the same control
        /// is re-initialized with the new contact.
        /// </summary>
        public void showAddContact(Contact contact = null)
        {
            CommonLogger.Debug("MainForm, showAddContact(Contact): started");
            if (activeViewPage != EnumAppViewPage.eavpAddContact)
            {
                CommonLogger.Debug("MainForm, showAddContact(Contact): hideAllOnPanelRight(true) calling");
                hideAllOnPanelRight(true);
                CommonLogger.Debug("MainForm, showAddContact(Contact): showHideReturnToCall() calling");
                showHideReturnToCall();
            }

            if (frmAddContact == null)
            {
                // Handlers are attached only when the control is created, so repeated shows do not
                // stack duplicate subscriptions.
                frmAddContact = new GroupsSubControl.AddContactSubControl();
                frmAddContact.SetGlobalAccess(this);
                frmAddContact.SetPlaceholder(this);
                frmAddContact.AddContactNameRequested += addContactName_Requested;
            }

            frmAddContact.Dock = DockStyle.Fill;
            // contact is null when opened from the add-contact button.
            frmAddContact.initialize(contact);
            // Parent is set on every show, because hiding the add-contact page sets Parent to
            // null.
            frmAddContact.Parent = pnlRight;
            frmAddContact.Visible = true;
            CommonLogger.Debug("MainForm, showAddContact(Contact): finished");
        }
        #endregion

        /// <summary>
        /// Takes the page named by activeViewPage off pnlRight, shows or hides the right panel
        /// according to keepVisible, and resets activeViewPage to eavpNone. For example, with
        /// eavpHistoryView and keepVisible true, historyDisplay.showView(false) runs,
        /// ShowHideRightPanel(true, false) follows, and the page becomes eavpNone.
        /// </summary>
        public void hideAllOnPanelRight(bool keepVisible)
        {
            CommonLogger.Debug("MainForm, hideAllOnPanelRight(bool): starting with " + keepVisible);
            CommonLogger.Debug("MainForm, hideAllOnPanelRight(bool): currentVirewPage: " + activeViewPage);
            // Only the page recorded in activeViewPage is hidden. Anything else on the panel is
            // left as it is.
            switch (activeViewPage)
            {
                case EnumAppViewPage.eavpAddContact:
                    // The add-contact and call pages are removed by clearing Parent and Visible,
                    // and add-contact is cleaned up first. The list pages are closed through their
                    // own showEdit or showView with false.
                    frmAddContact.cleanup();
                    frmAddContact.Parent = null;
                    frmAddContact.Visible = false;
                    break;
                case EnumAppViewPage.eavpCall:
                    mainCallView.Parent = null;
                    mainCallView.Visible = false;
                    break;
                case EnumAppViewPage.eavpChatEdit:
                    chatDisplay.showEdit(false, null);
                    break;
                case EnumAppViewPage.eavpChatView:
                    chatDisplay.showView(false);
                    break;
                case EnumAppViewPage.eavpContactsEdit:
                    contactsDisplay.showEdit(false, null);
                    break;
                case EnumAppViewPage.eavpContactsView:
                    contactsDisplay.showView(false);
                    break;
                case EnumAppViewPage.eavpHistoryEdit:
                    historyDisplay.showEdit(false, null);
                    break;
                case EnumAppViewPage.eavpHistoryView:
                    historyDisplay.showView(false);
                    break;
                case EnumAppViewPage.eavpVoicemailEdit:
                    voicemailDisplay.showEdit(false, null);
                    break;
                case EnumAppViewPage.eavpVoicemailView:
                    voicemailDisplay.showView(false);
                    break;
                // eavpNone and any unlisted value leave the panel content unchanged.
                case EnumAppViewPage.eavpNone:
                default:
                    break;
            }

            CommonLogger.Debug("MainForm, hideAllOnPanelRight(bool): ShowHideRightPanel(keepVisible) calling");
            ShowHideRightPanel(keepVisible, false);
            // Once the page is reset to eavpNone, a second call hides nothing and only repeats the
            // ShowHideRightPanel step.
            activeViewPage = EnumAppViewPage.eavpNone;
            CommonLogger.Debug("MainForm, hideAllOnPanelRight(bool): finished");
        }
    }
}
