using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Confirm
{
    /// <summary>
    /// The confirmation shown over the main window: a caption, a text, an OK button and, when the
    /// caller handles it, a cancel button. Each button hands its click to the handler given with
    /// the text.
    /// </summary>
    internal class GlobalConfirmPanel : XtraUserControl
    {
        private readonly LabelControl lblCaption = new LabelControl();
        private readonly LabelControl lblText = new LabelControl();
        private readonly LabelControl btnOk;
        private readonly LabelControl btnCancel;
        private EventHandler okHandler;
        private EventHandler cancelHandler;

        public GlobalConfirmPanel()
        {
            ForeColor = Color.White;
            lblCaption.Dock = DockStyle.Top;
            lblCaption.AutoSizeMode = LabelAutoSizeMode.None;
            lblCaption.Height = 20;
            lblCaption.Font = new Font(Font, FontStyle.Bold);
            lblText.Dock = DockStyle.Fill;
            lblText.AutoSizeMode = LabelAutoSizeMode.None;
            lblText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            btnOk = PanelLabels.Button("btnOk", Resources.ConfirmOkText(), delegate(object sender, EventArgs e) { if (okHandler != null) okHandler(this, e); });
            btnCancel = PanelLabels.Button("btnCancel", Resources.ConfirmCancelText(), delegate(object sender, EventArgs e) { if (cancelHandler != null) cancelHandler(this, e); });

            Controls.Add(lblText);
            Controls.Add(PanelLabels.ButtonRow(btnOk, btnCancel));
            Controls.Add(lblCaption);
        }

        /// <summary>Shows this text and caption; a null cancel handler hides the cancel button.</summary>
        public void setConfirmation(string text, string caption, EventHandler ok, EventHandler cancel)
        {
            lblText.Text = text;
            lblCaption.Text = caption;
            lblCaption.Visible = !string.IsNullOrEmpty(caption);
            okHandler = ok;
            cancelHandler = cancel;
            btnCancel.Visible = cancel != null;
        }
    }
}
