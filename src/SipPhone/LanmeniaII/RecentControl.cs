namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;

    using Newtonsoft.Json;
    using System.Collections.Concurrent;

    /// <summary>
    /// Recent-calls screen on XtraUserControl.
    /// </summary>
    public class RecentControl : XtraUserControl
    {
    }
}
