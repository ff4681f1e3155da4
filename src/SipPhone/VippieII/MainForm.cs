using System;

using System.Linq;

using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Management;

using System.Media;

using SipPhone.App.Interfaces;
using SipPhone.Common;
using SipPhone.VippieII.Common;
using SipPhone.LanmeniaII.Common;

using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.CommApp.WebApiClient;

using log4net;


namespace SipPhone.VippieII.MainWindow
{
  partial class VippieMainForm
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddTurnServersFromCommandLine()
    {

      // The first element is the executable path; it is scanned along with the real arguments and
      // only matches if it happens to contain a prefix.
      String[] args = Environment.GetCommandLineArgs();
      String turnServer = "";
      String turnServerPort = "";
      String turnRealm = "";
      String turnUsername = "";
      String turnPassword = "";
      foreach (String param in args)
      {
        String turnServerParamCut = "--T_SER:";

        // Matching is done on an upper-cased copy, but the value is cut from the original
        // argument, so the prefix must be at the start of the argument for the cut to line up with
        // the value.
        if (param.ToUpperInvariant().Contains(turnServerParamCut))
        {
          turnServer = param.Substring(turnServerParamCut.Length);
        }

        turnServerParamCut = "--T_PORT:";
        if (param.ToUpperInvariant().Contains(turnServerParamCut))
        {
          turnServerPort = param.Substring(turnServerParamCut.Length);
        }

        turnServerParamCut = "--T_REALM:";
        if (param.ToUpperInvariant().Contains(turnServerParamCut))
        {
          turnRealm = param.Substring(turnServerParamCut.Length);
        }

        turnServerParamCut = "--T_USER:";
        if (param.ToUpperInvariant().Contains(turnServerParamCut))
        {
          turnUsername = param.Substring(turnServerParamCut.Length);
        }

        turnServerParamCut = "--T_PASS:";
        if (param.ToUpperInvariant().Contains(turnServerParamCut))
        {
          turnPassword = param.Substring(turnServerParamCut.Length);
        }
      }

      // The relay is added once, after every argument has been read, so it carries the realm, user
      // and password wherever they stand among the arguments.
      if ((!String.IsNullOrEmpty(turnServer)) && (!String.IsNullOrEmpty(turnServerPort)))
      {
        _sipApp.addTURN(turnServer, turnServerPort, turnRealm, turnUsername, turnPassword);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Boolean HasMultiInstanceArgument()
    {
      // Any argument that contains this text in any letter case counts, so a longer flag that
      // includes it also matches.
      String noMulti = "--MULTI";
      String[] args = Environment.GetCommandLineArgs();
      foreach (String param in args)
      {
        if (param.ToUpperInvariant().Contains(noMulti))
        {
          return true;
        }
      }
      return false;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnAuthorizeResponse(WebApiRequest.AuthorizeResponse response)
    {
      // A reply that is not 200, or has no authorization body, is shown to the user with the reply
      // code itself.
      if ((response.ResCode != 200)
        || (response.GetAuthorize() == null))
      {

        _loginConditions.IsAuthorized = false;
        _loginConditions.AuthorizeState = LoginCnditionsStates.lcsError;
        if ((_loginView != null)) _loginView.StopLoginAnimation();
        if (_loginView != null) _loginView.ShowLoginError(response.ResCode);
      }
      else
      {
        CTauthorize appCfg = response.GetAuthorize();
        // A 200 reply without a login name is treated as a failure and reported to the login view
        // as code 406.
        if (String.IsNullOrEmpty(appCfg.l)) // Login name
        {
          _loginConditions.IsAuthorized = false;
          _loginConditions.AuthorizeState = LoginCnditionsStates.lcsError;
          if (_loginView != null) _loginView.StopLoginAnimation();
          if (_loginView != null) _loginView.ShowLoginError(406);
        }
        else
        {
          _loginConditions.IsAuthorized = true;
          _loginConditions.AuthorizeState = LoginCnditionsStates.lcsOK;
          ProceedAfterAuthorize();
        }
      }


    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLoginAuthorizeResponse(WebApiRequest.AuthorizeResponse response)
    {
      // Same failure handling as the authorize reply, but it updates the login state instead of
      // the authorize state.
      if ((response.ResCode != 200)
        || (response.GetAuthorize() == null))
      {

        _loginConditions.IsLoggedIn = false;
        _loginConditions.LoginState = LoginCnditionsStates.lcsError;
        if ((_loginView != null)) _loginView.StopLoginAnimation();
        if (_loginView != null) _loginView.ShowLoginError(response.ResCode);
      }
      else
      {
        CTauthorize appCfg = response.GetAuthorize();
        if (String.IsNullOrEmpty(appCfg.l)) // Login name
        {
          _loginConditions.IsLoggedIn = false;
          _loginConditions.LoginState = LoginCnditionsStates.lcsError;
          if (_loginView != null) _loginView.StopLoginAnimation();
          if (_loginView != null) _loginView.ShowLoginError(406);
        }
        else
        {
          // Temporary accounts are allocated before any setter runs, because every set call below
          // writes into them.
          _sipApp.AllocateTempAccount();
          _sipApp.AllocateTempOffnetAccount();

          PrepareLoginAccounts();

          // Common
          _sipApp.setAppUser(_loginUsername);
          _sipApp.setAppPassword(_loginPassword);
          _sipApp.setDisplayName(_loginUsername);

          // Offnet
          _sipApp.setAppCodeOffnet(_loginUsername);
          _sipApp.setAppPasswordOffnet(_loginPassword);
          _sipApp.setDisplayNameOffnet(_loginUsername);


          // Onnet
          _sipApp.setRealm("*");
          _sipApp.setScheme("digest");
          _sipApp.setUsername(appCfg.l);

          // Offnet
          _sipApp.setRealmOffnet("*");
          _sipApp.setSchemeOffnet("digest");
          _sipApp.setUsernameOffnet(appCfg.l);

          // Common
          _sipApp.setDoRegistration(true);
          // Only the onnet account registers; the offnet account is configured but left
          // unregistered.
          _sipApp.setDoRegistrationOffnet(false);

          if (!String.IsNullOrEmpty(_offnetTurnServer))
          {
            // The offnet account gets its relay only when a relay host was configured; its port,
            // realm and credentials are fixed here rather than read from settings.
            _sipApp.addTURNOffnet(_offnetTurnServer, "3479", "VoipTurn", "<turn-username>", "<turn-password>");
          }

          _sipApp.setAppFolder(Application.StartupPath);
          // Onnet

          _sipApp.setDomain(GetDomain(appCfg.l));

          // Offnet
          _sipApp.setDomainOffnet(GetOffnetDomain(SipPhone.VippieII.Properties.ConfigurationSettings.Default.INT_PREFIX + appCfg.l));

          // The same derived ID names the per-user data folder, is stored as the auto-login value
          // and is used as the user ID of both accounts, so all of them must come from this one
          // value.
          String app_id_from_cfg = StringCipher.EncryptPath(_loginUsername, Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
          _sipApp.setUserID(app_id_from_cfg);
          // Each login gets its own subfolder under the main data folder, keyed by the derived ID
          // rather than the raw user name.
          _sipApp.setDataFolder(Path.Combine(_sipApp.mainDataFolder, app_id_from_cfg));
          _sipApp.setDomainPort("0");

          // Offnet
          _sipApp.setUserIDOffnet(app_id_from_cfg);
          _sipApp.setDomainPortOffnet("0");

          // The instance ID hashes the login name together with the client user agent, so it stays
          // the same across restarts of the same client and differs between client builds or user
          // agents.
          String instance_id = appCfg.l + ":" + WebApiDataBase.headerUserAgent;
          String md5 = WebApiDataBase.getMd5HashFormated(instance_id);
          _sipApp.setRfc5626InstanceId(md5);

          // Common
          _sipApp.setAuthorization(appCfg.l);
          _sipApp.setData(appCfg.p);

          _sipApp.AppConf.SetVideoFPS(15);

          // Offnet
          _sipApp.setAuthorizationOffnet(appCfg.l);
          _sipApp.setDataOffnet(appCfg.p);

          // Common
          _sipApp.setSipTransport(SipPhone.Common.Enumerations.EnumTransportType.TLS);
          _sipApp.setSipTransportOffnet(SipPhone.Common.Enumerations.EnumTransportType.TLS);

          _sipApp.addSTUN(GetDomain(appCfg.l), "");

          // Get TURN parameters from the start parameters
          AddTurnServersFromCommandLine();

          _sipApp.setICE(false);
          _sipApp.setICEOffnet(false);

          // Auto-login stores the derived ID; an empty string turns auto-login off for the next
          // start.
          if (_autoLogin)
          { // Autologin saving
            _sipApp.AppConf.AutoLogin = app_id_from_cfg;
          }
          else
          {
            _sipApp.AppConf.AutoLogin = "";
          }

          if (_rememberPassword)
          { // Remember password
            _sipApp.setAppPasswordRem(true);
            _sipApp.setAppPasswordRemOffnet(true);
          }
          else
          {
            _sipApp.setAppPasswordRem(false);
            _sipApp.setAppPasswordRemOffnet(false);
          }
          // Saving runs after both the auto-login and remember-password choices are set, so the
          // saved data holds the current choices.
          _sipApp.AppConf.SaveAppDataLogin();



          _loginConditions.LoginState = LoginCnditionsStates.lcsOK;
        }
      }


    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Login(String username, String password, Boolean rememberPassword, Boolean autoLogin)
    {
      _loginUsername = username;
      _loginPassword = password;
      _rememberPassword = rememberPassword;
      _autoLogin = autoLogin;

      // The entered values are kept in fields first, because the reply handlers read them later,
      // after the request finishes.
      WebApiAuthorize(username, password, "", OnAuthorizeResponse);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void StartLoginThread()
    {
      Thread thread = new Thread(LoginThreadProc);
      thread.Name = "THREAD_LOGIN";
      thread.Start();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void LoginToWebApi()
    {
      // The web login touches the form and shows message boxes, so it is marshalled onto the UI
      // thread when called from the login thread.
      if (InvokeRequired)
      {
        Invoke(new VoidDelegate(LoginToWebApi));
        return;
      }

      _sipApp.setAppInstanceDelegate(OnAppInstance);
      _sipApp.setTypingStateDelegate(OnTypingState);

      // A nonzero result means failure; the error is shown and the login animation stopped so the
      // view can be used again.
      int login_result = _sipApp.LoginWebAPI(_loginSessionId.ToString());
      if (login_result != 0)
      {
        ShowMessage(SipPhone.VippieII.Properties.Resources.GetLoginFailedText(), SipPhone.VippieII.Properties.Resources.GetLoginFailedCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);

        if (_loginView != null) _loginView.StopLoginAnimation();        // Cancel the login image
        return;
      }
      // The phone is up: signing out or closing takes it down again.
      _loginConditions.IsPhoneInitialized = true;
    }

    #region IVippieIIGlobalAccess

    // -----------------------
    // Common - IVippieIIGlobalAccess
    // -----------------------

    public Common.FormVisibilityConnector ForeWindowData
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Find out which form is in the foreground - this can be either call form, main form, or no form
        IntPtr foregroundHandle = GetForegroundWindowHandle();
        if (foregroundHandle == this.Handle)
        {
          return new Common.FormVisibilityConnector(Common.EnumFormType.eftMain, this);
        }
        else
        {
          // Check call forms
          int I;
          try
          {
            for (I = 0; I <= _callForms.Forms.Count - 1; I++)
            {
              if (_callForms.Forms[I].Handle == foregroundHandle)
              {
                return new Common.FormVisibilityConnector(Common.EnumFormType.eftCall, _callForms.Forms[I]);
              }
            }
          }
          catch (Exception ex)
          {
            SipPhone.Common.Logger.CommonLogger.Warn("MainForm.IVippieIIGlobalAccess, ForeWindowData: Error enumerating call forms", ex);
            return new Common.FormVisibilityConnector(Common.EnumFormType.eftNone, null);
          }

          int I1;
          try
          {
            for (I1 = 0; I1 <= _chatForms.Count - 1; I1++)
            {
              if (_chatForms[I1].Handle == foregroundHandle)
              {
                // Chat windows are reported with the call form type, so callers do not tell chat
                // and call windows apart.
                return new Common.FormVisibilityConnector(Common.EnumFormType.eftCall, _chatForms[I1]);
              }
            }
          }
          catch (Exception ex)
          {
            SipPhone.Common.Logger.CommonLogger.Warn("MainForm.IVippieIIGlobalAccess, ForeWindowData: Error enumerating chat forms", ex);
            return new Common.FormVisibilityConnector(Common.EnumFormType.eftNone, null);
          }

          return new Common.FormVisibilityConnector(Common.EnumFormType.eftNone, null);
        }
      }
    }

    private Boolean _IsActive;
    public Boolean IsActive
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _IsActive;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _IsActive = value;
      }
    }

    private Boolean _SuspendActive;
    public Boolean SuspendActive
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _SuspendActive;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _SuspendActive = value;
      }
    }

    // Used when sending files to check if a download failed
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean checkFileDownloading(String ChatMessageID)
    {
      // A message still in the active download list is in progress.
      if (_downloadingMessageIds.Contains(ChatMessageID)) return true;

      // A message no longer in the list but still marked downloading in the database has stopped,
      // so it is marked as an error; database errors are ignored and the method still returns
      // false.
      try
      {
        ChatMessage message = SQLite3Chat.getInstance().getMessageWithID(ChatMessageID);
        if (message != null && message.Status == "Downloading")
        {
          message.Status = "Error";
          SQLite3Chat.getInstance().updateChatItem(message);
        }
      }
      catch { }

      return false;
    }

    // Used when sending files to check if an upload failed
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean checkFileUploading(String ChatMessageID)
    {
      // Same rule as for downloads, using the upload list and the uploading status.
      if (_uploadingMessageIds.Contains(ChatMessageID)) return true;

      // if messgae in database still exists but is not on list then it has failed
      try
      {
        ChatMessage message = SQLite3Chat.getInstance().getMessageWithID(ChatMessageID);
        if (message != null && message.Status == "Uploading")
        {
          message.Status = "Error";
          SQLite3Chat.getInstance().updateChatItem(message);
        }
      }
      catch { }

      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaFormActivate()
    {
      Activate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaFormRestore()
    {
      RestoreFromTray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaShowGlobalConfirmation(String text, String caption, EventHandler ok, EventHandler cancel = null)
    {
      // The hider covers the whole window, so nothing else takes a click until the confirmation
      // is answered; the confirmation sits in its middle.
      pnlGlobalHider.Bounds = ClientRectangle;
      pnlGlobalConfirm.Location = new System.Drawing.Point((pnlGlobalHider.Width - pnlGlobalConfirm.Width) / 2, (pnlGlobalHider.Height - pnlGlobalConfirm.Height) / 2);
      pnlGlobalConfirm.setConfirmation(text, caption, ok, cancel);
      pnlGlobalHider.Visible = true;
      pnlGlobalHider.BringToFront();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaHideGlobalConfirmation()
    {
      pnlGlobalHider.Visible = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaShowInvite()
    {
      selectMenuPage(this, new VippieII.Menus.MainMenuEventArgs(VippieII.Menus.MainMenuSelectionEnum.mmsInvite, 0));
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void vgaUpdatePopupsVisibility()
    {
      UpdatePopupsVisibility();
      _notifications.repositionRestart();
    }

    // ------------------------------------------------------
    // Voice/video plugin functions
    // ------------------------------------------------------

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean vgaCheckContactExists(String sipId)
    {
      // A contact exists when the store returns a non-empty ID for the SIP ID.
      return !String.IsNullOrEmpty(_contacts.getIDbySipID(sipId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean vgaCallContactAudio(Contact contact, Boolean isConference)
    {
      // Check profiles first
      ContactItemProfile profile = null;
      // The explicitly chosen channel is tried first: a profile, then a phone. An index at or past
      // the end of the list is skipped and falls through to the defaults.
      if ((contact.CallChannel != null) && (contact.CallChannel.UseProfile))
      {
        if (contact.Profiles.Count() > contact.CallChannel.ChanellIndex)
        {
          profile = contact.Profiles.itemAt(contact.CallChannel.ChanellIndex);
          // Calls through the international path get the prefix, call type 1 and the last flag
          // set; direct SIP calls use the plain login, type 0 and the flag cleared.
          if (contact.CallChannel.UseInt)
          {
            _sipApp.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + profile.Value, contact);
            _sipApp.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + profile.Value, false, 1, isConference, -1, true);
          }
          else
          {
            _sipApp.addNewCallInitEntry(profile.Login, contact);
            _sipApp.MakeCall(profile.Login, false, 0, isConference, -1, false);
          }
          return true;
        }
      }

      // Check phones
      ContactItemPhone phone = null;
      if ((contact.CallChannel != null) && (contact.CallChannel.UsePhone))
      {
        if (contact.Phones.Count() > contact.CallChannel.ChanellIndex)
        {
          phone = contact.Phones.itemAt(contact.CallChannel.ChanellIndex);
          // SIP phone numbers are dialled directly; every other phone type goes through the
          // prefixed international path.
          if (phone.PhoneType == EnumPhoneType.Sip)
          {
            _sipApp.addNewCallInitEntry(phone.Number, contact);
            _sipApp.MakeCall(phone.Number, false, 0, isConference, -1, false);
          }
          else
          {
            _sipApp.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, contact);
            _sipApp.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, false, 1, isConference, -1, true);
          }
          return true;
        }
      }

      // No valid channel, call primary profile; a contact without a channel gets one to keep the choice
      if (contact.CallChannel == null) contact.CallChannel = new CallChannel();
      profile = contact.Profiles.Primary;
      if (profile == null && contact.Profiles.Count() > 0) profile = contact.Profiles.itemAt(0);
      if (profile != null)
      {
        contact.CallChannel.UseProfile = true;
        contact.CallChannel.UseInt = false;
        contact.CallChannel.ChanellIndex = profile.Rank;

        _sipApp.addNewCallInitEntry(profile.Login, contact);
        _sipApp.MakeCall(profile.Login, false, 0, isConference, -1, false);
        return true;
      }

      // No valid channel , call first phone
      phone = contact.Phones.Primary;
      if (phone == null && contact.Phones.Count() > 0) phone = contact.Phones.itemAt(0);
      if (phone != null)
      {
        contact.CallChannel.UsePhone = true;
        contact.CallChannel.UseInt = (phone.PhoneType != EnumPhoneType.Sip);
        contact.CallChannel.ChanellIndex = phone.Rank;

        if (contact.CallChannel.UseInt)
        {
          _sipApp.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, contact);
          _sipApp.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, false, 1, isConference, -1, true);
        }
        else
        {
          _sipApp.addNewCallInitEntry(phone.Number, contact);
          _sipApp.MakeCall(phone.Number, false, 0, isConference, -1, false);
        }
        return true;
      }

      // False means the contact has neither a profile nor a phone to call.
      return false;
    }

    // ------------------------------------------------------

    #endregion
  }
}
