/*
 * Issues web API requests for the signed-in user (image download, password change, feedback,
 * contact search and balance) and handles their replies, routes history items to the call or
 * voicemail lists, and runs the splash and login windows on their own message loops. Each request
 * builds a new WebSynch and a request object, registers result handlers and queues it with
 * addRequest. The internal handlers act on a reply only when ResCode is 200. ShowLoginForm blocks
 * until the login window closes and then clears the shared appState flags.
 */
namespace SipPhone.VippieII.MainWindow
{
	using System;
	using System.Windows.Forms;
	using System.Management;
	using System.Threading;
	using System.Diagnostics;
	using System.Globalization;
	using System.Security.Principal;
	using System.Text.RegularExpressions;
	using System.Reflection;
	using System.Web;
	
	
	using DevExpress.XtraBars;
    using DevExpress.Skins;
	using DevExpress.LookAndFeel;

    using DevExpress.XtraEditors;

    using SipEngine;
    using Skins;

    using SipPhone.App;
    using SipPhone.App.Interfaces;
    using SipPhone.CommApp.WebApiClient;
    using SipPhone.VippieII.Common;

    internal partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, SipPhone.App.Interfaces.IViewAccountBalance, SipPhone.App.Interfaces.IViewOtherNotifications, SipPhone.App.Interfaces.IViewContact, SipPhone.App.Interfaces.IViewConnectVideo,
    SipPhone.App.Interfaces.IViewPresence, SipPhone.App.Interfaces.IViewAppStatus, SipPhone.App.Interfaces.IViewCallState, SipPhone.VippieII.Common.IVippieIIGlobalAccess, SipPhone.App.Interfaces.IViewCloseAppNotify, SipPhone.Common.Interfaces.IPlaceholder,
    SipPhone.VippieII.Common.IWindowCenterer, SipPhone.App.Interfaces.IViewHistory, SipPhone.Common.Interfaces.IGlobalAccess, SipPhone.App.Interfaces.IViewChatMessage,
    Vippie.MainWindow.Panels.ISettingsPresenter
    {
        // this class represents the app managing main window

        public void onImageDownloaded(WebApiDataImageDownload p_response)
        {
            // Acts only on a 200 reply that carries a message: the downloaded file path becomes
            // the message's PathThumb, and then the chat display, its detail view and the message
            // list are updated with that same message.
            if (p_response.ResCode == 200 && p_response.getMessage() != null)
            {
                p_response.getMessage().PathThumb = p_response.getPath();
                chatDisplay.itemAddOrUpdate(p_response.getMessage());
                chatDisplay.itemEditDetails.updateThisView();
                updateChatMessagesList(p_response.getMessage());
            }
        }

        /// <summary>
        /// p_X and p_Y are passed through to the request unchanged; p_name and the message's AttID
        /// identify the attachment to fetch.
        /// </summary>
        public void downloadImageWebApi(string p_name, SipPhone.Common.Chat.ChatMessage p_MessageItem, int p_X, int p_Y)
        {
            WebSynch rqst = new WebSynch();
            WebApiDataImageDownload request = new WebApiDataImageDownload(appCenter.getUsername(), appCenter.getUsername(), appCenter.getData(), p_MessageItem, p_MessageItem.AttID, p_name, false, p_X, p_Y);
            // Only the internal onImageDownloaded handler is registered, with no outer delegate or
            // calling control.
            request.setResultHandlers(onImageDownloaded, this, null, null);
            rqst.addRequest(request);
        }

        /// <summary>
        /// Renew password in app config
        /// </summary>
        protected void onPasswordUpdated(WebApiDataPassword p_response)
        {
            // The stored password changes only on a 200 reply; on any other code userData keeps
            // the old one, so the next change request still sends a password the server accepts.
            if (p_response.ResCode == 200)
            {
                // Writes the new password to memory first, and then UpdateUserDbData persists the
                // whole userData record.
                appCenter.userData.AppPassword = p_response.getNewPassword();
                appCenter.UpdateUserDbData(appCenter.userData);
            }
        }


        public void changePassword(string p_newPassword, Action<WebApiDataPassword> outerDelegate, Control caller)
        {
            WebSynch rqst = new WebSynch();
            // Sends the currently stored AppPassword together with the new one, so userData must
            // hold the current password when this is called.
            WebApiDataPassword request = new WebApiDataPassword(appCenter.getUsername(), appCenter.getUsername(), appCenter.getData(), appCenter.userData.AppPassword, p_newPassword);
            // Registers both the internal onPasswordUpdated handler and the caller's outerDelegate
            // and control, so the app config and the calling UI each receive the reply.
            request.setResultHandlers(onPasswordUpdated, this, outerDelegate, caller);
            rqst.addRequest(request);
        }

        public void sendFeedback(string feedback, Action<WebApiDataFeedback> outerDelegate, Control caller)
        {
            WebSynch rqst = new WebSynch();
            WebApiDataFeedback request = new WebApiDataFeedback(appCenter.getUsername(), appCenter.getUsername(), appCenter.getData(), feedback);
            // No internal handler is set, so the feedback reply reaches only the caller's
            // outerDelegate.
            request.setResultHandlers(null, this, outerDelegate, caller);
            rqst.addRequest(request);
        }

        /// <summary>
        /// Picks a search type from the text: "pn" for digit-only numbers, "em" for email
        /// addresses, "q" for everything else. A null p_textfromUI throws on the first Replace.
        /// </summary>
        public void searchContacts(string p_textfromUI, Action<WebApiDataSearch> outerDelegate, Control caller)
        {
            bool need_rqst = false;
            string searchType = "";

            // Spaces and hyphens are stripped before NumberUtils.cleanNumber and before
            // classification, so "555-012" is tested as "555012".
            p_textfromUI = p_textfromUI.Replace(" ", "");
            p_textfromUI = p_textfromUI.Replace("-", "");

            p_textfromUI = NumberUtils.cleanNumber(p_textfromUI);

            // A phone search needs at least three digits and no leading zero. "123" becomes "pn",
            // while "12" and "0123" fall through to the later checks.
            if (p_textfromUI.Length > 2 && Regex.IsMatch(p_textfromUI, "^[1-9][0-9]*$"))
            {
                need_rqst = true;
                searchType = "pn";
            }

            if (!need_rqst && Regex.IsMatch(p_textfromUI, "^[_A-Za-z0-9-\\+]+(\\.[_A-Za-z0-9-]+)*@[A-Za-z0-9-]+(\\.[A-Za-z0-9]+)*(\\.[A-Za-z]{2,})$"))
            {
                searchType = "em";
                need_rqst = true;
            }

            if (!need_rqst)
            {
                // The fallback "q" also covers empty text, so a request is sent in every case.
                searchType = "q";
            }

            WebSynch rqst = new WebSynch();
            WebApiDataSearch request = new WebApiDataSearch(appCenter.getUsername(), appCenter.getUsername(), appCenter.getData(), searchType, p_textfromUI);
            // Neither an internal handler nor the form is registered; results go only to
            // outerDelegate with the caller control.
            request.setResultHandlers(null, null, outerDelegate, caller);
            rqst.addRequest(request);
        }
        
        /// <summary>
        /// Renew user balance
        /// </summary>
        public void onBalanceReceived(WebApiDataBalance p_response)
        {
            // Ignores replies that are not 200 or carry no balance, so the displayed balance keeps
            // its previous value.
            if (p_response.ResCode == 200 && p_response.getBalance() != null)
            {
                NumberFormatInfo formatInfo = new NumberFormatInfo();
                // A fixed "." decimal separator makes the shown balance independent of the current
                // culture's number settings.
                formatInfo.NumberDecimalSeparator = ".";
                formatInfo.NumberGroupSeparator = " ";
                formatInfo.NumberGroupSizes = new int[] { 3 };
                accountBalanceChangedAction(p_response.getBalance().bv.ToString(formatInfo));
            }
        }

        public void getBalance()
        {
            WebSynch rqst = new WebSynch();
            WebApiDataBalance request = new WebApiDataBalance(appCenter.getUsername(), appCenter.getUsername(), appCenter.getData());
            // Uses the two-argument overload: onBalanceReceived with this form, and no outer
            // delegate or caller.
            request.setResultHandlers(onBalanceReceived, this);
            rqst.addRequest(request);
        }


        /// <summary>
        /// Call entries go to historyDisplay and voicemail entries go to voicemailDisplay. Other
        /// call types are not displayed. Only missed calls and new voicemails start indicators on
        /// the Recents menu.
        /// </summary>
        public void addHistoryItem(SipPhone.Common.History.HistoryDataItem p_hidata)
        {
            if (p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtCallDialed ||
                p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtCallMissed ||
                p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtCallNotAnswered ||
                p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtCallRecieved)
            {
                historyDisplay.itemAddOrUpdate(p_hidata);
                if (p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtCallMissed)
                {
                    // If Recents is not the current menu, indicator 0 and sub-indicator 1 both
                    // start. If Recents is open but sub-view 1 is not, only indicator 1 starts. If
                    // sub-view 1 is already showing, no indicator starts.
                    if (currentMenuSelection != SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents)
                    {
                        pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 0);
                        pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 1);
                    }
                    else
                    {
                        if (currentMenuSub != 1)
                        {
                            pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 1);
                        }
                    }
                }
            }
            if (p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtVoicemailNew ||
                p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtVoicemailOld ||
                p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtVoicemailUnheard)
            {
                voicemailDisplay.itemAddOrUpdate(p_hidata);
                if (p_hidata.CallType == SipPhone.Common.History.CallTypeE.CtVoicemailNew)
                {
                    // Same pattern as missed calls, using sub-indicator 2 for new voicemails.
                    if (currentMenuSelection != SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents)
                    {
                        pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 0);
                        pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 2);
                    }
                    else
                    {
                        if (currentMenuSub != 2)
                        {
                            pnlMainMenu.StartIndicator(SipPhone.VippieII.Menus.MainMenuSelectionEnum.mmsRecents, 2);
                        }
                    }
                }
            }
        }

        private void onHistoryItemSelected(SipPhone.Common.History.HistoryDataItem p_hidata)
        {
            // Re-invokes itself on the UI thread and returns. The body does nothing further on
            // either thread.
            if (this.InvokeRequired) { this.Invoke(new SipPhone.Common.UI.ItemSelectedCallback<SipPhone.Common.History.HistoryDataItem>(onHistoryItemSelected), new object[] { p_hidata }); return; }
           
        }

        private void onHistoryItemAdded(SipPhone.Common.History.HistoryDataItem p_hidata)
        {
            // Same UI-thread marshalling as onHistoryItemSelected, also with no further work.
            if (this.InvokeRequired) { this.Invoke(new SipPhone.Common.UI.ItemSelectedCallback<SipPhone.Common.History.HistoryDataItem>(onHistoryItemAdded), new object[] { p_hidata }); return; }

        }

        #region IViewHistory
        /// <summary>
        /// Explicit implementation that returns this main form as the interface's status form.
        /// </summary>
        Form SipPhone.App.Interfaces.IViewHistory.TheStatusForm
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// interface for call history
        /// UpdateHistory
        /// </summary>
        public void UpdateHistory(SipPhone.Common.History.HistoryDataItem p_hidata)
        {
            // The interface entry point forwards directly to addHistoryItem, so both paths share
            // the same routing and indicator logic.
            addHistoryItem(p_hidata);
        }

        #endregion

        #region IViewCloseAppNotify
        Form SipPhone.App.Interfaces.IViewCloseAppNotify.TheStatusForm
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// interface for close application
        /// AppCloseNotify
        /// </summary>
        public void AppCloseNotify()
        {
            // The close notification simply closes the main form through closeApplication.
            closeApplication();
        }

        public void closeApplication()
        {
            this.Close();
        }
        #endregion

        #region Privates
        /// <summary>
        /// Matches the ThreadExceptionEventHandler signature. It logs the exception as fatal and
        /// shows a generic error box, but neither rethrows nor ends the application.
        /// </summary>
        public void HandleUnhandledException(object s, ThreadExceptionEventArgs e)
        {
            SipPhone.Common.Logger.CommonLogger.Fatal(String.Format("MainForm, HandleUnhandledException called"), e.Exception);
            MessageBox.Show("An unexpected error has occurred.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Открыть окно сплэш-скрина в отдельном треде
        /// </summary>
        public void ShowSplashScreen()
        {
            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowSplashScreen(): started"), null);
            // splashForm receives the same appState object used by the login flow, so state
            // changes made elsewhere are visible to it.
            splashForm = new SipPhone.VippieII.MainWindow.SplashForm();
            splashForm.setLoginConditions(appState);
            splashForm.ShowInTaskbar = false;
            splashForm.BringToFront();
            // Application.Run starts a message loop and blocks this thread until the splash form
            // closes, and only then is splashForm cleared.
            Application.Run(splashForm);
            splashForm = null;
            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowSplashScreen(): finished"), null);
        }  

        public void ShowLoginForm()
        {
            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowLoginForm: started"), null);
            // Blocks the calling thread for 2500 ms before the login form is created.
            System.Threading.Thread.Sleep(2500);
            // The login form is positioned from the stored window centre in layoutSizes.
            _loginView = new SipPhone.VippieII.MainWindow.LoginForm(this, layoutSizes.WindowCenter.X, layoutSizes.WindowCenter.Y);

		// Skin registration and the look-and-feel assignment happen after the form is constructed
		// but before it is shown by Application.Run.
		DevExpress.Skins.SkinManager.EnableFormSkins();
        DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(ApplicationSkins).Assembly);
        DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign(lookAndFeel);

            _loginView.setLoginConditions(appState);

            // All callbacks must be set before Application.Run, because the login form reports
            // shown, close, login, update, register, move and cancel events only through them.
            _loginView.FormShownCallback = new Action(OnLoginFormShown);
            _loginView.CloseCallback = new System.Action(closeForm);
            _loginView.LoginCallback = new Action<string, string, bool, bool>(Login);
            _loginView.UpdateCallback = new System.Action(closeForUpdate);
            _loginView.RegisterCallback = new Action<string, string, string>(registerNewUser);
            _loginView.MovedCallback = new Action<object, int, int>(setNewCenter);
            _loginView.CancelLoginCallback = new Action(OnLoginCancelled);

            // IsLoginFormShown stays true for the whole time the login message loop runs.
            appState.IsLoginFormShown = true;

            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowLoginForm: loginForm showing"), null);
            // Blocks until the login form closes; everything below runs only afterwards.
            Application.Run(_loginView);
            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowLoginForm: loginForm finished"), null);

            // Once the form has closed, the listed appState flags, IsLoginFormShown and IsExiting
            // are set to false and ConditionState1 returns to lcsNot, so a later call starts from
            // the same state.
            _loginView = null;
            appState.Flag04=false;
            appState.Flag09=false;
            appState.Flag14=false;
            appState.Flag10=false;
            appState.IsLoginFormShown=false;
            appState.Flag08=false;
            appState.Flag03=false;
            appState.Flag11=false;
            appState.ConditionState1= SipPhone.VippieII.Common.LoginCnditionsStates.lcsNot ;
            appState.IsExiting =false;
            appState.Flag13 =false;
            appState.Flag12 =false;
            appState.Flag02 =false;
            appState.Flag16 =false;
            appState.Flag15 =false;



            SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowLoginForm: finished"), null);
        }

        public void ShowSkinnedMessageBox(string p_text, string p_caption, MessageBoxButtons p_buttons, MessageBoxIcon p_icon)
        {
            // Invoke is synchronous, so a caller on a worker thread waits until the user dismisses
            // the box.
            if (this.InvokeRequired) 
            {
                SipPhone.Common.Logger.CommonLogger.Debug(String.Format("MainForm, ShowSkinnedMessageBox(string, string, MessageBoxButtons, MessageBoxIcon): self invoking"), null);
                this.Invoke(new Action<string, string, MessageBoxButtons, MessageBoxIcon>(this.ShowSkinnedMessageBox), new object[] { p_text, p_caption, p_buttons, p_icon });
                return;
            }
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, ShowSkinnedMessageBox(string, string, MessageBoxButtons, MessageBoxIcon): showing with text: " + p_text + ", caption: " + p_caption, null);
            // With this form as the owner, the DevExpress box is modal to the main window. The
            // button the user picks is discarded.
            XtraMessageBox.Show(this, p_text, p_caption, p_buttons, p_icon);
        }
        #endregion
    }
}
