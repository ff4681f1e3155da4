/*
 * Holds the login window's state as public fields and auto-properties with no logic of its own, so
 * other code reads and sets them directly. A new instance starts with every flag false, the
 * counter at zero and every condition state at its enum default.
 */
using SipPhone.VippieII.Common;
using SipPhone.LanmeniaII.UI;

namespace LoginData
{
   internal class LoginViewState
   {
      public bool IsExiting;
      public bool Flag02;
      public bool Flag03;
      /// <summary>
      /// These three fields are separate from the condition properties below, so setting one does
      /// not change the other.
      /// </summary>
      public LoginCnditionsStates ConditionState1;
      public LoginCnditionsStates ConditionState2;
      public LoginCnditionsStates ConditionState3;
      public bool Flag04;
      public bool IsLoginFormShown;
      public bool IsLoggedIn;
      public bool updateErrorRequestDone;
      public bool Flag08;
      public bool Flag09;
      public bool Flag10;
      public bool Flag11;
      public bool Flag12;
      public bool Flag13;
      public bool Flag14;
      public bool Flag15;
      public bool Flag16;
      public bool IsPhoneInitialized;
      /// <summary>
      /// Counter is unsigned, so decrementing it below zero wraps around to uint.MaxValue instead
      /// of going negative.
      /// </summary>
      public uint Counter;
      public bool IsFormClosing;
      public bool Flag19;
      public bool Flag20;
      public bool Flag21;
      public bool Flag22;
      public bool Flag23;
      public bool Flag24;
      /// <summary>
      /// View holds the ELoginViews value zero until a caller sets it.
      /// </summary>
      public ELoginViews View;

      // The window's own sign-in steps: the settings, authorization, login, account and network conditions, and
      // where a login or logout stands.
      public LoginCnditionsStates okSettings { get; set; }
      public LoginCnditionsStates AuthorizeState { get; set; }
      public LoginCnditionsStates LoginState { get; set; }
      public LoginCnditionsStates AccountConditionState { get; set; }
      public LoginCnditionsStates NetworkConditionState { get; set; }
      public bool AllowMultiple { get; set; }
      public bool IsLoadProfile { get; set; }
      public bool ShowOtherAccounts { get; set; }
      public bool ballancingRequestDone { get; set; }
      public bool updateRequestDone { get; set; }
      public bool IsAuthorized { get; set; }
      public bool IsLoggingIn { get; set; }
      public bool IsLoggingOut { get; set; }
      public bool IsLoginPending { get; set; }
      public bool IsReconnecting { get; set; }
      public bool LoginConditionsChecked { get; set; }
      public bool PostLoginDone { get; set; }
   }
}
