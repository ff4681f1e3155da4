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
      public bool AIOOEMHJKIGPACPOLOOOJIDLEOOFGKDKFLDO { get { return Flag01; } set { Flag01 = value; } }
      public bool CLGJLPGJJDDELKFMAIKHBHAGJJLFNCINGAMG { get { return Flag02; } set { Flag02 = value; } }
      public bool EECJCFMJBFDOEAHEEPLDIEENMBLFMJFHJEGJ { get { return Flag03; } set { Flag03 = value; } }
      public bool GAGPEDDJOPADOIFBFOOOILKPAEOHGAEGIHID { get { return Flag04; } set { Flag04 = value; } }
      public bool GPPLONLGBEBMEGPNCOPJHNHLDOKNKCKPGHGJ { get { return Flag08; } set { Flag08 = value; } }
      public bool JOOIJNHPFOJGIFBFFCKJIKCADKDMIOEPIPBJ { get { return Flag09; } set { Flag09 = value; } }
      public bool LEJJOGAAEMIFJGMAHBLFAHMMCKBLPJKBAEKA { get { return Flag10; } set { Flag10 = value; } }
      public bool MHNCBHBLJOHGFIKJNGGBHKPKMCLGLMFJKFHF { get { return Flag11; } set { Flag11 = value; } }
      public bool NJNMBOKEBEPOBANLEBAJNIDDLGIOFKJKNDLP { get { return Flag12; } set { Flag12 = value; } }
      public bool OJFDODMCCOFAJLHDCIEJKMFNDCCHBCFIACNB { get { return Flag13; } set { Flag13 = value; } }
      public bool PCAIMAAENIEOJEEJFEIAMMLMAAABJEIHOBEA { get { return Flag14; } set { Flag14 = value; } }
      public bool PCGDNPONCHLECOMLOPFIAFEEOEKLHEIODDAD { get { return Flag15; } set { Flag15 = value; } }
      public bool POOKINCJMFAFPLCLKFKFNBMGOBKLOMHBKHAD { get { return Flag16; } set { Flag16 = value; } }
      public bool JMDBOFEALNFPAAOJAEFEANLGJPCFCNCDLNIL { get { return Flag17; } set { Flag17 = value; } }
      public bool OKOAEOAHMINCCEAJBODPGMPMBGDGFBPLAAFC { get { return Flag18; } set { Flag18 = value; } }
      public LoginCnditionsStates ONINOOPFLKGOAHDBNAMABOOHMELKPMDGGBEF { get { return ConditionState1; } set { ConditionState1 = value; } }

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
