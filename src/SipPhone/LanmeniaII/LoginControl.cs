namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using System.Security.Cryptography;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.Properties;
    using Newtonsoft.Json;

    /// <summary>
    /// Sign-in screen on XtraUserControl.
    /// </summary>
    public class LoginControl : XtraUserControl
    {
    }
}
