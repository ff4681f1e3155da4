namespace SipPhone.VippieII.MainState
{
    /// <summary>The main window's state: what is ready and the network connection, beside the sign-in conditions it
    /// shares with the splash and login forms.</summary>
    internal class MainFormState : LoginData.LoginViewState
    {
        public bool AppCenterReady;
        public bool MainFormReady;
        public bool NoInternet;
        /// <summary>The network interface of the last connection check; 0 without a connection.</summary>
        public int ActiveInterface;
        /// <summary>Whether a tenant is being activated.</summary>
        public bool isDuringTennantActivation;
    }
}
