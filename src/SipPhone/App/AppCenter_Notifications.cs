/*
 * Connects AppCenter to its views and drains the engine's call-state queue. Views register through
 * the add and set methods: status views collect in a list, and every other kind takes a single
 * slot that each set replaces. Engine callbacks read the current slot into a local, skip it when
 * it is null, and hand the work to InvokeOnView, which runs it on the view form's thread.
 * Call-state requests and pending answer conditions are handled on one background thread that
 * dequeueCallStates starts on demand and ends when both queues are empty.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SipEngine;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;
using SipPhone.App.Interfaces;
using SipPhone.Common.CondReq;
using SipPhone.Common.Logger;

namespace SipPhone.App
{
    // The views that take AppCenter's events, the engine's callbacks handed on to them, and the call-state queue.
    public partial class AppCenter : IDisposable
    {
        private delegate bool EnumDesktopWindowsProc(IntPtr hWnd, IntPtr lParam);

        #region Listeners

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addAppStatusListener(IViewAppStatus newAppStatus)
        {
            // The Contains check keeps a view from being added twice, so each status change
            // reaches it once.
            if (!appStatusViews.Contains(newAppStatus))
                appStatusViews.Add(newAppStatus);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setOtherNotificationsListener(IViewOtherNotifications newOtherNotifications)
        {
            // Replaces any earlier listener. Setting null stops these notifications, because every
            // sender tests the slot for null.
            m_viewOtherNotifications = newOtherNotifications;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCloseAppNotifyListener(IViewCloseAppNotify newCloseAppNotify)
        {
            m_viewCloseAppNotify = newCloseAppNotify;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAccountBalanceListener(IViewAccountBalance newAccountBalance)
        {
            _viewAccountBalance = newAccountBalance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setContactListener(IViewContact newContact)
        {
            _viewContact = newContact;
        }

        /// <summary>
        /// Runs the handler on the thread of the view's form, waiting for it, when called from another thread.
        /// </summary>
        private static void InvokeOnView(Control viewForm, Action handler)
        {
            // Invoke blocks the calling thread until the handler has run on the form's thread.
            // With a null form, or when the caller is already on that thread, the handler runs
            // directly on the calling thread.
            if (viewForm != null && viewForm.InvokeRequired)
                viewForm.Invoke(handler);
            else
                handler();
        }

        #endregion

        #region Engine callbacks

        /// <summary>
        /// An account's registration changed: its slot takes the engine's state and the views are told.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void regStateNotify(PjsuaAccInfo accInfo)
        {
            CommonLogger.Debug("AppCente.Account, regStateNotify(PjsuaAccInfo accInfo): called for account " + accInfo.id);
            // An id outside the slot array is ignored, so a bad id from the engine raises no index
            // exception.
            if (accInfo.id < 0 || accInfo.id >= appAccInfo.Length)
                return;
            // The status is kept from before the copy, so loginChanged can report whether this
            // report changed it. For example, the same status reported twice gives false.
            pjsip_status_code previous = appAccInfo[accInfo.id].status;
            AppAccInfo.copyPjsuaAccInfo(accInfo, ref appAccInfo[accInfo.id]);
            appAccInfo[accInfo.id].loginChanged = previous != appAccInfo[accInfo.id].status;
            appStateNotify(accInfo.id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void appStateNotify(int acc_id)
        {
            IAppAccInfo accInfo = appAccInfo[acc_id];
            // ToArray takes a snapshot, so a view added while the handlers run cannot disturb the
            // loop.
            foreach (IViewAppStatus view in appStatusViews.ToArray())
                InvokeOnView(view.TheStatusForm, () => view.AppStatusChanged(accInfo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewAccountBalanceDelegate(string line)
        {
            CommonLogger.Debug("AppCente.Balance, NewAccountBalanceDelegate(String line): called");
            // The slot is read once into a local, so a concurrent set between the null test and
            // the call cannot swap or clear the view being used.
            IViewAccountBalance view = _viewAccountBalance;
            if (view != null)
                InvokeOnView(view.TheAccountBalanceForm, () => view.AccountBalanceChanged(line));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewContactEventAddDelegate(string line)
        {
            IViewContact view = _viewContact;
            if (view != null)
                InvokeOnView(view.TheContactForm, () => view.ContactChangedAdd(line));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewContactEventDelDelegate(string line)
        {
            IViewContact view = _viewContact;
            if (view != null)
                InvokeOnView(view.TheContactForm, () => view.ContactChangedDel(line));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseAppDelegateTHREAD()
        {
            CommonLogger.Debug("AppCente.App, CloseAppDelegateTHREAD(): called");
            IViewCloseAppNotify view = m_viewCloseAppNotify;
            if (view != null)
                InvokeOnView(view.TheStatusForm, view.AppCloseNotify);
        }

        /// <summary>
        /// Hands one of the engine's other events to the notifications view, if there is one.
        /// </summary>
        private void OtherNotification(Action<IViewOtherNotifications> handler)
        {
            // Each of the engine's other events below goes through here, so they share the null
            // test and the switch to the notify form's thread.
            IViewOtherNotifications view = m_viewOtherNotifications;
            if (view != null)
                InvokeOnView(view.TheNotifyForm, () => handler(view));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlertNotification()
        {
            OtherNotification(view => view.Alert());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AviAnswerEndedTHREAD(bool reinvite)
        {
            OtherNotification(view => view.AviAnswerEnded(reinvite));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MWIDelegateTHREAD(string line, string fromField)
        {
            OtherNotification(view => view.MWINotify(line, fromField));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlertDelegateTHREAD(string msg)
        {
            OtherNotification(view => view.OnAlertDeviceListChange(msg));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDTMFDelegateTHREAD(int pSessionId, int pInbandDtmfByte)
        {
            OtherNotification(view => view.OnForwardDTMF(pSessionId, pInbandDtmfByte));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WelcomeVideoListChangedNotify()
        {
            OtherNotification(view => view.WelcomeVideoListChanged());
        }

        /// <summary>
        /// The destination (server) a number is dialled through on the account, as the window's dial plan gives it;
        /// -1 when there is no dial plan or none fits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getDestIndex(int acc_id, string number)
        {
            IViewOtherNotifications view = m_viewOtherNotifications;
            // With no notifications view, -1 is returned without asking. Otherwise the view's
            // answer is passed back unchanged.
            return view == null ? -1 : view.GetDestIndex(acc_id, number);
        }

        #endregion

        #region Call-state queue

        /// <summary>
        /// Drains the call-state queue. Called with true, it makes sure the processing thread runs, which then calls
        /// it with false: the requests are handled there one after another, in the order they came, and after each
        /// the pending call conditions are tested. The thread ends when nothing is left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dequeueCallStates(bool startProcessingThread)
        {
            if (startProcessingThread)
            {
                lock (callStateQueue)
                {
                    // Under the lock, a second caller finds the thread already set and just
                    // returns, so at most one processing thread runs at a time.
                    if (processingThread == null)
                    {
                        // The new thread runs this same method with false, which takes the
                        // draining loop below.
                        processingThread = new Thread(() => dequeueCallStates(false));
                        processingThread.Name = "CALL_STATE_PROCESSING";
                        processingThread.IsBackground = true;
                        processingThread.Start();
                    }
                }
                return;
            }
            while (true)
            {
                CallStateQueueDef request;
                bool found = callStateQueue.TryDequeue(out request);
                if (found)
                {
                    try
                    {
                        // A failing request is logged and dropped, so the thread survives and the
                        // later requests and conditions are still handled.
                        processCallStateRequest(request);
                    }
                    catch (Exception ex)
                    {
                        CommonLogger.Warn("AppCente.CallState, call-state request " + request.ReqType + " failed", ex);
                    }
                }
                // Conditions are tested after every request and also on a pass that found none, so
                // a condition added with no call-state change is still tested once.
                testCallConditions();
                if (!found)
                {
                    // The exit test takes the lock that condition enqueuing and thread start also
                    // take. A condition enqueued before this test keeps the loop running, and one
                    // enqueued after finds processingThread null and starts a new thread.
                    // Conditions already moved to _callCondList do not keep the thread alive; they
                    // wait for the next start.
                    lock (callStateQueue)
                    {
                        if (callStateQueue.IsEmpty && _callCondQueue.Count == 0)
                        {
                            processingThread = null;
                            return;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void processCallStateRequest(CallStateQueueDef request)
        {
            // A request type not listed here is skipped without any notice.
            switch (request.ReqType)
            {
                case CallStateQueueReq.callChange:
                    CallStateDelegate(request.CallData);
                    break;
                case CallStateQueueReq.callUpdate:
                    CallNotifyUpdateAll();
                    break;
                case CallStateQueueReq.vidConnect:
                    ConnectVideoNotify(request.ConVidData);
                    break;
                case CallStateQueueReq.vidDisconnect:
                    StopVideoNotify(request.DisVidData);
                    break;
            }
        }

        /// <summary>
        /// Answers the call once every other confirmed call is on hold. The condition is tested on the processing
        /// thread, after each call-state change, until it is met or the call is gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCondition_AnswerCallWhenAllAreOnHold(string call_id, bool withVideo)
        {
            CallConditionDef condition = new CallConditionDef();
            condition.call_id = call_id;
            condition.withVideo = withVideo;
            // Enqueued under the same lock the exit test takes, so the thread cannot end between
            // this enqueue and the start below without seeing the condition.
            lock (callStateQueue)
            {
                _callCondQueue.Enqueue(condition);
            }
            dequeueCallStates(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void testCallConditions()
        {
            // Conditions move from the shared queue into _callCondList while the lock is held. The
            // tests below then run without the lock.
            lock (callStateQueue)
            {
                while (_callCondQueue.Count > 0)
                    _callCondList.Add(_callCondQueue.Dequeue());
            }
            // Iterating a copy lets entries be removed from the list inside the loop.
            foreach (CallConditionDef condition in _callCondList.ToArray())
            {
                AppCallInfo call;
                // A call no longer in CiTable drops its condition without being answered.
                if (!CiTable.TryGetValue(condition.call_id, out call))
                {
                    _callCondList.Remove(condition);
                }
                else if (CiTable.Values.All(other => other == call || !other.currState.IsConfirmed || other.currState.IsLocalHold))
                {
                    // The condition is removed before answering, so a later pass cannot answer the
                    // same call again.
                    _callCondList.Remove(condition);
                    answerCall(call, condition.withVideo);
                }
            }
        }

        #endregion
    }
}
