namespace SipPhone.LanmeniaII
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;


    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;

    /// <summary>
    /// Places view on XtraUserControl; its file imports the Drawing2D and DevExpress ViewInfo
    /// namespaces.
    /// </summary>
    public class Places : XtraUserControl
    {
    }
}
