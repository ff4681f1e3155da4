using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.Common.Chat;
using SipPhone.Common.Logger;
using SipPhone.LanmeniaII.Common;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;
using Vippie.MainWindow.Dialpad;

namespace SipPhone.VippieII.Common
{
    /// <summary>The window that hosts the call view and takes the texts it forwards.</summary>
    internal interface ICallViewHost
    {
        void TakeText(string text, bool flag);
    }

    /// <summary>
    /// The call page of the main window: the calls AppCenter holds with their states, the answer,
    /// hang-up, hold and call-back buttons, a keypad that sends tones to the connected calls, the
    /// transfer box, the messages of the call's party and the video areas. It reads the calls
    /// from AppCenter twice a second.
    /// </summary>
    internal partial class GUI_MainCallView
    {
        /// <summary>The kinds of button the view shows.</summary>
        internal enum CallButtonKind
        {
            Answer,
            AnswerVideo,
            HangUp,
            Hold,
            CallContact,
            Transfer
        }

        private AppCenter appCenter;
        private ILanmeniaIIGlobalAccess globalAccess;
        private ICallViewHost host;
        /// <summary>Every call AppCenter holds, as last read.</summary>
        private Dictionary<string, AppCallInfo> allCalls = new Dictionary<string, AppCallInfo>();
        /// <summary>The connected calls, which the keypad's tones go to.</summary>
        private Dictionary<string, AppCallInfo> connectedCalls = new Dictionary<string, AppCallInfo>();
        /// <summary>The last call shown, whose party the call-back button calls.</summary>
        private AppCallInfo lastCall;
        private bool clickGuardActive;
        private Timer clickGuardTimer;

        private Form parentForm;
        private Timer refreshTimer;
        private LabelControl lblCalls;
        private LabelControl btnAnswer, btnAnswerVideo, btnHangUp, btnHold, btnCallContact, btnTransfer;
        private TextEdit txtTransfer;
        private Panel pnlTransfer, pnlVideo, pnlPreview;
        private ListBox lstChat;
        private DialpadControl dialpad;

        public void setParent(Form parent)
        {
            parentForm = parent;
            host = parent as ICallViewHost;
        }

        public void setGlobalAccess(ILanmeniaIIGlobalAccess access)
        {
            globalAccess = access;
        }

        /// <summary>Builds the view's controls and starts reading the calls from AppCenter.</summary>
        public void initializeFields()
        {
            appCenter = AppCenter.Instance;
            SuspendLayout();
            lblCalls = new LabelControl { Name = "lblCalls", Dock = DockStyle.Top, Height = 60, AutoSizeMode = LabelAutoSizeMode.None };
            lblCalls.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            btnAnswer = CallButton("btnAnswer", Resources.CallAnswerText(), CallButtonKind.Answer, AnswerRinging_Click);
            btnAnswerVideo = CallButton("btnAnswerVideo", Resources.CallAnswerVideoText(), CallButtonKind.AnswerVideo, AnswerRingingWithVideo_Click);
            btnHangUp = CallButton("btnHangUp", Resources.CallEndText(), CallButtonKind.HangUp, HangUp_Click);
            btnHold = CallButton("btnHold", Resources.CallHoldText(), CallButtonKind.Hold, delegate { if (TryBeginClickGuard(500)) HoldActiveCalls(); });
            btnCallContact = CallButton("btnCallContact", Resources.CallBackText(), CallButtonKind.CallContact, CallContactAudio_Click);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            buttons.Controls.AddRange(new Control[] { btnAnswer, btnAnswerVideo, btnHangUp, btnHold, btnCallContact });

            txtTransfer = new TextEdit { Name = "txtTransfer", Width = 180 };
            btnTransfer = CallButton("btnTransfer", Resources.CallTransferText(), CallButtonKind.Transfer, Transfer_Click);
            pnlTransfer = new FlowLayoutPanel { Name = "pnlTransfer", Dock = DockStyle.Top, Height = 30, Visible = false };
            pnlTransfer.Controls.AddRange(new Control[] { txtTransfer, btnTransfer });

            pnlVideo = new Panel { Name = "pnlVideo", Dock = DockStyle.Top, Height = 150, BackColor = Color.Black, Visible = false };
            pnlPreview = new Panel { Name = "pnlPreview", Size = new Size(80, 60), BackColor = Color.DimGray, Visible = false };
            pnlVideo.Controls.Add(pnlPreview);
            lstChat = new ListBox { Name = "lstChat", Dock = DockStyle.Bottom, Height = 80, Visible = false };
            dialpad = new DialpadControl { Name = "dialpad", Dock = DockStyle.Fill };
            dialpad.KeyPressed += Dialpad_KeyPressed;

            Controls.AddRange(new Control[] { dialpad, lstChat, pnlVideo, pnlTransfer, buttons, lblCalls });
            clickGuardTimer = new Timer();
            clickGuardTimer.Tick += ClickGuardTimer_Tick;
            refreshTimer = new Timer { Interval = 500 };
            refreshTimer.Tick += delegate { RefreshCalls(); };
            refreshTimer.Start();
            ResumeLayout(false);
            // The window's call events wait for the view's handle; it is made now, while the view is not on the window.
            IntPtr handle = Handle;
            RefreshCalls();
        }

        /// <summary>Whether a call waits for the user: one ringing in.</summary>
        public bool HasCallAction()
        {
            RefreshCalls();
            foreach (AppCallInfo call in allCalls.Values)
            {
                if (call.currState.IsRinging && call.currState.IsIncoming)
                    return true;
            }
            return false;
        }

        /// <summary>Whether the call is one of the calls AppCenter holds.</summary>
        public bool contains(AppCallInfo call)
        {
            RefreshCalls();
            return call != null && allCalls.ContainsKey(call.call_id);
        }

