namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Classes;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using SipEngine.Events;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipEngine.Sip;
    using SipPhone.LanmeniaII.Populate.Contacts;
    using SipEngine.Helpers;

    public partial class RecentItem : XtraUserControl
    {
    }
}
