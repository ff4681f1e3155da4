/*
 * Declares an empty XtraUserControl subclass; the class body adds no members.
 */
namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.Properties;

    public class ChatControl : XtraUserControl
    {
    }
}
