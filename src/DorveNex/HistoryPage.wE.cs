using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
    }
}
