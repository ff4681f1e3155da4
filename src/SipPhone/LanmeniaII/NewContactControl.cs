using SipPhone.LanmeniaII.Properties;

namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;


    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json;

    /// <summary>
    /// New-contact screen on XtraUserControl.
    /// </summary>
    public class NewContactControl : XtraUserControl
    {
    }
}
