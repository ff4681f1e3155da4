/*
 * Builds an outgoing ChatMessage for one contact and passes it to appCenter.sendSMS on section 0.
 * AddressSeperator in chat mode supplies the address and the AddressInt flag. When that flag is
 * false, the text gets a short random ID tag in front; otherwise it is sent as given.
 */
using System;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;
using System.Management;
using SipPhone.Common.Logger;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using DorveNex.Helpers;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void sendMessage(Contact recipient, String messageText)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, sendMessage(Contact, String): called");
            AddressSeperator addressSeperator = new AddressSeperator(recipient, AddressSeperator.SeperatorMode.schatmode);


            String taggedText;


            ChatMessage message = new ChatMessage();
            message.Incoming = false;
            message.Address = addressSeperator.getAddress();
            message.AddressInt = addressSeperator.getAddressInt();
            message.Contact = recipient;
            message.LocalContact = this.appCenter.getDisplayName(0);
            message.DisplayName = recipient.DisplayName;
            message.ContactID = recipient.Id;

            // Example: for "~hi" the result is "~[ID:" plus six hex digits and "]~~hi". A text not
            // starting with a tilde is appended unchanged, and an empty text yields only the tag.
            if (!addressSeperator.getAddressInt())
            {
                // The GUID in N format is 32 hex digits without dashes; Substring(3, 6) takes six
                // of them, so the tag is always 12 characters long.
                taggedText = "~[ID:" + System.Guid.NewGuid().ToString("N").Substring(3, 6) + "]";
                string text;
                if (messageText.Length > 0 && messageText.IndexOf("~") == 0)
                {
                    text = "~" + messageText;
                }
                else
                {
                    text = messageText;
                }
                taggedText += text;
                message.MessageText = taggedText;
                 SipPhone.Common.Logger.CommonLogger.Debug("MainForm, sendMessage(Contact, String): appCe.sendSMS(chm) (int section) calling");
                this.appCenter.sendSMS(message, 0);
            }
            else
            {
                message.MessageText = messageText;
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm, sendMessage(Contact, String): appCe.sendSMS(chm) calling");
                this.appCenter.sendSMS(message, 0);
            }

        }

    }

}
