namespace SipPhone.App
{
    /// <summary>
    /// The state of the program between two logins; Reinitialize starts it afresh.
    /// </summary>
    public class AppState
    {
    }
}
