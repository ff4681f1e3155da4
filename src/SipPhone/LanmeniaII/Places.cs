namespace SipPhone.LanmeniaII
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;


    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;

    /// <summary>
    /// Places view on XtraUserControl.
    /// </summary>
    public class Places : XtraUserControl
    {
    }
}
