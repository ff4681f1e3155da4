namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipPhone.LanmeniaII.Settings;
    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;

    /// <summary>
    /// Phone screen control, derived from XtraUserControl like the other views here.
    /// </summary>
    public class PhoneControl : XtraUserControl
    {
    }
}
