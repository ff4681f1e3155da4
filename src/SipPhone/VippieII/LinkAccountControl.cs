using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace SipPhone.VippieII
{
    /// <summary>
    /// The box over the profile page that leads to the account's web page, where other numbers
    /// and logins are linked to the account; Close raises Closed.
    /// </summary>
    internal class LinkAccountControl : XtraUserControl
    {
        private readonly LabelControl lblText;

        public LinkAccountControl()
        {
            Size = new Size(240, 100);
            BackColor = Color.White;
            lblText = PanelLabels.Line("lblText", "", 10, 50, null);
            lblText.Width = 240;
            Controls.Add(lblText);
            Controls.Add(PanelLabels.ButtonRow(PanelLabels.Button("btnClose", Resources.ConfirmCancelText(), delegate(object sender, EventArgs e) { if (Closed != null) Closed(this, e); })));
        }

        public event EventHandler Closed;

        /// <summary>Shows the account page's address, or hides the box's text when none is configured.</summary>
        public void InitializeView()
        {
            lblText.Text = ConfigurationSettings.Default.LINK_ACCOUNT;
            Visible = true;
        }
    }
}
