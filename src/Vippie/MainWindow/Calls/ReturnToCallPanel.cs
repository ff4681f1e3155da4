using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.App.DataTypes;
using SipPhone.VippieII.Properties;

namespace Vippie.MainWindow.Calls
{
    /// <summary>
    /// The bar that leads back to the calls while another page is shown: it names the call (or
    /// counts the calls) and raises ReturnClicked when clicked.
    /// </summary>
    internal class ReturnToCallPanel : XtraUserControl
    {
        private readonly LabelControl lblCalls = new LabelControl();

        public ReturnToCallPanel()
        {
            lblCalls.Name = "lblCalls";
            lblCalls.Dock = DockStyle.Fill;
            lblCalls.AutoSizeMode = LabelAutoSizeMode.None;
            lblCalls.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblCalls.Cursor = Cursors.Hand;
            lblCalls.Click += delegate(object sender, EventArgs e) { if (ReturnClicked != null) ReturnClicked(this, e); };
            Controls.Add(lblCalls);
        }

        public event EventHandler ReturnClicked;

        /// <summary>Shows the given calls: the remote party and state of a single call, else their number.</summary>
        public void setCalls(Dictionary<string, AppCallInfo> table)
        {
            if (table.Count == 0)
            {
                lblCalls.Text = "";
                return;
            }
            string text = Resources.ReturnToCallText();
            if (table.Count == 1)
            {
                foreach (AppCallInfo call in table.Values)
                {
                    string name = !string.IsNullOrEmpty(call.remote_display_name) ? call.remote_display_name : call.name;
                    text += ": " + name + (string.IsNullOrEmpty(call.state_text) ? "" : " (" + call.state_text + ")");
                }
            }
            else
            {
                text += " (" + table.Count + ")";
            }
            lblCalls.Text = text;
        }

        public void resetData()
        {
            lblCalls.Text = "";
        }
    }
}
