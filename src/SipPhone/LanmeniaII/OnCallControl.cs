/*
 * Declares an empty XtraUserControl subclass; the class body adds no members.
 */
namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Properties;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json;

    public class OnCallControl : XtraUserControl
    {
    }
}
