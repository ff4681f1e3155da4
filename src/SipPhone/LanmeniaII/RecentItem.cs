namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public partial class RecentItem : XtraUserControl
    {
    }
}
