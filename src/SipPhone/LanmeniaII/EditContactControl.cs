namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Classes;

    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipPhone.LanmeniaII.Properties;

    /// <summary>
    /// Contact editing screen on the DevExpress XtraUserControl base class.
    /// </summary>
    public class EditContactControl : XtraUserControl
    {
    }
}
