using System;
using System.Collections.Generic;
using System.Linq;
using SipPhone.App;
using SipPhone.App.Enums;
using SipPhone.Common;
using SipPhone.Common.History;
using SipPhone.App.DataTypes;
using SipPhone.Common.Interfaces;
using SipPhone.App.Interfaces;using System.Runtime.CompilerServices;
using SipPhone.Common.Enumerations;
using SipPhone.Common.Contacts;
using SipPhone.Common.Logger;
using SipEngine;
using System.Windows.Forms;

namespace SipPhone.App
{
    /// <summary>
    /// Represents the Application Center (that is, the ApplicationViewManager).
    /// </summary>
    public partial class AppCenter : IDisposable
    {
        //
        // VIDEO WINDOWs control
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopVideoDelegate(string call_id, List<IntPtr> vidList)
        {
            CommonLogger.Debug("AppCente.ConnectVideo, StopVideoDelegate(String call_id, List<IntPtr> vidList): called");
            DisconnectVideoData dcvd = new DisconnectVideoData();
            dcvd.call_id = call_id;
            dcvd.vidList = vidList;
            // Video stop requests go through the same queue as call changes, tagged vidDisconnect.
            this.callStateQueue.Enqueue(new CallStateQueueDef(CallStateQueueReq.vidDisconnect, dcvd));
            dequeueCallStates(true);
            CommonLogger.Debug("AppCente.ConnectVideo, StopVideoDelegate(String call_id, List<IntPtr> vidList): finished");
        }

