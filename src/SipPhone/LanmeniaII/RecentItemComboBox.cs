namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;


    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public partial class RecentItemComboBox : XtraUserControl
    {
    }
}
