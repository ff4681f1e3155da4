/*
 * Event handlers for the main window: its filter boxes, drop-target bins, splitter, window state
 * and sign-out on an instance mismatch. Each filter box builds a blank template object holding
 * only the typed text as a contact display name and hands it to the matching display's
 * ApplyFilter. Each bin label accepts only AppShared.AppDragData of certain kinds in DragEnter,
 * then in DragDrop deletes the item named by the drag data's item id, or lowers a contact's rank
 * for a dropped star. Resize and VisibleChanged share the isFormActive flag and both refresh the
 * active status, the attached calls list and the pop-up positions.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Threading;
using System.Diagnostics;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.XtraBars;
using SipPhone.App;
using SipPhone.App.Interfaces;
using SipPhone.VippieII;
using SipPhone.VippieII.Common;
using SipPhone.Common;
using SipPhone.Common.Logger;
using SipPhone.Common.Chat;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Contacts;
using SipPhone.Common.History;

using DevExpress.Utils.Win;
using Microsoft.Win32;
using EventArgsCountChanged = SipPhone.Common.Interfaces.EventArgsCountChanged;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, IViewHistory, IGlobalAccess, IViewChatMessage, SipPhone.VippieII.Common.IMainFormView
    {
        /// <summary>
        /// Refreshes only when the active state actually changes: minimizing an active form clears
        /// the flag and refreshes once, and any other resize of an inactive form sets it and
        /// refreshes once. For example, maximizing a form that is already active changes nothing.
        /// While SuspendActive is set, the handler returns before touching the flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void VippieMainForm_Resize(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, VippieMainForm_Resize(object, EventArgs): called", null);
            if (SuspendActive)
            {
                return;
            }
            if (base.WindowState == FormWindowState.Minimized)
            {
                if (this.isFormActive)
                {
                    // The flag is cleared before showActiveStatus and setAttachedCallsList run, so
                    // both read the new inactive state.
                    this.isFormActive = false;
                    showActiveStatus();
                    setAttachedCallsList();
                    this.popUpFormsManager.repositionRestart();
                }
            }
            else if (!this.isFormActive)
            {
                // Set before the refresh calls for the same reason, so they see the form as
                // active.
                this.isFormActive = true;
                showActiveStatus();
                setAttachedCallsList();
                this.popUpFormsManager.repositionRestart();
            }
            CommonLogger.Debug("MainForm, VippieMainForm_Resize(object, EventArgs): finished", null);
        }

        /// <summary>
        /// Rebuilds the filter on every keystroke from a fresh Contact, so nothing from an earlier
        /// filter carries over; an empty box passes a contact whose display name is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void txtFilterContacts_TextChanged(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, txtFilterContacts_TextChanged(object, EventArgs): called", null);
            Contact filterContact = new Contact();
            filterContact.DisplayName = this.txtFilterContacts.Text;
            // When GetSelectedFilter returns 2, one blank ContactItemProfile is added, so the
            // template contact carries a profile; for any other value its profile list is left as
            // the new Contact has it.
            if (this.GetSelectedFilter() == 2)
            {
                filterContact.Profiles.itemAdd(new ContactItemProfile());
            }
            this.contactsDisplay.ApplyFilter(filterContact);
            CommonLogger.Debug("MainForm, txtFilterContacts_TextChanged(object, EventArgs): finished", null);
        }

        /// <summary>
        /// Starts a drag from the favourites label carrying an eaddStar AppDragData. DoDragDrop
        /// blocks until the drop ends, so the second log line is written only after the drag
        /// finishes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblFavorites_MouseDown(object sender, MouseEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblFavorites_MouseDown(object, MouseEventArgs): called", null);
            AppShared.AppDragData dragdata = new AppShared.AppDragData(EnumAppDragData.eaddStar, "", "", "");
            this.lblMenuContactsFavorites.DoDragDrop(dragdata, DragDropEffects.Copy);
            CommonLogger.Debug("MainForm, lblFavorites_MouseDown(object, MouseEventArgs): finished", null);
        }

        /// <summary>
        /// While the star is dragged, default cursors are switched off and the StarOnCursor image
        /// is shown instead. If StarOnCursor is null, the default drag cursors stay in use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblFavorites_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblFavorites_GiveFeedback(object, GiveFeedbackEventArgs): called", null);
            Cursor starCursor = this.StarOnCursor;
            if (starCursor != null)
            {
                // Without this, WinForms would put its own drag cursor back and override the
                // Cursor.Current set on the next line.
                e.UseDefaultCursors = false;
                Cursor.Current = starCursor;
            }
            CommonLogger.Debug("MainForm, lblFavorites_GiveFeedback(object, GiveFeedbackEventArgs): finished", null);
        }

        /// <summary>
        /// The contacts bin accepts two kinds of drag data, stars and contacts, and offers Copy for
        /// both. For any other kind, or for data that is not AppDragData at all, Effect is left as
        /// it came in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuContactsBin_DragEnter(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuContactsBin_DragEnter(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddStar)
            {
                e.Effect = DragDropEffects.Copy;
            }
            if (dragdata.DataType == EnumAppDragData.eaddContact)
            {
                e.Effect = DragDropEffects.Copy;
            }
            CommonLogger.Debug("MainForm, lblMenuContactsBin_DragEnter(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// Dropping a star lowers the found contact's rank by one, for example from 2 to 1, then
        /// stores the contact, re-sorts the list and sends the update through updateContactWebApi.
        /// Dropping a contact deletes it through vgaDeleteContact. Both checks run on the same drag
        /// data, but a drop matches at most one of the two kinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuContactsBin_DragDrop(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuContactsBin_DragDrop(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuContactsBin_DragDrop(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddStar)
            {
                // Effect is set to None before the work is done, so the DoDragDrop call at the
                // drag source returns None for this drop.
                e.Effect = DragDropEffects.None;
                Contact starredContact = this.contactsDisplay.itemFindById(dragdata.ItemId);
                // If no contact has the dragged item id, nothing is changed and nothing is sent.
                if (starredContact != null)
                {
                    starredContact.Rank--;
                    this.contactsDisplay.itemAddOrUpdate(starredContact);
                    // Re-sorted after the update so that the lowered rank moves the contact to its
                    // new place in the list.
                    this.contactsDisplay.SortItems();
                    this.updateContactWebApi(starredContact);
                }
            }
            if (dragdata.DataType == EnumAppDragData.eaddContact)
            {
                e.Effect = DragDropEffects.None;
                vgaDeleteContact(dragdata.ItemId);
            }
            CommonLogger.Debug("MainForm, lblMenuContactsBin_DragDrop(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// The chat bin offers Copy only for message drags (eaddMessage); any other kind leaves
        /// Effect unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuChatBin_DragEnter(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuChatBin_DragEnter(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuChatBin_DragEnter(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddMessage)
            {
                e.Effect = DragDropEffects.Copy;
            }
            CommonLogger.Debug("MainForm, lblMenuChatBin_DragEnter(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// A dropped message deletes the whole chat with the contact named by the drag data's item
        /// id, not only the single message.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuChatBin_DragDrop(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuChatBin_DragDrop(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuChatBin_DragDrop(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddMessage)
            {
                e.Effect = DragDropEffects.None;
                vgaDeleteChatWithContact(dragdata.ItemId);
            }
            CommonLogger.Debug("MainForm, lblMenuChatBin_DragDrop(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// The recents bin offers Copy only for call drags (eaddCall).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuRecentsBin_DragEnter(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragEnter(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragEnter(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddCall)
            {
                e.Effect = DragDropEffects.Copy;
            }
            CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragEnter(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// A dropped call deletes the history with the contact named by the item id through
        /// vgaDeleteHistoryWithContact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuRecentsBin_DragDrop(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragDrop(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragDrop(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddCall)
            {
                e.Effect = DragDropEffects.None;
                vgaDeleteHistoryWithContact(dragdata.ItemId);
            }
            CommonLogger.Debug("MainForm, lblMenuRecentsBin_DragDrop(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// The recordings bin accepts the same eaddCall drag kind as the recents bin, so one call
        /// item can be dropped on either bin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuRecordingsBin_DragEnter(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragEnter(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragEnter(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddCall)
            {
                e.Effect = DragDropEffects.Copy;
            }
            CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragEnter(object, DragEventArgs): finished", null);
        }

        /// <summary>
        /// On this bin the same call drag data deletes voicemails with the contact through
        /// vgaDeleteVoicemailsWithContact, instead of deleting history.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void lblMenuRecordingsBin_DragDrop(object sender, DragEventArgs e)
        {
            CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragDrop(object, DragEventArgs): called", null);
            if (!e.Data.GetDataPresent(typeof(AppShared.AppDragData)))
            {
                CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragDrop(object, DragEventArgs): unsupported data, quitting", null);
                return;
            }
            AppShared.AppDragData dragdata = (AppShared.AppDragData)e.Data.GetData(typeof(AppShared.AppDragData));
            if (dragdata.DataType == EnumAppDragData.eaddCall)
            {
                e.Effect = DragDropEffects.None;
                vgaDeleteVoicemailsWithContact(dragdata.ItemId);
            }
            CommonLogger.Debug("MainForm, lblMenuRecordingsBin_DragDrop(object, DragEventArgs): finished", null);
        }

        /// <summary>Another copy of the program signed in with this account: this one signs out.</summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void checkAppInstanceID(int instanceId)
        {
            // When called off the UI thread, the method re-enters itself on the UI thread through
            // Invoke. The calling thread waits until that call finishes, and the off-thread pass
            // then returns without doing anything more.
            if (base.InvokeRequired)
            {
                CommonLogger.Debug("MainForm, checkAppInstanceID(int): selfinvoking", null);
                base.Invoke(new Action<int>(this.checkAppInstanceID), new object[]
                {
                    instanceId
                });
                return;
            }
            CommonLogger.Debug("MainForm, checkAppInstanceID(int): called", null);
            // The instance id passed in is compared with the one this window holds. If they match,
            // only a log entry is written.
            if (this.appInstanceId == instanceId)
            {
                CommonLogger.Info("App ID check ok", null);
            }
            else
            {
                CommonLogger.Info("ID checked failed, logging out", null);
                // The logout runs on a new thread, so this handler returns at once. DoLogout then
                // marshals itself back onto the UI thread, so that thread waits there until
                // MainFormDeinitialize completes.
                Thread logout = new Thread(new ThreadStart(this.DoLogout));
                logout.Start();
            }
            CommonLogger.Debug("MainForm, checkAppInstanceID(int): finished", null);
        }

        /// <summary>
        /// Can be called from any thread. MainFormDeinitialize always runs on the UI thread,
        /// because a call from another thread is forwarded through Invoke and the caller is blocked
        /// until it finishes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void DoLogout()
        {
            if (base.InvokeRequired)
            {
                CommonLogger.Debug("MainForm, DoLogout(): self invoke", null);
                base.Invoke(new Action(this.DoLogout));
                return;
            }
            CommonLogger.Debug("MainForm, DoLogout(): called", null);
            CommonLogger.Debug("MainForm, DoLogout(): MainFormDeinitialize() calling", null);
            this.MainFormDeinitialize();
            CommonLogger.Debug("MainForm, DoLogout(): finished", null);
        }

        /// <summary>
        /// Stores the new left panel width and raises or lowers the form's minimum size, so the
        /// right panel can never be squeezed below its minimum width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            this.layoutSizes.LeftPanelWidth = this.pnlLeft.Width;
            // Minimum width is left width + minimum right width + splitter width + border width.
            // For example, 250 + 300 + 5 + 16 gives 571. Minimum height is the minimum content
            // height plus the border height.
            this.MinimumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
        }

        /// <summary>
        /// Moves the add-contact panel between the contact list and the empty-list placeholder as
        /// the contact count changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void pnlContacts_CountChange(object sender, EventArgsCountChanged e)
        {
            CommonLogger.Debug("MainForm, pnlContacts_ConuntChange(object, EventArgsCountChanged): called", null);
            // The parent check makes the move happen only once per change from empty to non-empty.
            // For example, going from 0 to 3 contacts moves the panel, and a later change from 3
            // to 5 skips this block.
            if (e.Count > 0 && this.pnlAddcontactBck.Parent != this.contactsDisplay.itemListView)
            {
                this.pnlContactsEmpty.Hide();
                this.pnlAddcontactBck.Parent = this.contactsDisplay.itemListView;
            }
            // At zero contacts the panel is moved back into the placeholder before the placeholder
            // is shown, so it appears together with the placeholder.
            if (e.Count == 0)
            {
                this.pnlAddcontactBck.Parent = this.pnlContactsEmpty;
                this.pnlContactsEmpty.Show();
            }
            CommonLogger.Debug("MainForm, pnlContacts_ConuntChange(object, EventArgsCountChanged): finished", null);
        }

        /// <summary>
        /// Unlike the Resize handler, this sets isFormActive straight from Visible and refreshes
        /// every time, even when the flag already had that value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void VippieMainForm_VisibleChanged(object sender, EventArgs e)
        {
            CommonLogger.Debug("MainForm, VippieMainForm_VisibleChanged(object, EventArgs): called", null);
            if (!base.Visible)
            {
                this.isFormActive = false;
            }
            else
            {
                this.isFormActive = true;
            }
            CommonLogger.Debug("MainForm, VippieMainForm_VisibleChanged(object, EventArgs): showActiveStatus() calling", null);
            // Runs after the flag is set, so the status, the attached calls list and the pop-up
            // positions reflect the new visibility.
            showActiveStatus();
            CommonLogger.Debug("MainForm, VippieMainForm_VisibleChanged(object, EventArgs): setAttachedCallsList() calling", null);
            setAttachedCallsList();
            CommonLogger.Debug("MainForm, VippieMainForm_VisibleChanged(object, EventArgs): popUpFormsManager.repositionRestart() calling", null);
            this.popUpFormsManager.repositionRestart();
            CommonLogger.Debug("MainForm, VippieMainForm_VisibleChanged(object, EventArgs): finished", null);
        }

        /// <summary>
        /// Forwards the click to executeDefaultAction with no checks here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void defaultAction_Click(object sender, EventArgs e)
        {
            this.executeDefaultAction();
        }

        /// <summary>
        /// Forwards the click to executeAlternateAction with no checks here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void alternateAction_Click(object sender, EventArgs e)
        {
            this.executeAlternateAction();
        }

        /// <summary>
        /// Builds a blank chat message whose only content is an empty Status and a contact carrying
        /// the typed text as its display name, then passes it to the chat display's filter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void txtFilterChat_TextChanged(object sender, EventArgs e)
        {
            ChatMessage filtermessage = new ChatMessage();
            filtermessage.Status = "";
            Contact filterContact = new Contact();
            filterContact.DisplayName = this.txtFilterChat.Text;
            filtermessage.Contact = filterContact;
            CommonLogger.Debug("MainForm, txtFilterChat_TextChanged(object, EventArgs): myChatEngine.ApplyFilter(tempMess) calling", null);
            this.chatDisplay.ApplyFilter(filtermessage);
        }

        /// <summary>
        /// Builds a blank history item whose contact carries the text from txtFilterHistory, then
        /// passes it to the history display's filter. The handler name says recents, but the text
        /// box it reads is the history filter box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void txtFilterRecents_TextChanged(object sender, EventArgs e)
        {
            HistoryDataItem filterItem = new HistoryDataItem();
            Contact filterContact = new Contact();
            filterContact.DisplayName = this.txtFilterHistory.Text;
            filterItem.Contact = filterContact;
            CommonLogger.Debug("MainForm, txtFilterRecents_TextChanged(object, EventArgs): myHistoryEngine.ApplyFilter(tempHis) calling", null);
            this.historyDisplay.ApplyFilter(filterItem);
        }
    }
}
