namespace SipPhone.LanmeniaII
{
    using System.Windows.Forms;


    using SipPhone.LanmeniaII.Properties;

    using DevExpress.XtraEditors;
    using System.Collections.Concurrent;

    /// <summary>
    /// Voicemail screen on XtraUserControl.
    /// </summary>
    public class VoicemailControl : XtraUserControl
    {
    }
}
