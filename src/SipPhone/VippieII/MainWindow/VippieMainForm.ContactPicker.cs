/*
 * Handles the two buttons of the contact picker. OK sends the text held in currentSelectMessage to
 * every contact that selContactsDisplay returns as selected, with one sendMessage call per
 * contact, while Cancel sends nothing. Both paths end in vgaHideSelectContactList, so the picker
 * closes whether or not a message was sent.
 */
using System;
using System.Collections.Generic;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;
using System.Management;
using SipPhone.Common.Logger;
using SipPhone.Common.Contacts;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSelectOK_Click(object sender, EventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectOK_Click(object, EventArgs): called");
            List<Contact> pickedContacts = selContactsDisplay.getSelectedList();
            // With no pending message or an empty text the loop is skipped, yet the list is still
            // hidden below; an empty selection likewise sends nothing.
            if (currentSelectMessage != null && !string.IsNullOrEmpty(currentSelectMessage.MessageText) )
            {
                foreach (Contact contact in pickedContacts)
                {
                    SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectOK_Click(object, EventArgs): sendMessage(con, currentSelectMessage.MessageText) calling");
                    this.sendMessage(contact, currentSelectMessage.MessageText);

                }
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectOK_Click(object, EventArgs): vgaHideSelectContactList() calling");
            // Runs after all sends, so the picker stays open until each sendMessage call has
            // returned.
            vgaHideSelectContactList();
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectOK_Click(object, EventArgs): finished");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSelectCancel_Click(object sender, EventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectCancel_Click(object, EventArgs): called");
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectCancel_Click(object, EventArgs): myContactsSelectEngine.getSelectedList() calling");
            this.selContactsDisplay.getSelectedList();
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectCancel_Click(object, EventArgs): vgaHideSelectContactList() calling");
            // Cancel closes the picker the same way as OK, but currentSelectMessage is left
            // untouched here.
            vgaHideSelectContactList();
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, btnSelectCancel_Click(object, EventArgs): finished");
        }
    }
}
