namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipEngine;
    using SipPhone.LanmeniaII.Classes;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.Properties;
    using SipPhone.LanmeniaII.JsonClasses;

    /// <summary>
    /// Chat screen on the DevExpress XtraUserControl base, sharing the other views' skin.
    /// </summary>
    public class ChatControl : XtraUserControl
    {
    }
}
