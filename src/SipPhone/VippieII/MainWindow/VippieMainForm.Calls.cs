/*
 * Handles the main form's show/hide requests and turns call-state events from the app layer into
 * updates of this form, its pop-ups and its embedded call view. The IViewCallState entry points
 * run a New, Changed or End action and then clear appCenter.threadedProcessing. Those actions
 * share ciTable, keyed by call_id, which holds one AppCallInfo per ordinary call. Calls whose name
 * starts with the voicemail prefix, or whose id is in localVoicemailCiTable, go to voicemail
 * handling instead. While mainCallView has no window handle, view updates are sent back to
 * appCenter through CallStateDelegateQueued. Once the view is ready, the call panel is shown and
 * the return-to-call control is re-evaluated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Resources;
using System.Web.UI;
using System.Management;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using SipPhone.Common.Interfaces;
using App = SipPhone.App;
using VippieII = SipPhone.VippieII;
using Logger = SipPhone.Common.Logger;

namespace SipPhone.VippieII.MainWindow
{
    #region class tMainForm
    internal partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, IViewHistory, IGlobalAccess, IViewChatMessage, SipPhone.VippieII.Common.IMainFormView
    {
        #region IViewAppStatus Implementation
        /// <summary>
        /// Repeated calls with the same value do nothing, because both branches are guarded by the
        /// isMainFormVisible field. The show branch undoes both the taskbar and the opacity changes
        /// made by the hide branch, and restores a minimized window to Normal before showing it.
        /// </summary>
        public void showMainForm(bool show)
        {
            Logger.CommonLogger.Debug("MainForm.IAppStatus, showMainForm(bool showMine): called with: " + show.ToString());
            if (show)
            {
                // The guard reads isMainFormVisible, not Form.Visible, so every path that shows or
                // hides the form through this method must keep the field in step.
                if (!isMainFormVisible)
                {
                    if (WindowState == System.Windows.Forms.FormWindowState.Minimized)
                        WindowState = System.Windows.Forms.FormWindowState.Normal;
                    ShowInTaskbar = true;
                    Opacity = 100.0;
                    Show();
                    isMainFormVisible = true;
                }
            }
            else
            {
                if (isMainFormVisible)
                {
                    ShowInTaskbar = false;
                    Hide();
                    Opacity = 0.0;
                    isMainFormVisible = false;
                }
            }
            Logger.CommonLogger.Debug("MainForm.IAppStatus, showMainForm(bool showMine): finished");
        }

        /// <summary>
        /// Both status interfaces expose this same form instance as their status form.
        /// </summary>
        System.Windows.Forms.Form IViewAppStatus.TheStatusForm
        {
            get { return this; }
        }

        /// <summary>
        /// Status changes are handed on unchanged to UpdateAppStatusInfoQueued.
        /// </summary>
        void IViewAppStatus.AppStatusChanged(App.DataTypes.IAppAccInfo ai)
        {
            UpdateAppStatusInfoQueued(ai);
        }
        #endregion

        #region IViewCallState Implementation
        System.Windows.Forms.Form IViewCallState.TheStatusForm
        {
            get { return this; }
        }
        /// <summary>
        /// Each call-state entry point runs its action on the calling thread and only afterwards
        /// sets appCenter.threadedProcessing to false.
        /// </summary>
        void IViewCallState.CallStateChanged(App.DataTypes.AppCallInfo newACI)
        {
            CallStateChangedAction(newACI);
            appCenter.threadedProcessing = false;
        }
        void IViewCallState.CallStateNewCall(App.DataTypes.AppCallInfo newACI)
        {
            CallStateNewCallAction(newACI);
            appCenter.threadedProcessing = false;
        }
        void IViewCallState.CallStateEndCall(App.DataTypes.AppCallInfo newACI)
        {
            CallStateEndCallAction(newACI);
            appCenter.threadedProcessing = false;
        }
        /// <summary>
        /// Has an empty body, so finalize-log events cause no change on this form.
        /// </summary>
        void IViewCallState.CallStateFinalizeLogCall(App.DataTypes.AppCallInfo newACI)
        {
        }
        void IViewCallState.CallsViewUpdate()
        {
            CallsViewUpdateAction();
            appCenter.threadedProcessing = false;
        }
        /// <summary>
        /// Always false for this form.
        /// </summary>
        bool IViewCallState.ForceNoInvoke
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Only writes two debug lines. The ref parameter is never assigned, so the caller's newACI
        /// is left as it was.
        /// </summary>
        public void UpdateCallStateInfo(ref App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, UpdateCallStateInfo(ref AppCallInfo newACI): called");
            Logger.CommonLogger.Debug("MainForm.ICallState, UpdateCallStateInfo(ref AppCallInfo newACI): finished");
        }

        /// <summary>
        /// A null info or an empty call_id exits at once. Voicemail events are diverted. An unknown
        /// id is either dropped or promoted to a new call. A known id has its stored entry merged
        /// and then drives the pop-up, view and return-to-call updates.
        /// </summary>
        private void CallStateChangedAction(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): called");
            if (newACI == null || string.IsNullOrEmpty(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): call info empty, exiting");
                return;
            }
            // IndexOf equal to zero means the name starts with the voicemail prefix. Such events,
            // and any event for a call the voicemail table tracks, go to voicemail handling before
            // ciTable is consulted, in all three call-state actions.
            if (newACI.name.IndexOf(VippieII.Properties.ConfigurationSettings.Default.VOICEMAIL_PREFIX) == 0 || localVoicemailCiTable.ContainsKey(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): Voicemail state detected");
                VoicemailStateNotify(newACI);
                return;
            }
            // At this point a voicemail id has already returned. For an id missing from ciTable,
            // an ended state is dropped so the call is not added just to be removed again. Any
            // other state is handled as a new call.
            if (!ciTable.ContainsKey(newACI.call_id) && !(localVoicemailCiTable.ContainsKey(newACI.call_id)))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): localCiTable has no call data");
                if (newACI.currState.IsEnded)
                {
                    Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): call is ended, exiting");
                    return;
                }
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): call is not ended, calling CallStateNewCallAction()");
                CallStateNewCallAction(newACI);
                return;
            }
            // The stored entry is updated in place with CopyTo, so the object held in ciTable
            // keeps its identity. The raw newACI is still what the later steps receive.
            App.DataTypes.AppCallInfo localACI = ciTable[newACI.call_id];
            newACI.CopyTo(ref localACI);
            // askCanVideo is read from the merged entry. The query itself is passed newACI.
            if (localACI.needAction.askCanVideo)
                CallStatePreCanVideoQuery(newACI);

            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): Call state detected");
            #region try-catch DebugLog
            // Each UI step sits in its own try block. A failure is logged as a warning and does
            // not stop the steps after it.
            try
            {
                PopUpCallStateChangedUpdate(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateChangedAction(AppCallInfo): error executing PopUpCallStateChangedUpdate(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                CallStateChangedMainView(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateChangedAction(AppCallInfo): error executing CallStateChangedMainView(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                UpdateCallStateInfo(ref newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateChangedAction(AppCallInfo): error executing UpdateCallStateInfo(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                // Runs last, after the pop-ups and the call view have seen the new state.
                showHideReturnToCall();
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateChangedAction(AppCallInfo): error executing showHideReturnToCall(newACI): ", ex);
            }
            #endregion
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedAction(AppCallInfo): finished");
        }


        /// <summary>
        /// The two methods hand off to each other in one direction each. Changed calls New only
        /// when the id is absent from ciTable, and New calls Changed only when it is present,
        /// so a single event makes at most one hop. It also means Add below never meets a duplicate
        /// key.
        /// </summary>
        private void CallStateNewCallAction(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo newACI): called");
            if (newACI == null || string.IsNullOrEmpty(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo newACI): call info empty, exiting");
                return;
            }
            if (newACI.name.IndexOf(VippieII.Properties.ConfigurationSettings.Default.VOICEMAIL_PREFIX) == 0 || localVoicemailCiTable.ContainsKey(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): Voicemail state detected");
                VoicemailStateNotify(newACI);
                return;
            }
            if (ciTable.ContainsKey(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo newACI): call info already in table, calling CallStatechangedAction");
                CallStateChangedAction(newACI);
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo newACI): exiting");
                return;
            }
            // The entry is added before any UI step runs. If a UI step fails, the call stays
            // tracked, and later events for this id take the merge path in CallStateChangedAction.
            ciTable.Add(newACI.call_id, newACI);

            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): Call state detected");
            #region try-catch DebugLog
            try
            {
                PopUpCallNewUpdate(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): error executing PopUpCallNewUpdate(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                CallStateChangedMainView(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): error executing CallStateChangedMainView(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                UpdateCallStateInfo(ref newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): error executing UpdateCallStateInfo(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                showHideReturnToCall();
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateNewCallAction(AppCallInfo): error executing showHideReturnToCall(newACI): ", ex);
            }
            #endregion
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateNewCallAction(AppCallInfo newACI): finished");
        }

        /// <summary>
        /// Order matters here. The pop-ups and call view are updated while the call is still in
        /// ciTable. The entry is then removed, and only after that is the return-to-call
        /// control re-evaluated.
        /// </summary>
        private void CallStateEndCallAction(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateEndCallAction(AppCallInfo newACI): called");
            // Unlike the other two actions, an empty info is logged here as a warning.
            if (newACI == null || string.IsNullOrEmpty(newACI.call_id))
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo newACI): call info empty, exiting");
                return;
            }
            if (newACI.name.IndexOf(VippieII.Properties.ConfigurationSettings.Default.VOICEMAIL_PREFIX) == 0 || localVoicemailCiTable.ContainsKey(newACI.call_id))
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): Voicemail state detected");
                VoicemailStateNotify(newACI);
                return;
            }
            // An end event for a call that is not tracked exits here. It causes no UI update and
            // no balance refresh.
            if (!ciTable.ContainsKey(newACI.call_id))
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo newACI): no info in localCiTable, exiting");
                return;
            }

            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): Call state detected");
            #region try-catch DebugLog
            try
            {
                PopUpCallEndUpdate(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): error executing PopUpCallEndUpdate(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                CallStateChangedMainView(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): error executing CallStateChangedMainView(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                // Runs after CallStateChangedMainView. When the view has no handle yet, both
                // methods requeue the same event through appCenter.
                CallEndedMainView(newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): error executing CallEndedMainView(newACI): ", ex);
            }
            #endregion
            #region try-catch DebugLog
            try
            {
                UpdateCallStateInfo(ref newACI);
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): error executing UpdateCallStateInfo(ref newACI): ", ex);
            }
            #endregion

            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateEndCallAction(AppCallInfo newACI): removing localCiTable call entry");
            // Removal happens whether or not the UI steps above threw.
            ciTable.Remove(newACI.call_id);

            #region try-catch DebugLog
            try
            {
                showHideReturnToCall();
            }
            catch (Exception ex)
            {
                Logger.CommonLogger.Warn("MainForm.ICallState, CallStateEndCallAction(AppCallInfo): error executing showHideReturnToCall(): ", ex);
            }
            #endregion
            // This balance refresh runs after every tracked, non-voicemail call end. It sits
            // outside any try block, so an exception here reaches the entry point before
            // threadedProcessing is cleared.
            sendAccountBalance_isDirty_Threaded(false);
            appCenter.sendUpdateAccountBalance();
            getBalance();
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateEndCallAction(AppCallInfo newACI): finished");
        }

        /// <summary>
        /// Can only show the call panel, never hide it. It acts only when the view reports a
        /// pending call action while it is hidden.
        /// </summary>
        private void CallsViewUpdateAction()
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallsViewUpdateAction(): called");
            if (mainCallView.HasCallAction() && !mainCallView.Visible)
            {
                showCallPanel();
            }
            Logger.CommonLogger.Debug("MainForm.ICallState, CallsViewUpdateAction(): finished");
        }

        /// <summary>
        /// Only an event flagged IsNew registers a voicemail id. For example, a first event whose
        /// name has the prefix but IsNew false finds no entry, gets null from TryGetValue and
        /// returns without playing anything.
        /// </summary>
        private void VoicemailStateNotify(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, VoicemailStateNotify(AppCallInfo): called");
            if (newACI.IsNew && !localVoicemailCiTable.ContainsKey(newACI.call_id))
                localVoicemailCiTable.Add(newACI.call_id, newACI);
            App.DataTypes.AppCallInfo localACI;
            localVoicemailCiTable.TryGetValue(newACI.call_id, out localACI);
            if (localACI == null)
                return;
            newACI.CopyTo(ref localACI);
            // Called on every tracked voicemail event with the merged entry, including the event
            // that ends the call.
            this.playDownloadedWAV(localACI);
            // The entry is dropped once its state is ended, so a later event with the same id must
            // again be IsNew to be tracked.
            if (localACI.currState.IsEnded)
            {
                if (localVoicemailCiTable.ContainsKey(localACI.call_id))
                    localVoicemailCiTable.Remove(newACI.call_id);
            }
            Logger.CommonLogger.Debug("MainForm.ICallState, VoicemailStateNotify(AppCallInfo): finished");
        }
        #region CallStateChangedUpdate
        /// <summary>
        /// Re-binds the existing mainCallView to this form without creating a new one, so
        /// mainCallView must already exist.
        /// </summary>
        private void initializeMainViewPages()
        {
            mainCallView.setParent(this);
            mainCallView.setGlobalAccess(this);
        }
        /// <summary>
        /// Any earlier call view is detached from its parent before it is disposed. The new view
        /// starts hidden and without a parent. showCallPanel later attaches it to pnlRight.
        /// </summary>
        private void initializeMainCallView()
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, initializeMainCallView(): called");
            if (mainCallView != null)
            {
                mainCallView.Parent = null;
                mainCallView.Dispose();
                mainCallView = null;
            }
            // The replacement starts with setParent and setGlobalAccess bound to this form, the
            // same as initializeMainViewPages, and initializeFields runs before the view is hidden
            // and docked.
            mainCallView = new GUI_MainCallView();
            mainCallView.setParent(this);
            mainCallView.setGlobalAccess(this);
            mainCallView.initializeFields();
            mainCallView.Visible = false;
            mainCallView.Parent = null;
            mainCallView.Dock = System.Windows.Forms.DockStyle.Fill;
            Logger.CommonLogger.Debug("MainForm.ICallState, initializeMainCallView(): finished");
        }
        /// <summary>
        /// Passes the query straight to the call view.
        /// </summary>
        private void CallStatePreCanVideoQuery(App.DataTypes.AppCallInfo newACI)
        {
            mainCallView.CallStatePreCanVideoQuery(newACI);
        }

        /// <summary>
        /// Pop-up manager calls follow the three event kinds: addCall for a new call, findCallEnded
        /// for an ended one and findCallStateChanged for a changed one.
        /// </summary>
        private void PopUpCallNewUpdate(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, popUpFormsManager.addCall(newACI): called");
            popUpFormsManager.addCall(newACI);
            Logger.CommonLogger.Debug("MainForm.ICallState, popUpFormsManager.addCall(newACI): finished");
        }

        private void PopUpCallEndUpdate(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, PopUpCallEndUpdate(AppCallInfo newACI): called");
            popUpFormsManager.findCallEnded(newACI);
            Logger.CommonLogger.Debug("MainForm.ICallState, PopUpCallEndUpdate(AppCallInfo newACI): finished");
        }

        private void PopUpCallStateChangedUpdate(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, PopUpCallStateChangedUpdate(AppCallInfo newACI): called");
            popUpFormsManager.findCallStateChanged(newACI);
            Logger.CommonLogger.Debug("MainForm.ICallState, PopUpCallStateChangedUpdate(AppCallInfo newACI): finished");
        }

        /// <summary>
        /// Only shows the call panel, and only when the view already contains the call. It never
        /// hides the panel.
        /// </summary>
        private void CallStateChangedMainView(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedMainView(AppCallInfo newACI): called");
            // Until the call view has a window handle, the event is requeued through appCenter
            // instead of touching the control. The caller still runs its remaining steps for this
            // event.
            if (!this.mainCallView.IsHandleCreated())
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedMainView(AppCallInfo newACI): rescheduling");
                appCenter.CallStateDelegateQueued(newACI);
                return;
            }

            // If the view does not contain this call, nothing changes on screen and the method
            // just logs and returns.
            if (mainCallView.contains(newACI))
            {
                if (!mainCallView.Visible)
                {
                    // An open tutorial is closed first through showTutor(0), so it is gone before
                    // the call panel appears.
                    if (tutorialVisible)
                    {
                        Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedMainView(AppCallInfo newACI): hiding tutor");
                        showTutor(0);
                    }
                    Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedMainView(AppCallInfo newACI): showCallPanel() calling");
                    showCallPanel();
                }
            }
            Logger.CommonLogger.Debug("MainForm.ICallState, CallStateChangedMainView(AppCallInfo newACI): finished");
        }

        /// <summary>
        /// Navigation switches to the call page before the view is made visible and parented.
        /// activeViewPage is set before showHideReturnToCall so that it sees the call page as
        /// current.
        /// </summary>
        private void showCallPanel()
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, showCallPanel(): called");
            lnkNavCall_clicked(true);
            mainCallView.Visible = true;
            mainCallView.Parent = pnlRight;
            mainCallView.showTransferTab();
            activeViewPage = EnumAppViewPage.eavpCall;
            showHideReturnToCall();
            Logger.CommonLogger.Debug("MainForm.ICallState, showCallPanel(): finished");
        }

        /// <summary>
        /// Navigates away only when the call page is the active one. mainCallView keeps its Visible
        /// and Parent values. The return-to-call control is re-evaluated in both cases.
        /// </summary>
        private void hideCallPanel()
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, hideCallPanel(): called");
            if (activeViewPage == EnumAppViewPage.eavpCall)
                lnkNavCall_clicked(false);
            showHideReturnToCall();
            Logger.CommonLogger.Debug("MainForm.ICallState, hideCallPanel(): finished");
        }

        /// <summary>
        /// Only re-evaluates the return-to-call control, and only for a call the view contains.
        /// CallStateEndCallAction runs showHideReturnToCall again once the call has left ciTable.
        /// </summary>
        private void CallEndedMainView(App.DataTypes.AppCallInfo newACI)
        {
            Logger.CommonLogger.Debug("MainForm.ICallState, CallEndedMainView(): called");
            if (!this.mainCallView.IsHandleCreated())
            {
                Logger.CommonLogger.Debug("MainForm.ICallState, CallEndedMainView(): rescheduling");
                appCenter.CallStateDelegateQueued(newACI);
                return;
            }
            // A call the view does not contain leaves the return-to-call control as it is here.
            if (mainCallView.contains(newACI))
            {
                showHideReturnToCall();
            }
            Logger.CommonLogger.Debug("MainForm.ICallState, CallEndedMainView(): finished");
        }
        #endregion
    }
    #endregion

}
