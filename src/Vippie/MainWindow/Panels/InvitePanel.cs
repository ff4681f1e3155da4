/*
 * Shows an invitation text and a button that starts a new e-mail through a mailto address. The
 * text is built once in the constructor, with the short application name put in for its
 * placeholder. That same text is then reused as the start of the mail body.
 */
using System;
using System.Diagnostics;

using DevExpress.XtraEditors;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Panels
{
    /// <summary>
    /// The invite page: a short text and a button that opens a new e-mail with the invitation and
    /// the download link of the program.
    /// </summary>
    internal class InvitePanel : XtraUserControl
    {
        /// <summary>
        /// The invitation after the placeholder is replaced. It is both the label's text and the
        /// first part of the mail body.
        /// </summary>
        private readonly string inviteText;

        public InvitePanel()
        {
            inviteText = Resources.InviteText().Replace("$APPLICATION_NAME_SHORT", ConfigurationSettings.Default.APPLICATION_NAME_SHORT);
            Controls.Add(PanelLabels.Line("btnInvite", Resources.InviteButtonText(), 90, 30, new EventHandler(btnInvite_Click)));
            Controls.Add(PanelLabels.Line("lblText", inviteText, 30, 50, null));
        }

        private void btnInvite_Click(object sender, EventArgs e)
        {
            string name = ConfigurationSettings.Default.APPLICATION_NAME_SHORT;
            string body = inviteText + " " + ConfigurationSettings.Default.LINK_DIALER;
            // Subject and body are each percent-encoded, so spaces, ampersands or line breaks in
            // them cannot end a field early. For example, "a & b" becomes "a%20%26%20b".
            string mail = "mailto:?subject=" + Uri.EscapeDataString(Resources.InviteMailSubject().Replace("$APPLICATION_NAME_SHORT", name))
                + "&body=" + Uri.EscapeDataString(body);
            try
            {
                // If no program handles mailto, or starting it fails, only a warning is logged and
                // the button does nothing.
                Process.Start(mail);
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("InvitePanel, btnInvite_Click: cannot open the mail program", ex);
            }
        }
    }
}
