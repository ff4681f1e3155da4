namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using Newtonsoft.Json;
    using SipPhone.LanmeniaII.Properties;

    /// <summary>
    /// Mobile callback screen on XtraUserControl; its file imports Lanmenia.Contacts, Imports and
    /// Populate.Contacts.
    /// </summary>
    public class MobileCallbackControl : XtraUserControl
    {
    }
}
