namespace SipPhone.App
{
    /// <summary>
    /// The state of the program between two logins; Reinitialize starts it afresh.
    /// </summary>
    public class AppState
    {
        /// <summary>An update is downloaded and waits for a restart; a restart has been asked for.</summary>
        public static bool UpdateReady;
        public static bool RestartPending;

        /// <summary>A new-account request is on its way; whether its success is shown on the login form.</summary>
        public static bool RegistrationInProgress;
        public static bool ShowRegistrationSuccess = true;
    }
}