        public new bool IsHandleCreated()
        {
            return base.IsHandleCreated;
        }

        public void showTransferTab()
        {
            pnlTransfer.Visible = connectedCalls.Count > 0;
        }

        /// <summary>The call's party offers video: answering with video is offered.</summary>
        public void CallStatePreCanVideoQuery(AppCallInfo call)
        {
            lastCall = call;
            btnAnswerVideo.Visible = true;
        }

        public void ConnectVideo(ConnectVideoData data)
        {
            pnlVideo.Visible = true;
            pnlPreview.Visible = data.prevPtr != IntPtr.Zero;
        }

        public void DisconnectVideo(DisconnectVideoData data)
        {
            pnlVideo.Visible = false;
        }

        public void LocalCameraPreviewConfigChanged(IntPtr handle)
        {
            pnlPreview.Visible = handle != IntPtr.Zero;
        }

        public void LocalCameraPreviewInActiveCallChanged(IntPtr handle)
        {
            pnlPreview.Visible = pnlVideo.Visible && handle != IntPtr.Zero;
        }

        /// <summary>Shows a message to or from the party of one of the calls.</summary>
        public void updateChatMessagesList(ChatMessage message)
        {
            foreach (AppCallInfo call in allCalls.Values)
            {
                if (IsPartyOf(call, message.Address, message.ContactID))
                {
                    lstChat.Items.Add((message.Incoming ? message.DisplayName : message.LocalContact) + ": " + message.MessageText);
                    lstChat.Visible = true;
                    return;
                }
            }
        }

        /// <summary>Shows the message when it belongs to a call's party; tells whether it did.</summary>
        public bool notifyNewMessage(ChatMessage message, bool isNew)
        {
            RefreshCalls();
            foreach (AppCallInfo call in allCalls.Values)
            {
                if (IsPartyOf(call, message.Address, message.ContactID))
                {
                    updateChatMessagesList(message);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Marks, in the calls line, the party that is typing a message.</summary>
        public void typingStateChanged(string address, bool isTyping)
        {
            foreach (AppCallInfo call in allCalls.Values)
            {
                if (IsPartyOf(call, address, null))
                {
                    lblCalls.Appearance.Image = null;
                    lblCalls.ToolTip = isTyping ? Resources.TypingText() : "";
                }
            }
        }

        /// <summary>Empties the view: the calls, the messages and the video areas.</summary>
        public void ClearAllViews()
        {
            allCalls.Clear();
            connectedCalls.Clear();
            lastCall = null;
            lblCalls.Text = "";
            lstChat.Items.Clear();
            lstChat.Visible = false;
            pnlVideo.Visible = false;
            pnlTransfer.Visible = false;
        }

        private static bool IsPartyOf(AppCallInfo call, string address, string contactId)
        {
            return address == call.name || (call.contact != null && !string.IsNullOrEmpty(contactId) && contactId == call.contact.Id);
        }

        private LabelControl CallButton(string name, string text, CallButtonKind kind, EventHandler click)
        {
            LabelControl button = PanelLabels.Button(name, text, click);
            button.Tag = new ButtonEntry(true, kind, (int)kind);
            return button;
        }

        /// <summary>Reads the calls from AppCenter and shows them with the buttons that fit.</summary>
        private void RefreshCalls()
        {
            if (appCenter == null)
                return;
            Dictionary<string, AppCallInfo> calls;
            lock (appCenter.CiTable)
            {
                calls = new Dictionary<string, AppCallInfo>(appCenter.CiTable);
            }
            allCalls = calls;
            connectedCalls = new Dictionary<string, AppCallInfo>();
            List<string> lines = new List<string>();
            bool ringing = false;
            foreach (KeyValuePair<string, AppCallInfo> entry in calls)
            {
                AppCallInfo call = entry.Value;
                if (call.currState.IsEnded)
                    continue;
                lastCall = call;
                ringing |= call.currState.IsRinging && call.currState.IsIncoming;
                if (call.currState.IsConfirmed)
                    connectedCalls.Add(entry.Key, call);
                string name = !string.IsNullOrEmpty(call.remote_display_name) ? call.remote_display_name : call.name;
                lines.Add(name + " - " + call.state_text);
            }
            lblCalls.Text = string.Join(Environment.NewLine, lines.ToArray());
            btnAnswer.Visible = ringing;
            btnAnswerVideo.Visible = ringing;
            btnHangUp.Visible = lines.Count > 0;
            btnHold.Visible = connectedCalls.Count > 0;
            btnCallContact.Visible = lines.Count == 0 && lastCall != null && lastCall.contact != null;
            showTransferTab();
        }

        /// <summary>Ends every call shown.</summary>
        private void HangUp_Click(object sender, EventArgs e)
        {
            if (!TryBeginClickGuard(500))
                return;
            foreach (KeyValuePair<string, AppCallInfo> entry in allCalls)
            {
                if (!entry.Value.currState.IsEnded)
                    appCenter.EndCall(entry.Key, entry.Value);
            }
        }

        /// <summary>Transfers the connected call to the number typed in the transfer box.</summary>
        private void Transfer_Click(object sender, EventArgs e)
        {
            if (!TryBeginClickGuard(500) || txtTransfer.Text.Length == 0)
                return;
            foreach (string callId in connectedCalls.Keys)
            {
                CommonLogger.Debug("GUI_MainCallView, Transfer_Click: " + callId + " to " + txtTransfer.Text);
                appCenter.TransferCall(NumberUtils.cleanNumber(txtTransfer.Text), callId);
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && refreshTimer != null)
            {
                refreshTimer.Dispose();
                clickGuardTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
