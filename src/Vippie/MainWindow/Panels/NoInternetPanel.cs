/*
 * Shows a strip that is filled by one centred white label whose text is set once from resources.
 * ShowMessage and HideMessage only switch the strip's visibility.
 */
using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Vippie.MainWindow.Panels
{
    /// <summary>The strip telling that the computer has no internet connection.</summary>
    internal class NoInternetPanel : XtraUserControl
    {
        private readonly LabelControl lblMessage = new LabelControl();

        public NoInternetPanel()
        {
            lblMessage.Dock = DockStyle.Fill;
            // With auto-size off, the label keeps the filled size, so centring spans the whole
            // strip width.
            lblMessage.AutoSizeMode = LabelAutoSizeMode.None;
            lblMessage.ForeColor = Color.White;
            lblMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblMessage.Text = Resources.NoInternetText();
            Controls.Add(lblMessage);
        }

        public void ShowMessage()
        {
            Visible = true;
        }

        public void HideMessage()
        {
            Visible = false;
        }
    }
}
