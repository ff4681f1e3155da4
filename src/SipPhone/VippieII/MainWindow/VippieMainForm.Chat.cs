/*
 * Handles the chat and web-request side of the main window: incoming and outgoing chat messages,
 * typing indicators, separate chat windows, call-rate lookups and voicemail settings. Each message
 * passed to NewChatMessage goes through onNewMessageAction, which finds its contact and strips any
 * control markers. It then sends a receipt, downloads a thumbnail or swaps in a stored original
 * when a marker asks for it. Finally it updates the chat list, notifies open chat views through
 * notifyAppChatObservers, and refreshes counters, the menu indicator, notifications and sounds.
 * Rate and voicemail requests are queued on a new WebSynch, and each names a result handler here
 * plus an optional caller delegate.
 */
namespace SipPhone.VippieII.MainWindow
{
    using System;
    using System.Windows.Forms;
    using SipPhone.App.Interfaces;

    internal partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, SipPhone.VippieII.Common.IVippieIIGlobalAccess, IViewCloseAppNotify, SipPhone.Common.Interfaces.IPlaceholder, SipPhone.VippieII.Common.IWindowCenterer, IViewHistory, SipPhone.Common.Interfaces.IGlobalAccess, IViewChatMessage, SipPhone.VippieII.WebApi.IVippieIIWebApi
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onNewMessageAction(SipPhone.Common.Chat.ChatMessage newMessage)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, onNewMessageAction(ChatMessage newMessage): called", null);
            SipPhone.Common.Chat.ChatMessage chatMessage = new SipPhone.Common.Chat.ChatMessage(newMessage);
            bool needUpdate = false;