        /**
         * This method executes the communication our app with Video Rendering code
         * It informs that the specified video window should be stopped/closed
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopVideoNotify(DisconnectVideoData dcvd)
        {
            // Ask forms to stop the video window
            foreach (IViewConnectVideo FormView in connectVideoViews)
            {
                EnumVidInterfaceType vidType = FormView.InterfaceType;
                // Only views for any interface or for calls are told to disconnect video. Views
                // without a video form are skipped.
                if ((vidType == EnumVidInterfaceType.vitAny) || (vidType == EnumVidInterfaceType.vitCall))
                {
                    if (FormView.TheVideoForm != null)
                    {
                        if (FormView.TheVideoForm.InvokeRequired)
                        {
                            // Invoke waits until the form's thread has disconnected the video.
                            FormView.TheVideoForm.Invoke(new Action<DisconnectVideoData>(FormView.DisconnectVideo), dcvd);
                        }
                        else
                        {
                            FormView.DisconnectVideo(dcvd);
                        }
                    }
                }
            }

            // If we have no call data, exit
            if (!this.callInfoTable.ContainsKey(dcvd.call_id))
            {
                CommonLogger.Debug("AppCente.ConnectVideo, StopVideoDelegate(String call_id, List<IntPtr> vidList): no call datga, exiting");
                return;
            }

            // Get call data
            AppCallInfo call_data;
            if(this.callInfoTable.ContainsKey(dcvd.call_id)) 
            { 
                call_data = this.callInfoTable[dcvd.call_id];
                DisconnectingVideo(ref call_data); 
            }
        }

        public Dictionary<string, AppCallInfo> CiTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the live dictionary, not a copy, so callers' changes affect call
                // tracking directly.
                return this.callInfoTable;
            }
        }

        /**
         * This method adds a new listener to the CallState methods.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addCallStateListener(IViewCallState newCallState)
        {
            // A listener already registered is not added again, so one listener is not notified
            // twice.
            if (!this.callStateViews.Contains(newCallState))
                this.callStateViews.Add(newCallState);
        }

        /// <summary>
        /// Each engine event yields a fresh AppCallInfo. The table entry changes only later,
        /// through updateCallTable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AppCallInfo createAppCallInfo(PjsuaCallInfo newPjsuaCallInfo)
        {
            AppCallInfo newACI = new AppCallInfo();
            AppCallInfo.copyAppCallInfo(newPjsuaCallInfo, ref newACI);
            return newACI;
        }

        /**
         * This method is used to report to us any Call State
         * changes that have occured.
         * In this method we'll call any registered Call State change handler
         * methods so they can act as needed.
         * This method is expected to be SYNCHRONOUS.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallStateDelegate(PjsuaCallInfo newPjsuaCallInfo)
        {
            CommonLogger.Debug("AppCente.CallState, CallStateDelegate(PjsuaCallInfo newPjsuaCallInfo): called");
            AppCallInfo newACI = createAppCallInfo(newPjsuaCallInfo);

            // The event is processed on the calling thread, not through the queue.
            CallStateDelegate(newACI);
        }

        /**
         * This method is used to report to us any Call State
         * changes that have occured.
         * In this method we'll call any registered Call State change handler
         * methods so they can act as needed.
         * We queue the call and act upin the dedicated thread
         * This method is expected to be synchronous.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallStateDelegateQueue(PjsuaCallInfo newPjsuaCallInfo)
        {
            CommonLogger.Debug("AppCente.CallState, CallStateDelegate(PjsuaCallInfo newPjsuaCallInfo): called");
            AppCallInfo newACI = createAppCallInfo(newPjsuaCallInfo);

            // The event is only queued here. The table is not touched on this thread.
            this.callStateQueue.Enqueue(new CallStateQueueDef(CallStateQueueReq.callChange, newACI));
            this.dequeueCallStates(true);
        }

        /**
         * This method is used to report to us any Call State
         * changes that have occured, but in QUEUDED formn
         * In this method we'll call any registered Call State change handler
         * methods so they can act as needed.
         * This method is expected to be Asynchronous.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallStateDelegate(Object newAciObj)
        {
            CommonLogger.Debug("AppCente.CallState, CallStateDelegate(Object): called ");

            // Get data
            AppCallInfo newACI = newAciObj as AppCallInfo;
            if (newACI == null)
            {
                CommonLogger.Debug("AppCente.CallState, CallStateDelegate(Object): called with wrong parameter type, exiting");
                return;
            }
            processCallState(newACI);
            CommonLogger.Debug("AppCente.CallState, CallStateDelegate(PjsuaCallInfo newPjsuaCallInfo): finished");
        }

        /**
         * This method is used to report to us any Call State
         * changes that have occured.
         * In this method we'll call any registered Call State change handler
         * methods so they can act as needed.
         * We queue the call and act upin the dedicated thread
         * This method is expected to be synchronous.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallStateDelegateQueued(Object newAciObj)
        {
            CommonLogger.Debug("AppCente.CallState, CallStateDelegate(PjsuaCallInfo newPjsuaCallInfo): called");
            // Get data
            AppCallInfo newACI = newAciObj as AppCallInfo;
            if (newACI == null)
            {
                CommonLogger.Debug("AppCente.CallState, CallStateDelegate(Object): called with wrong parameter type, exiting");
                return;
            }

            // Anything other than an AppCallInfo is rejected above, so only call changes reach the
            // queue.
            this.callStateQueue.Enqueue(new CallStateQueueDef(CallStateQueueReq.callChange, newACI));
            this.dequeueCallStates(true);
        }

        /// <summary>
        /// Applies one engine event to the table, acts on it, notifies views and drops the call
        /// once it has ended. The order matters, because removal must see the state that
        /// respondToState and callStateNotify left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void processCallState(AppCallInfo newACI)
        {
            if (updateCallTable(ref newACI))
            {
                try
                {
                    // Work on the table entry from now on
                    newACI = this.callInfoTable[newACI.call_id];

                    respondToState(ref newACI);

                    // Log call and notify screen if needed
                    callStateNotify(ref newACI);

                    // Wait for any threaded processing
                    while (this.threadedProcessing == true)
                        System.Threading.Thread.Sleep(5);

                    // Removal runs only after threadedProcessing has been cleared, so an ended
                    // call stays in the table until the work that loop waits on has finished.
                    removeEndedCall(ref newACI);
                }
                catch
                {
                    // Any exception while acting on the call ends it. The flag is reset so the
                    // wait loop in a later event cannot spin forever.
                    EndCall(newACI.call_id, newACI);
                    threadedProcessing = false;
                }
            }
            else
            {
                // Nothing was acted on, so the flag is reset here to keep a later event's wait
                // loop from blocking.
                threadedProcessing = false;
            }
        }

        /**
         * This method is used to report if any specified
         * call exists or not. This method is SYNCHRONOUS.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool callExistsDelegate(string CallID)
        {
            CommonLogger.Debug("AppCente.CallState, callExistsDelegate(String CallID): called & finished");
            return this.callInfoTable.ContainsKey(CallID);
        }

        /**
         * This method is used to report if any specified
         * call is part of conference. This method is SYNCHRONOUS
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool callIsInConference(string CallID)
        {
            CommonLogger.Debug("AppCente.CallState, callIsInConference(String CallID): called & finished");
            return this.conf_call_ids.Contains(CallID);
        }

        /// <summary>
        /// Each action flag is cleared only when its step completes, so unfinished actions are
        /// tried again on the next event for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void respondToState(ref AppCallInfo newACI)
        {
            // HANDLE REJECT
            if (newACI.needAction.reject)
            {
                // A rejected call ends here, and no other pending action runs for this event.
                this.EndCall(newACI.call_id, null);
                return;
            }

            // HANDLE CONFERENCE
            if (newACI.needAction.addToConference)
            {
                // The join waits for the call to be confirmed. Until then addToConference stays
                // set and is tried again on a later event. Clearing holdOthersIfRequired stops the
                // new member from later putting the other calls on hold.
                if (newACI.currState.IsConfirmed == true)
                {
                    newACI.needAction.addToConference = false;
                    newACI.needAction.holdOthersIfRequired = false;
                    ConfAddAllActive(false);
                }
            }
            // HANDLE HOLD
            else if (newACI.needAction.holdOthersIfRequired)
            {
                // A call that is in the conference holds nobody. The flag stays set and is checked
                // again on the next event.
                if (!callIsInConference(newACI.call_id))
                {
                    HoldAllButOne(newACI.call_id);
                    newACI.needAction.holdOthersIfRequired = false;
                }
            }

            // HOLD this caller
            if (newACI.needAction.doHold == true)
            {
                NoticeHold(newACI.call_id);
                newACI.needAction.doHold = false;
            }

            // AUDIO: answer
            if (newACI.needAction.answerRinging == true)
            {
                // answerRinging is cleared only when the result equals PJ_SUCCESS, so any other
                // result leaves the answer to be tried again on the next event.
                if (sipEngine.AnswerRinging(newACI.id) == PJ_SUCCESS)
                {
                    newACI.needAction.answerRinging = false;
                }
            }

            // AUDIO: connect
            if (newACI.needAction.connectAudio == true)
            {
                // Audio is never connected for a call that is ending or ended. The flag then stays
                // set until the call leaves the table.
                if(!newACI.currState.IsEndingNow && !newACI.currState.IsEnded)
                {
                if (sipEngine.ConnectCall(newACI.id, 0, newACI.currState.IsIncoming) == PJ_SUCCESS)
                    newACI.needAction.connectAudio = false;
                }
            }

            // AUDIO: disconnect
            if (newACI.needAction.disconnectAudio == true)
            {
                // Don't do anything. Audio is disconnected when call ends.
                newACI.needAction.disconnectAudio = false;
                // Only the state flag changes. No engine call is made for an audio disconnect.
                newACI.currState.IsActiveAudio = false;
            }

            // VIDEO: connect
            if (newACI.needAction.connectVideo == true)
            {
                // The same end guard applies as for audio. The flag is cleared before the engine
                // call and set again only if InitVideoWindow gives another result, so that case is
                // retried on the next event.
                if (!newACI.currState.IsEndingNow && !newACI.currState.IsEnded)
                {
                    // In any case, we set this variable to false
                    newACI.needAction.connectVideo = false;

                    // we call into the SIP code to setup the video ...
                    if (sipEngine.InitVideoWindow(newACI.id, newACI.currState.IsIncoming) != PJ_SUCCESS)
                    {
                        // if something goes wrong, let's try again
                        newACI.needAction.connectVideo = true;
                    }
                    else
                    {
                        newACI.currState.IsActiveVideo = true;
                    }
                }
            }

            // VIDEO: disconnect
            if (newACI.needAction.disconnectVideo == true)
            {
                // In any case, we set this variable to false
                newACI.needAction.disconnectVideo = false;
                // we call into the SIP code to stop the video ...
                if (sipEngine.StopVideo(newACI.id, newACI.call_id, newACI.currState.IsEnded) != PJ_SUCCESS)
                {
                    // if something goes wrong, let's try again
                    newACI.needAction.disconnectVideo = true;
                }
            }
        }

        /**
         * Returns a text describing the specified call state.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getCallStateText(pjsip_inv_state newCallState)
        {
            switch (newCallState)
            {
                case pjsip_inv_state.PJSIP_INV_STATE_CALLING:
                    return "Calling";
                case pjsip_inv_state.PJSIP_INV_STATE_INCOMING:
                    return "Incomming";
                case pjsip_inv_state.PJSIP_INV_STATE_EARLY:
                    return "Early";
                case pjsip_inv_state.PJSIP_INV_STATE_CONNECTING:
                    return "Connecting";
                case pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED:
                    return "Confirmed";
                case pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED:
                    return "Disconnected";
                // Any state not listed reads as "No call".
                default:                    
                    return "No call";
            }
        }

        /**
         * This method provides Contact instances to the calling object.
         * It will first look into the history and the contacts, and if it
         * finds the proper Contact instance, it'll return it.
         * If it doesn't find any Contact instances, it'll return a "dummy" Contact based
         * on MSISDN.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Contact getCallInitiationContact(ContactExtractor ce)
        {
            // 0 - Make sure it's not already factored in
            Contact contactFound = null;
            // Lookup order is: a contact stored in advance for this Ident, then history, then
            // contacts, then a contact whose id equals Ident, then a new placeholder. A stored
            // contact is used once and removed, so later calls from the same Ident go through the
            // normal lookup.
            if (this.mdict_CallContactTable.ContainsKey(ce.Ident))
            {
                contactFound = this.mdict_CallContactTable[ce.Ident];
                this.mdict_CallContactTable.Remove(ce.Ident);
            }

            // 1 - Get first in HISTORY any matching for interlocutor MSISDN or SIP
            if (contactFound == null && historyEngine != null && (historyEngine as IContactFinder) != null)
            {
                IContactFinder contactFinder = historyEngine as IContactFinder;
                if (ce.IsInt)
                    contactFound = contactFinder.getContactByInt(ce.Ident, false, "");
                else
                    contactFound = contactFinder.getContactBySip(ce.Ident, false, "");
            }

            // 2 - Get first in CONTACtS any matching for interlocutor MSISDN or SIP
            if (contactFound == null && contactsEngine != null && (contactsEngine as IContactFinder) != null)
            {
                IContactFinder contactFinder = contactsEngine as IContactFinder;
                if (ce.IsInt)
                    contactFound = contactFinder.getContactByInt(ce.Ident, false, "");
                else
                    contactFound = contactFinder.getContactBySip(ce.Ident, false, "");
            }

            // 3 - Look for contact with the SAME ID in contacts
            if ((contactFound == null) && (this.contactsEngine != null))
            {
                // Here Ident is matched as a contact id rather than as a number or SIP address.
                contactFound = this.contactsEngine.itemFindById(ce.Ident);
            }

            // 4 - If nothing found, create manually...
            if (contactFound == null)
            {
                contactFound = new Contact();
                contactFound.Unknown = true;
                contactFound.Username = ce.Username;
                // For example, Ident "1001" gives the Id "unknown1001".
                contactFound.Id = "unknown" + ce.Ident;
                contactFound.DisplayName = contactFound.Username;
                // A numeric Ident (IsInt) gets a "Home" Phone1 entry. Any other Ident gets a "Sip"
                // SipAddress entry.
                ContactItemPhone phone = new ContactItemPhone(contactFound.Id, ce.IsInt ? "Home" : "Sip", 0, ce.IsInt ? EnumPhoneType.Phone1 : EnumPhoneType.SipAddress, ce.Ident, true, !ce.IsInt, 0.00);
                contactFound.Phones.itemAdd(phone);
            }

            return contactFound;
        }

        /**
          * This method is used to report if any specified
          * call exists or not. This method is SYNCHRONOUS.
          **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CallExists(string call_id)
        {
            return this.callInfoTable.ContainsKey(call_id);
        }

        /**
         * Returns CallInfo data
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppCallInfo GetCallInfo(string call_id)
        {
            // Returns null for an unknown call_id.
            if (this.callInfoTable.ContainsKey(call_id))
                return this.callInfoTable[call_id];
            else
                return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppCallInfo GetFirstCallInfo()
        {
            // Throws InvalidOperationException when the table is empty.
            return this.callInfoTable.First().Value;
        }

#region Call State Management Functions

        /**
         * This method just checks if we're dealing with a new call or not.
         * If we don't have a certain record of it in the ACI dictionary, we'll
         * create it. Otherwise, just copy parameterized data to dictionary.
         * Returns true if the call needs any action.
         * THIS IS SYNCHRONOUS, though it favours threaded operation, so no locking
         * takes place.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool updateCallTable(ref AppCallInfo newACI)
        {
            if (!this.callInfoTable.ContainsKey(newACI.call_id))
            {
                // Only an event flagged IsNew creates a table entry. Any other event for an
                // unknown call_id is dropped, except a disconnect, which is only finalized in the
                // log. The lookup below then fails and false is returned.
                if(newACI.IsNew)
                {
                    // I-2 Find contact
                    Contact theOtherGuy = getCallInitiationContact(new ContactExtractor(newACI.remote_info));

                    // I-3 Attach to dictionary
                    newACI.contact = theOtherGuy;
                    this.callInfoTable.Add(newACI.call_id, newACI);
                }
                else if(newACI.state == pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED)
                {
                    CallNotify_FinalizeLogCall(ref newACI);
                }
            }

            AppCallInfo theTableACI;
            if (this.callInfoTable.TryGetValue(newACI.call_id, out theTableACI))
            {
                // The stored state is copied into the incoming record first, so flags kept in the
                // table carry over and calculateFromConn then updates them from this event's
                // connection data.
                theTableACI.currState.CopyTo(ref newACI.currState);
                // We always copy the contact back for the next steps
                newACI.contact = theTableACI.contact;

                // calculate flags to see if actions are Confirmed
                newACI.currState.calculateFromConn();

                // The stored record is overwritten only when getActions reports work to do. An
                // event that yields no action leaves the table entry as it was and makes the
                // caller skip all processing.
                if (newACI.needAction.getActions(ref theTableACI))
                {
                    // We always copy the ACI back to the table
                    newACI.CopyTo(ref theTableACI);

                    return true;
                }
            }

            return false;
        }

        /**
         * Removes the call from the call and conference tables once it has ended
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void removeEndedCall(ref AppCallInfo newACI)
        {
            // Remove on END
            if (newACI.currState.IsEnded == true)
            {
                // Pending actions are cleared so none is left on the record once it leaves the
                // table.
                newACI.needAction.ClearActions();
                this.callInfoTable.Remove(newACI.call_id);

                // Remove from conference dictionary if needed
                if (callIsInConference(newACI.call_id))
                    this.conf_call_ids.Remove(newACI.call_id);

                // HANDLE DIALOG TO ANSWER CAPS SCREEN
                AppCallInfo remaining_call = this.GetLastACI();
                // After the ended call is removed, the call returned by GetLastACI is taken off
                // local hold if it was held.
                if ((remaining_call != null) && remaining_call.currState.IsLocalHold)
                    CallUnHold(remaining_call.call_id);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotify_New(ref AppCallInfo newACI)
        {
            if (newACI.needAction.showPad == true)
            {
                foreach (IViewCallState FormView in this.callStateViews)
                {
                    if (FormView != null)
                    {
                        // Invoke blocks until the form's UI thread has run the handler, so
                        // listeners are notified one after another. ForceNoInvoke runs the handler
                        // on the current thread instead.
                        if(!FormView.ForceNoInvoke && FormView.TheStatusForm.InvokeRequired)
                            FormView.TheStatusForm.Invoke(new Action<AppCallInfo>(FormView.CallStateNewCall), newACI);
                        else
                            FormView.CallStateNewCall(newACI);
                    }
                }
            }
            // showPad is cleared whether or not any view was notified.
            newACI.needAction.showPad = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotify_End(ref AppCallInfo newACI)
        {
            if (newACI.needAction.hidePad == true)
            {
                foreach (IViewCallState FormView in this.callStateViews)
                {
                    if (FormView != null)
                    {
                        if (!FormView.ForceNoInvoke && FormView.TheStatusForm.InvokeRequired)
                            FormView.TheStatusForm.Invoke(new Action<AppCallInfo>(FormView.CallStateEndCall), newACI);
                        else
                            FormView.CallStateEndCall(newACI);
                    }
                }
            }
            // hidePad is cleared whether or not any view was notified.
            newACI.needAction.hidePad = false;
        }

        /*
         * Handles call entry registration and finalization
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotify_FinalizeLogCall(ref AppCallInfo newACI)
        {
            foreach (IViewCallState FormView in this.callStateViews)
            {
                if (FormView != null)
                {
                    if (!FormView.ForceNoInvoke && FormView.TheStatusForm.InvokeRequired)
                        FormView.TheStatusForm.Invoke(new Action<AppCallInfo>(FormView.CallStateFinalizeLogCall), newACI);
                    else
                        FormView.CallStateFinalizeLogCall(newACI);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotify_State(ref AppCallInfo newACI)
        {
            foreach (IViewCallState FormView in this.callStateViews)
            {
                if (FormView != null)
                {
                    if (!FormView.ForceNoInvoke && FormView.TheStatusForm.InvokeRequired)
                        FormView.TheStatusForm.Invoke(new Action<AppCallInfo>(FormView.CallStateChanged), newACI);
                    else
                        FormView.CallStateChanged(newACI);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotifyUpdateAll()
        {
            foreach (IViewCallState FormView in this.callStateViews)
            {
                if (!FormView.ForceNoInvoke && FormView.TheStatusForm.InvokeRequired)
                    FormView.TheStatusForm.Invoke(new Action(FormView.CallsViewUpdate));
                else
                    FormView.CallsViewUpdate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallNotifyUpdateAllQueued()
        {
            // A callUpdate request carries no call data.
            this.callStateQueue.Enqueue(new CallStateQueueDef(CallStateQueueReq.callUpdate));
            this.dequeueCallStates(true);
        }

        /**
         * Throws events to call state listeners.
         * Calls one if we're dealing with a new call, and another one if we're dealing with
         * a preexisting call.
         **/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void callStateNotify(ref AppCallInfo newACI)
        {
            if(newACI.IsNew)
                CallNotify_New(ref newACI);
            else if(newACI.currState.IsEnded && !newACI.currState.IsEndingNow)
            {
                // This branch is guarded by !IsEndingNow, so setting the flag first makes the
                // recording stop and CallNotify_End run at most once per call.
                newACI.currState.IsEndingNow = true;
                // The recording is destroyed only when stopping it returns true. The second
                // argument is false for a call that was in a conference.
                if (CallRecordStop(newACI.call_id, !newACI.currState.WasInConference))
                {
                    CallRecordDestroy(newACI.call_id);
                }
                CallNotify_End(ref newACI);
            }
            else
                CallNotify_State(ref newACI);

            // History is updated for every event, whichever branch ran above.
            updateHistoryCallState(ref newACI);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HaveActiveCalls()
        {
            AppCallInfo aci;

            foreach(var a in callInfoTable)
            {
                aci = a.Value;
                // Counts only a confirmed call held on neither side that has local video. A call
                // without video does not count.
                if(aci.currState.IsConfirmed && !aci.currState.IsLocalHold && !aci.currState.IsRemoteHold)
                {
                    if(aci.currState.HasLocalVideo)
                    {
                        return true;
                    }
                    else
                    {
                        Console.WriteLine("Active but no video");
                    }
                }
            }

            return false;
        }

        /**
         * This method iterates the call list, holding all calls, but the one specified.
         * @param ommitedID String
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HoldAllButOne(string ommitedID)
        {

            // Unconfirmed calls and calls already on local hold are left as they are.
            foreach (var k in this.callInfoTable)
            {
                // Si el actual no es el omitido y el actual está confirmado y NO está en hold ...
                if (!k.Key.Equals(ommitedID) && k.Value.currState.IsConfirmed && !k.Value.currState.IsLocalHold)
                {
                    this.CallHold(k.Value.call_id);
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchToCall(string callId)
        {
            // For a null or empty id, no call is held or unheld.
            if (string.IsNullOrEmpty(callId)) return;
            this.HoldAllButOne(callId);
            this.CallUnHold(callId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchToCall(string currentCall, string NextCall)
        {
            if (!string.IsNullOrEmpty(currentCall))
                this.CallHold(currentCall);
            else
            {
                // With no current call named, every call not on local hold is held, confirmed or
                // not, before the switch.
                foreach (var k in this.callInfoTable)
                    if (!k.Value.currState.IsLocalHold)
                        this.CallHold(k.Value.call_id);
            }
            SwitchToCall(NextCall);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchToNextCall(string currentCall)
        {
            // With fewer than two calls, or no current call named, nothing is switched.
            if (this.callInfoTable.Count < 2 || string.IsNullOrEmpty(currentCall))
                return;

            bool useNext = true;
            // currentCall must be a key in the table. Otherwise the indexer throws
            // KeyNotFoundException.
            var call_data = this.callInfoTable[currentCall];

            if (call_data.currState.IsConfirmed && !this.IsCallOnHold(currentCall))
            {
                this.CallHold(currentCall);
                // select next valid call
                foreach (var k in this.callInfoTable)
                {
                    // The call chosen is the entry that follows currentCall in the table's
                    // enumeration order, whatever its state.
                    if (k.Key == currentCall)
                        useNext = false;
                    else if (!useNext)
                    {
                        this.SwitchToCall(k.Key);
                        return;
                    }
                }
            }
            // This is reached when currentCall is not confirmed, is already on hold, or is the
            // last entry. It switches to the first entry, which can be currentCall itself.
            SwitchToCall(this.callInfoTable.First().Key);
        }

        /// <summary>
        /// Returns true only when currentCall is confirmed and not on hold and another confirmed
        /// call is on hold. A currentCall missing from the table throws KeyNotFoundException once
        /// two or more calls exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanSwitchCalls(string currentCall)
        {
            if (this.callInfoTable.Count < 2 || string.IsNullOrEmpty(currentCall))
                return false;

            var call_data = this.callInfoTable[currentCall];
            if (call_data.currState.IsConfirmed && !this.IsCallOnHold(currentCall))
            {
                // find successfull alternative call for switch
                foreach (var k in this.callInfoTable)
                {
                    if (k.Key != currentCall && k.Value.currState.IsConfirmed && this.IsCallOnHold(k.Key))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
#endregion // Call State management functions
    }

}
