namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;

    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;
    using Newtonsoft.Json;
    using System.Collections.Concurrent;
    using SipPhone.LanmeniaII.RecentClasses;

    /// <summary>
    /// Recent-calls screen on XtraUserControl; its file imports RecentClasses and
    /// System.Collections.Concurrent.
    /// </summary>
    public class RecentControl : XtraUserControl
    {
    }
}
