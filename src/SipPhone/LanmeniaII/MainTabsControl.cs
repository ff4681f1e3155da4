namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;
    using SipPhone.LanmeniaII.PictureButtons;
    using DevExpress.XtraEditors;
    using SipEngine;
    using SipPhone.LanmeniaII.Classes;

    /// <summary>
    /// Tab strip control on XtraUserControl; its file imports the picture-button namespace.
    /// </summary>
    public class MainTabsControl : XtraUserControl
    {
    }
}
