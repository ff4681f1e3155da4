namespace SipPhone.VippieII.MainWindow
{
    /// <summary>The main window's record of the panel shown for one call, kept by call id.</summary>
    internal class CallPanelInfo
    {
    }
}
