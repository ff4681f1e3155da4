namespace SipPhone.LanmeniaII
{
    using DevExpress.XtraEditors;
    using SipEngine;
    using SipEngine.Events;
    using SipEngine.Sip;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.JsonClasses;
    using System.Windows.Forms;
    using Newtonsoft.Json;

    public partial class PhoneMainControl : XtraUserControl
    {
    }
}