            // Contact lookup runs in two stages. The chat list is searched first with false and an
            // empty id. If that finds nothing, the contacts list is searched with true and an id
            // built from the address.
            if (chatMessage.Contact == null)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, onNewMessageAction(ChatMessage newMessage): searching for contact in chatEngine", null);
                if (this.chatDisplay != null)
                {
                    // AddressInt picks the lookup kind: by number when set, otherwise by SIP
                    // address.
                    if (chatMessage.AddressInt)
                    {
                        chatMessage.Contact = this.chatDisplay.getContactByInt(chatMessage.Address, false, "");
                    }
                    else
                    {
                        chatMessage.Contact = this.chatDisplay.getContactBySip(chatMessage.Address, false, "");
                    }
                }
            }

            if (chatMessage.Contact == null)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, onNewMessageAction(ChatMessage newMessage): searching for unknown contact in contactsEngine", null);
                // For example, address "123" gives the id "unknown123".
                string unknownId = "unknown" + chatMessage.Address;

                if (this.contactsDisplay != null)
                {
                    if (chatMessage.AddressInt)
                    {
                        chatMessage.Contact = this.contactsDisplay.getContactByInt(chatMessage.Address, true, unknownId);
                    }
                    else
                    {
                        chatMessage.Contact = this.contactsDisplay.getContactBySip(chatMessage.Address, true, unknownId);
                    }
                }
            }

            // Relies on one of the lookups above having set a Contact.
            chatMessage.ContactID = chatMessage.Contact.Id;

            // The two names are synced both ways. A contact with no name takes the name carried by
            // the message, and otherwise the contact's name overrides the message's.
            if (string.IsNullOrEmpty(chatMessage.Contact.DisplayName))
            {
                chatMessage.Contact.DisplayName = chatMessage.DisplayName;
            }
            else
            {
                chatMessage.DisplayName = chatMessage.Contact.DisplayName;
            }

            // The text is parsed up to twice, so two markers can be stacked in front of the body.
            // When the first parse finds a function, its remaining text becomes the message text
            // and is parsed again.
            SipPhone.VippieII.Chat.ChatConfirmation chatConfirmation = SipPhone.VippieII.Chat.ChatConfirmation.Parse(chatMessage.MessageText);
            SipPhone.VippieII.Chat.ChatConfirmation chatConfirmation2 = null;
            if (chatConfirmation.Function != SipPhone.VippieII.Chat.EChatFunction.ecfNONE)
            {
                // A remaining text starting with two tildes loses one before the reparse; for
                // example "~~x" becomes "~x".
                if (chatConfirmation.Text.Length > 1 && chatConfirmation.Text.Substring(0, 1) == "~" && chatConfirmation.Text.Substring(1, 1) == "~")
                {
                    chatConfirmation.Text = chatConfirmation.Text.Substring(1);
                }
                chatMessage.MessageText = chatConfirmation.Text;
                chatConfirmation2 = SipPhone.VippieII.Chat.ChatConfirmation.Parse(chatMessage.MessageText);
            }
            if (chatConfirmation2 != null && chatConfirmation2.Function != SipPhone.VippieII.Chat.EChatFunction.ecfNONE)
            {
                // A single leading tilde is dropped from the second remainder; for example "~x"
                // becomes "x". What is left is the visible message text.
                if (chatConfirmation2.Text.Length > 0 && chatConfirmation2.Text.Substring(0, 1) == "~")
                {
                    chatConfirmation2.Text = chatConfirmation2.Text.Substring(1);
                }
                chatMessage.MessageText = chatConfirmation2.Text;
            }

            // An ID marker on one of our own outgoing messages records its id and, when an ATT
            // marker is also present, its attachment id and a "type:extension" string. Unlike the
            // incoming branch, the extension is stored without adding a dot.
            if ((chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfID || (chatConfirmation2 != null && chatConfirmation2.Function == SipPhone.VippieII.Chat.EChatFunction.ecfID)) && !chatMessage.Incoming)
            {
                // The id always comes from the first parse, even when the ID marker came from the
                // second.
                chatMessage.MessID = chatConfirmation.MessageId;
                needUpdate = true;
                if (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT || (chatConfirmation2 != null && chatConfirmation2.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT))
                {
                    // Takes whichever of the two parses carried the ATT marker, preferring the
                    // first.
                    SipPhone.VippieII.Chat.ChatConfirmation attachmentConfirmation = (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT) ? chatConfirmation : chatConfirmation2;
                    chatMessage.AttID = attachmentConfirmation.AttachmentId;
                    chatMessage.AttType = attachmentConfirmation.AttachmentType + ":" + attachmentConfirmation.AttachmentExtension;
                }
            }

            // An incoming message carrying an ID marker is answered with a receipt. The receipt
            // goes out as a new outgoing message on account 0 to the same address and contact.
            if ((chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfID || (chatConfirmation2 != null && chatConfirmation2.Function == SipPhone.VippieII.Chat.EChatFunction.ecfID)) && chatMessage.Incoming)
            {
                chatMessage.MessID = chatConfirmation.MessageId;
                SipPhone.Common.Chat.ChatMessage chatMessage2 = new SipPhone.Common.Chat.ChatMessage();
                chatMessage2.Incoming = false;
                chatMessage2.Address = chatMessage.Address;
                // The receipt is always addressed as SIP, even when the original came in on a
                // number.
                chatMessage2.AddressInt = false;
                chatMessage2.Contact = chatMessage.Contact;
                chatMessage2.LocalContact = this.appCenter.getDisplayName(0);
                chatMessage2.DisplayName = chatMessage.DisplayName;
                chatMessage2.ContactID = chatMessage.ContactID;
                // For id 42 the text sent is "~[CONF:42]". The CONF branch below matches this on
                // the other side.
                chatMessage2.MessageText = "~[CONF:" + chatConfirmation.MessageId + "]";
                this.appCenter.sendSMS(chatMessage2, 0);
                needUpdate = true;
                if (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT || (chatConfirmation2 != null && chatConfirmation2.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT))
                {
                    SipPhone.VippieII.Chat.ChatConfirmation attachmentConfirmation = (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfATT) ? chatConfirmation : chatConfirmation2;
                    chatMessage.AttID = attachmentConfirmation.AttachmentId;
                    // Makes sure the extension starts with a dot: "jpg" becomes ".jpg", while
                    // ".jpg" is left as is. With type "0" this gives AttType "0:.jpg".
                    if (attachmentConfirmation.AttachmentExtension.IndexOf(".") != 0)
                    {
                        attachmentConfirmation.AttachmentExtension = "." + attachmentConfirmation.AttachmentExtension;
                    }
                    chatMessage.AttType = attachmentConfirmation.AttachmentType + ":" + attachmentConfirmation.AttachmentExtension;

                    // Only attachment type "0" starts a download here. The file name comes from
                    // the thumb folder and the extension, and the size comes from the thumbnail
                    // size setting.
                    if (attachmentConfirmation.AttachmentType == "0")
                    {
                        string thumbPath = getFileName(SipPhone.VippieII.Common.FolderType.ftThumb, attachmentConfirmation.AttachmentExtension);
                        downloadImageWebApi(thumbPath, chatMessage, SipPhone.VippieII.Properties.Settings.Default.getThumbSize().Width, SipPhone.VippieII.Properties.Settings.Default.getThumbSize().Height);
                    }
                }
            }

            // A receipt for one of our messages swaps in the stored original from SQLite and marks
            // it Confirmed. The found row gets the resolved Contact. If no row matches, needUpdate stays
            // false and nothing is shown.
            if (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfCONF && chatMessage.Incoming)
            {
                // The stored row is looked up by the id taken from the receipt text.
                SipPhone.Common.Chat.ChatMessage messageForConfirmation = SipPhone.Common.Chat.SQLite3Chat.getInstance().getMessageForConfirmation(chatConfirmation.MessageId);
                if (messageForConfirmation != null)
                {
                    messageForConfirmation.Contact = chatMessage.Contact;
                    chatMessage = messageForConfirmation;
                    chatMessage.Status = "Confirmed";
                    needUpdate = true;
                }
            }

            // Plain text and ecfUNS messages are always listed. The marker branches above set needUpdate
            // themselves.
            if (chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfNONE || chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfUNS)
            {
                needUpdate = true;
            }

            if (needUpdate)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, onNewMessageAction(ChatMessage newMessage): needUpdate section entered", null);

                // A receipt never counts as new even when its status reads "New", so it raises no
                // notification, indicator or sound.
                bool isNewIncoming = chatMessage.Incoming && chatMessage.Status == "New" && (chatConfirmation == null || !(chatConfirmation.Function == SipPhone.VippieII.Chat.EChatFunction.ecfCONF));

                // A popup and window flash appear only while the foreground window is the main
                // form.
                if (isNewIncoming && this.ForeWindowData.FormType == SipPhone.VippieII.Common.EnumFormType.eftMain)
                {
                    this.showNotification(chatMessage);
                    this.FlashWindowIfInactive();
                }

                // Both flags are read before itemAddOrUpdate, so they reflect the selection as it
                // was before this message was added.
                bool chatNotSelected = !(this.currentMenuSelection == SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsChat);
                // The conversation counts as out of view when nothing is selected, or another
                // contact is selected, or the active page is neither chat edit nor chat view.
                bool conversationNotInView = this.chatDisplay.SelectedItem == null || this.chatDisplay.SelectedItem.ContactID != chatMessage.ContactID || (this.activeViewPage != SipPhone.VippieII.Common.EnumAppViewPage.eavpChatEdit && this.activeViewPage != SipPhone.VippieII.Common.EnumAppViewPage.eavpChatView);

                this.chatDisplay.itemAddOrUpdate(chatMessage);

                // Open chat views get the message after the chat list holds it. The list is
                // redrawn afterwards.
                bool handledByObserver = this.notifyAppChatObservers(chatMessage, isNewIncoming);

                this.chatDisplay.updateViews();


                // The chat menu indicator starts only for an incoming message that no open view
                // accepted, while the chat menu is not selected and the conversation is not in
                // view.
                if (!handledByObserver && chatMessage.Incoming)
                {
                    if (chatNotSelected)
                    {
                        if (conversationNotInView)
                        {
                            this.pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsChat, 0);
                        }
                    }
                }

                this.updateChatCounters();

                if (isNewIncoming)
                {
                    this.playMessageSound(false);
                }
            }

            // Outgoing messages to a number refresh the account balance once they end as "Sent" or
            // "Error".
            if (!chatMessage.Incoming && chatMessage.AddressInt)
            {
                if (chatMessage.Status == "Error" || chatMessage.Status == "Sent")
                {
                    this.getBalance();
                }
            }

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, onNewMessageAction(ChatMessage newMessage): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void typingStateChanged(string address, bool isTyping)
        {
            if (base.InvokeRequired)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, typingStateChanged(): self invoking", null);
                base.Invoke(new Action<string, bool>(this.typingStateChanged), new object[]
                {
                    address, 
                    isTyping
                });
                return;
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, typingStateChanged(): starting", null);
            // The same address and state are passed to the chat list, the call panel and every
            // open chat window, in that order.
            this.chatDisplay.typingStateChanged(address, isTyping);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, typingStateChanged(): pnlActiveCall notyfing", null);
            this.mainCallView.typingStateChanged(address, isTyping);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, typingStateChanged(): chatForms notyfing", null);
            if (this.chatForms != null)
            {
                for (int i = 0; i < this.chatForms.Count; i++)
                {
                    this.chatForms[i].typingStateChanged(address, isTyping);
                }
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, typingStateChanged(): finishing", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void myChatEngine_ItemSelected(SipPhone.Common.Interfaces.IItemEngine<SipPhone.Common.Contacts.Contact> pe)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, myChatEngine_ItemSelected(IItemEngine<Contact> pe): called", null);
            this.updateChatCounters();
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, myChatEngine_ItemSelected(IItemEngine<Contact> pe): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void chatEngineItemSelectedCallback(SipPhone.Common.Chat.ChatMessage item)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, chatEngineItemSelectedCallback(ChatMessage item): called", null);
            if (base.InvokeRequired)
            {
                base.Invoke(new SipPhone.Common.UI.ItemSelectedCallback<SipPhone.Common.Chat.ChatMessage>(this.chatEngineItemSelectedCallback), new object[]
                {
                    item
                });
            }
            else
            {
                // Every message for the selected item's contact with status "New" is set to "Read"
                // in SQLite before the views are redrawn. This is how the list stops showing them
                // as new.
                SipPhone.Common.Chat.SQLite3Chat.getInstance().changeStatusForMessage(item.Contact, "New", "Read");
                this.chatDisplay.updateViews();
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, chatEngineItemSelectedCallback(ChatMessage item): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool notifyAppChatObservers(SipPhone.Common.Chat.ChatMessage message, bool isNew)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, notifiyAppChatObservers(ChatMessage cmd, bool isNew): called", null);
            // mainCallView.notifyNewMessage is evaluated first, so the panel always receives the
            // message. It counts as handled only while the call page is current.
            bool handled = this.mainCallView.notifyNewMessage(message, isNew) && this.activeViewPage == SipPhone.VippieII.Common.EnumAppViewPage.eavpCall;
            // Every window is offered the message, even after one has accepted it. isNew is not
            // passed on to the windows.
            foreach (SipPhone.VippieII.Chat.FormChat formChat in this.chatForms)
            {
                if (formChat.notifyNewMessage(message))
                {
                    handled = true;
                }
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, notifiyAppChatObservers(ChatMessage cmd, bool isNew): finished", null);
            return handled;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseChatForm(SipPhone.VippieII.Chat.FormChat oldForm, bool doAttach)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, CloseChatForm(FormChat oldForm, Boolean doAttach): called", null);
            this.vgaHideSelectContactList();

            // With a null form only the contact selection list is hidden.
            if (oldForm != null)
            {
                // The contact is read before Close so that it is still available for the reattach
                // step.
                SipPhone.Common.Contacts.Contact contact = oldForm.getContact();

                if (this.chatForms.Contains(oldForm))
                {
                    this.chatForms.Remove(oldForm);
                }

                // Unsubscribes before closing so that later contact status changes are no longer
                // delivered to the closed window.
                this.statusManager.ContactStatusChanged -= oldForm.onContactStatusChanged;

                oldForm.Close();

                if (doAttach && contact != null)
                {
                    // Opens the send-message view for the same contact with empty text.
                    this.vgaShowSendMessage(contact, "");
                }
            }

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IChatMessage, CloseChatForm(FormChat oldForm, Boolean doAttach): finished", null);
        }
        System.Windows.Forms.Control SipPhone.App.Interfaces.IViewChatMessage.TheChatForm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SipPhone.App.Interfaces.IViewChatMessage.NewChatMessage(SipPhone.Common.Chat.ChatMessage newMessage)
        {
            this.onNewMessageAction(newMessage);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SipPhone.App.Interfaces.IViewChatMessage.ConfigChanged()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getRatesNumberRes(SipPhone.VippieII.WebApi.WebApiDataGetCRnumber data)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumberRes(WebProgressData): called", null);

            // The reply is dropped when the number is empty, the result code is not 200, or there
            // is no result. In those cases the cache is untouched and no caller delegate runs.
            if (string.IsNullOrEmpty(data.getNumber()) || data.ResCode != 200 || data.getResult() == null)
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumberRes(WebProgressData): invalid date, exiting", null);
                return;
            }

            SipPhone.CommApp.WebApiClient.CRnumber rates = data.getResult();

            // Rate values below -0.5 are stored as 0. For example -1 becomes 0, while -0.3 is
            // kept.
            if (rates.cr.r < -0.5)
            {
                rates.cr.r = 0d;
            }

            if (rates.sr.r < -0.5)
            {
                rates.sr.r = 0d;
            }

            // An existing entry for the same number is overwritten, so the cache holds only the
            // latest reply per number.
            if (this.ratesCache.ContainsKey(data.getNumber()))
            {
                this.ratesCache[data.getNumber()] = rates;
            }
            else
            {
                this.ratesCache.Add(data.getNumber(), rates);
            }

            // getRatesNumber sets SuspendCallingOuterDelegate, so the caller's delegate runs here,
            // after the cache holds the new rates. Control.Invoke runs it on the caller's thread
            // and waits for it to finish.
            if (data.OuterCaller != null && data.OuterDelegate != null && data.SuspendCallingOuterDelegate)
            {
                data.OuterCaller.Invoke(data.OuterDelegate, new object[] { data });
            }

            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumberRes(WebProgressData): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SipPhone.VippieII.WebApi.IVippieIIWebApi.getRatesNumber(string number, Action<SipPhone.VippieII.WebApi.WebApiDataGetCRnumber> outerDelegate, Control caller)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumber(string, WebProgressDelegate, Control): called", null);

            // The INT_PREFIX is stripped only when the number starts with it. A number made up of
            // the prefix alone ends the call.
            if (number.IndexOf(SipPhone.VippieII.Properties.ConfigurationSettings.Default.INT_PREFIX) == 0)
            {
                if (number.Length == SipPhone.VippieII.Properties.ConfigurationSettings.Default.INT_PREFIX.Length)
                {
                    SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumber(string, WebProgressDelegate, Control): number contains only int prefix, exiting", null);
                    return;
                }

                number = number.Substring(SipPhone.VippieII.Properties.ConfigurationSettings.Default.INT_PREFIX.Length);
            }

            number = SipPhone.VippieII.Common.NumberUtils.cleanNumber(number);

            // After cleaning, the number must be longer than two characters, consist of digits
            // only and not start with zero. For example "441" passes, while "44", "0441" and "44a"
            // are rejected.
            if (number.Length <= 2 || !System.Text.RegularExpressions.Regex.IsMatch(number, "^([1-9][0-9]*)+$"))
            {
                SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumberRes(WebProgressData): phone number is to short or is not a number, exiting", null);
                return;
            }

            // RATES_PREFIX is prepended after validation. The cache key is the number the reply
            // reports, which getRatesNumberRes reads through getNumber.
            number = SipPhone.VippieII.Properties.ConfigurationSettings.Default.RATES_PREFIX + number;

            SipPhone.CommApp.WebApiClient.WebSynch webSynch = new SipPhone.CommApp.WebApiClient.WebSynch();

            // Both user fields are filled from account 0's username, and the data field from
            // account 0.
            SipPhone.VippieII.WebApi.WebApiDataGetCRnumber getCRnumber = new SipPhone.VippieII.WebApi.WebApiDataGetCRnumber(this.appCenter.getUsername(0), this.appCenter.getUsername(0), this.appCenter.getData(0), number);

            // getRatesNumberRes is the result handler with this form as its target. The caller's
            // delegate and control go along so that the handler can run them later.
            getCRnumber.setResultHandlers(new Action<SipPhone.VippieII.WebApi.WebApiDataGetCRnumber>(this.getRatesNumberRes), this, outerDelegate, caller);
            getCRnumber.SuspendCallingOuterDelegate = true;
            webSynch.addRequest(getCRnumber);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getRatesNumber(string, WebProgressDelegate, Control): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getSetVoicemailSettingsRes(SipPhone.VippieII.WebApi.WebApiDataSetVoicemail data)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getSetVoicemailSettingsRes(WebProgressData): called", null);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getSetVoicemailSettingsRes(WebProgressData): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setVoicemailSettings(int setting, string value, Action<SipPhone.VippieII.WebApi.WebApiDataSetVoicemail> outerDelegate, Control caller)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, setVoicemailSettings(int, string, WebProgressDelegate): called", null);
            SipPhone.CommApp.WebApiClient.WebSynch webSynch = new SipPhone.CommApp.WebApiClient.WebSynch();
            SipPhone.VippieII.WebApi.WebApiDataSetVoicemail setVoicemailRequest = new SipPhone.VippieII.WebApi.WebApiDataSetVoicemail(this.appCenter.getUsername(0), this.appCenter.getUsername(0), this.appCenter.getData(0), setting, value);

            setVoicemailRequest.setResultHandlers(new Action<SipPhone.VippieII.WebApi.WebApiDataSetVoicemail>(this.getSetVoicemailSettingsRes), this, outerDelegate, caller);
            webSynch.addRequest(setVoicemailRequest);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, setVoicemailSettings(int, string, WebProgressDelegate): finished", null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getGetVoicemailSettingsRes(SipPhone.VippieII.WebApi.WebApiDataGetVoicemail data)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getGetVoicemailSettingsRes(WebProgressData): called", null);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.IVippieIIWebApi, getGetVoicemailSettingsRes(WebProgressData): finished", null);
        }
    }
}
