/*
 * Keeps a small, always-on-top call window for each known call that the main window's call page
 * does not show, but only while the main window is not in front. The main form's call handlers
 * pass calls in as they start, change and end. A new or ended call rebuilds the whole set through
 * repositionRestart, while a state change only refreshes an open window's text and answer button.
 * Two dictionaries keyed by call id hold the latest call data and the open windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII.MainWindow
{
    /// <summary>
    /// The small call windows shown while the main window is not in front: one for each call the main window's
    /// call page does not show, with the party, the call's state and the answer and hang-up buttons. They stand in
    /// the screen's lower right corner, one above the other.
    /// </summary>
    internal class PopUpFormsManager
    {
        private readonly Form mainForm;
        private readonly Dictionary<string, Form> popups = new Dictionary<string, Form>();
        private readonly Dictionary<string, AppCallInfo> calls = new Dictionary<string, AppCallInfo>();
        /// <summary>
        /// The ids that the main window shows itself. setCallsMain replaces the whole list, and it
        /// is read only when repositionRestart or resetData runs.
        /// </summary>
        private List<string> callsMain = new List<string>();

        public PopUpFormsManager(Form mainForm)
        {
            this.mainForm = mainForm;
        }

        /// <summary>The call windows now open.</summary>
        public List<Form> Forms
        {
            get { return new List<Form>(popups.Values); }
        }

        public void addCall(AppCallInfo call)
        {
            calls[call.call_id] = call;
            repositionRestart();
        }

        public void findCallStateChanged(AppCallInfo call)
        {
            // Unknown call ids are ignored, so a state change never adds a call; only addCall
            // does.
            if (!calls.ContainsKey(call.call_id))
                return;
            calls[call.call_id] = call;
            Form popup;
            if (popups.TryGetValue(call.call_id, out popup))
                Fill(popup, call);
        }

        public void findCallEnded(AppCallInfo call)
        {
            calls.Remove(call.call_id);
            Close(call.call_id);
            repositionRestart();
        }

        /// <summary>The calls the main window shows itself; those get no call window.</summary>
        public void setCallsMain(List<string> callIds)
        {
            // This opens and closes no window; the new list takes effect at the next
            // repositionRestart.
            callsMain = callIds;
        }

        /// <summary>Opens the windows that are missing, closes those no longer wanted and stacks them anew.</summary>
        public void repositionRestart()
        {
            // The main window counts as in front only when it is both visible and the active form.
            // In that case every call window is closed and none is opened.
            bool mainInFront = mainForm.Visible && Form.ActiveForm == mainForm;
            // The keys are copied first because Close removes entries from popups while this loop
            // runs.
            foreach (string callId in new List<string>(popups.Keys))
            {
                if (mainInFront || !calls.ContainsKey(callId) || callsMain.Contains(callId))
                    Close(callId);
            }
            if (!mainInFront)
            {
                foreach (KeyValuePair<string, AppCallInfo> call in calls)
                {
                    // A call that has already ended gets no new window.
                    if (!popups.ContainsKey(call.Key) && !callsMain.Contains(call.Key) && !call.Value.currState.IsEnded)
                        popups.Add(call.Key, Create(call.Value));
                }
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The windows stack upward from the bottom of the working area and align to its right
            // edge. For example, with a bottom of 1040 and windows 90 high, the first sits at 950
            // and the next at 860.
            int top = area.Bottom;
            foreach (Form popup in popups.Values)
            {
                top -= popup.Height;
                popup.Location = new Point(area.Right - popup.Width, top);
            }
        }

        /// <summary>Closes every call window and forgets the calls.</summary>
        public void resetData()
        {
            foreach (string callId in new List<string>(popups.Keys))
                Close(callId);
            calls.Clear();
            callsMain = new List<string>();
        }

        private Form Create(AppCallInfo call)
        {
            Form popup = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(240, 90) };
            Label party = new Label { Name = "party", Dock = DockStyle.Top, Height = 40 };
            Button answer = new Button { Name = "answer", Text = Resources.CallAnswerText(), Dock = DockStyle.Left };
            Button hangUp = new Button { Name = "hangUp", Text = Resources.CallEndText(), Dock = DockStyle.Right };
            // The button handlers capture only the id, so they act on the call by id, not on this
            // call data object.
            string callId = call.call_id;
            answer.Click += delegate { AppCenter.Instance.answerCall(callId, false); };
            hangUp.Click += delegate { AppCenter.Instance.EndCall(callId, null); };
            popup.Controls.AddRange(new Control[] { answer, hangUp, party });
            Fill(popup, call);
            popup.Show();
            return popup;
        }

        private static void Fill(Form popup, AppCallInfo call)
        {
            string name = !string.IsNullOrEmpty(call.remote_display_name) ? call.remote_display_name : call.name;
            popup.Text = name;
            // The controls are found by the Name values set in Create, so those names must stay
            // the same in both places.
            popup.Controls["party"].Text = name + Environment.NewLine + call.state_text;
            // The answer button shows only for an incoming call that is still ringing.
            popup.Controls["answer"].Visible = call.currState.IsIncoming && call.currState.IsRinging;
        }

        private void Close(string callId)
        {
            Form popup;
            if (popups.TryGetValue(callId, out popup))
            {
                // The entry is removed before the window closes, so popups no longer lists it once
                // the close runs.
                popups.Remove(callId);
                popup.Close();
            }
        }
    }
}
