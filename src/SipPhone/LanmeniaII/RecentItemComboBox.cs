namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipPhone.LanmeniaII.Classes;

    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Populate.Contacts;

    public partial class RecentItemComboBox : XtraUserControl
    {
    }
}
