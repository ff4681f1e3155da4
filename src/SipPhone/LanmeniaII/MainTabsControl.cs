namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Tab strip control on XtraUserControl.
    /// </summary>
    public class MainTabsControl : XtraUserControl
    {
    }
}
