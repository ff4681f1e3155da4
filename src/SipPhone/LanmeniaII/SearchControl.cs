namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Classes;

    using SipEngine;
    using SipEngine.Sip;
    using SipEngine.Events;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipPhone.LanmeniaII.Properties;

    /// <summary>
    /// Search screen control built on the DevExpress XtraUserControl base.
    /// </summary>
    public class SearchControl : XtraUserControl
    {
    }
}
