/*
 * Signs the user in through the web API, sets up the phone core, and serves the main window's side
 * of the panel access interface. Login stores the credentials and the remember and auto-login
 * choices in fields, then asks the web API to authorize, with OnAuthorizeResponse as the callback.
 * OnLoginAuthorizeResponse reads those stored fields and turns a successful reply into on-net and
 * off-net account settings on appCenter, then saves them. StartLoginThread runs LoginToWebApi,
 * which moves onto the UI thread before it starts the phone. The remaining members answer the
 * panels: which window is in the foreground, whether a file transfer is still running, the
 * confirmation overlay, and placing an audio call to a contact.
 */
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
    /// <summary>
    /// Reads relay settings from arguments such as --T_SER:host and --T_PORT:3478. Each argument is
    /// upper-cased before the search, so the prefixes match in any case. The value is the argument
    /// with as many leading characters removed as the prefix has, so "--T_PORT:3478" yields "3478".
    /// When a key is given more than once, the last argument wins.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddTurnServersFromCommandLine()
    {

      String[] args = Environment.GetCommandLineArgs();
      String turnServer = "";
      String turnServerPort = "";
      String turnRealm = "";
      String turnUsername = "";
      String turnPassword = "";
      foreach (String param in args)
      {
        String turnServerParamCut = "--T_SER:";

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
        // Server and port must both be nonempty; realm, user and password may stay empty.
        appCenter.addTURN(turnServer, turnServerPort, turnRealm, turnUsername, turnPassword);
      }
    }

    /// <summary>
    /// Returns true as soon as any upper-cased argument contains --MULTI, so --multi also counts.
    /// GetCommandLineArgs also returns the program path as its first entry, and that entry is
    /// searched too.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Boolean HasMultiInstanceArgument()
    {
      String multiFlag = "--MULTI";
      String[] args = Environment.GetCommandLineArgs();
      foreach (String param in args)
      {
        if (param.ToUpperInvariant().Contains(multiFlag))
        {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Callback for the request sent by Login. A reply that is not 200, or has no payload, shows
    /// the reply code as the error. A payload with an empty login name is a failure shown as code
    /// 406. Only a nonempty login name marks the user authorized and goes on to
    /// ProceedAfterAuthorize.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnAuthorizeResponse(WebApiRequest.AuthorizeResponse response)
    {
      if ((response.ResCode != 200)
        || (response.GetAuthorize() == null))
      {

        appState.IsAuthorized = false;
        appState.AuthorizeState = LoginCnditionsStates.lcsError;
        if ((_loginView != null)) _loginView.StopLoginAnimation();
        if (_loginView != null) _loginView.ShowLoginError(response.ResCode);
      }
      else
      {
        CTauthorize appCfg = response.GetAuthorize();
        if (String.IsNullOrEmpty(appCfg.l)) // Login name
        {
          appState.IsAuthorized = false;
          appState.AuthorizeState = LoginCnditionsStates.lcsError;
          if (_loginView != null) _loginView.StopLoginAnimation();
          if (_loginView != null) _loginView.ShowLoginError(406);
        }
        else
        {
          appState.IsAuthorized = true;
          appState.AuthorizeState = LoginCnditionsStates.lcsOK;
          ProceedAfterAuthorize();
        }
      }


    }

    /// <summary>
    /// Checks a reply by the same rules, but records failure in the login state rather than the
    /// authorize state. On success it fills both account sets from the typed credentials in
    /// _loginUsername and _loginPassword and from the login name in the reply. LoginState becomes
    /// lcsOK only at the end, after SaveAppDataLogin has run.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLoginAuthorizeResponse(WebApiRequest.AuthorizeResponse response)
    {
      if ((response.ResCode != 200)
        || (response.GetAuthorize() == null))
      {

        appState.IsLoggedIn = false;
        appState.LoginState = LoginCnditionsStates.lcsError;
        if ((_loginView != null)) _loginView.StopLoginAnimation();
        if (_loginView != null) _loginView.ShowLoginError(response.ResCode);
      }
      else
      {
        CTauthorize appCfg = response.GetAuthorize();
        if (String.IsNullOrEmpty(appCfg.l)) // Login name
        {
          appState.IsLoggedIn = false;
          appState.LoginState = LoginCnditionsStates.lcsError;
          if (_loginView != null) _loginView.StopLoginAnimation();
          if (_loginView != null) _loginView.ShowLoginError(406);
        }
        else
        {
          appCenter.AllocateTempAccount();
          appCenter.AllocateTempOffnetAccount();

          loadBOneDestinations();

          // Common
          appCenter.setAppUser(_loginUsername);
          appCenter.setAppPassword(_loginPassword);
          appCenter.setDisplayName(_loginUsername);

          // Offnet
          appCenter.setAppCodeOffnet(_loginUsername);
          appCenter.setAppPasswordOffnet(_loginPassword);
          appCenter.setDisplayNameOffnet(_loginUsername);


          // Onnet
          appCenter.setRealm("*");
          appCenter.setScheme("digest");
          // The SIP username is the login name from the reply, while the app user and display name
          // are what was typed.
          appCenter.setUsername(appCfg.l);

          // Offnet
          appCenter.setRealmOffnet("*");
          appCenter.setSchemeOffnet("digest");
          appCenter.setUsernameOffnet(appCfg.l);

          // Common
          appCenter.setDoRegistration(true);
          appCenter.setDoRegistrationOffnet(false);

          // The off-net relay is added only when an off-net relay server name is set.
          if (!String.IsNullOrEmpty(_offnetTurnServer))
          {
            appCenter.addTURNOffnet(_offnetTurnServer, "3479", "VoipTurn", "<turn-username>", "<turn-password>");
          }

          appCenter.setAppFolder(Application.StartupPath);
          // Onnet

          appCenter.setDomain(getRegDomain(appCfg.l));

          // Offnet
          appCenter.setDomainOffnet(getOffnetRegDomain(SipPhone.VippieII.Properties.ConfigurationSettings.Default.INT_PREFIX + appCfg.l));

          // The user ID is the typed username passed through StringCipher.EncryptPath. The data
          // folder is that ID under mainDataFolder, so each user's data sits in its own folder;
          // the same ID is stored for auto-login below.
          String app_id_from_cfg = StringCipher.EncryptPath(_loginUsername, Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
          appCenter.setUserID(app_id_from_cfg);
          appCenter.setDataFolder(Path.Combine(appCenter.mainDataFolder, app_id_from_cfg));
          appCenter.setDomainPort("0");

          // Offnet
          appCenter.setUserIDOffnet(app_id_from_cfg);
          appCenter.setDomainPortOffnet("0");

          // The instance ID is the formatted MD5 of "login:user-agent", so it stays the same for
          // the same login name and user agent header.
          String instance_id = appCfg.l + ":" + WebApiDataBase.headerUserAgent;
          String md5 = WebApiDataBase.getMd5HashFormated(instance_id);
          appCenter.setRfc5626InstanceId(md5);

          // Common
          appCenter.setAuthorization(appCfg.l);
          appCenter.setData(appCfg.p);

          appCenter.AppConf.SetVideoFPS(15);

          // Offnet
          appCenter.setAuthorizationOffnet(appCfg.l);
          appCenter.setDataOffnet(appCfg.p);

          // Common
          appCenter.setSipTransport(SipPhone.Common.Enumerations.EnumTransportType.TLS);
          appCenter.setSipTransportOffnet(SipPhone.Common.Enumerations.EnumTransportType.TLS);

          appCenter.addSTUN(getRegDomain(appCfg.l), "");

          // Get TURN parameters from the start parameters
          AddTurnServersFromCommandLine();

          appCenter.setICE(false);
          appCenter.setICEOffnet(false);

          // Auto-login stores the user ID rather than the name; an empty value replaces any
          // earlier auto-login entry.
          if (_autoLogin)
          { // Autologin saving
            appCenter.AppConf.AutoLogin = app_id_from_cfg;
          }
          else
          {
            appCenter.AppConf.AutoLogin = "";
          }

          if (_rememberPassword)
          { // Remember password
            appCenter.setAppPasswordRem(true);
            appCenter.setAppPasswordRemOffnet(true);
          }
          else
          {
            appCenter.setAppPasswordRem(false);
            appCenter.setAppPasswordRemOffnet(false);
          }
          appCenter.AppConf.SaveAppDataLogin();



          appState.LoginState = LoginCnditionsStates.lcsOK;
        }
      }


    }

    /// <summary>
    /// Stores the credentials and flags in fields because the reply arrives through a callback, and
    /// OnLoginAuthorizeResponse reads them from there.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Login(String username, String password, Boolean rememberPassword, Boolean autoLogin)
    {
      _loginUsername = username;
      _loginPassword = password;
      _rememberPassword = rememberPassword;
      _autoLogin = autoLogin;

      WebApiAuthorize(username, password, "", OnAuthorizeResponse);
    }

    /// <summary>
    /// The new thread only calls LoginToWebApi, which hands itself to the UI thread with a blocking
    /// Invoke. The phone core therefore starts on the UI thread while this thread waits.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void StartLoginThread()
    {
      Thread thread = new Thread(LoginToWebApi);
      thread.Name = "THREAD_LOGIN";
      thread.Start();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void LoginToWebApi()
    {
      // Off the UI thread the method reruns itself through Invoke and returns, so the code below
      // runs on the thread that owns the form.
      if (InvokeRequired)
      {
        Invoke(new VoidDelegate(LoginToWebApi));
        return;
      }

      // Both delegates are set before LoginWebAPI is called, so they are already in place when it
      // runs.
      appCenter.setAppInstanceDelegate(checkAppInstanceID);
      appCenter.setTypingStateDelegate(typingStateChanged);

      int login_result = appCenter.LoginWebAPI(appInstanceId.ToString());
      // Any nonzero result is a failure: the error box is shown, the login animation stops, and
      // IsPhoneInitialized is left unchanged.
      if (login_result != 0)
      {
        ShowSkinnedMessageBox(SipPhone.VippieII.Properties.Resources.GetLoginFailedText(), SipPhone.VippieII.Properties.Resources.GetLoginFailedCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);

        if (_loginView != null) _loginView.StopLoginAnimation();        // Cancel the login image
        return;
      }
      // The phone is up: signing out or closing takes it down again.
      appState.IsPhoneInitialized = true;
    }

    #region IVippieIIGlobalAccess

    // -----------------------
    // Common - IVippieIIGlobalAccess
    // -----------------------

    public Common.FormVisibilityConnector ForeWindowData
    {
      // Compares the foreground handle with the main form, then with each pop-up form, then with
      // each chat form; chat forms are reported as eftCall too. An exception while walking either
      // list is logged and answered with eftNone, as is a handle that matches none of them.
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
          int i;
          try
          {
            for (i = 0; i <= popUpFormsManager.Forms.Count - 1; i++)
            {
              if (popUpFormsManager.Forms[i].Handle == foregroundHandle)
              {
                return new Common.FormVisibilityConnector(Common.EnumFormType.eftCall, popUpFormsManager.Forms[i]);
              }
            }
          }
          catch (Exception ex)
          {
            SipPhone.Common.Logger.CommonLogger.Warn("MainForm.IVippieIIGlobalAccess, ForeWindowData: Error enumerating call forms", ex);
            return new Common.FormVisibilityConnector(Common.EnumFormType.eftNone, null);
          }

          int j;
          try
          {
            for (j = 0; j <= chatForms.Count - 1; j++)
            {
              if (chatForms[j].Handle == foregroundHandle)
              {
                return new Common.FormVisibilityConnector(Common.EnumFormType.eftCall, chatForms[j]);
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
      // Returns true while the ID is in the download set. Otherwise a stored message still marked
      // "Downloading" has no live transfer behind it, so it is set to "Error" and saved. For
      // example, an ID missing from the set whose row says "Downloading" returns false and leaves
      // the row as "Error". Database errors are swallowed, and the answer is still false.
      if (_downloadingMessageIds.Contains(ChatMessageID)) return true;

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
      // Same rule for uploads: an ID in the upload set returns true, and a row still marked
      // "Uploading" without one is set to "Error".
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
      // Halving the size difference centres the panel: an 800×600 window with a 400×200
      // confirmation gives (200, 200).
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
      // Visibility is updated first, and only then is the pop-up positioning restarted.
      UpdatePopupsVisibility();
      popUpFormsManager.repositionRestart();
    }

    // ------------------------------------------------------
    // Voice/video plugin functions
    // ------------------------------------------------------

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean vgaCheckContactExists(String sipId)
    {
      // A contact exists when looking up its SIP ID gives a nonempty ID.
      return !String.IsNullOrEmpty(contactsDisplay.getIDbySipID(sipId));
    }

    /// <summary>
    /// Picks what to dial in this order: the stored channel's profile, the stored channel's phone,
    /// the primary or else first profile, and the primary or else first phone. It returns false
    /// only when none of these applies. A stored index that is not below the list count is skipped,
    /// and the next step is tried. Each choice records the dialed string with addNewCallInitEntry
    /// before MakeCall. Numbers dialed behind INT_PREFIX pass 1 and true to MakeCall; the rest pass
    /// 0 and false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean vgaCallContactAudio(Contact contact, Boolean isConference)
    {
      // Check profiles first
      ContactItemProfile profile = null;
      if ((contact.CallChannel != null) && (contact.CallChannel.UseProfile))
      {
        if (contact.Profiles.Count() > contact.CallChannel.ChanellIndex)
        {
          profile = contact.Profiles.itemAt(contact.CallChannel.ChanellIndex);
          // With UseInt the profile's Value is dialed behind INT_PREFIX; otherwise its Login is
          // dialed.
          if (contact.CallChannel.UseInt)
          {
            appCenter.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + profile.Value, contact);
            appCenter.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + profile.Value, false, 1, isConference, -1, true);
          }
          else
          {
            appCenter.addNewCallInitEntry(profile.Login, contact);
            appCenter.MakeCall(profile.Login, false, 0, isConference, -1, false);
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
          // SIP phones are dialed as stored; every other phone type gets INT_PREFIX in front.
          if (phone.PhoneType == EnumPhoneType.Sip)
          {
            appCenter.addNewCallInitEntry(phone.Number, contact);
            appCenter.MakeCall(phone.Number, false, 0, isConference, -1, false);
          }
          else
          {
            appCenter.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, contact);
            appCenter.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, false, 1, isConference, -1, true);
          }
          return true;
        }
      }

      // No valid channel, call primary profile; a contact without a channel gets one to keep the choice
      if (contact.CallChannel == null) contact.CallChannel = new CallChannel();
      // The chosen profile's Rank becomes the stored index, which the first step above reads on a
      // later call.
      profile = contact.Profiles.Primary;
      if (profile == null && contact.Profiles.Count() > 0) profile = contact.Profiles.itemAt(0);
      if (profile != null)
      {
        contact.CallChannel.UseProfile = true;
        contact.CallChannel.UseInt = false;
        contact.CallChannel.ChanellIndex = profile.Rank;

        appCenter.addNewCallInitEntry(profile.Login, contact);
        appCenter.MakeCall(profile.Login, false, 0, isConference, -1, false);
        return true;
      }

      // No valid channel , call first phone
      phone = contact.Phones.Primary;
      if (phone == null && contact.Phones.Count() > 0) phone = contact.Phones.itemAt(0);
      if (phone != null)
      {
        contact.CallChannel.UsePhone = true;
        // UseInt is set for every non-SIP phone, which matches the prefix rule in the stored-phone
        // step.
        contact.CallChannel.UseInt = (phone.PhoneType != EnumPhoneType.Sip);
        contact.CallChannel.ChanellIndex = phone.Rank;

        if (contact.CallChannel.UseInt)
        {
          appCenter.addNewCallInitEntry(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, contact);
          appCenter.MakeCall(Properties.ConfigurationSettings.Default.INT_PREFIX + phone.Number, false, 1, isConference, -1, true);
        }
        else
        {
          appCenter.addNewCallInitEntry(phone.Number, contact);
          appCenter.MakeCall(phone.Number, false, 0, isConference, -1, false);
        }
        return true;
      }

      return false;
    }

    // ------------------------------------------------------

    #endregion
  }
}
