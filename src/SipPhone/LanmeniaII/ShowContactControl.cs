namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;


    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json;

    public partial class ShowContactControl : XtraUserControl
    {
    }
}
