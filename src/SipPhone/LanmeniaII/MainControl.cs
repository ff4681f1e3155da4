namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using System.Resources;
    using SipPhone.LanmeniaII.Properties;
    using Microsoft.Win32;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Newtonsoft.Json;
    using System.Web;
    using log4net;

    /// <summary>
    /// Main screen control on XtraUserControl.
    /// </summary>
    public class MainControl : XtraUserControl
    {
    }
}
