namespace SipPhone.VippieII.Common
{
    /// <summary>The main window.</summary>
    public interface IMainFormView
    {
    }
}
