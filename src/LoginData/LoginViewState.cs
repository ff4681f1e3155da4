using SipPhone.VippieII.Common;
using SipPhone.LanmeniaII.UI;

namespace LoginData
{
   /// <summary>
   /// Plain field holder with no logic; fields stay at their defaults (false, zero, first enum
   /// value) until something assigns them.
   /// </summary>
   internal class LoginViewState
   {
      public bool Flag01;
      public bool Flag02;
      public bool Flag03;
      public LoginCnditionsStates ConditionState1;
      public LoginCnditionsStates ConditionState2;
      public LoginCnditionsStates ConditionState3;
      public bool Flag04;
      public bool Flag05;
      public bool Flag06;
      public bool Flag07;
      public bool Flag08;
      public bool Flag09;
      public bool Flag10;
      public bool Flag11;
      public bool Flag12;
      public bool Flag13;
      public bool Flag14;
      public bool Flag15;
      public bool Flag16;
      public bool Flag17;
      public uint Counter;
      public bool Flag18;
      public bool Flag19;
      public bool Flag20;
      public bool Flag21;
      public bool Flag22;
      public bool Flag23;
      public bool Flag24;
      public ELoginViews View;

      // The names the main window and the sign-in and splash windows use for some of the fields above.
      public bool EMKCOEKCNAMEMGBIJBICGKNDLELBIMGFAJIO { get { return Flag05; } set { Flag05 = value; } }
      public bool IsLoggedIn { get { return Flag06; } set { Flag06 = value; } }
      public bool updateErrorRequestDone { get { return Flag07; } set { Flag07 = value; } }
   }
}
