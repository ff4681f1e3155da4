using System;
using System.Collections.Generic;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;
using SipPhone.VippieII.Contacts;
using System.Net.Sockets;
using SipPhone.Common;
using System.Threading;
using System.Runtime.InteropServices;
using SipPhone.Common.Logger;
using SipPhone.Common.Contacts;
using SipPhone.VippieII.Chat;


namespace SipPhone.VippieII.MainWindow
{
    /// <summary>
    /// Winforms-specific methods of application
    /// </summary>
    partial class VippieMainForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void captionBlinkTimer_Tick(object sender, EventArgs e)
        {
            captionBlinkCount++;
            if (captionBlinkCount % 2 == 0)
            {
                lblFormCaption.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            }
            else
            {
                lblFormCaption.BackColor = System.Drawing.Color.FromArgb(177, 77, 77);
            }
            if (captionBlinkCount == captionBlinkLimit)
            {
                captionBlinkCount = 0;
                captionBlinkTimer.Stop();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pnlContactsEmpty_InviteButtonClicked(object sender, EventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlContactsEmpty_InviteButtonClicked(object, ControlEventArgs): called");
            selectMenuPage(this, new SipPhone.VippieII.Menus.MainMenuEventArgs(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsInvite, 0));
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, pnlContactsEmpty_InviteButtonClicked(object, ControlEventArgs): finished");
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClearFilterContacts_Click(object sender, EventArgs e)
        {
            this.txtFilterContacts.Text = "";
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClearFilterHistory_Click(object sender, EventArgs e)
        {
            this.txtFilterHistory.Text = "";
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClearFilterChat_Click(object sender, EventArgs e)
        {
            this.txtFilterChat.Text = "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClearFilterRecordings_Click(object sender, EventArgs e)
        {
            this.txtFilterRecordings.Text = "";
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RefreshView_Handler(object sender, EventArgs e)
        {
            vgaRefresh();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void showPhoneStatusForm()
        {
            // local callback functions can be called only from the thread, that created the control
            // to access them they must invoke the control instead

            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeDelegate(showPhoneStatusForm), new object[] { });
            }
            else
            {
                this.populatePhoneStatusNumbers();
                this.phoneStatusFormMainForm.ShowDialog(this);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void showPhoneStatusFormAsync()
        {
            new Thread(new ThreadStart(showPhoneStatusForm)).Start();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void userComment_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            this.appCenter.setUserComment(e.Label, 0);
            this.appCenter.PublishUserComment(0);
            this.appCenter.AppConf.SaveUserStatusLine();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void enableDebugging_Click(object sender, EventArgs e)
        {
            this.appOptions.enableDebugging(true);
            this.vgaShowNewChatDialog(true);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void goPublicAsRichContent_Click(object sender, EventArgs e)
        {
            this.appOptions.goPublicAsRichContent();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void goPublicAsHomeUser_Click(object sender, EventArgs e)
        {
            this.appOptions.goPublicAsHomeUser();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void goPublicAsEmployee_Click(object sender, EventArgs e)
        {
            this.appOptions.goPublicAsEmployee();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnMore_Click(object sender, EventArgs e)
        {
            selectMenuPage(this, new SipPhone.VippieII.Menus.MainMenuEventArgs(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsMore, 0));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void returnToCall_Requested(object sender, LabelEditEventArgs e)
        {
            vgaRestoreFromTray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void endCall_Requested(object sender, LabelEditEventArgs e)
        {
            this.appCenter.EndCall(e.Label, null);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnAddContact_Click(object sender, EventArgs e)
        {
            this.vgaShowAddContactDialog(true);
            this.vgaShowNewChatDialog(false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnNewContact_Click(object sender, EventArgs e)
        {
            this.vgaShowAddContactDialog(true);
            this.vgaShowNewChatDialog(false);
            this.vgaSetAddContactName("");
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addContactName_Requested(object sender, LabelEditEventArgs e)
        {
            this.vgaSetAddContactName(e.Label);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DelayedReadContacts()
        {
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, DelayedReadContacts(): thread started");
            System.Threading.Thread.Sleep(2000);
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, DelayedReadContacts(): resending request");
            ReadContactFromWebAPI("0");
        }
#if(true)
        private class EntryList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public EntryList() { }
            public System.Collections.Generic.List<VippieMainForm.Entry> Items = new System.Collections.Generic.List<VippieMainForm.Entry>();
        }

        private class Entry
        {
            public int Id;
            public string Name = "";
            public string Address = "";
            public string Info = "";

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Entry() { }
        }

        private delegate void InvokeDelegate();

        [StructLayout(LayoutKind.Sequential)]
        public struct CoreAudioBufferId
        { // _COREAUDIO_BUFFER_ID
            public uint Timestamp;   // timestamp in ms
            public IntPtr Data;  // pointer to audio data on recplay_buffer
            public uint Length;  // length
            public uint AvailableStart;   // available  start
            public uint AvailableSize;   // available  size
        }
#endif
    }
}
