namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using Newtonsoft.Json;
    using SipPhone.LanmeniaII.Properties;

    /// <summary>
    /// Mobile callback screen on XtraUserControl.
    /// </summary>
    public class MobileCallbackControl : XtraUserControl
    {
    }
}
