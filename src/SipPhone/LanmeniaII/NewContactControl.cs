using SipEngine.Helpers;
using SipPhone.LanmeniaII.Properties;
using SipPhone.LanmeniaII.Populate;

namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Classes;

    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipEngine.Sip;
    using Newtonsoft.Json;
    using SipEngine.Events;

    /// <summary>
    /// New-contact screen on XtraUserControl; some of its using directives sit outside the
    /// namespace block.
    /// </summary>
    public class NewContactControl : XtraUserControl
    {
    }
}
