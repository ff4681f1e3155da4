namespace SipPhone.LanmeniaII.UI
{
    /// <summary>
    /// The views of the login form: the sign-in fields, sign-in in progress, a failed sign-in, the new account
    /// fields, and the notice that this version must be updated before it can sign in.
    /// </summary>
    public enum ELoginViews
    {
        elvLogin,
        elvLoggingIn,
        elvLoginFailed,
        elvRegister,
        elvUpdate
    }
}
