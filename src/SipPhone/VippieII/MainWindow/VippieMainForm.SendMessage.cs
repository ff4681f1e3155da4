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
            AddressSeperator aseps = new AddressSeperator(recipient, AddressSeperator.SeperatorMode.schatmode);


            String msgGuid;


            ChatMessage chmsg = new ChatMessage();
            chmsg.Incoming = false;
            chmsg.Address = aseps.getAddress();
            chmsg.AddressInt = aseps.getAddressInt();
            chmsg.Contact = recipient;
            chmsg.LocalContact = this.appCenter.getDisplayName(0);
            chmsg.DisplayName = recipient.DisplayName;
            chmsg.ContactID = recipient.Id;

            // The ID tag is added only when getAddressInt() is false; otherwise the text is sent
            // unchanged.
            if (!aseps.getAddressInt())
            {
                // Format "N" gives 32 hex digits, and characters 3 to 8 form a six-digit tag, e.g.
                // "~[ID:4c09ab]".
                msgGuid = "~[ID:" + System.Guid.NewGuid().ToString("N").Substring(3, 6) + "]";
                string tmpStr;
                // A leading tilde in the user's text is doubled, so "~hi" is sent as
                // "~[ID:4c09ab]~~hi".
                if (messageText.Length > 0 && messageText.IndexOf("~") == 0)
                {
                    tmpStr = "~" + messageText;
                }
                else
                {
                    tmpStr = messageText;
                }
                msgGuid += tmpStr;
                chmsg.MessageText = msgGuid;
                 SipPhone.Common.Logger.CommonLogger.Debug("MainForm, sendMessage(Contact, String): appCe.sendSMS(chm) (int section) calling");
                this.appCenter.sendSMS(chmsg, 0);
            }
            else
            {
                chmsg.MessageText = messageText;
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm, sendMessage(Contact, String): appCe.sendSMS(chm) calling");
                this.appCenter.sendSMS(chmsg, 0);
            }

        }

    }

}
