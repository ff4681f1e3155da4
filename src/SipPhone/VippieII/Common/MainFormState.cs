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

        // The names the window's other parts use: the form is set up; a tenant is being activated.
        public bool isInitializedForm { get { return MainFormReady; } }
        public bool isDuringTennantActivation;
    }
}
