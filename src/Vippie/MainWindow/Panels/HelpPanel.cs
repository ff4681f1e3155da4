/*
 * Builds a column of link labels for help, questions and answers, terms of use and privacy, each
 * opening its address when clicked. Every link keeps its address in Tag, and one shared click
 * handler opens it through the shell. A failure is only logged as a warning. A link whose address
 * is empty is still created but stays hidden.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Panels
{
    /// <summary>
    /// The help page under More: links to the help, the questions and answers, the terms of use
    /// and the privacy policy, each shown only when its address is configured and opened in the
    /// browser.
    /// </summary>
    internal class HelpPanel : XtraUserControl
    {
        public HelpPanel()
        {
            // Each link is docked to the top. The last control added is docked first and takes the
            // top edge, so the links show in reverse: help first, privacy last.
            AddLink("lnkPrivacy", Resources.PrivacyLinkText(), ConfigurationSettings.Default.LINK_PRIVACY);
            AddLink("lnkEula", Resources.EulaLinkText(), ConfigurationSettings.Default.LINK_EULA);
            AddLink("lnkFaq", Resources.FaqLinkText(), ConfigurationSettings.Default.LINK_FAQ);
            AddLink("lnkHelp", Resources.HelpLinkText(), ConfigurationSettings.Default.LINK_HELP);
        }

        public object Model { get; set; }

        public object Presenter { get; set; }

        private void AddLink(string name, string text, string address)
        {
            LabelControl link = PanelLabels.Button(name, text, new EventHandler(Link_Click));
            // The address goes in Tag so that the single Link_Click handler can tell the links
            // apart.
            link.Tag = address;
            link.Dock = DockStyle.Top;
            link.Height = 28;
            link.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            link.Padding = new Padding(10, 0, 0, 0);
            link.ForeColor = Color.FromArgb(156, 76, 135);
            // A null or empty address hides the link, so Link_Click is only reached for a
            // configured address.
            link.Visible = !string.IsNullOrEmpty(address);
            Controls.Add(link);
        }

        private void Link_Click(object sender, EventArgs e)
        {
            string address = (string)((Control)sender).Tag;
            try
            {
                // Process.Start with an address hands it to the shell's default program, which is
                // normally the browser.
                Process.Start(address);
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("HelpPanel, Link_Click: cannot open " + address, ex);
            }
        }
    }
}
