/*
 * Tracks which page the right panel shows and supports returning to a call. When a control is
 * added to pnlRight, its reference is compared with the edit and view detail controls of the
 * contacts, chat, history and voicemail displays, then with pnlRight itself and the add-contact
 * form, and activeViewPage is set to the matching page. The return-to-call button restores the
 * window from the tray, and getWindowCenter gives the form's midpoint.
 */
using System;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;
using System.Management;
using SipPhone.Common.Logger;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pnlRight_ControlAdded(object sender, ControlEventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlRight_ControlAdded(object, ControlEventArgs): called");
            // Matching is by reference, so only these exact control instances change
            // activeViewPage; any other control leaves it as it was.
            Control addedControl = e.Control;

            // ========== PAGE CONTACTS ==========
            if (this.contactsDisplay != null)
            {
                if (addedControl == this.contactsDisplay.itemEditDetails)
                {
                    // The view control is only compared when the added control is not the edit
                    // control, so the edit page wins if both were the same instance.
                    activeViewPage = EnumAppViewPage.eavpContactsEdit;
                }
                else
                {
                    if (addedControl == this.contactsDisplay.itemViewDetails)
                    {
                        activeViewPage = EnumAppViewPage.eavpContactsView;
                    }
                }
            }


            // ========== PAGE CHAT ==========
            // chat page
            if (this.chatDisplay != null)
            {
                if (addedControl == this.chatDisplay.itemEditDetails)
                {
                    activeViewPage = EnumAppViewPage.eavpChatEdit;
                }
                else
                {
                    if (addedControl == this.chatDisplay.itemViewDetails)
                    {
                        activeViewPage = EnumAppViewPage.eavpChatView;
                    }
                }
            }

            // ========== PAGE HISTORY ==========
            if (this.historyDisplay != null)
            {
                if (addedControl == this.historyDisplay.itemEditDetails)
                {
                    activeViewPage = EnumAppViewPage.eavpHistoryEdit;
                }
                else
                {
                    if (addedControl == this.historyDisplay.itemViewDetails)
                    {
                        activeViewPage = EnumAppViewPage.eavpHistoryView;
                    }
                }
            }

            // ================ PAGE VOICEMAIL ==========
            if (this.voicemailDisplay != null)
            {
                if (addedControl == this.voicemailDisplay.itemEditDetails)
                {
                    activeViewPage = EnumAppViewPage.eavpVoicemailEdit;
                }
                else
                {
                    if (addedControl == this.voicemailDisplay.itemViewDetails)
                    {
                        activeViewPage = EnumAppViewPage.eavpVoicemailView;
                    }
                }
            }


            // Ganz andere Pages....
            if (addedControl == this.pnlRight)
            {
                activeViewPage = EnumAppViewPage.eavpCall;
            }
            if (addedControl == this.frmAddContact)
            {
                activeViewPage = EnumAppViewPage.eavpAddContact;
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlRight_ControlAdded(object, ControlEventArgs): finished");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pnlReturnToCall_ButtonReturnClicked(object sender, EventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlReturnToCall_ButtonReturnClicked(object, ControlEventArgs): called");
            // Same restore as returnToCall_Requested, here reached from the return-to-call panel's
            // button.
            vgaRestoreFromTray();
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlReturnToCall_ButtonReturnClicked(object, ControlEventArgs): finished");
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Drawing.Point getWindowCenter()
        {
            // Integer division truncates: Left 100 and Width 301 give x = 100 + 150 = 250; the
            // result is in the same coordinates as Left and Top.
            return new System.Drawing.Point(this.Left + this.Width / 2, this.Top + this.Height / 2);
        }
    }
}
