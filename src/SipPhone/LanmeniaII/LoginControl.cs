namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;
    using SipEngine;
    using SipEngine.Sip;
    using SipPhone.LanmeniaII.Settings;
    using SipPhone.LanmeniaII.Classes;
    using SipEngine.Events;
    using System.Security.Cryptography;
    using SipPhone.LanmeniaII.Populate;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.Properties;
    using Newtonsoft.Json;
    using SipPhone.LanmeniaII.JsonClasses;

    /// <summary>
    /// Sign-in screen on XtraUserControl; its file imports System.Security.Cryptography and the
    /// settings namespace.
    /// </summary>
    public class LoginControl : XtraUserControl
    {
    }
}
