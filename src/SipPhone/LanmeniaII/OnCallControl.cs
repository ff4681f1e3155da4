namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using Newtonsoft.Json;

    /// <summary>
    /// In-call screen control built on the DevExpress XtraUserControl base.
    /// </summary>
    public class OnCallControl : XtraUserControl
    {
    }
}
