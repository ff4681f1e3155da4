namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;

    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;
    using SipPhone.LanmeniaII.Controls;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using Newtonsoft.Json;

    public partial class ShowContactControl : XtraUserControl
    {
    }
}
