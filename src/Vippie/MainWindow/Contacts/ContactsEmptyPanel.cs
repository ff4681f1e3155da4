using System;

using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Contacts
{
    /// <summary>Shown in place of the contact list while it is empty: a note and an invite button.</summary>
    internal class ContactsEmptyPanel : XtraUserControl
    {
        public ContactsEmptyPanel()
        {
            Controls.Add(PanelLabels.Line("btnAction", Resources.ContactsEmptyActionText(), 90, 30, delegate(object sender, EventArgs e) { if (ActionClicked != null) ActionClicked(this, e); }));
            Controls.Add(PanelLabels.Line("lblText", Resources.ContactsEmptyText(), 40, 40, null));
        }

        public event EventHandler ActionClicked;
    }
}
