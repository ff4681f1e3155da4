namespace SipPhone.VippieII.Properties
{
    /// <summary>
    /// The VippieII name of the program's settings: every key lives in
    /// SipPhone.LanmeniaII.Properties.ConfigurationSettings, and Default is that one instance.
    /// </summary>
    internal static class ConfigurationSettings
    {
        public static SipPhone.LanmeniaII.Properties.ConfigurationSettings Default
        {
            get { return SipPhone.LanmeniaII.Properties.ConfigurationSettings.Default; }
        }
    }
}
