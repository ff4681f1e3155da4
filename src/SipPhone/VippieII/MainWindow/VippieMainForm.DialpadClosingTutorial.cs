/*
 * Handles the main form's dialpad clicks, the right-hand placeholder, shutdown on close and the
 * step-by-step tutorial. A dialpad click either turns the typed number into an outgoing call or a
 * chat window, or plays a key tone. Closing runs a fixed teardown: mark the form as closing, take
 * the user offline, remove the tray icon, stop web sync, then log out and destroy the phone. If a
 * video call is still busy, the close is cancelled and the form is only hidden. Tutorial pages
 * move forward through showTutor, which picks the menu selection and the small or large layout
 * from the page number.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using SipPhone.App.Interfaces;
using SipPhone.CommApp.Settings;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Contacts;
using SipPhone.Common.Delegates;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, Vippie.MainWindow.Panels.ISettingsPresenter, IViewHistory, IGlobalAccess, IViewChatMessage
    {
        /// <summary>
        /// Handles clicks from the main dialpad.
        /// </summary>
        /// <param name="sender">from</param>
        /// <param name="e">arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void dialpadMain_Clicked(object sender, DialpadEventArgs e)
        {
            // The raw DpButton value is cast to enumDialpadButton, so any value not listed in the
            // switch falls to the default branch and does nothing.
            CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): starting with e.button: " + e.DpButton.ToString());
            switch ((enumDialpadButton)e.DpButton)
            {
                // Nothing happens when the typed number is null or empty, or when cleaning strips
                // it down to nothing.
                case enumDialpadButton.eDBaudio: //From audio button
                    {
                        CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): audio section with e.StrNumber: " + e.StrNumber);
                        String addr = e.StrNumber;
                        if (!String.IsNullOrEmpty(addr)) {
                            //remove leading 011, + char and only show numbers and feature codes
                            addr = SipPhone.VippieII.Common.NumberUtils.cleanNumber(addr);
                            if (addr.Length > 0)
                            {
                                // Contact sources are searched in a fixed order and the first
                                // match wins. The final lookup passes true so that a blank contact
                                // comes back, which means contact is not null from here on.
                                Contact contact = contactsDisplay.getContactByInt(addr, false);
                                if (contact == null) contact = historyDisplay.getContactByInt(addr, false);
                                if (contact == null) contact = voicemailDisplay.getContactByInt(addr, false);
                                if (contact == null) contact = chatDisplay.getContactByInt(addr, false);
                                if (contact == null) contact = contactsDisplay.getContactByInt(addr, true); // forces blank contact to be returned
                                // The contact chosen above, possibly the blank one, is handed to
                                // the contacts display together with the cleaned number before the
                                // call is set up.
                                contactsDisplay.SetCallChannel(contact, addr, true);
                                //make audio call, using any user selected options
                                CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): appCe.addNewCallInitEntry(\"int\" + addr, null): starting");
                                // The call-init entry and MakeCall both use the same prefixed
                                // address, INT_PREFIX followed by the cleaned number, so both
                                // refer to one call. For example, a cleaned "15551234" is used for
                                // both as INT_PREFIX + "15551234".
                                appCenter.addNewCallInitEntry(ConfigurationSettings.Default.INT_PREFIX + addr, contact);
                                CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): appCe.MakeCall(\"int\" + addr, false, 1): starting");
                                appCenter.MakeCall(ConfigurationSettings.Default.INT_PREFIX + addr, false, 1, false, -1, true);
                            }
                        }
                    }
                    break;
                // Chat follows the audio path, but the last lookup that forces a blank contact
                // goes to chatDisplay rather than contactsDisplay. No call channel is set here.
                case enumDialpadButton.eDBchat: //From chat button.
                    {
                        CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): chat section with e.StrNumber: " + e.StrNumber);
                        String addrChat = e.StrNumber;
                        if (!String.IsNullOrEmpty(addrChat))
                        {
                            //remove leading 011, + char and only show numbers and feature codes
                            addrChat = SipPhone.VippieII.Common.NumberUtils.cleanNumber(addrChat);
                            if (addrChat.Length > 0)
                            {
                                Contact contact = contactsDisplay.getContactByInt(addrChat, false);
                                if (contact == null) contact = historyDisplay.getContactByInt(addrChat, false);
                                if (contact == null) contact = voicemailDisplay.getContactByInt(addrChat, false);
                                // Passing true here means the contact is not null when
                                // vgaShowSendMessage receives it.
                                if (contact == null) contact = chatDisplay.getContactByInt(addrChat, true); // forces blank contact to be returned;
                                CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): vgaShowSendMessage(null, \"int\" + addrChat) starting");
                                vgaShowSendMessage(contact, ConfigurationSettings.Default.INT_PREFIX + addrChat);
                            }
                        }
                    }
                    break;
                case enumDialpadButton.eDBvideo: //From video button
                    // The video button only logs a warning. It starts no call.
                    CommonLogger.Warn("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): video section entered");
                    break;
                // Digit keys pass their own digit as the resource index. The * key maps to 10 and
                // the # key to 11, so the indexes run from 0 to 11.
                case enumDialpadButton.eDBnum0: //From 0 key
                    appCenter.PlayResource(0);
                    break;
                case enumDialpadButton.eDBnum1: //From 1 key
                    appCenter.PlayResource(1);
                    break;
                case enumDialpadButton.eDBnum2: //From 2 key
                    appCenter.PlayResource(2);
                    break;
                case enumDialpadButton.eDBnum3: //From 3 key
                    appCenter.PlayResource(3);
                    break;
                case enumDialpadButton.eDBnum4: //From 4 key
                    appCenter.PlayResource(4);
                    break;
                case enumDialpadButton.eDBnum5: //From 5 key
                    appCenter.PlayResource(5);
                    break;
                case enumDialpadButton.eDBnum6: //From 6 key
                    appCenter.PlayResource(6);
                    break;
                case enumDialpadButton.eDBnum7: //From 7 key
                    appCenter.PlayResource(7);
                    break;
                case enumDialpadButton.eDBnum8: //From 8 key
                    appCenter.PlayResource(8);
                    break;
                case enumDialpadButton.eDBnum9: //From 9 key
                    appCenter.PlayResource(9);
                    break;
                case enumDialpadButton.eDBast: //From * key
                    appCenter.PlayResource(10);
                    break;
                case enumDialpadButton.eDBhas: //From # key
                    appCenter.PlayResource(11);
                    break;
                // Any other button, or any unknown value, is ignored apart from the final log
                // line.
                default:
                    break;
            }
            CommonLogger.Debug("MainForm, dialpadMain_Clicked(Object, DialpadEventArgs): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void emptyPlaceholder(Control parent)
        {
            CommonLogger.Debug("MainForm, emptyPlaceholder(Control): called");
            // Only the right panel is cleared. Any other parent control only produces log entries.
            if (parent == pnlRight)
            {
                CommonLogger.Debug("MainForm, emptyPlaceholder(Control): hideAllOnPanelRight(true) calling");
                hideAllOnPanelRight(true);
                CommonLogger.Debug("MainForm, emptyPlaceholder(Control): showHideReturnToCall(true) calling");
                // After the right panel is emptied, the return-to-call strip is recalculated so
                // that any active calls stay reachable.
                showHideReturnToCall();
            }
            CommonLogger.Debug("MainForm, emptyPlaceholder(Control): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void restorePlaceholder(Control parent)
        {
            CommonLogger.Debug("MainForm, restorePlaceholder(Control): called");
            // Restoring a placeholder does nothing beyond logging.
            CommonLogger.Debug("MainForm, restorePlaceholder(Control): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSettingsData()
        {
            CommonLogger.Debug("MainForm, UpdateSettingsData(): called");
                // The settings dialog is created lazily on the first call. Later calls keep and
                // reuse the same instance.
                if (settingsDialog == null)
                {
                    settingsDialog = new SettingsDlg();
                }
            CommonLogger.Debug("MainForm, UpdateSettingsData(): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VippieMainForm_ResizeEnd(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, VippieMainForm_ResizeEnd(object, EventArgs): called");

            // The resize-end handler only logs. It changes no layout.
            CommonLogger.Debug("MainForm, VippieMainForm_ResizeEnd(object, EventArgs): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VippieMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before any teardown step runs, so code that reads IsFormClosing
            // during shutdown already sees it as true.
            appState.IsFormClosing = true;
            CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): called");
            if (appState.IsPhoneInitialized)
            {
                CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): appCe.setUserOffline() calling");
                // The user is taken offline only when the phone was initialized, before the tray
                // icon and the web sync thread are dealt with.
                appCenter.setUserOffline(0);//Dispose phone first...
            }
            CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): destroyNotifyIcon() calling");
            DisposeTrayIcon();//Destroy notify icon
            WebSynch objWebSynch = new WebSynch();
            CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): webClient.requestThreadStop() calling");
            objWebSynch.requestThreadStop();
            CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): LogoutAndDestroyPhone() calling");
            // On success, appCenter is disposed and the closing flag is cleared. On failure, the
            // close is cancelled instead.
            if (LogoutAndDestroyPhone())//returns false if not allowed to LogoutAndDestroyPhone() for some reason, not shut down
            {
                CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): appCe.Dispose() calling");
                appCenter.Dispose();
                appState.IsFormClosing = false;
            }
            else //We cant shut down, abort the close and leave
            {
                // Cancelling keeps the form object alive. LogoutAndDestroyPhone has already hidden
                // it from view and from the taskbar.
                e.Cancel = true;
            }
            CommonLogger.Debug("MainForm, VippieMainForm_FormClosing(object, FormClosingEventArgs): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LogoutAndDestroyPhone()
        {
            CommonLogger.Debug("MainForm, LogoutAndDestroyPhone(): called");
            // Returns true when the phone was never initialized, so a close with no phone always
            // goes ahead.
            bool retVal = true;
            if (appState.IsPhoneInitialized)
            {
                // While video is busy, the form is hidden and removed from the taskbar, and false
                // is returned. Accounts and the phone are left in place for cleanup elsewhere.
                if (appCenter.IsVideoBusy())//Should be safe to hide VippieMainForm first to allow InCall form to finish shutdown/cleanup
                {
                    Hide();
                    ShowInTaskbar = false;
                    retVal = false; //can not shutdown from here, sipengine.Dispose() needs to be called elswhere later on.
                }

                if (retVal)
                {
                    // Accounts are removed before the phone is deinitialized. The flag is then
                    // cleared, so a repeated call returns true without tearing down twice.
                    appCenter.RemoveAllAccounts();
                    appCenter.PhoneDeinitialize();
                    appState.IsPhoneInitialized = false;
                }
            }
            CommonLogger.Debug("MainForm, LogoutAndDestroyPhone(): finished");
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void showHideReturnToCall()
        {
            CommonLogger.Debug("MainForm, showHideReturnToCall(): called");
            // Without appCenter, the strip is neither updated nor resized.
            if (appCenter == null)
            {
                CommonLogger.Warn("MainForm, showHideReturnToCall(): appCe=null, exiting");
                return;
            }
            CommonLogger.Debug("MainForm, showHideReturnToCall(): pnlReturnToCall.setCalls(tempTable) calling");
            // The strip is always given the current ciTable before its visibility is decided.
            pnlReturnToCall.setCalls(ciTable);

            // The strip is shown at 40 px only when the main call view is hidden and at least one
            // call is listed. Otherwise a height of 0 collapses it. For example, with 2 calls but
            // the call view visible, the height becomes 0.
            if (!mainCallView.Visible && ciTable.Count > 0)
            {
                CommonLogger.Debug("MainForm, showHideReturnToCall(): pnlReturnToCall showing");
                this.pnlReturnToCall.Height = 40;
            }
            else
            {
                CommonLogger.Debug("MainForm, showHideReturnToCall(): pnlReturnToCall hiding");
                this.pnlReturnToCall.Height = 0;
            }

            // Pumps pending window messages so that the height change is drawn at once.
            Application.DoEvents();//fixes issue with interface not being drawn correctly
            CommonLogger.Debug("MainForm, showHideReturnToCall(): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void showTutor(int page)
        {
            CommonLogger.Debug("MainForm, showTutor(int): called with pageIndex: " + page.ToString());
            // A maximized form is returned to normal size, and trackedWindowState is updated with
            // it, so the tutorial is laid out against the normal window size.
            if (WindowState == FormWindowState.Maximized)
            {
                CommonLogger.Debug("MainForm, showTutor(int): form demaximizing");
                trackedWindowState = FormWindowState.Normal;
                this.WindowState = FormWindowState.Normal;
            }
            // Page 0 restores the menu and submenu saved in menuBeforeTutorial and
            // subMenuBeforeTutorial. Pages 1 and 3 select Contacts with the submenu index equal to
            // the page. Pages 2, 4 and 5 leave the menu as it is.
            switch (page)
            {
                case 0:
                    CommonLogger.Debug("MainForm, showTutor(int): pnlMainMenu.selectMenuPage() calling");
                    pnlMainMenu.SetSelection(new MainMenuEventArgs(menuBeforeTutorial, subMenuBeforeTutorial));
                    break;
                case 1:
                    CommonLogger.Debug("MainForm, showTutor(int): pnlMainMenu.selectMenuPage() calling");
                    pnlMainMenu.SetSelection(new MainMenuEventArgs(MainMenuSelectionEnum.mmsContacts, 1));
                    break;
                case 3:
                    CommonLogger.Debug("MainForm, showTutor(int): pnlMainMenu.selectMenuPage() calling");
                    pnlMainMenu.SetSelection(new MainMenuEventArgs(MainMenuSelectionEnum.mmsContacts, 3));
                    break;
                default:
                    break;
            }
            // Pages at or below 0 close the tutorial. Pages 1 to 3 use the small view, and pages
            // above 3 use the large view. If ShowPage fails in either view, the code falls back to
            // showTutor(0). That fallback ends the recursion, because page 0 never calls ShowPage.
            if (page <= 0)
            {
                CommonLogger.Debug("MainForm, showTutor(int):hidinh tutorial");
                this.pnlTutorial.Hide();
                ShowHideRightPanel(false, false);

                this.tutorialVisible = false;
            }
            else if (page <= 3)
            {
                CommonLogger.Debug("MainForm, showTutor(int): showing small tutorial view");
                // For the small view, ShowHideRightPanel(false, true) runs before the page is
                // shown. The large view below calls ShowHideRightPanel(true, true) only after
                // ShowPage succeeds.
                ShowHideRightPanel(false, true);

                // The tutorial is placed to the right of the main menu, at pnlLeft's top edge, and
                // draws on contactsDisplay for its content.
                if (pnlTutorial.ShowPage(contactsDisplay, new Point(this.pnlMainMenu.Width, this.pnlLeft.Top), page))
                {
                    this.tutorialVisible = true;
                }
                else
                {
                    CommonLogger.Warn("MainForm, showTutor(int): error showing small tutorial view");
                    showTutor(0);
                }
            }
            else // > 3
            {
                CommonLogger.Debug("MainForm, showTutor(int): showing large tutorial view");
                if (pnlTutorial.ShowPage(contactsDisplay, new Point(this.pnlMainMenu.Width, this.pnlLeft.Top), page))
                {
                    ShowHideRightPanel(true, true);
                    this.tutorialVisible = true;
                }
                else
                {
                    CommonLogger.Warn("MainForm, showTutor(int): error showing large tutorial view");
                    showTutor(0);
                }
            }
            CommonLogger.Debug("MainForm, showTutor(int): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pnlTutorial_BtnNextClicked(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, pnlTutorial_BtnNextClicked(object, EventArgs): called");
            // Page 0 means no tutorial is showing, so the click is ignored. Page 5 is the last
            // page and closes the tutorial. Any other page advances by one; for example, going
            // from 3 to 4 switches from the small view to the large view.
            int currentPage = pnlTutorial.GetPage();
            if (currentPage == 0) return;
            if (currentPage == 5)
            {
                showTutor(0);
            }
            else
            {
                showTutor(currentPage + 1);
            }
            CommonLogger.Debug("MainForm, pnlTutorial_BtnNextClicked(object, EventArgs): finished");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pnlTutorial_BtnSkipClicked(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, pnlTutorial_BtnSkipClicked(object, EventArgs): called");
            // Skip closes the tutorial from any page and restores the menu selection saved before
            // it started.
            showTutor(0);
            CommonLogger.Debug("MainForm, pnlTutorial_BtnSkipClicked(object, EventArgs): finished");
        }
    }
}
