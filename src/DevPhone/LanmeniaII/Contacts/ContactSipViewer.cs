namespace DevPhone.LanmeniaII.Contacts
{
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.JsonClasses;
    using SipPhone.LanmeniaII.Populate;
    using System.Windows.Forms;

    /// <summary>
    /// Sits in DevPhone.LanmeniaII.Contacts and derives from plain UserControl, not
    /// XtraUserControl.
    /// </summary>
    public class ContactSipViewer : UserControl
    {
    }
}
