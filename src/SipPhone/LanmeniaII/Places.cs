namespace SipPhone.LanmeniaII
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using SipEngine;
    using SipEngine.Events;
    using SipEngine.Sip;

    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Controls;
    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using SipPhone.LanmeniaII.JsonClasses;

    /// <summary>
    /// Places view on XtraUserControl; its file imports the Drawing2D and DevExpress ViewInfo
    /// namespaces.
    /// </summary>
    public class Places : XtraUserControl
    {
    }
}
