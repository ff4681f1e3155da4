namespace DevPhone.LanmeniaII.Contacts
{
    using System.Windows.Forms;

    /// <summary>
    /// Sits in DevPhone.LanmeniaII.Contacts and derives from plain UserControl, not
    /// XtraUserControl.
    /// </summary>
    public class ContactSipViewer : UserControl
    {
    }
}
