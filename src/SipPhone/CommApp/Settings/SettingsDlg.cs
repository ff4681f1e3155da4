using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SipPhone.Common.Logger;

namespace SipPhone.CommApp.Settings
{
    /// <summary>
    /// The settings dialog: lists the program's settings (addresses, prefixes, colours, fonts) by name, as the
    /// configuration gives them; they are application settings, so the list shows them and does not change them.
    /// </summary>
    internal class SettingsDlg : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SettingsDlg()
        {
            CommonLogger.Debug("SettingsDlg, SettingsDlg(): called");
            Text = SipPhone.VippieII.Properties.Resources.MainMenuMoreSub2;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new Size(420, 480);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.SelectedObject = SipPhone.VippieII.Properties.ConfigurationSettings.Default;
            Controls.Add(grid);
            Button btnClose = new Button();
            btnClose.Text = "OK";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.OK;
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
            CommonLogger.Debug("SettingsDlg, SettingsDlg(): finished");
        }
    }
}
