namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.JsonClasses;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json;
    using SipEngine.Sip;
    using SipEngine;
    using Lanmenia.Contacts;
    using SipPhone.LanmeniaII.Properties;
    using Imports;
    using SipPhone.LanmeniaII.Controls;
    using SipPhone.LanmeniaII.Populate;
    using SipPhone.LanmeniaII.Populate.Contacts;

    /// <summary>
    /// Mobile callback screen on XtraUserControl; its file imports Lanmenia.Contacts, Imports and
    /// Populate.Contacts.
    /// </summary>
    public class MobileCallbackControl : XtraUserControl
    {
    }
}
