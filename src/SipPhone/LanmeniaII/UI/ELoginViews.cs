namespace SipPhone.LanmeniaII.UI
{
    /// <summary>The views of the login form: the sign-in fields, sign-in in progress, and a failed sign-in.</summary>
    public enum ELoginViews
    {
        elvLogin,
        elvLoggingIn,
        elvLoginFailed
    }
}
