/*
 * Handles the call view's buttons and dialpad: answering every ringing call with or without video,
 * calling the last call's contact by audio, sending DTMF to connected calls and holding them. Each
 * button handler first claims a shared click guard, a flag cleared by a timer tick, so repeated
 * clicks within the interval are dropped. Handlers that act on several calls first copy the
 * matching entries into a new dictionary and then act on that copy. The file also holds layout
 * constants and two small data holders.
 */
#pragma warning disable 1634, 1691
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SipPhone.Common;
using SipPhone.App;
using SipPhone.App.DataTypes;
using SipPhone.VippieII.Common;

namespace SipPhone.VippieII.Common
{
	internal partial class GUI_MainCallView : System.Windows.Forms.UserControl
	{

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AnswerRingingWithVideo_Click(object sender, EventArgs e)
		{
			if (!TryBeginClickGuard(500)) {
				return;
			}
			// Collect first, answer second: the answer loop runs over this copy, so only calls
			// ringing at the moment of the click are answered.
			Dictionary<string, AppCallInfo> ringingCalls = new Dictionary<string, AppCallInfo>();
			foreach (KeyValuePair<string, AppCallInfo> entry in allCalls) {
				if (entry.Value.currState.IsRinging) {
					ringingCalls.Add(entry.Key, entry.Value);
				}
			}
			foreach(KeyValuePair<string, AppCallInfo> call in ringingCalls) {
				appCenter.answerCall(call.Value, true);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AnswerRinging_Click(object sender, EventArgs e)
		{
			if (!TryBeginClickGuard(500)) {
				return;
			}
			Dictionary<string, AppCallInfo> ringingCalls = new Dictionary<string, AppCallInfo>();
			foreach (KeyValuePair<string, AppCallInfo> entry in allCalls) {
				if (entry.Value.currState.IsRinging) {
					ringingCalls.Add(entry.Key, entry.Value);
				}
			}
			foreach(KeyValuePair<string, AppCallInfo> call in ringingCalls) {
				// The second argument is false here and true in the video handler; otherwise the
				// two handlers are the same.
				appCenter.answerCall(call.Value, false);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallContactAudio_Click(object sender, EventArgs e)
		{
			if (!TryBeginClickGuard(500)) {
				return;
			}
			// If any link in this chain is null, nothing is dialled, but the click guard has still
			// been claimed for 500 ms.
			if (globalAccess != null && lastCall != null && lastCall.contact != null) {
				globalAccess.vgaCallContactAudio(lastCall.contact, false);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool TryBeginClickGuard(int interval = 500)
		{
			// Only the check-and-set is locked. The second of two clicks within the interval, for
			// example at 0 ms and 200 ms, gets false until the tick clears the flag.
			lock(this) {
				if (clickGuardActive) {
					return false;
				}
				clickGuardActive = true;
			}
			clickGuardTimer.Interval = interval;
			clickGuardTimer.Start();
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ClickGuardTimer_Tick(object sender, EventArgs e)
		{
			// Stopping the timer makes the guard fire once per claim; the next accepted click
			// restarts it.
			clickGuardActive = false;
			clickGuardTimer.Stop();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void ForwardToHost(string text, bool flag)
		{
			host.TakeText(text, flag);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dialpad_KeyPressed(object sender, SipPhone.Common.Delegates.DialpadEventArgs e)
		{
			// Only single-character input is sent; empty or longer strings are ignored. With no
			// connected calls, nothing is sent.
			if (e.StrNumber.Length != 1) {
				return;
			}
			char digit = e.StrNumber[0];
			foreach (KeyValuePair<string, AppCallInfo> entry in connectedCalls) {
				appCenter.sendDTMF(entry.Value.call_id, digit);
			}
		}

		/// <summary>
		/// The body is empty and base.OnPaint is not called, so the control's Paint event is not
		/// raised from here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void HoldActiveCalls()
		{
			Dictionary<string, AppCallInfo> activeCalls = new Dictionary<string, AppCallInfo>();
			foreach (KeyValuePair<string, AppCallInfo> entry in connectedCalls) {
				activeCalls.Add(entry.Key, entry.Value);
			}
			foreach(KeyValuePair<string, AppCallInfo> call in activeCalls) {
				// Holds by dictionary key, whereas the DTMF handler passes the entry's call_id.
				appCenter.CallHold(call.Key);
			}
		}

		private static int LayoutMargin = 8;
		private static int LayoutButtonWidth = 41;
		private static int LayoutPanelWidth = 180;
		/// <summary>
		/// Evaluates to 123; LayoutRowHeight is 85.
		/// </summary>
		private static int LayoutPanelHeight = 134 - 6 - 5;
		private static int LayoutRowHeight = 167 - 80 - 2;
		private static int LayoutRowHeightAlt = LayoutRowHeight;
		private static int LayoutSpacingSmall = 0 + 1;
		private static int LayoutSpacing = 0 + 5;
		private static int LayoutPadding = 0 + 5;
		/// <summary>
		/// Evaluates to 3 (2 + 5 - 4). Static initializers run in textual order, so LayoutPadding
		/// must stay declared above this line.
		/// </summary>
		private static int LayoutOffset = 2 + LayoutPadding - 4;
		/// <summary>
		/// Fixed after construction: it pairs a button kind with its enabled state and its
		/// position.
		/// </summary>
		private class ButtonEntry
		{
			private bool enabled;
			private GUI_MainCallView.CallButtonKind kind;
			private int order;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ButtonEntry(bool isEnabled, GUI_MainCallView.CallButtonKind buttonKind, int position)
			{
				enabled = isEnabled;
				kind = buttonKind;
				order = position;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public bool GetEnabled()
			{
				return enabled;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public GUI_MainCallView.CallButtonKind GetKind()
			{
				return kind;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public int GetOrder()
			{
				return order;
			}

		}

	}

	/// <summary>
	/// Carries which active-call button was used and the id of the call it targets.
	/// </summary>
	internal class ActiveCallButtonEventArgs : EventArgs
	{
		public SipPhone.VippieII.Callpad.EActiveCallButtons Button;
		public string CallId;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ActiveCallButtonEventArgs(SipPhone.VippieII.Callpad.EActiveCallButtons button, string callId)
		{
			Button = button;
			CallId = callId;
		}

	}

}
