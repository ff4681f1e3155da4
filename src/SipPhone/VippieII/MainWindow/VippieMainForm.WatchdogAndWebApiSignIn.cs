/*
 * Connects the main form to the video layer, watches active calls on a timer and runs the start-up
 * web API sign-in chain. Each IViewConnectVideo member hands its data to mainCallView and then
 * clears appCenter.threadedProcessing. Every 2.5 seconds the watchdog copies ciTable, keeps one
 * ExecutionLock per call key, calls reset on a lock when appCenter no longer reports that call,
 * and ends the call through HandleCallState when the lock's isTimeout returns false. Sign-in runs
 * as chained callbacks: hello, then balancing, then authorize. A hello or balancing failure sleeps
 * 2 seconds and resends the same request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraBars;
using System.Windows.Forms;
using SipPhone.App;
using SipPhone.Common;
using SipPhone.Common.Logger;
using SipPhone.Common.Enumerations;
using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using SipPhone.App.Enums;
using SipPhone.CommApp.WebApiClient;
using CC = SipPhone.VippieII.Properties.ConfigurationSettings;
using DevExpress.XtraBars.Ribbon;
using SipPhone.Common.Interfaces;
using SipPhone.App.DataTypes;
using SipPhone.VippieII.WebApi;
using DorveNex_Application.WebApi;
using SipPhone.LanmeniaII.UI;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IViewHistory, IViewChatMessage, IViewPresence, IViewCallState, IViewContact, IViewAccountBalance, IViewOtherNotifications, IViewCloseAppNotify
        , IViewAppStatus, IViewConnectVideo, IVippieIIGlobalAccess, IWindowCenterer, IPlaceholder, IGlobalAccess
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LocalCameraPreviewConfigChanged(IntPtr handle)
        {
        }

        #region IViewConnectVideo
            #region members
            /// <summary>
            /// Returns the form itself as the video host control, so video is placed in this window
            /// rather than in a separate one.
            /// </summary>
            Control IViewConnectVideo.TheVideoForm
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this; }
            }

            /// <summary>
            /// The call view runs first and threadedProcessing is cleared only after it returns, so
            /// an exception from mainCallView leaves the flag set. The three members that follow
            /// use the same order.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IViewConnectVideo.ConnectVideo(ConnectVideoData data)
            {
                CommonLogger.Debug("MainForm.IConnectVideo: ConnectVideo() Called");
                mainCallView.ConnectVideo(data);
                CommonLogger.Debug("MainForm.IConnectVideo: ConnectVideo() Finished");
                appCenter.threadedProcessing = false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IViewConnectVideo.DisconnectVideo(DisconnectVideoData data)
            {
                CommonLogger.Debug("MainForm.IConnectVideo: DisconnectVideo() Called");
                mainCallView.DisconnectVideo(data);
                CommonLogger.Debug("MainForm.IConnectVideo: DisconnectVideo() Finished");
                appCenter.threadedProcessing = false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IViewConnectVideo.LocalCameraPreviewConfigChanged(IntPtr handle)
            {
                CommonLogger.Debug("MainForm.IConnectVideo: LocalCameraPreviewConfigChanged() Called");
                mainCallView.LocalCameraPreviewConfigChanged(handle);
                CommonLogger.Debug("MainForm.IConnectVideo: LocalCameraPreviewConfigChanged() Finished");
                appCenter.threadedProcessing = false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            void IViewConnectVideo.LocalCameraPreviewInActiveCallChanged(IntPtr handle)
            {
                CommonLogger.Debug("MainForm.IConnectVideo: LocalCameraPreviewInActiveCallChanged() Called");
                mainCallView.LocalCameraPreviewInActiveCallChanged(handle);
                CommonLogger.Debug("MainForm.IConnectVideo: LocalCameraPreviewInActiveCallChanged() Finished");
                appCenter.threadedProcessing = false;
            }

            /// <summary>
            /// Always reports vitBoth, whatever the call or device state.
            /// </summary>
            EnumVidInterfaceType IViewConnectVideo.InterfaceType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return EnumVidInterfaceType.vitBoth; }
            }
            #endregion

            /// <summary>
            /// Creates a new WinForms timer on every call and ticks every 2500 ms. It pairs with
            /// StopWatchdogTimer, which disposes the timer and sets the field to null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StartWatchdogTimer()
            {
                CommonLogger.Debug("MainForm.CallsWatchdog: StartWatchdogTimer called");
                watchdogTimer = new System.Windows.Forms.Timer();
                watchdogTimer.Interval = 2500;
                watchdogTimer.Tick += new EventHandler(this.m_timer_Tick);
                watchdogTimer.Start();
            }

            /// <summary>
            /// Requires a prior StartWatchdogTimer, because Stop is called on the field without a
            /// null check and a null field throws NullReferenceException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StopWatchdogTimer()
            {
                CommonLogger.Debug("MainForm.CallsWatchdog: StopWatchdogTimer called");
                watchdogTimer.Stop();
                watchdogTimer.Dispose();
                watchdogTimer = null;
            }

            /// <summary>
            /// A WinForms timer normally raises Tick on the thread that created it. If the handler
            /// runs elsewhere, Invoke runs the check synchronously on the form's thread, so
            /// callsCheckAll always touches ciTable on the UI thread.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void m_timer_Tick(object sender, EventArgs e)
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new Action(this.callsCheckAll));
                    return;
                }
                this.callsCheckAll();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void callsCheckAll()
            {
                // Skips a tick while a check is still running, so HandleCallState cannot start a
                // nested pass over the same dictionaries.
                if (callsCheckRunning == true)
                    return;
                // With no calls nothing is checked, and locks left from earlier calls stay until a
                // later tick that has calls prunes them.
                if (ciTable.Count == 0)
                    return;
                callsCheckRunning = true;
                try
                {
                    // clone the calls collection into a local variable
                    Dictionary<string, AppCallInfo> callsCopy = new Dictionary<string, AppCallInfo>();
                    // The snapshot is what the later loops read, so the per-call lookups in this
                    // tick use a fixed set of calls.
                    foreach (KeyValuePair<string, AppCallInfo> kvpi in ciTable)
                    {
                        callsCopy.Add(kvpi.Key, kvpi.Value);
                    }
                    foreach (KeyValuePair<string, AppCallInfo> acpi in callsCopy)
                    {
                        // A lock is created only for a new key. Existing locks are kept, so their
                        // state builds up across ticks for the same call.
                        if (!callWatchdogLocks.ContainsKey(acpi.Key))
                        {
                            callWatchdogLocks.Add(acpi.Key, new ExecutionLock(acpi.Key));
                        }
                    }
                    List<string> locksToRemove = null;
                    // Keys are gathered first and removed afterwards, because removing entries
                    // from a Dictionary while enumerating it throws InvalidOperationException.
                    foreach (KeyValuePair<string, ExecutionLock> elkvpi in callWatchdogLocks)
                    {
                        if (!ciTable.ContainsKey(elkvpi.Key))
                        {
                            if (locksToRemove == null)
                            {
                                locksToRemove = new List<string>();
                            }
                            locksToRemove.Add(elkvpi.Key);
                        }
                    }
                    if (locksToRemove != null)
                    {
                        foreach (string keytoremove in locksToRemove)
                        {
                            callWatchdogLocks.Remove(keytoremove);
                        }
                    }
                    // look for the calls which do not exist in ciTable but which are in the calls list
                    foreach (KeyValuePair<string, AppCallInfo> acpi in callsCopy)
                    {
                        // Every call in callsCopy has a lock by now, because the loop above added
                        // one for each copied key. So indexing callWatchdogLocks here cannot miss.
                        if (appCenter.checkCallExists(acpi.Value.remote_info) == false)
                        {
                            callWatchdogLocks[acpi.Key].reset();
                            Console.WriteLine("Not existing call found in ciTable");
                        }
                    }
                    AppCallInfo aci;
                    foreach (KeyValuePair<string, ExecutionLock> elkvpi in callWatchdogLocks)
                    {
                        // The call is ended when isTimeout returns false, not when it returns
                        // true. The lock key came from the snapshot and survived pruning against
                        // ciTable, so the callsCopy lookup finds it in the same tick.
                        if (!elkvpi.Value.isTimeout())
                        {
                            aci = callsCopy[elkvpi.Key];
                            CommonLogger.Warn("MainForm.CallsWatchdog: callsCheckAll: Non existing call found, starting");
                            Console.WriteLine("Not existing call is beeing removed after " + elkvpi.Value.getMaxAttemptsCnt() + " tries");

                            // The call is forced to DISCONNECTED with IsEnded set before
                            // HandleCallState runs, so it takes the normal end-of-call path.
                            aci.state = pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
                            aci.currState.IsEnded = true;
                            HandleCallState(aci);

                            CommonLogger.Debug("MainForm.CallsWatchdog: callsCheckAll: Non existing call found, finished");
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any exception ends the rest of this tick's checks and is only logged.
                    // callsCheckRunning is still reset below, so the next tick runs again.
                    CommonLogger.Warn("MainForm.CallsWatchdog: callsCheckAll: error: ", exc);
                }
                callsCheckRunning = false;
            }


        #endregion



        #region WebAPI
        /// <summary>
        /// Copies the WEBAPI_* settings into static WebApiDataBase fields. Because the values are
        /// static, every WebApi request object built afterwards can see them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
            private void WebApiInitialize()
            {
                CommonLogger.Debug("MainForm.WeApi, WebApiInitialize: Called");
                string webApiSerwerTmp = CC.Default.WEBAPI_SERWER;
                // Adds a trailing slash, so a value ending in "api" becomes "api/" and a value
                // already ending in "/" is unchanged. An empty setting makes the index -1 and
                // throws IndexOutOfRangeException.
                if (webApiSerwerTmp[webApiSerwerTmp.Length - 1] != '/')
                {
                    webApiSerwerTmp += "/";
                }

                WebApiDataBase.serwerAddr = webApiSerwerTmp;
                WebApiDataBase.user = CC.Default.WEBAPI_USER;
                WebApiDataBase.password = CC.Default.WEBAPI_PASSWORD;

                WebApiDataBase.DEVICE_ID_HEADER = CC.Default.WEBAPI_DEVICE_ID_HEADER;
                WebApiDataBase.headerUserAgent = CC.Default.WEBAPI_USER_AGENT;
                WebApiDataBase.headerPlatform = CC.Default.WEBAPI_PLATFORM;
                CommonLogger.Debug("MainForm.WeApi, WebApiInitialize: Finished");
            }

            /// <summary>
            /// Uses the stored login credentials and account 0's username as the unique id, and
            /// sends the result to resAutorize. resBalancing calls this once the server list is
            /// ready.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void WebApiAutorize()
            {
                WebApiAuthorize(_loginUsername, _loginPassword, appCenter.getUsername(0), resAutorize);
            }

            /// <summary>
            /// Starts the sign-in chain. The WebSynch is created per request, and resHello is given
            /// as the result handler together with this form.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void WebApiHello()
            {           
                CommonLogger.Debug("MainForm.WeApi, WebApiHello: Called");
                WebSynch ws = new WebSynch();
                WebHello hello = new WebHello(appCenter.getUsername(0));
                hello.setResultHandlers(resHello, this, null, null);
                ws.addRequest(hello);
                CommonLogger.Debug("MainForm.WeApi, WebApiHello: Finished");

            }


            /// <summary>
            /// Uses a blocking Invoke when the caller is not on the login view's thread, so the
            /// view has switched before this method returns.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void loginFormSwitchView(ELoginViews view)
            {
                CommonLogger.Debug("MainForm.WeApi, lognFormSwitchView(UI.ELoginViews): Called");
                if (_loginView.InvokeRequired)
                {
                    _loginView.Invoke(new Action<ELoginViews>(_loginView.switchView), new object[] { view });
                }
                else
                {
                    _loginView.switchView(view);
                }
                CommonLogger.Debug("MainForm.WeApi, lognFormSwitchView(UI.ELoginViews): finished");
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void resHello(WebHello response)
            {
                CommonLogger.Debug("MainForm.WeApi, resHello(WebProgressData): Called");
                // Waits in 100 ms steps with no time limit until the login view exists, blocking
                // whichever thread delivered the response.
                while (_loginView == null)
                {
                    System.Threading.Thread.Sleep(100);
                }

                // Any status other than 200 waits 2 seconds and sends a fresh hello. The retries
                // have no count limit, and the else-if below is therefore always true when
                // reached.
                if (response.ResCode != 200)
                {
                    Thread.Sleep(2000);
                    CommonLogger.Debug("MainForm.WeApi, resHello(WebProgressData): code error, resending hello");
                    WebApiHello();
                    return;
                }
                else if (response.ResCode == 200)
                {
                    appState.okSettings = LoginCnditionsStates.lcsOK;
                    HData jObj = response.getHdata();
                    if (jObj != null)
                    {
                        // A true verCheck on the returned mv value sets updateRequestDone; false
                        // sets updateErrorRequestDone. Either way the login view is asked to
                        // reload its data from this form.
                        if (response.verCheck(jObj.mv) == true)
                        {
                            appState.updateRequestDone = true;
                            if (_loginView != null)
                            {
                                _loginView.getDataFromMainForm();
                            }
                            CommonLogger.Debug("MainForm.WeApi, resHello(WebProgressData): Update needed");
                        }
                        else
                        {
                            appState.updateErrorRequestDone = true;
                            if (_loginView != null)
                            {
                                _loginView.getDataFromMainForm();
                            }
                            CommonLogger.Error("MainForm.WeApi, resHello(WebProgressData): Update must");
                        }
                    }
                    // Balancing starts after any 200 response, including one with no HData and one
                    // that reports a required update.
                    WebApiBalancing();
                }
                CommonLogger.Debug("MainForm.WeApi, resHello(WebProgressData): Finished");
            }


            [MethodImpl(MethodImplOptions.NoInlining)]
            private void WebApiBalancing()
            {
                CommonLogger.Debug("MainForm.WeApi, WebApiBalancing(): Called");
                WebSynch ws = new WebSynch();
                WebApiDataBalancing wb = new WebApiDataBalancing(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0));
                wb.setResultHandlers(resBalancing, this, null, null);
                ws.addRequest(wb);
                CommonLogger.Debug("MainForm.WeApi, WebApiBalancing(): Finished");

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void resBalancing(WebApiDataBalancing response)
            {
                CommonLogger.Debug("MainForm.WeApi, resBalancing(WebProgressData): Called");
                // The server list is replaced only for a 200 response that carries a servers
                // collection. Otherwise serversByType keeps whatever it held before.
                if (response.ResCode == 200 && response.GetServers() != null && response.GetServers().servers != null)
                {
                    if (serversByType != null)
                    {
                        serversByType.Clear();
                    }

                    // Stores the TURN entry from the same response before the server list is
                    // split.
                    _offnetTurnServer = response.GetServers().turn;
                    CommonLogger.Debug("MainForm.WeApi, resBalancing(WebProgressData): Parsing servers");
                    List<BOneServer> onnetServers = new List<BOneServer>();
                    List<BOneServer> offnetServers = new List<BOneServer>();
                    for (int i = 0; i < response.GetServers().servers.Count; i++)
                    {
                        BOneServer server = response.GetServers().servers[i];
                        // Splits the servers by whether their prefix contains the INT_PREFIX
                        // setting. Matching servers go under key 1 and the rest under key 0.
                        if (server.prefix.Contains(CC.Default.INT_PREFIX))
                        {
                            offnetServers.Add(server);
                        }
                        else
                        {
                            onnetServers.Add(server);
                        }
                    }
                    // Clear runs just above, so Add does not meet an existing key 0 or 1.
                    serversByType.Add(0, onnetServers);
                    serversByType.Add(1, offnetServers);
                }

                // Authorization goes ahead whenever the dictionary exists, even after a failed
                // response that left an earlier list in place. Only a null dictionary leads to
                // another request 2 seconds later.
                if (serversByType != null)
                {
                    CommonLogger.Debug("MainForm.WebApi, resBalancing(WebProgressData): setting loginCond.Balancing to true");
                    appState.ballancingRequestDone = true;
                    WebApiAutorize();
                }
                else
                {
                    CommonLogger.Debug("MainForm.WeApi, resBalancing(WebProgressData): resending ballancing");
                    Thread.Sleep(2000);
                    WebApiBalancing();
                }
                CommonLogger.Debug("MainForm.WeApi, resBalancing(WebProgressData): Finished");
            }

            /// <summary>
            /// Builds a hexadecimal id from one new GUID and the current time. Each byte b adds a
            /// factor of b + 1, from 1 to 256. For example, bytes 1 and 2 give 2 × 3 = 6. The long
            /// product wraps on overflow in the default unchecked context.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string generateUniqueID()
            {
                CommonLogger.Debug("MainForm.WeApi, generateUniqueID(): Called");

                long guidProduct = 1;
                long ticks = -1;
                Guid guid = Guid.NewGuid();
                foreach (byte b in guid.ToByteArray())
                {
                    guidProduct *= b + 1;
                }
                // The loop repeats only while ticks is negative or reading the time threw.
                // DateTime.Now.Ticks is not negative, so it normally runs once.
                do
                {
                    try
                    {
                        ticks = DateTime.Now.Ticks;
                    }
                    catch { }
                }
                while (ticks < 0);
                CommonLogger.Debug("MainForm.WeApi, generateUniqueID(): finished");

                // The difference is formatted as lowercase hex. A negative result prints as its
                // 64-bit two's complement, 16 hex digits long.
                return String.Format("{0:x}", guidProduct - ticks);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void WebApiAuthorize(String login, String password, String uniqueId, Action<WebAuthorize> resDelegate)
            {
                CommonLogger.Debug("MainForm.WeApi, WebApiAuthorize(String, String, WebProgressDelegate): Called");

                WebSynch ws = new WebSynch();
                WebAuthorize wa = new WebAuthorize(uniqueId, login, password);
                // resDelegate and this form go in the third and fourth handler slots, whereas the
                // hello, balancing, contact and avatar requests in this file use the first two.
                wa.setResultHandlers(null, null, resDelegate, this);
                ws.addRequest(wa);
                CommonLogger.Debug("MainForm.WeApi, WebApiAuthorize(String, String, WebProgressDelegate): finished");
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadContactFromWebAPI(String groupId)
            {
                // Requests the contacts of one group for account 0, and
                // UpdateAllContactsFromWebAPI handles the response.
                CommonLogger.Debug("MainForm.WeApi, ReadContactFromWebAPI(String): Called");

                WebSynch ws = new WebSynch();
                // groupId is inserted unquoted, so the body is valid JSON only when it is a JSON
                // literal. For example, "42" gives {"id":42}.
                WebGetGroupContact gc = new WebGetGroupContact(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), "{\"id\":" + groupId + "}");
                gc.setResultHandlers(UpdateAllContactsFromWebAPI, this, null, null);
                ws.addRequest(gc);
                CommonLogger.Debug("MainForm.WeApi, ReadContactFromWebAPI(String): finished");

            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void CheckAvatars()
            {
                CommonLogger.Debug("MainForm.WeApi, CheckAvatars(): Called");

                // The date from findGlobalALC is the request's filter, and processAvatars receives
                // the avatars the server returns.
                DateTime filterDate = findGlobalALC();
                WebSynch ws = new WebSynch();
                WebGetAvatars ga = new WebGetAvatars(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), filterDate);
                ga.setResultHandlers(processAvatars, this, null, null);
                ws.addRequest(ga);
                CommonLogger.Debug("MainForm.WeApi, CheckAvatars(): finished");

            }

            #endregion
    }
}
