/*
 * Handles main menu navigation and window focus for the main form. selectMenuPage takes a section
 * (e.Selection) and sub-page (e.SubSelection), selects a tab in tabControlSections, and calls the
 * contacts or "More" helpers, which set the contact filter, the shared sort style and which panels
 * are visible. The page last chosen is kept in currentMenuSelection and currentMenuSub; Help saves
 * them in menuBeforeTutorial before opening the tutorial. On focus changes, Activated and
 * Deactivate flip isFormActive, log it through showActiveStatus, pass the keys of ciTable to
 * popUpFormsManager and restart popup repositioning. SuspendActive makes both focus handlers
 * return early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using System.Diagnostics;
using System.Management;
using log4net.Appender;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using SipPhone.Common;
using SipPhone.App;
using SipPhone.Common.Logger;
using SipPhone.Common.Utils;
using SipPhone.Common.Contacts;
using SipPhone.Common.Controls;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using SipPhone.Common.Enumerations;
using SipPhone.VippieII.Chat;
using System.Linq.Expressions;
using SipPhone.App.DataTypes;
using System.Collections.Concurrent;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : global::DevExpress.XtraBars.Ribbon.RibbonForm, global::SipPhone.App.Interfaces.IViewAccountBalance, global::SipPhone.App.Interfaces.IViewOtherNotifications, global::SipPhone.App.Interfaces.IViewContact, global::SipPhone.App.Interfaces.IViewConnectVideo, global::SipPhone.App.Interfaces.IViewPresence, global::SipPhone.App.Interfaces.IViewAppStatus, global::SipPhone.App.Interfaces.IViewCallState, global::SipPhone.VippieII.Common.IVippieIIGlobalAccess, global::SipPhone.App.Interfaces.IViewCloseAppNotify, global::SipPhone.Common.Interfaces.IPlaceholder, global::SipPhone.VippieII.Common.IWindowCenterer, global::SipPhone.App.Interfaces.IViewHistory, global::SipPhone.Common.Interfaces.IGlobalAccess, global::SipPhone.App.Interfaces.IViewChatMessage, global::SipPhone.VippieII.Common.IMainFormView
    {
        /// <summary>
        /// Handles a main menu pick. Sub-pages 0 and 1 lead to the same page in Contacts, Recents
        /// and More. At the end the applied selection is passed back to pnlMainMenu through
        /// SetSelection, so the menu shows the page that was actually opened.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void selectMenuPage(object sender, MainMenuEventArgs e)
        {
           CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): started with: " + e.Selection.ToString() + ", " + e.SubSelection.ToString(), null);

           // Navigation is dropped entirely while appState.isDuringTennantActivation is set. A
           // null appState does not block it.
           if ((appState != null) && (appState.isDuringTennantActivation))
            {
                return;
            }

           // Help returns before the current menu is overwritten. The page that was open is saved
           // in menuBeforeTutorial and subMenuBeforeTutorial, so it can be returned to.
           if (e.Selection == MainMenuSelectionEnum.mmsHelp)
           {
              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering help section", null);
              // When the tutorial is already visible, Help only calls showTutor(0). The saved page
              // is then left as it was, so it still points at the page open before the tutorial
              // first appeared.
              if (tutorialVisible)
                 showTutor(0);
              else
              {
                 hideAllOnPanelRight(false);
                 menuBeforeTutorial = currentMenuSelection;
                 subMenuBeforeTutorial = currentMenuSub;
                 // Which tutorial opens depends on the page in view. Example: Contacts with
                 // sub-page 3 calls showTutor(3), while Dialpad or Contacts sub-page 1 calls
                 // showTutor(1).
                 if ((currentMenuSelection == MainMenuSelectionEnum.mmsContacts) && (currentMenuSub == 3))
                    showTutor(3);
                 else
                    showTutor(1);
              }
              // Help returns here, before currentMenuSelection and pnlMainMenu are updated, so the
              // menu selection stays on the previous page.
              return;
           }
           // For non-help selections the lock only triggers showTutor(0). Unlike help,
           // navigation then goes on.
           if (tutorialVisible)
              showTutor(0);

           CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): showHideReturnToCall() calling", null);
           showHideReturnToCall();
           bool topEditable = false;
           bool chatPagesActive = false;
           // A chat edit, chat view or call page in the right panel is left in place.
           // hideAllOnPanelRight is skipped, so changing section does not close it.
           if ((activeViewPage == EnumAppViewPage.eavpChatEdit) || (activeViewPage == EnumAppViewPage.eavpChatView) || (activeViewPage == EnumAppViewPage.eavpCall))
           {
              chatPagesActive = true;
           }

           if (!chatPagesActive)
           {

              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): hideAllOnPanelRight(false) calling", null);
              hideAllOnPanelRight(false);

              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): showHideReturnToCall() calling", null);
              showHideReturnToCall();
           }

           // The new page is stored before the switch runs. This happens even when the
           // sub-selection matches no case below, so a later Help press records this page.
           currentMenuSelection = e.Selection;
           currentMenuSub = e.SubSelection;

           // Tab indices used here: 0 contacts, 1 chat, 2 dialpad, 3 and 4 recents, 5 more, 6
           // invite. Any other selection leaves the current tab as it is.
           switch (e.Selection)
           {
              case MainMenuSelectionEnum.mmsContacts:
                 {
                    CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering contacts section", null);
                    tabControlSections.SelectedTabPageIndex = 0;

                    // Sub-pages 0 and 1 show all contacts, 2 adds a profile condition to the
                    // filter, and 3 shows favourites. Any other value switches to tab 0 but leaves
                    // the filter and sort unchanged.
                    switch (e.SubSelection)
                    {
                       case 0:
                       case 1:
                          CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): MainMenuContactsAll_Clicked() calling", null);
                          MainMenuContactsAll_Clicked();
                          break;

                       case 2:
                          CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): MainMenuContactsVippie_Clicked() calling", null);
                          MainMenuContactsVippie_Clicked();
                          break;

                       case 3:
                          CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): MainMenuContactsFav_Clicked() calling", null);
                          MainMenuContactsFav_Clicked();
                          break;
                    }
                 }
                 break;

              case MainMenuSelectionEnum.mmsChat:
                 CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering chat section", null);
                 tabControlSections.SelectedTabPageIndex = 1;
                 // Opening chat clears indicator 0 on the chat menu item.
                 pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsChat, 0);
                 break;

              case MainMenuSelectionEnum.mmsDialpad:
                 CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering dialpad section", null);
                 // The dialpad is reset before its tab is shown, so it always opens in its reset
                 // state.
                 dialpadMain.resetDialpad();
                 tabControlSections.SelectedTabPageIndex = 2;
                 break;

              case MainMenuSelectionEnum.mmsRecents:
                 CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering recents section", null);
                 // Sub-pages 0 and 1 select tab 3 and clear recents indicators 0 and 1. Sub-page 2
                 // selects tab 4 and clears indicators 0 and 2. Indicator 0 is cleared in both
                 // cases; any other sub-page changes no tab.
                 switch (e.SubSelection)
                 {
                    case 0:
                    case 1:
                       tabControlSections.SelectedTabPageIndex = 3;
                       pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 0);
                       pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 1);
                       break;

                    case 2:
                       tabControlSections.SelectedTabPageIndex = 4;
                       pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 0);
                       pnlMainMenu.StopIndicator(MainMenuSelectionEnum.mmsRecents, 2);
                       break;
                 }
                 break;

              case MainMenuSelectionEnum.mmsMore:
                 CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering more section", null);
                 // Tab 5 is selected before the sub-page switch. Only the profile page (sub-page 0
                 // or 1) sets topEditable to true.
                 tabControlSections.SelectedTabPageIndex = 5;
                 switch (e.SubSelection)
                 {
                    case 0:
                    case 1:
                       MainMenuMoreProfile_Clicked();
                       topEditable = true;
                       break;

                    case 2:
                       MainMenuMoreSettings_Clicked();
                       break;

                    case 3:
                       MainMenuMoreHelp_Clicked();
                       break;
                 }
                 break;

              case MainMenuSelectionEnum.mmsInvite:
                 CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering invite section", null);
                 tabControlSections.SelectedTabPageIndex = 6;
                 break;
           }

           // topEditable is false for every page except More/profile. Whenever the editable state
           // changes, in either direction, setTempAvatar(null) drops any temporary avatar in the
           // top user panel.
           if (pnlTopMenuUser.IsEditableState != topEditable)
           {
              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering (pnlTopMenuUser.IsEditableState != topEditable) section", null);
              pnlTopMenuUser.IsEditableState = topEditable;
              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): pnlTopMenuUser.setTempAvatar(null) calling", null);
              pnlTopMenuUser.setTempAvatar(null);
           }
           // Leaving the profile page while personal data is in edit mode ends editing. Both the
           // top panel indicator and pnlPersonalData are switched off.
           if ((!topEditable) && (pnlPersonalData.IsEditState))
           {
              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): entering ((!topEditable) && (pnlPersonalData.IsEditState)) section", null);

              pnlTopMenuUser.IndicateEditState(false);
              CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): pnlPersonalData.ChangeState(false) calling", null);
              pnlPersonalData.SetEditMode(false);
           }
           CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): pnlMainMenu.selectMenuPage(MainMenuEventArhs) calling", null);
           // A new MainMenuEventArgs with the same selection and sub-selection is passed to the
           // menu panel, not the incoming instance.
           pnlMainMenu.SetSelection(new MainMenuEventArgs(e.Selection, e.SubSelection));
           CommonLogger.Debug("MainForm, selectMenuPage(Object, MainMenuEventArgs): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainMenuContactsAll_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuContactsAll_Clicked(): called", null);
            // The filter is a template Contact whose only field set is DisplayName, taken from the
            // filter text box.
            Contact contact = new Contact();
            contact.DisplayName = txtFilterContacts.Text;
            CommonLogger.Debug("MainForm, MainMenuContactsAll_Clicked(): myContactsEngine.ApplyFilter(tempCon) calling", null);
            contactsDisplay.ApplyFilter(contact);
            // Contact.CurrentSortStyle is static and shared by all contacts, so the list is
            // re-sorted only when the style actually changes. Example: coming from favourites
            // (ecssRankDisplayName) sets ecssDisplayName and calls SortItems; coming from the
            // Vippie view skips the sort.
            if (Contact.CurrentSortStyle != EnumContactSortStyle.ecssDisplayName)
            {
                Contact.CurrentSortStyle = EnumContactSortStyle.ecssDisplayName;
                CommonLogger.Debug("MainForm, MainMenuContactsAll_Clicked(): myContactsEngine.SortItems() calling", null);
                contactsDisplay.SortItems();
            }

            // The favourites label is hidden, and the contacts panel is widened to end at the left
            // edge of the filter background box.
            lblMenuContactsFavorites.Visible = false;
            pnlContacts.Width = txtFilterContactsBck.Left;
            contactsDisplay.ListViewType = EnumEngineListViewType.elvtBase;
            CommonLogger.Debug("MainForm, MainMenuContactsAll_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainMenuContactsVippie_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuContactsVippie_Clicked(): called", null);
            Contact contact = new Contact();
            contact.DisplayName = txtFilterContacts.Text;
            // This one empty ContactItemProfile in the template is the only difference from
            // MainMenuContactsAll_Clicked. How it narrows the list is decided inside ApplyFilter.
            contact.Profiles.itemAdd(new ContactItemProfile());
            CommonLogger.Debug("MainForm, MainMenuContactsVippie_Clicked(): myContactsEngine.ApplyFilter(tempCon) calling", null);
            contactsDisplay.ApplyFilter(contact);
            if (Contact.CurrentSortStyle != EnumContactSortStyle.ecssDisplayName)
            {
                Contact.CurrentSortStyle = EnumContactSortStyle.ecssDisplayName;
                CommonLogger.Debug("MainForm, MainMenuContactsVippie_Clicked(): myContactsEngine.SortItems() calling", null);
                contactsDisplay.SortItems();
            }

            lblMenuContactsFavorites.Visible = false;
            pnlContacts.Width = txtFilterContactsBck.Left;
            contactsDisplay.ListViewType = EnumEngineListViewType.elvtBase;
            CommonLogger.Debug("MainForm, MainMenuContactsVippie_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainMenuContactsFav_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuContactsFav_Clicked(): called", null);
            Contact contact = new Contact();
            contact.DisplayName = txtFilterContacts.Text;
            CommonLogger.Debug("MainForm, MainMenuContactsFav_Clicked(): myContactsEngine.ApplyFilter(tempCon) starting", null);
            contactsDisplay.ApplyFilter(contact);
            // Favourites sort by rank and then display name. Both other contact views set the
            // static sort style back to display name.
            if (Contact.CurrentSortStyle != EnumContactSortStyle.ecssRankDisplayName)
            {
                Contact.CurrentSortStyle = EnumContactSortStyle.ecssRankDisplayName;
                CommonLogger.Debug("MainForm, MainMenuContactsFav_Clicked(): myContactsEngine.SortItems() starting", null);
                contactsDisplay.SortItems();
            }

            // Here the panel ends at the left edge of the favourites label rather than the filter
            // box, leaving room for the label that is made visible next.
            pnlContacts.Width = lblMenuContactsFavorites.Left;
            lblMenuContactsFavorites.Visible = true;
            contactsDisplay.ListViewType = EnumEngineListViewType.elvtFav;
            CommonLogger.Debug("MainForm, MainMenuContactsFav_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void updateUnreadMessagesCount()
        {
            CommonLogger.Debug("MainForm, updateUnreadMessagesCount(): called", null);
            CommonLogger.Debug("MainForm, updateUnreadMessagesCount(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainMenuMoreProfile_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuMoreProfile_Clicked(): called", null);
            // The personal data panel is refilled from accountSettings each time the profile
            // opens. The settings panel is hidden and its menus reset only when it was visible.
            pnlPersonalData.resetInfoData(accountSettings);
            if (pnlSettings.Visible)
            {
                pnlSettings.Visible = false;
                CommonLogger.Debug("MainForm, MainMenuMoreProfile_Clicked(): pnlSettings.resetMenus() calling", null);
                pnlSettings.resetMenus();
            }

            pnlHelp.Visible = false;
            pnlPersonalData.Visible = true;
            pnlPersonalData.Dock = DockStyle.Fill;
            CommonLogger.Debug("MainForm, MainMenuMoreProfile_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainMenuMoreSettings_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuMoreSettings_Clicked(): called", null);
            // Settings are loaded through setSettings before the panel is docked and shown. The
            // profile and help panels are hidden first, so only settings fills the page.
            pnlSettings.setSettings();
            pnlPersonalData.Visible = false;
            pnlHelp.Visible = false;
            pnlSettings.Dock = DockStyle.Fill;
            pnlSettings.Visible = true;
            CommonLogger.Debug("MainForm, MainMenuMoreSettings_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MainMenuMoreHelp_Clicked()
        {
            CommonLogger.Debug("MainForm, MainMenuMoreHelp_Clicked(): called", null);
            pnlPersonalData.Visible = false;
            // Same pattern as the profile page: the settings menus are reset only when that panel
            // was visible, then help fills the page.
            if (pnlSettings.Visible)
            {
                pnlSettings.Visible = false;
                pnlSettings.resetMenus();
            }

            pnlHelp.Dock = DockStyle.Fill;
            pnlHelp.Visible = true;
            CommonLogger.Debug("MainForm, MainMenuMoreHelp_Clicked(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VippieMainForm_Activated(object sender, EventArgs e)
        {
           CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): called", null);
           // While SuspendActive is set, activation changes nothing: isFormActive, popups and the
           // shown handling stay as they are.
           if (SuspendActive)
           {
              CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): SuspendActive=true, exiting", null);
              return;
           }
           // isFormActive is set before showActiveStatus, which reads it to log focus gained.
           if (!isFormActive)
           {
              isFormActive = true;
              CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): showActiveStatus() calling", null);
              showActiveStatus();
              CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): setAttachedCallsList() calling", null);
              // The call list and popup reposition run only on a change from inactive to active. A
              // repeated Activated event with no Deactivate in between does nothing, because of
              // the isFormActive guard.
              setAttachedCallsList();
              CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): popUpFormsManager.repositionRestart() calling", null);
              popUpFormsManager.repositionRestart();

              // MainForm_Shown(true) runs on every inactive-to-active change once
              // appState.MainFormReady is true. Before that, only the focus flag and popups are
              // updated.
              if (appState.MainFormReady)
                 MainForm_Shown(true);

           }
           CommonLogger.Debug("MainForm, VippieMainForm_Activated(object, EventArgs): finished", null);
        }

        /// <summary>
        /// Only logs the focus state held in isFormActive. Callers must update isFormActive first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void showActiveStatus()
        {
            if (isFormActive)
            {
                CommonLogger.Debug("MainForm, showActiveStatus(): main focus got", null);
                return;
            }
            CommonLogger.Debug("MainForm, showActiveStatus(): main focus lost", null);
        }

        /// <summary>
        /// Copies the keys of ciTable into a new list and passes it to
        /// popUpFormsManager.setCallsMain. An empty table sends an empty list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void setAttachedCallsList()
        {
            CommonLogger.Debug("MainForm, setAttachedCallsList(): called", null);
            List<string> callsAttached = new List<string>();
            foreach (KeyValuePair<string, AppCallInfo> current in this.ciTable)
            {
                callsAttached.Add(current.Key);
            }
            CommonLogger.Debug("MainForm, setAttachedCallsList(): popUpFormsManager.setCallsMain(callsAttached) calling", null);
            popUpFormsManager.setCallsMain(callsAttached);
            CommonLogger.Debug("MainForm, setAttachedCallsList(): finished", null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VippieMainForm_Deactivate(object sender, EventArgs e)
        {
           CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): called", null);
           // Deactivation is ignored until appState.MainFormReady. In that case isFormActive and
           // lastFormVisibleStamp keep their old values. MainFormReady is checked here before
           // SuspendActive, in the reverse of the order used in Activated.
           if (!appState.MainFormReady)
           {
              CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): section !currentWS.isInitializedForm entered, quitting", null);
              return;
           }
            if (SuspendActive)
            {
                CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): section SuspendActive entered, quitting", null);
                return;
            }

           // The timestamp is refreshed on every deactivation that passes both guards, even when
           // isFormActive is already false.
           lastFormVisibleStamp = DateTime.Now;
           if (isFormActive)
           {
              // isFormActive is cleared before showActiveStatus reads it, so the log records focus
              // lost. The popup manager then gets the current call keys and restarts
              // repositioning, matching the activation path.
              isFormActive = false;
              CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): showActiveStatus() calling", null);
              showActiveStatus();
              CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): setAttachedCallsList() calling", null);
              setAttachedCallsList();
              CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): popUpFormsManager.repositionRestart() calling", null);
              popUpFormsManager.repositionRestart();
           }
           CommonLogger.Debug("MainForm, VippieMainForm_Deactivate(object, EventArgs): finished", null);
        }
    }
}
