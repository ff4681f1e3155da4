namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Classes;

    using SipEngine;
    using SipEngine.Events;
    using SipEngine.Sip;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using SipPhone.LanmeniaII.JsonClasses;

    public partial class RecentSmallComboBox : XtraUserControl
    {
    }
}
