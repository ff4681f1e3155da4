namespace SipPhone.LanmeniaII
{
    using DevExpress.XtraEditors;
    using System.Windows.Forms;
    using Newtonsoft.Json;

    public partial class PhoneMainControl : XtraUserControl
    {
    }
}
