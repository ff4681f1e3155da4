namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;

    using SipEngine.Events;
    using SipEngine.Sip;
    using SipEngine;

    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.JsonClasses;
    using System.Collections.Concurrent;

    /// <summary>
    /// Voicemail screen on XtraUserControl; its file imports System.Collections.Concurrent.
    /// </summary>
    public class VoicemailControl : XtraUserControl
    {
    }
}
